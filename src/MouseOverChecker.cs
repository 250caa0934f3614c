using UnityEngine;

public class MouseOverChecker : MonoBehaviour
{
	private bool m_MouseOver;
	private System.Action<bool> m_ActionCallback = null;
	
    /// <summary>
    /// Enter and over events are ignored while the pointer is over UI; an exit always clears the
    /// flag.
    /// </summary>
    void OnMouseEnter()
    {
		if( GCameraDirector.IsOverUIObject() )
			return;
		
		m_MouseOver = true;
		ProcessCallback(m_MouseOver);
    }

    void OnMouseOver()
    {
        if (GCameraDirector.IsOverUIObject())
            return;

        m_MouseOver = true;
		ProcessCallback(m_MouseOver);
    }

    void OnMouseExit()
    {
		m_MouseOver = false;
		ProcessCallback(m_MouseOver);
    }
	
	void ProcessCallback(bool over)
	{
		if(m_ActionCallback != null)
			m_ActionCallback(over);
	}
	
	/// <summary>
	/// Replaces any earlier callback; only one listener at a time.
	/// </summary>
	public void SetCallback(System.Action<bool> callback)
	{
		m_ActionCallback = callback;
	}
}
