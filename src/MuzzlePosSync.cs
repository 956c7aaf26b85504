/*
 * Lets the local player aim the muzzle and barrel with the Up and Down arrows and mirrors that aim
 * on other clients. The owner moves its objects each frame and sends their positions and rotations
 * to the server through CmdChangeRot. The server stores them in sync variables, and copies that
 * are not the local player apply those values to their objects every frame.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MuzzlePosSync : NetworkBehaviour
{
	public GameObject m_muzzle;	
	public GameObject m_barrle;
	public GameObject m_spriteMarker;

	private float m_targetSpeed = 1f;

	[SyncVar]
	Quaternion m_muzzleRot = new Quaternion();
	[SyncVar]
	Quaternion m_barrleRot = new Quaternion();
	[SyncVar]
	Vector3 m_muzzlePos = new Vector3();
    [SyncVar]
    Vector3 m_spriteMarkerPos = new Vector3();

    private void Start()
    {
        Debug.Log("MuzzlePosSync start");
        m_muzzlePos = new Vector3();
        m_spriteMarkerPos = new Vector3();
    }

    [Command]
    void CmdChangeRot(Vector3 muzPos,Vector3 spmPos,Quaternion muzzRot, Quaternion barrleRot)
	{		
		m_muzzleRot = muzzRot;
		m_barrleRot = barrleRot;
		m_muzzlePos = muzPos;
		m_spriteMarkerPos = spmPos;
	}

    void Update()
    {
		Vector3 rotation = new Vector3();
		Vector3 barrleRotation = new Vector3();

		if (isLocalPlayer)
        {
			Vector3 spriteMarkerVector = m_spriteMarker.transform.position;
			Vector3 muzzleVector = m_muzzle.transform.position;

			if (Input.GetKey(KeyCode.UpArrow))
			{			
				// Up moves only while the marker is at most 3.6 units above this object, and Down
				// only while it is at least 0.6 above, which keeps the marker roughly within that
				// band.
				if ((spriteMarkerVector.y <= 3.6f + transform.position.y))
				{
					// Rotation changes by 10 degrees for each unit of vertical movement; at 60 fps
					// one frame turns about 0.17 degrees and moves about 0.017 units.
					rotation.x -= m_targetSpeed * 10f * Time.deltaTime;
                    barrleRotation.x -= m_targetSpeed * 10f * Time.deltaTime;
					spriteMarkerVector.y += m_targetSpeed * Time.deltaTime;
					muzzleVector.y += m_targetSpeed * Time.deltaTime;
				}
			}

			if (Input.GetKey(KeyCode.DownArrow))
			{				
				if ((spriteMarkerVector.y >= 0.6f + transform.position.y))
				{
					rotation.x += m_targetSpeed * 10f * Time.deltaTime;
                    barrleRotation.x += m_targetSpeed * 10f * Time.deltaTime;
					muzzleVector.y -= m_targetSpeed * Time.deltaTime;
					spriteMarkerVector.y -= m_targetSpeed * Time.deltaTime;
				}
			}
			
			m_muzzle.transform.Rotate(rotation);
			m_barrle.transform.Rotate(barrleRotation);

			m_muzzle.transform.position = muzzleVector;
			m_spriteMarker.transform.position = spriteMarkerVector;			
            // The command is sent every frame, even with no key pressed, so the server's copy
            // follows the owner's current transforms.
            CmdChangeRot(muzzleVector, spriteMarkerVector, m_muzzle.transform.rotation, m_barrle.transform.rotation);
		}
		else
		{
            m_muzzle.transform.rotation = m_muzzleRot;
            m_barrle.transform.rotation = m_barrleRot;
            m_muzzle.transform.position = m_muzzlePos;
            m_spriteMarker.transform.position = m_spriteMarkerPos;
		}		
    }
}
