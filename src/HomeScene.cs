using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Home screen controller; Instance finds the scene object lazily and caches it.
/// </summary>
public class HomeScene : MonoBehaviour {
	public GameObject popupExit;

	private static HomeScene _instance;
	public static HomeScene Instance {
		get {
			if (_instance == null)
			{
				_instance = FindObjectOfType<HomeScene>();
			}
			return _instance;
		}
	}
	
	void Awake()
	{
		// FB.Init is asynchronous, so ActivateApp runs in its callback; when already initialized
		// it is called directly.
		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init(() => FB.ActivateApp(), null, null);
		} else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}
	}

	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
	}

	// Use this for initialization
	void Start () {
		PriraDor.SoundManager.PlayHomeBG ();
		// Power-up flags are cleared on every return to the home screen, so a new run starts as
		// small Mario.
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		OneSignal.Init ("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			PriraDor.SoundManager.Pause ();
			PriraDor.SoundManager.PlayClickButton ();
			popupExit.SetActive (true);
		}
	}
	
}
