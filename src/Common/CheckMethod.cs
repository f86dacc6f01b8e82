/*
 * Wraps Regex.IsMatch; unless the pattern has ^ or $, a match anywhere in the input counts.
 */
using System.Text.RegularExpressions;

namespace lorrevia.com
{
    public static class CheckMethod
    {
        //正規表現に一致するか
        public static bool RegularExpression(string inInput, string inPattern, bool inIgnoreCase)
        {
            return Regex.IsMatch(inInput, inPattern, inIgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
        }
    }
}
