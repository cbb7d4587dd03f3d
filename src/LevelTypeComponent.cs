/*
 * Level id and level type numbers stored on a game entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class LevelTypeComponent : IComponent
{
    public int LevelId; // 关卡ID
    public int LevelType; // 关卡类型
}
