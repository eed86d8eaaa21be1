/*
 * Gives scene-wide access to the inventory, set on Awake through Instance. It holds the inventory
 * list, the weapon and hat slots, dictionaries of equipped and stored items, and the current
 * selection. InforManager reads Instance.Inventory to find item rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class InventorySystem : MonoBehaviour , InventoryInterface
{  
    public static InventorySystem Instance { get; set; }
    // Inventory phan cua kho do
    public InventoryManager Inventory;
    public ItemEmpty WeaponSlot;
    public ItemEmpty HatSlot;
    public IDictionary<string , InventoryItem> Equipments { get; set; }
    public IDictionary<string , InventoryItem> Inventories { get; set; }
    public  InventoryItem CurrentItemSelect { get; set; }
    
    void Awake()
    {
        Instance = this;
    }
}
