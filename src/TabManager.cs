/*
 * Feeds a weapon or hat shop list to an EnhancedScroller. Start loads the free (ad-unlock) and
 * diamond item lists for the chosen tab and packs each into rows of three. show then builds one
 * flat list: a header, the free rows, a second header, then the diamond rows. The scroller calls
 * the delegate methods to count cells, size them and fill header or row views from that list.
 * CancelPreview undoes a preview by re-equipping the weapon and hat saved in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller; 

public class TabManager : MonoBehaviour, IEnhancedScrollerDelegate
{
    public enum TYPE_TAB
    {
        WEAPON,
        HAT
    }
    public TYPE_TAB typetab;


    /// <summary>
    /// Flat cell list that the delegate methods index. Headers have isHeader set and no data; rows
    /// hold three item slots.
    /// </summary>
    public List<ShopData> _data;

    public EnhancedScroller scroller;
    public EnhancedScrollerCellView headerCellViewPrefab;
    public EnhancedScrollerCellView rowCellViewPrefab;

    private int numberOfCellsPerRow = 3;

    private List<ShopData> _listBuy;
    private List<ShopData> _listFree;


    private int IndexHide = 0;
  

    private void Start()
    {
        // The delegate is set before show calls ReloadData, which queries these methods.
        scroller.Delegate = this;
       
        if(typetab == TYPE_TAB.WEAPON)
        {
            var buyItems = ConnectedDatabase.InsConnect.databaseGame.GetListBuyWeapons();
            _listBuy = SortDatatoPage(buyItems);

            var freeItems = ConnectedDatabase.InsConnect.databaseGame.GetListFreeWeapons();
            Debug.Log("COUNT: " + freeItems.Count);
            _listFree = SortDatatoPage(freeItems);
        }
        else
        {
            var buyItems = ConnectedDatabase.InsConnect.databaseGame.GetListBuyHat();
            _listBuy = SortDatatoPage(buyItems);

            var freeItems = ConnectedDatabase.InsConnect.databaseGame.GetListFreeHat();
            _listFree = SortDatatoPage(freeItems);
        }
      
        show();
    }

    /// <summary>
    /// Rebuilds _data from _listFree and _listBuy and reloads the scroller, so both lists must be
    /// set first.
    /// </summary>
    private void show()
    {
        _data = new List<ShopData>();

        _data.Add(new ShopData()
        {
            isHeader = true,
            title = "UNLOCK ITEM WITH WATCH VIDEO ADS",
            data = null
        });
        foreach (var freeRow in _listFree)
        {
            _data.Add(freeRow);
        }
        _data.Add(new ShopData()
        {
            isHeader = true,
            title = "UNLOCK ITEM WITH DIAMOND",
            data = null
        });
        foreach (var buyRow in _listBuy)
        {
            _data.Add(buyRow);
        }
        scroller.ReloadData();
    }

    public void CancelPreview()
    {
        // Falls back to sword1h1 and hat0 when nothing is saved. true is passed to the equip
        // calls, unlike the false used in ShopViewRow.Preview.
        ItemManager.instance.currentWeapon = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID(PlayerPrefs.GetString("currentWeapon", "sword1h1"));
        ItemManager.instance.currentHat = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID(PlayerPrefs.GetString("currentHat", "hat0"));
        ItemManager.instance.EquipCurrentWeapon(true);
        ItemManager.instance.EquipCurrentHat(true);
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _data.Count;
    }

    /// <summary>
    /// Headers are 150 tall and item rows 200.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        if (_data[dataIndex].isHeader)
        {
            return 150;
        }
        else
        {
            return 200;
        }        
    }

    /// <summary>
    /// Headers and rows come from separate prefabs through the scroller's pool. A row view gets the
    /// whole three-slot ShopData.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        ShopCellView cellView;
        if (_data[dataIndex].isHeader)
        {
            cellView = scroller.GetCellView(headerCellViewPrefab) as ShopViewHeader;
            cellView.name = "[Header] ";            
            (cellView as ShopViewHeader).SetData(_data[dataIndex]);
        }
        else
        {
            cellView = scroller.GetCellView(rowCellViewPrefab) as ShopCellView;
            cellView.name = "Cell " + dataIndex;            
            cellView.SetDataRow(_data[dataIndex]);
        }
        return cellView;
    }

    /// <summary>
    /// Packs items into rows of three and pads the last row with nulls. 7 items give 7/3+1 = 3
    /// rows, the last being [item 6, null, null]; 6 items give exactly 2 rows; an empty list gives
    /// no rows.
    /// </summary>
    private List<ShopData> SortDatatoPage(List<ItemDataGame> _list)
    {
        List<ShopData> listSortdata = new List<ShopData>();

        int countCells = _list.Count / numberOfCellsPerRow + 1;
        // The three fills below are hard-coded, so changing the per-row count alone breaks the
        // layout.
        if (_list.Count % numberOfCellsPerRow == 0)
        {
            countCells = _list.Count / numberOfCellsPerRow;
        }

        int Index = 0;
        for(int i = 0; i < countCells; i++)
        {
            ShopData row = new ShopData();
            row.isHeader = false;
            row.title = null;

            row.data = new List<ItemDataGame>();

            if(Index < _list.Count)
            {
                row.data.Add(_list[Index]);
                Index++;
            }
            else
            {
                row.data.Add(null);
            }
            if(Index < _list.Count)
            {
                row.data.Add(_list[Index]);
                Index++;
            }
            else
            {
                row.data.Add(null);
            }
            if (Index < _list.Count)
            {
                row.data.Add(_list[Index]);
                Index++;
            }
            else
            {
                row.data.Add(null);
            }
            listSortdata.Add(row);
        }

        return listSortdata;
    }
}
