using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One food in the feeding popup; the popup assigns hungerPoppupMenu and id, and dropping the drag
/// icon on the pet feeds that food.
/// </summary>
public class FoodUIElement : MonoBehaviour
{

    [HideInInspector]
    public HungerPoppupMenu hungerPoppupMenu;

    public int id;

    public Image foodImage;

    public Image foodImageToDrag;

    public GameObject foodImageToDragGO;

    public Text foodCountText;

    /// <summary>
    /// Called by the DraggObject on the drag icon when it is released inside the drop zone.
    /// </summary>
    public void OnDropAtZone()
    {
        hungerPoppupMenu.EatFood( id );
    }
}
