/// <summary>
/// Item categories; by default Weapon is zero and Hat is one.
/// </summary>
public enum ItemType
{
    Weapon,
    Hat
}
