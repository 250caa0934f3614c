/*
 * Moves the selected object to a fixed slot chosen by its name and points the camera at the
 * "ReferenceMaterials" location. StartMoveTo looks up the selected object in FindManager, maps
 * three known names to indices in ObjectLocationControl.posList and runs an arc coroutine. The
 * objects table in ObjectLocationControl is rewritten only after the object arrives. The Init,
 * DoMove and StartMove entry points all end in StartDoMove, which hands the location to
 * GCameraDirector in look-at mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ReferenceMaterials : MonoBehaviour
{
    public int m_Count;
    public GameObject[] m_Objectlist;

    public GameObject m_Object;
    private int[] m_Index;

    public float m_DefaultTransitionTime = 0.5f;

    private void Start()
    {
        m_Count = m_Objectlist.Length;
        m_Index = new int[m_Count];
    }

    public void Init()
    {
        Init(m_DefaultTransitionTime, null);
    }

    public void Init(float t, UnityAction doneAction)
    {
        StartDoMove(t, doneAction);
    }

    public void StartObjectMoveTo()
    {
        StartMoveTo(m_DefaultTransitionTime, null);
    }

    public void StartMoveTo(float t, UnityAction doneAction)
    {
        //FindManager클래스에서 선택된 오브젝트를 찾음
        m_Object = SingleSceneObject<FindManager>.G.GetSelectGameObject();

        // Any other name starts no move and never calls doneAction.
        switch (m_Object.name)
        {
            case "Beaker1000ml":
                StartCoroutine(MoveTo(m_Object, SingleSceneObject<ObjectLocationControl>.G.posList[17], t, doneAction));
                break;
            case "Dish":
                StartCoroutine(MoveTo(m_Object, SingleSceneObject<ObjectLocationControl>.G.posList[34], t, doneAction));
                break;
            case "Potassium":
                StartCoroutine(MoveTo(m_Object, SingleSceneObject<ObjectLocationControl>.G.posList[20], t, doneAction));
                break;
        }
    }

    IEnumerator MoveTo(GameObject m_obj, Vector3 endPos, float elapse, UnityAction doneAction)
    {
        float ElapsedTime = 0;
        // The start is captured when the coroutine begins, so the path runs from wherever the
        // object stands at that moment.
        Vector3 startPos = m_obj.transform.position;

        while (ElapsedTime <= elapse)
        {
            // Same offset-centre slerp as ObjectMover.MoveTo; Vector3.Slerp clamps the fraction,
            // so the last frame lands exactly on endPos.
            var center = (startPos + endPos) * 0.5f;
            center -= new Vector3(1f, 1f, 1f);

            var riseRelCenter = startPos - center;
            var setRelCenter = endPos - center;

            ElapsedTime += Time.deltaTime;

            var fracComplete = ElapsedTime / elapse;
            m_obj.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);

            //이동
            m_obj.transform.position += center;

            yield return null;
        }

        // The table changes only once the move is done: each case clears one fixed entry and
        // writes the name at the index the object was moved to.
        switch (m_obj.name)
        {
            case "Beaker1000ml":
                SingleSceneObject<ObjectLocationControl>.G.objects[45] = string.Empty;
                SingleSceneObject<ObjectLocationControl>.G.objects[17] = m_obj.name;
                break;
            case "Dish":
                SingleSceneObject<ObjectLocationControl>.G.objects[47] = string.Empty;
                SingleSceneObject<ObjectLocationControl>.G.objects[34] = m_obj.name;
                break;
            case "Potassium":
                SingleSceneObject<ObjectLocationControl>.G.objects[46] = string.Empty;
                SingleSceneObject<ObjectLocationControl>.G.objects[20] = m_obj.name;
                break;
        }

        if (doneAction != null)
            doneAction();
    }

    public void DoMove()
    {
        Init();

        // Init() already calls StartDoMove with the default time, so DoMove requests the camera
        // move twice in a row.
        StartDoMove(true);
    }

    /// <summary>
    /// Whatever the flag, this forwards with the default time and no callback.
    /// </summary>
    public void StartDoMove(bool showHide)
    {
        StartDoMove(m_DefaultTransitionTime, null);
    }

    
    public void StartMove(float t, UnityAction doneAction)
    {
        Init();

        StartDoMove(t, doneAction);
    }

    public void StartDoMove(float t, UnityAction doneAction)
    {
        Transform tr = SingleSceneObject<GLocatableManager>.G.FindAllLocatable("ReferenceMaterials");

        // If the location or the camera director is missing, it returns without calling
        // doneAction.
        if (tr == null)
        {
            return;
        }

        GCameraDirector cameraDirector = SingleSceneObject<GCameraDirector>.G;

        if (cameraDirector == null)
        {
            return ;
        }
        cameraDirector.ShootLocation = tr;
        cameraDirector.SetMoveMode(MoveControlMode.LOOK_AT);

        // While the camera is already walking, only the target and mode change here and no new
        // move is requested.
        if (cameraDirector.ShootLocation && !cameraDirector.IsWalking)
        {
            cameraDirector.MoveToShootLocation(null);
        }

        // doneAction runs right after the request, not when the camera arrives, and t is not used.
        if (doneAction != null)
            doneAction();
    }
}
