/*
 * One named setting with a list of string values. The getters read the first value as an int,
 * string, bool or UTC time. They write the given default into the record when that value is
 * missing or empty, and throw UserException when it does not parse.
 */
using System;

namespace lorrevia.com.UCS.Central
{
    //INIStoreの1レコード：名前と値
    public class INIStoreRecord
    {
        public string Name { get; private set; }
        public string[] Params { get; set; }

        internal INIStoreRecord(string inName, string[] inParams)
        {
            this.Name = inName;
            this.Params = inParams;
        }


        //=========================================================
        //単一値の取得（値がない場合は初期値をセットして返却）
        //---------------------------------------------------------
        public int GetIntSingleValue(int inDefault)
        {
            int aInt;
            if (!int.TryParse(this.doGetSingleValue(inDefault.ToString()), out aInt)) { throw this.doGetInvalidValueException(); }
            return aInt;
        }
        public string GetStringSingleValue(string inDefault)
        {
            return this.doGetSingleValue(inDefault);
        }
        public bool GetBoolSingleValue(bool inDefault)
        {
            bool aBool;
            if (!bool.TryParse(this.doGetSingleValue(inDefault.ToString()), out aBool)) { throw this.doGetInvalidValueException(); }
            return aBool;
        }
        public UTCDateTime GetUTCDateTimeSingleValue(UTCDateTime inDefault)
        {
            UTCDateTime aUTCDateTime;
            // The default is turned into the 14-digit save text so that it parses back here.
            if (!UTCDateTime.TryParse(this.doGetSingleValue(inDefault.SaveDateTime), out aUTCDateTime)) { throw this.doGetInvalidValueException(); }
            return aUTCDateTime;
        }
        private string doGetSingleValue(string inDefault)
        {
            // A missing or empty first value is replaced by the default, which also drops any
            // later values. GetIntSingleValue(10) on an empty record stores "10" and returns 10.
            if (this.Params.Length == 0 || String.IsNullOrEmpty(this.Params[0])) { this.SetStringSingleValue(inDefault); }
            return this.Params[0];
        }
        private UserException doGetInvalidValueException()
        {
            // The message shows the name and the raw first value, e.g. "Invalid INIStore value :
            // X=abc".
            return new UserException("Invalid INIStore value : " + this.Name + "=" + this.Params[0]);
        }


        //=========================================================
        //単一値のセット
        //---------------------------------------------------------
        public void SetIntSingleValue(int inValue)
        {
            this.SetStringSingleValue(inValue.ToString());
        }
        public void SetBoolSingleValue(bool inValue)
        {
            this.SetStringSingleValue(inValue.ToString());
        }
        public void SetStringSingleValue(string inValue)
        {
            // Replaces the whole array, so any values after the first are discarded.
            this.Params = new string[] { inValue };
        }
    }
}
