/*
 * Loads one settings store into a list of records, keyed by app name, owner ID and store name, and
 * writes it back through StoreDBConnect. The constructor reads the row once, so the object
 * reflects the database as of its creation. Records change only in memory until Save or
 * Save_INIStrings runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace lorrevia.com.UCS.Central
{
    //オーナーごとの名前付き設定ストア、1行1レコード（名前と値のタブ区切り）
    public class INIStore
    {
        private string m_AppName;
        private string m_OwnerID;
        private string m_StoreName;
        private bool m_ReadOnly;
        private StoreDBConnect m_StoreDBConnect;
        /// <summary>
        /// The update code read with the row, or from the last save; it is empty when no row
        /// existed.
        /// </summary>
        private string m_UpdateCD;
        private List<INIStoreRecord> m_Records = new List<INIStoreRecord>();

        public INIStore(string inAppName, string inOwnerID, string inStoreName, bool inReadOnly, bool inMustExist)
            : this(inAppName, inOwnerID, inStoreName, inReadOnly, inMustExist, StoreDBConnect.Default)
        {
        }
        public INIStore(string inAppName, string inOwnerID, string inStoreName, bool inReadOnly, bool inMustExist, StoreDBConnect inStoreDBConnect)
        {
            this.m_AppName = inAppName;
            this.m_OwnerID = inOwnerID;
            this.m_StoreName = inStoreName;
            this.m_ReadOnly = inReadOnly;
            this.m_StoreDBConnect = inStoreDBConnect;

            string aINIStrings = this.m_StoreDBConnect.Read(inAppName, inOwnerID, inStoreName, out this.m_UpdateCD);
            this.StoreCDNotFound = (aINIStrings == null);
            if (this.StoreCDNotFound)
            {
                // With inMustExist false, a missing store leaves the record list empty, and a
                // later Save creates the row.
                if (inMustExist) { throw new UserException("INIStore not found : " + inAppName + "/" + inOwnerID + "/" + inStoreName); }
                return;
            }
            this.doSetINIStrings(aINIStrings.Split('\n'));
        }

        public bool StoreCDNotFound { get; private set; }

        //ない場合は空のレコードを追加
        public INIStoreRecord this[string inName]
        {
            get
            {
                INIStoreRecord aRecord = this.m_Records.Find((inRecord) => { return inRecord.Name == inName; });
                if (aRecord == null)
                {
                    aRecord = new INIStoreRecord(inName, new string[0]);
                    // Looking up an absent name adds a record for it, so the next save writes it
                    // out, either empty or holding whatever default a getter stored. When names
                    // are duplicated, the first match wins.
                    this.m_Records.Add(aRecord);
                }
                return aRecord;
            }
        }


        //=========================================================
        //List画面
        //---------------------------------------------------------
        public string[] INIRecordStrings
        {
            // Each line is the name followed by its values, tab-separated; a record with no values
            // becomes just the name.
            get { return this.m_Records.Select((inRecord) => { return String.Join("\t", inRecord.Params.Prepend(inRecord.Name)); }).ToArray(); }
        }
        public void Save_INIStrings(string[] inINIStrings)
        {
            this.doSetINIStrings(inINIStrings);
            // Replaces every record with the given lines and saves them under the update code held
            // since loading or the last save.
            this.Save(this.m_UpdateCD);
        }
        private void doSetINIStrings(string[] inINIStrings)
        {
            this.m_Records = new List<INIStoreRecord>();
            foreach (string aLine in inINIStrings)
            {
                if (String.IsNullOrWhiteSpace(aLine)) { continue; }
                // Blank lines are skipped. "Server_Service_AutoStartList\tBRG.*,LIMITED" becomes
                // the name Server_Service_AutoStartList with the single value BRG.*,LIMITED.
                string[] aItems = aLine.Split('\t');
                this.m_Records.Add(new INIStoreRecord(aItems[0], aItems.Skip(1).ToArray()));
            }
        }


        //=========================================================
        //保存
        //---------------------------------------------------------
        public void Save(string inUpdateCD)
        {
            if (this.m_ReadOnly) { throw new UserException("INIStore is read only : " + this.m_AppName + "/" + this.m_OwnerID + "/" + this.m_StoreName); }

            // The lines are joined with newlines, the separator the constructor splits on.
            this.m_StoreDBConnect.Save(this.m_AppName, this.m_OwnerID, this.m_StoreName, String.Join("\n", this.INIRecordStrings), inUpdateCD);
            this.m_UpdateCD = inUpdateCD;
            this.StoreCDNotFound = false;
        }
    }
}
