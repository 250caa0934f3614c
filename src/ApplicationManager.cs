/*
 * Holds application-wide state in one lazily created instance: the chosen learning and device
 * modes, a data folder path worked out at start-up, a pending movement description, the selected
 * object type, a scale status and a stage counter. The movement setters copy a start transform, up
 * to nine waypoints, up to three rotation angles, a duration and a count into fields. Other code
 * later reads them back one value at a time through the getters, so a setter must run before those
 * reads. SetNextStage links the stage counter to scene objects by advancing the story and hiding
 * the prompt panel.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine.SceneManagement;

public partial class ApplicationManager{
	/// <summary>
	/// Waypoint slots read by GetMoveTargetPosition with indices 1 to 9; only the nine-point
	/// SetMoveRotatePosition fills slots 7 to 9.
	/// </summary>
	Vector3 destPosition1, destPosition2, destPosition3, destPosition4, destPosition5, destPosition6, destPosition7, destPosition8, destPosition9;
	Vector3 rotAngle1, rotAngle2, rotAngle3;
	private static ApplicationManager instance;

	public enum LearningMode
	{
		Theory, Excercise, Practice, None
	}

	public enum DeviceMode
	{
		UV_VIS, FT_IR, AAS, None
	}
    public enum GameObjectType
    {
        None, CamMove, Spoon,  Spoon2, Spoon3, Dish,  Dish2, Dish3, Distilled_Water_Opener,Flask, Flask_TakeOut, Flask_Return,Flask225, Flask325,Flask500, FlaskCap, Cylinder,Cylinder_TakeOut, Pipet, Pipet_Click, Pipet_Return, NitricAcid, Beaker,Beaker2,Beaker3
    }

	public static readonly int iDefaultScreenWidth = 1920;
	public static readonly int iDefaultScreenHeight = 1080;

	private ApplicationManager(){
		Initialize();
	}

    /// <summary>
    /// The constructor is private, so this getter is the only way to obtain the instance. It is
    /// created on first access, and creating it runs Initialize, which resolves the data path and
    /// turns SoundOn on.
    /// </summary>
    public static ApplicationManager Instance{
		get{
			if(instance == null){
				instance = new ApplicationManager();
			}
			return instance;
		}
	}

	public bool SoundOn{ get; set; }


	public void Log(object msg){
		Debug.Log(msg);
	}

	void Initialize(){
		SetDataPath();

		SoundOn = true;
	}

	////////////////////////////////////////
	///
	//	CURRENT MODE SELECTION
	//
	LearningMode learningMode;
	public void SetLearningMode(LearningMode learningMode){
		this.learningMode = learningMode;
	}
	public LearningMode GetLearningMode(){
		return learningMode;
	}

	DeviceMode deviceMode;
	public void SetDeviceMode(DeviceMode deviceMode){
		this.deviceMode = deviceMode;
	}
	public DeviceMode GetDeviceMode(){
		return deviceMode;
	}


	//
	//	END: CURRENT MODE SELECTION
	//
	///////////////////////////////////////


	string mDataPath;

	private void SetDataPath()
	{
		Log("ApplicationManager::SetDataPath()");
		mDataPath = Application.dataPath;

		// Application.dataPath will have a subfolder / suffix included in it, we want to extract what it is
		mDataPath = mDataPath.Substring (0,mDataPath.LastIndexOf("/"));

		// An editor path such as /Proj/Assets becomes /Proj/Bin/Data/, and a player path such as
		// /Game/App_Data becomes /Game/Data/. The path must contain a slash, because LastIndexOf
		// returning -1 makes Substring throw.
		if (Application.isEditor)
		{
			mDataPath += "/Bin/Data/";
		}
		else
		{
			mDataPath += "/Data/";
		}
		
		Log("\t" + GetDataPath());
	}

	public string GetDataPath()
	{
		return mDataPath;
	}

	Transform fromPosition;
	float duration;
    bool isRotate;
	bool isToggle;
	int posCount;

	// only Show game object type
	GameObjectType objectType;
	int stage;
	/// <summary>
	/// Stores a movement of up to six waypoints, and its single rotation angle goes into rotAngle2.
	/// destPosition7 to 9, rotAngle1 and rotAngle3 keep whatever an earlier call stored, so readers
	/// of those slots see the older values.
	/// </summary>
	public void SetMovePosition(Transform fromPosition, Vector3 destPosition1, Vector3 destPosition2, Vector3 destPosition3, Vector3 destPosition4, Vector3 destPosition5, Vector3 destPosition6, bool isRotate, Vector3 rotAngle, float duration, int count)
	{
		this.fromPosition = fromPosition;
		this.destPosition1 = destPosition1;
		this.destPosition2 = destPosition2;
		this.destPosition3 = destPosition3;
		this.destPosition4 = destPosition4;
		this.destPosition5 = destPosition5;
		this.destPosition6 = destPosition6;
		this.isRotate = isRotate;
		this.rotAngle2 = rotAngle;
		this.duration = duration;
		posCount = count;
	}

	public void SetMoveRotatePosition(Transform fromPosition, Vector3 destPosition1, Vector3 destPosition2, Vector3 destPosition3, Vector3 destPosition4, Vector3 destPosition5, Vector3 destPosition6, bool isRotate, Vector3 rotAngle1, Vector3 rotAngle2, float duration, int count)
	{
		this.fromPosition = fromPosition;
		this.destPosition1 = destPosition1;
		this.destPosition2 = destPosition2;
		this.destPosition3 = destPosition3;
		this.destPosition4 = destPosition4;
		this.destPosition5 = destPosition5;
		this.destPosition6 = destPosition6;
		this.isRotate = isRotate;
		this.rotAngle1 = rotAngle1;
		this.rotAngle2 = rotAngle2;
		this.duration = duration;
		posCount = count;
	}

	/// <summary>
	/// Nine-waypoint, three-angle form; count is stored as given and is not checked against the
	/// number of waypoints passed.
	/// </summary>
	public void SetMoveRotatePosition(Transform fromPosition, Vector3 destPosition1, Vector3 destPosition2, Vector3 destPosition3, Vector3 destPosition4, Vector3 destPosition5, Vector3 destPosition6, Vector3 destPosition7, Vector3 destPosition8, Vector3 destPosition9, bool isRotate, Vector3 rotAngle1, Vector3 rotAngle2, Vector3 rotAngle3, float duration, int count)
	{
		this.fromPosition = fromPosition;
		this.destPosition1 = destPosition1;
		this.destPosition2 = destPosition2;
		this.destPosition3 = destPosition3;
		this.destPosition4 = destPosition4;
		this.destPosition5 = destPosition5;
		this.destPosition6 = destPosition6;
		this.destPosition7 = destPosition7;
		this.destPosition8 = destPosition8;
		this.destPosition9 = destPosition9;
		this.isRotate = isRotate;
		this.rotAngle1 = rotAngle1;
		this.rotAngle2 = rotAngle2;
		this.rotAngle3 = rotAngle3;
		this.duration = duration;
		posCount = count;
	}

	public Transform GetMovefromPosition()
	{
		return fromPosition;
	}

	/// <summary>
	/// Maps a 1-based index to a waypoint field; any index outside 1 to 9, including 0, yields the
	/// zero vector.
	/// </summary>
	public Vector3 GetMoveTargetPosition(int i)
    {
        Vector3 dest = new Vector3(0,0,0);

        if (i == 1)
        {
            dest = destPosition1;
        }
        else if (i == 2)
        {
            dest = destPosition2;
        }
        else if (i == 3)
        {
            dest = destPosition3;
        }
        else if (i == 4)
        {
            dest = destPosition4;
        }
        else if (i == 5)
        {
            dest = destPosition5;
        }
        else if (i == 6)
        {
            dest = destPosition6;
        }else if (i == 7)
        {
            dest = destPosition7;
        }else if (i == 8)
        {
            dest = destPosition8;
        }else if (i == 9)
        {
            dest = destPosition9;
        }

        return dest;
    }

	/// <summary>
	/// Returns the same value as GetMoveTargetPosition(1), and GetMovedestPosition below matches
	/// index 2.
	/// </summary>
	public Vector3 GetMoveviaPosition()
	{
		return destPosition1;
	}

	public Vector3 GetMovedestPosition()
	{
		return destPosition2;
	}

	public Vector3 GetRotatedestAngle1()
	{
		return rotAngle1;
	}

	public Vector3 GetRotatedestAngle2()
	{
		return rotAngle2;
	}

	public Vector3 GetRotatedestAngle3()
	{
		return rotAngle3;
	}

	public float GetMoveduration()
	{
		return duration;
	}

	public bool GetisRotate()
	{
		return isRotate;
	}

	public int GetPositionCount()
	{
		return posCount;
	}


	public void SetGameObjectType(GameObjectType objectType)
	{
		this.objectType = objectType;
	}

	public GameObjectType GetGameObjectType()
	{
		return objectType;
	}

	public enum ScaleStatus
	{
		Sample, Dish, Dish2_Back, Dish3_Back, Blank, None
	}

	ScaleStatus status;

	
	public void SetScaleStatus(ScaleStatus status)
	{
		this.status = status;
	}

	public ScaleStatus GetScaleStatus()
	{
		return status;
	}

	public void SetStage(int stage)
	{
		this.stage = stage;
	}

	public int GetStage()
	{
		return stage;
	}

	public void SetToggle(bool toggle)
	{
		isToggle = toggle;
	}

	public bool GetToggle()
	{
		return isToggle;
	}

	/// <summary>
	/// Increments the stage and raises the toggle before calling StoryNext, so the story step
	/// already sees the new stage, for example 4 after 3. The prompt panel is hidden only after
	/// that.
	/// </summary>
	public void SetNextStage()
	{
		int result = GetStage ();
		result++;
		SetToggle (true);
		SetStage (result);
		SingleSceneObject<GStoryteller>.G.StoryNext ();
		SingleSceneObject<FindManager>.G.PromptPanel.SetActive (false);
	}
}
