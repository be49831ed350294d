/*
 * Stores a large number as 27 base-1000 groups keyed by the unit letters in danWei. Index 0 (O) is
 * the most significant group and the last key, Sleep, holds the units. Add, Jian and Chen change
 * the stored groups in place and return the same dictionary, so a caller keeping that result sees
 * later changes too. Values go in through the SetBigDate overloads or through a comma string made
 * by getbigDateS and read back by SetBigDateBigS. ChaZhi compares two numbers group by group,
 * starting from the top.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class BigDate // 由26个danWei类型小数拼接起来的能支持大数字的数据类型
{
    /// <summary>
    /// ObscuredInt converts to and from int implicitly, so every method here reads groups as plain
    /// ints and writes ints back.
    /// </summary>
    public Dictionary<string, ObscuredInt> bigDate { get; set; }

    /// <summary>
    /// The order sets significance: index 0 is the top group and index 26 the lowest. Every method
    /// walks this array and looks each entry up in bigDate, so both must hold the same 27 keys.
    /// </summary>
    private string[] danWei = new string[] { "O", "I", "L", "D", "N", "A", "X", "V", "C", "Z", "H", "J", "G", "F", "S", "W", "R", "E", "P", "U", "Y", "Q", "T", "B", "M", "K", "Sleep" };

    public BigDate() // 默认初始均为“0”
    {
        // All 27 groups start at zero.
        bigDate = new Dictionary<string, ObscuredInt>();

        for (int i = 0; i < danWei.Length; i++)
        {
            bigDate.Add(danWei[i], 0);
        }
    }

    ~BigDate()
    {
        danWei = null;

        bigDate = null;
    }

    /// <summary>
    /// Writes the groups top first, joined by commas. 5000 becomes 25 zeros followed by 5,0.
    /// </summary>
    public string getbigDateS()
    {
        string thebigDateS = string.Empty;

        for (int i = 0; i < bigDate.Count; i++)//获取玩家储存字节字
        {
            thebigDateS += bigDate[danWei[i]].ToString();

            if (i < bigDate.Count - 1)
            {
                thebigDateS += ",";
            }
        }
        return thebigDateS;
    }

    /// <summary>
    /// Returns 1 when this number is larger, -1 when it is smaller and 0 when they are equal,
    /// decided at the first group from the top that differs. thebigDate must hold every unit key.
    /// </summary>
    public int ChaZhi(Dictionary<string, ObscuredInt> thebigDate) // 比较大小 
    {
        int result = 0;

        for (int a = 0; a < bigDate.Count; a++)
        {
            if (bigDate[danWei[a]] > thebigDate[danWei[a]])
            {
                result = 1;
                break;
            }
            else if (bigDate[danWei[a]] < thebigDate[danWei[a]])
            {
                result = -1;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Adds group by group from Sleep upward with a base-1000 carry, so 999 plus 2 leaves K at 1
    /// and Sleep at 1. A carry out of group O is dropped.
    /// </summary>
    public Dictionary<string, ObscuredInt> Add(Dictionary<string, ObscuredInt> thebigDate) // 加法
    {
        int advancejinwei = 0;

        for (int i = bigDate.Count - 1; i > -1; i--)
        {
            string danWeiMean = danWei[i];

            int add_yi = bigDate[danWeiMean] + thebigDate[danWeiMean] + advancejinwei;

            int yushu_jinwei = add_yi / 1000;

            int yushu_yushu = add_yi % 1000;

            bigDate[danWeiMean] = yushu_yushu;

            advancejinwei = yushu_jinwei;
        }

        return bigDate;
    }

    /// <summary>
    /// Splits theInt into base-1000 groups, lowest first, so 1234 gives [234, 1]. A zero or
    /// negative theInt produces no groups and leaves the number unchanged.
    /// </summary>
    public Dictionary<string, ObscuredInt> Add(int theInt) //加int
    {
        List<int> yushu_jinwei = new List<int>();

        while (theInt > 0)
        {
            int yushu_jinwei1 = theInt / 1000;

            int yushu_yushu = theInt % 1000;

            theInt = yushu_jinwei1;

            yushu_jinwei.Add(yushu_yushu);
        }

        int advancejinwei = 0;

       
        // Runs while input groups or a carry remain, but never past the top group, so a carry
        // beyond O is lost.
        for (int i = 0; (i < yushu_jinwei.Count || advancejinwei > 0) && i < danWei.Length; i++)
        {
          int  m = danWei.Length - i - 1;
            int add_yi = bigDate[danWei[m]] + (i < yushu_jinwei.Count ? yushu_jinwei[i] : 0) + advancejinwei;

            int yushu_jinwei1 = add_yi / 1000;

            int yushu_yushu = add_yi % 1000;

            bigDate[danWei[m]] = yushu_yushu;

            advancejinwei = yushu_jinwei1;
        }

        return bigDate;
    }

    public Dictionary<string, ObscuredInt> Jian(Dictionary<string, ObscuredInt> thebigDate) // 减法
    {
        // Finds the top nonzero group, then subtracts from Sleep upward with a borrow and stops
        // just above that group. K 1, Sleep 0 minus 1 gives K 0, Sleep 999. Groups of thebigDate
        // above that point are not subtracted, and a zero number walks all 27 groups.
        int basicDan = 0;

        for (int i = 0; i < bigDate.Count; i++)
        {
            string danWeiMean = danWei[i];

            if (bigDate[danWeiMean] > 0)
            {
                basicDan = i;
                break;
            }
        }

        int retreatjinwei = 0;

        for (int i = bigDate.Count - 1; i > -1; i--)
        {
            if (i == basicDan - 1)
            {
                break;
            }

            string danWeiMean = danWei[i];

            int jian_yi = bigDate[danWeiMean] - retreatjinwei - thebigDate[danWeiMean];

            if (jian_yi < 0)
            {
                bigDate[danWeiMean] = jian_yi + 1000;

                retreatjinwei = 1;
            }
            else
            {
                bigDate[danWeiMean] = jian_yi;

                retreatjinwei = 0;
            }
        }

        return bigDate;
    }

    /// <summary>
    /// Multiplies by f from the top nonzero group downward. Each group's product is split at the
    /// decimal point: the whole part stays, and the fraction moves into the next lower group as
    /// thousandths. K 1 times 1.5 keeps K 1 and carries 500 into Sleep, giving 1500.
    /// </summary>
    public Dictionary<string, ObscuredInt> Chen(float f) // 乘法
    {
        int advancejinwei = 0;

        float chengbeiIdeleft = 0;

        // Skips leading zero groups, so no fraction or carry starts above the top nonzero group.
        bool isTrueL = true;

        for (int i = 0; i < bigDate.Count; i++)
        {
            string danWeiMean = danWei[i];

            int bigDateMean = bigDate[danWeiMean];

            if (isTrueL)
            {
                if (bigDateMean == 0)
                {
                    continue;
                }
                else
                {
                    isTrueL = false;
                }
            }

            float chengbei = bigDateMean * f;

            // Invariant culture guarantees '.' as the decimal mark, which Split('.') below depends
            // on; read back as a decimal, a very large or very small product is written without an
            // exponent.
            string Schengbei = decimal.Parse(chengbei.ToString(System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);

            string[] parts = Schengbei.Split('.');

            int Iadd = int.Parse(parts[0]);

            // The fraction carried from the group above is added as a whole number of thousandths
            // before this group is split into its own value and a carry.
            int yushu_yushu = (Iadd + (int)(chengbeiIdeleft * 100)) % 1000;

            int yushu_jinwei = (Iadd + (int)(chengbeiIdeleft * 100)) / 1000;
            // A carry of 1000 or more first sends its thousands two groups up, and the remainder
            // then goes to the group directly above.
            if(yushu_jinwei / 1000 > 0)
            {
                bigDate[danWei[i - 2]]+= yushu_jinwei/1000;
                yushu_jinwei = yushu_jinwei % 1000;
                if (yushu_jinwei / 1000 > 0)
                {
                    yushu_jinwei = yushu_jinwei % 1000;
                    bigDate[danWei[i - 3]] += yushu_jinwei / 1000;
                }
            }
            




            bigDate[danWeiMean] = yushu_yushu;

            // Group O has no group above it, so its carry is not stored. Otherwise the carry is
            // added to the group above, and the loop pushes any overflow further up.
            if (i - 1 > -1)
            {
                bigDate[danWei[i - 1]] = bigDate[danWei[i - 1]] + yushu_jinwei;

				int IDanWei_1 = bigDate [danWei [i - 1]];

				int offset = 0;
				while (IDanWei_1/ 1000 > 0)
				{
					bigDate [danWei [i - 2 - offset]] = bigDate [danWei [i - 2 - offset]] + IDanWei_1 / 1000;

					IDanWei_1 = IDanWei_1 % 1000;

					bigDate [danWei [i - 1 - offset]] = IDanWei_1;
					offset = offset + 1;
					IDanWei_1 = bigDate [danWei [i - 1 - offset]];
				}
			}

			if (parts.Length > 1) {
				// Digits past the third would be less than one unit of the next group, so they are
				// cut off.
				if (parts [1].Length > 3) {
					parts [1] = parts [1].Substring (0, 3);
				}
				// Fraction digits become hundreds of thousandths: .5 gives 5, .25 gives 2.5 and
				// .125 gives 1.25, which the multiply by 100 above turns into 500, 250 and 125 in
				// the next group.
				if (parts [1].Length == 3) {
					chengbeiIdeleft = int.Parse (parts [1]) / 100f;
				} else if (parts [1].Length == 2) {
					chengbeiIdeleft = int.Parse (parts [1]) / 10f;
				} else { 
					chengbeiIdeleft = int.Parse ((parts [1]));
				}

				// At Sleep, index 26, a leftover fraction above 4 adds one unit, so .5 rounds up
				// and .4 does not.
				if (i == 26 && chengbeiIdeleft > 4f) {
					bigDate [danWei [26]] = bigDate [danWei [26]] + 1;
				}
			} else {
				chengbeiIdeleft = 0;
			}
		}
        return bigDate;
    }

    /// <summary>
    /// Copies every group from thebigDate; the source must hold all 27 unit keys.
    /// </summary>
    public Dictionary<string, ObscuredInt> SetBigDate(Dictionary<string, ObscuredInt> thebigDate)
    {
        for (int i = bigDate.Count - 1; i > -1; i--)
        {
            string danWeiMean = danWei[i];

            bigDate[danWeiMean] = thebigDate[danWeiMean];
        }

        return bigDate;
    }
	/// <summary>
	/// Clears every group, then stores thebigDate in base-1000 groups from Sleep upward: 1234567
	/// gives Sleep 567, K 234 and M 1. A zero or negative value leaves every group at zero.
	/// </summary>
	public Dictionary<string, ObscuredInt> SetBigDate(int thebigDate)
	{
		for (int i = bigDate.Count - 1; i > -1; i--)
		{
			string danWeiMean = danWei[i];

			bigDate[danWeiMean] = 0;
		}
		List<int> yushu_jinwei = new List<int>();

		while (thebigDate > 0)
		{
			int yushu_jinwei1 = thebigDate / 1000;

			int yushu_yushu = thebigDate % 1000;

			thebigDate = yushu_jinwei1;

			yushu_jinwei.Add(yushu_yushu);
		}


		for (int i = 0; i < yushu_jinwei.Count; i++)
		{
			int  m = danWei.Length - i - 1;
			bigDate[danWei[m]] = yushu_jinwei[i];
		}

		return bigDate;
	}
    /// <summary>
    /// Sums all groups, so any group above zero makes the result false.
    /// </summary>
    public bool IsZero()
    {
        int s = 0;
        for (int i = 0; i < danWei.Length; i++)
        {
            s += bigDate[danWei[i]];
        }
        if (s > 0)
        {
            return false;
        }
        return true;

    }

	/// <summary>
	/// Assigns the comma-separated values to groups from O downward, in getbigDateS order. A
	/// shorter list leaves the lower groups as they were.
	/// </summary>
	public Dictionary<string, ObscuredInt> SetBigDateBigS(string thebigDateS)
	{
		string[] groups = thebigDateS.Split (',');
		for (int i = 0; i < groups.Length; i++) {
			string danWeiMean = danWei [i];
			bigDate [danWeiMean] = int.Parse (groups [i]);
		}
		return bigDate;
	}

	public Dictionary<string, ObscuredInt> SetBigDate(string thebigDate) // 设置为多少  （支持两位小数，如："3.14K"，就是3140）
  {
        for (int i = bigDate.Count - 1; i > -1; i--)
        {
            string danWeiMean = danWei[i];

            bigDate[danWeiMean] = 0;
        }     

        int canShu = 0;
        // A plain integer string is split into groups as SetBigDate(int) does, so "5000" stores
        // K=5 and Sleep=0.
        if (int.TryParse(thebigDate, out canShu))
        {
            SetBigDate(canShu);
        }
        else
        {
            // The last character names the unit and the rest is the amount, so 3.14K puts 3 in K
            // and the fraction in the next lower group, Sleep.
            string daWeiName = thebigDate.Substring(thebigDate.Length - 1, 1); // 如，获取J

            string ndanWei = thebigDate.Substring(0, thebigDate.Length - 1); // 如，获取3.14

            string[] add_shu = ndanWei.Split('.');

            if (add_shu.Length == 1)
            {
                bigDate[daWeiName] = int.Parse(add_shu[0]);
            }
            else
            {            

                bigDate[daWeiName] = int.Parse(add_shu[0]); //填充 3.14，3进入J位置，14进入I位置，其余位置为0.

                for (int i = 0; i < danWei.Length; i++)
                {
                    if (danWei[i] == daWeiName)
                    {
                      int  fractionLength = add_shu[1].Length;

                        // One or two fraction digits are scaled to thousandths, so .5 becomes 500
                        // and .14 becomes 140. Three digits are stored as they are, and four or
                        // more set nothing.
                        if (fractionLength == 1)
                        {
                            bigDate[danWei[i + 1]] = int.Parse(add_shu[1]) * 100;
                        }
                        else if (fractionLength == 2)
                        {
                            bigDate[danWei[i + 1]] = int.Parse(add_shu[1]) * 10;
                        }
                        else if (fractionLength == 3)
                        {
                            bigDate[danWei[i + 1]] = int.Parse(add_shu[1]);
                        }
                    }
                }
            }
        }
     
        return bigDate;
    }
}
