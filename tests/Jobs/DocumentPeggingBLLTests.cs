/*
 * Checks inserting, listing and deleting document pegging rows. Each row ties a source document
 * line to a line of a generated document, with a pegged quantity. The constructor empties
 * TDOCUMENTPEGGING before each test, and every job runs through Program.Run with the test login.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.DocumentPegging;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class DocumentPeggingBLLTests
    {
        public DocumentPeggingBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TDOCUMENTPEGGING");
        }

        [Fact]
        public void SaveInsertsThePeggingRow()
        {
            // The source document number contains an apostrophe, so the test also shows that such
            // text is stored unchanged.
            string json = "{\"OUId\":1,\"GeneratedObjectHeaderId\":70,\"GeneratedObjectId\":71,\"GeneratedDocumentNumber\":\"PO/1\",\"GeneratedDocumentDate\":\"2024-03-05\","
                + "\"PeggedQuantity\":12.5,\"SourceObjectHeaderId\":40,\"SourceObjectId\":41,\"SourceDocumentNumber\":\"IND/O'Neil\",\"SourceDocumentDate\":\"2024-03-01\"}";

            string message = (string)Program.Run("DocumentPeggingBLL", "SaveDocumentPeggingInsert", new[] { json }, TestDatabase.Login());

            Assert.Equal("Document Saved.", message);
            // As the expected text shows, the quantity 12.5 reads back with six decimals as
            // 12.500000. TO_CHAR formats the stored date in the same form the JSON used.
            Assert.Equal(new[] { "70 71 PO/1 2024-03-05 12.500000 40 41 IND/O'Neil" }, TestDatabase.Rows(
                "SELECT GENERATEDOBJECTHEADERID, GENERATEDOBJECTID, GENERATEDDOCUMENTNUMBER, TO_CHAR(GENERATEDDOCUMENTDATE, 'YYYY-MM-DD'), PEGGEDQUANTITY, SOURCEOBJECTHEADERID, SOURCEOBJECTID, SOURCEDOCUMENTNUMBER FROM TDOCUMENTPEGGING"));
        }

        [Fact]
        public void ListHoldsTheRowsPeggedFromOrToTheGivenDocumentLine()
        {
            TestDatabase.Execute("INSERT INTO TDOCUMENTPEGGING (DOCUMENTPEGGINGID, SOURCEOBJECTHEADERTYPEID, SOURCEOBJECTHEADERID, SOURCEOBJECTID, GENERATEDOBJECTHEADERTYPEID, GENERATEDOBJECTHEADERID, GENERATEDOBJECTID, SOURCEDOCUMENTNUMBER, GENERATEDDOCUMENTNUMBER, PEGGEDQUANTITY) VALUES "
                + "(1, 5, 40, 41, 6, 70, 71, 'IND/1', 'PO/1', 10), (2, 6, 70, 71, 7, 90, 91, 'PO/1', 'GRN/1', 4), (3, 5, 40, 42, 6, 70, 72, 'IND/1', 'PO/2', 3)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":["
                + "{\"FieldName\":\"SourceObjectHeaderTypeId\",\"FieldValue\":\"6\"},{\"FieldName\":\"SourceObjectHeaderId\",\"FieldValue\":\"70\"},{\"FieldName\":\"SourceObjectId\",\"FieldValue\":\"71\"},"
                + "{\"FieldName\":\"GeneratedObjectHeaderTypeId\",\"FieldValue\":\"6\"},{\"FieldName\":\"GeneratedObjectHeaderId\",\"FieldValue\":\"70\"},{\"FieldName\":\"GeneratedObjectId\",\"FieldValue\":\"71\"}]}]}";

            // The criteria repeat the same type, header and line ids for both the source side and
            // the generated side. Only rows 1 and 2 come back, so a row matches when either side
            // equals that line.
            string json = (string)Program.Run("DocumentPeggingBLL", "GetDocumentPegging", new[] { "0", "0", criteria }, TestDatabase.Login());

            List<DocumentPeggingDTO> rows = JsonConvert.DeserializeObject<List<DocumentPeggingDTO>>(json);
            // The cast to double prints the quantities as 10 and 4, whatever decimal scale the
            // deserialized value carries.
            Assert.Equal(new[] { "1 IND/1 PO/1 10", "2 PO/1 GRN/1 4" }, rows.OrderBy(r => r.DocumentPeggingId).Select(r => r.DocumentPeggingId + " " + r.SourceDocumentNumber + " " + r.GeneratedDocumentNumber + " " + (double)r.PeggedQuantity));
        }

        [Fact]
        public void DeleteRemovesOnlyTheGivenRow()
        {
            TestDatabase.Execute("INSERT INTO TDOCUMENTPEGGING (DOCUMENTPEGGINGID, SOURCEOBJECTID) VALUES (1, 41), (2, 42)");

            string message = (string)Program.Run("DocumentPeggingBLL", "DeleteDocumentPeggingId", new[] { "1" }, TestDatabase.Login());

            // The delete message has no trailing period, unlike the save message "Document
            // Saved.".
            Assert.Equal("Document Deleted", message);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT DOCUMENTPEGGINGID FROM TDOCUMENTPEGGING"));
        }
    }
}
