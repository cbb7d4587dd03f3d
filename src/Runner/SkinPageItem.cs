/*
 * Fills one page of skin slots from the skin table. Each serialized SkinItem gets the row at its
 * page offset, or -1 past the table end, which hides it.
 */
using UnityEngine;
using Game;

namespace Runner
{
    public class SkinPageItem : MonoBehaviour
    {
        [SerializeField]
        private SkinItem[] items;


        public void SetSkinPage(int page, SkinItem.OnSkinItemClick onItemClick)
        {
            var skinDataRows = GameEntry.DataTable.GetDataTable<DRSkin>().GetAllDataRows();

            for (int i = 0; i < this.items.Length; ++i)
            {
                // Pages start at 0 and step by three rows whatever items.Length is, so page 2
                // starts at row 6.
                var skinIndex = page * 3 + i;
                if (skinIndex < skinDataRows.Length)
                {
                    items[i].SetSkinData(skinDataRows[skinIndex].Id, onItemClick);
                }
                else
                {
                    items[i].SetSkinData(-1, onItemClick);
                }

            }
        }

    }
}
