/*
 * A stage component that runs a fixed lifecycle: NONE to INIT through StageInitialize, PREPARING
 * to READY through StagePrepare, SCREENING through StageScreening, and back to INIT through
 * StageStop. The asynchronous steps set m_Busy and clear it only in the callback handed to the
 * virtual hooks, so commands are refused until the hook calls back. The stage also runs screen
 * plays, story scripts and play actors, dispatching each one a frame later to a scene singleton,
 * message box or prop. Per-storyboard helpers highlight, hide or show objects and later undo that
 * through recorded lists.
 */
using System.Collections;
using System.Collections.Generic;
using HighlightingSystem;
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;

public class StoryStage : MonoBehaviour, IRunPlayActor, IRunScreenPlay, IRunStoryScript
{
    public string m_StageName;
    /// <summary>
    /// Gates only the trace logs in the command and run methods; the Status setter logs every
    /// change regardless.
    /// </summary>
    public bool m_Log = true;

    ///////////////////////////////////////////////////////////////////////////////////////
    /// Status
    public enum EStatus
    {
        /// <summary>
        /// Listed in lifecycle order. STOPPING returns to INIT, not NONE, so a stopped stage does
        /// not need initializing again.
        /// </summary>
        NONE,
        INITIALIZING,
        INIT,
        PREPARING,
        READY,
        SCREENING,
        STOPPING,

    }

    [SerializeField]
    protected EStatus m_Status;

    public UnityEvent<EStatus> m_StatusEvent;
    public EStatus Status
    {
        get
        {
            return m_Status;
        }
        set
        {
            // Assigning the current value does nothing, so m_StatusEvent fires only on a real
            // change.
            if (m_Status == value)
                return;

            Debug.Log("StoryStage Status Changed to " + value);

            m_Status = value;
            if (m_StatusEvent != null)
                m_StatusEvent.Invoke(m_Status);
        }
    }

    public bool IsNeedInit
    {
        get
        {
            return (Status == EStatus.NONE);
        }
    }

    public bool IsInit
    {
        get
        {
            return (Status == EStatus.INIT);
        }
    }

    /// <summary>
    /// True in the same single state as IsInit.
    /// </summary>
    public bool IsNeedPreapre
    {
        get
        {
            return (Status == EStatus.INIT);
        }
    }

    public bool IsReady
    {
        get
        {
            return (Status == EStatus.READY);
        }
    }

    public bool IsScreening
    {
        get
        {
            return (Status == EStatus.SCREENING);
        }
    }


    public bool IsBusy
    {
        get
        {
            return m_Busy;
        }
    }


    /// <summary>
    /// True in READY and SCREENING, the two states reached after a successful prepare.
    /// </summary>
    public bool IsNeedStop
    {
        get
        {
            return (Status == EStatus.READY || Status == EStatus.SCREENING);
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////
    /// Prepared Info
    [SerializeField]
    protected StageProps[] m_Props;

    /// <summary>
    /// Name of the storyboard last passed to StagePrepare; only that method sets it, through the
    /// private setter.
    /// </summary>
    [SerializeField]
    protected string m_ActiveStoryboard;
    public string ActiveStoryboard
    {
        get
        {
            return m_ActiveStoryboard;
        }
        private set
        {
            // StoryboardChanged runs only when the name differs, so preparing the same storyboard
            // twice calls it once.
            if (m_ActiveStoryboard == value)
                return;

            m_ActiveStoryboard = value;
            StoryboardChanged();
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////
    /// Stage State
    private bool m_Busy;

    ///////////////////////////////////////////////////////////////////////////////////////
    /// Stage Visible
    public void OnStageActivated()
    {
        Debug.Log("Stage Activated.");

        Activated();
    }

    public void OnStageDeactivated()
    {
        Debug.Log("Stage Deactivated.");

        Deactivated();
    }

    ///////////////////////////////////////////////////////////////////////////////////////
    /// Stage Command API
    public bool StageInitialize(UnityAction<EStatus> onDone)
    {
        if (m_Log)
            Debug.Log("State - StageInitialize");

        // A refused command returns false and never calls onDone. The same holds for the other
        // commands, so callers must check the result.
        if (IsBusy)
        {
            return false;
        }

        Status = EStatus.INITIALIZING;

        // m_Busy stays true until InitializeStage calls back. An override that never calls done
        // leaves every command refused.
        m_Busy = true;

        // With the base hook, done runs synchronously, so the status reaches INIT and onDone fires
        // before this method returns true.
        InitializeStage(delegate ()
        {
            m_Busy = false;
            Status = EStatus.INIT;

            if (onDone != null)
                onDone(Status);
        });


        return true;
    }


    public bool StagePrepare(string storyboard, UnityAction<EStatus> onDone)
    {
        if (m_Log)
            Debug.Log("State - StagePrepare");

        if (IsBusy)
        {
            return false;
        }

        // The storyboard is set while the status is already PREPARING, so StoryboardChanged
        // overrides see that state.
        Status = EStatus.PREPARING;
        ActiveStoryboard = storyboard;

        m_Busy = true;

        if (SingleSceneObject<GStageDirector>.Exist)
        {
            // Listeners are removed right after invoking, so each one registered with the director
            // runs for a single prepare.
            SingleSceneObject<GStageDirector>.G.PrePrepare.Invoke();
            SingleSceneObject<GStageDirector>.G.PrePrepare.RemoveAllListeners();
        }

        PrepareStage(storyboard, delegate ()
        {
            m_Busy = false;
            Status = EStatus.READY;

            if (onDone != null)
                onDone(Status);
        });

        return true;
    }

    public bool StageScreening(string storyboard)
    {
        if (m_Log)
            Debug.Log("State - StagePlaying");

        if (IsBusy)
        {
            return false;
        }
        
        // No busy flag or completion callback here. The status stays SCREENING until StageStop,
        // and a busy stage refuses to start screening.
        Status = EStatus.SCREENING;

        ScreeningStage(storyboard);

        return true;
    }

    public bool StageStop(string storyboard, UnityAction<EStatus> onDone)
    {
        if (m_Log)
            Debug.Log("State - StageStop");

        if (IsBusy)
        {
            return false;
        }

        // If the stage is already stopping or already at INIT, onDone is called at once with the
        // current status and nothing else happens. Any other state, NONE included, goes through
        // the full stop.
        if (Status == EStatus.STOPPING || Status == EStatus.INIT)
        {
            if (onDone != null)
                onDone(Status);
            return true;
        }

        Status = EStatus.STOPPING;


        // These clean-ups run synchronously, before the StopStage hook is called.
        ClearAllMessageBoxRunner();
        StopCameraWalking();
        ClearPropsInstantHighlight();

        m_Busy = true;

        StopStage(storyboard, delegate ()
        {
            m_Busy = false;
            // Returning to INIT lets the stage be prepared again without another StageInitialize.
            Status = EStatus.INIT;

            if (onDone != null)
                onDone(Status);
        });

        return true;
    }


    public enum ESequence
    {
        INIT,
        PREPARE,
        PLAY,
        STOP,
        CLEAR,
    }


    /// <summary>
    /// An empty name gives null. Otherwise the first entry in m_Props with a matching PropsName
    /// wins, and FindPropsCustom is asked only when none matches. m_Props must be non-null.
    /// </summary>
    public StageProps FindProps(string propsName)
    {
        if (string.IsNullOrEmpty(propsName))
            return null;

        foreach (StageProps sp in m_Props)
        {
            if (sp.PropsName == propsName)
                return sp;
        }

        return FindPropsCustom(propsName);
    }

    protected virtual void Activated()
    {
    }

    protected virtual void Deactivated()
    {
    }

    protected virtual void StoryboardChanged()
    {
    }


    /// <summary>
    /// The base InitializeStage, PrepareStage and StopStage complete at once. Overrides must call
    /// done when finished, since that callback clears m_Busy, sets the next status and reaches the
    /// caller's onDone.
    /// </summary>
    protected virtual void InitializeStage(UnityAction done)
    {
        if (done != null)
            done();
    }

    protected virtual void PrepareStage(string storyboard, UnityAction done)
    {
        if (done != null)
            done();
    }

    protected virtual void ScreeningStage(string storyboard)
    {
    }

    protected virtual void StopStage(string storyboard, UnityAction done)
    {
        if (done != null)
            done();
    }

    protected virtual StageProps FindPropsCustom(string propsName)
    {
        return null;
    }


    /// <summary>
    /// The Custom hooks receive the caller's completion callback unchanged, and in this base class
    /// they finish immediately; overrides take over calling it.
    /// </summary>
    protected virtual void CustomScreenPlay(StoryScreenPlay screenPlay, UnityAction done)
    {
        if (done != null)
            done();
    }

    protected virtual void CustomStoryScript(StoryScript storyScript, UnityAction done)
    {
        if (done != null)
            done();
    }

    protected virtual void CustomPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        if (done != null)
            done();
    }

    /// <summary>
    /// Null input is reported and completed at once, so the caller's sequence still advances.
    /// Custom screen plays go straight to CustomScreenPlay without the one-frame wait; all others
    /// run through ExecuteScreenPlay.
    /// </summary>
    public void RunScreenPlay(StoryScreenPlay screenPlay, UnityAction onDone)
    {
        if (m_Log)
            Debug.Log("RunScreenPlay");

        if (screenPlay == null)
        {
            Debug.LogError("Oooops! StoryScreenPlay");
            if (onDone != null)
                onDone();
            return;
        }

        if (screenPlay.IsCustom)
        {
            CustomScreenPlay(screenPlay, onDone);
            return;
        }

        StartCoroutine(ExecuteScreenPlay(screenPlay, onDone));
    }

    /// <summary>
    /// Unlike the other two runners there is no custom branch; every non-null script goes through
    /// ExecuteStoryScript.
    /// </summary>
    public void RunStoryScript(StoryScript storyScript, UnityAction onDone)
    {
        if (m_Log)
            Debug.Log("RunStoryScript");

        if (storyScript == null)
        {
            Debug.LogError("Ooooops! StoryScript");

            if (onDone != null)
                onDone();
            return;
        }

        StartCoroutine(ExecuteStoryScript(storyScript, onDone));
    }

    public void RunPlayActor(StoryPlayActor playActor, UnityAction onDone)
    {
        if (m_Log)
            Debug.Log("RunPlayActor");

        if (playActor == null)
        {
            Debug.LogError("Ooooops! StoryScript");

            if (onDone != null)
                onDone();
            return;
        }

        // IsCustom is checked here, before the wait. A CUSTOM Category is a separate case, handled
        // later in ExecutePlayActor after the one-frame wait.
        if (playActor.IsCustom)
        {
            CustomPlayActor(playActor, onDone);
            return;
        }

        StartCoroutine(ExecutePlayActor(playActor, onDone));
    }

    public string GetRunnerName()
    {
        return m_StageName;
    }


    /// <summary>
    /// Waits one frame, then hands the screen play and its callback to the camera director. When no
    /// director is returned, it completes at once.
    /// </summary>
    private IEnumerator ExecuteScreenPlay(StoryScreenPlay screenPlay, UnityAction onDone)
    {
        // 한템포 쉬고 진행합니다.
        yield return null;

        IRunScreenPlay runScreenPlay = SingleSceneObject<GCameraDirector>.G;
        if (runScreenPlay != null)
            runScreenPlay.RunScreenPlay(screenPlay, onDone);
        else
        {
            if (onDone != null)
                onDone();
        }
    }

    private IEnumerator ExecuteStoryScript(StoryScript storyScript, UnityAction done)
    {
        // 한템포 쉬고 진행합니다.
        yield return null;

        IRunStoryScript runStoryScript = null;
        // Each command picks a message box controller, and TIP is served by GMessageBoxTitle. NONE
        // and unlisted commands leave no runner, so done is called directly and the story
        // continues.
        switch (storyScript.Command)
        {
            case StoryScript.EScriptCommand.NONE:
                Debug.LogWarning("StoryScript Command Not set!");
                break;
            case StoryScript.EScriptCommand.STORYLINE:
                runStoryScript = MessageBoxController<GMessageBoxStoryline>.G;
                break;
            case StoryScript.EScriptCommand.STORY:
                runStoryScript = MessageBoxController<GMessageBoxStory>.G;
                break;
            case StoryScript.EScriptCommand.TIP:
                runStoryScript = MessageBoxController<GMessageBoxTitle>.G;
                break;
            case StoryScript.EScriptCommand.STEP:
                runStoryScript = MessageBoxController<GMessageBoxStep>.G;
                break;
            default:
                Debug.LogWarning("아직 구현되지 않은 StoryScript Command를 사용하였습니다.");
                break;
        }

        if (runStoryScript != null)
            runStoryScript.RunStoryScript(storyScript, done);
        else
        {
            if (done != null)
                done();
        }
    }

    private IEnumerator ExecutePlayActor(StoryPlayActor playActor, UnityAction done)
    {
        // 한템포 쉬고 진행합니다.
        yield return null;

        IRunPlayActor runPlayActor = null;
        // PROPS resolves through FindProps, so FindPropsCustom also applies. CUSTOM hands done to
        // CustomPlayActor and exits with yield break, so the fallback below cannot call done a
        // second time.
        switch (playActor.Category)
        {
            case StoryPlayActor.EActionCategory.NONE:
                Debug.LogWarning("StoryPlayActor의 Category가 정의되지 않았습니다." + playActor.Name);
                break;
            case StoryPlayActor.EActionCategory.PUBLIC:
                runPlayActor = GetPlayActorPublicRunner(playActor.TargetName);
                break;
            case StoryPlayActor.EActionCategory.MBOX:
                runPlayActor = GetPlayActorMessageBoxRunner(playActor.TargetName);
                break;
            case StoryPlayActor.EActionCategory.STAGE:
                runPlayActor = GetPlayActorStageRunner(playActor.TargetName);
                break;
            case StoryPlayActor.EActionCategory.PROPS:
                runPlayActor = FindProps(playActor.TargetName);
                if (runPlayActor == null)
                    Debug.LogWarning("지정된 Props를 찾을 수 없습니다. " + playActor.ToLog);
                break;
            case StoryPlayActor.EActionCategory.CUSTOM:
                CustomPlayActor(playActor, done);
                yield break;
        }

        // Every unresolved category or target ends here, with a warning and an immediate done.
        if (runPlayActor != null)
            runPlayActor.RunPlayActor(playActor, done);
        else
        {
            Debug.LogWarning("NoPlayActor! " + playActor.ToLog);

            if (done != null)
                done();
        }
    }

    IRunPlayActor GetPlayActorPublicRunner(string targetName)
    {
        // Fixed public target names map to scene singletons. PROGRESS and unknown names log a
        // warning and return null, which ExecutePlayActor turns into an immediate completion.
        switch (targetName)
        {
            case "AUXILARY":
                return SingleSceneObject<AuxiliaryControl>.G;
            case "STORYLINE":
                return SingleSceneObject<GStorylineBrowser>.G;
            case "TOOLBAR":
                return SingleSceneObject<PelraRixToolbarControl>.G;
            case "BROWSER":
                return SingleSceneObject<PelraRixBrowser>.G;
            case "SCRIPT":
                return SingleSceneObject<PelraRixScriptBrowser>.G;
            case "CAMERA":
                return SingleSceneObject<GCameraDirector>.G;
            case "LOCATABLE":
                return SingleSceneObject<GLocatableManager>.G;
            case "PROGRESS":
                Debug.LogWarning("아직 연결 정보가 구현되지 않았습니다." + targetName);
                break;
            default:
                Debug.LogWarning("지정된 Public Component를 찾을수 없습니다. " + targetName);
                break;

        }

        return null;
    }

    IRunPlayActor GetPlayActorMessageBoxRunner(string targetName)
    {
        // Same scheme for message boxes; ALERT and TIP return null.
        switch (targetName)
        {
            case "STORYLINE":
                return MessageBoxController<GMessageBoxStoryline>.G;
            case "STORY":
                return MessageBoxController<GMessageBoxStory>.G;
            case "TITLE":
                return MessageBoxController<GMessageBoxTitle>.G;
            case "STEP":
                return MessageBoxController<GMessageBoxStep>.G;
            case "ALERT":
            case "TIP":
                Debug.LogWarning("아직 해당 MessageBox가 구현되지 않았습니다." + targetName);
                break;
            default:
                Debug.LogWarning("지정된 MessageBox Component를 찾을수 없습니다. " + targetName);
                break;

        }

        return null;
    }

    IRunPlayActor GetPlayActorStageRunner(string targetName)
    {

        // Stage targets are looked up through the stage director's GetStageHelper; with no
        // director present the result is null.
        if (SingleSceneObject<GStageDirector>.Exist)
        {
            return SingleSceneObject<GStageDirector>.G.GetStageHelper(targetName);
        }

        Debug.LogWarning("Stage Helper를 찾을 수 없습니다.");

        return null;
    }

    void ClearAllMessageBoxRunner()
    {
        // Each controller is used only if it exists, so stopping also works in scenes that lack
        // some message boxes.
        if (MessageBoxController<GMessageBoxStory>.Exist)
        {
            MessageBoxController<GMessageBoxStory>.G.CloseAllMessage();
        }

        if (MessageBoxController<GMessageBoxStoryline>.Exist)
        {
            MessageBoxController<GMessageBoxStoryline>.G.CloseAllMessage(); 
        }

        if (MessageBoxController<GMessageBoxStep>.Exist)
        {
            MessageBoxController<GMessageBoxStep>.G.CloseAllMessage();
        }
    }

    void StopCameraWalking()
    {
        if (SingleSceneObject<GCameraDirector>.Exist)
        {
            SingleSceneObject<GCameraDirector>.G.StopWalking();
        }
    }

    void ClearPropsInstantHighlight()
    {
        // Clears the instant highlight on every prop in m_Props, which must be non-null.
        foreach (StageProps sp in m_Props)
        {
            sp.ClearInstantHighlight();
        }
    }

    /// <summary>
    /// Uses the first looker whose Name equals storyboard. Returns true only when the camera move
    /// started, and then done is passed to MoveToShootLocation. On false, done is never called, so
    /// the caller must complete on its own. A null array, no matching looker, or no camera director
    /// all give false.
    /// </summary>
    protected bool CameraWalkTo(StoryboardCameraLooker[] lookAts, string storyboard, UnityAction done = null)
    {
        if (lookAts == null)
        {
            return false;
        }

        foreach (StoryboardCameraLooker sco in lookAts)
        {
            // 스토리보드
            if (sco.Name != storyboard)
                continue;

            if (SingleSceneObject<GCameraDirector>.Exist)
            {
                SingleSceneObject<GCameraDirector>.G.ShootLocation = sco.LookTarget;
                SingleSceneObject<GCameraDirector>.G.SetMoveMode(MoveControlMode.LOOK_AT);
                SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(done);
                return true;
            }

            return false;
        }

        Debug.LogWarning("Start LookAt Not Found (" + storyboard + ")");
        return false;
    }


    /// <summary>
    /// Only the first non-null entry whose Name matches storyboard is applied. Each of its
    /// highlight objects gets a new constant yellow overlay Highlighter, recorded in
    /// highlightedList so ClearInstantHighlights can destroy it later. storyboardObjects and the
    /// matched HighlightObjects must be non-null.
    /// </summary>
    protected void StageInstantHighlightOn(StageStoryboardObjects[] storyboardObjects, List<Highlighter> highlightedList, string storyboard)
    {
        foreach (StageStoryboardObjects sco in storyboardObjects)
        {
            if (sco == null)
                continue;

            // 스토리보드
            if (sco.Name != storyboard)
                continue;

            foreach (Transform tf in sco.HighlightObjects)
            {
                var highlighter = tf.gameObject.AddComponent<Highlighter>();
                if (!highlighter)
                {
                    continue;
                }
                highlighter.constant = true;
                highlighter.overlay = true;
                highlighter.constantColor = Color.yellow;
                highlighter.enabled = true;

                highlightedList.Add(highlighter);
            }

            return;
        }
    }

    /// <summary>
    /// Same first-match rule. Hidden transforms are recorded so ClearInstantDeactivates can turn
    /// them back on, and that always sets them active, whatever their state was before.
    /// </summary>
    protected void StageInstantDeactivate(StageStoryboardObjects[] storyboardObjects, List<Transform> deactivatedList, string storyboard)
    {
        foreach (StageStoryboardObjects sco in storyboardObjects)
        {
            if (sco == null)
                continue;

            // 스토리보드
            if (sco.Name != storyboard)
                continue;

            foreach (Transform tf in sco.HideObjects)
            {
                tf.gameObject.SetActive(false);
                deactivatedList.Add(tf);
            }

            return;
        }
    }


    /// <summary>
    /// Mirror of StageInstantDeactivate: shown transforms are recorded so ClearInstantActivates can
    /// hide them again.
    /// </summary>
    protected void StageInstantActivate(StageStoryboardObjects[] storyboardObjects, List<Transform> activatedList, string storyboard)
    {
        foreach (StageStoryboardObjects sco in storyboardObjects)
        {
            if (sco == null)
                continue;

            // 스토리보드
            if (sco.Name != storyboard)
                continue;

            foreach (Transform tf in sco.ShowObjects)
            {
                tf.gameObject.SetActive(true);
                activatedList.Add(tf);
            }

            return;
        }
    }


    protected void ClearInstantHighlights(List<Highlighter> highlightedList)
    {
        if (highlightedList == null)
        {
            return;
        }

        foreach (var highlighter in highlightedList)
        {
            // Unity's bool conversion skips components already destroyed; Destroy itself takes
            // effect at the end of the frame.
            if (highlighter)
            {
                Destroy(highlighter);
            }
        }
        // Clearing the list lets the same list be reused for another round of highlights.
        highlightedList.Clear();
    }

    protected void ClearInstantDeactivates(List<Transform> deactivatedList)
    {
        if (deactivatedList == null)
        {
            return;
        }

        foreach (var tf in deactivatedList)
        {
            if (tf)
            {
                tf.gameObject.SetActive(true);
            }
        }
        deactivatedList.Clear();
    }

    protected void ClearInstantActivates(List<Transform> activatedList)
    {
        if (activatedList == null)
        {
            return;
        }

        foreach (var tf in activatedList)
        {
            if (tf)
            {
                tf.gameObject.SetActive(false);
            }
        }
        activatedList.Clear();
    }

    /// <summary>
    /// Destroys every still-existing GameObject in the list and then empties it; a null list is
    /// ignored.
    /// </summary>
    protected void ClearInstantObject(List<GameObject> objectList)
    {
        if (objectList == null)
        {
            return;
        }

        foreach (var go in objectList)
        {
            if (go)
            {
                Destroy(go);
            }
        }
        objectList.Clear();
    }

}
