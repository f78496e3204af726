/*
 * Handles the pause popup's buttons. Resume hides the popup and restores input and time. Restart,
 * new game and home each reset shared GameContex state before loading a scene.
 */
using UnityEngine;
using PriraDor;

public class PopupPause : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonResume()
	{
		MainScene.Instance.isStopClick = false;
		MainScene.Instance.moveButton_Parent.SetActive (true);
		SoundManager.PlayClickButton ();
		gameObject.SetActive (false);
		// Restoring timeScale to 1 lets motion that depends on frame time run again.
		Time.timeScale = 1;
	}

	public void ButtonRestart()
	{
		
		SoundManager.PlayClickButton ();
		// Rolls coin and score back to the values MainScene held when the level began.
		GameContex.numCoin = MainScene.Instance.numCoinStartLV;
		GameContex.numScore = MainScene.Instance.numScoreStartLV;
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel (EncryptManager.getInstance().decode( "LwAHHA=="));
	}

	public void ButtonNewGame()
	{
		SoundManager.PlayClickButton ();
		// New game restarts at 6 lives and level 1, with 2 queued as the next level.
		GameContex.numLifes = 6;
		GameContex.curLevel = 1;
		GameContex.nextLevel = 2;
		GameContex.numScore = 0;
		GameContex.numCoin = 0;
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel (EncryptManager.getInstance().decode( "LwAHHA=="));
	}

	public void ButtonHome()
	{

		SoundManager.PlayClickButton ();
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel (EncryptManager.getInstance().decode( "MAQPFgw="));
	}
}
