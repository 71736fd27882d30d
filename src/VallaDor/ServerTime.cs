/*
 * Shifts the local clock by a stored offset; SetTime derives that offset as the given time minus
 * the local time now, and GetTime adds it back.
 */
using System;

namespace VallaDor
{
    public class ServerTime
    {
        protected static TimeSpan m_differTime = TimeSpan.Zero;

        public static DateTime GetTime() { return DateTime.Now + m_differTime; }
        public static void SetDifferTime( TimeSpan differTime ) { m_differTime = differTime; }
        public static void SetTime( DateTime time ) { m_differTime = time - DateTime.Now; }
    }
}
