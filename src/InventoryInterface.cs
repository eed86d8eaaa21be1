/*
 * Inventory contract: equipped and owned items keyed by string, plus one selected item.
 */
using System.Collections.Generic;
public interface InventoryInterface
{
	IDictionary<string, InventoryItem> Equipments
	{
		get;
		set;
	}
	
	IDictionary<string, InventoryItem> Inventories
	{
		get;
		set;
	}
	
	InventoryItem CurrentItemSelect
	{
		get;
		set;
	}
}
