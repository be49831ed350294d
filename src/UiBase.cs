using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 面板基类: 面板下每个 Button 按下调用 OnBtnClick(按钮), 松开调用 OnBtnUp(按钮).
/// </summary>
public class UiBase : MonoBehaviour
{
    protected void Start()
    {
        OnStart();
        Button[] buttons = GetComponentsInChildren<Button>(true);
        for (int i = 0; i < buttons.Length; i++)
        {
            GameObject go = buttons[i].gameObject;
            EventTrigger trigger = go.AddComponent<EventTrigger>();
            EventTrigger.Entry down = new EventTrigger.Entry();
            down.eventID = EventTriggerType.PointerDown;
            down.callback.AddListener((data) => { OnBtnClick(go); });
            trigger.triggers.Add(down);
            EventTrigger.Entry up = new EventTrigger.Entry();
            up.eventID = EventTriggerType.PointerUp;
            up.callback.AddListener((data) => { OnBtnUp(go); });
            trigger.triggers.Add(up);
        }
    }

    protected virtual void OnStart()
    {
    }

    //按下 (按钮音效)
    protected virtual void OnBtnClick(GameObject go)
    {
        SingleClass<MusicMgr>.Instance.AddClickMusic(go);
    }

    //松开
    protected virtual void OnBtnUp(GameObject go)
    {
    }
}
