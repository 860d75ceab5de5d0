/*
 * Helpers that turn MMYYYY filing-period strings into display text or a financial-year range, and
 * that test whether text parses as a date.
 */
using System;
using System.Globalization;

namespace EvviTo.Core
{
    public static class Shared
    {
        public static string PeriodToString(string Period)
        {
            if (String.IsNullOrEmpty(Period))
                return "";

            // Expects at least six characters: a two-digit month, then a four-digit year. "04"
            // followed by year Y gives "Apr Y" under an English culture, and shorter or
            // non-numeric input throws.
            int monthNumber = Convert.ToInt32(Period.ToString().Substring(0, 2));
            return CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(monthNumber) + " " + Period.ToString().Substring(2, 4);
        }
        public static string GetFYFromFilingPeriod(string FilingPeriod)
        {
            string FYRange = "";
            if (!String.IsNullOrEmpty(FilingPeriod))
            {
                // Months 01 to 03 map to the range that ends in the given year, and all other
                // months to the range that starts in it. For year Y, "02" gives "(Y-1)-Y" and "04"
                // gives "Y-(Y+1)".
                if (FilingPeriod.StartsWith("01") || FilingPeriod.StartsWith("02") || FilingPeriod.StartsWith("03"))
                {
                    FYRange = String.Format("{0}-{1}", Convert.ToInt32(FilingPeriod.Substring(2)) - 1, Convert.ToInt32(FilingPeriod.Substring(2)));
                }
                else
                {
                    FYRange = String.Format("{0}-{1}", Convert.ToInt32(FilingPeriod.Substring(2)), Convert.ToInt32(FilingPeriod.Substring(2)) + 1);
                }
            }

            return FYRange;
        }

        public static  bool CheckDate(String date)
        {
            try
            {

                // Parses with the current culture; null, empty or unparsable text throws inside
                // the try, and the method returns false.
                DateTime dt = DateTime.Parse(date);

                return true;

            }
            catch
            {

                return false;

            }
        }
    }
}
