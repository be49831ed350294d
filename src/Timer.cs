using UnityEngine;

/// <summary>
/// 计时器: Start 时登记到 TimerCenter 并调用 OnStart, 由 TimerCenter 每帧推进, 满 seconds 秒后调用一次 OnEnd;
/// Cancel 之后两者都不再调用.
/// </summary>
public class Timer
{
    public System.Action OnStart;
    public System.Action OnEnd;
    //总时长(秒)
    private float time;
    //已过时间
    private float curTime;
    private bool isCancel;

    public Timer(int seconds)
    {
        time = seconds;
    }

    public void Start()
    {
        curTime = 0;
        isCancel = false;
        TimerCenter.AddTimer(this);
        if (OnStart != null)
        {
            OnStart();
        }
    }

    public void Cancel()
    {
        isCancel = true;
        TimerCenter.RemoveTimer(this);
    }

    public void Update()
    {
        if (isCancel)
        {
            return;
        }
        curTime += Time.deltaTime;
        //留 1 毫秒的浮点误差, 让 n 秒正好在第 n*帧率 帧结束
        if (curTime >= time - 0.001f)
        {
            //先移除 再通知结束
            Cancel();
            if (OnEnd != null)
            {
                OnEnd();
            }
        }
    }
}
