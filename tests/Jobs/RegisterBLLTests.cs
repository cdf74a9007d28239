using System;
using System.Linq;
using System.Reflection;
using Evrenia.MM.Example;
using Newtonsoft.Json.Linq;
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

        [Fact]
        public void GetMarginSummaryLevel3GivesTheMarginByCategoryStoreAndItem()
        {
            MMReportsBLLTests.Orders();
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 1501");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (1501, 'HW', 'Hardware')");
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = 1501 WHERE ITEMID IN (1501, 1502)");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 1501");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (1501, 'SALES', 'Sales')");
            TestDatabase.Execute("UPDATE TMMDETAIL SET ACCOUNTID = 1501, ITEMREALISATIONVALUE = ITEMNETVALUE, ITEMPOSTEDCOST = RATE * 0.75 WHERE DOCUMENTID IN (1591, 1592, 1593)");

            string json = (string)Program.Run("RegisterBLL", "GetMarginSummaryLevel3", new[] { "2", "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "1506") }, TestDatabase.Login());

            Assert.Equal(new[] { "HW ST15 BOLT 17 39 29.25 9.75 33.33", "HW ST15 NUT 5 5 3.75 1.25 33.33" },
                StockReportRows.Fields(json, "Code1", "Code2", "Code3", "Quantity", "Value", "Cost", "Margin", "MarginPercentCost").OrderBy(r => r));
        }

        [Fact]
        public void GetBelowROLReportGivesTheStockOfEachStoredItemAgainstItsLevels()
        {
            StockLedgerBLLTests.SetUpMasters();
            TestDatabase.Execute("UPDATE MSTORE SET OUID = 1 WHERE STOREID = 1501");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 1501");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (1501, 'HW', 'Hardware')");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1501");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1501, 'NOS', 'Numbers')");
            TestDatabase.Execute("UPDATE MITEM SET CATEGORYID = 1501, STOCKUOMID = 1501, DEFAULTSKUID = ITEMID, MINLEVEL = 15, MAXLEVEL = 50 WHERE ITEMID IN (1501, 1502)");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMOUID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MITEMOU (ITEMOUID, ITEMID, OUID, MINLEVEL, MAXLEVEL) VALUES (1501, 1501, 1, 10, 50), (1502, 1502, 1, 10, 50)");
            TestDatabase.Execute("DELETE FROM MITEMSTOCK WHERE ITEMSTOCKID = 1501");
            TestDatabase.Execute("INSERT INTO MITEMSTOCK (ITEMSTOCKID, STOREID, ITEMID, SKUID, ROL, BINNUMBER) VALUES (1501, 1501, 1501, 1501, 20, 'R1')");
            TestDatabase.Execute("INSERT INTO TSTOCKPOSITION (OUID, STOREID, ITEMID, SKUID, QUANTITY, RESERVEDQUANTITY) VALUES (1, 1501, 1501, 1501, 12, 2)");

            string json = (string)Program.Run("RegisterBLL", "GetBelowROLReport", new[] { "0", "0", "10", StockReportRows.Criteria(null, null, "StoreId", "1501") }, TestDatabase.Login());

            Assert.Equal(new[] { "HW ST15 BOLT NOS R1 20 12 2 10 40 3" },
                StockReportRows.Fields(json, "ItemCategoryCode", "Storecode", "ItemCode", "UomCode", "BinNumber", "ROL", "AvailableQuantity", "ReservedQuantity", "SOH", "POOrderQuantity", "RequiredQuantity"));
        }

        [Fact]
        public void GetReservationReportGivesEachReservationWithTheDocumentsItIsFromAndFor()
        {
            MMReportsBLLTests.Orders();
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID IN (1501, 1502)");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYID) VALUES (1501, 'SUP15-B', 1501), (1502, 'SUP16-B', 1502)");
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15911, 15921)");
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERID, OBJECTID, ITEMID, SKUID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYBRANCHID, PENDINGQUANTITY) VALUES "
                + "(15911, 1506, 1591, 15911, 1501, 1501, 'PO/1', '2026-04-03', 1501, 4), (15921, 1506, 1592, 15921, 1501, 1501, 'PO/2', '2026-04-10', 1502, 6)");
            TestDatabase.Execute("DELETE FROM TRESERVATION WHERE ITEMID = 1501");
            TestDatabase.Execute("INSERT INTO TRESERVATION (OUID, RESERVATIONNUMBER, ITEMID, SKUID, STOREID, RESERVEDFROMTYPE, FROMALLOTEDALLOCATIONID, FORALLOTEDALLOCATIONID, RESERVEDQUANTITY, BALANCEQUANTITY) VALUES "
                + "(1, 'RES/1', 1501, 1501, 1501, 1, 15911, 15921, 3, 3)");

            string json = (string)Program.Run("RegisterBLL", "GetReservationReport", new[] { "0", "0", "10", StockReportRows.Criteria(null, null, "ItemId", "1501") }, TestDatabase.Login());

            Assert.Equal(new[] { "BOLT Document PO/2 SUP16 PO/1 SUP15 ST15 3" },
                StockReportRows.Fields(json, "ItemCode", "ReservationFromType", "ForDocumentNumber", "ForPartyCode", "FromDocumentNumber", "FromPartyCode", "StoreCode", "BalanceQuantity"));
        }

        [Fact]
        public void GetSalesVSActualReportSetsEachPartysOrderedItemsAgainstWhatWasDone()
        {
            MMReportsBLLTests.Orders();
            // PendingDocumentBLLTests leaves two schedules on PO/1's bolts, which this report joins.
            TestDatabase.Execute("DELETE FROM TMMSCHEDULE WHERE DOCUMENTDETAILID = 15911");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1501");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1501, 'NOS', 'Numbers')");
            TestDatabase.Execute("UPDATE TMMDETAIL SET TRANSACTIONUOMID = 1501, TRANSACTIONACTUALQUANTITY = GOODQUANTITY WHERE DOCUMENTID IN (1591, 1592, 1593)");
            // PO/1's bolts (10 open) met by 6 of receipt GRN/94.
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 1594");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1594");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID, STOREID, STATUS) VALUES (1594, 'GRN/94', '2026-04-15', 1501, 1, 1501, 1501, 0)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, GOODQUANTITY, TRANSACTIONACTUALQUANTITY, RATE, TRANSACTIONUOMID) VALUES (15941, 1594, 1, 1501, 1501, 6, 6, 2, 1501)");
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15911, 15941)");
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, PREALLOTEDALLOCATIONID, OBJECTHEADERID, OBJECTID, ITEMID, SKUID, DOCUMENTNUMBER, DOCUMENTDATE, PENDINGQUANTITY) VALUES "
                + "(15911, -1, 1591, 15911, 1501, 1501, 'PO/1', '2026-04-03', 4), (15941, 15911, 1594, 15941, 1501, 1501, 'GRN/94', '2026-04-15', 0)");

            string json = (string)Program.Run("RegisterBLL", "GetSalesVSActualReport", new[] { "0", "10",
                StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "BIZTransactionTypeId", "1506", "PartyId", "1501") }, TestDatabase.Login());

            Assert.Equal(new[] { "SUP15 BOLT NOS 10 2 20 6 4 PO/1 GRN/94" },
                StockReportRows.Fields(json, "Code", "ItemCode", "UomCode", "Quantity", "Rate", "SaleValue", "ADJQuantity", "Pending", "DocumentNumber", "ADJDocumentNumber").Where(r => r.Contains("BOLT")));
        }

        [Fact]
        public void GetIndentStatusRegisterGivesTheOpenLinesWithWhatWasDoneAgainstThem()
        {
            MMReportsBLLTests.Orders();
            // PendingDocumentBLLTests leaves two schedules on PO/1's bolts, which this report joins.
            TestDatabase.Execute("DELETE FROM TMMSCHEDULE WHERE DOCUMENTDETAILID = 15911");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1501");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1501, 'NOS', 'Numbers')");
            TestDatabase.Execute("UPDATE MITEM SET STOCKUOMID = 1501 WHERE ITEMID IN (1501, 1502)");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1501");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1501, 'SUP15-B', 'Supplier 15 works', 1501)");
            TestDatabase.Execute("DELETE FROM MWORKCENTER WHERE WORKCENTERID = 1501");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE, WORKCENTERNAME) VALUES (1501, 'WC1', 'Press shop')");
            // PO/1's bolts: 10 ordered, 4 open after 6 received with GRN/94.
            TestDatabase.Execute("DELETE FROM TPENDINGALLOCATION WHERE ALLOTEDALLOCATIONID IN (15911, 15941)");
            TestDatabase.Execute("INSERT INTO TPENDINGALLOCATION (ALLOTEDALLOCATIONID, PREALLOTEDALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ITEMID, SKUID, OUID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYBRANCHID, WORKCENTERID, QUANTITY, PENDINGQUANTITY) VALUES "
                + "(15911, -1, 1506, 1591, -1899997854, 15911, 1501, 1501, 1, 'PO/1', '2026-04-03', 1501, 1501, 10, 4), (15941, 15911, 1501, 1594, -1899997854, 15941, 1501, 1501, 1, 'GRN/94', '2026-04-15', 1501, 1501, 6, 0)");

            string json = (string)Program.Run("RegisterBLL", "GetIndentStatusRegister", new[] { "0", "10",
                StockReportRows.Criteria(new DateTime(2026, 4, 1), new DateTime(2026, 4, 30), "BIZTransactionTypeId", "1506") }, TestDatabase.Login());

            Assert.Equal(new[] { "PO/1 BOLT NOS Supplier 15 works Press shop 10 4 2 GRN/94 6" },
                StockReportRows.Fields(json, "DocumentNumber", "ItemCode", "UOMCode", "PartyBranchName", "WorkCenterName", "DocumentQuantity", "PendingQuantity", "Rate", "AdjDocumentNumber", "AdjQuantity"));
        }

        /// <summary>Sale INV/88 of two pumps to customer 88 (control account DEBTORS), in unit OU88, its line charged CGST and SGST at 9 per cent, the document freight 50.</summary>
        internal static void ChargedSale()
        {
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
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID = 8801");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (8801, 'OU88', 'Branch 88')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE, STOCKPOSTTYPE) VALUES (8801, 'SAL', 1)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (8801, 'SAL', 'Sale', 8801, 1, 1)");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (8801, 'FG', 'Finished goods')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, CATEGORYID) VALUES (8801, 'PUMP', 'Pump', 8801)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (8801, 'PUMP-S', 'Pump std')");
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, VATTINNUMBER) VALUES (8801, '8 Mill Road', 'TIN88')");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME, CONTROLACCOUNTID, DEFAULTADDRESSID) VALUES (8801, 'CUS88', 'Customer 88', 8802, 8801), (8802, 'DEBTORS', 'Sundry debtors', NULL, NULL)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (8801, 'CUS88', 'Customer 88')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (8801, 'CUS88-B', 'Customer 88 branch', 8801)");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (8801, 'ST88', 'Sales stores')");
            TestDatabase.Execute("INSERT INTO MALLOCATION (ALLOCATIONID, ALLOCATIONNAME, DESCRIPTION) VALUES (8801, 'GEN88', 'General')");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE, CURRENCYNAME) VALUES (8801, 'INR', 'Rupee')");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (8801, 'E88', 'Anand')");
            TestDatabase.Execute("INSERT INTO MTRANSACTIONTYPE (TRANSACTIONTYPEID, TRANSACTIONTYPECODE, TRANSACTIONTYPENAME) VALUES (8801, 'GST', 'GST sale'), (8802, 'NODUTY', 'No duty')");
            TestDatabase.Execute("INSERT INTO MCHARGEELEMENT (CHARGEELEMENTID, CHARGEELEMENTCODE, CHARGEELEMENTNAME) VALUES (8801, 'CGST', 'Central GST'), (8802, 'SGST', 'State GST'), (8803, 'FRT', 'Freight')");
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGEELEMENTID, OPERATIONTYPE, CHARGENATURE) VALUES (8801, 8801, 0, 'CGST'), (8802, 8802, 0, 'SGST'), (8803, 8803, 0, 'FREIGHT')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, BIZTRANSACTIONTYPEID, OUID, PARTYID, PARTYBRANCHID, STATUS, STOREID, FROMSTOREID, TOSTOREID, ALLOCATIONID, CURRENCYID, INCHARGEID, TAXTRANSACTIONTYPEID, DUTYTRANSACTIONTYPEID, TOTALITEMBASICVALUE, TOTALNETVALUE, BILLVALUE) VALUES (8801, 'INV/88', '2026-04-10', 8801, 8801, 8801, 8801, 1, 8801, 8801, 8801, 8801, 8801, 8801, 8801, 8802, 200, 286, 286)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, TRANSACTIONACTUALQUANTITY, RATE, ITEMBASICVALUE, ITEMNETVALUE, BILLVALUEDETAIL) VALUES (8801, 8801, 1, 8801, 8801, 2, 100, 200, 236, 236)");
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, SLNO, CHARGEDETAILID, INPUTTYPE, INPUTVALUE, CALCULATEDON, CALCULATEDVALUE, AMOUNTPLUS) VALUES (8801, 8801, 8801, 1, 8801, 0, 9, 200, 18, 0), (8802, 8801, 8801, 2, 8802, 0, 9, 200, 18, 0), (8803, 8801, -1, 3, 8803, 1, 50, 236, 50, 50)");
        }

        [Fact]
        public void GetItemLevelChargesRegisterGivesEachLinesChargesWithItsParty()
        {
            ChargedSale();

            string json = (string)Program.Run("RegisterBLL", "GetItemLevelChargesRegister", new[] { "0", "10", StockReportRows.Criteria(null, null, "PartyId", "8801") }, TestDatabase.Login());

            Assert.Equal(new[] { "INV/88 CUS88-B DEBTORS PUMP FG CGST 9 18", "INV/88 CUS88-B DEBTORS PUMP FG FRT 50 50", "INV/88 CUS88-B DEBTORS PUMP FG SGST 9 18" },
                StockReportRows.Fields(json, "DocumentNumber", "PartyBranchCode", "ControlAccountCode", "ItemCode", "ItemCategoryCode", "ChargeElementCode", "InputValue", "CalculatedValue").OrderBy(r => r));
        }

        [Fact]
        public void GetDocumentLevelChargesRegisterReportGivesEachDocumentsChargesInOrder()
        {
            ChargedSale();

            string json = (string)Program.Run("RegisterBLL", "GetDocumentLevelChargesRegisterReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "BIZTransactionTypeId", "8801") }, TestDatabase.Login());

            Assert.Equal(new[] { "INV/88 CUS88 TIN88 ST88 GST E88 1 CGST 18 0", "INV/88 CUS88 TIN88 ST88 GST E88 2 SGST 18 0", "INV/88 CUS88 TIN88 ST88 GST E88 3 FRT 50 50" },
                StockReportRows.Fields(json, "DocumentNumber", "AccountCode", "VATTinNumber", "StoreCode", "TaxTransactionTypeCode", "InchargeCode", "ChargeSlNo", "ChargeElementCode", "CalculatedValue", "AmountPlus"));
        }

        [Fact]
        public void GetDocumentLevelChargesRegisterReportWantsATransactionType()
        {
            ChargedSale();

            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("RegisterBLL", "GetDocumentLevelChargesRegisterReport", new[] { "0", "10", StockReportRows.Criteria(null, null, "OUId", "1") }, TestDatabase.Login()));

            Assert.Contains("UNID0208", thrown.InnerException.Message);
        }

        [Fact]
        public void GETOUWiseGSTReportGivesEachDocumentsGSTAndItsCount()
        {
            ChargedSale();
            string criteria = StockReportRows.Criteria(null, null, "Ouid", "8801");

            string json = (string)Program.Run("RegisterBLL", "GETOUWiseGSTReport", new[] { "0", "0", "10", criteria }, TestDatabase.Login());
            string count = (string)Program.Run("RegisterBLL", "GETOUWiseGSTReport", new[] { "0", "0", "10", criteria, "true" }, TestDatabase.Login());

            Assert.Equal(new[] { "Branch 88 INV/88 CUS88 9 18 9 18 236" }, StockReportRows.Fields(json, "OUName", "DocumentNumber", "PartyCode", "CGSTPercent", "CGSTValue", "SGSTPercent", "SGSTValue", "BillValueDetail"));
            Assert.Equal("1", count);
        }

        [Fact]
        public void GetOUWiseMonthlyGSTDashboardGivesTheDocumentsTheSummaryAndTheOnlineSales()
        {
            ChargedSale();

            JObject dashboard = JObject.Parse((string)Program.Run("RegisterBLL", "GetOUWiseMonthlyGSTDashboard", new[] { StockReportRows.Criteria(null, null, "Ouid", "8801") }, TestDatabase.Login()));

            Assert.Equal(new[] { "INV/88 CUS88 18 18 236" }, StockReportRows.Fields(dashboard["OUWiseGSTDetailDTOs"].ToString(), "DocumentNumber", "PartyCode", "CGSTValue", "SGSTValue", "BillValueDetail"));
            Assert.Equal(new[] { "Branch 88 8801 18 18 236" }, StockReportRows.Fields(dashboard["OUWiseGSTSummaryDTOs"].ToString(), "OUName", "BIZTransactionClassId", "CGSTValue", "SGSTValue", "BillValueDetail"));
            Assert.Equal(new[] { "INV/88 9 18 236" }, StockReportRows.Fields(dashboard["OUWiseGSTOnlineSalesDTOs"].ToString(), "DocumentNumber", "CGSTPercent", "CGSTValue", "BillValueDetail"));
        }
    }
}
