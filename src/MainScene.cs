/*
 * Runs one level of play as a scene singleton. Start snapshots coins and score, restores the time
 * scale, refreshes the HUD, starts a coroutine named by a decoded string, enables the level object
 * for GameContex.curLevel and requests a banner. Other scripts reach it through Instance for
 * camera transforms, popups, masks and the score and text helpers. Score and coin changes write to
 * GameContex and redraw the labels, and reaching 30 coins grants a life. isStopClick is the shared
 * pause flag: it blocks a repeat pause and stops the countdown.
 */
using UnityEngine;
using System.Collections;

public class MainScene : MonoBehaviour {
	private static MainScene _instance;
	/// <summary>
	/// Finds the scene's MainScene on first access and caches it. If none exists, it stays null and
	/// is searched for again on the next access.
	/// </summary>
	public static MainScene Instance {
		get {
			if (_instance == null)
			{
				_instance = FindObjectOfType<MainScene>();
			}
			return _instance;
		}
	}
	public Transform cameraObj;
	public Transform postLeftCamera;
	public Transform postRightCamera;

	public GameObject textCoinAdd_obj;
	public GameObject spriteCoinAdd_obj;

	public UILabel textScore;
	public UILabel textCoin;
	public UILabel TextMap;
	public UILabel textTime;

	public int numTime;

	public bool isStopClick;

	public GameObject bulletEnemy4;

	public LayerMask mask_HeadTrigger;
	public LayerMask mask_DefaultMap;
	public LayerMask layerEnemy;

	public GameObject popupPause;
	public GameObject popupWin;
	public GameObject popupLose;
	public GameObject moveButton_Parent;
	public ETCButton btn_PlayerLeft;
	public ETCButton btn_PlayerRight;
	public ETCButton btn_PlayerJump;
	public ETCButton btn_PlayerDown;
	public ETCButton btn_PlayerShoot;

	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
	public GameObject level6;
	public GameObject level7;
	public GameObject level8;
	public GameObject level9;
	public GameObject level10;
	public GameObject level11;
	public int numCoinStartLV;
	public int numScoreStartLV;

	public bool isPlayerLeft;
	public bool isPlayerRight;
	public bool isPlayerJump;
	public bool isPlayerShoot;

	public GameObject Ins_Obj_Parent;
	public GameObject effectWinObj;
	public GameObject effectAnItem;
	public bool readyHead = true;
	public GameObject s1Up;

	// Use this for initialization
	void Start () {
		// Records the coin and score totals as they were when the level began.
		numCoinStartLV = GameContex.numCoin;
		numScoreStartLV = GameContex.numScore;
		// Time.timeScale survives scene loads, so a pause of 0 left from the previous scene would
		// otherwise carry over.
		Time.timeScale = 1;
		ChangeScore (0);
		ChangeCoin (0);
		TextMap.text = EncryptManager.getInstance().decode("U0w=") + GameContex.curLevel;

		StartCoroutine (EncryptManager.getInstance().decode("IQkPHBIKPRkEHQ=="));
		SetLevel ();
		ShowAdmob.Instance.RequestShowBigBanner();
	}
	
	/// <summary>
	/// Levels 1 to 11 each enable their own object. Any other curLevel enables none.
	/// </summary>
	void SetLevel()
	{
		if (GameContex.curLevel == 1) {
			level1.SetActive(true);
		} else if (GameContex.curLevel == 2) {
			level2.SetActive(true);
		} else if (GameContex.curLevel == 3) {
			level3.SetActive(true);
		} else if (GameContex.curLevel == 4) {
			level4.SetActive(true);
		} else if (GameContex.curLevel == 5) {
			level5.SetActive(true);
		} else if (GameContex.curLevel == 6) {
			level6.SetActive(true);
		} else if (GameContex.curLevel == 7) {
			level7.SetActive(true);
		} else if (GameContex.curLevel == 8) {
			level8.SetActive(true);
		} else if (GameContex.curLevel == 9) {
			level9.SetActive(true);
		} else if (GameContex.curLevel == 10) {
			level10.SetActive(true);
		} else if (GameContex.curLevel == 11) {
			level11.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Like ButtonPause, this sets isStopClick, so holding Escape opens the popup once.
		if (Input.GetKey (KeyCode.Escape) && !isStopClick) {
			PriraDor.SoundManager.Pause ();
			popupPause.SetActive(true);
			moveButton_Parent.SetActive(false);
			isStopClick = true;
			Time.timeScale = 0;
		}
	}

	public void InstanceTextScore(int numScoreAdd, Vector3 posIns)
	{
		GameObject scoreAdd_Ins = (GameObject)Instantiate (textCoinAdd_obj, Vector3.zero, Quaternion.identity);
		scoreAdd_Ins.GetComponent<tk2dTextMesh> ().text = EncryptManager.getInstance().decode("") + numScoreAdd;
		Transform scoreAdd_Ins_Trans = scoreAdd_Ins.transform;
		// localPosition is set before the parent, so posIns acts as a world position: assigning
		// parent keeps the world position.
		scoreAdd_Ins_Trans.localPosition = posIns;
		scoreAdd_Ins_Trans.parent = Ins_Obj_Parent.transform;
		// The spawned text shows the same amount that is added to the score.
		ChangeScore (numScoreAdd);
	}

	public void ChangeScore(int scoreAdd)
	{
		GameContex.numScore += scoreAdd;
		// A different decoded prefix is picked for each band: below 10, 100, 1000, 10000, 100000,
		// or larger. For example, 42 falls in the second band.
		if (GameContex.numScore < 10) {
			textScore.text = EncryptManager.getInstance().decode("UlFeQkU=") + GameContex.numScore;
		}
		else if (GameContex.numScore < 100)
		{
			textScore.text = EncryptManager.getInstance().decode("UlFeQg==") + GameContex.numScore;
		}
		else if (GameContex.numScore < 1000)
		{
			textScore.text = EncryptManager.getInstance().decode("UlFe") + GameContex.numScore;
		}
		else if (GameContex.numScore < 10000)
		{
			textScore.text = EncryptManager.getInstance().decode("UlE=") + GameContex.numScore;
		}
		else if (GameContex.numScore < 100000)
		{
			textScore.text = EncryptManager.getInstance().decode("Ug==") + GameContex.numScore;
		}
		else
		{
			textScore.text = EncryptManager.getInstance().decode("") + GameContex.numScore;
		}
	}

	public void ChangeCoin(int coinAdd)
	{
		GameContex.numCoin += coinAdd;
		textCoin.text = EncryptManager.getInstance().decode("") + GameContex.numCoin;
		// There are two prefix bands, below 10 and 10 or more. Either one overwrites the label set
		// just above.
		if (GameContex.numCoin < 10) {
			textCoin.text = EncryptManager.getInstance().decode("GkFe") + GameContex.numCoin;
		}
		else
		{
			textCoin.text = EncryptManager.getInstance().decode("GkE=") + GameContex.numCoin;
		}

		// Only an exact total of 30 triggers this; for example, 29 + 2 = 31 passes it by. On 29 +
		// 1, coins go to 0 and lives go up by one, e.g. from 6 to 7.
		if (GameContex.numCoin == 30) {
			PriraDor.SoundManager.Sound1Up();
			GameObject getOneUp = (GameObject)Instantiate (s1Up, Vector3.zero, Quaternion.identity);
			getOneUp.transform.parent = textCoin.transform;
			getOneUp.transform.localPosition = Vector3.zero;

			// The 1-Up marker sits on the coin label and is destroyed 1.2 seconds later.
			StartCoroutine(Destroy_hOneUp(getOneUp));
			GameContex.numCoin = 0;
			GameContex.numLifes += 1;
			textCoin.text = EncryptManager.getInstance().decode("GkFe") + GameContex.numCoin;
		}
	}

	IEnumerator Destroy_hOneUp(GameObject obj)
	{
		yield return new WaitForSeconds(1.2f);

		Destroy (obj);
	}

	IEnumerator ChangeTime()
	{
		// The timer starts at 200 and counts down once per second, but only while isStopClick is
		// false. The label and the checks below still run each tick.
		numTime = 200;

		while (true) {
			yield return new WaitForSeconds(1f);

			if(!isStopClick)
			{
				numTime --;
			}

			textTime.text = EncryptManager.getInstance().decode("") + numTime;

			// Below 10 the label turns red and grows to scale 1.56.
			if(numTime < 10)
			{
				textTime.color = Color.red;
				textTime.transform.localScale = new Vector3(1.56f, 1.56f);
			}

			// At 0 the timer blocks input, costs a life, clears all three power-ups and reloads a
			// scene named by a decoded string.
			if(numTime <= 0)
			{
				isStopClick = true;
				//die
				GameContex.numLifes -= 1;
				GameContex.isSupperMario = false;
				GameContex.isShooting = false;
				GameContex.isShield = false;

				// A life count below zero means game over. It shows the big banner and resets
				// level, coins, score and lives to 1, 0, 0 and 6. For example, 0 lives minus one
				// gives -1 and takes this path.
				if(GameContex.numLifes < 0)
				{
					ShowAdmob.Instance.ShowBigBanner();
					GameContex.curLevel = 1;
					GameContex.numCoin = 0;
					GameContex.numScore = 0;
					GameContex.numLifes = 6;
				}

				Application.LoadLevel(EncryptManager.getInstance().decode("MAQPFgw="));
				break;
			}
		}
	}

	/// <summary>
	/// Spawns one win effect at this object's origin now and starts a coroutine named by a decoded
	/// string.
	/// </summary>
	public void StartEffectWin()
	{
		StartCoroutine (EncryptManager.getInstance().decode("IwUKNxMJDBMdLwsP"));

		GameObject effectWin_Ins = (GameObject)Instantiate (effectWinObj, Vector3.zero, Quaternion.identity);
		Transform effectWin_Ins_Trans = effectWin_Ins.transform;
		effectWin_Ins_Trans.parent = this.transform;
		effectWin_Ins_Trans.localPosition = Vector3.zero;
	}
	
	IEnumerator AddEffectWin()
	{
			int numeffect = 0;
		while (true) {
			// Spawns ten more effects, one every 0.5 seconds, then stops.
			yield return new WaitForSeconds(0.5f);
			numeffect ++;
			GameObject coin_ins = (GameObject)Instantiate (effectWinObj, Vector3.zero, Quaternion.identity);
			Transform coin_ins_trans= coin_ins.transform;
			coin_ins_trans.parent = this.transform;
			// Random.Range on ints excludes its maximum, so x falls between -3.0 and 2.9 and y
			// between 1.2 and 2.7.
			coin_ins_trans.localPosition = new Vector3(Random.Range(-30, 30) / 10f, Random.Range(12, 28) / 10f, 0);
			if(numeffect >= 10)
			{
				break;
			}
		}
	}
}
