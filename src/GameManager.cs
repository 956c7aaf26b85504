using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The game scene's manager. The first instance to run Start becomes Instance, and a later copy
/// destroys its own GameObject.
/// </summary>
public class GameManager : NetworkBehaviour
{
    public static GameManager Instance;

    public GameObject m_botPrefab;//机器人预制体
    public Transform m_botSpawnPoint;//机器人出生点

    /// <summary>
    /// Spawns a bot at the spawn point; the bot takes a player as its target in its own Start.
    /// </summary>
    [Server]
    public void AddBot()
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void GameManager::AddBot()' called on client");
            return;
        }
        GameObject bot = (GameObject)Instantiate(m_botPrefab, m_botSpawnPoint.position, m_botSpawnPoint.rotation);
        NetworkServer.Spawn(bot);
    }

    void Start()
    {
        Debug.Log("GameManager Start");

        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
