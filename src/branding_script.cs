using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Handles ads, analytics and outside links. Other scripts find it by the object name "Branding".
/// </summary>
public class branding_script : MonoBehaviour {
	
	private InterstitialAd Inter;
	private InterstitialAd Shown_inter;
	private BannerView Banview;
	public GoogleAnalyticsV4 googleAnalytics;
	public string More_Games_Link = string.Empty; 
	public string Admob_inter_Code = string.Empty;
	public string Admob_banner_Code = string.Empty;
	public string unity_ads_Code = string.Empty;
	public string Rating_link = string.Empty; // Use this for google play link which will be used for Rating and Sharing
	public string facebookLink = string.Empty;
	public string twitterLink = string.Empty;

	// Use this for initialization
	void Start () {
		// Kept across scene loads so the ads and banner made here stay available to later scenes.
		DontDestroyOnLoad(gameObject);

		prepare_ads();
		prepare_banner();
	}

	public void prepare_ads(){
		UnityEngine.Advertisements.Advertisement.Initialize(unity_ads_Code);

		Inter = new InterstitialAd(Admob_inter_Code);
		AdRequest request = new AdRequest.Builder().Build();

		Inter.LoadAd(request);
	
	}

	public void prepare_banner(){

		Banview = new BannerView(Admob_banner_Code, AdSize.SmartBanner, AdPosition.Top);

		AdRequest request = new AdRequest.Builder().Build();
		Banview.LoadAd(request);
		Debug.Log("*******************  prepare banner");
	}

	public void call_more_games(){
		Application.OpenURL(More_Games_Link);
		call_analytics("More Games");
	}

	public void call_facebook(){
		Application.OpenURL(facebookLink);
	}

	public void call_twitter(){
		Application.OpenURL(twitterLink);
	}

	public void call_admob_inter(){
		// The interstitial shown last time is done with and is released before the next shows.
		if(Shown_inter != null)
			Shown_inter.Destroy();
		Inter.Show();
		Shown_inter = Inter;
		// An interstitial shows only once, so a new one is requested right after showing. This
		// also runs the Unity Ads setup again.
		prepare_ads();
	}

	public void call_admob_banner(){
		// A destroyed banner cannot be shown again, so a new one is made in its place.
		if(Banview == null)
			prepare_banner();
		Banview.Show();
	}

	public void destroy_banner(){
		if(Banview != null)
			Banview.Destroy();
		Banview = null;
	}

	public void destroy_inter(){
		Inter.Destroy();
	}

	public void call_unity_ads(){
		// Shows a Unity ad only when one is ready and does nothing otherwise.
		if(UnityEngine.Advertisements.Advertisement.IsReady())
			UnityEngine.Advertisements.Advertisement.Show();
	}

	public void call_analytics(string info) {
		Debug.Log("**** DEBUG Calling "+ info);
		// The text passed in becomes the event category, and the action is always "Requested".
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory(info).SetEventAction("Requested"));
	}

	public void call_rating() {
		Application.OpenURL(Rating_link);
	}

}
