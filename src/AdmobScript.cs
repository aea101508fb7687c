/*
 * Keeps one persistent ad-and-analytics object. The first instance starts the Heyzap ad SDK,
 * prefetches a rewarded video, and either initializes or activates the Facebook SDK. Its static
 * methods let any script show an interstitial or a rewarded video and queue the next fetch.
 */
using UnityEngine;
using Heyzap;
using Facebook.Unity;

public class AdmobScript : MonoBehaviour {

	private const string WP8_Interstitial_ID = "ca-app-pub-0000000000000000/0000000000";

	public static bool isAdReceived = false;
	public static bool isAdShown = false;
	public static AdmobScript instance =  null;
	void Awake()
	{
		// A second copy destroys its whole GameObject and returns before any SDK call, so later
		// copies never start the SDKs again.
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
		HZIncentivizedAd.Fetch();
		if(!FB.IsInitialized) {
			FB.Init(InitCallback, OnHideUnity);
		}else {
			FB.ActivateApp();
		}
		DontDestroyOnLoad(gameObject);
	}
	private void OnHideUnity(bool isGameShown){
		
	}

	private void InitCallback ()
	{
		if (FB.IsInitialized) {
			// Signal an app activation App Event
			FB.ActivateApp ();
			FB.LogAppEvent("Vao choi",1);
		} else {
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	public static void ShowFull() {
		HZInterstitialAd.Show();
		HZInterstitialAd.Fetch();
	}
	public static void ShowVideoAds() {
		if(HZIncentivizedAd.IsAvailable()) {
			HZIncentivizedAd.Show();
			if(FB.IsInitialized)
				FB.LogAppEvent("Show Video",1);
			HZIncentivizedAd.Fetch();
		}else {
			HZIncentivizedAd.Fetch();
		}
	}
	void OnEnable() {
	}
	void OnDisable() {
	}
	// Use this for initialization
	void Start () {
	}

	public static void RequestAd()
	{
	}
	public static void ShowAd() {
	}
}
