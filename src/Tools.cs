/*
 * Static helpers for Unix time: they return the seconds elapsed since the Unix epoch in UTC as a
 * string, a long or a float, and convert such a count back to a DateTime.
 */
using System;
using UnityEngine;

public class Tools  {


    /// <summary>
    /// 获取标准时间戳
    /// </summary>
    /// <returns></returns>
    static string GetTimeStamp()
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        // Convert.ToInt64 rounds the fractional seconds to the nearest whole second, with halves
        // going to even, rather than truncating them.
        return Convert.ToInt64(ts.TotalSeconds).ToString();
    }

    /// <summary>
    /// 获取时间戳Long
    /// </summary>
    /// <returns></returns>
    public static long GetLongTimeStamp()
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long dt = Convert.ToInt64(ts.TotalSeconds);
        return dt;
    }

    /// <summary>
    /// 获取Float 类型时间戳
    /// </summary>
    /// <returns></returns>
    public static float GetFloatTimeStamp()
    {
       
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        float dt = Convert.ToSingle(ts.TotalSeconds);
        return dt;
    }

    /// <summary>
    /// 解释时间戳
    /// </summary>
    /// <returns></returns>
    public static DateTime dtVal2Bcd(long dtVal)
    {
        // The result has DateTimeKind.Unspecified, even though the other methods count seconds
        // from UTC.
        DateTime result = new DateTime(1970, 1, 1);
        result = result.AddSeconds(dtVal);
        return result;
    }


}
