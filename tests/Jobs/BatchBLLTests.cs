/*
 * Checks BatchBLL's batch picklist through Program.Run. After MBATCH is replaced by two batches, a
 * NotEqualTo criterion on Number must drop B-001 and return only B-002 with its id and date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Batch;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class BatchBLLTests
    {
        [Fact]
        public void SelectListHoldsOnlyTheBatchesOfTheGivenNumberWithTheirDate()
        {
            TestDatabase.Execute("DELETE FROM MBATCH");
            TestDatabase.Execute("INSERT INTO MBATCH (BATCHID, BATCHNUMBER, BATCHDATE) VALUES (1, 'B-001', '2024-03-01'), (2, 'B-002', '2024-03-05')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Number\",\"FieldValue\":\"B-001\",\"OperationType\":\"NotEqualTo\"}]}]}";

            string json = (string)Program.Run("BatchBLL", "GetSelectListBatch", new[] { criteria }, TestDatabase.Login());

            List<BatchPicklistDTO> batches = JsonConvert.DeserializeObject<List<BatchPicklistDTO>>(json);
            // The date is formatted as yyyy-MM-dd so that any time part of Date does not affect
            // the comparison.
            Assert.Equal(new[] { "2 B-002 2024-03-05" }, batches.Select(b => b.Id + " " + b.Number + " " + b.Date.ToString("yyyy-MM-dd")));
        }
    }
}
