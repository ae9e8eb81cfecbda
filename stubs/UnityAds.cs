// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service. No ad is fetched or shown:
// Show prints the placement and reports the result on the next frame. Ads are ready and finish
// unless a test says otherwise.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId) => Show(placementId, null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad played: " + placementId);
            var shown = result;
            PlayerLoop.Later(() => showOptions?.resultCallback?.Invoke(shown));
        }
    }
}
