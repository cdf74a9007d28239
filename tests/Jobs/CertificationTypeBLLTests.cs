/*
 * Exercises CertificationTypeBLL through Program.Run, which takes the class and method names as
 * strings, the arguments and a login from TestDatabase. Each test writes rows with plain SQL and
 * runs one operation. It then checks either the table contents or the returned JSON, deserialized
 * into the DTO types.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.CertificationType;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class CertificationTypeBLLTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this empties MCERTIFICATIONTYPE before
        /// each one and no test sees another test's rows.
        /// </summary>
        public CertificationTypeBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MCERTIFICATIONTYPE");
        }

        [Fact]
        public void SaveInsertsANewTypeUnderANumberOfItsOwn()
        {
            // CertificationTypeId 0 marks a new record; the save must assign an id of its own,
            // which the query below checks only as greater than zero.
            string json = "{\"CertificationTypeId\":0,\"CertificationTypeCode\":\"ISO\",\"CertificationTypeName\":\"ISO 9001\",\"CertificationTypeRemarks\":\"yearly\",\"CertificationTypeIsValidity\":1}";

            string result = (string)Program.Run("CertificationTypeBLL", "SaveCertificationType", new[] { json }, TestDatabase.Login());

            Assert.Equal("Details saved successfully", result);
            // Each expected row reads as its columns joined by spaces, so the stored row must
            // carry the name, the remarks, ISVALIDITY 1 and CREATEDBYID 1.
            Assert.Equal(new[] { "ISO 9001 yearly 1 1" }, TestDatabase.Rows("SELECT CERTIFICATIONTYPENAME, REMARKS, ISVALIDITY, CREATEDBYID FROM MCERTIFICATIONTYPE WHERE CERTIFICATIONTYPECODE = 'ISO' AND CERTIFICATIONTYPEID > 0"));
        }

        [Fact]
        public void GetReturnsTheTypeOfTheId()
        {
            TestDatabase.Execute("INSERT INTO MCERTIFICATIONTYPE (CERTIFICATIONTYPEID, CERTIFICATIONTYPECODE, CERTIFICATIONTYPENAME, REMARKS, ISVALIDITY) VALUES (7, 'CE', 'CE mark', 'EU', 2)");

            string json = (string)Program.Run("CertificationTypeBLL", "GetCertificationType", new[] { "7" }, TestDatabase.Login());

            CertificationTypeDTO type = JsonConvert.DeserializeObject<CertificationTypeDTO>(json);
            // REMARKS and ISVALIDITY come back as CertificationTypeRemarks and
            // CertificationTypeIsValidity, so all five columns of row 7 are compared in one
            // string.
            Assert.Equal("7 CE CE mark EU 2", type.CertificationTypeId + " " + type.CertificationTypeCode + " " + type.CertificationTypeName + " " + type.CertificationTypeRemarks + " " + type.CertificationTypeIsValidity);
        }

        [Fact]
        public void DeleteRemovesOnlyTheTypeOfTheId()
        {
            TestDatabase.Execute("INSERT INTO MCERTIFICATIONTYPE (CERTIFICATIONTYPEID, CERTIFICATIONTYPECODE) VALUES (1, 'ISO'), (2, 'CE')");

            Program.Run("CertificationTypeBLL", "DeleteCertificationType", new[] { "1" }, TestDatabase.Login());

            // The return value is ignored; only the surviving row 2 shows that the delete was
            // limited to id 1.
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT CERTIFICATIONTYPEID FROM MCERTIFICATIONTYPE"));
        }

        [Fact]
        public void SelectListHoldsOnlyTheTypesOfTheCriteria()
        {
            TestDatabase.Execute("INSERT INTO MCERTIFICATIONTYPE (CERTIFICATIONTYPEID, CERTIFICATIONTYPECODE, CERTIFICATIONTYPENAME) VALUES (1, 'ISO', 'ISO 9001'), (2, 'CE', 'CE mark'), (3, 'UL', 'UL listed')");
            // Criteria are sections of attribute filters. An In filter takes a comma-separated
            // list, so ISO,UL keeps types 1 and 3 and drops CE.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"ISO,UL\",\"OperationType\":\"In\"}]}]}";

            string json = (string)Program.Run("CertificationTypeBLL", "GetSelectListCertificationType", new[] { "-1", "-1", criteria }, TestDatabase.Login());

            List<CertificationTypePickListDTO> types = JsonConvert.DeserializeObject<List<CertificationTypePickListDTO>>(json);
            // Sorting by Id keeps the check independent of the order the list comes back in.
            Assert.Equal(new[] { "1 ISO ISO 9001", "3 UL UL listed" }, types.OrderBy(t => t.Id).Select(t => t.Id + " " + t.Code + " " + t.Name));
        }
    }
}
