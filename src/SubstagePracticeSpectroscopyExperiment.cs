using UnityEngine;
using UnityEngine.UI;

public partial class SubstagePracticeSpectroscopyExperiment : MonoBehaviour {

	#region Private Properties
	/// <summary>
	/// These properties only read and write their backing fields. A setter runs no check and raises
	/// no event, so any display that depends on a value has to be refreshed by the code that
	/// changes it.
	/// </summary>
	private bool CheckB
	{
		get{
			return m_CheckB;
		}
		set{
			m_CheckB = value;
		}
	}
	private bool Check1
	{
		get{
			return m_Check1;
		}
		set{
			m_Check1 = value;
		}
	}
	private bool Check2
	{
		get{
			return m_Check2;
		}
		set{
			m_Check2 = value;
		}
	}
	private bool Check3
	{
		get{
			return m_Check3;
		}
		set{
			m_Check3 = value;
		}
	}
	private bool Check4
	{
		get{
			return m_Check4;
		}
		set{
			m_Check4 = value;
		}
	}
	private bool Check5
	{
		get{
			return m_Check5;
		}
		set{
			m_Check5 = value;
		}
	}
	private bool Check6
	{
		get{
			return m_Check6;
		}
		set{
			m_Check6 = value;
		}
	}
	private bool Check7
	{
		get{
			return m_Check7;
		}
		set{
			m_Check7 = value;
		}
	}
	/// <summary>
	/// Changing this flag does not show or hide anything by itself.
	/// </summary>
	private bool ShowIndicate
	{
		get{
			return m_ShowIndicate;
		}
		set{
			m_ShowIndicate = value;
		}
	}
	/// <summary>
	/// Each cuvette has its own independent flag. Nothing here stops several cuvettes from being
	/// marked as mounted at once.
	/// </summary>
	private bool STDBlankCuvetteMountState
	{
		get{
			return m_STDBlankCuvetteMountState;
		}
		set{
			m_STDBlankCuvetteMountState = value;
		}
	}
	private bool STD5ppmCuvetteMountState
	{
		get{
			return m_STD5ppmCuvetteMountState;
		}
		set{
			m_STD5ppmCuvetteMountState = value;
		}
	}
	private bool STD10ppmCuvetteMountState
	{
		get{
			return m_STD10ppmCuvetteMountState;
		}
		set{
			m_STD10ppmCuvetteMountState = value;
		}
	}
	private bool STD15ppmCuvetteMountState
	{
		get{
			return m_STD15ppmCuvetteMountState;
		}
		set{
			m_STD15ppmCuvetteMountState = value;
		}
	}
	private bool SampleCuvetteMountState
	{
		get{
			return m_SampleCuvetteMountState;
		}
		set{
			m_SampleCuvetteMountState = value;
		}
	}
	#endregion

	#region Unity Methods
	// Use this for initialization
	void Start () {
	
	}
	#endregion


}
