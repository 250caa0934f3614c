/*
 * Tracks the player's current selection and a few shared values, and holds scene references that
 * are all public fields. Other scripts, such as the glassware controls, reach the single instance
 * through SingleSceneObject<FindManager>.G. SetSelectGameObject is the entry point: it ignores
 * button-like objects, redirects two dummy objects to a related object, stores the result, and
 * copies its name into the detail view name. Awake sizes the two ViewStatus arrays from the count
 * fields, so those counts must be set before the scene starts. The many HideInInspector
 * GameObject, Highlighter and LiquidVolume fields are assigned from outside this class.
 */
using UnityEngine;
using HighlightingSystem;
using LiquidVolumeFX;

/// <summary>
/// The generic base is given this class as its own type argument, which is what makes
/// SingleSceneObject&lt;FindManager&gt;.G refer to this component.
/// </summary>
public class FindManager : SingleSceneObject<FindManager> 
{
	/// <summary>
	/// Starts as null and stays null until a selection is accepted or SetDetailViewName is called
	/// directly; after that it tracks the selected object's name.
	/// </summary>
	private string m_Deatil_View_Name = null;

	/// <summary>
	/// Starts as an empty array rather than null, so code that loops over it sees zero items when
	/// nothing is assigned.
	/// </summary>
	public GameObject[] FindObject = new GameObject[0];

	/// <summary>
	/// Stays null until the first accepted call to SetSelectGameObject. A call that is filtered out
	/// leaves the previous selection in place. GlasswareButtonControl and GlasswareControl read
	/// this through GetSelectGameObject each time a move starts.
	/// </summary>
	private GameObject m_Select_Obeject;

	public GameObject m_GlassButtonControl;

	//количество
	public int m_TotalCount;

	/// <summary>
	/// The array length for m_Checklist, read once in Awake. Changing it later does not resize the
	/// array.
	/// </summary>
	public int m_ChecklistTotalCount = 12;

	//массив
	public ViewStatus[] m_viewStatus;

	/// <summary>
	/// Rebuilt in Awake, so any elements assigned in the Inspector are replaced by default values.
	/// </summary>
	public ViewStatus[] m_Checklist;

	#region Wortktop

	//2_a Group
	//Dish
	[HideInInspector]
	public GameObject Dish;

	//Micro Scale
	[HideInInspector]
	public GameObject Micro_Scale;

	//Weighing Plate
	[HideInInspector]
	public GameObject WeighingPlate;

	//Set Zero Button
	[HideInInspector]
	public GameObject ZeroSetButton;

	//Micro Scale Text
	[HideInInspector]
	public GameObject Micro_Scale_Text;

	//1_b Group
	//Mkp Sample
	[HideInInspector]
	public GameObject MKP_Sample;

	//Mkp SampleCap
	[HideInInspector]
	public GameObject MKP_SampleCap;

	//Spoon
	[HideInInspector]
	public GameObject Spoon;

	//PowderParticle
	[HideInInspector]
	public GameObject PowderParticle;

	//3_c Group
	//Weight Panel 
	[HideInInspector]
	public GameObject WeightPanel;

	//Weight_Text
	[HideInInspector]
	public GameObject Weight_Text;

	//Volume Panel
	[HideInInspector]
	public GameObject VolumePanel;

	//Volume Text
	[HideInInspector]
	public GameObject Volume_Text;

	//Flask 
	[HideInInspector]
	public GameObject Flask_1000ml;

	//Flask_Cap
	[HideInInspector]
	public GameObject Flask_Cap;
	

	//Global Zoom
	//ZoomView
	[HideInInspector]
	public GameObject ZoomView;

	//ZoomCamera
	[HideInInspector]
	public GameObject ZoomCamera;
	
	//Drawer_01
	[HideInInspector]
	public GameObject Distilled_Water;

	//Drawer_Opener
	[HideInInspector]
	public GameObject Distilled_Water_opener;

	//Camera
	[HideInInspector]
	public GameObject FPSController;

	//Pipet
	[HideInInspector]
	public GameObject Pipet;
	[HideInInspector]
	public GameObject Pipet001;

	//Beaker_1000ml
	[HideInInspector]
	public GameObject Beaker_1000ml;

	//Cylinder Measure
	[HideInInspector]
	public GameObject MeasuringCylinder;

	//Prompt pane

	//Prompt
	[HideInInspector]
	public GameObject PromptPanel;

	//Prompt Text
	[HideInInspector]
	public GameObject PromptText;

	#endregion


	#region MultiGroup
	//Multi Group

	#region Hotplate
	//Hot Plate
	[HideInInspector]
	public GameObject Hotplate;

	//Hotplate Upper Deck
	[HideInInspector]
	public GameObject HotplateUpperDeck;

	//Hotplate Power Button
	[HideInInspector]
	public GameObject Power_Button;

	//Hotplate Up Button
	[HideInInspector]
	public GameObject Hot_Up_Button;
	//Hotplate_Temp_Dial
	[HideInInspector]
	public GameObject Hotplate_Temp_Dial;

	//Hotplate_Display
	[HideInInspector]
	public GameObject Hotplate_Display;

	#endregion

	//Table
	[HideInInspector]
	public GameObject Table;
	#endregion

	#region MultiGroup
	//MultiGroup
	[HideInInspector]
	public GameObject FumeHood1_Door;
	//Microscale On Hood :micro_scale

	[HideInInspector]
	public GameObject Micro_Scale_on_Hood1;

	//WeighingPlate :weighingPlate

	[HideInInspector]
	public GameObject WeighingPlate_on_Hood1;

	//ZeroSetButton :zeroSetButton

	[HideInInspector]
	public GameObject ZeroSetButton_on_Hood1;

	//Micro_Scale_Text :micro_scale_text

	[HideInInspector]
	public GameObject Micro_Scale_Text_on_Hood1;

	//Hotplate_Copy : hot_plate

	[HideInInspector]
	public GameObject Hotplate_on_Hood1;

	//Hotplate_Upper_Deck :HotplateUpperDeck

	[HideInInspector]
	public GameObject HotplateUpperDeck_on_Hood1;

	//Hotplate_Power_Button :Power_Button

	[HideInInspector]
	public GameObject Hotplate_Power_Button_on_Hood1;

	//Hotplate_Temp_Dial :temp_up_button

	[HideInInspector]
	public GameObject Hotplate_Temp_Dial_on_Hood1;
	//Hotplate_Blank :hotplate_display

	[HideInInspector]
	public GameObject Hotplate_Display_on_Hood1;
	//:distilled_water 

	[HideInInspector]
	public GameObject Distilled_Water_on_Hood1;
	//:distilled_water_opener 

	[HideInInspector]
	public GameObject Distilled_Water_opener_on_Hood1;

	//10_Reference材料
	//Dish 3
	[HideInInspector]
	public GameObject Dish2;

	//Dish 4
	[HideInInspector]
	public GameObject Dish3;

	//Molybdate standard solution
	[HideInInspector]
	public GameObject Molybdate_Sample;

	//Molybdate_Sample_Cap
	[HideInInspector]
	public GameObject Molybdate_Sample_Cap;

	//Meta-Vanadate standard solution
	[HideInInspector]
	public GameObject MetaVanadate_Sample;

	//MetaVanadate_Sample_Cap
	[HideInInspector]
	public GameObject MetaVanadate_Sample_Cap;

	//Nitric acid (5~6% HNO3)
	[HideInInspector]
	public GameObject NitricAcid_Sample;

	//NitricAcid_Sample_Cap
	[HideInInspector]
	public GameObject NitricAcid_Sample_Cap;

	//Beaker 500ml 2
	[HideInInspector]
	public GameObject Beaker_500ml_2;

	//Beaker 500ml 3
	[HideInInspector]
	public GameObject Beaker_500ml_3;

	//Flask 500ml

	//:flask_500ml
	[HideInInspector]
	public GameObject Flask_500ml;

	//:flask_Cap
	[HideInInspector]
	public GameObject Flask_500ml_Cap;

	//:spoon 
	[HideInInspector]
	public GameObject Spoon_on_Hood1;


	#endregion
	

	#region //Highlight Particle
	
	//HightLight Object====================================WorkTop
	
	[HideInInspector]
	public Highlighter highlighter_WeighingPlate_on_Hood1;
	
	[HideInInspector]
	public Highlighter highlighter_ZeroSetButton_on_Hood1;
	
	[HideInInspector]
	public Highlighter highlighter_Hotplate_on_Hood1;
	
	[HideInInspector]
	public Highlighter highlighter_HotplateUpperDeck_on_Hood1;
	
	[HideInInspector]
	public Highlighter highlighter_Hotplate_Power_Button_on_Hood1;
	
	[HideInInspector]
	public Highlighter highlighter_Hotplate_Temp_Dial_on_Hood1;

	[HideInInspector]
	public Highlighter highlighter_Distilled_Water_opener_on_Hood1;
	
	[HideInInspector]
	public Highlighter highlighter_Distilled_Water_on_Hood1;
	
	[HideInInspector]
	public Highlighter highlighter_Dish2;
	
	[HideInInspector]
	public Highlighter highlighter_Dish3;
	
	[HideInInspector]
	public Highlighter highlighter_Molybdate_Sample;
	
	[HideInInspector]
	public Highlighter highlighter_Molybdate_Sample_Cap;
	
	[HideInInspector]
	public Highlighter highlighter_MetaVanadate_Sample;
	
	[HideInInspector]
	public Highlighter highlighter_MetaVanadate_Sample_Cap;
	
	[HideInInspector]
	public Highlighter highlighter_NitricAcid_Sample;
	
	[HideInInspector]
	public Highlighter highlighter_NitricAcid_Sample_Cap;
	
	[HideInInspector]
	public Highlighter highlighter_Beaker_500ml_2;
	
	[HideInInspector]
	public Highlighter highlighter_Beaker_500ml_3; 
	
	[HideInInspector]
	public Highlighter highlighter_Flask_500ml;
	
	[HideInInspector]
	public Highlighter highlighter_Flask_500ml_Cap;
	
	[HideInInspector]
	public Highlighter highlighter_Spoon_on_Hood1;
	
	
	
	//HightLight Object==================================Palette
	[HideInInspector]
	public Highlighter highlighter_dish;
	
	[HideInInspector]
	public Highlighter highlighter_weighingPlate;
	
	[HideInInspector]
	public Highlighter highlighter_ZeroSetButton;
	
	[HideInInspector]
	public Highlighter highlighter_MKPSampleCap;
	
	[HideInInspector]
	public Highlighter highlighter_MKPSample;
	
	[HideInInspector]
	public Highlighter highlighter_spoon;
	
	[HideInInspector]
	public Highlighter highlighter_Flask_1000ml;
	
	[HideInInspector]
	public Highlighter highlighter_Flask_Cap;
	
	[HideInInspector]
	public Highlighter highlighter_distilled_Water_Opener;
	
	[HideInInspector]
	public Highlighter highlighter_distilled_Water;
	
	[HideInInspector]
	public Highlighter highlighter_Pipet;
	
	[HideInInspector]
	public Highlighter highlighter_Beaker_1000ml;
	
	[HideInInspector]
	public Highlighter highlighter_MeasuringCylinder;
	
	[HideInInspector]
	public Highlighter highlighter_Hotplate;
	
	[HideInInspector]
	public Highlighter highlighter_HotplateUpperDeck;
	
	[HideInInspector]
	public Highlighter highlighter_HotPower_Button;
	
	[HideInInspector]
	public Highlighter highlighter_Hotplate_Temp_Dial;
	
	[HideInInspector]
	public Highlighter highlighter_Table;
	
	#endregion
	
	//Liquid Effect
	
	[HideInInspector]
	public GameObject prevObject = null;
	
	/// <summary>
	/// Holds a name string, unlike prevObject, which holds a GameObject reference.
	/// </summary>
	[HideInInspector]
	public string currObject = null;
	
	/// <summary>
	/// These liquid level values stay public serialized fields even though HideInInspector hides
	/// them. A value already saved with the scene can therefore differ from the initializer shown
	/// here.
	/// </summary>
	[HideInInspector]
	public float flask_liquid_1000ml_under = 0.39f;
	
	[HideInInspector]
	public float flask_liquid_1000ml = 0.410f;
	
	[HideInInspector]
	public float flask_liquid_1000ml_100ml = 0.310f;
	
	////////////////////////////////////////////////////
	
	[HideInInspector]
	public LiquidVolume liquid_Flask_1000ml;

	[HideInInspector]
	public LiquidVolume liquid_Flask_500ml;
	
	[HideInInspector]
	public LiquidVolume liquid_Beaker_1000ml;
	
	[HideInInspector]
	public LiquidVolume liquid_Beaker_500ml_2;
	
	[HideInInspector]
	public LiquidVolume liquid_Beaker_500ml_3;
	
	[HideInInspector]
	public LiquidVolume liquid_Spoid;
	
	[HideInInspector]
	public LiquidVolume liquid_Cylinder_100ml;
	
	/// <summary>
	/// The "over" level is set just above the plain 100 ml level (0.58 against 0.572).
	/// </summary>
	[HideInInspector]
	public float cylinder_liquid_100ml_over = 0.58f;
	
	[HideInInspector]
	public float cylinder_liquid_100ml = 0.572f;
	
	[HideInInspector]
	public float beaker_liquid_500ml_100ml = 0.175f;
	
	[HideInInspector]
	public float beaker_liquid_500ml_225ml = 0.235f;
	
	[HideInInspector]
	public float beaker_liquid_900ml = 0.815f;
	
	[HideInInspector]
	public float beaker_liquid_1000ml = 0.845f;
	
	[HideInInspector]
	public float flask_liquid_500ml_225ml = 0.580f;
	
	[HideInInspector]
	public float flask_liquid_500ml_325ml = 0.630f;
	
	[HideInInspector]
	public float flask_liquid_500ml = 0.805f;
	
	/////////////////////////////////////////
	
	private int m_WaveLength;
	
	//------------------------------------
	void Awake()
	{
		// Uses whatever m_TotalCount holds when Awake runs. A count of 0 gives an empty array, and
		// a negative count makes the array creation throw an OverflowException.
		m_viewStatus = new ViewStatus[m_TotalCount];
		
		m_Checklist = new ViewStatus [m_ChecklistTotalCount];
	}
	
	/// <summary>
	/// Left empty because all setup is in Awake, which Unity runs before the Start methods of
	/// objects loaded with the scene.
	/// </summary>
	void Start () 
	{
	
	}
	//------------------------------------
	public void SetSelectGameObject( GameObject m_obj)
	{
		//Exclude items
		if( m_obj.name == string.Empty || m_obj.name == "Glassware Button Control" || m_obj.name == "RecycleBin" ) return;
		
		//Exclude items 
		if( m_obj.name == string.Empty || m_obj.name == "Button" ) return;
		
		//Exclude items
		if( m_obj.name == "Return" || m_obj.name == "RecycleBin" ) return;
		
		//Beaker Mea1000ml Or Beaker_500ml_2
		if( m_obj.name == "Beaker1000ml Dummy" )
		{
			//Beaker1000ml Measure
			m_Select_Obeject = m_obj.transform.GetChild(0).gameObject;
			
		}else if ( m_obj.name == "ReferenceMaterials_Dummy" ) //ReferenceMaterials_Dummy
		{
			
			//ReferenceMaterials_Dummy
			m_Select_Obeject = m_obj.transform.parent.gameObject;
			
		}else
		{
			
			// Reached only by objects that pass the early returns above. Those returns happen for
			// an empty name, "Glassware Button Control", "RecycleBin", "Button" or "Return", and
			// they keep both the old selection and the old detail view name. "Beaker1000ml Dummy"
			// selects its first child, which requires at least one child.
			// "ReferenceMaterials_Dummy" selects its parent. A null argument throws on the first
			// name check.
			m_Select_Obeject = m_obj;
			
		}
		
		// The name comes from the redirected object, so clicking "Beaker1000ml Dummy" stores its
		// child's name, not the dummy's.
		SetDetailViewName( m_Select_Obeject.name );

	}
	//------------------------------------
	public GameObject GetSelectGameObject()
	{
		// Can return null if no selection has been accepted yet.
		return m_Select_Obeject;
	}
	//------------------------------------
	public void SetDetailViewName( string m_name )
	{
		// Overwrites the name without touching the selected object, so the two can differ after a
		// direct call.
		m_Deatil_View_Name = m_name;
	}
	//------------------------------------
	public string GetDetailViewName()
	{
		// Returns null until a name has been set.
		return m_Deatil_View_Name;
	}
	//-----------------------------------
	public void SetWaveLength( int value  )
	{
		// A negative value is ignored and the previous wavelength kept. For example,
		// SetWaveLength(-5) after SetWaveLength(400) still leaves 400, while 0 is accepted.
		if( value < 0 ) return;
		
		m_WaveLength = value;
	}
	//-----------------------------------
	public int GetWaveLength()
	{
		// Returns 0 until a non-negative value has been set.
		return m_WaveLength;
	}

}
