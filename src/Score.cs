/*
 * Syncs a score from the server and shows it on the HUD, but only for the local player's object.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Score : NetworkBehaviour
{
    [SyncVar(hook = "UpdateUI")]
    public int m_currentScore=0;
    
    public void UpdateUI(int curScore)
    {
        if (isLocalPlayer)
        {
            PlayerCanvas.Instance.SetScore(curScore);
        }
    }

    // Use this for initialization
    void Start()
    {
        // This covers a canvas whose Start has not yet set the Instance.
        if (isLocalPlayer && PlayerCanvas.Instance != null)
        {
            PlayerCanvas.Instance.SetScore(m_currentScore);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
