/*
 * Drives one paddle on a UI panel edge. Each Update slides it along its edge between fixed local
 * bounds, bouncing at each end, unless the player is holding it. Update picks the edge from a name
 * containing Up, Dwon, Left or Right, while the drag code matches the exact names such as
 * HuaKuaiUp. A self-rescheduling Invoke re-rolls the direction and all four speeds from GameInit
 * every 0.5 to 1 second. Pointer down pauses the auto movement, dragging moves the paddle by the
 * pointer's offset from the press point, and pointer up resumes it. Meanwhile, a once-per-second
 * tick records the first three-second drag in PlayerPrefs and analytics.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HuaKuaiMgr : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{

    private RectTransform Wall;
    private GameObject img;
    private Vector2 localMousePos;
    private Vector2 PointerDownPos;
    private Vector3 imgLPos;

    private float LeftHuaKuai_x;
    /// <summary>
    /// Left and Right paddles move on local y within -480..560; Up and Dwon paddles move on local x
    /// within -304..304. Both auto movement and dragging clamp to these ranges.
    /// </summary>
    private float LeftRightMinY = -480f;
    private float LeftRightMaxY = 560f;
    private float RightHuaKuai_x;

    private float UpHuaKuai_y;
    private float UpDownMinX = -304.0f;
    private float UpDownMaxX = 304.0f;
    private float DownHuaKuai_y;

    /// <summary>
    /// Direction state: 0 and 2 both move toward the max bound, and 1 moves toward the min bound.
    /// Reaching the max sets 1, and reaching the min sets 2.
    /// </summary>
    public int PingPoType;//平移华块时行驶的方向
    private bool IsMoveSelf = true;//是否允许自身移动

    private float UpSpeed = 10f;
    private float RightSpeed = 10f;
    private float LeftSpeed = 10f;
    private float DownSpeed = 10f;
    /// <summary>
    /// Ticks counted by ControlHuakuaiJiShiQi, one per second while the drag timer runs.
    /// </summary>
    private int InTimes;

    // Start is called before the first frame update
    void Start()
    {
        // Caches the coordinate that this paddle's edge keeps fixed. Only the one matching its
        // name is set; the others stay 0.
        if (gameObject.name.Contains("Up"))
        {
            UpHuaKuai_y = transform.localPosition.y;
        }
        if (gameObject.name.Contains("Left"))
        {
            LeftHuaKuai_x = transform.localPosition.x;
        }
        if (gameObject.name.Contains("Dwon"))
        {
            DownHuaKuai_y = transform.localPosition.y;
        }
        if (gameObject.name.Contains("Right"))
        {
            RightHuaKuai_x = transform.localPosition.x;
        }
        Wall = transform.parent.GetComponent<RectTransform>();
        img = gameObject;
        // Drag origin position; OnPointerDown refreshes it before each drag.
        imgLPos = img.GetComponent<RectTransform>().localPosition;

        // Starts the direction and speed re-roll loop, which keeps rescheduling itself for the
        // life of the component, even during drags.
        GoChangePingPoType();


    }

    // Update is called once per frame
    void Update()
    {
        // OnPointerDown sets this false so the auto movement does not fight the player's drag.
        if (IsMoveSelf == false)
        {
            return;
        }

        if (transform.name.Contains("Up") && gameObject.activeSelf == true)
        {
            MoveGunSeflUp();
        }
        if (transform.name.Contains("Dwon") && gameObject.activeSelf == true)
        {
            MoveGunSeflDwon();
        }
        if (transform.name.Contains("Left") && gameObject.activeSelf == true)
        {
            MoveGunSeflLeft();
        }

        if (transform.name.Contains("Right"))
        {
            MoveGunSeflRight();
        }
    }


    void MoveGunSeflLeft()
    {
        if (PingPoType == 0)
        {
            // The speed is added once per Update, not scaled by frame time. Clamp lets the
            // position land exactly on a bound, which the == test needs: y 555 with speed 10
            // becomes 560, equals LeftRightMaxY and turns the paddle down.
            gameObject.transform.localPosition = new Vector3(LeftHuaKuai_x, Mathf.Clamp(gameObject.transform.localPosition.y + LeftSpeed, LeftRightMinY, LeftRightMaxY), 0);
            if (gameObject.transform.localPosition.y == LeftRightMaxY)
            {
                PingPoType = 1;
            }
        }
        else if (PingPoType == 1)
        {
            gameObject.transform.localPosition = new Vector3(LeftHuaKuai_x, Mathf.Clamp(gameObject.transform.localPosition.y - LeftSpeed, LeftRightMinY, LeftRightMaxY), 0);
            if (gameObject.transform.localPosition.y == LeftRightMinY)
            {
                PingPoType = 2;
            }
        }
        else if (PingPoType == 2)
        {
            gameObject.transform.localPosition = new Vector3(LeftHuaKuai_x, Mathf.Clamp(gameObject.transform.localPosition.y + LeftSpeed, LeftRightMinY, LeftRightMaxY), 0);
            if (gameObject.transform.localPosition.y == LeftRightMaxY)
            {
                PingPoType = 1;
            }
        }
    }

    void MoveGunSeflRight()
    {
        if (PingPoType == 0)
        {
            // Same bounce cycle as MoveGunSeflLeft, but at RightHuaKuai_x with RightSpeed.
            gameObject.transform.localPosition = new Vector3(RightHuaKuai_x, Mathf.Clamp(gameObject.transform.localPosition.y + RightSpeed, LeftRightMinY, LeftRightMaxY), 0);
            if (gameObject.transform.localPosition.y == LeftRightMaxY)
            {
                PingPoType = 1;
            }
        }
        else if (PingPoType == 1)
        {
            gameObject.transform.localPosition = new Vector3(RightHuaKuai_x, Mathf.Clamp(gameObject.transform.localPosition.y - RightSpeed, LeftRightMinY, LeftRightMaxY), 0);
            if (gameObject.transform.localPosition.y == LeftRightMinY)
            {
                PingPoType = 2;
            }
        }
        else if (PingPoType == 2)
        {
            gameObject.transform.localPosition = new Vector3(RightHuaKuai_x, Mathf.Clamp(gameObject.transform.localPosition.y + RightSpeed, LeftRightMinY, LeftRightMaxY), 0);
            if (gameObject.transform.localPosition.y == LeftRightMaxY)
            {
                PingPoType = 1;
            }
        }
    }

    void MoveGunSeflUp()
    {
        if (PingPoType == 0)
        {
            // Horizontal form of the cycle: x runs between UpDownMinX and UpDownMaxX at the cached
            // Up y.
            gameObject.transform.localPosition = new Vector3(Mathf.Clamp(gameObject.transform.localPosition.x + UpSpeed, UpDownMinX, UpDownMaxX), UpHuaKuai_y, 0);
            if (gameObject.transform.localPosition.x == UpDownMaxX)
            {
                PingPoType = 1;
            }
        }
        else if (PingPoType == 1)
        {

            gameObject.transform.localPosition = new Vector3(Mathf.Clamp(gameObject.transform.localPosition.x - UpSpeed, UpDownMinX, UpDownMaxX), UpHuaKuai_y, 0);
            if (gameObject.transform.localPosition.x == UpDownMinX)
            {
                PingPoType = 2;
            }
        }
        else if (PingPoType == 2)
        {
            gameObject.transform.localPosition = new Vector3(Mathf.Clamp(gameObject.transform.localPosition.x + UpSpeed, UpDownMinX, UpDownMaxX), UpHuaKuai_y, 0);
            if (gameObject.transform.localPosition.x == UpDownMaxX)
            {
                PingPoType = 1;
            }

        }
    }

    void MoveGunSeflDwon()
    {
        if (PingPoType == 0)
        {
            // Same as MoveGunSeflUp, but at DownHuaKuai_y with DownSpeed.
            gameObject.transform.localPosition = new Vector3(Mathf.Clamp(gameObject.transform.localPosition.x + DownSpeed, UpDownMinX, UpDownMaxX), DownHuaKuai_y, 0);
            if (gameObject.transform.localPosition.x == UpDownMaxX)
            {
                PingPoType = 1;
            }
        }
        else if (PingPoType == 1)
        {

            gameObject.transform.localPosition = new Vector3(Mathf.Clamp(gameObject.transform.localPosition.x - DownSpeed, UpDownMinX, UpDownMaxX), DownHuaKuai_y, 0);
            if (gameObject.transform.localPosition.x == UpDownMinX)
            {
                PingPoType = 2;
            }
        }
        else if (PingPoType == 2)
        {
            gameObject.transform.localPosition = new Vector3(Mathf.Clamp(gameObject.transform.localPosition.x + DownSpeed, UpDownMinX, UpDownMaxX), DownHuaKuai_y, 0);
            if (gameObject.transform.localPosition.x == UpDownMaxX)
            {
                PingPoType = 1;
            }

        }
    }

    void GoChangePingPoType()
    {
        // Schedules the next re-roll after a random delay of 0.5 to 1 second.
        Invoke("ChangePingPoType", Random.Range(0.5f, 1f));
    }

    void ChangePingPoType()
    {
        // The int overload of Random.Range excludes its max, so this yields 0 (toward max) or 1
        // (toward min), never 2.
        PingPoType = Random.Range(0, 2);
        // Each speed is drawn separately from GameInit's HuakuaiMoveSpeedMin..HuakuaiMoveSpeedMax;
        // only the one used by this paddle's edge matters.
        LeftSpeed = Random.Range(SingleClass<GameInit>.Instance.HuakuaiMoveSpeedMin, SingleClass<GameInit>.Instance.HuakuaiMoveSpeedMax);
        RightSpeed = Random.Range(SingleClass<GameInit>.Instance.HuakuaiMoveSpeedMin, SingleClass<GameInit>.Instance.HuakuaiMoveSpeedMax);
        UpSpeed = Random.Range(SingleClass<GameInit>.Instance.HuakuaiMoveSpeedMin, SingleClass<GameInit>.Instance.HuakuaiMoveSpeedMax);
        DownSpeed = Random.Range(SingleClass<GameInit>.Instance.HuakuaiMoveSpeedMin, SingleClass<GameInit>.Instance.HuakuaiMoveSpeedMax);
        GoChangePingPoType();
    }

    #region 拖动事件部分

    public void OnDrag(PointerEventData eventData)
    {

        // The new position is the position at press plus the pointer's movement since press, both
        // in Wall's local space, clamped to the edge's range. This way the paddle does not jump to
        // the finger.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(Wall, eventData.position, eventData.pressEventCamera, out localMousePos))
        {
            switch (gameObject.name)
            {
                case "HuaKuaiLeft":
                    img.GetComponent<RectTransform>().localPosition = new Vector3(imgLPos.x, Mathf.Clamp(imgLPos.y + localMousePos.y - PointerDownPos.y, LeftRightMinY, LeftRightMaxY), imgLPos.z);
                    // Starts the timer only if it is not already running, so the many drag events
                    // of one hold share one timer.
                    if (IsInvoking("ControlHuakuaiJiShiQi") == false)
                    {
                        GoControlHuakuaiJiShiQi();
                    }
                    break;
                case "HuaKuaiRight":
                    img.GetComponent<RectTransform>().localPosition = new Vector3(imgLPos.x, Mathf.Clamp(imgLPos.y + localMousePos.y - PointerDownPos.y, LeftRightMinY, LeftRightMaxY), imgLPos.z);
                    if (IsInvoking("ControlHuakuaiJiShiQi") == false)
                    {
                        GoControlHuakuaiJiShiQi();
                    }
                    break;
                case "HuaKuaiDwon":
                    // Dragging the bottom paddle also tells FightMgr on MainCamera to drop the
                    // hand hint and show guide step 9, 1, on every drag event.
                    GameObject.Find("MainCamera").GetComponent<FightMgr>().IsWiillShowImageHand = false;
                    GameObject.Find("MainCamera").GetComponent<FightMgr>().ShowNewTeacher(9, 1);
                    img.GetComponent<RectTransform>().localPosition = new Vector3(Mathf.Clamp(imgLPos.x + localMousePos.x - PointerDownPos.x, UpDownMinX, UpDownMaxX), imgLPos.y, imgLPos.z);
                    if (IsInvoking("ControlHuakuaiJiShiQi") == false)
                    {
                        GoControlHuakuaiJiShiQi();
                    }
                    break;
                case "HuaKuaiUp":
                    img.GetComponent<RectTransform>().localPosition = new Vector3(Mathf.Clamp(imgLPos.x + localMousePos.x - PointerDownPos.x, UpDownMinX, UpDownMaxX), imgLPos.y, imgLPos.z);
                    if (IsInvoking("ControlHuakuaiJiShiQi") == false)
                    {
                        GoControlHuakuaiJiShiQi();
                    }
                    break;
            }

        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Stores the press point and current position as the drag origin and pauses auto movement.
        // Nothing changes if the point cannot be converted.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(Wall, eventData.position, eventData.pressEventCamera, out PointerDownPos))
        {
            imgLPos = img.GetComponent<RectTransform>().localPosition;
            IsMoveSelf = false;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // This conversion writes into PointerDownPos; the next OnPointerDown overwrites it before
        // any use.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(Wall, eventData.position, eventData.pressEventCamera, out PointerDownPos))
        {
            // Releasing before the timer finishes cancels it and resets InTimes, so the three
            // seconds must be one continuous hold.
            if (IsInvoking("ControlHuakuaiJiShiQi"))
            {
                CancelInvoke("ControlHuakuaiJiShiQi");
                InTimes = 0;
            }

            IsMoveSelf = true;
        }
    }

    #endregion


    void OnCollisionEnter2D(Collision2D collision)
    {
        // Replays the hit animation from its start each time a SmallBall-tagged collider hits the
        // paddle.
        if (collision.collider.tag == "SmallBall")
        {
            GetComponent<Animator>().Play("HuaKuaiLeftAnimation", 0, 0f);
        }
    }

    //开始解锁计时器Invoke
    void GoControlHuakuaiJiShiQi()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the timer runs until the flag has
        // been saved as 1.
        if (PlayerPrefs.GetInt("IsControlFirstHuaiKuai") == 0)
        {
            InvokeRepeating("ControlHuakuaiJiShiQi", 0f, 1f);
        }
    }

    //拖动计时，满3秒后记录首次操作滑块并上报统计
    void ControlHuakuaiJiShiQi()
    {
        // Ticks fire at 0, 1, 2 and 3 seconds, and InTimes equals 3 on the fourth tick, so the
        // event is reported after three seconds of holding. The flag is saved only when analytics
        // is on, so with analytics off later drags start the timer again. InTimes is reset only
        // when OnPointerUp finds the timer still running.
        if (InTimes == 3)
        {
            CancelInvoke("ControlHuakuaiJiShiQi");
            if (SingleClass<GameInit>.Instance.IsOpenAnalytics == true)
            {
                PlayerPrefs.SetInt("IsControlFirstHuaiKuai", 1);
                MyFramework.MonoSingleton<Analytics>.Instance().SendEvent(1, 4, -1);
            }
        }
        InTimes++;
    }
}
