using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using StoryMaker;

/// <summary>
/// Scene camera of the laboratory. In LOOK_AT mode the camera orbits ShootLocation: it stands at
/// m_Translation (x, y pan and z distance) from the location, turned by m_RotationAngle, the same
/// model as CameraDirector and as the saved CameraShootLocator data. Mouse drags turn, pan and zoom
/// unless locked; in FREE_MOVE the camera only turns in place and others move it. Moves to a
/// location ("walks") take m_TransitionTime seconds; screen plays of the story walk it too.
/// </summary>
public class GCameraDirector : SingleSceneObject<GCameraDirector>, IRunPlayActor, IRunScreenPlay
{
    /// <summary>
    /// 제어되는 카메라 Transform (첫 자식은 잡은 물체를 붙이는 위치)
    /// </summary>
    public Transform m_TargetCamera;

    [Header("[잠금]")]
    public bool m_LockAngleX;
    public bool m_LockAngleY;
    public bool m_LockTranslationX;
    public bool m_LockTranslationY;
    public bool m_LockZoom;

    [Header("[이동]")]
    public float m_TransitionTime = 1.0f;
    public Vector3 m_RotationAngleSpeed = new Vector3(5.0f, 5.0f, 1.0f);
    public float m_TranslationSpeed = 1.0f;

    /// <summary>
    /// Orbit state around ShootLocation: angles in degrees, translation as pan x, y and distance z.
    /// </summary>
    public Vector3 m_RotationAngle;
    public Vector3 m_Translation;

    private Transform m_ShootLocation;
    private Vector3 m_Pivot;
    private MoveControlMode m_MoveMode = MoveControlMode.LOOK_AT;
    private bool m_Locked;
    private Coroutine m_Walking;

    private const float MAX_PITCH = 85.0f;

    /// <summary>
    /// A new location keeps the camera where it is (its orbit is taken around the new location);
    /// MoveToShootLocation then walks to the location's own shot.
    /// </summary>
    public Transform ShootLocation
    {
        get { return m_ShootLocation; }
        set
        {
            Transform old = m_ShootLocation;
            m_ShootLocation = value;
            if (m_ShootLocation && m_TargetCamera && !IsWalking)
                OrbitFromCamera(m_ShootLocation.position);
            if (old != m_ShootLocation)
                LookAtChanged(old);
        }
    }

    /// <summary>
    /// The location looked at is the activated one, and the locations drop-down shows it.
    /// </summary>
    private void LookAtChanged(Transform old)
    {
        LocatableProvider provider = old ? old.GetComponent<LocatableProvider>() : null;
        if (provider)
            provider.Activated = false;
        provider = m_ShootLocation ? m_ShootLocation.GetComponent<LocatableProvider>() : null;
        if (provider)
            provider.Activated = true;
        if (GLocatableManager.Exist)
            GLocatableManager.G.OnLookAtChanged(m_ShootLocation);
    }

    public MoveControlMode MoveMode
    {
        get { return m_MoveMode; }
        set { SetMoveMode(value); }
    }

    public bool IsFreeMove { get { return m_MoveMode == MoveControlMode.FREE_MOVE; } }
    public bool IsCameraLocking { get { return m_Locked; } }
    public bool IsWalking { get { return m_Walking != null; } }

    /// <summary>
    /// True while the pointer is over a UI element, so clicks there do not reach the laboratory.
    /// </summary>
    public static bool IsOverUIObject()
    {
        return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();
    }

    /// <summary>
    /// Entering LOOK_AT takes the current camera pose as the orbit around ShootLocation, so the
    /// camera does not jump. The toolbar's move buttons follow the mode.
    /// </summary>
    public void SetMoveMode(MoveControlMode mode)
    {
        m_MoveMode = mode;
        if (mode == MoveControlMode.LOOK_AT && m_TargetCamera && m_ShootLocation && !IsWalking)
            OrbitFromCamera(m_ShootLocation.position);
        if (PelraRixToolbarControl.Exist)
            PelraRixToolbarControl.G.OnMoveModeChanged(IsFreeMove);
    }

    public void Lock()
    {
        m_Locked = true;
    }

    public void UnLock()
    {
        m_Locked = false;
    }

    /// <summary>
    /// Walks the camera to ShootLocation. A location with saved shoot data (LocatableProvider)
    /// gives the end angle and distance; otherwise the present ones are kept. done runs on arrival.
    /// </summary>
    public void MoveToShootLocation(UnityAction done = null)
    {
        if (!m_ShootLocation || !m_TargetCamera)
        {
            if (done != null)
                done();
            return;
        }

        Vector3 angle = m_RotationAngle;
        Vector3 translation = m_Translation;
        LocatableProvider provider = m_ShootLocation.GetComponent<LocatableProvider>();
        if (provider != null && provider.IsShootAvailable)
        {
            angle = provider.ShootRotation;
            translation = provider.ShootTranslation;
        }

        StartWalking(m_ShootLocation.position, angle, translation, m_TransitionTime, done);
    }

    /// <summary>
    /// Turns the camera toward ShootLocation from where it stands, without moving it.
    /// </summary>
    public void RotateToShootLocation(UnityAction done = null)
    {
        if (!m_ShootLocation || !m_TargetCamera)
        {
            if (done != null)
                done();
            return;
        }

        Vector3 pivot = m_ShootLocation.position;
        Vector3 toPivot = pivot - m_TargetCamera.position;
        float flat = Mathf.Sqrt(toPivot.x * toPivot.x + toPivot.z * toPivot.z);
        Vector3 angle = new Vector3(-Mathf.Atan2(toPivot.y, flat) * Mathf.Rad2Deg, Mathf.Atan2(toPivot.x, toPivot.z) * Mathf.Rad2Deg, 0);
        StartWalking(pivot, angle, new Vector3(0, 0, toPivot.magnitude), m_TransitionTime, done);
    }

    public void StopWalking()
    {
        if (m_Walking != null)
            StopCoroutine(m_Walking);
        m_Walking = null;
    }

    void Update()
    {
        if (!m_TargetCamera || IsWalking || m_Locked)
            return;

        if (m_MoveMode == MoveControlMode.FREE_MOVE)
        {
            if (Input.GetMouseButton(0) && !IsOverUIObject())
            {
                Vector3 euler = m_TargetCamera.eulerAngles;
                euler.y += m_LockAngleY ? 0 : Input.GetAxis("Mouse X") * m_RotationAngleSpeed.y;
                euler.x = ClampPitch(euler.x - (m_LockAngleX ? 0 : Input.GetAxis("Mouse Y") * m_RotationAngleSpeed.x));
                m_TargetCamera.eulerAngles = new Vector3(euler.x, euler.y, 0);
            }
            return;
        }

        if (!m_ShootLocation)
            return;

        m_Pivot = m_ShootLocation.position;
        if (!IsOverUIObject())
            UpdateOrbitFromInput();
        ApplyOrbit();
    }

    /// <summary>
    /// Left drag turns, right or middle drag pans in proportion to the distance, the wheel zooms in
    /// proportion to the distance.
    /// </summary>
    private void UpdateOrbitFromInput()
    {
        if (Input.GetMouseButton(0))
        {
            m_RotationAngle.y += m_LockAngleY ? 0 : Input.GetAxis("Mouse X") * m_RotationAngleSpeed.y;
            m_RotationAngle.x -= m_LockAngleX ? 0 : Input.GetAxis("Mouse Y") * m_RotationAngleSpeed.x;
        }
        else if (Input.GetMouseButton(1) || Input.GetMouseButton(2))
        {
            float factor = m_TranslationSpeed * m_Translation.z;
            m_Translation.x -= m_LockTranslationX ? 0 : Input.GetAxis("Mouse X") * factor;
            m_Translation.y -= m_LockTranslationY ? 0 : Input.GetAxis("Mouse Y") * factor;
        }
        else if (!m_LockZoom)
        {
            m_Translation.z -= m_Translation.z * Input.GetAxis("Mouse ScrollWheel") * m_RotationAngleSpeed.z;
        }

        m_RotationAngle.x = ClampPitch(m_RotationAngle.x);
        m_RotationAngle.z = 0;
        m_Translation.z = Mathf.Max(m_Translation.z, 0);
    }

    private void ApplyOrbit()
    {
        m_TargetCamera.position = m_Pivot;
        m_TargetCamera.eulerAngles = m_RotationAngle;
        m_TargetCamera.position -= m_TargetCamera.forward * m_Translation.z;
        m_TargetCamera.position += m_TargetCamera.right * m_Translation.x;
        m_TargetCamera.position += m_TargetCamera.up * m_Translation.y;
    }

    /// <summary>
    /// The orbit that puts the camera where it is now, looking the way it looks now.
    /// </summary>
    private void OrbitFromCamera(Vector3 pivot)
    {
        m_Pivot = pivot;
        m_RotationAngle = m_TargetCamera.eulerAngles;
        m_RotationAngle.x = ClampPitch(m_RotationAngle.x);
        m_RotationAngle.z = 0;
        Vector3 offset = m_TargetCamera.position - pivot;
        m_Translation = new Vector3(Dot(offset, m_TargetCamera.right), Dot(offset, m_TargetCamera.up), -Dot(offset, m_TargetCamera.forward));
    }

    private static float Dot(Vector3 a, Vector3 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    private static float ClampPitch(float x)
    {
        x = Mathf.DeltaAngle(0, x);
        return Mathf.Clamp(x, -MAX_PITCH, MAX_PITCH);
    }

    private void StartWalking(Vector3 pivot, Vector3 angle, Vector3 translation, float time, UnityAction done)
    {
        StopWalking();
        if (time > 0)
        {
            m_Walking = StartCoroutine(Walking(pivot, angle, translation, time, done));
            return;
        }

        m_Pivot = pivot;
        m_RotationAngle = new Vector3(ClampPitch(angle.x), angle.y, 0);
        m_Translation = translation;
        ApplyOrbit();
        if (done != null)
            done();
    }

    /// <summary>
    /// Eases pivot, angle and translation from the present orbit to the given one; angles take the
    /// short way round.
    /// </summary>
    private IEnumerator Walking(Vector3 pivot, Vector3 angle, Vector3 translation, float time, UnityAction done)
    {
        OrbitFromCamera(pivot);
        Vector3 fromPivot = m_Pivot, fromAngle = m_RotationAngle, fromTranslation = m_Translation;
        angle.x = ClampPitch(angle.x);
        angle.z = 0;

        float elapsed = 0;
        while (elapsed < time)
        {
            yield return null;
            elapsed += Time.deltaTime;
            float t = Mathf.Clamp01(elapsed / time);
            t = t * t * (3 - 2 * t);
            m_Pivot = Vector3.Lerp(fromPivot, pivot, t);
            m_RotationAngle = new Vector3(Mathf.LerpAngle(fromAngle.x, angle.x, t), Mathf.LerpAngle(fromAngle.y, angle.y, t), 0);
            m_Translation = Vector3.Lerp(fromTranslation, translation, t);
            ApplyOrbit();
        }

        m_Pivot = pivot;
        m_RotationAngle = angle;
        m_Translation = translation;
        ApplyOrbit();
        m_Walking = null;

        if (done != null)
            done();
    }

    #region IRunPlayActor
    /// <summary>
    /// ENABLE turns the learner's camera control on or off (first parameter); the other commands
    /// have no camera part and complete at once.
    /// </summary>
    public void RunPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        switch (playActor.Command)
        {
            case EActionCommand.ENABLE:
                if (playActor.BoolParamsAt(0))
                    UnLock();
                else
                    Lock();
                break;
            case EActionCommand.ACTION:
            case EActionCommand.SHOW:
            case EActionCommand.ACTIVATE:
            case EActionCommand.HIGHLIGHT:
            case EActionCommand.SELECT:
            case EActionCommand.BLINK:
            case EActionCommand.TRANSFORM:
            case EActionCommand.TRANSITION:
            case EActionCommand.CUSTOM:
                break;
            default:
                Debug.LogWarning("지원하지 않는 Command 입니다." + playActor.ToLog);
                break;
        }

        if (done != null)
            done();
    }

    public string GetRunnerName()
    {
        return "CameraDirector";
    }
    #endregion

    #region IRunScreenPlay
    /// <summary>
    /// Camera walking of a screen play. The origin picks the pivot (a locatable, an object, the
    /// active stage, the world origin or the present one); the variants give the time (or speed),
    /// the angles (pitch, yaw) and the distances (pan x, pan y for MOVE, distance for TRANSLATE),
    /// as offsets when RelativeValues is set. JUMP and ALWAYS finish at once.
    /// </summary>
    public void RunScreenPlay(StoryScreenPlay screenPlay, UnityAction done)
    {
        if (!m_TargetCamera || screenPlay.Command == StoryScreenPlay.EWalkCommand.NONE || screenPlay.IsCustom)
        {
            if (done != null)
                done();
            return;
        }

        Transform origin = FindOrigin(screenPlay);
        Vector3 pivot = origin ? origin.position : (screenPlay.Origin == StoryScreenPlay.EWalkOrigin.FREE ? Vector3.zero : m_Pivot);
        if (origin || screenPlay.Origin == StoryScreenPlay.EWalkOrigin.FREE)
            ShootLocation = origin;

        float time = m_TransitionTime, speed = 0;
        int angleCount = 0, distanceCount = 0;
        float[] angles = new float[2], distances = new float[2];
        if (screenPlay.Variants != null)
        {
            foreach (VariantData v in screenPlay.Variants)
            {
                switch (v.Variant)
                {
                    case VariantData.EWalkVariant.TIME:
                        if (screenPlay.Period == StoryScreenPlay.EWalkPeriod.SPEED) speed = v.VariantValue;
                        else time = v.VariantValue;
                        break;
                    case VariantData.EWalkVariant.ANGLE:
                        if (angleCount < 2) angles[angleCount++] = v.VariantValue;
                        break;
                    case VariantData.EWalkVariant.DISTANCE:
                        if (distanceCount < 2) distances[distanceCount++] = v.VariantValue;
                        break;
                }
            }
        }

        OrbitFromCamera(pivot);
        Vector3 angle = m_RotationAngle, translation = m_Translation;
        bool relative = screenPlay.RelativeValues;
        switch (screenPlay.Command)
        {
            case StoryScreenPlay.EWalkCommand.SET_ORIGIN:
            case StoryScreenPlay.EWalkCommand.LOOK_AT:
                LocatableProvider provider = origin ? origin.GetComponent<LocatableProvider>() : null;
                if (provider != null && provider.IsShootAvailable)
                {
                    angle = provider.ShootRotation;
                    translation = provider.ShootTranslation;
                }
                break;
            case StoryScreenPlay.EWalkCommand.ROTATE:
                angle = relative ? angle + new Vector3(angles[0], angles[1], 0) : new Vector3(angles[0], angles[1], 0);
                break;
            case StoryScreenPlay.EWalkCommand.MOVE:
                translation = relative ? translation + new Vector3(distances[0], distances[1], 0) : new Vector3(distances[0], distances[1], translation.z);
                break;
            case StoryScreenPlay.EWalkCommand.TRANSLATE:
                translation.z = relative ? translation.z + distances[0] : distances[0];
                break;
            case StoryScreenPlay.EWalkCommand.TRANSROTATE:
                angle = relative ? angle + new Vector3(angles[0], angles[1], 0) : new Vector3(angles[0], angles[1], 0);
                translation.z = relative ? translation.z + distances[0] : distances[0];
                break;
        }
        translation.z = Mathf.Max(translation.z, 0);

        if (speed > 0)
        {
            float amount = Mathf.Max(Mathf.Abs(Mathf.DeltaAngle(m_RotationAngle.x, angle.x)), Mathf.Abs(Mathf.DeltaAngle(m_RotationAngle.y, angle.y)), (translation - m_Translation).magnitude);
            time = amount / speed;
        }
        if (screenPlay.Formula == StoryScreenPlay.EWalkFormula.JUMP)
            time = 0;

        if (screenPlay.Period == StoryScreenPlay.EWalkPeriod.ALWAYS)
        {
            StartWalking(pivot, angle, translation, time, null);
            if (done != null)
                done();
            return;
        }

        StartWalking(pivot, angle, translation, time, done);
    }

    private Transform FindOrigin(StoryScreenPlay screenPlay)
    {
        switch (screenPlay.Origin)
        {
            case StoryScreenPlay.EWalkOrigin.LOCATABLE:
                return GLocatableManager.Exist ? GLocatableManager.G.FindAllLocatable(screenPlay.OriginName) : null;
            case StoryScreenPlay.EWalkOrigin.OBJECT:
                GameObject obj = GameObject.Find(screenPlay.OriginName);
                return obj ? obj.transform : null;
            case StoryScreenPlay.EWalkOrigin.STAGE:
                return GStageDirector.Exist && GStageDirector.G.ActiveStage ? GStageDirector.G.ActiveStage.transform : null;
            case StoryScreenPlay.EWalkOrigin.CURRENT:
                return m_ShootLocation;
            default:
                return null;
        }
    }
    #endregion
}
