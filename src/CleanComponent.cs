using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// 清理的标记
/// </summary>
[Game]
[Unique]
public class CleanComponent : IComponent
{
}
