/*
 * Activates ally objects and records the order they joined the scene. Start resets state, loads
 * saved allies, then calls AddAlly if count lags curLevel / 5. ActivateAlly shows an ally, stores
 * its index and sets up its parameter UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AllyController : MonoBehaviour
{
    private int rand;
    /// <summary>
    /// Allies activated since Start; also the next slot in orderOfButtons.
    /// </summary>
    private int count;
    
    public static AllyController instance;
    [HideInInspector]
    public bool isCanSave;

    public List<AllyData> listOfAllies = new List<AllyData>();
    /// <summary>
    /// Indices in activation order; the ally at marks[0] keeps its own scale.
    /// </summary>
    public List<int> marks = new List<int>();
    public int[] orderOfButtons = new int[4];

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        // Example: curLevel 10 and one ally loaded gives count 1 < 10 / 5 = 2, so AddAlly runs.
        count = 0;
        AllyParametersValueDectementer.instance.ResetCounter();
        PlayerData.instance.LoadAlly();
        // A kitty owed for a level (5, 10, 15) reached away from the living room joins now.
        if (count < PlayerData.instance.curLevel / 5)
            AddAlly();
    }

    public void AddAlly()
    {
        if (PlayerData.instance.curLevel == 5)
        {
            // Draws random indices until it lands on an ally whose object is inactive.
            do
            {
                rand = Random.Range(0, listOfAllies.Count);
            }
            while (listOfAllies[rand].allyGO.activeInHierarchy);

            // Set before ActivateAlly, which calls AllyStart.
            AllyParametersValueDectementer.instance.needMaxValue = true;

            ActivateAlly(rand);
            ParamUIElement.ShowAddedKittyMessage();
        }
        if (PlayerData.instance.curLevel == 10 || PlayerData.instance.curLevel == 15)
        {
            do
            {
                rand = Random.Range(0, listOfAllies.Count);
            }
            while (listOfAllies[rand].allyGO.activeInHierarchy);

            AllyParametersValueDectementer.instance.needMaxValue = true;

            ActivateAlly(rand);
            listOfAllies[rand].allyGO.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            ParamUIElement.ShowAddedKittyMessage();
        }
    }

    public void ActivateAlly(int id, bool isFromLoad = false)
    {
        // A new ally records its own id; a loaded one records the id saved in
        // orderOfButtons[count].
        if (!isFromLoad)
        {
            marks.Add(id);
        }
        else
        {
            marks.Add(orderOfButtons[count]);
        }
        
        if (!isFromLoad)
        {
            // Writes the new ally's index into the current slot of orderOfButtons.
            orderOfButtons[count] = id;
        }


        print("id = " + id);
        listOfAllies[id].allyGO.SetActive(true);
        listOfAllies[id].isActive = true;
        // Only the first recorded ally keeps its scale; later ones shrink to 0.4.
        if (id != marks[0])
        {
            listOfAllies[id].allyGO.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        }
        AllyParametersValueDectementer.instance.AllyStart();
        
        listOfAllies[id].allyGO.GetComponentInChildren<ParamUIElement>().InitToWorldSpace(id, AllyParametersValueDectementer.instance.parameters[id]);
        // Moves to the next slot for the next activation.
        count++;
    }
}
