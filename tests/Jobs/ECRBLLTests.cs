/*
 * Runs ECRBLL's Save, GetSelectListECR and Delete by name through Program.Run under a TestDatabase
 * login, then checks the rows left in the ECR tables or the JSON that comes back. Each test first
 * calls SetUp, which empties the ECR tables and rebuilds two items, one transaction type and two
 * ECRs, so the tests do not depend on the order they run in. NewECR builds a fresh ECR for that
 * type. The Save tests serialize it with Newtonsoft.Json, and the ECN test turns it into an update
 * of the first fixture ECR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.MM.Example;
using Evrenia.Stubs.OutsideServices;
using Newtonsoft.Json;
using TalraVia.DTO.ECR;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ECRBLLTests
    {
        /// <summary>
        /// Items BOLT and SCREW, the ECR transaction type 913301 (numbers given by hand), and ECRs
        /// ECR-1 (with a line for SCREW and an item row) and ECR-2.
        /// </summary>
        private static void SetUp()
        {
            // Child tables are emptied before TECR so that no detail, item, impact or stock row is
            // left pointing at a removed ECR. These tables are cleared whole, so ECRs from earlier
            // runs go as well.
            TestDatabase.Execute("DELETE FROM TECRSTOCK");
            TestDatabase.Execute("DELETE FROM TECRIMPACT");
            TestDatabase.Execute("DELETE FROM TECRITEM");
            TestDatabase.Execute("DELETE FROM TECRDETAIL");
            TestDatabase.Execute("DELETE FROM TECR");
            // Only the fixture ids are removed from the shared master tables. Removing them first
            // lets the inserts below run again without key clashes.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 913301");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (913301, 913302)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (913301, 'BOLT', 'Bolt'), (913302, 'SCREW', 'Screw')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (913301, 'ECR', -1, 1, 1, 1)");
            // ECR-1 has an ECN number and a to-item code, which GetSelectListECR must return.
            // ECR-2 has both empty and is the row Delete must leave in place.
            TestDatabase.Execute("INSERT INTO TECR (ECRID, ECRNUMBER, ECNNUMBER, TOITEMCODE, ITEMID, ECRDATE) VALUES (913301, 'ECR-1', 'ECN-1', 'BOLT2', 913301, '2026-12-01'), (913302, 'ECR-2', '', '', 913301, '2026-12-02')");
            TestDatabase.Execute("INSERT INTO TECRDETAIL (ECRDETAILID, ECRID, SLNO, ITEMID, QUANTITY) VALUES (913301, 913301, 1, 913302, 4), (913302, 913302, 1, 913302, 2)");
            // Only ECR-1 gets an item row. So TECRITEM must be empty once ECR-1 is deleted, and
            // the ECN test can tell whether this row gets doubled.
            TestDatabase.Execute("INSERT INTO TECRITEM (ECRITEMID, ECRID, SLNO, ITEMID) VALUES (913301, 913301, 1, 913301)");
        }

        /// <summary>
        /// Builds criteria JSON with one section holding one EqualTo attribute. Field and Value are
        /// pasted in as they are, so they must not contain a double quote or a backslash.
        /// </summary>
        private static string Criteria(string Field, string Value)
        {
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"" + Field + "\",\"FieldValue\":\"" + Value + "\",\"OperationType\":\"EqualTo\"}]}]}";
        }

        /// <summary>
        /// Every reference the new ECR does not use is set to -1, which these tables read back as
        /// none: the Save test expects TOITEMID -1.
        /// </summary>
        private static ECRDTO NewECR()
        {
            ECRDTO ecr = new ECRDTO();
            ecr.ECRBIZTransactionTypeId = 913301;
            ecr.ECRECRNumber = "";
            ecr.ECRECRDate = new DateTime(2026, 12, 13);
            ecr.ECRECRReferenceDate = new DateTime(2026, 12, 13);
            ecr.ECRECNDate = new DateTime(2026, 12, 13);
            ecr.ECREffectiveFromDate = new DateTime(2026, 12, 13);
            ecr.ECRECRType = 1;
            ecr.ItemId = 913301;
            ecr.ProductionItemId = -1;
            ecr.BOMId = -1;
            ecr.ToItemId = -1;
            ecr.DepartmentId = -1;
            ecr.RequestedById = -1;
            ecr.ApprovedById = -1;
            ecr.ReasonId = -1;
            ecr.ECNBIZTransactionTypeId = -1;
            ecr.OUId = 1;
            ecr.PeriodId = 1;
            ecr.WorkTypeId = -1;
            ecr.ECRRemarks = "Stronger screw";
            // One line for SCREW, quantity 4 revised to 5 at stage S1; the Save test expects
            // exactly these figures back in TECRDETAIL.
            ecr.ECRDetailArray = new List<ECRDetailDTO> { new ECRDetailDTO { ECRDetailSlno = 1, ECRDetailChangeType = 1, ItemId = 913302, SKUId = -1, UOMId = -1, OldBOMLineId = -1, NewBOMLineId = -1, ECRDetailQuantity = 4, ECRDetailRevisedQuantity = 5, ECRDetailStage = "S1" } };
            // The other three child lists are empty rather than null, so Save gets an empty list
            // for each.
            ecr.ECRItemArray = new List<ECRItemDTO>();
            ecr.ECRImpactArray = new List<ECRImpactDTO>();
            ecr.ECRStockArray = new List<ECRStockDTO>();
            return ecr;
        }

        [Fact]
        public void SaveStoresANewECRWithItsLines()
        {
            SetUp();
            ECRDTO ecr = NewECR();

            // Save takes the ECR as one JSON string argument. The new row's id is not known in
            // advance, so the checks below find it by excluding the fixture ids.
            Program.Run("ECRBLL", "Save", new[] { JsonConvert.SerializeObject(ecr) }, TestDatabase.Login());

            // ECRLEVEL 0 is expected even though NewECR sets no level, and TOITEMID -1 comes from
            // ToItemId.
            Assert.Equal(new[] { "913301 1 Stronger screw 0 -1" }, TestDatabase.Rows("SELECT ITEMID, ECRTYPE, REMARKS, ECRLEVEL, TOITEMID FROM TECR WHERE ECRID NOT IN (913301, 913302)"));
            Assert.Equal(new[] { "1 913302 4 5 S1" }, TestDatabase.Rows("SELECT d.SLNO, d.ITEMID, d.QUANTITY, d.REVISEDQTY, d.STAGE FROM TECRDETAIL d JOIN TECR e ON e.ECRID = d.ECRID WHERE e.ECRID NOT IN (913301, 913302)"));
        }

        [Fact]
        public void SaveStoresANewECRUnderTheNumberGivenByHand()
        {
            SetUp();
            ECRDTO ecr = NewECR();
            ecr.ECRECRNumber = "ECR-9";

            Program.Run("ECRBLL", "Save", new[] { JsonConvert.SerializeObject(ecr) }, TestDatabase.Login());

            // GROUP BY gives one row per new ECR together with its detail count. "ECR-9 913301 1"
            // therefore means the hand-given number was kept and exactly one line was stored.
            Assert.Equal(new[] { "ECR-9 913301 1" }, TestDatabase.Rows("SELECT e.ECRNUMBER, e.ITEMID, COUNT(d.ECRDETAILID) FROM TECR e JOIN TECRDETAIL d ON d.ECRID = e.ECRID WHERE e.ECRID NOT IN (913301, 913302) GROUP BY e.ECRNUMBER, e.ITEMID"));
        }

        [Fact]
        public void SaveOfAnECNKeepsOneCopyOfTheECRsItemRows()
        {
            SetUp();
            ECRDTO ecn = NewECR();
            // Giving the id of fixture ECR-1 together with IsECR 1 makes Save work on that stored
            // ECR instead of creating a new one.
            ecn.ECRId = 913301;
            ecn.IsECR = 1;
            ecn.ECRECRNumber = "ECR-1";
            ecn.ECRECNNumber = "ECN-1";
            ecn.ECRToItemCode = "";
            ecn.ECRItemArray = new List<ECRItemDTO> { new ECRItemDTO { ECRItemSlno = 1, ItemId = 913301, ParentChildId = -1, LinkECRId = -1, ReasonId = -1 } };

            // The ECN is committed before the BOM regeneration, which stops on PostgreSQL (README, Known gaps).
            using (new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                // Any exception from Save is captured and dropped, so only the query below decides
                // the test. The MailServerStandIn around this call is built from the MailServer
                // and MailPort settings, and int.Parse throws before Save runs if MailPort is not
                // a number.
                Record.Exception(() => Program.Run("ECRBLL", "Save", new[] { JsonConvert.SerializeObject(ecn) }, TestDatabase.Login()));
            }

            // The fixture already had one detail row and one item row, and the DTO sends one of
            // each again. Counts of 1 show that the save replaced them instead of adding copies,
            // and ECN-1 shows the ECN number was written.
            Assert.Equal(new[] { "ECN-1 1 1" }, TestDatabase.Rows("SELECT e.ECNNUMBER, (SELECT COUNT(*) FROM TECRDETAIL d WHERE d.ECRID = e.ECRID), (SELECT COUNT(*) FROM TECRITEM i WHERE i.ECRID = e.ECRID) FROM TECR e WHERE e.ECRID = 913301"));
        }

        [Fact]
        public void GetSelectListECRGivesTheMatchingECRs()
        {
            SetUp();

            // An EqualTo filter on ECRNumber must return only ECR-1, with the ECN number and
            // to-item code that SetUp gave it.
            string json = (string)Program.Run("ECRBLL", "GetSelectListECR", new[] { "0", "10", Criteria("ECRNumber", "ECR-1") }, TestDatabase.Login());

            Assert.Equal(new[] { "913301 ECR-1 ECN-1 BOLT2" }, JsonConvert.DeserializeObject<List<ECRPicklistDTO>>(json).Select(e => e.Id + " " + e.ECRNumber + " " + e.ECNNumber + " " + e.ToItemCode));
        }

        [Fact]
        public void DeleteRemovesTheECRWithItsLinesAndLeavesTheOthers()
        {
            SetUp();

            // Delete's bool comes back boxed as an object, so it is compared with true through
            // Assert.Equal.
            object deleted = Program.Run("ECRBLL", "Delete", new[] { "913301" }, TestDatabase.Login());

            Assert.Equal(true, deleted);
            Assert.Equal(new[] { "913302" }, TestDatabase.Rows("SELECT ECRID FROM TECR"));
            Assert.Equal(new[] { "913302" }, TestDatabase.Rows("SELECT ECRID FROM TECRDETAIL"));
            // COUNT(*) comes back as a 64-bit value, so the expected value is 0L; a plain int 0
            // would not compare equal.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TECRITEM"));
        }
    }
}
