/*
 * Plays music and a bow sound until the first left click. The click stops both, removes the
 * controls text and hides the target and its two markers. From then on, every frame moves the
 * arrow toward the target's position at speed units per second.
 */
using UnityEngine;
using TMPro;

public class Target : MonoBehaviour
{
    public bool Clicked;
    public GameObject Arrow;
    public GameObject target;
    public GameObject TargetX;
    public GameObject TargetY;
    public float speed;
    public TMP_Text Controls;

    // Start is called before the first frame update
    void Start()
    {
        Clicked = false;
        gameObject.GetComponent<Audio_Manager>().Play("Music");
        gameObject.GetComponent<Audio_Manager>().Play("Bow");
    }
    // Update is called once per frame
    void Update()
    {
        // The !Clicked check makes the stop-and-destroy step run once; later clicks change
        // nothing.
        if (Input.GetKeyDown(KeyCode.Mouse0) && !Clicked)
        {
            Clicked = true;
            print("Clicked");
            gameObject.GetComponent<Audio_Manager>().Stop("Music");
            gameObject.GetComponent<Audio_Manager>().Stop("Bow");
            Destroy(Controls.gameObject);
        }
        if (Clicked)
        {
            target.SetActive(false);
            TargetX.SetActive(false);
            TargetY.SetActive(false);
            // The hidden target's transform still serves as the destination, and MoveTowards stops
            // exactly on it without overshooting.
            Arrow.transform.position = Vector3.MoveTowards(Arrow.transform.position, target.transform.position, speed * Time.deltaTime);
        }
    }
}
