using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Evrenia.MM.Tests
{
    /// <summary>
    /// Stock ledger rows the stock report tests read, written with plain SQL, and the report rows
    /// that come back, each the named fields joined by a space (numbers as 0.##).
    /// </summary>
    static class StockReportRows
    {
        /// <summary>Epoch milliseconds of the day, as the reports' period criteria take it.</summary>
        public static long Epoch(int Year, int Month, int Day)
        {
            return new DateTimeOffset(new DateTime(Year, Month, Day), TimeSpan.Zero).ToUnixTimeMilliseconds();
        }

        /// <summary>Criteria of the period and more (name, value) pairs, all EqualTo.</summary>
        public static string Criteria(DateTime? From, DateTime? To, params string[] More)
        {
            List<string> parts = new List<string>();
            if (From.HasValue)
            {
                parts.Add("{\"FieldName\":\"PeriodFromDate\",\"FieldValue\":\"" + Epoch(From.Value.Year, From.Value.Month, From.Value.Day) + "\",\"OperationType\":\"GreaterThanOrEqual\"}");
            }
            if (To.HasValue)
            {
                parts.Add("{\"FieldName\":\"PeriodToDate\",\"FieldValue\":\"" + Epoch(To.Value.Year, To.Value.Month, To.Value.Day) + "\",\"OperationType\":\"LessThanOrEqual\"}");
            }
            for (int i = 0; i + 1 < More.Length; i += 2)
            {
                parts.Add("{\"FieldName\":\"" + More[i] + "\",\"FieldValue\":\"" + More[i + 1] + "\",\"OperationType\":\"EqualTo\"}");
            }
            return "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[" + string.Join(",", parts) + "]}]}";
        }

        public static List<string> Fields(string Json, params string[] Names)
        {
            return JArray.Parse(Json).Select(row => string.Join(" ", Names.Select(n => Text(row[n])))).ToList();
        }

        static string Text(JToken Token)
        {
            if (Token == null || Token.Type == JTokenType.Null)
            {
                return "null";
            }
            if (Token.Type == JTokenType.Float || Token.Type == JTokenType.Integer)
            {
                return ((double)Token).ToString("0.##", CultureInfo.InvariantCulture);
            }
            if (Token.Type == JTokenType.Date)
            {
                return ((DateTime)Token).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            return (string)Token;
        }

        /// <summary>
        /// The masters of StockLedgerBLLTests, transaction type 1503 (sales invoice class
        /// -1799999904), and the ledger of store 1501: bolt (1501) receipts of 10 (value 25) on
        /// 10 March and 6 (18) on 5 April, a sale of 4 (10) on 20 April and a work-in-progress row
        /// of 99 (post type 2) on 10 April; nut (1502) a receipt of 20 (20) on 2 April and a sale
        /// of 5 (5) on 25 April.
        /// </summary>
        public static void Seed()
        {
            StockLedgerBLLTests.SetUpMasters();
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1503");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1503, 'SAL', 'Sales invoice', -1799999904, 1, 1)");
            Ledger(1, "GRN/1", "2026-03-10", 1501, 1501, 0, 10, 2.5);
            Ledger(2, "GRN/2", "2026-04-05", 1501, 1501, 0, 6, 3);
            Ledger(3, "INV/3", "2026-04-20", 1503, 1501, 1, 4, 2.5);
            Ledger(4, "WIP/4", "2026-04-10", 1501, 1501, 2, 99, 1);
            Ledger(5, "GRN/5", "2026-04-02", 1501, 1502, 0, 20, 1);
            Ledger(6, "INV/6", "2026-04-25", 1503, 1502, 1, 5, 1);
        }

        public static void Ledger(int ObjectId, string Number, string Date, int TypeId, int ItemId, int PostType, double Quantity, double Cost)
        {
            TestDatabase.Execute("INSERT INTO TSTOCKLEDGER (STOCKLEDGERNUMBER, STOCKLEDGERDATE, REFERENCENUMBER, REFERENCEDATE, OUID, BIZTRANSACTIONTYPEID, OBJECTTYPEID, OBJECTID, STOREID, ITEMID, SKUID, STOCKPOSTTYPE, TRANSACTIONQUANTITY, QUANTITY, GOODQUANTITY, ACTUALQUANTITY, RATE, POSTEDCOST, POSTEDVALUE) "
                + "VALUES ($1, CAST($2 AS TIMESTAMP), $1, CAST($2 AS TIMESTAMP), 1, $3, -1899997952, $4, 1501, $5, $5, $6, $7, $7, $7, $7, $8, $8, $7 * $8)",
                Number, Date, TypeId, ObjectId, ItemId, (short)PostType, Quantity, Cost);
        }
        /// <summary>
        /// Seed and the lots of store 1501: bolt lots L-A (1501, cost 2.5, MRP 5) and L-B (1502,
        /// cost 3), nut lot L-OUT (1503, cost 10). Lot postings: L-A 10 in with GRN/1 (10 March),
        /// L-B 5 in with GRN/2 (its ledger row says 6), L-A 4 out with INV/3 used in L-OUT, L-OUT
        /// 2 in with PRD/7 (21 April), L-A 1 back in with GRN/9 (28 April) and a physical count of
        /// L-B of 5 (type 1504, physical stock class). The bolt is a batch-stock item.
        /// </summary>
        public static void LotSeed()
        {
            Seed();
            TestDatabase.Execute("UPDATE MITEM SET ISBATCHSTOCK = 1 WHERE ITEMID = 1501");
            TestDatabase.Execute("DELETE FROM TLOTDETAIL WHERE ITEMID IN (1501, 1502)");
            TestDatabase.Execute("DELETE FROM TLOT WHERE LOTID IN (1501, 1502, 1503)");
            TestDatabase.Execute("INSERT INTO TLOT (LOTID, LOTNUMBER, ITEMID, SKUID, OUID, LOTDATE, ITEMPOSTEDCOST, MRPRATE) VALUES "
                + "(1501, 'L-A', 1501, 1501, 1, '2026-03-01', 2.5, 5), (1502, 'L-B', 1501, 1501, 1, '2026-04-01', 3, 6), (1503, 'L-OUT', 1502, 1502, 1, '2026-04-21', 10, 20)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1504");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1504, 'PHY', 'Physical stock', -1399999824, 1, 1)");
            Lot(1, "GRN/1", "2026-03-10", 1501, 1501, 1501, 0, 10, -1);
            Lot(2, "GRN/2", "2026-04-05", 1501, 1501, 1502, 0, 5, -1);
            Lot(3, "INV/3", "2026-04-20", 1503, 1501, 1501, 1, 4, 1503);
            Lot(7, "PRD/7", "2026-04-21", 1501, 1502, 1503, 0, 2, -1);
            Lot(9, "GRN/9", "2026-04-28", 1501, 1501, 1501, 0, 1, -1);
            Lot(10, "PHY/10", "2026-04-29", 1504, 1501, 1502, 3, 5, -1);
        }

        public static void Lot(int HeaderId, string Number, string Date, int TypeId, int ItemId, int LotId, int PostType, double Quantity, int UsedInLotId)
        {
            TestDatabase.Execute("INSERT INTO TLOTDETAIL (BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID, LOTID, ITEMID, SKUID, QUANTITY, GOODQUANTITY, OUID, STOREID, STOCKLEDGERNUMBER, STOCKLEDGERDATE, REFERENCENUMBER, REFERENCEDATE, STOCKPOSTTYPE, USEDINLOTID) "
                + "VALUES ($1, -1899997952, $2, -1, -1, $3, $4, $4, $5, $5, 1, 1501, $6, CAST($7 AS TIMESTAMP), $6, CAST($7 AS TIMESTAMP), $8, $9)",
                TypeId, HeaderId, LotId, ItemId, Quantity, Number, Date, (short)PostType, UsedInLotId);
        }
    }
}
