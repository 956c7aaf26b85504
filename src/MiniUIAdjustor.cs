/*
 * Scales and places the fire button for the current screen, treating 1100 by 600 as the base
 * layout, and hides the button on objects that are not the local player.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class MiniUIAdjustor : NetworkBehaviour
{
    private float m_screenScaleHorizontal;
    private float m_screenScaleVertical;
    public GameObject m_fireBtn;

    private void Start()
    {
        Debug.Log("MiniUIAdjustor Start islocalplayer" + isLocalPlayer);
        // For a 2200x1200 screen, both scales are 2, giving a button at (1920, 540) sized 340x100
        // with font 60; the font follows the horizontal scale only.
        m_screenScaleHorizontal = Screen.width / 1100f;
        m_screenScaleVertical = Screen.height / 600f;

        m_fireBtn.transform.GetComponent<RectTransform>().position = new Vector3(960 * m_screenScaleHorizontal, 270 * m_screenScaleVertical, 0);
        m_fireBtn.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(170 * m_screenScaleHorizontal, 50 * m_screenScaleVertical);
        m_fireBtn.GetComponentInChildren<Text>().fontSize = (int)(30 * m_screenScaleHorizontal);

        if (!isLocalPlayer) {
            m_fireBtn.SetActive(false);
        }
    }

    private void Update() {
    }
}
