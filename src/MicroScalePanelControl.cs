/*
 * On enable, this sends the digital pipet and hotplate models back to their origins if either sits
 * at x scale 1.5. It then resets the micro scale model and moves it to the center. Each move is
 * delegated to the ToolModelControl on that model.
 */
using UnityEngine;

public class MicroScalePanelControl : MonoBehaviour
{
    public GameObject m_DigitalPipetModelObj = null;

    public GameObject m_MicroScaleModelObj = null;

    public GameObject m_HotplateModelObj = null;

    // Start is called before the first frame update
    void Start()
    {

    }

    void OnEnable()
    {
        DigitalPipetModelMoveOriginPosition();

        HotplateModelMoveOriginPosition();

        MicroScaleMoveConter();
    }

    void DigitalPipetModelMoveOriginPosition()
    {
        if (m_DigitalPipetModelObj)
        {
            // An exact x scale of 1.5 is what triggers the return; other values leave the pipet
            // alone.
            if (m_DigitalPipetModelObj.transform.localScale.x == 1.5f)
            {
                ModelMoveScaleControl(m_DigitalPipetModelObj, false);
            }
        }
    }

    void HotplateModelMoveOriginPosition()
    {
        if (m_HotplateModelObj)
        {
            if (m_HotplateModelObj.transform.localScale.x == 1.5f)
            {
                ModelMoveScaleControl(m_HotplateModelObj, false);
            }
        }
    }

    void MicroScaleMoveConter()
    {
        if (m_MicroScaleModelObj)
        {
            // Reset comes before the move, as on the other panels, so the micro scale starts
            // centering from its initialized state.
            InitMicroScaleModel();

            ModelMoveScaleControl(m_MicroScaleModelObj, true);
        }
    }

    void InitMicroScaleModel()
    {
        if (m_MicroScaleModelObj)
        {
            ToolModelControl toolModelControl = m_MicroScaleModelObj.GetComponent<ToolModelControl>();
            toolModelControl.InitModel(true);
            toolModelControl.HideModelControl(false);
        }
    }

    /// <summary>
    /// The isCenter flag goes straight to StartMoveScaler: true for centering, false for the return
    /// to origin.
    /// </summary>
    void ModelMoveScaleControl(GameObject obj, bool isCenter)
    {
        ToolModelControl toolModelControl = obj.GetComponent<ToolModelControl>();
        toolModelControl.StartMoveScaler(isCenter);
    }
}
