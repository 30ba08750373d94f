/*
 * Counts rats that hit this floor and settles the round once. A first catch shows the win panel
 * and grants five coins. If nothing has been caught when the one-second landing timer runs out,
 * the lose panel shows instead. The public methods reload the scene or switch to another one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class Floor : MonoBehaviour
{
    public int HowManyCaught;
    public GameObject Win;
    public GameObject Lose;
    public TMP_Text CoinAdd;
    float Timer = 1; // a second for the rats to land

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Timer -= Time.deltaTime;
        // The activeSelf check lets the win branch run only on the first frame it applies, so the
        // sound plays once even though HowManyCaught stays at 1 or more.
        if (HowManyCaught >= 1 && !Win.activeSelf)
        {
            Win.SetActive(true);
            Lose.SetActive(false);
            FindAnyObjectByType<Audio_Manager>().Play("Win");
            CoinAdd.text = "+5 Coins";
        }
        // Waiting for Timer to reach zero gives falling rats time to land. Time.deltaTime is
        // scaled, so Timer stops falling once timeScale is 0.
        if (HowManyCaught < 1 && Timer <= 0 && !Lose.activeSelf)
        {
            Lose.SetActive(true);
            Win.SetActive(false);
            FindAnyObjectByType<Audio_Manager>().Play("Lose");
            Time.timeScale = 0f;
            Cursor.lockState = CursorLockMode.None;
        }
    }

    
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Rat"))
        {
            HowManyCaught += 1;
            // Coins are granted only for the first rat; later rats only raise the count.
            if (HowManyCaught == 1)
            {
                GameDataManager.Instance.AddCoins(5);
            }
            // Freezing time stops physics, but Update still runs, so the win branch can show its
            // panel on the next frame.
            Time.timeScale = 0f;
            Cursor.lockState = CursorLockMode.None;
        }
    }

    public void PlayAgain()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void Hub()
    {
        // Time is restored before leaving because a finished round leaves timeScale at 0.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Hub");
    }
    public void MainMenu()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Main_Menu");
    }

}
