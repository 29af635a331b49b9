// Stand-in for the StartApp ad SDK, an ad service that can't be reached here: it prints a line for
// each ad instead of showing one. Only the members that src/ calls.
using System;

namespace StartApp {

	public static class StartAppWrapper {
		private static bool loaded;

		public static void init() { Console.WriteLine("[StartApp] initialized"); }

		public static void loadAd() { loaded=true; }

		public static void showAd() { onBackPressed(null); }

		/// <summary>Shows the loaded ad and answers true; with none loaded answers false.</summary>
		public static bool onBackPressed(string gameObjectName) {
			if(!loaded){
				return false;
			}
			Console.WriteLine("[StartApp] ad shown");
			loaded=false;
			return true;
		}
	}
}
