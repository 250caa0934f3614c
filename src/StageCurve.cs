/*
 * Defines a story stage whose overrides mostly log and call back. PrepareStage turns on each
 * object in m_UseObject and turns off each object in m_UnUsedObject, then invokes done.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class StageCurve : StoryStage
{
    /// <summary>
    /// Both arrays are walked in PrepareStage without a null check, so both must be assigned.
    /// </summary>
    [SerializeField] public GameObject[] m_UseObject = null;
    public GameObject[] m_UnUsedObject = null;

    [SerializeField] protected StageProps[] m_CustomProps;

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
            // A null done is allowed and is skipped.
            done.Invoke();
        }
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");

        foreach (GameObject obj in m_UseObject)
        {
            obj.SetActive(true);
        }

        // This runs second, so an object in both lists is left inactive.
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
    /// Hides the first m_Props entry matching each given name; a name that matches nothing is
    /// skipped silently.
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
            // The callback fires right after the log, with nothing stopped first.
            done.Invoke();
        }

    }

    /// <summary>
    /// Returns null whatever name is asked for.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }
}
