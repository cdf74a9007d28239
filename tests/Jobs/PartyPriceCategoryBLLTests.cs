/*
 * Drives the party price category logic through Program.Run against the test database, then checks
 * the header and detail rows it leaves or the JSON it returns. Each test seeds the rows it needs,
 * calls one method by name with string arguments under the test login, and compares the outcome as
 * text.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.PartyPriceCategory;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PartyPriceCategoryBLLTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one; detail rows
        /// are removed before headers, so no header is deleted while lines still name it.
        /// </summary>
        public PartyPriceCategoryBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MPARTYPRICECATEGORYDETAIL");
            TestDatabase.Execute("DELETE FROM MPARTYPRICECATEGORY");
        }

        [Fact]
        public void SaveOfANewCategoryStoresItWithItsLines()
        {
            // These lookup tables are not cleared by the constructor, so the fixed ids are deleted
            // first to keep the inserts from colliding with rows left by an earlier run.
            TestDatabase.Execute("DELETE FROM MPRICECATEGORY WHERE PRICECATEGORYID = 9101");
            TestDatabase.Execute("DELETE FROM MPRICELISTTYPE WHERE PRICELISTTYPEID = 9201");
            TestDatabase.Execute("INSERT INTO MPRICECATEGORY (PRICECATEGORYID, PRICECATEGORYCODE) VALUES (9101, 'RET')");
            TestDatabase.Execute("INSERT INTO MPRICELISTTYPE (PRICELISTTYPEID, PRICELISTTYPECODE) VALUES (9201, 'MRP')");
            // Id 0 asks Save for a new category. The second line has no SalesPriceListTypeId, and
            // the detail check below expects that column to be stored as null.
            string json = "{\"PartyPriceCategoryId\":0,\"PartyPriceCategoryCode\":\"DLR\",\"PartyPriceCategoryName\":\"Dealer\",\"PartyPriceCategoryDetailArray\":["
                + "{\"PartyPriceCategoryDetailSlNo\":1,\"PriceCategoryId\":9101,\"SalesPriceListTypeId\":9201,\"PartyPriceCategoryDetailCreditLimit\":5000,\"PartyPriceCategoryDetailCreditDays\":30},"
                + "{\"PartyPriceCategoryDetailSlNo\":2,\"PriceCategoryId\":9101,\"PartyPriceCategoryDetailCreditLimit\":100,\"PartyPriceCategoryDetailCreditDays\":7}]}";

            // The result comes back as object and is cast to the int id of the new header, which
            // the queries below filter on.
            int id = (int)Program.Run("PartyPriceCategoryBLL", "Save", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " DLR Dealer" }, TestDatabase.Rows("SELECT PARTYPRICECATEGORYID, PARTYPRICECATEGORYCODE, PARTYPRICECATEGORYNAME FROM MPARTYPRICECATEGORY"));
            // Rows are compared as space-joined text: a missing price list type reads as null and
            // the credit limit keeps two decimals, so 5000 becomes 5000.00. $1 binds the id.
            Assert.Equal(new[] { "1 9101 9201 5000.00 30", "2 9101 null 100.00 7" },
                TestDatabase.Rows("SELECT SLNO, PRICECATEGORYID, SALESPRICELISTTYPEID, CREDITLIMIT, CREDITDAYS FROM MPARTYPRICECATEGORYDETAIL WHERE PARTYPRICECATEGORYID = $1 ORDER BY SLNO", id));
        }

        [Fact]
        public void DeleteRemovesTheCategoryWithItsLines()
        {
            TestDatabase.Execute("INSERT INTO MPARTYPRICECATEGORY (PARTYPRICECATEGORYID, PARTYPRICECATEGORYCODE) VALUES (1, 'DLR'), (2, 'RTL')");
            TestDatabase.Execute("INSERT INTO MPARTYPRICECATEGORYDETAIL (PARTYPRICECATEGORYDETAILID, PARTYPRICECATEGORYID, SLNO) VALUES (11, 1, 1), (21, 2, 1)");

            bool deleted = (bool)Program.Run("PartyPriceCategoryBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT PARTYPRICECATEGORYID FROM MPARTYPRICECATEGORY"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT PARTYPRICECATEGORYDETAILID FROM MPARTYPRICECATEGORYDETAIL"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheCategoriesOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MPARTYPRICECATEGORY (PARTYPRICECATEGORYID, PARTYPRICECATEGORYCODE, PARTYPRICECATEGORYNAME) VALUES (1, 'DLR', 'Dealer'), (2, 'RTL', 'Retail'), (3, 'EXP', 'Export')");
            // One section holds one attribute test, Code NotEqualTo RTL, so of the three seeded
            // codes only DLR and EXP should come back.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"RTL\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("PartyPriceCategoryBLL", "GetSelectListPartyPriceCategory", new[] { criteria }, TestDatabase.Login());

            List<PartyPriceCategoryPicklistDTO> categories = JsonConvert.DeserializeObject<List<PartyPriceCategoryPicklistDTO>>(json);
            // Ordering by Id makes the check independent of the order in which the select list
            // returns rows.
            Assert.Equal(new[] { "1 DLR Dealer", "3 EXP Export" }, categories.OrderBy(c => c.Id).Select(c => c.Id + " " + c.Code + " " + c.Name));
        }
    }
}
