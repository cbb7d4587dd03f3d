/*
 * Abstract Unity behaviour giving game subclasses, such as BattleGame, public container transforms
 * for battle content.
 */
using UnityEngine;

public abstract class BaseGame : MonoBehaviour
{
    public Transform NodeContainer; //类容节点
    public Transform NodeBallContainer; //ball节点
    public Transform NodeObstacleContainer; //障碍物节点
    public Transform NodeMapContainer; //背景节点
    public Transform NodeEffectsContainer; //特效节点
}
