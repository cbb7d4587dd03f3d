/*
 * Tags a game entity with its BattleConst.ObstacleType value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

//障碍物类型
[Game]
public class ObstacleComponent : IComponent
{
    public BattleConst.ObstacleType Value;
}
