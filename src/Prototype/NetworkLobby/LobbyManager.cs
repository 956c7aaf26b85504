using UnityEngine;
using UnityEngine.Networking;

namespace Prototype.NetworkLobby
{
    /// <summary>
    /// The lobby's network manager. Its matchmaker starts in Start, so the listed matches can be joined.
    /// </summary>
    public class LobbyManager : NetworkLobbyManager
    {
        private void Start()
        {
            Debug.Log("Start LobbyManager");

            StartMatchMaker();
        }
    }
}
