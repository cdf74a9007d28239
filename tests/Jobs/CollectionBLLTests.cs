using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Collection;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class CollectionBLLTests
    {
        public CollectionBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TCOLLECTION");
            TestDatabase.Execute("DELETE FROM MPERIOD WHERE PERIODID = 1221");
            TestDatabase.Execute("INSERT INTO MPERIOD (PERIODID, PERIODCODE, FROMDATE, TODATE) VALUES (1221, 'FY26', '2026-04-01', '2027-03-31')");
        }

        [Fact]
        public void SelectListHoldsOnlyTheMatchingCollections()
        {
            TestDatabase.Execute("INSERT INTO TCOLLECTION (COLLECTIONID, COLLECTIONNUMBER) VALUES (1, 'COL/001'), (2, 'RCP/001'), (3, 'COL/002')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"COL\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("CollectionBLL", "GetSelectListCollection", new[] { criteria }, TestDatabase.Login());

            List<CollectionPicklistDTO> collections = JsonConvert.DeserializeObject<List<CollectionPicklistDTO>>(json);
            Assert.Equal(new[] { "1 COL/001", "3 COL/002" }, collections.OrderBy(c => c.Id).Select(c => c.Id + " " + c.Number));
        }

        [Fact]
        public void GetGivesTheCollectionWithItsPeriodAndTotals()
        {
            TestDatabase.Execute("INSERT INTO TCOLLECTION (COLLECTIONID, COLLECTIONNUMBER, COLLECTIONDATE, PERIODID, TOTALCASHSALESAMOUNT, TOTALCREDITCOLLECTION, TOTALCOLLECTION, REMARKS) "
                + "VALUES (5, 'COL/005', '2026-07-01', 1221, 300, 200, 500, 'Route 4')");

            string json = (string)Program.Run("CollectionBLL", "GetCollection", new[] { "5" }, TestDatabase.Login());

            CollectionDTO collection = JsonConvert.DeserializeObject<CollectionDTO>(json);
            Assert.Equal("5 COL/005 2026-07-01 FY26 300 200 500 Route 4",
                collection.CollectionId + " " + collection.CollectionNumber + " " + collection.CollectionDate.ToString("yyyy-MM-dd") + " " + collection.PeriodCode + " "
                + collection.CollectionTotalCashSalesAmount + " " + collection.CollectionTotalCreditCollection + " " + collection.CollectionTotalCollection + " " + collection.CollectionRemarks);
        }

        [Fact]
        public void DeleteRemovesOnlyTheCollection()
        {
            TestDatabase.Execute("INSERT INTO TCOLLECTION (COLLECTIONID, COLLECTIONNUMBER) VALUES (7, 'COL/007'), (8, 'COL/008')");

            bool deleted = (bool)Program.Run("CollectionBLL", "DeleteCollection", new[] { "7" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "8" }, TestDatabase.Rows("SELECT COLLECTIONID FROM TCOLLECTION"));
        }
    }
}
