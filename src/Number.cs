/*
 * Holds a non-negative quantity as base-1000 groups, lowest group first in numbers, with units
 * marking the index of the highest group that counts. Values are built by parsing a string,
 * combined with + and -, scaled by a float, compared group by group from the top, and printed as
 * the top group, an optional three-digit fraction from the group below, and the unit name. The
 * arithmetic operators build a fresh result through AddUnits rather than writing into their
 * operands. Subtraction and negative scaling clamp to Zero instead of going below it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public struct Number : IComparable
{
    /// <summary>
    /// Shared static instance. The operators that clamp return this very value, so its group list
    /// is shared with their results, and writes through an indexer on such a result also change
    /// Zero.
    /// </summary>
    public static Number Zero = new Number("0 N");

    /// <summary>
    /// Index of the highest group in use. Groups above it may still sit in numbers (subtraction
    /// leaves them there), but comparison, equality and printing ignore them.
    /// </summary>
    public NumberUnits units;
    /// <summary>
    /// Group i is weighted by 1000^i. Being a List, it is shared when a Number is copied by
    /// assignment; CopyNumber gives an independent list.
    /// </summary>
    public List<ushort> numbers;
    /// <summary>
    /// The enum value is used directly as the list index, so access throws if the list is shorter
    /// than that.
    /// </summary>
    public ushort this[NumberUnits uni]
    {
        get
        {
            return numbers[(int)uni];
        }
        set
        {
            numbers[(int)uni] = value;
        }
    }

    private ushort this[int index]
    {
        get
        {
            return numbers[index];
        }
        set
        {
            numbers[index] = value;
        }
    }

    /// <summary>
    /// 输入32321232323 (不带空格) 将按照string即三位分割，创建出数字
    /// 输入12.22 E(带空格) 将按照string,创建相关的数字
    /// 输入12.22 N(带空格) 将按照string,创建相关的数字
    /// 切记：数值带小数点，如果不加E或N将无效。如果不加E或N。
    /// </summary>
    /// <param name="num">小写的num</param>
    public Number(string num)
    {
        // A space selects the "value unit" form, e.g. "12.22 E": the unit name must be a
        // NumberUnits member, and groups below it are zero-filled so the list reaches index units.
        if (num.Contains(" "))
        {
            units = (NumberUnits)Enum.Parse(typeof(NumberUnits), num.Split(' ')[1]);
            numbers = new List<ushort>(20);
            for (int i = 0; i <= (int)units; i++)
            {
                numbers.Add(0);
            }
            decimal n = decimal.Parse(num.Split(' ')[0]);
            // The integer part becomes the top group; the cast truncates, so 12.22 gives 12.
            numbers[(int)units] = (ushort)n;
            // Unless the string contains N, the first three decimals go to the group below, so
            // 12.22 puts 220 there; with N any fraction is dropped.
            if (!num.Contains("N"))
                numbers[(int)units - 1] = (ushort)((n - (short)(n)) * 1000);
        }
        else
        {
            // A plain digit string is split into three-digit groups from the right. For "1234567"
            // (length 7), units is 2 and the loop takes "567", "234", then the leftover "1",
            // giving [567, 234, 1].
            int length = num.Length;
            // A length that is a multiple of 3 has no leftover group, hence the -1.
            units = (NumberUnits)(length % 3 == 0 ? length / 3 - 1 : length / 3);
            numbers = new List<ushort>(20);

            for (int i = 1; i <= (int)units + 1; i++)
            {
                int start = length - i * 3 < 0 ? 0 : length - i * 3;
                int groupLength = length - i * 3 < 0 ? length % 3 : 3;
                string snum = num.Substring(start, groupLength);
                numbers.Add(ushort.Parse(snum));
            }
        }
    }

    /// <summary>
    /// Appends the next higher group, first creating the list because new Number() leaves it null.
    /// units is not updated, so callers set it afterwards.
    /// </summary>
    private void AddUnits(ushort num)
    {
        if (numbers == null)
        {
            numbers = new List<ushort>();
        }
        numbers.Add(num);
    }

    /// <summary>
    /// Takes over num's unit and a separate copy of its groups, so later group writes to either
    /// value do not affect the other.
    /// </summary>
    public void CopyNumber(Number num)
    {
        units = num.units;
        numbers = new List<ushort>(num.numbers);
    }

    public override string ToString()
    {
        // Equality with Zero also requires units to match Zero's, so other all-zero values fall
        // through to the general format.
        if (this == Zero)
        {
            return "0";
        }
        else
        {
            string str = (this[units].ToString());
            if ((int)units != 0)
            {
                // Shows the group below the top as up to three decimals with trailing zeros
                // trimmed: top 12 with 500 below prints "12.5", and a zero group below prints just
                // "12". Lower groups are never shown.
                str = this[units - 1] != 0 ? str + "." + (this[units - 1] / 1000f).ToString().Replace("0.", "").TrimEnd(('0')) : str;
            }
            str += units.ToString();
            // The unit name is appended, then every N character is removed, so N-unit values print
            // with no suffix.
            return str.Replace("N", "");
        }
    }

    /// <summary>
    /// obj is unboxed to Number, so any other type throws. The final return is reached only if none
    /// of the three tests holds.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (this < (Number)obj)
        {
            return -1;
        }
        else if (this == (Number)obj)
        {
            return 0;
        }
        else if (this > (Number)obj)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// All four orderings first compare units, treating a higher top index as larger. Only on equal
    /// units do they walk the groups from the top down, and the first differing group decides.
    /// Equal values make &gt;= and &lt;= true and &gt; and &lt; false.
    /// </summary>
    public static bool operator >= (Number a, Number b)
    {
        if (a.units < b.units)
        {
            return false;
        }
        else if (a.units > b.units)
        {
            return true;
        }
        for (int i = (int)a.units; i >= 0; --i)
        {
            if (a[(NumberUnits)i] == b[(NumberUnits)i])
            {
                continue;
            }
            else if (a[(NumberUnits)i] > b[(NumberUnits)i])
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    public static bool operator <= (Number a, Number b)
    {
        if (a.units > b.units)
        {
            return false;
        }
        else if (a.units < b.units)
        {
            return true;
        }
        for (int i = (int)a.units; i >= 0; --i)
        {
            if (a[(NumberUnits)i] == b[(NumberUnits)i])
            {
                continue;
            }
            else if (a[(NumberUnits)i] < b[(NumberUnits)i])
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    public static bool operator > (Number a, Number b)
    {
        if (a.units < b.units)
        {
            return false;
        }
        else if (a.units > b.units)
        {
            return true;
        }
        // i counts down from units to 0 inclusive, because the decrement happens at the start of
        // the body.
        for (int i = (int)a.units + 1; i > 0; )
        {
            i--;
            if (a[(NumberUnits)i] != b[(NumberUnits)i])
            {
                if (a[(NumberUnits)i] < b[(NumberUnits)i])
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static bool operator < (Number a, Number b)
    {
        if (a.units > b.units)
        {
            return false;
        }
        else if (a.units < b.units)
        {
            return true;
        }
        for (int i = (int)a.units + 1; i > 0;)
        {
            i--;
            if (a[(NumberUnits)i] != b[(NumberUnits)i])
            {
                if (a[(NumberUnits)i] > b[(NumberUnits)i])
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Equal only with the same units and identical groups 0 to units; groups above units are not
    /// compared.
    /// </summary>
    public static bool operator == (Number a, Number b)
    {
        if (a.units != b.units)
        {
            return false;
        }
        for (int i = (int)a.units; i >= 0; --i)
        {
            if (a[(NumberUnits)i] != b[(NumberUnits)i])
            {
                return false;
            }
        }
        return true;
    }

    public static bool operator != (Number a, Number b)
    {
        if (a.units != b.units)
        {
            return true;
        }
        for (int i = (int)a.units; i >= 0; --i)
        {
            if (a[(NumberUnits)i] != b[(NumberUnits)i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Schoolbook addition by group. For 999 + 1, group 0 gives 1000, stores 0 and carries 1; the
    /// extra carry group then makes [0, 1] with units 1.
    /// </summary>
    public static Number operator +(Number a, Number b)
    {
        Number c = new Number();
        int maxUnits = 0;
        int i = 0;
        ushort carry = 0;
        maxUnits = (int)a.units >= (int)b.units ? (int)a.units : (int)b.units;
        for (; i <= maxUnits; ++i)
        {
            int aNum = (int)a.units < i ? 0 : a[(NumberUnits)i];
            ushort bNum = (int)b.units >= i ? b[(NumberUnits)i] : (ushort)0;
            // With groups up to 999, the sum is at most 999 + 999 + 1 = 1999, which fits a ushort.
            ushort num = (ushort)(aNum + bNum + carry);
            c.AddUnits((ushort)(num % 1000));
            carry = (ushort)(num / 1000);
        }
        // After the loop, i is maxUnits + 1, the index of the carry group.
        if (carry != 0)
        {
            c.AddUnits(carry);
            c.units = (NumberUnits)i;
        }
        else
        {
            c.units = (NumberUnits)maxUnits;
        }
        return c;
    }

    /// <summary>
    /// Borrowing subtraction by group. For [0, 1] - [1] (1000 - 1), group 0 gives 0 + 1000 - 1 =
    /// 999 with borrow 1, and group 1 gives 1 - 1 = 0, so the list is [999, 0].
    /// </summary>
    public static Number operator -(Number a, Number b)
    {
        if (a < b)
        {
            return Zero;
        }
        Number c = new Number();
        int i = (int)a.units;
        int j = 0;
        int borrow = 0;
        for (; j <= i; ++j)
        {
            int aNum = (int)a.units < j ? 0 : a[(NumberUnits)j];
            int bNum = (int)b.units < j ? 0 : b[(NumberUnits)j];
            int num = aNum - borrow < bNum ? aNum - borrow + 1000 - bNum : aNum - borrow - bNum;
            c.AddUnits((ushort)(num));
            borrow = aNum - borrow < bNum ? 1 : 0;
        }
        // units becomes the highest nonzero group, 0 in that example, while the higher zero groups
        // stay in the list. An all-zero difference returns Zero.
        for (int k = c.numbers.Count - 1; k >= 0; k--)
        {
            if (c[k] != 0)
            {
                c.units = (NumberUnits)k;
                return c;
            }
        }
        return Zero;
    }

    /// <summary>
    /// Negative factors give Zero. Factors of 1 or more run from the lowest group up and carry
    /// upward; smaller factors run from the top down, pushing each group's fraction into the group
    /// below.
    /// </summary>
    public static Number operator *(Number a, float b)
    {
        if (b < 0)
        {
            return Zero;
        }
        Number c = new Number();
        int i = 0;
        int maxUnits = (int)a.units;
        int carry = 0;
        if (b >= 1f)
        {
            for (; i <= maxUnits; i++)
            {
                // 上一组乘出的小数部分落到这一组（7000 * 1.5 = 10500）
                float num = a[(NumberUnits)i] * b + carry + (i < maxUnits ? (int)((decimal)(a[(NumberUnits)(i + 1)] * b) % 1 * 1000) : 0);
                c.AddUnits((ushort)(num % 1000));
                carry = (int)(num / 1000);
            }
            // Any remaining carry becomes new top groups, each raising units to its index.
            c.units = (NumberUnits)(maxUnits);
            for (; carry != 0; i++)
            {
                c.AddUnits((ushort)(carry % 1000));
                carry /= 1000;
                c.units = (NumberUnits)i;
            }
            return c;
        }
        else
        {
            // Trace for [0, 7] times 0.5: group 1 gives 3.5, stored as 3 with carry 500; group 0
            // gives 0 + 500 = 500. The list is built top first as [3, 500].
            i = maxUnits;
            for (; i >= 0; --i)
            {
                decimal num = (decimal)(a[(NumberUnits)i] * b + carry);

                if (num >= 1000)
                {
                    // A sum of 1000 or more adds its thousands to the group stored just before.
                    // While the list is still top first, that is the group one higher.
                    c[c.numbers.Count - 1] += (ushort)(num / 1000);
                    num = num % 1000;
                }
                c.AddUnits((ushort)(num));
                // The fractional part times 1000 is carried into the next lower group; the lowest
                // group's fraction is dropped.
                carry = (short)((num - (short)(num)) * 1000);
            }
            // Reversing restores lowest-first order, [500, 3] in the trace, i.e. 3.5 in the top
            // unit. units then drops past zero top groups.
            c.numbers.Reverse();
            c.units = (NumberUnits)(maxUnits);
            while (c.units > 0 && c[c.units] == 0) { c.units--; }
            return c;
        }
    }

    public static Number operator /(Number a, float b)
    {
        // Division multiplies by the reciprocal, so dividing by 4 scales by 0.25 through the
        // top-down branch.
        return a * Mathf.Pow(b, -1);
    }
}
