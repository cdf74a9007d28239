/*
 * Checks loading and saving discount percentages per organisation unit, price category and party
 * price category. The constructor empties the discount and party category tables completely. From
 * the shared tables it removes only its own price category 731 and units 751 and 752 before
 * seeding them again, so each test starts from the same rows.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.DiscountPrice;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class DiscountPriceBLLTests
    {
        public DiscountPriceBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MDISCOUNTPRICE");
            TestDatabase.Execute("DELETE FROM MPARTYPRICECATEGORY");
            TestDatabase.Execute("DELETE FROM MPRICECATEGORY WHERE PRICECATEGORYID = 731");
            TestDatabase.Execute("DELETE FROM MORGANIZATIONUNIT WHERE OUID IN (751, 752)");
            TestDatabase.Execute("INSERT INTO MPRICECATEGORY (PRICECATEGORYID, PRICECATEGORYCODE, PRICECATEGORYNAME) VALUES (731, 'DSC', 'Discounted')");
            TestDatabase.Execute("INSERT INTO MPARTYPRICECATEGORY (PARTYPRICECATEGORYID, PARTYPRICECATEGORYCODE, PARTYPRICECATEGORYNAME) VALUES (741, 'DLR', 'Dealer'), (742, 'DST', 'Distributor')");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE) VALUES (751, 'NORTH'), (752, 'SOUTH')");
        }

        [Fact]
        public void LoadListsEveryPartyCategoryOfThePriceCategoryWithTheDiscountOfTheUnit()
        {
            // Unit 751 has a 12.5 percent Dealer discount at version 2, while the Distributor
            // discount belongs to unit 752.
            TestDatabase.Execute("INSERT INTO MDISCOUNTPRICE (DISCOUNTPRICEID, OUID, PRODUCTPRICECATEGORYID, PARTYPRICECATEGORYID, DISCOUNTPERCENTAGE, VERSION) VALUES (761, 751, 731, 741, 12.5, 2), (762, 752, 731, 742, 5, 1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PriceCategoryId\",\"FieldValue\":731}]}]}";

            // The first argument picks unit 751, and the second is the criteria JSON that names
            // price category 731.
            string json = (string)Program.Run("DiscountPriceBLL", "LoadDiscount", new[] { "751", criteria }, TestDatabase.Login());

            List<DiscountPriceFilterDTO> discounts = JsonConvert.DeserializeObject<List<DiscountPriceFilterDTO>>(json);
            // Every party category appears. Dealer carries discount 761 with 12.5 and version 2,
            // while Distributor has no discount for unit 751 and comes back with id -1, percentage
            // 0 and version 1. The invariant 0.## format prints 12.5 and 0 without trailing zeros.
            Assert.Equal(new[] { "731 Dealer 761 12.5 2", "731 Distributor -1 0 1" },
                discounts.OrderBy(d => d.PartyPriceCategoryId).Select(d => d.PriceCategoryId + " " + d.PartyPriceCategoryName + " " + d.DiscountPriceId + " " + d.DiscountPriceDiscountPercentage.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + " " + d.DiscountPriceVersion));
        }

        [Fact]
        public void SaveUpdatesTheGivenDiscountsAndInsertsTheNewOnes()
        {
            TestDatabase.Execute("INSERT INTO MDISCOUNTPRICE (DISCOUNTPRICEID, OUID, PRODUCTPRICECATEGORYID, PARTYPRICECATEGORYID, DISCOUNTPERCENTAGE) VALUES (761, 751, 731, 741, 10)");
            // Discount 761 changes from 10 to 15, and the entry with DiscountPriceId 0 is inserted
            // for party category 742.
            string json = "[{\"DiscountPriceId\":761,\"OrganizationUnitId\":751,\"PriceCategoryId\":731,\"PartyPriceCategoryId\":741,\"DiscountPriceDiscountPercentage\":15},"
                + "{\"DiscountPriceId\":0,\"OrganizationUnitId\":751,\"PriceCategoryId\":731,\"PartyPriceCategoryId\":742,\"DiscountPriceDiscountPercentage\":7.5}]";

            bool saved = (bool)Program.Run("DiscountPriceBLL", "SaveDiscount", new[] { json }, TestDatabase.Login());

            Assert.True(saved);
            // The CASE shows the inserted row as new because its generated id is not known in
            // advance. TRIM_SCALE drops trailing zeros so that 15 and 7.5 compare as written.
            Assert.Equal(new[] { "761 751 741 15", "new 751 742 7.5" },
                TestDatabase.Rows("SELECT CASE WHEN DISCOUNTPRICEID = 761 THEN '761' ELSE 'new' END, OUID, PARTYPRICECATEGORYID, TRIM_SCALE(DISCOUNTPERCENTAGE) FROM MDISCOUNTPRICE ORDER BY PARTYPRICECATEGORYID"));
        }
    }
}
