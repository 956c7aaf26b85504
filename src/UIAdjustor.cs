/*
 * Lays out the HUD text once at startup by scaling positions, sizes and font sizes from a 1100x600
 * reference layout to the current screen. Start computes one horizontal and one vertical factor,
 * then multiplies each Text's reference values by them. Later changes to the screen size are not
 * reapplied, because Update is empty.
 */
using UnityEngine;
using UnityEngine.UI; 

public class UIAdjustor : MonoBehaviour {

	/// <summary>
	/// The life, score and ammo counters form the top row at reference x 150, 550 and 1000, with y
	/// 50.
	/// </summary>
	public  Text m_txt_life;
	public  Text m_txt_score;
	public  Text m_txt_ammo;

	public  Text m_txt_result;

	/// <summary>
	/// Each pickup or event notice has its own Text so that several can be shown at once.
	/// </summary>
	public  Text m_txt_addbot_notify;
	public  Text m_txt_giftdrop_notify;
	public  Text m_txt_addlife_notify;
	public  Text m_txt_addammo_notify;
	public  Text m_txt_firespeed_notify;
	public  Text m_txt_movespeed_notify;
	public  Camera  m_subCamera;
	/// <summary>
	/// These are set only in Start, so they reflect the screen size at that moment.
	/// </summary>
	private float m_screenScaleHorizontal;
	private float m_screenScaleVertical;

	// Use this for initialization
	void Start () {
		Debug.Log ("UIAdjustor Start");
		// Example: at 1920x1080 the horizontal factor is 1920/1100 ≈ 1.745 and the vertical factor
		// is 1080/600 = 1.8.
		m_screenScaleHorizontal =  Screen.width / 1100f;
		m_screenScaleVertical =  Screen.height / 600f;
		Debug.Log ("UIAdjustor Start m_screenScaleHorizontal = " + m_screenScaleHorizontal + 
			"m_screenScaleVertical" + m_screenScaleVertical);
		// At 1920x1080 the life text lands at about (261.8, 90) with a size of about 436x144.
		m_txt_life.transform.GetComponent<RectTransform> ().position = new Vector3(150 * m_screenScaleHorizontal, 50 * m_screenScaleVertical, 0);
		m_txt_life.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (250 * m_screenScaleHorizontal, 80 * m_screenScaleVertical);
		// Font size follows only the horizontal factor and the cast truncates, so 50 × 1.745 ≈
		// 87.27 gives 87; on a tall, narrow screen the text shrinks even if the height is ample.
		m_txt_life.fontSize = (int) (50 * m_screenScaleHorizontal);

		m_txt_score.transform.GetComponent<RectTransform> ().position = new Vector3(550 * m_screenScaleHorizontal, 50 * m_screenScaleVertical, 0);
		m_txt_score.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (400 * m_screenScaleHorizontal, 80 * m_screenScaleVertical);
		m_txt_score.fontSize = (int) (50 * m_screenScaleHorizontal);

		m_txt_ammo.transform.GetComponent<RectTransform> ().position = new Vector3(1000 * m_screenScaleHorizontal, 50 * m_screenScaleVertical, 0);
		m_txt_ammo.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (400 * m_screenScaleHorizontal, 80 * m_screenScaleVertical);
		m_txt_ammo.fontSize = (int) (50 * m_screenScaleHorizontal);

		// The result text is centred horizontally (550 of 1100) and gets a font twice as large as
		// the counters.
		m_txt_result.transform.GetComponent<RectTransform> ().position = new Vector3(550 * m_screenScaleHorizontal, 350 * m_screenScaleVertical, 0);
		m_txt_result.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1000 * m_screenScaleHorizontal, 200 * m_screenScaleVertical);
		m_txt_result.fontSize = (int) (100 * m_screenScaleHorizontal);

		// This notice shares the result text's reference position (550, 350).
		m_txt_addbot_notify.transform.GetComponent<RectTransform> ().position = new Vector3(550 * m_screenScaleHorizontal, 350 * m_screenScaleVertical, 0);
		m_txt_addbot_notify.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (500 * m_screenScaleHorizontal, 200 * m_screenScaleVertical);
		m_txt_addbot_notify.fontSize = (int) (50 * m_screenScaleHorizontal);

		m_txt_giftdrop_notify.transform.GetComponent<RectTransform> ().position = new Vector3(550 * m_screenScaleHorizontal, 400 * m_screenScaleVertical, 0);
		m_txt_giftdrop_notify.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (800 * m_screenScaleHorizontal, 200 * m_screenScaleVertical);
		m_txt_giftdrop_notify.fontSize = (int) (50 * m_screenScaleHorizontal);

		// The life and ammo notices sit 50 reference units above their counters, at the same x.
		m_txt_addlife_notify.transform.GetComponent<RectTransform> ().position = new Vector3(150 * m_screenScaleHorizontal, 100 * m_screenScaleVertical, 0);
		m_txt_addlife_notify.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (250 * m_screenScaleHorizontal, 80 * m_screenScaleVertical);
		m_txt_addlife_notify.fontSize = (int) (50 * m_screenScaleHorizontal);

		m_txt_addammo_notify.transform.GetComponent<RectTransform> ().position = new Vector3(1000 * m_screenScaleHorizontal, 100 * m_screenScaleVertical, 0);
		m_txt_addammo_notify.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (400 * m_screenScaleHorizontal, 80 * m_screenScaleVertical);
		m_txt_addammo_notify.fontSize = (int) (50 * m_screenScaleHorizontal);

		m_txt_firespeed_notify.transform.GetComponent<RectTransform> ().position = new Vector3(550 * m_screenScaleHorizontal, 100 * m_screenScaleVertical, 0);
		m_txt_firespeed_notify.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (350 * m_screenScaleHorizontal, 80 * m_screenScaleVertical);
		m_txt_firespeed_notify.fontSize = (int) (50 * m_screenScaleHorizontal);

		// This notice shares the fire-speed notice's position (550, 100).
		m_txt_movespeed_notify.transform.GetComponent<RectTransform> ().position = new Vector3(550 * m_screenScaleHorizontal, 100 * m_screenScaleVertical, 0);
		m_txt_movespeed_notify.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (400 * m_screenScaleHorizontal, 80 * m_screenScaleVertical);
		m_txt_movespeed_notify.fontSize = (int) (50 * m_screenScaleHorizontal);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
