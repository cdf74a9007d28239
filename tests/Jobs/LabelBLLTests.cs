using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Label;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class LabelBLLTests
    {
        public LabelBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MLABELNEEDLE");
            TestDatabase.Execute("DELETE FROM MLABEL");
            TestDatabase.Execute("INSERT INTO MLABEL (LABELID, LABELCODE, LABELNAME, DESIGNNO) VALUES (1, 'L-01', 'Woven', 'D-01'), (2, 'L-02', 'Printed', 'D-02')");
        }

        [Fact]
        public void SelectListHoldsOnlyTheLabelsOfTheCriteria()
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"L-02\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("LabelBLL", "GetSelectListLabel", new[] { criteria }, TestDatabase.Login());

            List<LabelPicklistDTO> labels = JsonConvert.DeserializeObject<List<LabelPicklistDTO>>(json);
            Assert.Equal(new[] { "2 L-02 Printed" }, labels.Select(l => l.Id + " " + l.Code + " " + l.Name));
        }

        [Fact]
        public void GetReturnsTheLabelWithItsHighestNeedleNumber()
        {
            TestDatabase.Execute("INSERT INTO MLABELNEEDLE (LABELNEEDLEID, LABELID, NEEDLENUMBER) VALUES (1, 1, 3), (2, 1, 7), (3, 2, 9)");

            string json = (string)Program.Run("LabelBLL", "GetLabel", new[] { "1" }, TestDatabase.Login());

            LabelDTO label = JsonConvert.DeserializeObject<LabelDTO>(json);
            Assert.Equal("1 L-01 Woven D-01 7", label.LabelId + " " + label.LabelCode + " " + label.LabelName + " " + label.LabelDesignNo + " " + label.NeedleNumber);
        }

        [Fact]
        public void GetLabelDetailsGivesTheLabelWithItsMastersNeedlesPartiesAndItemLinks()
        {
            TestDatabase.Execute("DELETE FROM MITEMLINK WHERE ITEMID = 1256");
            TestDatabase.Execute("DELETE FROM MLABELPARTY WHERE LABELID = 1256");
            foreach (string table in new[] { "MGCM WHERE GCMID = 1251", "MEMPLOYEE WHERE EMPLOYEEID = 1252", "MPARTY WHERE PARTYID IN (1253, 1258)", "MCOLOR WHERE COLORID = 1254", "MCOUNT WHERE COUNTID = 1255", "MITEM WHERE ITEMID IN (1256, 1257)" })
            {
                TestDatabase.Execute("DELETE FROM " + table);
            }
            TestDatabase.Execute("INSERT INTO MGCM (GCMID, GCMCODE, GCMNAME) VALUES (1251, 'SAT', 'Satin')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1252, 'E52', 'Ravi')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1253, 'ACME', 'Acme Ltd'), (1258, 'ZEN', 'Zen Apparel')");
            TestDatabase.Execute("INSERT INTO MCOLOR (COLORID, COLORCODE, COLORNAME) VALUES (1254, 'RED', 'Red')");
            TestDatabase.Execute("INSERT INTO MCOUNT (COUNTID, COUNTCODE, COUNTNAME, CREATEDON, MODIFIEDON) VALUES (1255, '40S', '40s', '2026-04-01', '2026-04-01')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, INTRODUCEDDATE, ITEMREVISEDFROM, ITEMREVISEDTO, CREATEDON, MODIFIEDON) SELECT i, c, n, d, d, d, d, d FROM (VALUES (1256, 'LBL', 'Woven label'), (1257, 'TAPE', 'Satin tape')) v (i, c, n), (SELECT TIMESTAMP '2026-04-01' AS d) t");
            // The label's id is its item's. Its rows carry their dates as a save writes them: the get leaves its session open,
            // and a loaded row whose date is null would be written back (0001-01-01) and stay locked.
            TestDatabase.Execute("INSERT INTO MLABEL (LABELID, LABELCODE, LABELNAME, PARTYID, WARPTYPEID, DESIGNERID, ITEMID, CODENO, WIDTH, DESIGNDATE, CREATEDON, MODIFIEDON) VALUES (1256, 'L56', 'Woven label', 1253, 1251, 1252, 1256, 'C-7', 2.5, '2026-04-01', '2026-04-01', '2026-04-01')");
            TestDatabase.Execute("INSERT INTO MLABELNEEDLE (LABELNEEDLEID, LABELID, TYPE, COMBO, NEEDLENUMBER, NEEDLEOPTION, SLNO, COLORID, COUNTID) VALUES (12561, 1256, 0, 'A', 1, 'A', 1, 1254, 1255), (12562, 1256, 0, 'A', 2, 'A', 2, 1254, 1255)");
            TestDatabase.Execute("INSERT INTO MLABELPARTY (LABELPARTYID, LABELID, PARTYID, SLNO) VALUES (12563, 1256, 1258, 1)");
            TestDatabase.Execute("INSERT INTO MITEMLINK (ITEMLINKID, ITEMID, LINKITEMID, SLNO, REMARKS) VALUES (12564, 1256, 1257, 1, 'Edge')");

            LabelDTO label = JsonConvert.DeserializeObject<LabelDTO>((string)Program.Run("LabelBLL", "GetLabelDetails", new[] { "1256" }, TestDatabase.Login()));

            TestDatabase.Execute("DELETE FROM MITEMLINK WHERE ITEMID = 1256");
            TestDatabase.Execute("DELETE FROM MLABELPARTY WHERE LABELID = 1256");
            Assert.Equal("L56 C-7 2.5 ACME SAT E52 LBL 2", label.LabelCode + " " + label.LabelCodeNo + " " + label.LabelWidth + " " + label.PartyCode + " " + label.WarpTypeCode + " " + label.DesignerCode + " " + label.ItemCode + " " + label.NeedleNumber);
            Assert.Equal(new[] { "1 RED 40S", "2 RED 40S" }, label.LabelNeedleDetailArray.Select(n => n.LabelNeedleNeedleNumber + " " + n.ColorCode + " " + n.CountCode));
            Assert.Equal(new[] { "ZEN Zen Apparel" }, label.LabelPartyDetailArray.Select(p => p.PartyCode + " " + p.PartyName));
            Assert.Equal(new[] { "LBL TAPE Edge" }, label.ItemLinkDetailArray.Select(l => l.ItemCode + " " + l.LinkItemCode + " " + l.ItemLinkRemarks));
        }

        [Fact]
        public void SaveLabelStoresTheLabelWithItsNeedlesAndPartiesAndMakesItsItemAndItemPartyEntry()
        {
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE) VALUES (1, 'admin') ON CONFLICT DO NOTHING");
            // The new label takes its item's id, which may be one of the labels the other tests keep.
            TestDatabase.Execute("DELETE FROM MLABEL");
            TestDatabase.Execute("DELETE FROM MLABELPARTY WHERE PARTYID = 1258");
            TestDatabase.Execute("DELETE FROM MITEMPARTY WHERE ITEMID IN (SELECT ITEMID FROM MITEM WHERE ITEMSHORTNAME = 'D-900')");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMID IN (SELECT ITEMID FROM MITEM WHERE ITEMSHORTNAME = 'D-900')");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMSHORTNAME = 'D-900'");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1258");
            TestDatabase.Execute("DELETE FROM MCOLOR WHERE COLORID = 1254");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1258, 'ZEN', 'Zen Apparel')");
            // The label's item is a GST item: it takes the first duty tariff and material account there are.
            TestDatabase.Execute("INSERT INTO MDUTYTARIFF (DUTYTARIFFID, DUTYTARIFFCODE) VALUES (1259, '5807') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MMATERIALACCOUNT (MATERIALACCOUNTID, MATERIALACCOUNTCODE) VALUES (5, 'FG') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MCOLOR (COLORID, COLORCODE, COLORNAME) VALUES (1254, 'RED', 'Red')");
            // The label's item takes its code from the label code definition (22) of the database-level setting.
            TestDatabase.Execute("DELETE FROM MDBLEVELSETTING");
            TestDatabase.Execute("INSERT INTO MDBLEVELSETTING (YARNCALCULATIONTYPE, YARNCODEDEFINEID, LABELCODEDEFINEID) VALUES ('NE', 21, 22)");
            TestDatabase.Execute("INSERT INTO MCODEDEFINE (CODEDEFINEID) VALUES (22) ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MGCM (GCMID, GCMCODE) VALUES (-1799999989, 'YARN') ON CONFLICT DO NOTHING");
            string label = "{\"LabelId\":0,\"LabelName\":\"Woven tag\",\"LabelDesignNo\":\"D-900\",\"LabelWidth\":2.5,\"PartyId\":-1,\"WarpTypeId\":-1,\"SoftwareId\":-1,\"DesignerId\":-1,\"RepresentativeId\":-1,"
                + "\"QualityId\":-1,\"LabelTypeId\":-1,\"FinishTypeId\":-1,\"DiecutId\":-1,\"FoilId\":-1,\"ItemId\":-1,"
                + "\"LabelNeedleDetailArray\":[{\"LabelNeedleSlno\":1,\"LabelNeedleNeedleNumber\":1,\"ColorId\":1254,\"CountId\":-1},{\"LabelNeedleSlno\":2,\"LabelNeedleNeedleNumber\":2,\"ColorId\":1254,\"CountId\":-1}],"
                + "\"LabelPartyDetailArray\":[{\"LabelPartySlno\":1,\"PartyId\":1258}],\"ItemLinkDetailArray\":[]}";

            // The save numbers its item rows by auto-number: start past the rows other tests wrote.
            foreach (string[] key in new[] { new[] { "ITEM", "MITEM", "ITEMID" }, new[] { "ITEMALIAS", "MITEMALIAS", "ITEMALIASID" }, new[] { "ITEMOU", "MITEMOU", "ITEMOUID" }, new[] { "ITEMPARTY", "MITEMPARTY", "ITEMPARTYID" } })
            {
                TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) SELECT '" + key[0] + "', COALESCE(MAX(" + key[2] + "), 0) FROM " + key[1]
                    + " ON CONFLICT (KEYNAME) DO UPDATE SET LASTNUMBER = GREATEST(MAUTONUMBER.LASTNUMBER, EXCLUDED.LASTNUMBER)");
            }
            int id = (int)Program.Run("LabelBLL", "SaveLabel", new[] { label }, TestDatabase.Login());

            Assert.Equal(new[] { id + " D-900 Woven tag 2.5 1" }, TestDatabase.Rows("SELECT LABELID, LABELCODE, LABELNAME, WIDTH, CREATEDBYID FROM MLABEL WHERE LABELID = $1", id));
            Assert.Equal(new[] { "D-900 Woven tag 22 5 1" }, TestDatabase.Rows("SELECT ITEMSHORTNAME, ITEMNAME, CODECATEGORYID, SOURCETYPE, STATUS FROM MITEM WHERE ITEMID = $1", id));
            Assert.Equal(new[] { "1 1 1254", "2 2 1254" }, TestDatabase.Rows("SELECT SLNO, NEEDLENUMBER, COLORID FROM MLABELNEEDLE WHERE LABELID = $1 ORDER BY SLNO", id));
            Assert.Equal(new[] { "1 1258" }, TestDatabase.Rows("SELECT SLNO, PARTYID FROM MLABELPARTY WHERE LABELID = $1", id));
            Assert.Equal(new[] { "-1" }, TestDatabase.Rows("SELECT PARTYID FROM MITEMPARTY WHERE ITEMID = $1", id));
        }

        [Fact]
        public void CodeNumbersOfAPartyComeNewestLabelFirst()
        {
            TestDatabase.Execute("INSERT INTO MLABEL (LABELID, CODENO, PARTYID) VALUES (3, 'C-3', 20), (4, 'C-4', 21), (5, 'C-5', 20)");

            string json = (string)Program.Run("LabelBLL", "GetCodeNoBasedOnParty", new[] { "20" }, TestDatabase.Login());

            List<LabelDTO> labels = JsonConvert.DeserializeObject<List<LabelDTO>>(json);
            Assert.Equal(new[] { "C-5", "C-3" }, labels.Select(l => l.LastCodeNo));
        }
    }
}
