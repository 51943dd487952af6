using UnityEngine;

/// <summary>
/// Switches the day and night objects, at once or on the black screen's next full fade.
/// </summary>
public class DayNightController : MonoBehaviour
{
    public GameObject[] dayObjects;
    public GameObject[] nightObjects;

    /// <summary>
    /// Every scene start begins in daytime; MainController.Start also clears the sleep flag.
    /// </summary>
    public void Init()
    {
        SetDayNow();
    }

    public void SetDayNow()
    {
        SetActiveObjects(true);
    }

    public void SetNightNow()
    {
        SetActiveObjects(false);
    }

    /// <summary>
    /// The handler runs at the next full fade and removes itself.
    /// </summary>
    public void SetDayOnFade()
    {
        MainController.instance.menuController.blackScreen.OnFullFade += OnFullFadeSetDay;
        MainController.instance.menuController.blackScreen.StartShow();
    }

    public void SetNightOnFade()
    {
        MainController.instance.menuController.blackScreen.OnFullFade += OnFullFadeSetNight;
        MainController.instance.menuController.blackScreen.StartShow();
    }

    void OnFullFadeSetDay()
    {
        SetDayNow();
        MainController.instance.menuController.blackScreen.OnFullFade -= OnFullFadeSetDay;
    }

    void OnFullFadeSetNight()
    {
        SetNightNow();
        MainController.instance.menuController.blackScreen.OnFullFade -= OnFullFadeSetNight;
    }

    void SetActiveObjects(bool isDay)
    {
        for (int i = 0; i < dayObjects.Length; i++)
        {
            dayObjects[i].SetActive(isDay);
        }
        for (int i = 0; i < nightObjects.Length; i++)
        {
            nightObjects[i].SetActive(!isDay);
        }
    }
}
