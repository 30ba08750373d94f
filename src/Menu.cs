using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// PlayAgain always loads Game_2, whatever scene is active. None of these methods reset
    /// timeScale.
    /// </summary>
    public void PlayAgain()
    {
        SceneManager.LoadScene("Game_2");
    }
    public void Hub()
    {
        SceneManager.LoadScene("Hub");
    }
    public void MainMenu()
    {
        SceneManager.LoadScene("Main_Menu");
    }
}
