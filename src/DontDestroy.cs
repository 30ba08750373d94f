using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    void Start()
    {
        // From Start onward this whole object survives later scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
