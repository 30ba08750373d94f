/*
 * Moves this object back and forth along X in an eight-second cycle and stops it on the first left
 * click. The click shows one of four score objects chosen by where Timer stood in the cycle. Timer
 * counts down from 8: from 8 to 4 the object moves right, and from 4 to 0 it moves left, at 21
 * units per second, which is about 84 units each way. Scores peak at 3 near the middle of each
 * half and fall toward its ends.
 */
using UnityEngine;

public class Slider : MonoBehaviour
{
    public float Timer;
    public float X;
    public bool moveRight;
    public bool moveLeft;
    public GameObject point3;
    public GameObject point2;
    public GameObject point1;
    public GameObject point0;
    public GameObject Empty;
    public bool Clicked;
    public bool IsPlaying;

    // Start is called before the first frame update
    void Start()
    {
        Timer = 8;
        X = 800;
        transform.position = new Vector3(325, 25, 0);
        IsPlaying = true;
        Cursor.lockState = CursorLockMode.Locked; 
        // All four score objects start hidden; a click reveals exactly one.
        point3.SetActive(false); 
        point2.SetActive(false);
        point1.SetActive(false);
        point0.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        if (IsPlaying)
        {
            Timer -= Time.deltaTime;
            // The two ranges share the value 4, where both blocks run and the later one wins, so
            // the object moves left.
            if (Timer <= 8 && Timer >= 4)
            {
                moveRight = true;
                moveLeft = false;
            }
            if (Timer <= 4 && Timer >= 0)
            {
                moveRight = false;
                moveLeft = true;
            }
            // Wrapping to 8 restarts the cycle, and this frame still moves in the direction
            // already chosen.
            if (Timer <= 0)
            {
                Timer = 8;
            }
            if (moveRight == true)
            {
                X += 21 * Time.deltaTime;
                transform.position = new Vector3(X, 25, 0);
            }
            if (moveLeft == true)
            {
                X -= 21 * Time.deltaTime;                
                transform.position = new Vector3(X, 25, 0);
            }
        }
        // A click on any frame clears IsPlaying, which freezes movement and also stops Timer,
        // since Timer only falls inside that block.
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            Clicked = true;
            IsPlaying = false;
        }
        else
        {
            // Clicked is true only on the frame of the press, so the bands below act only on that
            // frame.
            Clicked = false;
        }
            // Bands run from 8 down to 0: 0 points for 8–7.5, 1 for 7.5–7, 2 for 7–6.5, 3 for
            // 6.5–5.5, then 2 and 1 down to 4.5, 0 for 4.5–3.5, and the same pattern repeats down
            // to 0. For example, a click at Timer 6.0 shows point3.
            if (Clicked && Timer <= 8 && Timer >= 7.5f)
        {
            point0.SetActive(true);
            Empty.SetActive(false);
            // Neighbouring bands share endpoints, so a click exactly on a boundary would match two
            // bands. Setting Timer to -1 makes every later band in this frame fail.
            Timer = -1;
            moveLeft = false;
            moveRight = false;
            // X is reset, but the position is not rewritten because IsPlaying is already false.
            X = 325;
        }
        if (Clicked && Timer <= 7.5f && Timer >= 7)
        {
            point1.SetActive(true);
            Empty.SetActive(false);
            Timer = -1;
            moveLeft = false;
            moveRight = false;
            X = 325;
        }
        if (Clicked && Timer <= 7 && Timer >= 6.5f)
        {
            point2.SetActive(true);
            Empty.SetActive(false);
            Timer = -1;
            moveLeft = false;
            moveRight = false;
            X = 325;
        }
        if (Clicked && Timer <= 6.5f && Timer >= 5.5f)
        {
            point3.SetActive(true);
            Empty.SetActive(false);
            Timer = -1;
            moveLeft = false;
            moveRight = false;
            X = 325;
        }
        if (Clicked && Timer <= 5.5f && Timer >= 5)
        {
            point2.SetActive(true);
            Empty.SetActive(false);
            Timer = -1;
            moveLeft = false;
            moveRight = false;
            X = 325;
        }
        if (Clicked && Timer <= 5 && Timer >= 4.5f)
        {
            point1.SetActive(true);
            Empty.SetActive(false);
            Timer = -1;
            moveLeft = false;
            moveRight = false;
            X = 325;
        }
        if (Clicked && Timer <= 4.5f && Timer >= 3.5f)
        {
            point0.SetActive(true);
            Empty.SetActive(false);
            Timer = -1;
            moveLeft = false;
            moveRight = false;
            X = 325;
        }
        if (Clicked && Timer <= 3.5f && Timer >= 3)
        {
            point1.SetActive(true);
            Empty.SetActive(false);
            Timer = -1;
            moveLeft = false;
            moveRight = false;
            X = 325;
        }
        if (Clicked && Timer <= 3f && Timer >= 2.5f)
        {
            point2.SetActive(true);
            Empty.SetActive(false);
            Timer = -1;
            moveLeft = false;
            moveRight = false;
            X = 325;
        }
        if (Clicked && Timer <= 2.5f && Timer >= 1.5f)
        {
            point3.SetActive(true);
            Empty.SetActive(false);
            Timer = -1;
            moveLeft = false;
            moveRight = false;
            X = 325;
        }
        if (Clicked && Timer <= 1.5f && Timer >= 1f)
        {
            point2.SetActive(true);
            Empty.SetActive(false);
            Timer = -1;
            moveLeft = false;
            moveRight = false;
            X = 325;
        }
        if (Clicked && Timer <= 1f && Timer >= 0.5f)
        {
            point1.SetActive(true);
            Empty.SetActive(false);
            Timer = -1;
            moveLeft = false;
            moveRight = false;
            X = 325;
        }
        if (Clicked && Timer <= 0.5f && Timer >= 0f)
        {
            point0.SetActive(true);
            Empty.SetActive(false);
            Timer = -1;
            moveLeft = false;
            moveRight = false;
            X = 325;
        }
    }
}
