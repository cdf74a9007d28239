/*
 * Checks two MMBAL lookups that take a code in a JSON argument: GetItemStock returns the item
 * group of that code, and GetItemImport returns the column mappings of the named import map. Each
 * test inserts a matching and a non-matching master under fixed ids, deleting those ids first so
 * reruns start from the same rows. It then asserts that only the expected rows come back.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ItemGroup;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MMBALTests
    {
        [Fact]
        public void ItemStockGivesTheItemGroupOfTheCode()
        {
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID IN (9701, 9702)");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME) VALUES (9701, 'GRP-9701', 'Fasteners'), (9702, 'GRP-9702', 'Tools')");

            object groups = Program.Run("MMBAL", "GetItemStock", new[] { "{\"ItemGroupCode\":\"GRP-9701\"}" }, TestDatabase.Login());

            Assert.Equal(new[] { "9701 GRP-9701 Fasteners" }, ((IEnumerable<ItemGroupStockDTO>)groups).Select(g => g.ItemGroupId + " " + g.ItemGroupCode + " " + g.ItemGroupName));
        }

        [Fact]
        public void ItemImportGivesTheColumnsOfTheImportMapOfTheCode()
        {
            TestDatabase.Execute("DELETE FROM MICEMAPDETAILS WHERE ICEMAPID IN (9711, 9712)");
            TestDatabase.Execute("DELETE FROM MICEMAP WHERE ICEMAPID IN (9711, 9712)");
            TestDatabase.Execute("INSERT INTO MICEMAP (ICEMAPID, ICEMAPCODE, ICEMAPNAME) VALUES (9711, 'ITEMS', 'Item import'), (9712, 'PARTIES', 'Party import')");
            // Detail 9723 is under the ITEMS map with VALUETYPE 1 and is expected to be left out,
            // as is 9724, which belongs to the other map.
            TestDatabase.Execute("INSERT INTO MICEMAPDETAILS (ICEMAPDETAILSID, ICEMAPID, SOURCEFIELDNAME, DESTINATIONFIELDNAME, VALUETYPE, DATATYPE) VALUES (9721, 9711, 'Code', 'ITEMCODE', 0, 0), (9722, 9711, 'Name', 'ITEMNAME', 0, 0), (9723, 9711, 'Rate', 'SALESRATE', 1, 0), (9724, 9712, 'Code', 'PARTYCODE', 0, 0)");

            object columns = Program.Run("MMBAL", "GetItemImport", new[] { "{\"IceMapCode\":\"ITEMS\"}" }, TestDatabase.Login());

            // Sorting by detail id fixes the order, so the assert does not depend on the order the
            // lookup returns.
            Assert.Equal(new[] { "9711 9721 Code ITEMCODE", "9711 9722 Name ITEMNAME" }, ((IEnumerable<ItemGroupImportDTO>)columns).OrderBy(c => c.IceMapDetailId).Select(c => c.IceMapId + " " + c.IceMapDetailId + " " + c.SourceFieldName + " " + c.DestinationFieldName));
        }
    }
}
