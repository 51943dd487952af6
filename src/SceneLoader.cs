/*
 * Resets the time scale, records the target name in PlayerData.instance.loadSceneName, then opens
 * the scene named "loading".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class SceneLoader : MonoBehaviour {

    void LoadScene(string name)
    {
        Time.timeScale = 1;
        PlayerData.instance.loadSceneName = name;        
        SceneManager.LoadScene("loading");
    }

    public void LoadGameScene()
    {
        LoadScene ("game");
    }

    public void LoadMainScene()
    {
        LoadScene("main");
    }
}
