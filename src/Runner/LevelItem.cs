/*
 * Shows one level button on a level page. Init takes a level id, derives a display state from the
 * level table, the save data and the current level, and reapplies the visuals only when that state
 * differs from the last one. A level with no table row hides the button. A level up to the saved
 * maximum shows a lit star, the current level shows an empty star, and any other level shows a
 * lock without its number. Clicks pass the level id to the callback given to Init, except in the
 * locked state.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace Runner
{
    public class LevelItem : MonoBehaviour
    {
		public delegate void OnLevelClickDelegate(int level);

        private OnLevelClickDelegate mLevelClick;

		private enum LevelState
		{
			None,
			DisActive,
			Finish,
			Battle,
			Lock,
		}

        [SerializeField]
        private TextMeshProUGUI mLevelText;

        [SerializeField]
        private Button mButton;

        [SerializeField]
        private Image mEmptyStar;

        [SerializeField]
        private Image mLightStar;
		
        [SerializeField]
        private GameObject mLockObj;
        
        private Transform trans
        {
            get
            {
                return this.transform;
            }
        }

		/// <summary>
		/// Starts at -1, so the first Init with any other id writes the text.
		/// </summary>
		private int level = -1;
		/// <summary>
		/// Starts at None, which Init never computes, so the first Init always applies the visuals.
		/// </summary>
		private LevelState state= LevelState.None;

		public void Init(int levelId,OnLevelClickDelegate levelClick)
		{
			
			// The text is rewritten when the id or the state changes; state is recomputed on every
			// call, since progress can move without the id changing.
			if(levelId!=level)
			{
				level = levelId;
				ShowLevelText();
			}

			mLevelClick = levelClick;

			var levelData=Game.GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(level);

			LevelState state= LevelState.None;

			if(levelData == null )
			{
				state =  LevelState.DisActive;

			}
			else
			{
				var dataLevel=GameSaveData.Instance.GetDataLevel();
				// The checks run in order, so a level at or below MaxLevel counts as finished even
				// if it is also the current level. With MaxLevel 5 and current level 6, ids 1 to 5
				// are Finish, 6 is Battle, and 7 and up are Lock.
				if(level<=dataLevel.MaxLevel)
				{
					state =  LevelState.Finish;
				}
				else if(level==Game.Logic.GameLevel.GetCurrentLevel())
				{
					state =  LevelState.Battle;
				}
				else 
				{
					state =  LevelState.Lock;
				}
			}

			
			if(this.state != state)
			{
				this.state = state;
				// The text is restored before ShowLevel runs, so the blanking in ShowLockState is
				// the one that wins for a locked level.
				ShowLevelText();
				ShowLevel();
			}
		}

		private void ShowLevel()
		{
			switch(state)
			{
				case LevelState.DisActive:
				{
					ShowDisactiveState();
				}
				break;
				case LevelState.Finish:
				{
					ShowFinishState();
				}
				break;
				case LevelState.Battle:
				{
					ShowBattleState();
				}
				break;
				case LevelState.Lock:
				{
					ShowLockState();
				}
				break;
				
			}
		}

		private void ShowDisactiveState()
		{
			trans.gameObject.SetActive(false);
			mLevelText.text=string.Empty;
		}

		private void ShowFinishState()
		{
			trans.gameObject.SetActive(true);
			mLightStar.gameObject.SetActive(true);
			mEmptyStar.gameObject.SetActive(false);
			mLockObj.SetActive(false);
		}

		private void ShowBattleState()
		{
			trans.gameObject.SetActive(true);
			mLightStar.gameObject.SetActive(false);
			mEmptyStar.gameObject.SetActive(true);
			mLockObj.SetActive(false);
		}

		private void ShowLockState()
		{
			trans.gameObject.SetActive(true);
			mLightStar.gameObject.SetActive(false);
			mEmptyStar.gameObject.SetActive(false);
			mLockObj.SetActive(true);
			// A locked level shows no number; Init restores it through ShowLevelText when the
			// state changes.
			mLevelText.text=string.Empty;
		}

		private void ShowLevelText()
		{
			// Ids of zero or below, such as the -1 given for an empty page slot, show no number.
			if(level>0)
			{
				mLevelText.text=level.ToString();

			}
			else
			{
				mLevelText.text=string.Empty;

			}
		}
		

        public void OnLevelClick()
        {
			// Locked levels swallow the click and never reach the callback.
			if(state == LevelState.Lock)
			{
				return;
			}

            if(mLevelClick != null)
            {
                this.mLevelClick(level);
            }
            
        }
        
	}
}
