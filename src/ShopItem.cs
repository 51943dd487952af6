/*
 * Serializable shop entry; PlayerData saves and loads its isBought and isUse flags by array index.
 */
using UnityEngine;

[System.Serializable]
public class ShopItem
{
    public ShopItemType type;
    public int cost;
    public bool isBought;
    public bool isUse;
    public Sprite itemSprite;
    public GameObject prefab;
}
