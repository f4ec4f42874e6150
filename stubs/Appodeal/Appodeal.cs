// Stand-in for the Appodeal ad SDK (not Appodeal's code): it shows no ad, and records the ad types
// asked for after initialize.
using System.Collections.Generic;

namespace AppodealAds.Unity.Api {

    public static class Appodeal {
        public static readonly List<int> shown = new List<int>();
        static bool initialized;

        public static void disableLocationPermissionCheck() {
        }

        public static void initialize(string appKey, int adTypes) {
            initialized = true;
        }

        public static void show(int adType) {
            if (initialized) shown.Add(adType);
        }
    }
}
