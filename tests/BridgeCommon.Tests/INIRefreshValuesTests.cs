/*
 * Exercises INIRefreshValues and its helpers against a new SQLite store for each test. The
 * constructor points the environment variables at a temporary folder and builds a StoreDBConnect
 * there, and Dispose releases pooled connections before deleting that folder. The static calls
 * (GetINIStrings, SaveINIStrings, INIInstance) take no connection, but the tests expect them to
 * reach the same store that doLoad reads. Most tests write name-tab-value lines with
 * SaveINIStrings and then check how a fresh load parses them or rejects them with UserException.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using lorrevia.com.UCS.Central;
using Microsoft.Data.Sqlite;
using Xunit;

//静的キャッシュと環境変数を共有するため並列実行しない
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace lorrevia.com.Bridge.Common.Tests
{
    //テストごとに新しいストアとロックフォルダ
    public class INIRefreshValuesTests : IDisposable
    {
        /// <summary>
        /// Unique per test through a GUID; holds both the database file and the lock folder, and is
        /// removed with all its contents in Dispose.
        /// </summary>
        private string m_Folder;
        private StoreDBConnect m_StoreDBConnect;

        public INIRefreshValuesTests()
        {
            this.m_Folder = Path.Combine(Path.GetTempPath(), "BridgeCommon.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.m_Folder);
            string aConnectionString = "Data Source=" + Path.Combine(this.m_Folder, "StoreDB.sqlite");
            // Both variables are set before any static member is touched; with parallel runs
            // disabled, each test's constructor overwrites the previous test's values.
            Environment.SetEnvironmentVariable("LORREVIA_STORE_DB", aConnectionString);
            Environment.SetEnvironmentVariable("LORREVIA_MUTEX_FOLDER", this.m_Folder);
            this.m_StoreDBConnect = new StoreDBConnect(aConnectionString);
        }
        public void Dispose()
        {
            // Pooled connections may keep the database file open, so the pools are cleared first;
            // otherwise the recursive delete could fail.
            SqliteConnection.ClearAllPools();
            Directory.Delete(this.m_Folder, true);
        }
        private INIRefreshValues doLoad()
        {
            // A new instance on every call, so each load reads what the store holds now instead of
            // a cached copy.
            return new INIRefreshValues(this.m_StoreDBConnect);
        }
        private static UTCDateTime doGetTime(string inSaveDateTime)
        {
            UTCDateTime aUTCDateTime;
            // Asserting the parse here makes a malformed time string fail the test at this point
            // rather than later.
            Assert.True(UTCDateTime.TryParse(inSaveDateTime, out aUTCDateTime));
            return aUTCDateTime;
        }


        //=========================================================
        //List画面
        //---------------------------------------------------------
        [Fact]
        public void GetINIStrings_NewStore_SavesInitialValues()
        {
            // On an empty store the first call is expected to write the defaults and return them
            // as name-tab-value lines; a setting with an empty value appears as the bare name.
            string[] aLines = INIRefreshValues.GetINIStrings();

            Assert.Contains("General_RefreshInterval\t10", aLines);
            Assert.Contains("Server_Service_WaitSeconds\t240", aLines);
            Assert.Contains("Maintenance_Owners", aLines);
            // A found store record after GetINIStrings shows that the defaults were saved, not
            // just returned.
            Assert.False(new INIStore("BRGINIRefresh", "BRIDGE", "RefreshValues", false, false).StoreCDNotFound);
            Assert.Equal(aLines, INIRefreshValues.GetINIStrings());
        }

        [Fact]
        public void SaveINIStrings_NextLoadReadsValues()
        {
            // The empty string is included to check that blank lines are skipped, and the last
            // line's two tab-separated items become two auto-start members.
            INIRefreshValues.SaveINIStrings(new string[]
            {
                "General_RefreshInterval\t1",
                "Twilio_CallBack_1st_FQDN\tcallback1.example.com", "Twilio_CallBack_1st_Port\t8443",
                "",
                "Twilio_CallBack_2nd_FQDN\tcallback2.example.com", "Twilio_CallBack_2nd_Port\t9443",
                "WebApp_MaintenanceSiteNames\tshop.*",
                "UCSOwnerValues\tOWNER01-WEB,20,7",
                "Server_Service_AutoStartList\tBRG.*,TRUE\t\"UCS,Node\",limited",
            });

            INIRefreshValues aValues = this.doLoad();
            Assert.Equal(INIRefreshValues.General_RefreshIntervalCode.Interval_1minute, aValues.General_RefreshInterval);
            Assert.Equal("callback1.example.com", aValues.Twilio_CallBack_1st_FQDN);
            Assert.Equal(8443, aValues.Twilio_CallBack_1st_Port);
            Assert.Equal("callback2.example.com", aValues.Twilio_CallBack_2nd_FQDN);
            Assert.Equal(9443, aValues.Twilio_CallBack_2nd_Port);
            Assert.Equal(new string[] { "shop.*" }, aValues.WebApp_MaintenanceSiteNames);
            Assert.Equal(20, aValues.GetUCSOwnerValue("OWNER01-WEB").MaximumNotificationPerMinutes);
            Assert.Equal(7, aValues.GetUCSOwnerValue("OWNER01-WEB").MinimumHeartBeatWatchMunutes);
            // The second item is quoted CSV, so its comma stays inside the expression, and the
            // lowercase "limited" is expected to map to LIMITED.
            Assert.Equal("BRG.*", aValues.Server_Service_AutoStart_Members[0].RegularExpression);
            Assert.Equal(AutoStartFuncCode.TRUE, aValues.Server_Service_AutoStart_Members[0].AutoStartFunc);
            Assert.Equal("UCS,Node", aValues.Server_Service_AutoStart_Members[1].RegularExpression);
            Assert.Equal(AutoStartFuncCode.LIMITED, aValues.Server_Service_AutoStart_Members[1].AutoStartFunc);
        }


        //=========================================================
        //Instance
        //---------------------------------------------------------
        [Fact]
        public void INIInstance_RefreshesInNextSlot()
        {
            INIRefreshValues aInstance = INIRefreshValues.INIInstance;
            Assert.Same(aInstance, INIRefreshValues.INIInstance);
            // Appending "000" to an 11-character LoadTime gives the start of its 10-minute slot;
            // for example, a load at minute 37 gives the slot starting at :30:00.
            UTCDateTime aSlot = doGetTime(aInstance.LoadTime + "000");
            // A time inside the same slot must not trigger a refresh, while the start of the
            // following slot, ten minutes later, must.
            Assert.False(aInstance.CheckRefresh(aSlot));
            Assert.True(aInstance.CheckRefresh(doGetTime(aSlot.DateTime.AddMinutes(10).ToString("yyyyMMddHHmmss"))));

            // The interval change is persisted, so the new load has a minute-level LoadTime that
            // needs only "00" to become a full timestamp.
            aInstance.SetGeneral_RefreshInterval(INIRefreshValues.General_RefreshIntervalCode.Interval_1minute);
            INIRefreshValues aLoaded = this.doLoad();
            aSlot = doGetTime(aLoaded.LoadTime + "00");
            Assert.False(aLoaded.CheckRefresh(aSlot));
            Assert.True(aLoaded.CheckRefresh(doGetTime(aSlot.DateTime.AddMinutes(1).ToString("yyyyMMddHHmmss"))));
        }


        //=========================================================
        //Maintenance
        //---------------------------------------------------------
        [Fact]
        public void SetMaintenanceOwner_AddsUpdatesByOwnerIDAndRemoves()
        {
            INIRefreshValues aValues = this.doLoad();
            // The padded lowercase code is expected to be trimmed and uppercased, so it matches
            // the OWNER01-WEB lookups below.
            aValues.SetMaintenanceOwner(new Maintenance_Owner(" owner01-web ", true, false, false, false, false, false));
            aValues.SetMaintenanceOwner(new Maintenance_Owner("OWNER02-API", false, true, false, false, false, false));
            aValues.SetMaintenanceOwner(new Maintenance_Owner("OWNER01-API", false, false, false, false, false, true));
            // Saving OWNER02-API again with every flag false is expected to remove it, which is
            // why OWNER02 then has no entry.
            aValues.SetMaintenanceOwner(new Maintenance_Owner("OWNER02-API", false, false, false, false, false, false));

            // Checks both the instance that made the changes and a reload, so in-memory and stored
            // state must agree.
            foreach (INIRefreshValues aCheck in new INIRefreshValues[] { aValues, this.doLoad() })
            {
                Assert.False(aCheck.CheckInMaintenance_OwnerID_Web("OWNER01"));
                Assert.True(aCheck.CheckInMaintenance_OwnerID_Stats("OWNER01"));
                Assert.True(aCheck.CheckInMaintenance_OwnerCD_Stats("OWNER01-WEB"));
                Assert.False(aCheck.CheckInMaintenance_OwnerCD_Stats("OWNER01-API"));
                Assert.Null(aCheck.GetMaintenance_OwnerID("OWNER02"));
            }
            // Owner codes must be non-empty and contain a hyphen, or construction throws.
            Assert.Throws<UserException>(() => new Maintenance_Owner("", true, false, false, false, false, false));
            Assert.Throws<UserException>(() => new Maintenance_Owner("no hyphen", true, false, false, false, false, false));
        }


        //=========================================================
        //UCSOwnerValues
        //---------------------------------------------------------
        [Fact]
        public void GetUCSOwnerValue_DefaultsAndInvalidValues()
        {
            // An owner with no saved entry gets the defaults of 10 and 5.
            UCSOwnerValue aDefault = this.doLoad().GetUCSOwnerValue("OWNER02-WEB");
            Assert.Equal(10, aDefault.MaximumNotificationPerMinutes);
            Assert.Equal(5, aDefault.MinimumHeartBeatWatchMunutes);

            // "1" lacks the second number and "x" is not numeric; both must make the load throw.
            foreach (string aValue in new string[] { "1", "x" })
            {
                INIRefreshValues.SaveINIStrings(new string[] { "UCSOwnerValues\tOWNER01-WEB," + aValue });
                Assert.Throws<UserException>(() => this.doLoad());
            }
        }


        //=========================================================
        //WebApp_Maintenance
        //---------------------------------------------------------
        [Fact]
        public void CheckInMaintenance_FlagSitesAndPeriod()
        {
            INIRefreshValues aValues = this.doLoad();
            Assert.False(aValues.CheckInMaintenance("shop1"));
            // The flag alone, with no site names set, puts every site into maintenance.
            aValues.SetWebApp_InMaintenance(true);
            Assert.True(this.doLoad().WebApp_InMaintenance);
            Assert.True(this.doLoad().CheckInMaintenance("any site"));

            INIRefreshValues.SaveINIStrings(new string[] { "WebApp_InMaintenance\tTrue", "WebApp_MaintenanceSiteNames\tadmin\tshop.*", "WebApp_MaintenanceMessage\tBack soon" });
            aValues = this.doLoad();
            // "SHOP1" matches "shop.*" only if matching ignores case; "portal" matches neither
            // pattern.
            Assert.True(aValues.CheckInMaintenance("SHOP1"));
            Assert.False(aValues.CheckInMaintenance("portal"));
            Assert.Equal("Back soon", aValues.WebApp_MaintenanceMessage);

            // A start time one day ahead means the period has not begun, so the flag is not
            // enough.
            string aTomorrow = DateTime.UtcNow.AddDays(1).ToString("yyyyMMddHHmmss");
            INIRefreshValues.SaveINIStrings(new string[] { "WebApp_InMaintenance\tTrue", "WebApp_InMaintenance_Start\t" + aTomorrow });
            Assert.False(this.doLoad().CheckInMaintenance("shop1"));
        }


        //=========================================================
        //Server_Service
        //---------------------------------------------------------
        [Fact]
        public void AutoStartMembers_EmptyListAndInvalidLines()
        {
            // With no list saved, the default is a single member with an empty expression and
            // TRUE.
            AutoStartMember[] aMembers = this.doLoad().Server_Service_AutoStart_Members;
            Assert.Single(aMembers);
            Assert.Equal("", aMembers[0].RegularExpression);
            Assert.Equal(AutoStartFuncCode.TRUE, aMembers[0].AutoStartFunc);

            // A missing function, an unknown word and a number are each expected to be rejected.
            foreach (string aLine in new string[] { "BRG.*", "BRG.*,MAYBE", "BRG.*,5" })
            {
                INIRefreshValues.SaveINIStrings(new string[] { "Server_Service_AutoStartList\t" + aLine });
                Assert.Throws<UserException>(() => this.doLoad());
            }
        }


        //=========================================================
        //基本ルール
        //---------------------------------------------------------
        [Fact]
        public void CSV_QuotedItems()
        {
            // The quoted field keeps its comma, and each doubled quote becomes a single quote.
            Assert.Equal("say \"hi\", then", new AutoStartMember("\"say \"\"hi\"\", then\",FALSE").RegularExpression);
        }

        [Fact]
        public void INIStore_ValueNotOfItsType_Throws()
        {
            // A non-integer value for an integer setting must fail the load, with the setting's
            // name in the message.
            INIRefreshValues.SaveINIStrings(new string[] { "General_RefreshInterval\tten" });
            UserException aException = Assert.Throws<UserException>(() => this.doLoad());
            Assert.Contains("General_RefreshInterval", aException.Message);
        }

        [Fact]
        public async Task WaitMutex_SecondHolderWaitsForFirst()
        {
            WaitMutex aFirst = new WaitMutex("BridgeCommon.Tests", WaitMutex.MutexRangeCode.CrossMachine);
            Task aSecond = Task.Run(() => { using (new WaitMutex("BridgeCommon.Tests", WaitMutex.MutexRangeCode.CrossMachine)) { } });
            // The second holder must still be blocked after 300 ms, and must then acquire the lock
            // within 5 seconds of the first being disposed.
            Assert.NotSame(aSecond, await Task.WhenAny(aSecond, Task.Delay(300)));
            aFirst.Dispose();
            await aSecond.WaitAsync(TimeSpan.FromSeconds(5));
        }
    }
}
