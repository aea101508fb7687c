/*
 * Holds shared number constants, a colour table and formatting helpers. DoubleConvert shortens
 * large values into a number plus a suffix from HeSo, and the two FormatTime methods turn a
 * TimeSpan into clock text.
 */
using UnityEngine;
using System;

public class Util
{ 

    /// <summary>
    /// Powers of 1000: the constant named by HeSo[n] equals 10^(3n), so K is HeSo[1] and ZZ is
    /// HeSo[30].
    /// </summary>
    public static double K = Math.Pow(10, 3);
    public static double M = Math.Pow(10, 6);
    public static double B = Math.Pow(10, 9);
    public static double T = Math.Pow(10, 12);
    public static double AA = Math.Pow(10, 15);
    public static double BB = Math.Pow(10, 18);
    public static double CC = Math.Pow(10, 21);
    public static double DD = Math.Pow(10, 24);
    public static double EE = Math.Pow(10, 27);
    public static double FF = Math.Pow(10, 30);
    public static double GG = Math.Pow(10, 33);
    public static double HH = Math.Pow(10, 36);
    public static double II = Math.Pow(10, 39);
    public static double JJ = Math.Pow(10, 42);
    public static double KK = Math.Pow(10, 45);
    public static double LL = Math.Pow(10, 48);
    public static double MM = Math.Pow(10, 51);
    public static double NN = Math.Pow(10, 54);
    public static double OO = Math.Pow(10, 57);
    public static double PP = Math.Pow(10, 60);
    public static double QQ = Math.Pow(10, 63);
    public static double RR = Math.Pow(10, 66);
    public static double SS = Math.Pow(10, 69);
    public static double TT = Math.Pow(10, 72);
    public static double UU = Math.Pow(10, 75);
    public static double VV = Math.Pow(10, 78);
    public static double WW = Math.Pow(10, 81);
    public static double XX = Math.Pow(10, 84);
    public static double YY = Math.Pow(10, 87);
    public static double ZZ = Math.Pow(10, 90);

    public static Color[] Color_Code = { new Color(1, 1, 1, 1.0f), new Color(0, 1, 0, 1.0f), new Color(0, 1, 1, 1.0f), new Color(1, 0, 0.5019608f, 1.0f), new Color(1, 0.64705884f, 0, 1.0f) };
    
    static string[] HeSo = { string.Empty,"K", "M", "B", "T", "AA", "BB", "CC", "DD","EE","FF","GG","HH","II","JJ","KK","LL","MM","NN","OO","PP","QQ","RR","SS","TT","UU","VV","WW","XX","YY", "ZZ" };

    public static string  DoubleConvert(double doublePrams, int heso)
	{
		int BieuThucA = 0;
        // Each division by 1000 moves up one suffix: 12,900 becomes 12.9 after one step, giving
        // "12.9K" with heso 2. Values under 1000, including negatives, skip the loop.
        while (doublePrams >= 1000)
		{
			doublePrams /= 1000;
			BieuThucA++;
		}
        if (BieuThucA < 30)
        {
            if (BieuThucA == 0)
            {
                // With no suffix the value is rounded to a whole number, so 999.6 shows as 1000.
                heso = 0;
            }
            return Math.Round(doublePrams, heso) + HeSo[BieuThucA];
        }
        else
        {
            // From 30 steps on, the output switches to exponent form, so 10^90 gives "1E+90".
            return Math.Round(doublePrams, heso) + "E+" + (BieuThucA * 3);
        }


    }

    public static string FormatTime(TimeSpan time)
    {
        // hh is only the hours component, so whole days are dropped: 1 day 2 hours shows as
        // 02:00:00.
        return string.Format("{0:hh\\:mm\\:ss}", time);
    }

    public static string FormatTime2(TimeSpan time)
    {
        // Only the minutes and seconds components appear, so 1 h 5 min 3 s shows as 05:03.
        return string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
    }

}
