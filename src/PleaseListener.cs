using UnityEngine;

/// <summary>
/// Receives the result of the rating prompt by method name.
/// </summary>
public class PleaseListener : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}	
	
	public void PleaseNow() {
		MyDebug.Log("PleaseNow");
		// Once set, the title screen never shows the rating prompt again.
		PlayerPrefs.SetInt (Define.prefKeyPleaseNever, 1);
		PlayerPrefs.Save ();
	}
	
	public void PleaseRater() {
		// Leaves the flag unset, so the prompt may come back after the interval.
		MyDebug.Log("PleaseRater");
	}
	
	public void PleaseNever() {
		MyDebug.Log("PleaseNever");
		PlayerPrefs.SetInt (Define.prefKeyPleaseNever, 1);
		PlayerPrefs.Save ();
	}
}
