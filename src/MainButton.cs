/*
 * Handles in-game buttons. Btn_Reset plays a click and loads a scene named by a decoded string.
 * ButtonPause freezes time, shows the pause popup and hides the movement buttons, unless
 * MainScene.isStopClick already blocks it.
 */
using UnityEngine;

public class MainButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	public void Btn_Reset(tk2dButton button_)
	{
		PriraDor.SoundManager.PlayClickButton ();
		Application.LoadLevel (EncryptManager.getInstance().decode("LwAHHA=="));
	}
	
	public void ButtonPause()
	{
		PriraDor.SoundManager.Pause ();
		if (!MainScene.Instance.isStopClick) {
			MainScene.Instance.popupPause.SetActive(true);
			MainScene.Instance.moveButton_Parent.SetActive(false);
			MainScene.Instance.isStopClick = true;
			Time.timeScale = 0;
		}
	}
}
