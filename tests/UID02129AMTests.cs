/*
 * Exercises UID02129AM against the seeded database, wired the way a controller wires it. Model
 * gives each call a fresh writable StreamContext, a live block of "LB-" plus the logon id, and
 * that logon, then calls Initialize. Outcomes are read from the entity's Exceptions, which Codes
 * joins into Name:Logistic text. Saved rows are checked with FreshDb.Stored after Commit. Only one
 * context is kept in _Trans, and a test closes it before changing rows directly with FreshDb.Sql.
 */
using System;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Business;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>
    /// UID02129AM 經由控制器之接法 (Trans, ZZLiveBlock, ZZLOGON_ID, Initialize)
    /// </summary>
    public class UID02129AMTests : FreshDb
    {
        /// <summary>
        /// Holds only the latest model's context; Model closes the previous one, and tests that
        /// never call Commit leave it open.
        /// </summary>
        private StreamContext _Trans;

        private UID02129AM Model(String cLOGON_ID)
        {
            if (_Trans != null) _Trans.Close();
            _Trans = new StreamContext("IXLELIN");
            _Trans.Writeable = true;
            UID02129AM objModel = new UID02129AM();
            objModel.Trans = _Trans;
            // For logon ADMIN this gives LB-ADMIN, the same live block the page tests send in the
            // query.
            objModel.ZZLiveBlock = "LB-" + cLOGON_ID;
            objModel.ZZLOGON_ID = cLOGON_ID;
            // All three properties are set before Initialize, the order every test in this class
            // goes through.
            objModel.Initialize();
            return objModel;
        }
        private void Commit()
        {
            // Commit comes before Close so the changes reach the file that Stored reads through
            // its own context; the refusal tests skip this step.
            _Trans.Commit();
            _Trans.Close();
        }
        private static UID02129AE Entity(String cITEM_NO, String cUOM_CODE, String cPU_UOM_CODE, Decimal nUOM_XCHG)
        {
            return new UID02129AE { ITEM_NO = cITEM_NO, UOM_CODE = cUOM_CODE, PU_UOM_CODE = cPU_UOM_CODE, UOM_XCHG = nUOM_XCHG };
        }
        /// <summary>
        /// No exceptions give an empty string; two give text such as
        /// ITEM_NO:DataMiss,UOM_XCHG:DataMiss, in the entity's own order.
        /// </summary>
        private static String Codes(UID02129AE objEntity)
        {
            return String.Join(",", objEntity.Exceptions.Select(e => e.Name + ":" + e.Logistic));
        }

        [Fact]
        public void Default_FillsNamesAndUnitsFromTheItem()
        {
            // Only ITEM_NO is given; both names, both units and an exchange of 1 are expected to
            // come from item B002.
            UID02129AE objEntity = Model("ADMIN").Default(Entity("B002", "", "", 0));
            Assert.Equal("紙箱", objEntity.ITEM_NAME01);
            Assert.Equal("瓦楞紙箱 60x40", objEntity.ITEM_NAME02);
            Assert.Equal("PCS", objEntity.UOM_CODE);
            Assert.Equal("PCS", objEntity.PU_UOM_CODE);
            Assert.Equal(1m, objEntity.UOM_XCHG);
        }

        [Fact]
        public void AddNew_StoresTheConversionWithAuditAndSecurityCodes()
        {
            // The spaces around B002 are expected to be trimmed, since the row is found again
            // under plain B002.
            UID02129AE objEntity = Model("ADMIN").AddNew(Entity(" B002 ", "PCS", "CTN", 50));
            Commit();
            Assert.Equal("", Codes(objEntity));
            Assert.Equal("Verified", objEntity.DATA_STATUS_CODE);
            Assert.Equal("紙箱", objEntity.ITEM_NAME01);
            UOMPUTMEntity objStored = Stored("B002", "PCS", "CTN");
            Assert.Equal(50m, objStored.UOM_XCHG);
            Assert.Equal("ADMIN", objStored.ZADD_USER);
            // A five-minute window allows for the clock moving during the test.
            Assert.True((DateTime.Now - objStored.ZADD_DATE).TotalMinutes < 5);
            // The security codes HQ and PUR and the right of 50 are not set by the caller, so
            // AddNew is expected to fill them in.
            Assert.Equal("HQ", objStored.ZSECURITY_CODE1);
            Assert.Equal("PUR", objStored.ZSECURITY_CODE2);
            Assert.Equal(50, objStored.ZSECURITY_RIGHT);
        }

        [Fact]
        public void AddNew_RefusesMissingUnknownExistingAndWithoutRight()
        {
            // With every field blank, UOM_CODE is not reported here, while an exchange of 0 counts
            // as missing.
            Assert.Equal("ITEM_NO:DataMiss,PU_UOM_CODE:DataMiss,UOM_XCHG:DataMiss", Codes(Model("ADMIN").AddNew(Entity("", "", "", 0))));
            // Z999 is expected to be reported as not found twice under ITEM_NO, and the unit XXX
            // under PU_UOM_CODE.
            Assert.Equal("ITEM_NO:DataNotFd,ITEM_NO:DataNotFd,PU_UOM_CODE:DataNotFd", Codes(Model("ADMIN").AddNew(Entity("Z999", "PCS", "XXX", 1))));
            // A001/PCS/BOX already exists in the seed data.
            Assert.Equal("ITEM_NO:DataExist", Codes(Model("ADMIN").AddNew(Entity("A001", "PCS", "BOX", 5))));
            Assert.Equal("UID02129A:NotAddnewRight", Codes(Model("VIEWER").AddNew(Entity("B002", "PCS", "CTN", 50))));
            // None of the refused calls may write: B002/CTN stays absent and A001 keeps its
            // exchange of 100.
            Assert.Null(Stored("B002", "PCS", "CTN"));
            Assert.Equal(100m, Stored("A001", "PCS", "BOX").UOM_XCHG);
        }

        [Fact]
        public void Update_ChangesTheConversion()
        {
            UID02129AE objEntity = Model("ADMIN").Update(Entity("A001", "PCS", "BOX", 144));
            Commit();
            Assert.Equal("", Codes(objEntity));
            // UZCHG_USER is set on the returned entity, while ZADD_USER of the stored row stays as
            // it was.
            Assert.Equal("ADMIN", objEntity.UZCHG_USER);
            UOMPUTMEntity objStored = Stored("A001", "PCS", "BOX");
            Assert.Equal(144m, objStored.UOM_XCHG);
            Assert.Equal("ADMIN", objStored.ZCHG_USER);
            Assert.Equal("ADMIN", objStored.ZADD_USER);
        }

        [Fact]
        public void Update_RefusesMissingUnknownAndWithoutRight()
        {
            // Unlike AddNew, Update reports a blank UOM_CODE.
            Assert.Equal("UOM_CODE:DataMiss", Codes(Model("ADMIN").Update(Entity("A001", "", "BOX", 2))));
            // A001 with CTN is not a stored key, so the result is ITEM_NO:DataNotFd.
            Assert.Equal("ITEM_NO:DataNotFd", Codes(Model("ADMIN").Update(Entity("A001", "PCS", "CTN", 2))));
            Assert.Equal("UID02129A:NotUpdateRight", Codes(Model("VIEWER").Update(Entity("A001", "PCS", "BOX", 2))));
            // The model context is closed before FreshDb.Sql opens its own connection on the same
            // file.
            _Trans.Close();
            // A right of 90 on A002 makes ADMIN's update report DataNotFd, as if the row were
            // missing, and the row keeps its exchange of 1000.
            FreshDb.Sql("UPDATE UOMPUTM SET ZSECURITY_RIGHT = 90 WHERE ITEM_NO = 'A002'");
            Assert.Equal("ITEM_NO:DataNotFd", Codes(Model("ADMIN").Update(Entity("A002", "PCS", "BOX", 2))));
            Assert.Equal(1000m, Stored("A002", "PCS", "BOX").UOM_XCHG);
        }

        [Fact]
        public void Delete_RemovesTheConversion()
        {
            UID02129AE objEntity = Model("ADMIN").Delete(Entity("A002", "PCS", "BOX", 0));
            Commit();
            Assert.Equal("", Codes(objEntity));
            // Only the given key is removed; A001 stays.
            Assert.Null(Stored("A002", "PCS", "BOX"));
            Assert.NotNull(Stored("A001", "PCS", "BOX"));
        }

        [Fact]
        public void Delete_RefusesMissingUnknownAndWithoutRight()
        {
            // A blank PU_UOM_CODE, an unknown key and a logon without delete right are each
            // refused, and A002 survives all three.
            Assert.Equal("PU_UOM_CODE:DataMiss", Codes(Model("ADMIN").Delete(Entity("A002", "PCS", "", 0))));
            Assert.Equal("ITEM_NO:DataNotFd", Codes(Model("ADMIN").Delete(Entity("A002", "PCS", "CTN", 0))));
            Assert.Equal("UID02129A:NotDeleteRight", Codes(Model("VIEWER").Delete(Entity("A002", "PCS", "BOX", 0))));
            Assert.NotNull(Stored("A002", "PCS", "BOX"));
        }

        private String Browse(String cUDEF_CODE, String cITEM_NO, String cLOGON_ID = "ADMIN")
        {
            UID02129AE objEntity = Model(cLOGON_ID).Retrieves(new XEventArgs { UDEF_CODE = cUDEF_CODE }, Entity(cITEM_NO, "", "", 0));
            // Returns text such as A001/100/螺絲 M3 for a found row, or the codes when the call is
            // refused.
            return objEntity.Exceptions.Count > 0 ? Codes(objEntity) : objEntity.ITEM_NO + "/" + objEntity.UOM_XCHG + "/" + objEntity.ITEM_NAME01;
        }

        [Fact]
        public void Retrieves_BrowsesFirstNextPrevLastAndCancel()
        {
            // In ascending order the seed rows browse A001, A002, B001; CANCEL from B001 is
            // expected to give A001, and a blank UDEF_CODE the given key.
            Assert.Equal("A001/100/螺絲 M3", Browse("FIRST", ""));
            Assert.Equal("A002/1000/電阻 1K", Browse("NEXT", "A001"));
            Assert.Equal("A001/100/螺絲 M3", Browse("PREV", "A002"));
            Assert.Equal("B001/20/膠水", Browse("LAST", ""));
            Assert.Equal("A001/100/螺絲 M3", Browse("CANCEL", "B001"));
            Assert.Equal("A002/1000/電阻 1K", Browse("", "A002"));
        }

        [Fact]
        public void Retrieves_SaysBofEofBlankAndFollowsTheOrderSetting()
        {
            // PREV at the first row gives DataBOF, and NEXT at the last row gives DataEOF.
            Assert.Equal("ITEM_NO:DataBOF", Browse("PREV", "A001"));
            Assert.Equal("ITEM_NO:DataEOF", Browse("NEXT", "B001"));
            _Trans.Close();
            // Setting ZZOrderByAsc to NO reverses browsing, so FIRST is B001 and NEXT from it is
            // A002.
            FreshDb.Sql("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZOrderByAsc'");
            Assert.Equal("B001/20/膠水", Browse("FIRST", ""));
            Assert.Equal("A002/1000/電阻 1K", Browse("NEXT", "B001"));
            _Trans.Close();
            // A right of 90 on B001 hides it from ADMIN, so FIRST in descending order becomes
            // A002.
            FreshDb.Sql("UPDATE UOMPUTM SET ZSECURITY_RIGHT = 90 WHERE ITEM_NO = 'B001'");
            Assert.Equal("A002/1000/電阻 1K", Browse("FIRST", ""));
            _Trans.Close();
            // An empty table gives DataBlank for both FIRST and LAST.
            FreshDb.Sql("DELETE FROM UOMPUTM");
            Assert.Equal("ITEM_NO:DataBlank", Browse("FIRST", ""));
            Assert.Equal("ITEM_NO:DataBlank", Browse("LAST", ""));
        }

        [Fact]
        public void Search_GivesStatementRowsFilteredWithTheirKeys()
        {
            XEventArgs objEventArgs = new XEventArgs { Top = 10 };
            // T1/V1 and T2/V2 each pair a column with a value. A001 and A002 both have BOX, but
            // only A002 has 電阻 in its name, so one row is left.
            objEventArgs.Data["T1"] = "UOMPUTM.PU_UOM_CODE";
            objEventArgs.Data["V1"] = "BOX";
            objEventArgs.Data["T2"] = "PARTBLM.ITEM_NAME01";
            objEventArgs.Data["V2"] = "電阻";
            Wxf objWxf = Model("ADMIN").Search(objEventArgs, new UID02129AE()).Wxf;
            Assert.Equal("ITEM_NO,ITEM_NAME01,UOM_CODE,PU_UOM_CODE,UOM_XCHG", String.Join(",", objWxf.Columns.Select(c => c.Name)));
            Assert.Equal("A002", Assert.Single(objWxf.Rows)["ITEM_NO"]);
            Assert.Equal("電阻 1K", objWxf.Rows[0]["ITEM_NAME01"]);
            // The row's PK_DATA is expected to equal that of an entity with the same three key
            // values and an exchange of 0.
            Assert.Equal(Entity("A002", "PCS", "BOX", 0).PK_DATA, objWxf.Rows[0]["PK_DATA"]);
            // Without filters, all three seed rows fit under Top 10.
            Assert.Equal(3, Model("ADMIN").Search(new XEventArgs { Top = 10 }, new UID02129AE()).Wxf.Rows.Count);
            _Trans.Close();
            FreshDb.AddItemsC010ToC029();
            // With 23 rows and Top 20, the expected count is 21.
            Assert.Equal(21, Model("ADMIN").Search(new XEventArgs { Top = 20 }, new UID02129AE()).Wxf.Rows.Count);
        }

        [Fact]
        public void RetrievesAndSearch_RefuseALogonWithoutAccessRight()
        {
            // A blank logon id in Browse and the logon NOBODY are both refused, and no grid rows
            // come back.
            Assert.Equal("UID02129A:NotAccessRight", Browse("FIRST", "", ""));
            UID02129AE objEntity = Model("NOBODY").Search(new XEventArgs(), new UID02129AE());
            Assert.Equal("UID02129A:NotAccessRight", Codes(objEntity));
            Assert.Empty(objEntity.Wxf.Rows);
        }
    }
}
