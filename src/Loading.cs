/*
 * Starts loading the scene named in PlayerData asynchronously and copies its 0 to 1 progress onto
 * a slider every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

    public Slider loadingSlider;
    AsyncOperation asyncO;

    void Start() {
        asyncO = SceneManager.LoadSceneAsync(PlayerData.instance.loadSceneName);
    }

    void Update() {
        loadingSlider.value = asyncO.progress;
    }
}
