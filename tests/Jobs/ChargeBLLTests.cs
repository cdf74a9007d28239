using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Charge;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class ChargeBLLTests
    {
        /// <summary>
        /// Must run before InsertCharges. It clears detail lines, then charges, then elements, and
        /// replaces only the formula and add-on rows with the fixture ids, leaving other rows in
        /// place.
        /// </summary>
        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM MCHARGEDETAIL");
            TestDatabase.Execute("DELETE FROM MCHARGE");
            TestDatabase.Execute("DELETE FROM MCHARGEELEMENT");
            TestDatabase.Execute("DELETE FROM MFORMULA WHERE FORMULAID IN (561, 562)");
            TestDatabase.Execute("DELETE FROM MADDONFIELDS WHERE ADDONFIELDID = 571");
            TestDatabase.Execute("DELETE FROM MADDONFIELD WHERE ADDONFIELDID = 571");
            // Element FRT takes its input from add-on field 571, while INS has -1 there, so only
            // FRT has an input field name to show.
            TestDatabase.Execute("INSERT INTO MCHARGEELEMENT (CHARGEELEMENTID, CHARGEELEMENTCODE, CHARGEELEMENTNAME, INPUTDATAFIELDID) VALUES (551, 'FRT', 'Freight', 571), (552, 'INS', 'Insurance', -1)");
            TestDatabase.Execute("INSERT INTO MFORMULA (FORMULAID, FORMULACODE, FORMULANAME, EXPRESSION) VALUES (561, 'PCT', 'Percent', '[BASE]*[INPUT]/100'), (562, 'AMT', 'Amount', '[INPUT]')");
            TestDatabase.Execute("INSERT INTO MADDONFIELDS (ADDONFIELDID, FIELDNAME) VALUES (571, 'FREIGHTRATE')");
            // The same add-on field goes into both MADDONFIELDS and MADDONFIELD, so 571 resolves
            // to FREIGHTRATE in either table.
            TestDatabase.Execute("INSERT INTO MADDONFIELD (ADDONFIELDID, FIELDNAME) VALUES (571, 'FREIGHTRATE')");
        }

        private static void InsertCharges()
        {
            TestDatabase.Execute("INSERT INTO MCHARGE (CHARGEID, CHARGECODE, CHARGENAME) VALUES (501, 'PUR', 'Purchase charges'), (502, 'SAL', 'Sales charges')");
            TestDatabase.Execute("INSERT INTO MCHARGEDETAIL (CHARGEDETAILID, CHARGEID, SLNO, CHARGEELEMENTID, FORMULAID, OPERATIONTYPE, INPUTDATAFIELDTYPE, INPUTDATAFIELDID) VALUES "
                + "(511, 501, 2, 552, 562, -1, 'AddOn', 571), (512, 501, 1, 551, 561, 1, 'Formula', 561), (513, 502, 1, 551, 561, 1, 'Formula', 561)");
        }

        [Fact]
        public void SaveStoresANewChargeWithItsLinesNumberedInOrder()
        {
            SetUp();
            // Neither line sends a ChargeDetailSlNo; the save must number them 1 and 2 in array
            // order, as the query ordered by SLNO expects.
            string charge = "{\"ChargeId\":0,\"ChargeCode\":\"PUR\",\"ChargeName\":\"Purchase charges\",\"ChargeDetailArray\":["
                + "{\"ChargeDetailId\":0,\"ChargeElementId\":551,\"FormulaId\":561,\"ChargeDetailOperationType\":1,\"ChargeDetailInputDataFieldType\":\"Formula\",\"InputDataFieldId\":561},"
                + "{\"ChargeDetailId\":0,\"ChargeElementId\":552,\"FormulaId\":562,\"ChargeDetailOperationType\":-1,\"ChargeDetailInputDataFieldType\":\"AddOn\",\"InputDataFieldId\":571}]}";

            int id = (int)Program.Run("ChargeBLL", "Save", new[] { charge }, TestDatabase.Login());

            // SetUp left MCHARGE empty, so this one row is the new charge, under the id Save
            // returned and with CREATEDBYID 1.
            Assert.Equal(new[] { id + " PUR Purchase charges 1" }, TestDatabase.Rows("SELECT CHARGEID, CHARGECODE, CHARGENAME, CREATEDBYID FROM MCHARGE"));
            Assert.Equal(new[] { id + " 1 551 561 1 Formula", id + " 2 552 562 -1 AddOn" }, TestDatabase.Rows("SELECT CHARGEID, SLNO, CHARGEELEMENTID, FORMULAID, OPERATIONTYPE, INPUTDATAFIELDTYPE FROM MCHARGEDETAIL ORDER BY SLNO"));
        }

        [Fact]
        public void SaveOfAnExistingChargeKeepsItsLinesInTheOrderSentAndAddsTheNewOne()
        {
            SetUp();
            InsertCharges();
            // The sent order swaps the stored lines: 511 becomes serial 1 and 512 becomes serial
            // 2. A third line with ChargeDetailId 0 is added as serial 3.
            string charge = "{\"ChargeId\":501,\"ChargeCode\":\"PUR\",\"ChargeName\":\"Purchase charges\",\"ChargeDetailArray\":["
                + "{\"ChargeDetailId\":511,\"ChargeId\":501,\"ChargeDetailSlNo\":1,\"ChargeElementId\":552,\"FormulaId\":562,\"ChargeDetailOperationType\":-1,\"ChargeDetailInputDataFieldType\":\"AddOn\",\"InputDataFieldId\":571},"
                + "{\"ChargeDetailId\":512,\"ChargeId\":501,\"ChargeDetailSlNo\":2,\"ChargeElementId\":551,\"FormulaId\":561,\"ChargeDetailOperationType\":1,\"ChargeDetailInputDataFieldType\":\"Formula\",\"InputDataFieldId\":561},"
                + "{\"ChargeDetailId\":0,\"ChargeId\":501,\"ChargeDetailSlNo\":3,\"ChargeElementId\":551,\"FormulaId\":562,\"ChargeDetailOperationType\":1,\"ChargeDetailInputDataFieldType\":\"Formula\",\"InputDataFieldId\":562}]}";

            Assert.Equal(501, (int)Program.Run("ChargeBLL", "Save", new[] { charge }, TestDatabase.Login()));

            // The CASE prints a detail id only for 511 and 512, whose ids are known; the save
            // assigns the new line's id, so that row shows just its element, giving 3 551.
            Assert.Equal(new[] { "1 511 552", "2 512 551", "3 551" }, TestDatabase.Rows("SELECT SLNO, CASE WHEN CHARGEDETAILID IN (511, 512) THEN CHARGEDETAILID || ' ' ELSE '' END || CHARGEELEMENTID FROM MCHARGEDETAIL WHERE CHARGEID = 501 ORDER BY SLNO"));
        }

        [Fact]
        public void GetChargesGivesTheChargeWithItsLinesInOrderAndTheirInputFieldNames()
        {
            SetUp();
            InsertCharges();

            ChargeDTO charge = JsonConvert.DeserializeObject<ChargeDTO>((string)Program.Run("ChargeBLL", "GetCharges", new[] { "501" }, TestDatabase.Login()));

            Assert.Equal("PUR Purchase charges", charge.ChargeCode + " " + charge.ChargeName);
            Assert.Equal(new[] { "1 FRT 1 Percent", "2 INS -1 FREIGHTRATE" }, charge.ChargeDetailArray.Select(d => d.ChargeDetailSlNo + " " + d.ChargeElementCode + " " + d.ChargeDetailOperationType + " " + d.InputDataFieldFieldName));
            // The first line also carries the expression of its formula 561.
            Assert.Equal("[BASE]*[INPUT]/100", charge.ChargeDetailArray[0].AddonFormulaExpression);
        }

        [Fact]
        public void DeleteRemovesTheChargeWithItsLinesAndLeavesTheOthers()
        {
            SetUp();
            InsertCharges();

            Assert.True((bool)Program.Run("ChargeBLL", "Delete", new[] { "501" }, TestDatabase.Login()));

            Assert.Equal(new[] { "502" }, TestDatabase.Rows("SELECT CHARGEID FROM MCHARGE"));
            Assert.Equal(new[] { "513" }, TestDatabase.Rows("SELECT CHARGEDETAILID FROM MCHARGEDETAIL"));
        }

        [Fact]
        public void DeleteChargeDetailRemovesOnlyThatLine()
        {
            SetUp();
            InsertCharges();

            Assert.True((bool)Program.Run("ChargeBLL", "DeleteChargeDetail", new[] { "511" }, TestDatabase.Login()));

            Assert.Equal(new[] { "512", "513" }, TestDatabase.Rows("SELECT CHARGEDETAILID FROM MCHARGEDETAIL ORDER BY 1"));
        }

        [Fact]
        public void GetSelectListChargeGivesTheChargesThatMatch()
        {
            SetUp();
            InsertCharges();
            // An EqualTo filter on Code matches SAL alone, so only charge 502 comes back.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"SAL\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("ChargeBLL", "GetSelectListCharge", new[] { criteria }, TestDatabase.Login());

            Assert.Equal(new[] { "502 SAL Sales charges" }, JsonConvert.DeserializeObject<List<ChargePicklistDTO>>(json).Select(c => c.Id + " " + c.Code + " " + c.Name));
        }

        [Fact]
        public void GetSelectListChargeElementGivesTheElementsThatMatch()
        {
            SetUp();
            // A Like filter on Name with sur matches Insurance but not Freight.
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Name\",\"FieldValue\":\"sur\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("ChargeBLL", "GetSelectListChargeElement", new[] { criteria }, TestDatabase.Login());

            // The codes are matched with their quotes in the raw JSON, so only whole string values
            // count.
            Assert.Contains("\"INS\"", json);
            Assert.DoesNotContain("\"FRT\"", json);
        }

        [Fact]
        public void GetGivesTheChargeElementWithItsInputFieldName()
        {
            SetUp();

            ChargeElementDTO element = JsonConvert.DeserializeObject<ChargeElementDTO>((string)Program.Run("ChargeBLL", "Get", new[] { "551" }, TestDatabase.Login()));

            // InputDataFieldId 571 of element 551 is resolved to the add-on field name
            // FREIGHTRATE.
            Assert.Equal("FRT Freight 571 FREIGHTRATE", element.ChargeElementCode + " " + element.ChargeElementName + " " + element.InputDataFieldId + " " + element.InputDataFieldFieldName);
        }
    }
}
