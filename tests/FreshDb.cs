/*
 * Each test gets its own SQLite database, because xUnit makes a new instance of a FreshDb subclass
 * for every test. The constructor creates a unique temp folder, points the process-wide
 * DataDirectory at it, finds the db folder by walking up from the base directory and runs three
 * SQL scripts into it. The static helpers Sql, AddItemsC010ToC029 and Stored read DataDirectory
 * again, so they act on the database the latest constructor made. Test parallelization is switched
 * off for the assembly because that setting is shared by all tests.
 */
using System;
using System.IO;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Entity;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
    /// <summary>
    /// 每個測試一個新的 SQLite 資料庫 (App_Data 之替身)，由 stubs/ 與 db/ 之 SQL 檔建立
    /// </summary>
    public class FreshDb
    {
        public FreshDb()
        {
            // The 32-hex-digit GUID (format N) gives each test its own folder, so no database file
            // is shared between tests.
            String cDir = Path.Combine(Path.GetTempPath(), "ixlelin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(cDir);
            // Sql reads this DataDirectory value back to find ixlelin.db, so it must be set before
            // the scripts below run.
            AppDomain.CurrentDomain.SetData("DataDirectory", cDir);
            String cRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(cRoot, "db"))) cRoot = Path.GetDirectoryName(cRoot.TrimEnd('/'));
            // Scripts run in this fixed order, each sent whole as one command on its own
            // connection; a missing file makes File.ReadAllText throw and fails the test.
            foreach (String cFile in new String[] { "stubs/framework.sql", "db/schema.sql", "db/data.sql" })
            {
                Sql(File.ReadAllText(Path.Combine(cRoot, cFile)));
            }
        }
        /// <summary>
        /// 直接執行 SQL (測試資料之準備)
        /// </summary>
        public static void Sql(String cSQL)
        {
            String cFile = Path.Combine((String)AppDomain.CurrentDomain.GetData("DataDirectory"), "ixlelin.db");
            // SQLite creates ixlelin.db on first open, so the first script builds the file.
            using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + cFile))
            {
                objConnection.Open();
                SqliteCommand objCommand = objConnection.CreateCommand();
                objCommand.CommandText = cSQL;
                objCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// 加入 UOMPUTM 二十筆 C010..C029 (超過一頁與一次檢索之筆數)
        /// </summary>
        public static void AddItemsC010ToC029()
        {
            // Range(10, 20) yields 10 to 29, so keys run C010 to C029, and all twenty INSERTs go
            // in one script.
            Sql(String.Concat(Enumerable.Range(10, 20).Select(i => "INSERT INTO UOMPUTM (ITEM_NO, UOM_CODE, PU_UOM_CODE, UOM_XCHG) VALUES ('C0" + i + "', 'PCS', 'BOX', 1);")));
        }
        /// <summary>
        /// 依主鍵讀回 UOMPUTM，無則 null
        /// </summary>
        public static UOMPUTMEntity Stored(String cITEM_NO, String cUOM_CODE, String cPU_UOM_CODE)
        {
            // Stored opens and closes its own context, apart from any context a test still holds
            // open.
            StreamContext objTrans = new StreamContext("IXLELIN");
            UOMPUTMEntity objEntity = new UOMPUTMEntity { ITEM_NO = cITEM_NO, UOM_CODE = cUOM_CODE, PU_UOM_CODE = cPU_UOM_CODE };
            objTrans.RetrieveEntity(objEntity);
            objTrans.Close();
            // Verified is false when the key was not read back, and null lets tests assert that a
            // row is absent.
            return objEntity.Verified ? objEntity : null;
        }
    }
}
