/*
 * Parses one Server_Service_AutoStart line into a regular expression and an AutoStartFuncCode. It
 * throws a UserException quoting the whole line when the line does not split into exactly two
 * items, or when the second item does not parse as a code.
 */
using System;

namespace lorrevia.com.Bridge.Common
{
    public class AutoStartMember
    {
        /// <summary>
        /// Backing field for AutoStartFunc, so the parsed value can be passed by out to
        /// EnumMethod.TryParse.
        /// </summary>
        private AutoStartFuncCode m_AutoStartFunc;


        //=========================================================
        //初期設定内容
        //---------------------------------------------------------
        public string RegularExpression { get; private set; }
        public AutoStartFuncCode AutoStartFunc 
        {
            get { return this.m_AutoStartFunc; }
        }

        public AutoStartMember(string inCSVString)
        {

            CSV aCSV = new CSV(inCSVString, CSV.StringStyle.BothEnds_DoubleQuote);
            if (aCSV.Items.Length != 2) { throw new UserException("Invalid Server_Service_AutoStart(Length):" + inCSVString); }

            this.RegularExpression = aCSV[0];
            if (!EnumMethod.TryParse<AutoStartFuncCode>(aCSV[1], true, out this.m_AutoStartFunc))
            { throw new UserException("Invalid Server_Service_AutoStart(Func):" + inCSVString); }
            
        }

    }
}
