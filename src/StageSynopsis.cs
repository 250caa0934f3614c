/*
 * Defines a story stage that logs its lifecycle calls and, in PrepareStage, resets the camera and
 * toggles the listed objects before calling done. It also holds a slide-in for the model object.
 * ModelMoveAnimation records a start point 30 units to the right of the model's current local
 * position and an end point at that position. It then runs a coroutine that interpolates between
 * the two over m_DefaultTransitionTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public partial class StageSynopsis : StoryStage
{
    /// <summary>
    /// Written by ModelMoveAnimation and read each frame by MoveAnimation.
    /// </summary>
    Vector3 m_StartPos, m_EndPos;
    //Valvavo 파츠
    [SerializeField] public GameObject m_ValvavoUVModelObj = null;
    public Transform m_ValvavoUVModelCameraObj = null;

    [SerializeField] public GameObject[] m_UseObject = null;
    public GameObject[] m_UnUsedObject = null;

    [SerializeField] protected StageProps[] m_CustomProps;

    /// <summary>
    /// Shared between ModelMoveAnimation, which zeroes it before starting, and MoveAnimation, which
    /// advances it and zeroes it again on finishing.
    /// </summary>
    private float m_ElapsedTime = 0.0f;

    /// <summary>
    /// The slide length in seconds; it is also the divisor for the lerp factor, so 0 would divide
    /// by zero.
    /// </summary>
    public float m_DefaultTransitionTime = 5.0f;

    private const float DEFAULT_MAX_SCALE = 1.5f;           // 기본적인 효과 진행에 소모되는 시간( Scale 이동, Scale 변경)

    private float m_DurationTime = 0.0f;

    protected override void Activated()
    {
        Debug.Log(GetType().Name + " Activated");
    }

    protected override void Deactivated()
    {
        Debug.Log(GetType().Name + " Deactivated");
    }

    protected override void StoryboardChanged()
    {
        Debug.Log(GetType().Name + " StoryboardChanged");
    }

    protected override void InitializeStage(UnityAction done)
    {
        Debug.Log(GetType().Name + " InitializeStage");

        // 콜백 처리
        if (null != done)
        {
            done.Invoke();
        }
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");

        // 모델 초기화
        InitModel();

        // The camera is reset before the objects are toggled.
        InitCamera();

        foreach (GameObject obj in m_UseObject)
        {
            obj.SetActive(true);
        }

        foreach (GameObject obj in m_UnUsedObject)
        {
            obj.SetActive(false);
        }

        // 콜백 처리
        if (null != done)
        {
            done.Invoke();
        }
    }

    /// <summary>
    /// Deactivates the first m_Props entry matching each name; unmatched names are skipped.
    /// </summary>
    private void disableProps(string[] props)
    {
        List<string> unknown = new List<string>();
        foreach (string name in props)
        {
            foreach (StageProps p in m_Props)
            {
                if (p.PropsName == name)
                {
                    p.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

    protected override void ScreeningStage(string storyboard)
    {
        Debug.Log(GetType().Name + " ScreeningStage");
    }

    protected override void StopStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " StopStage");

        // 콜백 처리
        if (null != done)
        {
            done.Invoke();
        }

    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }

    /// <summary>
    /// Empty body, so the call in PrepareStage has no effect.
    /// </summary>
    private void InitModel()
    {
       
    }

    /// <summary>
    /// Returns the camera to local position zero, rotation zero and scale one when assigned.
    /// </summary>
    private void InitCamera()
    {
        if (m_ValvavoUVModelCameraObj)
        {
            m_ValvavoUVModelCameraObj.transform.localPosition = Vector3.zero;
            m_ValvavoUVModelCameraObj.transform.localEulerAngles = Vector3.zero;
            m_ValvavoUVModelCameraObj.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Example: a model at local x 10 gets a start x of 40 and an end x of 10, so it slides 30
    /// units left back to where it began. The model is not moved here; the coroutine's first frame
    /// places it near the start point.
    /// </summary>
    private void ModelMoveAnimation()
    {
        if (m_ValvavoUVModelObj)
        {
            m_StartPos = m_ValvavoUVModelObj.transform.localPosition;
            m_StartPos.x = m_StartPos.x + 30.0f;

            m_EndPos = m_ValvavoUVModelObj.transform.localPosition;

            m_ElapsedTime = 0f;   // 이동 Worker 초기화

            StartCoroutine(MoveAnimation(true));
        }
    }

    IEnumerator MoveAnimation(bool isCenter)
    {
        // Each frame adds deltaTime and lerps. With the default 5 seconds, at 2.5 s the factor is
        // 0.5 and the model sits 15 units right of its end point. Vector3.Lerp clamps a factor
        // above 1.
        while (m_ElapsedTime <= m_DefaultTransitionTime)
        {
            m_ElapsedTime += Time.deltaTime;

            m_ValvavoUVModelObj.transform.localPosition = Vector3.Lerp(m_StartPos, m_EndPos, m_ElapsedTime / m_DefaultTransitionTime);

            yield return null;
        }

        // Snapping to the exact end point removes the remaining frame-step error, and zeroing the
        // timer readies it for the next run.
        m_ValvavoUVModelObj.transform.localPosition = m_EndPos;
        m_ElapsedTime = 0f;
    }
}
