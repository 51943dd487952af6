/*
 * Holds a shop item type and the GameObject spawned for it.
 */
using UnityEngine;

public class ItemPlace : MonoBehaviour
{
    public ShopItemType type;
    public GameObject spawnedItemGO;
}
