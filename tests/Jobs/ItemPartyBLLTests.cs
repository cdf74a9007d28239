/*
 * Exercises ItemPartyBLL, which keeps price entries per item and party in MITEMPARTY. Each entry
 * has dated rate lines in MITEMPARTYDETAIL and charge lines in MITEMPARTYCHARGES, and the class
 * also serves several period reports. Every call goes through Program.Run with JSON arguments and
 * a TestDatabase login. Results are read back as DTO lists, as JArray fields or as rows queried
 * straight from the tables. SetUpPrices and PriceEntry supply the master rows and the JSON that an
 * entry save needs, and SetUpRegister, Period and PeriodAnd do the same for the reports. The setup
 * steps clear their tables or fixed ids before inserting, so the tests do not depend on run order.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalraVia.DTO.ItemParty;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ItemPartyBLLTests
    {
        [Fact]
        public void GetSelectListItemPartyReturnsOnlyTheEntriesThatMatchTheCriteria()
        {
            // Detail rows carry the ITEMPARTYID of their header, so they are deleted before the
            // headers, here and in every setup below.
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL");
            TestDatabase.Execute("DELETE FROM MITEMPARTY");
            TestDatabase.Execute("INSERT INTO MITEMPARTY (ITEMPARTYID, ITEMPARTYCODE, ITEMPARTYNAME) VALUES (1, $1, 'Bolt from Acme'), (2, $2, 'Nut from Acme'), (3, $3, 'Bolt from Zenith')", "IP1", "IP2", "IP3");
            // The In list IP1,IP3 picks entries 1 and 3 and drops entry 2.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"IP1,IP3\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("ItemPartyBLL", "GetSelectListItemParty", new[] { criteria }, TestDatabase.Login());

            List<ItemPartyPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemPartyPicklistDTO>>(json);
            Assert.Equal(new[] { "1 IP1 Bolt from Acme", "3 IP3 Bolt from Zenith" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void GetItemPartyDetailsReturnsTheLatestRateOfEachItemForTheParty()
        {
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL");
            TestDatabase.Execute("DELETE FROM MITEMPARTY");
            // Both entries are for item 900, but only entry 1 belongs to party 50.
            TestDatabase.Execute("INSERT INTO MITEMPARTY (ITEMPARTYID, ITEMPARTYCODE, ITEMPARTYNAME, ITEMID, PARTYID) VALUES (1, 'A', 'A', 900, 50), (2, 'B', 'B', 900, 51)");
            // Entry 1 has two rate lines: 10 from the earlier date and 12 from the later one.
            // Entry 2's line is newer still and has rate 99, but it belongs to party 51.
            TestDatabase.Execute("INSERT INTO MITEMPARTYDETAIL (ITEMPARTYDETAILID, ITEMPARTYID, EFFECTIVEFROM, RATE) VALUES (11, 1, '2026-01-01', 10), (12, 1, '2026-03-01', 12), (13, 2, '2026-04-01', 99)");
            // This criterion has no OperationType, only the field name and a numeric value.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PartyId\",\"FieldValue\":50}]}]}";

            string json = (string)Program.Run("ItemPartyBLL", "GetItemPartyDetails", new[] { criteria }, TestDatabase.Login());

            // Single fails unless exactly one row comes back. The two lines of item 900 collapse
            // to one row, and party 51's line is not included.
            ItemPartyDetailDTO row = JsonConvert.DeserializeObject<List<ItemPartyDetailDTO>>(json).Single();
            Assert.Equal(900, row.ItemPartyItemId);
            // The latest line's rate shows up here: 12, not the earlier 10.
            Assert.Equal(12m, row.ItemPartyDetailRateTemp);
        }

        [Fact]
        public void GetSelectListItemPartyDetailsReturnsOnlyTheDetailsOfTheEntry()
        {
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL");
            TestDatabase.Execute("DELETE FROM MITEMPARTY");
            TestDatabase.Execute("INSERT INTO MITEMPARTY (ITEMPARTYID, ITEMPARTYCODE, ITEMPARTYNAME) VALUES (1, 'IP1', 'A'), (2, 'IP2', 'B')");
            TestDatabase.Execute("INSERT INTO MITEMPARTYDETAIL (ITEMPARTYDETAILID, ITEMPARTYID, EFFECTIVEFROM, EFFECTIVETO) VALUES (11, 1, '2026-01-01', '2026-02-28'), (12, 1, '2026-03-01', '2026-12-31'), (13, 2, '2026-04-01', '2026-12-31')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemPartyId\",\"FieldValue\":1,\"OperationType\":\"Equal\"}]}]}";

            string json = (string)Program.Run("ItemPartyBLL", "GetSelectListItemPartyDetails", new[] { criteria }, TestDatabase.Login());

            List<ItemPartyDetailPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemPartyDetailPicklistDTO>>(json);
            // Each line carries its entry's code IP1 from the header row. The from date is
            // formatted as year-month-day for the comparison.
            Assert.Equal(new[] { "11 IP1 2026-01-01", "12 IP1 2026-03-01" }, rows.OrderBy(r => r.ItemPartyDetailId).Select(r => r.ItemPartyDetailId + " " + r.ItemPartyCode + " " + r.EffectiveFromDate.ToString("yyyy-MM-dd")));
        }
            /// <summary>
            /// Resets the price-entry tables and recreates the masters that PriceEntry refers to:
            /// item 701, party 711, currency 721, formula 741, and charge 731 with one charge
            /// detail. Charges go before details, details before headers, and the charge detail
            /// before its charge, so every child is deleted before its parent. The OPERATIONTYPE 1
            /// on charge detail 732 is the value GetItemParty later reports for the entry's charge
            /// line.
            /// </summary>
            private static void SetUpPrices()
        {
            TestDatabase.Execute("DELETE FROM MITEMPARTYCHARGES");
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL");
            TestDatabase.Execute("DELETE FROM MITEMPARTY");
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL WHERE CHARGEID = 731");
            TestDatabase.Execute("DELETE FROM MCHARGE WHERE CHARGEID = 731");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 701");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 711");
            TestDatabase.Execute("DELETE FROM MCURRENCY WHERE CURRENCYID = 721");
            TestDatabase.Execute("DELETE FROM MFORMULA WHERE FORMULAID = 741");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (701, 'BOLT', 'Hex bolt')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (711, 'ACME', 'Acme Ltd')");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE, CURRENCYNAME) VALUES (721, 'INR', 'Rupee')");
            TestDatabase.Execute("INSERT INTO MFORMULA (FORMULAID) VALUES (741)");
            TestDatabase.Execute("INSERT INTO MCHARGE (CHARGEID, CHARGECODE, CHARGENAME) VALUES (731, 'FRT', 'Freight')");
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGEID, SLNO, FORMULAID, OPERATIONTYPE) VALUES (732, 731, 1, 741, 1)");
        }

        /// <summary>
        /// Builds the JSON of a new entry (ItemPartyId 0) for item 701 and party 711 with lead days
        /// 7. It holds one rate line from From to To at Rate, in currency 721 with charge 731, and
        /// one charge line on formula 741 with input 5 and amount plus 0.5. Rate is written with
        /// the invariant culture so the JSON always gets a dot as its decimal separator. Under a
        /// comma culture 12.5 would become 12,5 and break the number.
        /// </summary>
        private static string PriceEntry(string From, string To, double Rate)
        {
            return "{\"ItemPartyId\":0,\"ItemId\":701,\"SkuId\":-1,\"PartyId\":711,\"ItemPartyLeadDays\":7,\"ItemPartyDetailArray\":[{\"ItemPartyDetailSlNo\":1,\"ItemPartyDetailEffectiveFrom\":\"" + From + "\",\"ItemPartyDetailEffectiveTo\":\"" + To + "\",\"ItemPartyDetailRate\":" + Rate.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + ",\"CurrencyId\":721,\"RatePerUOMId\":-1,\"ChargeId\":731,\"ItemPartyChargesArray\":[{\"ItemPartyChargesSlNo\":1,\"FormulaId\":741,\"ItemPartyChargesInputValue\":5,\"ItemPartyChargesAmountPlus\":0.5}]}]}";
        }

        [Fact]
        public void SaveItemPartyStoresTheEntryWithItsRateAndChargeLines()
        {
            SetUpPrices();

            // The returned int is the new ITEMPARTYID, used below to match the stored rows.
            int id = (int)Program.Run("ItemPartyBLL", "SaveItemParty", new[] { PriceEntry("2026-04-01T00:00:00", "2027-03-31T00:00:00", 12.5) }, TestDatabase.Login());

            // TestDatabase.Rows joins each row's columns with spaces. Here -1 is the SkuId sent, 7
            // is the lead days and the final 1 is CREATEDBYID.
            Assert.Equal(new[] { id + " 701 -1 711 7 1" }, TestDatabase.Rows("SELECT ITEMPARTYID, ITEMID, SKUID, PARTYID, LEADDAYS, CREATEDBYID FROM MITEMPARTY"));
            // The join of detail to charges proves the charge line hangs off the stored detail
            // line. RATE is cast to float8 so that the text compares as 12.5.
            Assert.Equal(new[] { id + " 1 2026-04-01 12.5 721 731 741 5 0.5" }, TestDatabase.Rows("SELECT d.ITEMPARTYID, d.SLNO, d.EFFECTIVEFROM::date::text, d.RATE::float8, d.CURRENCYID, d.CHARGEID, c.FORMULAID, c.INPUTVALUE, c.AMOUNTPLUS FROM MITEMPARTYDETAIL d JOIN MITEMPARTYCHARGES c ON c.ITEMPARTYDETAILID = d.ITEMPARTYDETAILID"));
        }

        [Fact]
        public void SaveItemPartyOfALaterPriceClosesTheEarlierOneTheDayBefore()
        {
            SetUpPrices();
            // The first entry runs to the same end date as the second one saved below, so the two
            // ranges overlap.
            Program.Run("ItemPartyBLL", "SaveItemParty", new[] { PriceEntry("2026-04-01T00:00:00", "2030-03-31T00:00:00", 12.5) }, TestDatabase.Login());

            // A later price for the same item and party, starting a year after the first.
            Program.Run("ItemPartyBLL", "SaveItemParty", new[] { PriceEntry("2027-04-01T00:00:00", "2030-03-31T00:00:00", 13) }, TestDatabase.Login());

            // Ordered by start, the earlier line now ends the day before the later one starts. The
            // later line keeps the end date it was sent with, and each line keeps its own rate.
            Assert.Equal(new[] { "2026-04-01 2027-03-31 12.5", "2027-04-01 2030-03-31 13" }, TestDatabase.Rows("SELECT EFFECTIVEFROM::date::text, EFFECTIVETO::date::text, RATE::float8 FROM MITEMPARTYDETAIL ORDER BY EFFECTIVEFROM"));
        }

        [Fact]
        public void SaveItemPartyFromMMHeadStoresTheEntryAsGiven()
        {
            SetUpPrices();

            // Same JSON shape as SaveItemParty. The assertion checks that the start date, the rate
            // and the charge line's formula arrive as sent.
            int id = (int)Program.Run("ItemPartyBLL", "SaveItemPartyFromMMHead", new[] { PriceEntry("2026-05-01T00:00:00", "2026-12-31T00:00:00", 9.75) }, TestDatabase.Login());

            Assert.Equal(new[] { id + " 2026-05-01 9.75 741" }, TestDatabase.Rows("SELECT d.ITEMPARTYID, d.EFFECTIVEFROM::date::text, d.RATE::float8, c.FORMULAID FROM MITEMPARTYDETAIL d JOIN MITEMPARTYCHARGES c ON c.ITEMPARTYDETAILID = d.ITEMPARTYDETAILID"));
        }

        [Fact]
        public void SaveItemPartyFromMMHeadRefusesAnEntryWithoutDetails()
        {
            SetUpPrices();

            // The entry has an empty ItemPartyDetailArray. ThrowsAny accepts any exception type
            // because only the message is checked.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("ItemPartyBLL", "SaveItemPartyFromMMHead", new[] { "{\"ItemPartyId\":0,\"ItemId\":701,\"SkuId\":-1,\"PartyId\":711,\"ItemPartyDetailArray\":[]}" }, TestDatabase.Login()));

            // Exception.ToString includes inner exceptions, so the text is found even if
            // Program.Run wraps the exception.
            Assert.Contains("No Details passing in Itemparty Detail", error.ToString());
            // COUNT(*) yields a bigint, hence 0L. Zero rows shows that the refused entry left no
            // header behind.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM MITEMPARTY"));
        }

        [Fact]
        public void GetItemPartyGivesTheEntriesOfTheItemWithTheirLinesAndTheChargeOperation()
        {
            SetUpPrices();
            Program.Run("ItemPartyBLL", "SaveItemParty", new[] { PriceEntry("2026-04-01T00:00:00", "2027-03-31T00:00:00", 12.5) }, TestDatabase.Login());
            // Here the value is the string "701" with EqualTo.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemId\",\"FieldValue\":\"701\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ItemPartyBLL", "GetItemParty", new[] { criteria }, TestDatabase.Login());

            // After the one save, the item has exactly one entry.
            ItemPartyDTO entry = JsonConvert.DeserializeObject<List<ItemPartyDTO>>(json).Single();
            // BOLT, ACME and Acme Ltd come from the master rows of SetUpPrices; the saved JSON
            // carried only their ids.
            Assert.Equal("BOLT ACME Acme Ltd", entry.ItemCode + " " + entry.PartyCode + " " + entry.PartyName);
            ItemPartyDetailDTO line = entry.ItemPartyDetailArray.Single();
            // Likewise, INR and FRT are the codes of currency 721 and charge 731.
            Assert.Equal("12.5 INR FRT", line.ItemPartyDetailRate + " " + line.CurrencyCode + " " + line.ChargeCode);
            // The charge line shows its formula 741, input 5 and the OPERATIONTYPE 1 of charge
            // detail 732.
            Assert.Equal(new[] { "741 5 1" }, line.ItemPartyChargesArray.Select(c => c.FormulaId + " " + c.ItemPartyChargesInputValue + " " + c.ChargeDetailOperationType));
        }

        /// <summary>
        /// The period of the reports: 2026-04-01 to 2026-04-30 as epoch milliseconds.
        /// </summary>
        private const string Period = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"1775001600000\",\"OperationType\":\"EqualTo\"},"
            + "{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"1777507200000\",\"OperationType\":\"EqualTo\"}:more]}]}";

        /// <summary>
        /// Fills the ":more" placeholder of Period with one more EqualTo criterion on Field. When
        /// Field is null it removes the placeholder, which gives the same text as
        /// Period.Replace(":more", ""). The placeholder must be replaced either way, because left
        /// in place it makes the JSON invalid. Value is always written as a JSON string, e.g.
        /// PeriodAnd("PartyId", "971").
        /// </summary>
        private static string PeriodAnd(string Field, string Value)
        {
            return Period.Replace(":more", Field == null ? "" : ",{\"FieldName\":\"" + Field + "\",\"FieldValue\":\"" + Value + "\",\"OperationType\":\"EqualTo\"}");
        }

        /// <summary>
        /// Items 971 (bolt) and 972 (nut), party 971 (Acme) with a price entry for the bolt valid from April.
        /// </summary>
        private static void SetUpRegister()
        {
            // Charges, details and headers are emptied child first, then only the fixed master ids
            // used below are removed.
            TestDatabase.Execute("DELETE FROM MITEMPARTYCHARGES");
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL");
            TestDatabase.Execute("DELETE FROM MITEMPARTY");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (971, 972)");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 971");
            TestDatabase.Execute("DELETE FROM MCURRENCY WHERE CURRENCYID = 971");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 971");
            // OU 1 may already exist from other tests. ON CONFLICT DO NOTHING stops the insert
            // failing then, and the row is never deleted.
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Head office') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (971, 'BOLT', 'Hex bolt'), (972, 'NUT', 'Hex nut')");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (971, 'ACME', 'Acme')");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE) VALUES (971, 'INR')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE) VALUES (971, 'NOS')");
            // Entry 971 links item 971 to party 971. The nut (972) gets no entry here, so a test
            // that needs one adds it.
            TestDatabase.Execute("INSERT INTO MITEMPARTY (ITEMPARTYID, ITEMPARTYCODE, ITEMPARTYNAME, ITEMID, PARTYID, VERSION, PROCESSID) VALUES (971, 'IP971', 'Bolt from Acme', 971, 971, 1, -1)");
            // The only rate line is 12.5 per UOM 971 in currency 971. Their codes, NOS and INR,
            // appear in the report rows.
            TestDatabase.Execute("INSERT INTO MITEMPARTYDETAIL (ITEMPARTYDETAILID, ITEMPARTYID, EFFECTIVEFROM, EFFECTIVETO, RATE, RATEPERUOMID, CURRENCYID) VALUES (9711, 971, '2026-04-01', '2026-12-31', 12.5, 971, 971)");
        }

        [Fact]
        public void GetItemPartyRegisterGivesThePriceEntriesInForceInThePeriod()
        {
            SetUpRegister();
            TestDatabase.Execute("INSERT INTO MITEMPARTY (ITEMPARTYID, ITEMPARTYCODE, ITEMPARTYNAME, ITEMID, PARTYID, VERSION, PROCESSID) VALUES (972, 'IP972', 'Nut from Acme', 972, 971, 1, -1)");
            // The nut's line only starts in June, after the period ends, so it must not be
            // reported.
            TestDatabase.Execute("INSERT INTO MITEMPARTYDETAIL (ITEMPARTYDETAILID, ITEMPARTYID, EFFECTIVEFROM, EFFECTIVETO, RATE, RATEPERUOMID, CURRENCYID) VALUES (9721, 972, '2026-06-01', '2026-12-31', 3, 971, 971)");

            // Period.Replace(":more", "") sends the two dates with no further criterion.
            string json = (string)Program.Run("ItemPartyBLL", "GetItemPartyRegister", new[] { "0", "10", Period.Replace(":more", "") }, TestDatabase.Login());

            // Only the bolt's entry comes back, with codes looked up from its item, party, UOM and
            // currency ids.
            Assert.Equal(new[] { "IP971 ACME BOLT NOS INR 12.5" }, JArray.Parse(json).Select(r => r["ItemPartyCode"] + " " + r["PartyCode"] + " " + r["ItemCode"] + " " + r["UOMCode"] + " " + r["CurrencyCode"] + " " + (double)r["Rate"]));
        }

        [Fact]
        public void GetItemPriceListReportGivesThePriceListsInForceWithTheirRates()
        {
            SetUpRegister();
            TestDatabase.Execute("DELETE FROM MPRICELISTDETAIL WHERE PRICELISTID IN (971, 972)");
            TestDatabase.Execute("DELETE FROM MPRICELIST WHERE PRICELISTID IN (971, 972)");
            // List 971 (bolt) overlaps the period. List 972 (nut) ends before the period starts
            // and must be left out.
            TestDatabase.Execute("INSERT INTO MPRICELIST (PRICELISTID, OUID, ITEMID, SKUID, VERSIONSLNO, EFFECTIVEFROM, EFFECTIVETO, MRPRATE, BASICSALESRATE, PRICELISTTYPEID) VALUES (971, 1, 971, -1, 1, '2026-04-01', '2026-12-31', 50, 40, -1), (972, 1, 972, -1, 1, '2026-01-01', '2026-03-31', 9, 8, -1)");
            TestDatabase.Execute("INSERT INTO MPRICELISTDETAIL (PRICELISTDETAILID, PRICELISTID, PRICELISTTYPEID, RATE, NETRATE) VALUES (9711, 971, -1, 40, 44.8), (9721, 972, -1, 8, 9)");

            string json = (string)Program.Run("ItemPartyBLL", "GetItemPriceListReport", new[] { "0", "10", Period.Replace(":more", "") }, TestDatabase.Login());

            // Cleanup runs before the assertions, so these rows are removed even when an assertion
            // fails.
            TestDatabase.Execute("DELETE FROM MPRICELISTDETAIL WHERE PRICELISTID IN (971, 972)");
            TestDatabase.Execute("DELETE FROM MPRICELIST WHERE PRICELISTID IN (971, 972)");
            // Rows are filtered to items 971 and 972 because other price lists may already be in
            // the table. MRPRate comes from the list row, and Rate and NetRate from its detail
            // row.
            Assert.Equal(new[] { "BOLT 1 50 40 44.8" }, JArray.Parse(json).Where(r => (int)r["ItemId"] == 971 || (int)r["ItemId"] == 972).Select(r => r["ItemCode"] + " " + r["OuId"] + " " + (double)r["MRPRate"] + " " + (double)r["Rate"] + " " + (double)r["NetRate"]));
        }

        [Fact]
        public void GetPriceEntryRegisterGivesThePartysDocumentLinesOfThePeriod()
        {
            SetUpRegister();
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (971, 972)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (971, 972)");
            // Document 971 is dated inside the period and 972 in May, outside it. Both are for
            // party 971.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, STATUS) VALUES (971, 'PO/971', '2026-04-10', 971, 1), (972, 'PO/972', '2026-05-10', 971, 1)");
            // Each document has one line: the bolt at 12.5 and the nut at 3, both in currency and
            // rate UOM 971.
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, RATEFC, TRANSACTIONCURRENCYID, TRANSACTIONRATEUOMID) VALUES (9711, 971, 1, 971, -1, 12.5, 971, 971), (9721, 972, 1, 972, -1, 3, 971, 971)");

            // PeriodAnd adds PartyId 971 to the two dates.
            string json = (string)Program.Run("ItemPartyBLL", "GetPriceEntryRegister", new[] { "0", "10", PeriodAnd("PartyId", "971") }, TestDatabase.Login());

            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (971, 972)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (971, 972)");
            // Only document 971's line remains, with its party, item, currency and UOM ids shown
            // as codes.
            Assert.Equal(new[] { "PO/971 ACME BOLT 12.5 INR NOS" }, JArray.Parse(json).Select(r => r["DocumentNumber"] + " " + r["PartyCode"] + " " + r["ItemCode"] + " " + (double)r["RateFc"] + " " + r["CurrencyCode"] + " " + r["UOMCode"]));
        }

        [Fact]
        public void GetPriceEntryRegisterRefusesAPeriodWithoutDates()
        {
            // The attributes list is empty, so neither PeriodFromDate nor PeriodToDate is given.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("ItemPartyBLL", "GetPriceEntryRegister", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login()));

            Assert.Contains("Both the from date and the to date are required", error.ToString());
        }

        [Fact]
        public void GetDiscountPriceReportGivesTheDiscountOfEachPriceCategoryPair()
        {
            // MDISCOUNTPRICE is emptied completely, so the one row seeded below is the only
            // discount the report can find.
            TestDatabase.Execute("DELETE FROM MDISCOUNTPRICE");
            TestDatabase.Execute("DELETE FROM MPRICECATEGORY WHERE PRICECATEGORYID IN (971, 972)");
            TestDatabase.Execute("DELETE FROM MPARTYPRICECATEGORY WHERE PARTYPRICECATEGORYID = 971");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Head office') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MPRICECATEGORY (PRICECATEGORYID, PRICECATEGORYCODE, PRICECATEGORYNAME) VALUES (971, 'PREMIUM', 'Premium'), (972, 'BASIC', 'Basic')");
            TestDatabase.Execute("INSERT INTO MPARTYPRICECATEGORY (PARTYPRICECATEGORYID, PARTYPRICECATEGORYCODE, PARTYPRICECATEGORYNAME) VALUES (971, 'DEALER', 'Dealer')");
            // One discount of 7.5 percent in OU 1, for product category 971 and party category
            // 971.
            TestDatabase.Execute("INSERT INTO MDISCOUNTPRICE (DISCOUNTPRICEID, OUID, PRODUCTPRICECATEGORYID, PARTYPRICECATEGORYID, DISCOUNTPERCENTAGE) VALUES (971, 1, 971, 971, 7.5)");

            string json = (string)Program.Run("ItemPartyBLL", "GetDiscountPriceReport", new[] { "0", "10", "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"OUId\",\"FieldValue\":\"1\",\"OperationType\":\"EqualTo\"}]}]}" }, TestDatabase.Login());

            // The discount row is cleared before asserting, so it is gone even if the assertion
            // fails.
            TestDatabase.Execute("DELETE FROM MDISCOUNTPRICE");
            // The category ids come back as their codes PREMIUM and DEALER. Category 972 (BASIC)
            // has no discount row and does not appear.
            Assert.Equal(new[] { "1 PREMIUM DEALER 7.5" }, JArray.Parse(json).Select(r => r["OuId"] + " " + r["PriceCategoryCode"] + " " + r["PartyPriceCategoryCode"] + " " + (double)r["DiscountPercentage"]));
        }

        [Fact]
        public void GetMasterListLeadTimeGivesThePurchasePricesStillInForceWithTheirLeadDays()
        {
            SetUpRegister();
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 973");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 973");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 973");
            // Branch 973 belongs to party 971, and document 973 below names both of them. That is
            // why both ACME codes in the expected row match party 971.
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYID) VALUES (973, 'ACME-CHN', 971)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, PARTYBRANCHID) VALUES (973, 'PO/973', '2026-03-25', 971, 973)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID) VALUES (9731, 973, 1, 971)");
            // Marks entry 971 with ITEMPARTYTYPE 0 and 14 lead days; the 14 ends the expected row.
            TestDatabase.Execute("UPDATE MITEMPARTY SET ITEMPARTYTYPE = 0, LEADDAYS = 14 WHERE ITEMPARTYID = 971");
            // Ties the bolt's rate line to the single line of document 973.
            TestDatabase.Execute("UPDATE MITEMPARTYDETAIL SET DOCUMENTDETAILID = 9731 WHERE ITEMPARTYDETAILID = 9711");

            string json = (string)Program.Run("ItemPartyBLL", "GetMasterListLeadTime", new[] { "0", "10", Period.Replace(":more", "") }, TestDatabase.Login());

            // Cleanup runs before the assertions. Branch 973 stays until the delete at the top of
            // the next run.
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID = 973");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 973");
            Assert.Equal(new[] { "BOLT ACME ACME 12.5 INR NOS 14" }, JArray.Parse(json).Select(r => r["ItemCode"] + " " + r["PartyCode"] + " " + r["HeadPartyCode"] + " " + (double)r["Rate"] + " " + r["CurrencyCode"] + " " + r["UOMCode"] + " " + r["LeadDays"]));
        }

        [Fact]
        public void GetPurchasePriceListReportGivesThePurchaseRatesInForceWithThePartysTaxType()
        {
            SetUpRegister();
            // Deleted child first: addon, duty table detail, tax type detail, tax type, then
            // branch.
            TestDatabase.Execute("DELETE FROM MDUTYTABLEDETAILADDON WHERE DUTYTABLEDETAILID = 974");
            TestDatabase.Execute("DELETE FROM MDUTYTABLEDETAIL WHERE DUTYTABLEDETAILID = 974");
            TestDatabase.Execute("DELETE FROM MPARTYTAXTYPEDETAIL WHERE PARTYTAXTYPEDETAILID = 974");
            TestDatabase.Execute("DELETE FROM MPARTYTAXTYPE WHERE PARTYTAXTYPEID = 974");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 974");
            // The chain runs from party to tax type. Branch 974 of party 971 has type 0 and tax
            // type 974 (LOCAL). The tax type's detail points at duty transaction type 974, which
            // duty table detail 974 uses, and that detail gets one addon row.
            TestDatabase.Execute("INSERT INTO MPARTYTAXTYPE (PARTYTAXTYPEID, PARTYTAXTYPECODE, PARTYTAXTYPENAME) VALUES (974, 'LOCAL', 'Within the state')");
            TestDatabase.Execute("INSERT INTO MPARTYTAXTYPEDETAIL (PARTYTAXTYPEDETAILID, PARTYTAXTYPEID, BIZTRANSACTIONCLASSID, DUTYTRANSACTIONTYPEID) VALUES (974, 974, -1799999923, 974)");
            TestDatabase.Execute("INSERT INTO MDUTYTABLEDETAIL (DUTYTABLEDETAILID, DUTYTABLEID, TRANSACTIONTYPEID) VALUES (974, -1, 974)");
            TestDatabase.Execute("INSERT INTO MDUTYTABLEDETAILADDON (DUTYTABLEDETAILID) VALUES (974)");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYID, PARTYBRANCHTYPE, TAXTYPEID) VALUES (974, 'ACME-HO', 971, 0, 974)");
            // Entry 971 gets ITEMPARTYTYPE 0, like the entry in the lead-time test.
            TestDatabase.Execute("UPDATE MITEMPARTY SET ITEMPARTYTYPE = 0 WHERE ITEMPARTYID = 971");
            // The two period dates plus OuId 1.
            string criteria = PeriodAnd("OuId", "1");

            string json = (string)Program.Run("ItemPartyBLL", "GetPurchasePriceListReport", new[] { "0", "10", criteria }, TestDatabase.Login());

            // Entry 971's rate comes back with LOCAL, the code of the tax type reached through
            // branch 974, and with OU 1.
            Assert.Equal(new[] { "ACME BOLT 12.5 INR LOCAL 1" }, JArray.Parse(json).Select(r => r["PartyCode"] + " " + r["ItemCode"] + " " + (double)r["Rate"] + " " + r["CurrencyCode"] + " " + r["PartyTaxTypeCode"] + " " + r["OuId"]));
        }
    }
}
