/*
 * Fills one row of the match list from a matchmaking snapshot: the name and a slot count such as
 * "2/4". The Join button is rebound to join that match through the given LobbyManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Networking.Types;
using UnityEngine.Networking.Match;

namespace Prototype.NetworkLobby
{
    public partial class LobbyServerEntry : MonoBehaviour
    {
        public Text serverInfoText;
        public Text slotInfo;
        public Button joinButton;

        public void Populate(MatchInfoSnapshot match, LobbyManager lobbyManager, Color c)
        {
            serverInfoText.text = match.name;
            slotInfo.text = match.currentSize + "/" + match.maxSize;

            // Copied into a local so the click handler joins this match.
            NetworkID networkID = match.networkId;

            // Clears earlier handlers so a reused row joins only its current match.
            joinButton.onClick.RemoveAllListeners();
            joinButton.onClick.AddListener(() =>
                {
                    JoinMatch(networkID, lobbyManager);
                });

            GetComponent<Image>().color = c;
        }

        // The lobby manager's own callback starts its client on the joined match.
        void JoinMatch(NetworkID networkID, LobbyManager lobbyManager)
        {
            // Passes an empty password and empty client addresses, with zero for both numeric
            // arguments.
            lobbyManager.matchMaker.JoinMatch(networkID, "", "", "", 0, 0, lobbyManager.OnMatchJoined);
        }
    }
}
