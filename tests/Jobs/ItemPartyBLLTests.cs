using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.ItemParty;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ItemPartyBLLTests
    {
        [Fact]
        public void GetSelectListItemPartyReturnsOnlyTheEntriesThatMatchTheCriteria()
        {
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL");
            TestDatabase.Execute("DELETE FROM MITEMPARTY");
            TestDatabase.Execute("INSERT INTO MITEMPARTY (ITEMPARTYID, ITEMPARTYCODE, ITEMPARTYNAME) VALUES (1, $1, 'Bolt from Acme'), (2, $2, 'Nut from Acme'), (3, $3, 'Bolt from Zenith')", "IP1", "IP2", "IP3");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"IP1,IP3\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("ItemPartyBLL", "GetSelectListItemParty", new[] { criteria }, TestDatabase.Login());

            List<ItemPartyPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemPartyPicklistDTO>>(json);
            Assert.Equal(new[] { "1 IP1 Bolt from Acme", "3 IP3 Bolt from Zenith" }, rows.OrderBy(r => r.Id).Select(r => r.Id + " " + r.Code + " " + r.Name));
        }

        [Fact]
        public void GetItemPartyDetailsReturnsTheLatestRateOfEachItemForTheParty()
        {
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL");
            TestDatabase.Execute("DELETE FROM MITEMPARTY");
            TestDatabase.Execute("INSERT INTO MITEMPARTY (ITEMPARTYID, ITEMPARTYCODE, ITEMPARTYNAME, ITEMID, PARTYID) VALUES (1, 'A', 'A', 900, 50), (2, 'B', 'B', 900, 51)");
            TestDatabase.Execute("INSERT INTO MITEMPARTYDETAIL (ITEMPARTYDETAILID, ITEMPARTYID, EFFECTIVEFROM, RATE) VALUES (11, 1, '2026-01-01', 10), (12, 1, '2026-03-01', 12), (13, 2, '2026-04-01', 99)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PartyId\",\"FieldValue\":50}]}]}";

            string json = (string)Program.Run("ItemPartyBLL", "GetItemPartyDetails", new[] { criteria }, TestDatabase.Login());

            ItemPartyDetailDTO row = JsonConvert.DeserializeObject<List<ItemPartyDetailDTO>>(json).Single();
            Assert.Equal(900, row.ItemPartyItemId);
            Assert.Equal(12m, row.ItemPartyDetailRateTemp);
        }

        [Fact]
        public void GetSelectListItemPartyDetailsReturnsOnlyTheDetailsOfTheEntry()
        {
            TestDatabase.Execute("DELETE FROM MITEMPARTYDETAIL");
            TestDatabase.Execute("DELETE FROM MITEMPARTY");
            TestDatabase.Execute("INSERT INTO MITEMPARTY (ITEMPARTYID, ITEMPARTYCODE, ITEMPARTYNAME) VALUES (1, 'IP1', 'A'), (2, 'IP2', 'B')");
            TestDatabase.Execute("INSERT INTO MITEMPARTYDETAIL (ITEMPARTYDETAILID, ITEMPARTYID, EFFECTIVEFROM, EFFECTIVETO) VALUES (11, 1, '2026-01-01', '2026-02-28'), (12, 1, '2026-03-01', '2026-12-31'), (13, 2, '2026-04-01', '2026-12-31')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"ItemPartyId\",\"FieldValue\":1,\"OperationType\":\"Equal\"}]}]}";

            string json = (string)Program.Run("ItemPartyBLL", "GetSelectListItemPartyDetails", new[] { criteria }, TestDatabase.Login());

            List<ItemPartyDetailPicklistDTO> rows = JsonConvert.DeserializeObject<List<ItemPartyDetailPicklistDTO>>(json);
            Assert.Equal(new[] { "11 IP1 2026-01-01", "12 IP1 2026-03-01" }, rows.OrderBy(r => r.ItemPartyDetailId).Select(r => r.ItemPartyDetailId + " " + r.ItemPartyCode + " " + r.EffectiveFromDate.ToString("yyyy-MM-dd")));
        }
    }
}
