public sealed partial class GameEntity {

    public BrokenSkillComponent brokenSkill { get { return (BrokenSkillComponent)GetComponent(GameComponentsLookup.BrokenSkill); } }
    public bool hasBrokenSkill { get { return HasComponent(GameComponentsLookup.BrokenSkill); } }

    /// <summary>
    /// Six floats follow the Broken flag, all of the same type. Only argument order keeps
    /// TriggerSkillValue, CurrentSkillValue, AddSkillValue, SubtractSkillValue, SkillDurationTime
    /// and SkillAcceleration apart.
    /// </summary>
    public void AddBrokenSkill(bool newBroken, float newTriggerSkillValue, float newCurrentSkillValue, float newAddSkillValue, float newSubtractSkillValue, float newSkillDurationTime, float newSkillAcceleration) {
        var index = GameComponentsLookup.BrokenSkill;
        // CreateComponent can reuse a pooled instance, so each of the seven fields is overwritten
        // here before the component becomes visible on the entity.
        var component = (BrokenSkillComponent)CreateComponent(index, typeof(BrokenSkillComponent));
        component.Broken = newBroken;
        component.TriggerSkillValue = newTriggerSkillValue;
        component.CurrentSkillValue = newCurrentSkillValue;
        component.AddSkillValue = newAddSkillValue;
        component.SubtractSkillValue = newSubtractSkillValue;
        component.SkillDurationTime = newSkillDurationTime;
        component.SkillAcceleration = newSkillAcceleration;
        AddComponent(index, component);
    }

    /// <summary>
    /// The component is rebuilt whole and swapped in, so updating one value, such as
    /// CurrentSkillValue, still means passing the other six from brokenSkill. Entitas adds the
    /// component when the entity has none, and fires the replaced event otherwise.
    /// </summary>
    public void ReplaceBrokenSkill(bool newBroken, float newTriggerSkillValue, float newCurrentSkillValue, float newAddSkillValue, float newSubtractSkillValue, float newSkillDurationTime, float newSkillAcceleration) {
        var index = GameComponentsLookup.BrokenSkill;
        var component = (BrokenSkillComponent)CreateComponent(index, typeof(BrokenSkillComponent));
        component.Broken = newBroken;
        component.TriggerSkillValue = newTriggerSkillValue;
        component.CurrentSkillValue = newCurrentSkillValue;
        component.AddSkillValue = newAddSkillValue;
        component.SubtractSkillValue = newSubtractSkillValue;
        component.SkillDurationTime = newSkillDurationTime;
        component.SkillAcceleration = newSkillAcceleration;
        ReplaceComponent(index, component);
    }

    public void RemoveBrokenSkill() {
        RemoveComponent(GameComponentsLookup.BrokenSkill);
    }
}
