/*
 * Option enums for the EasyFlow namespace, each with explicit values starting at zero. They cover
 * a yes/no flag, texture playback, cover type, cover z-distance, click actions, link tools and
 * drag surfaces.
 */
using UnityEngine;

namespace NAsoft_EasyFlow
{
	public enum BOOL
	{
		No = 0,
		Yes = 1,
	}
	
	public enum TEXTURE_MODE
	{
		Once = 0,
		Loop = 1,
		Random = 2,
	}

	public enum COVER_MODE
	{
		Disabled = 0,
		NGUI = 1,
		Quad = 2,
		UGUI = 3,
	}
	public enum COVER_DISTANCE_Z_MODE
	{
		Disable = 0,
		Forward = 1,
		Backward = 2,
		Far = 3,
		Near = 4,
	}

	public enum CLICK_MODE
	{
		None = 0,
		MoveTo = 1,
		ClickCenter = 2,
		ClickAll = 3,
		MoveToAndClickCenter = 4,
		MoveToAndClickAll = 5,
		Custom = 6,
	}

	public enum LINK_MODE
	{
		Link = 0,
		OpenPresetTool = 1,
		OpenOptionTool = 2,
	}

	public enum DRAG_MODE
	{
		OnScreen = 0,
		OnCollider = 1,
	}
}
