/*
 * Handles five click actions that either open a popup or move the dog between the Main, Food,
 * Toilet, Sleep and Cleanness scenes. For a move, a click starts a walk to a screen edge and hooks
 * a zone-enter handler onto the black screen's OnFullFade. That handler warps the dog to the
 * opposite edge, shows the target scene through MoveOnSceneController and locks the buttons for
 * transitionBlockDelay seconds. Every click also queues a rescale step that enlarges the chosen
 * button on the next full fade. Element indices run Main, Food, Toilet, Sleep, Cleanness, while
 * ShowScene indices run Main, Toilet, Sleep, Food, Cleanness.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ParamsPanel : MonoBehaviour
{
    /// <summary>
    /// SetActions and the fade steps use indices 0 to 4, so at least five elements are required.
    /// </summary>
    public ParamUIElement[] elements;
    public Button shopButton;
    /// <summary>
    /// One action per element, built by SetActions and handed to each element in Init.
    /// </summary>
    private Action[] OnElementsClicks;
    /// <summary>
    /// Seconds the buttons stay non-interactable after a scene switch; WaitForSeconds counts scaled
    /// time.
    /// </summary>
    public float transitionBlockDelay = 2f;
    /// <summary>
    /// Scale of the button for the current scene; every other button gets usualScaleFactor as its
    /// end scale.
    /// </summary>
    public float curSceneScaleFactor = 1.2f;
    public float usualScaleFactor = 1.1f;
    private float moveToToiletDelay = 2f;  

    /// <summary>
    /// Element 0 is the Main button, and curSceneType starts as Main, so it starts at
    /// curSceneScaleFactor (1.2 by default) in transform, endScale and origScale alike.
    /// </summary>
    void Start()
    {
        elements[0].transform.localScale = Vector3.one * curSceneScaleFactor;
        elements[0].scaleObject.endScale = curSceneScaleFactor;
        elements[0].scaleObject.origScale = Vector3.one * curSceneScaleFactor;
    }

    /// <summary>
    /// SetActions must run first because element i receives OnElementsClicks[i]. The loop bound is
    /// the PlayerData parameter count, so elements needs at least that many entries, and any index
    /// above 4 would receive a null action.
    /// </summary>
    public void Init()
    {
        SetActions();
        for (int i = 0; i < PlayerData.instance.parameters.Length; i++)
        {
            elements[i].Init(this, i, OnElementsClicks[i]);
        }
    }

    private void SetActions()
    {
        // A fresh array on each call, so each += below starts from null and acts as a plain
        // assignment; calling again replaces the actions instead of stacking them.
        OnElementsClicks = new Action[elements.Length];
        // Main button, ignored during courtship. In Main it opens the happiness popup. From Toilet
        // or Sleep the dog walks left and enters Main on the right. From Food or Cleanness it
        // walks right and enters on the left. Each walk needs the dog on its start place.
        OnElementsClicks[0] += () =>
        {
       
            if (MainController.instance.courtshipController.inProcess)
                return;
            if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Main)
            {
                MainController.instance.menuController.ShowHappinessPoppupMenu();
            }
            else if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Toilet && MainController.instance.characterControl.isDogOnStartPlace)
            {
                MainController.instance.characterControl.MoveToLeftPoint();

                // Setting OnFullFade to null drops every earlier subscriber, including rescale
                // steps queued by earlier clicks. Only this transition's handler and the rescale
                // step added below then fire on the next full fade.
                MainController.instance.menuController.blackScreen.OnFullFade = null;
                MainController.instance.menuController.blackScreen.OnFullFade += OnMainZoneEnterFromRight;
            }
            else if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Sleep && MainController.instance.characterControl. isDogOnStartPlace)
            {
                MainController.instance.characterControl.MoveToLeftPoint();

                MainController.instance.menuController.blackScreen.OnFullFade = null;
                MainController.instance.menuController.blackScreen.OnFullFade += OnMainZoneEnterFromRight;
            }
            else if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Food && MainController.instance.characterControl.isDogOnStartPlace)
            {
                MainController.instance.characterControl.MoveToRightPoint();

                MainController.instance.menuController.blackScreen.OnFullFade = null;
                MainController.instance.menuController.blackScreen.OnFullFade += OnMainZoneEnterFromLeft;
            }
            else if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Cleanness && MainController.instance.characterControl.isDogOnStartPlace)
            {
                MainController.instance.characterControl.MoveToRightPoint();

                MainController.instance.menuController.blackScreen.OnFullFade = null;
                MainController.instance.menuController.blackScreen.OnFullFade += OnMainZoneEnterFromLeft;
            }
            else if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Sleep && PlayerData.instance.isSleep)
            {
                // Reached only in Sleep with the dog off its start place, since Sleep with the dog
                // on it is caught earlier. It calls Sconre's StopCoroutine, returns the dog to its
                // start point, calls SetDayOnFade, clears isSleep and hides activateOnEnterObject.
                Sconre.instance.StopCoroutine();
                MainController.instance.characterControl.MoveToStartPoint();
                MainController.instance.dayNightController.SetDayOnFade();
                PlayerData.instance.isSleep = false;
                MainController.instance.activateOnEnterObject.SetActive(false);
            }

            // Added on every click that passes the courtship check, whatever branch ran. The popup
            // and wake branches do not clear OnFullFade, so this step can stack with earlier ones.
            // On the next full fade it sets every button to scale 1 and usualScaleFactor, resets
            // any running scale, then enlarges this button.
            MainController.instance.menuController.blackScreen.OnFullFade += () =>
            {
                foreach (var element in elements)
                {
                    element.transform.localScale = Vector3.one;
                    element.scaleObject.endScale = usualScaleFactor;
                    if(element.scaleObject.isScaling)
                        element.scaleObject.ResetScale();
                }
                elements[0].transform.localScale = curSceneScaleFactor * Vector3.one;
                elements[0].scaleObject.endScale = curSceneScaleFactor;
                elements[0].scaleObject.origScale = Vector3.one * curSceneScaleFactor;
            };

        };

        // Food button. In Food it opens the hunger popup. From Main it walks left with no
        // start-place check, from Toilet or Sleep it walks left, and from Cleanness it walks
        // right; each ends with Food entered from the opposite side.
        OnElementsClicks[1] += () =>
        {
            if (MainController.instance.courtshipController.inProcess)
                return;
            if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Food)
            {
                MainController.instance.menuController.ShowHungerPoppupMenu();
            }
            else if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Main)
            {
                MainController.instance.characterControl.MoveToLeftPoint();

                MainController.instance.menuController.blackScreen.OnFullFade = null;
                MainController.instance.menuController.blackScreen.OnFullFade += OnFoodZoneEnterFromRight;
            }
            else if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Toilet && MainController.instance.characterControl.isDogOnStartPlace)
            {
                MainController.instance.characterControl.MoveToLeftPoint();

                MainController.instance.menuController.blackScreen.OnFullFade = null;
                MainController.instance.menuController.blackScreen.OnFullFade += OnFoodZoneEnterFromRight;
            }
            else if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Sleep && MainController.instance.characterControl. isDogOnStartPlace)
            {
                MainController.instance.characterControl.MoveToLeftPoint();

                MainController.instance.menuController.blackScreen.OnFullFade = null;
                MainController.instance.menuController.blackScreen.OnFullFade += OnFoodZoneEnterFromRight;
            }
            else if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Cleanness && MainController.instance.characterControl.isDogOnStartPlace)
            {
                
                MainController.instance.characterControl.MoveToRightPoint();

                MainController.instance.menuController.blackScreen.OnFullFade = null;
                MainController.instance.menuController.blackScreen.OnFullFade += OnFoodZoneEnterFromLeft;
            }
            else if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Sleep&&PlayerData.instance.isSleep)
            {
                // The same wake path as the Main button, reached only in Sleep with the dog off
                // its start place.
                Sconre.instance.StopCoroutine();
                MainController.instance.characterControl.MoveToStartPoint();
                MainController.instance.dayNightController.SetDayOnFade();
                PlayerData.instance.isSleep = false;
                MainController.instance.activateOnEnterObject.SetActive(false);
            }

            MainController.instance.menuController.blackScreen.OnFullFade += () =>
            {
                foreach (var element in elements)
                {
                    element.transform.localScale = Vector3.one;
                    element.scaleObject.endScale = usualScaleFactor;
                    if (element.scaleObject.isScaling)
                        element.scaleObject.ResetScale();
                }
                elements[1].transform.localScale = curSceneScaleFactor * Vector3.one;
                elements[1].scaleObject.endScale = curSceneScaleFactor;
                elements[1].scaleObject.origScale = Vector3.one * curSceneScaleFactor;
            };
        };

        // Toilet button; it closes popups first. In Toilet with the dog on its start place it
        // either refuses or walks to the toilet point. From Sleep it walks left, and from Main,
        // Food or Cleanness it walks right.
        OnElementsClicks[2] += () =>
        {
            if (MainController.instance.courtshipController.inProcess)
                return;
            MainController.instance.menuController.HideAllPoppupMenu();

            if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Toilet && MainController.instance.characterControl.isDogOnStartPlace)
            {
                // Refuses when the value is within 30 of its maximum. With maxValue 100, a
                // curValue of 70 or more triggers Refuse, while 69 sends the dog to the toilet.
                if (PlayerData.instance.parameters[2].curValue >=
                    PlayerData.instance.parameters[2].maxValue - 30)
                {
                    MainController.instance.characterControl.animator.SetTrigger("Refuse");
                }
                else
                {
                    MainController.instance.characterControl.MoveToToiletPoint();
                }
            }
            else if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Sleep && MainController.instance.characterControl.isDogOnStartPlace)
            {
                MainController.instance.characterControl.MoveToLeftPoint();

                MainController.instance.menuController.blackScreen.OnFullFade = null;
                MainController.instance.menuController.blackScreen.OnFullFade += OnToiletZoneEnterFromRight;
            }
            else if (MainController.instance.moveOnSceneController.curSceneType != SceneType.Toilet&& MainController.instance.characterControl.isDogOnStartPlace)
            {
                MainController.instance.characterControl.MoveToRightPoint();

                MainController.instance.menuController.blackScreen.OnFullFade = null;
                MainController.instance.menuController.blackScreen.OnFullFade += OnToiletZoneEnterFromLeft;
            }
            else if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Sleep && PlayerData.instance.isSleep)
            {
                // This branch sets Sconre.instance.stopCour instead of calling StopCoroutine(). It
                // runs only in Sleep with the dog off its start place.
                Sconre.instance.stopCour = true;
                MainController.instance.characterControl.MoveToStartPoint();
                MainController.instance.dayNightController.SetDayOnFade();
                PlayerData.instance.isSleep = false;
                MainController.instance.activateOnEnterObject.SetActive(false);
            }
            

            MainController.instance.menuController.blackScreen.OnFullFade += () =>
            {
                foreach (var element in elements)
                {
                    element.transform.localScale = Vector3.one;
                    element.scaleObject.endScale = usualScaleFactor;
                    if (element.scaleObject.isScaling)
                        element.scaleObject.ResetScale();
                }
                elements[2].transform.localScale = curSceneScaleFactor * Vector3.one;
                elements[2].scaleObject.endScale = curSceneScaleFactor;
                elements[2].scaleObject.origScale = Vector3.one * curSceneScaleFactor;
            };
        };

        // Sleep button. In Sleep with the dog on its start place it refuses or walks to the sleep
        // point. From any other scene it walks right and enters Sleep. It has no wake branch.
        OnElementsClicks[3] += () =>
        {
            if (MainController.instance.courtshipController.inProcess)
                return;
            MainController.instance.menuController.HideAllPoppupMenu();
            if (MainController.instance.moveOnSceneController.curSceneType == SceneType.Sleep && MainController.instance.characterControl.isDogOnStartPlace)
            {
                // The same refusal rule as the Toilet button, within 30 of the maximum, applied to
                // parameter 3.
                if (PlayerData.instance.parameters[3].curValue >=
                    PlayerData.instance.parameters[3].maxValue - 30)
                {
                    MainController.instance.characterControl.animator.SetTrigger("Refuse");
                }
                else
                {
                    MainController.instance.characterControl.MoveToSleepPoint();
                }
            }
            else if (MainController.instance.moveOnSceneController.curSceneType != SceneType.Sleep && MainController.instance.characterControl.isDogOnStartPlace)
            {
                MainController.instance.characterControl.MoveToRightPoint();

                MainController.instance.menuController.blackScreen.OnFullFade = null;
                MainController.instance.menuController.blackScreen.OnFullFade += OnSleepZoneEnter;
            }
            

            MainController.instance.menuController.blackScreen.OnFullFade += () =>
            {
                foreach (var element in elements)
                {
                    element.transform.localScale = Vector3.one;
                    element.scaleObject.endScale = usualScaleFactor;
                    if (element.scaleObject.isScaling)
                        element.scaleObject.ResetScale();
                }
                elements[3].transform.localScale = curSceneScaleFactor * Vector3.one;
                elements[3].scaleObject.endScale = curSceneScaleFactor;
                elements[3].scaleObject.origScale = Vector3.one * curSceneScaleFactor;
            };
        };

        // Cleanness button. From any other scene, with the dog on its start place, it walks left
        // and enters Cleanness. Inside Cleanness it only queues the rescale step.
        OnElementsClicks[4] += () =>
        {
            if (MainController.instance.courtshipController.inProcess)
                return;
            MainController.instance.menuController.HideAllPoppupMenu();
            
            
            if (MainController.instance.moveOnSceneController.curSceneType != SceneType.Cleanness && MainController.instance.characterControl.isDogOnStartPlace)
            {
                MainController.instance.characterControl.MoveToLeftPoint();

                MainController.instance.menuController.blackScreen.OnFullFade = null;
                MainController.instance.menuController.blackScreen.OnFullFade += OnCleannessZoneEnter;
            }

            MainController.instance.menuController.blackScreen.OnFullFade += () =>
            {
                foreach (var element in elements)
                {
                    element.transform.localScale = Vector3.one;
                    element.scaleObject.endScale = usualScaleFactor;
                    if (element.scaleObject.isScaling)
                        element.scaleObject.ResetScale();
                }
                elements[4].transform.localScale = curSceneScaleFactor * Vector3.one;
                elements[4].scaleObject.endScale = curSceneScaleFactor;
                elements[4].scaleObject.origScale = Vector3.one * curSceneScaleFactor;
            };
        };
    }
    /// <summary>
    /// Hooked after a walk right from Main, Food or Cleanness. It unsubscribes itself so that a
    /// later full fade does not repeat the switch.
    /// </summary>
    void OnToiletZoneEnterFromLeft()
    {
        // ShowScene(1) below overwrites this with sceneInfos[1].type, so the two agree only if
        // sceneInfos[1] is the Toilet entry.
        MainController.instance.moveOnSceneController.curSceneType = SceneType.Toilet;
        // Teleports the agent to the first way point of the Left event point. First throws if no
        // point has type Left.
        MainController.instance.characterControl.agent.Warp(MainController.instance.characterControl.points
            .First(x => x.type == EventPoinType.Left).way[0].position);
        MainController.instance.characterControl.MoveToStartPoint();
        MainController.instance.moveOnSceneController.ShowScene(1);
        MainController.instance.menuController.blackScreen.OnFullFade -= OnToiletZoneEnterFromLeft;
        // Locks the parameter buttons for transitionBlockDelay seconds, so no click can start
        // another transition during that window.
        StartCoroutine(CR_BlockUIOnTransition());
        MainController.instance.menuController.HideAllPoppupMenu();
        // Every non-Main entry turns the ally objects off; only the two Main entries turn them
        // back on.
        MainController.instance.allyController.SetActive(false);
        MainController.instance.allyAnimal.SetActive(false);
    }

    void pizdec()
    {
        MainController.instance.characterControl.animator.SetBool("inTransition", false);

    }

    /// <summary>
    /// Hooked after a walk left from Sleep; it enters Toilet at the Right event point instead of
    /// the Left.
    /// </summary>
    void OnToiletZoneEnterFromRight()
    {
        MainController.instance.moveOnSceneController.curSceneType = SceneType.Toilet;

        MainController.instance.characterControl.agent.Warp(MainController.instance.characterControl.points
            .First(x => x.type == EventPoinType.Right).way[0].position);
        MainController.instance.characterControl.MoveToStartPoint();
        MainController.instance.moveOnSceneController.ShowScene(1);
        MainController.instance.menuController.blackScreen.OnFullFade -= OnToiletZoneEnterFromRight;
        StartCoroutine(CR_BlockUIOnTransition());
        MainController.instance.menuController.HideAllPoppupMenu();
        MainController.instance.allyController.SetActive(false);
        MainController.instance.allyAnimal.SetActive(false);
    }


    /// <summary>
    /// Hooked by the Sleep button after a walk right; it enters at the Left point and shows scene
    /// 2.
    /// </summary>
    void OnSleepZoneEnter()
    {
        MainController.instance.moveOnSceneController.curSceneType = SceneType.Sleep;

        MainController.instance.characterControl.agent.Warp(MainController.instance.characterControl.points
            .First(x => x.type == EventPoinType.Left).way[0].position);
        MainController.instance.characterControl.MoveToStartPoint();
        MainController.instance.moveOnSceneController.ShowScene(2);
        MainController.instance.menuController.blackScreen.OnFullFade -= OnSleepZoneEnter;
        StartCoroutine(CR_BlockUIOnTransition());
        MainController.instance.menuController.HideAllPoppupMenu();
        MainController.instance.allyController.SetActive(false);
        MainController.instance.allyAnimal.SetActive(false);
    }

    /// <summary>
    /// Hooked after a walk left from Main, Toilet or Sleep; it enters at the Right point and shows
    /// scene 3.
    /// </summary>
    void OnFoodZoneEnterFromRight()
    {
        MainController.instance.moveOnSceneController.curSceneType = SceneType.Food;

        MainController.instance.characterControl.agent.Warp(MainController.instance.characterControl.points
            .First(x=>x.type == EventPoinType.Right).way[0].position);
        MainController.instance.characterControl.MoveToStartPoint();
        MainController.instance.moveOnSceneController.ShowScene(3);
        MainController.instance.menuController.blackScreen.OnFullFade -= OnFoodZoneEnterFromRight;
        StartCoroutine(CR_BlockUIOnTransition());
        MainController.instance.menuController.HideAllPoppupMenu();
        MainController.instance.allyController.SetActive(false);
        MainController.instance.allyAnimal.SetActive(false);
    }

    /// <summary>
    /// Hooked after a walk right from Cleanness; it enters at the Left point and shows scene 3.
    /// </summary>
    void OnFoodZoneEnterFromLeft()
    {
        MainController.instance.moveOnSceneController.curSceneType = SceneType.Food;

        MainController.instance.characterControl.agent.Warp(MainController.instance.characterControl.points
            .First(x => x.type == EventPoinType.Left).way[0].position);
        MainController.instance.characterControl.MoveToStartPoint();
        MainController.instance.moveOnSceneController.ShowScene(3);
        MainController.instance.menuController.blackScreen.OnFullFade -= OnFoodZoneEnterFromLeft;
        StartCoroutine(CR_BlockUIOnTransition());
        MainController.instance.menuController.HideAllPoppupMenu();
        MainController.instance.allyController.SetActive(false);
        MainController.instance.allyAnimal.SetActive(false);
    }

    /// <summary>
    /// Hooked by the Cleanness button after a walk left; it enters at the Right point and shows
    /// scene 4.
    /// </summary>
    void OnCleannessZoneEnter()
    {
        MainController.instance.moveOnSceneController.curSceneType = SceneType.Cleanness;

        MainController.instance.characterControl.agent.Warp(MainController.instance.characterControl.points
            .First(x => x.type == EventPoinType.Right).way[0].position);
        MainController.instance.characterControl.MoveToStartPoint();
        MainController.instance.moveOnSceneController.ShowScene(4);
        MainController.instance.menuController.blackScreen.OnFullFade -= OnCleannessZoneEnter;
        StartCoroutine(CR_BlockUIOnTransition());
        MainController.instance.menuController.HideAllPoppupMenu();
        MainController.instance.allyController.SetActive(false);
        MainController.instance.allyAnimal.SetActive(false);
    }

    /// <summary>
    /// Hooked after a walk right from Food or Cleanness; it shows scene 0 and re-enables the ally
    /// objects.
    /// </summary>
    void OnMainZoneEnterFromLeft()
    {

        MainController.instance.moveOnSceneController.curSceneType = SceneType.Main;
        MainController.instance.characterControl.agent.Warp(MainController.instance.characterControl.points
            .First(x => x.type == EventPoinType.Left).way[0].position);
        MainController.instance.characterControl.MoveToStartPoint();
        MainController.instance.moveOnSceneController.ShowScene(0);
        MainController.instance.menuController.blackScreen.OnFullFade -= OnMainZoneEnterFromLeft;
        StartCoroutine(CR_BlockUIOnTransition());
        MainController.instance.menuController.HideAllPoppupMenu();
        MainController.instance.allyController.SetActive(true);
        MainController.instance.allyAnimal.SetActive(true);
    }

    /// <summary>
    /// Hooked after a walk left from Toilet or Sleep; it enters Main at the Right point.
    /// </summary>
    void OnMainZoneEnterFromRight()
    {
        MainController.instance.moveOnSceneController.curSceneType = SceneType.Main;
        
        MainController.instance.characterControl.agent.Warp(MainController.instance.characterControl.points
            .First(x => x.type == EventPoinType.Right).way[0].position);
        MainController.instance.characterControl.MoveToStartPoint();
        MainController.instance.moveOnSceneController.ShowScene(0);
        MainController.instance.menuController.blackScreen.OnFullFade -= OnMainZoneEnterFromRight;
        StartCoroutine(CR_BlockUIOnTransition());
        MainController.instance.menuController.HideAllPoppupMenu();
        MainController.instance.allyController.SetActive(true);
        MainController.instance.allyAnimal.SetActive(true);

    }

    /// <summary>
    /// Each run stands alone, so when runs overlap the first to finish re-enables all buttons even
    /// while a later one is still waiting.
    /// </summary>
    IEnumerator CR_BlockUIOnTransition()
    {
        foreach (var element in elements)
        {
            element.selectButton.interactable = false;
        }
        WaitForSeconds wfs = new WaitForSeconds(transitionBlockDelay);
        yield return wfs;
        foreach (var element in elements)
        {
            element.selectButton.interactable = true;
        }
    }
}
