using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pulses sclaebleTransform: a scale loop to endScale over duration with LoopType type, started
/// at Start when isSacleOnStart.
/// </summary>
public class ScaleObject : MonoBehaviour
{
    public LoopType type;
    public RectTransform sclaebleTransform;

    public float endScale;
    public float duration;

    Tween tween;
    [HideInInspector]
    public bool isScaling = false;
    public bool isSacleOnStart = true;
    public Vector3 origScale;

    void Start()
    {
        // Recorded only when unset, so a resting scale set earlier (ParamsPanel) is kept.
        if (origScale == Vector3.zero)
            origScale = sclaebleTransform.localScale;
        if (isSacleOnStart)
            DoScale();
    }

    /// <summary>
    /// Ends a running loop so its tween does not outlive the object.
    /// </summary>
    void OnDestroy()
    {
        StopScale();
    }

    /// <summary>
    /// Starts the loop from the current scale; a running loop is left as it is.
    /// </summary>
    [ContextMenu("DoScale")]
    public void DoScale()
    {
        if (isScaling)
            return;
        tween = sclaebleTransform.DOScale(Vector3.one * endScale, duration).SetLoops(-1, type);
        isScaling = true;
    }

    /// <summary>
    /// Ends a running loop and puts origScale back.
    /// </summary>
    [ContextMenu("StopScale")]
    public void StopScale()
    {
        if (!isScaling)
            return;
        tween.Kill();
        isScaling = false;
        SetDefaultScale();
    }

    public void SetDefaultScale()
    {
        sclaebleTransform.localScale = origScale;
    }

    /// <summary>
    /// Restarts a running loop from the current scale, so a changed endScale takes effect.
    /// </summary>
    public void ResetScale()
    {
        tween.Kill();
        isScaling = false;
        DoScale();
    }
}
