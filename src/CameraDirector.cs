/*
 * Drives an orbit camera around a pivot transform. Mouse input accumulates pitch, yaw, pan and
 * distance values; each Update clamps them, poses a ghost locator exactly, and then moves the real
 * camera toward the ghost either at once or with frame-rate based smoothing. UpdateTransform only
 * changes the stored values and is driven from outside, for example by CameraDirectorBroker.
 * UpdateDirect writes the stored values straight to the camera, bypassing both the ghost and the
 * clamp.
 */
using UnityEngine;

public partial class CameraDirector : MonoBehaviour
{
    /// <summary>
    /// Angle holds pitch in x and yaw in y, in degrees. Translation holds the sideways and vertical
    /// offsets in x and y and the distance behind the pivot in z.
    /// </summary>
    public Vector3 m_RotationAngle, m_Translation;
    /// <summary>
    /// Per-axis input speeds and clamp limits; the z limits of the angle have no effect because
    /// roll is forced to 0.
    /// </summary>
    public Vector3 m_RotationAngleSpeed, m_MinRotationAngle, m_MaxRotationAngle;
    public Vector3 m_TranslationSpeed, m_MinTranslation, m_MaxTranslation;
    /// <summary>
    /// 제어되는 Transform
    /// </summary>
    public Transform m_TargetCamera;
    /// <summary>
    /// Receives the exact, unsmoothed pose every frame, and the target camera chases it.
    /// </summary>
    public Transform m_GhostCameraLocator;

    /// <summary>
    /// 변화가 적용되는 기준 Transform
    /// </summary>
    public Transform m_ShootLocation;

    /// <summary>
    /// Both modifiers multiply together, so with Ctrl and Shift held and the defaults the factor is
    /// 5 x 0.2 = 1.
    /// </summary>
    [Range(0, 10)]
    [Header("[키조합]")]
    public float m_ShiftMultiplier;
    [Range(0, 10)]
    public float m_CtrlMultipplier;

    [Header("[잠금]")]
    public bool m_LockAngleX;
    public bool m_LockAngleY;

    public bool m_LockTranslationX;
    public bool m_LockTranslationY;

    public bool m_LockZoom;

    [Header("[자연스럽게]- 0은 OFF")]
    [Range(0, 3)]
    public float m_SmoothFollowTimeSpeed;

    /// <summary>
    /// Defaults for a new component; values saved on the component in the scene replace them when
    /// it is deserialized.
    /// </summary>
    public CameraDirector()
    {
        m_RotationAngleSpeed = new Vector3(5.0f, 5.0f, 1.0f);
        m_MinRotationAngle = new Vector3(-85.0f, -180.0f, 0.0f);
        m_MaxRotationAngle = new Vector3(85.0f, 180.0f, 0.0f);
        m_TranslationSpeed = Vector3.one;
        // Minimum distance 0.2 keeps z positive; pan and zoom both scale by z, so at 0 they would
        // stop responding.
        m_MinTranslation = new Vector3(-5.0f, -5.0f, 0.2f);
        m_MaxTranslation = new Vector3(5.0f, 5.0f, 5.0f);
        m_ShiftMultiplier = 0.2f;
        m_CtrlMultipplier = 5.0f;
        m_SmoothFollowTimeSpeed = 0.5f;
    }

    void Update()
    {
        // Runs every frame even without input, so smoothing keeps converging after the mouse
        // stops.
        ApplyTargetTransform();
    }

    /// <summary>
    /// 새로운 각도, 이동값을 적용한다
    /// </summary>
    public void UpdateTransform()
    {
        //회전 회전
        float KeyFactor = GetKeyMulitplyFactor();
        // Buttons are checked in priority order: left rotates, otherwise right or middle pans, and
        // the wheel zooms only when no button is held.
        if (Input.GetMouseButton(0))//left - 회전
        {
            m_RotationAngle.y += KeyFactor * (m_LockAngleY ? 0.0f : Input.GetAxis("Mouse X") * m_RotationAngleSpeed.y);//y
            m_RotationAngle.x -= KeyFactor * (m_LockAngleX ? 0.0f : Input.GetAxis("Mouse Y") * m_RotationAngleSpeed.x);//x
        }
        //회전 이동
        else if (Input.GetMouseButton(1) || Input.GetMouseButton(2))//right, middle
        {
            // Pan speed grows with distance: at z = 2, speed 1 and Mouse X 0.5, x falls by 1.
            Vector3 factor = m_TranslationSpeed * m_Translation.z;
            factor *= KeyFactor;
            m_Translation.x -= m_LockTranslationX ? 0.0f : Input.GetAxis("Mouse X") * factor.x;
            m_Translation.y -= m_LockTranslationY ? 0.0f : Input.GetAxis("Mouse Y") * factor.y;
        }
        else
        {
            KeyFactor *= m_TranslationSpeed.z;
            // Zoom is proportional to the current distance: z = 2, wheel 0.1 and factor 1 give 2 -
            // 0.2 = 1.8, so each notch changes the distance by the same ratio.
            m_Translation.z -= (m_LockZoom ? 0.0f : m_Translation.z * Input.GetAxis("Mouse ScrollWheel")) * KeyFactor;//mouse scroll wheel
        }
    }

    private float GetKeyMulitplyFactor()
    {
        float factor = 1.0f;
        if (Input.GetKey(KeyCode.LeftControl))
        {
            factor *= m_CtrlMultipplier;
        }

        if (Input.GetKey(KeyCode.LeftShift))
        {
            factor *= m_ShiftMultiplier;
        }

        return factor;
    }

    /// <summary>
    /// 각도, 이동값을 카메라에 적용한다
    /// </summary>
    public void ApplyTargetTransform()
    {
        // Clamping first means values pushed out of range by input or by other code never reach a
        // transform.
        ClampRotationAndTranslation();
        ApplyTransformTo(m_GhostCameraLocator, m_ShootLocation.position, m_RotationAngle, m_Translation);
        DoSmoothGhostCameraFollow();
    }

    /// <summary>
    /// 변경 즉시 적용한다
    /// </summary>
    public void UpdateDirect()
    {
        // Skips the clamp and the ghost, so the camera snaps to the stored values exactly as
        // given; the next Update clamps them and resyncs through the ghost.
        ApplyTransformTo(m_TargetCamera, m_ShootLocation.position, m_RotationAngle, m_Translation);
    }

    /// <summary>
    /// 카메라 transform에 적용한다
    /// </summary>
    private void ApplyTransformTo(Transform target, Vector3 basePosition, Vector3 angle, Vector3 translation)
    {
        // The order matters: the pivot is set, then the rotation, and the offsets follow the
        // rotated axes. With zero angle and translation (1, 0, 3) from a pivot at the origin, the
        // result is (1, 0, -3).
        target.position = basePosition;
        target.eulerAngles = angle;
        target.position -= target.forward * translation.z;
        target.position += target.right * translation.x;
        target.position += target.up * translation.y;
    }

    /// <summary>
    /// 부드러운 추적을 수행한다
    /// </summary>
    private void DoSmoothGhostCameraFollow()
    {
        // Outside play mode, or with smoothing off, the camera copies the ghost pose so it never
        // lags.
        if (m_SmoothFollowTimeSpeed == 0.0f || !Application.isPlaying)
        {
            m_TargetCamera.position = m_GhostCameraLocator.position;
            m_TargetCamera.rotation = m_GhostCameraLocator.rotation;
            return;
        }

        //회전 추적
        Vector3 expAngle = m_GhostCameraLocator.eulerAngles;
        Vector3 recentAngle = m_TargetCamera.eulerAngles;
        // Fraction of the gap closed this frame: at about 0.016 s per frame and 0.5 it is 0.016 x
        // 10 / 0.5, about 0.33. Above 1, both lerps clamp and the camera lands on the ghost.
        float lerp = Time.deltaTime * 10.0f / m_SmoothFollowTimeSpeed;
        m_TargetCamera.position = Vector3.Lerp(m_TargetCamera.position, m_GhostCameraLocator.position, lerp);
        // LerpAngle takes the short way around, so 350 to 10 degrees turns 20 instead of 340; roll
        // is dropped.
        m_TargetCamera.eulerAngles = new Vector3(Mathf.LerpAngle(recentAngle.x, expAngle.x, lerp), Mathf.LerpAngle(recentAngle.y, expAngle.y, lerp), 0.0f);
    }

    /// <summary>
    /// Wraps each angle into -180..180 so the clamp limits work on signed values: 370 becomes 10,
    /// 270 becomes -90, -200 becomes 160. C# % keeps the sign of the left operand, so both
    /// corrections are needed.
    /// </summary>
    private Vector3 RegularAngle(Vector3 angle)
    {
        angle.x %= 360;
        angle.x = angle.x > 180 ? angle.x - 360 : angle.x;
        angle.x = angle.x < -180 ? angle.x + 360 : angle.x;

        angle.y %= 360;
        angle.y = angle.y > 180 ? angle.y - 360 : angle.y;
        angle.y = angle.y < -180 ? angle.y + 360 : angle.y;

        angle.z %= 360;
        angle.z = angle.z > 180 ? angle.z - 360 : angle.z;
        angle.z = angle.z < -180 ? angle.z + 360 : angle.z;
        return angle;
    }

    /// <summary>
    /// 범위 밖의 회전과 이동값을 제한한다
    /// </summary>
    private void ClampRotationAndTranslation()
    {
        // Wrapping must come before clamping; otherwise a pitch of 350, which is -10, would clamp
        // to 85.
        m_RotationAngle = RegularAngle(m_RotationAngle);
        m_RotationAngle.x = Mathf.Clamp(m_RotationAngle.x, m_MinRotationAngle.x, m_MaxRotationAngle.x);
        m_RotationAngle.y = Mathf.Clamp(m_RotationAngle.y, m_MinRotationAngle.y, m_MaxRotationAngle.y);
        m_RotationAngle.z = 0.0f;

        m_Translation.x = Mathf.Clamp(m_Translation.x, m_MinTranslation.x, m_MaxTranslation.x);
        m_Translation.y = Mathf.Clamp(m_Translation.y, m_MinTranslation.y, m_MaxTranslation.y);
        m_Translation.z = Mathf.Clamp(m_Translation.z, m_MinTranslation.z, m_MaxTranslation.z);
    }
}
