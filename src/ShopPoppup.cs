/*
 * Mirrors PlayerData.shopItems into ShopUIElements by index. Awake binds each element's id, cost
 * text and sprite once, and OnEnable and every click refresh the bought, in-use and affordability
 * state. ElementClick buys an item on its first click and then toggles its use, keeping at most
 * one used item per type.
 */
using UnityEngine;

public class ShopPoppup : PoppupMenu
{
    public ShopUIElement[] elements;
    // Use this for initialization
    void Awake()
    {
        base.Awake();
        SetData();
    }

    void SetData()
    {
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].shopPoppup = this;
            elements[i].id = i;
            // Element i shows shopItems[i], so there must be no more elements than shop items.
            elements[i].costText.text = PlayerData.instance.shopItems[i].cost.ToString();
            elements[i].itemImage.sprite = PlayerData.instance.shopItems[i].itemSprite;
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
            elements[i].costPanel.SetActive(!PlayerData.instance.shopItems[i].isBought);
            elements[i].usePanle.SetActive(PlayerData.instance.shopItems[i].isBought);
            elements[i].usedImageGO.SetActive(PlayerData.instance.shopItems[i].isUse);
            // An unbought item is clickable only if affordable, so cost 50 with 30 money disables
            // it; bought items stay clickable so their use can be toggled.
            elements[i].selectButton.interactable = PlayerData.instance.shopItems[i].cost <=
                                                    PlayerData.instance.GetMoney() || PlayerData.instance.shopItems[i].isBought;
        }
    }

    public void ElementClick(int id)
    {
        // Money is not checked here; affordability rests on the selectButton.interactable flag set
        // in UpdateData.
        if (!PlayerData.instance.shopItems[id].isBought)
        {
            PlayerData.instance.shopItems[id].isBought = true;
            PlayerData.instance.AddMoney(-PlayerData.instance.shopItems[id].cost);
            PlayerData.instance.AddRewardForBuyItem();
        }
        else
        {
            if (PlayerData.instance.shopItems[id].isUse)
            {
                PlayerData.instance.shopItems[id].isUse = false;
            }
            else
            {
                // Clears use on every item of the same type first, so choosing item B of a type
                // deselects item A of that type.
                for (int i = 0; i < PlayerData.instance.shopItems.Length; i++)
                {
                    if(PlayerData.instance.shopItems[i].type == PlayerData.instance.shopItems[id].type)
                        PlayerData.instance.shopItems[i].isUse = false;
                }
                PlayerData.instance.shopItems[id].isUse = true;
            }
            // Spawned items are refreshed only when use changes, not on purchase.
            MainController.instance.characterControl.SpawnShopItems();
        }


        // Refreshes every element, including affordability after the money change.
        UpdateData();
    }
}
