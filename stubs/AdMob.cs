// Stand-in for the AdMob plug-in, an ad service that can't be reached here: it prints a line for
// each ad instead of showing one. Only the members that src/ calls.
using System;

namespace admob {

	public enum AdSize { Banner }

	public enum AdPosition { TOP_RIGHT }

	public class Admob {
		private static readonly Admob instance=new Admob();
		private bool interstitialLoaded;

		public static Admob Instance() { return instance; }

		public void initAdmob(string bannerId, string interstitialId) { Console.WriteLine("[AdMob] initialized "+bannerId+" "+interstitialId); }

		public void loadInterstitial() { interstitialLoaded=true; }

		public void showInterstitial() {
			if(interstitialLoaded){
				Console.WriteLine("[AdMob] interstitial ad shown");
				interstitialLoaded=false;
			}
		}

		public void showBannerRelative(AdSize size, AdPosition position, int marginY) {
			Console.WriteLine("[AdMob] "+size+" banner shown at "+position);
		}
	}
}
