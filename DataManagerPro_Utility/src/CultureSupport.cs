/*
 * Converts a date string using a caller-supplied format. When the short date pattern is dd/MMM/yy
 * (any case), the month token is first swapped through a shared lookup table. That table sits in a
 * static property whose setter locks but whose getter does not. It must hold the month token
 * before such a parse, or the dictionary lookup throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;


namespace DataManagerPro_Utility
{
    public static class CultureSupport
    {
        private static System.Collections.Generic.Dictionary<string, string> _globalMonthsList;
        public static System.Collections.Generic.Dictionary<string, string> GlobalMonthsList
        {
            get { return CultureSupport._globalMonthsList; }
            set { lock (CultureSupport.Locker) { CultureSupport._globalMonthsList = value; } }
        }
        private static readonly object Locker = new object();

        /// <summary>
        /// This method is to help you convert the date in pattern "dd/MMM/yy" to a date time format 
        /// irrespective of your culture
        /// </summary>
        public static DateTime ParseDateTimeIrrespectiveToCulture(string dateTime, DateTimeFormatInfo formatInfo)
        {
            if (string.Compare(formatInfo.ShortDatePattern, "dd/MMM/yy", StringComparison.OrdinalIgnoreCase) == 0)
            {
                var enCulture = new CultureInfo("en-GB");
                string[] splitString = dateTime.Split('/');
                // For "05/Jan/21" the middle part "Jan" is replaced wherever it occurs by its
                // mapped value, and the result is parsed under en-GB rules.
                var dateTimeParsed = DateTime.Parse(dateTime.Replace(splitString[1], CultureSupport.GlobalMonthsList[splitString[1]]),
                    enCulture);

                return Convert.ToDateTime(dateTimeParsed, formatInfo);
            }
            return Convert.ToDateTime(dateTime, formatInfo);
        }
    } 
}
