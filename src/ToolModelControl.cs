/*
 * Animates this model between its rest pose (origin, unit scale) and m_CenterObj's local pose with
 * a coroutine, capturing the current pose as the start. Leaving the center zeroes and disables the
 * ToolModelCameraController first. After the animation ends, m_HideObj is hidden on arrival or
 * shown again on return, and arriving re-enables that controller.
 */
using System.Collections;
using UnityEngine;

public partial class ToolModelControl : MonoBehaviour
{
    Vector3 m_StartPos, m_EndPos, m_StartScale, m_EndScale;
    public GameObject m_CameraObj;
    public GameObject m_CenterObj;
    public GameObject[] m_HideObj;

    /// <summary>
    /// Shared by any running MoveScaleAnimation and reset to zero only when one finishes.
    /// </summary>
    private float m_ElapsedTime;
    private const float DEFAULT_MAX_SCALE = 1.5f;
    private float m_DurationTime;
    public float m_DefaultTransitionTime = 1.5f;

    void OnDisable()
    {
        InitModel(false);
    }

    private void CameraController(bool isCenter)
    {
        if (m_CameraObj)
        {
            m_CameraObj.transform.localEulerAngles = Vector3.zero;
            var cont = m_CameraObj.GetComponent<ToolModelCameraController>();
            cont.enabled = isCenter;
        }
    }

    public void HideModelControl(bool isHide)
    {
        foreach(var obj in m_HideObj)
            obj.SetActive(!isHide);
    }

    /// <summary>
    /// With isShow false, as from OnDisable, the pose is reset but active state is left alone.
    /// </summary>
    public void InitModel(bool isShow = true)
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;

        if(isShow)
            gameObject.SetActive(isShow);
    }

    public void StartMoveScaler(bool isCenter)
    {
        if(isCenter == false)
        {
            m_StartScale = transform.localScale;
            m_StartPos = transform.localPosition;
            m_EndScale = Vector3.one;
            m_EndPos = Vector3.zero;
            CameraController(false);
            StartCoroutine(MoveScaleAnimation(isCenter));
        }
        else
        {
            m_StartScale = transform.localScale;
            m_StartPos = transform.localPosition;
            m_EndScale = m_CenterObj.transform.localScale;
            m_EndPos = m_CenterObj.transform.localPosition;
            StartCoroutine(MoveScaleAnimation(isCenter));
        }
    }

    /// <summary>
    /// The fraction is elapsed/duration. With 1.5 s and 0.5 s frames it runs 0.33, 0.67, 1.0, then
    /// 1.33, which Vector3.Lerp clamps to 1, before the exact target is set.
    /// </summary>
    IEnumerator MoveScaleAnimation(bool isCenter)
    {
        while(m_ElapsedTime <= m_DefaultTransitionTime)
        {
            m_ElapsedTime += Time.deltaTime;
            transform.localScale = Vector3.Lerp(m_StartScale, m_EndScale, m_ElapsedTime / m_DefaultTransitionTime);
            transform.localPosition = Vector3.Lerp(m_StartPos, m_EndPos, m_ElapsedTime / m_DefaultTransitionTime);

            yield return null;
        } 

        transform.localScale = m_EndScale;
        transform.localPosition = m_EndPos;
        m_ElapsedTime = 0f;
        HideModelControl(isCenter);

        if(isCenter)
            CameraController(isCenter);
    }
}
