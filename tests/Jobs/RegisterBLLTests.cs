/*
 * Integration tests for the RegisterBLL reports, run against a shared test database. Each test
 * deletes and then inserts rows under fixed ids, calls a report by name through Program.Run with
 * string arguments, a JSON criteria built by StockReportRows.Criteria and a login, and compares
 * chosen fields of the JSON returned. StockReportRows.Fields turns those fields into one
 * space-joined string per row for the comparison. Seeders such as
 * StockLedgerBLLTests.SetUpMasters, MMReportsBLLTests.Orders, ChargedSale, DyeingChain and
 * HardwareSoldAtAQuartersMargin must run before the rows a test adjusts on top of them. A report's
 * own failure reaches the test wrapped in a TargetInvocationException, and a trailing "true"
 * argument makes some reports return a row count as a string.
 */
using System;
using System.Linq;
using System.Reflection;
using Evrenia.MM.Example;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Evrenia.MM.Tests
{
    /// <summary>
    /// The same ids are reused across tests with different contents (party 1501 is JW15, SUP15 or
    /// CUS15 depending on the test), so each test reseeds what it reads before calling the report.
    /// xUnit runs the tests of one class one after another by default, which keeps these rewrites
    /// from overlapping.
    /// </summary>
    public class RegisterBLLTests
    {
        /// <summary>
        /// Party 1501 sends goods out on DC/1 and takes them back on MIN/1; the report sets one
        /// quantity against the other for that party only.
        /// </summary>
        [Fact]
        public void GetPartyWiseTrackingReportSetsThePartysDeliveriesAgainstItsReceipts()
        {
            // Masters shared with the stock ledger tests are laid down first; the rows below refer
            // to them by id.
            StockLedgerBLLTests.SetUpMasters();
            // Deleting the fixed ids before inserting lets the test run again on the same database
            // without key clashes; the documents go before the parties they name.
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1581, 1582, 1583)");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1501, 'JW15', 'Job worker 15'), (1502, 'JW16', 'Job worker 16')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID) VALUES "
                + "(1581, 'DC/1', '2026-04-02', 1502, 1, 1501), (1582, 'MIN/1', '2026-04-09', 1501, 1, 1501), (1583, 'DC/2', '2026-04-03', 1502, 1, 1502)");
            // The seventh argument is the quantity the report sums: 10 for DC/1 and 8 for MIN/1,
            // as the expected DCQuantity and MINQuantity show.
            StockReportRows.Ledger(1581, "DC/1", "2026-04-02", 1502, 1501, 1, 10, 2);
            StockReportRows.Ledger(1582, "MIN/1", "2026-04-09", 1501, 1501, 0, 8, 2);
            StockReportRows.Ledger(1583, "DC/2", "2026-04-03", 1502, 1502, 1, 5, 1);

            // "0" and "10" come ahead of the criteria; the paging test near the end of the class
            // shows the second one limiting the rows returned. Only PartyId 1501 is filtered, with
            // no dates, so DC/2 of party 1502 stays out.
            string json = (string)Program.Run("RegisterBLL", "GetPartyWiseTrackingReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "PartyId", "1501") }, TestDatabase.Login());

            // One row for JW15: DCQuantity 10, MINQuantity 8, Difference 10 - 8 = 2 and Percentage
            // 8 / 10 × 100 = 80.
            Assert.Equal(new[] { "JW15 10 8 2 80" }, StockReportRows.Fields(json, "PartyCode", "DCQuantity", "MINQuantity", "Difference", "Percentage"));
        }

        /// <summary>
        /// Each lot of item 1501 is listed with every posting against it, in the report's own
        /// order, since no sort is applied before comparing.
        /// </summary>
        [Fact]
        public void GetBatchHistoryRegisterGivesEachLotsPostingsWithTheirParty()
        {
            StockReportRows.LotSeed();
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1501");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1501, 'SUP15', 'Supplier 15')");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1501");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYID) VALUES (1501, 'SUP15-B', 1501)");
            // Every lot row of item 1501 except the PHY/10 posting gets party branch 1501, so that
            // posting's PartyCode comes back empty, which is the double space in "PHY  ST15".
            TestDatabase.Execute("UPDATE TLOTDETAIL SET PARTYBRANCHID = 1501 WHERE ITEMID = 1501 AND STOCKLEDGERNUMBER <> 'PHY/10'");

            string json = (string)Program.Run("RegisterBLL", "GetBatchHistoryRegister", new[] { "0", "10", StockReportRows.Criteria(null, null, "ItemId", "1501") }, TestDatabase.Login());

            // Rows run L-A then L-B and, within L-A, GRN/1, INV/3, GRN/9; the comparison is
            // order-sensitive. Quantities and stock post types are those LotSeed posted, with
            // SUP15 reached through branch 1501.
            Assert.Equal(new[] { "L-A GRN/1 GRN SUP15 ST15 0 10", "L-A INV/3 SAL SUP15 ST15 1 4", "L-A GRN/9 GRN SUP15 ST15 0 1", "L-B GRN/2 GRN SUP15 ST15 0 5", "L-B PHY/10 PHY  ST15 3 5" },
                StockReportRows.Fields(json, "LotNumber", "StockLedgerNumber", "BiztransactionTypeCode", "PartyCode", "StoreCode", "StockPostType", "Quantity"));
        }

        /// <summary>
        /// Production PRD/7 makes 2 NUT from 4 BOLT; the report pairs the output line's lot with
        /// the input line's lot through the lot rows that name each line.
        /// </summary>
        [Fact]
        public void GetMappedBatchDetailsRegisterPairsEachOutputLotWithItsInputLot()
        {
            StockReportRows.LotSeed();
            // Rows are removed from the production's item line up to its head, the reverse of the
            // insert order below.
            TestDatabase.Execute("DELETE FROM TPRODUCTIONITEMS WHERE PRODUCTIONITEMID = 15011");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL WHERE PRODUCTIONDETAILID = 1501");
            TestDatabase.Execute("DELETE FROM TPRODUCTION WHERE PRODUCTIONID = 1501");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, BIZTRANSACTIONTYPEID, OUID, PERIODID, PRODUCTIONDATE, PRODUCTIONNUMBER) VALUES (1501, 1501, 1, 1, '2026-04-21', 'PRD/7')");
            // Detail 1501 is the output line: item 1502, quantity 2.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, ITEMID, SKUID, QUANTITY) VALUES (1501, 1501, 1, 1502, 1502, 2)");
            // Production item 15011 is the input line under detail 1501: item 1501, good quantity
            // 4.
            TestDatabase.Execute("INSERT INTO TPRODUCTIONITEMS (PRODUCTIONITEMID, PRODUCTIONDETAILID, SLNO, ITEMID, SKUID, GOODQUANTITY) VALUES (15011, 1501, 1, 1501, 1501, 4)");
            // The nut lot L-OUT made and the bolt lot L-A used, each the first lot row of its line.
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, SLNO, LOTID, ITEMID, SKUID, QUANTITY, OUID, STOREID, STOCKLEDGERNUMBER, STOCKLEDGERDATE) VALUES "
                + "(1501, -1399999705, 1501, -1, 1501, 1, 1503, 1502, 1502, 2, 1, 1501, 'PRD/7', '2026-04-21'), (1501, -1399999705, 1501, -1, 15011, 1, 1501, 1501, 1501, 4, 1, 1501, 'PRD/7', '2026-04-21')");

            // ProductionId 1501 narrows the report to PRD/7.
            string json = (string)Program.Run("RegisterBLL", "GetMappedBatchDetailsRegister", new[] { "0", "10", StockReportRows.Criteria(null, null, "ProductionId", "1501") }, TestDatabase.Login());

            // Lot 1503 on OBJECTID 1501 comes back as L-OUT for NUT with 2, and lot 1501 on
            // OBJECTID 15011 as L-A for BOLT: the lot row's OBJECTID picks the line, the detail id
            // for the output and the production-item id for the input.
            Assert.Equal(new[] { "PRD/7 NUT 2 L-OUT BOLT L-A" }, StockReportRows.Fields(json, "ProductionNumber", "OutputItemCode", "OutputQuantity", "LotNumber", "InputItemCode", "InputLotNumber"));
        }

        /// <summary>
        /// Of two invoices to the same customer, only the one without a lorry receipt number is
        /// listed, with its ship-to and transport details.
        /// </summary>
        [Fact]
        public void GetLRPendingGivesTheSalesInvoicesShippedWithoutALorryReceipt()
        {
            StockReportRows.Seed();
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1584, 1585)");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID IN (1501, 1503)");
            // Party 1503 serves as the transporter: the invoices' TRANSPORTERID points at it, and
            // TRN15 is the TransporterCode expected.
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1501, 'CUS15', 'Customer 15'), (1503, 'TRN15', 'Transporter 15')");
            TestDatabase.Execute("DELETE FROM MCITY WHERE CITYID = 1501");
            TestDatabase.Execute("INSERT INTO MCITY (CITYID, CITYCODE, CITYNAME) VALUES (1501, 'MDU', 'Madurai')");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID = 1503");
            // Ship-to address 1503 gives the expected CityName Madurai through CITYID 1501 and the
            // ZIPCode 625001.
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, ZIPCODE, CITYID) VALUES (1503, '1 Main Road', '625001', 1501)");
            TestDatabase.Execute("DELETE FROM MDRIVER WHERE DRIVERID = 1501");
            TestDatabase.Execute("INSERT INTO MDRIVER (DRIVERID, DRIVERNAME) VALUES (1501, 'Ravi')");
            TestDatabase.Execute("DELETE FROM MVEHICLE WHERE VEHICLEID = 1501");
            TestDatabase.Execute("INSERT INTO MVEHICLE (VEHICLEID, VEHICLENUMBER) VALUES (1501, 'TN59 1234')");
            TestDatabase.Execute("DELETE FROM MINSURANCE WHERE INSURANCEID = 1501");
            TestDatabase.Execute("INSERT INTO MINSURANCE (INSURANCEID, POLICYNUMBER) VALUES (1501, 'POL-1')");
            // Both invoices are for party 1501 with the same ship-to, transporter, vehicle, driver
            // and insurance; they differ in number, date, value and LRNUMBER, which is empty on
            // INV/84 and LR-9 on INV/85.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID, SHIPTOADDRESSID, MODEOFDELIVERY, TRANSPORTERID, VEHICLEID, DRIVERID, INSURANCEID, LRNUMBER, TOTALNETVALUE) VALUES "
                + "(1584, 'INV/84', '2026-04-20', 1503, 1, 1501, 1503, 1, 1503, 1501, 1501, 1501, '', 120), (1585, 'INV/85', '2026-04-21', 1503, 1, 1501, 1503, 1, 1503, 1501, 1501, 1501, 'LR-9', 80)");

            string json = (string)Program.Run("RegisterBLL", "GetLRPending", new[] { "0", "10", StockReportRows.Criteria(null, null, "PartyId", "1501") }, TestDatabase.Login());

            // Only INV/84, worth 120, is expected; INV/85 with its lorry receipt LR-9 is left out.
            // Each master joined above surfaces in the row.
            Assert.Equal(new[] { "INV/84 120 CUS15 Madurai 625001 TRN15 TN59 1234 Ravi POL-1" },
                StockReportRows.Fields(json, "DocumentNumber", "TotalNetValue", "PartyCode", "CityName", "ZIPCode", "TransporterCode", "VehicleNumber", "DriverName", "PolicyNumber"));
        }

        /// <summary>
        /// Party-level totals of quantity, value, cost and margin over the seeded orders, with cost
        /// and realisation set by the updates below.
        /// </summary>
        [Fact]
        public void MarginSummaryReportGivesEachPartysValueCostAndMarginOfItsActiveDocuments()
        {
            // Orders lays down documents 1591–1593, whose lines the expected rows show as SUP15's
            // 10 bolts at 2 and 5 nuts at 1 and SUP16's 6 bolts at 3.
            MMReportsBLLTests.Orders();
            TestDatabase.Execute("DELETE FROM MCURRENCY WHERE CURRENCYID = 1501");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE, CURRENCYNAME) VALUES (1501, 'INR', 'Rupee')");
            TestDatabase.Execute("UPDATE TMMHEAD SET CURRENCYID = 1501 WHERE DOCUMENTID IN (1591, 1592, 1593)");
            // Realisation is set equal to net value and posted cost to 0.75 of the rate, so every
            // line's cost is three quarters of its value and margin on cost comes to 0.25 / 0.75 =
            // 33.33 per cent. For SUP15's 10 bolts at 2 that is a cost of 10 × 1.5 = 15.
            TestDatabase.Execute("UPDATE TMMDETAIL SET ITEMREALISATIONVALUE = ITEMNETVALUE, ITEMPOSTEDCOST = RATE * 0.75 WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID IN (1501, 1502)");
            // Both items are tied to unit 1 through MITEMOU before the call.
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID) VALUES (1501, 1501, 1), (1502, 1502, 1)");

            // The first argument precedes the paging pair seen elsewhere; with "0" the rows come
            // back per party, keyed by party code. The April 2026 range and type 1506 pick the
            // orders.
            string json = (string)Program.Run("RegisterBLL", "MarginSummaryReport", new[] { "0", "0", "10",
                StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "BizTransactionTypeId", "1506") }, TestDatabase.Login());

            // SUP15: one order, 10 + 5 = 15 pieces worth 20 + 5 = 25, cost 18.75, margin 6.25,
            // 6.25 / 18.75 = 33.33 per cent. SUP16: 6 bolts worth 18, cost 13.5, margin 4.5. Rows
            // are sorted before comparing, since the report's order isn't asserted.
            Assert.Equal(new[] { "SUP15 1 15 25 18.75 6.25 33.33", "SUP16 1 6 18 13.5 4.5 33.33" },
                StockReportRows.Fields(json, "Code", "NumberOfOrder", "Quantity", "Value", "Cost", "Margin", "MarginPercentCost").OrderBy(r => r));
        }

        /// <summary>
        /// Same orders and cost rule as the summary, broken down by party and item and with each
        /// line's unit of measure.
        /// </summary>
        [Fact]
        public void MarginDetailReportGivesEachPartyAndItemsValueCostAndRealisation()
        {
            MMReportsBLLTests.Orders();
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1501");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1501, 'NOS', 'Numbers')");
            // Lines get UOM NOS plus the same realisation and cost rule as in the summary, so each
            // row's cost is 0.75 of its value and realisation equals its value.
            TestDatabase.Execute("UPDATE TMMDETAIL SET TRANSACTIONUOMID = 1501, ITEMREALISATIONVALUE = ITEMNETVALUE, ITEMPOSTEDCOST = RATE * 0.75 WHERE DOCUMENTID IN (1591, 1592, 1593)");
            // OUId 1 is added to the type and the April range.
            string criteria = StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "OUId", "1", "BizTransactionTypeId", "1506");

            // MarginDetailReportNew with "0" returns one row per party and item.
            string json = (string)Program.Run("RegisterBLL", "MarginDetailReportNew", new[] { "0", "0", "10", criteria }, TestDatabase.Login());

            // SUP15 BOLT: 10 pieces, value 20, cost 15 (10 × 2 × 0.75), realisation 20; SUP15 NUT:
            // 5, 5, 3.75, 5; SUP16 BOLT: 6, 18, 13.5, 18.
            Assert.Equal(new[] { "SUP15 BOLT NOS 10 20 15 20", "SUP15 NUT NOS 5 5 3.75 5", "SUP16 BOLT NOS 6 18 13.5 18" },
                StockReportRows.Fields(json, "Code", "ItemCode", "UomCode", "Quantity", "Value", "Cost", "Realisation").OrderBy(r => r));
        }

        /// <summary>
        /// With every good quantity 0 the per-item totals keep their value and realisation but
        /// carry no cost, and the margin on cost is given as 0 rather than failing on a zero cost.
        /// </summary>
        [Fact]
        public void MarginSummaryReportNewItemTotalsGiveNoMarginOnCostWhenNothingGoodWasCosted()
        {
            MMReportsBLLTests.Orders();
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1501");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1501, 'NOS', 'Numbers')");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID IN (1501, 1502)");
            // Branches 1501 and 1502 carry the same ids as the parties, so setting PARTYBRANCHID =
            // PARTYID on the orders links each order to its party's branch.
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYID) VALUES (1501, 'SUP15-B', 1501), (1502, 'SUP16-B', 1502)");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID IN (1501, 1502)");
            // Each branch gets an address through OBJECTTYPEID and OBJECTID 1501 or 1502.
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, OBJECTTYPEID, OBJECTID) VALUES (1501, 'Road 1', -1899999839, 1501), (1502, 'Road 2', -1899999839, 1502)");
            TestDatabase.Execute("UPDATE TMMHEAD SET PARTYBRANCHID = PARTYID WHERE DOCUMENTID IN (1591, 1592, 1593)");
            // Every line carries a posted cost, but none a good quantity.
            TestDatabase.Execute("UPDATE TMMDETAIL SET TRANSACTIONUOMID = 1501, ITEMREALISATIONVALUE = ITEMNETVALUE, ITEMPOSTEDCOST = RATE * 0.75, GOODQUANTITY = 0 WHERE DOCUMENTID IN (1591, 1592, 1593)");

            // With "1" the rows are per item, keyed by item code, where MarginSummaryReport's "0"
            // run gave party codes.
            string json = (string)Program.Run("RegisterBLL", "MarginSummaryReportNew", new[] { "1", "0", "10",
                StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "BizTransactionTypeId", "1506") }, TestDatabase.Login());

            // BOLT: quantity 0, value 20 + 18 = 38; NUT: 0 and 5. Both margins on cost are 0, and
            // FinalRealisation 43 = 38 + 5 is the total across all rows, repeated on each.
            Assert.Equal(new[] { "BOLT 0 38 0 0 43", "NUT 0 5 0 0 43" },
                StockReportRows.Fields(json, "Code", "Quantity", "Value", "MarginPercentCost", "FinalMarginPercentCost", "FinalRealisation").OrderBy(r => r));
        }

        /// <summary>
        /// Period 1572's two weekly sub-periods supply the date range: each order falls into Week 1
        /// or Week 2 and each row is named after its sub-period.
        /// </summary>
        [Fact]
        public void MarginDetailReportNewByPeriodMergesTheClassesOfEachSubPeriodsItems()
        {
            MMReportsBLLTests.Orders();
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1501");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1501, 'NOS', 'Numbers')");
            TestDatabase.Execute("UPDATE TMMDETAIL SET TRANSACTIONUOMID = 1501 WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("DELETE FROM MGBPERIODDETAIL WHERE GBPERIODID = 1572");
            TestDatabase.Execute("DELETE FROM MGBPERIOD WHERE GBPERIODID = 1572");
            // The period covers all of April with PERIODTYPE 16 as stored; the sub-periods below
            // split it into 1–7 and 8–14 April.
            TestDatabase.Execute("INSERT INTO MGBPERIOD (GBPERIODID, GBPERIODFROMDATE, GBPERIODTODATE, PERIODTYPE) VALUES (1572, '2026-04-01', '2026-04-30', 16)");
            TestDatabase.Execute("INSERT INTO MGBPERIODDETAIL (GBPERIODDETAILID, GBPERIODID, SLNO, SUBPERIODNAME, SUBPERIODFROMDATE, SUBPERIODTODATE) VALUES "
                + "(15721, 1572, 1, 'Week 1', '2026-04-01', '2026-04-07'), (15722, 1572, 2, 'Week 2', '2026-04-08', '2026-04-14')");
            // No dates are given; PeriodId 1572 and BizTClassIsRequired 1 are sent together with
            // unit 1 and type 1506.
            string criteria = StockReportRows.Criteria(null, null, "OUId", "1", "PeriodId", "1572", "BizTClassIsRequired", "1", "BizTransactionTypeId", "1506");

            string json = (string)Program.Run("RegisterBLL", "MarginDetailReportNew", new[] { "1", "0", "10", criteria }, TestDatabase.Login());

            // Week 1 holds SUP15's order, 10 bolts worth 20 and 5 nuts worth 5, and Week 2 SUP16's
            // 6 bolts worth 18. The comparison keeps the report's order.
            Assert.Equal(new[] { "Week 1 BOLT 10 20", "Week 1 NUT 5 5", "Week 2 BOLT 6 18" },
                StockReportRows.Fields(json, "Name", "ItemCode", "Quantity", "Value"));
        }

        /// <summary>
        /// Margin grouped three levels deep over the orders set up by
        /// HardwareSoldAtAQuartersMargin.
        /// </summary>
        [Fact]
        public void GetMarginSummaryLevel3GivesTheMarginByCategoryStoreAndItem()
        {
            HardwareSoldAtAQuartersMargin();

            // The leading "2" precedes the paging pair; the rows carry three codes, here category,
            // store and item.
            string json = (string)Program.Run("RegisterBLL", "GetMarginSummaryLevel3", new[] { "2", "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506") }, TestDatabase.Login());

            // BOLT: 10 + 6 + 1 = 17 pieces worth 20 + 18 + 1 = 39, cost 0.75 × 39 = 29.25, margin
            // 9.75, 33.33 per cent on cost; NUT: 5 worth 5, cost 3.75, margin 1.25. The single
            // bolt worth 1 is the order that the summaries above do not show.
            Assert.Equal(new[] { "HW ST15 BOLT 17 39 29.25 9.75 33.33", "HW ST15 NUT 5 5 3.75 1.25 33.33" },
                StockReportRows.Fields(json, "Code1", "Code2", "Code3", "Quantity", "Value", "Cost", "Margin", "MarginPercentCost").OrderBy(r => r));
        }

        /// <summary>
        /// A group whose sale and realisation are both zero must still come back, with zero margin
        /// percentages on sale and on realisation instead of a division by zero.
        /// </summary>
        [Fact]
        public void GetMarginSummaryLevel3GivesAGroupWithNothingSoldOrRealisedNoShareOfThem()
        {
            HardwareSoldAtAQuartersMargin();
            // The nuts went out at no value (a transfer): nothing sold, nothing realised.
            TestDatabase.Execute("UPDATE TMMDETAIL SET ITEMNETVALUE = 0, ITEMREALISATIONVALUE = 0 WHERE DOCUMENTDETAILID = 15912");

            string json = (string)Program.Run("RegisterBLL", "GetMarginSummaryLevel3", new[] { "2", "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506") }, TestDatabase.Login());

            // BOLT keeps value 39 and cost 29.25, a margin of 9.75, which is 25 per cent of the
            // sale and of the realisation, both 39. NUT now has value 0 but still costs 3.75 (5 ×
            // 0.75), and both its margin percentages are 0.
            Assert.Equal(new[] { "HW ST15 BOLT 39 29.25 25 25", "HW ST15 NUT 0 3.75 0 0" },
                StockReportRows.Fields(json, "Code1", "Code2", "Code3", "Value", "Cost", "MarginPercentSale", "MarginPercentRealisation").OrderBy(r => r));
        }

        /// <summary>
        /// The orders of MMReportsBLLTests, their items in the category HW, their lines posted to the account
        /// SALES, realised at their net value and costed at three quarters of their rate.
        /// </summary>
        private static void HardwareSoldAtAQuartersMargin()
        {
            // Starts from the shared orders so the updates below have lines to act on.
            MMReportsBLLTests.Orders();
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 1501");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (1501, 'HW', 'Hardware')");
            // Both items go into category HW, the first code of each level-3 row.
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = 1501 WHERE ITEMID IN (1501, 1502)");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 1501");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (1501, 'SALES', 'Sales')");
            // Per-unit cost is 0.75 of the rate: bolts at 2 cost 1.5 each and nuts at 1 cost 0.75,
            // which the reports give multiplied by quantity, 15 and 3.75 for SUP15's order.
            TestDatabase.Execute("UPDATE TMMDETAIL SET ACCOUNTID = 1501, ITEMREALISATIONVALUE = ITEMNETVALUE, ITEMPOSTEDCOST = RATE * 0.75 WHERE DOCUMENTID IN (1591, 1592, 1593)");
        }

        /// <summary>
        /// Stock of each item with a store row, set against its reorder and maximum levels, with
        /// the store id sent both as text and as a number.
        /// </summary>
        [Fact]
        public void GetBelowROLReportGivesTheStockOfEachStoredItemAgainstItsLevelsWithTheStoreAsTextOrNumber()
        {
            StockLedgerBLLTests.SetUpMasters();
            // Store 1501 is put into unit 1, where the stock position below is also held.
            TestDatabase.Execute("UPDATE MSTORE SET OUID = 1 WHERE STOREID = 1501");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 1501");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (1501, 'HW', 'Hardware')");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1501");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1501, 'NOS', 'Numbers')");
            // Levels 15 and 50 are set on the item itself while MITEMOU gives 10 and 50 for unit
            // 1; the maximum is 50 either way, which is what the expected 40 rests on.
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = 1501, STOCKUOMID = 1501, DEFAULTSKUID = ITEMID, MINLEVEL = 15, MAXLEVEL = 50 WHERE ITEMID IN (1501, 1502)");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID, MINLEVEL, MAXLEVEL) VALUES (1501, 1501, 1, 10, 50), (1502, 1502, 1, 10, 50)");
            TestDatabase.Execute("DELETE FROM MITEMSTOCK WHERE ITEMSTOCKID = 1501");
            // Only the bolt has an item-stock row in store 1501, with reorder level 20 and bin R1,
            // and only the bolt appears in the result.
            TestDatabase.Execute("INSERT INTO MITEMSTOCK (ITEMSTOCKID, STOREID, ITEMID, SKUID, ROL, BINNUMBER) VALUES (1501, 1501, 1501, 1501, 20, 'R1')");
            // 12 in stock, 2 of them reserved.
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY, RESERVEDQUANTITY) VALUES (1, 1501, 1501, 1501, 12, 2)");

            // The same criteria are sent twice: as built, with the store id as the string "1501",
            // and with the quotes stripped so it arrives as the JSON number 1501. Both must give
            // the same row.
            foreach (string criteria in new[] { StockReportRows.Criteria(null, null, "StoreId", "1501"), StockReportRows.Criteria(null, null, "StoreId", "1501").Replace("\"1501\"", "1501") })
            {
                string json = (string)Program.Run("RegisterBLL", "GetBelowROLReport", new[] { "0", "0", "10", criteria }, TestDatabase.Login());

                // AvailableQuantity 12 less ReservedQuantity 2 gives SOH 10, below the ROL of 20;
                // POOrderQuantity 40 is the maximum level 50 less that 10.
                Assert.Equal(new[] { "HW ST15 BOLT NOS R1 20 12 2 10 40 3" },
                    StockReportRows.Fields(json, "ItemCategoryCode", "Storecode", "ItemCode", "UomCode", "BinNumber", "ROL", "AvailableQuantity", "ReservedQuantity", "SOH", "POOrderQuantity", "RequiredQuantity"));
            }
        }

        /// <summary>
        /// A reservation moves stock from one order's allocation to another's; the report names
        /// both documents and their parties.
        /// </summary>
        [Fact]
        public void GetReservationReportGivesEachReservationWithTheDocumentsItIsFromAndFor()
        {
            MMReportsBLLTests.Orders();
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID IN (1501, 1502)");
            // Branches map the allocations' PARTYBRANCHID to parties: 1501 to SUP15 and 1502 to
            // SUP16.
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYID) VALUES (1501, 'SUP15-B', 1501), (1502, 'SUP16-B', 1502)");
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15911, 15921)");
            // Allocation 15911 is PO/1 through branch 1501 and 15921 is PO/2 through branch 1502,
            // both of type 1506 for item 1501.
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERID, OBJECTID, ITEMID, SKUID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYBRANCHID, PENDINGQUANTITY) VALUES "
                + "(15911, 1506, 1591, 15911, 1501, 1501, 'PO/1', '2026-04-03', 1501, 4), (15921, 1506, 1592, 15921, 1501, 1501, 'PO/2', '2026-04-10', 1502, 6)");
            TestDatabase.Execute("DELETE FROM TRESERVATION WHERE ITEMID = 1501");
            // RES/1 takes 3 bolts from PO/1's allocation (FROMALLOTEDALLOCATIONID 15911) for
            // PO/2's (FORALLOTEDALLOCATIONID 15921), with 3 still standing.
            TestDatabase.Execute("INSERT INTO TRESERVATION (OUID, RESERVATIONNUMBER, ITEMID, SKUID, STOREID, RESERVEDFROMTYPE, FROMALLOTEDALLOCATIONID, FORALLOTEDALLOCATIONID, RESERVEDQUANTITY, BALANCEQUANTITY) VALUES "
                + "(1, 'RES/1', 1501, 1501, 1501, 1, 15911, 15921, 3, 3)");

            string json = (string)Program.Run("RegisterBLL", "GetReservationReport", new[] { "0", "0", "10", StockReportRows.Criteria(null, null, "ItemId", "1501") }, TestDatabase.Login());

            // ReservedFromType 1 comes back as the text Document. The For side is PO/2 of SUP16
            // and the From side PO/1 of SUP15, each reached through its allocation and branch.
            Assert.Equal(new[] { "BOLT Document PO/2 SUP16 PO/1 SUP15 ST15 3" },
                StockReportRows.Fields(json, "ItemCode", "ReservationFromType", "ForDocumentNumber", "ForPartyCode", "FromDocumentNumber", "FromPartyCode", "StoreCode", "BalanceQuantity"));
        }

        /// <summary>
        /// Each ordered line of a party is set against what later documents did with it, through
        /// the chain of pending allocations.
        /// </summary>
        [Fact]
        public void GetSalesVSActualReportSetsEachPartysOrderedItemsAgainstWhatWasDone()
        {
            MMReportsBLLTests.Orders();
            // PendingDocumentBLLTests leaves two schedules on PO/1's bolts, which this report joins.
            TestDatabase.Execute("DELETE FROM TMMSCHEDULE WHERE DOCUMENTDETAILID = 15911");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1501");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1501, 'NOS', 'Numbers')");
            // Actual quantity is copied from good quantity so each order line reports the pieces
            // ordered.
            TestDatabase.Execute("UPDATE TMMDETAIL SET TRANSACTIONUOMID = 1501, TRANSACTIONACTUALQUANTITY = GOODQUANTITY WHERE DOCUMENTID IN (1591, 1592, 1593)");
            // PO/1's bolts (10 open) met by 6 of receipt GRN/94.
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 1594");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1594");
            // GRN/94 is a receipt of party 1501 dated 15 April, inside the report's range.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID, STOREID, STATUS) VALUES (1594, 'GRN/94', '2026-04-15', 1501, 1, 1501, 1501, 0)");
            // 6 bolts at rate 2 on the receipt line.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, GOODQUANTITY, TRANSACTIONACTUALQUANTITY, RATE, TRANSACTIONUOMID) VALUES (15941, 1594, 1, 1501, 1501, 6, 6, 2, 1501)");
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15911, 15941)");
            // The receipt's allocation names PO/1's as its PREALLOTEDALLOCATIONID, which ties the
            // 6 received to the order; PO/1's allocation stands at 4 pending.
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, PREALLOTEDALLOCATIONID, OBJECTHEADERID, OBJECTID, ITEMID, SKUID, DOCUMENTNUMBER, DOCUMENTDATE, PENDINGQUANTITY) VALUES "
                + "(15911, -1, 1591, 15911, 1501, 1501, 'PO/1', '2026-04-03', 4), (15941, 15911, 1594, 15941, 1501, 1501, 'GRN/94', '2026-04-15', 0)");

            // Only type 1506 and party 1501 in April are asked for.
            string json = (string)Program.Run("RegisterBLL", "GetSalesVSActualReport", new[] { "0", "10",
                StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "BIZTransactionTypeId", "1506", "PartyId", "1501") }, TestDatabase.Login());

            // The BOLT row reads 10 ordered at 2 for a sale value of 20, 6 adjusted by GRN/94 and
            // 4 pending. PO/1's nut line also comes back and is filtered out before comparing.
            Assert.Equal(new[] { "SUP15 BOLT NOS 10 2 20 6 4 PO/1 GRN/94" },
                StockReportRows.Fields(json, "Code", "ItemCode", "UomCode", "Quantity", "Rate", "SaleValue", "ADJQuantity", "Pending", "DocumentNumber", "ADJDocumentNumber").Where(r => r.Contains("BOLT")));
        }

        /// <summary>
        /// Two order lines, one with no rate, each give their adjusted quantity and value and the
        /// share done; the line without a rate still comes through.
        /// </summary>
        [Fact]
        public void GetSalesVSActualReportGivesTheAdjustedShareOfEachLineAndBearsALineWithoutRate()
        {
            StockLedgerBLLTests.SetUpMasters();
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1501");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1501, 'NOS', 'Numbers')");
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15951, 15952, 15961, 15962)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (1595, 1596)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1595, 1596)");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 15951");
            // A class and type 15950 are built for this order alone, so no other seeded document
            // shares its type.
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 15950");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 15950");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, BIZTRANSACTIONCLASSNAME, STOCKPOSTTYPE) VALUES (15950, 'PO1595', 'Purchase order 1595', 2)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (15950, 'PO1595', 'Purchase order 1595', 15950, 1, 1)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (15951, 'SUP1595', 'Supplier 1595')");
            // PO/95 orders 10 bolts at 2 and 5 nuts free of charge (rate 0); GRN/96 (a type no other report lists) receives 6 bolts and 2 nuts.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID, STOREID, STATUS) VALUES "
                + "(1595, 'PO/95', '2026-04-05', 15950, 1, 15951, 1501, 0), (1596, 'GRN/96', '2026-04-15', 15961, 1, 15951, 1501, 0)");
            // The line ids 15951, 15952, 15961 and 15962 are reused as allocation ids below, one
            // allocation per line.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, GOODQUANTITY, TRANSACTIONACTUALQUANTITY, RATE, TRANSACTIONUOMID) VALUES "
                + "(15951, 1595, 1, 1501, 1501, 10, 10, 2, 1501), (15952, 1595, 2, 1502, 1502, 5, 5, 0, 1501), (15961, 1596, 1, 1501, 1501, 6, 6, 2, 1501), (15962, 1596, 2, 1502, 1502, 2, 2, 0, 1501)");
            // Each GRN/96 allocation points at the PO/95 allocation of the same item: 6 of 10
            // bolts leaves 4 pending, 2 of 5 nuts leaves 3.
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, PREALLOTEDALLOCATIONID, OBJECTHEADERID, OBJECTID, ITEMID, SKUID, DOCUMENTNUMBER, DOCUMENTDATE, PENDINGQUANTITY) VALUES "
                + "(15951, -1, 1595, 15951, 1501, 1501, 'PO/95', '2026-04-05', 4), (15952, -1, 1595, 15952, 1502, 1502, 'PO/95', '2026-04-05', 3), "
                + "(15961, 15951, 1596, 15961, 1501, 1501, 'GRN/96', '2026-04-15', 0), (15962, 15952, 1596, 15962, 1502, 1502, 'GRN/96', '2026-04-15', 0)");

            string json = (string)Program.Run("RegisterBLL", "GetSalesVSActualReport", new[] { "0", "10",
                StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "BIZTransactionTypeId", "15950", "PartyId", "15951") }, TestDatabase.Login());

            // BOLT: sale value 10 × 2 = 20, 6 adjusted worth 12, 60 per cent (12 of 20, or 6 of
            // 10). NUT: sale value 0, 2 adjusted worth 0 and a SalePercent of 0, the row still
            // returned despite the zero divisor.
            Assert.Equal(new[] { "SUP1595 BOLT 10 20 6 12 60", "SUP1595 NUT 5 0 2 0 0" },
                StockReportRows.Fields(json, "Code", "ItemCode", "Quantity", "SaleValue", "ADJQuantity", "ADJValue", "SalePercent"));
        }

        /// <summary>
        /// Open lines of type 1506 with their branch, work centre and the later document that
        /// worked against them.
        /// </summary>
        [Fact]
        public void GetIndentStatusRegisterGivesTheOpenLinesWithWhatWasDoneAgainstThem()
        {
            MMReportsBLLTests.Orders();
            // PendingDocumentBLLTests leaves two schedules on PO/1's bolts, which this report joins.
            TestDatabase.Execute("DELETE FROM TMMSCHEDULE WHERE DOCUMENTDETAILID = 15911");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1501");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1501, 'NOS', 'Numbers')");
            // Both items get stock UOM NOS, the UOMCode expected.
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 1501 WHERE ITEMID IN (1501, 1502)");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1501");
            // The branch name Supplier 15 works is what PartyBranchName shows.
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1501, 'SUP15-B', 'Supplier 15 works', 1501)");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 1501");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (1501, 'WC1', 'Press shop')");
            // PO/1's bolts: 10 ordered, 4 open after 6 received with GRN/94.
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15911, 15941)");
            // PO/1's allocation 15911 records 10 on the document and 4 pending for branch 1501 and
            // work centre 1501; GRN/94's allocation 15941 names it as predecessor and carries 6.
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, PREALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ITEMID, SKUID, OUID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYBRANCHID, WORKCENTERID, QUANTITY, PENDINGQUANTITY) VALUES "
                + "(15911, -1, 1506, 1591, -1899997854, 15911, 1501, 1501, 1, 'PO/1', '2026-04-03', 1501, 1501, 10, 4), (15941, 15911, 1501, 1594, -1899997854, 15941, 1501, 1501, 1, 'GRN/94', '2026-04-15', 1501, 1501, 6, 0)");

            string json = (string)Program.Run("RegisterBLL", "GetIndentStatusRegister", new[] { "0", "10",
                StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "BIZTransactionTypeId", "1506") }, TestDatabase.Login());

            // One row for PO/1's bolts: 10 on the document, 4 pending, rate 2 from the order line,
            // adjusted by GRN/94 with 6.
            Assert.Equal(new[] { "PO/1 BOLT NOS Supplier 15 works Press shop 10 4 2 GRN/94 6" },
                StockReportRows.Fields(json, "DocumentNumber", "ItemCode", "UOMCode", "PartyBranchName", "WorkCenterName", "DocumentQuantity", "PendingQuantity", "Rate", "AdjDocumentNumber", "AdjQuantity"));
        }

        /// <summary>Sale INV/88 of two pumps to customer 88 (control account DEBTORS), in unit OU88, its line charged CGST and SGST at 9 per cent, the document freight 50.</summary>
        internal static void ChargedSale()
        {
            // Charges, lines and head are removed before the masters they point to, the reverse of
            // the insert order below.
            TestDatabase.Execute("DELETE FROM TMMCHARGES WHERE DOCUMENTID = 8801");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 8801");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 8801");
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL WHERE CHARGEDETAILID IN (8801, 8802, 8803)");
            TestDatabase.Execute("DELETE FROM MCHARGEELEMENT WHERE CHARGEELEMENTID IN (8801, 8802, 8803)");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID IN (8801, 8802)");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID = 8801");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 8801");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 8801");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 8801");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 8801");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 8801");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 8801");
            TestDatabase.Execute("DELETE FROM MALLOCATION WHERE ALLOCATIONID = 8801");
            TestDatabase.Execute("DELETE FROM MCURRENCY WHERE CURRENCYID = 8801");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 8801");
            TestDatabase.Execute("DELETE FROM MTRANSACTIONTYPE WHERE TRANSACTIONTYPEID IN (8801, 8802)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 8801");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 8801");
            // Unit 8801 is cleared last and inserted first, ahead of every row that names it.
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID = 8801");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (8801, 'OU88', 'Branch 88')");
            // Class SAL with STOCKPOSTTYPE 1, and type 8801 in that class for the invoice.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, STOCKPOSTTYPE) VALUES (8801, 'SAL', 1)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (8801, 'SAL', 'Sale', 8801, 1, 1)");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (8801, 'FG', 'Finished goods')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, CATEGORYID) VALUES (8801, 'PUMP', 'Pump', 8801)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (8801, 'PUMP-S', 'Pump std')");
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, VATTINNUMBER) VALUES (8801, '8 Mill Road', 'TIN88')");
            // Customer account CUS88 has DEBTORS as its control account and address 8801, which
            // carries TIN88, as its default; the expected ControlAccountCode and VATTinNumber are
            // reachable only through this account.
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME, CONTROLACCOUNTID, DEFAULTADDRESSID) VALUES (8801, 'CUS88', 'Customer 88', 8802, 8801), (8802, 'DEBTORS', 'Sundry debtors', NULL, NULL)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (8801, 'CUS88', 'Customer 88')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (8801, 'CUS88-B', 'Customer 88 branch', 8801)");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (8801, 'ST88', 'Sales stores')");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME, DESCRIPTION) VALUES (8801, 'GEN88', 'General')");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE, CURRENCYNAME) VALUES (8801, 'INR', 'Rupee')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (8801, 'E88', 'Anand')");
            // GST (8801) becomes the head's tax type and NODUTY (8802) its duty type.
            TestDatabase.Execute("INSERT INTO MTRANSACTIONTYPE (TRANSACTIONTYPEID, TRANSACTIONTYPECODE, TRANSACTIONTYPENAME) VALUES (8801, 'GST', 'GST sale'), (8802, 'NODUTY', 'No duty')");
            TestDatabase.Execute("INSERT INTO MCHARGEELEMENT (CHARGEELEMENTID, CHARGEELEMENTCODE, CHARGEELEMENTNAME) VALUES (8801, 'CGST', 'Central GST'), (8802, 'SGST', 'State GST'), (8803, 'FRT', 'Freight')");
            // Charge details 8801–8803 bind the elements CGST, SGST and FRT to their natures; the
            // charge rows below refer to the details, not to the elements.
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGEELEMENTID, OPERATIONTYPE, CHARGENATURE) VALUES (8801, 8801, 0, 'CGST'), (8802, 8802, 0, 'SGST'), (8803, 8803, 0, 'FREIGHT')");
            // Head totals tie to the charges: basic 200, net and bill value 286 = 200 + 18 + 18 +
            // 50. Most master columns point at the 8801 rows above.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID, PARTYBRANCHID, STATUS, STOREID, FROMSTOREID, TOSTOREID, ALLOCATIONID, CURRENCYID, INCHARGEID, TAXTRANSACTIONTYPEID, DUTYTRANSACTIONTYPEID, TOTALITEMBASICVALUE, TOTALNETVALUE, BILLVALUE) VALUES (8801, 'INV/88', '2026-04-10', 8801, 8801, 8801, 8801, 1, 8801, 8801, 8801, 8801, 8801, 8801, 8801, 8802, 200, 286, 286)");
            // One line: 2 pumps at 100 = 200 basic, net and bill value 236 = 200 + 18 CGST + 18
            // SGST; the freight reaches only the head's total.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, TRANSACTIONACTUALQUANTITY, RATE, ITEMBASICVALUE, ITEMNETVALUE, BILLVALUEDETAIL) VALUES (8801, 8801, 1, 8801, 8801, 2, 100, 200, 236, 236)");
            // CGST and SGST take input 9 on 200 and give 18 each; the freight row has no line
            // (detail -1), takes input 50 calculated on 236 and gives 50, with AMOUNTPLUS 50
            // against 0 for the taxes.
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, SLNO, CHARGEDETAILID, INPUTTYPE, INPUTVALUE, CALCULATEDON, CALCULATEDVALUE, AMOUNTPLUS) VALUES (8801, 8801, 8801, 1, 8801, 0, 9, 200, 18, 0), (8802, 8801, 8801, 2, 8802, 0, 9, 200, 18, 0), (8803, 8801, -1, 3, 8803, 1, 50, 236, 50, 50)");
        }

        /// <summary>
        /// Charges listed per line, each with the line's item, category, party branch and control
        /// account.
        /// </summary>
        [Fact]
        public void GetItemLevelChargesRegisterGivesEachLinesChargesWithItsParty()
        {
            ChargedSale();

            string json = (string)Program.Run("RegisterBLL", "GetItemLevelChargesRegister", new[] { "0", "10", StockReportRows.Criteria(null, null, "PartyId", "8801") }, TestDatabase.Login());

            // Three rows, one per charge, all against the pump line with category FG, branch
            // CUS88-B and control account DEBTORS; the document-level freight appears beside the
            // line's taxes. Sorted before comparing.
            Assert.Equal(new[] { "INV/88 CUS88-B DEBTORS PUMP FG CGST 9 18", "INV/88 CUS88-B DEBTORS PUMP FG FRT 50 50", "INV/88 CUS88-B DEBTORS PUMP FG SGST 9 18" },
                StockReportRows.Fields(json, "DocumentNumber", "PartyBranchCode", "ControlAccountCode", "ItemCode", "ItemCategoryCode", "ChargeElementCode", "InputValue", "CalculatedValue").OrderBy(r => r));
        }

        [Fact]
        public void GetDocumentLevelChargesRegisterReportGivesEachDocumentsChargesInOrder()
        {
            ChargedSale();

            // BIZTransactionTypeId 8801 is the filter this report needs; the next test shows it
            // failing without one.
            string json = (string)Program.Run("RegisterBLL", "GetDocumentLevelChargesRegisterReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "8801") }, TestDatabase.Login());

            // Rows follow the charge serial numbers 1, 2, 3 with no sort applied, carrying account
            // CUS88 with TIN88, store ST88, tax type GST and incharge E88; AmountPlus is 0 for the
            // two taxes and 50 for the freight.
            Assert.Equal(new[] { "INV/88 CUS88 TIN88 ST88 GST E88 1 CGST 18 0", "INV/88 CUS88 TIN88 ST88 GST E88 2 SGST 18 0", "INV/88 CUS88 TIN88 ST88 GST E88 3 FRT 50 50" },
                StockReportRows.Fields(json, "DocumentNumber", "AccountCode", "VATTinNumber", "StoreCode", "TaxTransactionTypeCode", "InchargeCode", "ChargeSlNo", "ChargeElementCode", "CalculatedValue", "AmountPlus"));
        }

        [Fact]
        public void GetDocumentLevelChargesRegisterReportWantsATransactionType()
        {
            ChargedSale();

            // Only an OUId is given, no transaction type.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("RegisterBLL", "GetDocumentLevelChargesRegisterReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "OUId", "1") }, TestDatabase.Login()));

            // The report's failure arrives wrapped by the reflective call; its inner message must
            // carry the code UNID0208.
            Assert.Contains("UNID0208", thrown.InnerException.Message);
        }

        [Fact]
        public void GETOUWiseGSTReportGivesEachDocumentsGSTAndItsCount()
        {
            ChargedSale();
            // Ouid 8801 selects the unit holding INV/88.
            string criteria = StockReportRows.Criteria(null, null, "Ouid", "8801");

            string json = (string)Program.Run("RegisterBLL", "GETOUWiseGSTReport", new[] { "0", "0", "10", criteria }, TestDatabase.Login());
            // The same call with a trailing "true" returns the number of rows as a string.
            string count = (string)Program.Run("RegisterBLL", "GETOUWiseGSTReport", new[] { "0", "0", "10", criteria, "true" }, TestDatabase.Login());

            // One row per document: CGST and SGST at 9 per cent worth 18 each, with
            // BillValueDetail 236 from the line rather than the head's 286.
            Assert.Equal(new[] { "Branch 88 INV/88 CUS88 9 18 9 18 236" }, StockReportRows.Fields(json, "OUName", "DocumentNumber", "PartyCode", "CGSTPercent", "CGSTValue", "SGSTPercent", "SGSTValue", "BillValueDetail"));
            Assert.Equal("1", count);
        }

        [Fact]
        public void GETOUWiseGSTReportCountsADocumentsLinesAtTheSameRatesAsTheOneRowTheyGive()
        {
            // ChargedSale supplies the masters and charge details the second invoice reuses;
            // INV/88 stays in unit 8801, outside this test's filter.
            ChargedSale();
            TestDatabase.Execute("DELETE FROM TMMCHARGES WHERE DOCUMENTID = 8811");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 8811");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 8811");
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID = 8811");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 8811");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 8811");
            // A separate unit 8811 and a type in it keep INV/8811 apart from INV/88.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (8811, 'OU8811', 'Branch 8811')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (8811, 'SAL8811', 'Sale 8811', 8801, 8811, 1)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (8811, 'CUS8811', 'Customer 8811')");
            // Two pump lines of one invoice, both at CGST 9% and SGST 9%.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID, PARTYBRANCHID, STATUS, STOREID, FROMSTOREID, TOSTOREID, ALLOCATIONID, CURRENCYID, INCHARGEID, TAXTRANSACTIONTYPEID, DUTYTRANSACTIONTYPEID, TOTALITEMBASICVALUE, TOTALNETVALUE, BILLVALUE) VALUES (8811, 'INV/8811', '2026-04-12', 8811, 8811, 8811, 8801, 1, 8801, 8801, 8801, 8801, 8801, 8801, 8801, 8802, 300, 354, 354)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, TRANSACTIONACTUALQUANTITY, RATE, ITEMBASICVALUE, ITEMNETVALUE, BILLVALUEDETAIL) VALUES (88111, 8811, 1, 8801, 8801, 2, 100, 200, 236, 236), (88112, 8811, 2, 8801, 8801, 1, 100, 100, 118, 118)");
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, SLNO, CHARGEDETAILID, INPUTTYPE, INPUTVALUE, CALCULATEDON, CALCULATEDVALUE, AMOUNTPLUS) VALUES "
                + "(88111, 8811, 88111, 1, 8801, 0, 9, 200, 18, 0), (88112, 8811, 88111, 2, 8802, 0, 9, 200, 18, 0), (88113, 8811, 88112, 1, 8801, 0, 9, 100, 9, 0), (88114, 8811, 88112, 2, 8802, 0, 9, 100, 9, 0)");
            string criteria = StockReportRows.Criteria(null, null, "Ouid", "8811");

            string json = (string)Program.Run("RegisterBLL", "GETOUWiseGSTReport", new[] { "0", "0", "10", criteria }, TestDatabase.Login());
            string count = (string)Program.Run("RegisterBLL", "GETOUWiseGSTReport", new[] { "0", "0", "10", criteria, "true" }, TestDatabase.Login());

            // The two lines fold into one row: CGST 18 + 9 = 27, SGST 27, BillValueDetail 236 +
            // 118 = 354, while both percentages stay 9.
            Assert.Equal(new[] { "Branch 8811 INV/8811 9 27 9 27 354" }, StockReportRows.Fields(json, "OUName", "DocumentNumber", "CGSTPercent", "CGSTValue", "SGSTPercent", "SGSTValue", "BillValueDetail"));
            // The count of 1 matches that one row, not the two lines.
            Assert.Equal("1", count);
        }

        [Fact]
        public void GetOUWiseMonthlyGSTDashboardGivesTheDocumentsTheSummaryAndTheOnlineSales()
        {
            ChargedSale();

            // This report takes only the criteria and returns one JSON object; each of its three
            // arrays is turned back into a string and flattened like the other reports' rows.
            JObject dashboard = JObject.Parse((string)Program.Run("RegisterBLL", "GetOUWiseMonthlyGSTDashboard", new[] { StockReportRows.Criteria(null, null, "Ouid", "8801") }, TestDatabase.Login()));

            Assert.Equal(new[] { "INV/88 CUS88 18 18 236" }, StockReportRows.Fields(dashboard["OUWiseGSTDetailDTOs"].ToString(), "DocumentNumber", "PartyCode", "CGSTValue", "SGSTValue", "BillValueDetail"));
            // The summary groups by unit and transaction class: Branch 88 with class 8801, the
            // class of type SAL.
            Assert.Equal(new[] { "Branch 88 8801 18 18 236" }, StockReportRows.Fields(dashboard["OUWiseGSTSummaryDTOs"].ToString(), "OUName", "BIZTransactionClassId", "CGSTValue", "SGSTValue", "BillValueDetail"));
            // The online sales list shows INV/88 with CGST at 9 per cent worth 18 and a line bill
            // of 236.
            Assert.Equal(new[] { "INV/88 9 18 236" }, StockReportRows.Fields(dashboard["OUWiseGSTOnlineSalesDTOs"].ToString(), "DocumentNumber", "CGSTPercent", "CGSTValue", "BillValueDetail"));
        }

        /// <summary>
        /// Collections per salesman, summed per instrument, with the invoice each collection
        /// settles.
        /// </summary>
        [Fact]
        public void GetSalesCollectionReportSumsEachSalesmansCollectionsPerInstrument()
        {
            // Id ranges cover the instruments, allocations and voucher lines of all three
            // receipts.
            TestDatabase.Execute("DELETE FROM TINSTRUMENT WHERE INSTRUMENTLINEID BETWEEN 15711 AND 15739");
            TestDatabase.Execute("DELETE FROM TBILLALLOCATION WHERE BILLALLOCATIONLINEID BETWEEN 1571 AND 1579");
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERDETAILID BETWEEN 15711 AND 15739");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERID IN (1571, 1572, 1573)");
            TestDatabase.Execute("DELETE FROM MINSTRUMENT WHERE INSTRUMENTID IN (1571, 1572)");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 1571");
            TestDatabase.Execute("DELETE FROM MROUTE WHERE ROUTEID = 1571");
            TestDatabase.Execute("DELETE FROM MPRICECATEGORY WHERE PRICECATEGORYID = 1571");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID IN (1571, 1572, 1573)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1571");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 1571");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE) VALUES (1571, 'RCPT')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1571, 'RCPT', 'Receipt', 1571, 1, 1)");
            // CUS71 and CUS72 are the paying customers; CASH is the account the money goes to.
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (1571, 'CUS71', 'Customer 71'), (1572, 'CUS72', 'Customer 72'), (1573, 'CASH', 'Cash in hand')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1571, 'SM71', 'Salesman 71')");
            TestDatabase.Execute("INSERT INTO MROUTE (ROUTEID, ROUTECODE, ROUTENAME) VALUES (1571, 'R71', 'Route 71')");
            TestDatabase.Execute("INSERT INTO MPRICECATEGORY (PRICECATEGORYID, PRICECATEGORYCODE, PRICECATEGORYNAME) VALUES (1571, 'RET', 'Retail')");
            // Instrument types 0 and 1 come back as the texts Cash and Cheque.
            TestDatabase.Execute("INSERT INTO MINSTRUMENT (INSTRUMENTID, INSTRUMENTNAME, INSTRUMENTTYPE) VALUES (1571, 'Cash', 0), (1572, 'Cheque', 1)");
            // Two receipts in April (the first paid in two cash lines, the second by cheque) and one in May.
            TestDatabase.Execute("INSERT INTO TVOUCHER (VOUCHERID, VOUCHERNUMBER, VOUCHERDATE, OUID, BIZTRANSACTIONTYPEID) VALUES "
                + "(1571, 'RC/71', '2026-04-05', 1, 1571), (1572, 'RC/72', '2026-04-06', 1, 1571), (1573, 'RC/73', '2026-05-10', 1, 1571)");
            // Each voucher has a customer line (DETAILTYPE 1) of 300, 200 or 50 and a cash line
            // (DETAILTYPE 0) of the same amount.
            TestDatabase.Execute("INSERT INTO TVOUCHERDETAIL (VOUCHERDETAILID, VOUCHERID, SLNO, VOUCHERACCOUNTID, DETAILTYPE, VOUCHERAMOUNT) VALUES "
                + "(15711, 1571, 1, 1571, 1, 300), (15712, 1571, 2, 1573, 0, 300), (15721, 1572, 1, 1572, 1, 200), (15722, 1572, 2, 1573, 0, 200), "
                + "(15731, 1573, 1, 1571, 1, 50), (15732, 1573, 2, 1573, 0, 50)");
            // Bill allocations hang on the customer lines, name salesman 1571 as INCHARGEID with
            // route and price category, and settle INV/71, INV/72 and INV/73 with negative
            // amounts.
            TestDatabase.Execute("INSERT INTO TBILLALLOCATION (BILLALLOCATIONLINEID, VOUCHERDETAILID, SLNO, ALLOCATIONTYPE, REFERENCENUMBER, ALLOCATEDAMOUNT, INCHARGEID, ROUTEID, PRICECATEGORYID) VALUES "
                + "(1571, 15711, 1, 2, 'INV/71', -300, 1571, 1571, 1571), (1572, 15721, 1, 2, 'INV/72', -200, 1571, 1571, 1571), (1573, 15731, 1, 2, 'INV/73', -50, 1571, 1571, 1571)");
            // Instruments hang on the cash lines: RC/71's 300 in two cash instruments of 100 and
            // 200, RC/72's 200 by cheque CHQ-9 and RC/73's 50 in cash.
            TestDatabase.Execute("INSERT INTO TINSTRUMENT (INSTRUMENTLINEID, VOUCHERDETAILID, INSTRUMENTID, INSTRUMENTNUMBER, INSTRUMENTAMOUNT) VALUES "
                + "(15711, 15712, 1571, '', 100), (15712, 15712, 1571, '', 200), (15721, 15722, 1572, 'CHQ-9', 200), (15731, 15732, 1571, '', 50)");
            // April and salesman 1571 keep RC/73 of 10 May out.
            string criteria = StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "SalesManId", "1571");

            string json = (string)Program.Run("RegisterBLL", "GetSalesCollectionReport", new[] { "0", "0", "10", criteria }, TestDatabase.Login());
            string count = (string)Program.Run("RegisterBLL", "GetSalesCollectionReport", new[] { "0", "0", "10", criteria, "true" }, TestDatabase.Login());

            // Cash totals 100 + 200 = 300 against INV/71, whose allocation is shown as 300 though
            // stored as -300; the cheque gives 200 against INV/72. Sorted before comparing.
            Assert.Equal(new[] { "SM71 Cash Cash 300 300 INV/71", "SM71 Cheque Cheque 200 200 INV/72" },
                StockReportRows.Fields(json, "Code", "InstrumentName", "InstrumentType", "CollectionAmount", "AllocationAmount", "ReferenceNumber").OrderBy(r => r));
            // The count is 3 while two rows come back; April holds three instrument lines, 100 and
            // 200 in cash and 200 by cheque.
            Assert.Equal("3", count);
        }

        /// <summary>
        /// Sales per sub-period and item, with a row for a sub-period that sold nothing.
        /// </summary>
        [Fact]
        public void MarginDetailReportPeriodSumsEachSubPeriodsItemsAndShowsTheEmptyOnes()
        {
            MMReportsBLLTests.Orders();
            // All three orders move to unit 1571, so only they fall under the OUId criterion.
            TestDatabase.Execute("UPDATE TMMHEAD SET OUID = 1571 WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("DELETE FROM MGBPERIODDETAIL WHERE GBPERIODID = 1571");
            TestDatabase.Execute("DELETE FROM MGBPERIOD WHERE GBPERIODID = 1571");
            // Period 1571 covers April and is split below into three weeks, the third of which
            // holds no order.
            TestDatabase.Execute("INSERT INTO MGBPERIOD (GBPERIODID, GBPERIODFROMDATE, GBPERIODTODATE, PERIODTYPE) VALUES (1571, '2026-04-01', '2026-04-30', 15)");
            TestDatabase.Execute("INSERT INTO MGBPERIODDETAIL (GBPERIODDETAILID, GBPERIODID, SLNO, SUBPERIODNAME, SUBPERIODFROMDATE, SUBPERIODTODATE) VALUES "
                + "(15711, 1571, 1, 'Week 1', '2026-04-01', '2026-04-07'), (15712, 1571, 2, 'Week 2', '2026-04-08', '2026-04-14'), (15713, 1571, 3, 'Week 3', '2026-04-15', '2026-04-21')");
            // PeriodType 15 is the value stored on period 1571; the April range and unit 1571
            // narrow the documents.
            string criteria = StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "OUId", "1571", "PeriodType", "15");

            string json = (string)Program.Run("RegisterBLL", "MarginDetailReportPeriod", new[] { "1", "0", "10", criteria }, TestDatabase.Login());

            // Week 1: 10 bolts worth 20 and 5 nuts worth 5. Week 2: 7 bolts worth 19, SUP16's 6
            // worth 18 plus 1 worth 1 from SUP15. Week 3 still gets a row, with an empty item code
            // and zeros; SlNo is the sub-period's serial number.
            Assert.Equal(new[] { "1 Week 1 BOLT 10 20", "1 Week 1 NUT 5 5", "2 Week 2 BOLT 7 19", "3 Week 3  0 0" },
                StockReportRows.Fields(json, "SlNo", "Name", "ItemCode", "Quantity", "Value").OrderBy(r => r));
        }

        [Fact]
        public void MarginDetailReportPeriodRunsWithoutADateRangeAndByCity()
        {
            MMReportsBLLTests.Orders();
            TestDatabase.Execute("UPDATE TMMHEAD SET OUID = 1571 WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("DELETE FROM MGBPERIODDETAIL WHERE GBPERIODID = 1571");
            TestDatabase.Execute("DELETE FROM MGBPERIOD WHERE GBPERIODID = 1571");
            TestDatabase.Execute("INSERT INTO MGBPERIOD (GBPERIODID, GBPERIODFROMDATE, GBPERIODTODATE, PERIODTYPE) VALUES (1571, '2026-04-01', '2026-04-30', 15)");
            // Only two weeks this time.
            TestDatabase.Execute("INSERT INTO MGBPERIODDETAIL (GBPERIODDETAILID, GBPERIODID, SLNO, SUBPERIODNAME, SUBPERIODFROMDATE, SUBPERIODTODATE) VALUES "
                + "(15711, 1571, 1, 'Week 1', '2026-04-01', '2026-04-07'), (15712, 1571, 2, 'Week 2', '2026-04-08', '2026-04-14')");

            // No date range; the period alone frames the rows.
            string json = (string)Program.Run("RegisterBLL", "MarginDetailReportPeriod", new[] { "1", "0", "10", StockReportRows.Criteria(null, null, "OUId", "1571", "PeriodType", "15") }, TestDatabase.Login());

            Assert.Equal(new[] { "Week 1 BOLT 10", "Week 1 NUT 5", "Week 2 BOLT 7" }, StockReportRows.Fields(json, "Name", "ItemCode", "Quantity").OrderBy(r => r));

            // Supplier 15 of Pune, and supplier 16 of Chennai, with the salesman 1571.
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 1571");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1571, 'SM71', 'Salesman 71')");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYID) VALUES (1501, 'SUP15-B', 1501), (1502, 'SUP16-B', 1502)");
            // ON CONFLICT DO NOTHING keeps the city and country rows when they already exist
            // rather than deleting them.
            TestDatabase.Execute("INSERT INTO MCITY (CITYID, CITYCODE, CITYNAME) VALUES (1571, 'PNQ', 'Pune'), (1572, 'MAA', 'Chennai') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MCOUNTRY (COUNTRYID, COUNTRYCODE, COUNTRYNAME) VALUES (1571, 'IN', 'India') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID IN (1501, 1502)");
            // Branch addresses put SUP15's branch in Pune (1571) and SUP16's in Chennai (1572).
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, CITYID, COUNTRYID, OBJECTTYPEID, OBJECTID) VALUES (1501, 'Road 1', 1571, 1571, -1899999839, 1501), (1502, 'Road 2', 1572, 1571, -1899999839, 1502)");
            // Orders now carry branch ids equal to their party ids and salesman 1571 as incharge.
            TestDatabase.Execute("UPDATE TMMHEAD SET PARTYBRANCHID = PARTYID, INCHARGEID = 1571 WHERE DOCUMENTID IN (1591, 1592, 1593)");
            // CityId 1571 keeps only documents whose branch address is in Pune.
            string criteria = StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "OUId", "1571", "PeriodType", "15", "CityId", "1571");

            // With "0" the rows add party code and city.
            json = (string)Program.Run("RegisterBLL", "MarginDetailReportPeriod", new[] { "0", "0", "10", criteria }, TestDatabase.Login());

            // Only SUP15 remains: Week 1's 10 bolts and 5 nuts and Week 2's single bolt, SUP16's 6
            // bolts being in Chennai.
            Assert.Equal(new[] { "Week 1 BOLT SUP15 Pune 10", "Week 1 NUT SUP15 Pune 5", "Week 2 BOLT SUP15 Pune 1" },
                StockReportRows.Fields(json, "Name", "ItemCode", "PartyCode", "CityName", "Quantity").OrderBy(r => r));
        }

        /// <summary>
        /// Active and pending invoices with every master the head names, their payment instrument
        /// and grand totals; deleted ones are left out.
        /// </summary>
        [Fact]
        public void GetRegisterDetailsAndPaymentGivesEachActiveDocumentWithItsMastersPaymentAndTotals()
        {
            TestDatabase.Execute("DELETE FROM TINSTRUMENT WHERE INSTRUMENTLINEID = 157211");
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERDETAILID = 157211");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERID = 15721");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (15721, 15722, 15723)");
            TestDatabase.Execute("DELETE FROM MINSTRUMENT WHERE INSTRUMENTID = 1572");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1572");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1572");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1572");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 1572");
            TestDatabase.Execute("DELETE FROM MPAYMENTTERM WHERE PAYMENTTERMID = 1572");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 1572");
            TestDatabase.Execute("DELETE FROM MDEPARTMENT WHERE DEPARTMENTID = 1572");
            TestDatabase.Execute("DELETE FROM MTRANSACTIONTYPE WHERE TRANSACTIONTYPEID IN (1572, 1573)");
            TestDatabase.Execute("DELETE FROM MVEHICLE WHERE VEHICLEID = 1572");
            TestDatabase.Execute("DELETE FROM MROUTE WHERE ROUTEID = 1572");
            TestDatabase.Execute("DELETE FROM MCURRENCY WHERE CURRENCYID = 1572");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1572, 'CUS72', 'Customer 72')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1572, 'CUS72-B', 'Customer 72 branch', 1572)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1572, 'SINV', 'Sales invoice', 1572, 1, 1)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1572, 'SM72', 'Salesman 72')");
            TestDatabase.Execute("INSERT INTO MPAYMENTTERM (PAYMENTTERMID, PAYMENTTERMCODE, PAYMENTTERMNAME) VALUES (1572, 'NET30', 'Net 30 days')");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (1572, 'ST72', 'Store 72')");
            TestDatabase.Execute("INSERT INTO MDEPARTMENT (DEPARTMENTID, DEPARTMENTCODE, DEPARTMENTNAME) VALUES (1572, 'SAL', 'Sales')");
            TestDatabase.Execute("INSERT INTO MTRANSACTIONTYPE (TRANSACTIONTYPEID, TRANSACTIONTYPECODE, TRANSACTIONTYPENAME, TYPE) VALUES (1572, 'NODUTY', 'No duty', 0), (1573, 'GST18', 'GST 18%', 1)");
            TestDatabase.Execute("INSERT INTO MVEHICLE (VEHICLEID, VEHICLENUMBER) VALUES (1572, 'TN72 7272')");
            TestDatabase.Execute("INSERT INTO MROUTE (ROUTEID, ROUTECODE, ROUTENAME) VALUES (1572, 'R72', 'Route 72')");
            // INR with 2 decimals supplies the currency code on each row.
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE, CURRENCYNAME, NUMBEROFDECIMAL) VALUES (1572, 'INR', 'Rupee', 2)");
            TestDatabase.Execute("INSERT INTO MINSTRUMENT (INSTRUMENTID, INSTRUMENTNAME, INSTRUMENTTYPE) VALUES (1572, 'HDFC cheque', 1)");
            TestDatabase.Execute("INSERT INTO TVOUCHER (VOUCHERID, VOUCHERNUMBER, VOUCHERDATE, OUID) VALUES (15721, 'RC/721', '2026-04-05', 1)");
            // The voucher's single line of 500 is paid by cheque CHQ-72 through instrument 1572.
            TestDatabase.Execute("INSERT INTO TVOUCHERDETAIL (VOUCHERDETAILID, VOUCHERID, SLNO, VOUCHERACCOUNTID, DETAILTYPE, VOUCHERAMOUNT) VALUES (157211, 15721, 1, 1572, 0, 500)");
            TestDatabase.Execute("INSERT INTO TINSTRUMENT (INSTRUMENTLINEID, VOUCHERDETAILID, INSTRUMENTID, INSTRUMENTNUMBER, INSTRUMENTAMOUNT) VALUES (157211, 157211, 1572, 'CHQ-72', 500)");
            // An active invoice paid by cheque, a pending one not yet paid and a deleted one.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, OUID, BIZTRANSACTIONTYPEID, PARTYID, PARTYBRANCHID, INCHARGEID, PAYMENTTERMSID, STOREID, FROMSTOREID, TOSTOREID, "
                + "DEPARTMENTID, DUTYTRANSACTIONTYPEID, TAXTRANSACTIONTYPEID, CURRENCYID, VEHICLEID, ROUTEID, STATUS, MODEOFPAYMENT, TOTALQUANTITY, BILLVALUE, VOUCHERID) VALUES "
                + "(15721, 'INV/721', '2026-04-05', 1, 1572, 1572, 1572, 1572, 1572, 1572, 1572, 1572, 1572, 1572, 1573, 1572, 1572, 1572, 1, 0, 5, 500, 15721), "
                + "(15722, 'INV/722', '2026-04-06', 1, 1572, 1572, 1572, 1572, 1572, 1572, 1572, 1572, 1572, 1572, 1573, 1572, 1572, 1572, 0, 1, 3, 300, NULL), "
                + "(15723, 'INV/723', '2026-04-07', 1, 1572, 1572, 1572, 1572, 1572, 1572, 1572, 1572, 1572, 1572, 1573, 1572, 1572, 1572, 2, 1, 9, 900, NULL)");
            string criteria = StockReportRows.Criteria(null, null, "PartyId", "1572");

            // Leading "1" ahead of the paging pair 0 and 10.
            string json = (string)Program.Run("RegisterBLL", "GetRegisterDetailsAndPayment", new[] { "1", "0", "10", criteria }, TestDatabase.Login());

            // INV/721 (status 1, mode 0) reads Active and Cash with its cheque of 500; INV/722
            // (status 0, mode 1) reads Pending and Credit with an empty instrument type, a null
            // instrument name and amount 0. INV/723 (status 2) is absent, and the totals 8 = 5 + 3
            // and 800 = 500 + 300 leave its 9 and 900 out.
            Assert.Equal(new[] { "INV/721 Active Cash CUS72-B NET30 SM72 ST72 SAL NODUTY GST18 TN72 7272 R72 INR Cheque HDFC cheque 500 500 8 800",
                "INV/722 Pending Credit CUS72-B NET30 SM72 ST72 SAL NODUTY GST18 TN72 7272 R72 INR  null 0 300 8 800" },
                StockReportRows.Fields(json, "DocumentNumber", "StatusName", "ModeofPayment", "PartyBranchCode", "PaymentTermCode", "InchargeCode", "StoreCode", "DepartmentCode",
                    "DutyTransactionTypeCode", "TaxTransactionTypeCode", "VehicleNumber", "RouteCode", "CurrencyCode", "InstrumentTypeName", "InstrumentName", "InstrumentAmount", "BillValue", "FinalTotalQuantity", "FinalBillValue"));
        }

        /// <summary>
        /// One invoice paid through two instruments gives two rows, yet its quantity and value
        /// enter the totals once.
        /// </summary>
        [Fact]
        public void GetRegisterDetailsAndPaymentTotalsADocumentPaidByTwoInstrumentsOnce()
        {
            TestDatabase.Execute("DELETE FROM TINSTRUMENT WHERE INSTRUMENTLINEID IN (157241, 157242)");
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERDETAILID = 157241");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERID = 15724");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 15724");
            TestDatabase.Execute("DELETE FROM MINSTRUMENT WHERE INSTRUMENTID IN (15724, 15725)");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 15724");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 15724");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 15724");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID = 15724");
            TestDatabase.Execute("DELETE FROM MPAYMENTTERM WHERE PAYMENTTERMID = 15724");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 15724");
            TestDatabase.Execute("DELETE FROM MDEPARTMENT WHERE DEPARTMENTID = 15724");
            TestDatabase.Execute("DELETE FROM MTRANSACTIONTYPE WHERE TRANSACTIONTYPEID IN (15724, 15725)");
            TestDatabase.Execute("DELETE FROM MVEHICLE WHERE VEHICLEID = 15724");
            TestDatabase.Execute("DELETE FROM MROUTE WHERE ROUTEID = 15724");
            TestDatabase.Execute("DELETE FROM MCURRENCY WHERE CURRENCYID = 15724");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (15724, 'CUS724', 'Customer 724')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (15724, 'CUS724-B', 'Customer 724 branch', 15724)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (15724, 'SINV724', 'Sales invoice 724', 15724, 1, 1)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (15724, 'SM724', 'Salesman 724')");
            TestDatabase.Execute("INSERT INTO MPAYMENTTERM (PAYMENTTERMID, PAYMENTTERMCODE, PAYMENTTERMNAME) VALUES (15724, 'NET724', 'Net 7 days')");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (15724, 'ST724', 'Store 724')");
            TestDatabase.Execute("INSERT INTO MDEPARTMENT (DEPARTMENTID, DEPARTMENTCODE, DEPARTMENTNAME) VALUES (15724, 'SAL724', 'Sales 724')");
            TestDatabase.Execute("INSERT INTO MTRANSACTIONTYPE (TRANSACTIONTYPEID, TRANSACTIONTYPECODE, TRANSACTIONTYPENAME, TYPE) VALUES (15724, 'NODUTY724', 'No duty', 0), (15725, 'GST724', 'GST 18%', 1)");
            TestDatabase.Execute("INSERT INTO MVEHICLE (VEHICLEID, VEHICLENUMBER) VALUES (15724, 'TN72 0724')");
            TestDatabase.Execute("INSERT INTO MROUTE (ROUTEID, ROUTECODE, ROUTENAME) VALUES (15724, 'R724', 'Route 724')");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE, CURRENCYNAME, NUMBEROFDECIMAL) VALUES (15724, 'INR', 'Rupee', 2)");
            TestDatabase.Execute("INSERT INTO MINSTRUMENT (INSTRUMENTID, INSTRUMENTNAME, INSTRUMENTTYPE) VALUES (15724, 'Canara cheque', 1), (15725, 'Counter cash', 0)");
            // One invoice of 5 pieces worth 500, its receipt paid 200 in cash and 300 by cheque.
            TestDatabase.Execute("INSERT INTO TVOUCHER (VOUCHERID, VOUCHERNUMBER, VOUCHERDATE, OUID) VALUES (15724, 'RC/724', '2026-04-08', 1)");
            TestDatabase.Execute("INSERT INTO TVOUCHERDETAIL (VOUCHERDETAILID, VOUCHERID, SLNO, VOUCHERACCOUNTID, DETAILTYPE, VOUCHERAMOUNT) VALUES (157241, 15724, 1, 15724, 0, 500)");
            // Two instruments on the one voucher line: 200 in counter cash and 300 by cheque
            // CHQ-724.
            TestDatabase.Execute("INSERT INTO TINSTRUMENT (INSTRUMENTLINEID, VOUCHERDETAILID, INSTRUMENTID, INSTRUMENTNUMBER, INSTRUMENTAMOUNT) VALUES (157241, 157241, 15725, '', 200), (157242, 157241, 15724, 'CHQ-724', 300)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, OUID, BIZTRANSACTIONTYPEID, PARTYID, PARTYBRANCHID, INCHARGEID, PAYMENTTERMSID, STOREID, FROMSTOREID, TOSTOREID, "
                + "DEPARTMENTID, DUTYTRANSACTIONTYPEID, TAXTRANSACTIONTYPEID, CURRENCYID, VEHICLEID, ROUTEID, STATUS, MODEOFPAYMENT, TOTALQUANTITY, BILLVALUE, VOUCHERID) VALUES "
                + "(15724, 'INV/724', '2026-04-08', 1, 15724, 15724, 15724, 15724, 15724, 15724, 15724, 15724, 15724, 15724, 15725, 15724, 15724, 15724, 1, 0, 5, 500, 15724)");

            string json = (string)Program.Run("RegisterBLL", "GetRegisterDetailsAndPayment", new[] { "1", "0", "10", StockReportRows.Criteria(null, null, "PartyId", "15724") }, TestDatabase.Login());

            // One row per instrument, each with its own amount and the same BillValue 500; the
            // totals stay at 5 pieces and 500 rather than doubling to 10 and 1000.
            Assert.Equal(new[] { "INV/724 Canara cheque 300 500 5 500", "INV/724 Counter cash 200 500 5 500" },
                StockReportRows.Fields(json, "DocumentNumber", "InstrumentName", "InstrumentAmount", "BillValue", "FinalTotalQuantity", "FinalBillValue").OrderBy(r => r));
        }

        /// <summary>
        /// Sales per category for April 2026 set against April 2025, with grand totals for both
        /// periods.
        /// </summary>
        [Fact]
        public void GetSalesComparisonReportSetsEachCategorysSalesAgainstTheComparedPeriod()
        {
            TestDatabase.Execute("DELETE FROM FITEMCLASS WHERE OUID = 1573");
            // Date keys are yyyymmdd numbers matched to DIMDATE's dates, which is how FITEMCLASS
            // rows find their day.
            TestDatabase.Execute("DELETE FROM DIMDATE WHERE DATEKEY IN (20260405, 20260410, 20250405, 20260510)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID IN (1573, 1574)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1573, 1574)");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID IN (1573, 1574)");
            TestDatabase.Execute("DELETE FROM MITEMSUBCATEGORY WHERE ITEMSUBCATEGORYID = 1573");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 1573");
            TestDatabase.Execute("DELETE FROM MITEMBRAND WHERE ITEMBRANDID = 1573");
            TestDatabase.Execute("DELETE FROM MMODEL WHERE MODELID = 1573");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (1573, 'FAST', 'Fast movers'), (1574, 'SLOW', 'Slow movers')");
            TestDatabase.Execute("INSERT INTO MITEMSUBCATEGORY (ITEMSUBCATEGORYID, ITEMSUBCATEGORYCODE) VALUES (1573, 'SUB73')");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE) VALUES (1573, 'GRP73')");
            TestDatabase.Execute("INSERT INTO MITEMBRAND (ITEMBRANDID, ITEMBRANDCODE) VALUES (1573, 'BRD73')");
            TestDatabase.Execute("INSERT INTO MMODEL (MODELID, MODELCODE) VALUES (1573, 'MDL73')");
            // Tea and saffron share sub-category, group, brand and model and differ only in
            // category, FAST against SLOW.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, CATEGORYID, SUBCATEGORYID, ITEMGROUPID, ITEMBRANDID, MODELID) VALUES "
                + "(1573, 'TEA', 'Tea', 1573, 1573, 1573, 1573, 1573), (1574, 'SAFFRON', 'Saffron', 1574, 1573, 1573, 1573, 1573)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1573, 'TEA-1', 'Tea 1 kg', 1573), (1574, 'SAF-1', 'Saffron 1 g', 1574)");
            TestDatabase.Execute("INSERT INTO DIMDATE (DATEKEY, DATE) VALUES (20260405, '2026-04-05'), (20260410, '2026-04-10'), (20250405, '2025-04-05'), (20260510, '2026-05-10')");
            // Tea sold 4 + 6 this April and 8 last April; saffron 3 this April and 99 in May, outside both.
            TestDatabase.Execute("INSERT INTO FITEMCLASS (ITEMCLASSID, DATEID, OUID, SALESQTY, SALESVALUE) VALUES "
                + "(1573, 20260405, 1573, 4, 40), (1573, 20260410, 1573, 6, 60), (1573, 20250405, 1573, 8, 80), (1574, 20260405, 1573, 3, 30), (1574, 20260510, 1573, 99, 990)");
            string criteria = StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "OUId", "1573");
            // The comparison period is spliced in by replacing the criteria's closing ]}]} with
            // FromDate and ToDate filters for April 2025 from StockReportRows.Epoch; the filters
            // are added only while the criteria JSON ends that way.
            criteria = criteria.Replace("]}]}", ",{\"FieldName\":\"FromDate\",\"FieldValue\":\"" + StockReportRows.Epoch(2025, 4, 1) + "\",\"OperationType\":\"GreaterThanOrEqual\"},"
                + "{\"FieldName\":\"ToDate\",\"FieldValue\":\"" + StockReportRows.Epoch(2025, 4, 30) + "\",\"OperationType\":\"LessThanOrEqual\"}]}]}");

            // The second argument "1" gives rows per category, where the next test's "0" gives
            // rows per SKU.
            string json = (string)Program.Run("RegisterBLL", "GetSalesComparisonReport", new[] { "0", "1", "0", "10", criteria }, TestDatabase.Login());

            // FAST: 4 + 6 = 10 worth 100 this April against 8 worth 80 last April; SLOW: 3 worth
            // 30 against nothing. The May 99 falls in neither period. The Final columns total
            // every row: 10 + 3 = 13 worth 130, against 8 worth 80.
            Assert.Equal(new[] { "FAST 10 100 8 80 13 130 8 80", "SLOW 3 30 0 0 13 130 8 80" },
                StockReportRows.Fields(json, "Code", "SalesQty", "SalesValue", "CompSalesQty", "CompSalesValue", "FinalSalesQty", "FinalSalesValue", "FinalCompSalesQty", "FinalCompSalesValue"));
        }

        [Fact]
        public void GetSalesComparisonReportGivesEachSKUItsOwnSales()
        {
            TestDatabase.Execute("DELETE FROM FITEMCLASS WHERE OUID = 8482");
            TestDatabase.Execute("DELETE FROM DIMDATE WHERE DATEKEY IN (20260407, 20250407)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID IN (8482, 8483)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 8482");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 8482");
            TestDatabase.Execute("DELETE FROM MITEMSUBCATEGORY WHERE ITEMSUBCATEGORYID = 8482");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 8482");
            TestDatabase.Execute("DELETE FROM MITEMBRAND WHERE ITEMBRANDID = 8482");
            TestDatabase.Execute("DELETE FROM MMODEL WHERE MODELID = 8482");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (8482, 'BEV82', 'Beverages')");
            TestDatabase.Execute("INSERT INTO MITEMSUBCATEGORY (ITEMSUBCATEGORYID, ITEMSUBCATEGORYCODE) VALUES (8482, 'SUB82')");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE) VALUES (8482, 'GRP82')");
            TestDatabase.Execute("INSERT INTO MITEMBRAND (ITEMBRANDID, ITEMBRANDCODE) VALUES (8482, 'BRD82')");
            TestDatabase.Execute("INSERT INTO MMODEL (MODELID, MODELCODE) VALUES (8482, 'MDL82')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, CATEGORYID, SUBCATEGORYID, ITEMGROUPID, ITEMBRANDID, MODELID) VALUES (8482, 'TEA82', 'Tea', 8482, 8482, 8482, 8482, 8482)");
            // Two SKUs of one item; the FITEMCLASS rows below carry SKU ids 8482 and 8483 in
            // ITEMCLASSID.
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (8482, 'TEA82-1K', 'Tea 1 kg', 8482), (8483, 'TEA82-5K', 'Tea 5 kg', 8482)");
            TestDatabase.Execute("INSERT INTO DIMDATE (DATEKEY, DATE) VALUES (20260407, '2026-04-07'), (20250407, '2025-04-07')");
            // One item, two SKUs: the 1 kg pack sold 5 this April and 2 last April, the 5 kg pack 7 this April.
            TestDatabase.Execute("INSERT INTO FITEMCLASS (ITEMCLASSID, DATEID, OUID, SALESQTY, SALESVALUE) VALUES "
                + "(8482, 20260407, 8482, 5, 50), (8482, 20250407, 8482, 2, 20), (8483, 20260407, 8482, 7, 70)");
            string criteria = StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "OUId", "8482");
            criteria = criteria.Replace("]}]}", ",{\"FieldName\":\"FromDate\",\"FieldValue\":\"" + StockReportRows.Epoch(2025, 4, 1) + "\",\"OperationType\":\"GreaterThanOrEqual\"},"
                + "{\"FieldName\":\"ToDate\",\"FieldValue\":\"" + StockReportRows.Epoch(2025, 4, 30) + "\",\"OperationType\":\"LessThanOrEqual\"}]}]}");

            string json = (string)Program.Run("RegisterBLL", "GetSalesComparisonReport", new[] { "0", "0", "0", "10", criteria }, TestDatabase.Login());

            // 1 kg: 5 worth 50 against 2 worth 20; 5 kg: 7 worth 70 against none. Totals 5 + 7 =
            // 12 worth 120 against 2 worth 20.
            Assert.Equal(new[] { "BEV82 TEA82-1K 5 50 2 20 12 120 2 20", "BEV82 TEA82-5K 7 70 0 0 12 120 2 20" },
                StockReportRows.Fields(json, "Code", "SKUCode", "SalesQty", "SalesValue", "CompSalesQty", "CompSalesValue", "FinalSalesQty", "FinalSalesValue", "FinalCompSalesQty", "FinalCompSalesValue").OrderBy(r => r));
        }

        /// <summary>
        /// For each item of a unit, received and ordered quantities set beside its pending demand
        /// and supply and the net of the two.
        /// </summary>
        [Fact]
        public void GETPendingPOSOBasedReportSetsEachItemsReceiptsAndOrdersAgainstItsPendingPosition()
        {
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15741, 15742, 15743)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (15741, 15742, 15743, 15744)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (15741, 15742, 15743, 15744)");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID IN (15741, 15742)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID IN (1575, 1576)");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1575, 1576)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (1574, 1575)");
            // A receipt type and a sales-order type in unit 1574, with their class ids used as
            // given.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES "
                + "(1574, 'GRN74', 'Receipt', -1799999918, 1574, 1), (1575, 'SO75', 'Sales order', -1799999905, 1574, 1)");
            // Both items are marked ISSALEABLEITEM 0 and are tied to unit 1574 below.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, ISSALEABLEITEM) VALUES (1575, 'PEN', 'Pen', 0), (1576, 'INK', 'Ink', 0)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1575, 'PEN-1', 'Pen blue', 1575), (1576, 'INK-1', 'Ink blue', 1576)");
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID) VALUES (15741, 1575, 1574), (15742, 1576, 1574)");
            // Pens received 10 and ordered 6 (a deleted receipt of 50 aside); ink only ordered 4.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, STATUS) VALUES "
                + "(15741, 'GRN/741', '2026-04-02', 1574, 1574, 1), (15742, 'SO/742', '2026-04-03', 1575, 1574, 0), (15743, 'GRN/743', '2026-04-04', 1574, 1574, 2), (15744, 'SO/744', '2026-04-05', 1575, 1574, 1)");
            // GRN/741 brings 10 pens, SO/742 orders 6, GRN/743 brings 50 and SO/744 orders 4 ink.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, TRANSACTIONACTUALQUANTITY) VALUES "
                + "(157411, 15741, 1, 1575, 1575, 10), (157421, 15742, 1, 1575, 1575, 6), (157431, 15743, 1, 1575, 1575, 50), (157441, 15744, 1, 1576, 1576, 4)");
            // The pens' pending position: an order's demand of 5 (2 reserved for it) and a supply of 8.
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, OUID, ITEMID, SKUID, PENDINGQUANTITY, RESERVEDFORQUANTITY, RESERVEDFROMQUANTITY, DEMANDSUPPLYTYPE) VALUES "
                + "(15741, 1574, 1575, 1575, 5, 2, 0, 2), (15742, 1574, 1575, 1575, 8, 0, 2, 5), (15743, 1, 1575, 1575, 70, 0, 0, 5)");

            // OUId 1574 leaves out the 70 pending in unit 1.
            string json = (string)Program.Run("RegisterBLL", "GETPendingPOSOBasedReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "OUId", "1574") }, TestDatabase.Login());

            // PEN: received 10 (GRN/743's 50 not counted), ordered 6 on SO/742, demand 5, supply
            // 8, net 8 - 5 = 3. INK: 4 ordered on SO/744 and nothing else, net 0. Compared in the
            // report's order.
            Assert.Equal(new[] { "INK INK-1 0 4 0 0 0", "PEN PEN-1 10 6 5 8 3" },
                StockReportRows.Fields(json, "ItemCode", "SKUCode", "ReceivedQuantity", "SOQuantity", "DemandQuantity", "SupplyQuantity", "NetSupplyDemand"));
        }

        /// <summary>
        /// Distinct prescription locations that match a partial location value.
        /// </summary>
        [Fact]
        public void GetPrescriptionLocationPicklistGivesEachMatchingLocationOnce()
        {
            // LIKE 'MRD75%' clears all four seeded prescriptions.
            TestDatabase.Execute("DELETE FROM ERPGLASSPRESCRIPTION WHERE MPGP_MRD_NUMBER LIKE 'MRD75%'");
            // KOVAI-EAST appears twice, KOVAI-WEST once and TRICHY once.
            TestDatabase.Execute("INSERT INTO ERPGLASSPRESCRIPTION (MPGP_MRD_NUMBER, RVD_LOCATION_CD, MGPR_LAST_UPD_DT) VALUES "
                + "('MRD751', 'KOVAI-EAST', '2026-04-02'), ('MRD752', 'KOVAI-EAST', '2026-04-03'), ('MRD753', 'KOVAI-WEST', '2026-04-04'), ('MRD754', 'TRICHY', '2026-04-05')");

            // The picklist takes only the criteria; Location KOVAI is the value to match.
            string json = (string)Program.Run("RegisterBLL", "GetPrescriptionLocationPicklist", new[] { StockReportRows.Criteria(null, null, "Location", "KOVAI") }, TestDatabase.Login());

            // Both KOVAI locations come back once each, KOVAI-EAST's two rows collapsing into one,
            // and TRICHY is left out.
            Assert.Equal(new[] { "KOVAI-EAST", "KOVAI-WEST" }, StockReportRows.Fields(json, "Location").OrderBy(r => r));
        }

        /// <summary>
        /// A dyeing indent line (an order line's fabric, item YARN79) and its settlement chain: the
        /// indent line's allocation settled by a dyeing order DYO/1 (60), whose own allocation is
        /// settled by a receipt DYR/1 (55).
        /// </summary>
        internal static void DyeingChain()
        {
            // Allocations, indent rows and documents are cleared before the masters; the
            // allocation ids 15781–15784 fall inside the range deleted.
            TestDatabase.Execute("DELETE FROM TALLOCATION WHERE ALLOCATIONID BETWEEN 15781 AND 15789");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL WHERE INDENTMATERIALID IN (15781, 15782)");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL WHERE INDENTDETAILID = 15781");
            TestDatabase.Execute("DELETE FROM TINDENT WHERE INDENTID = 1578");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (15780, 15781, 15782)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (15780, 15781, 15782)");
            TestDatabase.Execute("DELETE FROM MFABRIC WHERE FABRICID = 1578");
            TestDatabase.Execute("DELETE FROM MUSER WHERE USERID = 1578");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1579");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1578, 1579)");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1578");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (15781, 15782, 15783)");
            // Three types: indent DYI, order DYO and receipt DYR.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES "
                + "(15781, 'DYI', 'Dyeing indent', 15781, 1, 1), (15782, 'DYO', 'Dyeing order', 15782, 1, 1), (15783, 'DYR', 'Dyeing receipt', 15783, 1, 1)");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME) VALUES (1578, 'DYER78', 'Dyer 78 branch')");
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (1578, 'DSG78', 'Designer 78')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1578, 'FAB78', 'Shirting fabric'), (1579, 'YARN79', 'Dyed yarn')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1579, 'YARN79-R', 'Dyed yarn red', 1579)");
            // Fabric Shirting, construction 40x40, designer 1578 (DSG78), waste 2 and crimp 5, as
            // the dyeing report shows them.
            TestDatabase.Execute("INSERT INTO MFABRIC (FABRICID, FABRICNAME, CONSTRUCTION, DESIGNERID, DYEINGWASTEPERCENTAGE, WEAVERCRIMPPERCENTAGE) VALUES (1578, 'Shirting', '40x40', 1578, 2, 5)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, STATUS) VALUES "
                + "(15780, 'SO/780', '2026-04-01', 15780, 1, 1), (15781, 'DYO/1', '2026-04-05', 15782, 1, 1), (15782, 'DYR/1', '2026-04-10', 15783, 1, 1)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID) VALUES (157801, 15780, 1, 1578, -1)");
            TestDatabase.Execute("INSERT INTO TINDENT (INDENTID, BIZTRANSACTIONTYPEID, OUID, INDENTNUMBER, INDENTDATE, PARTYBRANCHID) VALUES (1578, 15781, 1, 'DYI/78', '2026-04-02', 1578)");
            TestDatabase.Execute("INSERT INTO TINDENTDETAIL (INDENTDETAILID, INDENTID, SLNO, ITEMID, SKUID, PLANNEDQUANTITY, MMDETAILDOCUMENTDETAILID) VALUES (15781, 1578, 1, 1579, 1579, 100, 157801)");
            // Its material row gives a final quantity of 102.
            TestDatabase.Execute("INSERT INTO TINDENTMATERIAL (INDENTMATERIALID, INDENTDETAILID, SLNO, TYPEOFDATA, FINALQUANTITY) VALUES (15781, 15781, 1, 0, 102)");
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, ALLOCATIONNATURE, ALLOCATIONTYPE, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, QUANTITY) VALUES "
                + "(15781, NULL, 15781, 1, 0, -1899997569, 1578, -1899997529, 15781, 100), (15782, 15781, 15782, 1, 1, -1899997952, 15781, -1899997854, 157811, -60), "
                + "(15783, NULL, 15782, 1, 0, -1899997952, 15781, -1899997854, 157811, 60), (15784, 15783, 15783, 1, 1, -1899997952, 15782, -1899997854, 157821, -55)");
        }

        /// <summary>
        /// Each indent line is followed through up to three settlement steps, here an order and a
        /// receipt.
        /// </summary>
        [Fact]
        public void GetDyeingSettlementReportFollowsEachIndentLineThroughItsOrderAndReceipt()
        {
            DyeingChain();

            // PartyBranchId 1578, the indent's branch, selects the chain.
            string json = (string)Program.Run("RegisterBLL", "GetDyeingSettlementReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "PartyBranchId", "1578") }, TestDatabase.Login());

            // N1 is DYO/1 with -60 and N2 DYR/1 with -55, both signed as stored; N3DocumentNumber
            // is null because the chain has no third step. The rest of the row comes from the
            // indent, its fabric and designer.
            Assert.Equal(new[] { "DYI/78 Dyer 78 branch Shirting 40x40 DSG78 2 5 YARN79 YARN79-R 102 100 DYO/1 -60 DYR/1 -55 null" },
                StockReportRows.Fields(json, "IndentNumber", "PartyBranchName", "FabricName", "Construction", "UserCode", "Waste", "Crimp", "ItemCode", "SKUCode", "FinalQuantity", "PlannedQuantity",
                    "N1DocumentNumber", "N1Quantity", "N2DocumentNumber", "N2Quantity", "N3DocumentNumber"));
        }

        /// <summary>
        /// Starting from the document that closes a chain, the report gives the allocation it
        /// settled and the steps before it.
        /// </summary>
        [Fact]
        public void GetProcessingSettlementGivesTheAllocationsTheSettlementDocumentClosedWithWhatWentBefore()
        {
            DyeingChain();

            // DocumentId 15782 is DYR/1, the receipt at the far end of the chain.
            string json = (string)Program.Run("RegisterBLL", "GetProcessingSettlement", new[] { "0", "10", StockReportRows.Criteria(null, null, "DocumentId", "15782") }, TestDatabase.Login());

            // From DYR/1 the report walks back to indent DYI/78's 100, its first settlement by
            // DYO/1 (60) and the second by DYR/1 (55), both given here as positive quantities.
            Assert.Equal(new[] { "DYI/78 DYI YARN79 100 Dyer 78 branch DYO DYO/1 60 DYR DYR/1 55" },
                StockReportRows.Fields(json, "DocumentNumber", "BIZTransactionTypeCode", "ItemCode", "DocumentQuantity", "PartyBranchName", "AdjBIZTransactionTypeCode", "AdjDocumentNumber", "AdjQuantity",
                    "SecondAllocBIZTransactionTypeCode", "SecondAllocDocumentNumber", "SecondAllocAdjQuantity"));
        }

        [Fact]
        public void GetProcessingSettlementWantsTheSettlementDocument()
        {
            // No data is seeded; the criteria lack a DocumentId.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("RegisterBLL", "GetProcessingSettlement", new[] { "0", "10", StockReportRows.Criteria(null, null, "OUId", "1") }, TestDatabase.Login()));

            // The inner message must carry UNID0188.
            Assert.Contains("UNID0188", thrown.InnerException.Message);
        }

        /// <summary>
        /// A weaver's receipt is listed with the bill that settled it, but only when its pack was
        /// inspected.
        /// </summary>
        [Fact]
        public void GetSubContractSettlementWithInspectionReportGivesEachWeaversReceiptWithItsBillAndInspection()
        {
            TestDatabase.Execute("DELETE FROM TALLOCATION WHERE ALLOCATIONID IN (15791, 15792, 15793, 15794)");
            TestDatabase.Execute("DELETE FROM TPACKDETAIL WHERE PACKDETAILID IN (15791, 15792)");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID = 1579");
            TestDatabase.Execute("DELETE FROM TINSPECTIONDETAIL WHERE INSPECTIONID = 1579");
            TestDatabase.Execute("DELETE FROM TINSPECTION WHERE INSPECTIONID = 1579");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (15791, 15792, 15793)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (15791, 15792, 15793)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (15791, 15792)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1591");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1591");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1579");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME) VALUES (1579, 'WVR79', 'Weaver 79')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1591, 'GREY91', 'Grey fabric')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1591, 'GREY91-S', 'Grey fabric std', 1591)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES "
                + "(15791, 'WVR', 'Weaving receipt', 15791, 1, 1), (15792, 'WVB', 'Weaving bill', 15792, 1, 1)");
            // The weaver's receipt of 100 m, billed 95 m at 50, and its pack inspected (98 m); a second receipt,
            // billed on the same bill, has no inspected pack.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, STATUS, PARTYBRANCHID, TOTALPACKS, TOTALNETVALUE) VALUES "
                + "(15791, 'WVR/1', '2026-04-05', 15791, 1, 1, 1579, 1, 0), (15792, 'WVB/1', '2026-04-12', 15792, 1, 1, 1579, 0, 4750), (15793, 'WVR/2', '2026-04-06', 15791, 1, 1, 1579, 1, 0)");
            // WVR/1 receives 100 and WVR/2 40 at no rate; WVB/1 bills 95 at 50 = 4750.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, RATE, TRANSACTIONACTUALQUANTITY, ITEMBASICVALUE) VALUES "
                + "(157911, 15791, 1, 1591, 1591, 0, 100, 0), (157921, 15792, 1, 1591, 1591, 50, 95, 4750), (157931, 15793, 1, 1591, 1591, 0, 40, 0)");
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, ALLOCATIONNATURE, ALLOCATIONTYPE, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, QUANTITY) VALUES "
                + "(15791, NULL, 15791, 1, 0, -1899997952, 15791, -1899997854, 157911, 100), (15792, 15791, 15792, 1, 1, -1899997952, 15792, -1899997854, 157921, -95), "
                + "(15793, NULL, 15791, 1, 0, -1899997952, 15793, -1899997854, 157931, 40), (15794, 15793, 15792, 1, 1, -1899997952, 15792, -1899997854, 157921, -40)");
            // Pack PK-79 belongs to weaver branch 1579.
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, PARTYBRANCHID, PICK) VALUES (1579, 'PK-79', 1579, 44)");
            TestDatabase.Execute("INSERT INTO TINSPECTION (INSPECTIONID, INSPECTIONNUMBER, INSPECTIONDATE, BIZTRANSACTIONTYPEID, OUID) VALUES (1579, 'INSP/79', '2026-04-08', 15791, 1)");
            TestDatabase.Execute("INSERT INTO TINSPECTIONDETAIL (INSPECTIONDETAILID, INSPECTIONID, SLNO, INSPECTEDQUANTITY) VALUES (15791, 1579, 1, 98)");
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, PACKNUMBERID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID) VALUES "
                + "(15791, 1579, -1899997952, 15791, -1899997854, 157911), (15792, 1579, -1899996101, 1579, -1899996098, 15791)");

            string json = (string)Program.Run("RegisterBLL", "GetSubContractSettlementWithInspectionReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "PartyBranchId", "1579") }, TestDatabase.Login());

            // Only WVR/1 is listed: 100 received, settled by WVB/1 with 95 at 50. WVR/2, billed
            // but with no inspected pack, is absent.
            Assert.Equal(new[] { "WVR/1 GREY91 100 Weaver 79 WVB WVB/1 95 50" },
                StockReportRows.Fields(json, "DocumentNumber", "ItemCode", "DocumentQuantity", "PartyBranchName", "AdjBIZTransactionTypeCode", "AdjDocumentNumber", "AdjQuantity", "Rate"));
        }

        [Fact]
        public void GetSubContractSettlementWithInspectionReportWantsAnInspectionOrAPartyBranch()
        {
            // Only OUId is given.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("RegisterBLL", "GetSubContractSettlementWithInspectionReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "OUId", "1") }, TestDatabase.Login()));

            // The inner message must carry UNID0180.
            Assert.Contains("UNID0180", thrown.InnerException.Message);
        }

        /// <summary>
        /// A receipt whose pack was inspected in two pieces gives two rows, and a page size of 1
        /// returns only one of them.
        /// </summary>
        [Fact]
        public void GetSubContractSettlementWithInspectionReportGivesThePageAsked()
        {
            TestDatabase.Execute("DELETE FROM TALLOCATION WHERE ALLOCATIONID IN (84811, 84812)");
            TestDatabase.Execute("DELETE FROM TPACKDETAIL WHERE PACKDETAILID IN (84811, 84812, 84813)");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID = 8481");
            TestDatabase.Execute("DELETE FROM TINSPECTIONDETAIL WHERE INSPECTIONID = 8481");
            TestDatabase.Execute("DELETE FROM TINSPECTION WHERE INSPECTIONID = 8481");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (84811, 84812)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (84811, 84812)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (84811, 84812)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 8481");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 8481");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 8481");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME) VALUES (8481, 'WVR81', 'Weaver 81')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (8481, 'GREY81', 'Grey fabric')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (8481, 'GREY81-S', 'Grey fabric std', 8481)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES "
                + "(84811, 'WVR', 'Weaving receipt', 84811, 1, 1), (84812, 'WVB', 'Weaving bill', 84812, 1, 1)");
            // A receipt of 100 m billed 95 m, its pack inspected in two pieces: two report rows.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, STATUS, PARTYBRANCHID, TOTALPACKS, TOTALNETVALUE) VALUES "
                + "(84811, 'WVR/81', '2026-04-05', 84811, 1, 1, 8481, 1, 0), (84812, 'WVB/81', '2026-04-12', 84812, 1, 1, 8481, 0, 4750)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, RATE, TRANSACTIONACTUALQUANTITY, ITEMBASICVALUE) VALUES "
                + "(848111, 84811, 1, 8481, 8481, 0, 100, 0), (848121, 84812, 1, 8481, 8481, 50, 95, 4750)");
            TestDatabase.Execute("INSERT INTO TALLOCATION (ALLOCATIONID, ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, ALLOCATIONNATURE, ALLOCATIONTYPE, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, QUANTITY) VALUES "
                + "(84811, NULL, 84811, 1, 0, -1899997952, 84811, -1899997854, 848111, 100), (84812, 84811, 84812, 1, 1, -1899997952, 84812, -1899997854, 848121, -95)");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, PARTYBRANCHID, PICK) VALUES (8481, 'PK-81', 8481, 44)");
            TestDatabase.Execute("INSERT INTO TINSPECTION (INSPECTIONID, INSPECTIONNUMBER, INSPECTIONDATE, BIZTRANSACTIONTYPEID, OUID) VALUES (8481, 'INSP/81', '2026-04-08', 84811, 1)");
            // Two inspection details of 60 and 38 under the one inspection.
            TestDatabase.Execute("INSERT INTO TINSPECTIONDETAIL (INSPECTIONDETAILID, INSPECTIONID, SLNO, INSPECTEDQUANTITY) VALUES (84811, 8481, 1, 60), (84812, 8481, 2, 38)");
            // The pack is tied to the receipt line and to both inspection details, which gives the
            // two report rows.
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, PACKNUMBERID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID) VALUES "
                + "(84811, 8481, -1899997952, 84811, -1899997854, 848111), (84812, 8481, -1899996101, 8481, -1899996098, 84811), (84813, 8481, -1899996101, 8481, -1899996098, 84812)");

            // Paging 0 and 1 asks for a page of one row.
            string json = (string)Program.Run("RegisterBLL", "GetSubContractSettlementWithInspectionReport", new[] { "0", "1", StockReportRows.Criteria(null, null, "PartyBranchId", "8481") }, TestDatabase.Login());

            // Only one row comes back; the fields compared are those both rows share.
            Assert.Equal(new[] { "WVR/81 GREY81 100 WVB/81 95" }, StockReportRows.Fields(json, "DocumentNumber", "ItemCode", "DocumentQuantity", "AdjDocumentNumber", "AdjQuantity"));
        }

        /// <summary>
        /// With the pending-only flag the count takes in only lines that still have something open.
        /// </summary>
        [Fact]
        public void GetPrePostLevelStatusReportWithChargesPendingOnlyCountsOnlyTheOpenLines()
        {
            MMReportsBLLTests.Orders();
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15911, 15912)");
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ITEMID, SKUID, PARTYBRANCHID, WORKCENTERID, PENDINGQUANTITY) VALUES "
                + "(15911, 1506, 1591, -1899997854, 15911, 1501, 1501, -1, -1, 4), (15912, 1506, 1591, -1899997854, 15912, 1502, 1502, -1, -1, 0)");

            // PendingOnly 1 with OnlyToShowAdjDocumentAvailable 1 and the trailing "true" asks for
            // a count rather than rows.
            string count = (string)Program.Run("RegisterBLL", "GetPrePostLevelStatusReportWithCharges", new[] { "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506", "PendingOnly", "1", "OnlyToShowAdjDocumentAvailable", "1"), "true" }, TestDatabase.Login());

            // Only the bolt line with 4 open is counted; the nut line with 0 pending is not.
            Assert.Equal("1", count);
        }
    }
}
