/*
 * Keeps one lobby options object across scene loads and shows a quit-confirmation panel while
 * Escape is held in the lobby scene; the panel's buttons call QuitGame or Cancel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LobbyOptions : MonoBehaviour
{
    public static  LobbyOptions Instance;
    public GameObject  m_quitPanel;

    public void QuitGame()
    {
        Application.Quit();
    }

    public void Cancel() 
    {
        m_quitPanel.SetActive(false);
    }

    private void Start()
    {
        if (Instance == null) {
            Instance = this;
        } else {
            Destroy(gameObject);
        }

        Debug.Log("Start LobbyOptions");

        DontDestroyOnLoad(this);
    }

    void Update()
    {
        // The scene name comparison is exact and case-sensitive.
        if(SceneManager.GetActiveScene().name.Equals("lobbyscene"))
            if (Input.GetKey(KeyCode.Escape)) {
                m_quitPanel.SetActive(true);
            }
    }
}
