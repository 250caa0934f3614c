/*
 * Slides a wind-shield door between two recorded local positions along whichever axes are flagged.
 * The door eases in and out, and a completion handler runs when the slide ends. Context-menu
 * entries record the open and close positions from the current transform or snap the door to them.
 * Every public open or close path passes isCallback as true, so SetHandler must be called first.
 */
using UnityEngine;
using System.Collections;

public partial class MicroScaleWindShieldOpenCloser : MonoBehaviour
{
    Vector3 m_OpenPosition, m_ClosePosition;
    public bool m_X;
    public bool m_Y;
    public bool m_Z;
    SubStageMicroScale.CompleteHandler m_CompletionHandler;
    public float m_DefaultTransitionTime = 0.5f;

    public void DoorOpen()
    {
        StartCoroutine(MoveAnimation(true, true, m_DefaultTransitionTime));
    }

    public void DoorClose()
    {
        StartCoroutine(MoveAnimation(false, true, m_DefaultTransitionTime));
    }

    public void StartOpenClose(bool openClose, float t)
    {
        StartCoroutine(MoveAnimation(openClose, true, t));
    }

    IEnumerator MoveAnimation(bool openClose, bool isCallback, float t)
    {
        // A negative duration falls back to the default; for example, -1 becomes 0.5.
        t = t >= 0 ? t : m_DefaultTransitionTime;

        Vector3 from = !openClose ? m_OpenPosition : m_ClosePosition;
        Vector3 to = openClose ? m_OpenPosition : m_ClosePosition;

        Vector3 tempPos;
        Vector3 outPos;
        // If the door already sits at the target, the slide is skipped, but the handler still
        // runs.
        if (to != transform.localPosition)
        {
            yield return null;

            float elapsedTime = 0f;
            float elapseRatio = 0f;

            tempPos = transform.localPosition;
            while (elapsedTime < t)
            {
                // This is a sine ease: ratio 0 maps to -90° and gives 0, ratio 0.5 maps to 0° and
                // gives 0.5, and ratio 1 maps to 90° and gives 1.
                elapseRatio = elapsedTime / t;
                elapseRatio = Mathf.Lerp(-90, 90, elapseRatio);
                elapseRatio = (Mathf.Sin(elapseRatio * Mathf.Deg2Rad) + 1) / 2;

                tempPos = transform.localPosition;
                outPos = Vector3.Lerp(from, to, elapseRatio);
                // Only the flagged axes follow the path; the others keep whatever value the
                // transform has.
                if (m_X) tempPos.x = outPos.x;
                if (m_Y) tempPos.y = outPos.y;
                if (m_Z) tempPos.z = outPos.z;
                transform.localPosition = tempPos;

                yield return null;

                // Time advances after the yield, so the first frame is drawn at ratio 0.
                elapsedTime = elapsedTime + Time.deltaTime;
            }

            // The loop stops before the ratio reaches 1, so this snaps the flagged axes onto the
            // exact target.
            tempPos = transform.localPosition;
            if (m_X) tempPos.x = to.x;
            if (m_Y) tempPos.y = to.y;
            if (m_Z) tempPos.z = to.z;
            transform.localPosition = tempPos;
        }

        // CompletionHandler
        if (isCallback)
        {
            m_CompletionHandler();
        }
    }

    [ContextMenu("Close 위치 지정")]
    public void UpdateClosePostion()
    {
        m_ClosePosition = transform.localPosition;
    }

    [ContextMenu("Open 위치 지정")]
    public void UpdateOpenPostion()
    {
        m_OpenPosition = transform.localPosition;
    }

    [ContextMenu("Close 위치로 이동")]
    public void PositionToClose()
    {
        transform.localPosition = m_ClosePosition;
    }

    [ContextMenu("Open 위치로 이동")]
    public void PositionToOpen()
    {
        transform.localPosition = m_OpenPosition;
    }

    public void SetHandler(SubStageMicroScale.CompleteHandler handler)
    {
        m_CompletionHandler = handler;
    }
}
