/*
 * Rebuilds the allocation rows of one production record in TALLOCATION, then runs stored
 * procedures on the same production header. The single method loads the production's business
 * transaction type and the indent reached through its first detail. It deletes every allocation
 * stored under the production's header and reinserts rows with set-based INSERT ... SELECT
 * statements whose ids come from the ALLOCATION auto-number series. The dismantling flag and
 * TransferStockPostType decide which rows are written: item rows, detail rows or both, plus extra
 * item rows per previous process. The delete must run before the inserts and the procedure calls
 * after them, so the procedures see only the new rows.
 */
namespace Evrenia.MMBLL.Allocation
{
    using System.Collections.Generic;
    using System;
    using Evrenia.FrameworkDAL;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
    using Evrenia.FrameworkDAL.Constant;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.DTO.AutoNumber;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.Poco;
    using Evrenia.AdminDAL.Poco;
    using Evrenia.AccountsDAL.Poco;
    using Evrenia.LogisticsDAL.Poco;
    using Evrenia.MaintenanceDAL.Poco;
    using TalraVia.DTO.Indent;
    using TalraVia.DTO.Production;
    using TalraVia.Poco;

    public partial class AllocationLib : IAllocationLib
    {
        /// <summary>
        /// Returns true when it finishes and throws on any failure, so callers never receive false.
        /// Only an EntityId equal to EntityConstant.ObjectProduction does any work; any other id
        /// returns true without touching the database. DTO and POCO arrive untyped and are
        /// converted to ProductionDTO and Production before use.
        /// </summary>
        public bool ProductionAllocationSaveNew(object DTO, object POCO, int AllocTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, IList<ProductionPreviousProcessDTO> ProductionPreviousProcessDTOs = null, string PreviousProcess = "NP")
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            string query = "";
            AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();

            try
            {
                if (EntityId == EntityConstant.ObjectProduction)
                {
                    ProductionDTO StatementDTO = new ProductionDTO();
                    // The DTO supplies the dismantling flag and the detail and item lists counted
                    // below, while the POCO supplies the production id placed into every query.
                    StatementDTO = CommonFunctionFrameDAL.ConvertObjecttoAny<ProductionDTO>(DTO);

                    Production Poco = new Production();
                    Poco = CommonFunctionFrameDAL.ConvertObjecttoAny<Production>(POCO);
                    // The indent is taken from the first production detail and applies to the
                    // whole production, because every insert below links rows to that one indent.
                    // An empty ProductionDetailArray makes this index throw, and the exception
                    // leaves the method through the catch.
                    IndentDetail IndentDetail = GenericDal.Get<IndentDetail>(Poco.ProductionDetailArray[0].IndentDetail.Id, LoginDTO); //for retreiving Indent Id
                    // TransferStockPostType on this type decides which levels get allocation rows,
                    // both in the dismantling branch and for previous-process entries.
                    BIZTransactionType BIZTransactionType = GenericDal.Get<BIZTransactionType>(Poco.BIZTransactionType.Id, LoginDTO);

                    // This check runs before the delete, so a production whose indent id is -1
                    // keeps its existing allocations and the caller gets a
                    // MethodNotAllowedException.
                    if (IndentDetail.Indent.Id == -1)
                    {
                        throw new MethodNotAllowedException("Can not save allocation since IndentId is -1..");
                    }
                    // Pending session changes are written first so that the raw SQL below, which
                    // reads TPRODUCTION, TPRODUCTIONDETAIL and TPRODUCTIONITEMS directly, sees the
                    // current production rows.
                    GenericDal.SessionFlush();

                    #region allocation

                    //delete allocations
                    query = "DELETE FROM  TALLOCATION WHERE  OBJECTHEADERTYPEID=-1399999705 and OBJECTHEADERID=:productionid";
                    // Clearing every row under this production header makes the save repeatable:
                    // running it twice replaces the rows instead of adding a second set. The id is
                    // placed into the text by Replace, so the statement carries the literal
                    // number.
                    query = query.Replace(":productionid", Poco.Id.ToString());
                    GenericDal.ExceuteQuery(query, LoginDTO);

                    #region FOR IS_DISMANTLING_PRODUCTION

                    // Only the value 1 takes the dismantling path; 0 or any other value uses the
                    // item-level insert in the else branch.
                    if (StatementDTO.IsDismantlingProduction == 1) //for Dismantling Production Completion:
                    {
                        // Post type 0 writes item rows only, 1 writes detail rows only, and 2
                        // passes both tests and writes both; any other value writes nothing in
                        // this branch.
                        if (BIZTransactionType.TransferStockPostType == 0 || BIZTransactionType.TransferStockPostType == 2)
                        {
                            query = " select COUNT(c.ProductionId) from TPRODUCTIONITEMS a, TPRODUCTIONDETAIL b, TPRODUCTION c where a.PRODUCTIONDETAILID=b.PRODUCTIONDETAILID and b.PRODUCTIONID=c.PRODUCTIONID " +
                                        " and " +
                                        " c.productionid=:productionid";
                            query = query.Replace(":productionid", Poco.Id.ToString());
                            // The count comes from the database rows joined to this production
                            // rather than from the DTO, so it matches the rows the INSERT below
                            // will select.
                            int count = GenericDal.TotalCountSqlSameSession(query, LoginDTO, true);
                            // The block requested is the row count plus 40. Row ids are
                            // StartNumber + ROW_NUMBER(), so with StartNumber 5000 and three items
                            // the ids are 5001, 5002 and 5003, all inside the requested size.
                            AutoNumberDTO = GenericDal.GetNumber(count + 40, "ALLOCATION", LoginDTO);

                            // For TPRODUCTIONITEMS
                            query = "INSERT INTO  TALLOCATION(ALLOCATIONID,BIZTRANSACTIONTYPEID,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,\r\n            ALLOCATIONTYPE,ALLOCATIONNATURE,QUANTITY,PROCESSID,ALLOTEDALLOCATIONID,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,\r\n            EXCESSQUANTITY,MODIFIEDON,FREEQUANTITY) \r\n            SELECT :autoid+ ROW_NUMBER()\r\n                     OVER(\r\n                       ORDER BY A. PRODUCTIONITEMID) ALLOCATIONID,\r\n                   C.BIZTRANSACTIONTYPEID,\r\n                   -1399999705                       OBJECTHEADERTYPEID,\r\n                   :productionid                       OBJECTHEADERID,\r\n                   -1399999648                       OBJECTTYPEID,\r\n                    A. PRODUCTIONITEMID              OBJECTID,\r\n                   1                                 ALLOCATIONTYPE,\r\n                   1                                 ALLOCATIONNATURE,\r\n                   -1 * A.GOODQUANTITY               QUANTITY,\r\n                   -1                                PROCESSID,\r\n                   ISNULL(AG.ALLOCATIONID, -1)       ALLOTEDALLOCATIONID,\r\n                   -1 * A.REJECTEDQUANTITY           REJECTEDQUANTITY,\r\n                   -1 * A.REWORKQUANTITY             REWORKQUANTITY,\r\n                   -1 * A.OTHERQUANTITY              OTHERQUANTITY,\r\n                   0                                 AS EXCESSQUANTITY,\r\n                   GETDATE()                         MODIFIEDON,\r\n                   0                                 FREEQUANTITY\r\n            FROM   TPRODUCTIONITEMS A\r\n                   OUTER APPLY(SELECT AG.ALLOCATIONID\r\n                               FROM   TALLOCATION AG,\r\n                                      TINDENTMATERIAL BB\r\n                               WHERE  AG.OBJECTHEADERTYPEID = -1899997569\r\n                                      AND AG.OBJECTHEADERID = :indentid\r\n                                      AND AG.OBJECTTYPEID = -1899997494\r\n                                      AND AG.ALLOCATIONTYPE = 0\r\n                                      AND AG.OBJECTID = BB.INDENTMATERIALID\r\n                                      AND BB.ITEMID = A.ITEMID\r\n                                      AND BB.SKUID = A.SKUID) AG\r\n                   \r\n                   ,\r\n                   TPRODUCTIONDETAIL B,\r\n                   TPRODUCTION C,\r\n                   MBIZTRANSACTIONTYPE D\r\n            WHERE  1 = 1\r\n                   AND A.PRODUCTIONDETAILID = B.PRODUCTIONDETAILID\r\n                   AND B.PRODUCTIONID = C.PRODUCTIONID\r\n                   AND C.BIZTRANSACTIONTYPEID = D.BIZTRANSACTIONTYPEID\r\n                   AND C.PRODUCTIONID = :productionid\r\n";
                            // The insert writes one row per production item, with good, rejected,
                            // rework and other quantities negated, so a good quantity of 5 is
                            // stored as -5. OUTER APPLY looks for the indent's type-0 allocation
                            // on the indent material with the same item and SKU; an item with no
                            // match is still inserted, with -1 as ALLOTEDALLOCATIONID.
                            query = query.Replace(":autoid", AutoNumberDTO.StartNumber.ToString());
                            // Replace swaps every occurrence, so both the OBJECTHEADERID value and
                            // the WHERE filter get the production id.
                            query = query.Replace(":productionid", Poco.Id.ToString());
                            query = query.Replace(":indentid", IndentDetail.Indent.Id.ToString());
                            GenericDal.ExceuteQuery(query, LoginDTO);
                        }
                        if (BIZTransactionType.TransferStockPostType == 1 || BIZTransactionType.TransferStockPostType == 2)
                        {
                            // For TPRODUCTIONDETAIL
                            int count = StatementDTO.ProductionDetailArray.Count;
                            // Here the block is sized from the DTO's detail list plus 40, not from
                            // a database count; the detail insert numbers its rows in
                            // PRODUCTIONDETAILID order.
                            AutoNumberDTO = GenericDal.GetNumber(count + 40, "ALLOCATION", LoginDTO);
                            // Same shape as the item insert, but one row per production detail,
                            // matched to the indent's type-0 allocation on the indent detail with
                            // the same item and SKU, and written with -1399999703 as the object
                            // type.
                            query = "INSERT INTO  TALLOCATION(ALLOCATIONID,BIZTRANSACTIONTYPEID,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,\r\n                ALLOCATIONTYPE,ALLOCATIONNATURE,QUANTITY,PROCESSID,ALLOTEDALLOCATIONID,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,\r\n                EXCESSQUANTITY,MODIFIEDON,FREEQUANTITY) \r\n                SELECT :autoid+ROW_NUMBER()\r\n                         OVER(\r\n                           ORDER BY A. PRODUCTIONDETAILID) ALLOCATIONID,\r\n                       C.BIZTRANSACTIONTYPEID,\r\n                       -1399999705                       OBJECTHEADERTYPEID,\r\n                       :productionid                       OBJECTHEADERID,\r\n                       -1399999703                        OBJECTTYPEID,\r\n                       A.PRODUCTIONDETAILID                      OBJECTID,\r\n                       1                                 ALLOCATIONTYPE,\r\n                       1                                 ALLOCATIONNATURE,\r\n                       -1 * A.GOODQUANTITY               QUANTITY,\r\n                       -1                                PROCESSID,\r\n                       ISNULL(AG.ALLOCATIONID, -1)       ALLOTEDALLOCATIONID,\r\n                       -1 * A.REJECTEDQUANTITY           REJECTEDQUANTITY,\r\n                       -1 * A.REWORKQUANTITY             REWORKQUANTITY,\r\n                       -1 * A.OTHERQUANTITY              OTHERQUANTITY,\r\n                       0                                 AS EXCESSQUANTITY,\r\n                       GETDATE()                         MODIFIEDON,\r\n                       0                                 FREEQUANTITY\r\n                FROM   TPRODUCTIONDETAIL A\r\n                       OUTER APPLY(SELECT AG.ALLOCATIONID\r\n                                   FROM   TALLOCATION AG,\r\n                                          TINDENTDETAIL BB\r\n                                   WHERE  AG.OBJECTHEADERTYPEID = -1899997569\r\n                                          AND AG.OBJECTHEADERID = :indentid\r\n                                          AND AG.OBJECTTYPEID = -1899997529\r\n                                          AND AG.ALLOCATIONTYPE = 0\r\n                                          AND AG.OBJECTID = BB.INDENTDETAILID\r\n                                          AND BB.ITEMID = A.ITEMID\r\n                                          AND BB.SKUID = A.SKUID) AG,       \r\n                  \r\n                       TPRODUCTION C,\r\n                       MBIZTRANSACTIONTYPE D\r\n                WHERE  1 = 1      \r\n                       AND A.PRODUCTIONID = C.PRODUCTIONID\r\n                       AND C.BIZTRANSACTIONTYPEID = D.BIZTRANSACTIONTYPEID\r\n                       AND C.PRODUCTIONID =:productionid \r\n";
                            query = query.Replace(":autoid", AutoNumberDTO.StartNumber.ToString());
                            query = query.Replace(":productionid", Poco.Id.ToString());
                            query = query.Replace(":indentid", IndentDetail.Indent.Id.ToString());
                            GenericDal.ExceuteQuery(query, LoginDTO);
                        }
                    }
                    #endregion
                    #region is dismantling production is null or 0
                    else
                    {
                        int DetailCount = 0;
                        // The nested loops count items held in the DTO, not rows in the database,
                        // before the block is requested.
                        for (int i = 0; i < StatementDTO.ProductionDetailArray.Count; i++)
                        {
                            for (int j = 0; j < StatementDTO.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                            {
                                // After the loops, DetailCount equals the number of production
                                // items across all details.
                                DetailCount++;
                            }
                        }
                        // The block is the DTO item count plus 10; an empty item list still
                        // requests 10 numbers and the insert then selects no rows.
                        AutoNumberDTO = GenericDal.GetNumber(DetailCount + 10, "ALLOCATION", LoginDTO);
                        // This is the same item-level insert as the dismantling path, and it runs
                        // for every non-dismantling production whatever its TransferStockPostType.
                        query = "INSERT INTO  TALLOCATION(ALLOCATIONID,BIZTRANSACTIONTYPEID,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,\r\n            ALLOCATIONTYPE,ALLOCATIONNATURE,QUANTITY,PROCESSID,ALLOTEDALLOCATIONID,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,\r\n            EXCESSQUANTITY,MODIFIEDON,FREEQUANTITY) \r\n            SELECT :autoid+ ROW_NUMBER()\r\n                     OVER(\r\n                       ORDER BY A. PRODUCTIONITEMID) ALLOCATIONID,\r\n                   C.BIZTRANSACTIONTYPEID,\r\n                   -1399999705                       OBJECTHEADERTYPEID,\r\n                   :productionid                       OBJECTHEADERID,\r\n                   -1399999648                       OBJECTTYPEID,\r\n                    A. PRODUCTIONITEMID              OBJECTID,\r\n                   1                                 ALLOCATIONTYPE,\r\n                   1                                 ALLOCATIONNATURE,\r\n                   -1 * A.GOODQUANTITY               QUANTITY,\r\n                   -1                                PROCESSID,\r\n                   ISNULL(AG.ALLOCATIONID, -1)       ALLOTEDALLOCATIONID,\r\n                   -1 * A.REJECTEDQUANTITY           REJECTEDQUANTITY,\r\n                   -1 * A.REWORKQUANTITY             REWORKQUANTITY,\r\n                   -1 * A.OTHERQUANTITY              OTHERQUANTITY,\r\n                   0                                 AS EXCESSQUANTITY,\r\n                   GETDATE()                         MODIFIEDON,\r\n                   0                                 FREEQUANTITY\r\n            FROM   TPRODUCTIONITEMS A\r\n                   OUTER APPLY(SELECT AG.ALLOCATIONID\r\n                               FROM   TALLOCATION AG,\r\n                                      TINDENTMATERIAL BB\r\n                               WHERE  AG.OBJECTHEADERTYPEID = -1899997569\r\n                                      AND AG.OBJECTHEADERID = :indentid\r\n                                      AND AG.OBJECTTYPEID = -1899997494\r\n                                      AND AG.ALLOCATIONTYPE = 0\r\n                                      AND AG.OBJECTID = BB.INDENTMATERIALID\r\n                                      AND BB.ITEMID = A.ITEMID\r\n                                      AND BB.SKUID = A.SKUID) AG\r\n                   \r\n                   ,\r\n                   TPRODUCTIONDETAIL B,\r\n                   TPRODUCTION C,\r\n                   MBIZTRANSACTIONTYPE D\r\n            WHERE  1 = 1\r\n                   AND A.PRODUCTIONDETAILID = B.PRODUCTIONDETAILID\r\n                   AND B.PRODUCTIONID = C.PRODUCTIONID\r\n                   AND C.BIZTRANSACTIONTYPEID = D.BIZTRANSACTIONTYPEID\r\n                   AND C.PRODUCTIONID = :productionid\r\n";
                        query = query.Replace(":autoid", AutoNumberDTO.StartNumber.ToString());
                        query = query.Replace(":productionid", Poco.Id.ToString());
                        query = query.Replace(":indentid", IndentDetail.Indent.Id.ToString());
                        GenericDal.ExceuteQuery(query, LoginDTO);
                    }
                    #endregion

                    #region TPENDINGALLOCATION

                    // A null list skips this step, and an empty one runs the loop zero times. For
                    // post type 1 these entries add item rows for each previous process's item and
                    // SKU; in the non-dismantling path those items already have rows, and the NOT
                    // EXISTS filter skips them.
                    if (ProductionPreviousProcessDTOs != null )
                    {
                        if(BIZTransactionType.TransferStockPostType == 1)
                        {
                        // Each entry runs its own insert, so two entries naming the same item and
                        // SKU write the rows only once: the second finds them through NOT EXISTS.
                        for (int i = 0; i < ProductionPreviousProcessDTOs.Count; i++)
                        {
       // Ten numbers are requested for each entry, and the rows are numbered from StartNumber + 1
       // in PRODUCTIONDETAILID order.
       AutoNumberDTO = GenericDal.GetNumber(10, "ALLOCATION", LoginDTO);


                            // This repeats the item-level insert, limited to the previous
                            // process's item and SKU. Items that already have a row for this
                            // production are skipped.
                            query = @"     INSERT INTO  TALLOCATION(ALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTTYPEID, OBJECTID,
              ALLOCATIONTYPE, ALLOCATIONNATURE, QUANTITY, PROCESSID, ALLOTEDALLOCATIONID, REJECTEDQUANTITY, REWORKQUANTITY, OTHERQUANTITY,
              EXCESSQUANTITY, MODIFIEDON, FREEQUANTITY)
              SELECT :autoid+ROW_NUMBER()
                       OVER(
                         ORDER BY A.PRODUCTIONDETAILID) ALLOCATIONID,
                     C.BIZTRANSACTIONTYPEID,
                     -1399999705                       OBJECTHEADERTYPEID,
                     :productionid                     OBJECTHEADERID,
                     -1399999648                       OBJECTTYPEID,
                     A.PRODUCTIONITEMID OBJECTID,
                     1                                 ALLOCATIONTYPE,
                     1                                 ALLOCATIONNATURE,
                     -1 * A.GOODQUANTITY QUANTITY,
                     -1                                PROCESSID,
                     ISNULL(AG.ALLOCATIONID, -1)       ALLOTEDALLOCATIONID,
                     -1 * A.REJECTEDQUANTITY REJECTEDQUANTITY,
                     -1 * A.REWORKQUANTITY REWORKQUANTITY,
                     -1 * A.OTHERQUANTITY OTHERQUANTITY,
                     0                                 AS EXCESSQUANTITY,
                     GETDATE()                         MODIFIEDON,
                     0                                 FREEQUANTITY
              FROM   TPRODUCTIONITEMS A
                     OUTER APPLY(SELECT AG.ALLOCATIONID
                                 FROM   TALLOCATION AG,
                                        TINDENTMATERIAL BB
                                 WHERE AG.OBJECTHEADERTYPEID = -1899997569
                                        AND AG.OBJECTHEADERID =:indentid
                                        AND AG.OBJECTTYPEID = -1899997494
                                        AND AG.ALLOCATIONTYPE = 0
                                        AND AG.OBJECTID = BB.INDENTMATERIALID
                                        AND BB.ITEMID = A.ITEMID
                                        AND BB.SKUID = A.SKUID) AG,       
                     TPRODUCTIONDETAIL dtl,
                     TPRODUCTION C,
                     MBIZTRANSACTIONTYPE D
              WHERE  1 = 1     
                    AND A.PRODUCTIONDETAILID = dtl.PRODUCTIONDETAILID
                     AND C.PRODUCTIONID = dtl.PRODUCTIONID
                     AND C.BIZTRANSACTIONTYPEID = D.BIZTRANSACTIONTYPEID
                     AND C.PRODUCTIONID = :productionid
                     and A.itemid=:itemid and  A.SKUID=:skuid
                     AND NOT EXISTS (SELECT 1 FROM TALLOCATION X
                                     WHERE X.OBJECTHEADERTYPEID = -1399999705
                                       AND X.OBJECTHEADERID = :productionid
                                       AND X.OBJECTTYPEID = -1399999648
                                       AND X.OBJECTID = A.PRODUCTIONITEMID)";



                            query = query.Replace(":autoid", AutoNumberDTO.StartNumber.ToString());
                            query = query.Replace(":productionid", Poco.Id.ToString());
                            query = query.Replace(":indentid", IndentDetail.Indent.Id.ToString());
                            // PreviousItemId and PreviousSKUId narrow the insert to production
                            // items with that item and SKU inside this production.
                            query = query.Replace(":itemid", ProductionPreviousProcessDTOs[i].PreviousItemId.ToString());
                            query = query.Replace(":skuid", ProductionPreviousProcessDTOs[i].PreviousSKUId.ToString());

                            // Because :productionid appears in the header column, the main filter
                            // and the NOT EXISTS check, all three receive the same id from the
                            // single Replace above.
                            GenericDal.ExceuteQuery(query, LoginDTO);
                        }
                    }
                    }
                    #endregion

                    #region  transfer from allocation to Reservations

                    // On SQL Server two procedures run in order on the production header; any
                    // other database type runs only the pending-allocation update, inside a BEGIN
                    // ... END block.
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)//sql
                    {
                        // This call reads the rows just inserted, so it must stay after all
                        // inserts. The @ placeholders are replaced as text, and the EXEC receives
                        // literal values.
                        query = "EXEC ALLOCATION2RESERVATION @OBJECTHEADERTYPEID,@OBJECTHEADERID";
                        query = query.Replace("@OBJECTHEADERTYPEID", "-1399999705");
                        query = query.Replace("@OBJECTHEADERID", Poco.Id.ToString());
                        GenericDal.ExceuteQuery(query, LoginDTO);


                        // Runs after ALLOCATION2RESERVATION with the same header type and
                        // production id.
                        query = "EXEC UPDATE_PREALLOTEDALLOCATIONID_IN_TPENDINGALLOCATION @OBJECTHEADERTYPEID,@OBJECTHEADERID";
                        query = query.Replace("@OBJECTHEADERTYPEID", "-1399999705");
                        query = query.Replace("@OBJECTHEADERID", Poco.Id.ToString());
                        GenericDal.ExceuteQuery(query, LoginDTO);
                    }
                    else//oracle
                    {
                        // The parameters are substituted as text in the same way as the SQL Server
                        // branch, so the block is sent with the literal header type and production
                        // id.
                        query = "BEGIN UPDATE_PREALLOTEDALLOCATIONID_IN_TPENDINGALLOCATION " +
                                                " (@OBJECTHEADERTYPEID,@OBJECTHEADERID); END;";
                        query = query.Replace("@OBJECTHEADERTYPEID", "-1399999705");
                        query = query.Replace("@OBJECTHEADERID", Poco.Id.ToString());
                        GenericDal.ExceuteQuery(query, LoginDTO);
                    }
                    #endregion

                    #endregion
                }

            }

            catch (Exception Ex)
            {
                // Any failure, including the indent check, reaches the caller as an exception, so
                // a false result is never returned.
                throw Ex;
            }
            finally
            {
                // Runs on success and on failure alike, and only clears the local references.
                CommonFunctionFrameDAL = null;
                AutoNumberDTO = null;
            }
            // Reached both after the production work and when EntityId is not a production, in
            // which case nothing was written.
            return true;
        }
    }
}
