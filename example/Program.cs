/*
 * Demonstrates the settings flow: it reads every setting line, replaces three maintenance and
 * auto-start entries, saves the lines, then reads values through the shared instance and puts an
 * owner into maintenance. The save runs before INIInstance is first touched in Main.
 */
using System;
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.Bridge.Example
{
    //Bridgeプログラムの使い方：設定ストアは LORREVIA_STORE_DB（未設定は作業フォルダの StoreDB.sqlite）
    public static class Program
    {
        public static void Main()
        {
            //=========================================================
            //List画面：読み込み、変更して保存
            //---------------------------------------------------------
            List<string> aLines = new List<string>(INIRefreshValues.GetINIStrings());
            Console.WriteLine("GetINIStrings:");
            // The " | " stands in for tabs only in the printout; aLines keeps its tabs.
            aLines.ForEach((inLine) => { Console.WriteLine("  " + inLine.Replace("\t", " | ")); });

            // Drops any existing line for the three keys so each is added back only once. Only the
            // first prefix includes the tab, so the other two also drop any key that merely begins
            // with that text.
            aLines.RemoveAll((inLine) => { return inLine.StartsWith("WebApp_InMaintenance\t") || inLine.StartsWith("WebApp_MaintenanceSiteNames") || inLine.StartsWith("Server_Service_AutoStartList"); });
            // Each added line is a name, a tab and a value, the same layout the lines were read
            // in.
            aLines.Add("WebApp_InMaintenance\tTrue");
            aLines.Add("WebApp_MaintenanceSiteNames\tshop.*");
            aLines.Add("Server_Service_AutoStartList\tBRG.*,LIMITED");
            INIRefreshValues.SaveINIStrings(aLines.ToArray());

            //=========================================================
            //共有インスタンス
            //---------------------------------------------------------
            INIRefreshValues aValues = INIRefreshValues.INIInstance;
            Console.WriteLine("LoadTime: " + aValues.LoadTime);
            Console.WriteLine("CheckInMaintenance(shop-east): " + aValues.CheckInMaintenance("shop-east"));
            Console.WriteLine("CheckInMaintenance(portal): " + aValues.CheckInMaintenance("portal"));
            UCSOwnerValue aOwnerValue = aValues.GetUCSOwnerValue("OWNER01-WEB");
            Console.WriteLine("GetUCSOwnerValue(OWNER01-WEB): " + aOwnerValue.MaximumNotificationPerMinutes + " per minute, heartbeat " + aOwnerValue.MinimumHeartBeatWatchMunutes + " minutes");
            foreach (AutoStartMember aMember in aValues.Server_Service_AutoStart_Members)
            {
                Console.WriteLine("AutoStart: " + aMember.RegularExpression + " " + aMember.AutoStartFunc);
            }

            //=========================================================
            //オーナーのメンテナンス
            //---------------------------------------------------------
            aValues.SetMaintenanceOwner(new Maintenance_Owner("OWNER01-WEB", true, false, false, false, false, false));
            Console.WriteLine("CheckInMaintenance_OwnerID_Web(OWNER01): " + aValues.CheckInMaintenance_OwnerID_Web("OWNER01"));
        }
    }
}
