/*
 * Runs a single persistent ad service that loads and shows AdMob, Audience Network and Unity Ads
 * units. Awake keeps the first instance, fixes test or live mode and keeps the object across scene
 * loads. Start then initialises AdMob, attaches handlers to the shared rewarded-video object and
 * requests the first units. Rewarded AdMob and Audience Network videos store a purpose number when
 * shown, and their reward or close callback turns that number into one of the public reward flags.
 * Unity Ads rewarded videos instead call a scene object with a yes or no result. The AdMob and
 * Audience Network rewarded-video Show methods also request the next video.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class AdsManager : MonoBehaviour {

    /// <summary>
    /// Set to the first instance in Awake; any later copy destroys its own GameObject.
    /// </summary>
    public static AdsManager instance = null;
    public enum AdMode{
        TestMode,
        LiveMode
    }
    /// <summary>
    /// Read only in Awake, so changing it afterwards does not change which ids are used; only
    /// testMode is checked later.
    /// </summary>
    public AdMode adMode;
    /// <summary>
    /// When true, AdMob requests use the fixed test ids; the Audience Network and Unity Ads units
    /// do not read it.
    /// </summary>
    bool testMode;
    /******************* Admob Parameters ****************/
    private BannerView bannerView;
    /// <summary>
    /// Replaced on every request after the old one is destroyed, so at most one AdMob interstitial
    /// is held.
    /// </summary>
    private InterstitialAd interstitial;
    /// <summary>
    /// Set by the load-failure handler and cleared on each new request; ShowAdmobInterstitial
    /// re-requests only while it is true.
    /// </summary>
    private bool admobInterstitialFailed;
	/// <summary>
	/// The SDK's shared rewarded-video object, taken in Start, where its handlers are added once.
	/// </summary>
	public RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// These reward flags are set by the AdMob reward handler and the Audience Network close
    /// handler from the stored purpose number; here only Start clears them.
    /// </summary>
    [HideInInspector]
    public bool mainMenuReward,levelSelectionReward,characterSelectionReward,gunSelectionReward,gameplayNativeReward,doubleReward,reSpawnPlayer;
    
    /***************** Facebook Ads Parameters ***************/
    private AudienceNetwork.RewardedVideoAd
    rewardedVideoAd;
    /// <summary>
    /// True from a successful load until the unit is shown; ShowFacebookRewardedVideo shows only
    /// while it is true.
    /// </summary>
    private bool isFbRewardedVideoLoaded = false;
    /// <summary>
    /// Cleared on load and set on close, so the activity-destroyed callback can tell a closed video
    /// from one torn down first.
    /// </summary>
    private bool didFbRewardedVideoClosed = false;
    AudienceNetwork.InterstitialAd interstitialAd;
    /// <summary>
    /// Same pair of flags as for the rewarded video, used by ShowFacebookInterstitial and the
    /// interstitial callbacks.
    /// </summary>
    private bool isFbInterstitialLoaded = false;
    private bool didFbInterstitialClose = false;
    private AudienceNetwork.AdView adView;
    
    [Header("Admob Ids")]
    [Space(2)]
    public string androidAppId;
    public string iOSAppId;
    public string androidBanner;
    public string androidInterstitial;
    public string androidRewardVideo;
    public string iOSBanner;
    public string iOSInterstitial;
    public string iOSRewardVideo;
    /// <summary>
    /// Stored by ShowAdmobRewardBasedVideo only when a video is shown. Values 1 to 7 pick a flag in
    /// HandleRewardBasedVideoRewarded, and any other value, including the initial 0, sets none.
    /// </summary>
    private int admobRewardPurpose;
    
    [Header("Facebook Ids")]
    [Space(2)]
    public string fbAndroidBanner;
    public string fbAndroidInterstitial;
    public string fbAndroidRewardVideo;
    public string fbIosBanner;
    public string fbIosInterstitial;
    public string fbIosRewardVideo;
    /// <summary>
    /// Stored by ShowFacebookRewardedVideo and read in the close callback. It is never reset, so a
    /// close uses the last purpose that was shown.
    /// </summary>
    private int fbRewardPurpose;
    /// <summary>
    /// testMode is fixed here, before Start reads it.
    /// </summary>
    public void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            // A second copy removes its own GameObject, so instance keeps pointing at the first
            // one.
            Destroy(this.gameObject);
        }
        if(adMode == AdMode.TestMode)
        {
            testMode = true;
        }
        else
        {
            testMode = false;
        }
        // Keeps the object across scene loads, so loaded ads and reward flags persist between
        // scenes.
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Releases the Audience Network units currently held.
    /// </summary>
    private void OnDestroy()
	{
		if (rewardedVideoAd != null) rewardedVideoAd.Dispose();
		Debug.Log("RewardedVideoAdTest was destroyed!");

		if (interstitialAd != null) interstitialAd.Dispose();
		Debug.Log("InterstitialAdTest was destroyed!");

		if (this.adView) adView.Dispose();
		Debug.Log("AdViewTest was destroyed!");
	}


    
    // Use this for initialization
    public void Start () {
        // In live mode the Android app id is used on every platform.
        string appId;
        if(testMode)
        {
            appId = "YOUR_TEST_ADMOB_APP_ID";
        }
        else
        {
              appId = androidAppId;
        }

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);
        
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

        // Interstitials from both networks are requested only when the stored purchase value is
        // not 3; rewarded videos are requested in either case.
        if (PlayerPrefsManager.GetAdsPurchased()!= 3)
        {
        	RequestAdmobInterstitial();
		    RequestFacebookInterstitial();
        }

        // Clears every reward flag before any rewarded video can complete.
        RewardToFalse();
        RequestFacebookRewardedVideo();
        RequestAdmobRewardBasedVideo();
    }
    void RewardToFalse()
    {
        mainMenuReward = false;
        levelSelectionReward = false;
        characterSelectionReward = false;
        gameplayNativeReward = false;
        doubleReward = false;
        reSpawnPlayer = false;
        gunSelectionReward = false;

    }
    // Returns an ad request with custom ad targeting.
    private AdRequest CreateAdRequest()
    {
        // A new request is built on each call, so the npa extra carries the GDPR setting current
        // at that moment, sent as that value's string form.
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("YOUR_TEST_DEVICE_ID")
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
	      	.AddExtra("npa", PlayerPrefsManager.GetGDPRValue().ToString()) // non personilized ads
            .Build();
    }

    /******************* Admob Ads Function ********************/

    public void RequestAdmobBanner()
    {
		// Must run before ShowAdmobBanner or HideAdmobBanner do anything, since both skip a null
		// view.
		string bannerId;
        if(testMode)
        {
            bannerId = "YOUR_TEST_BANNER_ID";
        }
        else
        {
            bannerId = androidBanner;
        }
        // The old view is destroyed first so that repeated calls leave a single banner and its
        // handlers.
        if (bannerView != null) {
          bannerView.Destroy();
        }
        bannerView = new BannerView(bannerId,AdSize.Banner,AdPosition.Top);
        // Register for ad events.
        bannerView.OnAdLoaded += this.HandleAdLoaded;
        bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        bannerView.OnAdOpening += this.HandleAdOpened;
        bannerView.OnAdClosed += this.HandleAdClosed;
        bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
        bannerView.LoadAd(CreateAdRequest());
    }
    private void RequestAdmobInterstitial()
	{
        string interstitialId;
        if(testMode)
        {
            interstitialId= "YOUR_TEST_INTERSTITIAL_ID";
        }
        else{
            interstitialId = androidInterstitial;
        }

    	// Clean up interstitial before using it
    	if (interstitial != null) {
	      interstitial.Destroy();
	    }

    	// Cleared before the new load, so a failure of the replaced ad cannot trigger another
    	// request while this one loads.
    	admobInterstitialFailed = false;
    	interstitial = new InterstitialAd(interstitialId);
		// Called when an ad request has successfully loaded.
		interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		interstitial.OnAdOpening += this.HandleInterstitialOpened;
		// Called when the ad is closed.
		interstitial.OnAdClosed += this.HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

		interstitial.LoadAd(CreateAdRequest());
	}
	
	/// <summary>
	/// Uses the same test or live choice as the other AdMob ids and loads through the shared object
	/// set up in Start.
	/// </summary>
	public void RequestAdmobRewardBasedVideo()
    {
        string rewardVidId;
        if(testMode)
        {
            rewardVidId = "YOUR_TEST_REWARDED_VIDEO_ID";
        }
        else
        {
            rewardVidId = androidRewardVideo;
        }

        rewardBasedVideo.LoadAd(CreateAdRequest(),rewardVidId);
	}
	
	public void ShowAdmobInterstitial()
	{
		// Expects RequestAdmobInterstitial to have run, which Start does only when the purchase
		// value is not 3.
		if (interstitial.IsLoaded()) 
		{
            interstitial.Show();
        }
        else 
		{
            print("Interstitial is not ready yet");
            // A load still under way is kept; only a failed one is requested again. A shown ad
            // is replaced once it closes, in HandleInterstitialClosed.
            if (admobInterstitialFailed) RequestAdmobInterstitial();
        }
	}
	
	public void ShowAdmobBanner()
    {
       if(bannerView != null)
        {
            bannerView.Show();
        }
    }
    public void HideAdmobBanner()
    {
       if(bannerView != null)
        {
            bannerView.Hide();
        }
    }
	
	/// <summary>
	/// purpose is stored only when a video is really shown, so a call with nothing loaded leaves
	/// the previous purpose in place.
	/// </summary>
	public void ShowAdmobRewardBasedVideo(int purpose)
	{
        if (rewardBasedVideo.IsLoaded()) 
		{
            admobRewardPurpose = purpose;
            rewardBasedVideo.Show();
        }
        else 
		{
           print("Reward based video ad is not ready yet");
        }
        // A new load is requested on every call, whether or not a video was shown.
        RequestAdmobRewardBasedVideo();
	}
    /// <summary>
    /// Sets no purpose, so the reward handler uses whatever admobRewardPurpose already holds, which
    /// is 0 until ShowAdmobRewardBasedVideo shows a video.
    /// </summary>
    public void ShowAdmobRewardedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        RequestAdmobRewardBasedVideo();
    }


    /*********************  FacebookAds Functions *********************/
    public void RequestFacebookRewardedVideo()
	{
        // Each call makes a new unit and replaces the reference. The callbacks below refer to the
        // field, except the close callback, which disposes its own unit.
        rewardedVideoAd = new AudienceNetwork.RewardedVideoAd(fbAndroidRewardVideo);
        AudienceNetwork.RewardedVideoAd requestedRewardedVideoAd = rewardedVideoAd;

		// Passed only to the placement unit below.
		AudienceNetwork.RewardData rewardData = new AudienceNetwork.RewardData
		{
			UserId = "USER_ID",
			Currency = "REWARD_ID"
		};

		// Create the rewarded video unit with a placement ID.
		AudienceNetwork.RewardedVideoAd placementRewardedVideoAd = new AudienceNetwork.RewardedVideoAd(
			"YOUR_PLACEMENT_ID",
			rewardData);
		// Nothing loads or shows this unit, so it is released at once.
		placementRewardedVideoAd.Dispose();

		// Set delegates for Rewarded Video events.
		rewardedVideoAd.Register(this.gameObject);
		// A load marks the unit ready and resets the close flag for the new cycle.
		rewardedVideoAd.RewardedVideoAdDidLoad = delegate()
		{
			Debug.Log("RewardedVideo ad loaded.");
			isFbRewardedVideoLoaded = true;
			didFbRewardedVideoClosed = false;
		};
		// After a failed load isFbRewardedVideoLoaded stays false, so the next
		// ShowFacebookRewardedVideo disposes this unit and requests again one second later.
		rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate(string error)
		{
			Debug.Log("RewardedVideo ad failed to load with error: " + error);
		};
		rewardedVideoAd.RewardedVideoAdWillLogImpression = delegate()
		{
			Debug.Log("RewardedVideo ad logged impression.");
		};
		rewardedVideoAd.RewardedVideoAdDidClick = delegate()
		{
			Debug.Log("RewardedVideo ad clicked.");
		};


		// Server validation results are only logged and do not touch the reward flags.
		rewardedVideoAd.RewardedVideoAdDidSucceed = delegate()
		{
			Debug.Log("Rewarded video ad validated by server");
		};
		rewardedVideoAd.RewardedVideoAdDidFail = delegate()
		{
			Debug.Log("Rewarded video ad not validated, or no response from server");
		};
		// The reward is granted on close, not on validation. For example, a video shown with
		// purpose 3 sets doubleReward when it closes, and purposes outside 1 to 7 set nothing.
		rewardedVideoAd.RewardedVideoAdDidClose = delegate()
		{
			Debug.Log("Rewarded video ad did close.");
			didFbRewardedVideoClosed = true;
            
            if(fbRewardPurpose == 1)
            {
			
            gameplayNativeReward = true;
            

            }else if (fbRewardPurpose == 2)
            {
            reSpawnPlayer = true;

            }else if (fbRewardPurpose == 3)
            {
            doubleReward = true;
            
            }else if (fbRewardPurpose == 4)
            {
            characterSelectionReward = true;
           

            }else if (fbRewardPurpose == 5)
            {
            mainMenuReward = true;
            
            }else if (fbRewardPurpose == 6)
            {
            levelSelectionReward = true;
             
            }else if (fbRewardPurpose == 7)
            {
            gunSelectionReward = true;
            }

            // The closed unit is disposed, even when the delayed request in
            // ShowFacebookRewardedVideo has already put the next unit in the field.
            requestedRewardedVideoAd.Dispose();
			
		};
		// Logs only when the activity goes away before the close callback ran, so no reward flag
		// is set on this path.
		rewardedVideoAd.RewardedVideoAdActivityDestroyed = delegate()
		{
			if (!didFbRewardedVideoClosed) {
				Debug.Log("Rewarded video activity destroyed without being closed first.");
				Debug.Log("Game should resume. User should not get a reward.");
			}
		};
		rewardedVideoAd.LoadAd();
	}

    public void RequestFacebookInterstitial()
    {
        // Each call makes a new unit and replaces the reference, so the callbacks act on the
        // newest ad, except the close callback, which disposes its own unit.
        interstitialAd = new AudienceNetwork.InterstitialAd(fbAndroidInterstitial);
        AudienceNetwork.InterstitialAd requestedInterstitialAd = interstitialAd;
      
        interstitialAd.Register(this.gameObject);

		// A load marks the unit ready for ShowFacebookInterstitial and resets the close flag.
		interstitialAd.InterstitialAdDidLoad = delegate()
		{
			Debug.Log("Interstitial ad loaded.");
			isFbInterstitialLoaded = true;
			didFbInterstitialClose = false;
		};
		interstitialAd.InterstitialAdDidFailWithError = delegate(string error)
		{
			Debug.Log("Interstitial ad failed to load with error: " + error);
		};
		interstitialAd.InterstitialAdWillLogImpression = delegate()
		{
			Debug.Log("Interstitial ad logged impression.");
		};
		interstitialAd.InterstitialAdDidClick = delegate()
		{
			Debug.Log("Interstitial ad clicked.");
		};
		interstitialAd.InterstitialAdDidClose = delegate()
		{
			Debug.Log("Interstitial ad did close.");
			didFbInterstitialClose = true;
            
            // The closed unit, not a newer one that the delayed request put in the field.
            requestedInterstitialAd.Dispose();
            
		
		};
		// Logs only when the activity ends before the close callback ran.
		interstitialAd.interstitialAdActivityDestroyed = delegate()
		{
			if (!didFbInterstitialClose) {
				Debug.Log("Interstitial activity destroyed without being closed first.");
				Debug.Log("Game should resume.");
			}
		};
		interstitialAd.LoadAd();
        
    }
    public void ShowFacebookBanner()
    {

        // Each call disposes the previous view and builds a new one, so repeated calls leave a
        // single banner.
        if (this.adView) adView.Dispose();
       
		adView = new AudienceNetwork.AdView(fbAndroidBanner, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
	   
		adView.Register(this.gameObject);

		// The banner is shown at the top only once it loads; failures, impressions and clicks
		// trigger nothing.
		adView.AdViewDidLoad = delegate()
		{
			adView.Show(AudienceNetwork.AdPosition.TOP);
		};
		adView.AdViewDidFailWithError = delegate(string error)
		{
		};
		adView.AdViewWillLogImpression = delegate()
		{
		};
		adView.AdViewDidClick = delegate()
		{
		};
        
        adView.LoadAd();
    }
    /// <summary>
    /// Lets callers check readiness before calling ShowFacebookRewardedVideo, without touching the
    /// unit.
    /// </summary>
    public bool IsFacebookRewardedVideoAvailable()
	{
		return isFbRewardedVideoLoaded;
	}
	public void ShowFacebookRewardedVideo(int purpose)
	{
        if(isFbRewardedVideoLoaded)
        {
            fbRewardPurpose = purpose;
        
            rewardedVideoAd.Show();
            // Cleared right after showing, so a second call cannot show the same unit again.
            isFbRewardedVideoLoaded = false;
        }
        else if (rewardedVideoAd != null)
        {
            // The unit that has not loaded is released, since the request below replaces it.
            rewardedVideoAd.Dispose();
        }
        
        // Invoke finds the method by its name, so renaming RequestFacebookRewardedVideo stops the
        // reload without an error. After the one-second delay a new unit takes the field while the
        // shown one may still be open, which is why the close callback disposes its captured unit.
        Invoke("RequestFacebookRewardedVideo", 1);
	}
	    public bool IsFacebookInterstitialAvailable()
    {
        return isFbInterstitialLoaded;
    }
    public void ShowFacebookInterstitial()
    {

        if (isFbInterstitialLoaded) {
			interstitialAd.Show();
			isFbInterstitialLoaded = false;
		}
		else if (interstitialAd != null)
		{
			// The unit that has not loaded is released, since the request below replaces it.
			interstitialAd.Dispose();
		}
		// Same delayed reload by method name as for the rewarded video.
		Invoke("RequestFacebookInterstitial", 1);
        
    }
    /// <summary>
    /// Disposes rather than hides, so showing it again needs ShowFacebookBanner and a fresh load.
    /// </summary>
    public void HideFacebookBanner()
    {
        if (this.adView) adView.Dispose();
    }

    /********************* Unity Ads Function ***********************/

    public void ShowUnityAd()
    {
        // Shows with no readiness check and no result callback.
        Advertisement.Show();
        
    }
    /// <summary>
    /// The callback decides the reward. When the placement is not ready nothing is shown and no
    /// callback runs, so the game gets neither DoubleTheReward nor RewardedVideoFailed.
    /// </summary>
    public void ShowUnityRewardedVideoForDoubleReward()
    {
        // Check if UnityAds ready before calling Show method:
        string RVid = "rewardedVideo";
        if (RVid.Equals(string.Empty))
        {
            RVid = null;
        }


        ShowOptions RVoptions = new ShowOptions();
        RVoptions.resultCallback = AdCallbackhandlerForDoubleReward;
        if (Advertisement.IsReady(RVid))
        {
            Advertisement.Show(RVid, RVoptions);
        }
        
    }
    /// <summary>
    /// Uses the same pattern; its callback only logs a finished video.
    /// </summary>
    public void ShowUnityRewardedVideoForGameplayCoins()
    {
        // Check if UnityAds ready before calling Show method:
        string RVid = "rewardedVideo";
        if (RVid.Equals(string.Empty))
        {
            RVid = null;
        }


        ShowOptions RVoptions = new ShowOptions();
        RVoptions.resultCallback = AdCallbackhandlerForGameplayCoins;
        if (Advertisement.IsReady(RVid))
        {
            Advertisement.Show(RVid, RVoptions);
        }
        
    }
    /// <summary>
    /// When the placement is not ready, MapSelection receives neither a yes nor a no.
    /// </summary>
    public void ShowUnityRewardedVideoForCharacterSelectCoins()
    {
        // Check if UnityAds ready before calling Show method:
        string RVid = "rewardedVideo";
        if (RVid.Equals(string.Empty))
        {
            RVid = null;
        }


        ShowOptions RVoptions = new ShowOptions();
        RVoptions.resultCallback = AdCallbackhandlerForCharacterSelectCoins;
        if (Advertisement.IsReady(RVid))
        {
            Advertisement.Show(RVid, RVoptions);
        }
    }
    
    /// <summary>
    /// When the placement is not ready, GearSelection receives neither a yes nor a no.
    /// </summary>
    public void ShowUnityRewardedVideoForGunSelectCoins()
    {
        // Check if UnityAds ready before calling Show method:
        string RVid = "rewardedVideo";
        if (RVid.Equals(string.Empty))
        {
            RVid = null;
        }


        ShowOptions RVoptions = new ShowOptions();
        RVoptions.resultCallback = AdCallbackhandlerForGunSelectCoins;
        if (Advertisement.IsReady(RVid))
        {
            Advertisement.Show(RVid, RVoptions);
        }
    }
    /// <summary>
    /// When the placement is not ready, MainMenu receives neither a yes nor a no.
    /// </summary>
    public void ShowUnityRewardedVideoForMainMenu()
    {
        // Check if UnityAds ready before calling Show method:
        string RVid = "rewardedVideo";
        if (RVid.Equals(string.Empty))
        {
            RVid = null;
        }


        ShowOptions RVoptions = new ShowOptions();
        RVoptions.resultCallback = AdCallbackhandlerForMainMenu;
        if (Advertisement.IsReady(RVid))
        {
            Advertisement.Show(RVid, RVoptions);
        }
    }
    /// <summary>
    /// When the placement is not ready, LevelSelect receives neither a yes nor a no.
    /// </summary>
    public void ShowUnityRewardedVideoForLevelSelection()
    {
        // Check if UnityAds ready before calling Show method:
        string RVid = "rewardedVideo";
        if (RVid.Equals(string.Empty))
        {
            RVid = null;
        }


        ShowOptions RVoptions = new ShowOptions();
        RVoptions.resultCallback = AdCallbackhandlerForLevelSelection;
        if (Advertisement.IsReady(RVid))
        {
            Advertisement.Show(RVid, RVoptions);
        }
    }
    /// <summary>
    /// Skipped and Failed both report failure; only Finished doubles the reward.
    /// </summary>
    void AdCallbackhandlerForDoubleReward(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GameStateManager.instance.DoubleTheReward();
                break;
            case ShowResult.Skipped:
                GameStateManager.instance.RewardedVideoFailed();
                break;
            case ShowResult.Failed:
                GameStateManager.instance.RewardedVideoFailed();
                break;
        }
    }
    /// <summary>
    /// No result has a game effect here; Finished only logs.
    /// </summary>
    void AdCallbackhandlerForGameplayCoins(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Gameplay Coins Handler");
               
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
    /// <summary>
    /// FindObjectOfType searches the scene when the callback runs, so an active MapSelection must
    /// exist when the video ends.
    /// </summary>
    void AdCallbackhandlerForCharacterSelectCoins(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                FindObjectOfType<MapSelection>().YesCharacterSelectionReward();
                Debug.Log("Character Select Handler");
                break;
            case ShowResult.Skipped:
                FindObjectOfType<MapSelection>().NoCharacterSelectionReward();
                break;
            case ShowResult.Failed:
                FindObjectOfType<MapSelection>().NoCharacterSelectionReward();
                break;
        }
    }
    /// <summary>
    /// An active GearSelection must exist when the video ends; skipped and failed videos both give
    /// the no answer.
    /// </summary>
    void AdCallbackhandlerForGunSelectCoins(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                FindObjectOfType<GearSelection>().YesGunSelectionReward();
                Debug.Log("Character Select Handler");
                break;
            case ShowResult.Skipped:
                FindObjectOfType<GearSelection>().NoGunSelectionReward();
                break;
            case ShowResult.Failed:
                FindObjectOfType<GearSelection>().NoGunSelectionReward();
                break;
        }
    }
    /// <summary>
    /// An active MainMenu must exist when the video ends.
    /// </summary>
    void AdCallbackhandlerForMainMenu(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                FindObjectOfType<MainMenu>().YesMainMenuReward();
                Debug.Log("Main Menu Handler");
                break;
            case ShowResult.Skipped:
                FindObjectOfType<MainMenu>().NoMainMenuReward();
                break;
            case ShowResult.Failed:
                FindObjectOfType<MainMenu>().NoMainMenuReward();
                break;
        }
    }
    /// <summary>
    /// An active LevelSelect must exist when the video ends.
    /// </summary>
    void AdCallbackhandlerForLevelSelection(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                FindObjectOfType<LevelSelect>().YesLevelSelectReward();
                Debug.Log("Level Selection Handler");
                break;
            case ShowResult.Skipped:
                FindObjectOfType<LevelSelect>().NoLevelSelectReward();
                break;
            case ShowResult.Failed:
                FindObjectOfType<LevelSelect>().NoLevelSelectReward();
                break;
        }
    }
    #region Banner callback handlers

    /// <summary>
    /// The banner event handlers only log and change no state.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
        // Marks the failure so that the next ShowAdmobInterstitial makes a new request.
        admobInterstitialFailed = true;
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
        // A new load starts right after each shown interstitial closes.
        RequestAdmobInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");

    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    /// <summary>
    /// Only logs; the next load was already requested when the video was shown.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
		Debug.Log("Closed Or Something else");
    }

    /// <summary>
    /// Runs when AdMob grants the reward. The amount and type are only logged, and
    /// admobRewardPurpose picks the flag; for example, 4 sets characterSelectionReward.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {

        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
                        
                        if(admobRewardPurpose ==1)
                        {
                        gameplayNativeReward = true;
                        
                        }else if(admobRewardPurpose ==2)
                        {
                        reSpawnPlayer = true;
                        
                        }else if(admobRewardPurpose ==3)
                        {
                        doubleReward = true;
                        }else if(admobRewardPurpose ==4)
                        {
                        characterSelectionReward = true;
                    
                        }else if(admobRewardPurpose ==5)
                        {
                        mainMenuReward = true;
                        }else if(admobRewardPurpose ==6)
                        {
                        levelSelectionReward = true;
                        }else if(admobRewardPurpose ==7)
                        {
                        gunSelectionReward = true;
                        }
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }
    #endregion
    
}
