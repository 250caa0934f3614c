/*
 * Holds the stages assigned in the inspector, finds them by name and switches the active one,
 * chaining stop, initialize and prepare through completion callbacks. PrepareStage rejects an
 * unknown name or a busy active stage. Otherwise it stops the current stage first, and only inside
 * the stop callback does it activate and prepare the new one. Stage switches go through the
 * ActiveStage setter, which calls OnStageDeactivated on the old stage before OnStageActivated on
 * the new one. Helpers are found by matching the runner name each one reports.
 */
using UnityEngine;
using UnityEngine.Events;

public class GStageDirector : SingleSceneObject<GStageDirector>
{
    [SerializeField]
    private StoryStage[] m_Stages;
    [ReadOnly]
    [SerializeField]
    private StoryStage m_ActiveStage;
    [ReadOnly]
    [SerializeField]
    private StoryStage m_PendingStage;

    [SerializeField]
    private StageRunnerHelper[] m_StageHelper;

    private UnityEvent m_PrePrepare = new UnityEvent();
    public UnityEvent PrePrepare
    {
        get
        {
            return m_PrePrepare;
        }
    }

    void Awake()
    {
        m_ActiveStage = null;
    }

    void Start()
    {
        Initialize();
    }

    public StoryStage ActiveStage
    {
        get { return m_ActiveStage; }
        // Assigning the stage that is already active does nothing, so the deactivate/activate pair
        // runs only on a real change. A null value deactivates the old stage without activating
        // anything.
        private set
        {
            if (m_ActiveStage == value)
            {
                return;
            }

            if (value)
            {
                Debug.Log ( value.m_StageName + " 스테이지가 활성화 되었습니다.");
            }
            
            if (m_ActiveStage)
            {
                m_ActiveStage.OnStageDeactivated();
            }

            m_ActiveStage = value;

            if (m_ActiveStage)
            {
                m_ActiveStage.OnStageActivated();
            }
        }
    }

    /// <summary>
    /// Linear search on m_StageName; the first match wins when names repeat, and an unknown name
    /// gives null.
    /// </summary>
    public StoryStage Stage(string stageName)
    {
        foreach (StoryStage each in m_Stages)
        {
            if (each.m_StageName == stageName)
            {
                return each;
            }
        }

        return null;
    }

    public bool StageExist(string stageName)
    {
        return (Stage(stageName) != null);
    }

    /// <summary>
    /// Null slots in the helper array are skipped; null is returned when no helper reports
    /// targetName.
    /// </summary>
    public IRunPlayActor GetStageHelper(string targetName)
    {
        foreach (var each in m_StageHelper)
        {
            if (each == null)
            {
                continue;
            }

            if (each.GetRunnerName() == targetName)
            {
                return each;
            }
        }

        return null;
    }

    public void PrepareStage(string storyboard, string stageName, UnityEngine.Events.UnityAction onPrepared)
    {
        StoryStage stage = Stage(stageName);
        if (!stage)
        {
            Debug.LogError(stageName + " 스테이지를 찾을 수 없습니다.");
            return;
        }

        if (!ActiveStage)
        {
            Debug.Log("진행중이던 스테이지가 없어 신규로 활성화 합니다.");
            PreapreStageInternal(storyboard, stageName, onPrepared);
            return;
        }

        // A busy stage is neither stopped nor replaced, and onPrepared is not called in this case.
        if (ActiveStage.IsBusy)
        {
            Debug.LogError("Error Stage is BUSY");
            return;
        }

        Debug.Log("진행중이던 스테이지가 없어 신규로 활성화 합니다.");
        // The new stage is prepared only after the old one reports that it has stopped; the status
        // passed back is ignored.
        ActiveStage.StageStop(storyboard, (StoryStage.EStatus v) =>
        {
            PreapreStageInternal(storyboard, stageName, onPrepared);
        });
    }

    public void StopStage(string storyboard, UnityAction onStopped)
    {
        if (!ActiveStage)
        {
            if (onStopped != null)
            {
                onStopped.Invoke();
            }

            return;
        }

        Debug.Log("<b>StopStage" + storyboard + "</b>");
        ActiveStage.StageStop(storyboard, (StoryStage.EStatus v) =>
        {
            if (onStopped != null)
            {
                onStopped.Invoke();
            }
        });
    }

    /* 장치 내 전용 메소드 */
    private void PreapreStageInternal(string storyboard, string stageName, UnityEngine.Events.UnityAction onPrepared)
    {
        ActiveStage = Stage(stageName);
        // A stage that needs initializing must report INIT before StagePrepare runs. Any other
        // status logs an error and leaves onPrepared uncalled.
        if (ActiveStage.IsNeedInit)
        {
            ActiveStage.StageInitialize((StoryStage.EStatus v) =>
            {
                if (v != StoryStage.EStatus.INIT)
                {
                    Debug.LogError("Maybe failed to INIT?");
                    return;
                }
                ActiveStage.StagePrepare(storyboard, (StoryStage.EStatus s) =>
                {
                    if (onPrepared != null)
                    {
                        onPrepared.Invoke();
                    }
                });
            });
        }
        else
        {
            /* Do not need INIT stage */
            ActiveStage.StagePrepare(storyboard, (StoryStage.EStatus s) =>
            {
                if (onPrepared != null)
                {
                    onPrepared.Invoke();
                }
            });
        }
    }

    private void Initialize()
    {
    }
}
