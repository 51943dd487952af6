using UnityEngine;

/// <summary>
/// Main controller class
/// </summary>
public class MainController : MonoBehaviour {

    public static MainController instance;  // Instance link

    public MenuController menuController;							// Menu controller link
    public SceneLoader sceneLoader;

	public CharacterControl characterControl;						// Character controller link
	public MoveOnSceneController moveOnSceneController;				// Move on scene controller link

	public DayNightController dayNightController;					// DayNight controller link
	public TutorialController tutorialController;					// Tutorial controller link
	public CourtshipController courtshipController;					// Courtship controller link

	public GameObject allyController;

	public GameObject allyAnimal;

	public GameObject activateOnEnterObject;

	public System.Action MainSceneStarted;

	/// <summary>
	/// OnAwake event for getting MainController instance
	/// </summary>
	void Awake() {
		// Set in Awake so other scripts can use it in their Start.
		instance = this;
	}

    /// <summary>
    /// OnStart system event
    /// </summary>
    void Start ()
    {
		// Cleanness starts full on every scene start.
		PlayerData.instance.SetMaxParameterValue(ParamType.Cleanness);
		AudioManager.instance.PlayMenuBackgroundSound();
		menuController.Init();
		
		if (!PlayerData.instance.isFirstStart) {
			StartGame();
		} else {
			// First start opens creature creation with parameter decrement turned off.
			CreateCharacter();
		}
		// Sleep never carries over into a new scene start.
		PlayerData.instance.isSleep = false;

		PlayerData.instance.debugLevelId = -1;
	}

	private void CreateCharacter() {
		menuController.ShowCreatureSetMenu();
		PlayerData.instance.decrementer.SetDecrementedValue(false);
	}

	/// <summary>
	/// Start game - show tutorial if not showed, or start main game
	/// </summary>
	public void StartGame() {
		// When tutorialShow is true the main scene starts directly; otherwise the tutorial runs.
		if (PlayerData.instance.tutorialShow) {
			moveOnSceneController.ShowScene(0);
			menuController.ShowMainMenu();
			menuController.SetData();
			PlayerData.instance.SetFirstStarted();
			PlayerData.instance.decrementer.SetDecrementedValue(true);
			AudioManager.instance.SetPlayerWalkingSource(false);
			if(MainSceneStarted != null) {
				MainSceneStarted();
			}
		} else {
			menuController.ShowMainMenu();
			menuController.SetData();
			tutorialController.StartTutorial();
		}
		
    }
}
