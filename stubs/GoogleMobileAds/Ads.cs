// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): nothing is fetched or shown. An ad
// loads as soon as it is asked to (OnAdLoaded, IsLoaded) and, when shown, raises its opening and
// closing events; the rewarded video also raises started and rewarded.
using System;

namespace GoogleMobileAds.Api
{
	public enum Gender { Male }

	public enum AdPosition { Top }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		/// <summary>Takes the targeting that a real request would carry; nothing here reads it.</summary>
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool value) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	/// <summary>What every kind of ad shares: its events, loading and showing.</summary>
	public class Ad
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public string adUnitId;
		bool loaded;

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			loaded = false;
			if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
			Shown();
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}

		protected virtual void Shown() { }
	}

	public class BannerView : Ad
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
	}

	public class RewardBasedVideoAd : Ad
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			this.adUnitId = adUnitId;
			LoadAd(request);
		}

		protected override void Shown()
		{
			if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = adUnitId, Amount = 1 });
		}
	}
}
