using System;
using System.Linq;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class RegisterBLLTests
    {
        [Fact]
        public void GetPartyWiseTrackingReportSetsThePartysDeliveriesAgainstItsReceipts()
        {
            StockLedgerBLLTests.SetUpMasters();
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1581, 1582, 1583)");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1501, 'JW15', 'Job worker 15'), (1502, 'JW16', 'Job worker 16')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID) VALUES "
                + "(1581, 'DC/1', '2026-04-02', 1502, 1, 1501), (1582, 'MIN/1', '2026-04-09', 1501, 1, 1501), (1583, 'DC/2', '2026-04-03', 1502, 1, 1502)");
            StockReportRows.Ledger(1581, "DC/1", "2026-04-02", 1502, 1501, 1, 10, 2);
            StockReportRows.Ledger(1582, "MIN/1", "2026-04-09", 1501, 1501, 0, 8, 2);
            StockReportRows.Ledger(1583, "DC/2", "2026-04-03", 1502, 1502, 1, 5, 1);

            string json = (string)Program.Run("RegisterBLL", "GetPartyWiseTrackingReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "PartyId", "1501") }, TestDatabase.Login());

            Assert.Equal(new[] { "JW15 10 8 2 80" }, StockReportRows.Fields(json, "PartyCode", "DCQuantity", "MINQuantity", "Difference", "Percentage"));
        }

        [Fact]
        public void GetBatchHistoryRegisterGivesEachLotsPostingsWithTheirParty()
        {
            StockReportRows.LotSeed();
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1501");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1501, 'SUP15', 'Supplier 15')");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1501");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYID) VALUES (1501, 'SUP15-B', 1501)");
            TestDatabase.Execute("UPDATE TLOTDETAIL SET PARTYBRANCHID = 1501 WHERE ITEMID = 1501 AND STOCKLEDGERNUMBER <> 'PHY/10'");

            string json = (string)Program.Run("RegisterBLL", "GetBatchHistoryRegister", new[] { "0", "10", StockReportRows.Criteria(null, null, "ItemId", "1501") }, TestDatabase.Login());

            Assert.Equal(new[] { "L-A GRN/1 GRN SUP15 ST15 0 10", "L-A INV/3 SAL SUP15 ST15 1 4", "L-A GRN/9 GRN SUP15 ST15 0 1", "L-B GRN/2 GRN SUP15 ST15 0 5" },
                StockReportRows.Fields(json, "LotNumber", "StockLedgerNumber", "BiztransactionTypeCode", "PartyCode", "StoreCode", "StockPostType", "Quantity"));
        }

        [Fact]
        public void GetMappedBatchDetailsRegisterPairsEachOutputLotWithItsInputLot()
        {
            StockReportRows.LotSeed();
            TestDatabase.Execute("DELETE FROM TPRODUCTIONITEMS WHERE PRODUCTIONITEMID = 15011");
            TestDatabase.Execute("DELETE FROM TPRODUCTIONDETAIL WHERE PRODUCTIONDETAILID = 1501");
            TestDatabase.Execute("DELETE FROM TPRODUCTION WHERE PRODUCTIONID = 1501");
            TestDatabase.Execute("INSERT INTO TPRODUCTION (PRODUCTIONID, BIZTRANSACTIONTYPEID, OUID, PERIODID, PRODUCTIONDATE, PRODUCTIONNUMBER) VALUES (1501, 1501, 1, 1, '2026-04-21', 'PRD/7')");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONDETAIL (PRODUCTIONDETAILID, PRODUCTIONID, SLNO, ITEMID, SKUID, QUANTITY) VALUES (1501, 1501, 1, 1502, 1502, 2)");
            TestDatabase.Execute("INSERT INTO TPRODUCTIONITEMS (PRODUCTIONITEMID, PRODUCTIONDETAILID, SLNO, ITEMID, SKUID, GOODQUANTITY) VALUES (15011, 1501, 1, 1501, 1501, 4)");
            // The nut lot L-OUT made and the bolt lot L-A used, each the first lot row of its line.
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, SLNO, LOTID, ITEMID, SKUID, QUANTITY, OUID, STOREID, STOCKLEDGERNUMBER, STOCKLEDGERDATE) VALUES "
                + "(1501, -1399999705, 1501, -1, 1501, 1, 1503, 1502, 1502, 2, 1, 1501, 'PRD/7', '2026-04-21'), (1501, -1399999705, 1501, -1, 15011, 1, 1501, 1501, 1501, 4, 1, 1501, 'PRD/7', '2026-04-21')");

            string json = (string)Program.Run("RegisterBLL", "GetMappedBatchDetailsRegister", new[] { "0", "10", StockReportRows.Criteria(null, null, "ProductionId", "1501") }, TestDatabase.Login());

            Assert.Equal(new[] { "PRD/7 NUT 2 L-OUT BOLT L-A" }, StockReportRows.Fields(json, "ProductionNumber", "OutputItemCode", "OutputQuantity", "LotNumber", "InputItemCode", "InputLotNumber"));
        }

        [Fact]
        public void GetLRPendingGivesTheSalesInvoicesShippedWithoutALorryReceipt()
        {
            StockReportRows.Seed();
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1584, 1585)");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID IN (1501, 1503)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1501, 'CUS15', 'Customer 15'), (1503, 'TRN15', 'Transporter 15')");
            TestDatabase.Execute("DELETE FROM MCITY WHERE CITYID = 1501");
            TestDatabase.Execute("INSERT INTO MCITY (CITYID, CITYCODE, CITYNAME) VALUES (1501, 'MDU', 'Madurai')");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID = 1503");
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, ZIPCODE, CITYID) VALUES (1503, '1 Main Road', '625001', 1501)");
            TestDatabase.Execute("DELETE FROM MDRIVER WHERE DRIVERID = 1501");
            TestDatabase.Execute("INSERT INTO MDRIVER (DRIVERID, DRIVERNAME) VALUES (1501, 'Ravi')");
            TestDatabase.Execute("DELETE FROM MVEHICLE WHERE VEHICLEID = 1501");
            TestDatabase.Execute("INSERT INTO MVEHICLE (VEHICLEID, VEHICLENUMBER) VALUES (1501, 'TN59 1234')");
            TestDatabase.Execute("DELETE FROM MINSURANCE WHERE INSURANCEID = 1501");
            TestDatabase.Execute("INSERT INTO MINSURANCE (INSURANCEID, POLICYNUMBER) VALUES (1501, 'POL-1')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID, SHIPTOADDRESSID, MODEOFDELIVERY, TRANSPORTERID, VEHICLEID, DRIVERID, INSURANCEID, LRNUMBER, TOTALNETVALUE) VALUES "
                + "(1584, 'INV/84', '2026-04-20', 1503, 1, 1501, 1503, 1, 1503, 1501, 1501, 1501, '', 120), (1585, 'INV/85', '2026-04-21', 1503, 1, 1501, 1503, 1, 1503, 1501, 1501, 1501, 'LR-9', 80)");

            string json = (string)Program.Run("RegisterBLL", "GetLRPending", new[] { "0", "10", StockReportRows.Criteria(null, null, "PartyId", "1501") }, TestDatabase.Login());

            Assert.Equal(new[] { "INV/84 120 CUS15 Madurai 625001 TRN15 TN59 1234 Ravi POL-1" },
                StockReportRows.Fields(json, "DocumentNumber", "TotalNetValue", "PartyCode", "CityName", "ZIPCode", "TransporterCode", "VehicleNumber", "DriverName", "PolicyNumber"));
        }

        [Fact]
        public void MarginSummaryReportGivesEachPartysValueCostAndMarginOfItsActiveDocuments()
        {
            MMReportsBLLTests.Orders();
            TestDatabase.Execute("DELETE FROM MCURRENCY WHERE CURRENCYID = 1501");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE, CURRENCYNAME) VALUES (1501, 'INR', 'Rupee')");
            TestDatabase.Execute("UPDATE TMMHEAD SET CURRENCYID = 1501 WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("UPDATE TMMDETAIL SET ITEMREALISATIONVALUE = ITEMNETVALUE, ITEMPOSTEDCOST = RATE * 0.75 WHERE DOCUMENTID IN (1591, 1592, 1593)");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID) VALUES (1501, 1501, 1), (1502, 1502, 1)");

            string json = (string)Program.Run("RegisterBLL", "MarginSummaryReport", new[] { "0", "0", "10",
                StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "BizTransactionTypeId", "1506") }, TestDatabase.Login());

            Assert.Equal(new[] { "SUP15 1 15 25 18.75 6.25 33.33", "SUP16 1 6 18 13.5 4.5 33.33" },
                StockReportRows.Fields(json, "Code", "NumberOfOrder", "Quantity", "Value", "Cost", "Margin", "MarginPercentCost").OrderBy(r => r));
        }

        [Fact]
        public void MarginDetailReportGivesEachPartyAndItemsValueCostAndRealisation()
        {
            MMReportsBLLTests.Orders();
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1501");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1501, 'NOS', 'Numbers')");
            TestDatabase.Execute("UPDATE TMMDETAIL SET TRANSACTIONUOMID = 1501, ITEMREALISATIONVALUE = ITEMNETVALUE, ITEMPOSTEDCOST = RATE * 0.75 WHERE DOCUMENTID IN (1591, 1592, 1593)");
            string criteria = StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "OUId", "1", "BizTransactionTypeId", "1506");

            string json = (string)Program.Run("RegisterBLL", "MarginDetailReportNew", new[] { "0", "0", "10", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "SUP15 BOLT NOS 10 20 15 20", "SUP15 NUT NOS 5 5 3.75 5", "SUP16 BOLT NOS 6 18 13.5 18" },
                StockReportRows.Fields(json, "Code", "ItemCode", "UomCode", "Quantity", "Value", "Cost", "Realisation").OrderBy(r => r));
        }
    }
}
