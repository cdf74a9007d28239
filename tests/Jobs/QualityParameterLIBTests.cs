/*
 * Checks QualityParameterLIB end to end. Each test rebuilds the same master rows with SetUp, then
 * calls a method by name through Program.Run with string arguments and a login. It then reads
 * TMMPARAMETER back through the Columns query, or checks the list the call returns. Saving is
 * tested both for rows tied to a production and for rows that carry their own object keys, and
 * reading is tested for filtering by object.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using TalraVia.DTO.MMHead;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class QualityParameterLIBTests
    {
        /// <summary>
        /// Gives one string per stored row, with eight fields joined by single spaces and sorted by
        /// SLNO so expected arrays follow the serial numbers. ACTUAL is cast to float8, so 2.5
        /// prints as 2.5 and a whole 3 prints as 3.
        /// </summary>
        private const string Columns = "SELECT OBJECTHEADERTYPEID || ' ' || OBJECTHEADERID || ' ' || OBJECTTYPEID || ' ' || OBJECTID || ' ' || PARAMETERID || ' ' || LOTID || ' ' || INPUTID || ' ' || ACTUAL::float8 FROM TMMPARAMETER ORDER BY SLNO";

        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM TMMPARAMETER");
            TestDatabase.Execute("DELETE FROM MENTITY");
            TestDatabase.Execute("DELETE FROM MPARAMETER");
            TestDatabase.Execute("DELETE FROM MLOV");
            // Only the TLOT and MUOM ids inserted below are removed, so a rerun does not collide
            // with its own rows and other rows stay.
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID = 1341");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1351");
            TestDatabase.Execute("INSERT INTO MENTITY (ENTITYID) VALUES (-1399999705), (-1899996101), (-1899996098)");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1351, 'MM', 'Millimetre')");
            // The parameter points at unit 1351, inserted just above, which is the only row that
            // holds MM.
            TestDatabase.Execute("INSERT INTO MPARAMETER (PARAMETERID, PARAMETERCODE, PARAMETERNAME, UOMID) VALUES (1331, 'THK', 'Thickness', 1351)");
            TestDatabase.Execute("INSERT INTO MLOV (LOVID, LOVNAME) VALUES (1361, 'Gauge')");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER) VALUES (1341, 'L-41')");
        }

        [Fact]
        public void QualitySaveSavesTheParametersOfTheProductionAgainstIt()
        {
            SetUp();
            string production = "{\"ParameterArray\":[{\"MMParameterSlNo\":1,\"ParameterId\":1331,\"LotId\":1341,\"InputId\":1361,\"MMParameterActual\":2.5}]}";

            // In the expected row, the third argument appears as both header type and object type,
            // and Id 91 of the second argument appears as both header id and object id.
            Program.Run("QualityParameterLIB", "QualitySave", new[] { production, "{\"Id\":91}", "-1399999705", "0" }, TestDatabase.Login());

            Assert.Equal(new[] { "-1399999705 91 -1399999705 91 1331 1341 1361 2.5" }, TestDatabase.Rows(Columns));
        }

        [Fact]
        public void QualityParameterSaveSavesEachParameterWithItsOwnId()
        {
            SetUp();
            string parameters = "[{\"MMParameterSlNo\":1,\"ParameterId\":1331,\"LotId\":1341,\"InputId\":1361,\"ObjectHeaderTypeId\":-1899996101,\"ObjectHeaderId\":70,\"ObjectTypeId\":-1899996098,\"ObjectId\":71,\"MMParameterActual\":3},"
                + "{\"MMParameterSlNo\":2,\"ParameterId\":1331,\"LotId\":1341,\"InputId\":1361,\"ObjectHeaderTypeId\":-1899996101,\"ObjectHeaderId\":70,\"ObjectTypeId\":-1899996098,\"ObjectId\":72,\"MMParameterActual\":4}]";

            Program.Run("QualityParameterLIB", "QualityParameterSave", new[] { parameters }, TestDatabase.Login());

            Assert.Equal(new[] { "-1899996101 70 -1899996098 71 1331 1341 1361 3", "-1899996101 70 -1899996098 72 1331 1341 1361 4" }, TestDatabase.Rows(Columns));
            // Two distinct ids for two rows show that each parameter got a key of its own; COUNT
            // gives a bigint, hence 2L.
            Assert.Equal(2L, TestDatabase.Scalar("SELECT COUNT(DISTINCT DOCUMENTPARAMETERID) FROM TMMPARAMETER"));
        }

        [Fact]
        public void GetQualityParameterListGivesOnlyTheParametersOfTheObject()
        {
            SetUp();
            TestDatabase.Execute("INSERT INTO TMMPARAMETER (DOCUMENTPARAMETERID, SLNO, LOTID, PARAMETERID, INPUTID, ACTUAL, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, BIZTRANSACTIONTYPEID) VALUES "
                + "(1, 1, 1341, 1331, 1361, 5, -1899996101, 70, -1899996098, 71, 8), (2, 2, 1341, 1331, 1361, 6, -1899996101, 70, -1899996098, 72, 8)");

            // The two seeded rows differ only in OBJECTID, 71 against 72, so getting back only row
            // 1 with actual 5 shows the object id filters the list. This call returns the list
            // itself, not JSON.
            List<MMParameterDTO> rows = (List<MMParameterDTO>)Program.Run("QualityParameterLIB", "GetQualityParameterList", new[] { "8", "-1899996101", "70", "-1899996098", "71" }, TestDatabase.Login());

            // THK, L-41, Gauge and MM match the parameter, lot, list value and unit rows of SetUp
            // for the ids 1331, 1341 and 1361 on the stored row.
            Assert.Equal(new[] { "1 THK L-41 Gauge MM 5" }, rows.Select(r => r.MMParameterId + " " + r.ParameterCode + " " + r.LotLotNumber + " " + r.InputName + " " + r.MMParameterParameterUOMCode + " " + r.MMParameterActual));
        }
    }
}
