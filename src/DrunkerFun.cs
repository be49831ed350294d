/*
 * Conversion and date helpers held in a SingleClass singleton. Comma-separated text is parsed into
 * int, float, ObscuredInt or mixed ArrayList values, and int arrays are joined back with commas.
 * Seconds are formatted as clock text. Day counts between two dates start at GetDifferentYearDays,
 * which uses GetSameYearDays for one year, or else adds the rest of the first year, GetMidYearDays
 * for the whole years between and GetMidMonthDays for the partial months.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DrunkerFun : SingleClass<DrunkerFun>
{
    int Year1, Month1, Day1;
    int Year2, Month2, Day2;
    /// <summary>
    /// Days per month for January to December in a common year, indexed by month minus 1, so months
    /// must be 1 to 12. February is 28 here; each caller adds 1 itself when IsLeapYear holds.
    /// </summary>
    private int[] MonthDays = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 }; //每个月的日子


    /// <summary>
    /// Converts each comma-separated piece by type: 0 parses an int, 1 keeps the string and 2
    /// parses a float. Any other type leaves the list empty. With type 0 or 2, an empty S or a
    /// trailing comma leaves an empty piece, and parsing it throws.
    /// </summary>
    public ArrayList StringToArrayList(string S, int type)
    {
        ArrayList list = new ArrayList();
        string[] strArray = S.Split(',');

        for (int i = 0; i < strArray.Length; i++)
        {
            if (type == 0)
            {
                list.Add(int.Parse(strArray[i]));
            }
            else if (type == 1)
            {
                list.Add(strArray[i]);
            }
            else if (type == 2)
            {
                list.Add(float.Parse(strArray[i]));
            }
        }
        return list;
    }

    public int[] StringToIntArray(string S)

    {
        string[] strArray = S.Split(',');
        int[] intArray = new int[strArray.Length];
        for (int i = 0; i < strArray.Length; i++)
        {
            intArray[i] = int.Parse(strArray[i]);
        }
        return intArray;
    }

    public ObscuredInt[] StringToObIntArray(string S)
    {
        string[] strArray = S.Split(',');
        ObscuredInt[] intArray = new ObscuredInt[strArray.Length];
        for (int i = 0; i < strArray.Length; i++)
        {
            intArray[i] = int.Parse(strArray[i]);
        }
        return intArray;
    }

    public float[] StringToFloatArray(string S)
    {
        string[] strArray = S.Split(',');
        float[] floatArray = new float[strArray.Length];
        for (int i = 0; i < strArray.Length; i++)
        {
            floatArray[i] = float.Parse(strArray[i]);
        }
        return floatArray;
    }


    /// <summary>
    /// Puts commas only between values: {1, 2, 3} gives "1,2,3". An empty array gives an empty
    /// string, which StringToIntArray cannot parse back because Split returns one empty piece.
    /// </summary>
    public string IntArrayToString(ObscuredInt[] array)
    {
        string result = string.Empty;
        for (int i = 0; i < array.Length; i++)
        {
            result += array[i].ToString();
            if (i < array.Length - 1)
            {
                result += ",";
            }
        }
        return result;
    }

    public string IntArrayToString(int[] array)
    {
        string result = string.Empty;
        for (int i = 0; i < array.Length; i++)
        {
            result += array[i].ToString();
            if (i < array.Length - 1)
            {
                result += ",";
            }
        }
        return result;
    }

    /// <summary>
    /// Adds an hour field only when there are 60 or more minutes, and no field is zero-padded. For
    /// 3725, this gives minute 62 and second 5, then hour 1 and minute 2, so "1:2:5". For 125, it
    /// gives "2:5".
    /// </summary>
    public string intToTimeString(int second)
    {
        int minute, hour;
        minute = second / 60;
        second = second % 60;
        if (minute / 60 > 0)
        {
            hour = minute / 60;
            minute = minute % 60;
            return (hour.ToString() + ":" + minute.ToString() + ":" + second.ToString());
        }
        return (minute.ToString() + ":" + second.ToString());
    }



    public bool IsRunYear(int year)
    {
        if ((year % 4 == 0 && year % 100 != 0) || year % 400 == 0)
            return true;
        else
            return false;
    }


    /// <summary>
    /// Turns '-', ' ' and ':' into '|' and parses every field as an int. A date-time text therefore
    /// yields its year, month, day, hour, minute and second in order, not a count of minutes. Two
    /// separators in a row leave an empty field, and int.Parse throws.
    /// </summary>
    public List<int> StringTimeToMin(string dateTime)
    {
        List<int> myList = new List<int>();
        myList.Clear();
        dateTime = dateTime.Replace("-", "|");//将-替换为|
        dateTime = dateTime.Replace(" ", "|");//将空格替换为|
        dateTime = dateTime.Replace(":", "|");//将：替换为|
        string[] strArray = dateTime.Split('|');
        for (int i = 0; i < strArray.Length; i++)
        {
            myList.Add(int.Parse(strArray[i]));
        }
        return myList;
    }



    //判断年份是否为闰年
    private bool IsLeapYear(int Year)
    {
        if ((Year % 4 == 0 && Year % 100 != 0) || Year % 400 == 0)
            return true;
        else
            return false;
    }

    //返回两月份间所经过天数.参数m1必须小于m2
    private int GetMidMonthDays(int m1, int m2, int y)
    {
        int days = 0;
        // Counts only the months strictly between m1 and m2: (1, 4, y) adds February and March, 28
        // + 31 = 59, or 60 in a leap year. m1 = 0 counts every month before m2, and m2 = 13 counts
        // every month after m1.
        for (int i = m1 + 1; i < m2; i++)
        {
            days += MonthDays[i - 1];
            if (i == 2 && IsLeapYear(y))
                days++;
        }
        return days;
    }

    //返回同年两个日期间所经过的天数。参数依次为年，月，日
    private int GetSameYearDays(int y1, int m1, int d1, int y2, int m2, int d2)
    {
        int days;

        //判断是否在同一个月
        if (m1 == m2)
        {
            days = Mathf.Abs(d2 - d1);
        }
        else
        {
            //计算第一个月剩余天数
            days = (Mathf.Abs(MonthDays[m1 - 1] - d1));
            // Adds the rest of the first month, the months between and d2. For example, (y, 1, 30,
            // y, 3, 2) in a common year gives 1 + 28 + 2 = 31. Across months, m1 must come before
            // m2.
            if (m1 == 2 && IsLeapYear(y1))
                days += 1;
            if (m1 + 1 != m2)
                days += GetMidMonthDays(m1, m2, y1);
            days += d2;
        }
        return days;
    }

    //返回两年间所经过天数(不含年数为y1和y2的天数)
    private int GetMidYearDays(int y1, int y2)
    {
        int days = 0;
        int temp;
        temp = y1 + 1;
        for (; temp < y2; temp++)
        {
            if (IsLeapYear(temp))
                days += 366;
            else
                days += 365;
        }

        return days;
    }

    //计算并返回两个日期的天数差
    public int GetDifferentYearDays(int y1, int m1, int d1, int y2, int m2, int d2)
    {
        int days;
        if (y1 == y2)
        {
            days = GetSameYearDays(y1, m1, d1, y2, m2, d2);
        }
        else
        {
            // Expects y1 below y2. The count is the days left in m1, the whole years between, the
            // months after m1 in y1, then the months before m2 in y2, plus d2. For example, (y,
            // 12, 31, y + 1, 1, 1) gives 0 + 0 + 0 + 1 = 1.
            days = (MonthDays[m1 - 1] - d1);
            if (m1 == 2 && IsLeapYear(y1))
                days += 1;
            if (y1 + 1 != y2)
                days += GetMidYearDays(y1, y2);
            days += GetMidMonthDays(m1, 13, y1);
            if (m2 == 1)
            {
                days += d2;
            }
            else
            {
                days += GetMidMonthDays(0, m2, y2);
                days += d2;
            }
        }
        return days;
    }
}
