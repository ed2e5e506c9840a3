/*
 * Serializable record of one resource product, filled in through the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class ShopResourceItem
{
	public string productID;
	public float money;
	public string localizedPrice;
}
