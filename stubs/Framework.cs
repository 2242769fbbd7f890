// Stand-in for Ixlelin.Framework: the live-block sign-in (a plain lookup of table ZZLIVE_BLOCK, no real sign-in)
// and the captions of the screens' labels (table ZZCAPTION).
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
    /// <summary>
    /// 連線區塊管理：區塊之 LOGON_ID 與 LOGON_LANG
    /// </summary>
    public class XLiveManagement
    {
        private static XLiveManagement _Instance = new XLiveManagement();
        public String DbName = "";

        public static XLiveManagement getInstance()
        {
            return _Instance;
        }
        public VContexts this[String cZZLiveBlock]
        {
            get
            {
                StreamContext objTrans = new StreamContext(DbName);
                try
                {
                    return ZZGeneral.Row(objTrans, "SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE_BLOCK WHERE ZZLIVE_BLOCK = @p0", cZZLiveBlock);
                }
                finally
                {
                    objTrans.Close();
                }
            }
        }
    }

    /// <summary>
    /// 多國別語言：各 UID 標籤之標題，無則標籤去掉 lbl_
    /// </summary>
    public class ZZCaptions
    {
        private Dictionary<String, String> _Captions = new Dictionary<String, String>();
        public String DbName = "";

        public void LoadCaption()
        {
            StreamContext objTrans = new StreamContext(DbName);
            try
            {
                foreach (VContexts objRow in ZZGeneral.Rows(objTrans, "SELECT * FROM ZZCAPTION"))
                {
                    _Captions[objRow["UID_CODE"] + "." + objRow["LABEL_ID"]] = objRow["CAPTION"];
                }
            }
            finally
            {
                objTrans.Close();
            }
        }
        public String Caption(String cUID_CODE, String cLABEL_ID)
        {
            String cCaption;
            return _Captions.TryGetValue(cUID_CODE + "." + cLABEL_ID, out cCaption) ? cCaption : cLABEL_ID.Replace("lbl_", "");
        }
    }
}
