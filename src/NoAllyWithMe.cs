/*
 * Makes its Button pass the fixed index 777 to PlayerData.SetAllyIndex on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoAllyWithMe : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(set777);
    }

    void set777()
    {
        PlayerData.instance.SetAllyIndex(777);
    }
}
