using UnityEngine;

public class Bought_Store : MonoBehaviour
{
    /// <summary>
    /// Has 22 slots, the same count as GameDataManager.PurchasedItems.
    /// </summary>
    public int[] Buyables = new int[22];

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
