// Stand-in for Ixlelin.Framework.UI: the action base with its event dispatch, the request status, and a plain
// HTML renderer (one form posting to the same URL) for the window, its components, toolbar, lookup and grid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 作業基底：依 ZZEventArgs 分派事件
    /// </summary>
    public class BaseAction
    {
        public StreamContext Trans;
        public String DbName = "";
        public String ZZEventArgs = "";
        public String ZZVIEW_STATUS_CODE = "";

        public virtual void OnInit(HttpContext objHttpContext) { }
        public virtual void OnRetrieve(String cDefined_Code) { }
        public virtual void OnDefault() { }
        public virtual void OnAddNew() { }
        public virtual void OnUpdate() { }
        public virtual void OnDelete() { }
        public virtual void OnUserDef(String cAction_Code, String cDefined_Code) { }
        public virtual void Render(HtmlTextWriter objTextWriter) { }
        public virtual void Process()
        {
            switch (ZZEventArgs)
            {
                case "ADDNEW": OnAddNew(); break;
                case "UPDATE": OnUpdate(); break;
                case "DELETE": OnDelete(); break;
                case "DEFAULT": OnDefault(); break;
                case "FIRST": case "PREV": case "NEXT": case "LAST": case "CANCEL":
                case "LOOKUP": case "PICKUP": case "ACTIVETAB": case "":
                    OnRetrieve(ZZEventArgs); break;
                default: OnUserDef("USERDEF", ZZEventArgs); break;
            }
        }
    }

    /// <summary>
    /// 請求狀態：各 ZZ 欄位與 IsPostBack (GET 時為空)
    /// </summary>
    public class XStatus : VContexts
    {
        public void OnInit(HttpContext objHttpContext)
        {
            foreach (String cName in new String[] { "ZZLiveBlock", "LOGON_LANG", "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE" })
            {
                this[cName] = objHttpContext.Request[cName];
            }
            this["IsPostBack"] = objHttpContext.Request.HttpMethod == "POST" ? "YES" : "";
        }
    }

    /// <summary>
    /// 元件：標題與輸入欄，STATUS_CODE 列出可編輯之視景狀態
    /// </summary>
    public class AComponent
    {
        public String Name = "";
        public String Caption = "";
        public String Text = "";
        public String STATUS_CODE = "";
        public String OnBlurEvents = "";
        public String UGET_CODE = "";
        public Int32 Length;
        public Int32 Height;
        public Int32 Decimal_Point;
        public Int32 COLSPAN;
        public Int32 ROWSPAN;
        public Int32 Index;
        public Boolean Compulsory;
        public Boolean NEW_LINE;
        public Boolean NEW_CELL;
        public Boolean LINE_REVEAL;
        public WebBrowser Browser;
        internal virtual String InputType { get { return "text"; } }

        internal void Render(HtmlTextWriter objTextWriter, String cVIEW_STATUS_CODE)
        {
            String cType = STATUS_CODE == "HIDDEN" ? "hidden" : InputType;
            if (cType == "hidden")
            {
                Window.Hidden(objTextWriter, Name, Text);
                return;
            }
            objTextWriter.Write("<td><label for=\"{0}\">{1}{2}</label></td><td>", Name, Window.Encode(Caption), Compulsory ? " *" : "");
            if (cType == "") objTextWriter.Write("<span id=\"{0}\">{1}</span>", Name, Window.Encode(Text));
            else objTextWriter.Write("<input type=\"{0}\" name=\"{1}\" id=\"{1}\" value=\"{2}\"{3}{4}>", cType, Name, Window.Encode(cType == "checkbox" ? "1" : Text),
                cVIEW_STATUS_CODE != "" && ("," + STATUS_CODE + ",").Contains("," + cVIEW_STATUS_CODE + ",") ? "" : " readonly",
                cType == "checkbox" && Text == "1" ? " checked" : "");
            objTextWriter.Write("</td>");
        }
    }
    public class WebTextBox : AComponent { }
    public class WebFloatBox : AComponent { }
    public class WebDateBox : AComponent { internal override String InputType { get { return "date"; } } }
    public class WebCheckBox : AComponent { internal override String InputType { get { return "checkbox"; } } }
    public class WebHideBox : AComponent { internal override String InputType { get { return "hidden"; } } }
    public class WebCaption : AComponent { internal override String InputType { get { return ""; } } }

    /// <summary>
    /// 開窗設定 (僅保存設定)
    /// </summary>
    public class WebBrowser
    {
        public String UGET_CODE = "";
        public String Data_Viewer = "";
        public String ACTIVE_FIELD = "";
    }

    /// <summary>
    /// 表單：元件與權限元件
    /// </summary>
    public class XForm
    {
        internal List<AComponent> Components = new List<AComponent>();
        internal List<AComponent> AuthComponents = new List<AComponent>();
        public String UID_CODE = "";
        public String DbName = "";

        public void AddObject(AComponent objComponent)
        {
            Components.Add(objComponent);
        }
        public void AuthObject(AComponent objComponent)
        {
            AuthComponents.Add(objComponent);
        }
        public void AddXDepend(List<VContexts> objDepends)
        {
        }
    }

    /// <summary>
    /// 面板值：以隱藏欄位往返
    /// </summary>
    public class WebPanels
    {
        internal VContexts Values = new VContexts();
        private Dictionary<String, VContexts> _VContexts = new Dictionary<String, VContexts>();

        public String this[String cUID_CODE, String cName]
        {
            get { return Values[cUID_CODE + "$" + cName]; }
            set { Values[cUID_CODE + "$" + cName] = value; }
        }
        public void setValue(String cUID_CODE, String cName, VContexts objValue)
        {
            _VContexts[cUID_CODE + "$" + cName] = objValue;
        }
        public VContexts getVContexts(String cUID_CODE, String cName)
        {
            VContexts objValue;
            return _VContexts.TryGetValue(cUID_CODE + "$" + cName, out objValue) ? objValue : new VContexts();
        }
    }

    /// <summary>
    /// 分頁面板
    /// </summary>
    public class dbTab
    {
        public String UID_CODE = "";
        public StreamContext Trans;
        public WebPanels Panels;

        public void Create()
        {
            Panels = new WebPanels();
        }
    }

    /// <summary>
    /// 選項：鍵與標題；HIDDEN 時送出第一個鍵
    /// </summary>
    public class WebOption
    {
        internal List<String[]> Options = new List<String[]>();
        public String Name = "";
        public String Text = "";
        public String STATUS_CODE = "";
        public String VIEW_STATUS_CODE = "";
        public String VIEW_STAGEU_CODE = "";

        public void Add(String cKey, String cCaption)
        {
            Options.Add(new String[] { cKey, cCaption });
        }
    }

    /// <summary>
    /// 查詢樣板：查詢文字與其選項
    /// </summary>
    public class WebLookup
    {
        public String UGET_CODE = "";
        public StreamContext Trans;
        public String DbName = "";
        public String Text = "";
        public WebOption XWebOption;
    }

    /// <summary>
    /// 工具列按鈕：標題、事件 (空為目前視景狀態)、事件後狀態、顯示之視景狀態、是否清空欄位
    /// </summary>
    public class WebBTNS
    {
        internal List<String[]> Buttons = new List<String[]>();
    }

    /// <summary>
    /// 工具列：瀏覽、新增、預設、修正、存檔、刪除、取消
    /// </summary>
    public class dbToolbar
    {
        public String BTNS_CODE = "";
        public String UID_CODE = "";
        public String DATA_STATUS_CODE = "";
        public StreamContext Trans;
        public WebBTNS XWebBTNS = new WebBTNS();

        public void Process()
        {
            List<String[]> objButtons = XWebBTNS.Buttons;
            foreach (String cCode in new String[] { "First", "Prev", "Next", "Last" }) objButtons.Add(new String[] { cCode, cCode.ToUpper(), "VIEW", "", "" });
            objButtons.Add(new String[] { "New", "DEFAULT", "ADDNEW", "", "1" });
            objButtons.Add(new String[] { "Default", "DEFAULT", "ADDNEW", "ADDNEW", "" });
            if (DATA_STATUS_CODE == "Verified") objButtons.Add(new String[] { "Edit", "ACTIVETAB", "UPDATE", "", "" });
            objButtons.Add(new String[] { "Save", "", "VIEW", "ADDNEW,UPDATE", "" });
            if (DATA_STATUS_CODE == "Verified") objButtons.Add(new String[] { "Delete", "DELETE", "VIEW", "", "" });
            objButtons.Add(new String[] { "Cancel", "CANCEL", "VIEW", "", "" });
        }
    }

    /// <summary>
    /// 功能按鈕 (僅保存設定)
    /// </summary>
    public class ZZBTNS
    {
        public String BTNS_CODE = "";
        public String UID_CODE = "";
        public String BTN_CLASS_CODE = "";
        public String DATA_STATUS_CODE = "";
        public String VIEW_STAGEU_CODE = "";
        public StreamContext Trans;

        public void Process()
        {
        }
    }

    /// <summary>
    /// 儲存格面板：USQL_CODE 之資料列，分頁，查詢條件，PICKUP 選取
    /// </summary>
    public class WebCellsPanel
    {
        private List<String[]> _Wheres = new List<String[]>();
        public String ZZMUKI_EDITION = "";
        public String Name = "";
        public String UID_CODE = "";
        public String USQL_CODE = "";
        public String STATUS_CODE = "";
        public String DbName = "";
        public String VIEW_STATUS_CODE = "";
        public String VIEW_STAGEU_CODE = "";
        public String ZZEventArgs = "";
        public String Pointer_Value = "";
        public Boolean IsRender;
        public Boolean WxfLook_Up;
        public Int32 PageSize = 15;
        public StreamContext Trans;
        public VContexts VIEW_STATUS = new VContexts();
        public Wxf Wxf = new Wxf();

        public void OnInit(HttpContext objHttpContext)
        {
            VIEW_STATUS["PAGE"] = objHttpContext.Request[Name + "_PAGE"];
        }
        public void AddXWhereClause(String cKind, String cColumns, String cValue)
        {
            _Wheres.Add(new String[] { cKind, cColumns, cValue });
        }
        public void Process()
        {
            ZZSQLStatement objSQLStatement = new ZZSQLStatement();
            objSQLStatement.Trans = Trans;
            objSQLStatement.UID_CODE = UID_CODE;
            objSQLStatement.Process(USQL_CODE);
            ZZQLite objZZQLite = objSQLStatement.oZZQLite;
            foreach (String[] cWhere in _Wheres) objZZQLite.AddXWhereClause(cWhere[0], cWhere[1], cWhere[2]);
            objZZQLite.Make();
            QueryRows objQueryRows = new QueryRows(Trans);
            objQueryRows.CommandText = objZZQLite.SQLStatement;
            objQueryRows.Open();
            ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
            objZZCOLUMN.Trans = Trans;
            Wxf.XDeclareStart();
            objZZQLite.AttributeMappings.ForEach(Wxf.XDeclare);
            for (; !objQueryRows.EOF; objQueryRows.MoveNext())
            {
                List<String> objKeys = new List<String>();
                Wxf.AddNew();
                for (int i = 0; i < Wxf.Columns.Count; i++)
                {
                    Wxf[Wxf.Columns[i].Name] = objQueryRows[i];
                    objZZCOLUMN.getDefault(Wxf.Columns[i].TableName, Wxf.Columns[i].ColumnName);
                    if (objZZCOLUMN.PK_COLUMN_BIT) objKeys.Add(ZZGeneral.Base64Encoder(Wxf.Columns[i].ColumnName + "=" + Wxf[Wxf.Columns[i].Name]));
                }
                Wxf.PK_DATA = String.Join("|", objKeys);
                Wxf.Update();
            }
            objQueryRows.Close();
        }
        internal void Render(HtmlTextWriter objTextWriter)
        {
            Int32 nPages = Math.Max(1, (Wxf.Rows.Count + PageSize - 1) / PageSize);
            Int32 nPage = Math.Min(Math.Max(1, VIEW_STATUS.getInteger("PAGE")), nPages);
            ZZCaptions objCaptions = new ZZCaptions();
            objCaptions.DbName = DbName;
            objCaptions.LoadCaption();
            objTextWriter.Write("<table class=\"grid\" border=\"1\"><tr><th></th>");
            foreach (AttributeMapping objColumn in Wxf.Columns) objTextWriter.Write("<th>{0}</th>", Window.Encode(objCaptions.Caption(UID_CODE, "lbl_" + objColumn.Name)));
            objTextWriter.Write("</tr>");
            foreach (VContexts objRow in Wxf.Rows.GetRange((nPage - 1) * PageSize, Math.Min(PageSize, Wxf.Rows.Count - (nPage - 1) * PageSize)))
            {
                objTextWriter.Write("<tr{0}><td><input type=\"button\" value=\"PICKUP\" onclick=\"ZZPost('PICKUP','VIEW','{1}')\"></td>",
                    objRow["PK_DATA"] == Pointer_Value ? " class=\"current\" style=\"background:#ffd\"" : "", objRow["PK_DATA"]);
                foreach (AttributeMapping objColumn in Wxf.Columns) objTextWriter.Write("<td>{0}</td>", Window.Encode(objRow[objColumn.Name]));
                objTextWriter.Write("</tr>");
            }
            objTextWriter.Write("</table><p>");
            Window.Hidden(objTextWriter, Name + "_PAGE", nPage.ToString());
            for (int i = 1; i <= nPages; i++)
            {
                objTextWriter.Write(i == nPage ? "<b>{0}</b> " : "<a href=\"#\" onclick=\"document.forms[0]." + Name + "_PAGE.value={0};ZZPost('','VIEW')\">{0}</a> ", i);
            }
            objTextWriter.Write("</p>");
        }
    }

    /// <summary>
    /// 視窗：一個送回同一網址的表單
    /// </summary>
    public class Window
    {
        private WebPanels _Panels = new WebPanels();
        private WebLookup _Lookup;
        private List<XForm> _Forms = new List<XForm>();
        private WebCellsPanel _WxfPanel;
        private WebBTNS _BTNS = new WebBTNS();
        public StreamContext Trans;
        public String ZZLiveBlock = "";
        public String LOGON_LANG = "";
        public String DbName = "";
        public String VIEW_STATUS_CODE = "";
        public String VIEW_STAGEU_CODE = "";
        public String UID_CODE = "";
        public String Template = "";
        public XStatus WindowsStatus = new XStatus();
        public List<LogisticException> Exceptions = new List<LogisticException>();

        public void AddPanels(WebPanels objPanels) { _Panels = objPanels; }
        public void AddLookUp(WebLookup objLookup) { _Lookup = objLookup; }
        public void AddWebForm(XForm objForm) { _Forms.Add(objForm); }
        public void AddWxfPanel(WebCellsPanel objWxfPanel) { _WxfPanel = objWxfPanel; }
        public void AddToolBar(WebBTNS objBTNS) { _BTNS = objBTNS; }

        internal static String Encode(String cText)
        {
            return HttpUtility.HtmlEncode(cText);
        }
        internal static void Hidden(HtmlTextWriter objTextWriter, String cName, String cValue)
        {
            objTextWriter.Write("<input type=\"hidden\" name=\"{0}\" value=\"{1}\">", cName, Encode(cValue));
        }
        /// <summary>
        /// 送回之值：元件、查詢、選項、面板
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            HttpRequest objRequest = objHttpContext.Request;
            foreach (XForm objForm in _Forms)
            {
                foreach (AComponent objComponent in objForm.Components) objComponent.Text = objRequest[objComponent.Name] ?? objComponent.Text;
            }
            _Lookup.Text = objRequest["Txt_Quick_Data"] ?? "";
            _Lookup.XWebOption.Text = objRequest[_Lookup.XWebOption.Name] ?? "";
            List<String> objNames = new List<String>(objRequest.QueryString.AllKeys);
            objNames.AddRange(objRequest.Form.AllKeys);
            foreach (String cName in objNames)
            {
                if (cName != null && cName.StartsWith("ZZPanel$")) _Panels.Values[cName.Substring(8)] = objRequest[cName];
            }
        }
        public void Render(HtmlTextWriter objTextWriter)
        {
            objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{0}</title><script>"
                + "function ZZPost(a,s,o,c){{var f=document.forms[0],e=f.elements;if(c)for(var i=0;i<e.length;i++)if(e[i].name.indexOf('Txt_')==0)e[i].value='';"
                + "f.ZZEventArgs.value=a;f.ZZEventStatus.value=s;f.ZZEventOpts.value=o||'';f.submit();}}</script></head><body><form method=\"post\">", UID_CODE);
            foreach (String cName in WindowsStatus.Names)
            {
                if (cName != "IsPostBack") Hidden(objTextWriter, cName, cName.StartsWith("ZZEvent") ? "" : WindowsStatus[cName]);
            }
            foreach (String cName in _Panels.Values.Names) Hidden(objTextWriter, "ZZPanel$" + cName, _Panels.Values[cName]);
            objTextWriter.Write("<div class=\"toolbar\">");
            foreach (String[] cButton in _BTNS.Buttons)
            {
                if (cButton[3] != "" && !("," + cButton[3] + ",").Contains("," + VIEW_STATUS_CODE + ",")) continue;
                objTextWriter.Write("<input type=\"button\" value=\"{0}\" onclick=\"ZZPost('{1}','{2}','',{3})\"> ", cButton[0], cButton[1] == "" ? VIEW_STATUS_CODE : cButton[1], cButton[2], cButton[4] == "" ? "0" : "1");
            }
            objTextWriter.Write("</div><ul class=\"exceptions\">");
            foreach (LogisticException e in Exceptions) objTextWriter.Write("<li>{0} {1} {2}</li>", Encode(e.Name), Encode(e.Logistic), Encode(e.Refx));
            objTextWriter.Write("</ul><table class=\"form\"><tr>");
            foreach (XForm objForm in _Forms)
            {
                foreach (AComponent objComponent in objForm.Components.Concat(objForm.AuthComponents))
                {
                    if (objComponent.NEW_LINE) objTextWriter.Write("</tr><tr>");
                    objComponent.Render(objTextWriter, VIEW_STATUS_CODE);
                }
            }
            objTextWriter.Write("</tr></table><div class=\"lookup\">");
            WebOption objOption = _Lookup.XWebOption;
            if (objOption.STATUS_CODE == "HIDDEN") Hidden(objTextWriter, objOption.Name, objOption.Options[0][0]);
            else
            {
                objTextWriter.Write("<select name=\"{0}\">", objOption.Name);
                foreach (String[] cOption in objOption.Options) objTextWriter.Write("<option value=\"{0}\"{1}>{2}</option>", cOption[0], cOption[0] == objOption.Text ? " selected" : "", Encode(cOption[1]));
                objTextWriter.Write("</select>");
            }
            objTextWriter.Write("<input type=\"text\" name=\"Txt_Quick_Data\" value=\"{0}\"><input type=\"button\" value=\"LOOKUP\" onclick=\"ZZPost('LOOKUP','VIEW')\"></div>", Encode(_Lookup.Text));
            if (_WxfPanel != null) _WxfPanel.Render(objTextWriter);
            objTextWriter.Write("</form></body></html>");
        }
    }
}
