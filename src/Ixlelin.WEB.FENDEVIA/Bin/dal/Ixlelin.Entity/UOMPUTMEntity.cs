/*
 * Holds one UOMTBLM row: item and unit codes, a Decimal UOM_XCHG value, create and change stamps,
 * six string security codes and an Int32 security level. Every property is a plain get/set over a
 * private field. Each property's AttributeMapping names UOMPUTM and its matching column. No member
 * checks, converts or derives a value, so any rule on these fields must be enforced by the code
 * that fills or reads the entity. Fields start as empty strings, 0 or DateTime.MinValue.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// UOMPUTM 採購計量單位換算
    /// </summary>
    public class UOMPUTMEntity : EntityObject
    {
        /// <summary>
        /// 料號
        /// </summary>
        private String _ITEM_NO = "";
        /// <summary>
        /// 計量單位
        /// </summary>
        private String _UOM_CODE = "";
        /// <summary>
        /// 採購單位代號
        /// </summary>
        private String _PU_UOM_CODE = "";
        /// <summary>
        /// 計量值中間變換
        /// </summary>
        private Decimal _UOM_XCHG = 0;
        /// <summary>
        /// 建檔日期
        /// </summary>
        private DateTime _ZADD_DATE = DateTime.MinValue;
        /// <summary>
        /// 建檔人
        /// </summary>
        private String _ZADD_USER = "";
        /// <summary>
        /// 修改日期
        /// </summary>
        private DateTime _ZCHG_DATE = DateTime.MinValue;
        /// <summary>
        /// 修改人
        /// </summary>
        private String _ZCHG_USER = "";
        /// <summary>
        /// 資訊安全代碼1
        /// </summary>
        private String _ZSECURITY_CODE1 = "";
        /// <summary>
        /// 資訊安全代碼2
        /// </summary>
        private String _ZSECURITY_CODE2 = "";
        /// <summary>
        /// 資訊安全代碼3
        /// </summary>
        private String _ZSECURITY_CODE3 = "";
        /// <summary>
        /// 資訊安全代碼4
        /// </summary>
        private String _ZSECURITY_CODE4 = "";
        /// <summary>
        /// 資訊安全代碼5
        /// </summary>
        private String _ZSECURITY_CODE5 = "";
        /// <summary>
        /// 資訊安全代碼6
        /// </summary>
        private String _ZSECURITY_CODE6 = "";
        /// <summary>
        /// 資訊安全等級
        /// </summary>
        private Int32 _ZSECURITY_RIGHT = 0;
        /// <summary>
        /// 料號
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "ITEM_NO")]
        public String ITEM_NO
        {
            // Starts as an empty string, so an unset entity reads as "" rather than null.
            get { return _ITEM_NO; }
            // Stored as given, with no trimming or case change; "A1" and "a1 " stay distinct
            // values.
            set { _ITEM_NO = value; }
        }
        /// <summary>
        /// 計量單位
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "UOM_CODE")]
        public String UOM_CODE
        {
            get { return _UOM_CODE; }
            set { _UOM_CODE = value; }
        }
        /// <summary>
        /// 採購單位代號
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "PU_UOM_CODE")]
        public String PU_UOM_CODE
        {
            // Returns "" until set. Nothing ties this value to UOM_CODE, so the two codes may be
            // equal, different or empty.
            get { return _PU_UOM_CODE; }
            set { _PU_UOM_CODE = value; }
        }
        /// <summary>
        /// 計量值中間變換
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "UOM_XCHG")]
        public Decimal UOM_XCHG
        {
            // Decimal keeps exact base-10 values, so 0.1 stays 0.1 instead of a binary
            // approximation. An unset row reads 0, and dividing a Decimal by it throws
            // DivideByZeroException.
            get { return _UOM_XCHG; }
            // No range check: zero and negative values are stored as given.
            set { _UOM_XCHG = value; }
        }
        /// <summary>
        /// 建檔日期
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE
        {
            // Returns DateTime.MinValue until set. DateTime is a value type and cannot be null, so
            // MinValue stands for an empty stamp.
            get { return _ZADD_DATE; }
            // The time part and Kind of the value are kept unchanged; nothing here converts
            // between local and UTC time.
            set { _ZADD_DATE = value; }
        }
        /// <summary>
        /// 建檔人
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "ZADD_USER")]
        public String ZADD_USER
        {
            get { return _ZADD_USER; }
            // Stored as given; no user name is filled in automatically when the entity is created.
            set { _ZADD_USER = value; }
        }
        /// <summary>
        /// 修改日期
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE
        {
            // Like ZADD_DATE, reads DateTime.MinValue until set, and is not updated automatically
            // when other properties change.
            get { return _ZCHG_DATE; }
            set { _ZCHG_DATE = value; }
        }
        /// <summary>
        /// 修改人
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "ZCHG_USER")]
        public String ZCHG_USER
        {
            get { return _ZCHG_USER; }
            // Stored as given, with no check that it differs from ZADD_USER.
            set { _ZCHG_USER = value; }
        }
        /// <summary>
        /// 資訊安全代碼1
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "ZSECURITY_CODE1")]
        public String ZSECURITY_CODE1
        {
            // The six ZSECURITY_CODE properties share one pattern. Each defaults to "" and stores
            // any string, and this class sets no link among them.
            get { return _ZSECURITY_CODE1; }
            set { _ZSECURITY_CODE1 = value; }
        }
        /// <summary>
        /// 資訊安全代碼2
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "ZSECURITY_CODE2")]
        public String ZSECURITY_CODE2
        {
            get { return _ZSECURITY_CODE2; }
            set { _ZSECURITY_CODE2 = value; }
        }
        /// <summary>
        /// 資訊安全代碼3
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "ZSECURITY_CODE3")]
        public String ZSECURITY_CODE3
        {
            get { return _ZSECURITY_CODE3; }
            set { _ZSECURITY_CODE3 = value; }
        }
        /// <summary>
        /// 資訊安全代碼4
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "ZSECURITY_CODE4")]
        public String ZSECURITY_CODE4
        {
            get { return _ZSECURITY_CODE4; }
            set { _ZSECURITY_CODE4 = value; }
        }
        /// <summary>
        /// 資訊安全代碼5
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "ZSECURITY_CODE5")]
        public String ZSECURITY_CODE5
        {
            get { return _ZSECURITY_CODE5; }
            set { _ZSECURITY_CODE5 = value; }
        }
        /// <summary>
        /// 資訊安全代碼6
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "ZSECURITY_CODE6")]
        public String ZSECURITY_CODE6
        {
            // Returns "" until set, like the other five codes.
            get { return _ZSECURITY_CODE6; }
            set { _ZSECURITY_CODE6 = value; }
        }
        /// <summary>
        /// 資訊安全等級
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "ZSECURITY_RIGHT")]
        public Int32 ZSECURITY_RIGHT
        {
            // Int32 defaults to 0, so an unset level reads the same as one explicitly set to 0.
            get { return _ZSECURITY_RIGHT; }
            // Any Int32 is accepted, including negatives; no range is enforced here.
            set { _ZSECURITY_RIGHT = value; }
        }
    }
}
