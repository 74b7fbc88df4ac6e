// The start: does the Unity player's part. Builds each scene's objects, runs frames, and passes taps and
// clicks in from standard input; prints the screen after each command.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Begin sets Scenes.Build as the player's level builder and queues Loading. Run turns each input
/// line into frames, a tap, the back key or a message to a named object, then returns the text from
/// Screen. Application.LoadLevel only records a name; the next Player.Frame drops the old objects
/// and calls Build with it. All state sits in the engine's static classes, so the tests drive the
/// game through these same calls.
/// </summary>
public static class Program {
	public static void Main () {
		Begin ();
		Console.Write (Screen ());
		string line;
		while (!Player.quit && (line = Console.ReadLine ()) != null) Console.Write (Run (line));
	}

	// Starts the player on Loading.
	public static void Begin () {
		// build has to be set before the Frame below, which calls it for the queued level; quit is
		// reset so Begin can start the player again in one process.
		Player.build = Scenes.Build;
		Player.quit = false;
		Application.LoadLevel ("Loading");
		Player.Frame ();
	}

	public static string Run (string line) {
		line = line.Trim ();
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Everything before the last space names the target, so names with spaces work: "Main
		// Camera X" sends X to Main Camera. A one-word line gives -1 and no target, and Find only
		// sees objects active in the hierarchy.
		int at = line.LastIndexOf (' ');
		GameObject target = at > 0 ? GameObject.Find (line.Substring (0, at)) : null;
		float a = 0, b = 0;
		// True when the second word parses and there is either no third word or one that parses
		// too; wait and tap also check the word count, so "tap 5" is read as method 5 on an object
		// named tap.
		bool numbers = w.Length > 1 && Number (w[1], out a) && (w.Length == 2 || Number (w[2], out b));
		if (w.Length == 2 && w[0] == "wait" && numbers) {
			// Seconds become frames at 60 a second, rounded: "wait 0.9" runs 54 frames and "wait
			// 0" runs none; the loop also stops as soon as a frame quits.
			for (int i = 0; i < Math.Round (a * 60) && !Player.quit; i++) Player.Frame ();
		} else if (w.Length == 3 && w[0] == "tap" && numbers) {
			// Press and release go as two messages in one frame, each with a bool argument, to the
			// object that takes taps no widget caught; with none set, only the frame runs.
			Input.mousePosition = new Vector3 (a, b, 0);
			UICamera.fallThrough?.SendMessage ("OnPress", true);
			UICamera.fallThrough?.SendMessage ("OnPress", false);
			Player.Frame ();
		} else if (line == "back") {
			// The key is down for exactly one frame, so GetKeyDown sees it once and not in later
			// frames.
			Input.keyDown = KeyCode.Escape;
			Player.Frame ();
			Input.keyDown = KeyCode.None;
		} else if (target != null) {
			target.SendMessage (line.Substring (at + 1));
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
		// The position is relative to the parent and shown only when it is not zero, to at most
		// one decimal: (0, -200, 0) prints as " at (0, -200, 0)".
		if (p != default) sb.Append (string.Format (CultureInfo.InvariantCulture, " at ({0:0.#}, {1:0.#}, {2:0.#})", p.x, p.y, p.z));
		// Only the z angle is shown, reduced by remainder: 370 prints as 10, while -30 stays -30.
		if (t.eulerAngles.z != 0) sb.Append (" rot " + (t.eulerAngles.z % 360).ToString ("0.#", CultureInfo.InvariantCulture));
		if (g.GetComponent<UIWidget> () != null && g.GetComponent<UIWidget> ().bottomAnchor.absolute != 0) sb.Append (" bottom " + g.GetComponent<UIWidget> ().bottomAnchor.absolute);
		sb.Append ('\n');
		foreach (Transform c in t.children) Print (sb, c, depth + 1);
	}
}

// Builds each scene's objects, as Unity loads them from the scene file.
public static class Scenes {
	/// <summary>
	/// Called by Player.Frame with the level name; a name it does not know builds nothing.
	/// AddComponent runs Awake and OnEnable at once on active objects, so fields set after it, such
	/// as star below, are seen by Start, which runs later in the same frame, but not by those two.
	/// </summary>
	public static void Build (string scene) {
		if (scene == "Loading") {
			GameObject star = Make ("star", null);
			Make ("Loading", null).AddComponent<Loading> ().star = star;
		} else if (scene == "Title" || scene == "Menu") {
			GameObject root = Root ();
			foreach (string lang in new[] { "EN", "JA" }) {
				// Both language trees start inactive, so neither is printed or found by name until
				// one is activated.
				GameObject ui = Make (lang, root, false);
				Label ("title", ui, lang == "EN" ? "Fireworks" : "花火");
				if (scene == "Title") Make ("circle", Make ("moreApps", ui));
			}
			GameObject controller = Make ("TitleController", null);
			if (scene == "Title") {
				Make ("PleaseListener", null).AddComponent<PleaseListener> ();
			} else {
				string[] settings = { "Fireworks", "Launch by button", "Big firework", "Sound" };
				string[][] values = { new[] { "100", "200", "300" }, new[] { "on", "off" }, new[] { "on", "off" }, new[] { "on", "off" } };
				for (int i = 0; i < 4; i++) {
					GameObject btn = Make ("Btn" + (i + 1), null);
					for (int v = 0; v < values[i].Length; v++) Label ("Value" + (v + 1), btn, settings[i] + ": " + values[i][v]);
				}
				Fade (root, controller, "go2");
			}
			// Added last, so its Awake and OnEnable, which run inside this call, can already find
			// every object built above.
			controller.AddComponent<TitleController> ();
		} else if (scene == "Main") {
			GameObject root = Root ();
			Label ("CountLabel", root, "");
			GameObject cameraBtn = Make ("btnCamera", root);
			cameraBtn.AddComponent<UISprite> ().spriteName = "btn_plus";
			cameraBtn.AddComponent<UIButton> ();
			GameObject last = Make ("LastBtns", root);
			last.transform.localPosition = new Vector3 (0, -200, 0);
			GameObject sprite = Make ("Sprite", last);
			Label ("Label_J", sprite, "大きな花火", false);
			Label ("Label_E", sprite, "Big firework", false);
			GameObject hanabiBtns = Make ("Hanabi_Btns", root);
			string[] ja = { "赤", "青", "緑", "金" }, en = { "Red", "Blue", "Green", "Gold" };
			IrohaBtn[] btns = new IrohaBtn[4];
			GameObject[] hanabis = new GameObject[4];
			for (int i = 0; i < 4; i++) {
				GameObject iroha = Make ("Iroha" + i, hanabiBtns);
				iroha.AddComponent<UISprite> ();
				iroha.AddComponent<UIButton> ();
				Label ("Label", iroha, "");
				btns[i] = iroha.AddComponent<IrohaBtn> ();
				btns[i].btnIndex = i;
				btns[i].btnLabel = ja[i];
				btns[i].btnLabelE = en[i];
				hanabis[i] = Make ("Hanabi" + i, null);
				hanabis[i].AddComponent<ParticleSystem> ();
			}
			GameObject controller = Make ("MainController", null);
			Fade (root, controller, "end2");
			GameObject mainCamera = Make ("Main Camera", null);
			mainCamera.transform.position = new Vector3 (0, 100, -200);
			mainCamera.AddComponent<Camera> ();
			GameObject other = Make ("AntherCamera", null);
			other.transform.position = new Vector3 (50, 60, -100);
			other.AddComponent<Camera> ().enabled = false;
			GameObject lastHanabi = Make ("LastHanabi", null);
			lastHanabi.AddComponent<ParticleSystem> ();
			controller.AddComponent<SEController> ();
			MainController main = controller.AddComponent<MainController> ();
			main.hanabis = hanabis;
			main.btns = btns;
			main.lastHanabi = lastHanabi;
		}
	}

	// UI Root, 640 high, with the bottom widget that the scripts lift above the ad banner.
	static GameObject Root () {
		GameObject root = Make ("UI Root", null);
		root.AddComponent<UIRoot> ().manualHeight = 640;
		Make ("Bottom", root).AddComponent<UIWidget> ();
		return root;
	}

	// The inactive fade that calls back when it has run.
	static void Fade (GameObject root, GameObject receiver, string method) {
		// Made inactive, so TweenAlpha gets no Update until FadeOut is activated; a second after
		// that, it sends method to receiver.
		TweenAlpha fade = Make ("FadeOut", root, false).AddComponent<TweenAlpha> ();
		fade.eventReceiver = receiver;
		fade.callWhenFinished = method;
	}

	static GameObject Label (string name, GameObject parent, string text, bool active = true) {
		GameObject g = Make (name, parent, active);
		g.AddComponent<UILabel> ().text = text;
		return g;
	}

	/// <summary>
	/// New objects start active, so active true changes nothing; false hides the object from Find,
	/// the frame loop and the screen, along with anything put under it later.
	/// </summary>
	static GameObject Make (string name, GameObject parent, bool active = true) {
		GameObject g = new GameObject (name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive (active);
		return g;
	}
}
