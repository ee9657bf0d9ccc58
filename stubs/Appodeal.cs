// Stand-in for the Appodeal ad SDK that AppodealManager calls: no ad network is reached. The ad
// types it is initialized with are loaded at once; showing the video plays the listener's callbacks.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1, BANNER = 2, BANNER_BOTTOM = 4, NON_SKIPPABLE_VIDEO = 8;

        private static int loaded;
        private static INonSkippableVideoAdListener videoListener;
        public static bool bannerOnScreen { get; private set; }

        public static void initialize(string appKey, int adTypes)
        {
            loaded = adTypes;
            Debug.Log("Appodeal initialized");
        }

        public static bool isLoaded(int adTypes) => (loaded & adTypes) == adTypes;

        public static void setNonSkippableVideoCallbacks(INonSkippableVideoAdListener listener) => videoListener = listener;

        public static bool show(int adTypes)
        {
            if ((adTypes & BANNER_BOTTOM) != 0 && isLoaded(BANNER)) bannerOnScreen = true;
            else if (!isLoaded(adTypes)) return false;
            Debug.Log("Appodeal shows " + adTypes);
            if (adTypes == NON_SKIPPABLE_VIDEO)
            {
                videoListener?.onNonSkippableVideoShown();
                videoListener?.onNonSkippableVideoFinished();
                videoListener?.onNonSkippableVideoClosed(true);
            }
            return true;
        }

        public static void hide(int adTypes)
        {
            if ((adTypes & BANNER) != 0) bannerOnScreen = false;
        }

        // Host side: a fresh device.
        internal static void Reset()
        {
            loaded = 0;
            videoListener = null;
            bannerOnScreen = false;
        }
    }
}
