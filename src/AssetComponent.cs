/*
 * Entity component holding one asset name string, shared by the Game, Render and GameInfo
 * contexts.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Render]
[GameInfo]
public class AssetComponent : IComponent
{
    public string Value;
}
