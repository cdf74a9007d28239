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
    }
}
