/*
 * Fills one catalog cover from a MainStory and cross-fades two canvas groups when it is
 * highlighted. SetArticle writes the title, the parent's texture and the synopsis, shows the
 * normal group and hides the highlight group. CoverHighlighted then fades between the two groups
 * and, on highlight, hands the stored Synopsis to DescriptionTextEffect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using StoryMaker;

/// <summary>
/// 강좌 카탈로그를 보여줍니다.
/// </summary>
public class CatalogCoverFrameEffect : MonoBehaviour
{
    public Text TargetText;
    public string Synopsis;
    public CanvasGroup EffectTarget;
    public CanvasGroup EffectTargetNormal;

    public MainStory StoryData;

    float transitionTime = 0.2f;

    public void SetArticle(MainStory story)
    {
        if(story == null) return;
        Debug.Log("Set Story + " + story.Title);

        StoryData = story;
        
        if(TargetText != null)
        {
            TargetText.text = story.Title;
        }

        string CourseSprite = story.CourseSprite;

        if(!string.IsNullOrEmpty(CourseSprite))
        {
            // Textures load from the UIArticleSprites resource folder onto the parent's RawImage,
            // so the parent object needs one.
            this.transform.parent.gameObject.GetComponent<RawImage>().texture = Resources.Load("UIArticleSprites/" + story.CourseSprite) as Texture;
        }
        else
        {
            this.transform.parent.gameObject.GetComponent<RawImage>().texture = Resources.Load("UIArticleSprites/" + "학습목록_이미지5") as Texture;
        }

        if(EffectTarget){
            EffectTarget.alpha = 0;
        }
        if(EffectTargetNormal)
        {
            EffectTargetNormal.alpha = 1;
        }

        this.Synopsis = story.Synopsis;
        this.gameObject.SetActive(true);
    }

    public void CoverHighlighted(bool highlighted)
    {
        if(EffectTarget == null){
            return;
        }
        // Stopping the running fade first keeps two coroutines from writing the alpha at once.
        StopAllCoroutines();
        StartCoroutine(AlphaTransition(highlighted ? 1 : 0));

        if(highlighted)
        {
            SingleSceneObject<DescriptionTextEffect>.G.SetText(Synopsis);
        }
    }

    private IEnumerator AlphaTransition(float targetAlpha)
    {
        var startAlpha = EffectTarget.alpha;
        if(startAlpha == targetAlpha)
        {
            yield break;
        }
        var elapsed = 0.0f;
        // Mathf.Lerp clamps its fraction at 1, so the alpha lands exactly on the target and the
        // loop ends; fading up from 0, after 0.1 s of the 0.2 s transition the alpha is 0.5.
        while(EffectTarget.alpha != targetAlpha)
        {
            yield return null;
            
            elapsed += Time.deltaTime;
            EffectTarget.alpha = Mathf.Lerp(startAlpha, targetAlpha, elapsed / transitionTime);
            EffectTargetNormal.alpha = 1 - EffectTarget.alpha;
        }
        EffectTarget.alpha = targetAlpha;
        EffectTargetNormal.alpha = 1 - EffectTarget.alpha;
    }
}
