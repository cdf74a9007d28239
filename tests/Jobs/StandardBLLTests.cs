/*
 * Runs the standard operations through Program.Run, which calls a business method by class and
 * method name with string arguments and the test login, and then checks the returned text or JSON
 * together with the MSTANDARD rows left behind. Each test starts from an empty standard table and
 * a single type row, id 8, so that saved and read standards have a type to point at.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evrenia.MM.Example;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Newtonsoft.Json;
using TalraVia.DTO.Standard;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class StandardBLLTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this setup runs before every test.
        /// Standards are cleared before types, so no standard row still names a type when the types
        /// go.
        /// </summary>
        public StandardBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MSTANDARD");
            TestDatabase.Execute("DELETE FROM MSTANDARDTYPE");
            // Type 8 is the type that the save and get tests give their standards, and its name
            // Dimension is what GetStandard returns as StandardTypeName.
            TestDatabase.Execute("INSERT INTO MSTANDARDTYPE (STANDARDTYPEID, STANDARDTYPECODE, STANDARDTYPENAME) VALUES (8, 'DIM', 'Dimension')");
        }

        [Fact]
        public void SaveInsertsANewStandardUnderItsType()
        {
            // StandardId 0 makes the save insert a new row; the check below asks for a stored id
            // above zero instead of a fixed number.
            string json = "{\"StandardId\":0,\"StandardCode\":\"LEN\",\"StandardName\":\"Length\",\"StandardTypeId\":8,\"StandardNature\":\"Numeric\"}";

            string result = (string)Program.Run("StandardBLL", "SaveStandard", new[] { json }, TestDatabase.Login());

            // The save returns a fixed confirmation text rather than the new id, so the row itself
            // is read back to check it.
            Assert.Equal("Details saved successfully", result);
            Assert.Equal(new[] { "Length 8 Numeric" }, TestDatabase.Rows("SELECT STANDARDNAME, STANDARDTYPEID, NATURE FROM MSTANDARD WHERE STANDARDCODE = 'LEN' AND STANDARDID > 0"));
        }

        [Fact]
        public void GetReturnsTheStandardWithItsTypeName()
        {
            TestDatabase.Execute("INSERT INTO MSTANDARD (STANDARDID, STANDARDCODE, STANDARDNAME, STANDARDTYPEID, NATURE) VALUES (6, 'WID', 'Width', 8, 'Numeric')");

            // GetStandard takes the id as a string and returns the standard as JSON, which is then
            // deserialised into the DTO.
            string json = (string)Program.Run("StandardBLL", "GetStandard", new[] { "6" }, TestDatabase.Login());

            StandardDTO standard = JsonConvert.DeserializeObject<StandardDTO>(json);
            // The type name Dimension comes only from the MSTANDARDTYPE row with id 8, so a match
            // here shows that the standard was read together with its type.
            Assert.Equal("6 WID Width 8 Dimension Numeric", standard.StandardId + " " + standard.StandardCode + " " + standard.StandardName + " " + standard.StandardTypeId + " " + standard.StandardTypeName + " " + standard.StandardNature);
        }

        [Fact]
        public void SaveOfAStandardReadByGetKeepsItsCreator()
        {
            // The creator 7 and its creation date are set directly in the row, so the check below
            // shows that a save keeps them while MODIFIEDBYID becomes 1.
            TestDatabase.Execute("INSERT INTO MSTANDARD (STANDARDID, STANDARDCODE, STANDARDNAME, STANDARDTYPEID, CREATEDBYID, CREATEDON) VALUES (5, 'LEN', 'Length', 8, 7, '2026-01-05')");
            // The DTO read by GetStandard is sent back to the save with only its name changed.
            StandardDTO standard = JsonConvert.DeserializeObject<StandardDTO>((string)Program.Run("StandardBLL", "GetStandard", new[] { "5" }, TestDatabase.Login()));
            standard.StandardName = "Length overall";

            Program.Run("StandardBLL", "SaveStandard", new[] { JsonConvert.SerializeObject(standard) }, TestDatabase.Login());

            Assert.Equal(new[] { "Length overall 7 2026-01-05 1" }, TestDatabase.Rows("SELECT STANDARDNAME, CREATEDBYID, TO_CHAR(CREATEDON, 'YYYY-MM-DD'), MODIFIEDBYID FROM MSTANDARD"));
        }

        [Fact]
        public void DeleteOfAnUnknownIdThrowsNotFound()
        {
            TestDatabase.Execute("INSERT INTO MSTANDARD (STANDARDID, STANDARDCODE) VALUES (1, 'LEN')");

            // An exception thrown inside the called method reaches the test wrapped in
            // TargetInvocationException, so the NotFoundException is found as its InnerException.
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Program.Run("StandardBLL", "DeleteStandard", new[] { "99" }, TestDatabase.Login()));

            Assert.IsType<NotFoundException>(thrown.InnerException);
            // Row 1 is still there, so a delete of an unknown id removes nothing.
            Assert.Equal(new[] { "1" }, TestDatabase.Rows("SELECT STANDARDID FROM MSTANDARD"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheStandardsOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MSTANDARD (STANDARDID, STANDARDCODE, STANDARDNAME) VALUES (1, 'LEN', 'Length'), (2, 'WID', 'Width'), (3, 'HGT', 'Height')");
            // There is one criteria section with a single attribute, Code EqualTo WID.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"WID\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("StandardBLL", "GetSelectListStandard", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<StandardPickListDTO> standards = JsonConvert.DeserializeObject<List<StandardPickListDTO>>(json);
            // Only WID of the three rows matches, so the pick list holds exactly one entry, with
            // Id, Code and Name.
            Assert.Equal(new[] { "2 WID Width" }, standards.Select(s => s.Id + " " + s.Code + " " + s.Name));
        }
    }
}
