/*
 * Defines a story stage that logs each lifecycle call and invokes completion callbacks. In
 * PrepareStage it resets the camera transform, then switches the listed objects on and off before
 * calling done. InitModel is called there but has an empty body.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
public class StageElement : StoryStage
{
    //Valvavo 파츠
    [SerializeField] public GameObject m_ValvavoUVModelObj = null;
    /// <summary>
    /// This transform is reset to its local identity each time the stage is prepared.
    /// </summary>
    public Transform m_ValvavoUVModelCameraObj = null;

    /// <summary>
    /// These arrays are iterated without null checks in PrepareStage, so both must be assigned.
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
            done.Invoke();
        }
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");

        // 모델 초기화
        InitModel();

        // The camera is reset before objects are toggled, so newly activated objects appear with
        // the camera already at its default pose.
        InitCamera();

        foreach (GameObject obj in m_UseObject)
        {
            obj.SetActive(true);
        }

        // Deactivation follows activation, so listing an object in both arrays leaves it off.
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
    /// For each name, sets inactive the first prop in m_Props with that PropsName; unmatched names
    /// do nothing.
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
            // A null done is skipped.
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
    /// The body is empty, so the call in PrepareStage currently does nothing.
    /// </summary>
    private void InitModel()
    {

    }

    /// <summary>
    /// Resets the camera to local position zero, rotation zero and scale one, relative to its
    /// parent, so each preparation starts from the same view. Nothing happens when the field is
    /// unassigned.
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
}
