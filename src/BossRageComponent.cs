using Entitas;

//BOSS发怒
public class BossRageComponent : IComponent
{
    public float RotateSpeed; //旋转速度，正负表示方向 0表示不旋转
    public float Distance; //距离中心点目标距离 0表示不移动
    public float BulletSpan; //发射子弹的间隔
    public float BulletSpeed; //子弹的发射速度
    /// <summary>
    /// Stored as a float even though it counts bullets.
    /// </summary>
    public float Number; //每次发射子弹数量
    public float offsetTime; //时间偏移量
}
