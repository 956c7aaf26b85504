/*
 * Drives the player's on-screen HUD. Start finds named child Text objects, caches them and hides
 * the result and notification texts. Setters then rewrite the life, score and ammo labels.
 * Notifications are switched on or off directly, and four of them also get a coroutine that hides
 * them after two seconds. The first canvas to run Start becomes the shared Instance, which other
 * components such as Score call through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerCanvas : MonoBehaviour {

    /// <summary>
    /// Stays null until the first canvas runs Start, so callers that may run earlier must check it
    /// for null.
    /// </summary>
    public static PlayerCanvas Instance;

    /// <summary>
    /// Filled in Start from child objects found by name, so every setter below depends on Start
    /// having run first.
    /// </summary>
    private Text m_txt_life;
    private Text m_txt_score;
    private Text m_txt_ammo;
    private Text m_txt_result;
    private Text m_txt_addbot_notify;
    private Text m_txt_giftdrop_notify;
    private Text m_txt_addlife_notify;
    private Text m_txt_addammo_notify;
    private Text m_txt_firespeed_notify;
    private Text m_txt_movespeed_notify;

    private Button m_btn_addbot;
    private Button m_btn_fire;

    public void SetLife(int life)
    {
        // Each setter replaces the whole label with a fixed prefix and the number, so the last
        // call wins.
        m_txt_life.text = "生命: " + life;
    }

    public void SetScore(int score)
    {
        m_txt_score.text = "得分: " + score;
    }

    public void SetAmmo(int ammo)
    {
        m_txt_ammo.text = "炮弹: " + ammo;
    }

    /// <summary>
    /// True shows the win message and false shows the loss message; the text stays visible until
    /// CleanResult hides it.
    /// </summary>
    public void SetResult(bool result)
    {
        m_txt_result.gameObject.SetActive(true);
        if (result)
        {
            m_txt_result.text = "敌人全部消灭";
        }
        else
        { 
            m_txt_result.text = "你输了";
        }
    }

    public void CleanResult()
    {
        m_txt_result.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike the four timed notifications below, these two stay in whatever state the caller
    /// leaves them.
    /// </summary>
    public void ShowAddBotNotify(bool show)
    {
        m_txt_addbot_notify.gameObject.SetActive(show);
    }

    public void ShowGiftDroppingNotify(bool show)
    {
        m_txt_giftdrop_notify.gameObject.SetActive(show);
    }

    /// <summary>
    /// Waits two seconds of scaled game time, then deactivates the object. Each call starts its own
    /// coroutine, so showing a notification twice within two seconds hides it two seconds after the
    /// first show.
    /// </summary>
    IEnumerator ResumeShowNotify(GameObject notify)
    {
        yield return new WaitForSeconds(2.0f);
        notify.SetActive(false);
    }

    public void ShowAddHealthNotify(bool show)
    {
        m_txt_addlife_notify.gameObject.SetActive(show);
        // The hide is scheduled whatever show is, so even a true call leaves the text visible for
        // only two seconds.
        StartCoroutine(ResumeShowNotify(m_txt_addlife_notify.gameObject));
    }

    public void ShowAddAmmoNotify(bool show)
    {
        m_txt_addammo_notify.gameObject.SetActive(show);
        StartCoroutine(ResumeShowNotify(m_txt_addammo_notify.gameObject));
    }

    public void ShowFireSpeedNotify(bool show)
    {
        m_txt_firespeed_notify.gameObject.SetActive(show);
        StartCoroutine(ResumeShowNotify(m_txt_firespeed_notify.gameObject));    
    }

    public void ShowMoveSpeedNotify(bool show)
    {
        m_txt_movespeed_notify.gameObject.SetActive(show);
        StartCoroutine(ResumeShowNotify(m_txt_movespeed_notify.gameObject));
    }

    public void AddBot()
    {
        Debug.Log("playercanvas add bot");

        // Bot creation is handled entirely by the GameManager singleton.
        GameManager.Instance.AddBot();
    }

	// Use this for initialization
	void Start () {
        Debug.Log("PlayerCanvas Start");

        // The first canvas to start claims the singleton; a later one destroys its own GameObject.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        // If a child with this name is missing, Find returns null and GetComponent throws.
        m_txt_life = transform.Find("txt_life").GetComponent<Text>();
        m_txt_score = transform.Find("txt_score").GetComponent<Text>();
        m_txt_ammo = transform.Find("txt_ammo").GetComponent<Text>();
        m_txt_result = transform.Find("txt_result").GetComponent<Text>();
        m_txt_addbot_notify =transform.Find("txt_addbot_notify").GetComponent<Text>();
        m_txt_giftdrop_notify = transform.Find("txt_giftdrop_notify").GetComponent<Text>();
        m_txt_addlife_notify = transform.Find("txt_addlife_notify").GetComponent<Text>();
        m_txt_addammo_notify = transform.Find("txt_addammo_notify").GetComponent<Text>();
        m_txt_firespeed_notify = transform.Find("txt_addfirespeed_notify").GetComponent<Text>();
        m_txt_movespeed_notify = transform.Find("txt_addmovespeed_notify").GetComponent<Text>();

        // Only life, score and ammo stay visible until gameplay calls the show methods.
        m_txt_result.gameObject.SetActive(false);

        m_txt_addbot_notify.gameObject.SetActive(false);
        m_txt_giftdrop_notify.gameObject.SetActive(false);
        m_txt_addlife_notify.gameObject.SetActive(false);
        m_txt_addammo_notify.gameObject.SetActive(false);
        m_txt_firespeed_notify.gameObject.SetActive(false);
        m_txt_movespeed_notify.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
