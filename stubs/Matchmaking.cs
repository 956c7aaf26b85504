// A plain stand-in of UNet's matchmaking service and of the NetworkManager that uses it: joining a
// match answers with that match's info, and the manager then starts its client on it.
using UnityEngine.Networking.Match;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Match
{
    public class MatchInfoSnapshot
    {
        public string name;
        public int currentSize;
        public int maxSize;
        public NetworkID networkId;
    }

    public class MatchInfo
    {
        public NetworkID networkId;
    }

    public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

    public class NetworkMatch : MonoBehaviour
    {
        /// <summary>
        /// This answers at once, always with success, and ignores every argument but netId. UNet's
        /// NetworkMatch sends a request to the matchmaking service and calls back later.
        /// </summary>
        public void JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress,
            int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            callback(true, "", new MatchInfo { networkId = netId });
        }
    }
}

namespace UnityEngine.Networking
{
    public class NetworkClient { }

    public class NetworkManager : MonoBehaviour
    {
        public NetworkMatch matchMaker;
        public MatchInfo matchInfo;
        public NetworkClient client;

        public void StartMatchMaker() { matchMaker = gameObject.AddComponent<NetworkMatch>(); }

        public virtual void OnMatchJoined(bool success, string extendedInfo, MatchInfo matchInfo)
        {
            if (success)
                StartClient(matchInfo);
        }

        public NetworkClient StartClient(MatchInfo info)
        {
            Debug.Log("NetworkManager StartClient match " + (ulong)info.networkId);
            matchInfo = info;
            return client = new NetworkClient();
        }
    }

    public class NetworkLobbyManager : NetworkManager { }
}
