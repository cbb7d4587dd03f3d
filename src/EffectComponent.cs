/*
 * Elapsed and total time for an effect, raising Self events on each replacement.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Event(EventTarget.Self)]
public class EffectComponent : IComponent
{
    public float CurrentTime;
    public float DurationTime;
}
