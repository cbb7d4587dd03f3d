using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// 清理的标记
/// </summary>
[Game]
[Render]
[Input]
[GameInfo]
[Event(EventTarget.Self)]
public class TeardownComponent : IComponent
{
}
