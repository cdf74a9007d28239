/*
 * Tests XenoBLL's customer and order saves by running them through Program.Run against an
 * OutsideServicesStandIn instance, which records each posted body so the test can read it back
 * with Held. Every instance comes from StandIn, which registers the API key KEY-17. A save is
 * checked field by field against the JSON recorded, and a refusal is checked by its innermost
 * exception message and by nothing being recorded. One test passes a data folder so a fresh
 * instance can read what an earlier one kept.
 */
using System;
using System.IO;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.MM.Example;
using Evrenia.Stubs.OutsideServices;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class XenoBLLTests
    {
        /// <summary>The stand-in (keeping its records in DataFolder where given) with one API key of the merchant the v2 orders name.</summary>
        private static OutsideServicesStandIn StandIn(string DataFolder = null)
        {
            // Settings come from the OutsideServicesStandIn section of the common configuration; a
            // null DataFolder is passed on as it is.
            OutsideServicesStandIn standIn = new OutsideServicesStandIn(FrameworkSettings.CommonConfig("OutsideServicesStandIn"), DataFolder);
            // Registers KEY-17 with merchant id 41 under XenoApiKeys; every call here sends this
            // key except the refusal test.
            standIn.Give(OutsideServicesStandIn.XenoApiKeys, new { api_key = "KEY-17", merchant = "SAMPLEMERCHANT", merchant_id = 41 });
            return standIn;
        }

        /// <summary>
        /// Account JSON shared by the customer tests; saves of it are expected to report gender
        /// Male.
        /// </summary>
        private const string Account = "{\"AcName\":\"Arun\",\"CountryName\":\"India\",\"CityName\":\"Chennai\",\"StateName\":\"Tamil Nadu\",\"EMail\":\"arun@shop.test\",\"EntryFrom\":\"POS\","
            + "\"BranchCode\":\"BR-1\",\"Mobile\":\"9000000011\",\"Pincode\":\"600001\",\"Add1\":\"12 Main St\",\"Add2\":\"Block A\",\"Add3\":\"\",\"Add4\":\"\",\"Salutation\":\"MR.\","
            + "\"AlternateMobile\":\"9000000012\",\"DistrictName\":\"Chennai North\"}";

        [Fact]
        public void SaveCustomerAccountPostsTheMappedCustomer()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                // The arguments are the API key followed by the account JSON, and success comes
                // back as the string true.
                string result = (string)Program.Run("XenoBLL", "SaveCustomerAccount", new[] { "KEY-17", Account }, TestDatabase.Login());

                Assert.Equal("true", result);
                JObject customer = (JObject)standIn.Held(OutsideServicesStandIn.XenoCustomers).Single();
                // The expected address is Add1 and Add2 joined with no separator, and id 1 is
                // expected for the first customer recorded.
                Assert.Equal("1 Arun 9000000011 12 Main StBlock A Male BR-1 POS 600001", string.Join(" ", new[] { "id", "name", "number", "address", "gender", "store_id", "entryPoint", "pincode" }.Select(k => customer[k])));
                // Salutation, alternate mobile and district are expected inside the first
                // customer_custom_attributes entry, not at the top level.
                Assert.Equal("MR. 9000000012 Chennai North", string.Join(" ", new[] { "salutation", "alternate_number", "districtname" }.Select(k => customer["customer_custom_attributes"][0][k])));
            }
        }

        [Fact]
        public void SaveCustomerAccountOfAKnownMobileReplacesTheCustomerKeptInTheDataFolder()
        {
            // A new folder under the temp path, named by a GUID, keeps this test's records apart
            // from those of other runs.
            string folder = Path.Combine(Path.GetTempPath(), "xeno-" + Guid.NewGuid().ToString("N"));
            using (StandIn(folder))
            {
                Program.Run("XenoBLL", "SaveCustomerAccount", new[] { "KEY-17", Account }, TestDatabase.Login());
                // The second save sends the same mobile with only the name changed.
                Program.Run("XenoBLL", "SaveCustomerAccount", new[] { "KEY-17", Account.Replace("\"AcName\":\"Arun\"", "\"AcName\":\"Arun Kumar\"") }, TestDatabase.Login());
            }

            using (OutsideServicesStandIn fresh = new OutsideServicesStandIn(FrameworkSettings.CommonConfig("OutsideServicesStandIn"), folder))
            {
                // A single record with id 1 and the new name shows that the second save replaced
                // the first instead of adding a customer, and that the record was kept in the
                // folder.
                Assert.Equal(new[] { "1 Arun Kumar 9000000011" }, fresh.Held(OutsideServicesStandIn.XenoCustomers).Select(c => c["id"] + " " + c["name"] + " " + c["number"]));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SaveCustomerAccountIsRefusedForAnUnknownApiKey()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                // KEY-OTHER is not registered by StandIn, so the save is expected to throw.
                Exception ex = Assert.ThrowsAny<Exception>(() => Program.Run("XenoBLL", "SaveCustomerAccount", new[] { "KEY-OTHER", Account }, TestDatabase.Login()));

                // GetBaseException reaches the innermost exception, so the message is checked
                // whatever wraps it on the way out of Program.Run.
                Assert.Contains("Unknown api_key", ex.GetBaseException().Message);
                // The refusal must come before any customer is posted.
                Assert.Empty(standIn.Held(OutsideServicesStandIn.XenoCustomers));
            }
        }

        /// <summary>
        /// Builds the order JSON around the given mobile, so the tests differ only in that field;
        /// the single card payment and single product are fixed.
        /// </summary>
        private static string Order(string Mobile)
        {
            return "{\"AcName\":\"Arun\",\"Mobile\":\"" + Mobile + "\",\"CountryName\":\"India\",\"CityName\":\"Chennai\",\"StateName\":\"Tamil Nadu\",\"EMail\":\"\",\"EntryFrom\":\"POS\","
                + "\"BranchCode\":\"BR-1\",\"CurrencyCode\":\"INR\",\"Amount\":\"1180\",\"Discount\":\"20\",\"BillNo\":\"B-17\",\"BillDateTime\":\"2026-04-03 10:15\",\"BillDate\":\"2026-04-03\","
                + "\"BillTime\":\"10:15\",\"Salutation\":\"MRS.\",\"payment_modes\":[{\"amount\":\"1180\",\"mode\":\"CARD\",\"code\":\"C1\",\"currencyCode\":\"INR\"}],"
                + "\"product\":[{\"category_id\":\"C-1\",\"category_name\":\"Shirts\",\"product_id\":\"P-1\",\"product_name\":\"Oxford shirt\",\"product_quantity\":\"2\",\"product_amount\":\"1200\","
                + "\"product_discount\":20,\"productMerchantAttributes\":[{\"attribute_name\":\"size\",\"attribute_value\":\"M\"}]}]}";
        }

        [Fact]
        public void XenoSaveOrderPostsTheMappedOrder()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                string result = (string)Program.Run("XenoBLL", "XenoSaveOrder", new[] { "KEY-17", Order("9000000011") }, TestDatabase.Login());

                Assert.Equal("Order B-17 added.", result);
                JObject order = (JObject)standIn.Held(OutsideServicesStandIn.XenoOrders).Single();
                // Salutation MRS. is expected to come out as Female, and BillDate and BillTime
                // fill order_date and order_time.
                Assert.Equal("B-17 9000000011 Female 1180 20 2026-04-03 10:15", string.Join(" ", new[] { "bill_number", "number", "gender", "amount", "discount", "order_date", "order_time" }.Select(k => order[k])));
                Assert.Equal("CARD 1180", order["payment_modes"][0]["mode"] + " " + order["payment_modes"][0]["amount"]);
                // The product fields and its first merchant attribute are expected to match the
                // input line; the category fields are not checked.
                Assert.Equal("P-1 Oxford shirt 2 1200 20 size M", string.Join(" ", new[] { "product_id", "product_name", "product_quantity", "product_amount", "product_discount" }.Select(k => order["product"][0][k]))
                    + " " + order["product"][0]["productMerchantAttributes"][0]["attribute_name"] + " " + order["product"][0]["productMerchantAttributes"][0]["attribute_value"]);
            }
        }

        [Fact]
        public void XenoSaveOrderRefusesAnOrderWithoutMobile()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                // An empty mobile is expected to be refused with the message checked below.
                Exception ex = Assert.ThrowsAny<Exception>(() => Program.Run("XenoBLL", "XenoSaveOrder", new[] { "KEY-17", Order("") }, TestDatabase.Login()));

                Assert.Contains("Mobile Number is empty", ex.GetBaseException().Message);
                Assert.Empty(standIn.Held(OutsideServicesStandIn.XenoOrders));
            }
        }

        [Fact]
        public void V2XenoSaveOrderPostsTheMappedOrderForTheMerchant()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                // The v2 input carries a customer code, nationality and language, separate net,
                // gross and tax amounts, an empty payment list and one product with a line item
                // id.
                string input = "{\"AcCode\":\"CUS-9\",\"AcName\":\"Arun\",\"Mobile\":\"9000000011\",\"CountryCode\":\"91\",\"CountryName\":\"India\",\"CityName\":\"Chennai\",\"StateName\":\"TN\","
                    + "\"EMail\":\"\",\"EntryFrom\":\"POS\",\"BranchCode\":\"BR-1\",\"Nationality\":\"Indian\",\"Language\":\"ta\",\"PinCode\":\"600001\",\"BirthDay\":\"01/01/1899\",\"CurrencyCode\":\"INR\","
                    + "\"Discount\":\"0\",\"BillNo\":\"B-18\",\"BillDateTime\":\"x\",\"BillDate\":\"2026-04-04\",\"BillTime\":\"11:00\",\"Salutation\":\"MR.\",\"NetGrossAmount\":\"1000\",\"NetAmount\":\"1180\","
                    + "\"NetTaxAmount\":\"180\",\"OrderType\":\"SALE\",\"ReferenceBillNumber\":\"\",\"Channel\":\"STORE\",\"payment_modes\":[],"
                    + "\"product\":[{\"product_id\":\"P-1\",\"product_name\":\"Oxford shirt\",\"product_quantity\":\"1\",\"product_net_amount\":\"1180\",\"product_gross_amount\":\"1000\","
                    + "\"product_tax_amount\":\"180\",\"product_discount\":0,\"product_line_item_id\":\"1\"}],\"customer_custom_attributes\":[{\"street\":\"12 Main St\",\"province\":\"TN\",\"additional_street\":\"\"}]}";

                string result = (string)Program.Run("XenoBLL", "V2XenoSaveOrder", new[] { "KEY-17", input }, TestDatabase.Login());

                Assert.Equal("Order B-18 added.", result);
                // The v2 body is recorded under XenoV2Orders, with the order nested in order_data.
                JObject order = (JObject)standIn.Held(OutsideServicesStandIn.XenoV2Orders).Single()["order_data"];
                // amount is expected to be NetAmount 1180 while gross_amount and net_amount are
                // expected as 0; order_datetime is BillDate and BillTime joined by a space, not
                // BillDateTime.
                Assert.Equal("B-18 1180 0 0 180 SALE 2026-04-04 11:00 STORE", string.Join(" ", new[] { "bill_number", "amount", "gross_amount", "net_amount", "tax_amount", "order_type", "order_datetime", "channel" }.Select(k => order[k])));
                // The double space between Male and Indian is the birthday, which this input is
                // expected to leave empty.
                Assert.Equal("CUS-9 9000000011 Male  Indian", string.Join(" ", new[] { "external_customer_id", "phone_number", "gender", "birthday", "nationality" }.Select(k => order["customer"][k])));
                // The product amount is expected as 1180, with net amount 0, tax 180 and line item
                // id 1.
                Assert.Equal("P-1 1180 0 180 1", string.Join(" ", new[] { "product_id", "product_amount", "product_net_amount", "product_tax_amount", "product_line_item_id" }.Select(k => order["products"][0][k])));
                Assert.Equal("12 Main St", (string)order["customer_custom_attributes"][0]["street"]);
            }
        }
    }
}
