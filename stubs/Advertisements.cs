// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), an ad service that is not rebuilt:
// it records what it is asked; it is initialized once Initialize is called, and then ready.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public enum BannerPosition
    {
        TOP_LEFT,
        TOP_CENTER,
        TOP_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_CENTER,
        BOTTOM_RIGHT,
        CENTER
    }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string surfacingId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string surfacingId);
        void OnUnityAdsDidFinish(string surfacingId, ShowResult showResult);
    }

    public static class Advertisement
    {
        public static bool isInitialized;
        public static List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static void AddListener(IUnityAdsListener listener)
        {
            listeners.Add(listener);
        }

        public static void RemoveListener(IUnityAdsListener listener)
        {
            listeners.Remove(listener);
        }

        internal static void Reset()
        {
            isInitialized = false;
            listeners.Clear();
            Banner.shownPlacement = null;
        }

        public static class Banner
        {
            public static string shownPlacement;
            public static BannerPosition position;

            public static void Show(string placementId)
            {
                shownPlacement = placementId;
            }

            public static void SetPosition(BannerPosition bannerPosition)
            {
                position = bannerPosition;
            }
        }
    }
}
