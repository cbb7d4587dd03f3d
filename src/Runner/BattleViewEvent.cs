namespace Runner
{
    public class BattleViewInitEvent : ViewInitBaseEvent
    {
        public BattleViewInitEvent(BattleView view) : base(view)
        {
        }
    }

    public class BattleViewOpenEvent : ViewOpenBaseEvent
    {
        public BattleViewOpenEvent(bool isOpen, object userdata) : base(isOpen, userdata)
        { }
    }

    /// <summary>
    /// A battle state passed on from the battle, with its data (Battle_End: whether it was won).
    /// </summary>
    public class BattleViewBattleStateEvent
    {
        public BattleConst.BattleState battleState;
        public object data;
        public BattleViewBattleStateEvent(BattleConst.BattleState state, object d)
        {
            battleState = state;
            data = d;
        }
    }

    public class BattleStarChangeEvent
    {
        public int starNum;
        public BattleStarChangeEvent(int star)
        {
            starNum = star;
        }
    }
}
