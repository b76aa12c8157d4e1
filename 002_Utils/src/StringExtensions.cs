/*
 * Splits a string at any of the given delimiter characters, keeping double-quoted stretches whole;
 * quote marks are dropped and empty tokens never appear.
 */
using System.Linq;

namespace Utils
{
    public static class StringExtensions
    {
        public static string[] SplitSmart(this string s, string delimeters)
        {
            bool containsQuote = false;
            string newString = "";
            System.Collections.Generic.List<string> splitedString = new System.Collections.Generic.List<string>();

            for (int i = 0; i < s.Length; ++i)
            {
                bool stringComplete = true;
                if (s[i] == '"')
                {
                    // Only a closing quote ends a token; with space as the delimiter, ab"c d"
                    // yields the single token abc d.
                    stringComplete = containsQuote;
                    containsQuote = !containsQuote;
                }
                else
                {
                    if (delimeters.Contains(s[i]) && !containsQuote)
                        stringComplete = true;
                    else
                    {
                        newString += s[i];
                        // The last character ends the token, so trailing text and an unclosed
                        // quote's text are kept.
                        stringComplete = i == s.Length - 1;
                    }
                }

                if (stringComplete && newString.Length > 0)
                {
                    splitedString.Add(newString);
                    newString = "";
                }
            }

            return splitedString.ToArray();
        }
    }
}
