/*
 * Spawns an effect entity at a given position, with the named asset and fixed Effect component
 * values.
 */
using Entitas;
using UnityEngine;
using static BattleConst;

public static class CreateEffect
{
    public static void AddEffect(string asset, Vector2 position)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddEffect(0, 5);
        entity.AddPosition(position);
        entity.AddAsset(asset);

    }
}
