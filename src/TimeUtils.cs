using System;
using System.Collections.Generic;

public static class TimeUtils
{
    private static readonly string[] Units = { "d", "h", "m", "s" };

    /// <summary>
    /// The duration from its largest unit down, at most maxUnits units, e.g. "2d 5h".
    /// </summary>
    public static string GetDurationText(TimeSpan duration, int maxUnits)
    {
        int[] values = { duration.Days, duration.Hours, duration.Minutes, duration.Seconds };
        int first = 0;
        while (first < values.Length - 1 && values[first] == 0)
        {
            first++;
        }
        List<string> parts = new List<string>();
        for (int i = first; i < values.Length && parts.Count < maxUnits; i++)
        {
            parts.Add(values[i] + Units[i]);
        }
        return string.Join(" ", parts);
    }
}
