/*
 * Handles the arrow striking zones tagged Hit1 to Hit4. Hit1 is worth 3 points and 5 coins, Hit2 2
 * points and 3 coins, Hit3 1 point and 1 coin. Hit4 gives nothing and shows the lose panel. Every
 * branch hides this object, plays sounds and unlocks the cursor.
 */
using UnityEngine;
using TMPro;

public class Points : MonoBehaviour
{
    public int points;
    public GameObject Arrow;
    public GameObject Fire;
    public GameObject Win;
    public GameObject Lose;
    public float speed;
    public TMP_Text CoinAdd;
    public int CoinsAdd;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    void Update()
    {

    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Hit1"))
        {
            points = 3;
            print("3 Points");
            // Only one tag can match a collision, so each call runs at most one branch; once
            // inactive, this object gets no further collision callbacks.
            gameObject.SetActive(false);
            // MoveTowards starts at Fire and steps toward the arrow by speed times one frame's
            // time, so the arrow is placed that far from Fire, or on itself if nearer. For
            // example, speed 10 with a 0.02 s frame gives 0.2 units.
            Arrow.transform.position = Vector3.MoveTowards(Fire.transform.position, Arrow.transform.position, speed * Time.deltaTime);
            Win.SetActive(true);
            FindAnyObjectByType<Audio_Manager>().Play("Win");
            FindAnyObjectByType<Audio_Manager>().Play("Arrow_Hit");
            CoinAdd.text = "+5 Coins";
            CoinsAdd = 5;
            // AddCoins raises the stored balance and posts the new total to the server.
            GameDataManager.Instance.AddCoins(CoinsAdd);
            // Frees the cursor that Start locked so the result panel can be used.
            Cursor.lockState = CursorLockMode.None;
        }
        if (col.gameObject.CompareTag("Hit2"))
        {
            points = 2;
            print("2 Points");
            gameObject.SetActive(false);
            Arrow.transform.position = Vector3.MoveTowards(Fire.transform.position, Arrow.transform.position, speed * Time.deltaTime);
            Win.SetActive(true);
            FindAnyObjectByType<Audio_Manager>().Play("Win");
            FindAnyObjectByType<Audio_Manager>().Play("Arrow_Hit");
            CoinAdd.text = "+3 Coins";
            CoinsAdd = 3;
            GameDataManager.Instance.AddCoins(CoinsAdd);
            Cursor.lockState = CursorLockMode.None;
        }
        if (col.gameObject.CompareTag("Hit3"))
        {
            points = 1;
            print("1 Points");
            gameObject.SetActive(false);
            Arrow.transform.position = Vector3.MoveTowards(Fire.transform.position, Arrow.transform.position, speed * Time.deltaTime);
            Win.SetActive(true);
            FindAnyObjectByType<Audio_Manager>().Play("Win");
            FindAnyObjectByType<Audio_Manager>().Play("Arrow_Hit");
            CoinAdd.text = "+1 Coins";
            CoinsAdd = 1;
            GameDataManager.Instance.AddCoins(CoinsAdd);
            Cursor.lockState = CursorLockMode.None;
        }
        if (col.gameObject.CompareTag("Hit4"))
        {
            points = 0;
            print("0 Points");
            gameObject.SetActive(false);
            Arrow.transform.position = Vector3.MoveTowards(Fire.transform.position, Arrow.transform.position, speed * Time.deltaTime);
            // This branch shows only the lose panel; it sets no coin text and calls no AddCoins.
            Lose.SetActive(true);
            FindAnyObjectByType<Audio_Manager>().Play("Lose");
            FindAnyObjectByType<Audio_Manager>().Play("Arrow_Hit");
            Cursor.lockState = CursorLockMode.None;
        }
    }
}
