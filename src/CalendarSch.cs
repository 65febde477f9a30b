/*
 * Schedules TimeScheduler callbacks at a fixed second of the day, either daily or weekly, using
 * the local clock shifted by GameConnection's ServerTimeDelta milliseconds. Each method works out
 * the seconds until the next occurrence and stores them in the node's Delay with DelayCall set;
 * bOnce sets Repeat to 1.
 */
using Network;
using System;
using UnityEngine;

public class CalendarSch {

    public static TimeScheduleNode WhenDay(int offset, Action<TimeScheduleNode, float> _cb, bool bOnce = false)
    {
        DateTime now = DateTime.Now.AddMilliseconds(-GameConnection.Instance().ServerTimeDelta);
        DateTime today = new DateTime(now.Year, now.Month, now.Day);
        // offset is seconds after midnight, and being exactly at or past it rolls to tomorrow:
        // offset 3600 at 02:00 gives a delay of 82800 seconds.
        int addtodays = (now - today).TotalSeconds < offset ? 0 : 1;

        TimeSpan nowTimeSpan = new TimeSpan(now.Ticks);
        DateTime nextTime = today.AddDays(addtodays);
        nextTime = nextTime.AddSeconds(offset);
        TimeSpan nexttimeSpan = new TimeSpan(nextTime.Ticks);

        var node = TimeScheduler.Schedule(_cb, 86400, 0);
        node.Delay = (int)Math.Ceiling(nexttimeSpan.Subtract(nowTimeSpan).TotalSeconds);
        node.DelayCall = true;
        if (bOnce)
            node.Repeat = 1;
        return node;
    }

    public static TimeScheduleNode WhenWeak(int weak, int offset, Action<TimeScheduleNode, float> _cb, bool bOnce = false)
    {
        DateTime now = DateTime.Now.AddMilliseconds(-GameConnection.Instance().ServerTimeDelta);
        DateTime today = new DateTime(now.Year, now.Month, now.Day);
        int weekday = (int)today.DayOfWeek;
        int addtodays = 0;
        if (weekday < weak)
        {
            addtodays = weak - weekday;
        }
        else
        {
            // weak uses DayOfWeek numbering, where 0 is Sunday, and an equal or earlier weak wraps
            // into next week: Friday (5) to Monday (1) is 7-5+1 = 3 days.
            addtodays = 7 - weekday + weak;
        }

        if (weekday == weak)
        {
            // On the target weekday itself, a time before offset fires today instead of 7 days
            // later.
            if ((now - today).TotalSeconds < offset)
            {
                addtodays = 0;
            }
        }
        TimeSpan nowTimeSpan = new TimeSpan(now.Ticks);
        DateTime nextTime = today.AddDays(addtodays);
        nextTime = nextTime.AddSeconds(offset);
        TimeSpan nexttimeSpan = new TimeSpan(nextTime.Ticks);

        var node = TimeScheduler.Schedule(_cb, 86400 * 7, 0);
        node.Delay = (int)Math.Ceiling(nexttimeSpan.Subtract(nowTimeSpan).TotalSeconds);
        node.DelayCall = true;
        if (bOnce)
            node.Repeat = 1;
        return node;
    }
}
