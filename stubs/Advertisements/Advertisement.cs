// Stand-in for Unity's ads service (UnityEngine.Advertisements): ad services are not rebuilt. Once
// initialised an ad is ready unless Advertisement.NoFill is set; showing one prints one line.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// Set by the host or a test: no ad is ready.
        /// </summary>
        public static bool NoFill;

        /// <summary>
        /// The service's own rewarded placement; any other placement shows an interstitial.
        /// </summary>
        private const string RewardedZone = "rewardedVideo";

        private static bool initialized;

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized && !NoFill;
        }

        public static void Show(string zoneId)
        {
            Show(zoneId, new ShowOptions());
        }

        /// <summary>
        /// The ad is watched to the end. With no ad ready the result is Failed and nothing is shown.
        /// </summary>
        public static void Show(string zoneId, ShowOptions options)
        {
            if (!IsReady())
            {
                options.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            Console.WriteLine("unity: " + (zoneId == RewardedZone ? "video" : "interstitial") + " shown");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }

        internal static void Reset()
        {
            NoFill = false;
            initialized = false;
        }
    }
}
