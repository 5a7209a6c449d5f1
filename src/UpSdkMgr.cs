/*
 * Connects the game to the Polymer ad SDK and to AppLovin. Awake keeps the first instance as the
 * singleton. Start registers the SDK callbacks through InitUpSDK, starts the ad SDK, then sets
 * AppLovin consent and initializes it. The reward flow starts in PlayRewardVideo, which picks a
 * reward ad from the ADTypes value, and ends in actionForSdkRewardDidGiven, which grants a reward
 * chosen by CommonValue.GetRewardType and clears ADTypes. Most other public methods are button
 * handlers that exercise banners, load callbacks, A/B config, debug views and asset reading.
 */
using System;
using UnityEngine;
using Polymer;

public class UpSdkMgr : MonoBehaviour
{
    private bool inited = false;
    /// <summary>
    /// Set by the first Awake; Instance() returns null until then.
    /// </summary>
    private static UpSdkMgr _instance;
    public NewGameCtrl m_GameCtrl;

    // Test AD view
    private bool TEST_AD = true;

    public static UpSdkMgr Instance()
    {
        return _instance;
    }
    /// <summary>
    /// A second UpSdkMgr loses only its component, not its GameObject, because DestroyImmediate is
    /// given this.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
            _instance = this;
        else
            DestroyImmediate(this);
    }

    void Start()
    {
        // InitUpSDK registers the callbacks before starting the SDK, so the init-finished callback
        // already has a handler. Consent is set before AppLovin initializes.
        InitUpSDK();
        AppLovin.SetHasUserConsent("true");
        AppLovin.InitializeSdk();
    }

    #region BtnClicked
    public void PlayIntersitialAd()
    {
        // GetInt returns 0 for a missing key, so ads play unless RemoveAD was stored as 1.
        int removead = PlayerPrefs.GetInt("RemoveAD");
        if (removead == 1)
            return;
        // The ad is shown only when the SDK reports it ready; otherwise the call does nothing.
        if (Polymer.PolyBaseApi.isInterstitialReady("31"))
        {
            Polymer.PolyBaseApi.showIntersitialAd("31");
        }
    }

    /// <summary>
    /// Shows the ad without the readiness and RemoveAD checks that PlayIntersitialAd makes.
    /// </summary>
    void AdditionalIntersitialAd()
    {
        Polymer.PolyBaseApi.showIntersitialAd("31");
    }

    public void PlayIntersitialAdVideo()
    {
        Polymer.PolyBaseApi.showIntersitialAd("rewarded_video");
    }

    public void PlayRewardVideo()
    {
        if (Polymer.PolyBaseApi.isRewardReady())
        {
            // Audio is muted before the video plays. actionForSdkRewardDidClose turns it back on,
            // whether or not the reward was given.
            NewGameCtrl.Instance.AudioCtrl.DisaleAudio();
            // ADTypes selects the reward ad: 1, 2 and 3 map to "11", "12" and "13". Any other
            // value, including the default 0, shows no ad.
            int adtype = CommonValue.GetInt("ADTypes", 0);
            if (adtype == 1)
                Polymer.PolyBaseApi.showRewardAd("11");
            else if (adtype == 2)
                Polymer.PolyBaseApi.showRewardAd("12");
            else if (adtype == 3)
                Polymer.PolyBaseApi.showRewardAd("13");
        }
        else
        {
            // When no reward ad is ready, the player is told and the SDK initialization is run
            // again.
            NewGameCtrl.Instance.SetShowNoADNotice();
            InitSDKAgain();
        }
    }

    // Test button
    public void onBtnBanner_Top_Click()
    {
        Polymer.PolyBaseApi.showBannerAdAtTop("sample_banner");
    }

    public void onBtnBanner_Bottom_Click()
    {
        Polymer.PolyBaseApi.showBannerAdAtBottom("sample_banner");
    }

    public void onBtnBanner_Top_Del_Click()
    {
        Polymer.PolyBaseApi.removeBannerAdAt("sample_banner");
    }

    public void onBtnBanner_Bottom_Del_Click()
    {
        Polymer.PolyBaseApi.removeBannerAdAt("sample_banner");
    }

    public void onBtn_ClickForIntsLoadCallback()
    {
        // Registers load callbacks, which only log.
        Polymer.PolyBaseApi.setIntersitialLoadCallback("4", actionForIntsLoadSuccess, actionForIntsLoadFail);
    }

    public void onBtn_ClickForRewardLoadCallback()
    {
        Polymer.PolyBaseApi.setRewardVideoLoadCallback(actionForRewardLoadSuccess, actionForRewardLoadFail);
    }

    public void onBtnExitAd_Click()
    {
        // The back-press goes to the SDK only when TEST_AD is true.
        if (TEST_AD)
        {
            Polymer.PolyBaseApi.onBackPressed();
        }
    }

    public void onBtnExitApp_Click()
    {
        Application.Quit();
    }

    public void onBtnInitABConfig_Click()
    {
        String[] vect = new String[] { 
            "This is first elements.", 
            "Then is the second one.", 
            "The last one."
        };
        // Sends fixed sample values for A/B config setup.
        PolyBaseApi.initAbtConfigJson(
            "gameAccountId",
            true,
            1234,
            "324000",
            "gender",
            33,
            vect);
    }

    public void onBtnShowRewardView_Click()
    {
        PolyBaseApi.showRewardDebugView();
    }

    public void onBtnShowInterstitialView_Click()
    {
        PolyBaseApi.showInterstitialDebugView();
    }

    public void onBtnGetABConfig_Click()
    {
        // Logs the value returned for the "hello" key.
        string dd = PolyBaseApi.getAbtConfig("hello");
        Debug.Log("==> onBtnGetABConfig_Click:" + dd);
    }

    public void onBtnReadAssets_Click() {
        string filePath;
        filePath = Application.streamingAssetsPath 
            + "/avidly_android/js_ad_sdk_native.js";
        Debug.Log("==> onBtnReadAssets_Click:" + filePath);

        string fileData;
        bool isExists = System.IO.File.Exists(filePath);
        Debug.Log("==> onBtnReadAssets_Click:" + isExists);

        // On Android, streaming assets sit inside the package, so File.Exists reports false there
        // and the text is read through WWW, polled in a loop until isDone.
        if (Application.platform == RuntimePlatform.Android)
        {
            WWW reader = new WWW(filePath);
            while (!reader.isDone) { }
            fileData = reader.text;
        }
        else
        {
            fileData = System.IO.File.ReadAllText(filePath);
        }

        Debug.Log("==> onBtnReadAssets_Click:" + fileData);
    }

    #endregion

    public void InitUpSDK()
    {

        // Callbacks are assigned only while inited is false, and inited is set only in the TEST_AD
        // branch. With TEST_AD true, the first call assigns them and later calls only restart the
        // SDK.
        if (!this.inited)
        {
            Polymer.UPSDK.UPSDKInitFinishedCallback = actionForSdkInitFinish;
            Polymer.UPSDK.UPInterstitialDidClickCallback = actionForInterstitialDidClick;
            Polymer.UPSDK.UPInterstitialDidCloseCallback = actionForInterstitialDidClose;
            Polymer.UPSDK.UPInterstitialDidShowCallback = actionForInterstitialDidShow;
            Polymer.UPSDK.UPBannerDidShowCallback = actionForSdkBannerDidShow;
            Polymer.UPSDK.UPBannerDidClickCallback = actionForSdkBannerDidClick;
            Polymer.UPSDK.UPBannerDidRemoveCallback = actionForSdkBannerRemove;
            Polymer.UPSDK.UPRewardDidOpenCallback = actionForSdkRewardDidOpen;
            Polymer.UPSDK.UPRewardDidClickCallback = actionForSdkRewardDidClick;
            Polymer.UPSDK.UPRewardDidCloseCallback = actionForSdkRewardDidClose;
            Polymer.UPSDK.UPRewardDidGivenCallback = actionForSdkRewardDidGiven;
            Polymer.UPSDK.UPRewardDidAbandonCallback = actionForSdkRewardDidAbandon;
            Polymer.UPSDK.UPExitAdDidShowCallback = actionForSdkExitAdDidShow;
            Polymer.UPSDK.UPExitAdDidClickCallback = actionForSdkExitAdDidClick;
            Polymer.UPSDK.UPExitAdDidClickMoreCallback = actionForSdkExitAdDidClickMore;
            Polymer.UPSDK.UPExitAdOnExitCallback = actionForSdkExitAdOnExit;
            // Both exit and cancel route to actionForSdkExitAdOnExit.
            Polymer.UPSDK.UPExitAdOnCancelCallback = actionForSdkExitAdOnExit;

        }
        if (TEST_AD)
        {
            inited = true;
            String res = Polymer.PolyBaseApi.initPolyAdSDK(0);
            //循环检测是否返回权限申请结果
            Polymer.PolyBaseApi.runCallbackAfterAppFocus(true);
            Debug.Log("initPolyAdSDK ====> " + res);
        }
    }

    /// <summary>
    /// Restarts the SDK without touching inited or the callbacks, so it relies on InitUpSDK having
    /// registered them.
    /// </summary>
    void InitSDKAgain()
    {
        String res = Polymer.PolyBaseApi.initPolyAdSDK(0);
        //循环检测是否返回权限申请结果
        Polymer.PolyBaseApi.runCallbackAfterAppFocus(true);
    }
    #region ** SDK CALLBACK **

    void actionForSdkExitAdDidShow(String msg)
    {
        Debug.Log("===> actionForSdkExitAdDidShow Callback");
    }

    void actionForSdkExitAdDidClick(String msg)
    {
        Debug.Log("===> actionForSdkExitAdDidClick Callback");
    }

    void actionForSdkExitAdDidClickMore(String msg)
    {
        Debug.Log("===> actionForSdkExitAdDidClickMore Callback");
    }

    void actionForSdkExitAdOnExit(String msg)
    {
        Debug.Log("===> actionForSdkExitAdOnExit Callback");
    }

    void actionForSdkExitAdDidOnCancel(String msg)
    {
        Debug.Log("===> actionForSdkExitAdDidOnCancel Callback");
    }

    void actionForIntsLoadFail(String placeId, String msg)
    {
        Debug.Log("===> actionForIntsLoadFail Callback at: " + placeId + ", msg: " + msg);
    }

    void actionForIntsLoadSuccess(String placeId, String msg)
    {
        Debug.Log("===> actionForIntsLoadSuccess Callback at: " + placeId + ", msg: " + msg);
    }

    void actionForRewardLoadFail(String placeId, String msg)
    {
        Debug.Log("===> actionForRewardLoadFail Callback at: " + placeId + " fail msg: " + msg);
    }

    void actionForRewardLoadSuccess(String placeId, String msg)
    {

    }

    void actionForSdkRewardDidOpen(String placeId, String msg)
    {
    }

    void actionForSdkRewardDidClick(String placeId, String msg)
    {
    }

    void actionForSdkRewardDidClose(String placeId, String msg)
    {
        NewGameCtrl.Instance.AudioCtrl.EnableAudio();
    }

    void actionForSdkRewardDidGiven(String placeId, String msg)
    {
        // m_GameCtrl is looked up on demand when unset, though the reward code below goes through
        // NewGameCtrl.Instance.
        if(m_GameCtrl==null)
        {
            m_GameCtrl = FindObjectOfType<NewGameCtrl>();
        }
        // Reward type 1 calls UpdateMainUIItemTimes, 2 calls UpdateShopUIItemTimes, and 3 switches
        // to skin 15 and starts a game. Any other type grants nothing.
        if (CommonValue.GetRewardType() == 1)
        {
            SimpleUIFrame.UIManager.Instance.UpdateMainUIItemTimes();
        }else if(CommonValue.GetRewardType() == 2)
        {
            SimpleUIFrame.UIManager.Instance.UpdateShopUIItemTimes();
        }else if (CommonValue.GetRewardType() == 3)
        {
            NewGameCtrl.Instance.ChangePlaySkin(15);
            SimpleUIFrame.UIManager.Instance.GetMainUIPanel().ClickStartGame();
        }
        // This callback restores audio itself rather than waiting for the close callback.
        NewGameCtrl.Instance.AudioCtrl.EnableAudio();
        // Resetting ADTypes to 0 means the next PlayRewardVideo shows no ad until a caller sets
        // the value again.
        CommonValue.SetIntValue("ADTypes", 0);
    }

    void actionForSdkRewardDidAbandon(String placeId, String msg)
    {

    }

    void actionForSdkBannerRemove(String placeId, String msg)
    {
        Debug.Log("===> actionForSdkBannerRemove Callback at: " + placeId + ", msg: " + msg);
    }

    void actionForSdkBannerDidClick(String placeId, String msg)
    {
        Debug.Log("===> actionForSdkBannerDidClick Callback at: " + placeId + ", msg: " + msg);
    }

    void actionForSdkBannerDidShow(String placeId, String msg)
    {
        Debug.Log("===> actionForSdkBannerDidShow Callback at: " + placeId + ", msg: " + msg);
    }

    void actionForSdkInitFinish(bool result, String msg)
    {
        // The init result is only logged; no state changes on success or failure.
        Debug.Log("===> actionForSdkInitFinish Callback r: " + result + ", msg: " + msg);
    }

    void actionForInterstitialDidShow(String placeId, String msg)
    {
        Debug.Log("===> actionForInterstitialDidShow Callback at: " + placeId + ", msg: " + msg);
    }

    void actionForInterstitialDidClick(String placeId, String msg)
    {
        Debug.Log("===> actionForInterstitialDidClick Callback at: " + placeId + ", msg: " + msg);
    }
    void actionForInterstitialDidClose(String placeId, String msg)
    {
        Debug.Log("===> actionForInterstitialDidClose Callback at: " + placeId + ", msg: " + msg);
    }
    #endregion

    public void getPathWithSetConfigurationFile()
    {
        XXPod.PodTool.fixPathWithSetConfigurationFile();
    }
}
