/*
 * Reads and writes settings stores in one SQLite table, with one row per app name, owner ID and
 * store name holding the joined lines and an update code. Each call opens its own connection,
 * makes sure the table exists, runs one parameterized statement and closes.
 */
using System;
using Microsoft.Data.Sqlite;

namespace lorrevia.com.UCS.Central
{
    //設定ストアのDB（SQLite）、1ストア1行
    public class StoreDBConnect
    {
        /// <summary>
        /// A relative file name, so the database lands in the working folder.
        /// </summary>
        private const string c_DefaultConnectionString = "Data Source=StoreDB.sqlite";
        private const string c_CreateTable = "CREATE TABLE IF NOT EXISTS INIStore (AppName TEXT NOT NULL, OwnerID TEXT NOT NULL, StoreName TEXT NOT NULL, INIStrings TEXT NOT NULL, UpdateCD TEXT NOT NULL, PRIMARY KEY (AppName, OwnerID, StoreName))";
        private const string c_Select = "SELECT INIStrings, UpdateCD FROM INIStore WHERE AppName = $AppName AND OwnerID = $OwnerID AND StoreName = $StoreName";
        /// <summary>
        /// INSERT OR REPLACE on the three-column primary key creates the row the first time and
        /// overwrites it afterwards, whatever update code was stored.
        /// </summary>
        private const string c_Save = "INSERT OR REPLACE INTO INIStore (AppName, OwnerID, StoreName, INIStrings, UpdateCD) VALUES ($AppName, $OwnerID, $StoreName, $INIStrings, $UpdateCD)";
        private string m_ConnectionString;

        public StoreDBConnect(string inConnectionString)
        {
            this.m_ConnectionString = inConnectionString;
        }

        //指定なしの場合（LORREVIA_STORE_DB）
        internal static StoreDBConnect Default
        {
            // The variable is read on every access, and each access returns a new object; its
            // value is used as the whole connection string.
            get { return new StoreDBConnect(Environment.GetEnvironmentVariable("LORREVIA_STORE_DB") ?? c_DefaultConnectionString); }
        }


        //=========================================================
        //読み書き
        //---------------------------------------------------------
        //行がない場合はnull
        internal string Read(string inAppName, string inOwnerID, string inStoreName, out string outUpdateCD)
        {
            // When no row exists, INIStore sees a null result and an empty update code.
            outUpdateCD = String.Empty;
            using (SqliteConnection aConnection = this.doOpen())
            using (SqliteCommand aCommand = this.doGetCommand(aConnection, c_Select, inAppName, inOwnerID, inStoreName))
            using (SqliteDataReader aReader = aCommand.ExecuteReader())
            {
                if (!aReader.Read()) { return null; }
                outUpdateCD = aReader.GetString(1);
                // Column 0 is INIStrings and column 1 is UpdateCD, in SELECT order.
                return aReader.GetString(0);
            }
        }
        internal void Save(string inAppName, string inOwnerID, string inStoreName, string inINIStrings, string inUpdateCD)
        {
            using (SqliteConnection aConnection = this.doOpen())
            using (SqliteCommand aCommand = this.doGetCommand(aConnection, c_Save, inAppName, inOwnerID, inStoreName))
            {
                aCommand.Parameters.AddWithValue("$INIStrings", inINIStrings);
                aCommand.Parameters.AddWithValue("$UpdateCD", inUpdateCD);
                aCommand.ExecuteNonQuery();
            }
        }

        private SqliteConnection doOpen()
        {
            SqliteConnection aConnection = new SqliteConnection(this.m_ConnectionString);
            // The caller owns the returned open connection and must dispose it, as Read and Save
            // do with using.
            aConnection.Open();
            using (SqliteCommand aCommand = aConnection.CreateCommand())
            {
                aCommand.CommandText = c_CreateTable;
                // The table is created on every open, so a new database file needs no setup step.
                aCommand.ExecuteNonQuery();
            }
            return aConnection;
        }
        private SqliteCommand doGetCommand(SqliteConnection inConnection, string inSQL, string inAppName, string inOwnerID, string inStoreName)
        {
            SqliteCommand aCommand = inConnection.CreateCommand();
            aCommand.CommandText = inSQL;
            // The keys are bound as parameters rather than spliced into the SQL text.
            aCommand.Parameters.AddWithValue("$AppName", inAppName);
            aCommand.Parameters.AddWithValue("$OwnerID", inOwnerID);
            aCommand.Parameters.AddWithValue("$StoreName", inStoreName);
            return aCommand;
        }
    }
}
