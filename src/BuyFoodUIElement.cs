/*
 * Row of the buy-food popup: holds its widgets, food id and cost, and a buy press passes its id to
 * the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BuyFoodUIElement : MonoBehaviour
{

    [HideInInspector]
    public BuyFoodPoppup buyFoodPoppup;

    public int id;

    public Image foodImage;

    public Text costText;

    public Text countText;

    public Button buyButton;

    public Text foodNameText;

    public int cost;

    public void OnBuyButton()
    {
        buyFoodPoppup.BuyElement( id );
    }
}
