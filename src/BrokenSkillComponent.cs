/*
 * Skill gauge and timing numbers for a game entity; replacing the component raises Self events for
 * listeners on that entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

//ball技能相关参数，无敌，冲刺
[Game]
[Event(EventTarget.Self)]
public class BrokenSkillComponent : IComponent
{
    public bool Broken; //是否使用技能
    public float TriggerSkillValue; //获得技能的破坏值
    public float CurrentSkillValue; //当前值
    public float AddSkillValue; //撞击破坏物品之后增加的技能值
    public float SubtractSkillValue; //技能每秒减少的值
    public float SkillDurationTime; //技能持续时间
    public float SkillAcceleration; //技能使用过程小球的加速度倍数
}
