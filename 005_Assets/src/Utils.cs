using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Small time and object helpers shared by the game's views and services.
/// </summary>
public static class Utils
{
    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Seconds from 1970-01-01 UTC; a local time is converted to UTC first.
    /// </summary>
    public static double TotalUtcSeconds(DateTime time)
    {
        var utc = time.Kind == DateTimeKind.Local ? time.ToUniversalTime() : time;
        return (utc - UnixEpoch).TotalSeconds;
    }

    /// <summary>
    /// Timer text: "hh:mm:ss", with the days in front when there are any ("2d 03:04:05"). A
    /// negative span shows as zero.
    /// </summary>
    public static string GetSpanString(TimeSpan span)
    {
        if (span < TimeSpan.Zero)
        {
            span = TimeSpan.Zero;
        }
        return span.Days > 0 ? span.ToString(@"d\d\ hh\:mm\:ss") : span.ToString(@"hh\:mm\:ss");
    }

    /// <summary>
    /// Destroys at the end of the frame while the game runs, at once in the editor.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj == null)
        {
            return;
        }
        if (Application.isPlaying)
        {
            Object.Destroy(obj);
        }
        else
        {
            Object.DestroyImmediate(obj);
        }
    }
}
