/*
 * Drives story playback as a state machine over EStatus, reacting to storyline and outline changes
 * raised by PelraRixManager. A new outline starts at once when the teller is READY. Otherwise it
 * is parked as pending and the current telling is stopped; the stop chain (teller stop, stage
 * stop, back to READY) then plays the pending outline. Playback runs DoPrepare, the Preparing
 * coroutine, GStageDirector.PrepareStage, DoStartTelling and Telling, each step advancing Status.
 * A StoryboardTeller child object is rebuilt for each storyboard and removed when telling stops,
 * and a separate editor path loads, saves and expands m_EditorStoryboard.
 */
using System.Collections;
using System.Collections.Generic;
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class GStoryteller : SingleSceneObject<GStoryteller>
{
	/// <summary>
	/// Within this class Status moves NONE, INITIALZING, READY, PREPARING, PREPARED, TELLING, DONE.
	/// STOPPING leads back to READY, and ERROR is set through ERROR().
	/// </summary>
	public enum EStatus
	{
		NONE,
		INITIALZING,
		READY, //STOP
		PREPARING,
		PREPARED,
		TELLING, //PLAY
		DONE,
		STOPPING, //=>STOP
		PAUSING,
		PAUSED, //PLAY
		ERROR,
	}

	public EStoryTelling m_StoryTelling;

	[ReadOnly]
	public EStatus m_State;
	public StorytellerStatusEvent OnStatusChanged;

    [ReadOnly]
	public string m_StoryOutlineName;

    [ReadOnly]
    public string m_PendingStoryOutlineName;

    [SerializeField]
    [ReadOnly]
    private StoryboardTeller m_StoryboardTeller;

    [ReadOnly,SerializeField]
    private Storyboard m_Storyboard;

    private StoryOutline m_StoryOutline;
    private StoryOutline m_PendingStoryOutline;

	private StoryOutlineChangedEvent OnOutlineChaned = new StoryOutlineChangedEvent();

	/// <summary>
	/// Removing before adding keeps one registration per delegate, so subscribing twice does not
	/// double the notifications.
	/// </summary>
	public void SubscribeOutline(UnityAction<string> action)
	{
		OnOutlineChaned.RemoveListener(action);
		OnOutlineChaned.AddListener(action);
	}

	public void UnsubscribeOutline(UnityAction<string> action)
	{
		OnOutlineChaned.RemoveListener(action);
	}

    [Header("[스토리보드 Editor COMMAND 참조]")]
    public StoryType 				m_EditorStoryType;
    public string 					m_EditorStorylineName;
    public Storyboard 				m_EditorStoryboard;


    /// <summary>
    /// Child objects are cleared and the manager's storyline and outline events are hooked here,
    /// before DoInitialize runs in Start.
    /// </summary>
    private void Awake()
	{
		transform.RemoveAllChild();
		m_State = EStatus.NONE;

		SingleSceneObject<PelraRixManager>.G.OnStorylineChanged.AddListener(OnStorylineChagned);
		SingleSceneObject<PelraRixManager>.G.OnStoryOutlineChanged.AddListener(OnStoryOutlineChanged);
	}

	private void Start()
	{
		DoInitialize();
	}

	public StoryOutline ActiveStoryOutline
	{
		get
		{
			return m_StoryOutline;
		}
		set
		{
			if (m_StoryOutline == value)
			{
				return;
			}

			m_StoryOutline = value;
            m_StoryOutlineName = value != null ? value.Name : "없음";
        }
	}
	public StoryOutline PendingStoryOutline
	{
		get
		{
			return m_PendingStoryOutline;
		}
		set
		{
			if(m_PendingStoryOutline == value)
			{
				return;
			}	
			
			m_PendingStoryOutline = value;
			
			m_PendingStoryOutlineName = value != null ? value.Name : "없음";
        }
	}

	public Storyboard ActiveStoryboard
	{
		get	{ return m_Storyboard; }
		private set
		{
			if (m_Storyboard == value)
			{
				return;
			}

			m_Storyboard = value;
		}
	}


	public EStatus Status
	{
		get
		{
			return m_State;
		}
		// OnStatusChanged fires only on a real change and receives the new value.
		set
		{
			if (m_State == value)
			{
				return;
			}

			m_State = value;
			Debug.Log("Storyteller Status Changed to " + m_State.ToString());

			if(OnStatusChanged != null)
			{
				OnStatusChanged.Invoke(value);
			}
        }
	}

	public bool IsReady
	{
		get	{ return Status == EStatus.READY; }
	}
	public bool IsPrepared
	{
		get { return Status == EStatus.PREPARED; }
	}
	public bool IsTelling
	{
		get { return Status == EStatus.TELLING;	}
	}
	public bool IsPaused
	{
		get { return Status == EStatus.PAUSED;	}
	}
	public bool IsError
	{
		get	{   return Status == EStatus.ERROR; }
	}
	/// <summary>
	/// Busy means any transitional or terminal state: NONE, INITIALZING, PREPARING, DONE, STOPPING,
	/// PAUSING or ERROR.
	/// </summary>
	public bool IsBusy
	{
		get
		{
			return !(IsReady || IsPrepared || IsPaused || IsTelling);
		}
	}

	/// <summary>
	/// Starting is allowed from PREPARED, the normal path through OnStagePrepared, or from PAUSED.
	/// </summary>
	public bool CanStart
	{
		get
		{
			return IsPaused || IsPrepared;
		}
	}
	

	private void OnStorylineChagned(Storyline storyline)
	{
		Debug.Log("[스토리텔러] - 스토리라인이 변경되었습니다. =>"+ (storyline != null ? storyline.Name : string.Empty));

		if(storyline == null)
		{
            return;
        }
        
		// Without the title message box the change is only logged and the outline index is not
		// reset. With it, the index resets to 0 when ShowMessage invokes its callback.
		if(MessageBoxController<GMessageBoxTitle>.Exist)
		{
			MessageBoxController<GMessageBoxTitle>.G.CloseAllMessage();

			MessageBoxController<GMessageBoxTitle>.G.ShowMessage(storyline.Title, v => 
			{
				OnChangeStoryline();
			}, 3.0f);
		}
	}

	private void OnChangeStoryline()
	{
		Debug.Log("OnChangeStoryline");
		// Setting index 0 makes the manager select the first outline; if the outline changes, it
		// comes back here through OnStoryOutlineChanged.
		SingleSceneObject<PelraRixManager>.G.ActiveStoryOutlineIndex = 0;
	}

 	private void OnStoryOutlineChanged(StoryOutline storyOutline)
	{
		if(GMainStoryBrowser.Exist)
		{
			GMainStoryBrowser.G.NotifyForNextPlay(false);
		}

		if(OnOutlineChaned != null)
		{
			// The name sent is the previously active outline's, since m_StoryOutline is only
			// updated later in StartStoryTelling.
			OnOutlineChaned.Invoke(m_StoryOutline == null ? string.Empty : m_StoryOutline.Name);
		}
		
		Debug.Log("[스토리텔러] - 스토리아웃라인이 변경되었습니다. =>"+(storyOutline != null ? storyOutline.Name : string.Empty));

		// When READY, the outline starts at once. Otherwise it is parked, and the stop chain
		// ending in PlayIfPending starts it later; a second change during the stop replaces the
		// parked outline.
		if(IsReady)
		{
			StartStoryTelling(storyOutline);
		}
		else
		{
			PendingStoryOutline = storyOutline;
			StopStoryTelling();
		}
    }

    public void StoryNext()
	{
		// Checking HasNextStoryOutline keeps the index from moving past the last outline; at the
		// end, nothing happens.
		if(SingleSceneObject<PelraRixManager>.G.HasNextStoryOutline)
		{
			SingleSceneObject<PelraRixManager>.G.ActiveStoryOutlineIndex++;
			return;
		}
	}

	
	public void StoryPrevious()
	{ 
		// No lower bound is checked here, so range handling rests with PelraRixManager.
		SingleSceneObject<PelraRixManager>.G.ActiveStoryOutlineIndex--;
	}

	public void StoryReplay()
	{
		// Runs the outline-change handler again with the current outline, so a READY teller
		// prepares it again and a busy one stops and replays it.
		OnStoryOutlineChanged(ActiveStoryOutline);
	}

     //유효한 Storyboard가 있을 때만 true
	public bool HasValidStoryboard()
	{
		var storyboard = ActiveStoryboard;

		if(storyboard == null)
		{
			return false;
		}

		if (string.IsNullOrEmpty(storyboard.Name))
		{
			return false;
		}

		if (string.IsNullOrEmpty(storyboard.Title))
		{
			return false;
		}
		
		if (string.IsNullOrEmpty(storyboard.StageName))
		{
			return false;
		}

		return true;
    }

	 //유효한 StoryboardTeller가 있을 때만 true
	public bool HasValidStoryboardTeller()
	{
		return m_StoryboardTeller != null;
	}

    //유효한 EditorStoryboard가 있을 때만 true
	public bool HasValidEditorStoryboard()
	{
		Storyboard editorStoryboard = m_EditorStoryboard;
		if (editorStoryboard == null)
		{
			return false;
		}

		if (string.IsNullOrEmpty(editorStoryboard.Name))
		{
			return false;
		}

		return true;
	}

	// Editor Storyboard for Edit
	public bool EditorStoryboardCanSave()
	{
		Storyboard editorStoryboard = m_EditorStoryboard;
		if (editorStoryboard == null)
		{
			return false;
		}

		if (string.IsNullOrEmpty(editorStoryboard.Name))
		{
			return false;
		}

		if (string.IsNullOrEmpty(editorStoryboard.Title))
		{
			return false;
		}
		
		if (string.IsNullOrEmpty(editorStoryboard.StageName))
		{
			return false;
		}

		return true;
	}

	public void CreateStoryboard()
	{
		m_EditorStoryboard = new Storyboard();
	}

	public void ResetStoryboard()
	{
		m_EditorStoryboard = new Storyboard();
		transform.RemoveAllChild();
    }

	public void LoadStoryboard()
	{
		// This rejects story types outside the NONE to LENGTH range and an empty storyline name
		// before the storyboard is looked up by name.
		if (m_EditorStoryType < StoryType.NONE || m_EditorStoryType >= StoryType.LENGTH)
		{
			return;
		}

		if (m_EditorStorylineName == string.Empty)
		{
			return;
		}

		m_EditorStoryboard = Storyboard.LoadStoryboard(m_EditorStoryboard.Name
            , PelraRixManager.StoryName(m_EditorStoryType)
			, m_EditorStorylineName);
    }

    public void SaveStoryboard()
	{
		if (m_EditorStoryType < StoryType.NONE)
		{
			return;
		}

		if (m_EditorStorylineName == string.Empty)
		{
			return;
		}

		Storyboard.SaveStoryboard(m_EditorStoryboard, PelraRixManager.StoryName(m_EditorStoryType), m_EditorStorylineName);
    }

	public void PlayStoryboard()
	{
    }

	/// <summary>
	/// When a teller already exists, this call only removes it, so a second call is needed to build
	/// a new one from m_EditorStoryboard.
	/// </summary>
	public void ExpandStoryboard()
	{
		if (m_StoryboardTeller)
		{
			Debug.LogWarning("스토리보드 텔러가 이미 있습니다. 기존의 것을 삭제합니다.");

			transform.RemoveAllChild();
			m_StoryboardTeller = null;

			return;
		}

		transform.RemoveAllChild();
		m_StoryboardTeller = null;

		if (m_EditorStoryboard == null)
		{
			return;
		}

		if (m_EditorStoryboard.Name == string.Empty)
		{
			return;
		}

		GameObject go = new GameObject(m_EditorStoryboard.Name + " Storyboard");
		go.transform.SetParent(transform);

		StoryboardTeller storyboardTeller = go.transform.GetOrAddComponent<StoryboardTeller>();
        storyboardTeller.m_Storyboard
			= m_EditorStoryboard;
            
        // The editor storyboard is prepared before the teller expands it and links it to the data.
        m_EditorStoryboard.Prepare();
		storyboardTeller.Expand();
		storyboardTeller.LinkToData();
        
		m_StoryboardTeller = storyboardTeller;
    }

	//---------------------------
	// Story Controller Event
	//---------------------------
	void StartStoryTelling(StoryOutline storyOutline)
	{
		Debug.Log("[스토리텔러] [" + (storyOutline != null ? storyOutline.Name : "None")+ "] 스토리를 시작합니다. ");

		ActiveStoryOutline = storyOutline;
		DoPrepare();
	}

		
	void StopStoryTelling()
	{
		DoStopTelling();
	}

	bool ERROR(string errMsg)
	{
		Debug.LogError(errMsg);
		Status = EStatus.ERROR;
		
		return false;
	}

	//----------------------
	//초기화 : 한번만 수행됨
	bool DoInitialize()
	{
		// Only the first call, made in state NONE, starts initialization; later calls log a
		// warning and return false.
		if(Status != EStatus.NONE)
		{
			Debug.LogWarning("초기화 명령오류");
			return false;
		}

		StartCoroutine(Initializing());
		return true;
	}

	//-----------------------------
	//코루틴 초기화

	IEnumerator Initializing()
	{
		Status = EStatus.INITIALZING;
        // The one-frame wait leaves INITIALZING visible for a frame before READY.
        yield return null;

        Status = EStatus.READY;
    }

	//-------------------------
	//스토리 준비
	bool DoPrepare()
	{
		//스토리 준비는 Ready 상태에서만 가능하다.
		if (IsReady == false)
		{
			return ERROR("DoPrepare는 READY상태에서만 가능합니다.");
		}

		//활성화된 Activity가 없다면 실패적 stop한다.
		if (ActiveStoryOutline == null)
		{
			return ERROR("활성화된 스토리라인을 찾을 수 없습니다.");
		}

		// Success is judged by HasValidStoryboard below, which also rejects a storyboard with an
		// empty name, title or stage name.
		PrepareStoryboard();

		//유효한 Storyboard가 있어야 한다.
		if (!HasValidStoryboard())
		{
			return ERROR("유효한 스토리보드가 없습니다.");
		}

		// Failing here, before any coroutine starts, keeps the stage director from being asked for
		// an unknown stage.
		if(!SingleSceneObject<GStageDirector>.G.StageExist(ActiveStoryboard.StageName))
		{
			return ERROR("스토리보드에서 사용하고자 하는 스테이지("+ActiveStoryboard.StageName+")가 없습니다.");
		}

		StartCoroutine(Preparing(ActiveStoryboard));

		return true;
	}

	bool PrepareStoryboard()
	{
		if(ActiveStoryOutline == null)
		{
			return false;
		}

		ActiveStoryboard = SingleSceneObject<PelraRixManager>.G.GetStoryboard(ActiveStoryOutline.Name);
		return (ActiveStoryboard != null);
	}

		//--------------------
	//코루틴 스토리 준비
	IEnumerator Preparing(Storyboard storyboard)
	{
		Status = EStatus.PREPARING;
		yield return null;

		// Order matters: the storyboard is prepared and the teller is built before the stage is
		// prepared. OnStagePrepared then moves to PREPARED and starts telling.
		storyboard.Prepare();
		//Storyboard(조건,  편집된 스토리보드 내용)을 스테이지에게 등록하고, 스테이지를 셋팅한다
		ExpandStoryboardTeller();

		SingleSceneObject<GStageDirector>.G.PrepareStage(storyboard.Name, storyboard.StageName, OnStagePrepared);
    }

	private void OnStagePrepared()
	{
		Status = EStatus.PREPARED;
		
		//여기서 시작.
		DoStartTelling();
	}

	private void OnStorylineTimeDone(MessageBoxData msg)
	{
	}
	
	bool DoStartTelling()
	{
		if (!CanStart)
		{
			return ERROR("DoStart는 CanStart 상태에서만 동작이 가능합니다.");
		}

		//유효한 Storyboard가 있어야 한다.
		if (!HasValidStoryboard())
		{
			return ERROR("유효한 스토리보드가 없습니다.");
		}

		StartCoroutine(Telling(ActiveStoryboard));

		return true;
	}

	IEnumerator Telling(Storyboard storyboard)
	{
		Status = EStatus.TELLING;

		if(! m_StoryboardTeller)
		{
			ExpandStoryboardTeller();
		}

		if(! m_StoryboardTeller)
		{
			ERROR("스토리보드 텔러를 활성화 할수 없습니다.");
		}

		m_StoryboardTeller.StartTelling(OnStoryboardCompleted);
        yield return null;
    }

	void ExpandStoryboardTeller()
	{
		transform.RemoveAllChild();
		m_StoryboardTeller = null;

		if (ActiveStoryboard == null)
		{
			return;
		}

		if (ActiveStoryboard.Name == string.Empty)
		{
			return;
		}

		GameObject go = new GameObject(ActiveStoryboard.Name + " Storyboard");
		go.transform.SetParent(transform);

		StoryboardTeller storyboardTeller = go.transform.GetOrAddComponent<StoryboardTeller>();
        storyboardTeller.m_Storyboard
			= ActiveStoryboard;
			
		storyboardTeller.Expand();
		storyboardTeller.LinkToData();

		m_StoryboardTeller = storyboardTeller;
    }

	private void OnStoryboardCompleted()
	{
		Debug.Log("스토리보드 재생이 완료되었습니다.");
		// DONE counts as busy, so an outline change arriving now takes the stop path rather than
		// starting directly.
		Status = EStatus.DONE;

		// The browser is told that a next main story can be played only at the last outline of a
		// main story that has a successor.
		if(GMainStoryBrowser.Exist && ! SingleSceneObject<PelraRixManager>.G.HasNextStoryOutline && SingleSceneObject<PelraRixManager>.G.HasNextMainStory)
		{
			GMainStoryBrowser.G.NotifyForNextPlay(true);
		}
		
		// Outside the three basics story types, completion advances automatically to the next
		// outline.
		if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType != StoryType.BASICS && 
			SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType != StoryType.AAS_BASICS && 
			SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType != StoryType.FTIR_BASICS)
		{
			StoryNext();
		}
    }

	void DoPause()
	{

	}

	void DoStopTelling()
	{
		//Ready 상태에서는 종료가 무의미하다.
		if (IsReady)
		{
			// Being READY means there is nothing to stop, so any parked outline starts directly.
			PlayIfPending();
			return;
		}

		Status = EStatus.STOPPING;
		
		// Without a teller, the stop completes synchronously through OnTellingStopped.
		if (m_StoryboardTeller != null)
		{
			m_StoryboardTeller.StopTelling(OnTellingStopped);
		} 
		else
		{
			OnTellingStopped();
		}
	}

	void OnTellingStopped()
	{
		transform.RemoveAllChild();
		m_StoryboardTeller = null;
		//Storyteller가 불필요해졌으므로 없앤다.

		if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.BASICS || 
			SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.AAS_BASICS || 
			SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_BASICS)
		{
			// The stop key given to the stage is the pending outline's name for the basics types
			// and its storyboard name otherwise. It is null when nothing is pending.
			SingleSceneObject<GStageDirector>.G.StopStage(PendingStoryOutline != null ? PendingStoryOutline.Name : null, OnStageStopped);
		}
		else
		{
			SingleSceneObject<GStageDirector>.G.StopStage(PendingStoryOutline != null ? PendingStoryOutline.StoryboardName : null, OnStageStopped);
		}
	}

	void OnStageStopped()
	{
		// READY must be set before PlayIfPending, because DoPrepare rejects any other state.
		Status = EStatus.READY;

		PlayIfPending();
	}

	void DoFinalize()
	{

	}

	void PlayIfPending()
	{
		if(PendingStoryOutline != null)
		{
			// The pending slot is cleared before starting, so a later stop does not replay the
			// same outline.
			StoryOutline tmp = PendingStoryOutline;
			PendingStoryOutline = null;

			StartStoryTelling(tmp);
		}
	}
}
