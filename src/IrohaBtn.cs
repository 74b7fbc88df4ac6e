/*
 * Shows one selectable button's label in Japanese or English and forwards its click, with its
 * index and Japanese label, to the MainController object. It draws itself as on or off by
 * comparing its index with the current one.
 */
using UnityEngine;


public class IrohaBtn : MonoBehaviour {
	public string btnLabel;
	public string btnLabelE;
	public int btnIndex;

	private bool updateColor;

	// Use this for initialization
	void Start () {
		if (MyUtility.isJP ()) {
			transform.FindChild ("Label").GetComponent<UILabel> ().text = btnLabel;
		} else {
			transform.FindChild ("Label").GetComponent<UILabel> ().text = btnLabelE;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void btnClick () {
		GameObject.Find("MainController").GetComponent<MainController>().btnClick(btnIndex, btnLabel);
	}

	/// <summary>
	/// All three state sprites are set along with the shown sprite, so hover and press keep the on
	/// or off look.
	/// </summary>
	public void setBtnColor(int currentIndex) {
		if(currentIndex == btnIndex) {
			GetComponent<UISprite>().spriteName = "uchiwa255";
			GetComponent<UIButton>().normalSprite = "uchiwa255";
			GetComponent<UIButton>().hoverSprite = "uchiwa255";
			GetComponent<UIButton>().pressedSprite = "uchiwa255";
		} else {
			GetComponent<UISprite>().spriteName = "uchiwa255_off";
			GetComponent<UIButton>().normalSprite = "uchiwa255_off";
			GetComponent<UIButton>().hoverSprite = "uchiwa255_off";
			GetComponent<UIButton>().pressedSprite = "uchiwa255_off";
		}
	}

	void LateUpdate() {
	}

}
