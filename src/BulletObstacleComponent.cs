using Entitas;

//子弹参数
public class BulletObstacleComponent : IComponent
{
    public float Time; //子弹移动间隔时间
    public float BulletSpan; //发射子弹的间隔
    public float BulletSpeed; //子弹的发射速度
    /// <summary>
    /// Stored as a float even though it counts bullets.
    /// </summary>
    public float Number; //每次发射子弹数量
    public float offsetTime; //时间偏移量
}
