// Stand-in for the Appodeal ads SDK (AppodealAds.Unity.Api / .Common): banners, interstitials and
// rewarded videos. Nothing is shown: once initialised every ad is ready, a show calls the listeners
// back at once, and a rewarded video finishes with the placement's name as the reward name.
// Every call is logged but the two queries isLoaded/canShow, which shop tiles ask every frame.
using UnityEngine;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialShown();
        void onInterstitialClosed();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool isPrecache);
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
    }

    public interface IBannerAdListener
    {
        void onBannerLoaded(bool isPrecache);
        void onBannerShown();
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int REWARDED_VIDEO = 4;

        static int initializedTypes;
        static IInterstitialAdListener interstitialListener;
        static IRewardedVideoAdListener rewardedListener;
        static IBannerAdListener bannerListener;

        public static void initialize(string _appKey, int _adTypes, bool _hasConsent)
        {
            Debug.Log("[Appodeal stand-in] initialize types=" + _adTypes + " consent=" + _hasConsent);
            // Load callbacks are sent only here and at once, to the listeners already registered.
            // A listener set after initialize never gets a loaded call in this stub, whereas the
            // SDK reports each load when it finishes.
            initializedTypes |= _adTypes;
            if ((_adTypes & INTERSTITIAL) != 0 && interstitialListener != null) { interstitialListener.onInterstitialLoaded(false); }
            if ((_adTypes & REWARDED_VIDEO) != 0 && rewardedListener != null) { rewardedListener.onRewardedVideoLoaded(false); }
            if ((_adTypes & BANNER) != 0 && bannerListener != null) { bannerListener.onBannerLoaded(false); }
        }

        public static bool isLoaded(int _adType)
        {
            return (initializedTypes & _adType) == _adType;
        }

        public static bool canShow(int _adType, string _placement)
        {
            // This stub ignores the placement, while the SDK also checks the placement's settings.
            return (initializedTypes & _adType) == _adType;
        }

        public static bool show(int _adType, string _placement)
        {
            Debug.Log("[Appodeal stand-in] show " + _adType + " " + _placement);
            if ((initializedTypes & _adType) != _adType) { return false; }

            if (_adType == INTERSTITIAL && interstitialListener != null) {
                interstitialListener.onInterstitialShown();
                interstitialListener.onInterstitialClosed();
            }
            else if (_adType == REWARDED_VIDEO && rewardedListener != null) {
                rewardedListener.onRewardedVideoShown();
                rewardedListener.onRewardedVideoFinished(1, _placement);
                rewardedListener.onRewardedVideoClosed(true);
            }
            else if (_adType == BANNER && bannerListener != null) {
                bannerListener.onBannerShown();
            }
            return true;
        }

        public static void hide(int _adType)
        {
            // This stub only logs, while the SDK takes a shown banner off the screen.
            Debug.Log("[Appodeal stand-in] hide " + _adType);
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener _listener)
        {
            Debug.Log("[Appodeal stand-in] setInterstitialCallbacks");
            interstitialListener = _listener;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener _listener)
        {
            Debug.Log("[Appodeal stand-in] setRewardedVideoCallbacks");
            rewardedListener = _listener;
        }

        public static void setBannerCallbacks(IBannerAdListener _listener)
        {
            Debug.Log("[Appodeal stand-in] setBannerCallbacks");
            bannerListener = _listener;
        }

        public static void setAutoCache(int _adType, bool _autoCache)
        {
            // This stub ignores the setting, so ads stay ready with auto-cache off. The SDK then
            // loads only on explicit cache calls.
            Debug.Log("[Appodeal stand-in] setAutoCache " + _adType + " " + _autoCache);
        }

        public static void setTabletBanners(bool _enabled)
        {
            Debug.Log("[Appodeal stand-in] setTabletBanners " + _enabled);
        }

        public static void setTesting(bool _testing)
        {
            Debug.Log("[Appodeal stand-in] setTesting " + _testing);
        }

        public static void disableLocationPermissionCheck()
        {
            Debug.Log("[Appodeal stand-in] disableLocationPermissionCheck");
        }

        public static void disableWriteExternalStoragePermissionCheck()
        {
            Debug.Log("[Appodeal stand-in] disableWriteExternalStoragePermissionCheck");
        }

        public static void onResume()
        {
            Debug.Log("[Appodeal stand-in] onResume");
        }
    }
}
