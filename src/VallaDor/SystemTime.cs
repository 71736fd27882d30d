/*
 * Sets the operating system clock through the Windows kernel32 SetSystemTime function by copying a
 * DateTime's parts into the SYSTEMTIME layout it expects, so it can only work where kernel32.dll
 * exists.
 */
using System;
using System.Runtime.InteropServices;

namespace VallaDor
{
    public class SystemTime
    {
        /// <summary>
        /// These eight ushort fields, in this order, mirror the native SYSTEMTIME passed by
        /// reference, so the order must not change.
        /// </summary>
        private struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        protected SystemTime() { }

        [DllImport("kernel32.dll")]
        private static extern void GetSystemTime(ref SYSTEMTIME lpSystemTime);

        [DllImport("kernel32.dll")]
        private static extern uint SetSystemTime(ref SYSTEMTIME lpSystemTime);

        /// <summary>
        /// The DateTime's parts are copied unchanged, with no time zone conversion; the native
        /// result is returned as is, nonzero on success.
        /// </summary>
        public static uint SetSystemTime(DateTime time)
        {
            SYSTEMTIME sysTime = new SYSTEMTIME();
            sysTime.wYear = (ushort)time.Year;
            sysTime.wMonth = (ushort)time.Month;
            sysTime.wDayOfWeek = (ushort)time.DayOfWeek;
            sysTime.wDay = (ushort)time.Day;
            sysTime.wHour = (ushort)time.Hour;
            sysTime.wMinute = (ushort)time.Minute;
            sysTime.wSecond = (ushort)time.Second;
            sysTime.wMilliseconds = (ushort)time.Millisecond;

            return SystemTime.SetSystemTime(ref sysTime);
        }
    }
}
