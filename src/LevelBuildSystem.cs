/*
 * Reads the level number from the game, then finds that level's XML data and its rows in the
 * Levels, Obstacles and Params tables. It then creates the map, the background, each obstacle
 * entry through CreatorUtils, and finally the ball. Each obstacle's comma-separated parameter text
 * is parsed into floats, which are handed by position to the creator that matches the obstacle
 * type. Tuning values such as speeds and durations are looked up by name through Param, which
 * depends on Initialize having loaded the rows first.
 */
using System.Collections.Generic;
using BattleFramework;
using Entitas;
using Runner;
using UnityEngine;
using static BattleConst;

/// <summary>
/// Builds the level's entities from its XML entry and the Levels, Obstacle and Param tables: the
/// map, the background, every obstacle and star, and the ball of the equipped skin.
/// </summary>
public class LevelBuildSystem : IInitializeSystem
{
    /// <summary>
    /// Indexed by skin minus one, so the first entry serves skin 1 and the order must follow the
    /// skin numbering.
    /// </summary>
    static readonly string[] BallPrefabs =
    {
        PrefebBall001, PrefebBall002, PrefebBall003, PrefebBall004, PrefebBall005, PrefebBall006,
        PrefebBall007, PrefebBall008, PrefebBall009, PrefebBall010, PrefebBall011, PrefebBall012,
    };

    readonly Contexts _contexts;
    readonly BattleGame _game;
    /// <summary>
    /// Filled by Initialize and searched by Param; it stays null until Initialize runs.
    /// </summary>
    DRParams[] _params;

    public LevelBuildSystem(Contexts contexts, BattleGame game)
    {
        _contexts = contexts;
        _game = game;
    }

    public void Initialize()
    {
        int level = _game.level;
        var levelData = GameBattleResource.BattleResource.levelDatas.Find(data => data.LevelId == level);
        DRLevels drLevel = Game.GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow(level);
        var obstacleTable = Game.GameEntry.DataTable.GetDataTable<DRObstacles>();
        _params = Game.GameEntry.DataTable.GetDataTable<DRParams>().GetAllDataRows();
        int levelType = drLevel.levelType;

        CreateMap.AddMap(drLevel.map, Vector2.zero, level, levelType);
        CreateBG.AddBG(PrebebBG, Vector2.zero, level, levelType, Param("BGWide"), Param("BGHigh"));

        foreach (var obstacle in levelData.ObstacleDatas)
        {
            DRObstacles row = obstacleTable.GetDataRow(obstacle.Id);
            // An obstacle's own Param text overrides the table row's text when it is non-empty.
            // Text such as "1, 2.5,3" becomes {1, 2.5, 3}.
            float[] p = Floats(string.IsNullOrEmpty(obstacle.Param) ? row.Param : obstacle.Param);
            AddObstacle((ObstacleType)row.Type, row.Prefab, obstacle, p, level, levelType);
        }

        Vector3[] path = levelData.PathData.Pos;
        // Clamping to 1..12 keeps the index inside BallPrefabs: skin 0 picks the first prefab and
        // skin 15 picks the twelfth.
        int skin = System.Math.Clamp(Game.Logic.Skin.CurrentSkin, 1, BallPrefabs.Length);
        // The relive point is the path's middle waypoint; passing it also lets the chaser out.
        CreateBall.AddBall(BallPrefabs[skin - 1], path, WayLength(path), level, levelType, drLevel.winStars,
            Param("ReliveDuration"), path.Length / 2, Param("TriggerSkillValue"), 0, Param("AddSkillValue"),
            Param("SubtractSkillValue"), Param("SkillDurationTime"), Param("SkillAcceleration"),
            Param("RunAfterSpeed"), Param("BallSpeed"));
    }

    /// <summary>
    /// Each case reads fixed positions of p, so the list must hold at least as many values as the
    /// highest index used, which is fourteen values for BossObstacle. Types without a case create
    /// nothing.
    /// </summary>
    void AddObstacle(ObstacleType type, string prefab, GameBattleXmlData.ObstacleXmlData data, float[] p, int level, int levelType)
    {
        Vector2 pos = data.Position;
        var rotate = new Vector3(0, 0, data.Rotate);
        Vector3[] path = data.Path;
        switch (type)
        {
            // RotateObstacle and ReturnObstacle share one creator and take the same three values.
            case ObstacleType.RotateObstacle:
            case ObstacleType.ReturnObstacle:
                CreatorUtils.AddRotateObstacle(prefab, pos, rotate, p[0], p[1], path, WayLength(path), p[2]);
                break;
            case ObstacleType.CircleObstacle:
                CreatorUtils.AddCircleObstacle(prefab, pos, rotate, p[0], p[1], path, WayLength(path), p[2],
                    new Vector2(p[3], p[4]), new Vector2(p[5], p[6]), p[7]);
                break;
            case ObstacleType.RockObstacle:
                CreatorUtils.AddRockObstacle(prefab, pos, rotate, p[0], p[1]);
                break;
            case ObstacleType.ClipObstacle:
                CreatorUtils.AddClipObstacle(prefab, pos, rotate, p[0], p[1], p[2], p[3], p[4]);
                break;
            case ObstacleType.LoopObstacle:
                CreatorUtils.AddMoveLoopObstacle(prefab, pos, rotate, p[0], p[1], path, WayLength(path), p[2]);
                break;
            case ObstacleType.ArrowScaleObstacle:
                CreatorUtils.AddArrowScaleObstacle(prefab, pos, rotate, p[0], new Vector2(p[1], p[2]),
                    new Vector2(p[3], p[4]), p[5], p[6]);
                break;
            case ObstacleType.BulletObstacle:
                CreatorUtils.AddBulletObstacle(prefab, pos, rotate, p[0], p[1], p[2], p[3]);
                break;
            case ObstacleType.CircleBulletObstacle:
                CreatorUtils.AddCircleBulletObstacle(prefab, pos, rotate, p[0], p[1], p[2], p[3], p[4], p[5], p[6]);
                break;
            // Stars ignore p and use only the position, rotation, path and level values.
            case ObstacleType.StarObstacle:
                CreatorUtils.AddStarObstacle(prefab, pos, rotate, path, WayLength(path), level, levelType);
                break;
            case ObstacleType.UpDownObstacle:
                CreatorUtils.AddUpDownObstacle(prefab, pos, rotate, p[0], p[1], p[2]);
                break;
            case ObstacleType.RotateBulletObstacle:
                CreatorUtils.AddRotateBulletObstacle(prefab, pos, rotate, p[0], p[1], p[2], p[3], p[4]);
                break;
            case ObstacleType.BossObstacle:
                CreatorUtils.AddBossObstacle(prefab, pos, rotate, p[0], p[1], p[2], p[3], p[4], p[5], p[6],
                    p[7], p[8], p[9], p[10], p[11], p[12], p[13]);
                break;
            case ObstacleType.EndObstacle:
                CreatorUtils.AddEndObstacle(prefab, pos, rotate, p[0]);
                break;
        }
    }

    /// <summary>
    /// A linear search that returns the first row whose Name matches exactly. An unknown name
    /// yields 0 rather than an error.
    /// </summary>
    float Param(string name)
    {
        foreach (var row in _params)
            if (row.Name == name)
                return GameBattleXmlData.ParseFloat(row.Value);
        return 0f;
    }

    /// <summary>
    /// Null or empty text gives an empty array. Otherwise every comma-separated part is trimmed and
    /// parsed, so "3, 4" yields {3, 4}.
    /// </summary>
    static float[] Floats(string text)
    {
        if (string.IsNullOrEmpty(text))
            return new float[0];
        string[] parts = text.Split(',');
        var values = new float[parts.Length];
        for (int i = 0; i < parts.Length; i++)
            values[i] = GameBattleXmlData.ParseFloat(parts[i].Trim());
        return values;
    }

    /// <summary>
    /// Distance along the path to each waypoint, plus one more entry for the closing segment back
    /// to the first point, as WayPointsSystem reads it.
    /// </summary>
    public static List<float> WayLength(IList<Vector3> path)
    {
        var length = new List<float>();
        if (path == null || path.Count == 0)
            return length;
        // Example: points (0,0,0), (3,0,0) and (3,4,0) give 0, 3 and 7, then 12 for the 5-unit
        // closing leg. A non-empty path therefore gets one more entry than it has points.
        length.Add(0);
        for (int i = 1; i < path.Count; i++)
            length.Add(length[i - 1] + Vector3.Distance(path[i], path[i - 1]));
        length.Add(length[path.Count - 1] + Vector3.Distance(path[0], path[path.Count - 1]));
        return length;
    }
}
