using UnityEngine;

/// <summary>
/// 마우스의 이동 값에 따라서 Object를 회전시킬 수 있도록 하는 Script
/// Object에 붙여서 사용하면 되고, X, Y 축 회전 각도는 필요하면 변수를 받아서 외부에서 처리해도 되고, 아니면 그냥 인스펙터상에서 수정해서 테스트 하면 됨
/// </summary>
public class ObjectRotateControl : MonoBehaviour
{
    /// <summary>
    /// Mouse Input을 받아서 회전을함
    /// </summary>
    float m_XRotation;
    /// <summary>
    /// Pending rotation amounts built up from mouse movement and eased back toward zero in Update.
    /// </summary>
    float m_YRotation;

    /// <summary>
    /// Object가 이동할때 그 방향을 계산해 주기 위해서 만듬
    /// </summary>
    GameObject m_CalcObj;

    /// <summary>
    /// 회전 Limit 설정값
    /// </summary>
    [Header("[상하 회전 제한]")]
    public bool UseRotateLimit = true;                   // 상하, 좌우 회전 제한 사용 유무
    /// <summary>
    /// Update always turns and limits around z; this flag and UseRotateLimit are not read in this
    /// class.
    /// </summary>
    public bool ZAxisRotate = true;                     // 회전시 Z축을 중심으로 할지 여부
    public float ZMinLimit = -90f, ZMaxLimit = 90f;                   // 수직각에 대한 회전 제한 -> 윗뚜껑은 z축 기준 30이 가장 적합함

    /// <summary>
    /// Fraction of the pending rotation removed each frame; 0 would keep the rotation going and
    /// never stop.
    /// </summary>
    [Range(0, 1)][SerializeField] float _lerpRate = 0.15f;

    /// <summary>
    /// The handler is added here and never removed, so InputManager keeps a reference after this
    /// object is destroyed.
    /// </summary>
    void Start()
    {
        InputManager.MouseMoved += Rotate;
    }

    private void Update()
    {
        m_XRotation = Mathf.Lerp(m_XRotation, 0, _lerpRate);
        m_YRotation = Mathf.Lerp(m_YRotation, 0, _lerpRate);

        // 광원 싱글이든 GCS_F05_IR_Demo_Single 스테이지는 Z축 이외로 회전을 사용하지 않음
        transform.eulerAngles += new Vector3(0, m_XRotation, m_YRotation);

        // 오브젝트 게임 object 상 하 회전 제한 코드
        Vector3 cobjRotationAngle = transform.eulerAngles;
        // eulerAngles reads back in 0..360, so a negative tilt shows up as a value near 360 until
        // ClampAngle maps it back into -180..180.
        if (cobjRotationAngle.z < ZMinLimit || cobjRotationAngle.z > ZMaxLimit)
        {
            float newVertAngle = ClampAngle(cobjRotationAngle.z, ZMinLimit, ZMaxLimit);
            transform.eulerAngles = new Vector3(cobjRotationAngle.x, cobjRotationAngle.y, newVertAngle);
        }
    }

    
    /// <summary>
    /// 마우스를 통해서 x, y 이동값을 전달
    /// </summary>
    /// <param name="xMovement"></param>
    /// <param name="yMovement"></param>
    void Rotate(float xMovement, float yMovement)
    {
        // Subtracted, so this object turns the opposite way to ObjectController for the same mouse
        // movement.
        m_XRotation -= xMovement;
        m_YRotation -= yMovement;
    }

    /// <summary>
    /// 각도 제한 계산
    /// </summary>
    /// <param name="angle"></param>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    float ClampAngle(float angle, float min, float max)
    {
        // Wraps one turn into -180..180 so the signed limits can be compared; ClampAngle then
        // clamps the result.
        if (angle < -180f)
            angle += 360f;
        if (angle > 180f)
            angle -= 360f;
        return Mathf.Clamp(angle, min, max);
    }

}
