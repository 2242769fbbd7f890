/*
 * Holds one PARTBLM row as four string properties, each a plain get/set over a private field. Each
 * property's AttributeMapping names the PARTBLM table and its matching column. Nothing here
 * validates or derives a value.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// PARTBLM 存貨主檔
    /// </summary>
    public class PARTBLMEntity : EntityObject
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
        /// 存貨描述
        /// </summary>
        private String _ITEM_NAME02 = "";
        /// <summary>
        /// 計量單位
        /// </summary>
        private String _UOM_CODE = "";
        /// <summary>
        /// 料號
        /// </summary>
        [AttributeMapping(TableName = "PARTBLM", ColumnName = "ITEM_NO")]
        public String ITEM_NO
        {
            // Returns the backing field. It starts as an empty string, so an entity that was never
            // filled reads as "" rather than null.
            get { return _ITEM_NO; }
            // Stores the value unchecked, so null, surrounding spaces or any length are kept
            // exactly as given.
            set { _ITEM_NO = value; }
        }
        /// <summary>
        /// 存貨簡稱描述
        /// </summary>
        [AttributeMapping(TableName = "PARTBLM", ColumnName = "ITEM_NAME01")]
        public String ITEM_NAME01
        {
            get { return _ITEM_NAME01; }
            set { _ITEM_NAME01 = value; }
        }
        /// <summary>
        /// 存貨描述
        /// </summary>
        [AttributeMapping(TableName = "PARTBLM", ColumnName = "ITEM_NAME02")]
        public String ITEM_NAME02
        {
            get { return _ITEM_NAME02; }
            set { _ITEM_NAME02 = value; }
        }
        /// <summary>
        /// 計量單位
        /// </summary>
        [AttributeMapping(TableName = "PARTBLM", ColumnName = "UOM_CODE")]
        public String UOM_CODE
        {
            // Returns "" until set, the same result as an explicit empty code, so a caller cannot
            // tell the two apart.
            get { return _UOM_CODE; }
            set { _UOM_CODE = value; }
        }
    }
}
