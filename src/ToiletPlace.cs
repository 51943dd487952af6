/*
 * Runs the character's toilet visit. A click sends the character to the Toilet event point.
 * Entering that point shows the visual, takes one hunger and happiness cost and raises Toilet each
 * tick until it is full, then sends the character back. Leaving the point hides the visual and
 * ends the ticks.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class ToiletPlace : MonoBehaviour
{
    public GameObject pixels;
    public bool isInZone;

    /// <summary>
    /// One cached wait of 0.065 s, about 15 ticks per second.
    /// </summary>
    WaitForSeconds time = new WaitForSeconds(0.065f);

    void Start()
    {
        // First throws if no point has type Toilet, so such a point must exist when this runs.
        MainController.instance.characterControl.points
            .First(x => x.type == EventPoinType.Toilet)
            .OnTrigger += SetIsInZoneTrue;
        MainController.instance.characterControl.points
            .First(x => x.type == EventPoinType.Toilet)
            .OnExitTrigger += SetIsInZoneFalse;
    }

    public void OnMouseDown()
    {
        if (MainController.instance.characterControl.isDogOnStartPlace)
        {
            // Sends the character only when it is nearly still and not already in the zone.
            if (MainController.instance.characterControl.agent.velocity.magnitude <= 0.1f && !isInZone)
                MainController.instance.characterControl.MoveToToiletPoint();
        }
    }
    void SetIsInZoneTrue()
    {
        isInZone = true;
        pixels.SetActive(true);
        // A loop from an earlier entry may still be waiting on its tick.
        StopAllCoroutines();
        StartCoroutine(GetToilet());
        PlayerData.instance.AddParameterValue(ParamType.Hunger, -PlayerData.instance.onToiletHungerDecrement);
        PlayerData.instance.AddParameterValue(ParamType.Happiness, -PlayerData.instance.onToiletHappinesDecrement);
    }
    void SetIsInZoneFalse()
    {
        isInZone = false;
        pixels.SetActive(false);
    }
    IEnumerator GetToilet()
    {
        // The flag is checked before each wait, so a tick already waiting still adds one point
        // after exit. Reaching the maximum clears the flag, which ends the loop.
        while (isInZone)
        {
            yield return time;
            PlayerData.instance.AddParameterValue(ParamType.Toilet, 1);
            if (PlayerData.instance.CheckParameterValueIsMax(ParamType.Toilet))
            {
                MainController.instance.characterControl.MoveFromToiletPoint();
                isInZone = false;
            }
        }
    }
}
