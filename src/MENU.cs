/*
 * Drives the main menu scene. At start it works out which galaxies are available, locked,
 * preview-only or store items, using saved PlayerPrefs flags, star totals and the payment model.
 * It then moves one tweened panel between galaxy selection, level selection and an options screen,
 * and tracks the current and previous screen. A locked galaxy can be unlocked with a rewarded
 * video from Chartboost, Unity Ads or Vungle; each completion callback ends in unlockGalaxy, which
 * reads fields a playVungle coroutine set just before. Purchases go through Unibill and are cached
 * as PlayerPrefs flags that later launches read back, and level loads run asynchronously behind a
 * one-second fade.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Linq;
using Unibill;
using ChartboostSDK;
using UnityEngine.Advertisements;
using System;

public class MENU : MonoBehaviour
{
    /// <summary>
    /// Set once in Awake from the "paymodel" preference: a stored 1 gives FREEMIUM, any other value
    /// gives UP_FRONT.
    /// </summary>
    gameINFO.paymentModel payModel;
    public UILabel debugString;

	public GameObject PFX;

    public float warpDistance = 5f;

    private int lastRandom = -1;
    /// <summary>
    /// Counts rewarded videos that showVid sent to Chartboost, starting at -1; once it reaches the
    /// threshold computed there, other ready networks are used first.
    /// </summary>
    private int cbvidshown = -1;
	public enum MENUSTATE
	{
		MAIN,
		LEVEL,
		OPTIONS,
		OTHER
	}
	public GameObject INTRO;
	public GameObject GALAXY_SELECTION;
	public GameObject LEVEL_SELECTION;
	public GameObject LOADING;
	public GameObject OPTIONS;
	public GameObject unlock;
	public GameObject particlesCore;
	public GameObject particlesTron;
	public TweenAlpha galaxyLockedTextTween;
	public TweenPosition galaxyLockedAnimTween;
	public Color ambientColor;
	/// <summary>
	/// Start copies each entry into PlayerPrefs under "award0", "award1" and so on, one key per
	/// entry.
	/// </summary>
	public int[] giveAwardsAt;
	public transitionFX transition;
	public TweenColor BG_colorTween;
	public nwGalaxyManager galaxyManager;
	public nwLevelSelection levelSelector;
	public GameObject loadingPlayButton;
	public AudioSource wooshStart;
	public UILabel[] unlockTexts;
	public GameObject GC_Reminder;
	public nwBuyPopup nwBuyPopupInstance;
	public Animation optionsCharPopup;
	public Animation galaxyAnimation;
	public GameObject galaxyDrag;
	public UIGrid galaxyGrid;
	public TweenPosition posTweener;
	[System.NonSerialized]
	public string levelSelector_galaxyName;
	[System.NonSerialized]
	public MENU.MENUSTATE menuState;

	private bool superShown;
	private bool cbShown;
	private float timeSS;
	private bool showingSuper;
	private bool vidPlaying;

	/// <summary>
	/// This field, galaxyID and unlockTextId name the galaxy that the pending rewarded video
	/// unlocks. Each playVungle coroutine sets them, and unlockGalaxy reads them when an ad
	/// finishes.
	/// </summary>
	private string unlockGalaxyString = "V_HG";
	private int galaxyID = 1;
	private int unlockTextId;
	public GameObject backButton;
	public delayedEnable galaxyDelay;
	private UITweener backAnimator;
	public UITexture unlockBtn;
	private bool eventsBound;
	private bool _unlockActive;
	private bool adHook;
	/// <summary>
	/// Screen indices are 0 for galaxy selection, 1 for level selection and 2 for options. cScreen
	/// is the current screen and pScreen the one PREVIOUS_SCREEN returns to.
	/// </summary>
	private int cScreen;
	private int pScreen;
	public UITexture LEVEL_BG;
	public TweenAlpha LEVEL_Alpha_Tween;
	public UITweener fadeToBlack;
	public UILabel galaxyLockedLabel;
	private Vector3 galaxy_pos;
	[System.NonSerialized]
	public Galaxy activeGalaxy;
	private bool transitioningToLevels;
	/// <summary>
	/// SHOW_OPTIONS flashes this text when the unlock button is inactive; checkIfVungleVidAvailable
	/// fills it for the no-ads, tutorial and everything-unlocked cases.
	/// </summary>
	private string lockedReason = string.Empty;
	public popChar charObject;
	private bool loadingLevel;
	[System.NonSerialized]
	public string levelToLoad = string.Empty;
	private AsyncOperation asyncLoad;
	public nwGetMoreGames getMoreGames;
	/// <summary>
	/// Counts Escape presses that come within 3 seconds of the previous one; Update quits once it
	/// reaches 1.
	/// </summary>
	private int quitInt;
	private float backPressTime;
	private bool recache;
	/// <summary>
	/// Counts the five-second ad checks in Update; every tenth one recaches a Chartboost video, and
	/// the recache flag limits that to once per instance.
	/// </summary>
	private int vidRetry;
	private float vungleCheckTime;
	private bool initVungCheck = true;
	public GameObject DRAG;
	private SpringPanel springX;
	private bool billerReady;
	/// <summary>
	/// The store catalogue. The purchase code treats index 0 as the core item, 1 as tr0n and 2 as
	/// the bundle.
	/// </summary>
	private PurchasableItem[] items;

	private bool firstFly = true;

	/// <summary>
	/// Deletes every saved preference, including purchase and unlock flags, level stars and the ad
	/// configuration string.
	/// </summary>
	public void resetPlayerPref()
	{
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Shows the background colour object only while the level background fade is at or below 0.1
	/// alpha.
	/// </summary>
	public void toggleFG()
	{
		if (LEVEL_Alpha_Tween.alpha <= 0.1f) {
			BG_colorTween.gameObject.SetActive(true);
		} else {
			BG_colorTween.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Chooses a rewarded video network, starts it and returns whether a ready video was found.
	/// Chartboost is used while it has a video and cbvidshown is below 3.3 × cbPerc; after that a
	/// ready Unity Ads or Vungle video comes first. The last branch still asks Chartboost for a
	/// video but returns false, so callers show their failure text.
	/// </summary>
	private bool showVid()
	{
		showingSuper = false;
		Debug.Log("SHOWING VIDEO");
		timeSS = Time.realtimeSinceStartup;
		bool show_unity = true;

		// Character 2 must be a digit, or float.Parse throws. With the default "55505", character
		// 2 is '5', so cbPerc = (5 + 1) / 10 = 0.6 and the threshold is 1.98. cbvidshown goes -1,
		// 0, 1, 2, so Chartboost gets three shows before the switch.
		string adString = PlayerPrefs.GetString("adString", "55505");
		float cbPerc = float.Parse(adString[2].ToString());
		cbPerc = (cbPerc + 1f) / 10f;
		bool cbHasVid = Chartboost.hasRewardedVideo(CBLocation.Default);

		if (cbvidshown >= 3.3f * cbPerc) {
			if (Advertisement.isInitialized && Advertisement.isReady("rewardedVideoZone")) {
				show_unity = false;
			}
			if (VungleAndroid.isVideoAvailable()) {
				show_unity = false;
			}
		}

		if (show_unity == true && cbHasVid == true) {
			cbvidshown++;
			Chartboost.showRewardedVideo(CBLocation.Default);
			return true;
		} else if (Advertisement.isInitialized && Advertisement.isReady("rewardedVideoZone")) {
			// The result is only logged, so the galaxy unlocks whatever the outcome, including
			// skipped or failed ads.
			Advertisement.Show("rewardedVideoZone", new ShowOptions {
				pause = false,
				resultCallback = result => {
					Debug.Log(result.ToString());
					unlockGalaxy();
				}
			});
			return true;
		} else if (VungleAndroid.isVideoAvailable()) {
			// The Vungle ad passes the stored "UID" preference; its end event reaches cbCloseV
			// through the OnEnable subscription.
			VungleAndroid.playIncentivizedAd(PlayerPrefs.GetString("UID", string.Empty));
			return true;
		} else {
			Chartboost.showRewardedVideo(CBLocation.Default);
			return false;
		}
	}

	/// <summary>
	/// Handles Chartboost completion: unlocks the pending galaxy, then caches the next rewarded
	/// video for a later showVid call.
	/// </summary>
	private void cbCloseA(CBLocation loc, int a)
	{
		unlockGalaxy();
		Chartboost.cacheRewardedVideo(CBLocation.Default);
	}

	/// <summary>
	/// Handles the Vungle ad-end event, subscribed in OnEnable; any ad end unlocks the pending
	/// galaxy.
	/// </summary>
	private void cbCloseV()
	{
		unlockGalaxy();
	}

	/// <summary>
	/// Applies the unlock chosen by the last playVungle coroutine. Galaxy indices 1 and 2 become
	/// AVAILABLE, higher ones only PREVIEW. The flag named by unlockGalaxyString is set to 1 so
	/// Start restores the unlock next launch. The drag panel springs to -800 × galaxyID on x (for
	/// example -1600 for galaxy 2) to centre that galaxy, and the particle effect is parented onto
	/// its graphic at scale 360.
	/// </summary>
	private void unlockGalaxy()
	{
		if (galaxyID < 3) {
			galaxyManager.galaxies[galaxyID].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
		} else {
			galaxyManager.galaxies[galaxyID].galaxyState = Galaxy.GALAXY_STATE.PREVIEW;
		}
		galaxyManager.initGalaxyGraphics();
		PlayerPrefs.SetInt(unlockGalaxyString, 1);
		cScreen = 0;
		Galaxy.currentGalaxy = galaxyManager.galaxies[galaxyID];
		springX.target = new Vector3(-800 * galaxyID, 0f, 0f);
		springX.enabled = true;
		Debug.Log("time after video: " + Time.realtimeSinceStartup);
		unlockTexts[unlockTextId].text = "[00ff00]ALL LEVELS UNLOCKED!";
		// SHOW_GALAXIES also reruns the ad availability check, so the unlock button reflects the
		// newly set flag.
		SHOW_GALAXIES();
		vidPlaying = false;

		PFX.gameObject.SetActive(true);
		PFX.transform.parent = galaxyManager.galaxyInstanceObject[galaxyID].gameObject.transform;
		PFX.transform.localPosition = Vector3.zero;
		PFX.transform.localScale = Vector3.one * 360f;

		galaxyLockedLabel.text = "Galaxy Unlocked!";
		galaxyLockedTextTween.Reset();
		galaxyLockedTextTween.enabled = true;
	}

	/// <summary>
	/// Rewarded-video unlock for galaxy index 1, using flag "V_HG" and unlock text 0; it exits at
	/// once if that galaxy is already unlocked. The pending-unlock fields are set right after
	/// showVid in the same frame, before any yield. After one second, if showVid returned false,
	/// the loading text becomes an error and the fade overlay is hidden.
	/// </summary>
	public IEnumerator playVungleHG()
	{
		if (PlayerPrefs.GetInt("V_HG", 0) == 1) {
			yield break;
		}
		if (vidPlaying) {
			yield break;
		}
		bool svid = showVid();
		unlockTexts[0].text = "loading video...";
		unlockGalaxyString = "V_HG";
		galaxyID = 1;
		unlockTextId = 0;
		yield return new WaitForSeconds(1f);
		if (!svid) {
			unlockTexts[0].text = "Unable to show video. Please try again later";
			fadeToBlack.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same flow as playVungleHG for galaxy index 2, flag "V_EA" and unlock text 1.
	/// </summary>
	public IEnumerator playVungleEA()
	{
		if (PlayerPrefs.GetInt("V_EA", 0) == 1) {
			yield break;
		}
		if (vidPlaying) {
			yield break;
		}
		bool svid = showVid();
		unlockTexts[1].text = "loading video...";
		unlockGalaxyString = "V_EA";
		galaxyID = 2;
		unlockTextId = 1;
		yield return new WaitForSeconds(1f);
		if (!svid) {
			unlockTexts[1].text = "unable to show video. Sorry";
			fadeToBlack.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same flow for galaxy index 4, flag "V_TR" and unlock text 3. In all four coroutines the text
	/// index is the galaxy index minus one.
	/// </summary>
	public IEnumerator playVungleTR()
	{
		if (PlayerPrefs.GetInt("V_TR", 0) == 1) {
			yield break;
		}
		if (vidPlaying) {
			yield break;
		}
		bool svid = showVid();
		unlockTexts[3].text = "loading video...";
		unlockGalaxyString = "V_TR";
		galaxyID = 4;
		unlockTextId = 3;
		yield return new WaitForSeconds(1f);
		if (!svid) {
			unlockTexts[3].text = "unable to show video. Sorry";
			fadeToBlack.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same flow for galaxy index 3, flag "V_CO" and unlock text 2; unlockGalaxy makes this galaxy
	/// PREVIEW, not AVAILABLE.
	/// </summary>
	public IEnumerator playVungleCO()
	{
		if (PlayerPrefs.GetInt("V_CO", 0) == 1) {
			yield break;
		}
		if (vidPlaying) {
			yield break;
		}
		bool svid = showVid();
		unlockTexts[2].text = "loading video...";
		unlockGalaxyString = "V_CO";
		galaxyID = 3;
		unlockTextId = 2;
		yield return new WaitForSeconds(1f);
		if (!svid) {
			unlockTexts[2].text = "unable to show video. Sorry";
			fadeToBlack.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the back button and replays its animation when the panel's target y is above 250, and
	/// hides it at the galaxy position of 0. The level and options targets are Screen.height ×
	/// warpDistance and twice that, so with the default warpDistance of 5 they pass the test on any
	/// screen taller than 50 pixels. A y below 50 snaps to 0 so the galaxy view rests at its
	/// origin.
	/// </summary>
	public void toggleBackButton()
	{
		if (posTweener.to.y > 250f) {
			backButton.SetActive(true);
			backAnimator.enabled = true;
			backAnimator.Reset();
			backAnimator.Play();
		} else {
			backButton.SetActive(false);
		}
		Vector3 pos = posTweener.gameObject.transform.localPosition;
		if (pos.y < 50f) {
			pos.y = 0f;
		}
		posTweener.gameObject.transform.localPosition = pos;
	}

	/// <summary>
	/// Runs before Start: sets the payment model that Start relies on, takes the back button's
	/// tween from its first child, and hides galaxy selection until Start picks a screen.
	/// </summary>
	private void Awake()
	{
        payModel = (PlayerPrefs.GetInt("paymodel", 0) == 1) ? gameINFO.paymentModel.FREEMIUM : gameINFO.paymentModel.UP_FRONT;
		backAnimator = (backButton.transform.GetChild(0).GetComponent(typeof(UITweener)) as UITweener);
		Screen.sleepTimeout = 300;
		GALAXY_SELECTION.SetActive(false);
		RenderSettings.ambientLight = this.ambientColor;
	}

	/// <summary>
	/// Requests a Chartboost rewarded video and subscribes the ad callbacks; OnDisable removes the
	/// same handlers. Removing with a new delegate works because delegates compare equal by target
	/// and method. Exceptions from the ad SDKs are swallowed, so the menu keeps working without
	/// ads.
	/// </summary>
	private void OnEnable()
	{
		if (!this.adHook) {
			this.adHook = true;
		}
		try {
			Chartboost.cacheRewardedVideo(CBLocation.Default);
			Chartboost.didCacheRewardedVideo += new Action<CBLocation>(this.cbVideoReady);
			Chartboost.didCompleteRewardedVideo += new Action<CBLocation, int>(this.cbCloseA);
			Chartboost.didDisplayRewardedVideo += new Action<CBLocation>(this.cbDispVid);
			VungleAndroidManager.onAdEndEvent += new Action(this.cbCloseV);
		} catch {
		}
	}

	private void cbDispVid(CBLocation loc)
	{
		Debug.Log("cbDispVid");
	}

	private void showUnlockBtn(Dictionary<string, object> dict)
	{
		this.showUnlockBtn();
	}

	/// <summary>
	/// Activates the unlock button only when one is assigned.
	/// </summary>
	private void showUnlockBtn()
	{
		if (this.unlockBtn != null) {
			this.unlockActive = true;
		}
	}

	/// <summary>
	/// The setter also sets the button alpha, 1 when active and 0.5 when inactive; the getter only
	/// reads the backing field.
	/// </summary>
	private bool unlockActive {
		get {
			return this._unlockActive;
		}
		set {
			this.unlockBtn.alpha = 1f;
			if (!value) {
				this.unlockBtn.alpha = 0.5f;
			}
			this._unlockActive = value;
		}
	}

	/// <summary>
	/// Runs when Chartboost caches a video: records it in nwAdManager for checkIfVungleVidAvailable
	/// and shows the unlock button.
	/// </summary>
	private void cbVideoReady(CBLocation loc)
	{
		nwAdManager.cbVidReady = true;
		if (this.unlockBtn == null) {
			Debug.Log("nwErr null");
			return;
		}
		this.unlockActive = true;
		this.unlockBtn.gameObject.SetActive(true);
	}

	/// <summary>
	/// Same as cbVideoReady, but records a ready Vungle video.
	/// </summary>
	private void vungleReady()
	{
		nwAdManager.vungleVidReady = true;
		if (this.unlockBtn == null) {
			Debug.Log("nwErr null");
			return;
		}
		this.unlockActive = true;
		this.unlockBtn.gameObject.SetActive(true);
	}

	/// <summary>
	/// Decides whether the video unlock is offered, checking in order. More than 10 crashes, the
	/// up-front model, contentAvailable 9 or any purchase flag hides the button. With no Unity Ads
	/// or Chartboost video, the button is hidden with a no-ads reason, and the method stops unless
	/// Vungle has a video. An unfinished tutorial or all four video flags set leaves it inactive
	/// with a reason; otherwise it is activated and shown.
	/// </summary>
	private void checkIfVungleVidAvailable()
	{
		if (PlayerPrefs.GetInt("crashed", 0) > 10) {
			this.unlockActive = false;
			this.unlockBtn.gameObject.SetActive(false);
			return;
		}
        if (PlayerPrefs.GetInt("paymodel", 0) == (int)gameINFO.paymentModel.UP_FRONT) {
            this.unlockActive = false;
            this.unlockBtn.gameObject.SetActive(false);
            return;
        }
		this.unlockActive = true;

        if (PlayerPrefs.GetInt("contentAvailable", 0) == 9 ||
            PlayerPrefs.GetInt("all_bought", 0) > 0 ||
            PlayerPrefs.GetInt("tr0n_bought", 0) > 0 ||
            PlayerPrefs.GetInt("core_bought", 0) > 0) {
			this.unlockActive = false;
			this.unlockBtn.gameObject.SetActive(false);
			this.lockedReason = string.Empty;
			return;
		}

		Debug.Log("galaxyUnlockAvailable? cb: " + Chartboost.hasRewardedVideo(CBLocation.Default) + "(" + nwAdManager.cbVidReady
			+ ") | v: " + VungleAndroid.isVideoAvailable() + "(" + nwAdManager.vungleVidReady + ")");
		Debug.Log("galaxyUnlockAvailable2? uni: " + Advertisement.isReady("rewardedVideoZone"));


		// When only Vungle has a video, the method carries on, and the final step can activate and
		// show the button again.
		if (!Advertisement.isReady("rewardedVideoZone") && !nwAdManager.cbVidReady && !Chartboost.hasRewardedVideo(CBLocation.Default)) {
			this.unlockActive = false;
			this.lockedReason = "No internet connection or ADs downloaded";
			this.unlockBtn.gameObject.SetActive(false);
			if (!VungleAndroid.isVideoAvailable() && !nwAdManager.vungleVidReady) {
                return;
            }
		}
		// The tutorial counts as finished once level K_29 has at least one saved star.
		if (PlayerPrefs.GetInt("LVL_K_29_stars", 0) < 1) {
			this.unlockActive = false;
			this.lockedReason = "Please complete TUTORIAL  levels first";
			return;
		}

		// unlockGalaxy sets each flag to 1, so the sum exceeds 3 only when all four galaxies have
		// been unlocked by video.
		if (PlayerPrefs.GetInt("V_HG", 0) + PlayerPrefs.GetInt("V_EA", 0) + PlayerPrefs.GetInt("V_TR", 0) + PlayerPrefs.GetInt("V_CO", 0) > 3) {
			this.unlockActive = false;
			this.lockedReason = "Everything already unlocked";
			return;
		}
		this.unlockActive = true;

		this.unlockBtn.gameObject.SetActive(true);
	}

	public void unloadEvents()
	{
	}

	private void OnDisable()
	{
		try {
			Chartboost.didCacheRewardedVideo -= new Action<CBLocation>(this.cbVideoReady);
			Chartboost.didCompleteRewardedVideo -= new Action<CBLocation, int>(this.cbCloseA);
			Chartboost.didDisplayRewardedVideo -= new Action<CBLocation>(this.cbDispVid);
			VungleAndroidManager.onAdEndEvent -= new Action(this.cbCloseV);
		} catch {
		}
	}

	/// <summary>
	/// Springs the drag panel to a random slot from 0 to 4 (integer Random.Range excludes its
	/// maximum) at -800 per slot. Start schedules this only when testing is enabled.
	/// </summary>
	private void debugThing()
	{
		springX.target = new Vector3(-UnityEngine.Random.Range(0, 5) * 800, 0f, 0f);
		springX.enabled = true;
	}

	/// <summary>
	/// Sets up the menu. The "menu" preference picks the screen and is reset to 0 at once: 0 is a
	/// fresh entry, 1 returns to galaxy selection, and 2 reopens the level list of the galaxy
	/// LOAD_LEVEL saved. Galaxy states are then built in layers, each overriding the one before:
	/// star totals and done flags, video unlocks, then star gates (up front) or purchase flags and
	/// ordered progression (freemium). Finally the panels are offset and the chosen screen is
	/// shown.
	/// </summary>
	private void Start()
	{
		PlayerPrefs.SetInt("menu_session", PlayerPrefs.GetInt("menu_session", 0) + 1);
		// This runs before the galaxy states are set, so it sees only the saved flags.
		this.checkIfVungleVidAvailable();
		if (nwAnalytics.Instance == null) {
			GameObject newObj = new GameObject();
			nwAnalytics component = newObj.AddComponent(typeof(nwAnalytics)) as nwAnalytics;
			newObj.name = "nwAnalytics";
			nwAnalytics.Instance = component;
		}

		// The SpringPanel that unlockGalaxy and debugThing use to scroll the row of galaxies.
		springX = DRAG.GetComponent(typeof(SpringPanel)) as SpringPanel;
		if (testDROID.testingEnabled) {
			Invoke("debugThing", .5f);
		}
		int intScreen = PlayerPrefs.GetInt("menu", 0);
		PlayerPrefs.SetInt("menu", 0);

		if (!UnityEngine.Social.localUser.authenticated) {
			GC_Reminder.SetActive(true);
		}

		// Unibill is initialised only on a fresh entry with fewer than two recorded crashes. Debug
		// builds clear the purchase flags first, so onBillerReady rebuilds them from what the
		// store reports as owned.
		if (intScreen == 0 && PlayerPrefs.GetInt("crashed", 0) < 2) {
			if (Debug.isDebugBuild) {
				PlayerPrefs.SetInt("all_bought", 0);
				PlayerPrefs.SetInt("core_bought", 0);
				PlayerPrefs.SetInt("tr0n_bought", 0);
			}
			Debug.Log("UNIBILL INITIALIZING NW");
			try {
				Unibiller.onBillerReady += new Action<UnibillState>(this.onBillerReady);
				Unibiller.onTransactionsRestored += new Action<bool>(this.onTransactionsRestored);
				Unibiller.onPurchaseCancelled += new Action<PurchasableItem>(this.onCancelled);
				Unibiller.onPurchaseFailed += new Action<PurchasableItem>(this.onFailed);
				Unibiller.onPurchaseComplete += new Action<PurchasableItem>(this.onPurchased);
				Unibiller.onPurchaseRefunded += new Action<PurchasableItem>(this.onRefund);
				Unibiller.Initialise(null);
			} catch {
			}
		}

		// Initialised can already be true from an earlier menu visit, and then the catalogue is
		// read directly. Otherwise a store failure event is sent, even if initialisation is still
		// pending.
		if (Unibiller.Initialised) {
			this.items = Unibiller.AllPurchasableItems;
		} else {
			nwAnalytics.Instance.sendEventWith("STORE_EVENT", "FAILED_TO_LOAD", "FAILED_TO_LOAD", 1L);
		}

		// getStarsNeeded asks for 35 stars for galaxy 1 and 80 for galaxy 2; the done flag of the
		// galaxy before also unlocks each one.
		if (PlayerPrefs.GetInt("hello_world_done", 0) > 0 || this.getTotalStarCount() >= this.getStarsNeeded(this.galaxyManager.galaxies[1])) {
			this.galaxyManager.galaxies[1].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
		}
		if (PlayerPrefs.GetInt("high_grounds_done", 0) > 0 || this.getTotalStarCount() >= this.getStarsNeeded(this.galaxyManager.galaxies[2])) {
			this.galaxyManager.galaxies[2].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
		}
		if (PlayerPrefs.GetInt("V_HG", 0) > 0) {
			this.galaxyManager.galaxies[1].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
		}
		if (PlayerPrefs.GetInt("V_EA", 0) > 0) {
			this.galaxyManager.galaxies[2].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
		}

		// In the up-front model, galaxies 3 and 4 open only through stars (135 and 200) or the
		// done flag of the galaxy before. Otherwise they are set to LOCKED again, overriding any
		// earlier state.
		if (this.payModel == gameINFO.paymentModel.UP_FRONT) {
			if (PlayerPrefs.GetInt("earth_done", 0) > 0 || this.getTotalStarCount() >= this.getStarsNeeded(this.galaxyManager.galaxies[3])) {
				this.galaxyManager.galaxies[3].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
			} else {
				this.galaxyManager.galaxies[3].galaxyState = Galaxy.GALAXY_STATE.LOCKED;
			}
			if (PlayerPrefs.GetInt("core_done", 0) > 0 || this.getTotalStarCount() >= this.getStarsNeeded(this.galaxyManager.galaxies[4])) {
				this.galaxyManager.galaxies[4].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
			} else {
				this.galaxyManager.galaxies[4].galaxyState = Galaxy.GALAXY_STATE.LOCKED;
			}
		} else {
			// Every purchase path in this class writes 123 as the owned marker; contentAvailable 9
			// also unlocks everything.
			if (PlayerPrefs.GetInt("all_bought", 0) == 123 || PlayerPrefs.GetInt("contentAvailable", 0) == 9) {
				Galaxy[] ownedGalaxies = this.galaxyManager.galaxies;
				for (int k = 0; k < ownedGalaxies.Length; k++) {
					ownedGalaxies[k].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
				}
			}
			if (PlayerPrefs.GetInt("core_bought", 0) == 123) {
				this.galaxyManager.galaxies[3].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
			}
			if (PlayerPrefs.GetInt("tr0n_bought", 0) == 123) {
				this.galaxyManager.galaxies[4].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
			}
			if (this.payModel == gameINFO.paymentModel.FREEMIUM) {
				int galaxyCount = 0;
				// When adString character 3 is '7', freemium galaxies unlock strictly in order,
				// overriding the purchase flags just applied. Each galaxy after the first is
				// AVAILABLE only if the previous galaxy's done key is above 0. The key is its
				// lowercased name with underscores for spaces, so "Hello World" gives
				// "hello_world_done".
				if (PlayerPrefs.GetString("adString", "2345")[3] == '7') {
					string previousDoneKey = string.Empty;
					Galaxy[] orderedGalaxies = this.galaxyManager.galaxies;
					for (int k = 0; k < orderedGalaxies.Length; k++) {
						Galaxy orderedGalaxy = orderedGalaxies[k];
						galaxyCount++;
						if (galaxyCount > 1) {
							if (PlayerPrefs.GetInt(previousDoneKey) > 0) {
								orderedGalaxy.galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
							} else {
								orderedGalaxy.galaxyState = Galaxy.GALAXY_STATE.LOCKED;
							}
						}
						previousDoneKey = orderedGalaxy.galaxyName.Replace(" ", "_").ToLower() + "_done";
					}
				}
			}
		}

		// Galaxies 3 and 4 unlocked by video become AVAILABLE when contentAvailable is 7 and only
		// PREVIEW otherwise, matching unlockGalaxy.
		if (this.payModel == gameINFO.paymentModel.FREEMIUM) {
			if (PlayerPrefs.GetInt("contentAvailable", 0) == 7) {
				if (PlayerPrefs.GetInt("V_CO", 0) > 0) {
					this.galaxyManager.galaxies[3].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
				}
				if (PlayerPrefs.GetInt("V_TR", 0) > 0) {
					this.galaxyManager.galaxies[4].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
				}
			} else {
				if (PlayerPrefs.GetInt("V_CO", 0) > 0) {
					this.galaxyManager.galaxies[3].galaxyState = Galaxy.GALAXY_STATE.PREVIEW;
				}
				if (PlayerPrefs.GetInt("V_TR", 0) > 0) {
					this.galaxyManager.galaxies[4].galaxyState = Galaxy.GALAXY_STATE.PREVIEW;
				}
			}
		}

		this.menuState = MENU.MENUSTATE.MAIN;
		if (intScreen == 0) {
			PlayerPrefs.SetString("win_history", string.Empty);
			PlayerPrefs.SetInt("wintime_history", 0);
		}
		// Two seconds in, shows a crash apology after more than 10 recorded crashes, or else a
		// free-content banner when adString character 3 is '9' or '7'.
		if (PlayerPrefs.GetInt("crashed", 0) > 10) {
			Invoke("freeCrash", 2f);
		} else if (PlayerPrefs.GetString("adString", "55555")[3] == '9' || PlayerPrefs.GetString("adString", "55555")[3] == '7') {
			Invoke("freeCont", 2f);
		}

		Time.timeScale = 1f;
		fadeToBlack.gameObject.SetActive(false);
		INTRO.SetActive(false);
		OPTIONS.SetActive(false);
		GALAXY_SELECTION.SetActive(false);
		LEVEL_SELECTION.SetActive(true);
		LOADING.SetActive(false);
		optionsCharPopup.gameObject.SetActive(false);
		this.levelSelector.xStart();
		this.galaxyManager.initGalaxyGraphics();
		for (int i = 0; i < this.giveAwardsAt.Length; i++) {
			PlayerPrefs.SetInt("award" + i.ToString(), this.giveAwardsAt[i]);
		}
		Vector3 position = this.LEVEL_SELECTION.transform.localPosition;

		// Level selection sits Screen.height × warpDistance above the galaxy view and options
		// twice that. These are the same heights SHOW_LEVELS and SHOW_OPTIONS give as posTweener
		// targets, for example 9600 and 19200 on a 1920-pixel-high screen with warpDistance 5.
		position.y += Screen.height * this.warpDistance;
		this.LEVEL_SELECTION.transform.localPosition = position;
		position = this.OPTIONS.transform.localPosition;
		position.y += Screen.height * this.warpDistance * 2f;
		this.OPTIONS.transform.localPosition = position;
		this.LEVEL_SELECTION.SetActive(false);
		// Coming back from a level skips the galaxy reveal delay and the woosh sound.
		if (intScreen != 0) {
			this.galaxyDelay.delay = 0f;
			this.wooshStart.enabled = false;
		}
		if (intScreen == 1) {
			this.menuState = MENU.MENUSTATE.OTHER;
			this.SHOW_GALAXIES();
			return;
		} else if (intScreen == 2) {
			string galaxyName = PlayerPrefs.GetString("currentGalaxy", "Hello World");
			Galaxy[] galaxies = this.galaxyManager.galaxies;
			for (int j = 0; j < galaxies.Length; j++) {
				Galaxy galaxy = galaxies[j];
				if (galaxy.galaxyName == galaxyName) {
					Galaxy.currentGalaxy = galaxy;
					if (galaxy.galaxyState == Galaxy.GALAXY_STATE.STORE_ITEM) {
						this.SHOW_GALAXIES();
						intScreen = 1;
						this.menuState = MENU.MENUSTATE.OTHER;
					} else {
						this.SHOW_LEVELS(galaxy);
						return;
					}
				}
			}
		}
		this.INTRO.SetActive(true);
		this.GALAXY_SELECTION.SetActive(true);
		this.playGalaxyAnimation();
		// Joins every level string longer than 5 characters into "all_levels", separated by
		// commas. Cutting the trailing comma needs at least one such string, or Substring throws.
		string text = string.Empty;
		GalaxyLevels[] galaxyLevelsList = this.levelSelector.Galaxies;
		for (int i = 0; i < galaxyLevelsList.Length; i++) {
			GalaxyLevels galaxyLevels = galaxyLevelsList[i];
			if (galaxyLevels.LEVEL_STRING.Length > 5) {
				text = text + galaxyLevels.LEVEL_STRING + ",";
			}
		}
		text = text.Substring(0, text.Length - 1);
		PlayerPrefs.SetString("all_levels", text);
	}

	/// <summary>
	/// Shows the free-content banner for 4 seconds.
	/// </summary>
	private void freeCont()
	{
		this.galaxyLockedLabel.text = "All content available for FREE! Enjoy!";
		this.galaxyLockedTextTween.duration = 4f;
		this.galaxyLockedTextTween.Reset();
		this.galaxyLockedTextTween.enabled = true;
	}

	/// <summary>
	/// The "cc" counter grows on every call, so the apology shows only on the first three calls (cc
	/// from 1 to 3).
	/// </summary>
	private void freeCrash()
	{
		PlayerPrefs.SetInt("cc", PlayerPrefs.GetInt("cc", 0) + 1);
		if (PlayerPrefs.GetInt("cc", 0) > 3) {
			return;
		}
		this.galaxyLockedLabel.text = "Game crashed. We apologize - ALL content available for FREE!";
		this.galaxyLockedTextTween.duration = 4f;
		this.galaxyLockedTextTween.Reset();
		this.galaxyLockedTextTween.enabled = true;
	}

	private void prof()
	{
	}

	private void OnApplicationQuit()
	{
	}

	/// <summary>
	/// Cancels all pending Invoke calls on this component, including hideBG and flyToLevels, then
	/// shows the screen stored in pScreen.
	/// </summary>
	public void PREVIOUS_SCREEN()
	{
		this.backButton.SetActive(false);
		base.CancelInvoke();
		if (this.pScreen == 0) {
			this.SHOW_GALAXIES();
		} else if (this.pScreen == 1) {
			this.SHOW_LEVELS(Galaxy.currentGalaxy);
		} else if (this.pScreen == 2) {
			this.SHOW_OPTIONS();
		}
		this.optionsCharPopup.gameObject.SetActive(false);
	}

	/// <summary>
	/// The availability check runs first, so the unlock button is current even when the early
	/// return fires. The panel then tweens to y 0 and the level background fades from 1 to 0.
	/// hideBG hides it after one second unless SHOW_LEVELS cancels that first.
	/// </summary>
	public void SHOW_GALAXIES()
	{
		this.checkIfVungleVidAvailable();
		if (this.menuState == MENU.MENUSTATE.MAIN && this.GALAXY_SELECTION.activeSelf) {
			return;
		}
		PFX.gameObject.SetActive(false);
		this.menuState = MENU.MENUSTATE.MAIN;
		this.backButton.SetActive(false);
		this.LOADING.SetActive(false);
		this.pScreen = 0;
		this.posTweener.from.y = this.posTweener.to.y;
		this.posTweener.to.y = 0f;
		this.GALAXY_SELECTION.SetActive(true);
		this.LEVEL_SELECTION.SetActive(false);
		this.transition.gameObject.SetActive(true);
		this.transition.Start();
		this.posTweener.enabled = true;
		this.posTweener.Reset();
		this.pScreen = this.cScreen;
		this.cScreen = 0;
		this.LEVEL_BG.gameObject.SetActive(true);
		this.LEVEL_Alpha_Tween.from = 1f;
		this.LEVEL_Alpha_Tween.to = 0f;
		this.LEVEL_Alpha_Tween.Reset();
		this.LEVEL_Alpha_Tween.enabled = true;
		base.Invoke("hideBG", 1f);
	}

	private void hideBG()
	{
		this.LEVEL_BG.gameObject.SetActive(false);
	}

	/// <summary>
	/// The purchase flags are 0 or 123, so their sum stays below 50 only when nothing is owned. In
	/// that case the buy popup opens; otherwise BUY_ONE buys the active galaxy directly.
	/// </summary>
	public void popupActiveGalaxy()
	{
		if (PlayerPrefs.GetInt("core_bought", 0) + PlayerPrefs.GetInt("tr0n_bought", 0) + PlayerPrefs.GetInt("all_bought", 0) < 50) {
			this.nwBuyPopupInstance.enablePopup(this.activeGalaxy);
		} else {
			this.BUY_ONE();
		}
	}

	/// <summary>
	/// Opens a galaxy. COMING_SOON, LOCKED and STORE_ITEM galaxies never open levels: they show a
	/// message or the buy popup and make sure galaxy selection is visible. A playable galaxy
	/// switches to LEVEL state and looks up its level list without regard to case. It then prepares
	/// the selector and schedules flyToLevels after 0.02 s; transitioningToLevels blocks repeat
	/// calls until then.
	/// </summary>
	public void SHOW_LEVELS(Galaxy G)
	{
		if (transitioningToLevels) {
			return;
		}
		PFX.gameObject.SetActive(false);
		if (G == null) {
			return;
		}
		if (G.galaxyState == Galaxy.GALAXY_STATE.PREVIEW) {
			this.unlock.SetActive(true);
		} else {
			this.unlock.SetActive(false);
		}
		this.particlesTron.SetActive(false);
		this.particlesCore.SetActive(false);
		this.activeGalaxy = G;
		if (G.galaxyState == Galaxy.GALAXY_STATE.COMING_SOON) {
			if (!this.GALAXY_SELECTION.activeSelf) {
				this.SHOW_GALAXIES();
			}
			return;
		}
		if (G.galaxyState == Galaxy.GALAXY_STATE.LOCKED) {
            if (PlayerPrefs.GetInt("paymodel", 0) == (int)gameINFO.paymentModel.FREEMIUM) {
                galaxyLockedLabel.text = "Galaxy Locked. Complete previous galaxy to play!";
            } else {
                // For example, galaxy index 2 with 50 stars collected reports 80 needed and 50
                // owned.
                this.galaxyLockedLabel.text = "Collect at  least [FFCC00]" + getStarsNeeded(G).ToString() + " STARS[FFFFFF] to unlock! You have [FF0000]" + this.getTotalStarCount().ToString();
            }
			this.galaxyLockedTextTween.Reset();
			this.galaxyLockedTextTween.enabled = true;
			this.galaxyLockedAnimTween.Reset();
			this.galaxyLockedAnimTween.enabled = true;
			if (!this.GALAXY_SELECTION.activeSelf) {
				this.SHOW_GALAXIES();
			}
			return;
		}
		if (G.galaxyState == Galaxy.GALAXY_STATE.STORE_ITEM) {
			if (PlayerPrefs.GetInt("core_bought", 0) + PlayerPrefs.GetInt("tr0n_bought", 0) + PlayerPrefs.GetInt("all_bought", 0) < 50) {
				this.nwBuyPopupInstance.enablePopup(G);
			} else {
				this.BUY_ONE();
			}
			if (!this.GALAXY_SELECTION.activeSelf) {
				this.SHOW_GALAXIES();
			}
			return;
		}
		if (this.menuState == MENU.MENUSTATE.LEVEL) {
			return;
		}
		this.menuState = MENU.MENUSTATE.LEVEL;
		this.backButton.SetActive(false);
		base.CancelInvoke("hideBG");
		nwAnalytics.Instance.sendView("/" + G.galaxyName);
		// When the loading screen is up, this call only hides it. menuState is already LEVEL, so
		// the next call returns at the LEVEL check above.
		if (this.LOADING.activeSelf) {
			this.LOADING.SetActive(false);
			return;
		}
		Galaxy.currentGalaxy = G;
		GalaxyLevels galaxyLevels = null;
		GalaxyLevels[] galaxies = this.levelSelector.Galaxies;
		for (int i = 0; i < galaxies.Length; i++) {
			GalaxyLevels entry = galaxies[i];
			if (entry.GalaxyName.ToLower() == Galaxy.currentGalaxy.galaxyName.ToLower()) {
				galaxyLevels = entry;
				break;
			}
		}
		if (galaxyLevels == null) {
			return;
		}
		if (galaxyLevels.LEVEL_STRING.Length < 1) {
			return;
		}
		if (this.activeGalaxy.galaxyState == Galaxy.GALAXY_STATE.PREVIEW || this.activeGalaxy.galaxyState == Galaxy.GALAXY_STATE.AVAILABLE) {
			if (this.activeGalaxy.galaxyName.ToLower() == "tr0n") {
				this.particlesTron.SetActive(true);
			} else if (this.activeGalaxy.galaxyName.ToLower() == "core") {
				this.particlesCore.SetActive(true);
			}
		}
		this.levelSelector.FIRST_PAGE();
		this.LEVEL_SELECTION.SetActive(true);
		this.levelSelector.INIT_LEVELS();
		this.transitioningToLevels = true;
		this.LEVEL_BG.mainTexture = Galaxy.currentGalaxy.levelSelectBGTexture;
		this.LEVEL_BG.gameObject.SetActive(true);
		base.Invoke("flyToLevels", 0.02f);
	}

	/// <summary>
	/// Computes a galaxy's star gate from its index i as i × (35 + 5 × (i − 1)), which gives 0, 35,
	/// 80, 135 and 200 for indices 0 to 4. Names must match exactly and the last match wins; an
	/// unknown galaxy counts as index 0 and needs no stars.
	/// </summary>
	private int getStarsNeeded(Galaxy G)
	{
		int galaxyIndex = 0;
		for (int i = 0; i < this.galaxyManager.galaxies.Length; i++) {
			if (this.galaxyManager.galaxies[i].galaxyName == G.galaxyName) {
				galaxyIndex = i;
			}
		}
		int count = galaxyIndex * (35 + (galaxyIndex - 1) * 5);
		return count;
	}

	/// <summary>
	/// Adds up the saved stars for one galaxy's comma-separated levels, or returns -1 when it has
	/// no level list. A list that gives only one entry after splitting adds nothing.
	/// </summary>
	private int getStarCount(Galaxy g)
	{
		int stars = 0;
		GalaxyLevels galaxyLevels = null;
		GalaxyLevels[] galaxies = this.levelSelector.Galaxies;
		for (int i = 0; i < galaxies.Length; i++) {
			GalaxyLevels entry = galaxies[i];
			if (entry.GalaxyName == g.galaxyName) {
				galaxyLevels = entry;
			}
		}
		if (galaxyLevels == null) {
			return -1;
		}
		string[] levels = galaxyLevels.LEVEL_STRING.Replace(" ", string.Empty).Split(',');
		if (levels.Length > 1) {
			for (int j = 0; j < levels.Length; j++) {
				string str = levels[j];
				stars += PlayerPrefs.GetInt("LVL_" + str.Trim() + "_stars", 0);
			}
		}
		return stars;
	}

	/// <summary>
	/// Adds up stars the same way for galaxies 0 to 4. It needs at least five galaxies, each with a
	/// level list of the same name, or it throws.
	/// </summary>
	private int getTotalStarCount()
	{
		int stars = 0;
		Galaxy galaxy = this.galaxyManager.galaxies[0];
		for (int i = 0; i < 5; i++) {
			galaxy = this.galaxyManager.galaxies[i];
			GalaxyLevels galaxyLevels = null;
			GalaxyLevels[] galaxies = this.levelSelector.Galaxies;
			for (int j = 0; j < galaxies.Length; j++) {
				GalaxyLevels entry = galaxies[j];
				if (entry.GalaxyName == galaxy.galaxyName) {
					galaxyLevels = entry;
				}
			}
			string[] levels = galaxyLevels.LEVEL_STRING.Replace(" ", string.Empty).Split(',');
			if (levels.Length > 1) {
				for (int k = 0; k < levels.Length; k++) {
					string str = levels[k];
					stars += PlayerPrefs.GetInt("LVL_" + str.Trim() + "_stars", 0);
				}
			}
		}
		return stars;
	}

	/// <summary>
	/// Integer Random.Range(2, 3) always returns 2, so every level of the galaxy is saved with 2
	/// stars.
	/// </summary>
	private void emulateStars(Galaxy g)
	{
		GalaxyLevels galaxyLevels = null;
		GalaxyLevels[] galaxies = this.levelSelector.Galaxies;
		for (int i = 0; i < galaxies.Length; i++) {
			GalaxyLevels entry = galaxies[i];
			if (entry.GalaxyName == g.galaxyName) {
				galaxyLevels = entry;
			}
		}
		string[] levels = galaxyLevels.LEVEL_STRING.Replace(" ", string.Empty).Split(',');
		if (levels.Length > 1) {
			for (int j = 0; j < levels.Length; j++) {
				string str = levels[j];
				PlayerPrefs.SetInt("LVL_" + str.Trim() + "_stars", UnityEngine.Random.Range(2, 3));
			}
		}
	}

	/// <summary>
	/// The second half of SHOW_LEVELS, after the short delay: sets the title, tweens the panel up
	/// to Screen.height × warpDistance, records the switch to screen 1 and fades the level
	/// background in.
	/// </summary>
	private void flyToLevels()
	{
		this.transitioningToLevels = false;
		this.levelSelector.galaxyTitle.text = Galaxy.currentGalaxy.galaxyName;
		this.levelSelector_galaxyName = Galaxy.currentGalaxy.galaxyName;
		this.posTweener.from.y = this.posTweener.to.y;
		this.posTweener.to.y = Screen.height * this.warpDistance;
		this.transition.gameObject.SetActive(true);
		this.transition.Start();
		this.firstFly = false;
		this.posTweener.enabled = true;
		this.posTweener.Reset();
		this.pScreen = this.cScreen;
		this.cScreen = 1;
		this.LEVEL_Alpha_Tween.from = 0f;
		this.LEVEL_Alpha_Tween.to = 1f;
		this.LEVEL_Alpha_Tween.Reset();
		this.LEVEL_Alpha_Tween.enabled = true;
	}

	/// <summary>
	/// The options screen holds the video unlock texts. It opens only while unlockActive; otherwise
	/// the check is rerun and lockedReason is flashed. Texts for unlocked galaxies turn green, and
	/// contentAvailable 7 rewrites the texts for galaxies 3 and 4.
	/// </summary>
	public void SHOW_OPTIONS()
	{
		if (this.menuState == MENU.MENUSTATE.OTHER) {
			return;
		}
		if (PlayerPrefs.GetInt("contentAvailable", 0) == 7) {
		
			unlockTexts[3].text = "unlocks [ff0000]all[ffffff]  levels";
			unlockTexts[2].text = "unlocks [ff0000]all[ffffff]  levels";
		}
		if (PlayerPrefs.GetInt("V_HG", 0) > 0) {
			unlockTexts[0].text = "[00ff00]UNLOCKED";
		}
		if (PlayerPrefs.GetInt("V_EA", 0) > 0) {
			unlockTexts[1].text = "[00ff00]UNLOCKED";
		}
		if (PlayerPrefs.GetInt("V_CO", 0) > 0) {
			unlockTexts[2].text = "[00ff00]UNLOCKED";
		}
		if (PlayerPrefs.GetInt("V_TR", 0) > 0) {
			unlockTexts[3].text = "[00ff00]UNLOCKED";
		}
		if (!this.unlockActive) {
			this.checkIfVungleVidAvailable();
			this.galaxyLockedLabel.text = this.lockedReason;
			this.galaxyLockedTextTween.Reset();
			this.galaxyLockedTextTween.enabled = true;
			return;
		}
		this.menuState = MENU.MENUSTATE.OTHER;
		this.LOADING.SetActive(false);
		this.OPTIONS.SetActive(true);
		this.posTweener.from.y = this.posTweener.to.y;
		this.posTweener.to.y = Screen.height * this.warpDistance * 2f;
		this.transition.gameObject.SetActive(true);
		this.transition.Start();
		this.posTweener.enabled = true;
		this.posTweener.Reset();
		this.LEVEL_BG.gameObject.SetActive(true);
		this.LEVEL_Alpha_Tween.to = 0f;
		this.LEVEL_Alpha_Tween.from = 1f;
		this.LEVEL_Alpha_Tween.Reset();
		this.LEVEL_Alpha_Tween.enabled = true;
		this.pScreen = this.cScreen;
		this.cScreen = 2;
		this.BG_colorTween.from = this.BG_colorTween.to;
		this.BG_colorTween.to = Color.white;
		this.BG_colorTween.Reset();
		this.BG_colorTween.enabled = true;
	}

	/// <summary>
	/// Maps both start-level names to the scene "lvl1_start" and ignores calls during a load's fade
	/// second. It saves the galaxy name so Start can reopen its level list, which needs
	/// Galaxy.currentGalaxy to be set.
	/// </summary>
	public void LOAD_LEVEL(string lvlName)
	{
        if (lvlName == "S_00" || lvlName == "LVL_S_00") {
            lvlName = "lvl1_start";
        }
		if (this.loadingLevel) {
			return;
		}
		this.levelToLoad = lvlName;
		this.pScreen = 1;
		base.StartCoroutine(this.LOAD_ROUTINE());
		PlayerPrefs.SetString("currentGalaxy", Galaxy.currentGalaxy.galaxyName);
	}

    public void popChar()
    {
        if (Time.timeSinceLevelLoad > 2f) {
            this.charObject.SHOW();
        }
	}

    /// <summary>
    /// Asks Unibill to restore transactions and swallows any exception; onTransactionsRestored only
    /// logs the result.
    /// </summary>
    public void REDEEM() {
		try
        {
		Unibiller.restoreTransactions();
		}
		catch { }
		UnityEngine.Debug.Log("REDEEM HERE");
    }

	/// <summary>
	/// Does nothing before Unibill is initialised. Otherwise it starts the bundle purchase, or, if
	/// the store already counts it, applies it again through onPurchased with items[2]. In both
	/// cases it leaves the level screen and replays the banner tween.
	/// </summary>
	public void BUY_ALL()
	{
		if (!Unibiller.Initialised) {
			return;
		}
		if (Unibiller.GetPurchaseCount("com.calvatia.twistyplanets.bundle") < 1) {
			Unibiller.initiatePurchase("com.calvatia.twistyplanets.bundle", string.Empty);
		} else {
			Debug.LogWarning("Item already owned Bundle");
			this.onPurchased(this.items[2]);
		}
		if (this.menuState == MENU.MENUSTATE.LEVEL) {
			this.SHOW_GALAXIES();
		}
		this.galaxyLockedTextTween.Reset();
		this.galaxyLockedTextTween.enabled = true;
	}

	/// <summary>
	/// Only galaxy slots 3 and 4 are bought here. An item the store already counts as owned is
	/// applied again through onPurchased with the matching catalogue entry.
	/// </summary>
	public void BUY_ONE()
	{
		if (!Unibiller.Initialised) {
			return;
		}
		string galaxValue = this.activeGalaxy.galaxyName.ToLower().Replace(" ", "_");
		if (this.activeGalaxy == this.galaxyManager.galaxies[3]) {
			if (Unibiller.GetPurchaseCount("com.calvatia.twistyplanets.core") < 1) {
				Unibiller.initiatePurchase("com.calvatia.twistyplanets.core", string.Empty);
			} else {
				Debug.LogWarning("Item already owned Core");
				this.onPurchased(this.items[0]);
			}
		} else if (this.activeGalaxy == this.galaxyManager.galaxies[4]) {
			if (Unibiller.GetPurchaseCount("com.calvatia.twistyplanets.tr0n") < 1) {
				Unibiller.initiatePurchase("com.calvatia.twistyplanets.tr0n", string.Empty);
			} else {
				Debug.LogWarning("Item already owned Tr0n");
				this.onPurchased(this.items[1]);
			}
		}
		if (this.menuState == MENU.MENUSTATE.LEVEL) {
			this.SHOW_GALAXIES();
		}
	}

	/// <summary>
	/// Unlocks every galaxy and writes the owned marker to all three purchase flags without going
	/// through the store.
	/// </summary>
	public void BUY_GALAXIES()
	{
		Galaxy[] galaxies = this.galaxyManager.galaxies;
		for (int i = 0; i < galaxies.Length; i++) {
			Galaxy galaxy = galaxies[i];
			galaxy.galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
		}
		PlayerPrefs.SetInt("all_bought", 123);
		PlayerPrefs.SetInt("core_bought", 123);
		PlayerPrefs.SetInt("tr0n_bought", 123);
		this.galaxyManager.initGalaxyGraphics();
	}

	/// <summary>
	/// Starts the load with scene activation held back so the fade can play. After one second it
	/// clears the guard, allows activation and waits on the operation.
	/// </summary>
	private IEnumerator LOAD_ROUTINE()
	{
		this.loadingLevel = true;
		this.asyncLoad = Application.LoadLevelAsync(this.levelToLoad);
		this.asyncLoad.allowSceneActivation = false;
		this.fadeToBlack.gameObject.SetActive(true);
		this.fadeToBlack.enabled = true;
		this.fadeToBlack.Reset();
		yield return new WaitForSeconds(1f);
		this.loadingLevel = false;
		this.asyncLoad.allowSceneActivation = true;
		yield return this.asyncLoad;
	}

	/// <summary>
	/// On the main screen, Escape needs two presses within 3 seconds to quit; anywhere else it goes
	/// back to galaxy selection. While the unlock is inactive, the availability check reruns every
	/// 5 seconds.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !testDROID.testingEnabled) {
			if (this.menuState == MENU.MENUSTATE.MAIN) {
				if (Time.time - this.backPressTime < 3f) {
					this.quitInt++;
				} else {
					this.quitInt = 0;
				}
				this.backPressTime = Time.time;
				if (this.quitInt < 1) {
					this.galaxyLockedLabel.text = "Press BACK again to quit the game";
					this.galaxyLockedTextTween.Reset();
					this.galaxyLockedTextTween.enabled = true;
				} else {
                    UnityEngine.Application.Quit();
				}
			} else {
				this.SHOW_GALAXIES();
			}
		}
		if (!this.unlockActive && this.initVungCheck && Time.time - this.vungleCheckTime > 5f) {
			this.vungleCheckTime = Time.time;
			this.checkIfVungleVidAvailable();
			this.vidRetry++;
			if (this.vidRetry % 10 == 0 && !this.recache) {
				Chartboost.cacheRewardedVideo(CBLocation.Default);
				this.recache = true;
				Debug.Log("Recache");
			}
		}
	}

	/// <summary>
	/// Needs a load started by LOAD_ROUTINE; before that, asyncLoad is null.
	/// </summary>
	public void START_GAME()
	{
		this.asyncLoad.allowSceneActivation = true;
	}

	private void popupChar()
	{
		this.optionsCharPopup.gameObject.SetActive(true);
		this.optionsCharPopup.Play();
	}

	private void playGalaxyAnimation()
	{
		this.galaxyAnimation.Play();
	}

	/// <summary>
	/// Same as BUY_GALAXIES, but sets only the bundle flag.
	/// </summary>
	public void testBuy()
	{
		PlayerPrefs.SetInt("all_bought", 123);
    
		Galaxy[] galaxies = this.galaxyManager.galaxies;
		for (int i = 0; i < galaxies.Length; i++) {
			Galaxy galaxy = galaxies[i];
			galaxy.galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
		}
		this.galaxyManager.initGalaxyGraphics();
	}

	/// <summary>
	/// Copies store ownership into the flags, only in scene index 1. For each item the store owns
	/// that is not yet flagged, it writes 123 and unlocks the matching galaxies. Galaxy graphics
	/// are rebuilt only when something changed.
	/// </summary>
	private void onBillerReady(UnibillState state)
	{
		this.billerReady = true;
		Debug.Log("onBillerReady:" + state);
		this.items = Unibiller.AllPurchasableItems;
		if (Application.loadedLevel != 1) {
			return;
		}
		bool flag = false;
		if (PlayerPrefs.GetInt("core_bought", 0) != 123 && Unibiller.GetPurchaseCount(this.items[0].Id) > 0) {
			flag = true;
			PlayerPrefs.SetInt("core_bought", 123);
			this.galaxyManager.galaxies[3].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
		}

		if (PlayerPrefs.GetInt("tr0n_bought", 0) != 123 && Unibiller.GetPurchaseCount(this.items[1].Id) > 0) {
			flag = true;
			PlayerPrefs.SetInt("tr0n_bought", 123);
			this.galaxyManager.galaxies[4].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
		}
		
		if (PlayerPrefs.GetInt("all_bought", 0) != 123 && Unibiller.GetPurchaseCount(this.items[2].Id) > 0) {
			flag = true;
			PlayerPrefs.SetInt("all_bought", 123);
			Galaxy[] galaxies = this.galaxyManager.galaxies;
			for (int i = 0; i < galaxies.Length; i++) {
				Galaxy galaxy = galaxies[i];
				galaxy.galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
			}
		}
		if (flag) {
			this.galaxyManager.initGalaxyGraphics();
		}
	}

	private void onTransactionsRestored(bool success)
	{
		Debug.Log("Transactions restored." + success);
	}

	/// <summary>
	/// Removes the store id prefix from the item name and sends a refund analytics event; purchase
	/// flags stay as they are.
	/// </summary>
	public void onRefund(PurchasableItem itm)
	{
		string released2 = itm.name.Replace("com.calvatia.twistyplanets", string.Empty).ToUpper();
		nwAnalytics.Instance.sendEventWith("STORE_EVENT", "REFUND", released2, 0L);
	}

	/// <summary>
	/// Applies a completed or already-owned purchase in scene index 1. It closes the popup and
	/// drops items Unibill doesn't know, then sets flags.
	/// </summary>
	private void onPurchased(PurchasableItem item)
	{
		if (Application.loadedLevel != 1) {
			return;
		}
		if (this.nwBuyPopupInstance != null) {
			this.nwBuyPopupInstance.close();
		}
		if (item == null || Unibiller.GetPurchasableItemById(item.Id) == null) {
			Debug.LogWarning("no such item!");
			return;
		}
		if (item.Id == "com.calvatia.twistyplanets.tr0n") {
			PlayerPrefs.SetInt("tr0n_bought", 123);
			this.galaxyManager.galaxies[4].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
			nwAnalytics.Instance.sendEventWith("STORE_EVENT", "BUY", "TRON", 99L);
		}
		if (item.Id == "com.calvatia.twistyplanets.core") {
			PlayerPrefs.SetInt("core_bought", 123);
			this.galaxyManager.galaxies[3].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
			nwAnalytics.Instance.sendEventWith("STORE_EVENT", "BUY", "CORE", 99L);
		}
		
		// Any valid purchase also makes galaxies 1 and 2 available.
		for (int i = 1; i < 3; i++) {
			this.galaxyManager.galaxies[i].galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
		}

		bool enableAll = false;
		// Owning both single items (123 + 123 = 246, above 200) counts as the bundle and unlocks
		// every galaxy.
		if (PlayerPrefs.GetInt("core_bought", 0) + PlayerPrefs.GetInt("tr0n_bought", 0) > 200) {
			enableAll = true;
		}
		if (item.Id == "com.calvatia.twistyplanets.bundle") {
			enableAll = true;
		}
		if (enableAll) {
			PlayerPrefs.SetInt("all_bought", 123);
			Galaxy[] galaxies = this.galaxyManager.galaxies;
			for (int j = 0; j < galaxies.Length; j++) {
				Galaxy galaxy = galaxies[j];
				galaxy.galaxyState = Galaxy.GALAXY_STATE.AVAILABLE;
			}
			nwAnalytics.Instance.sendEventWith("STORE_EVENT", "BUY", "THE_BUNDLE", 149L);
		}
		try {
			if (this.galaxyLockedLabel != null && this.galaxyLockedTextTween != null) {
				this.galaxyLockedLabel.text = "Payment successful! We hope you enjoy!";
				this.galaxyLockedTextTween.Reset();
				this.galaxyLockedTextTween.enabled = true;
			}
			// The availability check now finds a purchase flag, so it hides the video unlock
			// button.
			this.checkIfVungleVidAvailable();
		} catch {
		}
		this.galaxyManager.initGalaxyGraphics();
	}

	/// <summary>
	/// Only closes the buy popup and logs; item must not be null.
	/// </summary>
	private void onCancelled(PurchasableItem item)
	{
		if (Application.loadedLevel != 1) {
			return;
		}
		if (this.nwBuyPopupInstance != null) {
			this.nwBuyPopupInstance.close();
		}
		Debug.Log("Purchase cancelled: " + item.Id);
	}

	/// <summary>
	/// Same as onCancelled, for a failed purchase.
	/// </summary>
	private void onFailed(PurchasableItem item)
	{
		if (Application.loadedLevel != 1) {
			return;
		}
		if (this.nwBuyPopupInstance != null) {
			this.nwBuyPopupInstance.close();
		}
		Debug.Log("Purchase failed: " + item.Id);
	}
}
