/*
 * Changes a Text by fading its CanvasGroup out, swapping in the pending text and fading back in,
 * taking 0.15 seconds each way. Without a CanvasGroup the text is set at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DescriptionTextEffect : SingleSceneObject<DescriptionTextEffect> {
    public Text TargetText;
    public CanvasGroup EffectTarget;
    [Multiline]
    public string PendingText;

    float transitionTime = 0.15f;

    public void SetText(string text) {
        if(text == null) return;
        if(TargetText == false) return;

        if(EffectTarget == false) {
            TargetText.text = text;
        } else {
            StopAllCoroutines();
            // A new request that arrives during a fade first commits the text still pending, at
            // full alpha, and the next fade starts from there.
            if (PendingText.Length > 0) {
                TargetText.text = PendingText;
                EffectTarget.alpha = 1f;
            }
            PendingText = text;

            StartCoroutine(AlphaFade(0f));
        }
    }

    IEnumerator AlphaFade(float targetAlpha) {
        yield return null;
        float startAlpha = EffectTarget.alpha;
        if (startAlpha == targetAlpha && PendingText.Length == 0)
            yield break;
        var elapsed = 0f;
        // Alpha moves by elapsed/0.15, so at 60 frames per second each fade takes about 9 frames.
        // Lerp clamps at the target, which ends the loop.
        while(EffectTarget.alpha != targetAlpha) {
            yield return null;
            elapsed += Time.deltaTime;
            EffectTarget.alpha = Mathf.Lerp(startAlpha, targetAlpha, elapsed/transitionTime);
        }
        EffectTarget.alpha = targetAlpha;

        if(PendingText.Length == 0)
            yield break;
        // 애니메이션이 끝나면 텍스트 변경펜딩을 실행한다.
        TargetText.text = PendingText;
        PendingText = string.Empty;
        StartCoroutine(AlphaFade(1f));
    }


	
}
