// Stand-in for Firebase Analytics: records and prints the events and screens it is given; nothing
// is sent anywhere.
using System;
using System.Collections.Generic;

namespace Firebase.Analytics {

	public static class FirebaseAnalytics {
		public static readonly List<string> events = new List<string> ();
		public static string currentScreen;

		public static void LogEvent (string name) {
			events.Add (name);
			Console.WriteLine ("Analytics event " + name);
		}

		public static void SetCurrentScreen (string screenName, string screenClass) {
			currentScreen = screenName;
			Console.WriteLine ("Analytics screen " + screenName);
		}
	}
}
