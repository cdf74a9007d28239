/*
 * Checks the packing report methods against rows seeded straight into the test database: the
 * packing slip detail, the document-with-packs report in its per-pack, lot-filtered and grouped
 * forms along with its criteria checks, and the packing slip itself. Seeding deletes the same
 * fixed ids it is about to insert, so reruns start from identical data without clearing whole
 * tables. Each report is called through Program.Run with JSON criteria, and the returned JSON is
 * deserialized into the report DTO. The chosen fields of each row are joined by spaces into one
 * string for comparison.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.PackingSlip;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PackingSlipBLLTests
    {
        /// <summary>
        /// Invoice INV/1691 (one line of 20 kg at 2.5) to branch B-1691 of Chennai, Tamil Nadu, and two
        /// packings of its line: 1691 (PKS/1, pack CT-1 in bin A-01) and 1692 (PKS/2, pack CT-2).
        /// </summary>
        static void SetUp()
        {
            // Pack detail, pack number and packing rows are removed before the invoice line and
            // header, and those before the master rows, so no pack row is left behind pointing at
            // a deleted document.
            TestDatabase.Execute("DELETE FROM TPACKDETAIL WHERE PACKDETAILID IN (1691, 1692)");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID IN (1691, 1692)");
            TestDatabase.Execute("DELETE FROM TPACKING WHERE PACKINGID IN (1691, 1692)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 1691");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1691");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1691");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1691");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID = 1691");
            TestDatabase.Execute("DELETE FROM MREGION WHERE REGIONID = 1691");
            TestDatabase.Execute("DELETE FROM MCOUNTRY WHERE COUNTRYID = 1691");
            TestDatabase.Execute("DELETE FROM MCITY WHERE CITYID = 1691");
            TestDatabase.Execute("DELETE FROM MSTATE WHERE STATEID = 1691");
            TestDatabase.Execute("DELETE FROM MDUTYTARIFF WHERE DUTYTARIFFID = 1691");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1691");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 1691");
            TestDatabase.Execute("DELETE FROM MITEMALIAS WHERE ITEMALIASID = 1691");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1691");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1691");
            TestDatabase.Execute("DELETE FROM MBIN WHERE BINID = 1691");
            // The type row has both a name and a separate DISPLAYNAME, and the detail report is
            // expected to show the display name.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, DISPLAYNAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1691, 'PKS', 'Packing slip', 'Packing list', -1399999864, 1, 1)");
            TestDatabase.Execute("INSERT INTO MREGION (REGIONID, REGIONCODE, REGIONNAME) VALUES (1691, 'S', 'South')");
            TestDatabase.Execute("INSERT INTO MCOUNTRY (COUNTRYID, COUNTRYCODE, COUNTRYNAME) VALUES (1691, 'IN', 'India')");
            TestDatabase.Execute("INSERT INTO MCITY (CITYID, CITYCODE, CITYNAME) VALUES (1691, 'MAA', 'Chennai')");
            TestDatabase.Execute("INSERT INTO MSTATE (STATEID, STATECODE, STATENAME) VALUES (1691, 'TN', 'Tamil Nadu')");
            // This address reaches the branch through the branch's DEFAULTADDRESSID and supplies
            // the state and city names the report shows.
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, PHONE, GSTIN, STANDARDREGIONID, COUNTRYID, CITYID, STATEID) VALUES (1691, '4 Mill Road', '044-1691', '33AAA1691', 1691, 1691, 1691, 1691)");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYBRANCHSHORTNAME, PARTYID, DEFAULTADDRESSID) VALUES (1691, 'B-1691', 'Chennai branch', 'CHN', 1691, 1691)");
            TestDatabase.Execute("INSERT INTO MDUTYTARIFF (DUTYTARIFFID, DUTYTARIFFCODE, DUTYTARIFFNAME) VALUES (1691, '5205', 'Cotton yarn')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1691, 'KG', 'Kilogram')");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME) VALUES (1691, 'EXP', 'Export yarns')");
            // The item's GSTTARIFFID points at duty tariff 1691, whose code 5205 is what the
            // report is expected to return in SOLVOFENCode.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, ITEMGROUPID, GSTTARIFFID) VALUES (1691, 'YARN', 'Cotton yarn', 1691, 1691)");
            // The alias gives the line its reported name and, through ALIASITEMGROUPID, the group
            // code EXP.
            TestDatabase.Execute("INSERT INTO MITEMALIAS (ITEMALIASID, ITEMID, ALIASITEMNAME, ALIASITEMGROUPID) VALUES (1691, 1691, 'Combed 40s', 1691)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1691, 'Y40', 'Yarn 40s', 1691)");
            TestDatabase.Execute("INSERT INTO MBIN (BINID, BINNUMBER, WAREHOUSEID) VALUES (1691, 'A-01', 3)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTDATE, DOCUMENTNUMBER, PARTYBRANCHID, TOTALPACKS) VALUES (1691, 1691, 1, 1, '2026-05-04', 'INV/1691', 1691, 2)");
            // The invoice line holds 20 at a rate of 2.5 in unit 1691 (KG). The report shows these
            // line values, not each pack's 10.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, ITEMALIASID, TRANSACTIONUOMID, TRANSACTIONACTUALQUANTITY, RATEFC) VALUES (1691, 1691, 1, 1691, 1691, 1691, 1691, 20, 2.5)");
            // Both packings share one transaction type and status, so the test's id range is what
            // separates them.
            TestDatabase.Execute("INSERT INTO TPACKING (PACKINGID, BIZTRANSACTIONTYPEID, PACKINGNUMBER, PACKINGDATE, TOTALNETWEIGHT, STATUS) VALUES (1691, 1691, 'PKS/1', '2026-05-04', 10, 1), (1692, 1691, 'PKS/2', '2026-05-05', 10, 1)");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, SKUID, BINID, QUANTITY, NETWEIGHT) VALUES (1691, 'CT-1', 1691, 1691, 10, 10), (1692, 'CT-2', 1691, 1691, 10, 10)");
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, SLNO, PACKNUMBERID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTID, DOCUMENTDETAILID, PARTYBRANCHID, ITEMID, QUANTITY) VALUES "
                + "(1691, 1, 1691, -1399999916, 1691, 1691, 1691, 1691, 1691, 10), (1692, 1, 1692, -1399999916, 1692, 1692, 1691, 1691, 1691, 10)");
        }

        [Fact]
        public void PackingSlipDetailHoldsThePacksOfTheChosenPackingWithTheirDocumentAndAddress()
        {
            SetUp();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"FromDocumentId\",\"FieldValue\":\"1691\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ToDocumentId\",\"FieldValue\":\"1691\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackingSlipBLL", "GetPackingSlipDetail", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<PackingSlipReportDTO> rows = JsonConvert.DeserializeObject<List<PackingSlipReportDTO>>(json);
            // Quantity and RateFC are cast to double so they print as 20 and 2.5. The row joins
            // the invoice number, branch code and short name, state and city from the default
            // address, the type's display name, the alias name and group, the line's unit, the
            // pack's bin, the item's tariff code and a serial of 1.
            Assert.Equal(new[] { "PKS/1 CT-1 INV/1691 20 2.5 B-1691 CHN Tamil Nadu Chennai Packing list Combed 40s EXP KG A-01 5205 1" },
                rows.Select(r => r.PackingPackingNumber + " " + r.PackNumberNumber + " " + r.Number + " " + (double)r.Quantity + " " + (double)r.RateFC + " " + r.PartyBranchCode + " " + r.PartyBranchShortName + " " + r.StateName + " " + r.CityName
                    + " " + r.BIZTransactionDisplayName + " " + r.AliasName + " " + r.AliasGroupCode + " " + r.UOMCode + " " + r.PackNumberBinNumber + " " + r.SOLVOFENCode + " " + r.SKUSlNo));
        }

        [Fact]
        public void MMWithPackingDetailsHoldsEachPackOfTheChosenTypesDocumentsWithItsCharges()
        {
            // Seeds the challan and the receipt shared with the lot test. ReportType 0 and
            // GroupType 0, unlike the GroupType 1 of the summary test, give rows per pack, and
            // type 1621 keeps DC/1621 while GRN/1622, of type 1622, falls away.
            DispatchAndReceiptWithPacks();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ReportType\",\"FieldValue\":\"0\"},{\"FieldName\":\"GroupType\",\"FieldValue\":\"0\"},"
                + "{\"FieldName\":\"BIZTransactionTypeId\",\"FieldValue\":\"1621\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackingSlipBLL", "GetMMWithPackingDetails", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<MMPackingSlipReportDTO> rows = JsonConvert.DeserializeObject<List<MMPackingSlipReportDTO>>(json);
            // The expected row takes net weight 12 of pack RL-1 and quantity 30 from the line. The
            // account name comes from the head's PARTYID, the city and PAN from the address whose
            // OBJECTID is 1621, and the transporter's name from MPARTY 1622 through TRANSPORTERID.
            // The one charge shows its formula's printing name with input value 250, although its
            // charge detail has PRINTREQUIRED 0.
            Assert.Equal(new[] { "DC/1621 RL-1 12 30 Coimbatore Mills CBE Coimbatore AAAPC1621C TN-38-1621 Murugan Swift Lorries DRILL DSP Freight charges 250" },
                rows.Select(r => r.DocumentNumber + " " + r.PackNumber + " " + (double)r.NetWeight + " " + (double)r.Quantity + " " + r.AccountName + " " + r.PartyBranchShortName + " " + r.CityName + " " + r.PAN
                    + " " + r.VehicleNumber + " " + r.DriverName + " " + r.TransporterName + " " + r.ItemCode + " " + r.StoreCode + " " + string.Join(",", r.MMPackingSlipChargesArray.Select(c => c.PrintingName + " " + (double)c.InputValue))));
        }

        [Fact]
        public void MMWithPackingDetailsOfALotNumberHoldsOnlyTheDocumentsOfThatLot()
        {
            // Reuses the challan and receipt, then adds one lot per document. The lot rows are
            // deleted here because the shared seeding does not clear them, with the detail rows
            // going before the lots they point at.
            DispatchAndReceiptWithPacks();
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE LOTDETAILID IN (1621, 1622)");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID IN (1621, 1622)");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID) VALUES (1621, 'DC-LOT-1621', 1621), (1622, 'GRN-LOT-1622', 1621)");
            // Each lot detail ties a lot to a document through OBJECTHEADERID and OBJECTID, with
            // the same header and object type ids as the pack detail rows: 1621 goes to
            // DC-LOT-1621 and 1622 to GRN-LOT-1622.
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (LOTDETAILID, OBJECTHEADERTYPEID, OBJECTTYPEID, OBJECTHEADERID, OBJECTID, LOTID, ITEMID) VALUES "
                + "(1621, -1899997952, -1899997854, 1621, 1621, 1621, 1621), (1622, -1899997952, -1899997854, 1622, 1622, 1622, 1621)");
            // With the document range 1621 to 1622 and the partial lot text GRN-LOT, sent with no
            // operation type, only the receipt is expected, since DC-LOT-1621 does not contain
            // that text.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ReportType\",\"FieldValue\":\"0\"},{\"FieldName\":\"GroupType\",\"FieldValue\":\"0\"},"
                + "{\"FieldName\":\"FromDocumentNumber\",\"FieldValue\":\"1621\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ToDocumentNumber\",\"FieldValue\":\"1622\",\"OperationType\":\"EqualTo\"},"
                + "{\"FieldName\":\"LotNumber\",\"FieldValue\":\"GRN-LOT\"}]}]}";

            string json = (string)Program.Run("PackingSlipBLL", "GetMMWithPackingDetails", new[] { "0", "10", criteria }, TestDatabase.Login());

            // The kept row also carries its lot number, GRN-LOT-1622, from the lot detail.
            Assert.Equal(new[] { "GRN/1622 RL-2 GRN-LOT-1622" }, JsonConvert.DeserializeObject<List<MMPackingSlipReportDTO>>(json).Select(r => r.DocumentNumber + " " + r.PackNumber + " " + r.LotNumber));
        }

        [Fact]
        public void MMWithPackingSummaryWeighsThePacksOfADocumentWithAndWithoutALot()
        {
            // Uses its own 946300 range of ids so these rows do not overlap with the 1621
            // documents of the other report tests, deleting them first as the other seeds do.
            TestDatabase.Execute("DELETE FROM TPACKDETAIL WHERE PACKDETAILID IN (946300, 946301)");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID IN (946300, 946301)");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 946300");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 946300");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 946300");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 946300");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 946300");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 946301");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 946300");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID = 946300");
            TestDatabase.Execute("DELETE FROM MCITY WHERE CITYID = 946300");
            TestDatabase.Execute("DELETE FROM MCOUNTRY WHERE COUNTRYID = 946300");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 946300");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 946300");
            TestDatabase.Execute("DELETE FROM MVEHICLE WHERE VEHICLEID = 946300");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 946300");
            TestDatabase.Execute("DELETE FROM MCURRENCY WHERE CURRENCYID = 946300");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 946300");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (946300, 'T9463DC', 'T9463 challan', -1, 1, 1)");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (946300, 'T9463C', 'T9463 Mills')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (946301, 'T9463T', 'T9463 Lorries')");
            TestDatabase.Execute("INSERT INTO MCITY (CITYID, CITYCODE, CITYNAME) VALUES (946300, 'T9463', 'Salem')");
            TestDatabase.Execute("INSERT INTO MCOUNTRY (COUNTRYID, COUNTRYCODE, COUNTRYNAME) VALUES (946300, 'IN', 'India')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (946300, 'T9463B', 'T9463 branch', 946300)");
            // The address hangs off object id 946300 with the same object type id as the other
            // tests' addresses, which gives the document its city.
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, CITYID, COUNTRYID, OBJECTTYPEID, OBJECTID) VALUES (946300, '1 Mill Road', 946300, 946300, -1899999839, 946300)");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME) VALUES (946300, 'T9463G', 'T9463 fabrics')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, ITEMGROUPID) VALUES (946300, 'T9463I', 'T9463 drill', 946300)");
            TestDatabase.Execute("INSERT INTO MVEHICLE (VEHICLEID, VEHICLENUMBER) VALUES (946300, 'TN-30-9463')");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (946300, 'T9463S', 'T9463 store')");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE, CURRENCYNAME) VALUES (946300, 'INR', 'Rupee')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (946300, 'MTR', 'Metre')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTDATE, DOCUMENTNUMBER, PARTYID, PARTYBRANCHID, VEHICLEID, TRANSPORTERID, STOREID, CURRENCYID) VALUES "
                + "(946300, 946300, 1, 1, '2026-05-04', 'T9463/1', 946300, 946300, 946300, 946301, 946300, 946300)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, TRANSACTIONRATEUOMID, TRANSACTIONACTUALQUANTITY) VALUES (946300, 946300, 1, 946300, 946300, 20)");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID) VALUES (946300, 'T9463-LOT', 946300)");
            // Pack T9463-P1 carries lot 946300 and T9463-P2 has a NULL LOTID, so the summary has
            // to count a pack without a lot as well.
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, LOTID, NETWEIGHT) VALUES (946300, 'T9463-P1', 946300, 12), (946301, 'T9463-P2', NULL, 8)");
            // Both pack detail rows belong to the one document, with net and gross weights of 12
            // and 13 for the first and 8 and 9 for the second.
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, PACKNUMBERID, OBJECTHEADERTYPEID, OBJECTTYPEID, OBJECTHEADERID, OBJECTID, NETWEIGHT, GROSSWEIGHT) VALUES "
                + "(946300, 946300, -1899997952, -1899997854, 946300, 946300, 12, 13), (946301, 946301, -1899997952, -1899997854, 946300, 946300, 8, 9)");
            // GroupType 1 gathers the document's packs into a single row.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ReportType\",\"FieldValue\":\"0\"},{\"FieldName\":\"GroupType\",\"FieldValue\":\"1\"},"
                + "{\"FieldName\":\"BIZTransactionTypeId\",\"FieldValue\":\"946300\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackingSlipBLL", "GetMMWithPackingDetails", new[] { "0", "10", criteria }, TestDatabase.Login());

            // Gross weight 22 is 13 plus 9 and net weight 20 is 12 plus 8. The lowest and highest
            // pack numbers are P1 and P2, and the lot number comes from P1 alone because P2 has
            // none.
            Assert.Equal(new[] { "T9463/1 20 22 T9463-P1 T9463-P2 T9463-LOT" }, JsonConvert.DeserializeObject<List<MMPackingSlipReportDTO>>(json)
                .Select(r => r.DocumentNumber + " " + (double)r.NetWeight + " " + (double)r.GrossWeight + " " + r.MINPackNumber + " " + r.MAXPackNumber + " " + r.PackLotNumber));
        }

        /// <summary>
        /// Each case sends criteria lacking something the report needs and expects its own error
        /// text, with no rows seeded. The first case sends the JSON literal null, while
        /// ItemSelection 0 and LotTracking 0 are refused with the parent-item and item-or-lot
        /// messages.
        /// </summary>
        [Theory]
        [InlineData("null", "The criteria are required")]
        [InlineData("{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemSelection\",\"FieldValue\":\"0\"}]}]}", "The parent item is required")]
        [InlineData("{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"LotTracking\",\"FieldValue\":\"0\"}]}]}", "please select Item or Lot")]
        public void MMWithPackingDetailsRefusesCriteriaWithoutWhatTheReportNeeds(string Criteria, string Message)
        {
            // ThrowsAny accepts any exception type. The message is read from the inner exception
            // when there is one, so the check holds whether or not the error reaches the test
            // wrapped in another exception.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PackingSlipBLL", "GetMMWithPackingDetails", new[] { "0", "10", Criteria }, TestDatabase.Login()));

            Assert.Contains(Message, (error.InnerException ?? error).Message);
        }

        [Fact]
        public void PackingSlipHoldsThePacksOfTheChosenTypesDocumentsWithTheirPartyAndAddress()
        {
            // Seeds a dispatch DSP/1681 and a return RTN/1682 of the same party, unit and period
            // that differ in transaction type, so the type filter decides which one is reported.
            TestDatabase.Execute("DELETE FROM TPACKDETAIL WHERE PACKDETAILID IN (1681, 1682)");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID IN (1681, 1682)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID IN (1681, 1682)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1681, 1682)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (1681, 1682)");
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID = 1681");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1681");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 1681");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1681");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID = 1681");
            TestDatabase.Execute("DELETE FROM MCITY WHERE CITYID = 1681");
            TestDatabase.Execute("DELETE FROM MCOUNTRY WHERE COUNTRYID = 1681");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1681");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 1681");
            TestDatabase.Execute("DELETE FROM MVEHICLE WHERE VEHICLEID = 1681");
            // Both types belong to unit 1681 and period 1681, which the report shows as the codes
            // TPR and FY26.
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1681, 'DSP', 'Dispatch', -1, 1681, 1681), (1682, 'RTN', 'Return', -1, 1681, 1681)");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1681, 'TPR', 'Tiruppur unit')");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, PERIODNAME, FROMDATE, TODATE) VALUES (1681, 'FY26', '2026-27', '2026-04-01', '2027-03-31')");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (1681, 'C-1681', 'Erode Textiles')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYBRANCHSHORTNAME, PARTYID) VALUES (1681, 'B-1681', 'Erode branch', 'ERD', 1681)");
            TestDatabase.Execute("INSERT INTO MCITY (CITYID, CITYCODE, CITYNAME) VALUES (1681, 'ERD', 'Erode')");
            TestDatabase.Execute("INSERT INTO MCOUNTRY (COUNTRYID, COUNTRYCODE, COUNTRYNAME) VALUES (1681, 'IN', 'India')");
            // The address, tied to object id 1681, supplies the city, country, phone and PAN.
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, PHONE, PAN, CITYID, COUNTRYID, OBJECTTYPEID, OBJECTID) VALUES (1681, '12 Perundurai Road', '0424-1681', 'AAACE1681E', 1681, 1681, -1899999839, 1681)");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME) VALUES (1681, 'TWL', 'Towels')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, ITEMGROUPID) VALUES (1681, 'BT-70', 'Bath towel', 1681)");
            TestDatabase.Execute("INSERT INTO MVEHICLE (VEHICLEID, VEHICLENUMBER) VALUES (1681, 'TN-33-1681')");
            // Only the dispatch carries a special instruction; the return's is empty.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTDATE, DOCUMENTNUMBER, PARTYID, PARTYBRANCHID, VEHICLEID, SPECIALINSTRUCTION) VALUES "
                + "(1681, 1681, 1681, 1681, '2026-05-04', 'DSP/1681', 1681, 1681, 1681, 'Keep dry'), (1682, 1682, 1681, 1681, '2026-05-05', 'RTN/1682', 1681, 1681, 1681, '')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID) VALUES (1681, 1681, 1, 1681), (1682, 1682, 1, 1681)");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, NETWEIGHT) VALUES (1681, 'BL-1', 25), (1682, 'BL-2', 5)");
            // EXCISESLNO 7 and 8 are the pack detail serials the report returns as
            // PackDetailExciseSlno.
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, PACKNUMBERID, OBJECTHEADERTYPEID, OBJECTTYPEID, OBJECTHEADERID, OBJECTID, EXCISESLNO) VALUES "
                + "(1681, 1681, -1899997952, -1899997854, 1681, 1681, 7), (1682, 1682, -1899997952, -1899997854, 1682, 1682, 8)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"BIZTransactionTypeId\",\"FieldValue\":\"1681\",\"OperationType\":\"EqualTo\"}]}]}";

            // Type 1681 alone keeps DSP/1681 with pack BL-1 at 25 and excise serial 7, while
            // RTN/1682 and its pack BL-2 are left out. GetPackingSlip takes only the criteria,
            // without the two leading values the other report calls pass.
            string json = (string)Program.Run("PackingSlipBLL", "GetPackingSlip", new[] { criteria }, TestDatabase.Login());

            List<PackingSlipDTO> rows = JsonConvert.DeserializeObject<List<PackingSlipDTO>>(json);
            // NetWeight is joined without a cast and is expected to print as 25.
            Assert.Equal(new[] { "DSP/1681 DSP TPR FY26 Erode Textiles ERD Erode India 0424-1681 AAACE1681E TN-33-1681 Keep dry TWL BL-1 25 7" },
                rows.Select(r => r.DocumentNumber + " " + r.BIZTransactionTypeCode + " " + r.OrganizationUnitCode + " " + r.PeriodCode + " " + r.AccountName + " " + r.PartyBranchShortName + " " + r.CityName + " " + r.CountryName
                    + " " + r.Phone + " " + r.PAN + " " + r.VehicleNumber + " " + r.SpecialInstruction + " " + r.ItemGroupCode + " " + r.PackNumber + " " + r.NetWeight + " " + r.PackDetailExciseSlno));
        }

        /// <summary>
        /// Delivery challan DC/1621 (type 1621, pack RL-1, freight 250) and goods receipt GRN/1622 (type 1622,
        /// pack RL-2) of Coimbatore Mills, each with one line of DRILL.
        /// </summary>
        private static void DispatchAndReceiptWithPacks()
        {
            // Charges go first, then pack details, pack numbers, lines and headers, and the master
            // rows last, so no charge or pack row is left referring to a deleted document.
            TestDatabase.Execute("DELETE FROM TMMCHARGES WHERE DOCUMENTCHARGESID = 1621");
            TestDatabase.Execute("DELETE FROM TPACKDETAIL WHERE PACKDETAILID IN (1621, 1622)");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID IN (1621, 1622)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID IN (1621, 1622)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1621, 1622)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID IN (1621, 1622)");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 1621");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1622");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1621");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID = 1621");
            TestDatabase.Execute("DELETE FROM MCITY WHERE CITYID = 1621");
            TestDatabase.Execute("DELETE FROM MCOUNTRY WHERE COUNTRYID = 1621");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1621");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 1621");
            TestDatabase.Execute("DELETE FROM MVEHICLE WHERE VEHICLEID = 1621");
            TestDatabase.Execute("DELETE FROM MDRIVER WHERE DRIVERID = 1621");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 1621");
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL WHERE CHARGEDETAILID = 1621");
            TestDatabase.Execute("DELETE FROM MFORMULA WHERE FORMULAID = 1621");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1621, 'DC', 'Delivery challan', -1, 1, 1), (1622, 'GRN', 'Goods receipt', -1, 1, 1)");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME) VALUES (1621, 'C-1621', 'Coimbatore Mills')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1622, 'T-1622', 'Swift Lorries')");
            TestDatabase.Execute("INSERT INTO MCITY (CITYID, CITYCODE, CITYNAME) VALUES (1621, 'CBE', 'Coimbatore')");
            TestDatabase.Execute("INSERT INTO MCOUNTRY (COUNTRYID, COUNTRYCODE, COUNTRYNAME) VALUES (1621, 'IN', 'India')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYBRANCHSHORTNAME, PARTYID) VALUES (1621, 'B-1621', 'Coimbatore branch', 'CBE', 1621)");
            // The address is tied to object id 1621, which is both the heads' PARTYID and the
            // branch id, and supplies the city and the PAN.
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, PAN, CITYID, COUNTRYID, OBJECTTYPEID, OBJECTID) VALUES (1621, '9 Avinashi Road', 'AAAPC1621C', 1621, 1621, -1899999839, 1621)");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME) VALUES (1621, 'FAB', 'Fabrics')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, ITEMGROUPID) VALUES (1621, 'DRILL', 'Drill fabric', 1621)");
            TestDatabase.Execute("INSERT INTO MVEHICLE (VEHICLEID, VEHICLENUMBER) VALUES (1621, 'TN-38-1621')");
            TestDatabase.Execute("INSERT INTO MDRIVER (DRIVERID, DRIVERNAME) VALUES (1621, 'Murugan')");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (1621, 'DSP', 'Dispatch')");
            // The charge detail has PRINTREQUIRED 0 and nature ADD. The formula supplies the
            // printing name Freight charges that the report lists.
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGENATURE, PRINTREQUIRED) VALUES (1621, 'ADD', 0)");
            TestDatabase.Execute("INSERT INTO MFORMULA (FORMULAID, FORMULANAME, PRINTINGNAME) VALUES (1621, 'Freight', 'Freight charges')");
            // Both heads share party, branch, vehicle, driver, transporter (MPARTY 1622), unit,
            // period and stores, so the two documents differ only in id, type, date and number.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTDATE, DOCUMENTNUMBER, PARTYID, PARTYBRANCHID, VEHICLEID, DRIVERID, TRANSPORTERID, STOREID, FROMSTOREID, TOSTOREID) VALUES "
                + "(1621, 1621, 1, 1, '2026-05-04', 'DC/1621', 1621, 1621, 1621, 1621, 1622, 1621, 1621, 1621), (1622, 1622, 1, 1, '2026-05-05', 'GRN/1622', 1621, 1621, 1621, 1621, 1622, 1621, 1621, 1621)");
            // The challan's line holds 30 and the receipt's holds 5; the per-pack test expects the
            // 30.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, TRANSACTIONACTUALQUANTITY) VALUES (1621, 1621, 1, 1621, 30), (1622, 1622, 1, 1621, 5)");
            // RL-1 at 12 belongs to the challan and RL-2 at 8 to the receipt, through the pack
            // detail rows that follow.
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, NETWEIGHT) VALUES (1621, 'RL-1', 12), (1622, 'RL-2', 8)");
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, PACKNUMBERID, OBJECTHEADERTYPEID, OBJECTTYPEID, OBJECTHEADERID, OBJECTID, NETWEIGHT) VALUES "
                + "(1621, 1621, -1899997952, -1899997854, 1621, 1621, 12), (1622, 1622, -1899997952, -1899997854, 1622, 1622, 8)");
            TestDatabase.Execute("INSERT INTO TMMCHARGES (DOCUMENTCHARGESID, DOCUMENTID, DOCUMENTDETAILID, CHARGEDETAILID, FORMULAID, INPUTVALUE) VALUES (1621, 1621, 1621, 1621, 1621, 250)");
        }
    }
}
