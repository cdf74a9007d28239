/*
 * Checks the two pack pick-list calls of PackBLL against a small fixed set of packs and pack sets.
 * Each test rebuilds the pack tables with SetUp and runs the call by class and method name through
 * Program.Run with a criteria JSON string. It then reads the JSON reply back into PackPicklistDTO
 * objects and compares them as joined text.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Pack;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PackBLLTests
    {
        /// <summary>
        /// Clears set details, then sets, then packs, so that no row is removed while a row naming
        /// it is still there. It then inserts three packs and two pack sets.
        /// </summary>
        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM MPACKSETDETAIL");
            TestDatabase.Execute("DELETE FROM MPACKSET");
            TestDatabase.Execute("DELETE FROM MPACK");
            TestDatabase.Execute("INSERT INTO MPACK (PACKID, PACKCODE, PACKNAME, CONVERSIONFACTOR) VALUES (1, 'BOX', 'Box', 12), (2, 'BAG', 'Bag', 25), (3, 'DRUM', 'Drum', 200)");
            TestDatabase.Execute("INSERT INTO MPACKSET (PACKSETID, PACKSETCODE, PACKSETNAME) VALUES (10, 'DRY', 'Dry goods'), (11, 'WET', 'Liquids')");
            // The set factors 10, 20 and 180 differ from the packs' own 12, 25 and 200, so a test
            // can tell which of the two factors came back.
            TestDatabase.Execute("INSERT INTO MPACKSETDETAIL (PACKSETDETAILID, PACKSETID, SLNO, PACKID, CONVERSIONFACTOR) VALUES (101, 10, 1, 1, 10), (102, 10, 2, 2, 20), (103, 11, 1, 3, 180)");
        }

        [Fact]
        public void GetSelectListPackGivesOnlyTheMatchingPacksWithTheirFactor()
        {
            SetUp();
            // Code Like B matches BOX and BAG, and DRUM has no B, so the reply must hold packs 1
            // and 2 only.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"B\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("PackBLL", "GetSelectListPack", new[] { criteria }, TestDatabase.Login());

            List<PackPicklistDTO> packs = JsonConvert.DeserializeObject<List<PackPicklistDTO>>(json);
            // Sorting by Id keeps the check free of the reply's row order.
            Assert.Equal(new[] { "1 BOX Box 12", "2 BAG Bag 25" }, packs.OrderBy(p => p.Id).Select(p => p.Id + " " + p.Code + " " + p.Name + " " + p.ConversionFactor));
        }

        [Fact]
        public void GetSelectListPackFromPackSetGivesThePacksOfTheSetWithTheSetFactor()
        {
            SetUp();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"PackSetId\",\"FieldValue\":\"10\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackBLL", "GetSelectListPackFromPackSet", new[] { criteria }, TestDatabase.Login());

            List<PackPicklistDTO> packs = JsonConvert.DeserializeObject<List<PackPicklistDTO>>(json);
            // Set 10 holds packs 1 and 2 with factors 10 and 20, so the expected factors are the
            // set's and not the packs' 12 and 25.
            Assert.Equal(new[] { "1 BOX 10", "2 BAG 20" }, packs.OrderBy(p => p.Id).Select(p => p.Id + " " + p.Code + " " + p.ConversionFactor));
        }
    }
}
