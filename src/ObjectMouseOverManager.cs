/*
 * Turns this object's Highlighter on while the pointer hovers over it, and off on exit, over UI,
 * or when the object is disabled. During the Guide02UsePipet outline, each toggle is also
 * forwarded to the pipette tutorial substage.
 */
using UnityEngine;
using HighlightingSystem;

/// <summary>
/// 객체의 마우스 오버 상황에서 하이라이트 처리 관리
/// </summary>
public class ObjectMouseOverManager : MonoBehaviour
{
    //----------
    private void OnDisable()
    {
        EnableHighlighter(false);
    }

    //---------------------------------------------------------
    public void OnMouseEnter()
    {
        if (GCameraDirector.IsOverUIObject())
        {
            return;
        }

        EnableHighlighter(true);
    }

    //----------
    public void OnMouseOver()
    {
        // This runs every frame while hovering, so UI appearing over the object turns the
        // highlight off without an exit event.
        if (GCameraDirector.IsOverUIObject())
        {
            EnableHighlighter(false);
            return;
        }

        EnableHighlighter(true);
    }

    //----------
    public void OnMouseExit()
    {
        if (GCameraDirector.IsOverUIObject())
        {
            EnableHighlighter(false);
            return;
        }

        EnableHighlighter(false);
    }

    //---------------------------------------------------------
    /// <summary>
    /// 하이라이터 활성 & 비활성 & 실습모드 처리
    /// </summary>
    /// <param name="enable"></param>
    public void EnableHighlighter(bool enable)
    {
        if (this.gameObject == null) {
            return;
        }

        // With no storyteller present, the highlight is only toggled and nothing is forwarded.
        if (SingleSceneObject<GStoryteller>.G == null)
        {
            Highlighter h2 = this.gameObject.GetComponent<Highlighter>();
            if (h2 != null && h2.tween == true)
            {
                h2.enabled = enable;
            }
            return;
        }

        Highlighter h1 = this.gameObject.GetComponent<Highlighter>();
        // Only highlighters with tween set are toggled.
        if (h1 != null && h1.tween == true)
        {
            h1.enabled = enable;
        }

        // The forward happens for both on and off calls, so the substage is notified on exit as
        // well.
        if (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName =="Guide02UsePipet" && SingleSceneObject<GStageDirector>.G != null)
        {
            StoryStage storyStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
            SubstageUsePipet script = ((StageTutorial)storyStage).m_UsePipetScript.GetComponent<SubstageUsePipet>();
            if (script)
            {
                script.OnMouseOver(this.gameObject);
            }
        }
    }
}
