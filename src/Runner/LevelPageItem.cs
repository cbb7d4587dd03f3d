/*
 * Fills one page of level buttons from the level table. Awake gathers the child LevelItems,
 * including inactive ones, along with all level rows. Init then gives each item the row at its
 * page offset, or -1 past the table end.
 */
using UnityEngine;
using Game;

namespace Runner
{
    public class LevelPageItem : MonoBehaviour
    {
        private LevelItem[] items;

        private DRLevels[] m_DRLevels;
        private void Awake()
        {
            items = this.GetComponentsInChildren<LevelItem>(true);
            m_DRLevels = GameEntry.DataTable.GetDataTable<DRLevels>().GetAllDataRows();

        }

        public void Init(int pageIndex,int pageNum,int curLevel,LevelItem.OnLevelClickDelegate levelClick)
        {
            // Pages start at 1: with pageNum 10, page 2 starts at row index 10. The loop runs over
            // items.Length rather than pageNum.
            int startLevel= (pageIndex-1)*pageNum;

            for(int i = 0;i<items.Length;++i)
            {
                var index=startLevel+i;

                DRLevels data = null;
                if(index<m_DRLevels.Length)
                {
                    data=m_DRLevels[index];
                }
                items[i].Init(data==null?-1:data.Id,levelClick);
            }
        }

    }
}
