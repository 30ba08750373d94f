/*
 * Keeps one persistent player record across scenes: coin balance, email and purchase flags. It
 * pushes changes to a web API. Awake keeps the first instance and destroys later copies. The login
 * flow fills the record through InitializeData. Minigames call AddCoins, which changes the local
 * balance and then posts it, with the email, as a form from a coroutine. The results of these
 * requests are only logged, and the local balance is kept even when a request fails.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameDataManager : MonoBehaviour {
    public static GameDataManager Instance;

    [Header("API Settings")]
    private string updateCoinsEndpoint = "https://game-portal.example/wp-json/wccp/v1/update-coins"; 
    private string purchaseItemEndpoint = "https://game-portal.example/wp-json/wccp/v1/purchase-item";

    private string apiKey = "YOUR_API_KEY";

    [Header("Player Data - Synced From Server")]
    public int CoinBalance;
    public string UserEmail;
    public bool[] PurchasedItems = new bool[22]; // To track 22 items

    /// <summary>
    /// The object survives scene loads, so returning to a scene that holds another copy would
    /// otherwise leave two managers.
    /// </summary>
    void Awake() {
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
        }
    }

    public void InitializeData(int coinBalance, string email, bool[] purchasedItems) {
        CoinBalance = coinBalance;
        UserEmail = email;
        // Stores the given array reference, replacing the default 22-element array, so the length
        // afterwards is whatever the caller passed.
        PurchasedItems = purchasedItems;
    }

    // Adds coins won (or, when negative, spent) and sends the new balance to the server
    public void AddCoins(int coins) {
        CoinBalance += coins;
        // StartCoroutine runs the coroutine synchronously up to its first yield, so the form
        // captures the balance right after this addition; for example, 10 plus 5 sends 15.
        StartCoroutine(UpdateCoinsOnServer());
    }

    // This specifically handles the ownership boolean
    public IEnumerator SyncPurchaseToServer(int itemIndex) {
        WWWForm form = new WWWForm();
        form.AddField("email", UserEmail);
        form.AddField("item_index", itemIndex);

        using (UnityWebRequest www = UnityWebRequest.Post(purchaseItemEndpoint, form)) {
            www.SetRequestHeader("X-Api-Key", apiKey);
            yield return www.SendWebRequest();

            if (www.result == UnityWebRequest.Result.Success) {
                Debug.Log($"Successfully synced purchase for item {itemIndex} with server.");
            } else {
                Debug.LogError($"Error syncing purchase for item {itemIndex}: {www.error}");
            }
        }
    }

    /// <summary>
    /// Sends the full current balance rather than the change that triggered the call.
    /// </summary>
    public IEnumerator UpdateCoinsOnServer() {
        WWWForm form = new WWWForm();
        form.AddField("email", UserEmail);
        form.AddField("new_balance", CoinBalance);

        using (UnityWebRequest www = UnityWebRequest.Post(updateCoinsEndpoint, form)) {
            www.SetRequestHeader("X-Api-Key", apiKey);
            yield return www.SendWebRequest();

            if (www.result == UnityWebRequest.Result.Success) {
                Debug.Log("Server successfully updated with new coin balance.");
            } else {
                Debug.LogError("Error updating coins on server: " + www.error);
            }
        }
    }
}
