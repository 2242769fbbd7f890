/*
 * Drives UID02129AUI the way a request would. Page turns alternating names and values into a GET
 * query, makes that the current HttpContext and puts the test configuration back. It then runs
 * OnInit, Process and Render and returns the HTML. Tests read that HTML with regex helpers: Value
 * for an input's value by name, Exceptions for the exception list, and Grid for the grid's item
 * numbers with a star on the current row. Multi-step tests carry state from one request to the
 * next only by sending back fields read from the previous page, such as the hidden
 * ZZPanel$UID02129A$ key fields.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>
    /// UID02129AUI 經由頁面之接法 (OnInit, Process, Render)，欄位以元件名稱送出
    /// </summary>
    public class UID02129AUITests : FreshDb
    {
        /// <summary>
        /// 網站外 Mono 之 System.Web 經由不存在之主機讀取組態：改回測試之 App.config (代替 Web.config)
        /// </summary>
        private static readonly FieldInfo ConfigSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// Reading AppSettings first makes ConfigurationManager load the test's App.config, so the
        /// private configSystem read afterwards is that one; it is kept so Page can put it back.
        /// </summary>
        private static readonly Object ClientConfig = ConfigurationManager.AppSettings == null ? null : ConfigSystem.GetValue(null);

        private static String Page(params String[] cFields)
        {
            String cQuery = "";
            // Fields go in pairs, so an odd count runs past the end of the array; for example A,
            // 1, B, x y gives &A=1&B=x+y.
            for (int i = 0; i < cFields.Length; i += 2) cQuery += "&" + cFields[i] + "=" + HttpUtility.UrlEncode(cFields[i + 1]);
            // The query string is the only request data; no form body is posted.
            HttpContext objContext = new HttpContext(new HttpRequest("UID02129A.aspx", "http://127.0.0.1/www_up/UID02129A/UID02129A.aspx", cQuery.TrimStart('&')), new HttpResponse(new StringWriter()));
            // Code that reads HttpContext.Current, such as the ZZGeneral.XRequest stub, now sees
            // this request's fields.
            HttpContext.Current = objContext;
            // Set again before every page and before the UI object is created, not once per class.
            ConfigSystem.SetValue(null, ClientConfig);
            UID02129AUI objUI = new UID02129AUI();
            // The page order is kept: OnInit with the context, then Process, then Render into a
            // string.
            objUI.OnInit(objContext);
            objUI.Process();
            StringWriter objPage = new StringWriter();
            objUI.Render(new HtmlTextWriter(objPage));
            return objPage.ToString();
        }
        private static String Admin(params String[] cFields)
        {
            // Prepends the live block LB-ADMIN, the same form that Model in the model tests builds
            // for logon ADMIN.
            return Page(new String[] { "ZZLiveBlock", "LB-ADMIN" }.Concat(cFields).ToArray());
        }
        private static String Value(String cPage, String cName)
        {
            // The name must come before value inside one tag, with no > between them; no match
            // gives an empty string, which tests use to check for a blank field.
            return HttpUtility.HtmlDecode(Regex.Match(cPage, "name=\"" + Regex.Escape(cName) + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value);
        }
        private static String Exceptions(String cPage)
        {
            // The dot does not cross line breaks, so the list must be on one line; a page with no
            // list gives an empty string.
            return Regex.Match(cPage, "<ul class=\"exceptions\">(.*?)</ul>").Groups[1].Value;
        }
        private static String Grid(String cPage)
        {
            // Each row whose first cell is the PICKUP button adds the text of the next cell, with
            // * on the row marked current, for example A001*,A002,B001; no rows give an empty
            // string.
            return String.Join(",", Regex.Matches(cPage, "PICKUP</td>|<tr( class=\"current\")?[^>]*><td><input type=\"button\" value=\"PICKUP\"[^>]*></td><td>([^<]*)</td>").Cast<Match>()
                .Select(m => m.Groups[2].Value + (m.Groups[1].Success ? "*" : "")));
        }

        [Fact]
        public void Open_ShowsCaptionsToolbarLookupGridCustomFieldsAndTheFirstRecord()
        {
            // With no event fields, ADMIN gets the first record, A001, as current.
            String cPage = Admin();
            Assert.Equal("", Exceptions(cPage));
            Assert.Equal("A001", Value(cPage, "Txt_UOMPUTM_ITEM_NO"));
            Assert.Equal("螺絲 M3", Value(cPage, "Txt_VARIABLE_ITEM_NAME01"));
            Assert.Contains(">料號 *</label>", cPage);
            Assert.Contains(">計量值中間變換 *</label>", cPage);
            Assert.Contains(">備註</label></td><td><input type=\"text\" name=\"Txt_CDF_REMARK\"", cPage);
            // The Edit button posts ACTIVETAB with UPDATE, the same pair the edit step of the next
            // test sends.
            Assert.Contains("value=\"Edit\" onclick=\"ZZPost('ACTIVETAB','UPDATE'", cPage);
            Assert.Equal("ZZLOOKUP_ANY_COLUMN", Value(cPage, "Txt_Quick_Field"));
            Assert.Contains("name=\"Txt_Quick_Data\"", cPage);
            Assert.Equal("A001*,A002,B001", Grid(cPage));
        }

        [Fact]
        public void PageFields_RoundTripThroughNewDefaultAddEditSaveAndDelete()
        {
            // DEFAULT while adding fills the fields from item B002 and leaves the key editable,
            // with Save posting ADDNEW and then VIEW.
            String cPage = Admin("ZZEventArgs", "DEFAULT", "ZZEventStatus", "ADDNEW", "Txt_UOMPUTM_ITEM_NO", "B002");
            Assert.Equal("紙箱", Value(cPage, "Txt_VARIABLE_ITEM_NAME01"));
            Assert.Equal("PCS", Value(cPage, "Txt_UOMPUTM_UOM_CODE"));
            Assert.Equal("1", Value(cPage, "Txt_UOMPUTM_UOM_XCHG"));
            Assert.DoesNotMatch("name=\"Txt_UOMPUTM_ITEM_NO\"[^>]*readonly", cPage);
            Assert.Contains("value=\"Save\" onclick=\"ZZPost('ADDNEW','VIEW'", cPage);
            Assert.DoesNotContain("value=\"Edit\"", cPage);
            // Saving adds B002/PCS/CTN, which becomes the current grid row, and the page returns
            // to read-only view.
            cPage = Admin("ZZEventArgs", "ADDNEW", "ZZEventStatus", "VIEW", "ZZVIEW_STATUS_CODE", "ADDNEW", "Txt_UOMPUTM_ITEM_NO", "B002",
                "Txt_UOMPUTM_UOM_CODE", "PCS", "Txt_UOMPUTM_PU_UOM_CODE", "CTN", "Txt_UOMPUTM_UOM_XCHG", "50");
            Assert.Equal("", Exceptions(cPage));
            Assert.Equal(50m, Stored("B002", "PCS", "CTN").UOM_XCHG);
            Assert.Equal("A001,A002,B001,B002*", Grid(cPage));
            Assert.Matches("name=\"Txt_UOMPUTM_UOM_XCHG\"[^>]*readonly", cPage);
            // The hidden key fields read from the saved page tell ACTIVETAB which record to open
            // for editing.
            cPage = Admin("ZZEventArgs", "ACTIVETAB", "ZZEventStatus", "UPDATE", "ZZPanel$UID02129A$XITEM_NO", Value(cPage, "ZZPanel$UID02129A$XITEM_NO"),
                "ZZPanel$UID02129A$XUOM_CODE", Value(cPage, "ZZPanel$UID02129A$XUOM_CODE"), "ZZPanel$UID02129A$XPU_UOM_CODE", Value(cPage, "ZZPanel$UID02129A$XPU_UOM_CODE"));
            Assert.Equal("B002", Value(cPage, "Txt_UOMPUTM_ITEM_NO"));
            Assert.DoesNotMatch("name=\"Txt_UOMPUTM_UOM_XCHG\"[^>]*readonly", cPage);
            // The value 60.5 is stored as 60.5 and shown back as typed.
            cPage = Admin("ZZEventArgs", "UPDATE", "ZZEventStatus", "VIEW", "ZZVIEW_STATUS_CODE", "UPDATE", "Txt_UOMPUTM_ITEM_NO", "B002",
                "Txt_UOMPUTM_UOM_CODE", "PCS", "Txt_UOMPUTM_PU_UOM_CODE", "CTN", "Txt_UOMPUTM_UOM_XCHG", "60.5");
            Assert.Equal("60.5", Value(cPage, "Txt_UOMPUTM_UOM_XCHG"));
            Assert.Equal(60.5m, Stored("B002", "PCS", "CTN").UOM_XCHG);
            // After A002 is deleted the grid keeps the other three rows, and B001 is expected to
            // be current.
            cPage = Admin("ZZEventArgs", "DELETE", "ZZEventStatus", "VIEW", "Txt_UOMPUTM_ITEM_NO", "A002", "Txt_UOMPUTM_UOM_CODE", "PCS", "Txt_UOMPUTM_PU_UOM_CODE", "BOX");
            Assert.Null(Stored("A002", "PCS", "BOX"));
            Assert.Equal("A001,B001*,B002", Grid(cPage));
        }

        [Fact]
        public void Lookup_OnAnyColumnOrOneColumn_ShowsTheFirstMatchAndFiltersTheGrid()
        {
            // An any-column lookup of CTN finds only B001, and the lookup text is kept in a hidden
            // field.
            String cPage = Admin("ZZEventArgs", "LOOKUP", "ZZEventStatus", "VIEW", "Txt_Quick_Field", "ZZLOOKUP_ANY_COLUMN", "Txt_Quick_Data", "CTN");
            Assert.Equal("B001", Value(cPage, "Txt_UOMPUTM_ITEM_NO"));
            Assert.Equal("B001*", Grid(cPage));
            Assert.Equal("CTN", Value(cPage, "ZZPanel$UID02129A$lookup"));
            // On UOMPUTM.ITEM_NO, A00 matches A001 and A002; on PU_UOM_CODE it matches nothing,
            // which gives an empty grid.
            cPage = Admin("ZZEventArgs", "LOOKUP", "ZZEventStatus", "VIEW", "Txt_Quick_Field", "UOMPUTM.ITEM_NO", "Txt_Quick_Data", "A00");
            Assert.Equal("A001", Value(cPage, "Txt_UOMPUTM_ITEM_NO"));
            Assert.Equal("A001*,A002", Grid(cPage));
            cPage = Admin("ZZEventArgs", "LOOKUP", "ZZEventStatus", "VIEW", "Txt_Quick_Field", "UOMPUTM.PU_UOM_CODE", "Txt_Quick_Data", "A00");
            Assert.Equal("", Grid(cPage));
            // Without Txt_Quick_Field, the lookup text A002 still finds A002.
            cPage = Admin("ZZEventArgs", "LOOKUP", "ZZEventStatus", "VIEW", "Txt_Quick_Data", "A002");
            Assert.Equal("A002", Value(cPage, "Txt_UOMPUTM_ITEM_NO"));
            // The follow-up request sends back the hidden lookup and column values and the key
            // A002, and the grid is expected to be unfiltered with A002 current.
            cPage = Admin("ZZEventArgs", "ACTIVETAB", "ZZEventStatus", "UPDATE", "Txt_Quick_Data", "A002", "ZZPanel$UID02129A$lookup", Value(cPage, "ZZPanel$UID02129A$lookup"),
                "ZZPanel$UID02129A$column", Value(cPage, "ZZPanel$UID02129A$column"), "ZZPanel$UID02129A$XITEM_NO", "A002");
            Assert.Equal("A002", Value(cPage, "Txt_UOMPUTM_ITEM_NO"));
            Assert.Equal("A001,A002*,B001", Grid(cPage));
        }

        [Fact]
        public void Pickup_ShowsThePickedRowAndTheGridTurnsPages()
        {
            // ZZEventOpts carries the PK_DATA that an entity with key B001/KG/CTN builds, and that
            // selects the row.
            String cPage = Admin("ZZEventArgs", "PICKUP", "ZZEventStatus", "VIEW", "ZZEventOpts", new UID02129AE { ITEM_NO = "B001", UOM_CODE = "KG", PU_UOM_CODE = "CTN" }.PK_DATA);
            Assert.Equal("B001", Value(cPage, "Txt_UOMPUTM_ITEM_NO"));
            Assert.Equal("20", Value(cPage, "Txt_UOMPUTM_UOM_XCHG"));
            Assert.Equal("A001,A002,B001*", Grid(cPage));
            FreshDb.AddItemsC010ToC029();
            // With 23 rows, the first page holds 15.
            Assert.Equal(15, Grid(Admin()).Split(',').Length);
            // Page 2 holds rows 16 to 23. The first 15 are A001, A002, B001 and C010 to C021, so
            // page 2 runs from C022 to C029, with C029 current as the shown record.
            cPage = Admin("Wxf_PAGE", "2", "Txt_UOMPUTM_ITEM_NO", "C029", "Txt_UOMPUTM_UOM_CODE", "PCS", "Txt_UOMPUTM_PU_UOM_CODE", "BOX");
            Assert.Equal("C022,C023,C024,C025,C026,C027,C028,C029*", Grid(cPage));
            Assert.Contains("<b>2</b>", cPage);
        }

        [Fact]
        public void Link_OnAGet_OpensThatRecord()
        {
            // A GET with only the link field opens B001 together with its item name.
            String cPage = Admin("lnk_UOMPUTM_ITEM_NO", "B001");
            Assert.Equal("B001", Value(cPage, "Txt_UOMPUTM_ITEM_NO"));
            Assert.Equal("膠水", Value(cPage, "Txt_VARIABLE_ITEM_NAME01"));
        }

        [Fact]
        public void Rights_RefuseAnUnknownLiveBlockAndAddWithoutRightAndHideTheAuditFields()
        {
            // LB-NOBODY gets NotAccessRight and an empty key field.
            String cPage = Page("ZZLiveBlock", "LB-NOBODY");
            Assert.Equal("<li>UID02129A NotAccessRight </li>", Exceptions(cPage));
            Assert.Equal("", Value(cPage, "Txt_UOMPUTM_ITEM_NO"));
            // VIEWER is refused the add, nothing is stored, and the security fields are not
            // rendered for that logon.
            cPage = Page("ZZLiveBlock", "LB-VIEWER", "ZZEventArgs", "ADDNEW", "ZZEventStatus", "VIEW", "ZZVIEW_STATUS_CODE", "ADDNEW",
                "Txt_UOMPUTM_ITEM_NO", "B002", "Txt_UOMPUTM_UOM_CODE", "PCS", "Txt_UOMPUTM_PU_UOM_CODE", "CTN", "Txt_UOMPUTM_UOM_XCHG", "5");
            Assert.Equal("<li>UID02129A NotAddnewRight </li>", Exceptions(cPage));
            Assert.Null(Stored("B002", "PCS", "CTN"));
            Assert.DoesNotContain("資訊安全代碼1", cPage);
            cPage = Admin();
            // ADMIN sees the security code and the add user as read-only spans.
            Assert.Contains("資訊安全代碼1</label></td><td><span id=\"Txt_UOMPUTM_USECURITY_CODE1\">HQ</span>", cPage);
            Assert.Contains("<span id=\"Txt_UOMPUTM_UZADD_USER\">ADMIN</span>", cPage);
        }

        [Fact]
        public void UserDefinedEvent_KeepsTheRecordShown()
        {
            // PRINT, handled as a user-defined event, raises no exception and keeps B001 shown and
            // current.
            String cPage = Admin("ZZEventArgs", "PRINT", "ZZEventStatus", "VIEW", "Txt_UOMPUTM_ITEM_NO", "B001", "Txt_UOMPUTM_UOM_CODE", "KG",
                "Txt_UOMPUTM_PU_UOM_CODE", "CTN", "Txt_UOMPUTM_UOM_XCHG", "20");
            Assert.Equal("", Exceptions(cPage));
            Assert.Equal("B001", Value(cPage, "Txt_UOMPUTM_ITEM_NO"));
            Assert.Equal("A001,A002,B001*", Grid(cPage));
        }
    }
}
