using BattleFramework;
using UnityEngine;
using static BattleConst;

/// <summary>
/// The battle's services, made anew for each battle by BattleGame.StartBattle.
/// </summary>
public class Services
{
    public static readonly Services Singleton = new Services();

    public ITimeService TimeService { get; private set; }
    public IResourceService ResourceService { get; private set; }
    public InputService InputService { get; private set; }

    public void Initialize(BaseGame game)
    {
        TimeService = new TimeService();
        ResourceService = new ResourceService();
        InputService = new InputService();
    }

    /// <summary>
    /// Keeps the services for a battle started after this one's Initialize.
    /// </summary>
    public void Destory()
    {
    }
}

public interface ITimeService
{
    float DeltaTime();
    float GetTimeSpeed();
    void SetTimeSpeed(float speed);
}

/// <summary>
/// Battle time is Unity's scaled time, so a pause (speed 0) also stops the views' tweens.
/// </summary>
public class TimeService : ITimeService
{
    public float DeltaTime()
    {
        return Time.deltaTime;
    }

    public float GetTimeSpeed()
    {
        return Time.timeScale;
    }

    public void SetTimeSpeed(float speed)
    {
        Time.timeScale = speed;
    }
}

public interface IResourceService
{
    void RemoveAsset(string asset);
}

public class ResourceService : IResourceService
{
    public void RemoveAsset(string asset)
    {
        GameBattleResource.BattleResource.UnloadAsset(asset);
    }
}

/// <summary>
/// Reads the first touch once a frame into a TouchState.
/// </summary>
public class InputService
{
    public TouchState State { get; private set; }

    public bool IsTouching
    {
        get { return State == TouchState.TouchStart || State == TouchState.TouchDown; }
    }

    public void Update()
    {
        if (Input.touchCount == 0)
        {
            State = TouchState.TouchNone;
            return;
        }
        switch (Input.GetTouch(0).phase)
        {
            case TouchPhase.Began:
                State = TouchState.TouchStart;
                break;
            case TouchPhase.Ended:
            case TouchPhase.Canceled:
                State = TouchState.TouchUp;
                break;
            default:
                State = TouchState.TouchDown;
                break;
        }
    }
}
