/*
 * Covers CollectionBLL, which keeps collections with their detail lines and reports on them. The
 * constructor runs before each test, clearing both collection tables and rewriting period 1221,
 * which the saves and reports rely on. One helper adds a transaction type and a party for saving,
 * and another builds a trip, voucher and bill fixture for the detail report. Each test then calls
 * one method by name through Program.Run and checks the tables, the returned value or the JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Collection;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class CollectionBLLTests
    {
        /// <summary>
        /// Detail lines are cleared before their collections. Period 1221 is deleted first so the
        /// insert does not clash with a row left behind by an earlier run.
        /// </summary>
        public CollectionBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TCOLLECTIONDETAIL");
            TestDatabase.Execute("DELETE FROM TCOLLECTION");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1221");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1221, 'FY26', '2026-04-01', '2027-03-31')");
        }

        [Fact]
        public void SelectListHoldsOnlyTheMatchingCollections()
        {
            TestDatabase.Execute("INSERT INTO TCOLLECTION (COLLECTIONID, COLLECTIONNUMBER) VALUES (1, 'COL/001'), (2, 'RCP/001'), (3, 'COL/002')");
            // Like on Number with COL matches COL/001 and COL/002 but not RCP/001.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"COL\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("CollectionBLL", "GetSelectListCollection", new[] { criteria }, TestDatabase.Login());

            List<CollectionPicklistDTO> collections = JsonConvert.DeserializeObject<List<CollectionPicklistDTO>>(json);
            Assert.Equal(new[] { "1 COL/001", "3 COL/002" }, collections.OrderBy(c => c.Id).Select(c => c.Id + " " + c.Number));
        }

        [Fact]
        public void GetGivesTheCollectionWithItsPeriodAndTotals()
        {
            TestDatabase.Execute("DELETE FROM TTRIP WHERE TRIPID = 1224");
            TestDatabase.Execute("INSERT INTO TTRIP (TRIPID, TRIPNUMBER, TRIPDATE) VALUES (1224, 'TRIP-4', '2026-07-01')");
            // The row holds period 1221 and trip 1224 only as ids, yet the result is expected to
            // show their codes, so GetCollection must resolve both.
            TestDatabase.Execute("INSERT INTO TCOLLECTION (COLLECTIONID, COLLECTIONNUMBER, COLLECTIONDATE, PERIODID, TOTALCASHSALESAMOUNT, TOTALCREDITCOLLECTION, TOTALCOLLECTION, REMARKS, TRIPID) "
                + "VALUES (5, 'COL/005', '2026-07-01', 1221, 300, 200, 500, 'Route 4', 1224)");

            string json = (string)Program.Run("CollectionBLL", "GetCollection", new[] { "5" }, TestDatabase.Login());

            CollectionDTO collection = JsonConvert.DeserializeObject<CollectionDTO>(json);
            // The date is formatted so the check does not rest on its time part; the three totals
            // 300, 200 and 500 come straight from the row.
            Assert.Equal("5 COL/005 2026-07-01 FY26 300 200 500 Route 4",
                collection.CollectionId + " " + collection.CollectionNumber + " " + collection.CollectionDate.ToString("yyyy-MM-dd") + " " + collection.PeriodCode + " "
                + collection.CollectionTotalCashSalesAmount + " " + collection.CollectionTotalCreditCollection + " " + collection.CollectionTotalCollection + " " + collection.CollectionRemarks);
            Assert.Equal("1224 TRIP-4", collection.TripId + " " + collection.TripNumber);
        }

        [Fact]
        public void DeleteRemovesOnlyTheCollection()
        {
            TestDatabase.Execute("INSERT INTO TCOLLECTION (COLLECTIONID, COLLECTIONNUMBER) VALUES (7, 'COL/007'), (8, 'COL/008')");

            // The return is true and collection 8 survives, so only id 7 was removed.
            bool deleted = (bool)Program.Run("CollectionBLL", "DeleteCollection", new[] { "7" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "8" }, TestDatabase.Rows("SELECT COLLECTIONID FROM TCOLLECTION"));
        }
            /// <summary>
            /// Prepares what SaveCollection needs: transaction type 1222 of organization unit 1 in
            /// period 1221, and party 1223 for the lines. The unit row is inserted only when OUID 1
            /// is absent, so an existing unit is kept as it is.
            /// </summary>
            private static void WriteTheCollectionTypeAndParty()
        {
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1222");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1223");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Main') ON CONFLICT (OUID) DO NOTHING");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (1222, 'COL', 'Collection', -1, 1, 1221, 1)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1223, 'P1', 'Retailer')");
        }

        [Fact]
        public void SaveCollectionStoresANewCollectionWithItsLines()
        {
            WriteTheCollectionTypeAndParty();
            // Id 0 makes this a new collection. The two lines carry no serial number and must come
            // out numbered 1 and 2 in the order sent. The header total 700 is sent as is and
            // equals 500 plus 200.
            string collection = "{\"CollectionId\":0,\"CollectionNumber\":\"COL-9\",\"CollectionDate\":\"2026-05-02T00:00:00\",\"OUId\":1,\"PeriodId\":1221,\"BizTransactionTypeId\":1222,\"CollectionTotalCollection\":700,"
                + "\"CollectionDetailArray\":[{\"CollectionDetailId\":0,\"PartyId\":1223,\"CollectionDetailInstrumentAmount\":500,\"CollectionDetailParticulars\":\"cash\"},{\"CollectionDetailId\":0,\"PartyId\":1223,\"CollectionDetailInstrumentAmount\":200,\"CollectionDetailParticulars\":\"cheque\"}]}";

            string number = (string)Program.Run("CollectionBLL", "SaveCollection", new[] { collection }, TestDatabase.Login());

            // The save returns the collection number, here the one that was sent.
            Assert.Equal("COL-9", number);
            // Assert.Single fails unless exactly one collection has this number and total, and it
            // hands back that collection's id for the line query.
            string id = Assert.Single(TestDatabase.Rows("SELECT COLLECTIONID FROM TCOLLECTION WHERE COLLECTIONNUMBER = 'COL-9' AND TOTALCOLLECTION = 700"));
            Assert.Equal(new[] { "1 1223 500 cash", "2 1223 200 cheque" }, TestDatabase.Rows("SELECT SLNO, PARTYID, INSTRUMENTAMOUNT, PARTICULARS FROM TCOLLECTIONDETAIL WHERE COLLECTIONID = " + id + " ORDER BY SLNO"));
        }

        [Fact]
        public void SaveCollectionRefusesADateOutsideThePeriod()
        {
            WriteTheCollectionTypeAndParty();

            // The date lies before period 1221 starts, so SaveCollection must throw. The message
            // is searched in the full exception text, which includes any inner exceptions.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("CollectionBLL", "SaveCollection", new[] { "{\"CollectionId\":0,\"CollectionDate\":\"2025-05-02T00:00:00\",\"OUId\":1,\"PeriodId\":1221,\"BizTransactionTypeId\":1222,\"CollectionDetailArray\":[]}" }, TestDatabase.Login()));

            Assert.Contains("Collection Date is Not in Financial Range", error.ToString());
            // The count is compared as a long. Zero rows shows that the refused save wrote no
            // header.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TCOLLECTION"));
        }
            /// <summary>
        /// Collection 12 of salesman 12261 on trip 12262 (transporter 12263, vehicle 12264 driven by
        /// 12265, from depot 12266 to market 12267 by the local stops 12268 and 12269) on route
        /// 12270, with one cash line of party 12271 (branch 12272, account 12273, bank 12274, in
        /// currency 12275) posted to voucher 12276, which settles one bill; collection 13, on no
        /// trip, is left out.
        /// </summary>
        private static void WriteACollectionOnATripWithALinePostedToAVoucherThatSettlesABill()
        {
            // Dependent rows are deleted before the rows they point at: the allocation, then the
            // voucher detail, then the voucher, and the trip before its vehicle, driver and
            // locations.
            TestDatabase.Execute("DELETE FROM TBILLALLOCATION WHERE BILLALLOCATIONLINEID = 12279");
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERDETAILID = 12277");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERID = 12276");
            TestDatabase.Execute("DELETE FROM TTRIP WHERE TRIPID = 12262");
            TestDatabase.Execute("DELETE FROM MVEHICLE WHERE VEHICLEID = 12264");
            TestDatabase.Execute("DELETE FROM MDRIVER WHERE DRIVERID = 12265");
            TestDatabase.Execute("DELETE FROM MLOCATION WHERE LOCATIONID IN (12266, 12267, 12268, 12269)");
            TestDatabase.Execute("DELETE FROM MROUTE WHERE ROUTEID = 12270");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID IN (12261, 12280)");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 12272");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID IN (12263, 12271)");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID IN (12273, 12274)");
            TestDatabase.Execute("DELETE FROM MCURRENCY WHERE CURRENCYID = 12275");
            TestDatabase.Execute("DELETE FROM MPRICECATEGORY WHERE PRICECATEGORYID = 12278");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 12281");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONCLASS WHERE BIZTRANSACTIONCLASSID = 12282");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONSUBCLASS WHERE BIZTRANSACTIONSUBCLASSID = 12283");
            // Class 12282 and subclass 12283 sit above type 12281, so a report filtered by class
            // reaches collections of this type.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONCLASS (BIZTRANSACTIONCLASSID, BIZTRANSACTIONCLASSCODE) VALUES (12282, 'COLL')");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONSUBCLASS (BIZTRANSACTIONSUBCLASSID, BIZTRANSACTIONSUBCLASSCODE, BIZTRANSACTIONCLASSID) VALUES (12283, 'VAN', 12282)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, BIZTRANSACTIONSUBCLASSID, OUID, PERIODID) VALUES (12281, 'VANCOL', 12282, 12283, 1, 1221)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (12261, 'SM1', 'Salesman'), (12280, 'IC1', 'Incharge')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (12263, 'TRANS', 'Transporter'), (12271, 'SHOP', 'Corner shop')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYBRANCHSHORTNAME, PARTYID) VALUES (12272, 'SHOP-1', 'Corner shop main', 'CS', 12271)");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME, ACCOUNTSHORTNAME) VALUES (12273, 'DEBTOR', 'Corner shop a/c', 'CSA'), (12274, 'BANK', 'Town bank', 'TB')");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE, CURRENCYNAME, CURRENCYDECIMAL) VALUES (12275, 'RS', 'Rupee', 2)");
            TestDatabase.Execute("INSERT INTO MDRIVER (DRIVERID, DRIVERNAME, LICENCENUMBER) VALUES (12265, 'Ravi', 'DL-42')");
            TestDatabase.Execute("INSERT INTO MVEHICLE (VEHICLEID, VEHICLENUMBER, VEHICLETYPEID, DRIVERID) VALUES (12264, 'KA-01-7', 3, 12265)");
            TestDatabase.Execute("INSERT INTO MLOCATION (LOCATIONID, LOCATIONCODE, LOCATIONNAME) VALUES (12266, 'DEP', 'Depot'), (12267, 'MKT', 'Market'), (12268, 'S1', 'Stop one'), (12269, 'S2', 'Stop two')");
            // The report's RouteDistance of 42 comes from this DISTANCE.
            TestDatabase.Execute("INSERT INTO MROUTE (ROUTEID, ROUTECODE, ROUTENAME, DISTANCE) VALUES (12270, 'R4', 'Route four', 42)");
            TestDatabase.Execute("INSERT INTO MPRICECATEGORY (PRICECATEGORYID, PRICECATEGORYCODE, PRICECATEGORYNAME) VALUES (12278, 'RTL', 'Retail')");
            // The meter readings 1000 and 1042 agree with RUNDISTANCE 42. The trip names no
            // driver; the driver is reached through vehicle 12264.
            TestDatabase.Execute("INSERT INTO TTRIP (TRIPID, TRIPNUMBER, TRIPDATE, TRANSPORTERID, VEHICLEID, STARTLOCATIONID, ENDLOCATIONID, FROMLOCALLOCATIONID, TOLOCALLOCATIONID, STARTMETER, ENDMETER, RUNDISTANCE) "
                + "VALUES (12262, 'TRIP-7', '2026-07-01', 12263, 12264, 12266, 12267, 12268, 12269, 1000, 1042, 42)");
            // Voucher RV-9 of 500 has detail 12277. Allocation 12279 on that detail settles 500 of
            // bill INV-31's 800, with route 12270, incharge 12280 and price category 12278.
            TestDatabase.Execute("INSERT INTO TVOUCHER (VOUCHERID, VOUCHERNUMBER, VOUCHERDATE, VOUCHERAMOUNT) VALUES (12276, 'RV-9', '2026-07-01', 500)");
            TestDatabase.Execute("INSERT INTO TVOUCHERDETAIL (VOUCHERDETAILID, VOUCHERID, SLNO) VALUES (12277, 12276, 1)");
            TestDatabase.Execute("INSERT INTO TBILLALLOCATION (BILLALLOCATIONLINEID, VOUCHERDETAILID, SLNO, DETAILNUMBER, ALLOCATEDAMOUNT, FULLAMOUNT, ROUTEID, INCHARGEID, PRICECATEGORYID) VALUES (12279, 12277, 1, 'INV-31', 500, 800, 12270, 12280, 12278)");
            // Both collections share type 12281, salesman 12261 and route 12270; they differ in
            // the trip, where 13 has -1.
            TestDatabase.Execute("INSERT INTO TCOLLECTION (COLLECTIONID, COLLECTIONNUMBER, COLLECTIONDATE, BIZTRANSACTIONTYPEID, SALESMANID, TRIPID, ROUTEID, TOTALCOLLECTION) VALUES "
                + "(12, 'COL/012', '2026-07-01', 12281, 12261, 12262, 12270, 500), (13, 'COL/013', '2026-07-01', 12281, 12261, -1, 12270, 90)");
            TestDatabase.Execute("INSERT INTO TCOLLECTIONDETAIL (COLLECTIONDETAILID, COLLECTIONID, SLNO, PARTYID, PARTYBRANCHID, ACCOUNTID, CURRENCYID, BANKACCOUNTID, INSTRUMENTNUMBER, INSTRUMENTAMOUNT, ACCOUNTVOUCHERID) VALUES "
                + "(121, 12, 1, 12271, 12272, 12273, 12275, 12274, 'CHQ-5', 500, 12276), (131, 13, 1, 12271, 12272, 12273, 12275, 12274, 'CASH', 90, -1)");
        }

        [Fact]
        public void GetCollectionDetailReportGivesTheLinesOfTheCollectionsOnATripWithTheBillsTheySettle()
        {
            WriteACollectionOnATripWithALinePostedToAVoucherThatSettlesABill();
            // Type 12281 covers both collections 12 and 13, so this filter alone does not narrow
            // the report to collection 12.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BizTransactionTypeId\",\"FieldValue\":\"12281\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("CollectionBLL", "GetCollectionDetailReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            Newtonsoft.Json.Linq.JToken line = Assert.Single(Newtonsoft.Json.Linq.JArray.Parse(json));
            // PartyCode is the trip's transporter TRANS, while PTPartyCode is the line's own party
            // SHOP. The vehicle and the four locations come through trip 12262, the driver through
            // the vehicle's DRIVERID, and the route through the collection's ROUTEID.
            Assert.Equal("COL/012 SM1 TRIP-7 TRANS KA-01-7 Ravi DL-42 DEP MKT S1 S2 R4 42 SHOP SHOP-1 DEBTOR BANK RS CHQ-5 500",
                line["CollectionNumber"] + " " + line["EmployeeCode"] + " " + line["TripNumber"] + " " + line["PartyCode"] + " " + line["VehicleNumber"] + " " + line["DriverName"] + " " + line["DriverLicenceNumber"]
                + " " + line["StartLocationCode"] + " " + line["EndLocationCode"] + " " + line["FromLocalLocationCode"] + " " + line["ToLocalLocationCode"] + " " + line["RouteCode"] + " " + (decimal)line["RouteDistance"]
                + " " + line["PTPartyCode"] + " " + line["PartyBranchCode"] + " " + line["AccountCode"] + " " + line["BankAccountCode"] + " " + line["CurrencyCode"] + " " + line["CollectionDetailInstrumentNumber"] + " " + (decimal)line["CollectionDetailInstrumentAmount"]);
            // Each bill entry is reached from the line's voucher 12276, through its detail 12277,
            // to allocation 12279. InchargeCode IC1 is employee 12280, and R4 is the allocation's
            // own ROUTEID.
            Assert.Equal(new[] { "RV-9 INV-31 500 800 RTL IC1 R4" }, line["BillDetailArray"].Select(b => b["VoucherNo"] + " " + b["BillDetailNo"] + " " + (decimal)b["BillAllocatedAmount"] + " " + (decimal)b["BillFullAmount"] + " " + b["PriceCategoryCode"] + " " + b["InchargeCode"] + " " + b["RouteCode"]));
        }

        [Fact]
        public void GetCollectionDetailReportOfATransactionClassGivesItsCollectionsWithTheBillsTheySettle()
        {
            WriteACollectionOnATripWithALinePostedToAVoucherThatSettlesABill();
            // Filtering by class 12282 must find the same line as the type filter, since type
            // 12281 belongs to that class.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BizTransactionClassId\",\"FieldValue\":\"12282\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("CollectionBLL", "GetCollectionDetailReport", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            Newtonsoft.Json.Linq.JToken line = Assert.Single(Newtonsoft.Json.Linq.JArray.Parse(json));
            Assert.Equal("COL/012 CHQ-5", line["CollectionNumber"] + " " + line["CollectionDetailInstrumentNumber"]);
            // The bill allocation still comes with the line under this filter.
            Assert.Equal(new[] { "RV-9 INV-31 500" }, line["BillDetailArray"].Select(b => b["VoucherNo"] + " " + b["BillDetailNo"] + " " + (decimal)b["BillAllocatedAmount"]));
        }
    }
}
