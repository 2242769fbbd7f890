/*
 * Drives the purchase unit conversion screen by moving an entity between a view object and a model
 * object. OnInit must run first: it initializes the view and copies its DbName, event args, view
 * status and logon ID into this class and the model. Process then opens a writable StreamContext
 * on that DbName, gives it to the model, initializes the model and runs base.Process, rolling back
 * on any exception and closing the context in every case. Each handler passes the view's entity to
 * the model and checks the entity that comes back. On success (no exceptions, or status "Verified"
 * for retrieves) it commits where applicable and copies the result plus the event status and stage
 * into the view. The returned exceptions always replace the view's list. Render reads the view's
 * values back before drawing it.
 */
using System;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Entity;

//某交易業務使用者介面部份物件與方法
namespace Ixlelin.UserPanel
{
    /// <summary>
    /// UID02129A，此類別為採購計量單位換算業務使用者介面部份物件與方法
    /// </summary>
    public class UID02129AUI : BaseAction
    {
        //程式名稱
        private const String ZFILE_NAME = "UID02129AC";
        //系統版本
        private const String IXLELIN_EDITION = "MIN";
        //XEventArgs
        private XEventArgs _XEventArgs = new XEventArgs();
        //模型
        private UID02129AM _UID02129AM = new UID02129AM();
        //查詢樣板
        private WebLookup objWebLookup = new WebLookup();
        //選項樣板
        private WebOption objWebOption = new WebOption();
        //儲存格面板
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
        //多國別語言
        private ZZCaptions _Captions = new ZZCaptions();
        //視景
        private UID02129AV _UID02129AV = new UID02129AV();
        /// <summary>
        /// 建構子
        /// </summary>
        public UID02129AUI()
        {
        }
        /// <summary>
        /// 檢索
        /// </summary>
        /// <param name="cDefined_Code"></param>
        public override void OnRetrieve(String cDefined_Code)
        {
            // Records the retrieve source on the shared event args, which are passed to the
            // model's Retrieves call below.
            _XEventArgs.UDEF_CODE = cDefined_Code;

            UID02129AE oEntity = _UID02129AV.Entity;

            //檢索來源
            if (cDefined_Code == "LOOKUP")
            {
                // There are three lookup cases. An empty option sends ITEM_NO as the column,
                // "ZZLOOKUP_ANY_COLUMN" sends a fixed list of three columns, and any other option
                // is sent as the column name itself. Each case also stores the lookup text and
                // option in ZZPanels under "UID02129A", where the ACTIVETAB branch reads them
                // back.
                if (_UID02129AV.ZZWebOption != "")
                {
                    //一般常規
                    if (_UID02129AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        //查詢樣板 (常規)
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02129AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02129AV.ZZWebOption;
                        _UID02129AV.ZZPanels["UID02129A", "lookup"] = _UID02129AV.ZZLookup;
                        _UID02129AV.ZZPanels["UID02129A", "column"] = _UID02129AV.ZZWebOption;
                    }
                    else
                    {
                        //查詢樣板物件 (任意欄位)
                        String cLOOKUP_COLUMN_NAME;
                        cLOOKUP_COLUMN_NAME = "";

                        // Starting from "", the three appends give
                        // ";UOMPUTM.ITEM_NO;UOMPUTM.UOM_CODE;UOMPUTM.PU_UOM_CODE", with a leading
                        // semicolon.
                        cLOOKUP_COLUMN_NAME = cLOOKUP_COLUMN_NAME + ";" + "UOMPUTM.ITEM_NO";
                        cLOOKUP_COLUMN_NAME = cLOOKUP_COLUMN_NAME + ";" + "UOMPUTM.UOM_CODE";
                        cLOOKUP_COLUMN_NAME = cLOOKUP_COLUMN_NAME + ";" + "UOMPUTM.PU_UOM_CODE";

                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02129AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cLOOKUP_COLUMN_NAME;
                        _UID02129AV.ZZPanels["UID02129A", "lookup"] = _UID02129AV.ZZLookup;
                        // The panel keeps the marker rather than the built list, so a restore
                        // through ACTIVETAB lands back in this branch.
                        _UID02129AV.ZZPanels["UID02129A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    //查詢樣板 (單檔)
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02129AV.ZZLookup;
                    // ITEM_NO goes to the model, but the panel keeps the empty option, so a
                    // restored view takes this single-column branch again.
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "ITEM_NO";
                    _UID02129AV.ZZPanels["UID02129A", "lookup"] = _UID02129AV.ZZLookup;
                    _UID02129AV.ZZPanels["UID02129A", "column"] = _UID02129AV.ZZWebOption;
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
                //選取檔解析
                Spliter oSpliter;
                // ZZEventOpts is parsed as '|'-separated pairs split on '=', Base64-decoded. For
                // example, Base64("ITEM_NO=A1")|Base64("UOM_CODE=PC")|Base64("PU_UOM_CODE=BOX")
                // sets the three keys to A1, PC and BOX, matching what PK_DATA builds.
                oSpliter = new Spliter(_UID02129AV.ZZEventOpts);
                oSpliter.Separator = '|';
                oSpliter.Separatorb = '=';
                oSpliter.DecodeBase64 = true;
                oSpliter.Split();
                oEntity.ITEM_NO = oSpliter["ITEM_NO"];
                oEntity.UOM_CODE = oSpliter["UOM_CODE"];
                oEntity.PU_UOM_CODE = oSpliter["PU_UOM_CODE"];
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // Restores the lookup text, column option, stage, view status and key fields from
                // the panel values saved under "UID02129A", so the retrieve below runs with them.
                _UID02129AV.ZZLookup = _UID02129AV.ZZPanels["UID02129A", "lookup"];
                _UID02129AV.ZZWebOption = _UID02129AV.ZZPanels["UID02129A", "column"];
                _UID02129AV.ZZEventStage = _UID02129AV.ZZPanels["UID02129A", "stage"];
                oWebWxfPanel.VIEW_STATUS = _UID02129AV.ZZPanels.getVContexts("UID02129A", "view_status");
                oEntity.ITEM_NO = _UID02129AV.ZZPanels["UID02129A", "XITEM_NO"];
                oEntity.UOM_CODE = _UID02129AV.ZZPanels["UID02129A", "XUOM_CODE"];
                oEntity.PU_UOM_CODE = _UID02129AV.ZZPanels["UID02129A", "XPU_UOM_CODE"];
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");

            //檢索
            UID02129AE oRetrieveEntity = _UID02129AM.Retrieves(_XEventArgs, oEntity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oRetrieveEntity.DATA_STATUS_CODE);

            // Exceptions are logged before the status check, so they appear in the trace even when
            // the view keeps its old entity.
            foreach (LogisticException e in oRetrieveEntity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oRetrieveEntity.Exceptions.Count);

            ZZTrace.Debug(ZFILE_NAME, oRetrieveEntity.ITEM_NO);
            ZZTrace.Debug(ZFILE_NAME, oRetrieveEntity.UOM_CODE);
            ZZTrace.Debug(ZFILE_NAME, oRetrieveEntity.PU_UOM_CODE);

            if (cDefined_Code == "LOOKUP")
            {
                // Both the LOOKUP branch and the else branch apply the same rule. Only a
                // "Verified" result replaces the view's entity, status and stage; otherwise the
                // previous entity stays on screen.
                if (oRetrieveEntity.DATA_STATUS_CODE == "Verified")
                {
                    _UID02129AV.Entity = oRetrieveEntity;
                    _UID02129AV.ZZVIEW_STATUS_CODE = _UID02129AV.ZZEventStatus;
                    _UID02129AV.ZZVIEW_STAGEU_CODE = _UID02129AV.ZZEventStage;
                }
            }
            else
            {
                //檢查 DATA_STATUS_CODE 
                if (oRetrieveEntity.DATA_STATUS_CODE == "Verified")
                {
                    _UID02129AV.Entity = oRetrieveEntity;
                    _UID02129AV.ZZVIEW_STATUS_CODE = _UID02129AV.ZZEventStatus;
                    _UID02129AV.ZZVIEW_STAGEU_CODE = _UID02129AV.ZZEventStage;
                }
            }
            // Assigned whatever the status, so retrieve errors reach the view even when the entity
            // was not replaced.
            _UID02129AV.Exceptions = oRetrieveEntity.Exceptions;
        }
        /// <summary>
        /// 預設
        /// </summary>
        public override void OnDefault()
        {
            //預設
            UID02129AE oResultEntity = _UID02129AM.Default(_UID02129AV.Entity);
            // The commit happens only when the model returns no exceptions. Otherwise nothing is
            // committed here, and the view keeps its entity but shows the new exceptions.
            if (oResultEntity.Exceptions.Count == 0)
            {
                //提交異動
                this.Trans.Commit();
                // The view takes the model's returned entity, not the one it sent, so values the
                // model filled in become visible.
                _UID02129AV.Entity = oResultEntity;
                _UID02129AV.ZZVIEW_STATUS_CODE = _UID02129AV.ZZEventStatus;
                _UID02129AV.ZZVIEW_STAGEU_CODE = _UID02129AV.ZZEventStage;
            }
            _UID02129AV.Exceptions = oResultEntity.Exceptions;
        }
        /// <summary>
        /// 修正
        /// </summary>
        public override void OnUpdate()
        {
            //修正
            UID02129AE oResultEntity = _UID02129AM.Update(_UID02129AV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oResultEntity.DATA_STATUS_CODE);

            foreach (LogisticException e in oResultEntity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oResultEntity.Exceptions.Count);


            // This follows the same commit rule as OnDefault: any exception skips the commit and
            // leaves the view's entity unchanged.
            if (oResultEntity.Exceptions.Count == 0)
            {
                //提交異動
                this.Trans.Commit();
                _UID02129AV.Entity = oResultEntity;
                _UID02129AV.ZZVIEW_STATUS_CODE = _UID02129AV.ZZEventStatus;
                _UID02129AV.ZZVIEW_STAGEU_CODE = _UID02129AV.ZZEventStage;
            }
            _UID02129AV.Exceptions = oResultEntity.Exceptions;
        }
        /// <summary>
        /// 新增
        /// </summary>
        public override void OnAddNew()
        {
            //新增
            UID02129AE oResultEntity = _UID02129AM.AddNew(_UID02129AV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oResultEntity.DATA_STATUS_CODE);

            foreach (LogisticException e in oResultEntity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oResultEntity.Exceptions.Count);

            // When the insert returns exceptions, the commit is skipped, and the transaction is
            // closed later in the finally block of Process.
            if (oResultEntity.Exceptions.Count == 0)
            {
                //提交異動
                this.Trans.Commit();
                _UID02129AV.Entity = oResultEntity;
                _UID02129AV.ZZVIEW_STATUS_CODE = _UID02129AV.ZZEventStatus;
                _UID02129AV.ZZVIEW_STAGEU_CODE = _UID02129AV.ZZEventStage;
            }
            _UID02129AV.Exceptions = oResultEntity.Exceptions;
        }
        /// <summary>
        /// 刪除
        /// </summary>
        public override void OnDelete()
        {
            //刪除
            UID02129AE oResultEntity = _UID02129AM.Delete(_UID02129AV.Entity);
            if (oResultEntity.Exceptions.Count == 0)
            {
                //提交異動
                this.Trans.Commit();
                // After a committed delete, this re-retrieves with the code "NEXT", which matches
                // no branch in OnRetrieve. The view's current keys therefore go to the model
                // unchanged, and its entity is replaced only if the result is "Verified".
                OnRetrieve("NEXT");
                _UID02129AV.ZZVIEW_STATUS_CODE = _UID02129AV.ZZEventStatus;
                _UID02129AV.ZZVIEW_STAGEU_CODE = _UID02129AV.ZZEventStage;
            }
            // This overwrites the list set by the OnRetrieve call above with the delete's
            // exceptions, which are empty on the success path.
            _UID02129AV.Exceptions = oResultEntity.Exceptions;
        }
        /// <summary>
        /// 自定義功能
        /// </summary>
        /// <param name="cAction_Code"></param>
        /// <param name="cDefined_Code"></param>
        public override void OnUserDef(String cAction_Code, String cDefined_Code)
        {
            // The action, defined code, current view status and a fixed sender name travel to the
            // model on the shared event args.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02129AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02129A";

            //自定義
            UID02129AE oResultEntity = _UID02129AM.UserDefine(_XEventArgs, _UID02129AV.Entity);
            // Unlike the other handlers, no commit is made here; success only copies the entity
            // and status into the view and writes a trace line.
            if (oResultEntity.Exceptions.Count == 0)
            {
                _UID02129AV.Entity = oResultEntity;
                _UID02129AV.ZZVIEW_STATUS_CODE = _UID02129AV.ZZEventStatus;
                _UID02129AV.ZZVIEW_STAGEU_CODE = _UID02129AV.ZZEventStage;
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);

            }
            _UID02129AV.Exceptions = oResultEntity.Exceptions;
        }
        /// <summary>
        /// BO編程JOB程序進入點
        /// </summary>
        public override void Process()
        {
            try
            {
                // Relies on DbName set in OnInit, and the context is made writable before the
                // model receives it.
                this.Trans = new StreamContext(this.DbName);
                //設定聯結為可寫入
                this.Trans.Writeable = true;
                _UID02129AM.Trans = this.Trans;

                // The model gets the live block and the transaction before Initialize runs.
                _UID02129AM.ZZLiveBlock = _UID02129AV.ZZLiveBlock;
                _UID02129AM.Initialize();

                // The handlers run inside this try, so their exceptions reach the rollback paths
                // below.
                base.Process();

                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException e)
            {
                // Only LogisticException is added to the view's list for display. A failed
                // rollback is logged rather than allowed to replace the original error.
                _UID02129AV.Exceptions.Add(e);
                ZZTrace.Error(ZFILE_NAME, e);
                try
                {
                    this.Trans.RollBack();
                }
                catch (Exception exp)
                {
                    ZZTrace.Error(ZFILE_NAME, exp);
                }
            }
            catch (Exception e)
            {
                // Other exceptions are logged and rolled back but never added to the view's
                // exceptions.
                ZZTrace.Error(ZFILE_NAME, e);
                try
                {
                    // Here a failed rollback is silently ignored.
                    this.Trans.RollBack();
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Runs on every path, including after a commit or a rollback.
                this.Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }
        //----視景設定---//
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="objHttpContext"></param>
        public override void OnInit(HttpContext objHttpContext)
        {
            // The view must be initialized first, because the following lines read its DbName,
            // event args, status and logon ID.
            _UID02129AV.OnInit(objHttpContext);
            this.DbName = _UID02129AV.DbName;
            this.ZZEventArgs = _UID02129AV.ZZEventArgs;
            this.ZZVIEW_STATUS_CODE = _UID02129AV.ZZVIEW_STATUS_CODE;
            _UID02129AM.ZZLOGON_ID = _UID02129AV.ZZLOGON_ID;
            // setValue runs after the copies, once the view and model hold their settings.
            _UID02129AV.setValue();
        }
        /// <summary>
        /// 繪圖
        /// </summary>
        /// <param name="objTextWriter"></param>
        public override void Render(HtmlTextWriter objTextWriter)
        {
            // getValue runs before drawing, so the rendered page reflects the view's current
            // values.
            this._UID02129AV.getValue();
            this._UID02129AV.Render(objTextWriter);

        }
    }
}
