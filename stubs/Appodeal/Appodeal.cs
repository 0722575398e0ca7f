// Stand-in for the Appodeal Unity SDK (AppodealAds.Unity.Api / .Common): Appodeal and IRewardedVideoAdListener. Written from the project's callers; not Appodeal's code.
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    /// <summary>What a rewarded video tells its listener.</summary>
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool isPrecache);
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
    }
}

namespace AppodealAds.Unity.Api
{
    using AppodealAds.Unity.Common;

    /// <summary>
    /// Ads. Once initialized for rewarded videos, a rewarded video is loaded; show plays it to the end as a
    /// user who watches it: the listener hears shown, finished (with the reward) and closed(true), and the
    /// next video is loaded. Before initialize nothing is loaded and show returns false.
    /// </summary>
    public static class Appodeal
    {
        public const int REWARDED_VIDEO = 128;

        /// <summary>The reward that a finished rewarded video gives (as set on the ad network's dashboard).</summary>
        public const double RewardAmount = 1;
        public const string RewardName = "Reward";

        private static int _initializedTypes;
        private static bool _rewardedVideoLoaded;
        private static bool _loadReported;
        private static IRewardedVideoAdListener _rewardedVideoListener;

        /// <summary>Forgets the initialization and the listener (a fresh start of the game).</summary>
        public static void Reset()
        {
            _initializedTypes = 0;
            _rewardedVideoLoaded = false;
            _loadReported = false;
            _rewardedVideoListener = null;
        }

        public static void disableLocationPermissionCheck()
        {
        }

        public static void disableNetwork(string network)
        {
        }

        public static void initialize(string appKey, int adTypes, bool hasConsent)
        {
            _initializedTypes |= adTypes;
            if ((adTypes & REWARDED_VIDEO) != 0 && !_rewardedVideoLoaded) LoadRewardedVideo();
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            _rewardedVideoListener = listener;
            // A video that finished loading before the listener was set is reported to it now.
            if (_rewardedVideoLoaded && !_loadReported) ReportLoaded();
        }

        public static bool isLoaded(int adTypes)
        {
            return (adTypes & REWARDED_VIDEO) != 0 && (_initializedTypes & REWARDED_VIDEO) != 0 && _rewardedVideoLoaded;
        }

        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes)) return false;

            _rewardedVideoLoaded = false;
            _loadReported = false;
            Engine.Output.WriteLine("Ads: rewarded video shown");
            IRewardedVideoAdListener listener = Listener;
            if (listener != null)
            {
                listener.onRewardedVideoShown();
                listener.onRewardedVideoFinished(RewardAmount, RewardName);
                listener.onRewardedVideoClosed(true);
            }
            LoadRewardedVideo();
            return true;
        }

        private static void LoadRewardedVideo()
        {
            _rewardedVideoLoaded = true;
            _loadReported = false;
            ReportLoaded();
        }

        private static void ReportLoaded()
        {
            IRewardedVideoAdListener listener = Listener;
            if (listener == null) return;
            _loadReported = true;
            listener.onRewardedVideoLoaded(false);
        }

        /// <summary>The listener, or null when there is none or it is a destroyed object.</summary>
        private static IRewardedVideoAdListener Listener
        {
            get
            {
                if (_rewardedVideoListener == null) return null;
                UnityEngine.Object unityObject = _rewardedVideoListener as UnityEngine.Object;
                if (!ReferenceEquals(unityObject, null) && unityObject == null) return null;
                return _rewardedVideoListener;
            }
        }
    }
}
