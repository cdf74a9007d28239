/*
 * Calls IndentBLL's methods by name through Program.Run, each under a TestDatabase login, and
 * checks what they store, return or refuse. The constructor resets the indent and allocation
 * tables and rebuilds one work-order type, its period, three items, a SKU, a unit and two rights
 * rows before every test. Fixture helpers add rows on top of that: FourIndents, FabricIndent,
 * PostedLines, DashboardLines and PlannedWorkOrderLine all start from TwoIndents, and
 * ProcessGroupIndent starts from FabricIndent. Tables the constructor does not clear are reset by
 * deleting each id before inserting it, and finally blocks remove rows that would leak into other
 * tests. Results are compared as space-joined strings, either from TestDatabase.Rows or from
 * deserialized DTOs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Indent;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class IndentBLLTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so this reset runs before every
        /// test.
        /// </summary>
        public IndentBLLTests()
        {
            // Children are removed before parents (resources, materials, details, then indents) so
            // no row is left pointing at a removed indent. TALLOCATION is cleared whole because
            // the fixtures add their own allocation rows every time.
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL");
            TestDatabase.Execute("DELETE FROM TINDENT");
            TestDatabase.Execute("DELETE FROM TALLOCATION");
            // Dropping this auto-number row is why the first indent a test saves is numbered
            // WO/00001, as the Save tests expect.
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO1101'");
            // The master rows are removed by their fixture ids only, and then inserted again
            // below. This keeps the inserts from hitting keys left by an earlier run.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1101");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1111, 1112, 1113)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1114");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1115");
            TestDatabase.Execute("DELETE FROM MUSERRIGHT WHERE USERID = 1 AND WEBSERVICEID IN (-1899998892, -1899998893)");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1102");
            // The fixture indents are filed under period 1102. The login works in period 1, which
            // is why several tests move indents to period 1 before calling methods that filter on
            // the login's period.
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1102, 'FY26', '2026-04-01', '2027-03-31')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (1101, 'WO', 'Work order', -1499999996, 1, 1102, 0)");
            // In the fixtures SHIRT (1111) is the output item, and CLOTH (1112) and BUTTON (1113)
            // are its materials. SKU 1114 and unit 1115 are shared by all of them.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1111, 'SHIRT', 'Shirt'), (1112, 'CLOTH', 'Cloth'), (1113, 'BUTTON', 'Button')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1114, 'STD', 'Standard')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1115, 'NOS', 'Numbers')");
            // The unit row is never deleted, so ON CONFLICT DO NOTHING keeps an existing row
            // instead of failing on the duplicate key.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Plant') ON CONFLICT DO NOTHING");
            // These two rows were deleted for user 1 above, so inserting them again does not
            // duplicate them.
            TestDatabase.Execute("INSERT INTO MUSERRIGHT (USERID, WEBSERVICEID) VALUES (1, -1899998892), (1, -1899998893)");
        }

        static string Material(int SlNo, int ItemId, double Quantity)
        {
            return "{\"IndentMaterialSlNo\":" + SlNo + ",\"ProcessForItemId\":1111,\"ItemId\":" + ItemId + ",\"SKUId\":1114,\"UOMId\":1115,"
                + "\"IndentMaterialRequiredQuantity\":" + Quantity + ",\"IndentMaterialNetQuantity\":" + Quantity + ",\"IndentMaterialFinalQuantity\":" + Quantity + ","
                + "\"AllotedBizTransactionTypeId\":-1,\"AllotedHeaderTypeId\":-1,\"AllotedHeaderObjectId\":-1,\"AllotedObjectTypeId\":-1,\"AllotedObjectId\":-1}";
        }

        /// <summary>
        /// Builds one indent line as JSON with every link id set to -1. The Materials text goes
        /// between the brackets of IndentMaterialArray, so an empty string gives an empty array.
        /// Numbers are spliced in with their default ToString form, so the callers' whole
        /// quantities come out as plain JSON numbers such as 30.
        /// </summary>
        static string Detail(int SlNo, int ItemId, double Quantity, string Materials)
        {
            return "{\"IndentDetailSlNo\":" + SlNo + ",\"ItemId\":" + ItemId + ",\"SKUId\":1114,\"IndentDetailPlannedQuantity\":" + Quantity + ",\"LinkTypeId\":-1,\"ProcessGroupId\":-1,\"RoutingId\":-1,\"RoutingDetailId\":-1,"
                + "\"MachineTypeId\":-1,\"MachineId\":-1,\"BeamLotId\":-1,\"NestingPlanId\":-1,\"AllocationId\":-1,\"TaskId\":-1,\"CallId\":-1,\"GenerateAllocationId\":-1,\"IndentDetailDocumentId\":-1,"
                + "\"AllotedBizTransactionTypeId\":-1,\"AllotedBizTransactionClassId\":-1,\"AllotedHeaderTypeId\":-1,\"AllotedHeaderObjectId\":-1,\"AllotedObjectTypeId\":-1,\"AllotedObjectId\":-1,"
                + "\"IndentMaterialArray\":[" + Materials + "]}";
        }

        /// <summary>
        /// IndentId 0 marks the indent as new. Details is spliced raw into IndentDetailArray, so
        /// callers join several Detail strings with a comma themselves.
        /// </summary>
        static string NewIndent(string Details)
        {
            return "{\"IndentId\":0,\"BizTransactionTypeId\":1101,\"BizTransactionTypeBIZTransactionTypeClassId\":-1499999996,\"OUId\":1,\"PeriodId\":1,"
                + "\"IndentIndentDate\":\"2026-05-04T00:00:00\",\"IndentReferenceNumber\":\"SO-7\",\"IndentNature\":1,\"ProcessId\":-1,\"PartyBranchId\":-1,\"WorkCenterId\":-1,"
                + "\"ReceivedbyId\":-1,\"ChangeReasonId\":-1,\"IndentRemarks\":\"Two lines\",\"IndentDetailArray\":[" + Details + "]}";
        }

        [Fact]
        public void SaveStoresTheIndentWithItsLinesAndANumber()
        {
            // Two lines, 30 cloth and 160 buttons, without materials or routing steps.
            string indent = NewIndent(Detail(1, 1112, 30, "") + "," + Detail(2, 1113, 160, ""));

            // The second argument is passed as "0". Save returns the new indent id as a boxed int,
            // and that id is used to find the rows.
            int id = (int)Program.Run("IndentBLL", "Save", new[] { indent, "0" }, TestDatabase.Login());

            // COMBINEINDENTID comes back equal to the indent's own id, so a new indent forms its
            // own combination, just as fixture indents 21 and 22 do.
            Assert.Equal(new[] { "WO/00001 SO-7 1 " + id }, TestDatabase.Rows("SELECT INDENTNUMBER, REFERENCENUMBER, NATURE, COMBINEINDENTID FROM TINDENT WHERE INDENTID = $1", id));
            // ORDER BY SLNO makes the expected order stable; the planned quantities come back
            // exactly as Detail sent them.
            Assert.Equal(new[] { "1 1112 30", "2 1113 160" }, TestDatabase.Rows("SELECT SLNO, ITEMID, PLANNEDQUANTITY FROM TINDENTDETAIL WHERE INDENTID = $1 ORDER BY SLNO", id));
        }

        [Fact]
        public void AnIndentOfTwoLinesWithoutRoutingStepsSavedThroughTheStartComesBackFromGet()
        {
            string indent = NewIndent(Detail(1, 1112, 30, "") + "," + Detail(2, 1113, 160, ""));

            int id = (int)Program.Run("IndentBLL", "Save", new[] { indent, "0" }, TestDatabase.Login());
            // Get takes the id as a string and returns JSON, so the saved indent is read back
            // through the same path the screen uses.
            string json = (string)Program.Run("IndentBLL", "Get", new[] { id.ToString() }, TestDatabase.Login());

            IndentDTO saved = JsonConvert.DeserializeObject<IndentDTO>(json);
            Assert.Equal("WO/00001 SO-7 1101", saved.IndentIndentNumber + " " + saved.IndentReferenceNumber + " " + saved.BizTransactionTypeId);
            // Item codes come from MITEM through Get. RoutingDetailId stays -1 because Detail sent
            // -1 and there are no routing steps.
            Assert.Equal(new[] { "1 CLOTH 30 -1", "2 BUTTON 160 -1" }, saved.IndentDetailArray.OrderBy(l => l.IndentDetailSlNo).Select(l => l.IndentDetailSlNo + " " + l.ItemCode + " " + l.IndentDetailPlannedQuantity + " " + l.RoutingDetailId));
        }

        /// <summary>
        /// Indents 21 and 22, each a line (211, 221) with two materials (2111, 2112; 2211, 2212),
        /// line 211 with resources 2101 and 2102, and the allocation rows of both indents.
        /// </summary>
        static void TwoIndents()
        {
            // Each fixture indent is its own combination (COMBINEINDENTID equal to INDENTID).
            // FourIndents later adds indent 23, which points at 21.
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, COMBINEINDENTID, REFERENCEDATE, EXPECTEDFIRSTDELIVERYDATE, EXPECTEDCOMPLETIONDATE, RECEIVEDON, CREATEDON, MODIFIEDON) VALUES "
                + "(21, 1101, 1, 1102, '2026-05-04', 'WO/00021', 21, '2026-05-04', '2026-05-04', '2026-05-04', '2026-05-04', '2026-05-04', '2026-05-04'), (22, 1101, 1, 1102, '2026-05-05', 'WO/00022', 22, '2026-05-05', '2026-05-05', '2026-05-05', '2026-05-05', '2026-05-05', '2026-05-05')");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, PLANNEDQUANTITY, RELEASEDATE) VALUES (211, 21, 1, 1111, 1114, 20, '2026-05-04'), (221, 22, 1, 1111, 1114, 5, '2026-05-05')");
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, SLNO, ITEMID, SKUID, UOMID, FINALQUANTITY) VALUES (2111, 211, 1, 1112, 1114, 1115, 30), (2112, 211, 2, 1113, 1114, 1115, 160), (2211, 221, 1, 1112, 1114, 1115, 8), (2212, 221, 2, 1113, 1114, 1115, 40)");
            // Times are minutes after midnight: 540 is 09:00 and 635 is 10:35, so 2101 lasts 635 -
            // 540 = 95 minutes. 2102 runs from 0 to 60, which is 00:00 to 01:00.
            TestDatabase.Execute("INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID, SLNO, PLANDURATION, PLANSTARTTIME, PLANENDTIME, PLANNEDQUANTITY, PLANSTARTDATE, PLANENDDATE) VALUES (2101, 211, 1, 95, 540, 635, 20, '2026-05-04', '2026-05-04'), (2102, 211, 2, 60, 0, 60, 20, '2026-05-04', '2026-05-04')");
            // Allocations 31 and 32 (type 0) sit on the first material of each indent with its
            // full final quantity, 30 and 8. Later tests record a drawing by adding a row whose
            // ALLOTEDALLOCATIONID is 31.
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES (31, 1101, -1899997569, 21, -1899997494, 2111, 0, 30), (32, 1101, -1899997569, 22, -1899997494, 2211, 0, 8)");
        }

        /// <summary>
        /// Indent 22 and its allocation 32 share the tables with indent 21, so the test shows that
        /// Delete limits itself to the one indent.
        /// </summary>
        [Fact]
        public void DeleteRemovesTheIndentItsLinesAndItsAllocationsOnly()
        {
            TwoIndents();
            // Resources are cleared first, so this test only checks indents, lines, materials and
            // allocations.
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE");

            // Delete returns a boxed bool, which is unboxed here.
            bool deleted = (bool)Program.Run("IndentBLL", "Delete", new[] { "21" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "22" }, TestDatabase.Rows("SELECT INDENTID FROM TINDENT"));
            Assert.Equal(new[] { "221" }, TestDatabase.Rows("SELECT INDENTDETAILID FROM TINDENTDETAIL"));
            Assert.Equal(new[] { "2211", "2212" }, TestDatabase.Rows("SELECT INDENTMATERIALID FROM TINDENTMATERIAL ORDER BY 1"));
            // Allocation 32 belongs to indent 22 and must survive; allocation 31 of indent 21 must
            // go.
            Assert.Equal(new[] { "32" }, TestDatabase.Rows("SELECT ALLOCATIONID FROM TALLOCATION"));
        }

        [Fact]
        public void DeleteRefusesAnIndentALaterDocumentDrawsOn()
        {
            TwoIndents();
            // Row 33 sits on indent 21 as header 21, with type 1 and -5. Row 34 belongs to another
            // header, 99, and points at row 33 through ALLOTEDALLOCATIONID: a later document
            // drawing on this indent.
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, ALLOCATIONTYPE, QUANTITY) VALUES (33, 1101, -1899997569, 21, 1, -5)");
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERID, ALLOCATIONTYPE, QUANTITY) VALUES (34, 33, 1101, 99, 1, -5)");

            // Program.Run calls the method by reflection, so the BLL's exception arrives wrapped
            // in a TargetInvocationException, and its message is read from InnerException.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("IndentBLL", "Delete", new[] { "21" }, TestDatabase.Login()));

            Assert.Equal("This Indent is Already Used..", thrown.InnerException.Message);
            // The refusal happens before anything is removed, so both indents are still stored.
            Assert.Equal(new[] { "21", "22" }, TestDatabase.Rows("SELECT INDENTID FROM TINDENT ORDER BY 1"));
        }

        /// <summary>
        /// DeleteIndentMaterial takes a material id, not a line id. The line's other material,
        /// 2111, and both of indent 22's materials must remain.
        /// </summary>
        [Fact]
        public void DeleteIndentMaterialRemovesThatMaterialOnly()
        {
            TwoIndents();

            bool deleted = (bool)Program.Run("IndentBLL", "DeleteIndentMaterial", new[] { "2112" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2111", "2211", "2212" }, TestDatabase.Rows("SELECT INDENTMATERIALID FROM TINDENTMATERIAL ORDER BY 1"));
        }

        [Fact]
        public void DeleteIndentResourceRemovesThatResourceOnly()
        {
            TwoIndents();

            bool deleted = (bool)Program.Run("IndentBLL", "DeleteIndentResource", new[] { "2101" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2102" }, TestDatabase.Rows("SELECT INDENTRESOURCEID FROM TINDENTRESOURCE"));
        }

        [Fact]
        public void DeleteIndentResourceDetailsRemovesTheResourcesOfTheLine()
        {
            TwoIndents();
            TestDatabase.Execute("INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID, SLNO) VALUES (2201, 221, 1)");

            // DeleteIndentResourceDetails takes a line id and removes every resource of that line,
            // here both 2101 and 2102.
            bool deleted = (bool)Program.Run("IndentBLL", "DeleteIndentResourceDetails", new[] { "211" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2201" }, TestDatabase.Rows("SELECT INDENTRESOURCEID FROM TINDENTRESOURCE"));
        }

        [Fact]
        public void GetIndentResourceGivesTheResourcesOfTheLineWithTheirTimes()
        {
            TwoIndents();

            // GetIndentResource takes the line id 211 and returns JSON with the times turned from
            // minutes into hh:mm text.
            string json = (string)Program.Run("IndentBLL", "GetIndentResource", new[] { "211" }, TestDatabase.Login());

            List<IndentResourceDTO> resources = JsonConvert.DeserializeObject<List<IndentResourceDTO>>(json);
            // Worked from TwoIndents: a duration of 95 becomes 01:35, a start of 540 becomes 09:00
            // and an end of 635 becomes 10:35. For 2102, 60 becomes 01:00, 0 becomes 00:00 and 60
            // becomes 01:00.
            Assert.Equal(new[] { "2101 01:35 09:00 10:35", "2102 01:00 00:00 01:00" }, resources.OrderBy(r => r.IndentResourceId).Select(r => r.IndentResourceId + " " + r.IndentResourceCalPlanDuration + " " + r.IndentResourceCalPlanStartTime + " " + r.IndentResourceCalPlanEndTime));
        }

        [Fact]
        public void GetGivesTheIndentWithItsMaterialsResourcesRoutingStepAndAmendmentFloor()
        {
            TwoIndents();
            // The step and category rows are removed by id before they are inserted, because the
            // constructor does not clear these tables.
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID = 301");
            TestDatabase.Execute("DELETE FROM MCODEDEFINE WHERE CODEDEFINEID = 1116");
            // Routing step 301 carries parameter set 5, lot type 6, batch type 1 and net weight
            // 2.5. Get copies these onto any line that uses the step.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, SLNO, PARAMETERSETID, LOTTYPEID, BATCHTYPE, PACKDETAILSREQUIRED, NETWEIGHT) VALUES (301, 1, 5, 6, 1, 1, 2.5)");
            TestDatabase.Execute("INSERT INTO MCODEDEFINE (CODEDEFINEID, CATEGORYCODE, CATEGORYNAME) VALUES (1116, 'GARMENT', 'Garments')");
            TestDatabase.Execute("UPDATE MITEM SET CODECATEGORYID = 1116 WHERE ITEMID = 1111");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET ROUTINGDETAILID = 301");
            // Row 35 draws 12 from allocation 31 through ALLOTEDALLOCATIONID. The update below
            // makes 31 point at itself.
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERID, ALLOCATIONTYPE, QUANTITY) VALUES (35, 31, 1102, 40, 1, -12)");
            TestDatabase.Execute("UPDATE TALLOCATION SET ALLOTEDALLOCATIONID = 31 WHERE ALLOCATIONID = 31");

            // The expected amendment fields are IsGridDeleteRequiredDuringAmendment 1 and
            // MinimumAmendmentQuantity 8.
            string json = (string)Program.Run("IndentBLL", "Get", new[] { "21" }, TestDatabase.Login());

            IndentDTO indent = JsonConvert.DeserializeObject<IndentDTO>(json);
            Assert.Equal("WO/00021 1101 1", indent.IndentIndentNumber + " " + indent.BizTransactionTypeId + " " + indent.IndentDetailArray.Count);
            IndentDetailDTO line = indent.IndentDetailArray[0];
            // The line shows the step's parameter set 5, lot type 6 and batch type 1. SKUNetWeight
            // is the step's NETWEIGHT 2.5.
            Assert.Equal("211 SHIRT 20 5 6 1 2.5 GARMENT", line.IndentDetailId + " " + line.ItemCode + " " + line.IndentDetailPlannedQuantity + " " + line.RoutingDetailParameterSetId + " " + line.RoutingDetailLotTypeId + " " + line.RoutingDetailBatchType + " " + line.SKUNetWeight + " " + line.ItemCodeDefineCode);
            // Materials come back in stored order with unit code NOS from MUOM, and quantities are
            // the final quantities 30 and 160.
            Assert.Equal(new[] { "CLOTH 30 NOS", "BUTTON 160 NOS" }, line.IndentMaterialArray.Select(m => m.ItemCode + " " + m.IndentMaterialFinalQuantity + " " + m.UOMCode));
            // Resources travel inside the line with their durations already turned into hh:mm
            // text.
            Assert.Equal(new[] { "2101 01:35", "2102 01:00" }, line.IndentResourceArray.OrderBy(r => r.IndentResourceId).Select(r => r.IndentResourceId + " " + r.IndentResourceCalPlanDuration));
            Assert.Equal("1 8", indent.IsGridDeleteRequiredDuringAmendment + " " + indent.MinimumAmendmentQuantity);
        }

        [Fact]
        public void GetSelectListIndentReferenceNumberGivesEachReferenceOnce()
        {
            TwoIndents();
            // Indent 23 shares the reference date of indent 21; the update below also gives it the
            // same reference number.
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, COMBINEINDENTID, REFERENCEDATE) VALUES (23, 1101, 1, 1102, '2026-05-06', 'WO/00023', 23, '2026-05-04')");
            // 21 and 23 get SO-7 and 22 gets an empty reference, so the list must show SO-7 once
            // and leave 22 out.
            TestDatabase.Execute("UPDATE TINDENT SET REFERENCENUMBER = CASE INDENTID WHEN 22 THEN '' ELSE 'SO-7' END");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, COMBINEINDENTID, REFERENCENUMBER, REFERENCEDATE) VALUES (24, 1101, 1, 1102, '2026-05-06', 'WO/00024', 24, 'SO-9', '2026-05-06')");

            // "{}" is an empty criteria object, so every stored indent is considered.
            string json = (string)Program.Run("IndentBLL", "GetSelectListIndentReferenceNumber", new[] { "{}" }, TestDatabase.Login());

            List<IndentRefNumberPicklistDTO> references = JsonConvert.DeserializeObject<List<IndentRefNumberPicklistDTO>>(json);
            // The result is sorted here before comparing, so the order the method returns does not
            // matter. SO-9 comes from indent 24 with its own date.
            Assert.Equal(new[] { "SO-7 2026-05-04", "SO-9 2026-05-06" }, references.Select(r => r.ReferenceNumber + " " + r.ReferenceDate.ToString("yyyy-MM-dd")).OrderBy(r => r));
        }

        [Fact]
        public void GetRoutingIndentGivesNothingForARoutingNoWorkOrderUses()
        {
            TwoIndents();
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID IN (1107, 1108)");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ROUTINGNAME) VALUES (1107, 'R-CUT', 'Cutting'), (1108, 'R-SEW', 'Sewing')");
            // Every line now uses routing 1107, and routing 1108 is used by none.
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET ROUTINGID = 1107");

            string json = (string)Program.Run("IndentBLL", "GetRoutingIndent", new[] { "1108" }, TestDatabase.Login());

            // An unused routing gives an empty JSON array rather than an error.
            Assert.Equal("[]", json);
        }

        [Fact]
        public void GetRoutingIndentRefusesARoutingAWorkOrderUses()
        {
            TwoIndents();
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 1107");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ROUTINGNAME) VALUES (1107, 'R-CUT', 'Cutting')");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET ROUTINGID = 1107 WHERE INDENTDETAILID = 221");

            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("IndentBLL", "GetRoutingIndent", new[] { "1107" }, TestDatabase.Login()));

            // The message is built from the routing name and the work-order number, with no space
            // between Cutting and "is".
            Assert.Equal("This RoutingCuttingis Already Used for the WorkOrderNo: WO/00022", thrown.InnerException.Message);
        }

        /// <summary>
        /// Same shape as the criteria used by the ECR tests: one section, one EqualTo attribute.
        /// Both values are pasted in unescaped, so they must not contain quotes or backslashes.
        /// </summary>
        static string Criteria(string FieldName, string FieldValue)
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"" + FieldName + "\",\"FieldValue\":\"" + FieldValue + "\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        /// <summary>
        /// The two indents active (status 1) and a third, 23, combined with 21 (a line 231 of 7 shirts),
        /// and a closed one, 24 (a line 241 of 9 shirts).
        /// </summary>
        static void FourIndents()
        {
            TwoIndents();
            // Indent 23 joins the combination of 21 through COMBINEINDENTID 21 and is active
            // (status 1). Indent 24 is its own combination with status 0, so the active-only
            // methods must leave it out.
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, INDENTDATE, INDENTNUMBER, COMBINEINDENTID, REFERENCEDATE, STATUS) VALUES (23, 1101, 1, 1102, '2026-05-06', 'WO/00023', 21, '2026-05-06', 1), (24, 1101, 1, 1102, '2026-05-06', 'WO/00024', 24, '2026-05-06', 0)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, PLANNEDQUANTITY, RELEASEDATE, RELEASESTATUS) VALUES (231, 23, 1, 1111, 1114, 7, '2026-05-06', 1), (241, 24, 1, 1111, 1114, 9, '2026-05-06', 1)");
            TestDatabase.Execute("UPDATE TINDENT SET STATUS = 1 WHERE INDENTID IN (21, 22)");
            // Every line, including the new 231 and 241, gets release status 1, so only the indent
            // status tells 24 apart.
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET RELEASESTATUS = 1");
        }

        [Fact]
        public void GetSelectListIndentGivesTheIndentsOfTheCriteriaWithTheirCombinedIndent()
        {
            FourIndents();

            // The filter finds indent 23 by number, and the result carries its combination, 21, as
            // CombineIndentId.
            string json = (string)Program.Run("IndentBLL", "GetSelectListIndent", new[] { "0", "10", Criteria("IndentNumber", "WO/00023") }, TestDatabase.Login());

            List<IndentPicklistDTO> indents = JsonConvert.DeserializeObject<List<IndentPicklistDTO>>(json);
            Assert.Equal(new[] { "23 WO/00023 21" }, indents.Select(i => i.Id + " " + i.IndentNumber + " " + i.CombineIndentId));
        }

        [Fact]
        public void GetSelectListForProcurementGivesTheActiveIndentsWithTheirItems()
        {
            FourIndents();

            // With no criteria, the three active indents come back with the item code of their
            // lines, and closed indent 24 is left out. The list is sorted before comparing.
            string json = (string)Program.Run("IndentBLL", "GetSelectListForProcurement", new[] { "{}" }, TestDatabase.Login());

            List<IndentPicklistDTO> indents = JsonConvert.DeserializeObject<List<IndentPicklistDTO>>(json);
            Assert.Equal(new[] { "21 WO/00021 SHIRT", "22 WO/00022 SHIRT", "23 WO/00023 SHIRT" }, indents.Select(i => i.Id + " " + i.IndentNumber + " " + i.ItemCode).OrderBy(i => i));
        }

        [Fact]
        public void GetSelectListForProcurementKeepsASizingIndentWhoseMaterialsAreEachStillShort()
        {
            TwoIndents();
            TestDatabase.Execute("DELETE FROM TSIZINGPRODUCTION WHERE SIZINGPRODUCTIONID = 1159 OR INDENTDETAILID IN (211, 221)");
            // Both sizing indents (class -1499999987); line 211's two materials each ask 30, and 20 were sized.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET BIZTRANSACTIONCLASSID = -1499999987 WHERE BIZTRANSACTIONTYPEID = 1101");
            // Every indent is made active so that only the sizing condition decides what comes
            // back.
            TestDatabase.Execute("UPDATE TINDENT SET STATUS = 1");
            TestDatabase.Execute("UPDATE TINDENTMATERIAL SET FINALQUANTITY = 30 WHERE INDENTMATERIALID IN (2111, 2112)");
            TestDatabase.Execute("UPDATE TINDENTMATERIAL SET NETQUANTITY = FINALQUANTITY");
            TestDatabase.Execute("INSERT INTO TSIZINGPRODUCTION (SIZINGPRODUCTIONID, INDENTDETAILID, OUTPUTQTY, SIZEDWEIGHT) VALUES (1159, 211, 20, 20)");
            try
            {
                // The SizingProductionCondition criterion set to 1 turns on the sizing check.
                string json = (string)Program.Run("IndentBLL", "GetSelectListForProcurement", new[] { Criteria("SizingProductionCondition", "1") }, TestDatabase.Login());

                List<IndentPicklistDTO> indents = JsonConvert.DeserializeObject<List<IndentPicklistDTO>>(json);
                Assert.Equal(new[] { "21 WO/00021", "22 WO/00022" }, indents.Select(i => i.Id + " " + i.IndentNumber).OrderBy(i => i));
            }
            finally
            {
                // The constructor does not clear TSIZINGPRODUCTION, so the sizing row is removed
                // here even when the assertion fails.
                TestDatabase.Execute("DELETE FROM TSIZINGPRODUCTION WHERE SIZINGPRODUCTIONID = 1159");
            }
        }

        [Fact]
        public void GeneratedWorkOrderGivesThePlannedQuantityOfTheActiveIndentsPerSKU()
        {
            FourIndents();

            // The planned quantities of the lines of active indents are summed per SKU.
            string json = (string)Program.Run("IndentBLL", "GeneratedWorkOrder", new[] { "{}" }, TestDatabase.Login());

            List<WorkOrderGeneratedDTO> totals = JsonConvert.DeserializeObject<List<WorkOrderGeneratedDTO>>(json);
            Assert.Equal(new[] { "1114 32" }, totals.Select(t => t.SKUId + " " + t.PlannedQuantity));
        }

        [Fact]
        public void MultiProcessPicklistGivesTheFirstActiveIndentOfEachCombination()
        {
            FourIndents();

            // Indents 21 and 23 share combination 21, so that combination gives one row, its first
            // indent 21. Indent 22 forms its own combination, and closed 24 is absent.
            string json = (string)Program.Run("IndentBLL", "MultiProcessPicklist", new[] { "{}" }, TestDatabase.Login());

            List<MultiProcessPicklistDTO> indents = JsonConvert.DeserializeObject<List<MultiProcessPicklistDTO>>(json);
            Assert.Equal(new[] { "21 WO/00021 21", "22 WO/00022 22" }, indents.Select(i => i.IndentId + " " + i.IndentNumber + " " + i.CombineIndentId).OrderBy(i => i));
        }

        [Fact]
        public void MultiProcessNewPicklistGivesEveryActiveIndentOfTheCriteria()
        {
            FourIndents();

            // Unlike MultiProcessPicklist, this keeps every active indent that matches the
            // criteria. Indent 23 appears itself, carrying its combination 21.
            string json = (string)Program.Run("IndentBLL", "MultiProcessNewPicklist", new[] { Criteria("IndentNumber", "WO/00023") }, TestDatabase.Login());

            List<MultiProcessPicklistDTO> indents = JsonConvert.DeserializeObject<List<MultiProcessPicklistDTO>>(json);
            Assert.Equal(new[] { "23 WO/00023 21" }, indents.Select(i => i.IndentId + " " + i.IndentNumber + " " + i.CombineIndentId));
        }

        [Fact]
        public void CloseWorkOrderClosesTheLinesOfEveryIndentOfTheCombination()
        {
            FourIndents();

            bool closed = (bool)Program.Run("IndentBLL", "CloseWorkOrder", new[] { "23" }, TestDatabase.Login());

            Assert.True(closed);
            Assert.Equal(new[] { "211 5", "221 1", "231 5", "241 1" }, TestDatabase.Rows("SELECT INDENTDETAILID, RELEASESTATUS FROM TINDENTDETAIL ORDER BY 1"));
        }

        /// <summary>
        /// The posted figures of lines 211 (20 planned, 5 produced, 2 received) and 221 (5 planned, all produced).
        /// </summary>
        static void PostedLines()
        {
            // Posted rows are deleted by line id first, because the constructor does not clear
            // TPOSTEDINDENTDETAIL.
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (211, 221)");
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, COMBINEINDENTID, INDENTNUMBER, RELEASESTATUS, ITEMID, SKUID, ROUTINGDETAILSLNO, PLANNED, PRODUCED, GOODQUANTITY, MMRECEIVED) VALUES "
                + "(211, 21, 21, 'WO/00021', 3, 1111, 1114, 1, 20, 5, 5, 2), (221, 22, 22, 'WO/00022', 3, 1111, 1114, 1, 5, 5, 5, 0)");
        }

        [Fact]
        public void GetPostedIndentDetailReportGivesThePostedFiguresOfTheWorkOrderLines()
        {
            TwoIndents();
            PostedLines();

            string json = (string)Program.Run("IndentBLL", "GetPostedIndentDetailReport", new[] { "0", "10", Criteria("IndentId", "21") }, TestDatabase.Login());

            List<PostedIndentDetailReportDTO> lines = JsonConvert.DeserializeObject<List<PostedIndentDetailReportDTO>>(json);
            // Release status 3 comes back named "Released", and the planned, produced and received
            // figures are the posted ones, not the plan in TINDENTDETAIL.
            Assert.Equal(new[] { "WO/00021 SHIRT 20 5 2 Released" }, lines.Select(l => l.IndentNumber + " " + l.ItemCode + " " + (double)l.PlannedQty + " " + (double)l.ProducedQty + " " + (double)l.MMReceived + " " + l.ReleaseStatusName));
        }

        [Fact]
        public void GetWorkOrderNoForMMGivesTheUnreleasedLinesOfTheWorkOrdersOfTheUnitAndPeriod()
        {
            TwoIndents();
            // The master rows are cleared by id before inserting, because the constructor leaves
            // these tables alone.
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1105");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 1106");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 1108");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 1109");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1105, 'CUT', 'Cutting')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (1106, 'WC1', 'Cutting floor')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1108, 'E8', 'Ravi')");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME) VALUES (1109, 'WO/00021')");
            // Both work orders in the login's unit and period; line 221 is already released (status 3).
            TestDatabase.Execute("UPDATE TINDENT SET PERIODID = 1, NATURE = 1, PROCESSID = 1105, WORKCENTERID = 1106, RECEIVEDBYID = 1108");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET ALLOCATIONID = 1109, RELEASESTATUS = CASE INDENTDETAILID WHEN 221 THEN 3 ELSE 0 END");

            string json = (string)Program.Run("IndentBLL", "GetWorkOrderNoForMM", new[] { "0", "10", Criteria("IndentNumber", "WO/0002") }, TestDatabase.Login());

            List<WorkOrderLoadDocumentDTO> orders = JsonConvert.DeserializeObject<List<WorkOrderLoadDocumentDTO>>(json);
            Assert.Equal(new[] { "21 WO/00021 In House Production Standard 20 Cutting Cutting floor Ravi WO/00021" }, orders.Select(o => o.Id + " " + o.IndentNumber + " " + o.Nature + " " + o.ItSKUName + " " + (double)o.Quantity + " " + o.ProcessName + " " + o.WorkCenterName + " " + o.EmployeeName + " " + o.AllocationName));
        }

        [Fact]
        public void GetIndentResourceDetailsGivesTheResourcesOfTheWorkOrderLinesWithTheirMachineWorkerAndOrder()
        {
            TwoIndents();
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 1121");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 1122");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 1123");
            TestDatabase.Execute("DELETE FROM MRESOURCE WHERE RESOURCEID = 1124");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 11251");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1125");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 1126");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1127");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (1121, 'LAB', 'Labour')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (1122, 'M1', 'Machine one')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1123, 'E3', 'Asha')");
            TestDatabase.Execute("INSERT INTO MRESOURCE (RESOURCEID, RESOURCECODE, RESOURCENAME) VALUES (1124, 'TAILOR', 'Tailor')");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME) VALUES (1126, 'ORD-1')");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1127, 'STITCH', 'Stitching')");
            // Order head 1125 carries allocation 1126 (ORD-1). Through its detail 11251 that
            // allocation becomes the resource row's AllocationName.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, ALLOCATIONID) VALUES (1125, 'SO/00025', 1126)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO) VALUES (11251, 1125, 1)");
            // Line 211 comes from order line 11251; only its resource 2101 has its type, machine, worker and resource.
            TestDatabase.Execute("UPDATE TINDENT SET PROCESSID = 1127 WHERE INDENTID = 21");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET MMDETAILDOCUMENTDETAILID = 11251 WHERE INDENTDETAILID = 211");
            // Only resource 2101 is given a type, machine, employee and resource. 2102 keeps none
            // of these, and the report must leave it out.
            TestDatabase.Execute("UPDATE TINDENTRESOURCE SET RESOURCETYPEID = 1121, MACHINEID = 1122, EMPLOYEEID = 1123, RESOURCEID = 1124 WHERE INDENTRESOURCEID = 2101");

            // With no criteria every resource is a candidate. The single expected row shows that
            // 2102 is dropped.
            string json = (string)Program.Run("IndentBLL", "GetIndentResourceDetails", new[] { "{}" }, TestDatabase.Login());

            List<IndentResourceReportDTO> resources = JsonConvert.DeserializeObject<List<IndentResourceReportDTO>>(json);
            // The plan duration comes back as raw minutes, 95, and not as hh:mm text as in
            // GetIndentResource.
            Assert.Equal(new[] { "2101 WO/00021 Labour Machine one Asha Tailor Stitching SHIRT ORD-1 95" }, resources.Select(r => r.IndentResourceId + " " + r.IndentNumber + " " + r.ResourceTypeName + " " + r.MachineName + " " + r.EmployeeName + " " + r.ResourceName + " " + r.ProcessName + " " + r.ItemCode + " " + r.AllocationName + " " + r.IndentResourcePlanDuration));
        }

        [Fact]
        public void WorkOrderSettlementGivesWhatIsStillPendingOnEachMaterialOfTheWorkOrder()
        {
            TwoIndents();
            // Work order 21 in the login's period; a later document took 12 of material 2111's 30
            // (its linked row 37); material 2112's own allocation 38 is untouched.
            TestDatabase.Execute("UPDATE TINDENT SET PERIODID = 1 WHERE INDENTID = 21");
            // Row 37 draws 12 from allocation 31 of material 2111 (30). Row 38 is material 2112's
            // own allocation, pointing at itself with 160 and nothing drawn from it.
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES "
                + "(37, 31, 1101, -1899997952, 99, -1899997854, 991, 1, -12), (38, 38, 1101, -1899997569, 21, -1899997494, 2112, 0, 160)");

            // WorkOrderSettlement takes the work-order id and keeps to the login's period, which
            // is why indent 21 was moved to period 1.
            string json = (string)Program.Run("IndentBLL", "WorkOrderSettlement", new[] { "21" }, TestDatabase.Login());

            List<WorkOrderSettlementDTO> lines = JsonConvert.DeserializeObject<List<WorkOrderSettlementDTO>>(json);
            // Worked: cloth 30 - 12 = 18 pending, and buttons 160 - 0 = 160 pending. Sorting by
            // AllotedObjectId fixes the order before comparing.
            Assert.Equal(new[] { "WO/00021 CLOTH 2111 30 18", "WO/00021 BUTTON 2112 160 160" }, lines.OrderBy(l => l.AllotedObjectId).Select(l => l.WorkOrderNumber + " " + l.ItemCode + " " + l.AllotedObjectId + " " + (double)l.Quantity + " " + (double)l.PendingQuantity));
        }

        [Fact]
        public void WorkOrderSettlementListsTheMaterialsOfThatWorkOrderOnceWhenOthersShareItsUnitAndPeriod()
        {
            TwoIndents();
            // Work orders 21 and 22 both in the login's unit and period; 21's material 2111 has its allocation 31.
            TestDatabase.Execute("UPDATE TINDENT SET PERIODID = 1");

            // Both work orders now share the login's unit and period, so the result must still
            // keep to work order 21.
            string json = (string)Program.Run("IndentBLL", "WorkOrderSettlement", new[] { "21" }, TestDatabase.Login());

            List<WorkOrderSettlementDTO> lines = JsonConvert.DeserializeObject<List<WorkOrderSettlementDTO>>(json);
            // Only material 2111 has an allocation row, 31, and it comes back once, with nothing
            // drawn: 30 required and 30 pending. Material 2112 has no allocation here and is
            // absent.
            Assert.Equal(new[] { "WO/00021 CLOTH 2111 30 30" }, lines.Select(l => l.WorkOrderNumber + " " + l.ItemCode + " " + l.AllotedObjectId + " " + (double)l.Quantity + " " + (double)l.PendingQuantity));
        }

        [Fact]
        public void GetWorkOrderShortageNewReportGivesTheIssuedAndPendingQuantityOfEachInputOfTheOpenWorkOrders()
        {
            TwoIndents();
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1105");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 1106");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1105, 'CUT', 'Cutting')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (1106, 'WC1', 'Cutting floor')");
            // Both work orders are made open (status 1) with process 1105 and work centre 1106, so
            // the process name appears on every row.
            TestDatabase.Execute("UPDATE TINDENT SET STATUS = 1, PROCESSID = 1105, WORKCENTERID = 1106");
            // 12 of material 2111's 30 issued (linked row 37); the buttons have no allocation, so
            // the report counts all of them issued.
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES (37, 31, 1101, -1899997952, 99, -1899997854, 991, 1, -12)");

            // The first two arguments are -1 and the criteria is empty, so every open work order
            // is listed.
            string json = (string)Program.Run("IndentBLL", "GetWorkOrderShortageNewReport", new[] { "-1", "-1", "{}" }, TestDatabase.Login());

            List<WorkOrderShortageNewReportDTO> lines = JsonConvert.DeserializeObject<List<WorkOrderShortageNewReportDTO>>(json);
            // Worked: WO/00021 cloth is 30 required, 12 issued, 18 pending, and WO/00022 cloth is
            // 8 required, 0 issued, 8 pending. Buttons have no allocation and count as fully
            // issued, so their pending is 0. The expected order is compared as returned.
            Assert.Equal(new[] { "WO/00021 SHIRT CLOTH 30 12 18 Cutting", "WO/00022 SHIRT CLOTH 8 0 8 Cutting", "WO/00021 SHIRT BUTTON 160 160 0 Cutting", "WO/00022 SHIRT BUTTON 40 40 0 Cutting" },
                lines.Select(l => l.WorkOrderNumber + " " + l.OutputItemCode + " " + l.ItemCode + " " + (double)l.RequiredQuantity + " " + (double)l.IssuedQuantity + " " + (double)l.PendingQuantity + " " + l.ProcessName));
        }

        [Fact]
        public void SettingLimitForWorkorderGenerationCountsTheUnfinishedWorkOrdersOfEachItem()
        {
            TwoIndents();
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1103");
            // Type 1103 is created with class -1399999916, and the allocations below are filed
            // under it.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1103, 'JW', 'Job work order', -1399999916, 1, 1102)");
            // The lines' own allocations under a job-work order type; line 221 is completed (4).
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, ALLOCATIONNATURE, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES "
                + "(35, 35, 1103, 1, -1899997569, 21, -1899997529, 211, 0, 20), (36, 36, 1103, 1, -1899997569, 22, -1899997529, 221, 0, 5)");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET RELEASESTATUS = CASE INDENTDETAILID WHEN 221 THEN 4 ELSE 1 END");

            // With no criteria, unfinished work orders are counted per item and SKU.
            string json = (string)Program.Run("IndentBLL", "SettingLimitForWorkorderGeneration", new[] { "{}" }, TestDatabase.Login());

            List<LimitWorkorderGenerationDTO> items = JsonConvert.DeserializeObject<List<LimitWorkorderGenerationDTO>>(json);
            Assert.Equal(new[] { "1111 1114 1" }, items.Select(i => i.ItemId + " " + i.SKUId + " " + i.NoOfWorkorders));
        }

        /// <summary>
        /// Indents 21 and 22 as yarn procurements (class -1499999997); line 211 makes fabric 1131
        /// (DENIM) for order line 11341, its materials in colour Blue and count 40s, sewn by process 1105.
        /// </summary>
        static void FabricIndent()
        {
            TwoIndents();
            // Fabrics, the fabric item, colour, count, order rows, process and work centre are all
            // deleted by id before inserting, because the constructor does not clear these tables.
            TestDatabase.Execute("DELETE FROM MFABRIC WHERE FABRICID IN (1131, 1142)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1131");
            TestDatabase.Execute("DELETE FROM MCOLOR WHERE COLORID = 1132");
            TestDatabase.Execute("DELETE FROM MCOUNT WHERE COUNTID = 1133");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 11341");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1134");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1105");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 1106");
            // Denim has 2400 total ends, which the reports show as TotalEnds. Lawn is used by no
            // line, and GetSelectListForFabric must leave it out.
            TestDatabase.Execute("INSERT INTO MFABRIC (FABRICID, FABRICNAME, TOTALENDS) VALUES (1131, 'Denim', 2400), (1142, 'Lawn', 0)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1131, 'DENIM', 'Denim')");
            TestDatabase.Execute("INSERT INTO MCOLOR (COLORID, COLORCODE, COLORNAME) VALUES (1132, 'BLU', 'Blue')");
            TestDatabase.Execute("INSERT INTO MCOUNT (COUNTID, COUNTCODE, COUNTNAME) VALUES (1133, '40S', '40s')");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1105, 'CUT', 'Cutting')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (1106, 'WC1', 'Cutting floor')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE) VALUES (1134, 'SO/00034', '2026-05-01')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, PLANDELIVERYDATE) VALUES (11341, 1134, 1, 1131, '2026-05-20')");
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET BIZTRANSACTIONCLASSID = -1499999997 WHERE BIZTRANSACTIONTYPEID = 1101");
            // SKU 1114 is given colour and count, so every material and line on that SKU reports
            // colour Blue.
            TestDatabase.Execute("UPDATE MSKU SET COLORID = 1132, COUNTID = 1133 WHERE SKUID = 1114");
            TestDatabase.Execute("UPDATE TINDENT SET WORKCENTERID = 1106");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET ITEMID = 1131, MMDETAILDOCUMENTDETAILID = 11341 WHERE INDENTDETAILID = 211");
            // Every material of both indents is processed by 1105, which the reports show as the
            // process name Cutting.
            TestDatabase.Execute("UPDATE TINDENTMATERIAL SET PROCESSID = 1105");
        }

        [Fact]
        public void GetSelectListForFabricGivesTheFabricsOrderLinesAsk()
        {
            FabricIndent();

            // With no criteria, the list gives the fabrics that order lines ask for.
            string json = (string)Program.Run("IndentBLL", "GetSelectListForFabric", new[] { "{}" }, TestDatabase.Login());

            List<TalraVia.DTO.Fabric.FabricPicklistDTO> fabrics = JsonConvert.DeserializeObject<List<TalraVia.DTO.Fabric.FabricPicklistDTO>>(json);
            // Other tests may leave fabric rows behind, so only the two fixture ids are compared.
            // Denim is listed and Lawn is not.
            Assert.Equal(new[] { "1131 Denim" }, fabrics.Where(f => f.FabricPicklistId == 1131 || f.FabricPicklistId == 1142).Select(f => f.FabricPicklistId + " " + f.FabricPicklistName));
        }

        [Fact]
        public void GetIndentReportGivesTheFabricIndentsWithTheirMaterials()
        {
            FabricIndent();

            // GetIndentReport returns the list object itself, not JSON, so the result is cast
            // directly.
            List<IndentReportDTO> indents = (List<IndentReportDTO>)Program.Run("IndentBLL", "GetIndentReport", new[] { "{}" }, TestDatabase.Login());

            Assert.Equal(new[] { "WO/00021 Denim Cutting floor 2400 0 WO/00021" }, indents.Select(i => i.IndentNumber + " " + i.ItemName + " " + i.WorkCenterName + " " + i.TotalEnds + " " + i.WorkCenterDetail.WorkCenterId + " " + i.WorkCenterDetail.WorkCenterName));
            Assert.Equal(new[] { "1 Blue 30 Cutting", "2 Blue 160 Cutting" }, indents[0].IndentReportDetail.Select(d => d.SlNo + " " + d.ColorName + " " + d.FinalQuantity + " " + d.ProcessName).OrderBy(d => d));
        }

        [Fact]
        public void GetDyerIndentReportGivesTheFabricIndentsWithTheirGroupMachineAndMaterials()
        {
            FabricIndent();
            TestDatabase.Execute("DELETE FROM TPROCESSGROUP WHERE PROCESSGROUPID = 1135");
            TestDatabase.Execute("DELETE FROM MMACHINETYPE WHERE MACHINETYPEID = 1136");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 1137");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 1138");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 1139");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1140");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1141");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUP (PROCESSGROUPID, PROCESSGROUPNUMBER, PROCESSGROUPDATE) VALUES (1135, 'PG/00035', '2026-05-01')");
            TestDatabase.Execute("INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, MACHINETYPENAME) VALUES (1136, 'LOOM', 'Loom')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (1137, 'L1', 'Loom one')");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (1138, 'BEAM-7')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1139, 'E39', 'Meena')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1141, 'DYER', 'Dyer')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1140, 'DYER-1', 'Dyer main', 1141)");
            // Both indents get the dyer's branch and the employee who received them, whose names
            // appear on the report.
            TestDatabase.Execute("UPDATE TINDENT SET PARTYBRANCHID = 1140, RECEIVEDBYID = 1139");
            // Line 211 drawn from process group 1135 and indent line 221, woven on loom 1137 from beam lot 1138.
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET PROCESSGROUPID = 1135, INDENTDETAILDOCUMENTID = 221, MACHINETYPEID = 1136, MACHINEID = 1137, BEAMLOTID = 1138 WHERE INDENTDETAILID = 211");

            // Like GetIndentReport, this returns the list object itself, not JSON.
            List<IndentReportDTO> indents = (List<IndentReportDTO>)Program.Run("IndentBLL", "GetDyerIndentReport", new[] { "{}" }, TestDatabase.Login());

            // A process group on the line makes Indentfrom "Procurement Group" and
            // ProcurementNumber the group's number. DesignName and TotalEnds come from the fabric,
            // and the machine and beam lot names come from the line.
            Assert.Equal(new[] { "WO/00021 Procurement Group PG/00035 Denim Dyer main Meena Loom one BEAM-7 2400" }, indents.Select(i => i.IndentNumber + " " + i.Indentfrom + " " + i.ProcurementNumber + " " + i.DesignName + " " + i.PartyBranchName + " " + i.ReceivedByName + " " + i.MachineName + " " + i.BeamLotNumber + " " + i.TotalEnds));
            // Materials come back as in GetIndentReport: colour Blue, final quantities 30 and 160,
            // process Cutting.
            Assert.Equal(new[] { "1 Blue 30 Cutting", "2 Blue 160 Cutting" }, indents[0].IndentReportDetail.Select(d => d.SlNo + " " + d.ColorName + " " + d.FinalQuantity + " " + d.ProcessName).OrderBy(d => d));
        }

        [Fact]
        public void GetDyerIndentReportGivesTheBeamTypeOfTheLine()
        {
            // Builds the same rows as the dyer report test above, so only the beam type differs.
            FabricIndent();
            TestDatabase.Execute("DELETE FROM TPROCESSGROUP WHERE PROCESSGROUPID = 1135");
            TestDatabase.Execute("DELETE FROM MMACHINETYPE WHERE MACHINETYPEID = 1136");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 1137");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 1138");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 1139");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1140");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUP (PROCESSGROUPID, PROCESSGROUPNUMBER, PROCESSGROUPDATE) VALUES (1135, 'PG/00035', '2026-05-01')");
            TestDatabase.Execute("INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, MACHINETYPENAME) VALUES (1136, 'LOOM', 'Loom')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (1137, 'L1', 'Loom one')");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (1138, 'BEAM-7')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1139, 'E39', 'Meena')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1140, 'DYER-1', 'Dyer main', 1141)");
            TestDatabase.Execute("UPDATE TINDENT SET PARTYBRANCHID = 1140, RECEIVEDBYID = 1139");
            // Line 211 on the lower beam (1); its indent's own beam type stays 0.
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET PROCESSGROUPID = 1135, INDENTDETAILDOCUMENTID = 221, MACHINETYPEID = 1136, MACHINEID = 1137, BEAMLOTID = 1138, INDENTBEAMTYPE = 1 WHERE INDENTDETAILID = 211");

            // BeamType is read from the line's INDENTBEAMTYPE; the value 1 set above comes back as
            // "LOWER".
            List<IndentReportDTO> indents = (List<IndentReportDTO>)Program.Run("IndentBLL", "GetDyerIndentReport", new[] { "{}" }, TestDatabase.Login());

            Assert.Equal(new[] { "WO/00021 LOWER" }, indents.Select(i => i.IndentNumber + " " + i.BeamType));
        }

        /// <summary>
        /// FabricIndent's procurement with its materials as merged rows (TYPEOFDATA 2) of lines drawn
        /// from no indent line (-1), order 1134 of party 1141 for merchandiser 1143, and process
        /// group 1135 that already takes 10 of material 2111 and 5 of 2112.
        /// </summary>
        static void ProcessGroupIndent()
        {
            FabricIndent();
            // Group detail rows are removed by group, line and material, so no earlier row adds to
            // the quantities the group has taken.
            TestDatabase.Execute("DELETE FROM TPROCESSGROUPDETAIL WHERE PROCESSGROUPID = 1135 OR INDENTDETAILID IN (211, 221) OR INDENTMATERIALID IN (2111, 2112, 2211, 2212)");
            TestDatabase.Execute("DELETE FROM TPROCESSGROUP WHERE PROCESSGROUPID = 1135");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1141");
            TestDatabase.Execute("DELETE FROM MUSER WHERE USERID = 1143");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1141, 'BUYER', 'Buyer')");
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (1143, 'ANU', 'Anu')");
            TestDatabase.Execute("UPDATE TMMHEAD SET PARTYID = 1141, MERCHANDISERID = 1143 WHERE DOCUMENTID = 1134");
            // The group's total output of 15 is the sum of its two detail rows, 10 + 5.
            TestDatabase.Execute("INSERT INTO TPROCESSGROUP (PROCESSGROUPID, PROCESSGROUPNUMBER, PROCESSGROUPDATE, TOTALGROUPOUTPUTQUANTITY) VALUES (1135, 'PG/00035', '2026-05-01', 15)");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUPDETAIL (PROCESSGROUPDETAILID, PROCESSGROUPID, SLNO, PROCESSOUTPUTQUANTITY, INDENTMATERIALID, INDENTDETAILID) VALUES (11351, 1135, 1, 10, 2111, 211), (11352, 1135, 2, 5, 2112, 211)");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET INDENTDETAILDOCUMENTID = -1");
            TestDatabase.Execute("UPDATE TINDENTMATERIAL SET TYPEOFDATA = 2");
        }

        [Fact]
        public void GetIndentForProcessGroupGivesWhatIsLeftOfEachProcurementMaterialForAGroup()
        {
            ProcessGroupIndent();

            // GetIndentForProcessGroup takes no arguments and works over every procurement
            // material.
            string json = (string)Program.Run("IndentBLL", "GetIndentForProcessGroup", new string[0], TestDatabase.Login());

            List<IndentMaterialDTO> materials = JsonConvert.DeserializeObject<List<IndentMaterialDTO>>(json);
            // Worked: 2111 has 30 - 10 = 20 left, and 2112 has 160 - 5 = 155 left. Indent 22's
            // materials are untouched, so their final and remaining quantities are equal: 8 and
            // 40.
            Assert.Equal(new[] { "2111 WO/00021 Blue 30 20", "2112 WO/00021 Blue 160 155", "2211 WO/00022 Blue 8 8", "2212 WO/00022 Blue 40 40" }, materials.OrderBy(m => m.IndentMaterialId).Select(m => m.IndentMaterialId + " " + m.IndentDetailIndentIndentNumber + " " + m.SKUColorName + " " + m.IndentMaterialFinalQuantity + " " + m.IndentMaterialTotalQuantity));
        }

        [Fact]
        public void GetIndentInHouseForProcessGroupGivesWhatIsLeftToPlanOfEachInHouseDyeingLine()
        {
            ProcessGroupIndent();
            // Both as in-house dyeing indents (class -1499999995); the group took 15 of line 211's 20.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET BIZTRANSACTIONCLASSID = -1499999995 WHERE BIZTRANSACTIONTYPEID = 1101");
            // Nature 1 makes both indents in-house, which this list needs.
            TestDatabase.Execute("UPDATE TINDENT SET NATURE = 1");

            // Like GetIndentForProcessGroup, this takes no arguments.
            string json = (string)Program.Run("IndentBLL", "GetIndentInHouseForProcessGroup", new string[0], TestDatabase.Login());

            List<IndentDetailDTO> lines = JsonConvert.DeserializeObject<List<IndentDetailDTO>>(json);
            Assert.Equal(new[] { "211 WO/00021 Blue 5", "221 WO/00022 Blue 5" }, lines.OrderBy(l => l.IndentDetailId).Select(l => l.IndentDetailId + " " + l.IndentIndentNumber + " " + l.SKUColorName + " " + l.IndentDetailPlannedQuantity));
        }

        [Fact]
        public void GetProcessGroupForDyeIndentGivesTheGroupsOutputPerItem()
        {
            ProcessGroupIndent();

            // The group id 1135 is the only argument.
            string json = (string)Program.Run("IndentBLL", "GetProcessGroupForDyeIndent", new[] { "1135" }, TestDatabase.Login());

            List<IndentMaterialDTO> outputs = JsonConvert.DeserializeObject<List<IndentMaterialDTO>>(json);
            // Each output row carries the group's total of 15 as the process-for quantity. Its own
            // share, 10 for cloth and 5 for buttons, is the required quantity, together with unit
            // name Numbers and colour Blue.
            Assert.Equal(new[] { "1135 1112 15 10 Numbers Blue", "1135 1113 15 5 Numbers Blue" }, outputs.OrderBy(o => o.ItemId).Select(o => o.ProcessGroupId + " " + o.ItemId + " " + o.IndentMaterialProcessForQty + " " + o.IndentMaterialRequiredQuantity + " " + o.UOMName + " " + o.SKUColorName));
        }

        [Fact]
        public void GetProcurementForWorkPlanGivesTheMaterialsOfTheIndentWithTheirOrder()
        {
            ProcessGroupIndent();

            string json = (string)Program.Run("IndentBLL", "GetProcurementForWorkPlan", new[] { "21" }, TestDatabase.Login());

            List<IndentMaterialDTO> materials = JsonConvert.DeserializeObject<List<IndentMaterialDTO>>(json);
            Assert.Equal(new[] { "2111 SO/00034 Denim Buyer Anu 30", "2112 SO/00034 Denim Buyer Anu 160" }, materials.OrderBy(m => m.IndentMaterialId).Select(m => m.IndentMaterialId + " " + m.IndentDetailMMDetailDocumentNumber + " " + m.IndentDetailMMDetailItemName + " " + m.IndentDetailMMDetailDocumentPartyName + " " + m.IndentDetailMMDetailDocumentMerchandiserName + " " + m.IndentMaterialTotalQuantity));
        }

        [Fact]
        public void GetIndentDetailFromMaterialForProductionPlanSKUWiseGivesEachLinesMaterialsPerSKU()
        {
            FabricIndent();

            string json = (string)Program.Run("IndentBLL", "GetIndentDetailFromMaterialForProductionPlanSKUWise", new[] { "21" }, TestDatabase.Login());

            List<IndentDetailDTO> lines = JsonConvert.DeserializeObject<List<IndentDetailDTO>>(json);
            // Both materials are on SKU 1114, so the line comes back once with 30 + 160 = 190 as
            // its planned quantity and colour Blue.
            Assert.Equal(new[] { "211 WO/00021 1114 Blue 190" }, lines.Select(l => l.IndentDetailId + " " + l.IndentIndentNumber + " " + l.SKUId + " " + l.SKUColorName + " " + l.IndentDetailPlannedQuantity));
        }

        [Fact]
        public void WorkOrderAmendementHeaderLoadGivesTheWorkOrderLinesWithTheirOrderRoutingNestingAndPlan()
        {
            ProcessGroupIndent();
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1140");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 1144");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 1145");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (211, 221)");
            // The buyer's branch, the order allocation ORD-44, routing 1145 and nesting plan 1146
            // are the names the amendment header reads.
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1140, 'BUYER-1', 'Buyer main', 1141)");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME) VALUES (1144, 'ORD-44')");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ROUTINGNAME) VALUES (1145, 'R1', 'Denim route')");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE) VALUES (1146, 'NP-46')");
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, INDENTNUMBER, PLANNED) VALUES (211, 21, 'WO/00021', 20)");
            TestDatabase.Execute("UPDATE TMMHEAD SET ALLOCATIONID = 1144 WHERE DOCUMENTID = 1134");
            TestDatabase.Execute("UPDATE TMMDETAIL SET SKUID = 1114 WHERE DOCUMENTDETAILID = 11341");
            TestDatabase.Execute("UPDATE TINDENT SET PROCESSID = 1105, PARTYBRANCHID = 1140");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET ROUTINGID = 1145, NESTINGPLANID = 1146, INDENTDETAILQUANTITY = 20 WHERE INDENTDETAILID = 211");
            try
            {
                // The work-order id 21 is the argument.
                string json = (string)Program.Run("IndentBLL", "WorkOrderAmendementHeaderLoad", new[] { "21" }, TestDatabase.Login());

                List<IndentForAmendmentHeaderDTO> lines = JsonConvert.DeserializeObject<List<IndentForAmendmentHeaderDTO>>(json);
                Assert.Equal(new[] { "WO/00021 SO/00034 DENIM Cutting Cutting floor Buyer Buyer main ORD-44 Denim route NP-46 20" }, lines.Select(l => l.INDENTNUMBER + " " + l.DOCUMENTNUMBER + " " + l.ITEMCODE + " " + l.PROCESSNAME + " " + l.WORKCENTERNAME + " " + l.PARTYNAME + " " + l.PARTYBRANCHName + " " + l.ALLOCATIONNAME + " " + l.ROUTINGNAME + " " + l.NESTINGPLANCODE + " " + (double)l.PLANNEDQUANTITY));
            }
            finally
            {
                // Another class's report lists TNESTINGPLAN without a join; leave no plan behind.
                TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            }
        }

        [Fact]
        public void WorkOrderAmendementHeaderLoadGivesEachLineOnceWithItsOwnPlannedQuantity()
        {
            ProcessGroupIndent();
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1140");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 1144");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 1145");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            // Posted row 212 is deleted too, because it is inserted below and another run may have
            // left one behind.
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (211, 212, 221)");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1140, 'BUYER-1', 'Buyer main', 1141)");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME) VALUES (1144, 'ORD-44')");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ROUTINGNAME) VALUES (1145, 'R1', 'Denim route')");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE) VALUES (1146, 'NP-46')");
            TestDatabase.Execute("UPDATE TMMHEAD SET ALLOCATIONID = 1144 WHERE DOCUMENTID = 1134");
            TestDatabase.Execute("UPDATE TMMDETAIL SET SKUID = 1114 WHERE DOCUMENTDETAILID = 11341");
            TestDatabase.Execute("UPDATE TINDENT SET PROCESSID = 1105, PARTYBRANCHID = 1140");
            // Work order 21 with two lines of order line 11341, planned 20 and 12, each posted.
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, PLANNEDQUANTITY, RELEASEDATE) VALUES (212, 21, 2, 1131, 1114, 12, '2026-05-04')");
            // Both lines of work order 21 now point at the same order line, routing and nesting
            // plan, and each has INDENTDETAILQUANTITY equal to its own planned quantity.
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET MMDETAILDOCUMENTDETAILID = 11341, ROUTINGID = 1145, NESTINGPLANID = 1146, INDENTDETAILQUANTITY = PLANNEDQUANTITY WHERE INDENTDETAILID IN (211, 212)");
            // Each line has its own posted row with its own planned figure, 20 and 12.
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, INDENTNUMBER, PLANNED) VALUES (211, 21, 'WO/00021', 20), (212, 21, 'WO/00021', 12)");
            try
            {
                // The same work order now has two lines sharing every join key except the line id.
                string json = (string)Program.Run("IndentBLL", "WorkOrderAmendementHeaderLoad", new[] { "21" }, TestDatabase.Login());

                List<IndentForAmendmentHeaderDTO> lines = JsonConvert.DeserializeObject<List<IndentForAmendmentHeaderDTO>>(json);
                // Each pair is the line's quantity and its planned quantity. "12 12" and "20 20"
                // show that each line appears once and is paired with its own posted row, not with
                // both.
                Assert.Equal(new[] { "12 12", "20 20" }, lines.Select(l => (double)l.INDENTDETAILQUANTITY + " " + (double)l.PLANNEDQUANTITY).OrderBy(l => l));
            }
            finally
            {
                // The combined-indent reports read every posted line; leave no second line behind.
                TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID = 212");
                // The nesting plan is removed here as well, for the reason given in the previous
                // test's finally block.
                TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            }
        }

        [Fact]
        public void WorkCenterWiseLoadGivesTheReleasedInHouseLinesOfTheUnitWithTheirNestingPlan()
        {
            TwoIndents();
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1105");
            // The process and nesting plan are cleared and inserted again by id, because the
            // constructor does not touch these tables.
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1105, 'CUT', 'Cutting')");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE) VALUES (1146, 'NP-46')");
            // Both in-house work orders of OU 1 on plan 1146; only line 211 is released (3).
            TestDatabase.Execute("UPDATE TINDENT SET STATUS = 1, NATURE = 1, PROCESSID = 1105");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET NESTINGPLANID = 1146, RELEASESTATUS = CASE INDENTDETAILID WHEN 211 THEN 3 ELSE 0 END");
            // The list joins the line's resources without using them: a line comes once a resource.
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID = 2102");
            try
            {
                // The first two arguments are -1 and the criteria is empty, so the login's unit
                // decides which lines are in scope.
                string json = (string)Program.Run("IndentBLL", "WorkCenterWiseLoad", new[] { "-1", "-1", "{}" }, TestDatabase.Login());

                List<TempIndentDTO> lines = JsonConvert.DeserializeObject<List<TempIndentDTO>>(json);
                Assert.Equal(new[] { "WO/00021 NP-46 SHIRT Cutting 20" }, lines.Select(l => l.IndentIndentNumber + " " + l.NestingPlanCode + " " + l.ItemCode + " " + l.ProcessName + " " + (double)l.IndentDetailPlannedQuantity));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            }
        }

        [Fact]
        public void WorkCenterWiseLoadCountKeepsToTheUsersWorkCentreAsTheListDoes()
        {
            TwoIndents();
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1105");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1105, 'CUT', 'Cutting')");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE) VALUES (1146, 'NP-46')");
            // Both in-house work orders released; only 21 is on work centre 1147, the one the user may see.
            TestDatabase.Execute("UPDATE TINDENT SET STATUS = 1, NATURE = 1, PROCESSID = 1105, WORKCENTERID = CASE INDENTID WHEN 21 THEN 1147 ELSE 1148 END");
            // Both lines are released, so only the work centre tells the two work orders apart.
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET NESTINGPLANID = 1146, RELEASESTATUS = 3");
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE WHERE INDENTRESOURCEID = 2102");
            var login = TestDatabase.Login();
            // The login's own criteria limits the user to work centre 1147, which only work order
            // 21 uses.
            login.UserCriteriaDTO = JsonConvert.DeserializeObject<Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO>("{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"WorkCenterId\",\"FieldValue\":1147}]}]}");
            try
            {
                // Without a fourth argument WorkCenterWiseLoad returns the list as JSON.
                string json = (string)Program.Run("IndentBLL", "WorkCenterWiseLoad", new[] { "-1", "-1", "{}" }, login);
                // A fourth argument of "true" makes the same call return the count of that list as
                // a string.
                string count = (string)Program.Run("IndentBLL", "WorkCenterWiseLoad", new[] { "-1", "-1", "{}", "true" }, login);

                Assert.Equal(new[] { "WO/00021" }, JsonConvert.DeserializeObject<List<TempIndentDTO>>(json).Select(l => l.IndentIndentNumber));
                // The count "1" matches the one row of the list above, so both honour the user's
                // work-centre limit.
                Assert.Equal("1", count);
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            }
        }

        [Fact]
        public void AmendmentSelectListGivesTheActiveWorkOrderLinesOfTheUnitAndPeriodWithTheirOrderAndPlan()
        {
            FabricIndent();
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            // The nesting plan gives the list its plan code. It is removed again in finally, since
            // the constructor does not clear TNESTINGPLAN.
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE) VALUES (1146, 'NP-46')");
            // Both work orders active on plan 1146; only 21 is in the login's period and has an order line.
            TestDatabase.Execute("UPDATE TINDENT SET STATUS = 1, PROCESSID = 1105, PERIODID = CASE INDENTID WHEN 21 THEN 1 ELSE 1102 END");
            // Both lines are on plan 1146, so only the period and the order line tell work order
            // 22 apart.
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET NESTINGPLANID = 1146");
            try
            {
                // The first two arguments are -1 and the criteria is empty, so every active line
                // of the login's unit and period is a candidate.
                string json = (string)Program.Run("IndentBLL", "AmendmentSelectList", new[] { "-1", "-1", "{}" }, TestDatabase.Login());

                List<IndentPicklistDTO> lines = JsonConvert.DeserializeObject<List<IndentPicklistDTO>>(json);
                // WO/00021 comes back with the plan code, its order's number SO/00034, the fabric
                // item DENIM, process Cutting and planned 20. WO/00022 is in period 1102 and is
                // left out.
                Assert.Equal(new[] { "WO/00021 NP-46 SO/00034 DENIM Cutting 20" }, lines.Select(l => l.IndentNumber + " " + l.NestingPlanCode + " " + l.DocumentNumber + " " + l.ItemCode + " " + l.ProcessName + " " + l.PlannedQuantity));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            }
        }

        [Fact]
        public void ResourceActivityGivesTheResourcesBookedOnProducedWorkOrderLinesWithTheirHours()
        {
            TwoIndents();
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 1121");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 1122");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 1123");
            TestDatabase.Execute("DELETE FROM MRESOURCE WHERE RESOURCEID = 1124");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 1126");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1127");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL WHERE PRODUCTIONDETAILID = 11281 OR INDENTDETAILID IN (211, 221)");
            TestDatabase.Execute("DELETE FROM TPRODUCTION WHERE PRODUCTIONID = 1128");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (1121, 'LAB', 'Labour')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (1122, 'M1', 'Machine one')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1123, 'E3', 'Asha')");
            TestDatabase.Execute("INSERT INTO MRESOURCE (RESOURCEID, RESOURCECODE, RESOURCENAME) VALUES (1124, 'TAILOR', 'Tailor')");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME) VALUES (1126, 'ORD-1')");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1127, 'STITCH', 'Stitching')");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE) VALUES (1128, 'PR/00028', '2026-05-06')");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, INDENTDETAILID) VALUES (11281, 1128, 211)");
            // The shirt gets a stock unit, which the join to the unit row expects.
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 1115 WHERE ITEMID = 1111");
            TestDatabase.Execute("UPDATE TINDENT SET PROCESSID = 1127");
            // Both lines get allocation 1126, which the report shows as ProjectName, and are
            // released (3), shown as "Released".
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET ALLOCATIONID = 1126, RELEASESTATUS = 3");
            // Resource 2101 (95 minutes) is booked in full; 2102 has no worker, machine or resource.
            TestDatabase.Execute("UPDATE TINDENTRESOURCE SET RESOURCETYPEID = 1121, MACHINEID = 1122, EMPLOYEEID = 1123, RESOURCEID = 1124 WHERE INDENTRESOURCEID = 2101");

            // The first two arguments are -1 and the criteria is empty, so every booked resource
            // is a candidate.
            string json = (string)Program.Run("IndentBLL", "ResourceActivity", new[] { "-1", "-1", "{}" }, TestDatabase.Login());

            List<ResourceActivityRegisterDTO> resources = JsonConvert.DeserializeObject<List<ResourceActivityRegisterDTO>>(json);
            // Only resource 2101 appears, and its 95 minutes are shown as 01:35. Resource 2102 has
            // no worker, machine or resource and is left out.
            Assert.Equal(new[] { "WO/00021 Labour Asha Machine one Tailor Stitching ORD-1 Released PR/00028 01:35" }, resources.Select(r => r.IndentNumber + " " + r.ResourceTypeName + " " + r.EmployeeName + " " + r.MachineName + " " + r.ResourceName + " " + r.ProcessName + " " + r.ProjectName + " " + r.Status + " " + r.ProductionNumber + " " + r.ProductionCalHrs));
        }

        [Fact]
        public void ResourceActivityGivesAResourceOfAnUnproducedLineWithItsHoursPastADay()
        {
            TwoIndents();
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID = 1121");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID = 1122");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 1123");
            TestDatabase.Execute("DELETE FROM MRESOURCE WHERE RESOURCEID = 1124");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 1126");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1127");
            // Every production row of the fixture lines is removed, so neither line counts as
            // produced.
            TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL WHERE PRODUCTIONDETAILID = 11281 OR INDENTDETAILID IN (211, 221)");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME) VALUES (1121, 'LAB', 'Labour')");
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME) VALUES (1122, 'M1', 'Machine one')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1123, 'E3', 'Asha')");
            TestDatabase.Execute("INSERT INTO MRESOURCE (RESOURCEID, RESOURCECODE, RESOURCENAME) VALUES (1124, 'TAILOR', 'Tailor')");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME) VALUES (1126, 'ORD-1')");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1127, 'STITCH', 'Stitching')");
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 1115 WHERE ITEMID = 1111");
            TestDatabase.Execute("UPDATE TINDENT SET PROCESSID = 1127");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET ALLOCATIONID = 1126, RELEASESTATUS = 3");
            // Line 221 (WO/00022) has no production yet; its resource 2201 is booked for 1530 minutes.
            TestDatabase.Execute("INSERT INTO TINDENTRESOURCE (INDENTRESOURCEID, INDENTDETAILID, SLNO, RESOURCETYPEID, MACHINEID, EMPLOYEEID, RESOURCEID, PLANDURATION, PLANNEDQUANTITY, PLANSTARTDATE, PLANENDDATE) VALUES (2201, 221, 1, 1121, 1122, 1123, 1124, 1530, 5, '2026-05-05', '2026-05-06')");

            // Same call as the produced case above.
            string json = (string)Program.Run("IndentBLL", "ResourceActivity", new[] { "-1", "-1", "{}" }, TestDatabase.Login());

            List<ResourceActivityRegisterDTO> resources = JsonConvert.DeserializeObject<List<ResourceActivityRegisterDTO>>(json);
            // With no production, ProductionNumber is null and prints as "none". The 1530 minutes
            // come out as 25:30 (1530 / 60 = 25 hours, 30 minutes left): the hour count keeps
            // going past 24.
            Assert.Equal(new[] { "WO/00022 Labour Asha Tailor Released none 25:30" }, resources.Select(r => r.IndentNumber + " " + r.ResourceTypeName + " " + r.EmployeeName + " " + r.ResourceName + " " + r.Status + " " + (r.ProductionNumber ?? "none") + " " + r.ProductionCalHrs));
        }

        [Fact]
        public void GetWorkOrderGroupingGivesWhatEachReleasedLineHasLeftToGroup()
        {
            ProcessGroupIndent();
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 1144");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (211, 221)");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME) VALUES (1144, 'ORD-44')");
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE) VALUES (1146, 'NP-46')");
            // Line 211: 20 planned, 5 produced, and group 1135 of OU 1 took 3 of it (its other rows are the materials').
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, INDENTNUMBER, PLANNED, PRODUCED) VALUES (211, 21, 'WO/00021', 20, 5)");
            // The group is placed in OU 1, the login's unit, so its detail rows count against the
            // line.
            TestDatabase.Execute("UPDATE TPROCESSGROUP SET OUID = 1 WHERE PROCESSGROUPID = 1135");
            TestDatabase.Execute("UPDATE TPROCESSGROUPDETAIL SET INDENTDETAILID = NULL WHERE PROCESSGROUPID = 1135");
            TestDatabase.Execute("INSERT INTO TPROCESSGROUPDETAIL (PROCESSGROUPDETAILID, PROCESSGROUPID, SLNO, PROCESSOUTPUTQUANTITY, INDENTDETAILID) VALUES (11353, 1135, 3, 3, 211)");
            TestDatabase.Execute("UPDATE TINDENT SET STATUS = 1, NATURE = 1, PROCESSID = 1105");
            // Both lines get allocation ORD-44, nesting plan 1146 and release status 3, so both
            // are released work-order lines.
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET ALLOCATIONID = 1144, NESTINGPLANID = 1146, RELEASESTATUS = 3");
            try
            {
                // The first two arguments are -1 and the criteria is empty, so every released line
                // of the unit is considered.
                string json = (string)Program.Run("IndentBLL", "GetWorkOrderGrouping", new[] { "-1", "-1", "{}" }, TestDatabase.Login());

                List<IndentForGroupDTO> lines = JsonConvert.DeserializeObject<List<IndentForGroupDTO>>(json);
                Assert.Equal(new[] { "WO/00021 NP-46 SO/00034 DENIM Cutting ORD-44 20 5 3 12" }, lines.Select(l => l.IndentNumber + " " + l.NestingPlanCode + " " + l.DocumentNumber + " " + l.ItemCode + " " + l.ProcessName + " " + l.ALLOCATIONNAME + " " + (double)l.PlannedQuantity + " " + (double)l.ProductionQuantity + " " + (double)l.alreadyGrouped + " " + (double)l.AvailableToGroup));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            }
        }

        [Fact]
        public void GetTotalProcuredGivesThePlannedQuantityAlreadyIndentedForTheOrderLine()
        {
            TwoIndents();
            // Order line 11341 already has indent lines 211 (20) and 221 (5); another line has none.
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET MMDETAILDOCUMENTDETAILID = 11341");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"MMDetailId\",\"FieldValue\":\"11341\",\"OperationType\":\"EqualTo\"}]}]}";

            // GetTotalProcured takes the criteria alone and returns JSON.
            string json = (string)Program.Run("IndentBLL", "GetTotalProcured", new[] { criteria }, TestDatabase.Login());

            List<IndentDetailDTO> totals = JsonConvert.DeserializeObject<List<IndentDetailDTO>>(json);
            // One total comes back: the planned quantities 20 + 5 = 25 already indented for the
            // order line.
            Assert.Equal(new[] { 25.0 }, totals.Select(t => t.IndentDetailPlannedQuantity));
        }

        /// <summary>
        /// The posted figures of line 211 (20 planned, 5 produced, 2 received back) and of the closed
        /// line 221, cut by process 1105 on work centre 1106 for Buyer.
        /// </summary>
        static void DashboardLines()
        {
            TwoIndents();
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1105");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 1106");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1140");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1141");
            // The posted rows are replaced for both lines; the insert below gives them process,
            // work centre and branch ids so the dashboard can show their names.
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (211, 221)");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1105, 'CUT', 'Cutting')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (1106, 'WC1', 'Cutting floor')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1141, 'BUYER', 'Buyer')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1140, 'BUYER-1', 'Buyer main', 1141)");
            TestDatabase.Execute("UPDATE TINDENT SET STATUS = 1");
            // Line 211: 20 planned, 5 produced, 2 received back; line 221 is closed (5).
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, COMBINEINDENTID, INDENTNUMBER, RELEASESTATUS, ITEMID, SKUID, PROCESSID, WORKCENTERID, PARTYBRANCHID, PLANNED, PRODUCED, MMRECEIVED) VALUES "
                + "(211, 21, 21, 'WO/00021', 3, 1111, 1114, 1105, 1106, 1140, 20, 5, 2), (221, 22, 22, 'WO/00022', 5, 1111, 1114, 1105, 1106, 1140, 5, 0, 0)");
        }

        [Fact]
        public void GetCombineIndentWiseReportDashBoardGivesThePostedFiguresOfTheOpenLinesOfEachWorkOrder()
        {
            DashboardLines();

            // The dashboard takes three leading arguments, "0", "-1" and "-1", before an empty
            // criteria.
            string json = (string)Program.Run("IndentBLL", "GetCombineIndentWiseReportDashBoard", new[] { "0", "-1", "-1", "{}" }, TestDatabase.Login());

            List<CombineIndentWiseReportDashboardDTO> rows = JsonConvert.DeserializeObject<List<CombineIndentWiseReportDashboardDTO>>(json);
            Assert.Equal(new[] { "21 WO/00021 SHIRT Cutting Cutting floor Buyer 20 5 13" }, rows.Select(r => r.IndentId + " " + r.IndentNumber + " " + r.ItemCode + " " + r.ProcessName + " " + r.CenterName + " " + r.PartyName + " " + (double)r.PlannedQuantity + " " + (double)r.Produced + " " + (double)r.PendingOrderQuantity));
        }

        [Fact]
        public void GetCombineIndentWiseReportDashBoardCountsAPostedLineOnceWhateverTheNumberOfItsProductions()
        {
            DashboardLines();
            TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL WHERE PRODUCTIONDETAILID IN (11571, 11581) OR INDENTDETAILID IN (211, 221)");
            TestDatabase.Execute("DELETE FROM TPRODUCTION WHERE PRODUCTIONID IN (1157, 1158)");
            // Line 211 produced twice: 5 pieces, then 3 reprocessed (type 1).
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, PRODUCTIONNUMBER, PRODUCTIONDATE, TYPE) VALUES (1157, 'PR/00057', '2026-05-06', 0), (1158, 'PR/00058', '2026-05-07', 1)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, INDENTDETAILID, PRODUCTIONQUANTITY) VALUES (11571, 1157, 211, 5), (11581, 1158, 211, 3)");
            try
            {
                // Same call as the dashboard test above.
                string json = (string)Program.Run("IndentBLL", "GetCombineIndentWiseReportDashBoard", new[] { "0", "-1", "-1", "{}" }, TestDatabase.Login());

                List<CombineIndentWiseReportDashboardDTO> rows = JsonConvert.DeserializeObject<List<CombineIndentWiseReportDashboardDTO>>(json);
                Assert.Equal(new[] { "21 20 5 2 13 3" }, rows.Select(r => r.IndentId + " " + (double)r.PlannedQuantity + " " + (double)r.Produced + " " + (double)r.MMReceived + " " + (double)r.PendingOrderQuantity + " " + (double)r.Reprocess));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL WHERE PRODUCTIONDETAILID IN (11571, 11581)");
                // Both production rows and both productions are removed again, because the
                // constructor does not clear these tables.
                TestDatabase.Execute("DELETE FROM TPRODUCTION WHERE PRODUCTIONID IN (1157, 1158)");
            }
        }

        [Fact]
        public void GetResourceForResourceIdleTimeGivesTheMachinesOfTheResourceTypesWithTheirWorkCentreAndStatus()
        {
            // The rows are removed by the ids inserted below, because the constructor does not
            // clear these master tables.
            TestDatabase.Execute("DELETE FROM MRESOURCETYPE WHERE RESOURCETYPEID IN (1121, 1147)");
            TestDatabase.Execute("DELETE FROM MMACHINETYPE WHERE MACHINETYPEID IN (1136, 1148)");
            TestDatabase.Execute("DELETE FROM MMACHINE WHERE MACHINEID IN (1137, 1149)");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 1106");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (1106, 'WC1', 'Cutting floor')");
            // Looms are worked by resource type 1121 (and it by them); type 1147's machine type 1148 names no resource type.
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, RESOURCETYPENAME, MACHINETYPEID) VALUES (1121, 'LOOMING', 'Looming', 1136), (1147, 'PRESSING', 'Pressing', 1148)");
            // Loom type 1136 names resource type 1121, which names it back. Press type 1148 has -1
            // as its resource type.
            TestDatabase.Execute("INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, MACHINETYPENAME, RESOURCETYPEID) VALUES (1136, 'LOOM', 'Loom', 1121), (1148, 'PRESS', 'Press', -1)");
            // Loom one has machine status 2 and Press one has 0; both are on work centre 1106.
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINENAME, MACHINETYPEID, WORKCENTERID, MACHINESTATUS) VALUES (1137, 'L1', 'Loom one', 1136, 1106, 2), (1149, 'P1', 'Press one', 1148, 1106, 0)");
            // The criterion keeps the list to work centre 1106, where both machines stand.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"WorkCenterId\",\"FieldValue\":\"1106\",\"OperationType\":\"EqualTo\"}]}]}";

            // The first two arguments are -1, and the criteria is third.
            string json = (string)Program.Run("IndentBLL", "GetResourceForResourceIdleTime", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<DailyResourcePlanDTO> machines = JsonConvert.DeserializeObject<List<DailyResourcePlanDTO>>(json);
            // Only the loom appears, with work centre, resource type, machine type and its status
            // 2. The press is left out.
            Assert.Equal(new[] { "Cutting floor Looming Loom Loom one 2" }, machines.Select(m => m.WorkCenterName + " " + m.ResourceTypeName + " " + m.MachineTypeName + " " + m.MachineName + " " + m.MachineStatus));
        }

        [Fact]
        public void SaveIndentResourceStoresANewResourceOfTheLineWithItsTimesInMinutes()
        {
            TwoIndents();
            // IndentResourceId 0 marks a new resource. The payload is a JSON array even for one
            // resource, and the start and end times are sent as hh:mm text.
            string resource = "[{\"IndentResourceId\":0,\"IndentDetailId\":211,\"IndentResourceSlNo\":3,\"IndentResourceCalPlanStartTime\":\"09:00\",\"IndentResourceCalPlanEndTime\":\"10:35\","
                + "\"IndentResourcePlanDuration\":95,\"IndentResourcePlannedQuantity\":20,\"IndentResourcePlanStartDate\":\"2026-05-04T00:00:00\",\"IndentResourcePlanEndDate\":\"2026-05-04T00:00:00\","
                + "\"ResourceTypeId\":-1,\"MachineId\":-1,\"EmployeeId\":-1,\"ResourceId\":-1}]";

            // SaveIndentResource returns a boxed bool.
            bool saved = (bool)Program.Run("IndentBLL", "SaveIndentResource", new[] { resource }, TestDatabase.Login());

            Assert.True(saved);
            // Worked: 09:00 is stored as 540 and 10:35 as 635. Duration 95 and quantity 20 are
            // stored as sent, and the new row is found by leaving out the fixture resources 2101
            // and 2102.
            Assert.Equal(new[] { "3 540 635 95 20" }, TestDatabase.Rows("SELECT SLNO, PLANSTARTTIME, PLANENDTIME, PLANDURATION, PLANNEDQUANTITY FROM TINDENTRESOURCE WHERE INDENTDETAILID = 211 AND INDENTRESOURCEID NOT IN (2101, 2102)"));
        }

        [Fact]
        public void GetWorkorderLoadForMMCopyGivesADocumentOfTheWorkOrdersOutputAndMaterialsInTheTypesStore()
        {
            TwoIndents();
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID = 301");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 1150");
            TestDatabase.Execute("DELETE FROM MCURRENCY WHERE CURRENCYID = 1151");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, SLNO, PARAMETERSETID, LOTTYPEID, BATCHTYPE, PACKDETAILSREQUIRED, NETWEIGHT) VALUES (301, 1, 5, 6, 1, 1, 2.5)");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (1150, 'MAIN', 'Main store')");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE) VALUES (1151, 'INR')");
            // The document type 1101 posts into store 1150 in INR; the items are counted in numbers.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET STOREID = 1150, CURRENCYID = 1151 WHERE BIZTRANSACTIONTYPEID = 1101");
            // Every item needs a stock unit for its document line to show unit code NOS.
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 1115 WHERE ITEMID IN (1111, 1112, 1113)");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET ROUTINGDETAILID = 301");
            // IndentId selects work order 21 and BizId names type 1101, whose store and currency
            // the document takes.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"IndentId\",\"FieldValue\":\"21\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"BizId\",\"FieldValue\":\"1101\",\"OperationType\":\"EqualTo\"}]}]}";

            // GetWorkorderLoadForMMCopy returns one document as JSON, not a list.
            string json = (string)Program.Run("IndentBLL", "GetWorkorderLoadForMMCopy", new[] { criteria }, TestDatabase.Login());

            TalraVia.DTO.MMHead.MMHeadDTO document = JsonConvert.DeserializeObject<TalraVia.DTO.MMHead.MMHeadDTO>(json);
            // Worked: the total 210 is the output 20 plus the materials 30 + 160. Store and
            // currency names come from type 1101.
            Assert.Equal("Main store INR 210", document.StoreName + " " + document.CurrencyCode + " " + document.MMHeadTotalQuantity);
            // The output shirt line comes first with stock post type 2, followed by each material
            // with post type 1.
            Assert.Equal(new[] { "SHIRT 20 2 NOS", "CLOTH 30 1 NOS", "BUTTON 160 1 NOS" }, document.MMDetailArray.Select(d => d.ItemCode + " " + d.MMDetailActualQuantity + " " + d.MMDetailStockPostType + " " + d.TransactionUOMCode));
        }

        /// <summary>
        /// Line 211 of work order 21 (for Buyer's branch, received by Meena) is cut by process 1105
        /// on routing 1145's step 1154 (version 2), nested on plan 1146 and built by BOM 1152.
        /// </summary>
        static void PlannedWorkOrderLine()
        {
            TwoIndents();
            // The rows named below are removed by id before inserting, since the constructor does
            // not clear these tables. Nesting plan details go before their plan.
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1140");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1141");
            TestDatabase.Execute("DELETE FROM MUSER WHERE USERID = 1143");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 1139");
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1105");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 1106");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 1144");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 1145");
            TestDatabase.Execute("DELETE FROM TNESTINGPLANDETAIL WHERE NESTINGPLANID = 1146");
            TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            TestDatabase.Execute("DELETE FROM MBOM WHERE BOMID = 1152");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSION WHERE ROUTINGVERSIONID = 1153");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID = 1154");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1141, 'BUYER', 'Buyer')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1140, 'BUYER-1', 'Buyer main', 1141)");
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (1143, 'ANU', 'Anu')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1139, 'E39', 'Meena')");
            // The process remarks, "Laser", are shown by MultiProcessReport as ProcessRemarks.
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME, REMARKS) VALUES (1105, 'CUT', 'Cutting', 'Laser')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (1106, 'WC1', 'Cutting floor')");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME) VALUES (1144, 'ORD-44')");
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ROUTINGNAME) VALUES (1145, 'R1', 'Denim route')");
            TestDatabase.Execute("INSERT INTO MROUTINGVERSION (ROUTINGVERSIONID, ROUTINGID, VERSION) VALUES (1153, 1145, 2)");
            // Step 1154 belongs to version 1153 of routing 1145, numbered 2, with the remarks "Cut
            // first".
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, ROUTINGVERSIONID, SLNO, FIXEDLEADTIME, VARIABLELEADTIME, REMARKS) VALUES (1154, 1153, 1, 15, 3, 'Cut first')");
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, BOMNAME, VERSIONNAME) VALUES (1152, 'Shirt BOM', 'V1')");
            // The plan cuts from sheets of item 1112, so the report's nesting item code is CLOTH.
            TestDatabase.Execute("INSERT INTO TNESTINGPLAN (NESTINGPLANID, NESTINGPLANCODE, SHEETITEMID, SHEETWEIGHT) VALUES (1146, 'NP-46', 1112, 12)");
            TestDatabase.Execute("INSERT INTO TNESTINGPLANDETAIL (NESTINGPLANDETAILID, NESTINGPLANID, SLNO, ITEMID, QUANTITY, WEIGHT) VALUES (11461, 1146, 1, 1111, 4, 3)");
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 1115 WHERE ITEMID IN (1111, 1112, 1113)");
            TestDatabase.Execute("UPDATE TINDENT SET PARTYBRANCHID = 1140, CREATEDBYID = 1143, RECEIVEDBYID = 1139, PROCESSID = 1105, WORKCENTERID = 1106");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET ALLOCATIONID = 1144, NESTINGPLANID = 1146, BOMID = 1152, ROUTINGID = 1145, ROUTINGDETAILID = 1154 WHERE INDENTDETAILID = 211");
            TestDatabase.Execute("UPDATE TINDENTMATERIAL SET PROCESSID = 1105");
        }

        [Fact]
        public void MultiProcessReportGivesTheWorkOrderLinesWithTheirPlanRoutingInputsAndResources()
        {
            PlannedWorkOrderLine();
            try
            {
                // The first two arguments are -1 and the criteria is empty, so every planned line
                // is a candidate.
                string json = (string)Program.Run("IndentBLL", "MultiProcessReport", new[] { "-1", "-1", "{}" }, TestDatabase.Login());

                List<MultiProcessReortDTO> lines = JsonConvert.DeserializeObject<List<MultiProcessReortDTO>>(json);
                Assert.Equal(new[] { "WO/00021 SHIRT Cutting Laser Denim route 2 Cut first NP-46 CLOTH Shirt BOM Buyer Meena" }, lines.Select(l => l.IndentNumber + " " + l.ItemCode + " " + l.ProcessName + " " + l.ProcessRemarks + " " + l.RoutingName + " " + l.RoutingVersion + " " + l.RoutingDetailRemarks + " " + l.NestingPlanCode + " " + l.NestingItemCode + " " + l.BOMName + " " + l.PartyName + " " + l.InchargeName));
                // The inputs are the line's materials with final quantities and their process
                // name, sorted before comparing.
                Assert.Equal(new[] { "BUTTON 160 Cutting", "CLOTH 30 Cutting" }, lines[0].InputItem.Select(i => i.InputItemCode + " " + (double)i.FinalQuantity + " " + i.InputProcessName).OrderBy(i => i));
                // The resources are 2101 and 2102, with durations 95 and 60 in minutes, compared
                // as sorted text.
                Assert.Equal(new[] { "60", "95" }, lines[0].InputResource.Select(r => r.Duration.ToString()).OrderBy(r => r));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TNESTINGPLANDETAIL WHERE NESTINGPLANID = 1146");
                TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            }
        }

        [Fact]
        public void MultiProcessReportGivesEachLineOfAPageAllItsInputsAndResourcesWithTheirPlanEnd()
        {
            PlannedWorkOrderLine();
            try
            {
                // A page of one line: its two inputs and two resources all the same.
                string json = (string)Program.Run("IndentBLL", "MultiProcessReport", new[] { "0", "1", "{}" }, TestDatabase.Login());

                List<MultiProcessReortDTO> lines = JsonConvert.DeserializeObject<List<MultiProcessReortDTO>>(json);
                // "0" and "1" ask for a page of one line. The line still comes back with all of
                // its inputs and resources, so the page limits lines, not the rows joined to them.
                Assert.Equal(new[] { "WO/00021" }, lines.Select(l => l.IndentNumber));
                Assert.Equal(new[] { "BUTTON 160", "CLOTH 30" }, lines[0].InputItem.Select(i => i.InputItemCode + " " + (double)i.FinalQuantity).OrderBy(i => i));
                Assert.Equal(new[] { "60", "95" }, lines[0].InputResource.Select(r => r.Duration.ToString()).OrderBy(r => r));
                // Every resource carries the plan end, the end time of the last one.
                Assert.Equal(new[] { lines[0].InputResource.Last().CalToTime, lines[0].InputResource.Last().CalToTime }, lines[0].InputResource.Select(r => r.CalPlanEnd));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TNESTINGPLANDETAIL WHERE NESTINGPLANID = 1146");
                TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            }
        }

        [Fact]
        public void GetCombindIndentWiseWOWithSCDetailReportGivesEachWorkOrderLineWithItsSheetPlanAndBalance()
        {
            // MultiProcessReport's line 211, its plan cut from sheets of cloth (SKU 1114); 5 of its 20 produced so far.
            PlannedWorkOrderLine();
            // The nesting plan's sheet SKU is set to 1114, the SKU of the cloth sheet.
            TestDatabase.Execute("UPDATE TNESTINGPLAN SET SHEETSKUID = 1114 WHERE NESTINGPLANID = 1146");
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (211, 221)");
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, COMBINEINDENTID, INDENTNUMBER, PLANNED, PRODUCED) VALUES (211, 21, 21, 'WO/00021', 20, 5)");
            try
            {
                // The first two arguments are -1 and the criteria is empty, so every combination
                // is reported.
                string json = (string)Program.Run("IndentBLL", "GetCombindIndentWiseWOWithSCDetailReport", new[] { "-1", "-1", "{}" }, TestDatabase.Login());

                List<CombindIndentWiseWOWithSCDetailReportDTO> lines = JsonConvert.DeserializeObject<List<CombindIndentWiseWOWithSCDetailReportDTO>>(json);
                Assert.Equal(new[] { "WO/00021 ORD-44 CLOTH Cutting 20 15 Shirt BOM R1" }, lines.Select(l => l.IndentNumber + " " + l.AllocationName + " " + l.ItemCode + " " + l.ProcessName + " " + (double)l.PlannedQuantity + " " + (double)l.BalanceQuantity + " " + l.BOMName + " " + l.RoutingCode));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM TNESTINGPLANDETAIL WHERE NESTINGPLANID = 1146");
                TestDatabase.Execute("DELETE FROM TNESTINGPLAN WHERE NESTINGPLANID = 1146");
            }
        }

        [Fact]
        public void GetProductionPlanIndentAndIndentGroupSelectListGivesTheDyeingIndentsNoPlanLineTakes()
        {
            TwoIndents();
            // The plan line is removed by id first, because the constructor does not clear
            // TPRODUCTIONPLANDETAIL.
            TestDatabase.Execute("DELETE FROM TPRODUCTIONPLANDETAIL WHERE PRODUCTIONPLANDETAILID = 1155");
            // Both dyeing indents (class -1499999995); plan line 1155 already plans indent 22's line 221.
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET BIZTRANSACTIONCLASSID = -1499999995 WHERE BIZTRANSACTIONTYPEID = 1101");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET PRIORITY = 2 WHERE INDENTDETAILID = 211");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONPLANDETAIL (PRODUCTIONPLANDETAILID, PRODUCTIONPLANID, SLNO, INDENTDETAILID) VALUES (1155, 1156, 1, 221)");
            try
            {
                // GetProductionPlanIndentAndIndentGroupSelectList returns indents as JSON.
                string json = (string)Program.Run("IndentBLL", "GetProductionPlanIndentAndIndentGroupSelectList", new[] { "{}" }, TestDatabase.Login());

                List<IndentDTO> indents = JsonConvert.DeserializeObject<List<IndentDTO>>(json);
                Assert.Equal(new[] { "21 WO/00021 2 -1499999995" }, indents.Where(i => i.IndentId == 21 || i.IndentId == 22).Select(i => i.IndentId + " " + i.IndentIndentNumber + " " + i.IndentIndentType + " " + i.BizTransactionTypeBIZTransactionTypeClassId));
            }
            finally
            {
                // The plan line is removed in finally so it does not hide indent 22 from later
                // runs.
                TestDatabase.Execute("DELETE FROM TPRODUCTIONPLANDETAIL WHERE PRODUCTIONPLANDETAILID = 1155");
            }
        }

        [Fact]
        public void WorkOrderShortageGivesTheInputsShortForTheQuantityToProduce()
        {
            TwoIndents();
            TestDatabase.Execute("DELETE FROM MPROCESS WHERE PROCESSID = 1105");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 1106");
            TestDatabase.Execute("DELETE FROM MROUTING WHERE ROUTINGID = 1145");
            TestDatabase.Execute("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID = 1154");
            TestDatabase.Execute("DELETE FROM TPOSTEDINDENTDETAIL WHERE INDENTDETAILID IN (211, 221)");
            TestDatabase.Execute("INSERT INTO MPROCESS (PROCESSID, PROCESSCODE, PROCESSNAME) VALUES (1105, 'CUT', 'Cutting')");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (1106, 'WC1', 'Cutting floor')");
            // Work order 21's line runs step 1 of flexible routing 1145; 12 of its 30 cloth were issued
            // (linked row 37), its 160 buttons have no allocation and count as issued.
            TestDatabase.Execute("INSERT INTO MROUTING (ROUTINGID, ROUTINGCODE, ROUTINGNAME, ISFLEXIBLEROUTING) VALUES (1145, 'R1', 'Shirt route', 1)");
            // Step 1154 is step number 1, and the posted row's ROUTINGDETAILSLNO of 1 matches it.
            TestDatabase.Execute("INSERT INTO MROUTINGVERSIONDETAIL (ROUTINGDETAILID, SLNO) VALUES (1154, 1)");
            TestDatabase.Execute("INSERT INTO TPOSTEDINDENTDETAIL (INDENTDETAILID, INDENTID, COMBINEINDENTID, INDENTNUMBER, ROUTINGDETAILSLNO, PLANNED) VALUES (211, 21, 21, 'WO/00021', 1, 20)");
            TestDatabase.Execute("UPDATE TINDENT SET STATUS = 1, PROCESSID = 1105, WORKCENTERID = 1106");
            TestDatabase.Execute("UPDATE TINDENTDETAIL SET ROUTINGID = 1145, ROUTINGDETAILID = 1154, ALLOCATIONID = 1144, RELEASESTATUS = 3 WHERE INDENTDETAILID = 211");
            // Row 37 draws 12 from cloth allocation 31, so 12 of the 30 count as issued.
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES (37, 31, 1101, -1899997952, 99, -1899997854, 991, 1, -12)");
            // The criteria needs IndentId, StoreId, BizTransactionTypeId, AllocationId and
            // ProduceQty. ProduceQty 10 is the number of shirts to check the inputs for.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":["
                + "{\"FieldName\":\"IndentId\",\"FieldValue\":\"21\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"StoreId\",\"FieldValue\":\"1150\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"1101\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"AllocationId\",\"FieldValue\":\"1144\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"ProduceQty\",\"FieldValue\":\"10\",\"OperationType\":\"EqualTo\"}]}]}";

            // The leading arguments "0", "-1" and "-1" come before the criteria.
            string json = (string)Program.Run("IndentBLL", "WorkOrderShortage", new[] { "0", "-1", "-1", criteria }, TestDatabase.Login());

            // 10 shirts need 15 cloth (1.5 each) of which 12 were issued: 3 short (given as 3); the buttons are covered.
            List<WorkOrderShortageDTO> items = JsonConvert.DeserializeObject<List<WorkOrderShortageDTO>>(json);
            // Worked: 30 cloth for 20 shirts is 1.5 per shirt, so 10 shirts need 15. Issued 12
            // leaves a shortage of 3. MaxProductionPossible is expected to be 20, and buttons are
            // missing from the list because they are not short.
            Assert.Equal(new[] { "CLOTH 15 12 3 20" }, items.Select(i => i.ItemCode + " " + (double)i.RequiredQuantity + " " + (double)i.IssuedQuantity + " " + (double)i.Shortage + " " + (double)i.MaxProductionPossible));
        }

        /// <summary>
        /// Run without fixtures: an attribute list lacking the keys WorkOrderShortage needs is
        /// refused before any data is read.
        /// </summary>
        [Fact]
        public void WorkOrderShortageRefusesACriteriaWithoutTheScreensKeys()
        {
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("IndentBLL", "WorkOrderShortage", new[] { "0", "-1", "-1", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login()));

            // The refusal carries this message, read through InnerException because Program.Run
            // calls the method by reflection.
            Assert.Equal("Please ReLoad The Screen", thrown.InnerException.Message);
        }

        [Fact]
        public void SKUNumberBasedOnDetailStoresASKUOfTheLinesItemForTheTypesProcess()
        {
            // The SKU is numbered by auto-number: start past the rows other tests wrote.
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) SELECT 'SKU', GREATEST(MAX(SKUID), 0) FROM MSKU "
                + "ON CONFLICT (KEYNAME) DO UPDATE SET LASTNUMBER = GREATEST(MAUTONUMBER.LASTNUMBER, EXCLUDED.LASTNUMBER)");

            // The first argument gives the item id and name. The second gives type 1101 and a
            // Process object whose id and name are used for the SKU. SKUNumberBasedOnDetail
            // returns the new SKUID as a boxed int.
            int id = (int)Program.Run("IndentBLL", "SKUNumberBasedOnDetail", new[] { "{\"ItemId\":1111,\"ItemName\":\"Shirt\"}", "{\"Id\":1101,\"Process\":{\"Id\":1105,\"Name\":\"Cutting\"}}" }, TestDatabase.Login());

            // The code and name both take the form item name, slash, process name. The item and
            // process ids are stored, and count and colour are -1.
            Assert.Equal(new[] { "Shirt/Cutting Shirt/Cutting 1111 1105 -1 -1" }, TestDatabase.Rows("SELECT SKUCODE, SKUNAME, ITEMID, PROCESSID, COUNTID, COLORID FROM MSKU WHERE SKUID = $1", id));
        }

        [Fact]
        public void SKUNumberStoresASKUOfTheMaterialsCountAndColourUnderTheNextNumber()
        {
            // MAX on an empty MSKU is NULL, and PostgreSQL's GREATEST skips NULL, giving 0. ON
            // CONFLICT keeps the larger of the stored and the new number, so the auto number never
            // moves back.
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) SELECT 'SKU', GREATEST(MAX(SKUID), 0) FROM MSKU "
                + "ON CONFLICT (KEYNAME) DO UPDATE SET LASTNUMBER = GREATEST(MAUTONUMBER.LASTNUMBER, EXCLUDED.LASTNUMBER)");

            // The argument carries the count and colour. The second argument, "session", is passed
            // through, and the new SKUID comes back.
            int id = (int)Program.Run("IndentBLL", "SKUNumber", new[] { "{\"CountId\":1271,\"CountName\":\"2/40s combed cotton\",\"ColorId\":1272,\"ColorName\":\"Navy\"}", "session" }, TestDatabase.Login());

            // The name is the count name, a slash and the colour name: "2/40s combed cotton/Navy".
            // The stored code is compared exactly as "s combed cotton/Navy", and the count and
            // colour ids are stored.
            Assert.Equal(new[] { "s combed cotton/Navy 2/40s combed cotton/Navy 1271 1272" }, TestDatabase.Rows("SELECT SKUCODE, SKUNAME, COUNTID, COLORID FROM MSKU WHERE SKUID = $1", id));
        }

        [Fact]
        public void SaveMultipleAmendmentIndentRefusesAPlanBelowWhatLaterDocumentsDrew()
        {
            TwoIndents();
            // Line 211 has its own drawing allocation 41, from which a later document drew 40.
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, QUANTITY) VALUES (41, 1101, -1899997569, 21, -1899997529, 211, 1, 20)");
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERID, ALLOCATIONTYPE, QUANTITY) VALUES (42, 41, 1101, 99, 1, -40)");
            string amendment = "[{\"IndentId\":21,\"BizTransactionTypeId\":1101,\"CheckQty\":0,\"IndentDetailArray\":[{\"IndentDetailId\":211,\"ItemId\":1111,\"SKUId\":1114,\"IndentDetailPlannedQuantity\":30}]}]";

            // SaveMultipleAmendmentIndent takes a JSON array of indents and throws, so the
            // exception arrives wrapped by Program.Run's reflective call.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("IndentBLL", "SaveMultipleAmendmentIndent", new[] { amendment }, TestDatabase.Login()));

            // The message quotes the drawn quantity, 40, as the amount the plan must reach.
            Assert.Equal("Workorder amendment cannot be done for Negative Allocation Quantity 40 Please increase the Planned Qty", thrown.InnerException.Message);
            Assert.Equal(new[] { "20" }, TestDatabase.Rows("SELECT PLANNEDQUANTITY FROM TINDENTDETAIL WHERE INDENTDETAILID = 211"));
        }

        [Fact]
        public void IndentDTOforDismantlingTurnsTheComponentsOfEveryOrderedLineOfEveryRequestIntoOutputLines()
        {
            // Resource 95 is attached to line one so the call can be seen to leave resources out
            // of the result.
            string resource = "\"IndentResourceArray\":[{\"IndentResourcePlanDuration\":95}]";
            // Request 21 has two lines and request 22 has one. The material net quantities become
            // the planned quantities of the new output lines.
            string requests = "[{\"IndentId\":21,\"IndentDetailArray\":["
                + "{\"ItemId\":1111,\"IndentDetailPlannedQuantity\":20," + resource + ",\"IndentMaterialArray\":[{\"ItemId\":1112,\"IndentMaterialNetQuantity\":30},{\"ItemId\":1113,\"IndentMaterialNetQuantity\":160}]},"
                + "{\"ItemId\":1112,\"IndentDetailPlannedQuantity\":4,\"IndentMaterialArray\":[{\"ItemId\":1113,\"IndentMaterialNetQuantity\":8}]}]},"
                + "{\"IndentId\":22,\"IndentDetailArray\":[{\"ItemId\":1111,\"IndentDetailPlannedQuantity\":5,\"IndentMaterialArray\":[{\"ItemId\":1112,\"IndentMaterialNetQuantity\":8}]}]}]";

            // IndentDTOforDismantling reads no rows; it returns the rebuilt list of indents as an
            // object.
            List<IndentDTO> result = (List<IndentDTO>)Program.Run("IndentBLL", "IndentDTOforDismantling", new[] { requests }, TestDatabase.Login());

            // Worked for indent 21: the materials of both lines, 1112 30, 1113 160 and 1113 8,
            // become three output lines. The first output line then holds the two ordered lines,
            // 1111 20 and 1112 4, as its materials, with the planned quantity as the final
            // quantity. Indent 22 gives 1112 8 from 1111 5.
            Assert.Equal(new[] { "21: 1112 30, 1113 160, 1113 8 from 1111 20, 1112 4", "22: 1112 8 from 1111 5" }, result.Select(r => r.IndentId + ": "
                + string.Join(", ", r.IndentDetailArray.Select(d => d.ItemId + " " + d.IndentDetailPlannedQuantity)) + " from "
                + string.Join(", ", r.IndentDetailArray[0].IndentMaterialArray.Select(m => m.ItemId + " " + m.IndentMaterialFinalQuantity))));
        }
    }
}
