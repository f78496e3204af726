/*
 * Win popup. On start it hides the next-level button at level 11, drops the shield, plays the win
 * sound and locks clicks in MainScene; its buttons then load the next level, replay, or go home.
 */
using UnityEngine;
using PriraDor;
public class PopupWin : MonoBehaviour {
	public GameObject btn_Next, lLevelMax, effectWin;
	// Use this for initialization
	void Start ()
	{
		if (GameContex.curLevel == 11)
		{
			btn_Next.SetActive (false);
			lLevelMax.SetActive (true);
		}
		GameContex.isShield = false;
		SoundManager.KeoCo ();
		MainScene.Instance.isStopClick = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonNext()
	{
		 SoundManager.PlayClickButton ();
		// Advances to GameContex.nextLevel before reloading the play scene.
		GameContex.curLevel = GameContex.nextLevel;
		Application.LoadLevel (EncryptManager.getInstance().decode("LwAHHA=="));
	}

	public void ButtonRestart()
	{
		
		SoundManager.PlayClickButton ();
		Application.LoadLevel (EncryptManager.getInstance().decode("LwAHHA=="));
	}

	public void ButtonHome()
	{
		
		SoundManager.PlayClickButton ();
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel (EncryptManager.getInstance().decode("MAQPFgw="));
	}
}
