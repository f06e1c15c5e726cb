using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs timed actions of the chat library from the pumping behaviour's FixedUpdate (onTimer).
/// Timers go by the game clock (Time.time).
/// </summary>
public class TimerCenter
{
    private class TimerEntry
    {
        public float interval;

        public float due;

        public System.Action action;
    }

    public static TimerCenter timerCenter = new TimerCenter();

    private List<TimerEntry> timers = new List<TimerEntry>();

    /// <summary>
    /// Takes the frame step; the timers go by the game clock and do not need it.
    /// </summary>
    public void init(float step)
    {
    }

    /// <summary>
    /// Runs action every interval seconds, the first time one interval from now; returns the
    /// handle that remove takes.
    /// </summary>
    public object add(float interval, System.Action action)
    {
        TimerEntry entry = new TimerEntry();
        entry.interval = interval;
        entry.due = Time.time + interval;
        entry.action = action;
        this.timers.Add(entry);
        return entry;
    }

    public void remove(object handle)
    {
        this.timers.Remove(handle as TimerEntry);
    }

    public void onTimer()
    {
        float now = Time.time;
        foreach (TimerEntry entry in this.timers.ToArray())
        {
            if (now >= entry.due && this.timers.Contains(entry))
            {
                entry.due = now + entry.interval;
                entry.action();
            }
        }
    }

    /// <summary>
    /// Drops every timer.
    /// </summary>
    public void Dispose()
    {
        this.timers.Clear();
    }
}
