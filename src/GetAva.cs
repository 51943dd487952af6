/*
 * Fills the ally choice buttons in turn. Each GetAvatar call puts an ally's avatar on the next
 * button, shows the matching entry of GOs and wires the click to that ally's action method. The
 * action method passes the ally's ID to PlayerData.SetAllyIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetAva : MonoBehaviour
{

    public static GetAva instance;

    public List<GameObject> allyButtons;
    public List<GameObject> GOs;
    /// <summary>
    /// Next free slot in allyButtons and GOs. It grows by one with each GetAvatar call, so more
    /// calls than list entries throw.
    /// </summary>
    int counter;
    int[] indexesOfAlly = new int[4];

    void Awake() {
        if (instance == null) {
            instance = this;
        }

        counter = 0;
    }

    public void GetAvatar(int index) {
        allyButtons[counter].GetComponentInChildren<Image>().sprite = AllyParametersValueDectementer.instance.parameters[index].avatar;
        // Only indices 0 to 3 get a click handler; any other index logs an error but still shows
        // the slot and advances counter. Example: a first call GetAvatar(2) gives button 0 the
        // avatar of parameters[2], and clicking it passes parameters[2].ID to SetAllyIndex.
        if (index == 0) {
            indexesOfAlly[index] = index;
            allyButtons[counter].GetComponentInChildren<Button>().onClick.AddListener(() => action_0());
        } else if (index == 1) {
            indexesOfAlly[index] = index;
            allyButtons[counter].GetComponentInChildren<Button>().onClick.AddListener(() => action_1());
        } else if (index == 2) {
            indexesOfAlly[index] = index;
            allyButtons[counter].GetComponentInChildren<Button>().onClick.AddListener(() => action_2());
        } else if (index == 3) {
            indexesOfAlly[index] = index;
            allyButtons[counter].GetComponentInChildren<Button>().onClick.AddListener(() => action_3());
        } else {
            Debug.LogError("WAS ERROR");
        }
        GOs[counter].SetActive(true);
        counter++;
    }

    public void action_0() {
        PlayerData.instance.SetAllyIndex(AllyParametersValueDectementer.instance.parameters[indexesOfAlly[0]].ID);
    }

    public void action_1() {
        PlayerData.instance.SetAllyIndex(AllyParametersValueDectementer.instance.parameters[indexesOfAlly[1]].ID);
    }

    public void action_2() {
        PlayerData.instance.SetAllyIndex(AllyParametersValueDectementer.instance.parameters[indexesOfAlly[2]].ID);
    }

    public void action_3() {
        PlayerData.instance.SetAllyIndex(AllyParametersValueDectementer.instance.parameters[indexesOfAlly[3]].ID);
    }
}
