/*
 * On enable, this returns the micro scale and fume hood models to their origins when either is at
 * x scale 1.5. It then resets the hotplate model and moves it to the center. The two return checks
 * run before the center move, and every move is started through the ToolModelControl on the given
 * object.
 */
using UnityEngine;

public class HotplatePanelControl : MonoBehaviour
{
    public GameObject m_MicroScaleModelObj = null;

    public GameObject m_HotplateModelObj = null;

    public GameObject m_FumeHoodModelObj = null;

    // Start is called before the first frame update
    void Start()
    {

    }

    void OnEnable()
    {
        MicroScaleModelMoveOriginPosition();

        // Both return moves are started before the hotplate begins its center move.
        FumeHoodModelMoveOriginPosition();

        HotplateMoveConter();
    }

    void MicroScaleModelMoveOriginPosition()
    {
        if (m_MicroScaleModelObj)
        {
            if (m_MicroScaleModelObj.transform.localScale.x == 1.5f)
            {
                ModelMoveScaleControl(m_MicroScaleModelObj, false);
            }
        }
    }

    void FumeHoodModelMoveOriginPosition()
    {
        // These logs trace how far the check gets: entry, the model being present along with its
        // current x scale, and the return move being started.
        Debug.Log(" ### FumeHoodModelMoveOriginPosition 111 ");
        if (m_FumeHoodModelObj)
        {
            Debug.Log(" ### FumeHoodModelMoveOriginPosition 222 m_FumeHoodModelObj.transform.localScale.x = " + m_FumeHoodModelObj.transform.localScale.x);
            // An exact float match is required, so a model at any scale other than 1.5 is left
            // where it is.
            if (m_FumeHoodModelObj.transform.localScale.x == 1.5f)
            {
                Debug.Log(" ### FumeHoodModelMoveOriginPosition 333 ");
                ModelMoveScaleControl(m_FumeHoodModelObj, false);
            }
        }
    }

    void HotplateMoveConter()
    {
        if (m_HotplateModelObj)
        {
            // Resetting comes first, so the center move starts from the state InitModel(true) and
            // HideModelControl(false) produce.
            InitHotplateModel();

            ModelMoveScaleControl(m_HotplateModelObj, true);
        }
    }

    void InitHotplateModel()
    {
        if (m_HotplateModelObj)
        {
            ToolModelControl toolModelControl = m_HotplateModelObj.GetComponent<ToolModelControl>();
            toolModelControl.InitModel(true);
            toolModelControl.HideModelControl(false);
        }
    }

    /// <summary>
    /// The ToolModelControl is looked up on each call, and every object passed in must carry one.
    /// True is passed for the model brought forward and false for models sent back.
    /// </summary>
    void ModelMoveScaleControl(GameObject obj, bool isCenter)
    {
        ToolModelControl toolModelControl = obj.GetComponent<ToolModelControl>();
        toolModelControl.StartMoveScaler(isCenter);
    }
}
