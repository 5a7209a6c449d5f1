// Stand-in for the ad SDK (Polymer.PolyBaseApi and its UPSDK callbacks, AppLovin, XXPod.PodTool).
// No ad network is reached: an ad is ready once initPolyAdSDK has run, showing one prints it and
// calls the UPSDK callbacks the SDK would call, with its placement.
using System;
using UnityEngine;

namespace Polymer
{
    public static class UPSDK
    {
        public static Action<bool, string> UPSDKInitFinishedCallback;
        public static Action<string, string> UPInterstitialDidClickCallback;
        public static Action<string, string> UPInterstitialDidCloseCallback;
        public static Action<string, string> UPInterstitialDidShowCallback;
        public static Action<string, string> UPBannerDidShowCallback;
        public static Action<string, string> UPBannerDidClickCallback;
        public static Action<string, string> UPBannerDidRemoveCallback;
        public static Action<string, string> UPRewardDidOpenCallback;
        public static Action<string, string> UPRewardDidClickCallback;
        public static Action<string, string> UPRewardDidCloseCallback;
        public static Action<string, string> UPRewardDidGivenCallback;
        public static Action<string, string> UPRewardDidAbandonCallback;
        public static Action<string> UPExitAdDidShowCallback;
        public static Action<string> UPExitAdDidClickCallback;
        public static Action<string> UPExitAdDidClickMoreCallback;
        public static Action<string> UPExitAdOnExitCallback;
        public static Action<string> UPExitAdOnCancelCallback;
    }

    public static class PolyBaseApi
    {
        /// <summary>
        /// Set by initPolyAdSDK; a test may clear it to stand for "no ad loaded".
        /// </summary>
        public static bool adsReady;
        /// <summary>
        /// A test may clear it to stand for a video the player closes before its reward.
        /// </summary>
        public static bool rewardGiven = true;
        static string s_AbtConfig;

        internal static void Reset()
        {
            adsReady = false;
            rewardGiven = true;
            s_AbtConfig = null;
        }

        static void Raise(Action<string, string> callback, string placement)
        {
            if (callback != null)
                callback(placement, string.Empty);
        }

        public static string initPolyAdSDK(int value)
        {
            adsReady = true;
            Console.WriteLine("ads: SDK set up");
            if (UPSDK.UPSDKInitFinishedCallback != null)
                UPSDK.UPSDKInitFinishedCallback(true, "set up");
            return "ok";
        }

        public static void runCallbackAfterAppFocus(bool run)
        {
        }

        public static bool isInterstitialReady(string placement)
        {
            return adsReady;
        }

        public static bool isRewardReady()
        {
            return adsReady;
        }

        public static void showIntersitialAd(string placement)
        {
            if (!adsReady)
                return;
            Console.WriteLine("ad: interstitial " + placement);
            Raise(UPSDK.UPInterstitialDidShowCallback, placement);
            Raise(UPSDK.UPInterstitialDidCloseCallback, placement);
        }

        /// <summary>
        /// A reward video opens, gives its reward (or is abandoned when rewardGiven is clear) and
        /// closes.
        /// </summary>
        public static void showRewardAd(string placement)
        {
            if (!adsReady)
                return;
            Console.WriteLine("ad: reward video " + placement);
            // In this stub the open, reward and close callbacks all run before showRewardAd
            // returns; with a real ad SDK they come later, as the player watches and then closes
            // the video.
            Raise(UPSDK.UPRewardDidOpenCallback, placement);
            Raise(rewardGiven ? UPSDK.UPRewardDidGivenCallback : UPSDK.UPRewardDidAbandonCallback, placement);
            Raise(UPSDK.UPRewardDidCloseCallback, placement);
        }

        public static void showBannerAdAtTop(string placement)
        {
            Console.WriteLine("ad: banner at the top " + placement);
            Raise(UPSDK.UPBannerDidShowCallback, placement);
        }

        public static void showBannerAdAtBottom(string placement)
        {
            Console.WriteLine("ad: banner at the bottom " + placement);
            Raise(UPSDK.UPBannerDidShowCallback, placement);
        }

        public static void removeBannerAdAt(string placement)
        {
            Console.WriteLine("ad: banner removed " + placement);
            Raise(UPSDK.UPBannerDidRemoveCallback, placement);
        }

        public static void setIntersitialLoadCallback(string placement, Action<string, string> success, Action<string, string> fail)
        {
            // Here success runs at once, inside the call, and fail is never called; a real ad SDK
            // reports a load only after loading finishes over the network, and it can report a
            // failure.
            success(placement, "loaded");
        }

        public static void setRewardVideoLoadCallback(Action<string, string> success, Action<string, string> fail)
        {
            success("reward", "loaded");
        }

        public static void onBackPressed()
        {
            Console.WriteLine("ad: exit ad");
            if (UPSDK.UPExitAdDidShowCallback != null)
                UPSDK.UPExitAdDidShowCallback(string.Empty);
        }

        public static void initAbtConfigJson(string gameAccountId, bool flag, int number, string code, string gender, int value, string[] elements)
        {
            s_AbtConfig = string.Join(", ", gameAccountId, flag, number, code, gender, value, string.Join(", ", elements));
        }

        /// <summary>
        /// The A/B config is the values initAbtConfigJson was given, joined by commas, for any placement.
        /// </summary>
        public static string getAbtConfig(string placement)
        {
            return s_AbtConfig;
        }

        public static void showRewardDebugView()
        {
            Console.WriteLine("ad: reward debug view");
        }

        public static void showInterstitialDebugView()
        {
            Console.WriteLine("ad: interstitial debug view");
        }
    }
}

namespace XXPod
{
    public static class PodTool
    {
        public static void fixPathWithSetConfigurationFile()
        {
            Console.WriteLine("ads: configuration file path fixed");
        }
    }
}

public static class AppLovin
{
    public static void SetHasUserConsent(string consent)
    {
    }

    public static void InitializeSdk()
    {
    }
}
