/*
 * Freezes or resumes scaled game time by setting Time.timeScale to 0 or 1.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {

    public void SetPause() {
        Time.timeScale = 0;
    }

    public void SetPlay() {
        Time.timeScale = 1;
    }
}
