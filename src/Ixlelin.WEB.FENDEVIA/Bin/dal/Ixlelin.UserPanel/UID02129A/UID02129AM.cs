/*
 * Maintains UOMPUTM records, each keyed by ITEM_NO, UOM_CODE and PU_UOM_CODE and carrying a
 * UOM_XCHG value, checking them against the PARTBLM and UOMTBLM tables. Initialize must run first.
 * It copies ZZLiveBlock, Trans and ZZLOGON_ID into the helper objects and loads the data access
 * rights. Search, Retrieves, AddNew, Update and Delete each start with a document right check
 * through _DocsPermission. Failures are reported by adding LogisticException items to the entity's
 * Exceptions list rather than by throwing. The retrieve, condition and result fields, and
 * _DataPermission.TABLE_NAME, are shared and overwritten by every lookup, so each call sees what
 * the previous call left there.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Entity;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{ 
	/// <summary>
	/// Editor logic for one screen. Every public method takes a UID02129AE and returns it, usually
	/// the same instance after changing it. Callers detect failure by checking Exceptions.Count,
	/// and a successful read or write by DATA_STATUS_CODE being "Verified".
	/// </summary>
	public class UID02129AM : BLogic
	{
        /// <summary>
        /// Tag passed to every ZZTrace.Debug call in this class.
        /// </summary>
        private const String ZFILE_NAME = "UID02129AM";
        private const String IXLELIN_EDITION = "MIN";         
        
        /// <summary>
        /// Scratch fields reused by each PARTBLM, UOMTBLM and UOMPUTM lookup. A method that runs
        /// another method, as AddNew and Update run Verify, finds these fields replaced afterwards,
        /// so they are rebuilt before each use rather than carried across calls.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;
        private List<EntityObject> objEntityContainer;
        private Condition objCondition;
        /// <summary>
        /// Supplies field defaults to Default. Its UID_CODE is set in the constructor, before any
        /// getDefault call.
        /// </summary>
        private ZZDefault    objDefault    = new ZZDefault();
        /// <summary>
        /// Holds the row-level access filter. Each lookup sets TABLE_NAME before calling
        /// AccessCondition, and the value stays after the call, so methods that do not set it
        /// themselves use whatever table was named last.
        /// </summary>
        ZZDataPermission     _DataPermission = new ZZDataPermission();
        ZZDocsPermission     _DocsPermission = new ZZDocsPermission();
        ZZSetting            _Setting = new ZZSetting();
        XConvert             _Convert = new XConvert();

        public UID02129AM()
        {
            // Done in the constructor so that objDefault already carries the screen code if
            // Default is called.
            objDefault.UID_CODE = "UID02129A";
        }
        
		/// <summary>  
		/// Editor BLogic物件初始化 
        /// </summary> 
		public void Initialize()
		{            
            // Trans
            objDefault.ZZLiveBlock = this.ZZLiveBlock; 
            // The helpers share this instance's transaction, so their reads and the writes made
            // here take part in the same unit of work.
            objDefault.Trans = this.Trans;  
            objDefault.ZZLOGON_ID = this.ZZLOGON_ID;
            _Convert.ZZLiveBlock = this.ZZLiveBlock;
            _Convert.Trans = this.Trans;
            _DataPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DataPermission.Trans = this.Trans;     
            // Data rights are loaded for UOMPUTM first. AddNew sets this table again before it
            // reads ACCESS_AUTH, because Verify moves TABLE_NAME to PARTBLM or UOMTBLM.
            _DataPermission.TABLE_NAME = "UOMPUTM";  
            _DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;   
            _DataPermission.DataAccessRight();
            _DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DocsPermission.Trans = this.Trans;
            _Setting.ZZLOGON_ID = this.ZZLOGON_ID;        
            _Setting.Trans = this.Trans;                              		
		}  
        
        //====================================== Verify ==================================== 
        /// <summary>  
        /// Editor BLogic 資料驗證．  
        /// </summary> 
        /// <param name="_Entity">UID02129AE</param> 
        /// <return>UID02129AE</return> 
        public UID02129AE Verify(UID02129AE _Entity)
        {            
            // Trim runs before the empty checks, so the three codes must not be null on entry;
            // whitespace-only input becomes empty here and is then reported as DataMiss.
            _Entity.ITEM_NO = _Entity.ITEM_NO.Trim();
            _Entity.UOM_CODE = _Entity.UOM_CODE.Trim();
            _Entity.PU_UOM_CODE = _Entity.PU_UOM_CODE.Trim();
            // itemno 不可為空值
            if (Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                // Missing-data errors accumulate instead of returning early, so a single call
                // reports every missing field together with any lookup failures below.
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataMiss", ""));             
            }
            // pumom 不可為空值
            if (Util.IsNullOrEmpty(_Entity.PU_UOM_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("PU_UOM_CODE", "DataMiss", ""));
            }
            //uomxchg 不可為空值
            if (Util.IsNullOrEmpty(_Entity.UOM_XCHG)) {
                _Entity.Exceptions.Add(new LogisticException("UOM_XCHG", "DataMiss", ""));
            }
            // Looks up the item in PARTBLM (at most one row, filtered by the data access rule for
            // that table). No row, or a row that is not Verified, gives DataNotFd. On success
            // ITEM_NO is replaced by the stored value.
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);    //itemno
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);                
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));                    
                }
                else
                {
                    PARTBLMEntity objEntity = (PARTBLMEntity)objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.ITEM_NO = objEntity.ITEM_NO;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                    }
                }                                       
            }
            // Repeats the PARTBLM lookup using ITEM_NO as it stands after the block above. An item
            // that cannot be found is therefore reported twice, with two DataNotFd entries for
            // ITEM_NO.
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);    //itemno
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                }
                else
                {
                    PARTBLMEntity objEntity = (PARTBLMEntity)objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.ITEM_NO = objEntity.ITEM_NO;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                    }
                }
            }
            // uomcode改為pumomcode檢核：以小單位找尋都不得為空
            if (!Util.IsNullOrEmpty(_Entity.PU_UOM_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(UOMTBLMEntity));    
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("UOM_CODE", _Entity.PU_UOM_CODE);       //uomcode
                _DataPermission.TABLE_NAME = "UOMTBLM";
                _DataPermission.AccessCondition(objCondition);                
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("PU_UOM_CODE", "DataNotFd", _Entity.PU_UOM_CODE));                    
                }
                else
                {
                    UOMTBLMEntity objEntity = (UOMTBLMEntity)objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.PU_UOM_CODE = objEntity.UOM_CODE;
                    }
                    else {
                        _Entity.Exceptions.Add(new LogisticException("PU_UOM_CODE", "DataNotFd", _Entity.PU_UOM_CODE));
                    }
                }                                                
            }                     
            // Returns the same instance that was passed in. Its key fields may have been rewritten
            // from PARTBLM and UOMTBLM.
            return _Entity;
        }    
        /// <summary>  
		/// Editor BLogic 資料驗證．  
        /// </summary>
        public List<UID02129AE> Verify(List<UID02129AE> _Entitys)
        {
            // Builds a new list holding the same entity instances, each passed through Verify in
            // order. An empty input gives an empty list.
            List<UID02129AE> _NEntitys = new List<UID02129AE>();
            foreach (UID02129AE _Entity in _Entitys)
            {
                _NEntitys.Add(Verify(_Entity));
            }
            return _NEntitys;
        }
        
        //======================================  Default ==================================== 
        /// <summary>  
        /// Retrieves BLogic 資料欄位預設．  
        /// </summary> 
        /// <param name="_Entity">UID02129AE</param> 
        /// <return>UID02129AE</return> 
        public UID02129AE Default(UID02129AE _Entity)
        {           
            // Each field is run through objDefault.getDefault along with its current value, before
            // the PARTBLM lookup below. Any item data found there overrides these defaults.
            _Entity.ITEM_NO = objDefault.getDefault("ITEM_NO", _Entity.ITEM_NO);                //itemno
            _Entity.ITEM_NAME01 = objDefault.getDefault("ITEM_NAME01", _Entity.ITEM_NAME01);    //品名
            _Entity.UOM_CODE = objDefault.getDefault("UOM_CODE", _Entity.UOM_CODE);             //uomcode
            _Entity.ITEM_NAME02 = objDefault.getDefault("ITEM_NAME02", _Entity.ITEM_NAME02);    //品名
            _Entity.PU_UOM_CODE = objDefault.getDefault("PU_UOM_CODE", _Entity.PU_UOM_CODE);    //pumomcode
            _Entity.UOM_XCHG = objDefault.getDefault("UOM_XCHG", _Entity.UOM_XCHG);             //轉換匯率                         
            ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
            // When a Verified PARTBLM row exists, the item names are copied and both PU_UOM_CODE
            // and UOM_CODE are set to that row's UOM_CODE. A missing or unverified item leaves the
            // defaults as they are and adds no exception.
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));    
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);    //itemno
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "PARTBLM"+objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    PARTBLMEntity objEntity = (PARTBLMEntity)objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.ITEM_NO = objEntity.ITEM_NO;
                        _Entity.ITEM_NAME01 = objEntity.ITEM_NAME01;
                        _Entity.ITEM_NAME02 = objEntity.ITEM_NAME02;
                        // 與XRD相同於基礎單位：pu=ug
                        _Entity.PU_UOM_CODE = objEntity.UOM_CODE;
                        _Entity.UOM_CODE = objEntity.UOM_CODE;                   
                    }
                    else
                    {
                    }
                }
                else
                {
                }                
            }
            return _Entity;
        }
        /// <summary>  
		/// Editor BLogic 資料欄位預設．  
        /// </summary>
        public List<UID02129AE> Default(List<UID02129AE> _Entitys)
        {
            // Applies Default to each entity in order and collects the results in a new list.
            List<UID02129AE> _NEntitys = new List<UID02129AE>();
            foreach (UID02129AE _Entity in _Entitys)
            {
                _NEntitys.Add(Default(_Entity));
            }
            return _NEntitys;                    
        } 
        
        //======================================  Search ====================================                               
        /// <summary>  
        /// Editor BLogic 檢索．  
        /// </summary> 
        /// <param name="objEventArgs">XEventArgs</param> 
        /// <param name="_Entity">UID02129AE</param>  
        /// <return>UID02129AE</return> 
        public UID02129AE Search(XEventArgs objEventArgs, UID02129AE _Entity)               
        {
            // access right
            if (!_DocsPermission.AccessRight("UID02129A", ZZLOGON_ID, "ACCESS"))
            {
                // Without the ACCESS right the entity is returned with only this exception, and no
                // query runs.
                _Entity.Exceptions.Add(new LogisticException("UID02129A", "NotAccessRight", ""));                
                return _Entity;
            }
            ZZSQLStatement objSQLStatement = new ZZSQLStatement();
            objSQLStatement.Trans = Trans;
            objSQLStatement.UID_CODE = "UID02129A";
            objSQLStatement.ZZLiveBlock = ZZLiveBlock;
            // The row limit is one more than the requested Top, for example 20 becomes 21. The
            // same value is passed to QueryRows.Top below.
            objSQLStatement.Restrict = objEventArgs.Top + 1;
            // Process loads the query definition QID02129A into oZZQLite. The WHERE pairs and Make
            // must follow it, because they work on that object.
            objSQLStatement.Process("QID02129A");
            ZZQLite objZZQLite = objSQLStatement.oZZQLite;
            // Three field/value pairs from the event data (T1/V1, T2/V2, T3/V3) are added as extra
            // WHERE clauses before the SQL text is built by Make.
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            objZZQLite.Make();
            // Runs the statement built by Make under the same transaction, limited to the Restrict
            // value set above.
            QueryRows objQueryRows = new QueryRows(Trans);
            objQueryRows.CommandText = objZZQLite.SQLStatement;
            objQueryRows.Top = objSQLStatement.Restrict;
            objQueryRows.Open();
            Wxf objWxf = new Wxf();
            // The grid columns are declared in the order of AttributeMappings. The loop below
            // reads result columns by that same position.
            objWxf.XDeclareStart();
            foreach (AttributeMapping objAttributeMapping in objZZQLite.AttributeMappings)
            {
                objWxf.XDeclare(objAttributeMapping);
            }
            objWxf.XDeclareFinal();
            ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
            objZZCOLUMN.Trans = Trans;
            String PK_DATA;
            while (!objQueryRows.EOF)
            {
                PK_DATA = "";
                objWxf.AddNew();
                int i = 0;
                foreach (AttributeMapping objAttributeMapping in objZZQLite.AttributeMappings)
                {
                    // Result columns are read by index i in step with AttributeMappings, so the
                    // mapping order must match the column order of the SQL that Make produced.
                    Object value = objQueryRows[i];
                    objWxf[objAttributeMapping.Name] = value;
                    // Each column, in every row, is looked up in ZZCOLUMN to see whether it is a
                    // key column. Key columns are encoded as Base64 of "Column=value" and joined
                    // with "|". For example, keys ITEM_NO=A1 and UOM_CODE=PC give
                    // Base64("ITEM_NO=A1")|Base64("UOM_CODE=PC").
                    objZZCOLUMN.getDefault(objAttributeMapping.TableName, objAttributeMapping.ColumnName);
                    if (objZZCOLUMN.PK_COLUMN_BIT)
                    {
                        if (PK_DATA != "")
                        {
                            PK_DATA += "|";
                        }
                        PK_DATA += ZZGeneral.Base64Encoder(objAttributeMapping.ColumnName + "=" + value);
                    }
                    i++;
                }
                // The combined key string is stored with the row, so the caller can later identify
                // the record from the grid.
                objWxf.PK_DATA = PK_DATA;            
                objWxf.Update();
                objQueryRows.MoveNext();
            }
            objQueryRows.Close();
            // The grid is returned inside the entity. The entity's own fields are not changed by a
            // search.
            _Entity.Wxf = objWxf;            
            return _Entity;
        }
        /// <summary>  
		/// Editor BLogic 檢索．  
        /// </summary>
        public UID02129AE Retrieves(XEventArgs objEventArgs, UID02129AE _Entity)
        {
            // access right
            if (!_DocsPermission.AccessRight("UID02129A", ZZLOGON_ID, "ACCESS"))
            {
                // Without the ACCESS right, no navigation or lookup takes place.
                _Entity.Exceptions.Add(new LogisticException("UID02129A", "NotAccessRight", ""));
                return _Entity;
            }
            List<UID02129AE> itemList = new List<UID02129AE>();
            // This local variable hides the field of the same name, while objCondition below is
            // still the shared field. The PARTBLM lookup further down uses this.objRetrieveEntity
            // explicitly.
            CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(UOMPUTMEntity));
            objRetrieveEntity.Top = objEventArgs.Top;
            objCondition = objRetrieveEntity.NewCondition();
            // The ZZOrderByAsc setting decides which direction counts as forward. Every case below
            // turns that flag, or its inverse, into an ITEM_NO ordering.
            bool ORDER_BY_ASC = _Setting.getBoolean("ZZOrderByAsc", "YES");
            switch (objEventArgs.UDEF_CODE)
            {
                // FIRST sorts forward with no filter, and LAST sorts backward. In both cases the
                // first row returned is the end record.
                case "FIRST":
                    objRetrieveEntity.OrderBy("ITEM_NO", ORDER_BY_ASC);
                    break;
                case "LAST":
                    objRetrieveEntity.OrderBy("ITEM_NO", !ORDER_BY_ASC);
                    break;
                // NEXT starts from P_DATA when it is filled and from ITEM_NO otherwise. It takes
                // items strictly after that value in the current direction: ascending from "A100"
                // it asks for ITEM_NO > "A100" sorted ascending, so the first row is the next
                // item. Rows that share the starting ITEM_NO but differ in the unit codes are
                // skipped.
                case "NEXT":
                    if (_Entity.P_DATA == "")
                    {
                        if (ORDER_BY_ASC)
                        {
                            objCondition.GreaterThan("ITEM_NO", _Entity.ITEM_NO);
                        }
                        else
                        {
                            objCondition.LessThan("ITEM_NO", _Entity.ITEM_NO);
                        }
                    }
                    else
                    {
                        if (ORDER_BY_ASC)
                        {
                            objCondition.GreaterThan("ITEM_NO", _Entity.P_DATA);
                        }
                        else
                        {
                            objCondition.LessThan("ITEM_NO", _Entity.P_DATA);
                        }
                    }
                    objRetrieveEntity.OrderBy("ITEM_NO", ORDER_BY_ASC);
                    break;
                // PREV always starts from ITEM_NO and never consults P_DATA. It selects items
                // strictly before it and reverses the order, so the first row is the nearest
                // earlier item.
                case "PREV":
                    if (ORDER_BY_ASC)
                    {
                        objCondition.LessThan("ITEM_NO", _Entity.ITEM_NO);
                        objRetrieveEntity.OrderBy("ITEM_NO", !ORDER_BY_ASC);
                    }
                    else
                    {
                        objCondition.GreaterThan("ITEM_NO", _Entity.ITEM_NO);
                        objRetrieveEntity.OrderBy("ITEM_NO", !ORDER_BY_ASC);
                    }
                    break;
                // CANCEL applies no filter, so it returns the first record in forward order.
                case "CANCEL":
                    objRetrieveEntity.OrderBy("ITEM_NO", ORDER_BY_ASC);
                    break; 
                case "LOOKUP":
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
                    String LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];   //CVMMVXXX;CVMMV002;CVMMV003
                    String LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];                 //lookup由maint物件中帶入值
                    // A ";" is appended before splitting, so the array always ends with an empty
                    // element. For example "A;B" becomes "A;B;" and splits to ["A","B",""]. Every
                    // element, including the empty one, is passed to Expression together with the
                    // same LOOKUP_DATA.
                    LOOKUP_COLUMN_NAME = LOOKUP_COLUMN_NAME + ";";
                    String[] LOOKUP_COLUMN_NAMEs = LOOKUP_COLUMN_NAME.Split(';');
                    for (int i = 0; i < LOOKUP_COLUMN_NAMEs.Length; i++)
                    {
                        String condition = LOOKUP_COLUMN_NAMEs[i];
                        // When the event carries more than one data entry, each column expression
                        // goes into its own sub-condition created from objCondition. Otherwise the
                        // expressions are added directly to objCondition.
                        if (objEventArgs.Data.Count > 1)
                        {
                            Condition objLookupCondition = objCondition.NewCondition();
                            objLookupCondition.Expression(condition, LOOKUP_DATA);
                        }
                        else
                        {
                            objCondition.Expression(condition, LOOKUP_DATA);
                        }                        
                    }
                    objRetrieveEntity.OrderBy("ITEM_NO", ORDER_BY_ASC);
                    break;
                // ACTIVETAB and the default case match on each key field that is not empty. With
                // all three empty no key filter is applied, and the first row in forward order is
                // returned.
                case "ACTIVETAB":
                    if (_Entity.ITEM_NO != "")
                    {
                        objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);                        
                    }
                    if (_Entity.UOM_CODE != "")
                    {
                        objCondition.Equals("UOM_CODE", _Entity.UOM_CODE);
                    }
                    if (_Entity.PU_UOM_CODE != "")
                    {
                        objCondition.Equals("PU_UOM_CODE", _Entity.PU_UOM_CODE);
                    }
                    objRetrieveEntity.OrderBy("ITEM_NO", ORDER_BY_ASC);
                    break;               
                default:                    
                    if (_Entity.ITEM_NO != "")
                    {
                        objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);                        
                    }
                    if (_Entity.UOM_CODE != "")
                    {
                        objCondition.Equals("UOM_CODE", _Entity.UOM_CODE);
                    }
                    if (_Entity.PU_UOM_CODE != "")
                    {
                        objCondition.Equals("PU_UOM_CODE", _Entity.PU_UOM_CODE);
                    }                    
                    objRetrieveEntity.OrderBy("ITEM_NO", ORDER_BY_ASC);
                    break;
            }
            // TABLE_NAME is not set in this method, so the filter uses the table left by the last
            // call on this instance: UOMPUTM after Initialize, or PARTBLM or UOMTBLM after a
            // Verify, Default or earlier lookup.
            _DataPermission.AccessCondition(objCondition);
            List<UOMPUTMEntity> objEntityContainer = Trans.RetrieveEntitys<UOMPUTMEntity>(objRetrieveEntity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objEntityContainer.Count);
            // An empty result ends navigation with a marker: DataEOF past the end for NEXT,
            // DataBOF before the start for PREV, and DataBlank for FIRST or LAST on an empty set.
            if (objEntityContainer.Count == 0 &&
                objEventArgs.UDEF_CODE == "NEXT")
            {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataEOF", "DataEOF"));
                return _Entity;
            }
            if (objEntityContainer.Count == 0 &&
                objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataBOF", "DataBOF"));
                return _Entity;
            }
            if (objEntityContainer.Count == 0 &&
                (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataBlank", "DataBlank"));
                return _Entity;
            }
            // An empty LOOKUP or ACTIVETAB result returns the entity unchanged, with no exception
            // and no status change.
            if (objEntityContainer.Count == 0 &&
                objEventArgs.UDEF_CODE == "LOOKUP")
            {
            }
            else if (objEntityContainer.Count == 0 &&
                objEventArgs.UDEF_CODE == "ACTIVETAB")
            {
            }
            else
            {
                if (objEntityContainer.Count == 0)
                {
                    // An empty CANCEL result still marks the entity Verified, keeping the field
                    // values the caller sent.
                    if (objEventArgs.UDEF_CODE == "CANCEL")
                    {
                        _Entity.DATA_STATUS_CODE = "Verified";
                    }
                }
                else
                {
                    // Only the first row is used, even when Top allows more. This is why the
                    // ordering in each case decides which record is returned.
                    UOMPUTMEntity uomputmEntity = objEntityContainer[0];
                    ZZTrace.IXLELIN_DEBUG_LOG = true;
                    _Entity.ITEM_NO = uomputmEntity.ITEM_NO;
                    _Entity.UOM_CODE = uomputmEntity.UOM_CODE;
                    _Entity.PU_UOM_CODE = uomputmEntity.PU_UOM_CODE;
                    _Entity.UOM_XCHG = uomputmEntity.UOM_XCHG;
                    // Audit dates come back as strings through _Convert, together with the user
                    // ids and the six security codes.
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(uomputmEntity.ZADD_DATE);
                    _Entity.UZADD_USER = uomputmEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(uomputmEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = uomputmEntity.ZCHG_USER;
                    // 權限碼
                    _Entity.USECURITY_CODE1 = uomputmEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = uomputmEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = uomputmEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = uomputmEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = uomputmEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = uomputmEntity.ZSECURITY_CODE6;
                    // PARTBLM
                    ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
                    // Item names are then filled in from PARTBLM. UOM_CODE is overwritten with the
                    // item's own UOM_CODE, while PU_UOM_CODE keeps the value from UOMPUTM.
                    if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
                    {
                        this.objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));    
                        this.objRetrieveEntity.Top = 1;
                        objCondition = this.objRetrieveEntity.NewCondition();
                        objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);    //itemno
                        _DataPermission.TABLE_NAME = "PARTBLM";
                        _DataPermission.AccessCondition(objCondition);
                        this.objEntityContainer = Trans.RetrieveEntitys(this.objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "PARTBLM"+ this.objEntityContainer.Count);
                        if (this.objEntityContainer.Count > 0)
                        {
                            PARTBLMEntity objEntity = (PARTBLMEntity)this.objEntityContainer[0];
                            if (objEntity.Verified)
                            {
                                _Entity.ITEM_NO = objEntity.ITEM_NO;
                                _Entity.ITEM_NAME01 = objEntity.ITEM_NAME01;
                                _Entity.ITEM_NAME02 = objEntity.ITEM_NAME02;
                                _Entity.UOM_CODE = objEntity.UOM_CODE;
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }
                    // Marks the entity Verified only when a record was actually loaded.
                    _Entity.DATA_STATUS_CODE = "Verified";
                }                      
            }            
            return _Entity;
        }

        //====================================== AddNew ==================================== 
        /// <summary>  
        /// Editor BLogic 資料新增．  
        /// </summary> 
        /// <param name="_Entity">UID02129AE</param> 
        /// <return>UID02129AE</return> 
        public UID02129AE AddNew(UID02129AE _Entity)
        {           
            // access right
            if (!_DocsPermission.AccessRight("UID02129A", ZZLOGON_ID, "ADDNEW"))
            {
                // Without the ADDNEW right, no validation or write takes place.
                _Entity.Exceptions.Add(new LogisticException("UID02129A", "NotAddnewRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "ADDNEW";
            // Verify may add errors and normalise the keys. Any exception, including ones already
            // on the entity when it arrived, stops the insert here.
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }
            UOMPUTMEntity objEntity = new UOMPUTMEntity();
            ZZHDKeyLib objKey = new ZZHDKeyLib();
            objKey.Trans = Trans;
            // PK value
            objEntity.ITEM_NO = _Entity.ITEM_NO;
            objEntity.UOM_CODE = _Entity.UOM_CODE;
            objEntity.PU_UOM_CODE = _Entity.PU_UOM_CODE;
            // RetrieveEntity fills objEntity by its key fields. A Verified result means a row with
            // this key already exists, which is reported as DataExist.
            Trans.RetrieveEntity(objEntity);
            if (objEntity.Verified)
            {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataExist", _Entity.ITEM_NO));
                return _Entity;
            }
            objEntity.ZADD_DATE = DateTime.Now;
            objEntity.ZADD_USER = this.ZZLOGON_ID;            
            // Verify moved TABLE_NAME to another table, so it is set back to UOMPUTM and the
            // rights reloaded before ACCESS_AUTH is read for the security codes.
            _DataPermission.TABLE_NAME = "UOMPUTM"; 
            _DataPermission.DataAccessRight();
            // 前端輸入無顯示，權限碼存到後端
            objEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            objEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            objEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            objEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            objEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            objEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            objEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
            _Entity.UZADD_USER = objEntity.ZADD_USER;
            // Only the add stamp is set on the new row, so the change date and user copied back
            // here are whatever the new entity holds by default.
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
            _Entity.UZCHG_USER = objEntity.ZCHG_USER;
            _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;
            // update KEY
            objEntity.ITEM_NO = _Entity.ITEM_NO;
            objEntity.UOM_CODE = _Entity.UOM_CODE;
            objEntity.PU_UOM_CODE = _Entity.PU_UOM_CODE;
            objEntity.UOM_XCHG = _Entity.UOM_XCHG;
            Trans.SaveChanges(objEntity);
            ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));    
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);    //itemno
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "PARTBLM"+objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    PARTBLMEntity objEntityPartblm = (PARTBLMEntity)objEntityContainer[0];
                    if (objEntityPartblm.Verified)
                    {
                        _Entity.ITEM_NO = objEntityPartblm.ITEM_NO;
                        _Entity.ITEM_NAME01 = objEntityPartblm.ITEM_NAME01;
                        _Entity.ITEM_NAME02 = objEntityPartblm.ITEM_NAME02;
                        // This runs after the save, so the returned UOM_CODE is the item's own
                        // UOM_CODE from PARTBLM and may differ from the UOM_CODE stored in the new
                        // key.
                        _Entity.UOM_CODE = objEntityPartblm.UOM_CODE;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            _Entity.DATA_STATUS_CODE = "Verified";
            return _Entity;
        }                        
        
        //====================================== Update ====================================   
        /// <summary>  
        /// Editor BLogic 資料異動．  
        /// </summary> 
        /// <param name="_Entity">UID02129AE</param> 
        /// <return>UID02129AE</return> 
        public UID02129AE Update(UID02129AE _Entity)
        {
            // access right
            if (!_DocsPermission.AccessRight("UID02129A", ZZLOGON_ID, "UPDATE"))
            {
                // Without the UPDATE right, no validation or write takes place.
                _Entity.Exceptions.Add(new LogisticException("UID02129A", "NotUpdateRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "UPDATE";
            // These checks compare with "" before Verify trims the values, and they do not return
            // early. An empty ITEM_NO is therefore reported here and again by Verify, and UOM_CODE
            // is required only by this check.
            if (_Entity.ITEM_NO == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataMiss", "")); 
            }// PK
            if (_Entity.UOM_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataMiss", ""));
            }// PK
            if (_Entity.PU_UOM_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("PU_UOM_CODE", "DataMiss", ""));
            }// PK
            // Verify normalises ITEM_NO and PU_UOM_CODE before they are used as the match
            // condition below.
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }
            objRetrieveEntity = new CriteriaRetrieve(typeof(UOMPUTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
            objCondition.Equals("UOM_CODE", _Entity.UOM_CODE);
            objCondition.Equals("PU_UOM_CODE", _Entity.PU_UOM_CODE);
            _DataPermission.TABLE_NAME = "UOMPUTM";
            // TABLE_NAME is reset to UOMPUTM here, because Verify left it pointing at another
            // table, before the update filter is applied.
            _DataPermission.UpdateCondition(objCondition);
            // Finds the record by all three key parts, with the update access rule applied. A null
            // result, or a result that is not Verified, is reported as DataNotFd.
            EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);
            if (objEntity != null)
            {
                UOMPUTMEntity entity = (UOMPUTMEntity)objEntity;
                if (entity.Verified)
                {
                    entity.ZCHG_DATE = DateTime.Now;
                    entity.ZCHG_USER = this.ZZLOGON_ID;
                    // The key fields are written back from the same values used to find the
                    // record. The new UOM_XCHG and the change stamp are stored with them.
                    entity.ITEM_NO = _Entity.ITEM_NO;
                    entity.UOM_CODE = _Entity.UOM_CODE;
                    entity.PU_UOM_CODE = _Entity.PU_UOM_CODE;
                    entity.UOM_XCHG = _Entity.UOM_XCHG;
                    Trans.SaveChanges(entity);
                    ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
                    if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
                    {
                        objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));    
                        objRetrieveEntity.Top = 1;
                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);    //itemno
                        _DataPermission.TABLE_NAME = "PARTBLM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "PARTBLM"+objEntityContainer.Count);
                        if (objEntityContainer.Count > 0)
                        {
                            PARTBLMEntity objEntityPARTBLM = (PARTBLMEntity)objEntityContainer[0];
                            if (objEntityPARTBLM.Verified)
                            {
                                _Entity.ITEM_NO = objEntityPARTBLM.ITEM_NO;
                                _Entity.ITEM_NAME01 = objEntityPARTBLM.ITEM_NAME01;
                                _Entity.ITEM_NAME02 = objEntityPARTBLM.ITEM_NAME02;
                                // As in Retrieves, the returned UOM_CODE is replaced with the
                                // item's UOM_CODE from PARTBLM after the save.
                                _Entity.UOM_CODE = objEntityPARTBLM.UOM_CODE;
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }
                    // The stamps and security codes returned are read from the saved entity, so
                    // the client sees the stored add and change details.
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(entity.ZADD_DATE);
                    _Entity.UZADD_USER = entity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(entity.ZCHG_DATE);
                    _Entity.UZCHG_USER = entity.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = entity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = entity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = entity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = entity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = entity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = entity.ZSECURITY_CODE6;
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", ""));
                }
            }            
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", ""));
            }
            return _Entity;     
        }   
        
        //====================================== Delete ====================================   
        /// <summary>  
        /// Editor BLogic 資料刪除．  
        /// </summary> 
        /// <param name="_Entity">UID02129AE</param>
        /// <return>UID02129AE</return>    
        public UID02129AE Delete(UID02129AE _Entity)
        {
            // access right
            if (!_DocsPermission.AccessRight("UID02129A", ZZLOGON_ID, "DELETE"))
            {
                // Without the DELETE right, nothing is read or removed.
                _Entity.Exceptions.Add(new LogisticException("UID02129A", "NotDeleteRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "DELETE";
            // Unlike Update, Delete does not run Verify or trim the keys. It stops at the first
            // missing key part, so at most one DataMiss is reported.
            if (_Entity.ITEM_NO == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataMiss", "")); 
                return _Entity;
            }// PK
            if (_Entity.UOM_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataMiss", "")); 
                return _Entity;
            }// PK
            if (_Entity.PU_UOM_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("PU_UOM_CODE", "DataMiss", ""));
                return _Entity;
            }// PK
            objRetrieveEntity = new CriteriaRetrieve(typeof(UOMPUTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
            objCondition.Equals("UOM_CODE", _Entity.UOM_CODE);
            objCondition.Equals("PU_UOM_CODE", _Entity.PU_UOM_CODE);
            // The delete access rule is added with whatever TABLE_NAME the last call on this
            // instance left, since it is not set here.
            _DataPermission.DeleteCondition(objCondition);
            EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);
            if (objEntity != null)
            {
                if (objEntity.Verified)
                {                    
                    // Removes the record through Trans. Success is shown only by an empty
                    // Exceptions list, because DATA_STATUS_CODE is not changed.
                    Trans.DeleteEntity(objEntity);
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", ""));
                    return _Entity;
                }
            }            
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", ""));
            }
            return _Entity;            
        }
        
        //UserDefine                
        /// <summary>  
        /// Editor BLogic User define．  
        /// </summary> 
        /// <param name="_Entity">UID02129AE</param> 
        /// <return>UID02129AE</return>
        public UID02129AE UserDefine(XEventArgs objEventArgs, UID02129AE _Entity)
        {
            // Returns the entity unchanged. No right check is made and the event arguments are not
            // read.
            return _Entity;
        }          
	}
}
