using UnityEngine;

/// <summary>
/// Has no fields or logic. The inventory screen is driven by InventoryManager.
/// </summary>
public class Inventory : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
