/*
 * Shows one resource pack: Populate keeps the product ID, writes the price and discount label and
 * hides the discount badge at zero percent, and BuyClicked passes the kept ID to the resources
 * panel.
 */
using UnityEngine;
using TMPro;

public class ShopItemResourcesCtrl : MonoBehaviour
{
	public TMP_Text txt_money;
	public TMP_Text txt_percentage;
	public GameObject discount;
	private string productID;

	void Start()
	{

	}

	void Update()
	{

	}

	public void BuyClicked()
	{
		ShopResourcesPanelCtrl.instance.BuyClicked(productID);
	}

	public void Populate(string _productID, string money, int percentage)
	{
		productID = _productID;
		txt_money.text = money;
		txt_percentage.text = "-" + percentage + "%";
		if (percentage == 0)
		{
			discount.SetActive(false);
		}
		else
		{
			discount.SetActive(true);
		}
	}
}
