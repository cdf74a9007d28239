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
            TestDatabase.Execute("DELETE FROM TCOLLECTIONDETAIL");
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
            private static void WriteTheCollectionTypeAndParty()
        {
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1222");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1223");
            TestDatabase.Execute("INSERT INTO MORGANIZATIONUNIT (OUID, ORGANIZATIONUNITCODE, ORGANIZATIONUNITNAME) VALUES (1, 'OU1', 'Main') ON CONFLICT (OUID) DO NOTHING");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (1222, 'COL', 'Collection', -1, 1, 1221, 1)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1223, 'P1', 'Retailer')");
        }

        [Fact]
        public void SaveCollectionStoresANewCollectionWithItsLines()
        {
            WriteTheCollectionTypeAndParty();
            string collection = "{\"CollectionId\":0,\"CollectionNumber\":\"COL-9\",\"CollectionDate\":\"2026-05-02T00:00:00\",\"OUId\":1,\"PeriodId\":1221,\"BizTransactionTypeId\":1222,\"CollectionTotalCollection\":700,"
                + "\"CollectionDetailArray\":[{\"CollectionDetailId\":0,\"PartyId\":1223,\"CollectionDetailInstrumentAmount\":500,\"CollectionDetailParticulars\":\"cash\"},{\"CollectionDetailId\":0,\"PartyId\":1223,\"CollectionDetailInstrumentAmount\":200,\"CollectionDetailParticulars\":\"cheque\"}]}";

            string number = (string)Program.Run("CollectionBLL", "SaveCollection", new[] { collection }, TestDatabase.Login());

            Assert.Equal("COL-9", number);
            string id = Assert.Single(TestDatabase.Rows("SELECT COLLECTIONID FROM TCOLLECTION WHERE COLLECTIONNUMBER = 'COL-9' AND TOTALCOLLECTION = 700"));
            Assert.Equal(new[] { "1 1223 500 cash", "2 1223 200 cheque" }, TestDatabase.Rows("SELECT SLNO, PARTYID, INSTRUMENTAMOUNT, PARTICULARS FROM TCOLLECTIONDETAIL WHERE COLLECTIONID = " + id + " ORDER BY SLNO"));
        }

        [Fact]
        public void SaveCollectionRefusesADateOutsideThePeriod()
        {
            WriteTheCollectionTypeAndParty();

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("CollectionBLL", "SaveCollection", new[] { "{\"CollectionId\":0,\"CollectionDate\":\"2025-05-02T00:00:00\",\"OUId\":1,\"PeriodId\":1221,\"BizTransactionTypeId\":1222,\"CollectionDetailArray\":[]}" }, TestDatabase.Login()));

            Assert.Contains("Collection Date is Not in Financial Range", error.ToString());
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM TCOLLECTION"));
        }
    }
}
