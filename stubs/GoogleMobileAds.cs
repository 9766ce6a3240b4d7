// Stand-in for the Google Mobile Ads plug-in (an ad service): no ad network is asked. LoadAd marks the ad loaded
// and raises AdLoaded; a banner's Show logs it; an interstitial's Show raises AdOpened, AdClosing and AdClosed
// and spends the ad until a new one loads.
using System;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Top }
	public enum Gender { Male }

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class Ad {
		protected readonly string adUnitId;
		protected bool loaded;
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		protected Ad(string adUnitId) { this.adUnitId = adUnitId; }

		/// <summary>
		/// Never fails, so AdFailedToLoad is never raised here; the real plug-in loads over the
		/// network and may fail.
		/// </summary>
		public void LoadAd(AdRequest request) {
			loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		protected void Open() {
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosing?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : Ad {
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId) { this.position = position; }

		public void Show() { Console.WriteLine("Banner ad " + adUnitId + " shown at " + position); }
	}

	public class InterstitialAd : Ad {
		public InterstitialAd(string adUnitId) : base(adUnitId) {}

		public bool IsLoaded() { return loaded; }

		public void Show() {
			loaded = false;
			Open();
		}
	}
}
