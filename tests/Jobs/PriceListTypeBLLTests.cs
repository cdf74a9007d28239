/*
 * Checks that the price-list-type pick list, given an EqualTo criterion on Code, returns just the
 * matching type with its id, code and name. The table is emptied and two types are written first.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.PriceListType;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PriceListTypeBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyThePriceListTypesOfTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MPRICELISTTYPE");
            TestDatabase.Execute("INSERT INTO MPRICELISTTYPE (PRICELISTTYPEID, PRICELISTTYPECODE, PRICELISTTYPENAME) VALUES (1, 'MRP', 'Retail'), (2, 'WSP', 'Wholesale')");
            // Only WSP matches, so the single expected row is type 2. With one row, the list's
            // order does not matter.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"WSP\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PriceListTypeBLL", "GetSelectListPriceListType", new[] { criteria }, TestDatabase.Login());

            List<PriceListTypePicklistDTO> types = JsonConvert.DeserializeObject<List<PriceListTypePicklistDTO>>(json);
            Assert.Equal(new[] { "2 WSP Wholesale" }, types.Select(t => t.Id + " " + t.Code + " " + t.Name));
        }
    }
}
