/*
 * Keeps a ball's BigDate health values: Hp, FenlieHp as a fraction of it, their difference and six
 * colour thresholds. The short InitBigBall derives them from one value and a split count, while
 * the long one copies prepared values.
 */
using System.Collections.Generic;

/// <summary>
/// 大球
/// </summary>
public class BigBall
{
    /// <summary>
    /// 血条
    /// </summary>
    public BigDate Hp = new BigDate();
    /// <summary>
    /// 分裂血条
    /// </summary>
    public BigDate FenlieHp = new BigDate();
    /// <summary>
    /// 差值血条
    /// </summary>
    public BigDate ChaZhiHp = new BigDate();
    /// <summary>
    /// 颜色血条 用于变色状态
    /// </summary>
    public List<BigDate> ColorHps = new List<BigDate>();
    /// <summary>
    /// 目前球的状态
    /// </summary>
    public ColorType CurColor;
    /// <summary>
    /// 第几次分裂
    /// </summary>
    public int WhichFenLie { get; set; }

    /// <summary>
    /// 初始化
    /// </summary>
    public BigBall()
    {
        CurColor = ColorType.purple;
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    ~BigBall()
    {
        ColorHps.Clear();
        ColorHps = null;
    }
    /// <summary>
    /// 获取差值血条
    /// </summary>
    public BigDate getChaZhiBigDate()
    {
        // Writes Hp minus FenlieHp into the shared ChaZhiHp field, so later calls overwrite the
        // returned object; equal values give 0, which is raised to 1.
        ChaZhiHp.SetBigDate(Hp.bigDate);
        ChaZhiHp.Jian(FenlieHp.bigDate);
        if (ChaZhiHp.IsZero())
        {
            ChaZhiHp.Add(1);
        }
        return ChaZhiHp;
    }
    /// <summary>
    /// 初始化大球
    /// </summary>
    public void InitBigBall(BigDate hp, BigDate fenlieHp, BigDate ChaZhiHp, BigDate colorHp1, BigDate colorHp2, BigDate colorHp3, BigDate colorHp4, BigDate colorHp5, BigDate colorHp6, ColorType curColor, int whichFenLie)
    {
        // Health values are copied, but the colour entries keep the caller's objects and are
        // appended after any existing ones.
        this.Hp.SetBigDate(hp.bigDate);
        this.FenlieHp.SetBigDate(fenlieHp.bigDate);
        this.ChaZhiHp.SetBigDate(ChaZhiHp.bigDate);
        this.ColorHps.Add(colorHp1);
        this.ColorHps.Add(colorHp2);
        this.ColorHps.Add(colorHp3);
        this.ColorHps.Add(colorHp4);
        this.ColorHps.Add(colorHp5);
        this.ColorHps.Add(colorHp6);
        this.CurColor = curColor;
        this.WhichFenLie = whichFenLie;
    }


    /// <summary>
    /// 初始化大球
    /// </summary>
    public void InitBigBall(BigDate benTihp, int whichFenlie)
    {
        BigDate BenTiHp = new BigDate();
        BenTiHp.SetBigDate(benTihp.bigDate);
        CurColor = ColorType.purple;
        // Count 0 keeps the full copied value; other counts halve it, raising a zero result to 1.
        if(whichFenlie == 0)
        {
            this.Hp = BenTiHp;
        }
        else
        {
            Hp.bigDate = Hp.SetBigDate(BenTiHp.Chen(0.5f));
            if (Hp.IsZero())
            {
                Hp.Add(1);
            }
        }
        this.WhichFenLie = whichFenlie;
        this.FenlieHp.SetBigDate(Hp.bigDate);
        // Scaled by the GameInit BigBallFenlieHpBeishu factor.
        FenlieHp.Chen(SingleClass<GameInit>.Instance.BigBallFenlieHpBeishu);

        // 计算每段颜色血条的差值
        BigDate gapStep = new BigDate();
        // Each step is 0.17 of Hp minus FenlieHp, so Hp 100 and FenlieHp 40 give entries 89.8,
        // 79.6, 69.4, 59.2 and 49, then FenlieHp.
        gapStep.SetBigDate(Hp.bigDate);
        gapStep.Jian(FenlieHp.bigDate);
        gapStep.Chen(0.17f);

        //! 初始化颜色血条
        BigDate lastHp = new BigDate();
        lastHp.SetBigDate(Hp.bigDate);

        // Count 5 steps by 0.17 of Hp instead, so 100 gives 83, 66, 49, 32 and 15, then a fresh
        // BigDate.
        if(whichFenlie == 5)
        {
            BigDate hpStep = new BigDate();
            hpStep.SetBigDate(lastHp.bigDate);
            hpStep.Chen(0.17f);
            for (int i = 0; i < 6; i++)
            {
                if (i == 5)
                {
                    ColorHps.Add(new BigDate());
                    return;
                }
                BigDate colorHp = new BigDate();
                colorHp.SetBigDate(lastHp.bigDate);
                colorHp.Jian(hpStep.bigDate);
                ColorHps.Add(colorHp);
                // Assumes ColorHps was empty on entry, so index i is the entry just added.
                lastHp = ColorHps[i];
            }
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                if (i == 5)
                {
                    // The last entry is the FenlieHp object itself, and return ends the method
                    // after six entries.
                    ColorHps.Add(FenlieHp);
                    return;
                }
                BigDate colorHp = new BigDate();
                colorHp.SetBigDate(lastHp.bigDate);
                colorHp.Jian(gapStep.bigDate);
                ColorHps.Add(colorHp);
                lastHp = ColorHps[i];
            }
        }

    }
}
