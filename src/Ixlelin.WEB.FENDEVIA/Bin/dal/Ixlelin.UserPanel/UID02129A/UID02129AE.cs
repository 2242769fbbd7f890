/*
 * Holds one purchase unit-of-measure conversion row: an item number, a base unit code, a purchase
 * unit code and a decimal conversion value. It also carries two item descriptions, data status and
 * activity codes, six security codes, a security level and create/change audit fields. The item,
 * unit, purchase-unit and conversion properties map to columns of UOMPUTM, and the two
 * descriptions map to VARIABLE. PK_DATA joins the three key fields into a '|'-separated list of
 * Base64-encoded name=value pairs, the same shape the PICKUP branch of the UI class splits apart.
 * The UI commits only while Exceptions is empty, and it accepts a retrieved entity only once
 * DATA_STATUS_CODE reads "Verified" instead of the starting "Unproven".
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;



namespace Ixlelin.UserPanel
{
    /// <summary>
    /// 採購計量單位換算
    /// </summary>
    public class UID02129AE  : EntityObject
    {
        /// <summary>
        /// 料號
        /// </summary>
        private String _ITEM_NO = "";
        /// <summary>
        /// 存貨簡稱描述
        /// </summary>
        private String _ITEM_NAME01 = "";
        /// <summary>
        /// 計量單位
        /// </summary>
        private String _UOM_CODE = "";
        /// <summary>
        /// 存貨描述
        /// </summary>
        private String _ITEM_NAME02 = "";
        /// <summary>
        /// 採購單位代號
        /// </summary>
        private String _PU_UOM_CODE = "";
        /// <summary>
        /// 計量值中間變換
        /// </summary>
        private Decimal _UOM_XCHG = 0;
        /// <summary>
        /// 異常
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();
        /// <summary>
        /// 資料活動代碼
        /// </summary>
        private String _DATA_ATVT_CODE = "";
        /// <summary>
        /// 資料狀態
        /// </summary>
        private String _DATA_STATUS_CODE = "Unproven";
        /// <summary>
        /// 活動代碼
        /// </summary>
        private String _ATVT_CODE = "";
        /// <summary>
        /// 目前使用者的存取資訊
        /// </summary>
        private String _P_DATA = "";
        /// <summary>
        /// Wxf
        /// </summary>
        private Wxf _Wxf = new Wxf();
        /// <summary>
        /// 資訊安全代碼1
        /// </summary>
        private String _USECURITY_CODE1 = "";
        /// <summary>
        /// 資訊安全代碼2
        /// </summary>
        private String _USECURITY_CODE2 = "";
        /// <summary>
        /// 資訊安全代碼3
        /// </summary>
        private String _USECURITY_CODE3 = "";
        /// <summary>
        /// 資訊安全代碼4
        /// </summary>
        private String _USECURITY_CODE4 = "";
        /// <summary>
        /// 資訊安全代碼5
        /// </summary>
        private String _USECURITY_CODE5 = "";
        /// <summary>
        /// 資訊安全代碼6
        /// </summary>
        private String _USECURITY_CODE6 = "";
        /// <summary>
        /// 資訊安全等級
        /// </summary>
        private Int32 _USECURITY_RIGHT = 50;
        /// <summary>
        /// 建檔日期
        /// </summary>
        private String _UZADD_DATE = "";
        /// <summary>
        /// 建檔人
        /// </summary>
        private String _UZADD_USER = "";
        /// <summary>
        /// 修改日期
        /// </summary>
        private String _UZCHG_DATE = "";
        /// <summary>
        /// 修改人
        /// </summary>
        private String _UZCHG_USER = "";
        /// <summary>
        /// 料號
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "ITEM_NO")]
        public String ITEM_NO
        {
            // The backing field starts as an empty string, so a fresh entity returns "" rather
            // than null unless a caller sets null; the same holds for every string property here.
            get { return _ITEM_NO; }
            set { _ITEM_NO = value; }
        }
        /// <summary>
        /// 存貨簡稱描述
        /// </summary>
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "ITEM_NAME01")]
        public String ITEM_NAME01
        {
            // Its mapping names the VARIABLE table, while the key and conversion properties name
            // UOMPUTM.
            get { return _ITEM_NAME01; }
            set { _ITEM_NAME01 = value; }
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
        /// 存貨描述
        /// </summary>
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "ITEM_NAME02")]
        public String ITEM_NAME02
        {
            get { return _ITEM_NAME02; }
            set { _ITEM_NAME02 = value; }
        }
        /// <summary>
        /// 採購單位代號
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "PU_UOM_CODE")]
        public String PU_UOM_CODE
        {
            // Together with ITEM_NO and UOM_CODE this forms the key that PK_DATA encodes and that
            // the PICKUP and ACTIVETAB branches restore.
            get { return _PU_UOM_CODE; }
            set { _PU_UOM_CODE = value; }
        }
        /// <summary>
        /// 計量值中間變換
        /// </summary>
        [AttributeMapping(TableName = "UOMPUTM", ColumnName = "UOM_XCHG")]
        public Decimal UOM_XCHG
        {
            // Starts at 0, and the setter takes any decimal, including zero or a negative value,
            // with no range check here.
            get { return _UOM_XCHG; }
            set { _UOM_XCHG = value; }
        }
        /// <summary>
        /// 資料狀態
        /// </summary>
        public String DATA_STATUS_CODE
        {
            // Starts as "Unproven"; OnRetrieve in the UI class copies a retrieved entity into the
            // view only when this equals "Verified".
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }
        /// <summary>
        /// 資料活動代碼
        /// </summary>
        public String DATA_ATVT_CODE
        {
            // This property and the remaining ones carry no AttributeMapping, unlike the six
            // properties above.
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }
        /// <summary>
        /// 活動代碼
        /// </summary>
        public String ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }
        /// <summary>
        /// 目前使用者的存取資訊
        /// </summary>
        public String P_DATA
        {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }
        /// <summary>
        /// Wxf
        /// </summary>
        public Wxf Wxf
        {
            // The setter replaces the instance created with the entity and accepts null.
            get { return _Wxf; }
            set { _Wxf = value; }
        }
        /// <summary>
        /// 主要鍵值資料
        /// </summary>
        public String PK_DATA
        {
            get
            {
                // Recomputed on every read and has no setter. For ITEM_NO "A1", UOM_CODE "PC" and
                // PU_UOM_CODE "BOX", it yields Base64("ITEM_NO=A1") + "|" + Base64("UOM_CODE=PC")
                // + "|" + Base64("PU_UOM_CODE=BOX"). Each pair is encoded on its own before
                // joining, so a '|' inside a value cannot split it, since Base64 output contains
                // no '|'.
                return ZZGeneral.Base64Encoder("ITEM_NO="+this.ITEM_NO)+"|"+ZZGeneral.Base64Encoder("UOM_CODE="+this.UOM_CODE)+"|"+ZZGeneral.Base64Encoder("PU_UOM_CODE="+this.PU_UOM_CODE);
            }
        }
        /// <summary>
        /// 資訊安全代碼1
        /// </summary>
        public String USECURITY_CODE1
        {
            // All six security codes start empty and are stored without checks.
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }
        /// <summary>
        /// 資訊安全代碼2
        /// </summary>
        public String USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }
        /// <summary>
        /// 資訊安全代碼3
        /// </summary>
        public String USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }
        /// <summary>
        /// 資訊安全代碼4
        /// </summary>
        public String USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }
        /// <summary>
        /// 資訊安全代碼5
        /// </summary>
        public String USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }
        /// <summary>
        /// 資訊安全代碼6
        /// </summary>
        public String USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }
        /// <summary>
        /// 資訊安全等級
        /// </summary>
        public Int32 USECURITY_RIGHT
        {
            // Starts at 50 rather than 0, so a new entity carries that level until it is set.
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }
        /// <summary>
        /// 建檔日期
        /// </summary>
        public String UZADD_DATE
        {
            // Audit dates are held as plain strings, and no date format is enforced here.
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }
        /// <summary>
        /// 建檔人
        /// </summary>
        public String UZADD_USER
        {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }
        /// <summary>
        /// 修改日期
        /// </summary>
        public String UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }
        /// <summary>
        /// 修改人
        /// </summary>
        public String UZCHG_USER
        {
            // Like the other audit fields, this is set only by callers; nothing in the entity
            // fills it in.
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }
    }
}
