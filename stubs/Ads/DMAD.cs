// Stand-in for the ad SDK's event log: records and prints the events it is given; nothing is sent.
using System;
using System.Collections.Generic;

public class DMAD {
	static DMAD instance;
	public static DMAD Instance => instance ?? (instance = new DMAD ());

	public readonly List<string> events = new List<string> ();

	public void LogEvent (string name) {
		events.Add (name);
		Console.WriteLine ("Ad event " + name);
	}
}
