/*
 * Moves the player object each frame from two on-screen touch joysticks. Start finds the joystick
 * canvas and both stick controllers, and hides the touch controls in the Windows editor and the
 * fire button for non-local players. Update reads both stick positions and takes the speed from
 * MyPlayerController. It then moves and turns the body, raises or lowers the muzzle, barrel and
 * aim marker within a height band, sets the engine pitch from the step size, and rolls a sub
 * camera against the turn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
public class InfoTouches : NetworkBehaviour
{

	public Text leftText;
	public Text rightText;
	SimpleTouchController leftController;
	SimpleTouchController rightController;
	private float m_speed = 5f;
    private float m_targetSpeed = 1f;
    public GameObject m_muzzle;
    public GameObject m_spriteMarker;
	public GameObject m_barrle;
	public GameObject m_btn_fire;
    GameObject m_joystickCanvas;
    public AudioSource m_engineAudio;
    void Start()
    {
        m_joystickCanvas = GameObject.Find("JoystickCanvas");
        // Without a canvas, setup stops here and both stick controllers stay unassigned.
        if (m_joystickCanvas == null)
        {
            return;
        }
        Transform Lt = m_joystickCanvas.transform.Find("LeftSimpleTouchJoystick");
        Transform Rt = m_joystickCanvas.transform.Find("RightSimpleTouchJoystick");
        Transform tr_btn_addBot = m_joystickCanvas.transform.Find("btn_addbot");
        leftController = Lt.GetComponent<SimpleTouchController>();
        rightController = Rt.GetComponent<SimpleTouchController>();
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("not moblie platform");
            m_joystickCanvas.SetActive(false);
            tr_btn_addBot.gameObject.SetActive(false);
            m_btn_fire.SetActive(false);
        }
        if (!isLocalPlayer)
		{
			Debug.Log ("not isLocalPlayer");
			m_btn_fire.SetActive (false);
		}

	}

	void Update()
	{
        // Input is skipped in the Windows editor, and for a non-local player only while the canvas
        // is active.
        if (Application.platform == RuntimePlatform.WindowsEditor
            || (!isLocalPlayer && m_joystickCanvas != null && m_joystickCanvas.activeSelf))
        {
            return;
        }
        float leftx = leftController.GetTouchPosition.x;
		float lefty = leftController.GetTouchPosition.y;
		float rightx = rightController.GetTouchPosition.x;
		float righty = rightController.GetTouchPosition.y;

		m_speed = GetComponent<MyPlayerController> ().m_speed;

		Debug.Log ("speed = " + m_speed);
			Vector3 moveVet = new Vector3 ();
			GameObject cameraSub = GameObject.Find ("SubCamera").gameObject;
			Vector3 rotateVet = new Vector3 ();
			Vector3 muzzleRotateVet = new Vector3 ();
			Vector3 barrleRotateVet = new Vector3 ();
			// Forward step is speed times frame time, e.g. speed 5 at 0.02 s gives 0.1 per frame.
			if (lefty > 0) {
				moveVet.z += m_speed * Time.deltaTime;
			} else if (lefty < 0) {
				moveVet.z -= m_speed * Time.deltaTime;
			}
			if (moveVet.z != 0) {
				Debug.Log ("moveVet.z = " + moveVet.z);
				// A step of 0.1 misses the first band and gets 1.35; steps of 0.3 or more keep the
				// previous frame's pitch.
				if (Mathf.Abs (moveVet.z) < 0.1) {
					m_engineAudio.pitch  = 1.2f;
				} else if (Mathf.Abs (moveVet.z) < 0.2) {
					m_engineAudio.pitch  = 1.35f;
				} else if (Mathf.Abs (moveVet.z) < 0.3) {
					m_engineAudio.pitch  = 1.5f;
				}
			} else {
				m_engineAudio.pitch  = 1f;
			}
			// Turning uses ten times the speed, and the direction flips when backing up, so a
			// right push while reversing yaws left.
			if (leftx < -0.3f && lefty > 0) {
				rotateVet.y -= m_speed * 10 * Time.deltaTime;
			}
			if (leftx < -0.3f && lefty < 0) {
				rotateVet.y += m_speed * 10 * Time.deltaTime;
			}
			if (leftx > 0.3f && lefty > 0) {
				rotateVet.y += m_speed * 10 * Time.deltaTime;
			}
			if (leftx > 0.3f && lefty < 0) {
				rotateVet.y -= m_speed * 10 * Time.deltaTime;
			}
			// The right stick adds turning at half the left stick's rate.
			if (rightx < -0.2f) {
				rotateVet.y -= m_speed * 5 * Time.deltaTime;
			}
			if (rightx > 0.2f) {
				rotateVet.y += m_speed * 5 * Time.deltaTime;
			}
			if (righty > .3f) {
				// The marker rises only while it is at most 3.6 above the body; muzzle and barrel
				// tilt ten degrees per unit of height moved.
				if (m_spriteMarker.transform.position.y <= 3.6f + transform.position.y) {
					muzzleRotateVet.x -= m_targetSpeed * 10 * Time.deltaTime;
					barrleRotateVet.x -= m_targetSpeed * 10 * Time.deltaTime;
					m_spriteMarker.transform.position += new Vector3 (0, m_targetSpeed * Time.deltaTime, 0);
					m_muzzle.transform.position += new Vector3 (0, m_targetSpeed * Time.deltaTime, 0);
				}

			}
			if (righty < -.3f) {
				// The lower limit keeps the marker at least 0.6 above the body.
				if (m_spriteMarker.transform.position.y >= .6f + transform.position.y) {
					muzzleRotateVet.x += m_targetSpeed * 10 * Time.deltaTime;
					barrleRotateVet.x += m_targetSpeed * 10 * Time.deltaTime;
					m_spriteMarker.transform.position -= new Vector3 (0, m_targetSpeed * Time.deltaTime, 0);
					m_muzzle.transform.position -= new Vector3 (0, m_targetSpeed * Time.deltaTime, 0);
				}
			}
			m_muzzle.transform.Rotate (muzzleRotateVet);
			m_barrle.transform.Rotate (barrleRotateVet);
			transform.Translate (moveVet);
			transform.Rotate (rotateVet);

			Vector3 cameraRotateVet = new Vector3 ();
			// The sub camera rolls by the opposite of this frame's yaw.
			cameraRotateVet.z = -rotateVet.y;
			cameraSub.transform.Rotate (cameraRotateVet);

	}
}
