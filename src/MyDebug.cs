/*
 * Wraps Debug.Log so messages print only while the static output flag, false by default, is set.
 */
using UnityEngine;

public static class MyDebug {
	public static bool output = false;
	
	public static void Log(object message) {
		if (IsEnable()) {
			Debug.Log(message);
		}
	}
	public static void Log(object message, Object context) {
		if (IsEnable()) {
			Debug.Log(message, context);
		}
	}
	
	private static bool IsEnable() {
		return output;
	}
}
