/*
 * Wraps the Google Mobile Ads plugin for banner, interstitial and rewarded video ads in one
 * persistent object. Awake keeps the first instance alive across scene loads and destroys later
 * copies. Start requests an interstitial and hooks logging handlers to the rewarded-video object.
 * Each Request method builds a fresh ad object, attaches handlers and loads it with the request
 * from createAdRequest, and the matching Show method needs that object to exist first. Every
 * callback only prints a decoded message.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class ShowAdmob : MonoBehaviour
{
    /// <summary>
    /// Set by Awake on the first instance; Instance falls back to FindObjectOfType while it is
    /// still null.
    /// </summary>
    private static ShowAdmob mInstance = null;

    public static ShowAdmob Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = GameObject.FindObjectOfType<ShowAdmob>();
            }
            return mInstance;
        }
    }
    private BannerView bannerView;
    private InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Ad unit ids for the banner and interstitial, set on the component; the rewarded video's id
    /// is instead decoded inside RequestRewardBasedVideo.
    /// </summary>
    public string banerUnitId, interUnitId;

    void Awake()
    {
        //Neu da co instance roi thi huy
        if (mInstance)
        {
            // Any later copy destroys its whole GameObject, so a single instance and one set of
            // handlers survive.
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            //va giu gameobject nay ton tai, quan trong :)
            mInstance = this;
            // DontDestroyOnLoad keeps the object, and the ads it loaded, alive when
            // Application.LoadLevel switches scenes.
            GameObject.DontDestroyOnLoad(this.gameObject);
        }
    }


    // Use this for initialization
    void Start()
    {
       
        // Starts loading the interstitial early, which gives a later ShowBigBanner call, such as
        // the one from ReadyScene, a chance to find it loaded.
        RequestShowBigBanner();

		// Handlers are attached once here; RequestRewardBasedVideo and ShowRewardBasedVideo both
		// depend on this assignment having run.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad  += HandleRewardBasedVideoFailedToLoad ;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RequestShowSmallBanner()
    {
        // Every call makes a new BannerView and subscribes handlers to it, replacing the previous
        // one in the field.
        bannerView = new BannerView(
            banerUnitId,
            AdSize.SmartBanner,
            AdPosition.Top);

        this.bannerView.OnAdLoaded += this.HandleAdLoaded;
        this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        this.bannerView.OnAdOpening += this.HandleAdOpened;
        this.bannerView.OnAdClosed += this.HandleAdClosed;
        this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

        bannerView.LoadAd(createAdRequest());
    }

    public void RequestShowBigBanner()
    {
        // Each call replaces the interstitial with a new one and begins loading it; ShowBigBanner
        // only shows the one currently held.
        interstitial = new InterstitialAd(interUnitId);
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        interstitial.LoadAd(createAdRequest());
    }

    private AdRequest createAdRequest()
    {
        // Every ad load shares this request. It registers the simulator and one decoded device id
        // as test devices, and adds a keyword, a fixed gender and birthday, a child-directed flag
        // of false and one decoded extra.
        return new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice(EncryptManager.getInstance().decode("UlBcQUFaX0dRQSMjLTYwKVlBW0tWVFhFTVYoMio8Jyc="))
                .AddKeyword(EncryptManager.getInstance().decode("BQADFw=="))
                .SetGender(Gender.Male)
                .SetBirthday(new System.DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra(EncryptManager.getInstance().decode("AQ4CHQcwCxc="), EncryptManager.getInstance().decode("WyNdQjMp"))
                .Build();

    }


    public void RequestRewardBasedVideo()
    {
        // Unlike the other ad types, the rewarded unit id is decoded here on every call rather
        // than read from a field.
        string adUnitId = EncryptManager.getInstance().decode("Ky89Nyc7NjEnPDAuJzYqPSwnKComPiwzJiotLz8xJiQhLTQrNiUnMTY+JzYqJywiLA==");
        // Load a rewarded video ad.
        rewardBasedVideo.LoadAd(createAdRequest(), adUnitId);
    }

    // Shows the interstitial
    public void ShowBigBanner()
    {
        // Needs RequestShowBigBanner to have run first. Until the ad finishes loading, a call only
        // prints a message and nothing is shown.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            MonoBehaviour.print(EncryptManager.getInstance().decode("Kw8aFwccHRkdEQMNThsGTwcfHVgQBA8WDE8QFR1W"));
        }
    }

    public void ShowSmallBanner()
    {
        // bannerView is assigned only in RequestShowSmallBanner, so this must follow that call.
        bannerView.Show();
    }

    public void ShowRewardBasedVideo()
    {
        // Same pattern as ShowBigBanner: show if loaded, otherwise print.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            MonoBehaviour.print(EncryptManager.getInstance().decode("MAQZEwcLSRIICwcFTgQcCwwfSRkGQQcBVQEGBEkKBwAKC1UWDARH"));
        }
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKKBQlFwMFCxZVCh8VBwxCEwsREAYfFQ1W"));
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Appends the plugin's failure message to the decoded text.
        MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKLxEAFAcFOh0nCgoVAA4HIApSEBkMHh1YEAQNFxwZDBRJDwsVBlIYChoDCB8HW04=") + args.Message);
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKKBQmCAcPCxZVCh8VBwxCEwsREAYfFQ0="));
    }

    void HandleAdClosing(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKKBQqFA0SBxwSTwwGDBYWQRwXFgoABgwc"));
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKKBQqFA0SCxZVCh8VBwxCEwsREAYfFQ0="));
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKKBQlHQQVLwIFAwATCAwLDgBSEBkMHh1YEAQNFxwZDBQ="));
    }
    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKIB4dHRASGhsBBggcJRcDBQsWVQofFQcMQhMLERAGHxUNVg=="));
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Appends the failure message; the failure is only logged here.
        MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKIB4dHRASGhsBBggcLxkLDQsWIQAlHwgcQgQYFxsbSQIMGwcIGBcRTx4ZHRBCDAsBBg4OFVNY") + args.Message);
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKIB4dHRASGhsBBggcJggHDwsWVQofFQcMQhMLERAGHxUN"));
    }

    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKIB4dHRASGhsBBggcKhQNEgccEk8MBgwWFkEcFxYKAAYMHA=="));
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKIB4dHRASGhsBBggcKhQNEgsWVQofFQcMQhMLERAGHxUN"));
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKIB4dHRASGhsBBggcJR0EFS8CBQMAEwgMCw4AUhAZDB4dWBAEDRccGQwU"));
    }

    #endregion

    #region Video callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKOxUeGRAFLBMGCg0mABwHDiIdFAsMFEkdFAQABlUdDBMMERQEClw="));
    }
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// Logs the failure message after a decoded text.
		MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKOxUeGRAFLBMGCg0mABwHDigTHAMMFD0XLg4PFlUKHxUHDEITCxEQBh8VDVgVCBoaVQIMAxoZBQRUUg==") + args.Message);
	}
	
	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKOxUeGRAFLBMGCg0mABwHDiECEAEMFEkdFAQABlUdDBMMERQECg=="));
	}
	
	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKOxUeGRAFLBMGCg0mABwHDj0GFB0dFQ1YBxcLHAFPGxUKHQsXCxY="));
	}
	
	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKOxUeGRAFLBMGCg0mABwHDi0eGhwMFEkdFAQABlUdDBMMERQECg=="));
	}
	
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		// Only logs the reward's amount and type, joined by a decoded separator; no game state is
		// changed here.
		string type = args.Type;
		double amount = args.Amount;
		
		MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKOxUeGRAFLBMGCg0mABwHDjwXAg4bFAwcQgQYFxsbSQIMGwcIGBcRTw8fG1g=") + amount.ToString() + EncryptManager.getInstance().decode("Qg==") + type);
	}
	
	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
		MonoBehaviour.print(EncryptManager.getInstance().decode("KgAAFhkKOxUeGRAFLBMGCg0mABwHDiIXExsoABkUCwIPBhwAB1AMDgcPGlIHCgoVAA4HBQ=="));
	}
	
	#endregion
}
