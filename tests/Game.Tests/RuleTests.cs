/*
 * Calls the save, table, level XML, guard and progress code directly and checks its rules.
 * RuleTests needs no framework: it round-trips SyncDataObject JSON, applies actions to a
 * MutableSnapshot, parses a DRLevels row and saves and reads levels in a temporary XML file.
 * LogicRuleTests calls BattleTests.Load and pumps PlayerLoop frames, so it shares the framework
 * object, tables and save with BattleTests and sits in the same non-parallel collection. Its
 * changes to GameLevel and Skin stay in that shared save for later tests.
 */
using System.Collections.Generic;
using UnityEngine;
using VELVADOR.Save_Data;
using Xunit;

namespace Game.Tests;

/// <summary>Rules of the save format, the data tables and the level XML, in-process.</summary>
public class RuleTests
{
    /// <summary>
    /// An action with no defined type, used to check that a snapshot refuses it.
    /// </summary>
    class UndefinedAction : SyncAction
    {
        public override SyncCommandType ServerActionType => SyncCommandType.Undefined;
    }

    [Fact]
    public void SaveFileJsonKeepsNestedObjectsAndStringsApartFromNumbers()
    {
        var info = new SyncDataObject();
        info.SetValue(0, 7);
        info.SetValue(3, "07");
        var file = new SyncDataObject();
        file.SetValue(0, 12);
        file.SetValue(1, info);
        file.SetValue(105, "1,4");
        file.SetValue(2, new SyncDataObject());

        // Keys are written in insertion order, not sorted, so 105 comes before 2. Numbers are bare
        // and strings quoted, which keeps 7 and "07" apart, and an empty nested object is written
        // as {}.
        string json = file.WriteToJson();
        Assert.Equal("{\"0\":12,\"1\":{\"0\":7,\"3\":\"07\"},\"105\":\"1,4\",\"2\":{}}", json);

        var read = new SyncDataObject(json);
        Assert.Equal(12, read.GetInt(0));
        Assert.Equal("1,4", read.GetString(105));
        Assert.True(read.TryGetSyncObject(1, out SyncDataObject nested));
        Assert.Equal("07", nested.GetString(3));
        // GetInt reads the stored string "07" as the number 7.
        Assert.Equal(7, nested.GetInt(3));
        Assert.True(read.TryGetSyncObject(2, out SyncDataObject empty) && empty.IsEmpty());
        // Key 0 holds a number, so it is not read as a nested object.
        Assert.False(read.TryGetSyncObject(0, out _));
        // Writing the parsed object out again must give the same text.
        Assert.Equal(json, read.WriteToJson());
        // Level infos come back as a list, one item per nested object.
        Assert.Equal(2, read.GetUnorderedList<SyncData_LevelInfo>().Count);
    }

    [Fact]
    public void SnapshotRefusesAnUndefinedActionAndClearEmptiesAFile()
    {
        var snapshot = new MutableSnapshot();
        var file = new SyncDataObject();
        file.SetValue(0, 5);
        // ReplaceFile stores the whole object under _coin. A file that was never written reads
        // back as an empty object, not as null.
        Assert.True(snapshot.ConsumeAction(new VGSyncAction(SyncType.Offline, new SyncAction_ReplaceFile("_coin", file))));
        Assert.Equal(5, snapshot.GetFile("_coin").GetInt(0));
        Assert.True(snapshot.GetFile("_never").IsEmpty());

        // A refused action returns false and leaves the stored file unchanged.
        Assert.False(snapshot.ConsumeAction(new VGSyncAction(SyncType.Offline, new UndefinedAction())));
        Assert.Equal(5, snapshot.GetFile("_coin").GetInt(0));

        // ClearFile empties _coin's data, yet the snapshot as a whole still does not count as
        // empty.
        Assert.True(snapshot.ConsumeAction(new VGSyncAction(SyncType.Offline, new SyncAction_ClearFile("_coin"))));
        Assert.True(snapshot.GetFile("_coin").IsEmpty());
        Assert.False(snapshot.IsEmpty());
    }

    [Fact]
    public void DataRowKeepsEmptyColumnsInPlace()
    {
        var row = new Runner.DRLevels();
        // Columns are tab-separated and the leading tab makes the first column empty, so Id comes
        // from the second. Empty columns keep their place: icon is the third, reward the fourth,
        // map the seventh, chapter the eighth and repeatReward the ninth.
        row.ParseDataRow("\t12\t\t40\t7\t3\t\t3\t4");
        Assert.Equal(12, row.Id);
        Assert.Equal("", row.icon);
        Assert.Equal(40, row.reward);
        Assert.Equal("", row.map);
        Assert.Equal(3, row.chapter);
        Assert.Equal(4, row.repeatReward);
        // A level type other than 1 or 2 plays as a normal level.
        Assert.Equal(Runner.LevelType.Normal, row.LevelType);
    }

    [Fact]
    public void LevelXmlSavesReplaceByIdSortAndReadBack()
    {
        string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "levels-" + System.Guid.NewGuid().ToString("N") + ".xml");
        var xml = new GameBattleXmlController();
        var level3 = new GameBattleXmlData.LevelXmlData { LevelId = 3 };
        level3.ObstacleDatas.Add(new GameBattleXmlData.ObstacleXmlData { Id = 10101, Position = new Vector2(-2.5f, 6), Rotate = 90 });
        // Level 3 is saved, then level 1, then level 3 again with a second obstacle. The later
        // save replaces level 3 by id, and the file reads back ordered 1, 3.
        Assert.True(xml.SaveXml(path, level3));
        // Level 1 has no obstacles: its empty list must not swallow the levels after it.
        var level1 = new GameBattleXmlData.LevelXmlData { LevelId = 1, PathData = new GameBattleXmlData.GamePathXmlData { Pos = new[] { new Vector3(0, 0, 0), new Vector3(1.5f, 10, 0) } } };
        Assert.True(xml.SaveXml(path, level1));
        level3.ObstacleDatas.Add(new GameBattleXmlData.ObstacleXmlData { Id = 30001, Param = "2,0.5", Path = new[] { new Vector3(1, 2, 0), new Vector3(-3, 4, 0) } });
        Assert.True(xml.SaveXml(path, level3));

        // LoadXml returns null for an id that is not in the file.
        Assert.Null(xml.LoadXml(path, 2));
        Assert.Equal(2, xml.LoadXml(path, 3).ObstacleDatas.Count);
        List<GameBattleXmlData.LevelXmlData> all;
        using (var reader = new System.Xml.XmlTextReader(path))
            all = xml.ReadAllGameLevelXmlData(reader);
        System.IO.File.Delete(path);
        Assert.Equal(new[] { 1, 3 }, all.ConvertAll(l => l.LevelId));
        Assert.Empty(all[0].ObstacleDatas);
        Assert.Equal(new Vector3(1.5f, 10, 0), all[0].PathData.Pos[1]);
        List<GameBattleXmlData.ObstacleXmlData> obstacles = all[1].ObstacleDatas;
        Assert.Equal(2, obstacles.Count);
        Assert.Equal(new Vector2(-2.5f, 6), obstacles[0].Position);
        Assert.Equal(90, obstacles[0].Rotate);
        // An obstacle saved without a Param reads back as null, not as an empty string.
        Assert.Null(obstacles[0].Param);
        Assert.Equal("2,0.5", obstacles[1].Param);
        Assert.Equal(new[] { new Vector3(1, 2, 0), new Vector3(-3, 4, 0) }, obstacles[1].Path);
        // Level 3 was saved without a path, so it reads back with PathData null.
        Assert.Null(all[1].PathData);
    }

    [Fact]
    public void AFailedLevelXmlSaveKeepsTheLevelsSavedBefore()
    {
        string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "levels-" + System.Guid.NewGuid().ToString("N") + ".xml");
        var xml = new GameBattleXmlController();
        // Level 1 is on file before the failing save of level 2, and it must still load after
        // SaveXml returns false.
        Assert.True(xml.SaveXml(path, new GameBattleXmlData.LevelXmlData { LevelId = 1 }));
        // A path without its points can't be written.
        Assert.False(xml.SaveXml(path, new GameBattleXmlData.LevelXmlData { LevelId = 2, PathData = new GameBattleXmlData.GamePathXmlData() }));
        Assert.NotNull(xml.LoadXml(path, 1));
        System.IO.File.Delete(path);
    }
}

/// <summary>Rules of the logic modules and the click guard, on the battle tests' framework and save.</summary>
[Collection("PlayerLoop")]
public class LogicRuleTests
{
    [Fact]
    public void ClickGuardAllowsOneClickASecondOnRealTimeAndARefusedClickDoesNotRestartIt()
    {
        var button = new GameObject("GuardButton").AddComponent<UnityEngine.UI.Button>();
        // timeScale is process-wide, so it is saved here and restored in finally. At 0 the guard
        // must still measure time on the real clock.
        float scale = Time.timeScale;
        Time.timeScale = 0;   // a paused battle
        try
        {
            // The first click passes and starts the guard.
            Assert.True(Runner.ButtonClickManager.CheckButtonClickEnable(button));
            for (int i = 0; i < 30; i++) PlayerLoop.RunFrame();
            // Thirty frames at 60 a second is half a second, so the click is still refused.
            Assert.False(Runner.ButtonClickManager.CheckButtonClickEnable(button));
            for (int i = 0; i < 35; i++) PlayerLoop.RunFrame();
            // 65 frames is past one second, so the click passes. Had the refused click at frame 30
            // restarted the guard, it would only reopen at frame 90 and this would fail.
            Assert.True(Runner.ButtonClickManager.CheckButtonClickEnable(button));
            // The passing click restarts the guard, so an immediate second click is refused.
            Assert.False(Runner.ButtonClickManager.CheckButtonClickEnable(button));
        }
        finally
        {
            Time.timeScale = scale;
        }
    }

    [Fact]
    public void MaxLevelOnlyGrowsAndTheLastLevelStaysCurrentWithEveryChapterOpen()
    {
        BattleTests.Load();
        // The Chapter table is loaded, with one frame, only if no earlier test has loaded it.
        if (GameEntry.DataTable.GetDataTable<Runner.DRChapter>() == null)
        {
            GameEntry.DataTable.LoadDataTable<Runner.DRChapter>("Chapter", Utility.Asset.GetDataTableAsset("Chapter"), null);
            PlayerLoop.RunFrame();
        }
        // Cleared first so that NewPassChapter reflects only the saves that follow.
        Logic.GameLevel.CleanPassChapter();

        Logic.GameLevel.SaveLevelInfo(10, true);
        Assert.Equal(10, Logic.GameLevel.MaxLevelId);
        Assert.Equal(2, Logic.GameLevel.NewPassChapter);
        // No row 11: the last level stays the current one.
        Assert.Equal(10, Logic.GameLevel.GetCurrentLevel());
        Assert.True(Logic.GameLevel.IsUnlockChapter(3));
        Assert.True(Logic.GameLevel.IsPassChapter(2));

        Logic.GameLevel.CleanPassChapter();
        // With 10 already passed, saving 4 and then 10 keeps MaxLevelId at 10, and no chapter
        // counts as newly passed.
        Logic.GameLevel.SaveLevelInfo(4, true);
        Logic.GameLevel.SaveLevelInfo(10, true);
        Assert.Equal(10, Logic.GameLevel.MaxLevelId);
        Assert.Equal(0, Logic.GameLevel.NewPassChapter);
        Assert.Equal(1, Logic.GameLevel.GetLevelById(4).Chapter);
    }

    [Fact]
    public void ASkinBoughtTwiceIsSavedOnce()
    {
        BattleTests.Load();
        // Skin 3 is bought twice; the saved comma list must start with "1" and contain "3" exactly
        // once.
        Logic.Skin.BuySkin(3);
        Logic.Skin.BuySkin(3);
        Assert.True(Logic.Skin.CheckSkinIsBuy(3));
        Assert.False(Logic.Skin.CheckSkinIsBuy(5));
        Logic.Skin.Save();
        string[] saved = Runner.GameSaveData.Instance.GetSkin().Skin.Split(',');
        Assert.Equal("1", saved[0]);
        Assert.Single(saved, "3");
    }
}
