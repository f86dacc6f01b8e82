/*
 * Parses enum text but rejects numbers that parse yet match no defined member, such as "99".
 */
using System;

namespace lorrevia.com
{
    public static class EnumMethod
    {
        //定義されている名前か数値のみ
        public static bool TryParse<T>(string inValue, bool inIgnoreCase, out T outValue) where T : struct, Enum
        {
            return Enum.TryParse<T>(inValue, inIgnoreCase, out outValue) && Enum.IsDefined(outValue);
        }
    }
}
