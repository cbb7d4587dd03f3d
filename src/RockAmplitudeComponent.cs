/*
 * Two floats for rocking motion, stored on game entities.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class RockAmplitudeComponent : IComponent {
    public float RockAmplitude; //摇摆幅度
    public float Offset; //目标偏移值
}
