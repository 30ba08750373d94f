/*
 * Escape toggles a pause shared through the static IsPaused, setting Time.timeScale to 0 or 1 and
 * freeing or confining the cursor; Start clears it because the static flag outlives scene loads.
 */
using UnityEngine;

public class Master_Script : MonoBehaviour
{
    public static bool IsPaused;

    // The hub starts unpaused
    void Start()
    {
        IsPaused = false;
        Time.timeScale = 1f;
    }

    // Escape pauses, and Escape again resumes
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            IsPaused = !IsPaused;
            Time.timeScale = IsPaused ? 0f : 1f;
            Cursor.lockState = IsPaused ? CursorLockMode.None : CursorLockMode.Confined;
            Cursor.visible = IsPaused;
        }
    }
}
