/*
 * Checks two src helpers on their own, outside any scene: fitting a camera's viewport to two
 * corner objects, and MyDebug's switchable logging, read back from a captured console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PartsTests {
	[Fact]
	public void ViewportFitsTheCameraToTheTwoCorners () {
		Play.Begin ();
		Screen.width = 1000;
		Screen.height = 500;
		GameObject source = new GameObject ("source");
		source.transform.position = new Vector3 (500, 250, 0);
		Camera sourceCamera = source.AddComponent<Camera> ();
		sourceCamera.orthographic = true;
		sourceCamera.orthographicSize = 250;
		GameObject viewport = new GameObject ("viewport");
		Camera camera = viewport.AddComponent<Camera> ();
		UIViewport fit = viewport.AddComponent<UIViewport> ();
		fit.sourceCamera = sourceCamera;
		fit.topLeft = new GameObject ("topLeft").transform;
		fit.topLeft.position = new Vector3 (100, 400, 0);
		fit.bottomRight = new GameObject ("bottomRight").transform;
		fit.bottomRight.position = new Vector3 (600, 100, 0);
		Player.Frame ();
		// A 1000x500 screen and a source camera at (500, 250) with half-height 250 make world and
		// pixel coordinates equal. The corners are therefore pixels (100, 400) and (600, 100): 0.1
		// and 0.2 of the screen from the left and bottom, 0.5 wide and 0.6 high.
		float[] want = { 0.1f, 0.2f, 0.5f, 0.6f, 0.6f };
		float[] got = { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height, camera.orthographicSize };
		for (int i = 0; i < want.Length; i++) Assert.Equal (want[i], got[i], 4);
	}

	[Fact]
	public void MyDebugLogsOnlyWhileOutputIsSet () {
		StringWriter log = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (log);
		MyDebug.Log ("hidden");
		MyDebug.output = true;
		MyDebug.Log ("shown");
		MyDebug.output = false;
		Console.SetOut (console);
		Assert.Equal ("shown" + Environment.NewLine, log.ToString ());
	}
}
