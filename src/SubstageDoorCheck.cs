/*
 * Runs a step in which the user opens a door. PrepareSubstage disables child mesh colliders on the
 * glassware and sample groups. OpenDoor highlights the door handle and attaches an
 * ObjectClickManager that points back here, and RotateDoor turns the handle's parent to 90 degrees
 * about y. When a rotation finishes, the message box closes, the click component and highlight are
 * removed, and the stored callback fires once; FinalizeSubstage re-enables the colliders and
 * rotates the door back to zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class SubstageDoorCheck : MonoBehaviour
{
    #region Public Members
    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_MainCameraObj;

    public GameObject m_DoorHandleObj;
    #endregion

    #region Private Members
    private UnityAction m_DoneAction;
    /// <summary>
    /// Seconds each door rotation runs.
    /// </summary>
    private const float MAX_ROTATION_INTERVAL = 3.0f;
    #endregion

    private void Start()
    {

    }

    private void Update()
    {

    }

    #region Public interfaces
    public void PrepareSubstage()
    {
        EnableExperimentalInstrument(false);
    }

    public void FinalizeSubstage(UnityAction done)
    {
        EnableExperimentalInstrument(true);
        // The closing rotation keeps running after done is invoked below, and its end still runs
        // CompleteAnimation.
        RotateDoor(m_DoorHandleObj, false);

        HighlightObj(m_DoorHandleObj, false);

        if (null != done)
            done();
    }

    public void OpenDoor()
    {
        HighlightObj(m_DoorHandleObj, true);

        ObjectClickManager objectClicker = m_DoorHandleObj.AddComponent<ObjectClickManager>();
        objectClicker.DoorCheckManageObj = this.gameObject;
    }

    /// <summary>
    /// Rotates the handle's parent, not the handle itself; opening also drops the highlight before
    /// the turn starts.
    /// </summary>
    public void RotateDoor(GameObject obj, bool opening)
    {
        GameObject parentObj = obj.transform.parent.gameObject;

        Vector3 destAngle = Vector3.zero;

        if (opening)
        {
            HighlightObj(obj, false);

            destAngle = new Vector3(0.0f, 90.0f, 0.0f);
        }
        else
            destAngle = new Vector3(0.0f, 0.0f, 0.0f);

        StartCoroutine(RotateDoor(obj, destAngle, opening, CompleteAnimation));
    }

    public void SetCallback(UnityAction done)
    {
        m_DoneAction = done;
    }

    /// <summary>
    /// Each frame lerps from the parent's current rotation toward the target with t = elapsed / 3
    /// s, so ever larger fractions of the remaining angle are covered; a frame at 1.5 s covers half
    /// of what is left. Once elapsed passes 3 s, t is clamped to 1 and the door lands exactly on
    /// the target. The coroutine finishes by calling CompleteAnimation.
    /// </summary>
    private IEnumerator RotateDoor(GameObject obj, Vector3 destAngle, bool opening, System.Action<GameObject> callback)
    {
        float elapsedTime = 0f;
        GameObject parentObj = obj.transform.parent.gameObject;

        while (elapsedTime <= MAX_ROTATION_INTERVAL)
        {
            elapsedTime += Time.deltaTime;

            parentObj.transform.rotation = Quaternion.Lerp(parentObj.transform.rotation, Quaternion.Euler(destAngle), elapsedTime / MAX_ROTATION_INTERVAL);
            yield return null;
        }

        CompleteAnimation(obj);
    }
    #endregion

    #region Private Functions

    private void HighlightObj(GameObject obj, bool enable)
    {
        HighlightingSystem.Highlighter Highlight = obj.GetComponent<HighlightingSystem.Highlighter>();
        Highlight.enabled = enable ? true : false;
        Highlight.tween = enable ? true : false;
    }

    private void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> GlasswareGroupList = new List<GameObject>
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup,
            m_DishPipetteGroup
        };

        foreach (GameObject parentObj in GlasswareGroupList)
        {
            EnableObjectMeshCollider(parentObj, enable);
        }
    }

    private void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {
            GameObject obj = parentObj.transform.GetChild(i).gameObject;

            MeshCollider mesh = obj.GetComponent<MeshCollider>();
            if (mesh != null)
                mesh.enabled = enable;
        }
    }

    private void CompleteAnimation(GameObject obj)
    {
        MessageBoxController<GMessageBoxStory>.G.CloseMessage();
        DestroyImmediate(m_DoorHandleObj.GetComponent<ObjectClickManager>());

        HighlightObj(m_DoorHandleObj, false);

        CompleteAction();
    }

    /// <summary>
    /// Clears the callback after calling it, so it fires at most once per SetCallback.
    /// </summary>
    public void CompleteAction()
    {
        if(null != m_DoneAction)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }
    #endregion
}
