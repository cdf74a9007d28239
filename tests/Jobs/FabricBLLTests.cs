/*
 * Exercises the fabric business layer against a test database through Program.Run. It covers
 * saving a fabric with its construction, the refusal when the yarn setting is missing, deletion,
 * the report, the select list, and the ends and yarn weights computed for an order, warping and
 * weaving. The constructor clears the fabric tables and seeds the setting, code definition, GCM
 * row, yarn count and colour that save and the computations look up. WriteAFabric then inserts a
 * ready fabric for the read and delete tests. The expected numbers follow from these seeded rows.
 */
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class FabricBLLTests
    {
        public FabricBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MFABRICDETAIL");
            TestDatabase.Execute("DELETE FROM MFABRICCONSTRUCTION");
            TestDatabase.Execute("DELETE FROM MFABRICPROCESS");
            TestDatabase.Execute("DELETE FROM MFABRIC");
            // Save creates an item and SKUs named after the fabric, so rows left from an earlier
            // run are removed by name. Item 1461 is the one WriteAFabric inserts.
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUNAME LIKE 'Oxford weave/%'");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMNAME = 'Oxford weave' OR ITEMID = 1461");
            TestDatabase.Execute("DELETE FROM MDBLEVELSETTING");
            TestDatabase.Execute("DELETE FROM MCODEDEFINE WHERE CODEDEFINEID = 1469");
            TestDatabase.Execute("DELETE FROM MGCM WHERE GCMID = -1799999988");
            TestDatabase.Execute("DELETE FROM MCOUNT WHERE COUNTID = 1451");
            TestDatabase.Execute("DELETE FROM MCOLOR WHERE COLORID = 1452");
            // This setting row points at code definition 1469. The save test expects the new
            // item's CODECATEGORYID to be 1469 and its ITEMTYPEID to be the GCM row seeded below.
            // The refusal test deletes this row to make Save fail.
            TestDatabase.Execute("INSERT INTO MDBLEVELSETTING (YARNCALCULATIONTYPE, FABRICCODEDEFINEID) VALUES ('OVERALL', 1469)");
            TestDatabase.Execute("INSERT INTO MCODEDEFINE (CODEDEFINEID) VALUES (1469)");
            TestDatabase.Execute("INSERT INTO MGCM (GCMID, GCMCODE) VALUES (-1799999988, 'FABRIC')");
            // Count 1451 names itself as its first, second and third count. The construction tests
            // count each end once for each of these three component yarns.
            TestDatabase.Execute("INSERT INTO MCOUNT (COUNTID, COUNTCODE, COUNTNAME, FIRSTCOUNTID, SECONDCOUNTID, THIRDCOUNTID, WEIGHTPERMETER, SINGLECOUNT, LENGTHPERKG) VALUES (1451, '20S', '20s', 1451, 1451, 1451, 0.03, 20, 33)");
            TestDatabase.Execute("INSERT INTO MCOLOR (COLORID, COLORCODE, COLORNAME, FIRSTCOLORID, SECONDCOLORID, THIRDCOLORID) VALUES (1452, 'RED', 'Red', 1452, 1452, 1452)");
        }

        /// <summary>
        /// A fabric of 100 ends, 40 picks on 1.5 m, woven of 10 warp ends and 4 weft ends of a red 20s
        /// yarn, with its item.
        /// </summary>
        private static void WriteAFabric()
        {
            // The item shares ID 1461 with the fabric, and the delete test expects this item to go
            // with the fabric.
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1461, 'POPLIN', 'Poplin')");
            TestDatabase.Execute("INSERT INTO MFABRIC (FABRICID, FABRICNAME, TOTALENDS, ONTABLEPICK, ONLOOMWIDTH, WARPCONSTRUCTION, STATUS) VALUES (1461, 'Poplin', 100, 40, 1.5, '20s', 1)");
            // Type 0 is the warp row and type 1 the weft row, as the save test's WARPENDS 10 and
            // WEFTENDS 4 show.
            TestDatabase.Execute("INSERT INTO MFABRICCONSTRUCTION (FABRICCONSTRUCTIONID, FABRICID, CONSTRUCTIONTYPE, SLNO, COUNTID, COLORID, ENDS) VALUES (1462, 1461, 0, 1, 1451, 1452, 10), (1463, 1461, 1, 2, 1451, 1452, 4)");
        }

        [Fact]
        public void SaveStoresTheFabricWithItsConstructionItemAndSKUs()
        {
            string fabric = "{\"FabricId\":0,\"FabricName\":\"Oxford weave\",\"FabricTotalEnds\":100,\"FabricOnTablePick\":40,\"FabricOnLoomWidth\":1.5,\"FabricDetailArray\":[],\"FabricProcessArray\":[],\"FabricConstructionArray\":["
                + "{\"FabricConstructionConstructionType\":0,\"FabricConstructionSlNo\":1,\"CountId\":1451,\"ColorId\":1452,\"FabricConstructionEnds\":10},"
                + "{\"FabricConstructionConstructionType\":1,\"FabricConstructionSlNo\":2,\"CountId\":1451,\"ColorId\":1452,\"FabricConstructionEnds\":4}]}";

            // The save numbers its item and SKUs by auto-number: start past the rows other tests wrote.
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) SELECT 'SKU', GREATEST(MAX(SKUID), 0) FROM MSKU "
                + "UNION ALL SELECT 'ITEM', GREATEST(MAX(ITEMID), 0) FROM MITEM "
                + "ON CONFLICT (KEYNAME) DO UPDATE SET LASTNUMBER = GREATEST(MAUTONUMBER.LASTNUMBER, EXCLUDED.LASTNUMBER)");
            // The returned ID is checked as the ID of the fabric, of its item and of its SKUs
            // alike.
            int id = (int)Program.Run("FabricBLL", "Save", new[] { fabric }, TestDatabase.Login());

            // Ten repeats with 0 balance ends fit 100 total ends split into repeats of the 10 warp
            // ends.
            Assert.Equal(new[] { "Oxford weave 10 4 10 0" }, TestDatabase.Rows("SELECT FABRICNAME, WARPENDS, WEFTENDS, NOOFREPEATS, BALANCEENDS FROM MFABRIC WHERE FABRICID = $1", id));
            // TOTALCALCULATEDENDS equals each row's ends here, stored with four decimals.
            Assert.Equal(new[] { "0 1 1451 1452 10.0000", "1 2 1451 1452 4.0000" }, TestDatabase.Rows("SELECT CONSTRUCTIONTYPE, SLNO, COUNTID, COLORID, TOTALCALCULATEDENDS FROM MFABRICCONSTRUCTION WHERE FABRICID = $1 ORDER BY SLNO", id));
            Assert.Equal(new[] { "Oxford weave 1469 -1799999988" }, TestDatabase.Rows("SELECT ITEMNAME, CODECATEGORYID, ITEMTYPEID FROM MITEM WHERE ITEMID = $1", id));
            // One SKU is made for each of the suffixes None, Checked and Processed, compared here
            // sorted by name.
            Assert.Equal(new[] { "Oxford weave/Checked", "Oxford weave/None", "Oxford weave/Processed" }, TestDatabase.Rows("SELECT SKUNAME FROM MSKU WHERE ITEMID = $1 ORDER BY SKUNAME", id));
        }

        [Fact]
        public void SaveRefusesWithoutTheYarnSetting()
        {
            TestDatabase.Execute("DELETE FROM MDBLEVELSETTING");

            // Exception.ToString includes inner exceptions, so the UNIB0068 text is found even if
            // the error reaches the test wrapped by Program.Run.
            System.Exception error = Assert.ThrowsAny<System.Exception>(() => Program.Run("FabricBLL", "Save", new[] { "{\"FabricId\":0,\"FabricName\":\"Oxford weave\",\"FabricDetailArray\":[],\"FabricConstructionArray\":[],\"FabricProcessArray\":[]}" }, TestDatabase.Login()));

            Assert.Contains("UNIB0068", error.ToString());
            // PostgreSQL returns COUNT(*) as a 64-bit value, hence 0L. No fabric row may be
            // written when the setting is missing.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM MFABRIC"));
        }

        [Fact]
        public void DeleteRemovesTheFabricItsLinesAndItsItem()
        {
            WriteAFabric();

            bool deleted = (bool)Program.Run("FabricBLL", "Delete", new[] { "1461" }, TestDatabase.Login());

            Assert.True(deleted);
            // The three counts are summed, so a single zero proves that the fabric, its
            // construction rows and item 1461 are all gone.
            Assert.Equal(0L, TestDatabase.Scalar("SELECT (SELECT COUNT(*) FROM MFABRIC) + (SELECT COUNT(*) FROM MFABRICCONSTRUCTION) + (SELECT COUNT(*) FROM MITEM WHERE ITEMID = 1461)"));
        }

        [Fact]
        public void GetFabricReportGivesTheFabricWithItsConstruction()
        {
            WriteAFabric();

            string json = (string)Program.Run("FabricBLL", "GetFabricReport", new[] { "1461" }, TestDatabase.Login());

            // Assert.Single fails on an empty array or on more than one fabric.
            JObject fabric = (JObject)Assert.Single(JArray.Parse(json));
            Assert.Equal("Poplin 100", fabric["FabricName"] + " " + fabric["FabricTotalEnds"]);
            // Count and colour IDs come back resolved to names. Ends are read as double so that 10
            // and 10.0 compare alike.
            Assert.Equal(new[] { "20s Red 10", "20s Red 4" }, fabric["FabricConstructionArray"].Select(c => c["CountName"] + " " + c["ColorName"] + " " + (double)c["FabricConstructionEnds"]));
        }

        [Fact]
        public void GetSelectListFabricGivesTheFabrics()
        {
            WriteAFabric();

            // An empty attribute list applies no filter, so every fabric is listed, here only
            // 1461.
            string json = (string)Program.Run("FabricBLL", "GetSelectListFabric", new[] { "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[]}]}" }, TestDatabase.Login());

            Assert.Equal(new[] { "1461 Poplin" }, JArray.Parse(json).Select(f => f["FabricPicklistId"] + " " + f["FabricPicklistName"]));
        }

        [Fact]
        public void GetFabricConstructionGivesTheYarnOfTheOrder()
        {
            WriteAFabric();

            // Warp gets 300 ends, the 100 total ends × 3 component yarns. Weft gets 12 ends, its 4
            // ends × 3.
            string json = (string)Program.Run("FabricBLL", "GetFabricConstruction", new[] { "10", "1461" }, TestDatabase.Login());

            JArray rows = JArray.Parse(json);
            Assert.Equal("0 20s Red 300 0.096", rows[0]["ConstructionType"] + " " + rows[0]["CountName"] + " " + rows[0]["ColorName"] + " " + (double)rows[0]["Ends"] + " " + (double)rows[0]["YarnWt"]);
            Assert.Equal("1 12 0.019", rows[1]["ConstructionType"] + " " + (double)rows[1]["Ends"] + " " + (double)rows[1]["YarnWt"]);
        }

        [Fact]
        public void GetFabricConstructionForWarpingGivesTheWarpYarnOfTheOrder()
        {
            WriteAFabric();

            // For this fabric the warping variant gives the same ends and weights as
            // GetFabricConstruction.
            string json = (string)Program.Run("FabricBLL", "GetFabricConstructionForWarping", new[] { "10", "1461" }, TestDatabase.Login());

            JArray rows = JArray.Parse(json);
            Assert.Equal("0 300 0.096", rows[0]["ConstructionType"] + " " + (double)rows[0]["Ends"] + " " + (double)rows[0]["YarnWt"]);
            Assert.Equal("1 12 0.019", rows[1]["ConstructionType"] + " " + (double)rows[1]["Ends"] + " " + (double)rows[1]["YarnWt"]);
        }

        /// <summary>
        /// TOTALENDS is 0 in this fabric, so the warp ends come only from the construction rows.
        /// </summary>
        [Fact]
        public void GetFabricConstructionForWarpingRepeatsOnlyTheOuterGroupsRows()
        {
            // Two plain warp rows of 10 ends, then an outer group of 4 and 6 ends repeated twice: 40 ends.
            TestDatabase.Execute("INSERT INTO MFABRIC (FABRICID, FABRICNAME, TOTALENDS, ONTABLEPICK, ONLOOMWIDTH, WARPCONSTRUCTION, STATUS) VALUES (1461, 'Dobby', 0, 40, 1.5, '20s', 1)");
            // OUTERREPEATMARK 1 on row 3 opens the outer group, and OUTERREPEAT 2 on row 4 closes
            // it with its repeat count. Row 5 is weft (type 1) and stays out of the warp total.
            TestDatabase.Execute("INSERT INTO MFABRICCONSTRUCTION (FABRICCONSTRUCTIONID, FABRICID, CONSTRUCTIONTYPE, SLNO, COUNTID, COLORID, ENDS, OUTERREPEATMARK, OUTERREPEAT) VALUES "
                + "(1462, 1461, 0, 1, 1451, 1452, 10, 0, 0), (1463, 1461, 0, 2, 1451, 1452, 10, 0, 0), (1464, 1461, 0, 3, 1451, 1452, 4, 1, 0), (1465, 1461, 0, 4, 1451, 1452, 6, 0, 2), (1466, 1461, 1, 5, 1451, 1452, 4, 0, 0)");

            string json = (string)Program.Run("FabricBLL", "GetFabricConstructionForWarping", new[] { "10", "1461" }, TestDatabase.Login());

            // Each end is counted once for each of the count's three component yarns.
            Assert.Equal("0 120", JArray.Parse(json)[0]["ConstructionType"] + " " + (double)JArray.Parse(json)[0]["Ends"]);
        }

        [Fact]
        public void GetFabricConstructionForWeavingGivesTheEndsOfTheOrder()
        {
            WriteAFabric();

            // The weaving variant gives the same 300 and 12 ends. Only the first two rows are
            // checked, and their WeightPerMeter values are compared as given.
            string json = (string)Program.Run("FabricBLL", "GetFabricConstructionForWeaving", new[] { "10", "1461" }, TestDatabase.Login());

            JArray rows = JArray.Parse(json);
            Assert.Equal(new[] { "0 300 0.009643", "1 12 0.001929" }, rows.Take(2).Select(r => r["ConstructionType"] + " " + (double)r["Ends"] + " " + (double)r["WeightPerMeter"]));
        }
    }
}
