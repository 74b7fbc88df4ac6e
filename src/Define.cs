/*
 * Shared settings for when ads and review requests appear, the PlayerPrefs keys for saved settings
 * and ad history, and one mutable counter that lasts only while the process runs.
 */
using UnityEngine;

public class Define{
	public const int dispRatingCount = 2; //レビュー依頼を表示する花火を上げた回数
	public const int dispAdCount = 3; //動画広告を表示する花火を上げた回数
	/// <summary>
	/// Loading both writes and parses the last interstitial time with this pattern, so changing it
	/// makes already saved values fail to parse.
	/// </summary>
	public static string dateFormat = "yyyyMMddHHmmss"; //広告表示日時のフォーマット
	public const int dispAdInterval = 65; //広告と広告の間の時間はいくら以上を取るか（単位:秒）
	public static int howManyCallAdmobInterstitial; //起動からのインタースティシャル広告の呼び出し回数
	public const int howManyCallAdmobInterstitialResetSec = 3600; //最後の広告表示から何秒経ったら上記の回数をリセットするか（単位:秒）

	//設定用
	public const string prefKeyNumberOfFireworks = "prefKeyNumberOfFireworks";
	public const string prefKeyLaunchUsingButton = "prefKeyLaunchUsingButton";
	public const string prefKeyBigFirework = "prefKeyBigFirework";
	public const string prefKeySE = "prefKeySE";

	public const string prefKeyHowManyGames = "prefKeyHowManyGames"; //アプリ起動回数
	public const string prefKeyPleaseNever = "prefKeyPleaseNever"; //レビューを求めるダイアログで「次回から表示しない」と選択したかどうか
	public const string prefKeyLastPleaseDate = "prefKeyLastPleaseDate"; //最後にレビューを依頼した日時
	public const string prefKeyLastInterstitialDate = "prefKeyLastInterstitialDate"; //最後にインタースティシャル広告を表示させた日時
}
