/*
 * Per frame, while LiquidState is true and a distilled-water target object is set, Update hands
 * that object, the frame's elapsed time and the CompleteAnimateLiquidVolume callback to
 * LiquidVolumeControl. Start sets m_OpenPosition once.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public partial class SubstagePracticePreparationOfReferenceMaterials : MonoBehaviour
{
    private bool Hood3BlowerState
    {
        get
        {
            return m_Hood3BlowerState;
        }
        set
        {
            m_Hood3BlowerState = value;
        }
    }

    private bool HoodSwitchRotateState
    {
        get
        {
            return m_HoodSwitchRotateState;
        }
        set
        {
            m_HoodSwitchRotateState = value;
        }
    }
    #region VR互動功能程式碼
    //===VR互動功能程式碼===
    private void Start()
    {
        // Only Y carries FILL_BEAKER250_TARGET25_LEVEL; X and Z stay zero.
        m_OpenPosition = new Vector3(0f, FILL_BEAKER250_TARGET25_LEVEL, 0f);
    }

    private void Update()
    {
        if (LiquidState)
        {
            // With no target assigned, the frame is skipped even while LiquidState is true.
            if (m_CurrentDistilledWaterInObj != null)
            {
                LiquidVolumeControl(m_CurrentDistilledWaterInObj, Time.deltaTime, CompleteAnimateLiquidVolume);
            }
        }
    }
    #endregion //VR互動功能程式碼
}
