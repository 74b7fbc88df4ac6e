/*
 * Runs the loading screen. On start it decides whether to request an interstitial ad, and a star
 * spins in the meantime. It moves to the Title scene on a timeout or when the ad fails or closes.
 * An ad is requested only once the stored launch count reaches dispAdCount and at least
 * dispAdInterval seconds have passed since the last request.
 */
using UnityEngine;
using System.Collections;
using System;

public class Loading : MonoBehaviour {
	public bool isLoadAdmob;
	public GameObject star;

	void Start(){
		int howManyGames = PlayerPrefs.GetInt (Define.prefKeyHowManyGames, 0); //アプリ起動回数
		if (howManyGames >= Define.dispAdCount) {
			string lastInterstitialDate = PlayerPrefs.GetString (Define.prefKeyLastInterstitialDate, string.Empty); //最後に広告を呼んだ時刻
			UnityEngine.Debug.Log ("lastInterstitialDate:" + lastInterstitialDate);

			if (lastInterstitialDate == string.Empty) { //広告を呼んだことがない場合
				callAd ();
			} else {
				DateTime saved;
				// If the stored text fails to parse, saved stays at DateTime.MinValue, so the
				// elapsed time is huge and an ad is requested with the counter reset.
				DateTime.TryParseExact (lastInterstitialDate, Define.dateFormat, null, System.Globalization.DateTimeStyles.None, out saved);
				if ((DateTime.UtcNow - saved).TotalSeconds >= Define.dispAdInterval) { //最低でもAdIntervalだけ時間が経っている場合
					if ((DateTime.UtcNow - saved).TotalSeconds >= Define.howManyCallAdmobInterstitialResetSec) { //howManyCallAdmobInterstitialResetSecだけ時間が経っている場合
						Define.howManyCallAdmobInterstitial = 0; //カウンターをリセットする
					}
					callAd ();
				} else {
					skipAd ();
				}
			}
		} else {
			skipAd ();
		}
	}
	void Update(){
		star.transform.Rotate (Vector3.forward, Time.deltaTime * 100);
	}

	void callAd(){
		Define.howManyCallAdmobInterstitial++; //起動からの呼び出し回数
		MyUtility.PostAnalyticsEvent ("ad", "admob_inter", "admob_inter" + Define.howManyCallAdmobInterstitial);
		// When the timeout ends, the scene changes only if AdmobInterstitialLoaded has not set
		// isLoadAdmob. A loaded ad then leaves only through the closed or failed callback.
		StartCoroutine (WaitTimeOut (8f));

		PlayerPrefs.SetString (Define.prefKeyLastInterstitialDate, DateTime.UtcNow.ToString (Define.dateFormat)); //所定の回数に合致する場合は広告を出すので時刻を登録
		PlayerPrefs.Save ();

		MyUtility.KickSplash ();
	}

	void skipAd(){
		StartCoroutine (WaitTimeOut (1f));
	}

	IEnumerator WaitTimeOut (float waitTime) {
	  yield return new WaitForSeconds(waitTime);
		if(isLoadAdmob == false) {
			MyDebug.Log("WaitTimeOut");
			Application.LoadLevel ("Title");
		}
	}

	public void AdmobInterstitialLoaded (){
		MyDebug.Log("MyUI AdmobInterstitialLoaded");
		isLoadAdmob = true;
	}
	public void AdmobInterstitialFailed (){
		MyDebug.Log("MyUI AdmobInterstitialFailed");
		Application.LoadLevel ("Title");
	}
	public void AdmobInterstitialClosed (){
		MyDebug.Log("MyUI AdmobInterstitialClosed");
		Application.LoadLevel ("Title");
	}
}
