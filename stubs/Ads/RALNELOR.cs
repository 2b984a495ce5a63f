// Stand-in for the cross-promotion SDK: records whether the more-fun button shows and the events it
// is given, and answers the store addresses it holds as settings; nothing is shown or sent.
using System;
using System.Collections.Generic;

public class RALNELOR {
	static RALNELOR instance;
	public static RALNELOR Instance => instance ?? (instance = new RALNELOR ());

	public string MoreFunAddress = "market://search?q=pub:Publisher";
	public string RateUsAddress = "market://details?id=com.publisher.game";
	public bool isMoreFunShown;
	public readonly List<string> events = new List<string> ();

	public void ShowCustomMoreFun () {
		isMoreFunShown = true;
		Console.WriteLine ("More fun button shown");
	}

	public void HideCustomMoreFun () {
		isMoreFunShown = false;
		Console.WriteLine ("More fun button hidden");
	}

	public string ShowMoreFun () => MoreFunAddress;

	public string ShowRateUs () => RateUsAddress;

	public void LogEvent (string name) {
		events.Add (name);
		Console.WriteLine ("Cross-promotion event " + name);
	}
}
