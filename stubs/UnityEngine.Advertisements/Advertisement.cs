// Stand-in for Unity Ads (UnityEngine.Advertisements). Not Unity Ads: no video plays; a shown ad
// reports Finished unless a test has set another result.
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
        internal static bool ready;
        internal static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
            ready = true;
        }

        public static bool IsReady()
        {
            return ready;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads: video shown, " + result);
            showOptions.resultCallback?.Invoke(ready ? result : ShowResult.Failed);
        }
    }
}
