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
			else if (p.value != null) PlayerPrefs.SetString (p.key, (string)p.value);
		}
		AndroidPlugin.calls.Clear ();
		Application.systemLanguage = SystemLanguage.English;
		Screen.width = 720;
		Screen.height = 1280;
		Screen.dpi = 320;
		Program.Begin ();
	}

	// The one child of BtnN, or of another object, that is active.
	public static string Shown (string parent) {
		return Assert.Single (GameObject.Find (parent).transform.children.FindAll (c => c.gameObject.activeSelf)).gameObject.name;
	}

	public static string Ago (double seconds) {
		return DateTime.UtcNow.AddSeconds (-seconds).ToString (Define.dateFormat);
	}
}
