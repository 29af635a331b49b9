// Stand-in for Unity Ads, an ad service that can't be reached here: it prints a line for each ad
// instead of showing one. Only the members that src/ calls, plus one for tests (marked "example").
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Finished, Skipped, Failed }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static ShowResult result=ShowResult.Finished; // example: what a shown ad reports; only a test sets it
		private static bool initialized;

		public static void Initialize(string gameId) {
			Console.WriteLine("[Unity Ads] initialized "+gameId);
			initialized=true;
		}

		public static bool isReady(string zone) { return initialized; }

		public static void Show() { Console.WriteLine("[Unity Ads] ad shown"); }

		public static void Show(string zone, ShowOptions options) {
			Console.WriteLine("[Unity Ads] "+zone+" ad shown: "+result);
			options.resultCallback(result);
		}
	}
}
