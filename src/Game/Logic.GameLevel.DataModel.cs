/*
 * Tracks level progress for the game. Init loads the saved Data_Level once. Most queries compare
 * its MaxLevel with rows of the DRLevels table, so Init must run before them, or reading dataLevel
 * throws a NullReferenceException. SaveLevelInfo raises MaxLevel after a win, reports the new
 * maximum to the SDK, updates NewPassChapter, and adds an entry for the level. These changes stay
 * in memory until Save writes dataLevel back. The broken, revive and battle-time counters are kept
 * only in memory for the current battle and are never saved.
 */
using System.Collections.Generic;
using Runner;
using System.Linq;

namespace Game
{
    public static partial class Logic
    {
        /// <summary>
        /// 关卡相关
        /// </summary>
        public static class GameLevel
        {
            /// <summary>
            /// Set on the first Init, so later Init calls neither reload save data nor replace
            /// in-memory changes.
            /// </summary>
            private static bool isInit = false;
            /// <summary>
            /// Null until Init runs; every member that reads MaxLevel or LevelInfos needs it
            /// loaded.
            /// </summary>
            private static Data_Level dataLevel = null;

            /// <summary>
            /// 刚刚开启的章节
            /// </summary>
            public static int NewPassChapter { get; private set; }

            /// <summary>
            /// 屏幕抖动次数
            /// </summary>
            public static int BrokenCount { get; private set; }

            /// <summary>
            /// 复活次数
            /// </summary>
            public static int ReviveCount { get; private set; }

            /// <summary>
            /// 作战时间
            /// </summary>
            public static int BattleTime { get; private set; }

            /// <summary>
            /// 初始化
            /// </summary>
            public static void Init()
            {
                if (isInit) { return; }
                isInit = true;

                dataLevel = GameSaveData.Instance.GetDataLevel();

                // The saved object can carry a null list, and replacing it lets the loops and
                // FindIndex calls below run without a null check.
                if (dataLevel.LevelInfos == null)
                {
                    dataLevel.LevelInfos = new List<Data_LevelInfo>();
                }
            }

            /// <summary>
            /// 增加屏幕抖动次数
            /// </summary>
            public static void AddBrokenCount()
            {
                BrokenCount++;
            }

            /// <summary>
            /// 重置屏幕抖动次数
            /// </summary>
            public static void ResetBrokenCount()
            {
                BrokenCount = 0;
            }

            /// <summary>
            /// 增加复活次数
            /// </summary>
            public static void AddReviveCount()
            {
                ReviveCount++;
            }

            /// <summary>
            /// 重置复活次数
            /// </summary>
            public static void ResetReviveCount()
            {
                ReviveCount = 0;
            }

            /// <summary>
            /// 设置作战时间
            /// </summary>
            /// <param name="time"></param>
            public static void SetBattleTime(int time)
            {
                BattleTime = time;
            }

            /// <summary>
            /// 获取最大的关卡Id
            /// </summary>
            public static int MaxLevelId { get { return dataLevel.MaxLevel; } }
            
            /// <summary>
            /// 判断是否是第一次打这关
            /// </summary>
            /// <param name="levelId"></param>
            /// <returns></returns>
            public static bool isFirstBattle(int levelId)
            {

                // The stored SDK battle level id marks the highest level already counted; for
                // example, with a stored id of 5, level 6 returns true and level 5 returns false.
                int sdkBattleLevelId = Runner.GameSaveData.Instance.GetSdkBattleLevelId();

                if (levelId > sdkBattleLevelId)
                {
                    return true;
                }

                return false;        
            }


            /// <summary>
            /// 是否解锁了这章
            /// </summary>
            /// <param name="chapter"></param>
            public static bool IsUnlockChapter(int chapter)
            {
                // Takes the largest id in the whole table; LINQ Max throws an
                // InvalidOperationException if the table has no rows.
                var maxLevel = GameEntry.DataTable.GetDataTable<DRLevels>().GetAllDataRows().Max(m => m.Id);
                var level = Logic.GameLevel.GetCurrentLevel();
                // Once the current level reaches the table's last id, every chapter counts as
                // unlocked.
                if (level >= maxLevel)
                {
                    return true;
                }

                var levelInfo = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(level);
                // Otherwise every chapter up to the current level's chapter is unlocked; if the
                // current level is in chapter 3, chapters 1 to 3 return true.
                return levelInfo.chapter >= chapter;
            }
            /// <summary>
            /// 当前关卡
            /// </summary>
            public static int GetCurrentLevel()
            {
                // The current level is the one after MaxLevel when that row exists. For example,
                // MaxLevel 12 gives 13 if row 13 exists and 12 if it does not.
                int level = dataLevel.MaxLevel + 1;
                var levelInfo = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(level);
                return levelInfo == null ? dataLevel.MaxLevel : levelInfo.Id;
            }




            /// <summary>
            /// 是否通过了这关
            /// </summary>
            /// <param name="level"></param>
            /// <returns></returns>
            public static bool IsPassLevel(int level)
            {
                // A level counts as passed when it is at or below the highest won level id.
                return dataLevel.MaxLevel >= level;
            }

            /// <summary>
            /// 是否通过了这个章节
            /// </summary>
            /// <param name="chapter"></param>
            /// <returns></returns>
            public static bool IsPassChapter(int chapter)
            {
                // Takes the highest level id in the chapter; Max throws if no row has that
                // chapter.
                var levelList = GameEntry.DataTable.GetDataTable<DRLevels>().GetAllDataRows().Where(p => p.chapter == chapter);
                int level = levelList.Max(m => m.Id);
                // For example, if chapter 2 spans ids 11 to 20, it is passed once MaxLevelId
                // reaches 20.
                return MaxLevelId >= level;
            }

            /// <summary>
            /// 获取某关卡的信息
            /// </summary>
            /// <param name="id"></param>
            /// <returns></returns>
            public static Data_LevelInfo GetLevelById(int id)
            {
                Data_LevelInfo tempInfo = null;
                // Linear search over the saved entries; it returns the first match, or null when
                // no entry has that id.
                for (int i = 0; i < dataLevel.LevelInfos.Count; i++)
                {
                    var item = dataLevel.LevelInfos[i];
                    if (item.LevelID == id)
                    {
                        tempInfo = item;
                        break;
                    }
                }
                return tempInfo;
            }
            /// <summary>
            /// 保存关卡信息
            /// </summary>
            /// <param name="levelId"></param>
            /// <param name="isSuccess"></param>
            public static void SaveLevelInfo(int levelId, bool isSuccess)
            {
                // levelId must exist in DRLevels; a missing row leaves levelTableRow null, and
                // reading its chapter throws.
                var levelTableRow = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(levelId);
                Data_LevelInfo levelInfo = new Data_LevelInfo(levelId, levelTableRow.chapter);

                if (isSuccess)
                {
                    // MaxLevel only rises, so winning an earlier level again changes nothing here.
                    if (dataLevel.MaxLevel < levelInfo.LevelID)
                    {
                        dataLevel.MaxLevel = levelInfo.LevelID;
                        // Both calls below read MaxLevel, so they must follow the assignment:
                        // SetUserMaxLevel reports it, and RefreshUnlockChapter uses it to find the
                        // chapter.
                        SdkEvent.SetUserMaxLevel();
                        RefreshUnlockChapter();
                    }
                }


                if (dataLevel.LevelInfos == null)
                {
                    dataLevel.LevelInfos = new List<Data_LevelInfo>();
                }

                // A stored entry is kept as it is, with its stars and ad flag. Nothing is written
                // to save data until Save.
                int index = dataLevel.LevelInfos.FindIndex(p => p.LevelID == levelInfo.LevelID);
                // An entry is added only the first time the level is saved, whether the battle was
                // won or lost.
                if (index < 0)
                {
                    dataLevel.LevelInfos.Add(levelInfo);
                }


            }


            /// <summary>
            /// 保存广告领奖状态
            /// </summary>
            /// <param name="levelId"></param>
            public static void SaveAdReward(int levelId)
            {
                // The level must already have an entry from SaveLevelInfo; otherwise levelInfo is
                // null and setting AdReward throws.
                Data_LevelInfo levelInfo = GetLevelById(levelId);
                int index = dataLevel.LevelInfos.FindIndex(p => p.LevelID == levelId);
                levelInfo.AdReward = true;
                dataLevel.LevelInfos[index] = levelInfo;
            }


            /// <summary>
            /// 刷新解锁的章节
            /// </summary>
            static void RefreshUnlockChapter()
            {
                // Finds the chapter of the level at MaxLevel, then the largest level id in that
                // chapter, which the check below compares with MaxLevel.
                var levelRow = GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(dataLevel.MaxLevel);
                var chapterRow = GameEntry.DataTable.GetDataTable<DRChapter>().GetDataRow(levelRow.chapter);
                int level = GameEntry.DataTable.GetDataTable<DRLevels>().GetAllDataRows().Where(p => p.chapter == chapterRow.Id).Max(p => p.Id);
                // Set only when MaxLevel is the last level of its chapter: if chapter 2 spans ids
                // 11 to 20, reaching 20 sets it to 2. The value stays until CleanPassChapter.
                if (level == dataLevel.MaxLevel)
                {
                    NewPassChapter = chapterRow.Id;
                }
            }
            /// <summary>
            /// 清空刚刚通过的章节
            /// </summary>
            public static void CleanPassChapter()
            {
                // Zero means no newly passed chapter is pending, the same as the starting value.
                NewPassChapter = 0;
            }

            public static void Save()
            {
                // Before Init there is no loaded data, so nothing is written.
                if (isInit)
                {
                    GameSaveData.Instance.SaveLevel(dataLevel);
                }
            }
        }
    }
}
