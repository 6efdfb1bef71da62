// Stand-in for the Unity Ads service (UnityEngine.Advertisements). No ad server can be reached
// here: a placement is ready unless Advertisement.fill is off, and a shown ad ends as
// Advertisement.viewerEnds says (watched to the end unless a test has the viewer skip it).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Stand-in only: off, no placement is ready.</summary>
        public static bool fill = true;
        /// <summary>Stand-in only: how the viewer ends a shown ad.</summary>
        public static ShowResult viewerEnds = ShowResult.Finished;

        public static bool IsReady() => fill;
        public static bool IsReady(string placementId) => fill;
        public static void Show() => Show(null, null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = fill ? viewerEnds : ShowResult.Failed;
            Debug.Log("[Unity Ads] " + (placementId ?? "video") + " " + result);
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
