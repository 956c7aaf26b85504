/*
 * Server-side AI for a bot tank that chases, turns toward and shoots the nearest object tagged
 * Player. Start picks an initial target and sets a NavMesh destination. Each server Update counts
 * down shared timers that decide when to re-pick the target, refresh the path and fire. RotateTo
 * and ServerFire are only called from Update once a target is held.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.Networking.NetworkSystem;
using UnityEngine.Networking.Match;

public class Bot : NetworkBehaviour
{
    /// <summary>
    /// Cached in Start and read by every movement, rotation and firing method, so it stays null on
    /// clients, where those methods return early.
    /// </summary>
    protected Transform m_transform;

    [SerializeField]
    private GameObject m_bullet;
    [SerializeField]
    private GameObject m_muzzle;
    [SerializeField]
    private GameObject m_player;
    [SerializeField]
    private NavMeshAgent m_agent;

    public AudioSource m_engineAudio;

    /// <summary>
    /// Seconds left before the next shot; it counts down only on frames where ServerFire runs, i.e.
    /// while a target is within 100 units.
    /// </summary>
    private float m_fireTimer = 5.0f;
    /// <summary>
    /// Seconds until the path is refreshed; starts at 5, then resets to 2 after each refresh.
    /// </summary>
    private float m_findTimer = 5.0f;
    /// <summary>
    /// Every 3 seconds the target is re-chosen, even if the current one is still valid.
    /// </summary>
    private float m_reTargetTimer = 3.0f;
    
    [ServerCallback]
    void Start()
    {
        if (!NetworkServer.active)
        {
            return;
        }
        Debug.Log("Bot Start");
        m_transform = transform;
        m_agent =GetComponent<NavMeshAgent>();
        m_player = GameObject.FindGameObjectWithTag("Player");
        
        if (m_player != null)
        {
            // With no player found, the agent gets no destination until Update finds one.
            m_agent.SetDestination(m_player.transform.position);
            m_engineAudio.Play();
        }
        
        // Fired bullets copy this name into their Text label.
        name = "BotTank";
    }

    [Server]
    private void ServerFire()//función que ejecuta el disparo de los bots
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void Bot::ServerFire()' called on client");
            return;
        }
        m_fireTimer = m_fireTimer - Time.deltaTime;
        if (m_fireTimer <= 0.0f)
        {
            GameObject bullet = (GameObject)Instantiate(m_bullet, m_muzzle.transform.position, m_transform.rotation);
            // Labels the bullet with the firing bot's name before it is spawned to clients.
            bullet.GetComponent<Text>().text = gameObject.name;
            NetworkServer.Spawn(bullet);
            m_fireTimer = 5.0f;
        }
    }

    [Server]
    private void RotateTo() //rotacion de los bots
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void Bot::RotateTo()' called on client");
            return;
        }

        Vector3 _oldAngles = m_transform.eulerAngles;
        // LookAt is only used to read the target yaw; the final rotation below overwrites it.
        m_transform.LookAt(m_player.transform);
        float _newAngle = m_transform.eulerAngles.y;
        // At 60 fps this is 0.5 degrees per frame. Pitch and roll are then forced to 0, so the
        // tank only turns about the vertical axis.
        float degPerFrame = 30.0f * Time.deltaTime;
        float _angle = Mathf.MoveTowardsAngle(_oldAngles.y, _newAngle, degPerFrame);
        m_transform.eulerAngles = new Vector3(0, _angle, 0);
    }

    [Server]
    private void MoveTo() //avance de los bots hacia delante
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void Bot::MoveTo()' called on client");
            return;
        }
        
        // Moves 0.01 units along the bot's local forward per call, not scaled by frame time.
        m_agent.Move(m_transform.TransformDirection(new Vector3(0, 0, 0.01f)));
    }

	private GameObject FindTargetPlayer()
	{
	    var _targets = GameObject.FindGameObjectsWithTag("Player");
	    GameObject _closestTarget = null;
        // With no tagged objects, the loop body never runs and null is returned.
        if (_targets.Length >= 1)
	        _closestTarget = _targets[0];
        // Using <= means a tie goes to the later object in the array.
        foreach (GameObject _target in _targets)
	        if (Vector3.Distance(m_transform.position, _target.transform.position) 
                <= Vector3.Distance(m_transform.position, _closestTarget.transform.position))
                _closestTarget = _target;
        return _closestTarget;
	}

    [ServerCallback]
    private void Update() // en esta comprobación se comprueba que jugador esta más próximo a los bots
    {
        if (!NetworkServer.active)
        {
            return;
        }
        
        if (isServer)
        {
            m_reTargetTimer -= Time.deltaTime;
            // On a re-target frame the bot neither moves nor fires; that work resumes next frame.
            if (m_player == null || !m_player.gameObject.active || m_reTargetTimer <= 0.0f)
            {
                m_player = FindTargetPlayer();
                if (m_player == null)
                    m_agent.ResetPath();
                m_reTargetTimer = 3.0f;
            }
            else if (m_player != null)
            {
                // Beyond 10 units the bot keeps chasing; within 10 it stops but keeps turning.
                if (Vector3.Distance(m_transform.position, m_player.transform.position) >= 10.0f)
                {
                    m_findTimer -= Time.deltaTime;
                    if (m_findTimer <= 0)
                    {
                        m_agent.SetDestination(m_player.transform.position);
                        m_findTimer = 2.0f;
                    }
                    RotateTo();
                }
                else
                {
                    m_agent.ResetPath();
                    RotateTo();
                }
                if (Vector3.Distance(m_transform.position, m_player.transform.position) <= 100.0f)
                {
                    ServerFire();
                }
            }
        }  
    }
    
    void LateUpdate()
    {
    }
}
