// Stand-in for Ixlelin.Framework.Business: the business-logic base, its event arguments and exception,
// and the framework services that read the framework's tables (stubs/framework.sql) through Dot.StreamObject.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 業務邏輯基底
    /// </summary>
    public class BLogic
    {
        public StreamContext Trans;
        public String ZZLiveBlock = "";
        public String ZZLOGON_ID = "";
    }

    /// <summary>
    /// 業務異常：欄位、邏輯代碼、參考值
    /// </summary>
    public class LogisticException : Exception
    {
        public String Name;
        public String Logistic;
        public String Refx;

        public LogisticException(String cName, String cLogistic, String cRefx) : base(cName + " " + cLogistic + " " + cRefx)
        {
            Name = cName;
            Logistic = cLogistic;
            Refx = cRefx;
        }
    }

    /// <summary>
    /// 事件參數
    /// </summary>
    public class XEventArgs
    {
        public String UDEF_CODE = "";
        public String Events = "";
        public String STATUS_CODE = "";
        public String Sender = "";
        public Int32 Top = 0;
        public VContexts Data = new VContexts();
    }

    /// <summary>
    /// 欄位預設：給定值不為空則用之，否則取該 UID 與欄位之預設值
    /// </summary>
    public class ZZDefault : BLogic
    {
        public String UID_CODE = "";

        public String getDefault(String cFieldName, String cValue)
        {
            if (cValue != "") return cValue;
            return ZZGeneral.Row(Trans, "SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND FIELD_NAME = @p1", UID_CODE, cFieldName)["DEFAULT_VALUE"];
        }
        public Decimal getDefault(String cFieldName, Decimal nValue)
        {
            return nValue != 0 ? nValue : new XConvert().ToDecimal(getDefault(cFieldName, ""));
        }
    }

    /// <summary>
    /// 資料權限：使用者之資訊安全代碼與等級；條件保留等級不高於使用者者
    /// </summary>
    public class ZZDataPermission : BLogic
    {
        public String TABLE_NAME = "";
        public VContexts ACCESS_AUTH = new VContexts();

        public void DataAccessRight()
        {
            ACCESS_AUTH = ZZGeneral.Row(Trans, "SELECT * FROM ZZUSER WHERE LOGON_ID = @p0", ZZLOGON_ID);
        }
        public void AccessCondition(Condition objCondition)
        {
            objCondition.Add("ZSECURITY_RIGHT", "<=", ACCESS_AUTH.getInteger("SECURITY_RIGHT"));
        }
        public void UpdateCondition(Condition objCondition)
        {
            AccessCondition(objCondition);
        }
        public void DeleteCondition(Condition objCondition)
        {
            AccessCondition(objCondition);
        }
    }

    /// <summary>
    /// 作業權限：ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE
    /// </summary>
    public class ZZDocsPermission : BLogic
    {
        public Boolean AccessRight(String cUID_CODE, String cLOGON_ID, String cRIGHT_CODE)
        {
            return ZZGeneral.Rows(Trans, "SELECT 1 FROM ZZDOCS_RIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", cUID_CODE, cLOGON_ID, cRIGHT_CODE).Count > 0;
        }
    }

    /// <summary>
    /// 系統設定：儲存值，否則給定之預設；YES 為真
    /// </summary>
    public class ZZSetting : BLogic
    {
        public Boolean getBoolean(String cSETTING_CODE, String cDefault)
        {
            List<VContexts> objRows = ZZGeneral.Rows(Trans, "SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", cSETTING_CODE);
            return (objRows.Count > 0 ? objRows[0]["SETTING_VALUE"] : cDefault).ToUpper() == "YES";
        }
    }

    /// <summary>
    /// 儲存之 SQL 敘述 (USQL_CODE)
    /// </summary>
    public class ZZSQLStatement : BLogic
    {
        public String UID_CODE = "";
        public Int32 Restrict = 0;
        public ZZQLite oZZQLite;

        public void Process(String cUSQL_CODE)
        {
            oZZQLite = new ZZQLite(ZZGeneral.Row(Trans, "SELECT SQL_TEXT FROM ZZSQL WHERE USQL_CODE = @p0", cUSQL_CODE)["SQL_TEXT"]);
            oZZQLite.Restrict = Restrict;
        }
    }

    /// <summary>
    /// SQL 敘述：選取欄位為 AttributeMappings，加上條件與筆數
    /// </summary>
    public class ZZQLite
    {
        private String _SQL;
        private List<String> _Wheres = new List<String>();
        public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
        public Int32 Restrict = 0;
        public String SQLStatement = "";

        public ZZQLite(String cSQL)
        {
            _SQL = cSQL;
            Match objMatch = Regex.Match(cSQL, @"^\s*SELECT\s+(.*?)\s+FROM\s", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            foreach (String cColumn in objMatch.Groups[1].Value.Split(','))
            {
                String[] cParts = cColumn.Trim().Split('.');
                AttributeMappings.Add(new AttributeMapping { TableName = cParts[0], ColumnName = cParts[cParts.Length - 1], Name = cParts[cParts.Length - 1] });
            }
        }
        /// <summary>
        /// 欄位包含值；ZZLOOKUP_ANY_COLUMN 時為 ; 分隔之任一欄位；欄位或值為空則不加
        /// </summary>
        public void AddXWhereClause(String cKind, String cColumns, String cValue)
        {
            List<String> objTerms = new List<String>();
            foreach (String cColumn in cColumns.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (cValue != "") objTerms.Add(cColumn + " LIKE '%" + cValue.Replace("'", "''") + "%'");
            }
            if (objTerms.Count > 0) _Wheres.Add("(" + String.Join(" OR ", objTerms) + ")");
        }
        public void Make()
        {
            Int32 i = _SQL.IndexOf(" ORDER BY ", StringComparison.OrdinalIgnoreCase);
            String cHead = i < 0 ? _SQL : _SQL.Substring(0, i);
            SQLStatement = cHead + (_Wheres.Count == 0 ? "" : " WHERE " + String.Join(" AND ", _Wheres))
                + (i < 0 ? "" : _SQL.Substring(i)) + (Restrict > 0 ? " LIMIT " + Restrict : "");
        }
    }

    /// <summary>
    /// 欄位屬性：是否為資料表主鍵
    /// </summary>
    public class ZZCOLUMN : BLogic
    {
        public Boolean PK_COLUMN_BIT = false;

        public void getDefault(String cTableName, String cColumnName)
        {
            PK_COLUMN_BIT = Trans.Keys(cTableName).Contains(cColumnName);
        }
    }

    /// <summary>
    /// 儲存格：宣告之欄位與資料列
    /// </summary>
    public class Wxf
    {
        private VContexts _Row;
        public List<AttributeMapping> Columns = new List<AttributeMapping>();
        public List<VContexts> Rows = new List<VContexts>();

        public void XDeclareStart()
        {
            Columns.Clear();
            Rows.Clear();
        }
        public void XDeclare(AttributeMapping objAttributeMapping)
        {
            Columns.Add(objAttributeMapping);
        }
        public void XDeclareFinal()
        {
        }
        public void AddNew()
        {
            _Row = new VContexts();
        }
        public Object this[String cName]
        {
            get { return _Row[cName]; }
            set { _Row[cName] = new XConvert().ToString(value); }
        }
        public String PK_DATA
        {
            get { return _Row["PK_DATA"]; }
            set { _Row["PK_DATA"] = value; }
        }
        public void Update()
        {
            Rows.Add(_Row);
        }
    }

    /// <summary>
    /// 自訂欄位：該 UID 儲存之欄位定義
    /// </summary>
    public class ZZCDF : BLogic
    {
        public String UID_CODE = "";
        public List<VContexts> ZZCDFS = new List<VContexts>();

        public void Process()
        {
            ZZCDFS = ZZGeneral.Rows(Trans, "SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
        }
    }

    /// <summary>
    /// 主鍵產生器 (此作業未用，僅保存設定)
    /// </summary>
    public class ZZHDKeyLib : BLogic
    {
    }

    /// <summary>
    /// 選項來源 (僅保存設定)
    /// </summary>
    public class XOption : BLogic
    {
        public String UID_CODE = "";
    }

    /// <summary>
    /// 欄位相依 (無相依)
    /// </summary>
    public class XDepend : BLogic
    {
        public String UID_CODE = "";
        public List<VContexts> Depends = new List<VContexts>();

        public void Process()
        {
        }
    }
}
