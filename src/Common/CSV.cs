/*
 * Holds one comma-separated line as a string array. The array is either a fixed count of blank
 * items or parsed from text with quote handling, and Plain joins the items back with commas.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace lorrevia.com
{
    //カンマ区切りの1行
    public class CSV
    {
        public enum StringStyle
        {
            BothEnds_DoubleQuote
        }

        public string[] Items { get; private set; }

        public CSV(int inCount)
        {
            this.Items = new string[inCount];
            // Every item starts as an empty string, not null.
            Array.Fill(this.Items, String.Empty);
        }

        //両端のダブルクォートは外す、中のカンマは区切らない、中の""は"
        public CSV(string inCSVString, StringStyle inStringStyle)
        {
            List<string> aItems = new List<string>();
            StringBuilder aItem = new StringBuilder();
            bool aInQuote = false;
            for (int i = 0; i < inCSVString.Length; i++)
            {
                char aChar = inCSVString[i];
                if (aInQuote)
                {
                    if (aChar != '"') { aItem.Append(aChar); }
                    else if (i + 1 < inCSVString.Length && inCSVString[i + 1] == '"') { aItem.Append('"'); i++; }
                    else { aInQuote = false; }
                }
                else if (aChar == '"' && aItem.Length == 0) { aInQuote = true; }
                else if (aChar == ',') { aItems.Add(aItem.ToString()); aItem.Clear(); }
                else { aItem.Append(aChar); }
            }
            // The last item is added after the loop, so empty input gives one empty item and a
            // trailing comma gives a trailing empty item. Example: "a,b",c yields a,b and c.
            aItems.Add(aItem.ToString());
            this.Items = aItems.ToArray();
        }

        public string this[int inIndex]
        {
            get { return this.Items[inIndex]; }
            set { this.Items[inIndex] = value; }
        }

        public string Plain
        {
            // Items are joined as they are, with no quotes added.
            get { return String.Join(",", this.Items); }
        }
    }
}
