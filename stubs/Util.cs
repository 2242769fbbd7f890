// Stand-in for Ixlelin.Framework.Util: trace lines, request and config access, conversions,
// key=value splitting and VContexts, the framework's plain name/value holder.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Web;
using Dot.StreamObject;
using Mono.Data.Sqlite;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// 追蹤紀錄：Debug 於 IXLELIN_DEBUG_LOG 時寫出，Error 一律寫出
    /// </summary>
    public class ZZTrace
    {
        public static Boolean IXLELIN_DEBUG_LOG = false;

        public static void Debug(String cFileName, String cMessage)
        {
            if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine("DEBUG " + cFileName + " " + cMessage);
        }
        public static void Error(String cFileName, Object objError)
        {
            Console.Error.WriteLine("ERROR " + cFileName + " " + objError);
        }
    }

    /// <summary>
    /// 一般共用函式
    /// </summary>
    public class ZZGeneral
    {
        public static String Base64Encoder(String cText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
        }
        /// <summary>
        /// 請求欄位 (查詢字串或表單)，無則空字串
        /// </summary>
        public static String XRequest(String cName)
        {
            return HttpContext.Current == null ? "" : HttpContext.Current.Request[cName] ?? "";
        }
        /// <summary>
        /// 組態 appSettings 之 ZZDbName：連線字串名稱
        /// </summary>
        public static String DbName()
        {
            return ConfigurationManager.AppSettings["ZZDbName"] ?? "";
        }
        /// <summary>
        /// 框架資料表查詢：每列一個 VContexts
        /// </summary>
        internal static List<VContexts> Rows(StreamContext objTrans, String cSQL, params Object[] objArgs)
        {
            List<VContexts> objRows = new List<VContexts>();
            using (SqliteDataReader objReader = objTrans.Command(cSQL, objArgs).ExecuteReader())
            {
                while (objReader.Read())
                {
                    VContexts objRow = new VContexts();
                    for (int i = 0; i < objReader.FieldCount; i++) objRow[objReader.GetName(i)] = Convert.ToString(objReader.GetValue(i), CultureInfo.InvariantCulture);
                    objRows.Add(objRow);
                }
            }
            return objRows;
        }
        internal static VContexts Row(StreamContext objTrans, String cSQL, params Object[] objArgs)
        {
            List<VContexts> objRows = Rows(objTrans, cSQL, objArgs);
            return objRows.Count > 0 ? objRows[0] : new VContexts();
        }
    }

    /// <summary>
    /// 型別轉換
    /// </summary>
    public class XConvert
    {
        public String ZZLiveBlock = "";
        public StreamContext Trans;

        public String ToDateTimeString(DateTime dValue)
        {
            return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy/MM/dd HH:mm:ss");
        }
        public String ToString(Object objValue)
        {
            return Convert.ToString(objValue, CultureInfo.InvariantCulture);
        }
        public Decimal ToDecimal(String cValue)
        {
            Decimal nValue;
            Decimal.TryParse(cValue, NumberStyles.Number, CultureInfo.InvariantCulture, out nValue);
            return nValue;
        }
    }

    /// <summary>
    /// 空值判斷
    /// </summary>
    public class Util
    {
        public static Boolean IsNullOrEmpty(String cValue)
        {
            return String.IsNullOrEmpty(cValue);
        }
        public static Boolean IsNullOrEmpty(Decimal nValue)
        {
            return nValue == 0;
        }
    }

    /// <summary>
    /// 字串解析：Separator 分項，Separatorb 分名稱與值，各項可為 Base64
    /// </summary>
    public class Spliter
    {
        private String _Text;
        private VContexts _Values = new VContexts();
        public Char Separator = ';';
        public Char Separatorb = '=';
        public Boolean DecodeBase64 = false;

        public Spliter(String cText)
        {
            _Text = cText;
        }
        public void Split()
        {
            foreach (String cItem in _Text.Split(new Char[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                String cPair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cItem)) : cItem;
                Int32 i = cPair.IndexOf(Separatorb);
                if (i >= 0) _Values[cPair.Substring(0, i)] = cPair.Substring(i + 1);
            }
        }
        public String this[String cName]
        {
            get { return _Values[cName]; }
        }
    }

    /// <summary>
    /// 名稱與值之集合，無此名稱則為空字串
    /// </summary>
    public class VContexts
    {
        private Dictionary<String, String> _Values = new Dictionary<String, String>();

        public String this[String cName]
        {
            get { String cValue; return _Values.TryGetValue(cName, out cValue) ? cValue : ""; }
            set { _Values[cName] = value ?? ""; }
        }
        public Int32 Count
        {
            get { return _Values.Count; }
        }
        internal IEnumerable<String> Names
        {
            get { return _Values.Keys; }
        }
        public String getValue(String cName)
        {
            return this[cName];
        }
        public Int32 getInteger(String cName)
        {
            Int32 nValue;
            Int32.TryParse(this[cName], out nValue);
            return nValue;
        }
        public Boolean getBoolean(String cName)
        {
            String cValue = this[cName].ToUpper();
            return cValue == "1" || cValue == "Y" || cValue == "YES" || cValue == "TRUE";
        }
    }
}
