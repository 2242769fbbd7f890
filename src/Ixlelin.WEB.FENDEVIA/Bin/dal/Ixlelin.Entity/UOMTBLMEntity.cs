using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// UOMTBLM 計量單位主檔
    /// </summary>
    public class UOMTBLMEntity : EntityObject
    {
        /// <summary>
        /// 計量單位
        /// </summary>
        private String _UOM_CODE = "";
        /// <summary>
        /// 計量單位
        /// </summary>
        [AttributeMapping(TableName = "UOMTBLM", ColumnName = "UOM_CODE")]
        public String UOM_CODE
        {
            get { return _UOM_CODE; }
            set { _UOM_CODE = value; }
        }
    }
}
