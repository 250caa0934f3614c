/*
 * Colours a UI Text by pointer state. It tracks whether the pointer is over the object and whether
 * it is pressed, then picks Normal, Highlighted or Pressed from that pair on each enter, exit,
 * down and up event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class EventTriggerTextColor : MonoBehaviour, IPointerEnterHandler , IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
{
	public Color Normal, Highlighted, Pressed, Disabled;
	public Text TargetText;

	bool pressed;
	bool entered;

	public EventTriggerTextColor()
	{
		Normal = Color.white;
		Highlighted = Color.white;
		Pressed = Color.white;
		Disabled = Color.white;
	}

	// Use this for initialization
	void Start()
	{
		// Falls back to the first Text in the children when none is assigned.
		if(!TargetText)
			TargetText = GetComponentInChildren<Text>();
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		entered = true;

		// null : 하위 이미지를 쏴주었을 때.
		// gameObject : 하위 이미지에서 상위 이미지로 복귀 했을 때.
		if(eventData.pointerPress != null && eventData.pointerPress != gameObject)
			return;

		TargetText.color = pressed ? Pressed : Highlighted;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		entered = false;
		TargetText.color = pressed ? Highlighted : Normal;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		pressed = true;

		// Only pointer id -1, the left mouse button, recolours the text; other buttons and touches
		// only update the flag.
		if(eventData.pointerId != (-1))
			return;

		TargetText.color = entered ? Pressed : Highlighted;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		pressed = false;

		if(eventData.pointerId != (-1))
			return;

		TargetText.color = entered ? Highlighted : Normal;
	}
}
