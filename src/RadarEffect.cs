/*
 * Pulses a UI image as a growing square and colours it with a value that the server sets and syncs
 * to clients.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class RadarEffect : NetworkBehaviour
{

    /// <summary>
    /// The hook runs on clients when the server changes the colour, and it must assign the field
    /// itself.
    /// </summary>
    [SyncVar(hook = "UpdateColor")]
    Color m_color = Color.white;
    
    public Image m_image;

    private float m_raddi = 0;
    private float m_timer = 2;

    /// <summary>
    /// On a client this method does not run and only logs a warning.
    /// </summary>
    [Server]
    public void SetColor(Color color)
    {
        m_color = color;
    }

    void UpdateColor(Color color)
    {
        Debug.Log("updateColor");
        m_image.color = color;      
        m_color = color;
    }

    // Use this for initialization
    void Start () {
		m_image.color = m_color;
	}
	
	// Update is called once per frame
	void Update () {
        m_timer -= Time.deltaTime;

        // Growth is one unit per frame, so at 60 fps each 0-to-100 pulse lasts about 1.7 seconds.
        m_raddi++;

        Vector2 updateSize = new Vector2(m_raddi, m_raddi);

		m_image.transform.GetComponent<RectTransform>().sizeDelta = updateSize;

        if (m_raddi >= 100)
        {
            m_raddi = 0;
        }
        
	}
}
