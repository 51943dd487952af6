using UnityEngine;

/// <summary>
/// Menu class for buying food
/// </summary>
public class BuyFoodPoppup : PoppupMenu {

	public BuyFoodUIElement[] elements;

	private int tempCurCount;

	void Awake() {
		base.Awake();
		SetData();
	}
	/// <summary>
	/// Element index equals food index, so food needs at least as many entries as elements.
	/// </summary>
	private void SetData() {
		for(int i = 0; i < elements.Length; i++) {
			elements[i].buyFoodPoppup = this;
			elements[i].id = i;
			elements[i].foodImage.sprite = PlayerData.instance.food[i].sprite;
			elements[i].costText.text = PlayerData.instance.food[i].cost.ToString();
			elements[i].cost = PlayerData.instance.food[i].cost;
			elements[i].foodNameText.text = PlayerData.instance.food[i].name;
		}
	}
	/// <summary>
	/// Counts and affordability refresh every time the popup is shown.
	/// </summary>
	void OnEnable() {
		UpdateData();
	}

	/// <summary>
	/// Call when its needed to update data
	/// </summary>
	public void UpdateData() {
		for(int i = 0; i < elements.Length; i++) {
			tempCurCount = PlayerData.instance.food[i].curCount;
			elements[i].countText.text = tempCurCount.ToString();
			// A buy button is enabled only when its cost fits the current money.
			elements[i].buyButton.interactable = elements[i].cost <= PlayerData.instance.GetMoney();
		}
	}

	/// <summary>
	/// Buy some food by id
	/// </summary>
	/// <param name="id">Food id</param>
	public void BuyElement(int id) {
		// Affordability is decided by button state in UpdateData.
		PlayerData.instance.food[id].curCount++;
		PlayerData.instance.AddMoney(-PlayerData.instance.food[id].cost);
		PlayerData.instance.AddRewardForBuyFood();
		UpdateData();
	}
}
