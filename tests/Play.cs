using System;
using UnityEngine;
using Xunit;

// The engine stand-in is static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts the player as example/ does, on saved settings.
static class Play {
	public static void Begin (params (string key, object value)[] prefs) {
		PlayerPrefs.DeleteAll ();
		foreach (var p in prefs) {
			if (p.value is int) PlayerPrefs.SetInt (p.key, (int)p.value);
			else PlayerPrefs.SetString (p.key, (string)p.value);
		}
		AndroidPlugin.calls.Clear ();
		Program.Begin ();
	}

	public static string Ago (double seconds) {
		return DateTime.UtcNow.AddSeconds (-seconds).ToString (Define.dateFormat);
	}
}
