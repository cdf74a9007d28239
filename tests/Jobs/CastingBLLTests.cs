/*
 * Tests the casting jobs: saving a casting and issuing the pattern components of each moulding
 * box, updating a saved casting, listing and reading castings, and saving pours. It also tests the
 * lookups built from today's castings. The constructor clears castings and patterns before every
 * test. Masters builds the period, transaction class and type, items, SKUs, store, pattern and
 * opening stock that a full save needs. Tests that only read insert just the rows their job joins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Casting;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class CastingBLLTests
    {
        public CastingBLLTests()
        {
            // Details are deleted before their headers, and pattern details before patterns.
            TestDatabase.Execute("DELETE FROM TCASTINGDETAIL");
            TestDatabase.Execute("DELETE FROM TCASTING");
            TestDatabase.Execute("DELETE FROM MPATTERNDETAIL");
            TestDatabase.Execute("DELETE FROM MPATTERN");
        }

        [Fact]
        public void SaveCastingRejectsACastingDatedOutsideItsPeriod()
        {
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1401");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1401, 'FY26', '2026-04-01', '2027-03-31')");
            // The casting date lies before the period's from-date, so the period check should fail
            // before anything is written.
            string casting = "{\"CastingId\":0,\"CastingNumber\":\"C-9\",\"PeriodId\":1401,\"CastingDate\":\"2025-06-01T00:00:00\","
                + "\"CastingDetailArray\":[{\"CastingDetailId\":0,\"CastingDetailBoxNumber\":7,\"PatternId\":5}]}";

            // The job's validation error comes out wrapped in a TargetInvocationException, so the
            // test unwraps it to check its real type.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("CastingBLL", "SaveCasting", new[] { casting }, TestDatabase.Login()));

            Assert.IsType<ValidationFaliedException>(thrown.InnerException);
            // A failed validation must leave no casting header behind.
            Assert.Empty(TestDatabase.Rows("SELECT CASTINGID FROM TCASTING"));
        }

        private static void Masters()
        {
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1481");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1481");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 1481");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1471, 1472)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID IN (1473, 1474)");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 1491");
            TestDatabase.Execute("DELETE FROM TSTOCKLEDGER WHERE ITEMID IN (1471, 1472)");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1481, 'FY26', '2026-04-01', '2027-03-31')");
            // Class 1481 has STOCKPOSTTYPE 1, and the save test expects the issue rows it writes
            // to carry post type 1.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, STOCKPOSTTYPE, ISWIPPOSTING) VALUES (1481, 'CST', 1, 1)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (1481, 'CS', 'Casting', 1481, 1, 1481, 1)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1471, 'CORE', 'Sand core'), (1472, 'CHILL', 'Chill')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1473, 'CORE-S', 'Sand core', 1471), (1474, 'CHILL-S', 'Chill', 1472)");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (1491, 'FDY', 'Foundry')");
            TestDatabase.Execute("INSERT INTO MPATTERN (PATTERNID, PATTERNCODE, PATTERNNAME) VALUES (5, 'VH1', 'Valve housing')");
            // Each box of pattern 5 needs one sand core and one chill.
            TestDatabase.Execute("INSERT INTO MPATTERNDETAIL (PATTERNDETAILID, PATTERNID, SLNO, ITEMID, SKUID, QUANTITY) VALUES (51, 5, 1, 1471, 1473, 1), (52, 5, 2, 1472, 1474, 1)");
            // Ten of each component in store 1491 is the stock the save issues from.
            TestDatabase.Execute("INSERT INTO TSTOCKLEDGER (OUID, STOREID, ITEMID, SKUID, STOCKPOSTTYPE, GOODQUANTITY, QUANTITY) VALUES (1, 1491, 1471, 1473, 0, 10, 10), (1, 1491, 1472, 1474, 0, 10, 10)");
        }

        [Fact]
        public void SaveCastingStoresTheBoxesAndIssuesThePatternComponentsOfEachBox()
        {
            Masters();
            // Two boxes, 7 and 8, both of pattern 5, with -1 for the heat and ladle ids.
            string casting = "{\"CastingId\":0,\"CastingNumber\":\"C-9\",\"PeriodId\":1481,\"OUId\":1,\"BizTransactionTypeId\":1481,\"StoreId\":1491,\"CastingDate\":\"2026-05-01T00:00:00\","
                + "\"CastingDetailArray\":[{\"CastingDetailId\":0,\"CastingDetailBoxNumber\":7,\"PatternId\":5,\"HeatId\":-1,\"HeatLaddleId\":-1},{\"CastingDetailId\":0,\"CastingDetailBoxNumber\":8,\"PatternId\":5,\"HeatId\":-1,\"HeatLaddleId\":-1}]}";

            string number = (string)Program.Run("CastingBLL", "SaveCasting", new[] { casting }, TestDatabase.Login());

            // The job returns the casting number rather than an id.
            Assert.Equal("C-9", number);
            Assert.Equal(new[] { "C-9 1 7 5", "C-9 2 8 5" }, TestDatabase.Rows("SELECT c.CASTINGNUMBER, d.SLNO, d.BOXNUMBER, d.PATTERNID FROM TCASTING c JOIN TCASTINGDETAIL d ON d.CASTINGID = c.CASTINGID ORDER BY d.SLNO"));
            // Each component is issued as boxes × pattern quantity, 2 × 1 = 2, for the core and
            // the chill alike, from store 1491 with post type 1.
            Assert.Equal(new[] { "1471 1491 1 2", "1472 1491 1 2" },
                TestDatabase.Rows("SELECT ITEMID, STOREID, STOCKPOSTTYPE, GOODQUANTITY FROM TSTOCKLEDGER WHERE BIZTRANSACTIONTYPEID = 1481 ORDER BY ITEMID"));
        }

        [Fact]
        public void SaveCastingOfASavedCastingKeepsItsBoxesAndAddsTheNewOne()
        {
            Masters();
            TestDatabase.Execute("INSERT INTO TCASTING (CASTINGID, CASTINGNUMBER, CASTINGDATE) VALUES (1, 'C-1', '2026-05-01')");
            // Details 2 and 3 already exist; the save below resends them with their ids and adds
            // box 9 with id 0.
            TestDatabase.Execute("INSERT INTO TCASTINGDETAIL (CASTINGDETAILID, CASTINGID, SLNO, BOXNUMBER, PATTERNID, HEATID, BOXSTATUS, HEATLADDLEID) VALUES (2, 1, 1, 7, 5, -1, 0, -1), (3, 1, 2, 8, 5, -1, 0, -1)");
            string casting = "{\"CastingId\":1,\"CastingNumber\":\"C-1\",\"PeriodId\":1481,\"OUId\":1,\"BizTransactionTypeId\":1481,\"StoreId\":1491,\"CastingDate\":\"2026-05-01T00:00:00\",\"CastingDetailArray\":["
                + "{\"CastingDetailId\":2,\"CastingId\":1,\"CastingDetailBoxNumber\":7,\"PatternId\":5,\"HeatId\":-1,\"HeatLaddleId\":-1},{\"CastingDetailId\":3,\"CastingId\":1,\"CastingDetailBoxNumber\":8,\"PatternId\":5,\"HeatId\":-1,\"HeatLaddleId\":-1},"
                + "{\"CastingDetailId\":0,\"CastingDetailBoxNumber\":9,\"PatternId\":5,\"HeatId\":-1,\"HeatLaddleId\":-1}]}";

            Program.Run("CastingBLL", "SaveCasting", new[] { casting }, TestDatabase.Login());

            // Boxes 7 and 8 are expected to keep ids 2 and 3, so the saved details are updated in
            // place. Box 9 gets some other id, shown as new.
            Assert.Equal(new[] { "2 7", "3 8", "new 9" }, TestDatabase.Rows("SELECT CASE WHEN CASTINGDETAILID IN (2, 3) THEN CASTINGDETAILID::TEXT ELSE 'new' END, BOXNUMBER FROM TCASTINGDETAIL WHERE CASTINGID = 1 ORDER BY BOXNUMBER"));
        }

        [Fact]
        public void GetSelectListCastingReturnsOnlyTheCastingsThatMatchTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO TCASTING (CASTINGID, CASTINGNUMBER) VALUES (1, 'C-1'), (2, 'X-2'), (3, 'C-3')");
            // Like with C- matches C-1 and C-3 but not X-2.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"C-\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("CastingBLL", "GetSelectListCasting", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<CastingPicklistDTO> rows = JsonConvert.DeserializeObject<List<CastingPicklistDTO>>(json);
            Assert.Equal(new[] { "1 C-1", "3 C-3" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Number));
        }

        [Fact]
        public void GetCastingReturnsTheCastingWithItsBoxes()
        {
            TestDatabase.Execute("INSERT INTO MPATTERN (PATTERNID, PATTERNCODE, PATTERNNAME) VALUES (5, 'VH1', 'Valve housing')");
            TestDatabase.Execute("INSERT INTO TCASTING (CASTINGID, CASTINGNUMBER, CASTINGDATE) VALUES (1, 'C-1', '2026-04-01')");
            TestDatabase.Execute("INSERT INTO TCASTINGDETAIL (CASTINGDETAILID, CASTINGID, SLNO, BOXNUMBER, PATTERNID, HEATID, BOXSTATUS, HEATLADDLEID) VALUES (2, 1, 1, 7, 5, -1, 0, -1), (3, 1, 2, 8, 5, -1, 0, -1)");

            string json = (string)Program.Run("CastingBLL", "GetCasting", new[] { "1" }, TestDatabase.Login());

            CastingDTO casting = JsonConvert.DeserializeObject<CastingDTO>(json);
            Assert.Equal("C-1", casting.CastingNumber);
            // PatternCode comes from the pattern joined through PATTERNID, VH1 for both boxes.
            Assert.Equal(new[] { "7 VH1", "8 VH1" }, casting.CastingDetailArray.Select(d => d.CastingDetailBoxNumber + " " + d.PatternCode));
        }

        [Fact]
        public void SavePouringStoresANewBoxUnderANewNumber()
        {
            TestDatabase.Execute("INSERT INTO MPATTERN (PATTERNID, PATTERNCODE, PATTERNNAME) VALUES (5, 'VH1', 'Valve housing')");
            TestDatabase.Execute("INSERT INTO TCASTING (CASTINGID, CASTINGNUMBER) VALUES (1, 'C-1')");
            // CastingDetailId 0 marks a new box, stored with status 2 and its remarks as given.
            string boxes = "[{\"CastingDetailId\":0,\"CastingId\":1,\"CastingDetailSlNo\":1,\"CastingDetailBoxNumber\":4,\"PatternId\":5,\"HeatId\":-1,\"HeatLaddleId\":-1,\"CastingDetailBoxStatus\":2,\"CastingDetailPouringRemarks\":\"poured\"}]";

            bool saved = (bool)Program.Run("CastingBLL", "SavePouring", new[] { boxes }, TestDatabase.Login());

            Assert.True(saved);
            // The constructor emptied the table, so the only detail row is the one the save added.
            Assert.Equal(new[] { "1 4 5 2 poured" }, TestDatabase.Rows("SELECT CASTINGID, BOXNUMBER, PATTERNID, BOXSTATUS, POURINGREMARKS FROM TCASTINGDETAIL WHERE CASTINGDETAILID > 0"));
        }

        [Fact]
        public void GetPouringDetailsListsOnlyTheMouldedBoxes()
        {
            TestDatabase.Execute("INSERT INTO MPATTERN (PATTERNID, PATTERNCODE, PATTERNNAME) VALUES (5, 'VH1', 'Valve housing')");
            TestDatabase.Execute("INSERT INTO TCASTING (CASTINGID, CASTINGNUMBER, CASTINGDATE) VALUES (1, 'C-1', '2026-04-01')");
            // Box 7 has status 1 and box 8 has status 2; only box 7 is expected back, so the list
            // is limited to status 1.
            TestDatabase.Execute("INSERT INTO TCASTINGDETAIL (CASTINGDETAILID, CASTINGID, SLNO, BOXNUMBER, PATTERNID, HEATID, BOXSTATUS) VALUES (2, 1, 1, 7, 5, -1, 1), (3, 1, 2, 8, 5, -1, 2)");

            string json = (string)Program.Run("CastingBLL", "GetPouringDetails", new[] { "{}" }, TestDatabase.Login());

            List<CastingDetailDTO> rows = JsonConvert.DeserializeObject<List<CastingDetailDTO>>(json);
            Assert.Equal(new[] { "2 C-1 7 VH1" }, rows.Select(r => r.CastingDetailId + " " + r.CastingNumber + " " + r.CastingDetailBoxNumber + " " + r.PatternCode));
        }

        [Fact]
        public void GetPreviousCastingDetailGivesTodaysPendingBoxAndHighestBox()
        {
            // DateTime.Today is bound as $1 so the casting falls on the current day, the day the
            // lookup works from.
            TestDatabase.Execute("INSERT INTO TCASTING (CASTINGID, CASTINGNUMBER, CASTINGDATE) VALUES (1, 'C-1', $1)", DateTime.Today);
            TestDatabase.Execute("INSERT INTO TCASTINGDETAIL (CASTINGDETAILID, CASTINGID, SLNO, BOXNUMBER, BOXSTATUS) VALUES (2, 1, 1, 7, 0), (3, 1, 2, 9, 1)");

            string json = (string)Program.Run("CastingBLL", "GetPreviousCastingDetail", new[] { "{}" }, TestDatabase.Login());

            List<PreviousCastingDTO> rows = JsonConvert.DeserializeObject<List<PreviousCastingDTO>>(json);
            // Box 7, with status 0, is the pending one, and its detail id 2 is returned. Box 9 is
            // the day's highest box number even though its status is 1.
            Assert.Equal(new[] { "7 9 2" }, rows.Select(r => r.PendingBoxNumber + " " + r.MaxBoxNumber + " " + r.CastingDetailId));
        }

        [Fact]
        public void GetParameterPicklistListsTheParametersOfThePatternsCastToday()
        {
            TestDatabase.Execute("DELETE FROM MPARAMETERSETDETAIL");
            TestDatabase.Execute("DELETE FROM MPARAMETER WHERE PARAMETERID IN (31, 32, 33)");
            TestDatabase.Execute("INSERT INTO MPARAMETER (PARAMETERID, PARAMETERCODE, PARAMETERNAME) VALUES (31, 'C', 'Carbon'), (32, 'T', 'Temperature'), (33, 'H', 'Hardness')");
            TestDatabase.Execute("INSERT INTO MPARAMETERSETDETAIL (PARAMETERSETDETAILID, PARAMETERSETID, PARAMETERID) VALUES (1, 21, 31), (2, 22, 32), (3, 23, 33)");
            // Pattern 5 uses set 21 for grade and set 22 for pouring; pattern 6 uses set 23 for
            // both but has no box cast.
            TestDatabase.Execute("INSERT INTO MPATTERN (PATTERNID, PATTERNCODE, PATTERNNAME, GRADEPARAMETERSETID, POURINGPARAMETERSETID) VALUES (5, 'VH1', 'Valve housing', 21, 22), (6, 'PB1', 'Pump body', 23, 23)");
            TestDatabase.Execute("INSERT INTO TCASTING (CASTINGID, CASTINGNUMBER, CASTINGDATE) VALUES (1, 'C-1', $1)", DateTime.Today);
            TestDatabase.Execute("INSERT INTO TCASTINGDETAIL (CASTINGDETAILID, CASTINGID, SLNO, BOXNUMBER, PATTERNID, BOXSTATUS) VALUES (2, 1, 1, 7, 5, 0)");

            string json = (string)Program.Run("CastingBLL", "GetParameterPicklist", new[] { "{}" }, TestDatabase.Login());

            List<Evrenia.FrameworkDAL.DTO.Parameter.ParameterPicklistDTO> rows = JsonConvert.DeserializeObject<List<Evrenia.FrameworkDAL.DTO.Parameter.ParameterPicklistDTO>>(json);
            // Only parameters 31 and 32, from the two sets of pattern 5, are expected; 33 belongs
            // to pattern 6, which was not cast today.
            Assert.Equal(new[] { "31 C Carbon", "32 T Temperature" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }
    }
}
