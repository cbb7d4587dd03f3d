/*
 * Shows one chapter card on the chapter page. Init maps a page index to a chapter row. When the
 * chapter changes, it rebuilds the level range text, the localized name and the icon, then derives
 * a lock state and reapplies the visuals only when that state changes. Chapter icons are prefabs
 * named after the chapter id, loaded asynchronously under mIconTrans. They are kept in a
 * dictionary by prefab name, so a card that returns to an earlier chapter reuses its icon instead
 * of loading it again. A click on an unlocked card waits a fifth of a second of real time before
 * passing the chapter id to the callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;
using Game;
using static Game.Logic;
using GameFramework.Resource;
using UnityGameFramework.Runtime;
using GameEntry = Game.GameEntry;
using UnityEngine.Animations;
using System.Linq;
using System.Collections.Generic;

namespace Runner
{
    public class StageItem : MonoBehaviour
    {
		public delegate void OnStageItemClick(int id);
        private OnStageItemClick onItemClick;

		private enum StageType
        {
            None,
			Lock,
			Unlock,
			Complete,
		}

        [SerializeField]
        private TextMeshProUGUI mChapterText;

        [SerializeField]
        private TextMeshProUGUI mNameText;

		[SerializeField]
		private Button mStageButton;


        [SerializeField]
		public Transform mIconTrans;


		
        [SerializeField]
        private GameObject mLockObj;

		[HideInInspector]
		public ChapterIconItem currentChapterIconItem;
			
		/// <summary>
		/// Starts at 0, so the first Init for any nonzero chapter id builds the text and icon.
		/// </summary>
		private int chapterId;

		private StageType state;

		private string chapterIconPrefabName;

		/// <summary>
		/// Holds every icon this card has shown, hidden when not current, keyed by prefab name.
		/// </summary>
		private Dictionary<string, ChapterIconItem> chapterIconDict = new Dictionary<string, ChapterIconItem>();

		
		public void Init(int pageIndex, int selectedChapter,OnStageItemClick onLevelClick)
		{
			// pageIndex indexes all chapter rows in table order, one card per chapter.
			var chapter=GameEntry.DataTable.GetDataTable<DRChapter>().GetAllDataRows()[pageIndex].Id;
           
			onItemClick = onLevelClick;

			if(chapterId != chapter)
			{
				chapterId = chapter;
                // The old chapter's icon must be cached and hidden before the prefab name is
                // rebuilt, since it is cached under the old name and RefreshIcon looks up the new.
                CacheChapterIconItem();
                this.chapterIconPrefabName = string.Format("ChapterIconItem{0}", this.chapterId);
                RefreshStage();
				RefreshName();
				RefreshIcon();
			}
			else if(currentChapterIconItem!=null)
			{
				// For the same chapter, only the icon's level tints are refreshed.
				currentChapterIconItem.Init(chapterId);
			}

		
            StageType type = GetStage();
            if (this.state != type)
            {
                this.state = type;
				ShowState();
            }

		}
		
        private StageItem.StageType GetStage()
        {
			StageItem.StageType type;
            bool isUnlock;
            // Chapter 1 is always open; every other chapter asks GameLevel.
            if (chapterId == 1)
            {
                isUnlock = true;
            }
            else
            {
                isUnlock = GameLevel.IsUnlockChapter(chapterId);
            }

            if (isUnlock)
            {
                type = StageItem.StageType.Unlock;
            }
            else
            {
                type = StageItem.StageType.Lock;
            }
            return type;
        }
        
		private void ShowState()
		{
			switch(state)
			{
				case StageType.Lock:
				{
					ShowLock();
				}
				break;
				case StageType.Unlock:
				{
					ShowUnlock();
				}
				break;
				case StageType.Complete:
				{
					ShowComplete();
				}
				break;
			}
		}

		private void RefreshStage()
        {
			var list=GameEntry.DataTable.GetDataTable<DRLevels>().GetAllDataRows().Where(p=>p.chapter==chapterId).ToList();
			// Min and Max need at least one level row in the chapter and throw on an empty list.
			// Levels 11 to 20 show as "11 - 20".
			var min=list.Min(p=>p.Id);
			var max=list.Max(p=>p.Id);
			this.mChapterText.text = string.Format("{0} - {1}", min, max);
        }
		private void RefreshName()
		{
			var drChapter= GameEntry.DataTable.GetDataTable<DRChapter>().GetDataRow(chapterId);

			GameEntry.LocalizeComponent.SetLocalizeTerm(mNameText.gameObject, drChapter.name);
		}

		private void RefreshIcon()
		{
            // Icons are reused by the prefab name, under which the dictionary stores an icon when
            // it is cached.
            this.currentChapterIconItem = this.GetChapterIconItem(this.chapterIconPrefabName);
            if (this.currentChapterIconItem == null)
            {
                var iconPath = Game.Utility.Asset.GetUIItemAsset(this.chapterIconPrefabName);
                var loadChapterId = this.chapterId;
                GameEntry.Resource.LoadAsset(iconPath,
                     new LoadAssetCallbacks((string assetName, object asset, float duration, System.Object userData) =>
                     {
                         // The load is asynchronous; a load for a chapter left before it finished,
                         // or one whose chapter already has its icon, binds nothing.
                         if (loadChapterId != this.chapterId || this.currentChapterIconItem != null)
                         {
                             return;
                         }
                         // The clone is parented to mIconTrans, its Animator is destroyed, and its
                         // local transform is reset to the origin with unit scale and no rotation.
                         GameObject go = GameObject.Instantiate(asset as GameObject, this.mIconTrans);
                         var animator = go.GetComponent<Animator>();
                         if (animator != null)
                         {
                             Destroy(animator);
                         }
                         go.transform.localPosition = Vector3.zero;
                         go.transform.localScale = Vector3.one;
                         go.transform.localRotation = Quaternion.identity;
                         // The clone's name carries a "(Clone)" suffix, so it is cached under the
                         // prefab name instead.
                         this.currentChapterIconItem = go.GetComponent<ChapterIconItem>();
                         this.currentChapterIconItem.Init(this.chapterId);
                     },
                     (string assetName, LoadResourceStatus status, string errorMessage, System.Object userData) =>
                     {
                         // A failed load only logs and leaves currentChapterIconItem null, so this
                         // chapter has no icon until a later chapter change loads it again.
                         Log.Error("Can not load Atlas '{0}' from '{1}' with error message '{2}'.", chapterIconPrefabName, iconPath, errorMessage);

						 Debug.Log(errorMessage);
					 }));
            }
            else
            {
                // A cached icon was hidden when cached; its Init shows it only for a new chapter.
                this.currentChapterIconItem.gameObject.SetActive(true);
                this.currentChapterIconItem.Init(this.chapterId);
            }
        }
        /// <summary>
        /// Returns null when no icon is cached under the name.
        /// </summary>
        private ChapterIconItem GetChapterIconItem(string name)
        {
            if (this.chapterIconDict.ContainsKey(name))
            {
                return this.chapterIconDict[name];
            }

            return null;
        }

        private void CacheChapterIconItem()
        {
            if (this.currentChapterIconItem != null)
            {
                // An existing entry is kept; when the icon came from the cache, it is the same
                // object.
                if (!this.chapterIconDict.ContainsKey(this.chapterIconPrefabName))
                {
                    this.chapterIconDict.Add(this.chapterIconPrefabName, currentChapterIconItem);
                }
                this.currentChapterIconItem.gameObject.SetActive(false);
                this.currentChapterIconItem = null;
            }
        }
        private void ShowLock()
		{
			// A locked card disables its button and shows the lock overlay.
			mStageButton.interactable=false;
            mLockObj.SetActive(true);
		}

		private void ShowUnlock()
		{
			mStageButton.interactable = true;
            mLockObj.SetActive(false);
        }

		private void ShowComplete()
		{
			mStageButton.interactable = true;
            mLockObj.SetActive(false);

        }


		public void OnItemButtonClick()
        {
            // Clicks that ButtonClickManager rejects for this button are dropped first.
            if(!ButtonClickManager.CheckButtonClickEnable(mStageButton))
            {
                return;
            }
            var isLegalClick= this.state == StageItem.StageType.Unlock || this.state == StageItem.StageType.Complete;
            if(isLegalClick &&onItemClick != null)
            {
                // WaitForSecondsRealtime makes the delay ignore Time.timeScale.
                StartCoroutine(WaitClickAnimation(0.2f));
            }
        }
        IEnumerator WaitClickAnimation(float time)
        {
            yield return new WaitForSecondsRealtime(time);
            // chapterId is read after the wait, so if Init changes the chapter in the meantime,
            // the new id is sent.
            this.onItemClick(chapterId);
        }
	}
}
