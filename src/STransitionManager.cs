/*
 * Holds transition settings on a singleton: device type, story type, starting story index and next
 * scene name, each exposed through a simple property.
 */
using UnityEngine;

public class STransitionManager : Singleton<STransitionManager>  {
	public DeviceType m_DeviceType;

	[ReadOnly(false)]
	public StoryType m_StoryType = StoryType.NONE;
	public int m_StartingStoryIndex = -1;
	string m_NextScene;

	public int StartingStoryIndex {
		get { return m_StartingStoryIndex; }
		set { m_StartingStoryIndex = value; }
	}

	public StoryType ActiveStoryType {
		get { return m_StoryType; }
	}

	public DeviceType ActiveDeviceType {
		get {return m_DeviceType;}
	}

	public string NextScene {
		get { return m_NextScene; }
		set { m_NextScene = value; }
	}
}
