/*
 * Normalizes and checks owner codes of the form ID-subcode, where both parts are upper-case
 * letters or digits, and extracts the ID part.
 */
using System;
using System.Text.RegularExpressions;

namespace lorrevia.com
{
    //オーナーコード：ID-サブコード（英数字）
    public static class Code_OwnerCD
    {
        public enum CheckResultCode
        {
            CodeIsOK,
            CodeIsEmpty,
            CodeIsInvalid
        }

        private const string c_Pattern = "^[A-Z0-9]+-[A-Z0-9]+$";

        //正規化（前後の空白除去、大文字）して判定
        public static CheckResultCode Check_All(string inCD, out string outCD)
        {
            outCD = String.Empty;
            if (String.IsNullOrWhiteSpace(inCD)) { return CheckResultCode.CodeIsEmpty; }

            // outCD keeps the normalized code even if the pattern then fails; " owner01-web "
            // becomes "OWNER01-WEB" and passes.
            outCD = inCD.Trim().ToUpperInvariant();
            if (!Regex.IsMatch(outCD, c_Pattern)) { return CheckResultCode.CodeIsInvalid; }
            return CheckResultCode.CodeIsOK;
        }

        //オーナーID（ハイフンの前）
        public static string GetID(string inCD)
        {
            // Takes the text before the first hyphen; "BRIDGE-SYSTEM" gives "BRIDGE", and input
            // without a hyphen comes back whole.
            return inCD.Split('-')[0];
        }
    }
}
