/*
 * Checks the ProcessGroupBLL reads, delete and select list against rows written straight into the
 * database. The shared setup builds work order WO-26 with one line planned at 100, one material
 * line of 60 to dye, and two groups taking 40 and 15 of that material. Each read is called by name
 * through Program.Run, its JSON is turned back into DTOs, and each line is flattened to one string
 * so that a single assertion compares ids, remaining quantities and joined names. Setups delete
 * their own ids before inserting, so the tests can rerun on the same database.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ProcessGroup;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ProcessGroupBLLTests
    {
        /// <summary>
        /// A dyeing group (1530) over one material line of a work order: 40 of its 60 to dye, and another
        /// group (1531) taking 15 more of the same line.
        /// </summary>
        private static void WriteAGroupOverAWorkOrderMaterial()
        {
            // The group tables are emptied entirely. Only the plan rows of groups 1530 and 1531
            // and the fixed-id master and work-order rows are removed. Material goes before the
            // work-order line, and that line before its header.
            TestDatabase.Execute("DELETE FROM TPROCESSGROUPDETAIL");
            TestDatabase.Execute("DELETE FROM TPROCESSGROUP");
            TestDatabase.Execute("DELETE FROM TWORKPLANDETAIL WHERE PROCESSGROUPID IN (1530, 1531)");
            TestDatabase.Execute("DELETE FROM MCOLOR WHERE COLORID = 1521");
            TestDatabase.Execute("DELETE FROM MCOUNT WHERE COUNTID = 1522");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1523");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1524");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1525");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID = 1528");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 1527");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 1526");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1529");
            TestDatabase.Execute("INSERT INTO MCOLOR (COLORID, COLORCODE, COLORNAME) VALUES (1521, 'RED', 'Red')");
            TestDatabase.Execute("INSERT INTO MCOUNT (COUNTID, COUNTCODE, COUNTNAME) VALUES (1522, '40S', '40s')");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1523, 'DYE', 'Dyeing')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1524, 'YARN', 'Yarn')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID, COUNTID, COLORID) VALUES (1525, 'YARN-40-RED', 'Yarn 40s red', 1524, 1522, 1521)");
            // Groups 1530 and 1531 and work order 1526 refer to transaction type 1529.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1529, 'DG', -1499999996, 1, 1)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER, BIZTRANSACTIONTYPEID) VALUES (1526, 'WO-26', 1529)");
            // The work-order line's planned 100 is the base that GetIndentGroupForProcessGroup is
            // checked against.
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, SKUID, PLANNEDQUANTITY, MMDETAILDOCUMENTDETAILID) VALUES (1527, 1526, 1524, 1525, 100, -1)");
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, ITEMID, SKUID, PROCESSID, FINALQUANTITY) VALUES (1528, 1527, 1524, 1525, 1523, 60)");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUP (PROCESSGROUPID, BIZTRANSACTIONTYPEID, OUID, PROCESSGROUPNUMBER) VALUES (1530, 1529, 1, 'DG/1'), (1531, 1529, 1, 'DG/2')");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUPDETAIL (PROCESSGROUPDETAILID, PROCESSGROUPID, SLNO, INDENTMATERIALID, INDENTDETAILID, SKUID, MMDETAILID, PROCESSOUTPUTQUANTITY) VALUES "
                + "(1532, 1530, 1, 1528, 1527, 1525, -1, 40), (1533, 1531, 1, 1528, 1527, 1525, -1, 15)");
        }

        [Fact]
        public void GetProcessGroupFromIndentGivesTheGroupLinesWithWhatTheirMaterialStillHolds()
        {
            WriteAGroupOverAWorkOrderMaterial();

            // The group id goes in as a string, and the read returns a JSON list of detail lines.
            string json = (string)Program.Run("ProcessGroupBLL", "GetProcessGroupFromIndent", new[] { "1530" }, TestDatabase.Login());

            List<ProcessGroupDetailDTO> lines = JsonConvert.DeserializeObject<List<ProcessGroupDetailDTO>>(json);
            // Input 45 is the material's final 60 less the 15 taken by group 1531. The group's own
            // 40 isn't subtracted and stays as output.
            Assert.Equal(new[] { "1528 WO-26 45 40 Red Dyeing" }, lines.Select(l => l.IndentMaterialId + " " + l.IndentMaterialIndentDetailIndentIndentNumber + " " + l.ProcessGroupDetailProcessInputQuantity + " " + l.ProcessGroupDetailProcessOutputQuantity + " " + l.IndentMaterialSKUColorName + " " + l.IndentMaterialProcessName));
        }

        [Fact]
        public void GetIndentGroupForProcessGroupGivesTheGroupLinesWithWhatTheirWorkOrderLineStillHolds()
        {
            WriteAGroupOverAWorkOrderMaterial();

            string json = (string)Program.Run("ProcessGroupBLL", "GetIndentGroupForProcessGroup", new[] { "1530" }, TestDatabase.Login());

            List<ProcessGroupDetailDTO> lines = JsonConvert.DeserializeObject<List<ProcessGroupDetailDTO>>(json);
            // 85 is the work-order line's 100 less the 15 of group 1531 on that same line. Names
            // come from the work-order line's SKU.
            Assert.Equal(new[] { "WO-26 85 40 Red" }, lines.Select(l => l.IndentDetailIndentIndentNumber + " " + l.ProcessGroupDetailProcessInputQuantity + " " + l.ProcessGroupDetailProcessOutputQuantity + " " + l.IndentDetailSKUColorName));
        }

        [Fact]
        public void GetProcessGroupForWorkPlanGivesTheGroupLinesNotYetPlanned()
        {
            WriteAGroupOverAWorkOrderMaterial();
            // 25 of group 1530's material 1528 is already in a work plan.
            TestDatabase.Execute("INSERT INTO TWORKPLANDETAIL (WORKPLANDETAILID, WORKPLANID, PROCESSGROUPID, INDENTMATERIALID, PLANNEDQUANTITY) VALUES (1534, 1, 1530, 1528, 25)");

            string json = (string)Program.Run("ProcessGroupBLL", "GetProcessGroupForWorkPlan", new[] { "1530" }, TestDatabase.Login());

            List<ProcessGroupDetailDTO> lines = JsonConvert.DeserializeObject<List<ProcessGroupDetailDTO>>(json);
            // 15 is the group's 40 less its 25 planned. Group 1531's 15 plays no part here.
            Assert.Equal(new[] { "1528 15 Red Dyeing" }, lines.Select(l => l.IndentMaterialId + " " + l.ProcessGroupDetailProcessOutputQuantity + " " + l.IndentMaterialSKUColorName + " " + l.IndentMaterialProcessName));
        }

        /// <summary>
        /// Group 1530 also dyes 30 of a second material line (1535) of the work order, with no plan of
        /// its own: the 25 planned for line 1528 leave it at 30.
        /// </summary>
        [Fact]
        public void GetProcessGroupForWorkPlanLeavesOutThePlansOfTheGroupsOtherMaterials()
        {
            WriteAGroupOverAWorkOrderMaterial();
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID = 1535");
            // A second material line, 1535, of the same work-order line, with final quantity 50.
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, ITEMID, SKUID, PROCESSID, FINALQUANTITY) VALUES (1535, 1527, 1524, 1525, 1523, 50)");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUPDETAIL (PROCESSGROUPDETAILID, PROCESSGROUPID, SLNO, INDENTMATERIALID, INDENTDETAILID, SKUID, MMDETAILID, PROCESSOUTPUTQUANTITY) VALUES (1536, 1530, 2, 1535, 1527, 1525, -1, 30)");
            TestDatabase.Execute("INSERT INTO TWORKPLANDETAIL (WORKPLANDETAILID, WORKPLANID, PROCESSGROUPID, INDENTMATERIALID, PLANNEDQUANTITY) VALUES (1534, 1, 1530, 1528, 25)");

            string json = (string)Program.Run("ProcessGroupBLL", "GetProcessGroupForWorkPlan", new[] { "1530" }, TestDatabase.Login());

            List<ProcessGroupDetailDTO> lines = JsonConvert.DeserializeObject<List<ProcessGroupDetailDTO>>(json);
            // The 25 counts only against material 1528, so 1535 keeps its full 30. Lines are
            // sorted because their order isn't asserted.
            Assert.Equal(new[] { "1528 15", "1535 30" }, lines.Select(l => l.IndentMaterialId + " " + l.ProcessGroupDetailProcessOutputQuantity).OrderBy(l => l));
        }

        /// <summary>
        /// Group 946730 dyes 40 of material line 946728 and has 25 of it planned; group 946731 takes 15
        /// more of the same line and has 10 planned. Only group 946730's own plan counts: 15 left.
        /// </summary>
        [Fact]
        public void GetProcessGroupForWorkPlanLeavesOutTheWorkPlansOfOtherGroups()
        {
            // Uses its own ids and prefixed codes instead of the shared setup, and deletes only
            // those ids. Plans and group lines go first, then groups, then work-order rows, then
            // masters.
            TestDatabase.Execute("DELETE FROM TWORKPLANDETAIL WHERE WORKPLANDETAILID IN (946734, 946735)");
            TestDatabase.Execute("DELETE FROM TPROCESSGROUPDETAIL WHERE PROCESSGROUPDETAILID IN (946732, 946733)");
            TestDatabase.Execute("DELETE FROM TPROCESSGROUP WHERE PROCESSGROUPID IN (946730, 946731)");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID = 946728");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 946727");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 946726");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 946725");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 946724");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 946723");
            TestDatabase.Execute("DELETE FROM MCOUNT WHERE COUNTID = 946722");
            TestDatabase.Execute("DELETE FROM MCOLOR WHERE COLORID = 946721");
            TestDatabase.Execute("INSERT INTO MCOLOR (COLORID, COLORCODE, COLORNAME) VALUES (946721, 'T9467-RED', 'T9467 Red')");
            TestDatabase.Execute("INSERT INTO MCOUNT (COUNTID, COUNTCODE, COUNTNAME) VALUES (946722, 'T9467-40S', 'T9467 40s')");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (946723, 'T9467-DYE', 'T9467 Dyeing')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (946724, 'T9467-YARN', 'T9467 Yarn')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID, COUNTID, COLORID) VALUES (946725, 'T9467-YARN-RED', 'T9467 Yarn red', 946724, 946722, 946721)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, INDENTNUMBER) VALUES (946726, 'T9467-WO')");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, ITEMID, SKUID, PLANNEDQUANTITY, MMDETAILDOCUMENTDETAILID) VALUES (946727, 946726, 946724, 946725, 100, -1)");
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, ITEMID, SKUID, PROCESSID, FINALQUANTITY) VALUES (946728, 946727, 946724, 946725, 946723, 60)");
            // These groups carry no transaction type.
            TestDatabase.Execute("INSERT INTO TPROCESSGROUP (PROCESSGROUPID, OUID, PROCESSGROUPNUMBER) VALUES (946730, 1, 'T9467-DG/1'), (946731, 1, 'T9467-DG/2')");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUPDETAIL (PROCESSGROUPDETAILID, PROCESSGROUPID, SLNO, INDENTMATERIALID, INDENTDETAILID, SKUID, MMDETAILID, PROCESSOUTPUTQUANTITY) VALUES "
                + "(946732, 946730, 1, 946728, 946727, 946725, -1, 40), (946733, 946731, 1, 946728, 946727, 946725, -1, 15)");
            // Both plans share work plan 946729 and material 946728, differing only in group.
            // Counting plans by material alone would give 40 - 35 = 5, not the expected 15.
            TestDatabase.Execute("INSERT INTO TWORKPLANDETAIL (WORKPLANDETAILID, WORKPLANID, PROCESSGROUPID, INDENTMATERIALID, PLANNEDQUANTITY) VALUES (946734, 946729, 946730, 946728, 25), (946735, 946729, 946731, 946728, 10)");

            string json = (string)Program.Run("ProcessGroupBLL", "GetProcessGroupForWorkPlan", new[] { "946730" }, TestDatabase.Login());

            List<ProcessGroupDetailDTO> lines = JsonConvert.DeserializeObject<List<ProcessGroupDetailDTO>>(json);
            // 15 = group 946730's 40 less only its own 25.
            Assert.Equal(new[] { "946728 15 T9467 Red T9467 Dyeing" }, lines.Select(l => l.IndentMaterialId + " " + l.ProcessGroupDetailProcessOutputQuantity + " " + l.IndentMaterialSKUColorName + " " + l.IndentMaterialProcessName));
        }

        [Fact]
        public void DeleteRemovesOnlyTheGroupWithItsLines()
        {
            // This test doesn't use the shared setup. It empties the group tables and rewrites
            // type 1211.
            TestDatabase.Execute("DELETE FROM TPROCESSGROUPDETAIL");
            TestDatabase.Execute("DELETE FROM TPROCESSGROUP");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1211");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1211, 'PG', 1, 1, 1)");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUP (PROCESSGROUPID, BIZTRANSACTIONTYPEID, PROCESSGROUPNUMBER) VALUES (1, 1211, 'PG/001'), (2, 1211, 'PG/002')");
            // Group 1 has two lines and group 2 has one.
            TestDatabase.Execute("INSERT INTO TPROCESSGROUPDETAIL (PROCESSGROUPDETAILID, PROCESSGROUPID, SLNO) VALUES (11, 1, 1), (12, 1, 2), (21, 2, 1)");

            // The group id goes in as a string, and the call returns a bool.
            bool deleted = (bool)Program.Run("ProcessGroupBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            // Only group 2's header remains.
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT PROCESSGROUPID FROM TPROCESSGROUP"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT PROCESSGROUPDETAILID FROM TPROCESSGROUPDETAIL"));
        }

        [Fact]
        public void SelectListHoldsEachGroupWithLinesOfTheTransactionTypeOnce()
        {
            TestDatabase.Execute("DELETE FROM TPROCESSGROUPDETAIL");
            TestDatabase.Execute("DELETE FROM TPROCESSGROUP");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (1211, 1212)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1211, 'PG', 1, 1, 1), (1212, 'DG', 1, 1, 1)");
            // Group 2 has no lines, and group 3 belongs to type 1212.
            TestDatabase.Execute("INSERT INTO TPROCESSGROUP (PROCESSGROUPID, BIZTRANSACTIONTYPEID, PROCESSGROUPNUMBER) VALUES (1, 1211, 'PG/001'), (2, 1211, 'PG/002'), (3, 1212, 'DG/001')");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUPDETAIL (PROCESSGROUPDETAILID, PROCESSGROUPID, SLNO) VALUES (11, 1, 1), (12, 1, 2), (13, 3, 1)");
            // One EqualTo criterion on BizTransactionTypeId 1211.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"1211\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ProcessGroupBLL", "GetSelectListProcessGroup", new[] { criteria }, TestDatabase.Login());

            List<ProcessGroupPicklistDTO> groups = JsonConvert.DeserializeObject<List<ProcessGroupPicklistDTO>>(json);
            // Group 1 appears once despite its two lines. Group 2 is left out because it has no
            // lines, and group 3 because its type differs.
            Assert.Equal(new[] { "1 PG/001" }, groups.Select(g => g.ProcessGroupPicklistId + " " + g.ProcessGroupPicklistProcessGroupNumber));
        }
    }
}
