// Stands in for the GM device notification service: scheduling a notification only logs it.
using UnityEngine;

public class GM_Notifications : MonoBehaviour
{
    public static GM_Notifications instance;

    void Awake()
    {
        instance = this;
    }

    public void SendNotification(string title, string text, int delaySeconds)
    {
        Debug.Log("notification: " + title + " - " + text + " in " + delaySeconds + " s");
    }
}
