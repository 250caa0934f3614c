/*
 * Rotates this object from mouse motion delivered through InputManager.MouseMoved. Rotate
 * accumulates the amounts, and each frame Update decays them toward zero and adds what remains as
 * Euler-angle increments. This happens only while m_MouseOverCheck reports an active click, or
 * always if no check is assigned; otherwise the pending amounts are dropped. With UseRotateLimit
 * on, the tilt axis (Z, or X when ZAxisRotate is off) is clamped to ZMinLimit..ZMaxLimit.
 */
using UnityEngine;

public class ToolModelCameraController : MonoBehaviour
{
    public InstrumentObjectMouseOverCheck m_MouseOverCheck;
    [Header("[상하 회전 제한]")]
    public bool UseRotateLimit = true;
    public bool ZAxisRotate = true;
    public float ZMinLimit = -90f;
    public float ZMaxLimit = 90f;
    /// <summary>
    /// Share of the pending rotation removed each frame before it is applied. With 0.2 and a drag
    /// of 10, successive frames add 8, 6.4, 5.12 and so on.
    /// </summary>
    [Range(0f,1f)][SerializeField]
    float _lerpRate;

    private float m_XRotation;
    private float m_YRotation;
    private GameObject m_CalcObj;

    void Start()
    {
        InputManager.MouseMoved += Rotate;
        m_CalcObj = new GameObject();
    }

    void Update()
    {
        if (m_MouseOverCheck != null && m_MouseOverCheck.IsMouseOverClick == false)
        {
            m_XRotation = 0f;
            m_YRotation = 0f;
            return;
        }

        m_XRotation = Mathf.Lerp(m_XRotation, 0f, _lerpRate);
        m_YRotation = Mathf.Lerp(m_YRotation, 0f, _lerpRate);

        if (ZAxisRotate)
            transform.eulerAngles += new Vector3(0f, m_XRotation, m_YRotation);
        else
            transform.eulerAngles += new Vector3(-m_YRotation, m_XRotation, 0f);

        var currentRot = transform.eulerAngles;
        if (UseRotateLimit)
        {
            if (ZAxisRotate)
            {
                if (currentRot.z < ZMinLimit || currentRot.z > ZMaxLimit)
                {
                    float newAngleZ = ClampAngle(currentRot.z, ZMinLimit, ZMaxLimit);
                    transform.eulerAngles = new Vector3(currentRot.x, currentRot.y, newAngleZ);
                }
            }
            else
            {
                if (currentRot.x < ZMinLimit || currentRot.x > ZMaxLimit)
                {
                    float newAngleX = ClampAngle(currentRot.x, ZMinLimit, ZMaxLimit);
                    transform.eulerAngles = new Vector3(newAngleX, currentRot.y, currentRot.z);
                }
            }
        }
    }

    void Rotate(float xMovement, float yMovement)
    {
        m_XRotation += xMovement;
        m_YRotation += yMovement;
    }

    /// <summary>
    /// eulerAngles reports 0..360, so the angle is shifted once into -180..180 before clamping.
    /// With the default limits, 300 becomes -60 and passes unchanged, while 200 becomes -160 and
    /// clamps to -90.
    /// </summary>
    private float ClampAngle(float angle, float min, float max)
    {
        if (angle < -180f)
            angle += 360f;
        if (angle > 180f)
            angle -= 360f;

        return Mathf.Clamp(angle, min, max);
    }
}
