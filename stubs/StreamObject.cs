// Stand-in for Dot.StreamObject, the ERP's ORM: maps entities by [AttributeMapping] onto SQLite
// (Mono.Data.Sqlite), keys from the table's primary key, criteria as parameterised SQL.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
    /// <summary>
    /// 欄位對應：資料表與欄位名稱
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public String TableName = "";
        public String ColumnName = "";
        public String Name = "";
        internal PropertyInfo Property;
        /// <summary>
        /// 類別之欄位對應
        /// </summary>
        internal static List<AttributeMapping> Of(Type objType)
        {
            List<AttributeMapping> objMappings = new List<AttributeMapping>();
            foreach (PropertyInfo objProperty in objType.GetProperties())
            {
                foreach (AttributeMapping objMapping in objProperty.GetCustomAttributes(typeof(AttributeMapping), true))
                {
                    objMappings.Add(new AttributeMapping { TableName = objMapping.TableName, ColumnName = objMapping.ColumnName, Name = objProperty.Name, Property = objProperty });
                }
            }
            return objMappings;
        }
    }

    /// <summary>
    /// 實體物件
    /// </summary>
    public class EntityObject
    {
        public Boolean Verified = false;
    }

    /// <summary>
    /// 資料庫聯結：組態中名為 DbName 的連線字串
    /// </summary>
    public class StreamContext
    {
        private static Dictionary<String, List<String>> _Keys = new Dictionary<String, List<String>>();
        private SqliteConnection _Connection;
        private SqliteTransaction _Transaction;

        public StreamContext(String cDbName)
        {
            _Connection = new SqliteConnection(ConfigurationManager.ConnectionStrings[cDbName].ConnectionString);
        }
        /// <summary>
        /// 可寫入：開啟交易
        /// </summary>
        public Boolean Writeable
        {
            set { if (value && _Transaction == null) _Transaction = Open().BeginTransaction(); }
        }
        public void Commit()
        {
            if (_Transaction != null) _Transaction.Commit();
            _Transaction = null;
        }
        public void RollBack()
        {
            if (_Transaction != null) _Transaction.Rollback();
            _Transaction = null;
        }
        public void Close()
        {
            RollBack();
            _Connection.Close();
        }
        private SqliteConnection Open()
        {
            if (_Connection.State != System.Data.ConnectionState.Open) _Connection.Open();
            return _Connection;
        }
        /// <summary>
        /// 命令：參數依序為 @p0, @p1...
        /// </summary>
        internal SqliteCommand Command(String cSQL, IList<Object> objArgs)
        {
            SqliteCommand objCommand = Open().CreateCommand();
            objCommand.Transaction = _Transaction;
            objCommand.CommandText = cSQL;
            for (int i = 0; i < objArgs.Count; i++)
            {
                Object objValue = objArgs[i];
                if (objValue is DateTime) objValue = (DateTime)objValue == DateTime.MinValue ? null : ((DateTime)objValue).ToString("yyyy-MM-dd HH:mm:ss");
                else if (objValue is Decimal) objValue = Convert.ToDouble(objValue);
                objCommand.Parameters.Add(new SqliteParameter("@p" + i, objValue ?? DBNull.Value));
            }
            return objCommand;
        }
        /// <summary>
        /// 資料表主鍵欄位
        /// </summary>
        internal List<String> Keys(String cTableName)
        {
            lock (_Keys)
            {
                if (!_Keys.ContainsKey(cTableName))
                {
                    SortedList<Int64, String> objKeys = new SortedList<Int64, String>();
                    using (SqliteDataReader objReader = Command("PRAGMA table_info(" + cTableName + ")", new Object[0]).ExecuteReader())
                    {
                        while (objReader.Read())
                        {
                            if (Convert.ToInt64(objReader["pk"]) > 0) objKeys.Add(Convert.ToInt64(objReader["pk"]), Convert.ToString(objReader["name"]));
                        }
                    }
                    _Keys[cTableName] = new List<String>(objKeys.Values);
                }
                return _Keys[cTableName];
            }
        }
        private String KeyWhere(EntityObject objEntity, List<AttributeMapping> objMappings, List<Object> objArgs)
        {
            List<String> objTerms = new List<String>();
            foreach (AttributeMapping objMapping in objMappings)
            {
                if (!Keys(objMapping.TableName).Contains(objMapping.ColumnName)) continue;
                objArgs.Add(objMapping.Property.GetValue(objEntity));
                objTerms.Add(objMapping.ColumnName + " = @p" + (objArgs.Count - 1));
            }
            return " WHERE " + String.Join(" AND ", objTerms);
        }
        private static void Fill(EntityObject objEntity, List<AttributeMapping> objMappings, SqliteDataReader objReader)
        {
            foreach (AttributeMapping objMapping in objMappings)
            {
                Object objValue = objReader[objMapping.ColumnName];
                Type objType = objMapping.Property.PropertyType;
                if (objValue == DBNull.Value) objValue = objType == typeof(String) ? "" : Activator.CreateInstance(objType);
                objMapping.Property.SetValue(objEntity, Convert.ChangeType(objValue, objType, CultureInfo.InvariantCulture));
            }
            objEntity.Verified = true;
        }
        /// <summary>
        /// 依主鍵載入，並設定 Verified
        /// </summary>
        public void RetrieveEntity(EntityObject objEntity)
        {
            List<AttributeMapping> objMappings = AttributeMapping.Of(objEntity.GetType());
            List<Object> objArgs = new List<Object>();
            String cSQL = "SELECT * FROM " + objMappings[0].TableName + KeyWhere(objEntity, objMappings, objArgs);
            objEntity.Verified = false;
            using (SqliteDataReader objReader = Command(cSQL, objArgs).ExecuteReader())
            {
                if (objReader.Read()) Fill(objEntity, objMappings, objReader);
            }
        }
        /// <summary>
        /// 第一筆符合條件的資料，無則 null
        /// </summary>
        public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
        {
            List<EntityObject> objEntitys = RetrieveEntitys(objCriteria);
            return objEntitys.Count > 0 ? objEntitys[0] : null;
        }
        public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
        {
            return RetrieveEntitys(objCriteria).ConvertAll(objEntity => (T)objEntity);
        }
        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria)
        {
            List<AttributeMapping> objMappings = AttributeMapping.Of(objCriteria.EntityType);
            List<Object> objArgs = new List<Object>();
            String cWhere = objCriteria.Condition.ToSQL(objArgs);
            String cSQL = "SELECT * FROM " + objMappings[0].TableName + (cWhere == "" ? "" : " WHERE " + cWhere)
                + (objCriteria.Orders.Count == 0 ? "" : " ORDER BY " + String.Join(", ", objCriteria.Orders))
                + (objCriteria.Top > 0 ? " LIMIT " + objCriteria.Top : "");
            List<EntityObject> objEntitys = new List<EntityObject>();
            using (SqliteDataReader objReader = Command(cSQL, objArgs).ExecuteReader())
            {
                while (objReader.Read())
                {
                    EntityObject objEntity = (EntityObject)Activator.CreateInstance(objCriteria.EntityType);
                    Fill(objEntity, objMappings, objReader);
                    objEntitys.Add(objEntity);
                }
            }
            return objEntitys;
        }
        /// <summary>
        /// 新實體新增，已驗證實體修正
        /// </summary>
        public void SaveChanges(EntityObject objEntity)
        {
            List<AttributeMapping> objMappings = AttributeMapping.Of(objEntity.GetType());
            List<Object> objArgs = new List<Object>();
            List<String> objColumns = new List<String>();
            List<String> objValues = new List<String>();
            foreach (AttributeMapping objMapping in objMappings)
            {
                objArgs.Add(objMapping.Property.GetValue(objEntity));
                objColumns.Add(objMapping.ColumnName);
                objValues.Add("@p" + (objArgs.Count - 1));
            }
            String cSQL = "INSERT INTO " + objMappings[0].TableName + " (" + String.Join(", ", objColumns) + ") VALUES (" + String.Join(", ", objValues) + ")";
            if (objEntity.Verified)
            {
                for (int i = 0; i < objColumns.Count; i++) objColumns[i] += " = " + objValues[i];
                cSQL = "UPDATE " + objMappings[0].TableName + " SET " + String.Join(", ", objColumns) + KeyWhere(objEntity, objMappings, objArgs);
            }
            Command(cSQL, objArgs).ExecuteNonQuery();
            objEntity.Verified = true;
        }
        public void DeleteEntity(EntityObject objEntity)
        {
            List<AttributeMapping> objMappings = AttributeMapping.Of(objEntity.GetType());
            List<Object> objArgs = new List<Object>();
            Command("DELETE FROM " + objMappings[0].TableName + KeyWhere(objEntity, objMappings, objArgs), objArgs).ExecuteNonQuery();
        }
    }

    /// <summary>
    /// 檢索條件：實體類別、筆數、排序、條件
    /// </summary>
    public class CriteriaRetrieve
    {
        public Type EntityType;
        public Int32 Top = 0;
        internal Condition Condition = new Condition();
        internal List<String> Orders = new List<String>();

        public CriteriaRetrieve(Type objEntityType)
        {
            EntityType = objEntityType;
        }
        public Condition NewCondition()
        {
            return Condition;
        }
        public void OrderBy(String cColumnName, Boolean bAsc)
        {
            Orders.Add(cColumnName + (bAsc ? " ASC" : " DESC"));
        }
    }

    /// <summary>
    /// 條件：各項以 AND 相接，NewCondition 所建之子條件以 OR 相接成一項
    /// </summary>
    public class Condition
    {
        private List<Object[]> _Terms = new List<Object[]>();
        private List<Condition> _Conditions = new List<Condition>();

        public Condition NewCondition()
        {
            Condition objCondition = new Condition();
            _Conditions.Add(objCondition);
            return objCondition;
        }
        internal void Add(String cColumnName, String cOperator, Object objValue)
        {
            _Terms.Add(new Object[] { cColumnName, cOperator, objValue });
        }
        public void Equals(String cColumnName, Object objValue)
        {
            Add(cColumnName, "=", objValue);
        }
        public void GreaterThan(String cColumnName, Object objValue)
        {
            Add(cColumnName, ">", objValue);
        }
        public void LessThan(String cColumnName, Object objValue)
        {
            Add(cColumnName, "<", objValue);
        }
        /// <summary>
        /// 欄位包含文字；欄位或文字為空則不加條件
        /// </summary>
        public void Expression(String cColumnName, String cText)
        {
            if (cColumnName != "" && cText != "") Add(cColumnName, "LIKE", "%" + cText + "%");
        }
        internal String ToSQL(List<Object> objArgs)
        {
            List<String> objSQL = new List<String>();
            foreach (Object[] objTerm in _Terms)
            {
                objArgs.Add(objTerm[2]);
                objSQL.Add(objTerm[0] + " " + objTerm[1] + " @p" + (objArgs.Count - 1));
            }
            List<String> objOrs = new List<String>();
            foreach (Condition objCondition in _Conditions)
            {
                String cSQL = objCondition.ToSQL(objArgs);
                if (cSQL != "") objOrs.Add("(" + cSQL + ")");
            }
            if (objOrs.Count > 0) objSQL.Add("(" + String.Join(" OR ", objOrs) + ")");
            return String.Join(" AND ", objSQL);
        }
    }

    /// <summary>
    /// 查詢列：執行 CommandText，逐列讀取
    /// </summary>
    public class QueryRows
    {
        private StreamContext _Trans;
        private SqliteDataReader _Reader;
        private Int32 _Count = 0;
        public String CommandText = "";
        public Int32 Top = 0;
        public Boolean EOF = true;

        public QueryRows(StreamContext objTrans)
        {
            _Trans = objTrans;
        }
        public void Open()
        {
            _Reader = _Trans.Command(CommandText, new Object[0]).ExecuteReader();
            _Count = 0;
            MoveNext();
        }
        public void MoveNext()
        {
            EOF = (Top > 0 && _Count >= Top) || !_Reader.Read();
            _Count++;
        }
        public Object this[Int32 i]
        {
            get { return _Reader.IsDBNull(i) ? "" : _Reader.GetValue(i); }
        }
        public void Close()
        {
            _Reader.Close();
        }
    }
}
