using Entitas;

//胜利条件，就是获取的星星数
public class WinConditionComponent : IComponent
{
    public int CurrentStar; //已获得的数量
    /// <summary>
    /// The level is won when CurrentStar reaches WinStar.
    /// </summary>
    public int WinStar; //目标数量
}
