/*
 * Exercises the posting-position business layer through Program.Run, which takes a class name, a
 * method name, string arguments and a login, and returns the method's result as an object. Each
 * test that needs data first calls SetUp. SetUp empties the posting table, removes the fixed-id
 * party, employee, type and sale-order rows, and writes them again, so no test depends on another
 * having run. JSON results are deserialized into the DTOs and flattened into space-joined strings,
 * so one assertion checks many fields at once.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.PostingPosition;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PostingPositionBLLTests
    {
        /// <summary>
        /// Two sale-order lines of two parties, two employees, and three postings: 1 and its follow-up
        /// 2 on the first line, 3 on the second.
        /// </summary>
        private static void SetUp()
        {
            // Rows are removed children first: the whole posting table, then order details before
            // their heads, and branches before their parties. This is the reverse of the insert
            // order below.
            TestDatabase.Execute("DELETE FROM TPOSTINGPOSITION");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTID IN (1701, 1702)");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID IN (1701, 1702)");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID IN (1711, 1712)");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID IN (1711, 1712)");
            TestDatabase.Execute("DELETE FROM MEMPLOYEE WHERE EMPLOYEEID IN (1721, 1722)");
            TestDatabase.Execute("DELETE FROM MGCM WHERE GCMID IN (1731, 1732)");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1711, 'P1', 'Harbour Works'), (1712, 'P2', 'Dry Dock')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID) VALUES (1711, 'P1-S', 'Site A', 1711), (1712, 'P2-S', 'Site B', 1712)");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID, EMPLOYEECODE, EMPLOYEENAME) VALUES (1721, 'E1', 'Welder'), (1722, 'E2', 'Fitter')");
            TestDatabase.Execute("INSERT INTO MGCM (GCMID, GCMCODE, GCMNAME) VALUES (1731, 'NEW', 'New posting'), (1732, 'EXT', 'Extension')");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, PARTYID, PARTYBRANCHID, REFERENCENUMBER) VALUES (1701, 1711, 1711, 'SO-A'), (1702, 1712, 1712, 'SO-B')");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID) VALUES (1701, 1701), (1702, 1702)");
            // PREVIOUSPOSTINGPOSITIONID -1 marks a posting with no predecessor, and 1752 points at
            // 1751, which gives the Get test a chain to follow. 1753 belongs to the other employee
            // and the other order, so the employee filter must leave it out.
            TestDatabase.Execute("INSERT INTO TPOSTINGPOSITION (POSTINGPOSITIONID, POSTINGNUMBER, POSTINGDATE, FROMDATE, TODATE, MMDETAILID, EMPLOYEEID, PARTYID, PARTYBRANCHID, POSTINGTYPEID, PREVIOUSPOSTINGPOSITIONID) VALUES "
                + "(1751, 'PP/1', '2026-05-01', '2026-05-01', '2026-05-31', 1701, 1721, 1711, 1711, 1731, -1), "
                + "(1752, 'PP/2', '2026-06-01', '2026-06-01', '2026-06-30', 1701, 1721, 1711, 1711, 1732, 1751), "
                + "(1753, 'PP/3', '2026-05-05', '2026-05-05', '2026-05-20', 1702, 1722, 1712, 1712, 1731, -1)");
        }

        [Fact]
        public void GetGivesThePostingWithTheNumberAndDateOfItsPreviousPosting()
        {
            SetUp();

            string json = (string)Program.Run("PostingPositionBLL", "Get", new[] { "1752" }, TestDatabase.Login());

            PostingPositionDTO posting = JsonConvert.DeserializeObject<PostingPositionDTO>(json);
            // Row 1752 does not hold the previous posting's number and date. They must be read
            // from row 1751 through PREVIOUSPOSTINGPOSITIONID, together with 1751's own id.
            Assert.Equal("PP/2 E1 Harbour Works Extension 1751 PP/1 2026-05-01", posting.PostingPositionPostingNumber + " " + posting.EmployeeCode + " " + posting.PartyName + " " + posting.PostingTypeName + " "
                + posting.PreviousPostingPositionId + " " + posting.PreviousPostingPositionPostingNumber + " " + posting.PreviousPostingPositionPostingDate.ToString("yyyy-MM-dd"));
        }

        [Fact]
        public void GetSelectListGivesThePostingsOfTheEmployeeWithTheirDocumentsParty()
        {
            SetUp();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"EmployeeId\",\"FieldValue\":\"1721\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PostingPositionBLL", "GetSelectList", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<PostingPositionSelectlistDTO> postings = JsonConvert.DeserializeObject<List<PostingPositionSelectlistDTO>>(json);
            // The sequence is compared in order, so 1752 must come before 1751; it has both the
            // later posting date and the higher id. The reference SO-A exists only on the order
            // head, reached through MMDETAILID 1701. Posting 1753 of employee 1722 must be absent.
            Assert.Equal(new[] { "1752 PP/2 Welder Harbour Works Site A SO-A Extension", "1751 PP/1 Welder Harbour Works Site A SO-A New posting" },
                postings.Select(p => p.PostingId + " " + p.PostingNumber + " " + p.EmployeeName + " " + p.PartyName + " " + p.PartyBranchName + " " + p.ReferenceNumber + " " + p.PostingTypeName));
        }

        [Fact]
        public void GetSelectListOfPreviousPostingsAsksForTheEmployee()
        {
            SetUp();
            // IsPreviousPosting 0 is sent without any EmployeeId, which is the case the method
            // refuses.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"IsPreviousPosting\",\"FieldValue\":\"0\",\"OperationType\":\"EqualTo\"}]}]}";

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PostingPositionBLL", "GetSelectList", new[] { "0", "10", criteria }, TestDatabase.Login()));

            // The message may arrive wrapped by the invocation or bare, so the inner exception is
            // read when there is one.
            Assert.Contains("Employee To be Selected", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void SaveOfANewExtensionWithoutItsPreviousPostingReportsThatItMustHaveOne()
        {
            // This is a new posting (id 0) of type 1732, the type SetUp names Extension. Its
            // previous id is -1, which means no predecessor.
            string json = "{\"PostingPositionId\":0,\"PostingTypeId\":1732,\"PreviousPostingPositionId\":-1}";

            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("PostingPositionBLL", "Save", new[] { json }, TestDatabase.Login()));

            Assert.Contains("must have previous posting", (error.InnerException ?? error).Message);
        }

        [Fact]
        public void DeleteRemovesOnlyTheNamedPosting()
        {
            SetUp();

            string message = (string)Program.Run("PostingPositionBLL", "Delete", new[] { "1753" }, TestDatabase.Login());

            // Delete answers with a fixed message string. The remaining ids show that 1751 and its
            // follow-up 1752 are untouched.
            Assert.Equal("Records Deleted..", message);
            Assert.Equal(new[] { "1751", "1752" }, TestDatabase.Rows("SELECT POSTINGPOSITIONID FROM TPOSTINGPOSITION ORDER BY 1"));
        }
    }
}
