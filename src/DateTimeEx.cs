/*
 * Unix-epoch timestamps from the current UTC time, in whole seconds or milliseconds, truncated by
 * integer division.
 */
using System;

public static class DateTimeEx
{
    public static int Since1970Seconds()
    {
        var date = DateTime.Now;
        date = date.ToUniversalTime();
        // Ticks are 100 ns, so there are 10,000,000 per second.
        return (int)((date.Ticks - new System.DateTime(1970, 1, 1).Ticks) / 10000000);  //计算时间戳
    }

    public static long Since1970MilSeconds()
    {
        var date = DateTime.Now;
        date = date.ToUniversalTime();
        return ((date.Ticks - new System.DateTime(1970, 1, 1).Ticks) / 10000);  //计算毫秒
    }

}
