/*
 * Holds a titled list of ItemDataGame entries with a header flag.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Lets Unity serialize and edit these fields in the Inspector.
/// </summary>
[System.Serializable]
public class ShopData
{
    public bool isHeader;
    public string title;
    public List<ItemDataGame> data;
}
