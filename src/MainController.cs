/*
 * Runs the firework scene: Awake raises the bottom UI anchor, adds one to a saved play counter and
 * shows the label for the device language, and Start loads the remaining launch count, launch mode
 * and sound setting from PlayerPrefs. Presses on empty screen areas reach OnPress, and launch
 * buttons call btnClick; both move the selected particle system and emit one particle, then call
 * setCount. When the count reaches zero, the launch buttons slide away, and either the
 * big-firework button slides in or end runs after 5 seconds. currentIndex picks both the particle
 * object and the highlighted button, and changeCameraAngle switches currentCamera and antherCamera
 * together.
 */
using UnityEngine;

public class MainController : MonoBehaviour {
	
	public GameObject[] hanabis;
	public GameObject lastHanabi;
	public IrohaBtn[] btns;
	/// <summary>
	/// Index into both hanabis and btns, so the two arrays must line up; only btnClick changes it.
	/// </summary>
	private int currentIndex;

	/// <summary>
	/// Start replaces this with the saved setting times 100.
	/// </summary>
	public int count = 300;
	
	bool launchUsingButton;

	
	Camera currentCamera;

	
	/// <summary>
	/// True while the alternative camera is active; it selects the spawn depth and horizontal
	/// range.
	/// </summary>
	public bool antherCamera;
	
	void Awake () {
		currentIndex = 0;

		Application.targetFrameRate = 60;

		// ads bottom anchor
		float adsAdjVal = 65;
		int myHeight = GameObject.Find ("UI Root").GetComponent<UIRoot>().manualHeight;
		if (MyUtility.IsTablet ()) {
			// Raises the bottom anchor by a fixed banner height scaled into NGUI units; with
			// manualHeight 640, Screen.height 1280 and scale 1, 110 becomes 55.
			adsAdjVal = 110 * MyUtility.ScreenScale () * myHeight / Screen.height;
		} else {
			adsAdjVal = 65 * MyUtility.ScreenScale () * myHeight / Screen.height;
		}
		// The offset is truncated to a whole number of units.
		GameObject.Find ("UI Root").transform.Find("Bottom").GetComponent<UIWidget>().bottomAnchor.absolute = (int)adsAdjVal;
		
		// TitleController compares this counter with Define.dispRatingCount to decide when to show
		// the rating dialog.
		int numberOfGames = PlayerPrefs.GetInt (Define.prefKeyHowManyGames, 0);
		numberOfGames = numberOfGames + 1;
		PlayerPrefs.SetInt (Define.prefKeyHowManyGames, numberOfGames);
		PlayerPrefs.Save ();

		if (MyUtility.isJP ()) {
			NGUITools.SetActive (GameObject.Find ("LastBtns").transform.Find ("Sprite/Label_J").gameObject, true);
		} else {
			NGUITools.SetActive (GameObject.Find ("LastBtns").transform.Find ("Sprite/Label_E").gameObject, true);
		}
	}

	void OnEnable() {
		// As the fall-through target, this object receives NGUI events that no widget catches,
		// which is how OnPress sees taps on empty screen areas.
		UICamera.fallThrough = this.gameObject;
	}
	
	void OnDisable() {
		UICamera.fallThrough = null;
	}
	
	void Start () {
		// btns
		setHanabiBtnsColor ();
		
		currentCamera = Camera.main;
		
		int numberOfFireworks = PlayerPrefs.GetInt (Define.prefKeyNumberOfFireworks, 1);
		// Setting 1, 2 or 3 gives 100, 200 or 300 launches.
		count = numberOfFireworks * 100;
		GameObject.Find ("CountLabel").GetComponent<UILabel> ().text = count.ToString ();
		
		launchUsingButton = PlayerPrefs.GetInt (Define.prefKeyLaunchUsingButton, 1) == 1;

		// se
		if (PlayerPrefs.GetInt (Define.prefKeySE, 1) == 2) {
			this.gameObject.SendMessage ("Mute");
		} else {
			this.gameObject.SendMessage ("SEOn");
		}
	}
	
	void Update () {
	}


	void OnPress(bool isDown)
	{
		// Only the press-down half launches, and only while launches remain.
		if( count > 0 && isDown) {
			
			float randomZ = Random.Range( - 20.0f, 20.0f );
			float z = 200.0f;

			if( antherCamera )
			{
				// With randomZ 5, the tap is projected 105 units from the alternative camera or
				// 205 from the main one.
				z = 100.0f + randomZ;
			}
			else
			{
				z = 200.0f + randomZ;
			}
			
			// Only x and y of this point are kept; the world z is replaced by randomZ.
			Vector3 tapPosition = currentCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, z));
			
			if(hanabis[currentIndex] != null) {
				
				if( antherCamera )
				{
					hanabis[currentIndex].transform.position = new Vector3(tapPosition.x,
					                                                       tapPosition.y - 20.0f, randomZ);
				}
				else
				{
					hanabis[currentIndex].transform.position = new Vector3(tapPosition.x,
					                                                       tapPosition.y, randomZ);
				}
				
				hanabis[currentIndex].GetComponent<ParticleSystem>().Emit(1);
				
				setCount();
			}
		}
	}
	
	void LateUpdate () {
	}
	
	/// <summary>
	/// Recolors only when the selection changes; if the launch setting is off, a click only
	/// selects.
	/// </summary>
	public void btnClick(int index ,string target) {
		
		MyDebug.Log( target );
		
		
		if (currentIndex != index) {
			setHanabiBtnsColorTarget (currentIndex, index);
			currentIndex = index;
		}
		
		if (launchUsingButton && hanabis [currentIndex] != null) {

			float randomZ = Random.Range( - 20.0f, 20.0f );
			
			if( antherCamera )
			{
				// x is random within ±25 for the alternative camera and ±50 for the main one, at a
				// fixed height of 10.
				hanabis [currentIndex].transform.position = new Vector3 (
					Random.Range (-25.0f, 25.0f),
					10.0f, randomZ);
			}
			else
			{
				hanabis [currentIndex].transform.position = new Vector3 (
					Random.Range (-50.0f, 50.0f),
					10.0f, randomZ);
			}
			
			hanabis [currentIndex].GetComponent<ParticleSystem>().Emit(1);
			
			setCount ();
		}
	}
	
	public void lastBtnClick() {
		if (lastHanabi != null) {
			lastHanabi.transform.position = new Vector3 (0.0f, 0.0f, 0.0f);
			lastHanabi.GetComponent<ParticleSystem> ().Emit (1);
			// The button row slides down after 0.5 s, and the fade starts 7 s after the launch.
			iTween.MoveTo (GameObject.Find ("LastBtns"), iTween.Hash ("y", -200, "time", 1.0f, "delay", 0.5f, "isLocal", true));
			Invoke ("end", 7.0f);
		}
	}
	
	public void end() {
		NGUITools.SetActive (GameObject.Find ("UI Root").transform.Find ("FadeOut").gameObject, true);
		
	}
	
	public void end2() {
		// Waits 0.5 s and then calls end3, which logs the event and loads the Loading scene.
		Invoke ("end3", 0.5f);
	}
	
	public void end3(){
		MyUtility.PostAnalyticsEvent ("game", "transition", "backtitle");
		Application.LoadLevel ("Loading");
	}
	
	public void setHanabiBtnsColor(){
		foreach (IrohaBtn btn in btns) {
			btn.setBtnColor(currentIndex);
		}
	}
	
	public void setHanabiBtnsColorTarget(int oldIndex, int newIndex){
		// Only the old and new buttons change state, so only they are told the new index.
		btns [oldIndex].setBtnColor (newIndex);
		btns [newIndex].setBtnColor (newIndex);
	}

	public void setCount(){
		count = count - 1;
		// Clamped at zero, so the count never goes negative.
		if (count < 0) {
			count = 0;
		}
		// A stored big-firework value of 1 shows the final button after a 1 s delay; any other
		// value fades out after 5 s.
		if (count == 0) {
			iTween.MoveTo (GameObject.Find ("Hanabi_Btns"), iTween.Hash ("y", -200.0f, "time", 1.0f, "isLocal", true));
			if (PlayerPrefs.GetInt (Define.prefKeyBigFirework, 1) == 1) {
				iTween.MoveTo (GameObject.Find ("LastBtns"), iTween.Hash ("y", 0.0f, "time", 1.0f, "delay", 1.0f, "isLocal", true));
			} else {
				Invoke ("end", 5.0f);
			}
		}
		GameObject.Find ("CountLabel").GetComponent<UILabel> ().text = count.ToString();
	}
	
	public void changeCameraAngle()
	{
		GameObject cameraButton = GameObject.Find("btnCamera");
		
		antherCamera = !antherCamera;
		
		if( antherCamera )
		{
			cameraButton.GetComponent<UISprite>().spriteName = "btn_minus";
			cameraButton.GetComponent<UIButton>().normalSprite = "btn_minus";
			cameraButton.GetComponent<UIButton>().hoverSprite = "btn_minus";
			cameraButton.GetComponent<UIButton>().pressedSprite = "btn_minus";
			
			GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = false;
			GameObject.Find ("AntherCamera").GetComponent<Camera>().enabled = true;

			// currentCamera follows the visible camera, so OnPress projects taps through the
			// camera the player sees.
			currentCamera = GameObject.Find("AntherCamera").GetComponent<Camera>();
		}
		else
		{
			cameraButton.GetComponent<UISprite>().spriteName = "btn_plus";
			cameraButton.GetComponent<UIButton>().normalSprite = "btn_plus";
			cameraButton.GetComponent<UIButton>().hoverSprite = "btn_plus";
			cameraButton.GetComponent<UIButton>().pressedSprite = "btn_plus";
			
			GameObject.Find ("Main Camera").GetComponent<Camera>().enabled = true;
			GameObject.Find ("AntherCamera").GetComponent<Camera>().enabled = false;


			currentCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

		}
	}
	
}
