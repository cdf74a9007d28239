/*
 * Tests the warehouse layer through Program.Run in two ways: a picklist filtered with an In
 * criterion, and the fetch of one warehouse together with its own store and the stores listed
 * against it.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.WareHouse;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class WareHouseBLLTests
    {
        [Fact]
        public void GetSelectListWareHouseReturnsOnlyTheWarehousesThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MWAREHOUSE");
            // The codes go in as the bound parameters $1 to $3, so WN, WS and WE belong to
            // warehouses 1, 2 and 3.
            TestDatabase.Execute("INSERT INTO MWAREHOUSE (WAREHOUSEID, WAREHOUSECODE, WAREHOUSENAME) VALUES (1, $1, 'North'), (2, $2, 'South'), (3, $3, 'East')", "WN", "WS", "WE");
            // The In value is one comma-separated string, WS,WE, so warehouses 2 and 3 should
            // match and warehouse 1 should not.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"WS,WE\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("WareHouseBLL", "GetSelectListWareHouse", new[] { criteria }, TestDatabase.Login());

            List<WareHousePickListDTO> rows = JsonConvert.DeserializeObject<List<WareHousePickListDTO>>(json);
            Assert.Equal(new[] { "2 WS South", "3 WE East" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void GetWareHouseGivesTheWarehouseWithItsStoreAndTheNamesOfItsListedStores()
        {
            TestDatabase.Execute("DELETE FROM MWAREHOUSE");
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID IN (61, 62, 63)");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME) VALUES (61, 'S61', 'Main'), (62, 'S62', 'Annex'), (63, 'S63', 'Yard')");
            // STOREID 61 is the warehouse's own store, while STOREIDS lists 62 and 63 as a
            // comma-separated string with a leading comma.
            TestDatabase.Execute("INSERT INTO MWAREHOUSE (WAREHOUSEID, WAREHOUSECODE, WAREHOUSENAME, STOREID, STOREIDS) VALUES (4, 'WC', 'Central', 61, ',62,63')");

            string json = (string)Program.Run("WareHouseBLL", "GetWareHouse", new[] { "4" }, TestDatabase.Login());

            WareHouseDTO wareHouse = JsonConvert.DeserializeObject<WareHouseDTO>(json);
            // The listed ids come back as stored, leading comma included, and their names are
            // resolved and joined by commas as Annex,Yard.
            Assert.Equal("4 WC Central 61 Main ,62,63 Annex,Yard", wareHouse.WareHouseId + " " + wareHouse.WareHouseCode + " " + wareHouse.WareHouseName + " "
                + wareHouse.StoreId + " " + wareHouse.StoreName + " " + wareHouse.WareHouseStoreIds + " " + wareHouse.WareHouseStoreNames);
        }
    }
}
