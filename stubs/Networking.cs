// A plain stand-in of Unity's UNet high-level networking. One process plays the host: the server's
// objects are the ones every client sees, a [Command] runs where it is called, and after each frame the
// hook of every SyncVar whose value changed is called with the new value, as a client receiving it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Networking
{
    public class ServerAttribute : Attribute { }
    public class ServerCallbackAttribute : Attribute { }
    public class CommandAttribute : Attribute { }

    public class SyncVarAttribute : Attribute
    {
        public string hook;
    }

    public static class NetworkServer
    {
        public static bool active;

        /// <summary>In one process the server's object is already the one every client sees.</summary>
        public static void Spawn(GameObject obj) { }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private Dictionary<FieldInfo, object> m_synced;

        public bool isServer { get { return NetworkServer.active; } }
        /// <summary>Set by the host on its own player's scripts.</summary>
        public bool isLocalPlayer { get; set; }

        internal override void ClearRunState()
        {
            base.ClearRunState();
            m_synced = null;
        }

        /// <summary>Calls the hooks of SyncVars changed since the last frame; the first value seen calls none.</summary>
        internal static void SendSyncVars()
        {
            foreach (NetworkBehaviour b in PlayerLoop.objects.ToArray().SelectMany(o => o.GetComponents<NetworkBehaviour>()))
            {
                bool first = b.m_synced == null;
                b.m_synced ??= new Dictionary<FieldInfo, object>();
                foreach (FieldInfo f in b.GetType().GetFields(Members))
                {
                    string hook = f.GetCustomAttribute<SyncVarAttribute>()?.hook;
                    if (hook == null)
                        continue;
                    object value = f.GetValue(b);
                    if (!first && !Equals(b.m_synced[f], value))
                        b.GetType().GetMethod(hook, Members).Invoke(b, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
                    b.m_synced[f] = value;
                }
            }
        }
    }
}

namespace UnityEngine.Networking.NetworkSystem
{
    public class EmptyMessage { }
}

namespace UnityEngine.Networking.Types
{
    public enum NetworkID : ulong { Invalid = ulong.MaxValue }
}
