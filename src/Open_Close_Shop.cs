/*
 * Shows or hides the shop panel, freeing the cursor while it is open, and buys items: Buy refuses
 * an item already owned or one the coin balance can't cover, and otherwise marks it owned, starts
 * the server sync and deducts its price.
 */
using UnityEngine;

public class Open_Close_Shop : MonoBehaviour
{
    public GameObject ShopPanel;
    public Bought_Store Store;
    public bool IsShopOpen;

    public void OpenShop()
    {
        ShopPanel.SetActive(true);
        IsShopOpen = true;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    public void CloseShop()
    {
        ShopPanel.SetActive(false);
        IsShopOpen = false;
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
    }

    // For the shop's item buttons, each with its own index
    public void Buy(int itemIndex)
    {
        GameDataManager data = GameDataManager.Instance;
        int price = Store.Buyables[itemIndex];
        if (data.PurchasedItems[itemIndex])
        {
            Debug.Log("Item " + itemIndex + " is already owned.");
            return;
        }
        if (data.CoinBalance < price)
        {
            Debug.Log("Item " + itemIndex + " costs " + price + " coins; you have " + data.CoinBalance + ".");
            return;
        }
        data.PurchasedItems[itemIndex] = true;
        data.StartCoroutine(data.SyncPurchaseToServer(itemIndex));
        data.AddCoins(-price);
    }
}
