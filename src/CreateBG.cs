/*
 * Spawns one game entity for a level background, carrying its position, level id and type, width
 * and height, and asset name.
 */
using Entitas;
using UnityEngine;
using static BattleConst;

public static class CreateBG
{
    public static void AddBG(string asset, Vector2 position,int levelId,int levelType,float bgWide,float bgHigh)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddPosition(position);
        entity.AddLevelType(levelId, levelType);
        entity.AddBGSize(bgWide, bgHigh);
        entity.AddAsset(asset);
    }

}
