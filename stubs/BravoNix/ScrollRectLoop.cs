// Stand-in for BravoNix ScrollRectLoop: a paged list with one clone of cellPrefab per item.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNix
{
    public class ScrollRectLoop : MonoBehaviour
    {
        /// <summary>Inactive template of a cell, usually a child in the same prefab.</summary>
        public GameObject cellPrefab;

        Action<GameObject, int> onRefresh;
        readonly List<GameObject> cells = new List<GameObject>();
        int count;

        public void Init(int count, Action<GameObject, int> onRefresh, object userData)
        {
            this.count = count;
            this.onRefresh = onRefresh;
        }

        /// <summary>Replaces the cells: one per item under the ScrollRect content (else this object), each refreshed with its 0-based index.</summary>
        public void ShowList(int count)
        {
            DisposeAll();
            this.count = count;
            ScrollRect scroll = GetComponent<ScrollRect>();
            Transform parent = scroll != null && scroll.content != null ? scroll.content : transform;
            for (int i = 0; i < count; i++)
            {
                GameObject cell = Instantiate(cellPrefab, parent);
                cell.SetActive(true);
                cells.Add(cell);
                if (onRefresh != null) onRefresh(cell, i);
            }
        }

        /// <summary>Moving to a page lays the cells out again, each refreshed with its index (disposed cells are rebuilt).</summary>
        public void SetToPageIndex(int index)
        {
            if (cells.Count == 0)
            {
                ShowList(count);
                return;
            }
            for (int i = 0; i < cells.Count; i++)
                if (onRefresh != null && cells[i] != null) onRefresh(cells[i], i);
        }

        public GameObject GetItemByIndex(int index)
        {
            return index >= 0 && index < cells.Count ? cells[index] : null;
        }

        public void DisposeAll()
        {
            foreach (GameObject cell in cells)
                if (cell != null) Destroy(cell);
            cells.Clear();
        }
    }
}
