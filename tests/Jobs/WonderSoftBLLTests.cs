/*
 * Exercises the POS bridge of WonderSoftBLL against OutsideServicesStandIn, which holds the users,
 * tokens, customers, products and sales a test gives it. The tests cover getting a token, pulling
 * customers, products and sales with it, and saving pulled customers as parties and pulled
 * products as items with their masters. The Get calls take a token that the test first asks for,
 * while the pull-and-save jobs take no arguments and fetch their own. SetUpParties and SetUpItems
 * clear the "WS-" rows and the masters those saves look up or write, so each run starts from the
 * same state. SetUpItems also moves the auto-numbers past existing rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.MM.Example;
using Evrenia.Stubs.OutsideServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalraVia.DTO.Warranty;
using TalraVia.DTO.WonderSoft;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class WonderSoftBLLTests
    {
        /// <summary>The stand-in on the address of the settings, with the POS user the code logs in as.</summary>
        private static OutsideServicesStandIn StandIn(bool WithUser = true)
        {
            // Opened on the address named in the settings; each test disposes it with using.
            OutsideServicesStandIn standIn = new OutsideServicesStandIn(FrameworkSettings.CommonConfig("OutsideServicesStandIn"));
            if (WithUser)
            {
                // Without this user the token call is refused, which the unknown-user test relies
                // on.
                standIn.Give(OutsideServicesStandIn.WonderSoftUsers, new { Username = "ws_api_user", Password = "YOUR_WS_PASSWORD" });
            }
            return standIn;
        }

        private static object Customer(string Code, string Name, string Store, string Mobile)
        {
            return new { CustomerCode = Code, CustomerName = Name, AlternateStoreCode = Store, GSTIN = "33AAAAA0000A1Z5", CAAddress1 = "12 Mill Road", CAAddress2 = "Block " + Code,
                CAAddress3 = "", CAPincode = "600001", CACityName = "Chennai", CAStateAbbreviation = "TN", CACountryName = "India", CALandLine = "044-1234", CAMobile = Mobile, CAEmail = Code + "@pos.test" };
        }

        private static void SetUpParties()
        {
            // Addresses are deleted first, found through the branches that name them, since
            // deleting the branches first would lose that link.
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID IN (SELECT DEFAULTADDRESSID FROM MPARTYBRANCH WHERE PARTYBRANCHCODE LIKE 'WS-%')");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHCODE LIKE 'WS-%'");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYCODE LIKE 'WS-%'");
            // Masters are deleted by id 1701 and also by name or code, so exactly one matching
            // city, state, country and currency row, each numbered 1701, remains for the save to
            // find.
            TestDatabase.Execute("DELETE FROM MCITY WHERE CITYID = 1701 OR CITYNAME = 'Chennai'");
            TestDatabase.Execute("DELETE FROM MSTATE WHERE STATEID = 1701 OR STATECODE = 'TN'");
            TestDatabase.Execute("DELETE FROM MCOUNTRY WHERE COUNTRYID = 1701 OR COUNTRYNAME = 'India'");
            TestDatabase.Execute("DELETE FROM MCURRENCY WHERE CURRENCYID = 1701 OR CURRENCYCODE = 'INR'");
            TestDatabase.Execute("INSERT INTO MCITY (CITYID, CITYCODE, CITYNAME) VALUES (1701, 'MAA', 'Chennai')");
            TestDatabase.Execute("INSERT INTO MSTATE (STATEID, STATECODE, STATENAME, GSTSTATECODE) VALUES (1701, 'TN', 'Tamil Nadu', '33')");
            TestDatabase.Execute("INSERT INTO MCOUNTRY (COUNTRYID, COUNTRYCODE, COUNTRYNAME) VALUES (1701, 'IN', 'India')");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE, CURRENCYNAME) VALUES (1701, 'INR', 'Rupee')");
        }

        [Fact]
        public void GetWonderSoftTokenGivesATokenThePosIssued()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                string token = (string)Program.Run("WonderSoftBLL", "GetWonderSoftToken", new string[0], TestDatabase.Login());

                // Held lists the tokens issued; there must be exactly one, for the API user and
                // equal to the returned token.
                Assert.Equal(new[] { "ws_api_user " + token }, standIn.Held(OutsideServicesStandIn.WonderSoftTokens).Select(t => t["Username"] + " " + t["Access_Token"]));
            }
        }

        [Fact]
        public void GetWonderSoftTokenIsRefusedForAUserThePosDoesNotKnow()
        {
            using (StandIn(false))
            {
                Exception ex = Assert.ThrowsAny<Exception>(() => Program.Run("WonderSoftBLL", "GetWonderSoftToken", new string[0], TestDatabase.Login()));

                // GetBaseException reaches the innermost exception, which holds the refusal text.
                Assert.Contains("Unknown user", ex.GetBaseException().Message);
            }
        }

        [Fact]
        public void GetWonderSoftCustomerGivesTheCustomersOfTheStore()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                // Two customers in stores S1 and S2; the store filter should keep one.
                standIn.Give(OutsideServicesStandIn.WonderSoftCustomers, Customer("WS-C1", "Anitha", "S1", "9000000001"), Customer("WS-C2", "Bala", "S2", "9000000002"));
                string token = (string)Program.Run("WonderSoftBLL", "GetWonderSoftToken", new string[0], TestDatabase.Login());

                // The arguments are the token, the store code and two empty strings.
                WSCustomerResponseDTO answer = (WSCustomerResponseDTO)Program.Run("WonderSoftBLL", "GetWonderSoftCustomer", new[] { token, "S1", "", "" }, TestDatabase.Login());

                // Result and page-summary node count together show that one customer passed the
                // filter.
                Assert.Equal("SUCCESS 1", answer.Response.Result + " " + answer.Response.Customers.PageSummary.NodeCount);
                Assert.Equal(new[] { "WS-C1 Anitha 9000000001" }, answer.Response.Customers.Customer.Select(c => c.CustomerCode + " " + c.CustomerName + " " + c.CAMobile));
            }
        }

        [Fact]
        public void GetWonderSoftCustomerIsRefusedForATokenThePosDidNotIssue()
        {
            using (StandIn())
            {
                // A token never issued is refused even with every filter empty.
                Exception ex = Assert.ThrowsAny<Exception>(() => Program.Run("WonderSoftBLL", "GetWonderSoftCustomer", new[] { "not-a-token", "", "", "" }, TestDatabase.Login()));

                Assert.Contains("Unknown token", ex.GetBaseException().Message);
            }
        }

        [Fact]
        public void SaveWSCustomerToPartySavesThePartyWithItsBranchAndAddress()
        {
            SetUpParties();
            // The customer is sent as JSON built from the same fields the pull gives.
            string customer = JsonConvert.SerializeObject(Customer("WS-C1", "Anitha", "S1", "9000000001"));

            Program.Run("WonderSoftBLL", "SaveWSCustomerToParty", new[] { customer }, TestDatabase.Login());

            // Party and branch both take the customer code and name; the party's currency is
            // master row 1701.
            Assert.Equal(new[] { "WS-C1 Anitha 1701 WS-C1 Anitha" }, TestDatabase.Rows(
                "SELECT P.PARTYCODE, P.PARTYNAME, P.CURRENCYID, B.PARTYBRANCHCODE, B.PARTYBRANCHNAME FROM MPARTY P JOIN MPARTYBRANCH B ON B.PARTYID = P.PARTYID WHERE P.PARTYCODE LIKE 'WS-%'"));
            Assert.Equal(new[] { "12 Mill Road Block WS-C1 600001 -1899999839 True" }, TestDatabase.Rows(
                "SELECT A.ADDRESSLINE1, A.ADDRESSLINE2, A.ZIPCODE, A.OBJECTTYPEID, A.OBJECTID = B.PARTYBRANCHID FROM MADDRESS A JOIN MPARTYBRANCH B ON B.DEFAULTADDRESSID = A.ADDRESSID WHERE B.PARTYBRANCHCODE LIKE 'WS-%'"));
        }

        [Fact]
        public void SaveWSCustomerToPartyLeavesAPartyOfTheSameCodeAsItIs()
        {
            SetUpParties();
            // A party with the customer's code already exists, under id -1701 with another name.
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (-1701, 'WS-C1', 'Earlier name')");
            string customer = JsonConvert.SerializeObject(Customer("WS-C1", "Anitha", "S1", "9000000001"));

            string result = (string)Program.Run("WonderSoftBLL", "SaveWSCustomerToParty", new[] { customer }, TestDatabase.Login());

            // The save returns an empty string and adds nothing, leaving one party with the code
            // and still the earlier name.
            Assert.Equal("", result);
            Assert.Equal(new[] { "-1701 Earlier name" }, TestDatabase.Rows("SELECT PARTYID, PARTYNAME FROM MPARTY WHERE PARTYCODE LIKE 'WS-%'"));
        }

        [Fact]
        public void SaveWSCustomerToPartySavesACustomerOfACityNotInTheMastersWithNoCity()
        {
            SetUpParties();
            JObject customer = JObject.FromObject(Customer("WS-C3", "Chitra", "S1", "9000000003"));
            // The city is not in the masters, while the state abbreviation and country name still
            // match.
            customer["CACityName"] = "Tirunelveli";

            Program.Run("WonderSoftBLL", "SaveWSCustomerToParty", new[] { customer.ToString() }, TestDatabase.Login());

            // The city id comes back as -1 while state and country resolve to 1701, and the mobile
            // is still stored.
            Assert.Equal(new[] { "WS-C3 Chitra -1 1701 1701 9000000003" }, TestDatabase.Rows(
                "SELECT P.PARTYCODE, P.PARTYNAME, A.CITYID, A.STATEID, A.COUNTRYID, A.MOBILE FROM MPARTY P JOIN MPARTYBRANCH B ON B.PARTYID = P.PARTYID JOIN MADDRESS A ON A.ADDRESSID = B.DEFAULTADDRESSID WHERE P.PARTYCODE LIKE 'WS-%'"));
        }

        [Fact]
        public void WonderSoftCustomerToGBSavesAPartyForEachCustomerPulled()
        {
            SetUpParties();
            using (OutsideServicesStandIn standIn = StandIn())
            {
                // Customers of two stores; both are expected to be saved, so the job pulls across
                // stores.
                standIn.Give(OutsideServicesStandIn.WonderSoftCustomers, Customer("WS-C1", "Anitha", "S1", "9000000001"), Customer("WS-C2", "Bala", "S2", "9000000002"));

                // No arguments: the job gets its own token, then pulls and saves.
                string result = (string)Program.Run("WonderSoftBLL", "WonderSoftCustomerToGB", new string[0], TestDatabase.Login());

                Assert.Equal("Customer are Updated", result);
                // Each party gets a branch of its code and an address with city, state and country
                // 1701. The address also takes the landline as PHONE and the mobile, mail and
                // GSTIN from the customer.
                Assert.Equal(new[] { "WS-C1 Anitha WS-C1 1701 1701 1701 044-1234 9000000001 WS-C1@pos.test 33AAAAA0000A1Z5",
                    "WS-C2 Bala WS-C2 1701 1701 1701 044-1234 9000000002 WS-C2@pos.test 33AAAAA0000A1Z5" }, TestDatabase.Rows(
                    "SELECT P.PARTYCODE, P.PARTYNAME, B.PARTYBRANCHCODE, A.CITYID, A.STATEID, A.COUNTRYID, A.PHONE, A.MOBILE, A.MAIL, A.GSTIN FROM MPARTY P JOIN MPARTYBRANCH B ON B.PARTYID = P.PARTYID"
                    + " JOIN MADDRESS A ON A.OBJECTTYPEID = -1899999839 AND A.OBJECTID = B.PARTYBRANCHID WHERE P.PARTYCODE LIKE 'WS-%' ORDER BY P.PARTYCODE"));
            }
        }

        [Fact]
        public void AWarrantyOfASaleToAPulledCustomerGivesTheMailAndMobileOfTheCustomersBranchAddress()
        {
            SetUpParties();
            using (OutsideServicesStandIn standIn = StandIn())
            {
                standIn.Give(OutsideServicesStandIn.WonderSoftCustomers, Customer("WS-C1", "Anitha", "S1", "9000000001"), Customer("WS-C2", "Bala", "S2", "9000000002"));
                // The pull creates the parties that the sale below is made to; the POS is not
                // needed after it, so the using block ends here.
                Program.Run("WonderSoftBLL", "WonderSoftCustomerToGB", new string[0], TestDatabase.Login());
            }
            // Each entry is a table with its id column; appending " = 1702" deletes that id from
            // all six.
            foreach (string table in new[] { "TWARRANTY WHERE WARRANTYID", "TMMHEAD WHERE DOCUMENTID", "MITEM WHERE ITEMID", "MSKU WHERE SKUID", "MITEMCATEGORY WHERE ITEMCATEGORYID", "MITEMBRAND WHERE ITEMBRANDID" })
            {
                TestDatabase.Execute("DELETE FROM " + table + " = 1702");
            }
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (1702, 'TV', 'Televisions')");
            TestDatabase.Execute("INSERT INTO MITEMBRAND (ITEMBRANDID, ITEMBRANDCODE, ITEMBRANDNAME) VALUES (1702, 'VI', 'Vista')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, ITEMDESCRIPTION, CATEGORYID, ITEMBRANDID) VALUES (1702, 'TV-43', 'TV 43 inch', 'LED', 1702, 1702)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1702, 'TV-43-B', 'TV black', 1702)");
            // The sale head takes its party and branch from the party the pull created for WS-C2,
            // since their ids are given by the save.
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, PARTYBRANCHID) SELECT 1702, 'POS/00002', '2026-12-01', P.PARTYID, B.PARTYBRANCHID"
                + " FROM MPARTY P JOIN MPARTYBRANCH B ON B.PARTYID = P.PARTYID WHERE P.PARTYCODE = 'WS-C2'");
            // An accepted warranty on that sale, read back below.
            TestDatabase.Execute("INSERT INTO TWARRANTY (WARRANTYID, DOCUMENTID, ITEMID, SKUID, ISEWACCEPTED) VALUES (1702, 1702, 1702, 1702, 1)");

            string json = (string)Program.Run("WarrantyBLL", "WarrantyDataBasedonId", new[] { "1702" }, TestDatabase.Login());

            // Mail and mobile come from the branch address written by the pull.
            Assert.Equal(new[] { "POS/00002 WS-C2 Bala WS-C2@pos.test 9000000002" },
                JsonConvert.DeserializeObject<List<WarrantyMailDTO>>(json).Select(r => r.DocumentNumber + " " + r.PartyCode + " " + r.PartyName + " " + r.Mail + " " + r.Mobile));
        }

        [Fact]
        public void GetWonderSoftProductGivesTheProductsChangedInTheDates()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                // P100 was changed within the dates asked for, P200 before them.
                standIn.Give(OutsideServicesStandIn.WonderSoftProducts,
                    new { ProductCode = "P100", AlternateProductCode = "WS-P100", ProductName = "Oxford shirt", SalesPrice = "1200", MRP = "1500", ModifiedOn = "2026-04-01T09:00:00" },
                    new { ProductCode = "P200", AlternateProductCode = "WS-P200", ProductName = "Linen shirt", SalesPrice = "900", MRP = "1000", ModifiedOn = "2026-03-01T09:00:00" });
                string token = (string)Program.Run("WonderSoftBLL", "GetWonderSoftToken", new string[0], TestDatabase.Login());

                // The arguments are the token, an empty string, and the from and to dates as year,
                // month and day digits.
                WSProductResponseDTO answer = (WSProductResponseDTO)Program.Run("WonderSoftBLL", "GetWonderSoftProduct", new[] { token, "", "20260331", "20260402" }, TestDatabase.Login());

                // One product passes the date filter.
                Assert.Equal("SUCCESS 1", answer.Response.Result + " " + answer.Response.Data.PageSummary.NodeCount);
                Assert.Equal(new[] { "WS-P100 Oxford shirt 1200 1500" }, answer.Response.Data.Product.Select(p => p.AlternateProductCode + " " + p.ProductName + " " + p.SalesPrice + " " + p.MRP));
            }
        }

        [Fact]
        public void GetWonderSoftSalesInvoiceGivesTheSalesOfTheStoreAndDay()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                // A full sale of store S1 on the day asked for, with its customer as a single
                // object and its items as a list. A sale of store S2 on the same day and one of S1
                // on the day before should both be left out.
                standIn.Give(OutsideServicesStandIn.WonderSoftSales,
                    JObject.Parse("{\"DocDate\":\"20260402\",\"DocNumber\":\"S1/1\",\"StoreCode\":\"S1\",\"TotalAmount\":\"2400\",\"Customers\":{\"Customer\":{\"CustomerCode\":\"WS-C1\",\"CustomerName\":\"Anitha\"}},"
                        + "\"Items\":{\"Item\":[{\"ProductCode\":\"WS-P100\",\"ProductName\":\"Oxford shirt\",\"Quantity\":\"2\",\"SalesPrice\":\"1200\"}]}}"),
                    new { DocDate = "20260402", DocNumber = "S2/1", StoreCode = "S2" },
                    new { DocDate = "20260401", DocNumber = "S1/0", StoreCode = "S1" });
                string token = (string)Program.Run("WonderSoftBLL", "GetWonderSoftToken", new string[0], TestDatabase.Login());

                // Store S1, with the same day as both from and to.
                WSSalesResposeDTO answer = (WSSalesResposeDTO)Program.Run("WonderSoftBLL", "GetWonderSoftSalesInvoice", new[] { token, "S1", "20260402", "20260402" }, TestDatabase.Login());

                Assert.Equal("SUCCESS 1", answer.Response.Result + " " + answer.Response.WsTransaction.PageSummary.NodeCount);
                // Single fails unless exactly one sale came back.
                WSSalesDTO sale = answer.Response.WsTransaction.Sales.Single();
                Assert.Equal("S1/1 2400 WS-C1 Anitha", sale.DocNumber + " " + sale.TotalAmount + " " + sale.Customers.Customer.CustomerCode + " " + sale.Customers.Customer.CustomerName);
                Assert.Equal(new[] { "WS-P100 2 1200" }, sale.Items.Item.Select(i => i.ProductCode + " " + i.Quantity + " " + i.SalesPrice));
            }
        }

        private static object Product(string Code, string Name, string Size)
        {
            // ProductCode drops the "WS-" prefix while AlternateProductCode keeps it. Every master
            // code starts with "WS-" and the model name with "Size ", so SetUpItems can find them
            // again.
            return new { ProductCode = Code.Replace("WS-", ""), AlternateProductCode = Code, ProductName = Name, ProductFullName = Name + ", blue", ClassCode = "CL1", ClassName = "Shirts",
                ClassAltCode = "WS-CL1", SubClassAltCode = "WS-SC1", SubClassName = "Formal shirts", AlternateBrandCode = "WS-BR1", BrandName = "Orion", TaxDescription = "WS-GST12",
                DeptAltCode = "WS-D1", DepartmentName = "Menswear", SizeCode = "WS-" + Size, SizeDescription = "Size " + Size, SalesPrice = "1200", MRP = "1500" };
        }

        private static void SetUpItems()
        {
            // Items are found by short name or code beginning "WS-", which covers both the saved
            // items and the one a test inserts by code.
            string items = "SELECT ITEMID FROM MITEM WHERE ITEMSHORTNAME LIKE 'WS-%' OR ITEMCODE LIKE 'WS-%'";
            // Alias and OU rows of those items are deleted before the items themselves.
            TestDatabase.Execute("DELETE FROM MITEMALIAS WHERE ITEMID IN (" + items + ")");
            TestDatabase.Execute("DELETE FROM MITEMOU WHERE ITEMID IN (" + items + ")");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (" + items + ")");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYCODE LIKE 'WS-%'");
            TestDatabase.Execute("DELETE FROM MITEMSUBCATEGORY WHERE ITEMSUBCATEGORYCODE LIKE 'WS-%'");
            TestDatabase.Execute("DELETE FROM MITEMBRAND WHERE ITEMBRANDCODE LIKE 'WS-%'");
            TestDatabase.Execute("DELETE FROM MTAXTABLE WHERE TAXTABLECODE LIKE 'WS-%'");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPCODE LIKE 'WS-%'");
            // Models are deleted by name, since Product names them "Size M" or "Size L".
            TestDatabase.Execute("DELETE FROM MMODEL WHERE MODELNAME LIKE 'Size %'");
            // The saves number their rows by auto-number: start past the rows other tests wrote, and past 0
            // where the highest is a none row (-1): a master numbered 0 is no reference to the item save.
            foreach (string[] key in new[] { new[] { "ITEMCATEGORY", "MITEMCATEGORY", "ITEMCATEGORYID" }, new[] { "ITEMSUBCATEGORY", "MITEMSUBCATEGORY", "ITEMSUBCATEGORYID" },
                new[] { "ITEMBRAND", "MITEMBRAND", "ITEMBRANDID" }, new[] { "TAXTABLE", "MTAXTABLE", "TAXTABLEID" }, new[] { "ITEMGROUP", "MITEMGROUP", "ITEMGROUPID" },
                new[] { "MODEL", "MMODEL", "MODELID" }, new[] { "ITEM", "MITEM", "ITEMID" }, new[] { "ITEMOU", "MITEMOU", "ITEMOUID" }, new[] { "ITEMALIAS", "MITEMALIAS", "ITEMALIASID" } })
            {
                // Upserts each key. It seeds LASTNUMBER with the table's highest id, but not below
                // 0, and on an existing key keeps the larger of the two. For example, a highest id
                // of 60 against a LASTNUMBER of 55 gives 60, and a highest of -1 with no key gives
                // 0. In PostgreSQL, MAX over an empty table is null and GREATEST ignores nulls, so
                // an empty table also gives 0.
                TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) SELECT '" + key[0] + "', GREATEST(MAX(" + key[2] + "), 0) FROM " + key[1]
                    + " ON CONFLICT (KEYNAME) DO UPDATE SET LASTNUMBER = GREATEST(MAUTONUMBER.LASTNUMBER, EXCLUDED.LASTNUMBER)");
            }
        }

        /// <summary>The items saved from the POS with the codes of the masters they were given.</summary>
        private static System.Collections.Generic.List<string> SavedItems()
        {
            // Inner joins to every master drop any item missing one of them; rates are cast to
            // integers so that 1500 reads as 1500.
            return TestDatabase.Rows(@"SELECT I.ITEMSHORTNAME, I.ITEMNAME, I.ITEMDESCRIPTION, CAST(I.MRPRATE AS INTEGER), CAST(I.SALESRATE AS INTEGER), C.ITEMCATEGORYCODE, S.ITEMSUBCATEGORYCODE, B.ITEMBRANDCODE, G.ITEMGROUPCODE, T.TAXTABLECODE, M.MODELNAME
                FROM MITEM I JOIN MITEMCATEGORY C ON C.ITEMCATEGORYID = I.CATEGORYID JOIN MITEMSUBCATEGORY S ON S.ITEMSUBCATEGORYID = I.SUBCATEGORYID JOIN MITEMBRAND B ON B.ITEMBRANDID = I.ITEMBRANDID
                JOIN MITEMGROUP G ON G.ITEMGROUPID = I.ITEMGROUPID JOIN MTAXTABLE T ON T.TAXTABLEID = I.TAXTABLEID JOIN MMODEL M ON M.MODELID = I.MODELID
                WHERE I.ITEMSHORTNAME LIKE 'WS-%' ORDER BY I.ITEMSHORTNAME");
        }

        [Fact]
        public void SaveWSProductToItemSavesTheItemWithTheMastersItNames()
        {
            SetUpItems();

            string result = (string)Program.Run("WonderSoftBLL", "SaveWSProductToItem", new[] { JsonConvert.SerializeObject(Product("WS-P100", "Oxford shirt", "M")) }, TestDatabase.Login());

            Assert.Equal("Item's Saved Successfully", result);
            // The short name is the alternate product code and the description is the full name.
            // Category, subcategory, brand, group and tax take the class, subclass, brand and
            // department alt codes and the tax description, and the model is the size description.
            Assert.Equal(new[] { "WS-P100 Oxford shirt Oxford shirt, blue 1500 1200 WS-CL1 WS-SC1 WS-BR1 WS-D1 WS-GST12 Size M" }, SavedItems());
        }

        [Fact]
        public void SaveWSProductToItemLeavesAnItemOfTheSameCodeAsItIs()
        {
            SetUpItems();
            // An item with that code already exists, under id -1701.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (-1701, 'WS-P100', 'Earlier item')");

            Program.Run("WonderSoftBLL", "SaveWSProductToItem", new[] { JsonConvert.SerializeObject(Product("WS-P100", "Oxford shirt", "M")) }, TestDatabase.Login());

            // The existing item stays as it is, and no second item appears.
            Assert.Equal(new[] { "-1701 Earlier item" }, TestDatabase.Rows("SELECT ITEMID, ITEMNAME FROM MITEM WHERE ITEMCODE LIKE 'WS-%' OR ITEMSHORTNAME LIKE 'WS-%'"));
            // No category is written either, so a product skipped by code leaves its masters
            // unwritten too.
            Assert.Empty(TestDatabase.Rows("SELECT ITEMCATEGORYID FROM MITEMCATEGORY WHERE ITEMCATEGORYCODE LIKE 'WS-%'"));
        }

        [Fact]
        public void SaveWSProductToItemWithNoClassAltCodeTakesTheCategoryOfItsClassCode()
        {
            SetUpItems();
            // A category coded WS-CL1 already exists, under id -1702.
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (-1702, 'WS-CL1', 'Shirts')");
            JObject product = JObject.FromObject(Product("WS-P100", "Oxford shirt", "M"));
            // With no ClassAltCode, the category must be found by ClassCode.
            product["ClassAltCode"] = null;
            product["ClassCode"] = "WS-CL1";

            Program.Run("WonderSoftBLL", "SaveWSProductToItem", new[] { product.ToString() }, TestDatabase.Login());

            Assert.Equal(new[] { "WS-P100 Oxford shirt Oxford shirt, blue 1500 1200 WS-CL1 WS-SC1 WS-BR1 WS-D1 WS-GST12 Size M" }, SavedItems());
            // The item uses the existing category -1702, and no second WS-CL1 category is made.
            Assert.Equal(new[] { "-1702" }, TestDatabase.Rows("SELECT ITEMCATEGORYID FROM MITEMCATEGORY WHERE ITEMCATEGORYCODE = 'WS-CL1'"));
        }

        [Fact]
        public void WonderSoftProductToGBSavesAnItemForEachProductPulled()
        {
            SetUpItems();
            using (OutsideServicesStandIn standIn = StandIn())
            {
                // Two products differing in code, name and size, which should give two items with
                // models Size M and Size L.
                standIn.Give(OutsideServicesStandIn.WonderSoftProducts, Product("WS-P100", "Oxford shirt", "M"), Product("WS-P200", "Linen shirt", "L"));

                // No arguments: the job gets its token, then pulls and saves.
                string result = (string)Program.Run("WonderSoftBLL", "WonderSoftProductToGB", new string[0], TestDatabase.Login());

                Assert.Equal("Products are Updated", result);
                Assert.Equal(new[] { "WS-P100 Oxford shirt Oxford shirt, blue 1500 1200 WS-CL1 WS-SC1 WS-BR1 WS-D1 WS-GST12 Size M",
                    "WS-P200 Linen shirt Linen shirt, blue 1500 1200 WS-CL1 WS-SC1 WS-BR1 WS-D1 WS-GST12 Size L" }, SavedItems());
            }
        }

        [Fact]
        public void WonderSoftProductToGBRefusesAPullWithNoProducts()
        {
            using (StandIn())
            {
                // No products were given, so the pull finds none and the job throws.
                Exception ex = Assert.ThrowsAny<Exception>(() => Program.Run("WonderSoftBLL", "WonderSoftProductToGB", new string[0], TestDatabase.Login()));

                Assert.Contains("No products found", ex.GetBaseException().Message);
            }
        }
    }
}
