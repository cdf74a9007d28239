/*
 * Exercises the store business layer through Program.Run against the test database in three ways:
 * a picklist filtered by code, the fetch of one store with the names from its default dimension
 * set, and the building of a criteria-filtered SQL query. Each test first deletes the ids it
 * inserts. It then checks either the JSON result or, for the query, the rows that the built SQL
 * returns.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Store;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class StoreBLLTests
    {
        [Fact]
        public void GetSelectListStoreWithoutTransactionTypeReturnsTheMatchingStores()
        {
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID IN (1, 2)");
            // Only store 2 has code SPR, so the EqualTo criterion should leave a single picklist
            // row.
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (1, 'MAIN', 'Main store'), (2, 'SPR', 'Spares')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"SPR\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("StoreBLL", "GetSelectListStore", new[] { criteria }, TestDatabase.Login());

            List<StorePicklistDTO> rows = JsonConvert.DeserializeObject<List<StorePicklistDTO>>(json);
            Assert.Equal(new[] { "2 SPR Spares" }, rows.Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void GetStoreGivesTheStoreWithTheFiveLevelsOfItsDefaultDimensionSet()
        {
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 3");
            TestDatabase.Execute("DELETE FROM MBIZDIMENSIONVALUESET WHERE BIZDIMENSIONVALUESETID = 9");
            TestDatabase.Execute("DELETE FROM MBIZDIMENSIONVALUE WHERE BIZDIMENSIONVALUEID BETWEEN 91 AND 95");
            TestDatabase.Execute("INSERT INTO MBIZDIMENSIONVALUE (BIZDIMENSIONVALUEID, BIZDIMENSIONVALUENAME) VALUES (91, 'North'), (92, 'Plant A'), (93, 'Line 1'), (94, 'Cell 2'), (95, 'Bay 3')");
            TestDatabase.Execute("INSERT INTO MBIZDIMENSIONVALUESET (BIZDIMENSIONVALUESETID, V1, V2, V3, V4, V5) VALUES (9, 91, 92, 93, 94, 95)");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, DEFAULTBIZDIMENSIONVALUESETID) VALUES (3, 'RAW', 'Raw material', 9)");

            string json = (string)Program.Run("StoreBLL", "GetStore", new[] { "3" }, TestDatabase.Login());

            StoreDTO store = JsonConvert.DeserializeObject<StoreDTO>(json);
            Assert.Equal("3 RAW Raw material 91 North 93 Line 1 95 Bay 3", store.StoreId + " " + store.StoreCode + " " + store.StoreName + " "
                + store.L1Id + " " + store.L1Name + " " + store.L3Id + " " + store.L3Name + " " + store.L5Id + " " + store.L5Name);
        }
            [Fact]
        public void ApplyStoreCriteriaAddsTheUnitAndNameConditionsToTheQuery()
        {
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID IN (851, 852, 853)");
            // Store 851 meets both conditions, 852 fails the unit 1 condition and 853 fails the
            // Like on Raw, so only 851 should come back.
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, OUID) VALUES (851, 'RM1', 'Raw main', 1), (852, 'RM2', 'Raw annex', 2), (853, 'FG1', 'Finished', 1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"OrganizationUnit.Id\",\"FieldValue\":1,\"OperationType\":\"EqualTo\"},{\"FieldName\":\"Name\",\"FieldValue\":\"Raw\",\"OperationType\":\"Like\"}]}]}";

            // The base query ends in where 1=1, so each condition the method adds can follow it;
            // the returned text is then run as SQL to see which rows it selects.
            string sql = (string)Program.Run("StoreBLL", "ApplyStoreCriteria", new[] { "select a.STOREID from MSTORE a where 1=1", criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "851" }, TestDatabase.Rows(sql));
        }
    }
}
