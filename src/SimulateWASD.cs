/*
 * Turns an on-screen button into a held key for FreeMoveAssistant: while the pointer is down,
 * Update forwards m_Key to RemoteKey every frame. It also mirrors the physical key on the button
 * image, switching to the button's pressed sprite on key down and back to the sprite captured in
 * Start on key up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SimulateWASD : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public FreeMoveAssistant m_MoveAssist;
    public KeyCode           m_Key;
    private bool             m_Pressed;
    /// <summary>
    /// Image sprite captured in Start so key-up can restore it; stays null when there is no Image.
    /// </summary>
    private Sprite           m_NormalSprite;
    
  /* ######################################################## */
	void Start ()
	{
		var img = GetComponent<Image>();
        if (img)
            m_NormalSprite = img.sprite;
	} //Start

  /* ######################################################## */
	void Update ()
	{
	    // Repeats every frame while the pointer stays down, so holding the button acts like
	    // holding the key until OnPointerUp clears the flag.
	    if (m_Pressed && m_MoveAssist)
	        m_MoveAssist.RemoteKey(m_Key);
	    
        if (Input.GetKeyDown(m_Key))
        {
            var btn = GetComponent<Button>();
            var img = GetComponent<Image>();
            if (btn && img)
                img.sprite = btn.spriteState.pressedSprite;
        }
	    if (Input.GetKeyUp(m_Key))
	    {
            var img = GetComponent<Image>();
            if (img)
                img.sprite = m_NormalSprite;
	    }
	} //Update

  /* ######################################################## */
	public void OnPointerDown(PointerEventData eventData)
	{
        m_Pressed = true;
	}

  /* ######################################################## */
    public void OnPointerUp(PointerEventData eventData)
    {
        m_Pressed = false;
    }

}
