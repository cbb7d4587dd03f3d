/*
 * Height and width values on game entities; replacing the component raises a Self event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

//八边形容器大小
[Game]
[Event(EventTarget.Self)]
public class BGSizeComponent : IComponent {
    public float High;
    public float Wide;
}
