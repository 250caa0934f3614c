/*
 * Whenever the panel is enabled, this resets the assigned camera object's local rotation to zero.
 */
using UnityEngine;

public class PrinciplePanelControl : MonoBehaviour
{
    public GameObject m_UVModelCameraObj = null;

    void OnEnable()
    {
        if (m_UVModelCameraObj)
        {
            m_UVModelCameraObj.transform.localEulerAngles = Vector3.zero;
        }
    }
}
