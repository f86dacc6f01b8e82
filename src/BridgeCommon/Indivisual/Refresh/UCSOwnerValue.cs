/*
 * Parses one stored owner line of the form code, notification limit, heartbeat minutes into a
 * validated value. The code must pass Check_All and is kept in normalized form. Each number falls
 * back to an INISystemValues setting when it is missing or empty; otherwise it must be an integer
 * of at least 2. Example: a valid code followed by 5 gives a limit of 5 and the default heartbeat,
 * while a 1 in either number position throws.
 */
using lorrevia.com.UCS.Central;
using System;

namespace lorrevia.com.Bridge.Common
{
    public class UCSOwnerValue
    {
        public string OwnerCD { get; internal set; }
        public int MaximumNotificationPerMinutes { get; internal set; }
        public int MinimumHeartBeatWatchMunutes { get; internal set; }
        internal UCSOwnerValue(string inCSVString)
        {
            //パース
            CSV aParams = new CSV(inCSVString, CSV.StringStyle.BothEnds_DoubleQuote);

            //コード判定、正規化
            this.OwnerCD = doGetOwnerCD(aParams);

            //パース
            this.MaximumNotificationPerMinutes = this.doGetInt("MaximumNotificationPerMinutes", aParams, 1, INISystemValues.INIInstance.SkipMessage_MaximumCountPerMinutes);
            // Both defaults are evaluated before doGetInt runs, so every construction reads
            // INISystemValues.INIInstance even when the line supplies both values.
            this.MinimumHeartBeatWatchMunutes = this.doGetInt("MinimumHeartBeatWatchMunutes", aParams, 2, INISystemValues.INIInstance.Node_HeartBeatWatchMinimumMinutes);
        }
        private string doGetOwnerCD(CSV inCSV)
        {
            if (inCSV.Items.Length == 0) { throw new UserException("RefreshValues Error/UCSOwnerValues[Invalid ItemLength]"); }

            string aOwnerCD = inCSV[0];
            string aNormalizedOwnerCD;
            if (Code_OwnerCD.Check_All(aOwnerCD, out aNormalizedOwnerCD) != Code_OwnerCD.CheckResultCode.CodeIsOK)
            {
                throw new UserException("RefreshValues Error/UCSOwnerValues[Invalid OwnerCD]" + aOwnerCD);//ERR
            }
            return aNormalizedOwnerCD;
        }
        private int doGetInt(string inTitle, CSV inCSV, int inIndex, int inDefault)
        {
            if (inCSV.Items.Length <= inIndex) { return inDefault; }

            string aString = inCSV[inIndex];
            if (String.IsNullOrEmpty(aString)) { return inDefault; }

            int aInt;
            if (!int.TryParse(aString, out aInt))
            {
                throw new UserException("RefreshValues Error/UCSOwnerValues[Invalid " + inTitle + "]" + aString);
            }

            // Defaults skip this lower bound; only values taken from the line are checked.
            if (aInt < 2) { throw new UserException("RefreshValues Error/UCSOwnerValues[Invalid " + inTitle + "]" + aString); }

            return aInt;
        }
    }
}
