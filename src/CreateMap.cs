/*
 * Spawns a map entity whose ID is its creation index, placed at the given position and tagged with
 * level id, type and asset.
 */
using Entitas;
using UnityEngine;
using static BattleConst;

public static class CreateMap
{
    public static void AddMap(string asset, Vector2 position,int levelId, int levelType)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        entity.AddPosition(position);
        entity.AddLevelType(levelId, levelType);
        entity.AddAsset(asset);
    }
}
