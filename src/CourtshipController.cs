/*
 * Runs a staged cleaning minigame. A click in the cleaning zone locks the menus, swaps the camera
 * and scene objects, and activates the first stage's mechanic. Each mechanic reports progress
 * through AddStageProgressValue, and a stage ends when its progress reaches 1. After the last
 * stage, EndCourtship restores the scene and fires OnEndCourtship, which unlocks the UI and
 * applies the stat changes and reward. isInCourtship is a toggle, so SwitchState must run once on
 * entry and once on exit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using System;
/// <summary>
/// One entry per stage, in play order. stageProgressValueIncrement is progress per second of
/// contact, so 0.05 fills a stage in 20 seconds.
/// </summary>
[System.Serializable]
public class CourtshipStageData
{
    public CourtshipStage info;
    public bool isNeedClearBubbles;
    public float stageProgressValueIncrement = 0.05f;
}
public class CourtshipController : MonoBehaviour
{
    public bool isCanCourtship = true;
    public Button courtshipStartButton;
    public Sprite spriteStartProcess;
    public Sprite spriteEndProcess;
    /// <summary>
    /// Only the scene-change handler set in Start refreshes this, so it keeps its Inspector value
    /// until the first scene change.
    /// </summary>
    public bool isPlayerInZone;
    [HideInInspector] public bool inProcess;

    public GameObject[] objectsToActivateAtStartCourtship;
    public GameObject[] objectsToDeactivateAtStartCourtship;

    public Vector3 mainCameraPosition;
    public Vector3 mainCameraEuler;
    [Tooltip("NB: Relative to the camera position")]public Vector3 dragPosition;

    public SceneType cleaningZone;
    public Slider progressSlider;

    public CourtshipStageData[] stages;

    private bool isInCourtship;
    private Vector3 startCameraPos;
    private Vector3 startCameraEuler;

    /// <summary>
    /// Index into stages; it briefly equals stages.Length after the last stage finishes, until
    /// StartStage resets it to 0.
    /// </summary>
    public int curStage;
    public float curStageProgressValue;
    public System.Action OnPlayerCourtshipEnd;
    public System.Action OnEndCourtship;
    private void Awake()
    {
        courtshipStartButton.onClick.AddListener(OnCourtshipStartButtonClick);        
    }
    public void Start()
    {
        CheckCourtshipToday();
        // Each scene change recomputes whether the player stands in the cleaning zone.
        MainController.instance.moveOnSceneController.sceneChanged += () => CheckPlayerZone(MainController.instance.moveOnSceneController.curSceneType);
        // Runs after EndCourtship. It undoes the locks that StartCourtship applied and restores
        // the start sprite that the last stage replaced.
        OnEndCourtship += () => 
        {
            progressSlider.gameObject.SetActive(false);
            isCanCourtship = true;
            inProcess = false;
            foreach (var item in MainController.instance.menuController.paramsPanel.elements)
            {
                item.selectButton.interactable = true;
            }
            MainController.instance.menuController.paramsPanel.shopButton.interactable = true;
            MainController.instance.menuController.expPanel.lvlRoot.interactable = true;
            courtshipStartButton.interactable = true;
            courtshipStartButton.GetComponent<Image>().overrideSprite = spriteStartProcess;
            MainController.instance.characterControl.animator.SetTrigger("cleanEnd");
            PlayerData.instance.AddParameterValue(ParamType.Hunger, PlayerData.instance.onCleanHungerDecrement);
            PlayerData.instance.AddParameterValue(ParamType.Toilet, PlayerData.instance.onCleanToiletDecrement);
            PlayerData.instance.AddParameterValue(ParamType.Sleep, PlayerData.instance.onCleanSleepDecrement);
            PlayerData.instance.AddRewardForClean();
        };
    }

    private void CheckPlayerZone(SceneType type)
    {
        isPlayerInZone = type == cleaningZone;
    }

    public void CheckCourtshipToday()
    {
    }
    public void OnCourtshipStartButtonClick()
    {
        // isCanCourtship stays false from the start of a session until OnEndCourtship, so repeated
        // clicks cannot restart a running session.
        if (isPlayerInZone && isCanCourtship)
        {
            StartCourtship();
        }
        else
        {

        }
    }
    /// <summary>
    /// Locks the parameter, shop and level UI and the start button, stops walking, then enters
    /// courtship mode and begins at stage 0.
    /// </summary>
    public void StartCourtship()
    {
        MainController.instance.menuController.HideAllPoppupMenu();
        foreach (var item in MainController.instance.menuController.paramsPanel.elements)
        {
            item.selectButton.interactable = false;
        }
        MainController.instance.menuController.paramsPanel.shopButton.interactable = false;
        MainController.instance.menuController.expPanel.lvlRoot.interactable = false;
        courtshipStartButton.interactable = false;
        MainController.instance.characterControl.isCanWalk = false;
        isCanCourtship = false;
        inProcess = true;
        SwitchState();
        StartStage();
    }

    /// <summary>
    /// Clears bubbles, flips isInCourtship and applies that state to the objects and the camera;
    /// two calls return the scene to its previous state.
    /// </summary>
    private void SwitchState()
    {
        DestroyAllBubbles();
        isInCourtship = !isInCourtship;
        SetActiveObjects(isInCourtship);
        SwithCameraPos(isInCourtship);
    }

    private void SetActiveObjects(bool value)
    {
        for (int i = 0; i < objectsToActivateAtStartCourtship.Length; i++)
        {
            objectsToActivateAtStartCourtship[i].SetActive(value);
        }
        for (int i = 0; i < objectsToDeactivateAtStartCourtship.Length; i++)
        {
            objectsToDeactivateAtStartCourtship[i].SetActive(!value);
        }
    }

    /// <summary>
    /// On entry, saves the camera pose, moves the camera to the character position plus
    /// mainCameraPosition, and places the current stage's dragged object at dragPosition from the
    /// camera. On exit, restores the saved pose, which is valid only after an entry.
    /// </summary>
    private void SwithCameraPos(bool value)
    {
        Debug.Log("Switch Cammera Position with bool = " + value);
        if (value)
        {
            startCameraPos = Camera.main.transform.position;
            startCameraEuler = Camera.main.transform.eulerAngles;
            Camera.main.transform.position = MainController.instance.characterControl.transform.position + mainCameraPosition;

            var _draggedObject = stages[curStage].info.intractableObject.GetComponent<CourtshipMechanic>().draggedObject.gameObject;
            _draggedObject.transform.position = Camera.main.transform.position + dragPosition;
        }
        else
        {
            Camera.main.transform.position = startCameraPos;
            Camera.main.transform.eulerAngles = startCameraEuler;
        }

    }

    private void StartStage()
    {
        SetStageById(0);
    }

    /// <summary>
    /// Resets progress and the slider, then switches off every stage object before enabling only
    /// this one. Earlier mechanics therefore run OnDisable and drop their handlers before this
    /// mechanic subscribes with its own increment.
    /// </summary>
    private void SetStageById(int id)
    {
        curStage = id;
        curStageProgressValue = 0;
        progressSlider.gameObject.SetActive(true);
        progressSlider.value = 0;
        for (int i = 0; i < stages.Length; i++)
        {
            stages[i].info.intractableObject.SetActive(false);
        }
        stages[id].info.intractableObject.SetActive(true);
        stages[id].info.intractableObject.GetComponent<CourtshipMechanic>().Activate();
        stages[id].info.intractableObject.GetComponent<CourtshipMechanic>().stageProgressValueIncrement = stages[id].stageProgressValueIncrement;
        Debug.Log("Set stage with id = " + id);

        // On the last stage, for example id 2 of three stages, the start button shows
        // spriteEndProcess.
        if (id + 1 == stages.Length)
        {
            Debug.Log("Should to change countership icon process");
            courtshipStartButton.GetComponent<Image>().overrideSprite = spriteEndProcess;
        }
    }

    /// <summary>
    /// The active mechanic calls this every frame while it touches its target. The increment is
    /// scaled by Time.deltaTime: with 0.25 at 60 fps, each frame adds about 0.0042, and the stage
    /// ends after four seconds.
    /// </summary>
    public void AddStageProgressValue(float stageProgressValueIncrement)
    {
        curStageProgressValue += stageProgressValueIncrement * Time.deltaTime;
        progressSlider.value = curStageProgressValue;

        if (curStageProgressValue >= 1)
        {
            GoToNextStage();
        }
    }
    private void GoToNextStage()
    {
        // Bubble clearing follows the flag of the stage just finished, before the index moves on.
        if (stages[curStage].isNeedClearBubbles)
        {
            DestroyAllBubbles();
        }
        curStage++;
        // Past the last stage, for example curStage reaching 3 with three stages, the session ends
        // instead of setting a stage.
        if (curStage >= stages.Length)
        {
            EndCourtship();
        }
        else
        {
            SetStageById(curStage);
        }
    }

    public void DestroyAllBubbles()
    {
        var _bubbles = FindObjectsOfType<Bubble>();
        for (int i = _bubbles.Length - 1; i >= 0; i--)
        {
            Destroy(_bubbles[i].gameObject);
        }
    }
    [ContextMenu("EndCourtship")]
    private void EndCourtship()
    {
        // StartCourtship is called again so that SwitchState toggles isInCourtship back to false,
        // which restores the camera and the objects. It also clears isCanCourtship and inProcess,
        // so OnEndCourtship must run after it to set them back, and it restarts stage 0, whose
        // object is switched off again here (its OnDisable drops the drag handlers).
        StartCourtship();
        stages[curStage].info.intractableObject.SetActive(false);
        CheckCourtshipToday();
        
        OnEndCourtship?.Invoke();
    }
}
