/*
 * Checks the attribute-type business methods against the test database through Program.Run. Each
 * test empties MATTRIBUTETYPE, inserts the rows it needs, calls one method by name with string
 * arguments and a test login, then compares the returned text or JSON, or the rows left in the
 * table.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.AttributeType;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class AttributeTypeBLLTests
    {
        [Fact]
        public void SaveAttributeTypeInsertsANewAttributeType()
        {
            TestDatabase.Execute("DELETE FROM MATTRIBUTETYPE");
            // The JSON sends id 0, and the saved row is later found by an id above 0, so the
            // insert gives the row its own id.
            string attributeType = "{\"AttributeTypeId\":0,\"AttributeTypeCode\":\"SIZE\",\"AttributeTypeName\":\"Size\",\"AttributeTypeRemarks\":\"garments\"}";

            string message = (string)Program.Run("AttributeTypeBLL", "SaveAttributeType", new[] { attributeType }, TestDatabase.Login());

            Assert.Equal("Details saved successfully", message);
            // Joining the columns with COUNT(*) OVER () checks three things in one string: the
            // saved values, a CREATEDBYID of 1, and that exactly one row exists.
            object row = TestDatabase.Scalar("SELECT ATTRIBUTETYPECODE || ' ' || ATTRIBUTETYPENAME || ' ' || REMARKS || ' ' || CREATEDBYID || ' ' || COUNT(*) OVER () FROM MATTRIBUTETYPE WHERE ATTRIBUTETYPEID > 0");
            Assert.Equal("SIZE Size garments 1 1", row);
        }

        [Fact]
        public void GetAttributeTypeGivesTheAttributeTypeOfTheId()
        {
            TestDatabase.Execute("DELETE FROM MATTRIBUTETYPE");
            TestDatabase.Execute("INSERT INTO MATTRIBUTETYPE (ATTRIBUTETYPEID, ATTRIBUTETYPECODE, ATTRIBUTETYPENAME, REMARKS) VALUES (7, 'COL', 'Colour', 'shade')");

            string json = (string)Program.Run("AttributeTypeBLL", "GetAttributeType", new[] { "7" }, TestDatabase.Login());

            AttributeTypeDTO attributeType = JsonConvert.DeserializeObject<AttributeTypeDTO>(json);
            // The REMARKS column comes back in AttributeTypeRemarks, and the id is returned as
            // given.
            Assert.Equal("7 COL Colour shade", attributeType.AttributeTypeId + " " + attributeType.AttributeTypeCode + " " + attributeType.AttributeTypeName + " " + attributeType.AttributeTypeRemarks);
        }

        [Fact]
        public void DeleteAttributeTypeRemovesTheRowOfTheId()
        {
            TestDatabase.Execute("DELETE FROM MATTRIBUTETYPE");
            // Two rows are inserted, so the check shows that only the named id goes and the other
            // row stays.
            TestDatabase.Execute("INSERT INTO MATTRIBUTETYPE (ATTRIBUTETYPEID, ATTRIBUTETYPECODE) VALUES (8, 'DEL'), (9, 'KEEP')");

            Program.Run("AttributeTypeBLL", "DeleteAttributeType", new[] { "8" }, TestDatabase.Login());

            Assert.Equal("KEEP", TestDatabase.Scalar("SELECT STRING_AGG(ATTRIBUTETYPECODE, ',') FROM MATTRIBUTETYPE"));
        }

        [Fact]
        public void GetSelectListAttributeTypeGivesThePageOfTheMatchingAttributeTypes()
        {
            TestDatabase.Execute("DELETE FROM MATTRIBUTETYPE");
            TestDatabase.Execute("INSERT INTO MATTRIBUTETYPE (ATTRIBUTETYPEID, ATTRIBUTETYPECODE, ATTRIBUTETYPENAME) VALUES (1, 'A1', 'One'), (2, 'A2', 'Two'), (3, 'B3', 'Three'), (4, 'A4', 'Four')");
            // The In list matches three codes (A1, A2, A4) and never B3. The page arguments 0 and
            // 2 cut those three matches down to two rows.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"A1,A2,A4\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("AttributeTypeBLL", "GetSelectListAttributeType", new[] { "0", "2", criteria }, TestDatabase.Login());

            List<AttributeTypePickListDTO> rows = JsonConvert.DeserializeObject<List<AttributeTypePickListDTO>>(json);
            Assert.Equal(2, rows.Count);
            Assert.All(rows, r => Assert.StartsWith("A", r.Code));
        }
    }
}
