/*
 * Wraps a DateTime labeled as UTC and converts it to and from the fixed 14-digit text used for
 * stored values.
 */
using System;
using System.Globalization;

namespace lorrevia.com
{
    //UTCの日時
    public class UTCDateTime
    {
        private const string c_SaveFormat = "yyyyMMddHHmmss";

        public DateTime DateTime { get; private set; }

        private UTCDateTime(DateTime inDateTime)
        {
            // SpecifyKind only relabels the value as UTC and does not shift the clock time, so the
            // value passed in must already be UTC.
            this.DateTime = DateTime.SpecifyKind(inDateTime, DateTimeKind.Utc);
        }

        public static UTCDateTime NowDateTime
        {
            get { return new UTCDateTime(DateTime.UtcNow); }
        }
        public static UTCDateTime MinDateTime
        {
            get { return new UTCDateTime(DateTime.MinValue); }
        }
        public static UTCDateTime MaxDateTime
        {
            get { return new UTCDateTime(DateTime.MaxValue); }
        }

        //保存形式（yyyyMMddHHmmss）
        public string SaveDateTime
        {
            // Seconds are the finest unit kept, so saving and reparsing drops any fraction of a
            // second.
            get { return this.DateTime.ToString(c_SaveFormat, CultureInfo.InvariantCulture); }
        }
        public static bool TryParse(string inSaveDateTime, out UTCDateTime outUTCDateTime)
        {
            DateTime aDateTime;
            outUTCDateTime = null;
            // Only the exact 14-digit layout parses; on failure outUTCDateTime stays null.
            if (!DateTime.TryParseExact(inSaveDateTime, c_SaveFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out aDateTime)) { return false; }
            outUTCDateTime = new UTCDateTime(aDateTime);
            return true;
        }
    }
}
