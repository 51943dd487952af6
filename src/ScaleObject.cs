using UnityEngine;
using DG.Tweening;

/// <summary>
/// Serialized scale settings; the methods have no bodies, so calls to them change nothing.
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
    }

    /// <summary>
    /// StopScale is empty, so this has no effect on the transform.
    /// </summary>
    void OnDestroy()
    {
        StopScale();
    }

    [ContextMenu("DoScale")]
    public void DoScale()
    {
    }

    [ContextMenu("StopScale")]
    public void StopScale()
    {
    }

    public void SetDefaultScale()
    {
    }

    public void ResetScale()
    {
    }
}
