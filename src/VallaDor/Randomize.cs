/*
 * Shared random numbers for the data classes: a double in [0, 1) and an int in [min, max).
 */
using System;

namespace VallaDor
{
    public static class Randomize
    {
        static readonly Random m_random = new Random();

        public static double RandomDouble()
        {
            lock (m_random) return m_random.NextDouble();
        }

        public static int RandomRange(int min, int max)
        {
            lock (m_random) return m_random.Next(min, max);
        }
    }
}
