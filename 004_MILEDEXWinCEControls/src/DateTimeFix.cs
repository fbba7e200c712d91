/*
 * Returns the current time while treating any reading whose seconds are zero as suspect; such
 * readings are either polled again every 100 ms or rebuilt from the date of the last good reading,
 * which is kept in a lock-guarded static.
 */
using System;

namespace MILEDEX.WinCEControls {
    public sealed class DateTimeFix {

        /// <summary>
        /// Last reading with nonzero seconds; MinValue means none seen yet.
        /// </summary>
        private static DateTime lastOkTime = DateTime.MinValue; // til devices med seconds=0 bug
        private static object syncObject = new object();

        public static DateTime Now {
            get {
                lock (syncObject) {
                    DateTime now = DateTime.Now;

                    if (now.Second != 0) { // normal device
                        lastOkTime = now;
                        return now;
                    }

                    // Without a good reading there is no date to borrow, so this blocks until the
                    // seconds leave zero.
                    if (lastOkTime == DateTime.MinValue) { // wait for correct time
                        do {
                            System.Threading.Thread.Sleep(100);
                            now = DateTime.Now;
                        } while (now.Second == 0);
                        
                        lastOkTime = now;
                        return now;

                    }
                    else if (now.Month != lastOkTime.Month || now.Day != lastOkTime.Day)
                        while (now.Second == 0) { System.Threading.Thread.Sleep(100); now = DateTime.Now; }

                    else
                        return lastOkTime.Date.Add(now.TimeOfDay);

                    // Reached only after the day-change wait; when month and day match, the date
                    // comes from lastOkTime instead.
                    return now; // = normal

                }
            }
        }
    }
}
