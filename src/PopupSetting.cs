/*
 * Settings popup that flips the sound and music preferences stored in PlayerPrefs and keeps each
 * button's child sprite in step with them. A stored value of 1 marks that channel as off, which is
 * the value SoundManager checks before playing anything. After every toggle the background track
 * is re-evaluated through SoundManager.PlayHomeBG.
 */
using UnityEngine;
using PriraDor;

public class PopupSetting : MonoBehaviour {
	/// <summary>
	/// Each button's first child must carry a UISprite, whose sprite name is swapped to show the
	/// current state.
	/// </summary>
	public GameObject btn_sound, btn_music;
	// Use this for initialization
	void Start ()
	{
        // Syncs both icons with the saved state when the popup starts; a key never set reads as 0
        // and shows the same icon as 2.
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) == 1)
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ABVDARoaB10GHgQ=");
        }
        else
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ABVDARoaB10GFg==");
        }

        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("LxQdGxY5CBwcHQ==")) == 1)
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ABVDHwAcABNEFwQH"); 
        }
        else
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ABVDHwAcABNEFww=");
        }
	}

	public void MusicButton()
	{
		int soundBG = PlayerPrefs.GetInt(EncryptManager.getInstance().decode("LxQdGxY5CBwcHQ=="));
        // Toggles between 1 and 2; any other stored value, such as the 0 of an unset key, becomes
        // 1.
        if (soundBG == 1)
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("LxQdGxY5CBwcHQ=="), 2);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("LxQdGxY5CBwcHQ=="), 1);
        }

		SoundManager.PlayClickButton ();

        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("LxQdGxY5CBwcHQ==")) == 1 )
		{
			btn_music.transform.GetChild (0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ABVDHwAcABNEFwQH");
		} 
		else
		{
			btn_music.transform.GetChild (0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ABVDHwAcABNEFww=");
		}

		SoundManager.PlayHomeBG ();
	}

	public void SoundButton()
	{
        int sound = PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ=="));
        if (sound == 1)
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ=="), 2);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ=="), 1);
        }

		// The click sound runs after the new value is saved, so turning sound off silences the
		// click of that same press.
		SoundManager.PlayClickButton ();

        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("MQ4bHBE5CBwcHQ==")) == 1 )
		{
			btn_sound.transform.GetChild (0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ABVDARoaB10GHgQ=");
		}
		else
		{
			btn_sound.transform.GetChild (0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("ABVDARoaB10GFg==");
		}

		SoundManager.PlayHomeBG ();
		Debug.Log (EncryptManager.getInstance().decode("Cw8aIRoaBxRJ")+sound);
	}

	public void BackButton()
	{

		SoundManager.PlayClickButton ();
		gameObject.SetActive (false);
	}

	public void MoreGameButton(){

	}

	public void ButtonInvFB()
	{

		SoundManager.PlayClickButton ();
	}
}
