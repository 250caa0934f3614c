/*
 * Turns this object toward a target, or toward the main camera when the flag is set. Yaw and then
 * pitch to the target are measured in local space from the starting rotation, and each is clamped
 * to half its allowed range. The stored angles then ease toward the result with SmoothDamp, and an
 * optional extra rotation is applied last.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class LooksTarget : AbstractTargetFollower
{
    [SerializeField] private Vector2 m_RotationRange = new Vector2(360f, 360f);   // 좌우(y), 상하(x) 회전 허용 범위
    [SerializeField] private Vector3 m_AfterRotate;
    private Vector3 m_FollowAngles, m_FollowVelocity;
    private Quaternion m_OriginalRotation;
    [SerializeField] bool m_LooksMainCamera; // Choose The MainCamera
    [SerializeField] private float m_FollowSpeed = 0.3f;                    // How fast the rig will move to keep up with the target's position.

    protected override void Start()
    {
        base.Start();
        m_OriginalRotation = transform.localRotation;
    }

    protected override void FollowTarget(float deltaTime)
    {
        if (m_LooksMainCamera)
        {
            m_Target = Camera.main.transform;
        }
        // Resetting to the starting rotation makes the measured angles absolute rather than
        // stacking on the previous frame's turn.
        transform.localRotation = m_OriginalRotation;

        Vector3 localTarget = transform.InverseTransformPoint(m_Target.position);
        float yAngle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;

        // A range of 360 gives limits of -180 to 180, so yaw is in effect unclamped.
        yAngle = Mathf.Clamp(yAngle, -m_RotationRange.y * 0.5f, m_RotationRange.y * 0.5f);
        transform.localRotation = m_OriginalRotation * Quaternion.Euler(0, yAngle, 0);
        // Pitch is measured after yaw is applied, so the target lies in the turned forward plane.
        localTarget = transform.InverseTransformPoint(m_Target.position);
        float xAngle = Mathf.Atan2(localTarget.y, localTarget.z) * Mathf.Rad2Deg;

        xAngle = Mathf.Clamp(xAngle, -m_RotationRange.x * 0.5f, m_RotationRange.x * 0.5f);
        // DeltaAngle takes the shortest way round: from 170 toward -170 the target becomes 190, a
        // step of 20 rather than -340.
        Vector3 targetAngles = new Vector3(m_FollowAngles.x + Mathf.DeltaAngle(m_FollowAngles.x, xAngle),
                                           m_FollowAngles.y + Mathf.DeltaAngle(m_FollowAngles.y, yAngle));


        m_FollowAngles = Vector3.SmoothDamp(m_FollowAngles, targetAngles, ref m_FollowVelocity,
                                            m_FollowSpeed);

        transform.localRotation = m_OriginalRotation*Quaternion.Euler (-m_FollowAngles.x, m_FollowAngles.y, 0);

        if (m_AfterRotate != new Vector3(0f, 0f, 0f))
        {
            transform.Rotate (m_AfterRotate);
        }
    }
}
