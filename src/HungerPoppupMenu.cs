/*
 * Feeding popup where each element shows one food from PlayerData, matched by position, and eating
 * applies that food's effects to the creature's parameters. Counts are refreshed on enable and
 * after each meal.
 */
using UnityEngine;
using System.Linq;

public class HungerPoppupMenu : PoppupMenu {

    public FoodUIElement[] elements;

    private int tempCurCount;

    void Awake()
    {
        base.Awake();
        SetData();
    }

    private void SetData()
    {
        // Element i is bound to PlayerData food entry i, so the food array needs at least as many
        // entries as there are elements.
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].hungerPoppupMenu = this;
            elements[i].id = i;
            elements[i].foodImage.sprite = PlayerData.instance.food[i].sprite;
            elements[i].foodImageToDrag.sprite = PlayerData.instance.food[i].sprite;
        }
    }

    void OnEnable()
    {
        UpdateData();
    }

    public void UpdateData()
    {
        for (int i = 0; i < elements.Length; i++)
        {
            tempCurCount = PlayerData.instance.food[i].curCount;
            elements[i].foodCountText.text = tempCurCount.ToString();
            // The draggable image is hidden when none of that food is left.
            elements[i].foodImageToDragGO.SetActive(tempCurCount > 0);
        }
    }

    public void EatFood( int id )
    {
        // A hunger parameter already in the Perfect state plays the refuse animation and consumes
        // nothing.
        if (PlayerData.instance.parameters.First(x => x.type == ParamType.Hunger).curState == ParameterValueState.Perfect)
        {
            MainController.instance.characterControl.animator.SetTrigger("Refuse");
            return;
        }
        PlayerData.instance.food[id].curCount--;
        AudioManager.instance.PlayEatFoodSound();
        PlayerData.instance.AddParameterValue(ParamType.Hunger, PlayerData.instance.food[id].hungerValue);
        PlayerData.instance.AddRewardForEat();
        PlayerData.instance.AddParameterValue(ParamType.Toilet, -PlayerData.instance.onEatTioletDecrement );
        PlayerData.instance.AddParameterValue(ParamType.Sleep, -PlayerData.instance.onEatSleepDecrement);
        UpdateData();
    }
}
