using UnityEngine;

public partial class MoveScaleEffect : MonoBehaviour
{
    Vector3 m_StartPos, m_EndPos, m_StartScale, m_EndScale;
    // 재생 상태 읽기용
    private enum EffectState
    {
        READY,      // 초기 상태
        STARTED,    // Scale 효과가 시작된 상태
        FINISHED    // Scale 효과가 완료된 상태
    }

    private float m_ElapsedTime;       // Scale 효과 진행을 계산하기 위한 경과 시간 Worker
    /// <summary>
    /// Length of the move-and-scale animation in seconds.
    /// </summary>
    private const float MAX_SCALE_ANIMATION_TIME = 1.5f;   // Scale 효과 진행에 소모되는 최대 시간
    private Transform m_CurrentObjRT;                          // 아이템 Scale 조정을 위한 Transform
    private GameObject m_TempObj;
    private EffectState m_State = EffectState.READY;            // 재생 상태 Holder

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_State == EffectState.STARTED)
        {
            m_ElapsedTime += Time.deltaTime;
            // Progress is elapsed time over 1.5 s; at 0.75 s the position and scale are halfway
            // between start and end.
            if (m_ElapsedTime <= MAX_SCALE_ANIMATION_TIME)
            {
                m_CurrentObjRT.localScale = Vector3.Lerp(m_StartScale, m_EndScale, m_ElapsedTime / MAX_SCALE_ANIMATION_TIME);
                m_CurrentObjRT.localPosition = Vector3.Lerp(m_StartPos, m_EndPos, m_ElapsedTime / MAX_SCALE_ANIMATION_TIME);
            }
            else
            {
                // Past the duration the end values are set exactly, so the last frame's overshoot
                // never leaves the object short of its target.
                m_CurrentObjRT.localScale = m_EndScale;
                m_CurrentObjRT.localPosition = m_EndPos;
                m_State = EffectState.FINISHED;
                // The timer resets so a later Initialize starts from zero.
                m_ElapsedTime = 0f;
            }
        }
    }

    /// <summary>
    /// Scale 효과 재생(위치, 조정할 Scale)
    /// </summary>
    public void Initialize(Vector3 postion , Vector3 scale)
    {
        // Start values come from the current transform, so a new call mid-animation continues from
        // where the object stands.
        m_CurrentObjRT = gameObject.GetComponent<Transform>();

        m_StartScale = m_CurrentObjRT.localScale; //시작 Scale

        m_EndScale = scale;   //종료 Scale

        m_StartPos = m_CurrentObjRT.localPosition;   //시작 Position

        m_EndPos = postion;    //종료 Position

        this.transform.localPosition = m_StartPos;
        this.transform.localScale = m_StartScale;

        Debug.Log(" ### m_StartPos = " + m_StartPos + ", m_StartScale = " + m_StartScale);


        // Update drives the animation only while the state is STARTED.
        m_State = EffectState.STARTED;

        // Scale Worker 초기화
        m_ElapsedTime = 0f;

        Debug.Log("MissionItemScaleEffect - Initialize(state : " + m_State.ToString() + ")");
    }
}
