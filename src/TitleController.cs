/*
 * Drives the Title and Menu scenes by checking the loaded scene name. Awake lifts the bottom
 * anchor and picks the JA or EN branch of the UI. Start shows the stored choice for four settings
 * on Menu, or may show the rating dialog on Title. The menuBtn methods cycle and save those
 * settings, which MainController reads.
 */
using UnityEngine;
using System;
using System.Globalization;

public class TitleController : MonoBehaviour {
	/// <summary>
	/// Names the UI Root child to activate and also serves as the path prefix for its contents.
	/// </summary>
	public string JA_OR_EN = "EN";
	/// <summary>
	/// Set only in the Title scene; Update spins it at 30 degrees per second around z.
	/// </summary>
	private GameObject valrelioBtnCircle = null;
	
	// Use this for initialization
	void Awake(){
		Application.targetFrameRate = 60;
		
		// ads bottom anchor
		float adsAdjVal = 65;
		int myHeight = GameObject.Find ("UI Root").GetComponent<UIRoot>().manualHeight;
		if (MyUtility.IsTablet ()) {
			adsAdjVal = 110 * MyUtility.ScreenScale () * myHeight / Screen.height;
		} else {
			adsAdjVal = 65 * MyUtility.ScreenScale () * myHeight / Screen.height;
		}
		// On a phone with scale 1, manualHeight 640 and Screen.height 1136, 65 × 640 / 1136 ≈ 36.6
		// gives 36.
		GameObject.Find ("UI Root").transform.Find("Bottom").GetComponent<UIWidget>().bottomAnchor.absolute = (int)adsAdjVal;
		
		if (MyUtility.isJP ()) {
			JA_OR_EN = "JA";
		}
	}
	void Start () {
		NGUITools.SetActive (GameObject.Find ("UI Root").transform.Find (JA_OR_EN).gameObject, true);

		if (Application.loadedLevelName == "Title") {
			valrelioBtnCircle = GameObject.Find ("UI Root").transform.Find (JA_OR_EN + "/moreApps/circle").gameObject;
		}
		
		if (Application.loadedLevelName == "Menu") {
			int value;
			value = PlayerPrefs.GetInt (Define.prefKeyNumberOfFireworks, 1);
			for (int index = 1; index <= 3; index++) {
				// Shows only the ValueN child that matches the stored value; a value outside the
				// range shows none.
				NGUITools.SetActive (GameObject.Find ("Btn1").transform.Find ("Value" + index).gameObject, value == index);
			}
			value = PlayerPrefs.GetInt (Define.prefKeyLaunchUsingButton, 1);
			for (int index = 1; index <= 2; index++) {
				NGUITools.SetActive (GameObject.Find ("Btn2").transform.Find ("Value" + index).gameObject, value == index);
			}
			value = PlayerPrefs.GetInt (Define.prefKeyBigFirework, 1);
			for (int index = 1; index <= 2; index++) {
				NGUITools.SetActive (GameObject.Find ("Btn3").transform.Find ("Value" + index).gameObject, value == index);
			}
			value = PlayerPrefs.GetInt (Define.prefKeySE, 1);
			for (int index = 1; index <= 2; index++) {
				NGUITools.SetActive (GameObject.Find ("Btn4").transform.Find ("Value" + index).gameObject, value == index);
			}
		}
		
		// Skipped for good once PleaseListener's PleaseNow or PleaseNever has saved the never
		// flag.
		if (Application.loadedLevelName == "Title" && PlayerPrefs.GetInt (Define.prefKeyPleaseNever, 0) == 0) {
			
			int numberOfGames = PlayerPrefs.GetInt (Define.prefKeyHowManyGames, 0);
			
			// At exactly the threshold, the dialog shows and the UTC time is saved.
			if (numberOfGames == Define.dispRatingCount) {
				PlayerPrefs.SetString(Define.prefKeyLastPleaseDate,DateTime.UtcNow.ToString(Define.dateFormat));
				PlayerPrefs.Save();
				MyDebug.Log("KickPleaseDialog");
				MyUtility.KickPleaseDialog();
			} else if (numberOfGames > Define.dispRatingCount) {
				string dt = PlayerPrefs.GetString (Define.prefKeyLastPleaseDate, null);
				DateTime start;
				// If parsing fails, start is DateTime.MinValue, so the elapsed time is huge and
				// the dialog shows.
				System.DateTime.TryParseExact(dt, Define.dateFormat, null, DateTimeStyles.None, out start);
				if (dt == null || (DateTime.UtcNow - start).TotalMinutes >= MyUtility.getPleaseRateInterval ()) {
					PlayerPrefs.SetString(Define.prefKeyLastPleaseDate,DateTime.UtcNow.ToString(Define.dateFormat));
					PlayerPrefs.Save();
					MyDebug.Log("KickPleaseDialog");
					MyUtility.KickPleaseDialog();
				}
			}
		}
	}
	
	void Update () {
		if (valrelioBtnCircle != null) {
			valrelioBtnCircle.transform.Rotate(Vector3.forward, Time.deltaTime * 30);
		}
		// The Android back key quits the app.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
	
	public void moreApps(){
		MyUtility.PostAnalyticsEvent ("game", "transition", "moreapps");
		MyUtility.KickMoreApps ();
	}
	
	public void go(){
		if (Application.loadedLevelName == "Title"){
			Application.LoadLevel ("Menu");
		} else if (Application.loadedLevelName == "Menu"){
			// On Menu, go activates FadeOut instead of loading a scene directly; go2 loads Main.
			NGUITools.SetActive( GameObject.Find ("UI Root").transform.Find("FadeOut").gameObject, true);
		}
	}
	
	public void go2(){
		MyUtility.PostAnalyticsEvent ("game", "transition", "start");
		Application.LoadLevel ("Main");
	}
	
	public void menuBtn1(){
		int value;
		value = PlayerPrefs.GetInt (Define.prefKeyNumberOfFireworks, 1);
		
		// Cycles 1→2→3→1; a stored 3 becomes 4 and wraps to 1.
		value ++;
		if (value > 3) {
			value = 1;
		}
		for (int index = 1; index <= 3; index++) {
			NGUITools.SetActive (GameObject.Find ("Btn1").transform.Find ("Value" + index).gameObject, value == index);
		}
		PlayerPrefs.SetInt (Define.prefKeyNumberOfFireworks, value);
		PlayerPrefs.Save ();
	}
	
	public void menuBtn2(){
		int value;
		value = PlayerPrefs.GetInt (Define.prefKeyLaunchUsingButton, 1);
		// Cycles 1 and 2; MainController treats 1 as button launching on.
		value ++;
		if (value > 2) {
			value = 1;
		}
		for (int index = 1; index <= 2; index++) {
			NGUITools.SetActive (GameObject.Find ("Btn2").transform.Find ("Value" + index).gameObject, value == index);
		}
		PlayerPrefs.SetInt (Define.prefKeyLaunchUsingButton, value);
		PlayerPrefs.Save ();
	}
	
	public void menuBtn3(){
		int value;
		value = PlayerPrefs.GetInt (Define.prefKeyBigFirework, 1);
		// Cycles 1 and 2; a value of 1 makes MainController show the big-firework button when
		// launches run out.
		value ++;
		if (value > 2) {
			value = 1;
		}
		for (int index = 1; index <= 2; index++) {
			NGUITools.SetActive (GameObject.Find ("Btn3").transform.Find ("Value" + index).gameObject, value == index);
		}
		PlayerPrefs.SetInt (Define.prefKeyBigFirework, value);
		PlayerPrefs.Save ();
	}
	
	public void menuBtn4(){
		int value;
		value = PlayerPrefs.GetInt (Define.prefKeySE, 1);
		// Cycles 1 and 2; MainController mutes sound effects for 2.
		value ++;
		if (value > 2) {
			value = 1;
		}
		for (int index = 1; index <= 2; index++) {
			NGUITools.SetActive (GameObject.Find ("Btn4").transform.Find ("Value" + index).gameObject, value == index);
		}
		PlayerPrefs.SetInt (Define.prefKeySE, value);
		PlayerPrefs.Save ();
	}
}
