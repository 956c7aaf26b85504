/*
 * Fits the start menu to the current screen by scaling a layout designed for 1100x600, then runs
 * the menu's button handlers by switching panels, help pages and buttons on and off. Start
 * computes a width ratio and a height ratio once and multiplies every size, position and font size
 * by them, then hides the help pages and help navigation buttons. The help flow runs ClickHelp to
 * page one, ClickNext to page two, ClickBack to page one and ClickQuitHelp from page two back to
 * the menu. The Windows player uses one pair of help images and every other platform uses the
 * _mobile pair. Starting the game plays a sound and loads the lobby scene after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;


public class StartUIAdjustor : MonoBehaviour {
	/// <summary>
	/// Screen.width divided by 1100, so a 1920-pixel-wide screen gives about 1.745; set once in
	/// Start and not updated if the window is resized.
	/// </summary>
	private float m_widthScale;//整体宽的比例缩放
	/// <summary>
	/// Screen.height divided by 600, so 1080 gives 1.8; it is computed separately from the width
	/// ratio, so element shapes stretch when the screen's aspect differs from 11:6.
	/// </summary>
	private float m_heigthScale;//整体高的比例缩放

	public Image m_backgroundImage;
	public Button m_startButton;//开始游戏按键
	public Button m_helpButton;//帮助按键
	public Button m_quitgameButton;//退出游戏按键
	public Button m_aboutButton;//关于的按键
	public Button m_backhelpButton;//help back返回键
	public Button m_quithelpButton;//help退出返回主界面键
	public Button m_nexthelpButton;//help前进键

	public Image m_helpBGIone;//帮助界面图1
	/// <summary>
	/// Shown in place of m_helpBGIone on every platform other than the Windows player, which
	/// includes the Unity editor.
	/// </summary>
	public Image m_helpBGIone_mobile;
	public Image m_helpBGItwo;//帮助界面图2
	public Image m_helpBGItwo_mobile;
	public AudioSource m_audio;//播放音乐

	public GameObject m_quitgamePanel;//退出面板

	public GameObject m_aboutPanel;//about面板
	public Text m_aboutpanelText;//aboutpanel上的文本
	public Button m_aboutpanelQuit;//aboutpanel上的返回键

	public Text m_quitpanelText;//退出游戏panel上的文本
	public Button m_quitpanelYES;//退出游戏panel上的YES键
	public Button m_quitpanelCancel;//退出游戏panel上的Cancel键
	// Use this for initialization
	void Start () {
		//1100x600是屏幕初始化的标准
		this.m_widthScale = Screen.width/1100.0f;
		this.m_heigthScale = Screen.height/600.0f;
		//为了保证图片的比例，我们将其统一缩放
		//背景图
		this.m_backgroundImage.GetComponent<RectTransform>().sizeDelta = new Vector2(1100*m_widthScale, 600*m_heigthScale);

		//开始按钮
		m_startButton.GetComponent<RectTransform> ().position = new Vector3 (550 * m_widthScale, 350 * m_heigthScale, 0);
		// Position is set through RectTransform.position, the world-space pivot, not
		// anchoredPosition; at 1920x1080 this button's pivot goes to (960, 630).
		m_startButton.GetComponent<RectTransform> ().sizeDelta = new Vector2 (200 * m_widthScale, 40 * m_heigthScale);
		// Font sizes follow only the width ratio and are truncated, so 20 * 1.745 = 34.9 becomes
		// 34.
		m_startButton.GetComponentInChildren<Text> ().fontSize = ((int)(20*m_widthScale));

		//帮助按钮
		m_helpButton.GetComponent<RectTransform>().position = new Vector3(550*m_widthScale, 270*m_heigthScale, 0);
		m_helpButton.GetComponent<RectTransform> ().sizeDelta = new Vector2(200 * m_widthScale, 40 * m_heigthScale);
		m_helpButton.GetComponentInChildren<Text> ().fontSize = ((int)(20*m_widthScale));

		//退出游戏按钮
		m_quitgameButton.GetComponent<RectTransform>().position = new Vector3(550*m_widthScale, 190*m_heigthScale, 0);
		m_quitgameButton.GetComponent<RectTransform> ().sizeDelta = new Vector2(200 * m_widthScale, 40 * m_heigthScale);
		m_quitgameButton.GetComponentInChildren<Text> ().fontSize = ((int)(20*m_widthScale));

		//about按键
		m_aboutButton.GetComponent<RectTransform>().position = new Vector3(550*m_widthScale, 110*m_heigthScale, 0);
		m_aboutButton.GetComponent<RectTransform> ().sizeDelta = new Vector2 (200 * m_widthScale, 40 * m_heigthScale);
		m_aboutButton.GetComponentInChildren<Text> ().fontSize = ((int)(20*m_widthScale));

		//help里退回前级按钮
		m_backhelpButton.GetComponent<RectTransform>().position = new Vector3(150*m_widthScale, 40*m_heigthScale, 0);
		m_backhelpButton.GetComponent<RectTransform> ().sizeDelta = new Vector2 (200 * m_widthScale, 40 * m_heigthScale);
		m_backhelpButton.GetComponentInChildren<Text> ().fontSize = ((int)(20*m_widthScale));


		//help里退出按钮
		m_quithelpButton.GetComponent<RectTransform>().position = new Vector3(930*m_widthScale, 40*m_heigthScale, 0);
		m_quithelpButton.GetComponent<RectTransform> ().sizeDelta = new Vector2 (200 * m_widthScale, 40 * m_heigthScale);
		m_quithelpButton.GetComponentInChildren<Text> ().fontSize = ((int)(20*m_widthScale));

		//help里前进按钮
		m_nexthelpButton.GetComponent<RectTransform>().position = new Vector3(930*m_widthScale, 40*m_heigthScale, 0);
		// The next button shares the quit-help button's position; the help handlers never show
		// both at once, because ClickNext swaps one for the other and ClickBack swaps them back.
		m_nexthelpButton.GetComponent<RectTransform> ().sizeDelta = new Vector2 (200 * m_widthScale, 40 * m_heigthScale);
		m_nexthelpButton.GetComponentInChildren<Text> ().fontSize = ((int)(20*m_widthScale));

		//帮助界面图1和图2大小
		m_helpBGIone.GetComponent<RectTransform>().sizeDelta = new Vector2(1100*m_widthScale, 600*m_heigthScale);
		// All four help images get the full scaled screen size, whichever pair the platform will
		// actually show.
		m_helpBGIone_mobile.GetComponent<RectTransform>().sizeDelta = new Vector2(1100*m_widthScale, 600*m_heigthScale);
		m_helpBGItwo.GetComponent<RectTransform>().sizeDelta = new Vector2(1100*m_widthScale, 600*m_heigthScale);
		m_helpBGItwo_mobile.GetComponent<RectTransform>().sizeDelta = new Vector2(1100*m_widthScale, 600*m_heigthScale);

		//quitgamepanel大小调整
		this.m_quitgamePanel.GetComponent<RectTransform>().sizeDelta = new Vector2(800*m_widthScale, 400*m_heigthScale);

		//quitpanel的文本
		m_quitpanelText.GetComponent<RectTransform> ().position = new Vector3 (550 * m_widthScale, 355 * m_heigthScale, 0);
		m_quitpanelText.GetComponent<RectTransform> ().sizeDelta = new Vector2(300 * m_widthScale, 100 * m_heigthScale);
		// The quit dialog uses larger text and buttons than the main menu: 50 and 30 reference
		// font sizes against 20.
		this.m_quitpanelText.fontSize = ((int)(50*m_widthScale));

		//quitpanel的YES按键
		m_quitpanelYES.GetComponent<RectTransform> ().position = new Vector3 (440 * m_widthScale, 255 * m_heigthScale, 0);
		m_quitpanelYES.GetComponent<RectTransform> ().sizeDelta = new Vector2(180 * m_widthScale, 60 * m_heigthScale);
		m_quitpanelYES.GetComponentInChildren<Text> ().fontSize = ((int)(30*m_widthScale));

		//quitpanel上的Cancel按钮
		m_quitpanelCancel.GetComponent<RectTransform> ().position = new Vector3 (660 * m_widthScale, 255 * m_heigthScale, 0);
		m_quitpanelCancel.GetComponent<RectTransform> ().sizeDelta = new Vector2(180 * m_widthScale, 60 * m_heigthScale);
		this.m_quitpanelCancel.GetComponentInChildren<Text> ().fontSize = ((int)(30*m_widthScale));


		//关于界面面板
		this.m_aboutPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(1000*m_widthScale, 600*m_heigthScale);

		m_aboutpanelText.GetComponent<RectTransform> ().position = new Vector3 (550 * m_widthScale, 330 * m_heigthScale, 0);
		m_aboutpanelText.GetComponent<RectTransform> ().sizeDelta = new Vector2(800 * m_widthScale, 600 * m_heigthScale);
		this.m_aboutpanelText.fontSize = ((int)(50*m_widthScale));

		//关于界面退出按钮
		m_aboutpanelQuit.GetComponent<RectTransform> ().position = new Vector3 (720 * m_widthScale, 180 * m_heigthScale, 0);
		m_aboutpanelQuit.GetComponent<RectTransform> ().sizeDelta = new Vector2(180 * m_widthScale, 60 * m_heigthScale);
		this.m_aboutpanelQuit.GetComponentInChildren<Text> ().fontSize = ((int)(30*m_widthScale));

		//初始化时，help图1和图2还没有出现
		this.m_helpBGIone_mobile.gameObject.SetActive(false);
		this.m_helpBGItwo_mobile.gameObject.SetActive(false);
		this.m_helpBGIone.gameObject.SetActive(false);
		this.m_helpBGItwo.gameObject.SetActive(false);
		this.m_backhelpButton.gameObject.SetActive(false);
		this.m_nexthelpButton.gameObject.SetActive(false);
		this.m_quithelpButton.gameObject.SetActive(false);
	}

	IEnumerator LoadScene()
	{
		// The sound started by ClickStartGame keeps playing during this wait; the scene is then
		// loaded by name, so "lobbyscene" must be in the build's scene list.
		yield return new WaitForSeconds (1);
		SceneManager.LoadScene ("lobbyscene");
	}

	public void ClickStartGame(){

		Debug.Log ("startgame");
		this.m_audio.Play ();
		// Each click starts its own coroutine, so two clicks within the second schedule two loads.
		StartCoroutine (LoadScene ());

	}

	//关于按钮
	public void ClickAbout(){
		this.m_aboutPanel.SetActive (true);
	}

	//关于页面的返回键
	public void ClickAboutQuit(){
		this.m_aboutPanel.SetActive (false);
	}

	public void ClickHelp(){

		Debug.Log ("ClickHelp");
		// Only the standalone Windows build takes this branch; the editor, other desktops and
		// mobile devices take the else branch.
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			this.m_helpBGIone.gameObject.SetActive (true);
		}
		else {
			this.m_helpBGIone_mobile.gameObject.SetActive (true);
		}
		this.m_startButton.gameObject.SetActive (false);
		this.m_helpButton.gameObject.SetActive (false);
		this.m_quitgameButton.gameObject.SetActive (false);
		this.m_aboutButton.gameObject.SetActive (false);
		// The background is hidden while a help page covers the screen, and ClickQuitHelp is what
		// turns it back on.
		this.m_backgroundImage.gameObject.SetActive (false);
		this.m_nexthelpButton.gameObject.SetActive (true);

	}

	public void ClickNext(){

		Debug.Log ("ClickNext");
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			this.m_helpBGItwo.gameObject.SetActive (true);
			this.m_helpBGIone.gameObject.SetActive (false);
		} else {
			this.m_helpBGItwo_mobile.gameObject.SetActive (true);
			this.m_helpBGIone_mobile.gameObject.SetActive (false);
		}
		// Page two offers back and quit instead of next; the quit-help button sits where next was.
		this.m_nexthelpButton.gameObject.SetActive (false);
		this.m_backhelpButton.gameObject.SetActive (true);
		this.m_quithelpButton.gameObject.SetActive (true);

	}
	public void ClickBack(){

		Debug.Log ("ClickBack");
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			this.m_helpBGIone.gameObject.SetActive (true);
			this.m_helpBGItwo.gameObject.SetActive (false);
		} 
		else {
			this.m_helpBGIone_mobile.gameObject.SetActive (true);
			this.m_helpBGItwo_mobile.gameObject.SetActive (false);
		}
		// Restores the page-one state ClickHelp left, with only next available.
		this.m_nexthelpButton.gameObject.SetActive (true);
		this.m_backhelpButton.gameObject.SetActive (false);
		this.m_quithelpButton.gameObject.SetActive (false);

	}

	//退出游戏
	public void ClickQuitGame(){

		Debug.Log ("ClickQuitGame");
		this.m_quitgamePanel.SetActive (true);
	}

	public void ClickQuitYES(){
		// Application.Quit has no effect in the editor, so this only closes a built player.
		Application.Quit ();

	}

	//退出游戏选择否
	public void ClickQuitCancel(){
		this.m_quitgamePanel.SetActive (false);
	}


	public void ClickQuitHelp(){

		Debug.Log ("ClickQuitHelp");
		this.m_backgroundImage.gameObject.SetActive (true);
		this.m_startButton.gameObject.SetActive (true);
		this.m_helpButton.gameObject.SetActive (true);
		this.m_quitgameButton.gameObject.SetActive (true);
		this.m_aboutButton.gameObject.SetActive (true);
		// Only page two is hidden, because the quit-help button is shown only on page two:
		// ClickNext turns it on and ClickBack turns it off.
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			this.m_helpBGItwo.gameObject.SetActive (false);
		} else {
			this.m_helpBGItwo_mobile.gameObject.SetActive (false);
		}
		this.m_backhelpButton.gameObject.SetActive (false);
		this.m_quithelpButton.gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		//电脑上的ESC键
		if (Input.GetKey (KeyCode.Escape)) {
			ClickQuitGame ();
		}
	}
}
