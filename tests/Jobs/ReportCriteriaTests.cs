/*
 * Seeds two parallel sets of rows, an A set keyed 7001 and a B set keyed 7002, then runs five
 * reports through Program.Run with one EqualTo criterion each. Every report must list the A row
 * alone. Results are compared through StockReportRows.Fields on the one field named in its last
 * argument.
 */
using System.Linq;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    /// <summary>
    /// Report criteria on the columns that db/schema.sql holds for them: a warehouse's and a
    /// machine's OU, a forecast's set, a booking's number; ids given as numbers.
    /// </summary>
    public class ReportCriteriaTests
    {
        static string Criteria(string FieldName, string FieldValue)
        {
            // FieldValue is spliced in as raw JSON, so a number is passed bare and text must bring
            // its own quotes, as the booking number does.
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"" + FieldName + "\",\"FieldValue\":" + FieldValue + ",\"OperationType\":\"EqualTo\"}]}]}";
        }

        [Fact]
        public void ReportsGiveOnlyTheRowsOfTheWarehouseOrMachineOUTheForecastSetOrTheBookingNumber()
        {
            foreach (string table in new[] { "MBIN:BINID", "MWAREHOUSE:WAREHOUSEID", "MBINTYPE:BINTYPEID", "TFORECASTDATA:FORECASTDATAID", "MFORECAST:FORECASTID", "MITEM:ITEMID",
                "MMACHINE:MACHINEID", "MMACHINETYPE:MACHINETYPEID", "MRESOURCETYPE:RESOURCETYPEID", "MWORKCENTER:WORKCENTERID", "TBOOKINGDETAIL:BOOKINGDETAILID", "TBOOKING:BOOKINGID", "TMMDETAIL:DOCUMENTDETAILID" })
            {
                // Each entry is TABLE:KEYCOLUMN, split on the colon. Only ids 7001 and 7002 are
                // deleted, so every run starts without them while other rows stay.
                TestDatabase.Execute("DELETE FROM " + table.Split(':')[0] + " WHERE " + table.Split(':')[1] + " IN (7001, 7002)");
            }
            TestDatabase.Execute("INSERT INTO MBINTYPE (BINTYPEID, BINTYPECODE) VALUES (7001, 'RACK')");
            TestDatabase.Execute("INSERT INTO MWAREHOUSE (WAREHOUSEID, WAREHOUSECODE, STOREID, OUID) VALUES (7001, 'WH70A', -1, 7001), (7002, 'WH70B', -1, 7002)");
            TestDatabase.Execute("INSERT INTO MBIN (BINID, BINNUMBER, BINTYPEID, WAREHOUSEID) VALUES (7001, 'B70A', 7001, 7001), (7002, 'B70B', 7001, 7002)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (7001, 'I70A', 'Item A'), (7002, 'I70B', 'Item B')");
            TestDatabase.Execute("INSERT INTO MFORECAST (FORECASTID, FORECASTCODE, FORECASTSETID) VALUES (7001, 'F70A', 7001), (7002, 'F70B', 7002)");
            TestDatabase.Execute("INSERT INTO TFORECASTDATA (FORECASTDATAID, FORECASTID, ITEMID, SKUID) VALUES (7001, 7001, 7001, -1), (7002, 7002, 7002, -1)");
            TestDatabase.Execute("INSERT INTO MWORKCENTER (WORKCENTERID, WORKCENTERCODE) VALUES (7001, 'WC70')");
            TestDatabase.Execute("INSERT INTO MRESOURCETYPE (RESOURCETYPEID, RESOURCETYPECODE, MACHINETYPEID) VALUES (7001, 'RT70', 7001)");
            TestDatabase.Execute("INSERT INTO MMACHINETYPE (MACHINETYPEID, MACHINETYPECODE, RESOURCETYPEID) VALUES (7001, 'MT70', 7001)");
            // Both machines share a type and a work center, so OUID is the only column that tells
            // them apart.
            TestDatabase.Execute("INSERT INTO MMACHINE (MACHINEID, MACHINECODE, MACHINETYPEID, WORKCENTERID, OUID) VALUES (7001, 'M70A', 7001, 7001, 7001), (7002, 'M70B', 7001, 7001, 7002)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, ITEMID) VALUES (7001, 7001), (7002, 7002)");
            TestDatabase.Execute("INSERT INTO TBOOKING (BOOKINGID, BOOKINGNUMBER) VALUES (7001, 'BK70A'), (7002, 'BK70B')");
            TestDatabase.Execute("INSERT INTO TBOOKINGDETAIL (BOOKINGDETAILID, BOOKINGID, DOCUMENTDETAILID) VALUES (7001, 7001, 7001), (7002, 7002, 7002)");

            // OU 7001 reaches bin B70A through warehouse 7001; bin B70B sits in warehouse 7002
            // under OU 7002.
            Assert.Equal(new[] { "B70A" }, StockReportRows.Fields((string)Program.Run("BinBLL", "GetEmptyStorageBin", new[] { "0", "10", Criteria("OUId", "7001") }, TestDatabase.Login()), "BinNumber"));
            Assert.Equal(new[] { "B70A" }, StockReportRows.Fields((string)Program.Run("ItemStockBLL", "GetUnAssignedBin", new[] { "0", "10", Criteria("OUId", "7001") }, TestDatabase.Login()), "BinNumber"));
            // Forecast set 7001 leads to forecast 7001, then its data row 7001, then item I70A.
            Assert.Equal(new[] { "I70A" }, StockReportRows.Fields((string)Program.Run("ForeCastDataBLL", "GetForeCastReport", new[] { "0", "10", Criteria("ForecastSetId", "7001") }, TestDatabase.Login()), "ItemCode"));
            Assert.Equal(new[] { "M70A" }, StockReportRows.Fields((string)Program.Run("IndentBLL", "GetResourceForResourceIdleTime", new[] { "-1", "-1", Criteria("OUId", "7001") }, TestDatabase.Login()), "MachineCode"));
            // BK70A is booking 7001, whose detail 7001 points at document detail 7001 and from
            // there at item I70A; the B chain ends at I70B.
            Assert.Equal(new[] { "I70A" }, StockReportRows.Fields((string)Program.Run("ItemBLL", "GetItemsFromManifestItem", new[] { Criteria("BookingNumber", "\"BK70A\"") }, TestDatabase.Login()), "Code"));
        }
    }
}
