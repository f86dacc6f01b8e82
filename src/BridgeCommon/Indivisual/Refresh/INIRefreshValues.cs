/*
 * Holds the bridge's refreshable settings, read from one INI store record, and shares one cached
 * instance across callers. INIInstance rebuilds that cache when the time key stored at load
 * differs from the key for the current time. It takes a cross-machine mutex and checks again, so
 * only one waiting caller reloads. doLoad fills every property from the store, with a default for
 * each absent entry. Setters change the in-memory value and the store entry, but only the methods
 * that call doSave write the store back, under the same mutex. Maintenance checks look up an owner
 * entry by ID or code and read one flag chosen by a delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lorrevia.com.UCS.Central;

namespace lorrevia.com.Bridge.Common
{
    public class INIRefreshValues
    {
        /// <summary>
        /// Values are minute counts, and the stored integer is cast straight to this enum. Any
        /// stored number other than 1 therefore behaves like the ten-minute setting in
        /// doGetLoadYYYYMMDDhhmm, which tests only for Interval_1minute.
        /// </summary>
        public enum General_RefreshIntervalCode : int
        {
            Interval_10minutes=10,
            Interval_1minute=1,
        }

        /// <summary>
        /// Shared cache returned by INIInstance; it is null until the first successful load and is
        /// replaced as a whole by each reload.
        /// </summary>
        private static INIRefreshValues s_INIRefreshValues;

        //=========================================================
        //格納方法
        //---------------------------------------------------------
        private const string c_AppName = "BRGINIRefresh";
        private const string c_StoreName = "RefreshValues";
        /// <summary>
        /// Backing store for every setting; properties hold what doLoad read, so a store change
        /// made elsewhere shows only after a new instance loads.
        /// </summary>
        private INIStore m_INIStore;

        //=========================================================
        //General
        //---------------------------------------------------------
        private const string c_General_RefreshInterval = "General_RefreshInterval";
        /// <summary>
        /// Time key taken at load and compared by CheckRefresh; its length depends on
        /// General_RefreshInterval at the time it was built.
        /// </summary>
        private string m_LoadYYYYMMDDhhmm;



        //=========================================================
        //Maintenance
        //---------------------------------------------------------
        private const string c_Maintenance_Owners = "Maintenance_Owners";

        //UCSOwnerValues
        //---------------------------------------------------------
        private const string c_UCSOwnerValues = "UCSOwnerValues";

        //=========================================================
        //Twilio_CallBack
        //---------------------------------------------------------
        private const string c_Twilio_CallBack_1st_FQDN = "Twilio_CallBack_1st_FQDN";
        private const string c_Twilio_CallBack_1st_Port = "Twilio_CallBack_1st_Port";
        private const string c_Twilio_CallBack_2nd_FQDN = "Twilio_CallBack_2nd_FQDN";
        private const string c_Twilio_CallBack_2nd_Port = "Twilio_CallBack_2nd_Port";




        //=========================================================
        //WebApp_Maintenance
        //---------------------------------------------------------
        private const string c_WebApp_InMaintenance = "WebApp_InMaintenance";
        /// <summary>
        /// Raw stored flag; the public WebApp_InMaintenance adds the Start/End window check on top
        /// of it.
        /// </summary>
        private bool m_WebApp_InMaintenance;
        private const string c_WebApp_InMaintenance_Start = "WebApp_InMaintenance_Start";
        private const string c_WebApp_InMaintenance_End = "WebApp_InMaintenance_End";
        private const string c_WebApp_MaintenanceMessage = "WebApp_MaintenanceMessage";
        private string m_WebApp_MaintenanceMessage;
        /// <summary>
        /// Site marker meaning every site; doLoad uses it when no site names are stored, and
        /// CheckInMaintenance matches it, ignoring case, only in the first position.
        /// </summary>
        private const string c_AllWebSite = "@ALL";
        private const string c_WebApp_MaintenanceSiteNames = "WebApp_MaintenanceSiteNames";

        //=========================================================
        //Server_Service
        //---------------------------------------------------------
        private const string c_Server_Service_AutoStartList = "Server_Service_AutoStartList";
        private const string c_Server_Service_DelaySeconds = "Server_Service_DelaySeconds";
        private const string c_Server_Service_WaitSeconds = "Server_Service_WaitSeconds";
        private const string c_Server_Service_IntervalSeconds = "Server_Service_IntervalSeconds";





        //=========================================================
        //List画面
        //---------------------------------------------------------
        //設定されているのは初期値
        public static string[] GetINIStrings()
        {
            // The private constructor opens the store without loading, so every call reads the
            // store afresh and the cached INIInstance is not involved.
            INIRefreshValues aINIRefreshValues = new INIRefreshValues();
            if (aINIRefreshValues.m_INIStore.StoreCDNotFound)
            {
                // When no record exists yet, doLoad runs once so that each entry is requested with
                // its default before Save writes the record.
                aINIRefreshValues.doLoad(UTCDateTime.NowDateTime);
                aINIRefreshValues.m_INIStore.Save(BRGEnvironments.BridgeSystemCD);

                //doLoadで初期値セットと保存したので読み込みしなおし
                aINIRefreshValues = new INIRefreshValues();
            }

            return aINIRefreshValues.m_INIStore.INIRecordStrings;
        }
        public static void SaveINIStrings(string[] inINIStrings)
        {
            // Writes the given raw lines to the store without parsing them; the cached INIInstance
            // keeps its old values until its time key changes and it reloads.
            INIRefreshValues aINIRefreshValues = new INIRefreshValues();
            aINIRefreshValues.m_INIStore.Save_INIStrings(inINIStrings);
        }



        //=========================================================
        //Instance
        //---------------------------------------------------------
        private static WaitMutex doGetMutex()
        {
            // Every call creates a new WaitMutex with the same name, so INIInstance and doSave
            // contend for one mutex; each caller disposes its own through a using block.
            return new WaitMutex("lorrevia.com.Bridge.Common.INIRefreshValues.GetInstance", WaitMutex.MutexRangeCode.CrossMachine); 
        }
        public static INIRefreshValues INIInstance
        {
            get
            {
                //----------------------------------
                //検証
                UTCDateTime aNow = UTCDateTime.NowDateTime;
                // The first, unlocked test skips the mutex while the cache is current; after
                // waiting, the second test lets a caller skip a reload that the previous holder of
                // the mutex has just done.
                if (doRefresh(aNow))
                {
                    using (INIRefreshValues.doGetMutex())
                    {
                        if (doRefresh(aNow))
                        {
                            // The new instance is fully loaded before it is published, so if
                            // doLoad throws, the static keeps the previous instance and the
                            // exception reaches the caller.
                            INIRefreshValues aINIRefreshValues = new INIRefreshValues();
                            aINIRefreshValues.doLoad(aNow);
                            s_INIRefreshValues = aINIRefreshValues;
                        }
                    }
                }

                //----------------------------------
                //インスタンス返却
                return (s_INIRefreshValues);
            }
        }
        private static bool doRefresh(UTCDateTime inNow)
        {
            // With no cache yet, as on first use in a process, a load is always needed.
            if (s_INIRefreshValues == null) { return true; }
            return (s_INIRefreshValues.CheckRefresh(inNow));
        }
        /// <summary>
        /// Opens the store only; nothing is loaded, so the properties keep their default values
        /// until doLoad runs.
        /// </summary>
        private INIRefreshValues()
        {
            this.m_INIStore = new INIStore(c_AppName, Code_OwnerCD.GetID(BRGEnvironments.BridgeSystemCD), c_StoreName, false, false);
        }
        public INIRefreshValues(StoreDBConnect inStoreDBConnect)
        {
            // Opens the same store through the given connection and loads it at once; the result
            // is not placed in the shared cache.
            this.m_INIStore = new INIStore(c_AppName, Code_OwnerCD.GetID(BRGEnvironments.BridgeSystemCD), c_StoreName, false, false, inStoreDBConnect);
            this.doLoad(UTCDateTime.NowDateTime);
        }
        private void doLoad(UTCDateTime inNow)
        {
            //=========================================================
            //General
            //---------------------------------------------------------
            this.General_RefreshInterval = (General_RefreshIntervalCode)this.m_INIStore[c_General_RefreshInterval].GetIntSingleValue((int)General_RefreshIntervalCode.Interval_10minutes);
            // Must come after General_RefreshInterval is read, because doGetLoadYYYYMMDDhhmm uses
            // that value to choose the key length; with the order reversed, the key would be sized
            // from the previous value.
            this.m_LoadYYYYMMDDhhmm = this.doGetLoadYYYYMMDDhhmm(inNow);


            //=========================================================
            //Maintenance
            //---------------------------------------------------------
            List<Maintenance_Owner> aMaintenance_Owners = new List<Maintenance_Owner>();
            // Each stored line becomes one Maintenance_Owner; a line with an invalid owner code or
            // a non-boolean flag throws and aborts the whole load.
            foreach (string aParam in this.m_INIStore[c_Maintenance_Owners].Params)
            {
                aMaintenance_Owners.Add(new Maintenance_Owner(aParam));
            }
            this.Maintenance_Owners = aMaintenance_Owners.ToArray();


            //=========================================================
            //UCSOwnerValues
            //---------------------------------------------------------
            List<UCSOwnerValue> aUCSOwnerValues = new List<UCSOwnerValue>();
            // Each line is parsed by UCSOwnerValue, which throws on a bad owner code or on a
            // number below 2.
            foreach (string aParam in this.m_INIStore[c_UCSOwnerValues].Params)
            {
                aUCSOwnerValues.Add(new UCSOwnerValue(aParam));
            }
            this.UCSOwnerValues = aUCSOwnerValues.ToArray();

            //=========================================================
            //Twilio_CallBack
            //---------------------------------------------------------
            this.Twilio_CallBack_1st_FQDN = m_INIStore[c_Twilio_CallBack_1st_FQDN].GetStringSingleValue(String.Empty);
            // When the entries are absent, the ports default to -1 and the FQDNs to an empty
            // string.
            this.Twilio_CallBack_1st_Port = m_INIStore[c_Twilio_CallBack_1st_Port].GetIntSingleValue(-1);
            this.Twilio_CallBack_2nd_FQDN = m_INIStore[c_Twilio_CallBack_2nd_FQDN].GetStringSingleValue(String.Empty);
            this.Twilio_CallBack_2nd_Port = m_INIStore[c_Twilio_CallBack_2nd_Port].GetIntSingleValue(-1);


            //=========================================================
            //WebApp_Maintenance
            //---------------------------------------------------------
            this.m_WebApp_InMaintenance = this.m_INIStore[c_WebApp_InMaintenance].GetBoolSingleValue(false);
            // With no window stored, Start is the minimum date and End the maximum, so the flag
            // alone decides WebApp_InMaintenance.
            this.WebApp_InMaintenance_Start = this.m_INIStore[c_WebApp_InMaintenance_Start].GetUTCDateTimeSingleValue(UTCDateTime.MinDateTime);
            this.WebApp_InMaintenance_End = this.m_INIStore[c_WebApp_InMaintenance_End].GetUTCDateTimeSingleValue(UTCDateTime.MaxDateTime);
            this.m_WebApp_MaintenanceMessage = this.m_INIStore[c_WebApp_MaintenanceMessage].GetStringSingleValue(string.Empty);
            this.WebApp_MaintenanceSiteNames = m_INIStore[c_WebApp_MaintenanceSiteNames].Params;
            // An empty site list is replaced by the all-sites marker, so turning maintenance on
            // without naming any site covers every site.
            if (this.WebApp_MaintenanceSiteNames.Length == 0) { this.WebApp_MaintenanceSiteNames = new string[] { c_AllWebSite }; }


            //=========================================================
            //Server_Service
            //---------------------------------------------------------
            this.doAutoStart(this.m_INIStore[c_Server_Service_AutoStartList].Params);
            // Defaults when the entries are absent: delay 200, wait 240 and interval 10 seconds.
            this.Server_Service_DelaySeconds = m_INIStore[c_Server_Service_DelaySeconds].GetIntSingleValue(200);
            this.Server_Service_WaitSeconds = m_INIStore[c_Server_Service_WaitSeconds].GetIntSingleValue(240);
            this.Server_Service_IntervalSeconds = m_INIStore[c_Server_Service_IntervalSeconds].GetIntSingleValue(10);
        }
        private void doAutoStart(string[] inCSVStrings)
        {
            // With no stored entries, one member is built from ",True", an empty pattern with
            // TRUE; AutoStartMember accepts it only if the CSV splits it into two items.
            if (inCSVStrings.Length == 0)
            {
                this.Server_Service_AutoStart_Members = new AutoStartMember[] { new AutoStartMember(",True") };
            }
            else
            {
                // Any invalid line throws from AutoStartMember and leaves the load incomplete.
                this.Server_Service_AutoStart_Members = new AutoStartMember[inCSVStrings.Length];
                for (int i = 0; i < inCSVStrings.Length; i++)
                {
                    this.Server_Service_AutoStart_Members[i] = new AutoStartMember(inCSVStrings[i]);
                }
            }
        }

        private void doSave()
        {
            // Writes the whole store while holding the shared mutex, the same one INIInstance
            // holds while reloading.
            using (doGetMutex())
            {
                this.m_INIStore.Save(BRGEnvironments.BridgeSystemCD);
            }
        }


        //=========================================================
        //初期設定内容
        //---------------------------------------------------------
        public General_RefreshIntervalCode General_RefreshInterval { get; private set; }
        /// <summary>
        /// Changes the interval and its store entry, then saves. The stored time key is not
        /// recomputed, so its length no longer matches the new setting. After a switch from 10
        /// minutes to 1 minute, the saved 11-character key is compared with a 12-character one, so
        /// CheckRefresh returns true on the next call.
        /// </summary>
        public void SetGeneral_RefreshInterval(General_RefreshIntervalCode inGeneral_RefreshInterval)
        {
            this.General_RefreshInterval = inGeneral_RefreshInterval;
            this.m_INIStore[c_General_RefreshInterval].SetIntSingleValue((int)this.General_RefreshInterval);
            this.doSave();
        }


        //############################################
        //設定を読み込んだ時間
        //--------------------------------------------
        public string LoadTime
        {
            get { return this.m_LoadYYYYMMDDhhmm ;}
        }


        //############################################
        //再セット必要
        //--------------------------------------------
        public bool CheckRefresh(UTCDateTime inNow)
        {
            // Example under the default interval: a load and a later check whose SaveDateTime
            // strings share their first 11 characters produce equal keys, so no refresh is needed.
            // A difference in any of those characters triggers a refresh.
            string aLoadTime = this.doGetLoadYYYYMMDDhhmm(inNow);
            if (this.m_LoadYYYYMMDDhhmm == aLoadTime) { return false; }
            return true;
        }
        private string doGetLoadYYYYMMDDhhmm(UTCDateTime inNow)
        {
            //1分の場合は、分までの値を返却
            if (this.General_RefreshInterval == General_RefreshIntervalCode.Interval_1minute){ return inNow.SaveDateTime.Substring(0, 12); }
            // For every value other than Interval_1minute, the key is one character shorter, so it
            // changes less often than the one-minute key.
            return inNow.SaveDateTime.Substring(0, 11);
        }


        //=========================================================
        //Maintenance
        //---------------------------------------------------------
        public Maintenance_Owner[] Maintenance_Owners { get; set; }


        //############################################
        //詳細チェック
        //--------------------------------------------
        private delegate bool Func_CheckInMaintenanceOwner(Maintenance_Owner inMaintenance_Owner);


        //############################################
        //WEB
        //--------------------------------------------
        private bool doCheckInMaintenance_OwnerID(string inOwnerID, Func_CheckInMaintenanceOwner inFunc_CheckInMaintenanceOwner)
        {
            // Returns false when the owner has no entry, so an owner without one is never in
            // maintenance for any flag.
            if (this.Maintenance_Owners.Length == 0) { return false; }
            Maintenance_Owner aMaintenance_Owner = this.GetMaintenance_OwnerID(inOwnerID);
            if (aMaintenance_Owner == null) { return false; }
            // The delegate picks which of the six flags gives the answer; the public wrappers
            // differ only in that choice.
            return inFunc_CheckInMaintenanceOwner(aMaintenance_Owner);
        }
        public bool CheckInMaintenance_OwnerID_Web(string inOwnerID)
        {
            return this.doCheckInMaintenance_OwnerID(inOwnerID, (inMaintenance_Owner) => { return inMaintenance_Owner.InMaintenance_Web; });
        }
        public bool CheckInMaintenance_OwnerID_API(string inOwnerID)
        {
            return this.doCheckInMaintenance_OwnerID(inOwnerID, (inMaintenance_Owner) => { return inMaintenance_Owner.InMaintenance_API; });
        }
        public bool CheckInMaintenance_OwnerID_Agent4CU(string inOwnerID)
        {
            return this.doCheckInMaintenance_OwnerID(inOwnerID, (inMaintenance_Owner) => { return inMaintenance_Owner.InMaintenance_Agent4CU; });
        }
        public bool CheckInMaintenance_OwnerID_Condition4CU(string inOwnerID)
        {
            return this.doCheckInMaintenance_OwnerID(inOwnerID, (inMaintenance_Owner) => { return inMaintenance_Owner.InMaintenance_Condition4CU; });
        }
        public bool CheckInMaintenance_OwnerID_LB4Agent4CU(string inOwnerID)
        {
            return this.doCheckInMaintenance_OwnerID(inOwnerID, (inMaintenance_Owner) => { return inMaintenance_Owner.InMaintenance_LB4Agent4CU; });
        }
        public bool CheckInMaintenance_OwnerID_Stats(string inOwnerID)
        {
            return this.doCheckInMaintenance_OwnerID(inOwnerID, (inMaintenance_Owner) => { return inMaintenance_Owner.InMaintenance_Stats; });
        }

        public Maintenance_Owner GetMaintenance_OwnerID(string inOwnerID)
        {
            if (this.Maintenance_Owners.Length == 0) { return null; }
            // Linear search that returns the first entry whose OwnerID equals the argument
            // exactly. It returns the stored object itself, so changing that object changes the
            // loaded list, which SetMaintenanceOwner relies on.
            foreach (Maintenance_Owner aMaintenance_Owner in this.Maintenance_Owners)
            {
                if (aMaintenance_Owner.OwnerID == inOwnerID) { return aMaintenance_Owner; }
            }
            return null;
        }

        /// <summary>
        /// Same as the OwnerID path, but keyed on the normalized OwnerCD that each entry keeps from
        /// parsing.
        /// </summary>
        private bool doCheckInMaintenance_OwnerCD(string inOwnerCD, Func_CheckInMaintenanceOwner inFunc_CheckInMaintenanceOwner)
        {
            if (this.Maintenance_Owners.Length == 0) { return false; }
            Maintenance_Owner aMaintenance_Owner = this.GetMaintenance_OwnerCD(inOwnerCD);
            if (aMaintenance_Owner == null) { return false; }
            return inFunc_CheckInMaintenanceOwner(aMaintenance_Owner);
        }
        public bool CheckInMaintenance_OwnerCD_Web(string inOwnerCD)
        {
            return this.doCheckInMaintenance_OwnerCD(inOwnerCD, (inMaintenance_Owner) => { return inMaintenance_Owner.InMaintenance_Web; });
        }
        public bool CheckInMaintenance_OwnerCD_API(string inOwnerCD)
        {
            return this.doCheckInMaintenance_OwnerCD(inOwnerCD, (inMaintenance_Owner) => { return inMaintenance_Owner.InMaintenance_API; });
        }
        public bool CheckInMaintenance_OwnerCD_Agent4CU(string inOwnerCD)
        {
            return this.doCheckInMaintenance_OwnerCD(inOwnerCD, (inMaintenance_Owner) => { return inMaintenance_Owner.InMaintenance_Agent4CU; });
        }
        public bool CheckInMaintenance_OwnerCD_Condition4CU(string inOwnerCD)
        {
            return this.doCheckInMaintenance_OwnerCD(inOwnerCD, (inMaintenance_Owner) => { return inMaintenance_Owner.InMaintenance_Condition4CU; });
        }
        public bool CheckInMaintenance_OwnerCD_LB4Agent4CU(string inOwnerCD)
        {
            return this.doCheckInMaintenance_OwnerCD(inOwnerCD, (inMaintenance_Owner) => { return inMaintenance_Owner.InMaintenance_LB4Agent4CU; });
        }
        public bool CheckInMaintenance_OwnerCD_Stats(string inOwnerCD)
        {
            return this.doCheckInMaintenance_OwnerCD(inOwnerCD, (inMaintenance_Owner) => { return inMaintenance_Owner.InMaintenance_Stats; });
        }
        public Maintenance_Owner GetMaintenance_OwnerCD(string inOwnerCD)
        {
            if (this.Maintenance_Owners.Length == 0) { return null; }
            foreach (Maintenance_Owner aMaintenance_Owner in this.Maintenance_Owners)
            {
                // The comparison is exact against the normalized code, so a code written in
                // another form finds no entry.
                if (aMaintenance_Owner.OwnerCD == inOwnerCD) { return aMaintenance_Owner; }
            }
            return null;
        }


        //############################################
        //保存
        //--------------------------------------------
        public void SetMaintenanceOwner(Maintenance_Owner inMaintenance_Owner)
        {
            //全て解除の場合は削除
            if (inMaintenance_Owner.AllOff)
            {
                // Removes every entry with this OwnerID, not only the first, and saves the list.
                this.doRemoveMaintenanceOwner(inMaintenance_Owner.OwnerID);
            }
            else
            {
                //既存設定があるか（オーナー共用なので、OwnerCDは関係なし）
                Maintenance_Owner aMaintenance_Owner = this.GetMaintenance_OwnerID(inMaintenance_Owner.OwnerID);
                // The lookup is by OwnerID, so an entry with the same ID but a different OwnerCD
                // is updated rather than added.
                if (aMaintenance_Owner == null)
                {
                    //新規
                    List<Maintenance_Owner> aMaintenance_Owners = new List<Maintenance_Owner>(this.Maintenance_Owners);
                    // The fixed-length array is rebuilt with the new entry at the end, which keeps
                    // the stored order.
                    aMaintenance_Owners.Add(inMaintenance_Owner);
                    this.Maintenance_Owners = aMaintenance_Owners.ToArray();
                }
                else
                {
                    //変更
                    //ただし、OwnerCDは変更しない、OwnerCDを変更成さりたい場合は先に削除して新規
                    aMaintenance_Owner.InMaintenance_Web = inMaintenance_Owner.InMaintenance_Web;
                    // Only the six flags are copied into the found entry; because that entry is
                    // the stored object, this instance's list changes directly.
                    aMaintenance_Owner.InMaintenance_API = inMaintenance_Owner.InMaintenance_API;
                    aMaintenance_Owner.InMaintenance_Agent4CU = inMaintenance_Owner.InMaintenance_Agent4CU;
                    aMaintenance_Owner.InMaintenance_Condition4CU = inMaintenance_Owner.InMaintenance_Condition4CU;
                    aMaintenance_Owner.InMaintenance_LB4Agent4CU = inMaintenance_Owner.InMaintenance_LB4Agent4CU;
                    aMaintenance_Owner.InMaintenance_Stats = inMaintenance_Owner.InMaintenance_Stats;
                }

                //items
                this.doSaveMaintenanceOwners();
            }
        }
        private void doSaveMaintenanceOwners()
        {
            // Serializes the current array in order, replaces all of the store entry's lines and
            // saves; an empty array stores no lines.
            String[] aParams = new String[this.Maintenance_Owners.Length];
            for (int i = 0; i < aParams.Length; i++)
            {
                aParams[i] = this.Maintenance_Owners[i].CSVString;
            }

            this.m_INIStore[c_Maintenance_Owners].Params = aParams;
            this.doSave();
        }


        //############################################
        //削除
        //--------------------------------------------
        private void doRemoveMaintenanceOwner(string inOwnerID)
        {
            List<Maintenance_Owner> aRemain = new List<Maintenance_Owner>();
            foreach (Maintenance_Owner aMaintenance_Owner in this.Maintenance_Owners)
            {
                // The comparison is exact on OwnerID; when nothing matches, the unchanged list is
                // still saved.
                if (aMaintenance_Owner.OwnerID != inOwnerID)
                {
                    //残す側
                    aRemain.Add(aMaintenance_Owner);
                }
            }

            this.Maintenance_Owners = aRemain.ToArray();
            this.doSaveMaintenanceOwners();
        }


        //=========================================================
        //UCSOwnerValues
        //---------------------------------------------------------
        public UCSOwnerValue[] UCSOwnerValues { get; private set; }
        /// <summary>
        /// Falls back to a new UCSOwnerValue built from the code alone, so both limits come from
        /// the INISystemValues defaults and an invalid code throws; the fallback is not added to
        /// UCSOwnerValues.
        /// </summary>
        public UCSOwnerValue GetUCSOwnerValue(string inOwnerCD)
        {
            //指定あり
            foreach(UCSOwnerValue aUCSOwnerValue in this.UCSOwnerValues)
            {
                // Matches the first entry whose stored, normalized OwnerCD equals the argument
                // exactly.
                if (aUCSOwnerValue.OwnerCD == inOwnerCD) { return aUCSOwnerValue; }
            }

            //指定なし（基本値）
            return new UCSOwnerValue(inOwnerCD);
        }

        //=========================================================
        //Twilio_CallBack
        //---------------------------------------------------------
        public string Twilio_CallBack_1st_FQDN { get; private set; }
        public int Twilio_CallBack_1st_Port { get; private set; }
        public string Twilio_CallBack_2nd_FQDN { get; private set; }
        public int Twilio_CallBack_2nd_Port { get; private set; }

        //=========================================================
        //WebApp_Maintenance
        //---------------------------------------------------------
        //画面仕様
        public bool WebApp_InMaintenance
        {
            get
            {
                // Maintenance applies only when the stored flag is on and now lies within Start to
                // End, both ends included. For a window of 10:00 to 11:00, now at 11:00 gives true
                // and now at 11:01 gives false.
                if (!this.m_WebApp_InMaintenance) { return false; }

                UTCDateTime aNow = UTCDateTime.NowDateTime;
                if (this.WebApp_InMaintenance_Start.DateTime > aNow.DateTime) { return false; }

                if (this.WebApp_InMaintenance_End.DateTime < aNow.DateTime) { return false; }
                
                return true;
            }
            set
            { //repair API用。
                // Changes the flag and its store entry but does not save; SetWebApp_InMaintenance
                // does the same and also calls doSave.
                this.m_WebApp_InMaintenance = value;//repair API用。
                this.m_INIStore[c_WebApp_InMaintenance].SetBoolSingleValue(this.m_WebApp_InMaintenance);//repair API用。
            }
        }
        //UIで使っていない
        public void SetWebApp_InMaintenance(bool inEnable)
        {//repair API用。  
            this.m_WebApp_InMaintenance = inEnable;
            this.m_INIStore[c_WebApp_InMaintenance].SetBoolSingleValue(this.m_WebApp_InMaintenance);
            this.doSave();
        }
        public UTCDateTime WebApp_InMaintenance_Start { get; private set; }
        public UTCDateTime WebApp_InMaintenance_End { get; private set; }
        public string WebApp_MaintenanceMessage
        {
            get { return this.m_WebApp_MaintenanceMessage; }
            set
            {
                // Like the flag setter, updates memory and the store entry without saving.
                this.m_WebApp_MaintenanceMessage = value;
                this.m_INIStore[c_WebApp_MaintenanceMessage].SetStringSingleValue(this.m_WebApp_MaintenanceMessage);
            }
        }
        //UIではCommaSplitで空白は省かれる
        public string[] WebApp_MaintenanceSiteNames { get; private set; }
        public bool CheckInMaintenance(string inWebSiteName)
        {
            // The time-window check comes first, so outside the window no site is in maintenance.
            if (!this.WebApp_InMaintenance) { return false; }
            if (this.WebApp_MaintenanceSiteNames.Length == 0) { return false; }
            // Only the first entry is tested for the all-sites marker, ignoring case; a marker in
            // a later position is treated as an ordinary pattern.
            if (String.Compare(WebApp_MaintenanceSiteNames[0], c_AllWebSite, true) == 0) { return true; }
            //正規表現
            foreach (string aPattern in this.WebApp_MaintenanceSiteNames)
            {
                // Each name is used as a regular expression, and the first match returns true.
                if (CheckMethod.RegularExpression(inWebSiteName, aPattern, true)) { return true; }
            }
            return false;
        }


        //=========================================================
        //Server_Service
        //---------------------------------------------------------
        public AutoStartMember[] Server_Service_AutoStart_Members { get; private set; }
        public int Server_Service_DelaySeconds { get; private set; }
        public int Server_Service_WaitSeconds { get; private set; }
        public int Server_Service_IntervalSeconds { get; private set; }







    }

}
