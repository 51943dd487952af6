/*
 * Adds a click listener that plays the tap sound through AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapSound : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { AudioManager.instance.PlayTapSound(); });
    }
}
