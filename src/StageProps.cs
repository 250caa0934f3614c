/*
 * Carries out the story play actors sent to a scene prop. RunPlayActor picks a branch by command:
 * subclass handling, highlighting, showing or hiding the object, or a serialized action event.
 * Highlighting either switches a Highlighter that is already on the object or adds a temporary
 * yellow one. m_InstantHighlight records that temporary one so ClearInstantHighlight can remove
 * only that one. Commands that are not supported, and actions with no listeners, log a warning and
 * still call done.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Listeners get the command target and the completion callback.
/// </summary>
[System.Serializable]
public class PropsActionEvent : UnityEvent<string, UnityAction>
{
}

public class StageProps : MonoBehaviour, IRunPlayActor
{
    public string PropsName;

    public PropsActionEvent OnAction;



    /// <summary>
    /// True only while the Highlighter on this object was added by InstantHighlight, so
    /// ClearInstantHighlight never destroys one that was already there.
    /// </summary>
    private bool                    m_InstantHighlight; //강제적 하이라이트 플래그


    public void RunPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        // Handled cases return right away, and their handler calls done. Cases that break fall
        // through to the final log and done call.
        switch (playActor.Command)
        {
            case EActionCommand.CUSTOM:
                {
                    PropsPlayActor(playActor, done);
                    return;
                }
            case EActionCommand.HIGHLIGHT:
                {
                    // A missing or unparsable first param gives false, so HIGHLIGHT with no params
                    // turns the highlight off.
                    PropsHighlight(playActor.BoolParamsAt(0), done);
                    return;
                }


            case EActionCommand.SHOW:
                {
                    // Like HIGHLIGHT, an absent or invalid param gives false, which hides the
                    // object.
                    PropsShow(playActor.BoolParamsAt(0), done);
                    return;
                }

            //쇼케이스를 회전시킨다, 
            //돋보기로 돌출부분을 확대한다
            //손전등으로 어두운 부분을 밝게 비춘다
            case EActionCommand.ACTION:
                {
                    // GetPersistentEventCount counts only listeners assigned in the inspector, so
                    // listeners added at runtime with AddListener don't make this branch run.
                    if(OnAction.GetPersistentEventCount() > 0)
                    {
                        SingleSceneObject<FindManager>.G.SetSelectGameObject(gameObject);
                        // done goes to the listeners and this method does not call it here, so
                        // completion depends on a listener invoking it.
                        OnAction.Invoke(playActor.CommandTarget, done);
                        return;
                    }
                    else
                    {
                        Debug.LogWarning("Props에 Action이 등록되지 않아 수행할 수 없습니다.");
                    }
                        
                    break;
                }
            default:
                Debug.LogWarning("지원하지 않는 Command 입니다."+playActor.ToLog);
                break;
        }

        Debug.Log(playActor.ToLog);

        if (done != null)
        {
            done();
        }
    }

    public string GetRunnerName()
    {
        return PropsName;
    }

    public virtual void Resotre()
    {
        
    }

    /// <summary>
    /// Runs for CUSTOM commands. Subclasses override it, and this base only warns and completes at
    /// once.
    /// </summary>
    public virtual void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.LogWarning("Unknown Props PlayActor");

        if (done != null)
        { 
            done();
        }
    }

    public void ClearInstantHighlight()
    {
        // Without the flag, any Highlighter present came from elsewhere and is left alone.
        if (!m_InstantHighlight)
            return;

        m_InstantHighlight = false;
        HighlightingSystem.Highlighter highlighter = GetComponent<HighlightingSystem.Highlighter>();
        if (highlighter != null)
        {
            Debug.Log("Instant Highlight Cleared.");
            Destroy(highlighter);
        }
    }

    private void PropsHighlight(bool enableHighlight, UnityAction done)
	{
        //StageProps를 상속 받은 콤포넌트에 Highlight 콤포넌트가 있는지 확인하여 처리
        HighlightingSystem.Highlighter highlighter = GetComponent<HighlightingSystem.Highlighter>();
        // An existing Highlighter, including one added earlier by InstantHighlight, is only
        // enabled or disabled, never removed here.
        if (highlighter)
        {
            highlighter.enabled = enableHighlight;
        }
        else
        {
            // With no Highlighter present, a request to disable does nothing, and only enabling
            // adds one.
            InstantHighlight(enableHighlight);
        }

        if (done != null)
        {
            done();
        }
    }

    //멀티미디어나, Spot, Blink같이 Highlight가 기본 하지 않음
    private void InstantHighlight(bool on)
    {
        if (!on)
            return;

        // Objects with a RectTransform, which are UI elements, get a warning and no highlight.
        if(GetComponent<RectTransform>())
        {
            Debug.LogWarning("Highlight for UI Component.");
            return;
        } 

        // Adds a constant yellow overlay highlight and sets the flag, so a later
        // ClearInstantHighlight destroys this component.
        HighlightingSystem.Highlighter h = gameObject.AddComponent<HighlightingSystem.Highlighter>();
        h.enabled = true;
        m_InstantHighlight = true;
        h.constant = true;
        h.overlay = true;
        h.constantColor = Color.yellow;
    }

    private void PropsShow(bool showProps, UnityAction done)
    {
        // Deactivating turns off the whole GameObject, but done is still called within this same
        // call.
        gameObject.SetActive(showProps);

        if(done != null)
        {
            done();
        }
    }
}
