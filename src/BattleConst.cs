/// <summary>
/// Shared battle constants: a layer index, asset names for prefabs, materials, effects and sounds,
/// and the enums that drive the battle flow. The names are static readonly rather than const, so
/// callers read them at run time. BattleState is the value BattleGame switches on every frame, and
/// BridgeState is what the UI sends to it through an event; BattleGame's OnUIMessage turns each
/// BridgeState into a BattleState. ObstacleType tags obstacle entities through ObstacleComponent.
/// </summary>
public static class BattleConst
{
    /// <summary>
    /// A Unity layer index; as a layer mask it is 1 &lt;&lt; 8 = 256.
    /// </summary>
    public static readonly int BattleLayer = 8;

    public static readonly string MaterialBattleBackground = "M_Background";

    public static readonly string PrefebCoinNode = "P_CoinNode";
    public static readonly string PrefebBattleNode = "P_BattleNode";
    public static readonly string PrefebGameInfoNode = "P_GameInfoNode";

    public static readonly string PrefebBaseBall = "P_Ball";
    public static readonly string PrefebBall001 = "P_Ball_01_blue";
    public static readonly string PrefebBall002 = "P_Ball_02_cat";
    public static readonly string PrefebBall003 = "P_Ball_03_green";
    public static readonly string PrefebBall004 = "P_Ball_04_panda";
    public static readonly string PrefebBall005 = "P_Ball_05_pig";
    public static readonly string PrefebBall006 = "P_Ball_06_pink";
    public static readonly string PrefebBall007 = "P_Ball_07_plumber";
    public static readonly string PrefebBall008 = "P_Ball_08_pufferfish";
    public static readonly string PrefebBall009 = "P_Ball_09_yellow";
    public static readonly string PrefebBall010 = "P_Ball_10_zombie";
    public static readonly string PrefebBall011 = "P_Ball_11_santaclaus";
    public static readonly string PrefebBall012 = "P_Ball_12_snowman";

    public static readonly string PrefebBaseObstacle = "P_BaseObstacle";
    public static readonly string PrefebObstacle10101 = "P_ex_2bs_10101";
    public static readonly string PrefebObstacle10103 = "P_ed_2bs_10103";
    public static readonly string PrefebObstacle10105 = "P_ex_3fs_10105";
    public static readonly string PrefebObstacle10107 = "P_ed_3fs_10107";
    public static readonly string PrefebObstacle10109 = "P_ex_4bs_10109";
    public static readonly string PrefebObstacle10111 = "P_ed_4bs_10111";
    public static readonly string PrefebObstacle10602 = "P_gz_10101";
    public static readonly string PrefebObstacle10201 = "P_by_10201";
    public static readonly string PrefebObstacle10601 = "P_byt_10201";
    public static readonly string PrefebObstacle10301 = "P_yb_10301";
    public static readonly string PrefebObstacle10302 = "P_yb_10302";
    public static readonly string PrefebObstacle10401 = "P_jz_10401";
    public static readonly string PrefebObstacle10501 = "P_q_10101";
    public static readonly string PrefebObstacle10701 = "P_ss_10701";
    public static readonly string PrefebObstacle10801 = "P_pd_10801";
    public static readonly string PrefebObstacle10901 = "P_pd_10901";
    public static readonly string PrefebObstacle51001 = "J_XX_51001";
    public static readonly string PrefebObstacle11101 = "P_sj_11101";
    public static readonly string PrefebObstacle11201 = "P_pd_11201";
    public static readonly string PrefebObstacle11301 = "P_zj_11301";
    public static readonly string PrefebObstacle11401 = "P_boss_11401";
    public static readonly string PrefebObstacle99999 = "U_end_99999";
    public static readonly string PrefebObstacle998 = "P_StarAttack998";
    public static readonly string PrefebObstacle999 = "P_Obstacle999";

    public static readonly string PrebebBG = "P_BG";

    public static readonly string PrefebDestroyEffect = "P_smoke";
    public static readonly string PrefebEndEffect = "P_success";
    public static readonly string PrefebStarEffect = "P_getStar";
    public static readonly string PrefebBossHurtEffect = "P_bossBeHurt";

    public static readonly string Sound_Effect_Battle_ObstacleDestory = "M_Battle_ObstacleDestory";
    public static readonly string Sound_Effect_Battle_BallDie = "M_Battle_BallDie";
    public static readonly string Sound_Effect_Battle_BrokenSkill = "M_Battle_BrokenSkill";
    public static readonly string Sound_Effect_Battle_End = "M_Battle_End";
    public static readonly string Sound_Effect_Battle_GetStar = "M_Battle_GetStar";
    public static readonly string Sound_Effect_Battle_Boss = "M_Battle_Boss";
    public static readonly string Sound_Effect_Battle_BossHurt = "M_Battle_BossHurt";
    public static readonly string Sound_Effect_Battle_BGM = "M_Battle_BGM";
    public static readonly string Sound_Effect_UI_Failure = "M_UI_Failure";
    public static readonly string Sound_Effect_UI_Success = "M_UI_Success";
    public static readonly string Sound_Effect_UI_Button = "M_UI_Button";
    public static readonly string Sound_Effect_UI_BGM = "M_UI_BGM";

    /// <summary>
    /// BattleGame.Update handles each state per frame: Running, Relive, PreEnd and WaitRelive step
    /// the systems; Pause sets time speed to zero without stepping; Win steps once and moves to
    /// End; End does nothing; None runs one cleanup step, tears the battle down and destroys it.
    /// StartBattle moves from Init to Running at once.
    /// </summary>
    public enum BattleState
    {
        Battle_None,
        Battle_Init,
        Battle_Relive,
        Battle_Running,
        Battle_Pause,
        Battle_PreEnd,
        Battle_Win,
        Battle_WaitRelive,
        Battle_End,
    }

    /// <summary>
    /// OnUIMessage maps UIStart and UIResume to Battle_Running, UIPause to Battle_Pause, UIRelive
    /// to Battle_Relive and UIQuit to Battle_None; UIPreQuit changes nothing.
    /// </summary>
    public enum BridgeState
    {
        UIStart,
        UIPause,
        UIResume,
        UIRelive,
        UIQuit,
        UIPreQuit,
    }

    /// <summary>
    /// Values count up from None at 0 to StarAttackObstacle at 15, while EndObstacle and Bullet are
    /// fixed at 99 and 999, so casting an int gives those two only at exactly those numbers; a
    /// member added after StarAttackObstacle without a value would take 16, and one added after
    /// Bullet would take 1000.
    /// </summary>
    public enum ObstacleType
    {
        None,
        RotateObstacle,
        CircleObstacle,
        RockObstacle,
        ClipObstacle,
        LoopObstacle,
        ReturnObstacle,
        ArrowScaleObstacle,
        BulletObstacle,
        CircleBulletObstacle,
        StarObstacle,
        UpDownObstacle,
        RotateBulletObstacle,
        RunAfterObstacle,
        BossObstacle,
        StarAttackObstacle,
        EndObstacle = 99,
        Bullet = 999,
    }

    public enum TouchState
    {
        TouchNone,
        TouchStart,
        TouchDown,
        TouchUp,
    }
}
