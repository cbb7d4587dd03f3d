/*
 * Waypoint positions, current index and a list of lengths on game entities.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

[Game]
public class WayPointsComponent : IComponent {
    public List<Vector2> WayPoints;
    public int WayIndex;
    public List<float> WayLength;
}
