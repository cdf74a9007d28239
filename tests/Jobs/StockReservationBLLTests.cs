/*
 * Exercises the stock reservation business layer through Program.Run: saving new and edited
 * reservations with automatic numbering, refusing a date outside the period, reading and deleting
 * one reservation, and listing pending demand and supply documents. The constructor wipes
 * reservations and re-creates the item, SKU, store, period and transaction type masters. xUnit
 * builds a new instance for every test, so each test starts from that state and can expect
 * numbering to begin at RSV/00001. Results are checked through returned messages, DTOs
 * deserialized from the returned JSON, or rows read back from TRESERVATION.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.StockReservation;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class StockReservationBLLTests
    {
        /// <summary>
        /// Runs before every test; each master row is deleted before being inserted so reruns do
        /// not collide with rows left by an earlier run.
        /// </summary>
        public StockReservationBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TRESERVATION");
            // Removing the auto-number row keyed VNO1141 is what lets every test expect its first
            // number to be RSV/00001.
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO1141'");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1141");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1142");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1143");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1144");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 1145");
            // OU 1 is inserted only if absent instead of being deleted and recreated.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE) VALUES (1, 'OU1') ON CONFLICT DO NOTHING");
            // The period runs from 1 April 2026 to 31 March 2027; the date-range test relies on
            // 2028 falling outside it.
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1142, 'FY26', '2026-04-01', '2027-03-31')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (1141, 'RSV', 'Reservation', -1, 1, 1142, 0)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1143, 'BOLT', 'Bolt')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1144, 'STD', 'Standard')");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (1145, 'MAIN', 'Main store')");
        }

        /// <summary>
        /// Builds a one-element array whose For fields point at allocation 81 and whose From fields
        /// are all -1, reserving from store 1145. An empty Number makes the save create a record,
        /// while an existing number makes it update that record.
        /// </summary>
        static string Reservation(string Date, double Quantity, string Number = "")
        {
            return "[{\"StockReservationId\":0,\"StockReservationReservationNumber\":\"" + Number + "\",\"OUId\":1,\"PeriodId\":1142,\"BIZTransactionTypeId\":1141,\"StockReservationReservationDate\":\"" + Date + "\","
                + "\"ForobjectHeaderTypeId\":-1899997952,\"ForobjectHeaderId\":71,\"ForobjectTypeId\":-1899997854,\"ForobjectId\":711,\"ForBiztransactionTypeId\":-1,\"ForAllotedAllocationId\":81,"
                + "\"ItemId\":1143,\"SKUId\":1144,\"LotId\":-1,\"PackId\":-1,\"StockReservationReservationFromType\":0,\"StoreId\":1145,"
                + "\"FromObjectHeaderTypeId\":-1,\"FromObjectHeaderId\":-1,\"FromObjectTypeId\":-1,\"FromObjectId\":-1,\"FromBIZTransactionTypeId\":-1,\"FromAllotedAllocationId\":-1,"
                + "\"StockReservationReservedQuantity\":" + Quantity + "}]";
        }

        [Fact]
        public void SaveStoresANewReservationUnderTheNextNumberAndAgainUpdatesIt()
        {
            string first = (string)Program.Run("StockReservationBLL", "SaveStockReservation", new[] { Reservation("2026-05-04T00:00:00", 12) }, TestDatabase.Login());
            // Resaving under RSV/00001 with quantity 15 updates the first record.
            string second = (string)Program.Run("StockReservationBLL", "SaveStockReservation", new[] { Reservation("2026-05-04T00:00:00", 15, "RSV/00001") }, TestDatabase.Login());

            Assert.Equal("Record saved with Number :RSV/00001", first);
            Assert.Equal("Record saved with Number :RSV/00001", second);
            // A single row holding 15 shows the second save changed the existing record rather
            // than adding another.
            Assert.Equal(new[] { "RSV/00001 1143 1145 81 15" }, TestDatabase.Rows("SELECT RESERVATIONNUMBER, ITEMID, STOREID, FORALLOTEDALLOCATIONID, RESERVEDQUANTITY FROM TRESERVATION"));
        }

        [Fact]
        public void SaveOfAnEditAndANewReservationGivesTheNewOneTheNextNumber()
        {
            Program.Run("StockReservationBLL", "SaveStockReservation", new[] { Reservation("2026-05-04T00:00:00", 12) }, TestDatabase.Login());
            // The second reservation differs in object 712 and allocation 82, so it is a separate
            // record.
            string other = Reservation("2026-05-04T00:00:00", 5).Replace("\"ForobjectId\":711", "\"ForobjectId\":712").Replace("\"ForAllotedAllocationId\":81", "\"ForAllotedAllocationId\":82");

            // TrimEnd and TrimStart splice the two one-element arrays into one array holding the
            // edit of RSV/00001 and the new reservation.
            string message = (string)Program.Run("StockReservationBLL", "SaveStockReservation", new[] { Reservation("2026-05-04T00:00:00", 15, "RSV/00001").TrimEnd(']') + "," + other.TrimStart('[') }, TestDatabase.Login());

            // The message reports the number given to the new record, not the edited one.
            Assert.Equal("Record saved with Number :RSV/00002", message);
            Assert.Equal(new[] { "RSV/00001 81 15", "RSV/00002 82 5" }, TestDatabase.Rows("SELECT RESERVATIONNUMBER, FORALLOTEDALLOCATIONID, RESERVEDQUANTITY FROM TRESERVATION ORDER BY FORALLOTEDALLOCATIONID"));
        }

        [Fact]
        public void SaveOfADocumentReservationAgainUpdatesIt()
        {
            // A reservation drawn from a document: from type 1, no store (-1), and From fields
            // pointing at allocation 93 of type 1149.
            string fromOrder = "\"StockReservationReservationFromType\":1,\"StoreId\":-1,\"FromObjectHeaderTypeId\":-1899997952,\"FromObjectHeaderId\":73,\"FromObjectTypeId\":-1899997854,\"FromObjectId\":731,\"FromBIZTransactionTypeId\":1149,\"FromAllotedAllocationId\":93,";
            // The Replace calls must match Reservation's text exactly. If either does not match,
            // the string passes through unchanged and the test would save a store reservation
            // instead.
            string Document(double Quantity, string Number) => Reservation("2026-05-04T00:00:00", Quantity, Number).Replace("\"StockReservationReservationFromType\":0,\"StoreId\":1145,", "")
                .Replace("\"FromObjectHeaderTypeId\":-1,\"FromObjectHeaderId\":-1,\"FromObjectTypeId\":-1,\"FromObjectId\":-1,\"FromBIZTransactionTypeId\":-1,\"FromAllotedAllocationId\":-1,", fromOrder);

            Program.Run("StockReservationBLL", "SaveStockReservation", new[] { Document(12, "") }, TestDatabase.Login());
            Program.Run("StockReservationBLL", "SaveStockReservation", new[] { Document(15, "RSV/00001") }, TestDatabase.Login());

            // One row with From allocation 93 and quantity 15 shows the document reservation is
            // updated in place as well.
            Assert.Equal(new[] { "RSV/00001 93 15" }, TestDatabase.Rows("SELECT RESERVATIONNUMBER, FROMALLOTEDALLOCATIONID, RESERVEDQUANTITY FROM TRESERVATION"));
        }

        [Fact]
        public void SaveRefusesADateOutsideThePeriod()
        {
            // The business error reaches the test wrapped in TargetInvocationException, with the
            // message on InnerException.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("StockReservationBLL", "SaveStockReservation", new[] { Reservation("2028-01-04T00:00:00", 12) }, TestDatabase.Login()));

            Assert.Equal("StockReservation Date is Not in financial Range", thrown.InnerException.Message);
            // The refused save leaves no row behind.
            Assert.Empty(TestDatabase.Rows("SELECT RESERVATIONID FROM TRESERVATION"));
        }

        [Fact]
        public void GetStockReservationGivesTheReservationWithItsItemAndStore()
        {
            // Inserted directly with id 5, so the read does not depend on SaveStockReservation.
            TestDatabase.Execute("INSERT INTO TRESERVATION (RESERVATIONID, OUID, PERIODID, BIZTRANSACTIONTYPEID, RESERVATIONNUMBER, ITEMID, SKUID, STOREID, RESERVEDQUANTITY) VALUES (5, 1, 1142, 1141, 'RSV/00005', 1143, 1144, 1145, 7)");

            string json = (string)Program.Run("StockReservationBLL", "GetStockReservation", new[] { "5" }, TestDatabase.Login());

            StockReservationDTO reservation = JsonConvert.DeserializeObject<StockReservationDTO>(json);
            // ItemCode, SKUCode and StoreName are filled from the masters the constructor seeded.
            Assert.Equal("RSV/00005 BOLT STD Main store 7", reservation.StockReservationReservationNumber + " " + reservation.ItemCode + " " + reservation.SKUCode + " " + reservation.StoreName + " " + reservation.StockReservationReservedQuantity);
        }

        [Fact]
        public void DeleteStockReservationRemovesThatReservationOnly()
        {
            // Two rows with only id and number are enough for the delete to select by id.
            TestDatabase.Execute("INSERT INTO TRESERVATION (RESERVATIONID, RESERVATIONNUMBER) VALUES (5, 'RSV/00005'), (6, 'RSV/00006')");

            string message = (string)Program.Run("StockReservationBLL", "DeleteStockReservation", new[] { "5" }, TestDatabase.Login());

            Assert.Equal("Record Deleted..", message);
            Assert.Equal(new[] { "6" }, TestDatabase.Rows("SELECT RESERVATIONID FROM TRESERVATION"));
        }

        /// <summary>
        /// Pending allocations of a demand document (class 1146, nature 1) and of a supply document
        /// (class 1147, nature 2), one of each fully served (nothing pending).
        /// </summary>
        static void Pending()
        {
            // Allocations 92 and 94 have pending quantity 0; the list tests rely on these being
            // left out.
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID IN (1146, 1147)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (1148, 1149)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, RESERVATIONNATURE) VALUES (1146, 'SO', 1), (1147, 'PO', 2)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1148, 'SO', 'Sales order', 1146, 1, 1142), (1149, 'PO', 'Purchase order', 1147, 1, 1142)");
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, ITEMID, SKUID, DOCUMENTNUMBER, DOCUMENTDATE, REFERENCENUMBER, PENDINGQUANTITY) VALUES "
                + "(91, 1148, -1899997952, 71, 1143, 1144, 'SO/00071', '2026-05-01', '', 10), (92, 1148, -1899997952, 72, 1143, 1144, 'SO/00072', '2026-05-02', 'R-2', 0), "
                + "(93, 1149, -1899997952, 73, 1143, 1144, 'PO/00073', '2026-05-03', 'R-3', 25), (94, 1149, -1899997952, 74, 1143, 1144, 'PO/00074', '2026-05-04', 'R-4', 0)");
        }

        [Fact]
        public void GetSelectListReservationForGivesTheDemandDocumentsStillPending()
        {
            Pending();

            // "1" here and "0" at 476 choose between the demand and supply lists, and an empty
            // SectionCriteriaList applies no filter.
            string json = (string)Program.Run("StockReservationBLL", "GetSelectListReservationFor", new[] { "1", "0", "10", "{\"SectionCriteriaList\":[]}" }, TestDatabase.Login());

            List<StockReservationSelectDTO> documents = JsonConvert.DeserializeObject<List<StockReservationSelectDTO>>(json);
            // Only allocation 91 comes back: 92 has nothing pending and the PO rows are supply.
            // Its empty reference is returned as "NONE".
            Assert.Equal(new[] { "SO/00071 NONE BOLT 91" }, documents.Select(d => d.DocumentNumber + " " + d.ReferenceNumber + " " + d.ItemCode + " " + d.AllotedAllocationId));
        }

        [Fact]
        public void GetSelectListReservationFromGivesTheSupplyDocumentsStillPending()
        {
            Pending();

            string json = (string)Program.Run("StockReservationBLL", "GetSelectListReservationFrom", new[] { "0", "0", "10", "{\"SectionCriteriaList\":[]}" }, TestDatabase.Login());

            List<StockReservationSelectDTO> documents = JsonConvert.DeserializeObject<List<StockReservationSelectDTO>>(json);
            // Only the PO with header 73 comes back, because allocation 94 has nothing pending.
            Assert.Equal(new[] { "PO/00073 R-3 73" }, documents.Select(d => d.DocumentNumber + " " + d.ReferenceNumber + " " + d.ObjectHeaderId));
        }
    }
}
