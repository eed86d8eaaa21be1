/*
 * Header cell that stores its data through the base class and shows the section title in
 * categoryText.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopViewHeader : ShopCellView
{
    private ShopData _headerData;

    public Text categoryText;

    public override void SetData(ShopData data)
    {
        base.SetData(data);
        _headerData = data;
        categoryText.text = _headerData.title;
    }
}
