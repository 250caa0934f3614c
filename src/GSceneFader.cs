/*
 * Fades the screen by instantiating a fader prefab under this object and animating its CanvasGroup
 * alpha over mFadeTime seconds. A fade in runs alpha from 1 to 0 and then destroys the fader. A
 * fade out runs from 0 to 1 and leaves the fader covering the screen until the next StartFade
 * removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 씬과 독립적으로 유지 되는 페이더 객체
// 페이딩을 위한 객체를 생성.
// 페이드 인이 끝나면 페이딩 객체를 제거한다.
public class GSceneFader : SingleSceneObject<GSceneFader>
{
    [Range(0.0f,1.0f)]    
    public float mFadeTime = 0.5f;

    // 페이드 인 혹은 아웃을 실행한다.
    public void StartFade( bool fadeIn, UnityEngine.Events.UnityAction onDone = null )
    {
        // Stops any fade still running and drops its fader first, so a new fade replaces an
        // earlier one; the interrupted fade's onDone is never called.
        StopAllCoroutines();
        RemoveChild();

        var fader = Instantiate( Resources.Load<GameObject>( "Prefabs/SceneFaderPrefab" ), transform );

        var canvasGroup = fader.GetComponent<CanvasGroup>();

        StartCoroutine( Fade( fadeIn, canvasGroup, onDone) );

        fader.SetActive( true );
    }

    private IEnumerator Fade( bool fadeIn, CanvasGroup canvasGroup, UnityEngine.Events.UnityAction onDone)
    {
        float start = fadeIn ? 1 : 0;
        float end   = fadeIn ? 0 : 1;

        canvasGroup.alpha = start;
        
        // Holds the start alpha for one frame before timing begins.
        yield return null;

        float elapsed = 0f;
        while(elapsed < mFadeTime) 
        {
            yield return null;

            elapsed += Time.deltaTime;
            
            // With mFadeTime 0.5 and elapsed 0.25, t is 0.5 and alpha sits halfway. Mathf.Lerp
            // clamps t, so a last frame that overshoots mFadeTime does not go past end.
            canvasGroup.alpha = Mathf.Lerp( start , end, elapsed / mFadeTime);
        }

        canvasGroup.alpha = end;

        Debug.Log("GSceneFader - Done " + fadeIn);

        // onDone runs before a fade-in fader is removed, so the callback still sees the fader in
        // place.
        if(onDone != null)
            onDone.Invoke();

        if(fadeIn)
            RemoveChild();
    }

    void RemoveChild()
    { 
        // Only the first child is destroyed, and Destroy takes effect at the end of the frame.
        if(transform.childCount > 0)
            Destroy(transform.GetChild(0).gameObject);
    }
}
