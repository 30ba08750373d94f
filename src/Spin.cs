/*
 * Shows the win or lose button at random. When either button calls Spinning, the wheel eases
 * toward the given angle with a spin sound, and after one second of spinning the pointer appears.
 */
using UnityEngine;

public class Spin : MonoBehaviour
{
    float velocity;
    public float target;
    public int WinOrLose;
    public GameObject WinButton;
    public GameObject LoseButton;
    public GameObject Pointer;
    float Timer = 1;
    public bool IsSpinning;

    void Start()
    {
        // The integer Random.Range excludes its upper bound, so WinOrLose is 1 or 2 with equal
        // chance.
        WinOrLose = Random.Range(1, 3);
        gameObject.GetComponent<Audio_Manager>().Play("Music");

        if (WinOrLose == 1)
        {
            WinButton.SetActive(true);
        }

        if (WinOrLose == 2)
        {
            LoseButton.SetActive(true);
        }
    }

    void Update()
    {
        // SmoothDampAngle turns the short way around and settles in about 0.2 seconds; before
        // Spinning is called, target keeps its inspector value.
        float angle = Mathf.SmoothDampAngle(transform.eulerAngles.z, target, ref velocity, 0.2f);
        transform.rotation = Quaternion.Euler(0, 0, angle);

        if (IsSpinning == true)
        {
            gameObject.GetComponent<Audio_Manager>().Play("Wheel_Spin");

            Timer -= Time.deltaTime;
        }

        // Timer falls only while IsSpinning is true, so the pointer appears one second after
        // Spinning is first called and stays on.
        if (Timer <= 0)
        {
            Pointer.SetActive(true);
            print("Timing");
        }
    }

    public void Spinning(float targetAngle)
    {
        target = targetAngle;
        WinButton.SetActive(false);
        LoseButton.SetActive(false);
        IsSpinning = true;
    }
}
