using System;
using System.Threading;

namespace MILEDEX.DateTimeFix2016
{
    /// <summary>
    /// Fixes DateTime.Now to prevent reading issues while the clock changes.
    /// </summary>
    /// <example>
    /// If you read DateTime.Now while the clock is changing from 00:00:59 to 00:01:00,
    /// you may sometimes get back the sync start time of 00:00:00 - even though the second was 59
    /// right before you read it.  This causes errors in things like time intervals.
    /// 
    /// The solution is to read DateTime.Now and if it says time is 00:00:00 (i.e. the next second)
    /// wait until the system actually has that second to return.
    /// </example>
    public class DateTimeFix
    {
            /// <summary>
            /// The last time this function returned a valid time.
            /// </summary>
            static DateTime lastOkTime = DateTime.MinValue;


            /// <summary>
            /// Lock object so you dont lockup yourself in case a thread sleeps
            /// </summary>
            static object syncObject = new Object();

            /// <summary>
            /// Gets the current date and time of day.
            /// </summary>
            public static DateTime Now
            {
                // Serialized by syncObject, so a caller that lands on second zero holds the lock
                // while it sleeps, and other callers block until it returns.
                get
                {
                    lock (syncObject)
                    {
                        DateTime now = DateTime.Now;

                        // Any reading off second zero is accepted and becomes the new base date
                        // for later second-zero readings.
                        if (now.Second != 0)
                        {
                            lastOkTime = now;
                            return now;
                        }

                        // first call fell in the time sync hole, so show the machine it
                        // can move on and wait until it's done.
                        if (lastOkTime == DateTime.MinValue)
                        {
                            // Polls every 100 ms, so a first call at second zero blocks for up to
                            // about one second.
                            while (now.Second == 0)
                            {
                                Thread.Sleep(100);
                                now = DateTime.Now;
                            }
                            lastOkTime = now;
                            return now;
                        }

                        // if the new time is on the same day as the last known date time,
                        // there is no point waiting, so just manufacture a time based on
                        // the last known date and the new time.
                        if (lastOkTime.Day == now.Day && lastOkTime.Month == now.Month)
                        {
                            // Only day and month are compared, not year, so a lastOkTime from the
                            // same day of a different year also passes. The result keeps
                            // lastOkTime's date and does not update lastOkTime.
                            return lastOkTime.Date.Add(now.TimeOfDay);
                        }

                        // other calls just wait the sync time out.
                        while (now.Second == 0)
                        {
                            Thread.Sleep(100);
                            now = DateTime.Now;
                        }
                        // This path returns without updating lastOkTime.
                        return now;

                    }
                }
            }
        }
}
