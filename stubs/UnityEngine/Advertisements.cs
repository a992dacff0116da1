// Stand-in for Unity's ads service: an ad is always loaded and is watched to the end, unless a test
// says otherwise; the viewer is back at the next frame. No network.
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
        /// <summary>Set by tests only.</summary>
        public static bool Ready = true;
        /// <summary>How the viewer leaves the ad; set by tests only.</summary>
        public static ShowResult Result = ShowResult.Finished;

        public static bool IsReady() => Ready;
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = Result;
            PlayerLoop.nextFrame.Add(() => options.resultCallback?.Invoke(result));
        }
    }
}
