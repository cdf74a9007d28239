using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.MM.Example;
using Evrenia.Stubs.OutsideServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalraVia.DTO.Bajaj;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class HigherFinanceBLLTests
    {
        /// <summary>
        /// The stand-in with the partner's keys as the code sends them (or other secure and access
        /// keys), and its DOs and deals.
        /// </summary>
        private static OutsideServicesStandIn StandIn(bool WithTheDealersKeys = true)
        {
            OutsideServicesStandIn standIn = new OutsideServicesStandIn(FrameworkSettings.CommonConfig("OutsideServicesStandIn"));
            // With WithTheDealersKeys false, only SecureKey and AccessKeyId change to "other". The
            // refusal tests then expect "Invalid authorization or secure key" from the DO lookup
            // and "Invalid access keys" from the dealer call.
            standIn.Give(OutsideServicesStandIn.FinancePartner, new { SecureKey = WithTheDealersKeys ? "<secure-key>" : "other", Authorization = "<authorization-token>",
                EncryptionKey = "<encryption-key>", SubscriptionKey = "<subscription-key>", Partner = "<partner-id>", AccessKeyId = WithTheDealersKeys ? "<access-key-id>" : "other",
                MarketPlaceId = "<market-place-id>", SecretAccessKey = "<secret-access-key>" });
            // The partner knows one DO, 880011 with deal 5501. LoanAmount 45000.5 and
            // Net_Loan_Amount 44000 differ, so the assertions can tell which stored column holds
            // which value.
            standIn.Give(OutsideServicesStandIn.FinanceDOs, new { DO_Number = 880011, UniqueNo = "U-880011", OTP = 4321, WebServiceId = 7, DealID = "5501", CustomerName = "Kavya",
                Approved_Loan_Amount = "45000", LoanAmount = 45000.5, SchemeId = "SCH-9", ManufacturerId = 12, DUE_DAY = "5", MAKE = "Orion", AssetModel = "TV-55", Tenure = "12",
                Created_On = "2026-04-01T10:30:00", Status = "APPROVED", Dealer_Code = "D-77", StoreId = "ST-1", MobileNo = "9000000009", Net_Loan_Amount = 44000, Processing_Fees = 500,
                Invoice_Amount = "50000", Price_Of_Product = "50000", SerialNo = "SN-1" });
            // The one deal, 5502, carries DO 880022; here DONumber is text, while the DO record's
            // DO_Number is a number.
            standIn.Give(OutsideServicesStandIn.FinanceDeals, new { DONumber = "880022", DealID = "5502", CustomerName = "Ravi", NetLoanAmount = 30000, GrossLoanAmount = 31000,
                CreatedOn = "2026-04-02 11:00:00", SchemeId = "SCH-3", Status = "APPROVED", Tenure = "9", MAKE = "Orion", DealerCode = "D-77", SerialNo = "SN-2",
                InvoiceAmount = "32000", CITY = "Chennai", PinCode = "600001", CustomerPAN = "ABCDE1234F" });
            return standIn;
        }

        /// <summary>A DO the dealer holds already (THPFINANCE), with its invoice where one is given.</summary>
        private static void HeldDO(int DoNumber, string DealId, string InvoiceNumber, int OurStatus)
        {
            // Values go in as parameters $1 to $4 in argument order, and every other column is
            // fixed. Each held DO therefore has INVOICEAMOUNT 50000 and the same invoice date,
            // which the return tests read back. An empty InvoiceNumber with OurStatus 0 is how the
            // tests make an unstamped DO.
            TestDatabase.Execute(@"INSERT INTO THPFINANCE (DONUMBER, DEALID, CUSTOMERNAME, OTP, LOANAMOUNT, ENTRYCREATEDON, INVOICEAMOUNT, INVOICENUMBER, INVOICEDATE, RECEIVEDON, OURSTATUS,
                STATUS, VERSION, CREATEDBYID, CREATEDON, MODIFIEDBYID, MODIFIEDON) VALUES ($1, $2, 'Kavya', '4321', 45000.5, '2026-04-01 10:30', '50000', $3, '2026-04-05', '1899-01-01', $4,
                1, 1, 1, '2026-04-05', 1, '2026-04-05')", DoNumber, DealId, InvoiceNumber, (short)OurStatus);
        }

        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM THPFINANCE");
        }

        [Fact]
        public void GetBajajFinanceBasedonDOGivesTheValuesOfAKnownDOAndStoresThem()
        {
            SetUp();
            using (StandIn())
            {
                string json = (string)Program.Run("HigherFinanceBLL", "GetBajajFinanceBasedonDO", new[] { "880011" }, TestDatabase.Login());

                List<Dynamicwebservicecall> dos = JsonConvert.DeserializeObject<List<Dynamicwebservicecall>>(json);
                // Created_On comes back as a date, and only its day part is compared.
                Assert.Equal(new[] { "880011 Kavya 5501 45000.5 44000.0 TV-55 2026-04-01" }, dos.Select(d => d.DO_Number + " " + d.CustomerName + " " + d.DealID + " " + d.LoanAmount + " "
                    + d.Net_Loan_Amount + " " + d.AssetModel + " " + d.Created_On.ToString("yyyy-MM-dd")));
                // The fetched DO is stored with UniqueNo in UNIQUENUMBER, Status in
                // DOCUMENTSTATUS, Dealer_Code in DEALERCODE, OURSTATUS 0 and OUID 1. The update
                // test later shows status 1 and the upload test shows status 2.
                Assert.Equal(new[] { "880011 U-880011 4321 Kavya 5501 45000.5 44000 500 APPROVED D-77 0 1" }, TestDatabase.Rows(
                    "SELECT DONUMBER, UNIQUENUMBER, OTP, CUSTOMERNAME, DEALID, LOANAMOUNT, NETLOANAMOUNT, PROCESSINGFEES, DOCUMENTSTATUS, DEALERCODE, OURSTATUS, OUID FROM THPFINANCE"));
            }
        }

        [Fact]
        public void GetBajajFinanceBasedonDORefusesADOThePartnerDoesNotKnow()
        {
            SetUp();
            using (StandIn())
            {
                // DO 880099 is not among the partner's DOs. GetBaseException reaches the innermost
                // exception, whose message is matched.
                Exception ex = Assert.ThrowsAny<Exception>(() => Program.Run("HigherFinanceBLL", "GetBajajFinanceBasedonDO", new[] { "880099" }, TestDatabase.Login()));

                Assert.Contains("There is no such do found", ex.GetBaseException().Message);
                // A refused lookup leaves THPFINANCE empty.
                Assert.Empty(TestDatabase.Rows("SELECT DONUMBER FROM THPFINANCE"));
            }
        }

        [Fact]
        public void GetBajajFinanceBasedonDOIsRefusedWithoutThePartnersKeys()
        {
            SetUp();
            using (StandIn(false))
            {
                Exception ex = Assert.ThrowsAny<Exception>(() => Program.Run("HigherFinanceBLL", "GetBajajFinanceBasedonDO", new[] { "880011" }, TestDatabase.Login()));

                Assert.Contains("Invalid authorization or secure key", ex.GetBaseException().Message);
            }
        }

        [Fact]
        public void GetBajajFinanceBasedonDOFromGb3CallGivesTheDOAsFieldsAndRows()
        {
            SetUp();
            using (StandIn())
            {
                // This method returns the structure as an object rather than JSON text, so the
                // result is cast directly.
                BajajGB3StructuredDTO gb3 = (BajajGB3StructuredDTO)Program.Run("HigherFinanceBLL", "GetBajajFinanceBasedonDOFromGb3Call", new[] { "880011" }, TestDatabase.Login());

                Assert.Equal(1, gb3.RecordCount);
                // Text values are typed TEXT and numeric ones REAL.
                Assert.Contains("CustomerName TEXT", gb3.Fields.Select(f => f.Name + " " + f.Type));
                Assert.Contains("LoanAmount REAL", gb3.Fields.Select(f => f.Name + " " + f.Type));
                // The row is JSON array text. It opens with UniqueNo, OTP, DO_Number, WebServiceId
                // and DealID in that order, which differs from the order in the given record.
                Assert.StartsWith("[\"U-880011\",4321,880011,7,\"5501\"", gb3.RowsCols.Single().OutPut);
            }
        }

        [Fact]
        public void GetBajajFinanceBasedonDealGivesTheDOOfTheDealAndStoresIt()
        {
            SetUp();
            using (StandIn())
            {
                string json = (string)Program.Run("HigherFinanceBLL", "GetBajajFinanceBasedonDeal", new[] { "5502" }, TestDatabase.Login());

                DoDetails deal = JsonConvert.DeserializeObject<DoDetails>(json);
                Assert.Equal("880022 Ravi 30000.0 Chennai", deal.DONumber + " " + deal.CustomerName + " " + deal.NetLoanAmount + " " + deal.CITY);
                // The stored row keeps the time of CreatedOn in ENTRYCREATEDON and starts with
                // OURSTATUS 0, like a fetched DO.
                Assert.Equal(new[] { "880022 5502 Ravi 30000 31000 2026-04-02 11:00:00 Chennai ABCDE1234F 0" }, TestDatabase.Rows(
                    "SELECT DONUMBER, DEALID, CUSTOMERNAME, NETLOANAMOUNT, GROSSLOANAMOUNT, TO_CHAR(ENTRYCREATEDON, 'YYYY-MM-DD HH24:MI:SS'), CITY, CUSTOMERPAN, OURSTATUS FROM THPFINANCE"));
            }
        }

        [Fact]
        public void GetBajajFinanceBasedonDealRefusesADealThePartnerDoesNotKnow()
        {
            SetUp();
            using (StandIn())
            {
                Exception ex = Assert.ThrowsAny<Exception>(() => Program.Run("HigherFinanceBLL", "GetBajajFinanceBasedonDeal", new[] { "5599" }, TestDatabase.Login()));

                // An unknown deal gives the same message as an unknown DO.
                Assert.Contains("There is no such do found", ex.GetBaseException().Message);
            }
        }

        [Fact]
        public void GetBajajFinanceBasedonDealFromGb3CallGivesTheDealAsOneRow()
        {
            SetUp();
            using (StandIn())
            {
                BajajGB3StructuredDTO gb3 = (BajajGB3StructuredDTO)Program.Run("HigherFinanceBLL", "GetBajajFinanceBasedonDealFromGb3Call", new[] { "5502" }, TestDatabase.Login());

                Assert.Contains("NetLoanAmount REAL", gb3.Fields.Select(f => f.Name + " " + f.Type));
                Assert.Contains("CustomerName TEXT", gb3.Fields.Select(f => f.Name + " " + f.Type));
                // Here the row opens with NetLoanAmount as 30000.0, and the customer name appears
                // as a quoted string.
                Assert.StartsWith("[30000.0,", gb3.RowsCols.Single().OutPut);
                Assert.Contains("\"Ravi\"", gb3.RowsCols.Single().OutPut);
            }
        }

        [Fact]
        public void ReturnBajajFinanceDataBasedonDOGivesTheStampedInvoice()
        {
            SetUp();
            HeldDO(880033, "5503", "INV-7", 1);

            BajajReturnDTO invoice = (BajajReturnDTO)Program.Run("HigherFinanceBLL", "ReturnBajajFinanceDataBasedonDO", new[] { "880033" }, TestDatabase.Login());

            Assert.Equal("INV-7 2026-04-05 50000", invoice.InvoiceNumber + " " + invoice.InvoiceDate + " " + invoice.InvoiceAmount);
        }

        [Fact]
        public void ReturnBajajFinanceDataBasedonDORefusesADOWithoutInvoice()
        {
            SetUp();
            HeldDO(880033, "5503", "", 0);

            Exception ex = Assert.ThrowsAny<Exception>(() => Program.Run("HigherFinanceBLL", "ReturnBajajFinanceDataBasedonDO", new[] { "880033" }, TestDatabase.Login()));
            // DO 880033 is held but has no invoice number, while 880034 is not held at all. The
            // two messages differ, and the second spells DO in capitals.
            Exception missing = Assert.ThrowsAny<Exception>(() => Program.Run("HigherFinanceBLL", "ReturnBajajFinanceDataBasedonDO", new[] { "880034" }, TestDatabase.Login()));

            Assert.Contains("Invoice number is not stamped", ex.GetBaseException().Message);
            Assert.Contains("There is no such DO found", missing.GetBaseException().Message);
        }

        [Fact]
        public void ReturnBajajFinanceDataBasedonDealNumberGivesTheStampedInvoiceOfTheDeal()
        {
            SetUp();
            HeldDO(880033, "5503", "INV-7", 1);
            HeldDO(880034, "5504", "INV-8", 1);

            // Deal 5504 must pick DO 880034 and its INV-8, not the other held DO.
            BajajReturnDTO invoice = (BajajReturnDTO)Program.Run("HigherFinanceBLL", "ReturnBajajFinanceDataBasedonDealNumber", new[] { "5504" }, TestDatabase.Login());

            Assert.Equal("INV-8 2026-04-05 50000", invoice.InvoiceNumber + " " + invoice.InvoiceDate + " " + invoice.InvoiceAmount);
        }

        [Fact]
        public void UpdateHigherFinaceStampsTheInvoiceOnTheDO()
        {
            SetUp();
            HeldDO(880033, "5503", "", 0);
            HeldDO(880034, "5504", "", 0);

            // Type "0" stamps DO 880033 with INV-9, the given invoice date, 49500 as
            // OURINVOICEAMOUNT, 100 as OVERDUEAMOUNT and OURSTATUS 1.
            string result = (string)Program.Run("HigherFinanceBLL", "UpdateHigherFinace", new[] { "0", "880033", "INV-9", "2026-04-09", "49500", "100", "0", "", "1" }, TestDatabase.Login());

            Assert.Equal("Records Updated", result);
            // DO 880034 keeps HeldDO's empty invoice number and date, with zero amounts and
            // status, so only the named DO is updated.
            Assert.Equal(new[] { "880033 INV-9 2026-04-09 49500 100 1", "880034  2026-04-05 0 0 0" }, TestDatabase.Rows(
                "SELECT DONUMBER, INVOICENUMBER, TO_CHAR(INVOICEDATE, 'YYYY-MM-DD'), OURINVOICEAMOUNT, OVERDUEAMOUNT, OURSTATUS FROM THPFINANCE ORDER BY DONUMBER"));
        }

        [Fact]
        public void UpdateHigherFinaceRefusesAnUnknownType()
        {
            SetUp();

            // Type "4" is refused with the message checked below.
            Exception ex = Assert.ThrowsAny<Exception>(() => Program.Run("HigherFinanceBLL", "UpdateHigherFinace", new[] { "4", "880033", "INV-9", "2026-04-09", "0", "0", "0", "", "1" }, TestDatabase.Login()));

            Assert.Contains("This type of update is not supported", ex.GetBaseException().Message);
        }

        [Fact]
        public void PostDocumentToBajajUploadsTheInvoiceFileOfEachStampedDO()
        {
            SetUp();
            HeldDO(880011, "5501", "INV-1", 1);
            HeldDO(880099, "5599", "INV-2", 1);
            // Each file name begins with a held DO's invoice number and ends with its DO number
            // followed by .pdf.
            string folder = FrameworkSettings.CommonConfig("BajajFilePath");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "INV-105042026880011.pdf"), "invoice one");
            File.WriteAllText(Path.Combine(folder, "INV-205042026880099.pdf"), "invoice two");
            using (OutsideServicesStandIn standIn = StandIn())
            {
                // The upload takes no arguments and works from the held DOs and the files in the
                // folder.
                string result = (string)Program.Run("HigherFinanceBLL", "PostDocumentToBajaj", new string[0], TestDatabase.Login());

                Assert.Equal("Record Posted", result);
                JObject posted = (JObject)standIn.Held(OutsideServicesStandIn.FinanceDocuments).Single();
                // The posted record names the DO as opportunityName and carries the file body as
                // base64, which is decoded here back to its text.
                Assert.Equal("880011 INV-1 2026-04-05 INV-105042026880011.pdf invoice one", posted["opportunityName"] + " " + posted["invoiceNumber"] + " " + posted["invoiceDate"] + " "
                    + posted["files"][0]["name"] + " " + System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)posted["files"][0]["body"])));
                // The posted DO moves from OURSTATUS 1 to 2, while 880099 stays at 1.
                Assert.Equal(new[] { "880011 2", "880099 1" }, TestDatabase.Rows("SELECT DONUMBER, OURSTATUS FROM THPFINANCE ORDER BY DONUMBER"));
            }
        }

        [Fact]
        public void GetBajajDealerGivesTheDealersOfTheGroup()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                // There are two dealers, in groups 32 and 33. Only the group 32 dealer is expected
                // back, so the other one checks the group filter.
                standIn.Give(OutsideServicesStandIn.MallDealers, new { dealer_grpid = "32", SUPPLIERID = "S-1", SUPPLIERDESC = "Orion Stores", CITYID = "MAA", ADDRESS = "1 Anna Salai" },
                    new { dealer_grpid = "33", SUPPLIERID = "S-2", SUPPLIERDESC = "Other group", CITYID = "BLR", ADDRESS = "2 MG Road" });

                BajajGetDealerDetailDTO dealers = (BajajGetDealerDetailDTO)Program.Run("HigherFinanceBLL", "GetBajajDealer", new string[0], TestDatabase.Login());

                Assert.Equal(new[] { "S-1 Orion Stores MAA 1 Anna Salai" }, dealers.data.Parent_child.Select(d => d.SUPPLIERID + " " + d.SUPPLIERDESC + " " + d.CITYID + " " + d.ADDRESS));
            }
        }

        [Fact]
        public void GetBajajDealerIsRefusedWithoutThePartnersKeys()
        {
            using (StandIn(false))
            {
                Exception ex = Assert.ThrowsAny<Exception>(() => Program.Run("HigherFinanceBLL", "GetBajajDealer", new string[0], TestDatabase.Login()));

                // AccessKeyId is "other" here, and the dealer call refuses it.
                Assert.Contains("Invalid access keys", ex.GetBaseException().Message);
            }
        }

        private static void GiveSkus(OutsideServicesStandIn standIn)
        {
            // Group 32 holds one active, one new and one inactive SKU, and group 33 holds one
            // active SKU, so each listing method is expected to return exactly one.
            standIn.Give(OutsideServicesStandIn.MallSkus,
                new { groupcode = "32", listing = "active", sku = "SKU-A", model_id = "M-1", SKU_ID = "1", MOP = "45000", MRP = "50000", asset_category = "TV", EAN = "890001" },
                new { groupcode = "32", listing = "new", sku = "SKU-N", model_id = "M-2", SKU_ID = "2", MOP = "30000", MRP = "32000", asset_category = "AC", EAN = "890002" },
                new { groupcode = "32", listing = "inactive", sku = "SKU-I", model_id = "M-3", SKU_ID = "3", MOP = "9000", MRP = "9500", asset_category = "FAN", EAN = "890003" },
                new { groupcode = "33", listing = "active", sku = "SKU-O", model_id = "M-4", SKU_ID = "4", MOP = "1", MRP = "1", asset_category = "TV", EAN = "890004" });
        }

        [Fact]
        public void GetBajajSKUDetailsGivesTheActiveSKUsOfTheGroup()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                GiveSkus(standIn);

                BajajGetSKUDTO skus = (BajajGetSKUDTO)Program.Run("HigherFinanceBLL", "GetBajajSKUDetails", new string[0], TestDatabase.Login());

                Assert.Equal(new[] { "SKU-A M-1 45000 50000 TV" }, skus.data.Select(s => s.sku + " " + s.model_id + " " + s.MOP + " " + s.MRP + " " + s.asset_category));
                // page_detail.total is text and counts only the one matching SKU.
                Assert.Equal("1", skus.page_detail.total);
            }
        }

        [Fact]
        public void GetBajajNewListingSKUDetailsGivesTheNewlyListedSKUsOfTheGroup()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                GiveSkus(standIn);

                BajajGetSKUDTO skus = (BajajGetSKUDTO)Program.Run("HigherFinanceBLL", "GetBajajNewListingSKUDetails", new string[0], TestDatabase.Login());

                Assert.Equal(new[] { "SKU-N 30000" }, skus.data.Select(s => s.sku + " " + s.MOP));
            }
        }

        [Fact]
        public void GetBajajInactiveSKUGivesTheInactiveSKUsOfTheGroup()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                GiveSkus(standIn);

                BajajGetSKUDTO skus = (BajajGetSKUDTO)Program.Run("HigherFinanceBLL", "GetBajajInactiveSKU", new string[0], TestDatabase.Login());

                Assert.Equal(new[] { "SKU-I 9000" }, skus.data.Select(s => s.sku + " " + s.MOP));
            }
        }

        [Fact]
        public void GetBajajInventoryUpdatesTheListedSKUsAndRefusesTheOthers()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                GiveSkus(standIn);
                // SKU-A is listed in group 32, while SKU-O belongs to group 33.
                string input = "{\"dealer_grpid\":\"32\",\"seller_id\":\"SL-1\",\"data\":[{\"sku\":\"SKU-A\",\"price_value\":\"44000\",\"stock_value\":6,\"status\":1},{\"sku\":\"SKU-O\",\"price_value\":\"1\",\"stock_value\":1,\"status\":1}]}";

                BajajInventoryDTO answer = (BajajInventoryDTO)Program.Run("HigherFinanceBLL", "GetBajajInventory", new[] { input }, TestDatabase.Login());

                // Each requested SKU gets an answer, 200 for SKU-A and 404 for SKU-O, with the
                // sent stock and price echoed back.
                Assert.Equal(new[] { "SKU-A 200 6 44000", "SKU-O 404 1 1" }, answer.data.Select(d => d.sku + " " + d.status_code + " " + d.stock_value + " " + d.price_value));
                Assert.Equal(new[] { "SL-1 SKU-A 44000 6" }, standIn.Held(OutsideServicesStandIn.MallInventory).Select(i => i["seller_id"] + " " + i["sku"] + " " + i["price_value"] + " " + i["stock_value"]));
            }
        }

        [Fact]
        public void GetBajajInventoryIsRefusedWithoutASeller()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                GiveSkus(standIn);
                // The input has no seller_id; the refusal names that field and nothing is posted.
                string input = "{\"dealer_grpid\":\"32\",\"data\":[{\"sku\":\"SKU-A\",\"price_value\":\"44000\",\"stock_value\":6,\"status\":1}]}";

                Exception ex = Assert.ThrowsAny<Exception>(() => Program.Run("HigherFinanceBLL", "GetBajajInventory", new[] { input }, TestDatabase.Login()));

                Assert.Contains("seller_id", ex.GetBaseException().Message);
                Assert.Empty(standIn.Held(OutsideServicesStandIn.MallInventory));
            }
        }

        [Fact]
        public void PostBajajInventoryPostsThePriceAndStockOfOneSKU()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                GiveSkus(standIn);

                // Arguments are group, seller, SKU, price and stock as text. Unlike the batch
                // inventory method, this one returns JSON text.
                string json = (string)Program.Run("HigherFinanceBLL", "PostBajajInventory", new[] { "32", "SL-1", "SKU-N", "31000", "4" }, TestDatabase.Login());

                BajajInventoryDTO answer = JsonConvert.DeserializeObject<BajajInventoryDTO>(json);
                Assert.Equal(new[] { "SKU-N 200 Inventory updated" }, answer.data.Select(d => d.sku + " " + d.status_code + " " + d.status_msg));
                // The posted record carries status 1, a value that none of the call's arguments
                // supply.
                Assert.Equal(new[] { "32 SL-1 SKU-N 31000 4 1" }, standIn.Held(OutsideServicesStandIn.MallInventory).Select(i => i["dealer_grpid"] + " " + i["seller_id"] + " " + i["sku"] + " "
                    + i["price_value"] + " " + i["stock_value"] + " " + i["status"]));
            }
        }
    }
}
