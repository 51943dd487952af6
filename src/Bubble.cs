using UnityEngine;

/// <summary>
/// Marks a soap bubble, so the wash can find and remove them all.
/// </summary>
public class Bubble : MonoBehaviour
{
}
