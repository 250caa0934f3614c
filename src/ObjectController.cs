using UnityEngine;

/// <summary>
/// 광원 스테이지 전용 코드
/// Vector3 이동에 대한 부분을 체크/참고 하지 않고 무조건 회전함. -> 안그러면 자꾸 회전시 이상해진다. 이동은 경우에 따라 다르기에...
/// </summary>
public class ObjectController : MonoBehaviour
{
        
    /// <summary>
    /// Fraction of the pending rotation removed each frame; Start replaces 0 with 0.15, so 0 in the
    /// inspector means the default.
    /// </summary>
    [Range(0, 1)][SerializeField] float _lerpRate;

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
    /// The limits apply to the z angle when ZAxisRotate is set, otherwise to the x angle.
    /// </summary>
    [Header("[상하 회전 제한]")]
    public bool UseRotateLimit = true;                   // 상하, 좌우 회전 제한 사용 유무
    public bool ZAxisRotate = true;                     // 회전시 Z축을 중심으로 할지 여부
    public float ZMinLimit = -90f, ZMaxLimit = 90f;                   // Z축 상하 회전 제한 

    /// <summary>
    /// The handler is added here and never removed, so InputManager keeps a reference after this
    /// object is destroyed.
    /// </summary>
    void Start()
    {
        InputManager.MouseMoved += Rotate;
        // 빈 Object 생성

        m_CalcObj = new GameObject();

        // Rate 값을 입력하지 않았다면 자동으로 기본값을 지정해 준다
        if (_lerpRate == 0) _lerpRate = 0.15f;
    }

    /// <summary>
    /// Easing toward zero makes a mouse flick keep turning the object for a few frames and then
    /// stop, e.g. with rate 0.15 a value of 10 becomes 8.5, then about 7.2.
    /// </summary>
    private void Update()
    {
        m_XRotation = Mathf.Lerp(m_XRotation, 0, _lerpRate);
        m_YRotation = Mathf.Lerp(m_YRotation, 0, _lerpRate);

        // 광원 싱글이든 GCS_F05_IR_Demo_Single 스테이지는 Z축 이외로 회전을 사용하지 않음
        if(ZAxisRotate)
            transform.eulerAngles += new Vector3(0, m_XRotation, m_YRotation );
        else
            transform.eulerAngles += new Vector3(-m_YRotation, m_XRotation, 0);

        // 오브젝트 게임 object 상 하 회전 제한 코드
        Vector3 cobjRotationAngle = transform.eulerAngles;
        // eulerAngles reads back in 0..360, so an angle below the minimum shows up as a large
        // value such as 350; ClampAngle maps it back into -180..180 before clamping.
        if (UseRotateLimit)
        {
            if (ZAxisRotate)
            {
                if (cobjRotationAngle.z < ZMinLimit || cobjRotationAngle.z > ZMaxLimit)
                {
                    // Example: z 350 becomes -10, which is inside -90..90, so it is written back
                    // as -10 and not forced up to 90.
                    float newVertAngle = ClampAngle(cobjRotationAngle.z, ZMinLimit, ZMaxLimit);
                    transform.eulerAngles = new Vector3(cobjRotationAngle.x, cobjRotationAngle.y, newVertAngle);
                }
            }
            else
            {
                if (cobjRotationAngle.x < ZMinLimit || cobjRotationAngle.x > ZMaxLimit)
                {
                    float newVertAngle = ClampAngle(cobjRotationAngle.x, ZMinLimit, ZMaxLimit);
                    transform.eulerAngles = new Vector3(newVertAngle, cobjRotationAngle.y, cobjRotationAngle.z);
                }
            }
        }
    }

    
    /// <summary>
    /// 마우스를 통해서 x, y 이동값을 전달
    /// </summary>
    /// <param name="xMovement"></param>
    /// <param name="yMovement"></param>
    void Rotate(float xMovement, float yMovement)
    {
        m_XRotation += xMovement;
        m_YRotation += yMovement;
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
        // Wraps one turn into -180..180 so the limits can be given as signed angles; a value more
        // than one turn outside that range is not fully wrapped.
        if (angle < -180f)
            angle += 360f;
        if (angle > 180f)
            angle -= 360f;
        return Mathf.Clamp(angle, min, max);
    }

}
