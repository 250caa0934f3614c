/*
 * Moves a target transform across the horizontal plane with W, A, S and D, relative to this
 * object's yaw. Input comes from keyboard polling in Update or from keys passed to RemoteKey. Both
 * paths share m_EnableWASD and the camera director's MoveMode. The first WASD press only switches
 * the director into FREE_MOVE, and later presses move the target, undoing any step that lands in
 * forbidden bounds.
 */
using UnityEngine;

public class FreeMoveAssistant : MonoBehaviour 
{
	public float m_Speed = 1.0f;

    public Transform m_Target;

    public bool m_EnableWASD;

	public BoundsCheck m_BoundsChecker;

    /// <summary>
    /// X scale of the object named Laboratory, read once in Start; it scales keyboard steps to
    /// match the lab's size.
    /// </summary>
    private float m_LaboratoryScaleFactor;

	// Use this for initialization
	void Start () 
	{
        m_LaboratoryScaleFactor = GameObject.Find("Laboratory").gameObject.transform.localScale.x;
    }

	// Update is called once per frame
	void Update () 
	{
        if (SingleSceneObject<GCameraDirector>.G.IsWalking)
            return;

        if (SingleSceneObject<GCameraDirector>.G.IsCameraLocking)
            return;

        if (!m_Target)
		{
			return;
		}

        // On the frame a WASD key first goes down, free move is only switched on; the target
        // starts moving on a later frame.
        if (!m_EnableWASD)
        {
            m_EnableWASD = (Input.GetKeyDown(KeyCode.W)
                    || Input.GetKeyDown(KeyCode.A)
                    || Input.GetKeyDown(KeyCode.S)
                    || Input.GetKeyDown(KeyCode.D));

            if (m_EnableWASD)
            {
                SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.FREE_MOVE;
            }

            return;
        }

        // If the director has moved to another mode, free move is switched off, so the next WASD
        // press must turn it on again.
        if (SingleSceneObject<GCameraDirector>.G.MoveMode != MoveControlMode.FREE_MOVE)
        {
            m_EnableWASD = false;
            return;
        }

        // Position before the step, restored if the step enters forbidden bounds, so such a step
        // is undone.
        Vector3 forward_position = m_Target.position;

        // Drops pitch and roll so forward and right stay horizontal.
        transform.eulerAngles = transform.eulerAngles.y * Vector3.up;

		// Step is speed × deltaTime × scale, e.g. 1 × 0.02 × 2 = 0.04 units per frame; opposite
		// keys held together cancel.
		if( Input.GetKey(KeyCode.W)) m_Target.position += transform.forward * m_Speed * Time.deltaTime * m_LaboratoryScaleFactor;
		if( Input.GetKey(KeyCode.S)) m_Target.position -= transform.forward * m_Speed * Time.deltaTime * m_LaboratoryScaleFactor;
		if( Input.GetKey(KeyCode.A)) m_Target.position -= transform.right * m_Speed * Time.deltaTime * m_LaboratoryScaleFactor;
		if( Input.GetKey(KeyCode.D)) m_Target.position += transform.right * m_Speed * Time.deltaTime * m_LaboratoryScaleFactor;

		if( m_BoundsChecker && m_BoundsChecker.IsInForbiddenBounds( m_Target.position))
		{
			m_Target.position = forward_position;
		}
    }
    public void RemoteKey(KeyCode keyCode)
    {
        if (SingleSceneObject<GCameraDirector>.G.IsWalking)
            return;

        if (SingleSceneObject<GCameraDirector>.G.IsCameraLocking)
            return;

        if (!m_Target)
        {
            return;
        }

        if (!m_EnableWASD)
        {
            m_EnableWASD = (keyCode == KeyCode.W) || (keyCode == KeyCode.A) || (keyCode == KeyCode.S) || (keyCode == KeyCode.D);

            if (m_EnableWASD)
            {
                SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.FREE_MOVE;
            }

            return;
        }

        if (SingleSceneObject<GCameraDirector>.G.MoveMode != MoveControlMode.FREE_MOVE)
        {
            m_EnableWASD = false;
            return;
        }

        Vector3 forward_position = m_Target.position;

        transform.eulerAngles = (transform.eulerAngles.y * Vector3.up);

        // Unlike Update, the step ignores the lab scale factor, and each call moves for one key
        // only.
        if (keyCode == KeyCode.W) m_Target.position += transform.forward * m_Speed * Time.deltaTime;
        if (keyCode == KeyCode.S) m_Target.position -= transform.forward * m_Speed * Time.deltaTime;
        if (keyCode == KeyCode.A) m_Target.position -= transform.right * m_Speed * Time.deltaTime;
        if (keyCode == KeyCode.D) m_Target.position += transform.right * m_Speed * Time.deltaTime;

        if (m_BoundsChecker && m_BoundsChecker.IsInForbiddenBounds(m_Target.position))
        {
            m_Target.position = forward_position;
        }
    }
}
