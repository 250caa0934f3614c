/*
 * Hides m_Tooltip each time this object is enabled, so a tooltip left open does not reappear along
 * with the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 툴팁 컨트롤입니다.
/// </summary>
public class TooltipControl : MonoBehaviour
{
    public GameObject m_Tooltip;

    void OnEnable()
    {
        m_Tooltip.SetActive(false);
    }
}
