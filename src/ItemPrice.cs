/*
 * Parses an item's list price and blue price from the goods table into a static struct and returns
 * a copy. Non-numeric text makes int.Parse throw.
 */
using System;
using UnityEngine;

public struct BuyPrice
{
    public int price;
    public int qbprice;
}

public class ItemPrice
{
    private static BuyPrice buyPrice;
    
	public static BuyPrice BuyShop(int itemId)
    {
        String qbprice = GameShopReadData.GetAllShop(itemId.ToString(), "BluePrice");
        String price = GameShopReadData.GetAllShop(itemId.ToString(), "Price");
        buyPrice.price = int.Parse(price);
        buyPrice.qbprice = int.Parse(qbprice);
        return buyPrice;
    }
}
