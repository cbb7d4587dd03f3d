/*
 * Open and close speeds, time offset, maximum length and closed flag for clip obstacles on game
 * entities.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class ClipObstacleComponent : IComponent
{
    public float OpenSpeed;
    public float CloseSpeed;
    public float OffsetTime; //偏移时间
    public float Length; //最大延伸长度
    public bool IsClose; //是否关闭长度为零
}
