using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.NCR;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class NCRBLLTests
    {
        public NCRBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TNCRRCA");
            TestDatabase.Execute("DELETE FROM TNCRACTION");
            TestDatabase.Execute("DELETE FROM TNCRMATERIAL");
            TestDatabase.Execute("DELETE FROM TNCR");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1481");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1482, 1483)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1481, 'NCR', 'Non-conformance', -1, 1, 1)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1482, 'SHAFT', 'Drive shaft'), (1483, 'GEAR', 'Spur gear')");
            TestDatabase.Execute("INSERT INTO TNCR (NCRID, BIZTRANSACTIONTYPEID, NCRNUMBER, DOCUMENTNUMBER, NCRSTATUS) VALUES (1, 1481, 'NC-1', 'GRN-7', 1), (2, 1481, 'NC-2', 'GRN-3', 0), (3, 1481, 'XC-3', 'GRN-9', 2)");
            TestDatabase.Execute("INSERT INTO TNCRMATERIAL (NCRMATERIALID, NCRID, SLNO, ITEMID, NCQUANTITY) VALUES (11, 1, 1, 1482, 4), (21, 2, 1, 1483, 2), (31, 3, 1, 1482, 1)");
            TestDatabase.Execute("INSERT INTO TNCRACTION (NCRACTIONID, NCRMATERIALID, NCRID, SLNO, ACTIONTYPE) VALUES (12, 11, 1, 1, 3), (22, 21, 2, 1, 1)");
        }

        [Fact]
        public void GetSelectListNCRGivesTheMatchingReportsWithTheirItemsInDocumentOrder()
        {
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"NC-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("NCRBLL", "GetSelectListNCR", new[] { criteria }, TestDatabase.Login());

            List<NCRPicklistDTO> reports = JsonConvert.DeserializeObject<List<NCRPicklistDTO>>(json);
            Assert.Equal(new[] { "2 NC-2 GRN-3 Pending GEAR", "1 NC-1 GRN-7 Open SHAFT" }, reports.Select(r => r.Id + " " + r.Number + " " + r.DocumentNumber + " " + r.NCRStatusName + " " + r.ItemCode));
        }

        [Fact]
        public void GetDocumentIdGivesTheDocumentsOfTheTypeWithRejectedLines()
        {
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (1484, 1485, 1486)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1484, 1485, 1486)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, DOCUMENTNUMBER) VALUES (1484, 1481, 'GRN-7'), (1485, 1481, 'GRN-8'), (1486, 1, 'GRN-9')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, REJECTEDQUANTITY) VALUES (14841, 1484, 2), (14842, 1484, 1), (14851, 1485, 0), (14861, 1486, 5)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BizTransactionType.Id\",\"FieldValue\":\"1481\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("NCRBLL", "GetDocumentId", new[] { criteria }, TestDatabase.Login());

            List<DoumentPicklistDTO> documents = JsonConvert.DeserializeObject<List<DoumentPicklistDTO>>(json);
            Assert.Equal(new[] { "1484 GRN-7" }, documents.Select(d => d.Id + " " + d.Name));
        }

        [Fact]
        public void DeleteRemovesOnlyTheReportWithItsLinesAndActions()
        {
            bool deleted = (bool)Program.Run("NCRBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2", "3" }, TestDatabase.Rows("SELECT NCRID FROM TNCR ORDER BY NCRID"));
            Assert.Equal(new[] { "21", "31" }, TestDatabase.Rows("SELECT NCRMATERIALID FROM TNCRMATERIAL ORDER BY NCRMATERIALID"));
            Assert.Equal(new[] { "22" }, TestDatabase.Rows("SELECT NCRACTIONID FROM TNCRACTION"));
        }
            [Fact]
        public void GetNCRReportDetailsGivesTheReportsWithTheirMastersMaterialActionAndRootCauses()
        {
            TestDatabase.Execute("INSERT INTO MGCM (GCMID, GCMCODE) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (-1, 'NONE', 'None') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (-1, 'NONE', 'None') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (-1, 'NONE', 'None') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MREASON (REASONID, REASONCODE, REASONNAME) VALUES (-1, 'NONE', 'None') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MDEFECT (DEFECTID, DEFECTCODE, DEFECTNAME) VALUES (-1, 'NONE', 'None') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("UPDATE TNCR SET NCRSUPPLIERCATEGORYID = -1, WORKCENTERID = -1, NCRPROCESSID = -1, EMPLOYEEID = -1, OBSERVEDBYID = -1, NCRAISEDBYID = -1, NCAPPROVEDBYID = -1, CLOSEDBYID = -1, ROOTCAUSEID = -1, DEFECTID = -1 WHERE NCRID = 1");
            TestDatabase.Execute("INSERT INTO TNCRRCA (NCRRCAID, NCRID, NCRMATERIALID, RCSLNO, ROOTCAUSE, RCVERIFIEDBYID, WHY1) VALUES (13, 1, 11, 1, 'Worn tool', -1, 'Tool not changed')");

            string json = (string)Program.Run("NCRBLL", "GetNCRReportDetails", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            Newtonsoft.Json.Linq.JToken report = Assert.Single(Newtonsoft.Json.Linq.JArray.Parse(json));
            Assert.Equal("NC-1 NCR GRN-7 SHAFT 4 3", report["NCRNumber"] + " " + report["BIZTransactionTypeCode"] + " " + report["NCRDocumentNumber"] + " " + report["ItemCode"] + " " + (double)report["NCRMaterialNCRQuantity"] + " " + report["NCRActionActionType"]);
            Assert.Equal(new[] { "Worn tool Tool not changed" }, report["NCRRCADTOs"].Select(r => r["RootCause"] + " " + r["Why1"]));
        }
    }
}
