/*
 * Loads the system-wide defaults for owner values once, from the SystemValues store kept under the
 * owner ID of the Bridge system code.
 */
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.UCS.Central
{
    //UCS Centralのシステム設定（オーナー値の基本値）
    public class INISystemValues
    {
        private static INISystemValues s_INISystemValues;

        private const string c_AppName = "UCSINISystem";
        private const string c_StoreName = "SystemValues";
        private const string c_SkipMessage_MaximumCountPerMinutes = "SkipMessage_MaximumCountPerMinutes";
        private const string c_Node_HeartBeatWatchMinimumMinutes = "Node_HeartBeatWatchMinimumMinutes";

        //初回のみ読み込み
        public static INISystemValues INIInstance
        {
            get
            {
                // Created on first access and kept for the life of the process, so the store is
                // not reread afterwards.
                if (s_INISystemValues == null) { s_INISystemValues = new INISystemValues(); }
                return s_INISystemValues;
            }
        }
        private INISystemValues()
        {
            // The store is read-write and need not exist. With no row, the getters below fall back
            // to 10 and 5, and those defaults stay in memory because nothing here saves.
            INIStore aINIStore = new INIStore(c_AppName, Code_OwnerCD.GetID(BRGEnvironments.BridgeSystemCD), c_StoreName, false, false);
            this.SkipMessage_MaximumCountPerMinutes = aINIStore[c_SkipMessage_MaximumCountPerMinutes].GetIntSingleValue(10);
            this.Node_HeartBeatWatchMinimumMinutes = aINIStore[c_Node_HeartBeatWatchMinimumMinutes].GetIntSingleValue(5);
        }

        public int SkipMessage_MaximumCountPerMinutes { get; private set; }
        public int Node_HeartBeatWatchMinimumMinutes { get; private set; }
    }
}
