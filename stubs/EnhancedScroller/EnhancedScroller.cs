// Stands in for the EnhancedScroller list view (EnhancedUI.EnhancedScroller): cells built through a delegate, recycled by prefab.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        internal EnhancedScrollerCellView prefab;
    }

    public class EnhancedScroller : MonoBehaviour
    {
        readonly List<EnhancedScrollerCellView> active = new List<EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();

        public IEnhancedScrollerDelegate Delegate { get; set; }

        /// <summary>Recycles the cells shown, then builds one per data index from the top down, each as tall as the delegate says.</summary>
        public void ReloadData()
        {
            foreach (var cell in active)
            {
                cell.gameObject.SetActive(false);
                recycled.Add(cell);
            }
            active.Clear();
            float top = 0;
            int count = Delegate.GetNumberOfCells(this);
            for (int i = 0; i < count; i++)
            {
                var cell = Delegate.GetCellView(this, i, i);
                cell.transform.SetParent(transform, false);
                cell.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -top);
                cell.gameObject.SetActive(true);
                top += Delegate.GetCellViewSize(this, i);
                active.Add(cell);
            }
        }

        /// <summary>A recycled cell made from cellPrefab, else a new clone of it.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            var cell = recycled.Find(c => c != null && c.prefab == cellPrefab);
            if (cell != null)
            {
                recycled.Remove(cell);
                return cell;
            }
            cell = Object.Instantiate(cellPrefab);
            cell.prefab = cellPrefab;
            return cell;
        }
    }
}
