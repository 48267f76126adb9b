// Stand-in for the Unity Ads service (namespace UnityEngine.Advertisements): no network; every
// placement is ready and a shown ad ends with the result the host or a test chose (Finished unless
// told otherwise), reported on standard output; a shown banner is reported too.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult nextResult = ShowResult.Finished;
        public static bool IsReady(string placementId) => ready;
        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Report($"ad {placementId} {nextResult}");
            options?.resultCallback?.Invoke(nextResult);
        }
        public static class Banner
        {
            public static void Show(string placementId) => Engine.Report($"banner {placementId}");
        }
    }
}
