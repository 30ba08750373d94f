/*
 * Settles where the thrown object lands. A zone tagged Hit1, Hit2 or Hit3 shows the win panel and
 * awards 1, 3 or 5 coins, while Hit4 shows the lose panel. Each branch moves Empty to this
 * object's position, unlocks the cursor and deactivates this object.
 */
using UnityEngine;
using TMPro;

public class TomahawkHit : MonoBehaviour
{
    public GameObject Win;
    public GameObject Lose;
    public GameObject Empty;
    public int Coinsadd;
    public TMP_Text CoinText;
    public GameObject Controls;
    // Start is called before the first frame update
    void Start()
    {
        // The controls object is removed as soon as this component starts.
        Destroy(Controls);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Hit1"))
        {
            Win.SetActive(true);
            Lose.SetActive(false);
            Empty.SetActive(true);
            // Empty takes this object's position at the moment of the hit, marking the landing
            // spot before this object is hidden.
            Empty.transform.position = gameObject.transform.position;
            CoinText.text = "+1 Coins";
            Coinsadd = 1;
            // Each scoring branch sends the new total balance to the server through AddCoins.
            GameDataManager.Instance.AddCoins(Coinsadd);
            Cursor.lockState = CursorLockMode.None;
            // Deactivating comes last so the steps above can still read the position; an inactive
            // object gets no further collisions, so only one zone scores.
            gameObject.SetActive(false);
        }
        if (col.gameObject.CompareTag("Hit2"))
        {
            Win.SetActive(true);
            Lose.SetActive(false);
            Empty.SetActive(true);
            Empty.transform.position = gameObject.transform.position;
            CoinText.text = "+3 Coins";
            Coinsadd = 3;
            GameDataManager.Instance.AddCoins(Coinsadd);
            Cursor.lockState = CursorLockMode.None;
            gameObject.SetActive(false);
        }
        if (col.gameObject.CompareTag("Hit3"))
        {
            Win.SetActive(true);
            Lose.SetActive(false);
            Empty.SetActive(true);
            Empty.transform.position = gameObject.transform.position;
            CoinText.text = "+5 Coins";
            Coinsadd = 5;
            GameDataManager.Instance.AddCoins(Coinsadd);
            Cursor.lockState = CursorLockMode.None;
            gameObject.SetActive(false);
        }
        if (col.gameObject.CompareTag("Hit4"))
        {
            Win.SetActive(false);
            Lose.SetActive(true);
            Empty.SetActive(true);
            Empty.transform.position = gameObject.transform.position;
            // Coinsadd becomes 0 and AddCoins is never called, so no server request is sent.
            Coinsadd = 0;
            Cursor.lockState = CursorLockMode.None;
            gameObject.SetActive(false);
        }
    }
}
