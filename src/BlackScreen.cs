using System.Collections;
using UnityEngine;

/// <summary>
/// Full-screen fade: StartShow fades canvasGroup to black, raises OnFullFade at full black, then
/// fades back and hides it.
/// </summary>
public class BlackScreen : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public float fadeTime = 0.5f;

    /// <summary>
    /// Raised once per fade at full black; callers set, add to and clear it.
    /// </summary>
    public System.Action OnFullFade;

    private Coroutine fadeCoroutine;

    /// <summary>
    /// A call during a fade starts it again from clear, so one fade runs at a time.
    /// </summary>
    public void StartShow()
    {
        if (fadeCoroutine != null)
            StopCoroutine(fadeCoroutine);
        fadeCoroutine = StartCoroutine(CR_Fade());
    }

    IEnumerator CR_Fade()
    {
        canvasGroup.alpha = 0;
        canvasGroup.gameObject.SetActive(true);
        for (float t = 0; t < fadeTime; t += Time.deltaTime)
        {
            canvasGroup.alpha = t / fadeTime;
            yield return null;
        }
        canvasGroup.alpha = 1;

        if (OnFullFade != null)
            OnFullFade();

        for (float t = 0; t < fadeTime; t += Time.deltaTime)
        {
            canvasGroup.alpha = 1 - t / fadeTime;
            yield return null;
        }
        canvasGroup.alpha = 0;
        canvasGroup.gameObject.SetActive(false);
        fadeCoroutine = null;
    }
}
