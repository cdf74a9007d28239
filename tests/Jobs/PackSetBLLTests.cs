/*
 * Exercises the pack set business methods against the test database, calling each one through
 * Program.Run by class and method name with its arguments as strings and casting the object it
 * returns. Every test first calls SetUp, which wipes the pack tables and reseeds them, so results
 * do not depend on earlier runs. The assertions then read the tables back, or deserialize the
 * returned JSON into the pack DTOs. Each row is compared as its column values joined by single
 * spaces.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Pack;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PackSetBLLTests
    {
        /// <summary>
        /// Detail rows are deleted before sets, and sets before packs, so no detail row is left
        /// referring to a removed set or pack. It then resets the PACKSET counter to 500 and
        /// inserts two sets: DRY (id 10) with Box at 10 and Bag at 20, and WET (id 11) with Drum at
        /// 180.
        /// </summary>
        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM MPACKSETDETAIL");
            TestDatabase.Execute("DELETE FROM MPACKSET");
            TestDatabase.Execute("DELETE FROM MPACK");
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'PACKSET'");
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES ('PACKSET', 500)");
            TestDatabase.Execute("INSERT INTO MPACK (PACKID, PACKCODE, PACKNAME) VALUES (1, 'BOX', 'Box'), (2, 'BAG', 'Bag'), (3, 'DRUM', 'Drum')");
            TestDatabase.Execute("INSERT INTO MPACKSET (PACKSETID, PACKSETCODE, PACKSETNAME) VALUES (10, 'DRY', 'Dry goods'), (11, 'WET', 'Liquids')");
            TestDatabase.Execute("INSERT INTO MPACKSETDETAIL (PACKSETDETAILID, PACKSETID, SLNO, PACKID, CONVERSIONFACTOR) VALUES (101, 10, 1, 1, 10), (102, 10, 2, 2, 20), (103, 11, 1, 3, 180)");
        }

        [Fact]
        public void SaveStoresANewPackSetWithItsPacksUnderNewNumbers()
        {
            SetUp();
            string set = "{\"PackSetId\":0,\"PackSetCode\":\"MIX\",\"PackSetName\":\"Mixed\",\"PackSetDetailArray\":["
                + "{\"PackSetDetailSlNo\":1,\"PackId\":2,\"PackSetDetailConversionFactor\":25},{\"PackSetDetailSlNo\":2,\"PackId\":3,\"PackSetDetailConversionFactor\":150}]}";

            // A PackSetId of 0 in the JSON stores a new set. The set and both of its lines draw
            // numbers from the one PACKSET counter in that order, so from 500 the set gets 501 and
            // its lines get 502 and 503.
            int id = (int)Program.Run("PackSetBLL", "Save", new[] { set }, TestDatabase.Login());

            Assert.Equal(501, id);
            Assert.Equal(new[] { "MIX Mixed" }, TestDatabase.Rows("SELECT PACKSETCODE, PACKSETNAME FROM MPACKSET WHERE PACKSETID = 501"));
            Assert.Equal(new[] { "502 1 2 25", "503 2 3 150" }, TestDatabase.Rows("SELECT PACKSETDETAILID, SLNO, PACKID, CONVERSIONFACTOR FROM MPACKSETDETAIL WHERE PACKSETID = 501 ORDER BY SLNO"));
        }

        [Fact]
        public void SavePackSetWithDTOReplacesThePacksOfAnExistingSet()
        {
            SetUp();
            string set = "{\"PackSetId\":10,\"PackSetCode\":\"DRY\",\"PackSetName\":\"Dry goods boxed\",\"PackSetDetailArray\":[{\"PackSetDetailSlNo\":1,\"PackId\":1,\"PackSetDetailConversionFactor\":8}]}";

            int id = (int)Program.Run("PackSetBLL", "SavePackSetWithDTO", new[] { set }, TestDatabase.Login());

            Assert.Equal(10, id);
            Assert.Equal(new[] { "Dry goods boxed" }, TestDatabase.Rows("SELECT PACKSETNAME FROM MPACKSET WHERE PACKSETID = 10"));
            Assert.Equal(new[] { "1 1 8" }, TestDatabase.Rows("SELECT SLNO, PACKID, CONVERSIONFACTOR FROM MPACKSETDETAIL WHERE PACKSETID = 10"));
            Assert.Equal(new[] { "103" }, TestDatabase.Rows("SELECT PACKSETDETAILID FROM MPACKSETDETAIL WHERE PACKSETID = 11"));
        }

        [Fact]
        public void DeleteRemovesOnlyTheGivenPackSetAndItsPacks()
        {
            SetUp();

            bool done = (bool)Program.Run("PackSetBLL", "Delete", new[] { "10" }, TestDatabase.Login());

            Assert.True(done);
            Assert.Equal(new[] { "11" }, TestDatabase.Rows("SELECT PACKSETID FROM MPACKSET"));
            Assert.Equal(new[] { "103" }, TestDatabase.Rows("SELECT PACKSETDETAILID FROM MPACKSETDETAIL"));
        }

        [Fact]
        public void GetPackListGivesTheSetsWithTheirPacks()
        {
            SetUp();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"DRY\",\"OperationType\":\"EqualTo\"}]}]}";

            // Code EqualTo DRY picks set 10 only. Each returned line carries the pack's code and
            // name from MPACK along with its conversion factor, with Box first and Bag second.
            string json = (string)Program.Run("PackSetBLL", "GetPackList", new[] { criteria }, TestDatabase.Login());

            List<PackSetDTO> sets = JsonConvert.DeserializeObject<List<PackSetDTO>>(json);
            Assert.Equal(new[] { "10 DRY Dry goods" }, sets.Select(s => s.PackSetId + " " + s.PackSetCode + " " + s.PackSetName));
            Assert.Equal(new[] { "1 BOX Box 10", "2 BAG Bag 20" }, sets[0].PackSetDetailArray.Select(d => d.PackId + " " + d.PackCode + " " + d.PackName + " " + d.PackSetDetailConversionFactor));
        }

        [Fact]
        public void GetSelectListPackSetGivesOnlyTheMatchingSets()
        {
            SetUp();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"Liq\",\"OperationType\":\"Like\"}]}]}";

            // A Like match on Name with the text Liq keeps only Liquids. The picklist rows give
            // the set as plain Id, Code and Name.
            string json = (string)Program.Run("PackSetBLL", "GetSelectListPackSet", new[] { criteria }, TestDatabase.Login());

            List<PackSetPicklistDTO> sets = JsonConvert.DeserializeObject<List<PackSetPicklistDTO>>(json);
            Assert.Equal(new[] { "11 WET Liquids" }, sets.Select(s => s.Id + " " + s.Code + " " + s.Name));
        }
    }
}
