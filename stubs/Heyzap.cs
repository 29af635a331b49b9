// Stand-in for the Heyzap ad SDK, an ad service that can't be reached here: it prints a line for
// each ad instead of showing one. Only the members that src/ calls.
using System;

namespace Heyzap {

	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS=0;

		public static void Start(string publisherId, int flags) { Console.WriteLine("[Heyzap] started "+publisherId); }
	}

	public static class HZInterstitialAd {
		private static bool fetched;

		public static void Fetch() { fetched=true; }

		/// <summary>Shows the fetched ad, if any; each fetched ad shows once.</summary>
		public static void Show() {
			if(fetched){
				Console.WriteLine("[Heyzap] interstitial ad shown");
				fetched=false;
			}
		}
	}

	public static class HZVideoAd {
		public static void Fetch() { }
	}
}
