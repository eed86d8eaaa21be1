/*
 * An editor asset holding a colour table for each level and a list of item attributes such as
 * price, stats and unlock sources.
 */
using UnityEngine;
using System.Collections.Generic;
[CreateAssetMenu(fileName = "New Item Data", menuName = "Item Data")]
public class ItemPrice : ScriptableObject
{
    [Header("Mau cua vu khi")]
    public Color[] ItemsColor = { Color.green, Color.blue, new Color(0.5f, 0f, 0.5f), new Color(1f, 0.5f, 0f), Color.red };
    public List<ItemAttributes> attributes=new List<ItemAttributes>();
    
}
