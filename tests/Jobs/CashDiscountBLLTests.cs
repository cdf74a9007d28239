/*
 * Tests saving, deleting, reading and listing cash discounts. Each discount is a header with slabs
 * that give a percentage for a range of days. The constructor empties both tables before every
 * test. It first clears the discount reference on payment-term lines, so no line still names a
 * discount that is deleted.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.CashDiscount;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class CashDiscountBLLTests
    {
        public CashDiscountBLLTests()
        {
            TestDatabase.Execute("UPDATE MPAYMENTTERMDETAIL SET CASHDISCOUNTID = NULL");
            TestDatabase.Execute("DELETE FROM MCASHDISCOUNTDETAIL");
            TestDatabase.Execute("DELETE FROM MCASHDISCOUNT");
        }

        [Fact]
        public void SaveOfANewCashDiscountStoresItWithItsSlabs()
        {
            // Two slabs: days 0 to 10 at 3 percent and days 11 to 30 at 1.5 percent.
            string json = "{\"CashDiscountId\":0,\"CashDiscountCode\":\"CD30\",\"CashDiscountName\":\"Within 30 days\",\"CashDiscountDetailArray\":["
                + "{\"CashDiscountDetailFromDays\":0,\"CashDiscountDetailToDays\":10,\"CashDiscountDetailPercentage\":3},"
                + "{\"CashDiscountDetailFromDays\":11,\"CashDiscountDetailToDays\":30,\"CashDiscountDetailPercentage\":1.5}]}";

            int id = (int)Program.Run("CashDiscountBLL", "SaveCashDiscount", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " CD30 Within 30 days" }, TestDatabase.Rows("SELECT CASHDISCOUNTID, CASHDISCOUNTCODE, CASHDISCOUNTNAME FROM MCASHDISCOUNT"));
            // The slabs are expected to get SLNO 1 and 2 in array order; $1 binds the id the save
            // returned.
            Assert.Equal(new[] { "1 0 10 3", "2 11 30 1.5" },
                TestDatabase.Rows("SELECT SLNO, FROMDAYS, TODAYS, PERCENTAGE FROM MCASHDISCOUNTDETAIL WHERE CASHDISCOUNTID = $1 ORDER BY SLNO", id));
        }

        [Fact]
        public void DeleteRemovesTheCashDiscountWithItsSlabs()
        {
            TestDatabase.Execute("INSERT INTO MCASHDISCOUNT (CASHDISCOUNTID, CASHDISCOUNTCODE) VALUES (1, 'CD30'), (2, 'CD60')");
            TestDatabase.Execute("INSERT INTO MCASHDISCOUNTDETAIL (CASHDISCOUNTDETAILID, CASHDISCOUNTID, SLNO) VALUES (11, 1, 1), (21, 2, 1)");

            // Only discount 1 is deleted, and CD60 with its slab 21 must remain, so the delete
            // covers just the one id and its own slabs.
            bool deleted = (bool)Program.Run("CashDiscountBLL", "DeleteCashDiscount", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT CASHDISCOUNTID FROM MCASHDISCOUNT"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT CASHDISCOUNTDETAILID FROM MCASHDISCOUNTDETAIL"));
        }

        [Fact]
        public void GetReturnsTheCashDiscountWithItsSlabs()
        {
            TestDatabase.Execute("INSERT INTO MCASHDISCOUNT (CASHDISCOUNTID, CASHDISCOUNTCODE, CASHDISCOUNTNAME) VALUES (1, 'CD30', 'Within 30 days')");
            // The slabs are inserted with SLNO 2 first, so the expected order, 11 then 12, differs
            // from the insertion order.
            TestDatabase.Execute("INSERT INTO MCASHDISCOUNTDETAIL (CASHDISCOUNTDETAILID, CASHDISCOUNTID, SLNO, FROMDAYS, TODAYS, PERCENTAGE) VALUES (12, 1, 2, 11, 30, 1.5), (11, 1, 1, 0, 10, 3)");

            string json = (string)Program.Run("CashDiscountBLL", "GetCashDiscount", new[] { "1" }, TestDatabase.Login());

            CashDiscountDTO discount = JsonConvert.DeserializeObject<CashDiscountDTO>(json);
            Assert.Equal("1 CD30 Within 30 days", discount.CashDiscountId + " " + discount.CashDiscountCode + " " + discount.CashDiscountName);
            Assert.Equal(new[] { "11 0 10 3", "12 11 30 1.5" }, discount.CashDiscountDetailArray.Select(d => d.CashDiscountDetailId + " " + d.CashDiscountDetailFromDays + " " + d.CashDiscountDetailToDays + " " + d.CashDiscountDetailPercentage));
        }

        [Fact]
        public void SelectListHoldsOnlyTheCashDiscountsOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MCASHDISCOUNT (CASHDISCOUNTID, CASHDISCOUNTCODE, CASHDISCOUNTNAME) VALUES (1, 'CD30', 'Within 30 days'), (2, 'CD60', 'Within 60 days'), (3, 'CD90', 'Within 90 days')");
            // NotEqualTo on Code against CD60 should keep CD30 and CD90.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"CD60\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("CashDiscountBLL", "GetSelectListCashDiscount", new[] { criteria }, TestDatabase.Login());

            List<CashDiscountPicklistDTO> discounts = JsonConvert.DeserializeObject<List<CashDiscountPicklistDTO>>(json);
            Assert.Equal(new[] { "1 CD30 Within 30 days", "3 CD90 Within 90 days" }, discounts.OrderBy(d => d.Id).Select(d => d.Id + " " + d.Code + " " + d.Name));
        }
    }
}
