/*
 * Swaps a Text's content with a fade. SetText stores the new string in PendingText and starts
 * AlphaFade(true), which fades to 0, writes PendingText into the text, clears it and starts a fade
 * back to 1. A call made during a running fade first writes the older pending string, so that
 * string is not lost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 텍스트를 사라지게 하거나 나타나게 합니다.
/// </summary>
public class TextAlphaAnimator : MonoBehaviour {

    public Text TargetText;
    public string PendingText;

    [Range(0, 1)]
    public float FadeDuration = 0.2f;

    private void Start()
    {
        if(!TargetText) TargetText = GetComponent<Text>();
        if(string.IsNullOrEmpty(PendingText) && TargetText != null)
        {
            TargetText.text = string.Empty;
        }
    }

    public void SetText(string txt)
    {
        if(!TargetText) return;

        if(!string.IsNullOrEmpty(PendingText))
        {
            TargetText.text = PendingText;
        }

        PendingText = txt;
        
        StopAllCoroutines();
        StartCoroutine(AlphaFade(true));
    }

    IEnumerator AlphaFade(bool toOff)
    {
        float targetAlpha = toOff ? 0 : 1;
        float currAlpha = toOff ? 1 : 0;
        float time = 0;

        var colorBr = TargetText.color;

        while(colorBr.a != targetAlpha)
        {
            yield return null;
            time += Time.deltaTime;
            // Lerp clamps the fraction, so after FadeDuration the alpha equals the target and the
            // loop stops; with 0.2 s, fading out, 0.05 s in gives 0.75.
            colorBr.a = Mathf.Lerp(currAlpha, targetAlpha, time / FadeDuration);
            TargetText.color = colorBr;
        }
        
        colorBr.a = targetAlpha;
        TargetText.color = colorBr;

        if(toOff)
        {
            if(PendingText == string.Empty)
            {
                PendingText = " ";
            }
            TargetText.text = this.PendingText;
            PendingText = string.Empty;
            StartCoroutine(AlphaFade(false));
        }
    }
}
