/*
 * Steers a cage at height 10 with WASD for up to ten seconds, then drops it to height 4. The drop
 * activates the Floor object that counts caught rats, swaps the rat noise and music for a fence
 * sound, and removes the controls text. Space ends steering early with the same drop. X and Z live
 * in public fields and are written back as the whole position, so while IsPlaying is true, moving
 * the cage overwrites any other position change.
 */
using TMPro;
using UnityEngine;

public class Movement_Cage : MonoBehaviour
{
    public float Z;
    public float X;
    public float Timer;
    public bool IsPlaying;
    public GameObject Floor;
    public GameObject Rats;
    public bool MoveForward;
    public bool MoveBackwards;
    public bool MoveRight;
    public bool MoveLeft;
    public TMP_Text Controls;
    // Start is called before the first frame update
    void Start()
    {
        IsPlaying = true;
        Timer = 10;
        // Both sounds come from an Audio_Manager on this same object.
        gameObject.GetComponent<Audio_Manager>().Play("Rat_Noise");
        gameObject.GetComponent<Audio_Manager>().Play("Music");
        Rats.SetActive(false);
        // Restores normal time because Floor sets timeScale to 0 when a round ends, and reloading
        // a scene does not reset it.
        Time.timeScale = 1f;
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        Timer -= Time.deltaTime;
        // Rats stays hidden through Start and is switched on from the first Update onward, every
        // frame.
        Rats.SetActive(true);

        if (IsPlaying)
        {
            if (MoveForward)
            {
                // Each axis moves at 6 units per second, so holding W and D together moves
                // diagonally at about 8.5.
                Z += 6 * Time.deltaTime;
                transform.position = new (X, 10f, Z);
            }
            if (MoveBackwards)
            {
                Z -= 6 * Time.deltaTime;
                transform.position = new (X, 10f, Z);
            }
            if (MoveRight)
            {
                X += 6 * Time.deltaTime;
                transform.position = new (X, 10f, Z);
            }
            if (MoveLeft)
            {
                X -= 6 * Time.deltaTime;
                transform.position = new (X, 10f, Z);
            }

            if (Input.GetKeyDown(KeyCode.W))
            {
                // Flags are set on key down and cleared on key up, so holding a key keeps the cage
                // moving across frames.
                MoveForward = true;
            }
            if(Input.GetKeyUp(KeyCode.W))
            {
                MoveForward= false;
            }
            if (Input.GetKeyDown(KeyCode.S))
            {
                MoveBackwards= true;
            }
            if (Input.GetKeyUp(KeyCode.S))
            {
                MoveBackwards = false;
            }
            if (Input.GetKeyDown(KeyCode.D))
            {
                MoveRight = true;
            }
            if (Input.GetKeyUp(KeyCode.D))
            {
                MoveRight = false;
            }
            if (Input.GetKeyDown(KeyCode.A))
            {
                MoveLeft = true;
            }
            if (Input.GetKeyUp(KeyCode.A))
            {
                MoveLeft = false;
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                // The drop and Floor activation start Floor's catch check. Clearing IsPlaying
                // stops this whole block on later frames, so the drop happens once.
                transform.position = new (X, 4f, Z);
                Floor.SetActive(true);
                IsPlaying = false;
                gameObject.GetComponent<Audio_Manager>().Stop("Rat_Noise");
                gameObject.GetComponent<Audio_Manager>().Play("Fence");
                gameObject.GetComponent<Audio_Manager>().Stop("Music");
                Destroy(Controls.gameObject);
            }

            // Timer starts at 10 and is only checked while playing, so the cage drops by itself
            // after about ten seconds.
            if (Timer <= 0)
            {
                transform.position = new (X, 4f, Z);
                Floor.SetActive(true);
                IsPlaying = false;
                gameObject.GetComponent<Audio_Manager>().Stop("Rat_Noise");
                gameObject.GetComponent<Audio_Manager>().Play("Fence");
                gameObject.GetComponent<Audio_Manager>().Stop("Music");
                Destroy(Controls.gameObject);
            }
        }
    }
}
