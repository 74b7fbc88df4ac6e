// Stand-in for the game's Android plugin (interstitial ad, analytics, rating dialog, more-apps wall):
// it logs each call and answers nothing. The ad's and the dialog's answers come in as typed commands.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidPlugin {
	public static readonly List<string> calls = new List<string> ();

	public static void Call (string method, params string[] args) {
		string call = method + "(" + string.Join (", ", args) + ")";
		calls.Add (call);
		Debug.Log ("AndroidPlugin." + call);
	}
}
