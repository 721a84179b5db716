/*
 * Number helpers: rounding up to a number of decimal places, shuffling a list in place, formatting
 * large values with a suffix, and building a Color from 0–255 components.
 */
using UnityEngine;
using System.Collections.Generic;

public static class MyUtils
{
    /// <summary>
    /// Rounds toward positive infinity. For example, RoundUp(1.231, 2) turns 123.1 into 124 and
    /// then divides by 100, giving 1.24. The product is first rounded to 9 places, so 1.1 * 100,
    /// which is slightly above 110 in binary, stays 110.
    /// </summary>
    public static double RoundUp(double input, int places)
    {
        double multiplier = System.Math.Pow(10, places);
        return System.Math.Ceiling(System.Math.Round(input * multiplier, 9)) / multiplier;
    }

    public static void Shuffle<T>(this IList<T> ts)
    {
        var count = ts.Count;
        var last = count - 1;
        // Each position swaps with a random one from itself to the end. The integer Random.Range
        // excludes count, so r always stays in range.
        for (var i = 0; i < last; ++i)
        {
            var r = UnityEngine.Random.Range(i, count);
            var tmp = ts[i];
            ts[i] = ts[r];
            ts[r] = tmp;
        }
    }

    public static string toString(double value)
    {
        // Casting to ulong drops the fraction, so 1234.9 is formatted as 1234.
        value = (ulong)value;

        string s = value.ToString();

        if (value >= 1000 && value < 1000000)
        {
            // For example, 1234 becomes 1.234, rounds up to 1.24, and is shown as "1.24K".
            s = RoundUp(value / 1000, 2) + "K";
        }
        else if (value >= 1000000 && value < 1000000000)
        {
            s = RoundUp(value / 1000000, 2) + "M";
        }
        else if (value >= 1000000000 && value < 1000000000000)
        {
            s = RoundUp(value / 1000000000, 2) + "B";
        }
        else if (value >= 1000000000000 && value < 1000000000000000)
        {
            s = RoundUp(value / 1000000000000, 2) + "T";
        }
        else if (value >= 1000000000000000)
        {
            // Values of 1e15 and above keep the plain number string and log an error.
            Debug.LogError("Out of Processing Power");
        }

        return s;
    }

    public static Color getColor(float r, float g, float b, float a)
    {
        // A zero component is treated as 1 before it is divided by 255.
        if (r == 0)
        {
            r = 1;
        }
        if (g == 0)
        {
            g = 1;
        }
        if (b == 0)
        {
            b = 1;
        }
        if (a == 0)
        {
            a = 1;
        }

        float red = r / 255;
        float green = g / 255;
        float blue = b / 255;
        float alpha = a / 255;

        return new Color(red, green, blue, alpha);
    }
}
