// Stand-in for iTween, not its code: MoveTo puts the object at its target y at once, with no tween.
using System;
using System.Collections;
using UnityEngine;

public class iTween {
	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		float y = Convert.ToSingle (args["y"]);
		Transform t = target.transform;
		if (args["isLocal"] is true) t.localPosition = t.localPosition with { y = y };
		else t.position = t.position with { y = y };
	}
}
