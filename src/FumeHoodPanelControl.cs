/*
 * When the panel is enabled, this sends the hotplate model back to its origin if it is currently
 * enlarged. It then resets the fume hood model and starts moving it to the center. Both moves go
 * through the ToolModelControl component on each model, so every assigned object needs one.
 */
using UnityEngine;

public class FumeHoodPanelControl : MonoBehaviour
{
    public GameObject m_HotplateModelObj = null;

    public GameObject m_FumeHoodModelObj = null;

    // Start is called before the first frame update
    void Start()
    {

    }

    void OnEnable()
    {
        HotplateModelMoveOriginPosition();

        FumeHoodMoveConter();
    }

    void HotplateModelMoveOriginPosition()
    {
        if (m_HotplateModelObj)
        {
            // Only an exact x scale of 1.5 counts as the enlarged state; any other value skips the
            // return move.
            if (m_HotplateModelObj.transform.localScale.x == 1.5f)
            {
                ModelMoveScaleControl(m_HotplateModelObj, false);
            }
        }
    }

    void FumeHoodMoveConter()
    {
        if (m_FumeHoodModelObj)
        {
            // The reset runs before StartMoveScaler, so the center move begins from whatever state
            // InitModel and HideModelControl leave.
            InitFumeHoodModel();

            ModelMoveScaleControl(m_FumeHoodModelObj, true);
        }
    }

    void InitFumeHoodModel()
    {
        if (m_FumeHoodModelObj)
        {
            ToolModelControl toolModelControl = m_FumeHoodModelObj.GetComponent<ToolModelControl>();
            toolModelControl.InitModel(true);
            toolModelControl.HideModelControl(false);
        }
    }

    void ModelMoveScaleControl(GameObject obj, bool isCenter)
    {
        ToolModelControl toolModelControl = obj.GetComponent<ToolModelControl>();
        toolModelControl.StartMoveScaler(isCenter);
    }
}
