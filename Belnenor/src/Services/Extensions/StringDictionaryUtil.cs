/*
 * Converts between a string dictionary and a flat text form such as "a=1;b=2", in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belnenor.Services.Extensions
{
    public static class StringDictionaryUtil
    {
        public static string ToStringDictionary(this Dictionary<string, string> dict)
        {
            // Pairs are written as-is, so the text parses back the same only when no key or value
            // contains ';' or '='.
            return string.Join(";", dict.Select(x => x.Key + "=" + x.Value).ToArray());
        }

        public static Dictionary<string, string> ToStringDictionary(this string source)
        {
            var dict = new Dictionary<string, string>();
            foreach (string rec in source.Split(';').ToList())
            {
                string[] data = rec.Split('=');
                // Segments that do not split into exactly two parts are skipped, such as an empty
                // segment or "a=b=c". A repeated key makes Add throw.
                if (data.Length == 2)
                {
                    string key = data[0];
                    string value = data[1];
                    dict.Add(key, value);
                }
            }
            return dict;
        }
    }
}
