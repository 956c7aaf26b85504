using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The player tank's controller. InfoTouches reads m_speed every frame to drive the tank.
/// </summary>
public class MyPlayerController : NetworkBehaviour
{
    public float m_speed = 5f;//移动速度
}
