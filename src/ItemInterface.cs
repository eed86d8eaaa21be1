/// <summary>
/// Item contract: ordering, an equipped flag, equip and unequip actions, and saving.
/// </summary>
public interface ItemInterface
{
	int Order 
	{ 
		get;
		set;
	}
	
	bool IsEquiped
	{
		get;
		set;
	}
	
	void Equip();
	void UnEquip();

	void SaveItem();
}
