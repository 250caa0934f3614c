/*
 * Whenever enabled, collects every child Scrollbar into m_Scrollbar and sets each value to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollbarValueControl : MonoBehaviour
{
	public Scrollbar[] m_Scrollbar;

	void OnEnable()
	{
		m_Scrollbar = this.gameObject.GetComponentsInChildren<Scrollbar>();
		foreach (Scrollbar item in m_Scrollbar)
		{
			item.value = 1f;
		}
	}
	
}
