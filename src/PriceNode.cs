/*
 * Shop price row. Every frame it writes its amount, price, optional name and description into
 * their labels, and points its buy button at this item's name and the shop controller.
 */
using UnityEngine;

public class PriceNode : MonoBehaviour {
	public GameObject shopController;
	public GameObject buyButton;
	
	public int amount;
	public GameObject amountLabel;
	
	public float price;
	public string itemName = string.Empty;
	public string prefix_price = string.Empty;
	public string postfix_price = string.Empty;
	public GameObject priceLabel;
	
	public string showItemName = string.Empty;
	public GameObject itemLabel;
	
	public string description = string.Empty;
	public GameObject descriptionLabel;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		UpdateName();
	}
	
	private void UpdateName(){
		// The "###,###" format writes 1,000 for 1000 and an empty string for 0.
		amountLabel.GetComponent< UILabel >().text = amount.ToString("###,###");
		
		
		
		// Prices with cents show two decimals: 1.5 shows 1.50 and 0.99 shows 0.99, while 2 shows 2.
		if(price - Mathf.Floor(price) > 0){
			priceLabel.GetComponent< UILabel >().text = prefix_price + price.ToString("###,##0.00") + postfix_price;
		}else{
			priceLabel.GetComponent< UILabel >().text = prefix_price + price.ToString("###,###") + postfix_price;
		}
		
		buyButton.GetComponent<BuyItem>().itemName = itemName;
		buyButton.GetComponent<BuyItem>().shop = shopController;
		
		// The item and description labels are optional; a node without them still shows its amount
		// and price.
		if(itemLabel != null){
			itemLabel.GetComponent< UILabel >().text = showItemName;
		}
		
		if(descriptionLabel != null){
			descriptionLabel.GetComponent< UILabel >().text = description;
		}
	}
}
