/*
 * Moves a ball by hand instead of by physics forces. pos holds a direction, FixedUpdate moves the
 * transform along it at a speed taken from GameInit and Player settings, and the collision
 * callbacks rewrite pos to bounce off objects whose names contain Wall, HuaKuai, BigBall, tttt or
 * AdsBall. Init sets the first direction and turns movement on, and OnEnable finds FightMgr and,
 * once smallBall is set, the buff child objects. GoToTeShu type 0 stops movement so Update can arc
 * the ball onto a target, and type 1 sends it off again at double speed. HuaKuai hits start Timers
 * that show buff objects and switch buffs on smallBall, BigBall hits build damage for BeHit, and a
 * Type 1 ball is deactivated and handed back to FightMgr's lists after any BigBall hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class SmallBallMgr : MonoBehaviour
{
    /// <summary>
    /// Found on MainCamera in every OnEnable. Used for CreateBrother, the click-effect counter and
    /// the brother ball lists.
    /// </summary>
    public FightMgr fightMgr { get; set; }

    /// <summary>
    /// Supplies the Type that picks the buff child names, the base attack and the buff multipliers.
    /// OnEnable skips the buff lookup while this is still null.
    /// </summary>
    public SmallBall smallBall { get; set; }

    //小球碰到的buff们
    private GameObject BuffLeftObj;
    /// <summary>
    /// Filled once by InitBuffGameObj. If one stays null, its Timer callbacks cancel that Timer
    /// instead of showing or hiding anything.
    /// </summary>
    private GameObject BuffUpObj;
    private GameObject BuffRightObj;


    /// <summary>
    /// Gates FixedUpdate. Set by Init and GoToTeShu type 1, cleared by GoToTeShu type 0 and when a
    /// Type 1 ball is retired on a BigBall hit.
    /// </summary>
    private bool isMove = false;
    /// <summary>
    /// Gates the arc in Update. Set by GoToTeShu type 0 and cleared by type 1.
    /// </summary>
    private bool IsMoveToTeShu = false;
    /// <summary>
    /// A direction rather than a position: FixedUpdate normalizes it, so the length left by
    /// collision math never changes speed.
    /// </summary>
    private UnityEngine.Vector2 pos = UnityEngine.Vector2.left;
    /// <summary>
    /// Recomputed every FixedUpdate. If Typetype is neither 0 nor 1 it keeps its previous value,
    /// which starts at 0, so the ball stays put.
    /// </summary>
    private float Speed;
    public GameObject t1;
    public GameObject t2;
    /// <summary>
    /// 1 normally, 2 after GoToTeShu type 1, and reset to 1 by every BigBall hit.
    /// </summary>
    private int SpeedBeiShu = 1;
    //0小球 1超级球
    public int Type;
    //超级球身份0-3
    public int whichBrother;

    /// <summary>
    /// Picks SmallMoveSpeed (0) or SuperMoveSpeed (1) in FixedUpdate, and for Type 0 balls a value
    /// of 1 also enlarges the scale in Init.
    /// </summary>
    public int Typetype;
    /// <summary>
    /// Adds YunTunTuAtkBeishu to the next damaging BigBall hit and is cleared right after that hit.
    /// </summary>
    public bool IsYunTunTuBuff;



    //碰撞冷却
    private bool IsColiderHuaKuai = false;
    private bool IsColiderImage = false;
    private bool IsColiderWall = false;

    /// <summary>
    /// Start and end points of the arc, captured once in GoToTeShu. Update reads them every frame.
    /// </summary>
    private Vector3 t1v3;
    private Vector3 t2v3;
    /// <summary>
    /// Time.time when the arc began. Update uses it to compute the Slerp progress.
    /// </summary>
    private float StartTime;

    //Buff的Timer
    private Timer LeftBuffTimer;
    /// <summary>
    /// A new Timer is created each time a buff starts. The field keeps only the latest one, which
    /// OnDisable and a Type 1 retirement cancel.
    /// </summary>
    private Timer UpBuffTimer;
    private Timer RightBuffTimer;
    /// <summary>
    /// Set when a Timer is created and cleared by its End callback. While it is true, another hit
    /// of the same side bounces the ball but starts no new Timer.
    /// </summary>
    private bool IsLeftBuffStart = false;
    private bool IsUpBuffStart = false;
    private bool IsRightBuffStart = false;

    /// <summary>
    /// Type, Typetype and whichBrother are read here, so they need to be set before the call. The
    /// call also enables movement.
    /// </summary>
    public void Init()
    {
        if (Type == 0)
        {
            //普通小球
            if (Typetype == 1)
            {
                this.transform.localScale = new Vector3(1.3f, 1.3f, 1);
            }
            else
            {
                this.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        float PosX = 0;
        float PosY = 0;
        if (Type == 0)
        {
            PosX = Random.Range(-1.0f, 1.0f);
            //如果pos一开始不在指定区域，可以多随机几次
            while (Mathf.Abs(PosX) < 0.2)
            {
                PosX = Random.Range(-1.0f, 1.0f);
            }
            PosY = Random.Range(0.1f, 1f);
        }
        else if (Type == 1)
        {
            //超级小球
            if (this.whichBrother == 0)
            {
                PosX = -1.0f;
                PosY = 1;
            }
            else if (this.whichBrother == 1)
            {
                PosX = -0.5f;
                PosY = 1;
            }
            else if (this.whichBrother == 2)
            {
                PosX = 0.5f;
                PosY = 1;
            }
            else if (this.whichBrother == 3)
            {
                PosX = 1.0f;
                PosY = 1;
            }
        }
        pos = new UnityEngine.Vector2(PosX, PosY);
        isMove = true;
    }
    /// <summary>
    /// Wakes the body and enables the collider, the same steps OnEnable takes.
    /// </summary>
    void Start()
    {
        GetComponent<Rigidbody2D>().WakeUp();
        GetComponent<CircleCollider2D>().enabled = true;
    }

    /// <summary>
    /// Waits until the end of the frame, then activates whichever of the children tail, tail1 and
    /// tail2 exist and clears autodestruct on each TrailRenderer.
    /// </summary>
    IEnumerator ShowTuoWei()
    {
        yield return new WaitForEndOfFrame();
        if (this.transform.Find("tail"))
        {
            this.transform.Find("tail").gameObject.SetActive(true);
            this.transform.Find("tail").GetComponent<TrailRenderer>().autodestruct = false;
        }

        if (this.transform.Find("tail1"))
        {
            this.transform.Find("tail1").gameObject.SetActive(true);
            this.transform.Find("tail1").GetComponent<TrailRenderer>().autodestruct = false;
        }

        if (this.transform.Find("tail2"))
        {
            this.transform.Find("tail2").gameObject.SetActive(true);
            this.transform.Find("tail2").GetComponent<TrailRenderer>().autodestruct = false;
        }

    }




    void OnEnable()
    {
        GetComponent<Rigidbody2D>().WakeUp();
        GetComponent<CircleCollider2D>().enabled = true;
        fightMgr = GameObject.Find("MainCamera").GetComponent<FightMgr>();
        // On an enable that comes before smallBall is assigned, the buff objects stay unresolved
        // until InitBuffGameObj is called directly.
        if (smallBall != null)
        {
            InitBuffGameObj();
        }
    }
    void OnDisable()
    {
        // Cancels whichever Timers have been created. A ball that never got a buff has null fields
        // here.
        if (LeftBuffTimer!=null)
        {
            LeftBuffTimer.Cancel();
        }
        if (UpBuffTimer != null)
        {
            UpBuffTimer.Cancel();
        }
        if (RightBuffTimer != null)
        {
            RightBuffTimer.Cancel();
        }
    }
    /// <summary>
    /// Speed is a distance per physics step, because the translation is not scaled by deltaTime.
    /// </summary>
    private void FixedUpdate()
    {
        if (isMove)
        {
            if (Typetype == 0)
            {
                Speed = (SingleClass<GameInit>.Instance.SmallMoveSpeed + SingleClass<Player>.Instance.QHAddSmallSpeed) * SpeedBeiShu;
            }
            else if (Typetype == 1)
            {
                Speed = (SingleClass<GameInit>.Instance.SuperMoveSpeed + SingleClass<Player>.Instance.QHAddSmallSpeed) * SpeedBeiShu;
            }
            // A component inside (-0.1, 0.1) is pushed out to plus or minus 0.1, keeping its sign,
            // and exactly 0 goes to +0.1. This keeps the ball from moving along a single axis.
            // Example: (0.05, -1) becomes (0.1, -1). The change is written back into pos.
            if (pos.x >= 0 && pos.x < 0.1)
            {
                pos.x = 0.1f;
            }
            if (pos.x <= 0 && pos.x > -0.1)
            {
                pos.x = -0.1f;
            }
            if (pos.y >= 0 && pos.y < 0.1)
            {
                pos.y = 0.1f;
            }
            if (pos.y <= 0 && pos.y > -0.1)
            {
                pos.y = -0.1f;
            }
            // World space, so any parent rotation or scale does not bend the path.
            this.transform.Translate((pos.normalized * Speed), Space.World);
        }
    }

    public void InitBuffGameObj()
    {
        // Keyed on smallBall.Type, not this.Type. Each named child has to exist, because
        // Transform.Find returns null and reading .gameObject from null throws.
        if (smallBall.Type == 0)
        {
            //小球
            if (BuffLeftObj == null)
            {
                BuffLeftObj = this.transform.Find("SmallBallBuff1").gameObject;//道具图片
            }
            if (BuffUpObj == null)
            {
                BuffUpObj = this.transform.Find("SmallBallBuff2").gameObject;
            }
            if (BuffRightObj == null)
            {
                BuffRightObj = this.transform.Find("SmallBallBuff3").gameObject;
            }
        }
        else if (smallBall.Type == 1)
        {
            //超级小球
            if (BuffLeftObj == null)
            {
                BuffLeftObj = this.transform.Find("SuperBallBuff1").gameObject;//道具图片
            }
            if (BuffUpObj == null)
            {
                BuffUpObj = this.transform.Find("SuperBallBuff2").gameObject;
            }
            if (BuffRightObj == null)
            {
                BuffRightObj = this.transform.Find("SuperBallBuff3").gameObject;
            }
        }
    }

    /// <summary>
    /// Moves the ball along an arc from t1v3 to t2v3 while the GoToTeShu type 0 move is active.
    /// </summary>
    private void Update()
    {
        if (IsMoveToTeShu)
        {
            Vector3 center = (t1v3 + t2v3) * 0.5F;
            // Lowering the centre by 0.5 below the midpoint makes the Slerp between the two
            // centre-relative vectors bow the path instead of running straight.
            center -= new Vector3(0, 0.5f, 0);
            var riseRelCenter = t1v3 - center;
            var setRelCenter = t2v3 - center;
            // Progress is (elapsed time) x 1.5, and Slerp clamps it at 1, so the ball reaches t2v3
            // after about 0.67 s and then stays there until the next call changes the state.
            this.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, (Time.time - StartTime) * 1.5f);
            this.transform.position += center;
            // Once the ball is within 0.5 of the captured end point in the XY plane, it snaps to
            // the target's current position. This follows the target if it has moved since
            // GoToTeShu.
            if (UnityEngine.Vector2.Distance(this.transform.position, t2v3) < 0.5f)
            {
                if (t2 != null)
                {
                    this.transform.position = t2.transform.position;
                }
            }
        }
    }

    /// <summary>
    /// 设置GoToTeShu类型为0,前往小球
    /// 设置GoToTeShu类型为1,由小球前往炸弹
    /// </summary>
    public void GoToTeShu(GameObject teShuobj, int type, Vector2 topos)
    {
        // A null target is rejected only for type 0. Type 1 never reads teShuobj, and any other
        // type does nothing.
        if (type == 0 && teShuobj == null)
        {
            Debug.Log("in GoToTeShu teShuobj==null type:" + type);
            return;
        }
        if (type == 0)
        {
            // Stops FixedUpdate movement, sleeps the body and disables the collider, so no
            // collisions fire while Update moves the ball.
            isMove = false;
            GetComponent<Rigidbody2D>().Sleep();
            GetComponent<CircleCollider2D>().enabled = false;
            t1 = this.gameObject;
            t1v3 = t1.transform.position;
            t2 = teShuobj;
            t2v3 = t2.transform.position;

            StartTime = Time.time;
            IsMoveToTeShu = true;
            return;
        }
        else if (type == 1)
        {
            SingleClass<MusicMgr>.Instance.PlayMusci(this.gameObject, "bangbangtang");
            IsMoveToTeShu = false;
            GetComponent<Rigidbody2D>().WakeUp();
            GetComponent<CircleCollider2D>().enabled = true;

            // Direction from the current position to topos. The doubled SpeedBeiShu lasts until
            // the next BigBall hit.
            pos = topos - new UnityEngine.Vector2(this.transform.position.x, this.transform.position.y);
            SpeedBeiShu = 2;
            isMove = true;
            return;
        }
    }

    //碰撞检测
    private void OnCollisionStay2D(Collision2D collision)
    {
        // Without this guard, reading contacts[0] would throw when the collision reports no
        // contact points.
        if (collision.contacts.Length == 0)
        {
            return;
        }
        ContactPoint2D contact = collision.contacts[0];
        string name = collision.gameObject.name;
        // Names are matched by substring in this order, so a name containing both Wall and HuaKuai
        // is handled as a wall.
        if (name.Contains("Wall"))
        {
            // Each step of contact sends the ball away from the wall, so it never turns back in.
            if (name.Contains("Left"))
            {
                pos = new UnityEngine.Vector2(Mathf.Abs(pos.x), pos.y);
            }
            else if (name.Contains("Right"))
            {
                pos = new UnityEngine.Vector2(-Mathf.Abs(pos.x), pos.y);
            }
            else if (name.Contains("Up"))
            {
                pos = new UnityEngine.Vector2(pos.x, -Mathf.Abs(pos.y));
            }
            else if (name.Contains("Dwon"))
            {
                pos = new UnityEngine.Vector2(pos.x, Mathf.Abs(pos.y));
            }
        }
        else if (name.Contains("HuaKuai"))
        {
            // On HuaKuai Image objects the new direction points from the contact point to the ball
            // centre, so the bounce angle depends on where the ball touches.
            if (name.Contains("Image"))
            {
                pos = new UnityEngine.Vector2(this.transform.position.x, this.transform.position.y) - contact.point;
            }
            else
            {
                // Unlike OnCollisionEnter2D, which flips the sign, each branch forces a sign. This
                // gives the same result no matter how many stay events arrive.
                if (name.Contains("Left"))
                {
                    pos = new UnityEngine.Vector2(Mathf.Abs(pos.x), pos.y);
                }
                else if (name.Contains("Right"))
                {
                    pos = new UnityEngine.Vector2(-Mathf.Abs(pos.x), pos.y);
                }
                else if (name.Contains("Up"))
                {
                    pos = new UnityEngine.Vector2(pos.x, -Mathf.Abs(pos.y));
                }
                else if (name.Contains("Dwon"))
                {
                    pos = new UnityEngine.Vector2(pos.x, Mathf.Abs(pos.y));
                }
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        string name = collision.gameObject.name;
        // Only the flags are cleared here. Direction changes happen on enter and stay.
        if (name.Contains("HuaKuai"))
        {
            if (name.Contains("Image"))
            {
                IsColiderImage = false;
            }
            else if (name.Contains("HuaKuai"))
            {
                IsColiderHuaKuai = false;
            }
        }
        else if (name.Contains("Wall"))
        {
            IsColiderWall = false;
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.contacts.Length == 0)
        {
            return;
        }
        ContactPoint2D contact = collision.contacts[0];
        string name = collision.gameObject.name;
        if (name.Contains("Wall"))
        {
            // While the ball is touching a HuaKuai Image, wall contacts are ignored on enter and
            // are left to OnCollisionStay2D.
            if (IsColiderImage == true)
                return;
            IsColiderWall = true;
            // Left and Right both flip x after pushing it out of the near-zero band. Example:
            // pos.x 0.05 becomes 0.1, then -0.1. Up and Dwon do the same with y.
            if (name.Contains("Left"))
            {
                if (pos.x >= 0 && pos.x < 0.1)
                {
                    pos.x = 0.1f;
                }
                else if (pos.x > -0.1f && pos.x <= 0)
                {
                    pos.x = -0.1f;
                }
                pos = new UnityEngine.Vector2(-pos.x, pos.y);
            }
            else if (name.Contains("Right"))
            {
                if (pos.x >= 0 && pos.x < 0.1)
                {
                    pos.x = 0.1f;
                }
                else if (pos.x > -0.1f && pos.x <= 0)
                {
                    pos.x = -0.1f;
                }
                pos = new UnityEngine.Vector2(-pos.x, pos.y);
            }
            else if (name.Contains("Up"))
            {
                if (pos.y >= 0 && pos.y < 0.1)
                {
                    pos.y = 0.1f;
                }
                else if (pos.y > -0.1f && pos.y <= 0)
                {
                    pos.y = -0.1f;
                }
                pos = new UnityEngine.Vector2(pos.x, -pos.y);
            }
            else if (name.Contains("Dwon"))
            {
                if (pos.y >= 0 && pos.y < 0.1)
                {
                    pos.y = 0.1f;
                }
                else if (pos.y > -0.1f && pos.y <= 0)
                {
                    pos.y = -0.1f;
                }
                pos = new UnityEngine.Vector2(pos.x, -pos.y);
            }
        }
        else if (name.Contains("HuaKuai"))
        {
            if (name.Contains("Image"))
            {
                // An Image contact is ignored on enter while the ball is already touching a plain
                // HuaKuai or a wall.
                if (IsColiderHuaKuai == true)
                {
                    return;
                }
                if (IsColiderWall == true)
                    return;
                IsColiderImage = true;
                pos = new UnityEngine.Vector2(this.transform.position.x, this.transform.position.y) - contact.point;
                // The bounce is already applied above, so a buff that is still running only skips
                // starting a new Timer.
                if (name.Contains("Left"))
                {
                    if (IsLeftBuffStart)
                    {
                        return;
                    }
                    GoLeftBuffTimer(SingleClass<GameInit>.Instance.LeftBuffTime);
                }
                else if (name.Contains("Right"))
                {
                    if (IsRightBuffStart)
                    {
                        return;
                    }
                    GoRightBuffTimer(SingleClass<GameInit>.Instance.RightBuffTime);
                }
                else if (name.Contains("Up"))
                {
                    if (IsUpBuffStart)
                    {
                        return;
                    }
                    GoUpBuffTimer(SingleClass<GameInit>.Instance.UpBuffTime);
                }
                else if (name.Contains("Dwon"))
                {
                    // Only Type 0 balls start fightMgr.CreateBrother, once per Dwon Image contact.
                    if (this.Type == 0)
                    {
                        StartCoroutine(fightMgr.CreateBrother(this.gameObject));
                    }
                }
            }
            else
            {
                // Plain HuaKuai contacts are ignored on enter while an Image is being touched.
                if (IsColiderImage == true)
                    return;
                IsColiderHuaKuai = true;
                if (name.Contains("Left"))
                {
                    // The flip comes before the running-buff check, so the bounce always happens
                    // even when no Timer starts.
                    pos = new UnityEngine.Vector2(-pos.x, pos.y);
                    if (IsLeftBuffStart)
                    {
                        return;
                    }
                    GoLeftBuffTimer(SingleClass<GameInit>.Instance.LeftBuffTime);
                }
                else if (name.Contains("Right"))
                {
                    pos = new UnityEngine.Vector2(-pos.x, pos.y);
                    if (IsRightBuffStart)
                    {
                        return;
                    }
                    GoRightBuffTimer(SingleClass<GameInit>.Instance.RightBuffTime);
                }
                else if (name.Contains("Up"))
                {
                    pos = new UnityEngine.Vector2(pos.x, -pos.y);
                    if (IsUpBuffStart)
                    {
                        return;
                    }
                    GoUpBuffTimer(SingleClass<GameInit>.Instance.UpBuffTime);
                }
                else if (name.Contains("Dwon"))
                {
                    pos = new UnityEngine.Vector2(pos.x, -pos.y);
                    if (this.Type == 0)
                    {
                        StartCoroutine(fightMgr.CreateBrother(this.gameObject));
                    }
                }
            }
        }
        else if (name.Contains("BigBall"))
        {
            // A dead BigBall still bounces the ball and resets SpeedBeiShu, but deals no damage
            // and gets no push.
            if (collision.gameObject.GetComponent<BigBallMgr>().IsDeaded)
            {
                if (this.Type == 1)
                {
                    isMove = false;
                    if (LeftBuffTimer != null)
                    {
                        LeftBuffTimer.Cancel();
                    }
                    if (UpBuffTimer != null)
                    {
                        UpBuffTimer.Cancel();
                    }
                    if (RightBuffTimer != null)
                    {
                        RightBuffTimer.Cancel();
                    }
                    // Destroy removes this component only after the current callback finishes, so
                    // the lines after it still run. The object is then hidden with its body awake
                    // and collider on, ready for reuse, and moved from BroTherSmallBallList to
                    // BrotherSmallBallObjList.
                    Destroy(this.gameObject.GetComponent<SmallBallMgr>());
                    this.gameObject.SetActive(false);
                    GetComponent<Rigidbody2D>().WakeUp();
                    GetComponent<CircleCollider2D>().enabled = true;
                    fightMgr.BrotherSmallBallObjList.Add(this.gameObject);
                    fightMgr.BroTherSmallBallList.Remove(this.gameObject);

                }
                pos = new UnityEngine.Vector2(this.transform.position.x, this.transform.position.y) - contact.point;
                SpeedBeiShu = 1;
            }
            else
            {
                SpeedBeiShu = 1;
                pos = new UnityEngine.Vector2(this.transform.position.x, this.transform.position.y) - contact.point;
                // -pos points from the small ball into the big one, so the big ball is pushed away
                // with force 200.
                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(-pos.normalized * 200);
                // Damage, the click effect and area damage apply only while the big ball's
                // IsFenLieing is false. The push above applies either way.
                if (collision.gameObject.GetComponent<BigBallMgr>().IsFenLieing == false)
                {
                    BigDate dp = new BigDate();
                    if (IsYunTunTuBuff)
                    {
                        dp.SetBigDate(this.smallBall.atk.bigDate);
                        // Multiplier example: AllBeishu 2, right buff 1 and
                        // YunTunTu 3 give 6; zero or less leaves base attack unchanged.
                        float BigBallAtkJiaCheng = SingleClass<Player>.Instance.AllBeishu + this.smallBall.RightKuaiAtkBeiShu + SingleClass<Player>.Instance.YunTunTuAtkBeishu;
                        if (BigBallAtkJiaCheng > 0)
                        {
                            dp.Chen(BigBallAtkJiaCheng);
                        }
                        // When ChaZhi against the player's Dps value returns -1, that Dps value
                        // replaces the computed damage.
                        if (dp.ChaZhi(SingleClass<Player>.Instance.Dps.bigDate) == -1)
                        {
                            dp.SetBigDate(SingleClass<Player>.Instance.Dps.bigDate);
                        }
                    }
                    else
                    {
                        dp.SetBigDate(this.smallBall.atk.bigDate);
                        float BigBallAtkJiaCheng = SingleClass<Player>.Instance.AllBeishu + this.smallBall.RightKuaiAtkBeiShu;
                        if (BigBallAtkJiaCheng > 0)
                        {
                            dp.Chen(BigBallAtkJiaCheng);
                        }
                    }
                    collision.gameObject.GetComponent<BigBallMgr>().BeHit(dp, contact.point, this.smallBall, IsYunTunTuBuff);
                    IsYunTunTuBuff = false;
                    //点击大球产生的特效大小
                    if (fightMgr.HowClickEffectNums < 10)
                    {
                        // At most 10 effects are created while HowClickEffectNums stays below 10.
                        // The effect name ends in the integer of the big ball's CurColor, so a
                        // colour value of 2 loads "bigBallClick2".
                        string ClickEffectPath = "bigBallClick" + (int)collision.gameObject.GetComponent<BigBallMgr>().bigBall.CurColor;
                        GameObject ClickEffect = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.Effects, ClickEffectPath);
                        collision.gameObject.transform.Find("ClickXiaoGuoParent").localPosition =  Vector3.zero;
                        // The parent's first existing child is destroyed before the new effect is
                        // attached to it.
                        if (collision.gameObject.transform.Find("ClickXiaoGuoParent").childCount > 0)
                        {
                            GameObject.Destroy(collision.gameObject.transform.Find("ClickXiaoGuoParent").GetChild(0).gameObject);
                        }
                        ClickEffect.transform.parent = collision.gameObject.transform.Find("ClickXiaoGuoParent");
                        ClickEffect.transform.localScale = new Vector3(1, 1, 1);
                        ClickEffect.transform.localPosition = Vector3.zero;
                        ParticleSystem ps = ClickEffect.GetComponent<ParticleSystem>();
                        ps.Play();
                        fightMgr.HowClickEffectNums++;
                    }

                    // Area damage happens only while the left buff Timer is marked as running.
                    if (IsLeftBuffStart == true)
                    {
                        FanweiAtk(contact.point, collision.gameObject);
                    }
                }
                // A Type 1 ball is retired after any live BigBall hit, whether or not damage was
                // dealt.
                if (this.Type == 1)
                {
                    isMove = false;
                    if (LeftBuffTimer != null)
                    {
                        LeftBuffTimer.Cancel();
                    }
                    if (UpBuffTimer != null)
                    {
                        UpBuffTimer.Cancel();
                    }
                    if (RightBuffTimer != null)
                    {
                        RightBuffTimer.Cancel();
                    }
                    Destroy(this.gameObject.GetComponent<SmallBallMgr>());
                    this.gameObject.SetActive(false);
                    GetComponent<Rigidbody2D>().WakeUp();
                    GetComponent<CircleCollider2D>().enabled = true;
                    fightMgr.BrotherSmallBallObjList.Add(this.gameObject);
                    fightMgr.BroTherSmallBallList.Remove(this.gameObject);
                }
            }

        }
        else if (name.Contains("tttt"))
        {
            // tttt and AdsBall contacts bounce the ball away from the contact point. An AdsBall is
            // also pushed like a live BigBall, but takes no damage.
            pos = new UnityEngine.Vector2(this.transform.position.x, this.transform.position.y) - contact.point;
        }
        else if (name.Contains("AdsBall"))
        {
            pos = new UnityEngine.Vector2(this.transform.position.x, this.transform.position.y) - contact.point;
            collision.gameObject.GetComponent<Rigidbody2D>().AddForce(-pos.normalized * 200);
        }
    }

    //左边球球buff范围伤害
    private void FanweiAtk(UnityEngine.Vector2 hitPoint, GameObject obj)
    {
        // Finds every collider on the Game layer within SmallAre of the hit point. The mask 1 <<
        // layer selects just that layer.
        Collider2D[] hits = Physics2D.OverlapCircleAll(hitPoint, SingleClass<GameInit>.Instance.SmallAre, 1 << LayerMask.NameToLayer("Game"));
        BigDate dp = new BigDate();
        dp.SetBigDate(this.smallBall.atk.bigDate);
        float BigBallAtkJiaCheng = SingleClass<Player>.Instance.AllBeishu;
        if (BigBallAtkJiaCheng > 0)
        {
            dp.Chen(BigBallAtkJiaCheng);
        }
        // Area damage is base attack times AllBeishu (when above 0) times
        // LeftKuaiAreAtk, without the right-side or YunTunTu bonuses.
        dp.Chen(this.smallBall.LeftKuaiAreAtk);
        for (int i = 0; i < hits.Length; i++)
        {
            // With a null obj nothing is damaged. Otherwise the directly hit ball, which already
            // got its own BeHit, and any object named exactly AdsBall are skipped. Every other hit
            // has to carry a BigBallMgr.
            if (obj != null)
            {
                if (obj != hits[i].gameObject && hits[i].gameObject.name != "AdsBall")
                {
                    hits[i].gameObject.GetComponent<BigBallMgr>().BeHit(dp, hits[i].gameObject.transform.position + new Vector3(0.89f, 0.82f, 0));
                }
            }
        }
    }

    private void GoLeftBuffTimer(int CD)
    {
        // A CD of -1 starts no Timer, and the flag stays false, so later hits try again.
        if (CD == -1)
        {
            return;
        }
        // The Timer calls StartLeftBuffTimer as its OnStart and EndLeftBuffTimer as its OnEnd.
        // Start runs after both callbacks are assigned.
        LeftBuffTimer = new Timer(CD);
        LeftBuffTimer.OnStart = StartLeftBuffTimer;
        LeftBuffTimer.OnEnd = EndLeftBuffTimer;
        LeftBuffTimer.Start();
        IsLeftBuffStart = true;
    }

    private void StartLeftBuffTimer()
    {
        // With no buff object resolved, the Timer is cancelled and ChangeLeftKuaiBuff is not
        // called.
        if (BuffLeftObj == null)
        {
            LeftBuffTimer.Cancel();
            return;
        }
        if (!BuffLeftObj.activeSelf)
        {
            BuffLeftObj.SetActive(true);
        }
        smallBall.ChangeLeftKuaiBuff(1);

    }

    private void EndLeftBuffTimer()
    {
        if (BuffLeftObj == null)
        {
            LeftBuffTimer.Cancel();
            return;
        }
        // Hides the buff object, allows a new left Timer and switches smallBall's left buff back
        // with 0.
        BuffLeftObj.SetActive(false);
        IsLeftBuffStart = false;
        smallBall.ChangeLeftKuaiBuff(0);
    }

    /// <summary>
    /// Same pattern as the left buff, with UpBuffTime and ChangeTopKuaiBuff.
    /// </summary>
    private void GoUpBuffTimer(int CD)
    {
        if (CD == -1)
        {
            return;
        }
        UpBuffTimer = new Timer(CD);
        UpBuffTimer.OnStart = StartUpBuffTimer;
        UpBuffTimer.OnEnd = EndUpBuffTimer;
        UpBuffTimer.Start();
        IsUpBuffStart = true;
    }

    private void StartUpBuffTimer()
    {
        if (BuffUpObj == null)
        {
            UpBuffTimer.Cancel();
            return;
        }
        if (!BuffUpObj.activeSelf)
        {
            BuffUpObj.SetActive(true);
        }
        smallBall.ChangeTopKuaiBuff(1);

    }

    /// <summary>
    /// Hides the up buff object, clears IsUpBuffStart and passes 0 to ChangeTopKuaiBuff.
    /// </summary>
    private void EndUpBuffTimer()
    {
        if (BuffUpObj == null)
        {
            UpBuffTimer.Cancel();
            return;
        }
        BuffUpObj.SetActive(false);
        IsUpBuffStart = false;
        smallBall.ChangeTopKuaiBuff(0);
    }

    /// <summary>
    /// Same pattern as the left buff, with RightBuffTime and ChangeRightKuaiBuff. While active, the
    /// right buff's RightKuaiAtkBeiShu adds to BigBall damage.
    /// </summary>
    private void GoRightBuffTimer(int CD)
    {
        if (CD == -1)
        {
            return;
        }
        RightBuffTimer = new Timer(CD);
        RightBuffTimer.OnStart = StartRightBuffTimer;
        RightBuffTimer.OnEnd = EndRightBuffTimer;
        RightBuffTimer.Start();
        IsRightBuffStart = true;
    }

    private void StartRightBuffTimer()
    {
        if (BuffRightObj == null)
        {
            RightBuffTimer.Cancel();
            return;
        }
        if (!BuffRightObj.activeSelf)
        {
            BuffRightObj.SetActive(true);
        }
        smallBall.ChangeRightKuaiBuff(1);

    }

    /// <summary>
    /// Hides the right buff object, clears IsRightBuffStart and passes 0 to ChangeRightKuaiBuff.
    /// </summary>
    private void EndRightBuffTimer()
    {
        if (BuffRightObj == null)
        {
            RightBuffTimer.Cancel();
            return;
        }
        BuffRightObj.SetActive(false);
        IsRightBuffStart = false;
        smallBall.ChangeRightKuaiBuff(0);
    }

}
