/*
 * Tints a chapter's icon images by level progress: the chapter's level rows are taken in table
 * order, and image i turns white when level i is passed and dark grey when it is not or has no
 * level data. Init reactivates the object only when the chapter id changes, but recolours on every
 * call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

namespace Runner
{
    public class ChapterIconItem : MonoBehaviour
    {
		public Image[]mIcons;

		private Color greyColor = new Color(0.2f,0.2f,0.2f);
		private Color normalColor = Color.white;

		private int chapterId;

		public void Init(int chapter)
		{
			if(chapterId!=chapter)
			{
				chapterId=chapter;
				gameObject.SetActive(true);

			}
			RefreshIcon();
		}

		private void RefreshIcon()
		{
			List<DRLevels> dr=Game.GameEntry.DataTable.GetDataTable<DRLevels>().GetAllDataRows().Where(p=>p.chapter==chapterId).ToList();
			// Image i pairs with the i-th level row of the chapter, so mIcons needs at least as
			// many entries as the chapter has levels.
			for(var i=0;i<dr.Count;++i)
			{
				var levelData=Game.Logic.GameLevel.GetLevelById(dr[i].Id);
				if(levelData == null)
				{
					mIcons[i].color = greyColor;
					continue;
				}

				if(Game.Logic.GameLevel.IsPassLevel(levelData.LevelID))
				{
					mIcons[i].color = normalColor;
				}
				else
				{
					mIcons[i].color = greyColor;
				}
			}
		}
	}
}
