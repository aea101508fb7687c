// Stand-ins for the outside services the game calls: Heyzap (local test ads; GAME_AD_FILL=0
// turns fill off), the Facebook SDK (init and event logging as lines), UniRate (the store page
// and the rating prompt), the native popup MobileNativeMessage, and the app store (billing),
// which answers every purchase "not paid" unless a test's own call says otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        internal static bool Fill => Environment.GetEnvironmentVariable("GAME_AD_FILL") != "0";

        public static void Start(string publisherId, int options)
        {
            Engine.Print("[ads] started");
            HZInterstitialAd.Fetch();
        }
    }

    public static class HZInterstitialAd
    {
        static bool ready;
        public static void Fetch() { if (HeyzapAds.Fill) ready = true; }
        public static bool IsAvailable() => ready;

        public static void Show()
        {
            if (!ready) return;
            ready = false;
            Engine.Print("[ad] interstitial shown");
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static AdDisplayListener listener;
        static bool ready;

        public static void Fetch() { if (HeyzapAds.Fill) ready = true; }
        public static bool IsAvailable() => ready;
        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        public static void Show()
        {
            if (!ready) return;
            ready = false;
            Engine.Print("[ad] rewarded video shown");
            listener?.Invoke("incentivized_result_complete", "default");
        }
    }
}

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            Engine.Print("[facebook] initialised");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Engine.Print("[facebook] app activated");

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
            Engine.Print("[facebook] event " + logEvent + (valueToSum.HasValue ? " " + valueToSum : ""));
    }
}

public class UniRate
{
    public delegate void OnUserAttemptToRateDelegate();
    public event OnUserAttemptToRateDelegate OnUserAttemptToRate;
    public string RateUrl = "market://details?id=com.example.game";

    static UniRate instance;
    public static UniRate Instance => instance ?? (instance = new UniRate());

    public void RateIfNetworkAvailable()
    {
        Application.OpenURL(RateUrl);
        OnUserAttemptToRate?.Invoke();
    }

    public void PromptIfNetworkAvailable() => Engine.Print("[rate] Enjoying the game? Please rate it!");
}

public class MobileNativeMessage
{
    public MobileNativeMessage(string title, string message) => Engine.Print("[popup] " + title + ": " + message);
}

/// <summary>The app store's billing: answers on the next frame, and never pays unless a test said so.</summary>
public static class AppStore
{
    static bool payForTest;

    /// <summary>For tests only: makes the store report the purchases that follow as paid.</summary>
    public static void PayForTest(bool pay) => payForTest = pay;

    public static void Purchase(string productId, string payload, Action<string, bool> onResult)
    {
        bool paid = payForTest;
        Engine.Print("[store] " + productId + (paid ? ": paid" : ": not paid"));
        Engine.Post(() => onResult(productId, paid));
    }
}
