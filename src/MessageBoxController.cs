/*
 * Queues messages and shows them one at a time in a panel that fades in and out, with optional
 * narration loaded from Resources and an optional auto-close timer. The ShowMessage overloads
 * build a MessageBoxData and append it with AddMessageToShow. ShowNext starts the MessageOpening
 * coroutine only while the panel is inactive. Opening fades in, fires OnShow, starts narration and
 * may wait ShowingTime before OnMessageTimeout asks StartCloseMessage to close. MessageClosing
 * fades out, removes the queue head, fires OnHide and calls ShowNext again. Closing is held back
 * while m_PlayingAudioClip is set, and G finds the scene's single instance of T.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using StoryMaker;

public partial class MessageBoxController<T> : MonoBehaviour where T : MonoBehaviour
{
    public Color m_ColorMessageDefault = Color.white, m_ColorTitleDefault = Color.white;
    /// <summary>
    /// Caches the found instance; being static in a generic class, there is one cache per closed
    /// type T, shared by all its users.
    /// </summary>
    private static T _g;
    /// <summary>
    /// Set by OnDestroy and read only by G to silence its warning afterwards; nothing here resets
    /// it.
    /// </summary>
    private static bool _destroyed = false;
    
    [Header("[GUI Object Link]")]
    public CanvasGroup m_CanvasPanel;       // int Panel
	public Image m_Backgournd;              // int Panel Background Sprite
	public Text m_TargetText;               // int Text
	public GameObject m_TitlePanel;         // 제목 Panel
	public Text m_TitleText;                // 제목 Text
	public GameObject m_IconPanel;         	// Icon Panel
	public Image m_TargetIcon;              // Icon Image

    [Range(0,1)]
    [Header("[Default 설정값]")]
	public float m_TransitionEffectTime = 0.5f;
	/// <summary>
	/// Used as ShowingTime when a caller passes 0 or a script Duration is 0; auto expiry also needs
	/// ShowingTime &gt; 0, so a negative value keeps the box up until closed.
	/// </summary>
	public float m_ShowTimeDefault = 3f;
    public Sprite m_IconDefault;
	/// <summary>
	/// MessageOpening moves this HIDE → SHOWING → SHOW, and MessageClosing moves it HIDING → HIDE;
	/// the close paths read it so they do not restart a fade-out that is already running.
	/// </summary>
	public EBoxShowHideState m_State;
	public AudioSource m_AudioSource;
	/// <summary>
	/// Read only while m_AutoExpire is true; KeyCode.None turns the hotkey off.
	/// </summary>
	public KeyCode m_CancelHotkey;
	public AudioSource m_EffectSource;
	public AudioClip m_OpeningClip;
	public AudioClip m_ClosingClip;

	/// <summary>
	/// Pending messages; index 0 is the one on screen while the panel is up, and MessageClosing
	/// removes index 0 when that message finishes.
	/// </summary>
	public List<MessageBoxData> m_Messages = new List<MessageBoxData>();
	private MessageBoxData m_ActiveMessage;
	
	/// <summary>
	/// Non-null from a successful narration load until OnNarrationDone or StopNarration;
	/// ShouldWaitNarration reads it so timeouts and closes wait for the clip.
	/// </summary>
	private AudioClip m_PlayingAudioClip;
	/// <summary>
	/// True only during the show-time countdown; StartCloseMessage clears it, which also disables
	/// the cancel hotkey.
	/// </summary>
	private bool m_AutoExpire = false;
	/// <summary>
	/// Records that the show time has passed, so OnNarrationDone knows whether the close skipped by
	/// OnMessageTimeout is still owed.
	/// </summary>
	private bool m_AutoTimeExpired = false;
	/// <summary>
	/// Id of the last narration started; it is kept after the clip ends so CheckNotifyForNextPlay
	/// can still match it.
	/// </summary>
	private string m_NarrationId = string.Empty;
	
	public enum EBoxShowHideState
	{
	    HIDE = 0,
	    SHOWING,
	    SHOW,
	    HIDING,
	}
    
    #region Singleton
    /// <summary>
    /// Works like G without the missing-instance warning; it also caches what it finds and logs an
    /// error when more than one T is in the scene.
    /// </summary>
    public static bool Exist
	{
	    get
	    {
	        if (_g != null)
				return true;
		
	        _g = (T)FindObjectOfType(typeof(T));
		
	        if (FindObjectsOfType(typeof(T)).Length > 1)
	        {
	            Debug.LogError("Scene내에 같은 SingleSceneObject으로 두개 이상의 Object 가 존재합니다.");
	        }
	        return _g != null;
		}
    }

    /// <summary>
    /// Searches the scene lazily and caches the result; returns null when none exists, warning only
    /// if no instance has been destroyed yet.
    /// </summary>
    public static T G
    {
        get
        {
            if (_g != null)
                return _g;
    	                       
            if (_g == null)
            {
                _g = (T)FindObjectOfType(typeof(T));
                if (FindObjectsOfType(typeof(T)).Length > 1)
                {
                    Debug.LogError("Scene내에 같은 MessageBoxController으로 두개 이상의 Object 가 존재합니다.");
                }
            }
            if (_g == null && _destroyed == false)
            {
                Debug.LogWarning("MessageBoxController 를 찾을 수 없습니다. " + typeof(T).Name);
            }
            return _g;
        }
    }

    /// <summary>
    /// Clearing the static cache makes the next lookup search the scene again instead of returning
    /// a destroyed object.
    /// </summary>
    public void OnDestroy()
    {
        _g = null;
        _destroyed = true;
    }
    #endregion
	
    #region Properity
	public MessageBoxData ActiveMessage
	{
		get
		{
			return m_ActiveMessage;
		}
		private set
		{
			m_ActiveMessage = value;
		}
	}
	#endregion
	
	#region MonoBehaviour Function
	/// <summary>
	/// Resets the panel to hidden and empty and discards anything queued before this point, then
	/// hands over to the OnStart hook.
	/// </summary>
	private void Start ()
	{
		m_Messages.Clear();
		m_CanvasPanel.gameObject.SetActive(false);
		m_CanvasPanel.alpha = 0;
		m_TargetText.text = string.Empty;
		m_ActiveMessage = null;
		if (m_Backgournd)
			m_Backgournd.enabled = false;
		if (m_TitleText)
			m_TitleText.text = string.Empty;
		if (m_TitlePanel)
			m_TitlePanel.SetActive(false);
		if (m_TargetIcon)
		{
			m_TargetIcon.sprite = null;
		}
		if (m_IconPanel)
			m_IconPanel.SetActive(false);
		
		OnStart();
	}
	
	private void Update()
	{	
		// The hotkey works only during the auto-expire countdown; narration is stopped first
		// because StartCloseMessage refuses to close while a clip is tracked.
		if (m_AutoExpire && m_CancelHotkey != KeyCode.None && Input.GetKeyDown(m_CancelHotkey))
		{
			StopNarration();
			StartCloseMessage();
		}
		
		OnUpdate();
	}
	#endregion
	
	#region Abstract Function
	protected virtual void OnStart() {}
	protected virtual void OnUpdate() {}
	#endregion
	
	#region Effect Methods
	/// <summary>
	/// Subclasses override this to tag the messages they create; MessageOpening gives the tag STORY
	/// its own auto-expiry rule.
	/// </summary>
	protected virtual string GetMessageType()
	{
		return "NONE";
	}

	public string GetRunnerName()
	{
		return GetMessageType();
	}

	/// <summary>
	/// The title panel is shown only for a non-empty title, and the icon panel only when an icon
	/// image exists and m_IconDefault is set.
	/// </summary>
	protected virtual void SetToShow(MessageBoxData msg)
	{
		m_TargetText.text = msg.Message;
		m_TargetText.color = m_ColorMessageDefault;
		if (m_TitleText)
		{
			m_TitleText.text = msg.Title;
			m_TitleText.color = m_ColorTitleDefault;
		}
		
		if (m_TitlePanel)
			m_TitlePanel.SetActive(!string.IsNullOrEmpty(msg.Title));

		if (m_TargetIcon)
			m_TargetIcon.sprite = m_IconDefault;

		if (m_IconPanel)
			m_IconPanel.SetActive(m_TargetIcon && m_TargetIcon.sprite != null);
	}

	protected virtual void OnShowEffectStart(MessageBoxData msg) 
	{
	}

	protected virtual void OnShowEffectEnd(MessageBoxData msg)
	{
	}

	protected virtual void OnHideEffectStart(MessageBoxData msg)
	{
	}

	protected virtual void OnHideEffectEnd(MessageBoxData msg)
	{
	}
	
	/// <summary>
	/// Holds closing back while a narration clip is tracked and its OnNarrationDone Invoke is
	/// pending.
	/// </summary>
	protected virtual bool ShouldWaitNarration()
	{
		return m_PlayingAudioClip != null;
	}
	
	/// <summary>
	/// Any pending completion is cancelled and the source stopped before the next clip is loaded
	/// from Resources under Narration/ plus the id; an empty id or a failed load plays nothing and
	/// schedules no OnNarrationDone.
	/// </summary>
	protected virtual void StartNarration(MessageBoxData msg)
	{
		if (msg == null || !m_AudioSource)
		{
			return;
		}
		
		if (m_PlayingAudioClip != null)
		{
			Debug.LogWarning("Previous audio clip is playing!");
			CancelInvoke("OnNarrationDone");
		}
		
		if (m_AudioSource.isPlaying)
		{
			Debug.LogWarning("Previous audio source is playing!");
			m_AudioSource.Stop();
		}
		
		if (string.IsNullOrEmpty(msg.Narration))
		{
			return;
		}
		
		string narrClipKey = "Narration/" + msg.Narration;
		m_PlayingAudioClip = Resources.Load<AudioClip>(narrClipKey);
		
		if (m_PlayingAudioClip == null)
		{
			Debug.LogWarning("Failed to load narration clip : " + narrClipKey);
			return;
		}
		
		m_AudioSource.PlayOneShot(m_PlayingAudioClip);
		m_NarrationId = msg.Narration;
		// Completion is timed from the clip length; StopNarration and this method cancel it by the
		// same method-name string, so renaming OnNarrationDone needs all three strings changed.
		Invoke("OnNarrationDone", m_PlayingAudioClip.length);
	}
	
	/// <summary>
	/// Acts only while a clip is tracked: it cancels the pending OnNarrationDone, forgets the clip
	/// and stops the source, so a later StartCloseMessage is no longer held back.
	/// </summary>
	protected virtual void StopNarration(MessageBoxData msg = null)
	{
		if (m_PlayingAudioClip == null || !m_AudioSource)
			return;
		
		CancelInvoke("OnNarrationDone");
		m_PlayingAudioClip = null;
		m_AudioSource.Stop();
	}
	
	/// <summary>
	/// If the show time already ran out during the narration, the close that OnMessageTimeout
	/// skipped happens now; otherwise, in a tutorial story, the narration id may notify the story
	/// browser.
	/// </summary>
	private void OnNarrationDone()
	{
		m_PlayingAudioClip = null;
		if (m_AutoExpire && m_AutoTimeExpired)
		{
			StartCloseMessage();
		}
		else
		{
			if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.TURORIAL)
				CheckNotifyForNextPlay();
		}
	}
	
	/// <summary>
	/// Runs once the show time has passed; while narration still plays it only records the expiry
	/// and leaves closing to OnNarrationDone.
	/// </summary>
	private void OnMessageTimeout()
	{
		m_AutoTimeExpired = true;
		
		if (ShouldWaitNarration())
			return;
		
		StartCloseMessage();
	}

	/// <summary>
	/// A sound is dropped, not queued, when the effect source is already playing.
	/// </summary>
	private void PlayEffect(bool opening)
	{
		if (!m_EffectSource)
			return;
		
		if (m_EffectSource.isPlaying)
			return;
		
		if (opening && m_OpeningClip)
		{
			// 다른 Effect Sound가 있다면 중지
			m_EffectSource.Stop();
			m_EffectSource.PlayOneShot(m_OpeningClip);
		}
		
		if (!opening && m_ClosingClip)
		{
			// 다른 Effect Sound가 있다면 중지
			m_EffectSource.Stop();
			m_EffectSource.PlayOneShot(m_ClosingClip);
		}
	}
	#endregion
	
	#region Public Method
	/// <summary>
	/// No title or key is set, and the t of 0 selects m_ShowTimeDefault.
	/// </summary>
	public MessageBoxData ShowMessage(string message, string narration, UnityAction<MessageBoxData> onHide = null, UnityAction<MessageBoxData> onShow = null)
	{
		return ShowMessage(string.Empty, message, string.Empty, narration, 0, onHide, onShow);
	}
	
	public MessageBoxData ShowMessage(string title, 
									   string message,
									   string messageKey,
									   string Narration,
	                                   float t,
									   UnityAction<MessageBoxData> onHide,
									   UnityAction<MessageBoxData> onShow)
	{
		MessageBoxData newMsg = new MessageBoxData();
		newMsg.MessageType = GetMessageType();
		newMsg.Title = title;
		newMsg.Message = message;
		newMsg.MessageKey = messageKey;
		newMsg.Narration = Narration;
		newMsg.OnShow = onShow;
		newMsg.OnHide = onHide;
		// For example, t = 0 with m_ShowTimeDefault = 3 gives 3 seconds, and t = 5 gives 5.
		newMsg.ShowingTime = t == 0 ? m_ShowTimeDefault : t;
		newMsg.ScriptData = null;
		
		AddMessageToShow(newMsg);
		return newMsg;
	}
	
	/// <summary>
	/// Accepts only SHOW and OPEN scripts; a null script or another operation logs an error and
	/// returns null without queuing anything.
	/// </summary>
	public MessageBoxData ShowMessage(StoryScript storyScript,
		UnityAction<MessageBoxData> onHide = null,
		UnityAction<MessageBoxData> onShow = null)
	{
		if (storyScript == null)
		{
			Debug.LogError("ERROR~~");
			return null;
		}

		switch (storyScript.Operation)
		{
		case StoryScript.EScriptOperation.SHOW:
			break;
			case StoryScript.EScriptOperation.OPEN:
			break;
		default:
			Debug.LogError("ShowMessage는 SHOW, OPEN Operation 타입만 지원합니다. ERROR~~");
			return null;
		}

		MessageBoxData newMsg = new MessageBoxData();
		newMsg.MessageType = GetMessageType();
		newMsg.OnShow = onShow;
		newMsg.OnHide = onHide;
		newMsg.ShowingTime = storyScript.Duration == 0 ? m_ShowTimeDefault : storyScript.Duration;
		newMsg.Title = storyScript.ScriptTitle;
		newMsg.Message = storyScript.ScriptText;
		newMsg.MessageKey = storyScript.ScriptKey;
		newMsg.Narration = storyScript.NarrationId;
		// Keeping the script lets CloseMessage(StoryScript) find this entry by reference and lets
		// MessageOpening read its CustomCommand.
		newMsg.ScriptData = storyScript;
		
		AddMessageToShow(newMsg);
		return newMsg;
	}
	
	public MessageBoxData ShowMessage(string message, UnityAction<MessageBoxData> onHide, float t)
	{
		return ShowMessage(string.Empty, message, string.Empty, string.Empty, t, onHide, null);
	}
	
	/// <summary>
	/// Closes the first queued message with this key and ignores an empty key; the loop returns
	/// right after the call because it may remove from the list being iterated.
	/// </summary>
	public void CloseMessage(string messageKey)
	{
		if (string.IsNullOrEmpty(messageKey))
			return;
		
		foreach (MessageBoxData msg in m_Messages)
		{
			if (msg.MessageKey == messageKey)
			{
				CloseMessage(msg);
				return;
			}
		}
	}
	
	public void CloseMessage(StoryScript storyScript)
	{
		if (storyScript == null)
			return;
		
		foreach (MessageBoxData msg in m_Messages)
		{
			if (msg.ScriptData == storyScript)
			{
				CloseMessage(msg);
				return;
			}
		}
	}

	/// <summary>
	/// The message on screen closes through the fade-out, with narration stopped first so the close
	/// is not held back; a message still waiting is dropped from the queue and its OnHide never
	/// fires.
	/// </summary>
	public void CloseMessage(MessageBoxData msg)
	{
		if (msg == null)
			return;
		
		if (m_ActiveMessage == msg)
		{
			StopNarration(msg);
			if (m_State != EBoxShowHideState.HIDING)
				StartCloseMessage();
		}
		else
		{
			m_Messages.Remove(msg);
		}
	}
	
	/// <summary>
	/// The queue and ActiveMessage are cleared right after the close starts, so MessageClosing
	/// later finds no match and neither calls RemoveAt nor fires OnHide.
	/// </summary>
	public void CloseAllMessage()
	{
		StopNarration(m_ActiveMessage);
		if (m_State != EBoxShowHideState.HIDING)
			StartCloseMessage();
		m_Messages.Clear();
		ActiveMessage = null;
	}

	/// <summary>
	/// Listed commands are accepted without acting on them, others log a warning; done is called in
	/// both cases when given.
	/// </summary>
	public void RunPlayActor(StoryPlayActor playActor, UnityAction done)
	{
		switch (playActor.Command)
		{
			case EActionCommand.ACTION:
			case EActionCommand.SHOW:
			case EActionCommand.ENABLE:
			case EActionCommand.ACTIVATE:
			case EActionCommand.HIGHLIGHT:
			case EActionCommand.SELECT:
			case EActionCommand.BLINK:
			case EActionCommand.TRANSFORM:
			case EActionCommand.TRANSITION:
			case EActionCommand.CUSTOM:
				break;

			default:
				Debug.LogWarning("지원하지 않는 Command 입니다." + playActor.ToLog);
				break;
		}

		if (done != null)
			done();
	}

	/// <summary>
	/// For SHOW, done is passed as the OnHide callback, so the caller waits until the box closes;
	/// OPEN, CLOSE and unknown operations call done at once.
	/// </summary>
	public void RunStoryScript(StoryScript storyScript, UnityAction done)
	{
		switch (storyScript.Operation)
		{
			case StoryScript.EScriptOperation.SHOW:
				ShowMessage(storyScript, (msg) =>
				{
					if (done != null)
						done();
				});
				return;
					
			case StoryScript.EScriptOperation.OPEN:
				ShowMessage(storyScript);
				break;
					
			case StoryScript.EScriptOperation.CLOSE:
				CloseMessage(storyScript.ScriptKey);
				break;

			default:
				Debug.LogWarning("StoryScript Invalid Operation!");
				break;
		}

		if (done != null)
			done();
	}

	/// <summary>
	/// Closes whatever is on screen; the HIDING check is left to StartCloseMessage.
	/// </summary>
	public void CloseMessage()
	{
		if (ShouldWaitNarration())
			StopNarration();
		
		StartCloseMessage();
	}
	#endregion
	
	#region Private Method
	/// <summary>
	/// Queuing is refused outside play mode; while a box is up the message is only appended and
	/// waits for MessageClosing to call ShowNext.
	/// </summary>
	protected void AddMessageToShow(MessageBoxData msg)
	{
		if (!Application.isPlaying)
		{
			Debug.LogError("Editor Mode에서는 임으로 MessageBox를 추가할 수 없습니다.");
			return;
		}
		m_Messages.Add(msg);
		
		ShowNext();
	}
	
	/// <summary>
	/// Opens the head of the queue only when the panel is inactive; an active panel means some
	/// message is still open and its closing will call ShowNext.
	/// </summary>
	private void ShowNext()
	{
		if (m_Messages.Count == 0)
			return;
		
		if (m_CanvasPanel.gameObject.activeSelf)
			return;
		
		// Stopping leftover coroutines keeps only one opening or closing sequence running at a
		// time.
		StopAllCoroutines();
		StartCoroutine(MessageOpening());
	}

	/// <summary>
	/// Does nothing while narration plays or a fade-out is running; otherwise it replaces the
	/// current coroutine, including a pending opening countdown, with MessageClosing.
	/// </summary>
	private void StartCloseMessage()
	{
		if (ShouldWaitNarration())
			return;
		
		// Cleared before the HIDING check, so the cancel hotkey stops responding as soon as any
		// close is requested.
		m_AutoExpire = false;
		
		if (m_State == EBoxShowHideState.HIDING)
			return;
		
		StopAllCoroutines();
		StartCoroutine(MessageClosing());
	}
	
	/// <summary>
	/// Notifies the story browser only when the last narration id is one of the listed ones and a
	/// browser exists in the scene.
	/// </summary>
	private void CheckNotifyForNextPlay()
	{
		if( m_NarrationId == "Tutorial/06" ||
			m_NarrationId == "Tutorial/08" ||
			m_NarrationId == "Tutorial/09" ||
			m_NarrationId == "Tutorial/09_1" ||
			m_NarrationId == "Tutorial/11" ||
			m_NarrationId == "Tutorial/12" ||
			m_NarrationId == "Tutorial/14" ||
			m_NarrationId == "Tutorial/16" ||
			m_NarrationId == "Tutorial/18" ||
			m_NarrationId == "Tutorial/19" ||
			m_NarrationId == "Tutorial/20" ||
			m_NarrationId == "Tutorial/23" ||
			m_NarrationId == "Tutorial/26" ||
			m_NarrationId == "Tutorial/28" ||
			m_NarrationId == "Tutorial/30" ||
			m_NarrationId == "Tutorial/33" ||
			m_NarrationId == "Tutorial/46" ||
			m_NarrationId == "Tutorial/51" ||
			m_NarrationId == "Tutorial/60" ||
			m_NarrationId == "Tutorial/63" ||
			m_NarrationId == "Tutorial/73" ||
			m_NarrationId == "Tutorial/83" ||
			m_NarrationId == "Tutorial/119" ||
			m_NarrationId == "Tutorial/99" ||
			m_NarrationId == "Tutorial/116" ||
			m_NarrationId == "Tutorial/128" ||
			m_NarrationId == "Tutorial/136" ||
			m_NarrationId == "Tutorial/148" )
		{
            if (SingleSceneObject<GMainStoryBrowser>.Exist)
                SingleSceneObject<GMainStoryBrowser>.G.NotifyForNextPlay(true);
		}
		
	}
	
	// 메시지 박스를 띄우는 과정에대한 Coroutine( opening -> show -> done -> closing )
	private IEnumerator MessageOpening()
	{
        // Message List에 등록된 Message가 있는지 확인 
        if (m_Messages.Count == 0)
            yield break;

		// The opening sound is skipped if the effect source is still busy with an earlier sound.
		PlayEffect(true);
		m_State = EBoxShowHideState.SHOWING;
		// The queue head becomes active but stays in the list until MessageClosing removes it.
		ActiveMessage = m_Messages[0];
		MessageBoxData msgOpening = ActiveMessage;
		
		// message box display
		m_CanvasPanel.gameObject.SetActive(true);
		m_CanvasPanel.alpha = 0;
		SetToShow(msgOpening);
		OnShowEffectStart(msgOpening);
		
		if (msgOpening.OnShow != null)
			msgOpening.OnShow(msgOpening);
		
		// The fade begins on the next frame, after SetToShow and OnShow have run.
		yield return null;

		// opening transition
		float elapse = 0;
		// Alpha rises linearly over m_TransitionEffectTime; with 0.5 s at 60 fps, about 30 frames
		// pass before it is snapped to 1. A time of 0 skips the loop and avoids the division.
		while (elapse < m_TransitionEffectTime)
		{
			m_CanvasPanel.alpha = Mathf.Lerp(0, 1, elapse / m_TransitionEffectTime);
			
			yield return null;
			elapse += Time.deltaTime;
		}
		
		m_CanvasPanel.alpha = 1;
		m_State = EBoxShowHideState.SHOW;
		
		OnShowEffectEnd(msgOpening);
		
		// 나레이션 출력 설정
		StartNarration(msgOpening);
		
		// Auto expiry needs a positive ShowingTime and, for STORY messages, a script whose
		// CustomCommand contains Auto; a STORY message without it stays up until closed
		// explicitly.
		m_AutoExpire = msgOpening.ShowingTime > 0 &&
						(msgOpening.MessageType != "STORY" ||
						(msgOpening.MessageType == "STORY" && msgOpening.ScriptData.CustomCommand.Contains("Auto")));
		// Without a countdown the flag starts true, but OnNarrationDone also requires
		// m_AutoExpire, so it does not close such a box.
		m_AutoTimeExpired = !m_AutoExpire;
		if (m_AutoExpire)
		{
			// Because this waits inside the opening coroutine, a StopAllCoroutines from ShowNext
			// or a close cancels the pending timeout.
			yield return new WaitForSeconds(msgOpening.ShowingTime);
			OnMessageTimeout();
		}
	}
	
	private IEnumerator MessageClosing()
	{		
		// The closing sound is skipped when the box is already hidden.
		if (m_State != EBoxShowHideState.HIDE)
		{
			PlayEffect(false);
		}
		
		m_State = EBoxShowHideState.HIDING;
		
		MessageBoxData msgClosing = ActiveMessage;
		// With no active message, for example after CloseMessage() while nothing is shown, the
		// panel hides at once and any queued message opens.
		if (msgClosing == null)
		{
			m_CanvasPanel.alpha = 0;
			m_CanvasPanel.gameObject.SetActive(false);

			m_State = EBoxShowHideState.HIDE;
			ShowNext();
			yield break;
		}
		
		// 연쇄로 박스가 나타나도록 null값 방지 필요 대기
		yield return null;
		
		OnHideEffectStart(msgClosing);
		
		// closing transition
		m_CanvasPanel.alpha = 1;
		
		// Alpha is forced to 1 first, so a close during a partial fade-in jumps to fully visible
		// before it fades out.
		float elapse = 0;
		while (elapse < m_TransitionEffectTime)
		{
		    m_CanvasPanel.alpha = Mathf.Lerp(1, 0, elapse / m_TransitionEffectTime);
		    
		    yield return null;
		    elapse += Time.deltaTime;
		}
		
		m_CanvasPanel.alpha = 0;
		OnHideEffectEnd(msgClosing);
		
		m_CanvasPanel.gameObject.SetActive(false);

		m_State = EBoxShowHideState.HIDE;
		
		// The queue head is removed and OnHide fired only if the closed message is still active;
		// CloseAllMessage clears it earlier, so both steps are skipped there.
		if (ActiveMessage == msgClosing)
		{
			m_Messages.RemoveAt(0);
			ActiveMessage = null;
			if (msgClosing.OnHide != null)
			    msgClosing.OnHide(msgClosing);
		}
		
		// Runs after OnHide; if that callback queued a message, it has already started opening,
		// and this call returns because the panel is active.
		ShowNext();
	}
	#endregion
}
