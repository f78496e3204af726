/*
 * Plays the Home, Setting and Ready screens through Play's host commands. It checks what the
 * player can't see: GameContex statics, PlayerPrefs keys, the playing flags of the stub
 * AudioSources and lines in Engine.log. Game state lives in statics, so each test opens with
 * Play.Start, which resets GameContex and loads Home afresh, and tests never run in parallel.
 * Expected strings given through Play.D are compared only after that call.
 */
using System.Reflection;
using GoogleMobileAds.Api;
using PriraDor;
using UnityEngine;
using Xunit;

public class HomeTests
{
	[Fact]
	public void HomeStartPlaysMusicClearsPowerUpsAndStartsTheServices()
	{
		// Both are cleared before Play.Start, so the later checks prove that Home's own start sets
		// them again, not an earlier test.
		FB.IsInitialized = false;
		OneSignal.handler = null;
		Play.Start();
		// These are set after Play.Start but before any frame runs, so only Home's start can have
		// cleared them again.
		GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = true;
		Play.Do("wait 0.1");
		Assert.True(SoundManager.Instance.soundBG.isPlaying);
		Assert.False(GameContex.isSupperMario || GameContex.isShooting || GameContex.isShield);
		Assert.True(FB.IsInitialized);
		Assert.NotNull(OneSignal.handler);
		// Count matches whole log lines, so this expects that decoded line exactly once.
		Assert.Equal(1, Play.Count(Play.D("KgAAFhkKIB4dHRASGhsBBggcJRcDBQsWVQofFQcMQhMLERAGHxUNVg==")));
		ShowAdmob admob = ShowAdmob.Instance;
		// A trip to Ready and back must keep the first ShowAdmob instance and leave just one
		// active object carrying it.
		Play.Do("click HomeButton.ButtonPlay", "wait 0.1", "click ReadyScene.ButtonBack", "wait 0.1");
		Assert.Equal("Home", Play.Scene);
		Assert.Same(admob, ShowAdmob.Instance);
		Assert.Equal(1, Play.Count<ShowAdmob>());
	}

	[Fact]
	public void MusicStaysOffWhenSwitchedOff()
	{
		Play.Start();
		// The key is written before the first frame, so Home reads it then.
		// SettingsToggleSoundAndMusic shows that 1 means off and 2 means on.
		PlayerPrefs.SetInt(Play.D("LxQdGxY5CBwcHQ=="), 1);
		Play.Do("wait 0.1");
		Assert.False(SoundManager.Instance.soundBG.isPlaying);
	}

	[Fact]
	public void HomeButtonsPlayRateAndQuit()
	{
		Play.Start();
		// The Rate button's URL is seen only as the OpenURL line that the Application stub writes
		// to Engine.log.
		Play.Do("wait 0.1", "click HomeButton.ButtonRate");
		Assert.Contains("OpenURL market://details?id=com.example.platformgame", Engine.log);
		GameObject popupExit = HomeScene.Instance.popupExit;
		Play.Do("click HomeButton.ButtonQuit");
		Assert.True(popupExit.activeSelf);
		// The popup is hidden by hand so Escape can be seen to reopen it. The wait between press
		// and release lets a frame see the key down.
		popupExit.SetActive(false);
		Play.Do("press Escape", "wait 0.05", "release Escape");
		Assert.True(popupExit.activeSelf);
		Play.Do("click HomeButton.ButtonPlay", "wait 0.05");
		Assert.Equal("Ready", Play.Scene);
	}

	[Fact]
	public void SettingsToggleSoundAndMusic()
	{
		Play.Start();
		Play.Do("wait 0.1", "open Setting", "wait 0.05");
		PopupSetting setting = Object.FindObjectOfType<PopupSetting>();
		AudioSource music = SoundManager.Instance.soundBG;
		string musicKey = Play.D("LxQdGxY5CBwcHQ=="), soundKey = Play.D("MQ4bHBE5CBwcHQ==");
		// Icons are compared by the sprite name on the button's first child.
		Assert.Equal(Play.D("ABVDHwAcABNEFww="), Icon(setting.btn_music));

		// Each click flips the key between 1 and 2. At 1 the icon changes and the music stops; at
		// 2 both come back.
		Play.Do("click PopupSetting.MusicButton");
		Assert.Equal(1, PlayerPrefs.GetInt(musicKey));
		Assert.Equal(Play.D("ABVDHwAcABNEFwQH"), Icon(setting.btn_music));
		Assert.False(music.isPlaying);
		Play.Do("click PopupSetting.MusicButton");
		Assert.Equal(2, PlayerPrefs.GetInt(musicKey));
		Assert.Equal(Play.D("ABVDHwAcABNEFww="), Icon(setting.btn_music));
		Assert.True(music.isPlaying);

		// The sound key drives the music too: 1 stops it and 2 starts it again.
		Play.Do("click PopupSetting.SoundButton");
		Assert.Equal(1, PlayerPrefs.GetInt(soundKey));
		Assert.Equal(Play.D("ABVDARoaB10GHgQ="), Icon(setting.btn_sound));
		Assert.False(music.isPlaying);
		Play.Do("click PopupSetting.SoundButton");
		Assert.Equal(2, PlayerPrefs.GetInt(soundKey));
		Assert.Equal(Play.D("ABVDARoaB10GFg=="), Icon(setting.btn_sound));
		Assert.True(music.isPlaying);

		Play.Do("click PopupSetting.BackButton");
		Assert.False(setting.gameObject.activeSelf);
	}

	static string Icon(GameObject button) { return button.transform.GetChild(0).GetComponent<UISprite>().spriteName; }

	[Fact]
	public void ReadyShowsProgressAndTheInterstitialOnce()
	{
		Play.Start();
		// These are set before Ready opens, so its labels are built from them.
		GameContex.numLifes = 4;
		GameContex.curLevel = 3;
		GameContex.numScore = 1234;
		GameContex.numCoin = 7;
		Play.Do("wait 0.05", "click HomeButton.ButtonPlay", "wait 0.05");
		ReadyScene ready = ReadyScene.Instance;
		// Each label is a decoded prefix followed by the plain number.
		Assert.Equal(Play.D("GkE=") + "4", ready.numLifeCenter.text);
		Assert.Equal(Play.D("U0w=") + "3", ready.numLevelCenter.text);
		Assert.Equal(Play.D("U0w=") + "3", ready.numLevelTop.text);
		Assert.Equal(Play.D("UlE=") + "1234", ready.numScoreTop.text);
		Assert.Equal(Play.D("GkFe") + "7", ready.numCoinTop.text);
		string opened = Play.D("KgAAFhkKIB4dHRASGhsBBggcJggHDwsWVQofFQcMQhMLERAGHxUN");
		Assert.Equal(1, Play.Count(opened));
		Assert.Equal(1, Play.Count(Play.D("KgAAFhkKIB4dHRASGhsBBggcKhQNEgsWVQofFQcMQhMLERAGHxUN")));

		// A second visit to Ready, with admobShowReadyScene still as Play.Start left it, must
		// leave the first decoded line's count at one.
		Play.Do("click ReadyScene.ButtonBack", "wait 0.05", "click HomeButton.ButtonPlay", "wait 0.05");
		Assert.Equal(1, Play.Count(opened));
		Play.Do("press Escape", "wait 0.05", "release Escape");
		Assert.Equal("Home", Play.Scene);
		Play.Do("click HomeButton.ButtonPlay", "wait 0.05", "click ReadyScene.ButtonPlay", "wait 0.05");
		Assert.Equal("Main", Play.Scene);
	}

	[Fact]
	public void ReadyScoreAndCoinLabelsKeepTheirWidth()
	{
		Play.Start();
		Play.Do("wait 0.05", "click HomeButton.ButtonPlay", "wait 0.05");
		ReadyScene ready = ReadyScene.Instance;
		// Each round pairs the next prefix with a score one digit longer: 5, 50, 500, 5000, 50000,
		// then 500000.
		string[] prefixes = { "UlFeQkU=", "UlFeQg==", "UlFe", "UlE=", "Ug==", "" };
		int score = 5;
		foreach (string prefix in prefixes)
		{
			ready.SetScore(score);
			Assert.Equal(Play.D(prefix) + score, ready.numScoreTop.text);
			score *= 10;
		}
		GameContex.numCoin = 10;
		// ChangeCoin takes no argument; the label shows GameContex.numCoin.
		ready.ChangeCoin();
		Assert.Equal(Play.D("GkE=") + "10", ready.numCoinTop.text);
	}

	[Fact]
	public void EachSoundPlaysOnlyWithSoundOn()
	{
		Play.Start();
		Play.Do("wait 0.05");
		string soundKey = Play.D("MQ4bHBE5CBwcHQ==");
		// Every public static SoundManager method except the home music pair and the Instance
		// getter is tried. With key 2 it must leave some source other than soundBG playing; with
		// key 1 the same call must stop that source.
		foreach (MethodInfo effect in typeof(SoundManager).GetMethods(BindingFlags.Public | BindingFlags.Static))
		{
			if (effect.Name.EndsWith("HomeBG") || effect.Name == "get_Instance") continue;
			PlayerPrefs.SetInt(soundKey, 2);
			// Invoke passes no arguments, so a method needing one would throw
			// TargetParameterCountException.
			effect.Invoke(null, null);
			AudioSource source = Playing();
			Assert.NotNull(source);
			PlayerPrefs.SetInt(soundKey, 1);
			effect.Invoke(null, null);
			Assert.False(source.isPlaying);
		}
		// Each loop round ends with the key at 1, so the music stays off until the key is set to
		// 2.
		SoundManager.PlayHomeBG();
		Assert.False(SoundManager.Instance.soundBG.isPlaying);
		PlayerPrefs.SetInt(soundKey, 2);
		SoundManager.PlayHomeBG();
		Assert.True(SoundManager.Instance.soundBG.isPlaying);
		SoundManager.StopHomeBG();
		Assert.False(SoundManager.Instance.soundBG.isPlaying);
	}

	/// <summary>
	/// Returns the first public SoundManager field holding a playing AudioSource other than
	/// soundBG, or null when there is none.
	/// </summary>
	static AudioSource Playing()
	{
		foreach (FieldInfo f in typeof(SoundManager).GetFields())
			if (f.GetValue(SoundManager.Instance) is AudioSource source && source.isPlaying && f.Name != "soundBG") return source;
		return null;
	}

	[Fact]
	public void AdsAreRequestedAndShown()
	{
		Play.Start();
		// Showing the reward video before any request must write that decoded line once.
		Play.Do("wait 0.05", "click ShowAdmob.ShowRewardBasedVideo");
		Assert.Equal(1, Play.Count(Play.D("MAQZEwcLSRIICwcFTgQcCwwfSRkGQQcBVQEGBEkKBwAKC1UWDARH")));
		Play.Do("click ShowAdmob.RequestShowSmallBanner", "click ShowAdmob.ShowSmallBanner",
			"click ShowAdmob.RequestRewardBasedVideo", "click ShowAdmob.ShowRewardBasedVideo");
		// Each expected decoded line only has to appear somewhere in the log, in any order.
		foreach (string line in new[] {
			"KgAAFhkKKBQlFwMFCxZVCh8VBwxCEwsREAYfFQ1W", "KgAAFhkKKBQmCAcPCxZVCh8VBwxCEwsREAYfFQ0=", "KgAAFhkKKBQqFA0SCxZVCh8VBwxCEwsREAYfFQ0=",
			"KgAAFhkKOxUeGRAFLBMGCg0mABwHDiIdFAsMFEkdFAQABlUdDBMMERQEClw=", "KgAAFhkKOxUeGRAFLBMGCg0mABwHDiECEAEMFEkdFAQABlUdDBMMERQECg==",
			"KgAAFhkKOxUeGRAFLBMGCg0mABwHDj0GFB0dFQ1YBxcLHAFPGxUKHQsXCxY=", "KgAAFhkKOxUeGRAFLBMGCg0mABwHDi0eGhwMFEkdFAQABlUdDBMMERQECg==" })
			Assert.Contains(Play.D(line), Engine.log);
		// This is matched by prefix: a line that begins with the decoded text followed by 1.
		Assert.Contains(Engine.log, l => l.StartsWith(Play.D("KgAAFhkKOxUeGRAFLBMGCg0mABwHDjwXAg4bFAwcQgQYFxsbSQIMGwcIGBcRTw8fG1g=") + "1"));
	}

	[Fact]
	public void EncodeThenDecodeGivesTheTextBack()
	{
		// Encoding must change the text, and decoding must give it back unchanged.
		EncryptManager crypt = EncryptManager.getInstance();
		Assert.Equal("Level 3, 200 coins", crypt.decode(crypt.encode("Level 3, 200 coins")));
		Assert.NotEqual("Level 3, 200 coins", crypt.encode("Level 3, 200 coins"));
	}
}
