/*
 * Shop item view that forwards its click to the owning ShopPoppup with the id assigned in SetData.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUIElement : MonoBehaviour
{
    [HideInInspector]
    public ShopPoppup shopPoppup;
    public int id;
    public Image itemImage;
    public GameObject costPanel;
    public GameObject usePanle;
    public GameObject usedImageGO;
    public Button selectButton;
    public Text costText;

    public void OnElementClick()
    {
        shopPoppup.ElementClick(id);
    }


}
