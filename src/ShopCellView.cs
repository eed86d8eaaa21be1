/*
 * Base scroller cell that stores its ShopData and can hand a row's entries to its ShopViewRow
 * slots.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;

public class ShopCellView : EnhancedScrollerCellView
{
    protected ShopData _dataHeder;

    public ShopViewRow[] rowCellViews;

    public virtual void SetData(ShopData data)
    {
        _dataHeder = data;
    }

    /// <summary>
    /// Entry i goes to slot i, so data must hold at least as many entries as rowCellViews has
    /// slots.
    /// </summary>
    public void SetDataRow(ShopData dataEmpties)
    {
        for (int i = 0; i < rowCellViews.Length; i++)
        {
            rowCellViews[i].SetData(dataEmpties.data[i]);
        }
    }
}
