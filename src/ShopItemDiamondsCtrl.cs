/*
 * Shows one diamond pack in the shop. Populate fills the picture, count, price and discount badge
 * and keeps the product ID, BuyClicked passes that ID to the diamonds panel, and Update disables
 * the button for the diamonds_1 pack while no rewarded ad for buy_diamond can be shown.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class ShopItemDiamondsCtrl : MonoBehaviour
{
	public Image image;
	public TMP_Text txt_count;
	public TMP_Text txt_money;
	public TMP_Text txt_percentage;
	public GameObject discount;
	public Button btn;
	private string productID;

	void Start()
	{

	}

	void Update()
	{
		if (productID == "diamonds_1" && AppodealCtrl.instance.CanShowRewarded("buy_diamond") == false)
		{
			btn.interactable = false;
		}
		else
		{
			btn.interactable = true;
		}
	}

	public void BuyClicked()
	{
		ShopDiamondsPanelCtrl.instance.BuyClicked(productID);
	}

	public void Populate(string _productID, Sprite sprite, string count, string money, int percentage)
	{
		productID = _productID;
		image.sprite = sprite;
		if (count == "1")
		{
			txt_count.text = count + " Diamond";
		}
		else
		{
			txt_count.text = count + " Diamonds";
		}
		txt_money.text = money;
		txt_percentage.text = "-" + percentage + "%";
		// A zero percentage hides the badge, though "-0%" is still written into its text.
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
