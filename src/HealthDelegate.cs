/// <summary>
/// Callback signature that takes a float health value and returns nothing.
/// </summary>
public delegate void UpdateHealth(float health);
