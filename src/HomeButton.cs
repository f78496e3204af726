using UnityEngine;

/// <summary>
/// Handlers for the home screen's play, rate and quit buttons; each plays the click sound first.
/// </summary>
public class HomeButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//button play
	public void ButtonPlay()
	{
		PriraDor.SoundManager.PlayClickButton ();
		Application.LoadLevel (EncryptManager.getInstance().decode("MAQPFgw="));
	}
	
	//button rate
	public void ButtonRate()
	{
		PriraDor.SoundManager.PlayClickButton ();
		Application.OpenURL ("market://details?id=com.example.platformgame");
	}
	
	//button quit
	public void ButtonQuit()
	{
		PriraDor.SoundManager.PlayClickButton ();
		// Quitting only shows the exit popup; nothing here ends the application.
		HomeScene.Instance.popupExit.SetActive (true);
	}
}
