/*
 * Switches between in-game UI panels. Init collects an IMenu from each entry of menuGOs and
 * initialises it. The Show methods activate one panel by index and hide the rest, and the pause
 * and continue buttons also change the time scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMenuController : MonoBehaviour {

    public MissionPanel missionPanel;
    public GameObject[] menuGOs;
    IMenu[] menus;
    public Text nameText;
    public float winMenuDelay = 1.5f;

    public void Init() {
        menus = new IMenu[menuGOs.Length];
        for (int i = 0; i < menus.Length; i++) {
            menus[i] = menuGOs[i].GetComponent<IMenu>();
            menus[i].Init();
        }
        nameText.text = PlayerData.instance.creatureName;
    }

    /// <summary>
    /// Indices are fixed as 0 game, 1 pause and 2 win, so menuGOs must be ordered that way in the
    /// inspector.
    /// </summary>
    void ShowMenu(int id) {
        for (int i = 0; i < menuGOs.Length; i++) {
            menuGOs[i].SetActive(false);
        }
        menuGOs[id].SetActive(true);
    }

    public void ShowGameMenu() {
        ShowMenu(0);
    }

    public void ShowPauseMenu() {
        ShowMenu(1);
    }

    public void ShowWinMenu() {
        ShowMenu(2);
    }

    public void ShowWinMenuWithDelay() {
        // Invoke calls ShowWinMenu by name after winMenuDelay seconds of scaled time. Renaming
        // that method stops the call, and a zero time scale holds it back.
        Invoke("ShowWinMenu", winMenuDelay);
    }

    public void OnPauseButtonClick() {
        ShowPauseMenu();
        GameController.instance.pauseController.SetPause();
    }

    public void OnContinueButtonClick() {
        ShowGameMenu();
        GameController.instance.pauseController.SetPlay();
    }

    public void OnMenuButtonClick() {
        GameController.instance.sceneLoader.LoadMainScene();
    }
}
