/*
 * Serializable record pairing an ItemDataGame with an order and an equipped flag. Equip, UnEquip
 * and SaveItem have empty bodies.
 */
using System;
using UnityEngine;

[Serializable]

public class InventoryItem :  ItemInterface
{
	public int Order { get; set; }

	public bool IsEquiped { get; set; }

    public ItemDataGame itemData;

	public InventoryItem(int order, bool equiped, ItemDataGame data)
	{
		Order = order;
		IsEquiped = equiped;
        itemData = data;
	}

	public void Equip()
	{
		
	}

	public void UnEquip()
	{
		
	}

	public void SaveItem()
	{
		
	}

}
