/*
 * Drives one big ball in a fight: it takes hits, shows floating damage numbers, lowers its own hit
 * points and the level total held by fightMgr, and turns the damage into uncollected gold. BeHit
 * is the entry point. A killing blow, or a drop past the last ColorHps threshold, hands the object
 * to fightMgr.FenLie to split it; at the final split stage it explodes instead and ends in
 * fightMgr.BigBallDead. Crossing an earlier threshold recolours the ball by swapping to one of six
 * boss textures cached in texture2d. fightMgr and bigBall must be assigned before the first hit,
 * and once IsFenLieing or IsDeaded is set, further hits do nothing.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class BigBallMgr : MonoBehaviour
{
    public GameObject ClickNommalXiaoGuo;

    public GameObject ClickQiangHuaXiaoGuo;
    /// <summary>
    /// Set when a threshold hit starts a split, so BeHit ignores hits until OnEnable clears it
    /// again.
    /// </summary>
    public bool IsFenLieing;

    public GameObject theTeShuObj;

    public bool IsMoveToTeShuObj;

    public bool IsbigBallClickEffectScale = true;

    private bool IsInOnCollisionStay2D;

    /// <summary>
    /// Start sizes for the child particle systems of an explosion, indexed by each child's position
    /// in GetComponentsInChildren, so an effect may have at most five descendants below its root.
    /// </summary>
    private static float[] StartSize = new float[] { 12f, 6f, 8f, 8.3f, 15f, 1 };

    public FightMgr fightMgr { get; set; }

    public BigBall bigBall { get; set; }

    public int ImageType { get; set; }

    public int Dir { get; set; }

    public bool IsDeaded { get; set; }

    /// <summary>
    /// Cache of textures keyed "boss-1" to "boss-6", used by the ImageType 0 recolour path in
    /// BeHit.
    /// </summary>
    Dictionary<string, Texture2D> texture2d = new Dictionary<string, Texture2D>();

    private float[] BigBallScale = new float[] { 1.1f, 0.95f, 0.83f, 0.7f, 0.58f, 0.45f };


    private void OnDestroy()
    {

        texture2d.Clear();
        texture2d = null;

    }
    // Use this for initialization
    void Start()
    {

        IsInOnCollisionStay2D = false;

        // OnEnable runs before Start, so the cache is normally full here already; the Count check
        // stops Dictionary.Add from throwing on duplicate keys.
        if (texture2d.Count == 0)
        {
            //加载图片
            for (int i = 0; i < 6; i++)
            {
                string textureName = "boss-" + (i + 1);
                Texture2D t = Resources.Load(textureName, typeof(Texture2D)) as Texture2D;
                texture2d.Add(textureName, t);
              
            }
        }
        // Restarts the ball animation from its first frame on layer 0; BeHit replays it the same
        // way on every hit.
        gameObject.GetComponent<Animator>().Play("BigBallAnimation", 0, 0);
        ClickNommalXiaoGuo = transform.Find("ClickNommalXiaoGuo").gameObject;
        ClickQiangHuaXiaoGuo = transform.Find("ClickQiangHuaXiaoGuo").gameObject;
    }

    private void OnEnable()
    {
        IsInOnCollisionStay2D = false;
        IsFenLieing = false;

        if (texture2d.Count == 0)
        {
            //加载图片
            for (int i = 0; i < 6; i++)
            {
                string textureName = "boss-" + (i + 1);
                Texture2D t = Resources.Load(textureName, typeof(Texture2D)) as Texture2D;
                texture2d.Add(textureName, t);

            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (IsMoveToTeShuObj)
        {
            if (theTeShuObj == null)
            {
                return;
            }
            // Each frame the ball covers deltaTime of the way that is left to the target.
            this.transform.Translate((theTeShuObj.transform.position - this.transform.position) * Time.deltaTime, Space.World);
            // The shrink is 0.1 per frame, whatever the frame rate, and stops only once x is no
            // longer positive, so an x of 0.05 steps to -0.05 and then stays there.
            if (transform.localScale.x > 0)
            {
                transform.localScale = new Vector2(transform.localScale.x - 0.1f, transform.localScale.y - 0.1f);
            }
        }

    }
    /// <summary>
    /// Explodes the ball with an effect matching its current colour and passes both the ball and
    /// the effect to fightMgr.BigBallDead.
    /// </summary>
    public void BaoZha()
    {
        GameObject obj = null;
        if (fightMgr.baoZhangObjList.Count > 0)
        {
            for (int i = 0; i < fightMgr.baoZhangObjList.Count; i++)
            {
                // Reuses the first pooled effect whose name contains the colour number, taking it
                // out of the pool so no other ball can claim it.
                if (fightMgr.baoZhangObjList[i].name.Contains(((int)bigBall.CurColor).ToString()))
                {
                    obj = fightMgr.baoZhangObjList[i];
                    fightMgr.baoZhangObjList.RemoveAt(i);
                    obj.SetActive(true);
                    break;
                }
            }
        }

        // Nothing suitable was pooled, so a new "BaoZhang" effect for this colour is loaded.
        if (obj == null)
        {
            ColorType curcolor = bigBall.CurColor;
            string objName = "BaoZhang" + (int)curcolor;
            obj = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.Effects, objName);

        }

        // Random.Range with int bounds excludes the upper bound, so one of the sounds "baozha1" to
        // "baozha6" is picked.
        int RandomNum = UnityEngine.Random.Range(1, 7);
        SingleClass<MusicMgr>.Instance.PlayMusci(obj, "baozha" + RandomNum);
        obj.transform.position = transform.position;


        // Index 0 is the effect's own root transform, so scaling starts at 1 and the root's
        // particle system is played unscaled.
        Transform[] Trans = obj.transform.GetComponentsInChildren<Transform>(true);
        for (int j = 1; j < Trans.Length; j++)
        {
            ScaleParticleSystem(Trans[j].gameObject, j, transform.localScale.x);
        }
        obj.GetComponent<ParticleSystem>().Play();

        fightMgr.BigBallDead(this.gameObject, obj);
    }


    /// <summary>
    /// Resets the start size before multiplying, so repeated calls on a reused effect don't
    /// compound; for example, j = 2 with scale 0.5 gives 8 × 0.5 = 4.
    /// </summary>
    public static void ScaleParticleSystem(GameObject gameObj, int j, float scale)
    {

        gameObj.GetComponent<ParticleSystem>().startSize = StartSize[j];
        gameObj.GetComponent<ParticleSystem>().startSize *= scale;
    }

    /// <summary>
    /// Every hit shows a damage number. A hit that meets the ball's Hp kills it, and a smaller hit
    /// is capped, subtracted and may recolour, split or explode the ball. Either way the level
    /// total and uncollected gold are updated.
    /// </summary>
    public void BeHit(BigDate atk, Vector2 pos, SmallBall smallball = null, bool IsYunTunTuBuff = false, bool IsClickBuff = false)
    {
        if (IsFenLieing)
        {
            return;
        }
        if (IsDeaded)
        {
            return;
        }
        // Floating texts are taken from the front of fightMgr's pool or loaded when the pool is
        // empty; this method only increments AtkTxtNums, so no text appears once it reaches 60.
        if (fightMgr.AtkTxtNums < 60)
        {

            GameObject textHp = null;
            if (fightMgr.TextHpList.Count > 0)
            {
                textHp = fightMgr.TextHpList[0];
                fightMgr.TextHpList.RemoveAt(0);
                textHp.SetActive(true);
            }
            else
            {
                textHp = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.TeShu, "HP");
            }
            // Hits from either buff show as larger yellow text at scale 0.14, while normal hits
            // use white text at 0.1.
            if (IsYunTunTuBuff || IsClickBuff)
            {
                textHp.transform.Find("TextHp").GetComponent<TextMesh>().color = Color.yellow;
                textHp.transform.Find("TextHp").localScale = new Vector3(0.14f, 0.14f, 1);
            }
            else
            {
                textHp.transform.Find("TextHp").GetComponent<TextMesh>().color = Color.white;
                textHp.transform.Find("TextHp").localScale = new Vector3(0.1f, 0.1f, 1);
            }
            textHp.transform.position = pos;
            textHp.transform.Find("TextHp").GetComponent<TextMesh>().text = "-" + fightMgr.GoldToShowText(atk, -1, false);
            textHp.transform.Find("TextHp").GetComponent<Animator>().Play("TextHPAnimation");
            fightMgr.AtkTxtNums += 1;
        }



        gameObject.GetComponent<Animator>().Play("BigBallAnimation", 0, 0);


        // A result of 1 or 0 takes the killing-blow branch; any other result takes the
        // partial-damage branch below.
        int ret = atk.ChaZhi(bigBall.Hp.bigDate);
        if (ret == 1 || ret == 0)
        {
            // The "SpritMiaoSha" effect is shown only while the ball can still split; it is
            // parented to a fresh object on layer 11 at the ball's position.
            if (bigBall.WhichFenLie < 5)
            {
                GameObject objspritMS = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.TeShu, "SpritMiaoSha");

                GameObject objparent = new GameObject();
                objparent.layer = 11;
                objparent.transform.position = gameObject.transform.position;
                objspritMS.transform.parent = objparent.transform;
            }
          

            IsDeaded = true;
            //这招打死  还需要加钱
            //暴击
            BigDate bigDate = new BigDate();
            bigDate.SetBigDate(bigBall.Hp.bigDate);
            // The reward multiplier is the player's value truncated to an int, plus the small
            // ball's multiplier when one made the hit. A total of zero or less leaves the reward
            // unmultiplied rather than zeroing it.
            int Beishu = (int)(float)SingleClass<Player>.Instance.QHShouRuBeiShu;
            if (smallball != null)
            {
                Beishu += (int)smallball.TopKuaiShouRuBeiShu;
            }
            if (Beishu > 0)
            {
                bigDate.Chen(Beishu);
            }
            //通过关卡值
            if (fightMgr.GkHp.ChaZhi(bigBall.Hp.bigDate) == -1)
            {
                // A comparison result of -1 zeroes the level total instead of subtracting, so the
                // total does not go below zero; the kill removes the ball's whole remaining Hp
                // from it.
                fightMgr.GkHp.SetBigDate(0);
            }
            else
            {
                fightMgr.GkHp.Jian(bigBall.Hp.bigDate);
            }
            fightMgr.ChangeBottomTextHpValueUi();
            fightMgr.AddNoCollectGold(bigDate);


            if (bigBall.WhichFenLie < 5)
            {
                fightMgr.FenLie(this.gameObject, 1);
            }
            else
            {
                //直接进行播放
                BaoZha();
            }
        }
        else
        {
            // The gold value and the damage are both atk, capped at getChaZhiBigDate whenever atk
            // compares as 1 against it; only the gold value gets the multiplier.
            BigDate dateValue = new BigDate();
            if (atk.ChaZhi(bigBall.getChaZhiBigDate().bigDate) != 1)
            {
                dateValue.SetBigDate(atk.bigDate);
            }
            else
            {
                dateValue.SetBigDate(bigBall.getChaZhiBigDate().bigDate);
            }

            //暴击
            int Beishu = (int)(float)SingleClass<Player>.Instance.QHShouRuBeiShu;
            if (smallball != null)
            {
                Beishu += (int)smallball.TopKuaiShouRuBeiShu;
            }
            if (Beishu > 0)
            {
                dateValue.Chen(Beishu);
            }
            BigDate damge = new BigDate();

            if (atk.ChaZhi(bigBall.getChaZhiBigDate().bigDate) != 1)
            {
                damge.SetBigDate(atk.bigDate);
            }
            else
            {
                damge.SetBigDate(bigBall.getChaZhiBigDate().bigDate);
            }
            // The ball's Hp is clamped at zero in the same way as the level total.
            if (bigBall.Hp.ChaZhi(damge.bigDate) == -1)
            {
                bigBall.Hp.SetBigDate(0);
            }
            else
            {
                bigBall.Hp.Jian(damge.bigDate);
            }


            // Scans the thresholds from the last one down and acts only on the first index whose
            // threshold the new Hp no longer exceeds, then breaks. If no threshold matches, the
            // ball keeps its colour.
            for (int i = bigBall.ColorHps.Count - 1; i > -1; i--)
            {
                if (bigBall.Hp.ChaZhi(bigBall.ColorHps[i].bigDate) != 1)
                {
                    // The last threshold ends the ball: at split stage 5 it explodes in place,
                    // like BaoZha but without the pool lookup, and otherwise FenLie is asked for a
                    // type 0 split and further hits are blocked.
                    if (i == bigBall.ColorHps.Count - 1)
                    {
                        if (bigBall.WhichFenLie == 5)
                        {
                            ColorType curcolor = bigBall.CurColor;
                            string objName = "BaoZhang" + (int)curcolor;
                            GameObject obj = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.Effects, objName);


                            int RandomNum = UnityEngine.Random.Range(1, 7);
                            SingleClass<MusicMgr>.Instance.PlayMusci(obj, "baozha" + RandomNum);

                            obj.transform.position = transform.position;


                            Transform[] Trans = obj.transform.GetComponentsInChildren<Transform>(true);
                            for (int j = 1; j < Trans.Length; j++)
                            {

                                ScaleParticleSystem(Trans[j].gameObject, j, transform.localScale.x);
                            }
                            obj.GetComponent<ParticleSystem>().Play();


                            IsDeaded = true;
                            fightMgr.BigBallDead(this.gameObject, obj);



                        }
                        else
                        {
                            fightMgr.FenLie(this.gameObject, 0);
                            IsFenLieing = true;
                        }
                        break;
                    }
                    else
                    {
                        // Index i selects colour i + 1 and texture "boss-(i+2)"; for example, i =
                        // 1 gives colour 2 and "boss-3". The ImageType 0 lookup needs i + 2 to
                        // stay within the six cached names.
                        bigBall.CurColor = (ColorType)(i + 2 - 1);
                        string textureName = "boss-" + (i + 2);
                        Texture2D t = (Texture2D)Resources.Load(textureName);

                        //更换图片
                        if (ImageType == 0)
                        {
                            // The ImageType 0 path swaps the cached texture into SoftSprite and
                            // forces a redraw, but only when the name differs, so repeated hits at
                            // the same stage do no extra work.
                            if (GetComponent<SoftSprite>().Sprite.name != textureName)
                            {
                                GetComponent<SoftSprite>().Sprite = texture2d[textureName];
                                GetComponent<SoftSprite>().ForceUpdate();

                            }
                        }
                        else if (ImageType == 1)
                        {
                            Sprite curSprite = GetComponent<SpriteRenderer>().sprite;
                            if (curSprite.texture.name != textureName)
                            {
                                // The ImageType 1 path builds a new sprite from the freshly loaded
                                // texture, keeping the old rect and a centred pivot.
                                GetComponent<SpriteRenderer>().sprite = Sprite.Create(t, curSprite.rect, new Vector2(0.5f, 0.5f));
                            }
                        }
                        break;
                    }

                }
            }
            // The level total is reduced only when it compares as 1 against the damage; any other
            // result resets it to a new BigDate's value.
            if (fightMgr.GkHp.ChaZhi(damge.bigDate) == 1)
            {
                fightMgr.GkHp.Jian(damge.bigDate);
            }
            else
            {
                fightMgr.GkHp.SetBigDate(new BigDate().bigDate);
            }
            fightMgr.ChangeBottomTextHpValueUi();
            // The gold added is the multiplied dateValue, not the raw damage.
            fightMgr.AddNoCollectGold(dateValue);//吧伤害加入
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.contacts.Length == 0)
        {
            return;
        }
        ContactPoint2D ct = collision.contacts[0];
        {
            if (collision.gameObject.name.Contains("Wall") || collision.gameObject.name.Contains("HuaKuai"))
            {
                // The push points from the contact point toward the world origin, not along the
                // surface normal. For example, a contact at (3, 4) normalizes to (0.6, 0.8),
                // giving a force of (-120, -160).
                this.GetComponent<Rigidbody2D>().AddForce(-ct.point.normalized * 200f);
            }
        }
    }
    private void OnCollisionStay2D(Collision2D collision)
    {

        // Ball-against-ball repulsion only applies when ImageType is not 0. It fires once per
        // enable, at the first stay against another ball, because IsInOnCollisionStay2D is only
        // reset in OnEnable and Start.
        if (ImageType == 0)
        {
            return;
        }
        if (IsInOnCollisionStay2D)
        {
            return;
        }
        if (collision.gameObject.name.Contains("BigBall"))
        {
            IsInOnCollisionStay2D = true;
            Vector2 myPos = transform.position;
            Vector2 otherPos = collision.transform.position;
            Vector2 offset = myPos - otherPos;
            // The offset is not normalized, so centres one unit apart along x give a force of
            // (500, 0) away from the other ball, and farther centres push harder.
            this.GetComponent<Rigidbody2D>().AddForce(offset * 500);
        }
    }

    public void Move()
    {
        // Both components are drawn separately from a square, so the kick's strength varies from 0
        // up to about 28 (20 × √2) as well as its direction.
        float DirX = UnityEngine.Random.Range(-1f, 1f);
        float DirY = UnityEngine.Random.Range(-1f, 1f);
        GetComponent<Rigidbody2D>().AddForce(new Vector2(DirX, DirY) * 20f);
    }
}
