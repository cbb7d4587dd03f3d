/*
 * Builds the ball entity that WayPointsSystem moves. It has Velocity and BallInfo, which that
 * system's group matches, plus the waypoint, level, win, relive, run-after, ball-param and skill
 * components that the system reads.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using static BattleConst;

public static class CreateBall
{
    public static void AddBall(string asset, Vector3[] path, List<float> pathLength, int levelId, int levelType, 
        int starNumber,float reliveDuration, int reliveIndex,float triggerSkillValue, float CurrentSkillValue,
        float addSkillValue, float newSubtractSkillValue,  float newSkillDurationTime, float skillAcceleration,float runAfterSpeed,  float speed = 4)
    {
        var entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddID(entity.creationIndex);
        entity.AddBallInfo(0,speed, false);
        entity.AddVelocity(Vector2.zero, Vector2.zero);
        // Each Vector3 point becomes a Vector2 with z dropped. The path must be non-null and
        // non-empty, because the ball starts on its first point.
        List<Vector2> objPath = new List<Vector2>();
        for (int index = 0; index < path.Length; index++)
        {
            objPath.Add(path[index]);
        }

        entity.AddPosition(objPath[0]);
        entity.AddRotate(Vector3.zero, 0, false);
        // Index 0 starts the ball on its first segment. pathLength holds cumulative distances,
        // with one entry past the last point for the closing segment.
        entity.AddWayPoints(objPath, 0, pathLength);
        entity.AddLevelType(levelId, levelType);
        entity.AddBallState(false, false, false, false);
        entity.AddWinCondition(0, starNumber);
        entity.AddReliveCondition(reliveDuration, reliveIndex);
        // The true flag lets WayPointsSystem spawn one chasing obstacle once the ball passes its
        // relive index.
        entity.AddRunAfter(runAfterSpeed, true);
        entity.AddBallParam(false, false);
        entity.AddBrokenSkill(false, triggerSkillValue, CurrentSkillValue, addSkillValue, newSubtractSkillValue,  newSkillDurationTime,  skillAcceleration);
        entity.AddAsset(asset);
    }
}
