using UnityEngine;

/// <summary>
/// Sound switch on the MainController object, which sends it Mute or SEOn from the saved setting.
/// </summary>
public class SEController : MonoBehaviour {
	public void Mute () {
		AudioListener.volume = 0;
	}

	public void SEOn () {
		AudioListener.volume = 1;
	}
}
