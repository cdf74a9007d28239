/*
 * Drives SizeSetBLL through Program.Run. The tests cover saving a set with its sizes, deleting a
 * set, searching sets by criteria, listing the sizes of one set, and searching sizes within a set.
 * Each test starts from empty size set tables, seeds them with SQL where needed, and checks either
 * the returned DTOs or the stored rows.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.SizeSet;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class SizeSetBLLTests
    {
        /// <summary>
        /// Runs before each test. MSIZESETDETAIL is emptied first so that no size is left pointing
        /// to a removed set.
        /// </summary>
        public SizeSetBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MSIZESETDETAIL");
            TestDatabase.Execute("DELETE FROM MSIZESET");
        }

        [Fact]
        public void SaveOfANewSizeSetStoresItWithItsSizes()
        {
            // SizeSetId 0 marks a new set, and its two sizes carry serial numbers 1 and 2.
            string json = "{\"SizeSetId\":0,\"SizeSetCode\":\"SHIRT\",\"SizeSetName\":\"Shirt sizes\",\"SizeSetDetailArray\":["
                + "{\"SizeSetDetailSlno\":1,\"SizeSetDetailSize\":\"M\"},{\"SizeSetDetailSlno\":2,\"SizeSetDetailSize\":\"L\"}]}";

            int id = (int)Program.Run("SizeSetBLL", "Save", new[] { json }, TestDatabase.Login());

            Assert.Equal(new[] { id + " SHIRT Shirt sizes" }, TestDatabase.Rows("SELECT SIZESETID, SIZESETCODE, SIZESETNAME FROM MSIZESET"));
            // The detail query binds the returned id as $1, so only sizes of the saved set are
            // read, in SLNO order.
            Assert.Equal(new[] { "1 M", "2 L" }, TestDatabase.Rows("SELECT SLNO, SIZEVALUE FROM MSIZESETDETAIL WHERE SIZESETID = $1 ORDER BY SLNO", id));
        }

        [Fact]
        public void DeleteRemovesTheSizeSetWithItsSizes()
        {
            TestDatabase.Execute("INSERT INTO MSIZESET (SIZESETID, SIZESETCODE) VALUES (1, 'SHIRT'), (2, 'SHOE')");
            // Each set has one size, so the test can show that only the deleted set's size
            // disappears.
            TestDatabase.Execute("INSERT INTO MSIZESETDETAIL (SIZESETDETAILID, SIZESETID, SLNO, SIZEVALUE) VALUES (11, 1, 1, 'M'), (21, 2, 1, '42')");

            bool deleted = (bool)Program.Run("SizeSetBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT SIZESETID FROM MSIZESET"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT SIZESETDETAILID FROM MSIZESETDETAIL"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheSizeSetsOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MSIZESET (SIZESETID, SIZESETCODE, SIZESETNAME) VALUES (1, 'SHIRT', 'Shirt sizes'), (2, 'SHOE', 'Shoe sizes'), (3, 'PANT', 'Pant sizes')");
            // NotEqualTo on Code leaves out SHOE and keeps SHIRT and PANT.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"SHOE\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("SizeSetBLL", "GetSelectListSizeSet", new[] { criteria }, TestDatabase.Login());

            List<SizeSetPickListDTO> sets = JsonConvert.DeserializeObject<List<SizeSetPickListDTO>>(json);
            Assert.Equal(new[] { "1 SHIRT Shirt sizes", "3 PANT Pant sizes" }, sets.OrderBy(s => s.Id).Select(s => s.Id + " " + s.Code + " " + s.Name));
        }

        [Fact]
        public void ConditionOnASizeSetReturnsOnlyItsSizes()
        {
            TestDatabase.Execute("INSERT INTO MSIZESET (SIZESETID, SIZESETCODE) VALUES (1, 'SHIRT'), (2, 'SHOE')");
            TestDatabase.Execute("INSERT INTO MSIZESETDETAIL (SIZESETDETAILID, SIZESETID, SLNO, SIZEVALUE) VALUES (11, 1, 1, 'M'), (12, 1, 2, 'L'), (21, 2, 1, '42')");

            // The set id is passed as a plain string argument, not as criteria JSON.
            string json = (string)Program.Run("SizeSetBLL", "GetSizeSetConditionbasedonSizeSet", new[] { "1" }, TestDatabase.Login());

            List<SizeSetDetailDTO> sizes = JsonConvert.DeserializeObject<List<SizeSetDetailDTO>>(json);
            // Sizes 11 and 12 of set 1 are expected, and size 21 of set 2 is not.
            Assert.Equal(new[] { "11 M", "12 L" }, sizes.OrderBy(s => s.SizeSetDetailId).Select(s => s.SizeSetDetailId + " " + s.SizeSetDetailSize));
        }

        [Fact]
        public void DetailSelectListHoldsTheSizesOfTheSetThatContainTheValue()
        {
            TestDatabase.Execute("INSERT INTO MSIZESET (SIZESETID, SIZESETCODE) VALUES (1, 'SHIRT'), (2, 'SHIRT2')");
            TestDatabase.Execute("INSERT INTO MSIZESETDETAIL (SIZESETDETAILID, SIZESETID, SLNO, SIZEVALUE) VALUES (11, 1, 1, 'XL'), (12, 1, 2, 'M'), (13, 1, 3, 'XXL'), (21, 2, 1, 'XL')");
            // Within set 1, XL is matched as contained text, so XL and XXL match and M does not.
            // The XL of set 2 is kept out by the SizeSetId criterion.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"SizeSetId\",\"FieldValue\":\"1\"},{\"FieldName\":\"SizeValue\",\"FieldValue\":\"XL\"}]}]}";

            string json = (string)Program.Run("SizeSetBLL", "GetSelectListSizeSetDetail", new[] { criteria }, TestDatabase.Login());

            List<SizeSetDetailDTO> sizes = JsonConvert.DeserializeObject<List<SizeSetDetailDTO>>(json);
            Assert.Equal(new[] { "11 XL", "13 XXL" }, sizes.OrderBy(s => s.SizeSetDetailId).Select(s => s.SizeSetDetailId + " " + s.SizeSetDetailSize));
        }
    }
}
