/*
 * When a DigitalPipetPanelControl panel is enabled, it sends the beaker and micro-scale models
 * back to their original placement if they are enlarged. It then resets the digital pipette model
 * and moves it to the centre. Every move goes through the model's
 * ToolModelControl.StartMoveScaler, where true means centre and false means origin.
 * BeakerPanelControl has the mirror-image steps for the beaker. ElementPanelControl resets its
 * model camera's local rotation each time it is enabled.
 */
using UnityEngine;
using NAsoft_EasyFlow;

public class BeakerPanelControl : MonoBehaviour
{
    public GameObject m_UVPanelObj;
    public GameObject m_BeakerModelObj;
    public GameObject m_DigitalPipetModelObj;

    // Start is called before the first frame update
    void Start() { }
    
    private void OnEnable() {
    }

    private void DigitalPipetModelMoveOriginPosition()
    {
        if (m_DigitalPipetModelObj)
        {
            // The only sign read here that the model is in its enlarged, centred state is a local
            // X scale of exactly 1.5; at any other scale the model is left where it is.
            if (m_DigitalPipetModelObj.transform.localScale.x == 1.5f)
            {
                ModelMoveScaleControl(m_DigitalPipetModelObj, false);
            }
        }
    }
    private void BeakerModelMoveCenter()
    {
        if (m_BeakerModelObj)
        {
            InitBeakerModel();
            ModelMoveScaleControl(m_BeakerModelObj, true);
        }
    }

    private void InitBeakerModel()
    {
        if (m_BeakerModelObj)
        {
            ToolModelControl beakerInit = m_BeakerModelObj.GetComponent<ToolModelControl>();
            beakerInit.InitModel(true);
            beakerInit.HideModelControl(false);
        }
    }

    // 스케일 조정 중 마우스 인터렉션 방지
    private void ModelMoveScaleControl(GameObject obj, bool isCenter)
    {
        ToolModelControl toolScale = obj.GetComponent<ToolModelControl>();
        toolScale.StartMoveScaler(isCenter);
    }
}

public class DigitalPipetPanelControl : MonoBehaviour
{

    // Start is called before the first frame update
    void Start() { }

    private void OnEnable()
    {
        // The other tools go back before the pipette is centred, so that on entering this panel
        // only the pipette is left enlarged.
        BeakerModelMoveOriginPosition();
        MicroScaleModelMoveOriginPosition();
        DigitalPipetMoveConter();
    }
    private void BeakerModelMoveOriginPosition()
    {
        if (m_BeakerModelObj)
        {
            if (m_BeakerModelObj.transform.localScale.x == 1.5f)
            {
                ModelMoveScaleControl(m_BeakerModelObj, false);
            }
        }
    }

    private void MicroScaleModelMoveOriginPosition()
    {
        if (m_MicroScaleModelObj)
        {
            if (m_MicroScaleModelObj.transform.localScale.x == 1.5f)
            {
                ModelMoveScaleControl(m_MicroScaleModelObj, false);
            }
        }
    }
    private void DigitalPipetMoveConter()
    {
        if (m_DigitalPipetModelObj)
        {
            // The model is reinitialised and its control shown (HideModelControl(false)) before
            // the move begins, so it starts the move from its initial state.
            InitDigitalPipetModel();
            ModelMoveScaleControl(m_DigitalPipetModelObj, true);
        }
    }

    private void InitDigitalPipetModel()
    {
        if (m_DigitalPipetModelObj)
        {
            ToolModelControl digitalPipetInit = m_DigitalPipetModelObj.GetComponent<ToolModelControl>();
            digitalPipetInit.InitModel(true);
            digitalPipetInit.HideModelControl(false);
        }
    }

    // 스케일 조정 중 마우스 인터렉션 방지
    private void ModelMoveScaleControl(GameObject obj, bool isCenter)
    {
        // GetComponent returns null when the object has no ToolModelControl, and the next call
        // would then throw.
        ToolModelControl toolScale = obj.GetComponent<ToolModelControl>();
        toolScale.StartMoveScaler(isCenter);
    }

    public GameObject m_UVPanelObj;
    public GameObject m_BeakerModelObj;
    public GameObject m_DigitalPipetModelObj;
    public GameObject m_MicroScaleModelObj;
}

public class ElementPanelControl : MonoBehaviour
{
    private void OnEnable()
    {
        if (m_UVModelCameraObj)
        {
            // Zeroing localEulerAngles removes any rotation left over from the last time the panel
            // was open.
            m_UVModelCameraObj.transform.localEulerAngles = Vector3.zero;
        }
    }

    public GameObject m_UVModelCameraObj;
}
