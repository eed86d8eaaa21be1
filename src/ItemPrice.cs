using UnityEngine;
using System.Collections.Generic;
[CreateAssetMenu(fileName = "New Item Data", menuName = "Item Data")]
public class ItemPrice : ScriptableObject
{
    [Header("Mau cua vu khi")]
    public Color[] ItemsColor = { Color.green, Color.blue, new Color(128, 0, 128), new Color(255, 127, 0), Color.red };
    public List<ItemAttributes> attributes=new List<ItemAttributes>();
    
}
