/*
 * Scene entry point, reachable through the static instance set in Awake. Awake initialises the
 * menus. Start plays background sound, calls ShowNow on MIBEVO_Show when an instance exists, picks
 * a quest id and then starts the quest.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

    public static GameController instance;

    public QuestController questController;
    public BotController botController;
    public PlayerController playerController;
    public GameMenuController menuController;
    public PauseController pauseController;

    public SceneLoader sceneLoader;

    public PlaceInfo[] cityPlaces;

    private void Awake() {
        instance = this;
        menuController.Init();
    }

    private void Start() {
        if (AudioManager.instance != null) {
            AudioManager.instance.PlayIngameBackgroundSound();
        }

        if (MIBEVO_Show.Instance != null) {
            MIBEVO_Show.Instance.ShowNow();
        }

        // A debugLevelId of -1 picks a random quest; any other value is used directly as the quest
        // index.
        if (PlayerData.instance.debugLevelId == -1) {
            questController.SetRandomQuestId();
        } else {
            questController.SetQuestId(PlayerData.instance.debugLevelId);
        }
        questController.StartQuest();
    }

    public void DebugTimeScale(float scale) {
        Time.timeScale = scale;
    }
}
