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
            TestDatabase.Execute("DELETE FROM TJOBCARDDETAIL");
            TestDatabase.Execute("DELETE FROM TJOBCARD");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1501");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1501, 'JC', 1, -1, -1)");
        }

        [Fact]
        public void SelectListHoldsTheMatchingCardsWithDetailsOnceInNumberOrder()
        {
            TestDatabase.Execute("INSERT INTO TJOBCARD (JOBCARDID, BIZTRANSACTIONTYPEID, JOBCARDNUMBER, REFERENCENUMBER) VALUES "
                + "(1, 1501, 'JC-A2', 'R1'), (2, 1501, 'JC-A1', 'R2'), (3, 1501, 'JC-A3', 'R3'), (4, 1501, 'JC-B1', 'R4')");
            TestDatabase.Execute("INSERT INTO TJOBCARDDETAIL (JOBCARDDETAILID, JOBCARDID, SLNO) VALUES (11, 1, 1), (12, 1, 2), (21, 2, 1), (41, 4, 1)");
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
