/*
 * Tests the shift picklist search of ShiftBLL. Each test seeds MSHIFT with SQL, runs
 * GetSelectListShift through Program.Run with a criteria JSON, and compares the returned picklist
 * in the order it arrives. The class has no constructor, so each test clears the rows it depends
 * on.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Shift;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ShiftBLLTests
    {
        [Fact]
        public void SelectListHoldsTheMatchingShiftsOfTheClientAndSharedInSortOrder()
        {
            // Clears the whole table so that no leftover shift can match GEN.
            TestDatabase.Execute("DELETE FROM MSHIFT");
            // Shift 3 matches the text but belongs to tenant 77, and NGT matches neither
            // criterion. Shifts 1 and 4 share tenant -1 and differ only in SORTORDER.
            TestDatabase.Execute("INSERT INTO MSHIFT (SHIFTID, SHIFTCODE, SHIFTDESCRIPTION, SORTORDER, BASETENANTID) VALUES "
                + "(1, 'GEN', 'General', 2, -1), (2, 'NGT', 'Night', 1, -1), (3, 'GEN2', 'General other client', 1, 77), (4, 'GEN3', 'General early', 1, -1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"GEN\"},{\"FieldName\":\"Description\",\"FieldValue\":\"GEN\"}]}]}";

            string json = (string)Program.Run("ShiftBLL", "GetSelectListShift", new[] { criteria }, TestDatabase.Login());

            List<ShiftPicklistDTO> shifts = JsonConvert.DeserializeObject<List<ShiftPicklistDTO>>(json);
            // The list is not sorted here, so the expected order, 4 before 1, checks that results
            // come by SORTORDER, 1 before 2.
            Assert.Equal(new[] { "4 GEN3 General early", "1 GEN General" }, shifts.Select(s => s.Id + " " + s.Code + " " + s.Description));
        }

        /// <summary>
        /// A code criterion with no description criterion narrows the list to the shifts of that
        /// code; the missing description does not let every shift through.
        /// </summary>
        [Fact]
        public void SelectListSearchedByCodeAloneHoldsOnlyTheShiftsOfThatCode()
        {
            // Only this test's own ids are removed, so other shift rows stay in place.
            TestDatabase.Execute("DELETE FROM MSHIFT WHERE SHIFTID IN (946601, 946602)");
            TestDatabase.Execute("INSERT INTO MSHIFT (SHIFTID, SHIFTCODE, SHIFTDESCRIPTION, SORTORDER, BASETENANTID) VALUES "
                + "(946601, 'T9466DAY', 'T9466 Day', 1, -1), (946602, 'T9466NGT', 'T9466 Night', 2, -1)");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"T9466NGT\"}]}]}";

            string json = (string)Program.Run("ShiftBLL", "GetSelectListShift", new[] { criteria }, TestDatabase.Login());

            List<ShiftPicklistDTO> shifts = JsonConvert.DeserializeObject<List<ShiftPicklistDTO>>(json);
            Assert.Equal(new[] { "946602 T9466NGT T9466 Night" }, shifts.Select(s => s.Id + " " + s.Code + " " + s.Description));
        }
    }
}
