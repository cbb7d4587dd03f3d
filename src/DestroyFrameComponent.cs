/*
 * Integer frame value shared by the Game and Render contexts.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// 销毁特效动画
/// </summary>
[Game]
[Render]
public class DestroyFrameComponent : IComponent
{
    public int Value;
}
