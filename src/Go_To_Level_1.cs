using UnityEngine;
using UnityEngine.SceneManagement;

public class Go_To_Level_1 : MonoBehaviour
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
    /// Loads by name, so Game_1 must be in the build's scene list.
    /// </summary>
    public void OpenLevel()
    {
        SceneManager.LoadScene("Game_1");
    }
}
