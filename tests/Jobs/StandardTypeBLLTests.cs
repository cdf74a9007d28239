/*
 * Runs the standard type operations (save, get, delete and the paged select list) through
 * Program.Run and checks the returned text or JSON together with the MSTANDARDTYPE rows. The
 * constructor empties both tables before each test, so every test inserts exactly the type rows it
 * reads.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.StandardType;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class StandardTypeBLLTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test. Standards are deleted first, so no standard
        /// still names a type when the type rows are removed.
        /// </summary>
        public StandardTypeBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MSTANDARD");
            TestDatabase.Execute("DELETE FROM MSTANDARDTYPE");
        }

        [Fact]
        public void SaveUpdatesTheTypeOfAGivenId()
        {
            // Type 4 exists before the save, so the save with StandardTypeId 4 below has a row to
            // update.
            TestDatabase.Execute("INSERT INTO MSTANDARDTYPE (STANDARDTYPEID, STANDARDTYPECODE, STANDARDTYPENAME) VALUES (4, 'DIM', 'Dimension')");
            // The name changes to Dimensions and the remarks are set, so the updated row differs
            // from the inserted one in two columns.
            string json = "{\"StandardTypeId\":4,\"StandardTypeCode\":\"DIM\",\"StandardTypeName\":\"Dimensions\",\"StandardTypeRemarks\":\"in mm\"}";

            string result = (string)Program.Run("StandardTypeBLL", "SaveStandardType", new[] { json }, TestDatabase.Login());

            Assert.Equal("Details saved successfully", result);
            // The table still holds one row, id 4 with the new name and remarks and MODIFIEDBYID
            // 1, which shows that the save updated the row instead of adding one.
            Assert.Equal(new[] { "4 DIM Dimensions in mm 1" }, TestDatabase.Rows("SELECT STANDARDTYPEID, STANDARDTYPECODE, STANDARDTYPENAME, REMARKS, MODIFIEDBYID FROM MSTANDARDTYPE"));
        }

        [Fact]
        public void SaveOfATypeReadByGetKeepsItsCreator()
        {
            // The creator 7 and its date are set directly in the row, so the check shows that a
            // save of the DTO read by GetStandardType keeps them.
            TestDatabase.Execute("INSERT INTO MSTANDARDTYPE (STANDARDTYPEID, STANDARDTYPECODE, STANDARDTYPENAME, CREATEDBYID, CREATEDON) VALUES (5, 'VIS', 'Visual', 7, '2026-01-05')");
            StandardTypeDTO type = JsonConvert.DeserializeObject<StandardTypeDTO>((string)Program.Run("StandardTypeBLL", "GetStandardType", new[] { "5" }, TestDatabase.Login()));
            type.StandardTypeName = "Visual check";

            Program.Run("StandardTypeBLL", "SaveStandardType", new[] { JsonConvert.SerializeObject(type) }, TestDatabase.Login());

            // Only the name changed, and the creator and date are as inserted; MODIFIEDBYID is set
            // to 1.
            Assert.Equal(new[] { "Visual check 7 2026-01-05 1" }, TestDatabase.Rows("SELECT STANDARDTYPENAME, CREATEDBYID, TO_CHAR(CREATEDON, 'YYYY-MM-DD'), MODIFIEDBYID FROM MSTANDARDTYPE"));
        }

        [Fact]
        public void GetReturnsTheTypeOfTheId()
        {
            // REMARKS is read back through the DTO as StandardTypeRemarks.
            TestDatabase.Execute("INSERT INTO MSTANDARDTYPE (STANDARDTYPEID, STANDARDTYPECODE, STANDARDTYPENAME, REMARKS) VALUES (3, 'CHEM', 'Chemical', 'lab')");

            string json = (string)Program.Run("StandardTypeBLL", "GetStandardType", new[] { "3" }, TestDatabase.Login());

            StandardTypeDTO type = JsonConvert.DeserializeObject<StandardTypeDTO>(json);
            Assert.Equal("3 CHEM Chemical lab", type.StandardTypeId + " " + type.StandardTypeCode + " " + type.StandardTypeName + " " + type.StandardTypeRemarks);
        }

        [Fact]
        public void DeleteRemovesOnlyTheTypeOfTheId()
        {
            // There are two rows, so the check can show that the delete takes id 1 and leaves id
            // 2.
            TestDatabase.Execute("INSERT INTO MSTANDARDTYPE (STANDARDTYPEID, STANDARDTYPECODE) VALUES (1, 'DIM'), (2, 'CHEM')");

            Program.Run("StandardTypeBLL", "DeleteStandardType", new[] { "1" }, TestDatabase.Login());

            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT STANDARDTYPEID FROM MSTANDARDTYPE"));
        }

        [Fact]
        public void SelectListTakesThePageOfTheTypesOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MSTANDARDTYPE (STANDARDTYPEID, STANDARDTYPECODE, STANDARDTYPENAME) VALUES (1, 'DIM', 'Dimension'), (2, 'CHEM', 'Chemical'), (3, 'MECH', 'Mechanical')");
            // The criterion Id GreaterThan 1 matches types 2 and 3 of the three.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Id\",\"FieldValue\":1,\"OperationType\":\"GreaterThan\"}]}]}";

            // The arguments 0 and 1 together with the criteria ask for one page; of the two
            // matches only one comes back.
            string json = (string)Program.Run("StandardTypeBLL", "GetSelectListStandardType", new[] { "0", "1", criteria }, TestDatabase.Login());

            List<StandardTypePickListDTO> types = JsonConvert.DeserializeObject<List<StandardTypePickListDTO>>(json);
            Assert.Single(types);
            // Both CHEM and MECH are accepted, because the order of the two matching rows on the
            // page is not fixed.
            Assert.Contains(types[0].Code, new[] { "CHEM", "MECH" });
        }
    }
}
