/*
 * Runs a tutorial as steps indexed by curTutorial. Each step hides every step object, shows its
 * own and sets parameters and scene, and going past the last step starts normal play. Advancing
 * goes through a black-screen fade: ActivateTutorial is subscribed to OnFullFade and unsubscribes
 * itself at its end, so it runs once per fade. Steps 1 and 2 advance when the character reaches
 * the Start or Sleep point, and each handler removes itself after firing.
 */
using System.Linq;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public int curTutorial;
    public GameObject[] tutorialsGO;
    public EventZone sleepEventZone;

    public void StartTutorial()
    {
        // Runs without a fade; the unsubscribe at the end of ActivateTutorial is then a no-op.
        ActivateTutorial();
    }

    public void ActivateNextTutorial()
    {
        curTutorial++;
        MainController.instance.menuController.blackScreen.OnFullFade += ActivateTutorial;
        MainController.instance.menuController.blackScreen.StartShow();
    }

    void ActivateTutorial()
    {
        for (int i = 0; i < tutorialsGO.Length; i++)
        {
            tutorialsGO[i].SetActive(false);
        }

        if (curTutorial < tutorialsGO.Length)
        {
            tutorialsGO[curTutorial].SetActive(true);
            switch (curTutorial)
            {
                // Step 0 registers no trigger, so it moves on only when ActivateNextTutorial is
                // called.
                case 0:
                    PlayerData.instance.SetParameterValue(ParamType.Hunger, 100);
                    break;
                case 1: PlayerData.instance.SetMaxParameterValue(ParamType.Hunger);
                    PlayerData.instance.SetParameterValue(ParamType.Toilet, 120);
                    MainController.instance.moveOnSceneController.ShowScene(1);
                    MainController.instance.characterControl.points
                        .First(x => x.type == EventPoinType.Start)
                        .OnTrigger += OnStartTriggerActivateNext;
                    break;
                case 2:
                    PlayerData.instance.SetMaxParameterValue(ParamType.Toilet);
                    MainController.instance.dayNightController.SetNightNow();
                    PlayerData.instance.SetParameterValue(ParamType.Sleep, 100);
                    MainController.instance.moveOnSceneController.ShowScene(2);
                    MainController.instance.characterControl.points
                        .First(x => x.type == EventPoinType.Sleep)
                        .OnTrigger += OnSleepTriggerActivateNext;
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Past the last step, day and full sleep are restored, the tutorial is recorded as
            // shown and the game starts. The sleep zone collider turned off in step 2 is enabled
            // again.
            MainController.instance.dayNightController.SetDayNow();
            PlayerData.instance.SetMaxParameterValue(ParamType.Sleep);
            PlayerData.instance.isSleep = false;
            GMHZ_Show.Instance.ShowNow();
            PlayerData.instance.SetTutorialShown();
            MainController.instance.StartGame();
            sleepEventZone.collider.enabled = true;
        }
        MainController.instance.menuController.blackScreen.OnFullFade -= ActivateTutorial;
    }

    void OnStartTriggerActivateNext()
    {
        ActivateNextTutorial();
        MainController.instance.characterControl.points
            .First(x => x.type == EventPoinType.Start)
            .OnTrigger -= OnStartTriggerActivateNext;
    }

    void OnSleepTriggerActivateNext()
    {
        sleepEventZone.collider.enabled = false;
        // Invoke finds GoToStartPlace by name, so that name must stay. The next step's fade starts
        // only after the 5 s delay.
        this.Invoke("GoToStartPlace", 5f);
        MainController.instance.characterControl.points
            .First(x => x.type == EventPoinType.Sleep)
            .OnTrigger -= OnSleepTriggerActivateNext;
    }

    void GoToStartPlace()
    {
        ActivateNextTutorial();
        // The step change waits for the fade, while this sleep-zone click happens at once.
        sleepEventZone.OnMouseDown();
    }
}
