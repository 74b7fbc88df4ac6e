// The start: does the Unity player's part. Builds each scene's objects, runs frames, and passes taps and
// clicks in from standard input; prints the screen after each command.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program {
	public static void Main () {
		Begin ();
		Console.Write (Screen ());
		string line;
		while (!Player.quit && (line = Console.ReadLine ()) != null) Console.Write (Run (line));
	}

	// Starts the player on Loading.
	public static void Begin () {
		Player.build = Scenes.Build;
		Player.quit = false;
		Application.LoadLevel ("Loading");
		Player.Frame ();
	}

	public static string Run (string line) {
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		int at = line.Trim ().LastIndexOf (' ');
		float a = 0, b = 0;
		bool numbers = w.Length > 1 && Number (w[1], out a) && (w.Length == 2 || Number (w[2], out b));
		if (w.Length == 2 && w[0] == "wait" && numbers) {
			for (int i = 0; i < Math.Round (a * 60) && !Player.quit; i++) Player.Frame ();
		} else if (w.Length == 3 && w[0] == "tap" && numbers) {
			Input.mousePosition = new Vector3 (a, b, 0);
			UICamera.fallThrough?.SendMessage ("OnPress", true);
			UICamera.fallThrough?.SendMessage ("OnPress", false);
			Player.Frame ();
		} else if (line.Trim () == "back") {
			Input.keyDown = KeyCode.Escape;
			Player.Frame ();
			Input.keyDown = KeyCode.None;
		} else if (at > 0 && GameObject.Find (line.Trim ().Substring (0, at)) != null) {
			GameObject.Find (line.Trim ().Substring (0, at)).SendMessage (line.Trim ().Substring (at + 1));
			Player.Frame ();
		} else {
			return "commands: wait SECONDS | tap X Y | back | OBJECT METHOD\n";
		}
		return Screen ();
	}

	static bool Number (string s, out float value) {
		return float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	// The scene and every active object, indented under its parent.
	public static string Screen () {
		StringBuilder sb = new StringBuilder ("== " + Application.loadedLevelName + " volume " + AudioListener.volume + "\n");
		foreach (GameObject g in GameObject.all) {
			if (g.transform.parent == null) Print (sb, g.transform, 0);
		}
		return sb.ToString ();
	}

	static void Print (StringBuilder sb, Transform t, int depth) {
		GameObject g = t.gameObject;
		if (!g.activeSelf) return;
		sb.Append (' ', depth * 2).Append (g.name);
		if (g.GetComponent<UILabel> () != null) sb.Append (" \"" + g.GetComponent<UILabel> ().text + "\"");
		if (g.GetComponent<UISprite> () != null) sb.Append (" [" + g.GetComponent<UISprite> ().spriteName + "]");
		if (g.GetComponent<ParticleSystem> () != null) sb.Append (" particles " + g.GetComponent<ParticleSystem> ().particleCount);
		if (g.GetComponent<Camera> () != null) sb.Append (g.GetComponent<Camera> ().enabled ? " camera on" : " camera off");
		Vector3 p = t.localPosition;
		if (p != default) sb.Append (string.Format (CultureInfo.InvariantCulture, " at ({0:0.#}, {1:0.#}, {2:0.#})", p.x, p.y, p.z));
		if (t.eulerAngles.z != 0) sb.Append (" rot " + (t.eulerAngles.z % 360).ToString ("0.#", CultureInfo.InvariantCulture));
		if (g.GetComponent<UIWidget> () != null && g.GetComponent<UIWidget> ().bottomAnchor.absolute != 0) sb.Append (" bottom " + g.GetComponent<UIWidget> ().bottomAnchor.absolute);
		sb.Append ('\n');
		foreach (Transform c in t.children) Print (sb, c, depth + 1);
	}
}

// Builds each scene's objects, as Unity loads them from the scene file.
public static class Scenes {
	public static void Build (string scene) {
		if (scene == "Loading") {
			GameObject star = Make ("star", null);
			Make ("Loading", null).AddComponent<Loading> ().star = star;
		}
	}

	static GameObject Make (string name, GameObject parent, bool active = true) {
		GameObject g = new GameObject (name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive (active);
		return g;
	}
}
