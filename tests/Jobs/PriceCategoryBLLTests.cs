/*
 * Checks that the price-category pick list honours a NotEqualTo criterion on Code: of three
 * categories written afresh, the one coded WHS must be left out. The rows are sorted by Id before
 * they are compared, because the list's own order is not part of the check.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.PriceCategory;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PriceCategoryBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheCategoriesWhoseCodeIsNotExcluded()
        {
            TestDatabase.Execute("DELETE FROM MPRICECATEGORY");
            TestDatabase.Execute("INSERT INTO MPRICECATEGORY (PRICECATEGORYID, PRICECATEGORYCODE, PRICECATEGORYNAME) VALUES (1, 'RET', 'Retail'), (2, 'WHS', 'Wholesale'), (3, 'EXP', 'Export')");
            // NotEqualTo on Code with WHS is expected to drop category 2 only.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"WHS\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("PriceCategoryBLL", "GetSelectListPriceCategory", new[] { criteria }, TestDatabase.Login());

            List<PriceCategoryPicklistDTO> categories = JsonConvert.DeserializeObject<List<PriceCategoryPicklistDTO>>(json);
            Assert.Equal(new[] { "1 RET Retail", "3 EXP Export" }, categories.OrderBy(c => c.Id).Select(c => c.Id + " " + c.Code + " " + c.Name));
        }
    }
}
