/*
 * Covers saving, deleting, listing and reading job cards. xUnit builds a new instance for every
 * test, so the constructor runs before each one. It empties the card tables from materials up to
 * cards, then reinstalls transaction type 1501, which every seeded or saved card points at. The
 * save test posts a card with two process lines and no details. The delete, list and read tests
 * seed rows directly, call the business class through Program.Run and compare the tables or the
 * returned JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.JobCard;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class JobCardBLLTests
    {
        public JobCardBLLTests()
        {
            // Materials hang off detail lines, and details and processes hang off cards, so child
            // tables are emptied before the ones they point at.
            TestDatabase.Execute("DELETE FROM TJOBCARDMATERIAL");
            TestDatabase.Execute("DELETE FROM TJOBCARDPROCESS");
            TestDatabase.Execute("DELETE FROM TJOBCARDDETAIL");
            TestDatabase.Execute("DELETE FROM TJOBCARD");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1501");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1501, 'JC', 1, -1, -1)");
        }

        [Fact]
        public void SaveOfANewCardStoresItWithItsProcesses()
        {
            // User 1 must exist because the saved card is expected to record 1 in CREATEDBYID. ON
            // CONFLICT DO NOTHING lets the insert run even when the row is already there.
            TestDatabase.Execute("INSERT INTO MUSER (USERID, USERCODE, USERNAME) VALUES (1, 'admin', 'Administrator') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("UPDATE MBIZTRANSACTIONTYPE SET NOGENERATIONTYPE = 1 WHERE BIZTRANSACTIONTYPEID = 1501");
            string card = "{\"JobCardId\":0,\"BizTransactionTypeId\":1501,\"BizTransactionTypeBIZTransactionTypeClassId\":1,\"OUId\":1,\"JobCardJobCardNumber\":\"JC-9\","
                + "\"JobCardJobCardDate\":\"2026-05-01T00:00:00\",\"JobCardLotType\":0,\"StoreId\":-1,\"ToStoreId\":-1,\"JobCardRemarks\":\"Cut and stitch\","
                + "\"JobCardProcessArray\":[{\"JobCardProcessId\":0,\"JobCardProcessSlNo\":1,\"ProcessId\":31,\"ProcessTypeId\":-1,\"JobCardProcessRate\":4.5,\"WorkCenterId\":-1,\"MachineId\":-1},"
                + "{\"JobCardProcessId\":0,\"JobCardProcessSlNo\":2,\"ProcessId\":32,\"ProcessTypeId\":-1,\"JobCardProcessRate\":2,\"WorkCenterId\":-1,\"MachineId\":-1}],"
                + "\"JobCardDetailArray\":[]}";

            // JobCardId 0 makes the call insert the card and its process lines and return the card
            // id.
            int id = (int)Program.Run("JobCardBLL", "Save", new[] { card }, TestDatabase.Login());

            Assert.Equal(new[] { id + " JC-9 1501 Cut and stitch 1" }, TestDatabase.Rows("SELECT JOBCARDID, JOBCARDNUMBER, BIZTRANSACTIONTYPEID, REMARKS, CREATEDBYID FROM TJOBCARD"));
            // Process lines come back in serial order with their rates as stored, so 4.5 stays 4.5
            // and 2 prints as 2.
            Assert.Equal(new[] { id + " 1 31 4.5", id + " 2 32 2" }, TestDatabase.Rows("SELECT JOBCARDID, SLNO, PROCESSID, RATE FROM TJOBCARDPROCESS ORDER BY SLNO"));
        }

        [Fact]
        public void DeleteRemovesOnlyTheCardWithItsLines()
        {
            TestDatabase.Execute("INSERT INTO TJOBCARD (JOBCARDID, BIZTRANSACTIONTYPEID, JOBCARDNUMBER) VALUES (1, 1501, 'JC-1'), (2, 1501, 'JC-2')");
            TestDatabase.Execute("INSERT INTO TJOBCARDDETAIL (JOBCARDDETAILID, JOBCARDID, SLNO) VALUES (11, 1, 1), (21, 2, 1)");
            // Materials refer to a detail line, not to the card. Removing card 1 must therefore
            // reach material 111 through detail 11, while 211 under card 2 stays.
            TestDatabase.Execute("INSERT INTO TJOBCARDMATERIAL (JOBCARDMATERIALID, JOBCARDDETAILID, SLNO, QUANTITY) VALUES (111, 11, 1, 5), (211, 21, 1, 6)");
            TestDatabase.Execute("INSERT INTO TJOBCARDPROCESS (JOBCARDPROCESSID, JOBCARDID, SLNO) VALUES (12, 1, 1), (22, 2, 1)");

            bool deleted = (bool)Program.Run("JobCardBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            Assert.Equal(new[] { "2" }, TestDatabase.Rows("SELECT JOBCARDID FROM TJOBCARD"));
            Assert.Equal(new[] { "21" }, TestDatabase.Rows("SELECT JOBCARDDETAILID FROM TJOBCARDDETAIL"));
            Assert.Equal(new[] { "211" }, TestDatabase.Rows("SELECT JOBCARDMATERIALID FROM TJOBCARDMATERIAL"));
            Assert.Equal(new[] { "22" }, TestDatabase.Rows("SELECT JOBCARDPROCESSID FROM TJOBCARDPROCESS"));
        }

        [Fact]
        public void SelectListHoldsTheMatchingCardsWithDetailsOnceInNumberOrder()
        {
            // JC-A1 has the higher id but the lower number, so the expected order shows sorting by
            // number rather than by id.
            TestDatabase.Execute("INSERT INTO TJOBCARD (JOBCARDID, BIZTRANSACTIONTYPEID, JOBCARDNUMBER, REFERENCENUMBER) VALUES "
                + "(1, 1501, 'JC-A2', 'R1'), (2, 1501, 'JC-A1', 'R2'), (3, 1501, 'JC-A3', 'R3'), (4, 1501, 'JC-B1', 'R4')");
            // Card 1 has two details, card 2 one, card 3 none and card 4 one. The result therefore
            // checks both that each card appears once and that card 3 is left out.
            TestDatabase.Execute("INSERT INTO TJOBCARDDETAIL (JOBCARDDETAILID, JOBCARDID, SLNO) VALUES (11, 1, 1), (12, 1, 2), (21, 2, 1), (41, 4, 1)");
            // Like with JC-A matches JC-A1, JC-A2 and JC-A3 but not JC-B1.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"JobCardNumber\",\"FieldValue\":\"JC-A\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("JobCardBLL", "GetSelectListJobCard", new[] { criteria }, TestDatabase.Login());

            List<JobCardPicklistDTO> cards = JsonConvert.DeserializeObject<List<JobCardPicklistDTO>>(json);
            Assert.Equal(new[] { "2 JC-A1 R2", "1 JC-A2 R1" },
                cards.Select(c => c.JobCardPicklistId + " " + c.JobCardPicklistJobCardNumber + " " + c.JobCardPicklistReferenceNumber));
        }

        [Fact]
        public void GetReadsTheCardBack()
        {
            TestDatabase.Execute("INSERT INTO TJOBCARD (JOBCARDID, BIZTRANSACTIONTYPEID, JOBCARDNUMBER, REMARKS) VALUES "
                + "(1, 1501, 'JC-A1', 'Cut and bend'), (2, 1501, 'JC-A2', 'Other')");

            string json = (string)Program.Run("JobCardBLL", "GetJobCard", new[] { "1" }, TestDatabase.Login());

            JobCardDTO card = JsonConvert.DeserializeObject<JobCardDTO>(json);
            Assert.Equal("1 1501 JC-A1 Cut and bend", card.JobCardId + " " + card.BizTransactionTypeId + " " + card.JobCardJobCardNumber + " " + card.JobCardRemarks);
        }
    }
}
