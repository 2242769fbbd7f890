/*
 * Builds and renders one web form and a paged grid for records with an item number, two unit codes
 * and a decimal exchange value. OnInit must run first. It reads the session status, opens the
 * StreamContext that every helper shares, and lays out the fixed controls, any extra ZZCDF fields
 * and, when access allows, the security and audit captions. It then hands the form, lookup and
 * grid to the Window. setValue copies control text into the UID02129AE entity, and getValue copies
 * it back onto the controls and panel keys. Render builds the toolbar, turns the quick-lookup
 * choice into a grid filter, writes the view status back and lets the Window write the HTML.
 */
using System.Web;
using System;
using Ixlelin.Framework.Util;
using Ixlelin;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// The methods share state through fields, so OnInit has to run before the others: it creates
    /// Trans, replaces objWebPanels and builds oXForm, which getValue and Render then use.
    /// </summary>
    public class UID02129AV
    {
        /// <summary>
        /// Name passed to ZZTrace as the source of the debug and error messages written in OnInit
        /// and Render.
        /// </summary>
        private const string ZFILE_NAME = "UID02129AV";
        /// <summary>
        /// Edition value copied to _WebCellsPanel.ZZMUKI_EDITION in OnInit.
        /// </summary>
        private const string IXLELIN_EDITION = "MIN";
        /// <summary>
        /// Created in OnInit and filled with every control added there; null until OnInit runs.
        /// </summary>
        private XForm oXForm;
        /// <summary>
        /// Created in OnInit from DbName and handed to the converter, captions, permissions, tab,
        /// lookup, toolbar, grid and window, so all of them share one context; null before OnInit.
        /// </summary>
        private StreamContext Trans;
        /// <summary>
        /// Replaced in OnInit by the panels that dbTab creates, so values written here before
        /// OnInit land on the discarded initial instance.
        /// </summary>
        private WebPanels objWebPanels = new WebPanels();
        private XEventArgs objXEventArgs = new XEventArgs();
        /// <summary>
        /// Decides in OnInit whether the security and audit captions are added to the form.
        /// </summary>
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Keyed status store initialised from the HttpContext in OnInit; setValue reads its
        /// IsPostBack entry, and Render writes the view status and stage back into it.
        /// </summary>
        private XStatus _STATUS_DATA = new XStatus();
        /// <summary>
        /// Holds the quick-lookup text; its Text is exposed as ZZLookup and turned into a grid
        /// filter in Render.
        /// </summary>
        private WebLookup _WebLookup = new WebLookup();
        /// <summary>
        /// List of columns the quick lookup may search; its Text is the chosen entry and is exposed
        /// as ZZWebOption.
        /// </summary>
        private WebOption _WebOption = new WebOption();
        private Window oWindow = new Window();
        private WebBTNS objWebBTNS = new WebBTNS();
        private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
        private WebCaption objUOMPUTM_USECURITY_CODE1 = new WebCaption();
        private WebCaption objUOMPUTM_USECURITY_CODE2 = new WebCaption();
        private WebCaption objUOMPUTM_USECURITY_CODE3 = new WebCaption();
        private WebCaption objUOMPUTM_USECURITY_CODE4 = new WebCaption();
        private WebCaption objUOMPUTM_USECURITY_CODE5 = new WebCaption();
        private WebCaption objUOMPUTM_USECURITY_CODE6 = new WebCaption();
        private WebCaption objUOMPUTM_UZADD_DATE = new WebCaption();
        private WebCaption objUOMPUTM_UZADD_USER = new WebCaption();
        private WebCaption objUOMPUTM_UZCHG_DATE = new WebCaption();
        private WebCaption objUOMPUTM_UZCHG_USER = new WebCaption();
        private WebCaption objUOMPUTM_USECURITY_RIGHT = new WebCaption();
        private WebCaption objUOMPUTM_USTAGE_CODE = new WebCaption();
        private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
        private WebCaption objUOMPUTM_XUID_CODE = new WebCaption();
        /// <summary>
        /// Extra controls created from ZZCDF rows in OnInit; each one is also added to oXForm.
        /// </summary>
        private List<AComponent> _ZZCDFElect = new List<AComponent>();
        /// <summary>
        /// Public list handed to oWindow.Exceptions in Render.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();
        private string _ATVT_CODE = "";
        private string UID_CODE = "UID02129A";
        private string _DbName = "";
        /// <summary>
        /// Kept apart from the entity's DATA_STATUS_CODE, which is the value Render passes to the
        /// toolbar and button sets.
        /// </summary>
        private string _DATA_STATUS_CODE = "NONE";
        private string _LOGON_LANG = "";
        private string _ZZLiveBlock = "";
        private string _ZZEventOpts = "";
        private string _ZZVIEW_STATUS_CODE = "";
        private string _ZZVIEW_STAGEU_CODE = "";
        private string _ZZEventStatus = "";
        private string _ZZEventStage = "";
        private string _ZZEventArgs = "";
        private string _ZZLOGON_ID = "";
        private XConvert _Convert = new XConvert();
        private ZZCaptions _Captions = new ZZCaptions();
        /// <summary>
        /// Record being edited: setValue fills it from the controls, getValue writes it to the
        /// controls, and Render reads its DATA_STATUS_CODE and PK_DATA.
        /// </summary>
        private UID02129AE _UID02129AEntity = new UID02129AE();
        private WebTextBox objUOMPUTM_ITEM_NO = new WebTextBox();
        private WebBrowser objUOMPUTM_ITEM_NOBrw = new WebBrowser();
        private WebTextBox objVARIABLE_ITEM_NAME01 = new WebTextBox();
        private WebTextBox objUOMPUTM_UOM_CODE = new WebTextBox();
        private WebTextBox objVARIABLE_ITEM_NAME02 = new WebTextBox();
        private WebTextBox objUOMPUTM_PU_UOM_CODE = new WebTextBox();
        private WebBrowser objUOMPUTM_PU_UOM_CODEBrw = new WebBrowser();
        private WebFloatBox objUOMPUTM_UOM_XCHG = new WebFloatBox();

        /// <summary>
        /// Moves form input into the entity. Each field comes from its control's Text through
        /// _Convert, so the item number, names and unit codes become strings and UOM_XCHG a
        /// decimal.
        /// </summary>
        public void setValue()
        {
            _UID02129AEntity.ITEM_NO = _Convert.ToString(objUOMPUTM_ITEM_NO.Text);
            // Only when the IsPostBack status entry is empty does a non-empty lnk_ request value
            // replace the typed item number. For example, lnk_UOMPUTM_ITEM_NO=A100 on such a
            // request sets ITEM_NO to A100 whatever the box holds; otherwise the box value stands.
            if (_STATUS_DATA["IsPostBack"] == "") if (ZZGeneral.XRequest("lnk_UOMPUTM_ITEM_NO") != "") _UID02129AEntity.ITEM_NO = ZZGeneral.XRequest("lnk_UOMPUTM_ITEM_NO");
            // The item name fields are copied too, but they have no lnk_ override.
            _UID02129AEntity.ITEM_NAME01 = _Convert.ToString(objVARIABLE_ITEM_NAME01.Text);
            _UID02129AEntity.UOM_CODE = _Convert.ToString(objUOMPUTM_UOM_CODE.Text);
            if (_STATUS_DATA["IsPostBack"] == "") if (ZZGeneral.XRequest("lnk_UOMPUTM_UOM_CODE") != "") _UID02129AEntity.UOM_CODE = ZZGeneral.XRequest("lnk_UOMPUTM_UOM_CODE");
            _UID02129AEntity.ITEM_NAME02 = _Convert.ToString(objVARIABLE_ITEM_NAME02.Text);
            _UID02129AEntity.PU_UOM_CODE = _Convert.ToString(objUOMPUTM_PU_UOM_CODE.Text);
            if (_STATUS_DATA["IsPostBack"] == "") if (ZZGeneral.XRequest("lnk_UOMPUTM_PU_UOM_CODE") != "") _UID02129AEntity.PU_UOM_CODE = ZZGeneral.XRequest("lnk_UOMPUTM_PU_UOM_CODE");
            // The only numeric field; it is converted with ToDecimal rather than ToString.
            _UID02129AEntity.UOM_XCHG = _Convert.ToDecimal(objUOMPUTM_UOM_XCHG.Text);
        }

        /// <summary>
        /// Copies the entity back onto the form: the key codes go to the UID02129A panel, editable
        /// fields to their boxes, and security and audit values to captions.
        /// </summary>
        public void getValue()
        {
            // The three key codes are also stored under XITEM_NO, XUOM_CODE and XPU_UOM_CODE of
            // the UID02129A panel, so this must run after OnInit has replaced objWebPanels.
            objWebPanels["UID02129A", "XITEM_NO"] = _Convert.ToString(_UID02129AEntity.ITEM_NO);
            objWebPanels["UID02129A", "XUOM_CODE"] = _Convert.ToString(_UID02129AEntity.UOM_CODE);
            objWebPanels["UID02129A", "XPU_UOM_CODE"] = _Convert.ToString(_UID02129AEntity.PU_UOM_CODE);
            objUOMPUTM_ITEM_NO.Text = _Convert.ToString(_UID02129AEntity.ITEM_NO);
            objVARIABLE_ITEM_NAME01.Text = _Convert.ToString(_UID02129AEntity.ITEM_NAME01);
            objUOMPUTM_UOM_CODE.Text = _Convert.ToString(_UID02129AEntity.UOM_CODE);
            objVARIABLE_ITEM_NAME02.Text = _Convert.ToString(_UID02129AEntity.ITEM_NAME02);
            objUOMPUTM_PU_UOM_CODE.Text = _Convert.ToString(_UID02129AEntity.PU_UOM_CODE);
            objUOMPUTM_UOM_XCHG.Text = _Convert.ToString(_UID02129AEntity.UOM_XCHG);
            // Security and audit values are assigned directly, without _Convert. setValue never
            // reads them back, so on this form they are display-only.
            objUOMPUTM_USECURITY_CODE1.Text = _UID02129AEntity.USECURITY_CODE1;
            objUOMPUTM_USECURITY_CODE2.Text = _UID02129AEntity.USECURITY_CODE2;
            objUOMPUTM_USECURITY_CODE3.Text = _UID02129AEntity.USECURITY_CODE3;
            objUOMPUTM_USECURITY_CODE4.Text = _UID02129AEntity.USECURITY_CODE4;
            objUOMPUTM_USECURITY_CODE5.Text = _UID02129AEntity.USECURITY_CODE5;
            objUOMPUTM_USECURITY_CODE6.Text = _UID02129AEntity.USECURITY_CODE6;
            // USECURITY_RIGHT is the only one of these turned into text with ToString.
            objUOMPUTM_USECURITY_RIGHT.Text = _UID02129AEntity.USECURITY_RIGHT.ToString();
            objUOMPUTM_UZADD_DATE.Text = _UID02129AEntity.UZADD_DATE;
            objUOMPUTM_UZADD_USER.Text = _UID02129AEntity.UZADD_USER;
            objUOMPUTM_UZCHG_DATE.Text = _UID02129AEntity.UZCHG_DATE;
            objUOMPUTM_UZCHG_USER.Text = _UID02129AEntity.UZCHG_USER;
        }

        /// <summary>
        /// Order matters here. Status and live-session values come first, then Trans, then
        /// captions, which are loaded before any Caption call. After that come panels, lookup,
        /// fixed controls, ZZCDF controls, security captions, dependencies, and finally the grid
        /// and the Window's own OnInit.
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            // Set to the same code as the field initializer so that status, captions and panels
            // all use it from the start.
            UID_CODE = "UID02129A";
            DbName = ZZGeneral.DbName();
            // Status must be initialised from the context before any of the reads below;
            // ZZXUID_CODE and ZZUSQL_CODE are then overwritten with this form's codes.
            _STATUS_DATA.OnInit(objHttpContext);
            _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
            _STATUS_DATA["ZZUSQL_CODE"] = "QID02129A";
            // These properties come from the status store; LOGON_LANG may be empty here and is
            // then taken from the live session.
            ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
            ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
            LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
            ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
            ZZEventStage = _STATUS_DATA["ZZEventStage"];
            ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
            ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
            ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
            // A single StreamContext is created here and given to every helper below, so anything
            // that uses Trans must come after this line.
            Trans = new StreamContext(DbName);
            ZZTrace.Debug(ZFILE_NAME, "...123456...---"+ZZLiveBlock);
            // The shared XLiveManagement instance gets DbName before ZZLiveBlock is used to look
            // up the logon id and, if needed, the language.
            XLiveManagement LiveManagement = XLiveManagement.getInstance();
            LiveManagement.DbName = DbName;
            ZZLOGON_ID = LiveManagement[ZZLiveBlock].getValue("LOGON_ID");
            if (LOGON_LANG=="") LOGON_LANG = LiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
            // The converter is given the live block and Trans before setValue or getValue use it.
            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;
            // A fresh ZZCaptions replaces the field's instance and receives DbName before
            // LoadCaption.
            _Captions = new ZZCaptions();
            _Captions.DbName = DbName;
            _DocsPermission.Trans = Trans;
            // dbTab builds the panels for this UID; they replace objWebPanels and are added to the
            // window before any panel value is written.
            dbTab objdbTab = new dbTab();
            objdbTab.UID_CODE = UID_CODE;
            objdbTab.Trans = Trans;
            objdbTab.Create();
            objWebPanels = objdbTab.Panels;
            oWindow.AddPanels(objWebPanels);
            oWindow.Trans = Trans;
            oWindow.ZZLiveBlock = ZZLiveBlock;
            oWindow.LOGON_LANG = LOGON_LANG;
            // Settings are read through the shared Trans and used here only for the any-column
            // lookup switch.
            ZZSetting objZZSetting = new ZZSetting();
            objZZSetting.Trans = Trans;
            // Captions must be loaded before the many Caption calls that follow.
            _Captions.LoadCaption();
            _WebOption.Name = "Txt_Quick_Field";
            _WebOption.STATUS_CODE = "VIEW";
            _WebOption.VIEW_STATUS_CODE = "VIEW";
            // The setting ZZLOOKUP_ANY_COLUMN is read with YES as its second argument. When the
            // result is true, an any-column entry is listed first and the option's STATUS_CODE and
            // VIEW_STAGEU_CODE become HIDDEN instead of VIEW.
            bool IsLK_AnyColumn = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
            if (IsLK_AnyColumn)
            {
                _WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
                _WebOption.STATUS_CODE = "HIDDEN";
                _WebOption.VIEW_STAGEU_CODE = "HIDDEN";
            }
            // These are the three columns a user can pick for the lookup; Render builds the same
            // three for the any-column case.
            _WebOption.Add("UOMPUTM.ITEM_NO", _Captions.Caption(UID_CODE, "lbl_ITEM_NO"));
            _WebOption.Add("UOMPUTM.UOM_CODE", _Captions.Caption(UID_CODE, "lbl_UOM_CODE"));
            _WebOption.Add("UOMPUTM.PU_UOM_CODE", _Captions.Caption(UID_CODE, "lbl_PU_UOM_CODE"));
            // The lookup uses query code QDD02129A and the option list above, and is registered
            // with the window.
            _WebLookup.UGET_CODE = "QDD02129A";
            _WebLookup.Trans = Trans;
            _WebLookup.DbName = DbName;
            _WebLookup.XWebOption = _WebOption;
            oWindow.AddLookUp(_WebLookup);

            XOption objXOption = new XOption();
            objXOption.UID_CODE = UID_CODE;
            objXOption.Trans = Trans;

            // Dependencies are configured now but processed only after every control exists.
            XDepend objXDepend = new XDepend();
            objXDepend.UID_CODE = UID_CODE;
            objXDepend.Trans = Trans;

            // ZZCDF supplies the extra field rows that are turned into controls after the fixed
            // ones.
            ZZCDF objZZCDF = new ZZCDF();
            objZZCDF.UID_CODE = UID_CODE;
            objZZCDF.Trans = Trans;

            // Each fixed control below gets its name, width, decimals, status, required flag,
            // caption, spans, Index and line placement before AddObject.
            oXForm = new XForm();
            oXForm.UID_CODE = UID_CODE;
            oXForm.DbName = DbName;
            objUOMPUTM_ITEM_NO.Name = "Txt_UOMPUTM_ITEM_NO";
            objUOMPUTM_ITEM_NO.OnBlurEvents = "";
            // Height is 0 on every fixed box, while ZZCDF fields get 1.
            objUOMPUTM_ITEM_NO.Length = 18;
            objUOMPUTM_ITEM_NO.Height = 0;
            objUOMPUTM_ITEM_NO.Decimal_Point = 0;
            // STATUS_CODE ADDNEW with Compulsory true; PU_UOM_CODE uses the same pair, while the
            // exchange value lists ADDNEW,UPDATE.
            objUOMPUTM_ITEM_NO.STATUS_CODE = "ADDNEW";
            objUOMPUTM_ITEM_NO.Compulsory = true;
            objUOMPUTM_ITEM_NO.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NO");
            objUOMPUTM_ITEM_NO.COLSPAN = 1;
            objUOMPUTM_ITEM_NO.ROWSPAN = 1;
            // Index values step by 1000 from 102000 to 107000 in field order, which leaves room
            // for values such as 102002, used by the hidden directory box.
            objUOMPUTM_ITEM_NO.Index = 102000;
            objUOMPUTM_ITEM_NO.NEW_LINE = true;
            objUOMPUTM_ITEM_NO.NEW_CELL = true;
            objUOMPUTM_ITEM_NO.LINE_REVEAL = false;
            oXForm.AddObject(objUOMPUTM_ITEM_NO);
            // The browser is linked after AddObject and uses UGET0160A with active field
            // PARTBLM.ITEM_NO.
            objUOMPUTM_ITEM_NO.Browser = objUOMPUTM_ITEM_NOBrw;
            objUOMPUTM_ITEM_NOBrw.UGET_CODE = "UGET0160A";
            objUOMPUTM_ITEM_NOBrw.Data_Viewer = "";
            objUOMPUTM_ITEM_NOBrw.ACTIVE_FIELD = "PARTBLM.ITEM_NO";
            // OnBlurEvents is assigned twice. The second assignment replaces the first, so the
            // UGET0172A VIEW refresh is the script left on blur.
            objUOMPUTM_ITEM_NO.OnBlurEvents = "RefreshData('UGET0160A','XREF','Txt_UOMPUTM_ITEM_NO');";
            objUOMPUTM_ITEM_NO.OnBlurEvents = "RefreshData('UGET0172A','VIEW','Txt_UOMPUTM_ITEM_NO');";
            objUOMPUTM_ITEM_NO.UGET_CODE = "UGET0160A";
            // First item name box: not compulsory, empty STATUS_CODE, and NEW_LINE false, unlike
            // the item number.
            objVARIABLE_ITEM_NAME01.Name = "Txt_VARIABLE_ITEM_NAME01";
            objVARIABLE_ITEM_NAME01.OnBlurEvents = "";
            objVARIABLE_ITEM_NAME01.Length = 40;
            objVARIABLE_ITEM_NAME01.Height = 0;
            objVARIABLE_ITEM_NAME01.Decimal_Point = 0;
            objVARIABLE_ITEM_NAME01.STATUS_CODE = "";
            objVARIABLE_ITEM_NAME01.Compulsory = false;
            objVARIABLE_ITEM_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME01");
            objVARIABLE_ITEM_NAME01.COLSPAN = 1;
            objVARIABLE_ITEM_NAME01.ROWSPAN = 1;
            objVARIABLE_ITEM_NAME01.Index = 103000;
            objVARIABLE_ITEM_NAME01.NEW_LINE = false;
            objVARIABLE_ITEM_NAME01.NEW_CELL = true;
            objVARIABLE_ITEM_NAME01.LINE_REVEAL = false;
            oXForm.AddObject(objVARIABLE_ITEM_NAME01);
            // Unit code box: not compulsory, and it has no browser or blur script, unlike the
            // other two codes.
            objUOMPUTM_UOM_CODE.Name = "Txt_UOMPUTM_UOM_CODE";
            objUOMPUTM_UOM_CODE.OnBlurEvents = "";
            objUOMPUTM_UOM_CODE.Length = 6;
            objUOMPUTM_UOM_CODE.Height = 0;
            objUOMPUTM_UOM_CODE.Decimal_Point = 0;
            objUOMPUTM_UOM_CODE.STATUS_CODE = "";
            objUOMPUTM_UOM_CODE.Compulsory = false;
            objUOMPUTM_UOM_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UOM_CODE");
            objUOMPUTM_UOM_CODE.COLSPAN = 1;
            objUOMPUTM_UOM_CODE.ROWSPAN = 1;
            objUOMPUTM_UOM_CODE.Index = 104000;
            objUOMPUTM_UOM_CODE.NEW_LINE = true;
            objUOMPUTM_UOM_CODE.NEW_CELL = true;
            objUOMPUTM_UOM_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objUOMPUTM_UOM_CODE);
            objVARIABLE_ITEM_NAME02.Name = "Txt_VARIABLE_ITEM_NAME02";
            objVARIABLE_ITEM_NAME02.OnBlurEvents = "";
            objVARIABLE_ITEM_NAME02.Length = 40;
            objVARIABLE_ITEM_NAME02.Height = 0;
            objVARIABLE_ITEM_NAME02.Decimal_Point = 0;
            objVARIABLE_ITEM_NAME02.STATUS_CODE = "";
            objVARIABLE_ITEM_NAME02.Compulsory = false;
            objVARIABLE_ITEM_NAME02.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME02");
            objVARIABLE_ITEM_NAME02.COLSPAN = 1;
            objVARIABLE_ITEM_NAME02.ROWSPAN = 1;
            objVARIABLE_ITEM_NAME02.Index = 105000;
            objVARIABLE_ITEM_NAME02.NEW_LINE = false;
            objVARIABLE_ITEM_NAME02.NEW_CELL = true;
            objVARIABLE_ITEM_NAME02.LINE_REVEAL = false;
            oXForm.AddObject(objVARIABLE_ITEM_NAME02);
            // Second unit code: compulsory under ADDNEW, and it browses UGET code UOM_CODE with
            // active field UOMTBLM.UOM_CODE.
            objUOMPUTM_PU_UOM_CODE.Name = "Txt_UOMPUTM_PU_UOM_CODE";
            objUOMPUTM_PU_UOM_CODE.OnBlurEvents = "";
            objUOMPUTM_PU_UOM_CODE.Length = 6;
            objUOMPUTM_PU_UOM_CODE.Height = 0;
            objUOMPUTM_PU_UOM_CODE.Decimal_Point = 0;
            objUOMPUTM_PU_UOM_CODE.STATUS_CODE = "ADDNEW";
            objUOMPUTM_PU_UOM_CODE.Compulsory = true;
            objUOMPUTM_PU_UOM_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_PU_UOM_CODE");
            objUOMPUTM_PU_UOM_CODE.COLSPAN = 1;
            objUOMPUTM_PU_UOM_CODE.ROWSPAN = 1;
            objUOMPUTM_PU_UOM_CODE.Index = 106000;
            objUOMPUTM_PU_UOM_CODE.NEW_LINE = true;
            objUOMPUTM_PU_UOM_CODE.NEW_CELL = true;
            objUOMPUTM_PU_UOM_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objUOMPUTM_PU_UOM_CODE);
            objUOMPUTM_PU_UOM_CODE.Browser = objUOMPUTM_PU_UOM_CODEBrw;
            objUOMPUTM_PU_UOM_CODEBrw.UGET_CODE = "UOM_CODE";
            objUOMPUTM_PU_UOM_CODEBrw.Data_Viewer = "";
            objUOMPUTM_PU_UOM_CODEBrw.ACTIVE_FIELD = "UOMTBLM.UOM_CODE";
            // A single XREF refresh script, set after the browser is linked.
            objUOMPUTM_PU_UOM_CODE.OnBlurEvents = "RefreshData('UOM_CODE','XREF','Txt_UOMPUTM_PU_UOM_CODE');";
            objUOMPUTM_PU_UOM_CODE.UGET_CODE = "UOM_CODE";
            // Exchange value box: Length 15 with Decimal_Point 5, compulsory, and listed for both
            // ADDNEW and UPDATE.
            objUOMPUTM_UOM_XCHG.Name = "Txt_UOMPUTM_UOM_XCHG";
            objUOMPUTM_UOM_XCHG.OnBlurEvents = "";
            objUOMPUTM_UOM_XCHG.Length = 15;
            objUOMPUTM_UOM_XCHG.Height = 0;
            objUOMPUTM_UOM_XCHG.Decimal_Point = 5;
            objUOMPUTM_UOM_XCHG.STATUS_CODE = "ADDNEW,UPDATE";
            objUOMPUTM_UOM_XCHG.Compulsory = true;
            objUOMPUTM_UOM_XCHG.Caption = _Captions.Caption(UID_CODE, "lbl_UOM_XCHG");
            objUOMPUTM_UOM_XCHG.COLSPAN = 1;
            objUOMPUTM_UOM_XCHG.ROWSPAN = 1;
            objUOMPUTM_UOM_XCHG.Index = 107000;
            objUOMPUTM_UOM_XCHG.NEW_LINE = false;
            objUOMPUTM_UOM_XCHG.NEW_CELL = true;
            objUOMPUTM_UOM_XCHG.LINE_REVEAL = false;
            oXForm.AddObject(objUOMPUTM_UOM_XCHG);
            // Process must run before ZZCDFS is read; each returned row becomes one control.
            objZZCDF.Process();
            foreach (VContexts objCDF in objZZCDF.ZZCDFS)
            {
                AComponent objZZComponent = null;
                // CDF_TP_CODE D gives a date box, L a check box and N a float box; any other
                // value, including empty, gives a text box.
                if (objCDF.getValue("CDF_TP_CODE") == "D") objZZComponent = new WebDateBox();
                else if (objCDF.getValue("CDF_TP_CODE") == "L") objZZComponent = new WebCheckBox();
                else if (objCDF.getValue("CDF_TP_CODE") == "N") objZZComponent = new WebFloatBox();
                else objZZComponent = new WebTextBox();
                // The control name is Txt_CDF_ plus CDF_CODE, so CDF_CODE COLOR gives
                // Txt_CDF_COLOR, and two rows with the same code give the same name.
                objZZComponent.Name = "Txt_CDF_" + objCDF.getValue("CDF_CODE");
                objZZComponent.Length = objCDF.getInteger("CDF_LENGTH");
                objZZComponent.Height = 1;
                // Length, decimals and status come from the row. Compulsory is the inverse of
                // COLUMN_NULLABLE, so a non-nullable column becomes required.
                objZZComponent.Decimal_Point = objCDF.getInteger("DECIMAL_POINT");
                objZZComponent.STATUS_CODE = objCDF.getValue("STATUS_CODE");
                objZZComponent.Compulsory = !objCDF.getBoolean("COLUMN_NULLABLE");
                // A non-empty LABEL_ID is resolved through the captions; otherwise CDF_NAME01 is
                // shown as it is.
                if (objCDF.getValue("LABEL_ID") != "") objZZComponent.Caption = _Captions.Caption(UID_CODE, objCDF.getValue("LABEL_ID"));
                else objZZComponent.Caption = objCDF.getValue("CDF_NAME01");
                objZZComponent.COLSPAN = 1;
                objZZComponent.ROWSPAN = 1;
                // ORDINAL is used directly as the Index.
                objZZComponent.Index = objCDF.getInteger("ORDINAL");
                objZZComponent.NEW_LINE = true;
                objZZComponent.NEW_CELL = true;
                objZZComponent.LINE_REVEAL = false;
                _ZZCDFElect.Add(objZZComponent);
                oXForm.AddObject(objZZComponent);
            }
            // The security and audit captions are added through AuthObject, not AddObject, and
            // only when AccessRight grants SECURITY_CODE for this UID and logon id. Otherwise they
            // never join the form, though getValue still sets their Text.
            if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
            {
                objUOMPUTM_USECURITY_CODE1.NEW_LINE = true;
                objUOMPUTM_USECURITY_CODE1.Name = "Txt_UOMPUTM_USECURITY_CODE1";
                objUOMPUTM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
                oXForm.AuthObject(objUOMPUTM_USECURITY_CODE1);
                objUOMPUTM_USECURITY_CODE2.Name = "Txt_UOMPUTM_USECURITY_CODE2";
                objUOMPUTM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
                oXForm.AuthObject(objUOMPUTM_USECURITY_CODE2);
                objUOMPUTM_USECURITY_CODE3.NEW_LINE = true;
                objUOMPUTM_USECURITY_CODE3.Name = "Txt_UOMPUTM_USECURITY_CODE3";
                objUOMPUTM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
                oXForm.AuthObject(objUOMPUTM_USECURITY_CODE3);
                objUOMPUTM_USECURITY_CODE4.Name = "Txt_UOMPUTM_USECURITY_CODE4";
                objUOMPUTM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
                oXForm.AuthObject(objUOMPUTM_USECURITY_CODE4);
                objUOMPUTM_USECURITY_CODE5.NEW_LINE = true;
                objUOMPUTM_USECURITY_CODE5.Name = "Txt_UOMPUTM_USECURITY_CODE5";
                objUOMPUTM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
                oXForm.AuthObject(objUOMPUTM_USECURITY_CODE5);
                objUOMPUTM_USECURITY_CODE6.Name = "Txt_UOMPUTM_USECURITY_CODE6";
                objUOMPUTM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
                oXForm.AuthObject(objUOMPUTM_USECURITY_CODE6);
                objUOMPUTM_USECURITY_RIGHT.NEW_LINE = true;
                objUOMPUTM_USECURITY_RIGHT.Name = "Txt_UOMPUTM_USECURITY_RIGHT";
                objUOMPUTM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
                oXForm.AuthObject(objUOMPUTM_USECURITY_RIGHT);
                objUOMPUTM_USTAGE_CODE.NEW_LINE = false;
                objUOMPUTM_USTAGE_CODE.Name = "Txt_UOMPUTM_USTAGE_CODE";
                objUOMPUTM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
                oXForm.AuthObject(objUOMPUTM_USTAGE_CODE);
                objUOMPUTM_UZADD_DATE.NEW_LINE = true;
                objUOMPUTM_UZADD_DATE.Name = "Txt_UOMPUTM_UZADD_DATE";
                objUOMPUTM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
                oXForm.AuthObject(objUOMPUTM_UZADD_DATE);
                objUOMPUTM_UZADD_USER.Name = "Txt_UOMPUTM_UZADD_USER";
                objUOMPUTM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
                oXForm.AuthObject(objUOMPUTM_UZADD_USER);
                objUOMPUTM_UZCHG_DATE.NEW_LINE = true;
                objUOMPUTM_UZCHG_DATE.Name = "Txt_UOMPUTM_UZCHG_DATE";
                objUOMPUTM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
                oXForm.AuthObject(objUOMPUTM_UZCHG_DATE);
                objUOMPUTM_UZCHG_USER.Name = "Txt_UOMPUTM_UZCHG_USER";
                objUOMPUTM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
                oXForm.AuthObject(objUOMPUTM_UZCHG_USER);
            }
            // The hidden directory box is always added; Index 102002 places it just after the item
            // number's 102000 in Index order.
            objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
            objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
            objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
            objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
            objDATA_VFS_UXDIR_CODE.Index = 102002;
            objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
            oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
            // The XUID caption always shows the fixed code UID02129A and is added through
            // AuthObject whatever the access check returned.
            objUOMPUTM_XUID_CODE.NEW_LINE = true;
            objUOMPUTM_XUID_CODE.Name = "Txt_UOMPUTM_XUID_CODE";
            objUOMPUTM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
            objUOMPUTM_XUID_CODE.Text = "UID02129A";
            oXForm.AuthObject(objUOMPUTM_XUID_CODE);
            _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
            // Dependencies are processed only now, after all fixed, ZZCDF and security controls
            // are on the form.
            objXDepend.Process();
            oXForm.AddXDepend(objXDepend.Depends);
            // The form is given to the window before the grid panel.
            oWindow.AddWebForm(oXForm);
            _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
            _WebCellsPanel.Name = "Wxf";
            _WebCellsPanel.UID_CODE = UID_CODE;
            _WebCellsPanel.USQL_CODE = "QID02129A";
            _WebCellsPanel.STATUS_CODE = "VIEW";
            _WebCellsPanel.IsRender = true;
            _WebCellsPanel.DbName = DbName;
            // The grid pages 15 rows at a time with query QID02129A, the same code written to
            // ZZUSQL_CODE in the status store.
            _WebCellsPanel.PageSize = 15;
            // WxfLook_Up is set after the grid's own OnInit.
            _WebCellsPanel.OnInit(objHttpContext);

            _WebCellsPanel.WxfLook_Up = true;
            // USQL_CODE was set to QID02129A above, so at this point the grid is always added.
            if (_WebCellsPanel.USQL_CODE != "") oWindow.AddWxfPanel(_WebCellsPanel);
            // The window's OnInit comes last, after every panel, lookup, form and grid has been
            // added to it.
            oWindow.DbName = DbName; oWindow.OnInit(objHttpContext);
        }
        /// <summary>
        /// Builds the toolbar and pushes the current view status and stage to the window, grid and
        /// status store. It then applies the quick lookup as a grid filter, runs the grid, and lets
        /// the window write the HTML.
        /// </summary>
        public void Render(HtmlTextWriter objTextWriter)
        {
            // view_status is taken from the grid's VIEW_STATUS before the grid's Process runs
            // later in this method.
            objWebPanels.setValue("UID02129A", "view_status", _WebCellsPanel.VIEW_STATUS);
            objWebPanels["UID02129A", "stage"] = ZZVIEW_STAGEU_CODE;
            // The toolbar buttons depend on the entity's DATA_STATUS_CODE, not on this class's
            // DATA_STATUS_CODE property.
            dbToolbar objdbToolbar = new dbToolbar();
            objdbToolbar.BTNS_CODE = "BASIC;";
            objdbToolbar.UID_CODE = UID_CODE;
            objdbToolbar.Trans = Trans;
            objdbToolbar.DATA_STATUS_CODE = _UID02129AEntity.DATA_STATUS_CODE;
            objdbToolbar.Process();
            objWebBTNS = objdbToolbar.XWebBTNS;
            // Two ZZBTNS sets are processed in turn: a FUNS set, then a PRINT set that also gets
            // the view stage. The second instance replaces the first in the local variable.
            ZZBTNS objZZBTNS = new ZZBTNS();
            objZZBTNS.BTNS_CODE = "UID02129A_FUNS;Basic_VFS";
            objZZBTNS.UID_CODE = UID_CODE;
            objZZBTNS.BTN_CLASS_CODE = "FUNS";
            objZZBTNS.Trans = Trans;
            objZZBTNS.DATA_STATUS_CODE = _UID02129AEntity.DATA_STATUS_CODE;
            objZZBTNS.Process();
            objZZBTNS = new ZZBTNS();
            objZZBTNS.BTNS_CODE = "ADVANCE;UID02129A";
            objZZBTNS.UID_CODE = UID_CODE;
            objZZBTNS.BTN_CLASS_CODE = "PRINT";
            objZZBTNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            objZZBTNS.Trans = Trans;
            objZZBTNS.DATA_STATUS_CODE = _UID02129AEntity.DATA_STATUS_CODE;
            objZZBTNS.Process();
            // Only the dbToolbar buttons are passed to AddToolBar here.
            oWindow.AddToolBar(objWebBTNS);
            // The stage caption shows the current view stage code.
            objUOMPUTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
            // The view status and stage are written back into the status store, which the window
            // then receives as WindowsStatus.
            _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
            _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
            oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            _WebCellsPanel.Trans = Trans;
            _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            _WebCellsPanel.ZZEventArgs = ZZEventArgs;
            // The grid is pointed at the entity's PK_DATA.
            _WebCellsPanel.Pointer_Value = _UID02129AEntity.PK_DATA;
            if (_WebCellsPanel.USQL_CODE != "")
            {
                // A filter is added only when both the selected option and the lookup text are
                // non-empty.
                if (_WebOption.Text != "" && _WebLookup.Text != "")
                {
                    // XControls ends up as ;UOMPUTM.ITEM_NO;UOMPUTM.UOM_CODE;UOMPUTM.PU_UOM_CODE,
                    // with a leading separator, and is passed on only in the any-column case.
                    string XControls = "";
                    XControls += ";UOMPUTM.ITEM_NO";
                    XControls += ";UOMPUTM.UOM_CODE";
                    XControls += ";UOMPUTM.PU_UOM_CODE";
                    ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
                    // There are three cases. An option that already holds a semicolon is passed as
                    // the column list for an any-column search, and the option ZZLOOKUP_ANY_COLUMN
                    // searches the three columns in XControls. Any other option, such as
                    // UOMPUTM.UOM_CODE with text KG, gives AddXWhereClause with an empty first
                    // argument, UOMPUTM.UOM_CODE and KG.
                    if (_WebOption.Text.IndexOf(";") >= 0)
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
                    else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", XControls, _WebLookup.Text);
                    else _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
                }
            }
            // The grid's Process runs only after all filters and view settings are applied.
            _WebCellsPanel.Process();
            // Before writing to objTextWriter, the window receives the updated status store, the
            // UID, an empty template, Trans and Exceptions.
            oWindow.WindowsStatus = _STATUS_DATA;
            oWindow.UID_CODE = "UID02129A";
            oWindow.Template = "";
            oWindow.Trans = Trans;
            oWindow.Exceptions = Exceptions;
            oWindow.Render(objTextWriter);
        }
        /// <summary>
        /// Setting this replaces the record that setValue fills and that getValue and Render read.
        /// </summary>
        public UID02129AE Entity { get { return _UID02129AEntity; } set { _UID02129AEntity = value; } }
        /// <summary>
        /// ZZLookup and ZZWebOption read and write the Text of the lookup and option controls,
        /// which Render turns into a grid filter.
        /// </summary>
        public String ZZLookup { get { return _WebLookup.Text; } set { _WebLookup.Text = value; } }
        public String ZZWebOption { get { return _WebOption.Text; } set { _WebOption.Text = value; } }
        /// <summary>
        /// Setting ZZPanels before OnInit has no lasting effect, because OnInit replaces
        /// objWebPanels.
        /// </summary>
        public WebPanels ZZPanels { get { return objWebPanels; } set { objWebPanels = value; } }
        /// <summary>
        /// OnInit sets this from ZZGeneral.DbName and then passes it to Trans, captions, lookup,
        /// form, grid and window.
        /// </summary>
        public string DbName { get { return _DbName; } set { _DbName = value; } }
        public string ZZLiveBlock { get { return _ZZLiveBlock; } set { _ZZLiveBlock = value; } }
        public string ZZLOGON_ID { get { return _ZZLOGON_ID; } set { _ZZLOGON_ID = value; } }
        public string ZZEventOpts { get { return _ZZEventOpts; } set { _ZZEventOpts = value; } }
        public string ZZVIEW_STATUS_CODE { get { return _ZZVIEW_STATUS_CODE; } set { _ZZVIEW_STATUS_CODE = value; } }
        public string ZZVIEW_STAGEU_CODE { get { return _ZZVIEW_STAGEU_CODE; } set { _ZZVIEW_STAGEU_CODE = value; } }
        public string ZZEventStatus { get { return _ZZEventStatus; } set { _ZZEventStatus = value; } }
        public string ZZEventStage { get { return _ZZEventStage; } set { _ZZEventStage = value; } }
        public string ZZEventArgs { get { return _ZZEventArgs; } set { _ZZEventArgs = value; } }
        public string LOGON_LANG { get { return _LOGON_LANG; } set { _LOGON_LANG = value; } }
        public string ATVT_CODE { get { return _ATVT_CODE; } set { _ATVT_CODE = value; } }
        /// <summary>
        /// Defaults to NONE; Render uses the entity's DATA_STATUS_CODE instead of this value.
        /// </summary>
        public string DATA_STATUS_CODE { get { return _DATA_STATUS_CODE; } set { _DATA_STATUS_CODE = value; } }
    }
}
