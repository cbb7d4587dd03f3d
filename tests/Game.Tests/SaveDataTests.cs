/*
 * Checks that saves made through DataSaveFactory survive a simulated restart. Start points
 * GAME_DATA_DIR at a folder, clears the DBSyncManager singleton and builds a fresh factory on a
 * new host. Queued changes reach the file either through SaveImmediately or by running frames with
 * PlayerLoop.RunFrame. Each test then calls Start again on the same folder and reads the values
 * back. Dispose clears the SQLite connection pools before deleting the folder.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using VELVADOR.Save_Data;
using Xunit;

namespace Game.Tests;

/// <summary>
/// An empty component, only there to give DataSaveFactory.Init a MonoBehaviour.
/// </summary>
public class SaveHost : MonoBehaviour { }

/// <summary>
/// Saves go through DataSaveFactory into the SQLite file under $GAME_DATA_DIR and come back
/// when a new factory and store open the same folder (a restart of the game).
/// </summary>
[Collection("PlayerLoop")]
public class SaveDataTests : System.IDisposable
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets its own folder under the temp path
    /// and never reads another test's saves.
    /// </summary>
    private readonly string _dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "save-test-" + System.Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        // Pooled connections can keep the database file open, and an open file can make the
        // recursive delete below fail.
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        System.IO.Directory.Delete(_dir, true);
    }

    /// <summary>
    /// A null dir means the test's own folder. The blocked-folder test passes another path instead.
    /// </summary>
    private DataSaveFactory Start(string dir = null)
    {
        System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir ?? _dir);
        // DBSyncManager is a process-wide singleton; a restart begins without it.
        typeof(DBSyncManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        DataSaveFactory factory = new DataSaveFactory();
        factory.Init(new GameObject("SaveHost").AddComponent<SaveHost>());
        return factory;
    }

    [Fact]
    public void FlushedSaveIsReadBackAfterRestart()
    {
        DataSaveFactory factory = Start();
        // A folder with no saves yet has no level, so LoadLevel returns null.
        Assert.Null(factory.LoadLevel());

        Data_Level level = new Data_Level { MaxLevel = 3 };
        level.LevelInfos = new List<Data_LevelInfo> { new Data_LevelInfo(3, 1) { AdReward = true } };
        factory.SaveLevel(level);
        factory.SaveSkin(new Data_Skin { Skin = "1,4", UsedSkin = 4 });
        // What GameSaveData.OnApplicationQuit does: write every queued change now.
        factory.SaveImmediately();

        // A second Start on the same folder plays the restart. The asserts prove that both queued
        // saves reached the file.
        factory = Start();
        Data_Level loaded = factory.LoadLevel();
        Assert.Equal(3, loaded.MaxLevel);
        // Assert.Single checks that there is exactly one entry and returns it. Its LevelID is the
        // first constructor argument, 3.
        Assert.Equal(3, Assert.Single(loaded.LevelInfos).LevelID);
        Assert.True(loaded.LevelInfos[0].AdReward);
        Assert.Equal("1,4", factory.LoadSkin().Skin);
        Assert.Equal(4, factory.LoadSkin().UsedSkin);
    }

    [Fact]
    public void SaveIsWrittenByTheFrameLoop()
    {
        DataSaveFactory factory = Start();
        factory.SaveCoin(new Data_Coin { Coin = 25 });
        // With no SaveImmediately, the coin can reach the file only through the frames run here.
        PlayerLoop.RunFrame();
        PlayerLoop.RunFrame();

        Assert.Equal(25, Start().LoadCoin().Coin);
    }

    [Fact]
    public void AFreshStoreReadsAsAFirstLaunchAndARowWithoutDataIsSkipped()
    {
        DataSaveFactory factory = Start();
        // With nothing saved, LoadCoin still returns an object, whose Coin is -1. This differs
        // from LoadLevel's null.
        Assert.Equal(-1, factory.LoadCoin().Coin);
        factory.SaveCoin(new Data_Coin { Coin = 7 });
        factory.SaveImmediately();
        // Opens the store's file directly, named by DBSyncManager.DB_NAME, to add a row behind the
        // store's back.
        using (var db = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + System.IO.Path.Combine(_dir, DBSyncManager.DB_NAME)))
        {
            db.Open();
            var insert = db.CreateCommand();
            // A row with empty data. The read after the restart must pass over it and still find
            // 7.
            insert.CommandText = "INSERT INTO storage (file, data) VALUES ('_broken', '')";
            insert.ExecuteNonQuery();
        }

        Assert.Equal(7, Start().LoadCoin().Coin);
    }

    [Fact]
    public void AStoreThatCouldNotOpenSavesOnceStartedAgainOrReconnected()
    {
        // The save folder cannot be made under a file, so the store opens with an error.
        System.IO.Directory.CreateDirectory(_dir);
        // A plain file where a folder is expected, so the save folder below it cannot be created.
        string blocked = System.IO.Path.Combine(_dir, "file");
        System.IO.File.WriteAllText(blocked, "");
        DataSaveFactory factory = Start(System.IO.Path.Combine(blocked, "save"));
        PlayerLoop.RunFrame();

        // First recovery: restore the variable and call Init again on the same factory. One frame
        // is then enough to write 25.
        System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dir);
        factory.Init(new GameObject("SaveHost").AddComponent<SaveHost>());
        factory.SaveCoin(new Data_Coin { Coin = 25 });
        PlayerLoop.RunFrame();
        Assert.Equal(25, Start().LoadCoin().Coin);

        // Second recovery: fail the same way again, then restore the variable and call Reconnect
        // on the singleton, fetched by reflection.
        factory = Start(System.IO.Path.Combine(blocked, "save"));
        PlayerLoop.RunFrame();
        System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dir);
        ((DBSyncManager)typeof(DBSyncManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Reconnect();
        PlayerLoop.RunFrame();
        factory.SaveCoin(new Data_Coin { Coin = 26 });
        PlayerLoop.RunFrame();
        Assert.Equal(26, Start().LoadCoin().Coin);
    }
}
