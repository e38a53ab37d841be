/*
 * Parses a date string with Convert.ToDateTime, which uses the current culture.
 */
using System;

namespace SSBall {
    public class Utility
    {
        public static DateTime ToDateTime(string date) 
        {
            return Convert.ToDateTime(date);
        }
    }
}
