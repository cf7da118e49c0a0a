/*
 * Turns an "h:m:s" string into words, using the singular hour keyword when hours equal 1 and
 * skipping zero or unparsable parts. Example with "hour", "hours", "min", "sec": "01:05:00" gives
 * "1 hour 5 min " with a trailing space.
 */
using System;

namespace Belnenor.Core
{
    public static class StringExtension
    {
        public static string TransformTimeToHumanString(this string time, string hourKeyWord, string hoursKeyWord, string minKeyWord, string secKeyWord)
        {
            var split = time.Split(new string[]{":"}, StringSplitOptions.None);
            time = string.Empty;
            string[] units = { hoursKeyWord, minKeyWord, secKeyWord };

            // Parts pair with units from the left, so "05:30" reads as 5 hours 30 min, and any
            // part after the third is ignored.
            for (int li = 0, ui = 0; li < split.Length && ui < units.Length; li++, ui++)
            {
                int amount = 0;
                Int32.TryParse(split[li], out amount);

                if (ui == 0 && amount == 1)
                {
                    units[ui] = hourKeyWord;                                        
                }

                if (amount > 0)
                {
                    time += amount + " " + units[ui] + " ";
                }
            }

            return time;
        }
    }
}
