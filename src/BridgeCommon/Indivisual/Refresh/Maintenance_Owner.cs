/*
 * Models one owner's six maintenance flags, keyed by an owner code that is validated and
 * normalized on construction, with an ID derived from it. An instance is built either from
 * explicit values or from a stored CSV line. CSVString writes the same seven fields back in the
 * same order, so a line that is read and written again keeps its layout. AllOff lets the settings
 * class drop an entry instead of storing one with every flag off.
 */
namespace lorrevia.com.Bridge.Common
{
    public class Maintenance_Owner
    {
        /// <summary>
        /// Holds the normalized code written by Check_All; as a field, it can be passed as an out
        /// argument.
        /// </summary>
        private string m_OwnerCD;

        //キー
        public string OwnerID { get; private set; }
        public string OwnerCD { get { return m_OwnerCD; } }

        //値
        public bool InMaintenance_Web { get; set; }
        public bool InMaintenance_API { get; set; }
        public bool InMaintenance_Agent4CU { get; set; }
        public bool InMaintenance_Condition4CU { get; set; }
        public bool InMaintenance_LB4Agent4CU { get; set; }
        public bool InMaintenance_Stats { get; set; }

        //CSVで保存されていない場合は、True
        public bool AllOff
        {
            get
            {
                // Returns true only when all six flags are false.
                if (this.InMaintenance_Web) { return false; }
                if (this.InMaintenance_API) { return false; }
                if (this.InMaintenance_Agent4CU) { return false; }
                if (this.InMaintenance_Condition4CU) { return false; }
                if (this.InMaintenance_LB4Agent4CU) { return false; }
                if (this.InMaintenance_Stats) { return false; }
                return true;
            }
        }

        public Maintenance_Owner(string inOwnerCD, bool inWeb, bool inAPI, bool inAgent4CU, bool inCondition4CU, bool inLB4Agent4CU, bool inStats)
        {
            //エラーを返す
            if (Code_OwnerCD.Check_All(inOwnerCD, out this.m_OwnerCD) != Code_OwnerCD.CheckResultCode.CodeIsOK) { throw new UserException("Invalid Maintenance_Owners OwnerCD : " + inOwnerCD); }

            // OwnerID is derived from the normalized code, not from the raw input.
            this.OwnerID = Code_OwnerCD.GetID(this.OwnerCD);
            this.InMaintenance_Web = inWeb;
            this.InMaintenance_API = inAPI;
            this.InMaintenance_Agent4CU = inAgent4CU;
            this.InMaintenance_Condition4CU = inCondition4CU;
            this.InMaintenance_LB4Agent4CU = inLB4Agent4CU;
            this.InMaintenance_Stats = inStats;
        }

        public Maintenance_Owner(string inCSVString)
        {
            this.CSVString = inCSVString;
        }
        public string CSVString
        {
            //かつては #を使用していたが、UIではSplitしないが、Tab区切りのCSVで保存しているので、#は避ける。

            //値
            get
            {
                //文字列
                CSV aCSV = new CSV(7);
                // Field order is fixed: code, then Web, API, Agent4CU, Condition4CU, LB4Agent4CU
                // and Stats; the setter reads the same positions.
                aCSV[0] = this.OwnerCD;
                // bool.ToString gives True or False, and bool.Parse in the setter reads both back.
                aCSV[1] = this.InMaintenance_Web.ToString();
                aCSV[2] = this.InMaintenance_API.ToString();
                aCSV[3] = this.InMaintenance_Agent4CU.ToString();
                aCSV[4] = this.InMaintenance_Condition4CU.ToString();
                aCSV[5] = this.InMaintenance_LB4Agent4CU.ToString();
                aCSV[6] = this.InMaintenance_Stats.ToString();
                return aCSV.Plain;
            }

            //値
            private set
            {
                // Any text other than a boolean in positions 1 to 6 makes bool.Parse throw, so one
                // bad field fails the whole line.
                CSV aCSV = new CSV(value, CSV.StringStyle.BothEnds_DoubleQuote);

                //エラーを返す
                if (Code_OwnerCD.Check_All(aCSV[0], out this.m_OwnerCD) != Code_OwnerCD.CheckResultCode.CodeIsOK) { throw new UserException("Invalid Maintenance_Owners OwnerCD : " + aCSV[0]); }

                this.OwnerID = Code_OwnerCD.GetID(this.OwnerCD);
                this.InMaintenance_Web = bool.Parse(aCSV[1]);
                this.InMaintenance_API = bool.Parse(aCSV[2]);
                this.InMaintenance_Agent4CU = bool.Parse(aCSV[3]);
                this.InMaintenance_Condition4CU = bool.Parse(aCSV[4]);
                this.InMaintenance_LB4Agent4CU = bool.Parse(aCSV[5]);
                this.InMaintenance_Stats = bool.Parse(aCSV[6]);
            }
        }
        
    }
}
