/*
 * Looks up, re-bins, resets, edits and deletes pack numbers by building SQL text with values
 * substituted in and running it through a GenericNhibernateLazyLoadingFrameDAL created from the
 * caller's LoginDTO. Every public method opens its own data access object, does its reads or
 * writes, commits, and on any exception rolls back and rethrows, so each call is one unit of work.
 * Text values pass through EscapeSqlLiteral before they land inside quoted SQL literals, while
 * numbers are inserted as plain text. Read methods return JSON produced by CommonFunctionFrameDAL,
 * and write methods return a fixed message. The quantity edit and delete path also carries the
 * change into lot, document, stock ledger and stock position totals, then saves an event log in a
 * second transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using TalraVia.DTO.Pack;


namespace Evrenia.MMBLL.Packing
{
    using PackNumber = TalraVia.Poco.PackNumber;
    public partial class PackingBLL : IPackingBLL
    {

        /// <summary>
        /// Doubles each single quote so that an embedded quote stays part of the literal text, e.g.
        /// O'Neil becomes O''Neil. A null value is returned as null, and string.Replace then
        /// removes the placeholder, which leaves an empty literal in the query.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns a JSON array of packs with this exact number whose STATUS equals the
        /// FROMPACKSTATUS of the given business transaction type, each with item, SKU, stock UOM
        /// and current stock. The array is empty when the number is unknown or the pack is in a
        /// different status.
        /// </summary>
        public string GetPackNumberRelatedDetails(String PackNumber, int BiztransactionTypeId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            IList<PackNumberDTO> stocksDTOs = new List<PackNumberDTO>();

            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // PackStock nets the pack's detail rows: type 0 adds GOODQUANTITY and type 1
                // subtracts it, so rows of +10 and -4 give 6. Rows with any other post type are
                // ignored. When no rows match, SUM yields NULL and Isnull turns it into 0. OUTER
                // APPLY keeps the pack even when it has no detail rows.
                string query = @"SELECT a.PACKNUMBERID PackNumberId,
          a.PACKNUMBER AS PackNumberNumber,
          a.ITEMID AS ItemId,
          b.ItemCode AS ItemCode,
          b.ITEMNAME AS ItemName,
          a.SKUID AS SKUId,
          c.SKUNAME AS SKUName,
          a.LotId AS LotId,
          d.UOMID AS UomId,
          d.UOMCODE AS UomCode,
          d.UOMNAME AS UomName,
          Isnull(vv.STOCK, 0) AS PackStock
   FROM TPACKNUMBER a
          OUTER apply(SELECT Sum(CASE
                                    WHEN BB.STOCKPOSTTYPE = 0 THEN BB.GOODQUANTITY
                                    ELSE BB.GOODQUANTITY* -1
                                  END) STOCK
                       FROM   TPACKDETAIL BB
                       WHERE  1 = 1
                              AND bb.PACKNUMBERID = a.PACKNUMBERID
                              AND BB.STOCKPOSTTYPE IN ( 0, 1 )) vv,
          MITEM b,
          MSKU c,
          MUOM d,
          MBIZTRANSACTIONTYPE e
   WHERE  a.PACKNUMBER = ':packnumber'
          AND a.ITEMID = b.ITEMID
          AND a.SKUID = c.SKUID
          AND b.STOCKUOMID = d.UOMID
          and e.BIZTRANSACTIONTYPEID= :biztransactiontypeid    
          and a.STATUS= e.FROMPACKSTATUS
";
                // The placeholder already sits between quotes in the template, so only the escaped
                // text is inserted.
                query = query.Replace(":packnumber", EscapeSqlLiteral(PackNumber));
                // The id is numeric and is compared unquoted, so it is inserted as bare digits.
                query = query.Replace(":biztransactiontypeid", Convert.ToString(BiztransactionTypeId));

                stocksDTOs = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<PackNumberDTO>(query, LoginDTO);
                String packNumberDetailsJSON = iCommonFunctionFrameDAL.SerializeJson<IList<PackNumberDTO>>(stocksDTOs);
                // The commit ends the transaction opened with the data access object, even though
                // this path only reads.
                iGenericLazyLoadingFrameDAL.Commit();

                return packNumberDetailsJSON;
            }
            catch (Exception ex)
            {
                // The variable is still null when the constructor itself threw, and in that case
                // there is no transaction to roll back.
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                iCommonFunctionFrameDAL = null;
                stocksDTOs = null;
            }

        }

        /// <summary>
        /// Moves each listed pack to the bin whose BINNUMBER matches its BinNumber, then returns a
        /// fixed message.
        /// </summary>
        public string BinConfirmation(int Type, List<BinConfirmationDTO> BinConfirmationDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            String Query = "";

            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // All updates share one transaction and are committed only after the loop. If any
                // entry fails, the earlier entries are rolled back with it. An empty list commits
                // nothing and still returns the message.
                for (int i = 0; i < BinConfirmationDTOs.Count; i++)
                {
                    // The template is reassigned on every pass because the previous pass's Replace
                    // calls consumed the placeholders. When no bin matches the number, UPDATE ...
                    // FROM MBIN finds no row, so the pack is left unchanged and no error is
                    // raised.
                    Query = @"UPDATE Tpacknumber
        SET BINID = a.BINID
        FROM MBIN a
        WHERE  1 = 1
         AND Tpacknumber.packNumber = ':packnumber'
         AND a.BINNUMBER = ':binnumber' 
";
                    Query = Query.Replace(":packnumber", EscapeSqlLiteral(BinConfirmationDTOs[i].PackNumber));
                    Query = Query.Replace(":binnumber", EscapeSqlLiteral(BinConfirmationDTOs[i].BinNumber));

                    iGenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);

                }

                iGenericLazyLoadingFrameDAL.Commit();

                return "Records updated..";
            }
            catch (Exception ex)
            {
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                Query = "";
            }
        }

        /// <summary>
        /// Returns JSON with item, SKU, UOM, lot, quantity, bin, pack type and store for the given
        /// pack number. It throws MethodNotAllowedException when no PackNumber entity has that
        /// Number.
        /// </summary>
        public string PackNumberRelatedDetails(PackNumberDTO PackNumberDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            String Query = "";
            IList<PackNumberRelatedInformationDTO> packNumberRelatedInformationDTOs = null;
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);


                // This existence check runs through the mapped entity's Number property before the
                // SQL, so an unknown number fails with a clear message instead of returning an
                // empty array. The exception goes through the catch below, which rolls back and
                // rethrows.
                IList<PackNumber> packNumbers = iGenericLazyLoadingFrameDAL.GetCondition<PackNumber>("Number", PackNumberDTO.PackNumberNumber, OperationType.Equal, LoginDTO);

                if(packNumbers.Count == 0)
                {
                    throw new MethodNotAllowedException("There is no such packnumber found..");
                }


                // The bin is resolved by joining every MBIN row and keeping the one equal to
                // ISNULL(PHYSTK.BINID, a.BINID). If a matching physical stock row names bin 7, bin
                // 7 is reported even when the pack's own BINID is 3. With no such row, bin 3 is
                // reported. Because the WHERE clause repeats the join conditions, a pack missing
                // its item, SKU, UOM, lot, pack or bin row produces no row at all.
                Query = @"SELECT a.ITEMID as ItemId,
               b.ITEMCODE as ItemCode,
               b.ITEMNAME as ItemName,
               a.SKUID as SkuId,
               c.SKUCODE as SkuCode,
               c.SKUNAME as SkuName,
               d.UOMID as UomId ,
               d.UOMCODE as UomCode,
               d.UOMNAME as UomName,
               e.LOTID as LotId,
               e.LOTNUMBER as LotNumber,
               a.QUANTITY as Quantity,
               f.BINID as BinId,
               f.BINNUMBER as BinNumber,
               a.PackId as PackId,
               pack.PackCode as PackCode,
               pack.PackName as PackName,
               a.PackNumberId as PackNumberId,
               A.StoreId      as StoreId

        FROM   Tpacknumber a
               left outer join MITEM b     on(a.ITEMID = b.ITEMID)
               left outer join MSKU c      on(a.SKUID = c.SKUID)
               left outer join MUOM d      on(b.STOCKUOMID = d.UOMID)
               left outer join TLOT e      on(a.LOTID = e.LOTID )
               left outer join MBIN f      on( 1=1)
               left outer join MPACK pack  on(a.packid= pack.PackId)
                 outer apply(select TOP(1) PHYSTK.BINID from TPHYSICALSTOCK PHYSTK 
               WHERE 1=1
               AND PHYSTK.ITEMID=a.ITEMID 
               and PHYSTK.SKUID=a.SKUID 
               and PHYSTK.STOREID=a.STOREID 
               and PHYSTK.LOTID=a.LOTID 
               AND PHYSTK.PACKID=a.PackNumberId
               
               )PHYSTK
        WHERE PACKNUMBER = ':packnumber'
               AND a.ITEMID = b.ITEMID
               AND a.SKUID = c.SKUID
               AND b.STOCKUOMID = d.UOMID
               AND a.LOTID = e.LOTID 
               and a.packid= pack.PackId    
               AND ISNULL(PHYSTK.BINID,a.BINID) = F.BINID  
";

                // Only the number is substituted. The existence check above has already used the
                // same value.
                Query = Query.Replace(":packnumber", EscapeSqlLiteral(PackNumberDTO.PackNumberNumber));

                packNumberRelatedInformationDTOs = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<PackNumberRelatedInformationDTO>(Query, LoginDTO);
                // The JSON is built before the commit, so a serialization failure still rolls the
                // session back.
                string jsonData = iCommonFunctionFrameDAL.SerializeJosn(packNumberRelatedInformationDTOs);

                iGenericLazyLoadingFrameDAL.Commit();

                return jsonData;
            }
            catch (Exception ex)
            {
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                Query = "";
                packNumberRelatedInformationDTOs = null;
                iCommonFunctionFrameDAL = null;
            }
        }

      
        /// <summary>
        /// Resets a pack number to the starting status of its packing's transaction type and
        /// removes that packing's detail rows for it. Both steps share one transaction.
        /// </summary>
        public string UpdateGivenPackNumberStatus(int PackingId, int PackNumberId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            String Query = "";
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Status is copied from the FROMPACKSTATUS of the business transaction type linked
                // to the packing. After this update the pack again passes the status filter in
                // GetPackNumberRelatedDetails for that type. If the packing id does not exist, no
                // row is updated.
                Query = @"update  TpackNumber set  Status=b.FROMPACKSTATUS
            from Tpacking a, MbiztransactionType b
             where 1=1
             and a.BiztransactionTypeid=b.BiztransactionTypeid  
            and a.Packingid=:packingid 
            and TpackNumber.PACKNUMBERID=:packnumberid 
";

                Query = Query.Replace(":packingid", PackingId.ToString());
                Query = Query.Replace(":packnumberid", PackNumberId.ToString());

                iGenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);

            

                // This removes only the detail rows that tie this pack to this packing header
                // under the fixed header type id. If the delete fails, the catch also undoes the
                // status change above, because it has not been committed yet.
                Query = @"delete from TPACKDETAIL where OBJECTHEADERID=:packingid  and OBJECTHEADERTYPEID=-1399999916 and PACKNUMBERID=:packnumberid";
                Query = Query.Replace(":packingid", PackingId.ToString());
                Query = Query.Replace(":packnumberid", PackNumberId.ToString());

                iGenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);

                iGenericLazyLoadingFrameDAL.Commit();

                return "Record Updated/Deleted susccessfully..";
            }
            catch (Exception ex)
            {
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                Query = "";
                iCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Type 0 sets a RECEIVED pack's quantity to Quantity, and Type 1 deletes the pack. Either
        /// way, lot, document, ledger and stock position totals are then recomputed from the
        /// remaining packs. Other Type values are rejected.
        /// </summary>
        public string UpdatePackNumberQuantityAndDeletePackNumber(int Type, int PackNumberId, double Quantity, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            String Query = "";
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            IFillFrameDLLEventLogDTO iFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

            EventLogDTO eventLogDTO = new EventLogDTO();

            String PackNumber = "";

            double ExixtingQuantity = 0;

            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Number and GoodQuantity are read before any change, so the log message can show
                // the old quantity.
                TalraVia.Poco.PackNumber packNumber = iGenericLazyLoadingFrameDAL.Get<TalraVia.Poco.PackNumber>(PackNumberId, LoginDTO);

                PackNumber = packNumber.Number;
                ExixtingQuantity = packNumber.GoodQuantity;


                // The status guard runs before any write. When it fails, the rollback has nothing
                // to undo.
                Query = @"SELECT COUNT(*) from TPACKNUMBER WHERE PACKNUMBERID=:packnumberid AND STATUS='RECEIVED'";
                Query = Query.Replace(":packnumberid", PackNumberId.ToString());

                int totalCount = iGenericLazyLoadingFrameDAL.TotalCountSqlNew(Query, LoginDTO, true, false);

                if (totalCount == 0)
                {
                    throw new MethodNotAllowedException("PackNumber Status is not received..Unable to proceed..");
                }





                if (Type == 0)
                {
                    // The message records the old and new values, e.g. "from: 20 to:25". These use
                    // the current culture's number format, unlike the value placed in the SQL.
                    eventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog("Upadted PackNumber :" + PackNumber + " from: " + ExixtingQuantity.ToString() + " to:"
                        + Quantity.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999323, -1, -1, PackNumberId, -1, -1, LoginDTO);
                    // Any leftover #TEMP and #TEMP1 on the connection are dropped first so that
                    // SELECT INTO does not fail. The batch then sets all pack and pack detail
                    // quantities to the new value. It resums the lot over all its packs, so packs
                    // of 10, 20 and 30 with 20 changed to 25 give 65. That sum is written to the
                    // lot detail rows and passed on to the receipt document lines, their header
                    // totals and their stock ledger rows. Finally, each touched stock position is
                    // rebuilt as the net of its type 0 minus type 1 ledger quantities.
                    Query = @"IF OBJECT_ID('TEMPDB.DBO.#TEMP', 'U') IS NOT NULL
              DROP TABLE #TEMP;

            IF OBJECT_ID('TEMPDB.DBO.#TEMP1', 'U') IS NOT NULL
              DROP TABLE #TEMP1;

            DECLARE @PACKNUMBERID INT
            DECLARE @PACKQTY NUMERIC(18, 4)

            SET @PACKNUMBERID = :packnumberid
            SET @PACKQTY = :packqty

            UPDATE TPACKNUMBER
            SET QUANTITY = @PACKQTY,
                   NETQUANTITY = @PACKQTY,
                   GOODQUANTITY = @PACKQTY,
                   NETWEIGHT = @PACKQTY
            WHERE PACKNUMBERID = @PACKNUMBERID
                   AND STATUS = 'RECEIVED'

            UPDATE TPACKDETAIL
            SET QUANTITY = @PACKQTY,
                   NETQUANTITY = @PACKQTY,
                   GOODQUANTITY = @PACKQTY,
                   NETWEIGHT = @PACKQTY,
                   TAREWEIGHT = @PACKQTY,
                   PLANNEDQUANTITY = @PACKQTY
            WHERE PACKNUMBERID = @PACKNUMBERID

            DECLARE @LOTID AS INT

            SELECT @LOTID = LOTID
            FROM TPACKNUMBER
            WHERE PACKNUMBERID = @PACKNUMBERID

            SELECT LOTID,
                   SUM(QUANTITY) QUANTITY
            INTO   #TEMP
            FROM TPACKNUMBER
            WHERE LOTID = @LOTID
            GROUP BY LOTID

            UPDATE TLOTDETAIL
            SET    QUANTITY = SUB.QUANTITY,
                   GOODQUANTITY = SUB.QUANTITY,
                   PLANNEDQUANTITY = SUB.QUANTITY
            FROM   #TEMP SUB
            WHERE  1 = 1
                   AND TLOTDETAIL.LOTID = SUB.LOTID

            SELECT A.OBJECTID AS DOCUMENTDETAILID,
                   A.QUANTITY,
                   A.OBJECTHEADERID AS DOCUMENTID
            INTO   #TEMP1
            FROM TLOTDETAIL A,
            #TEMP B
            WHERE  1 = 1
                   AND A.OBJECTTYPEID = -1899997854
                   AND a.STOCKPOSTTYPE=0
                   AND A.LOTID = B.LOTID

            UPDATE TMMDETAIL
            SET TRANSACTIONQUANTITY = B.QUANTITY,
                   TRANSACTIONACTUALQUANTITY = B.QUANTITY,
                   ACTUALQUANTITY = B.QUANTITY,
                   ITEMPOSTEDQUANTITY = B.QUANTITY,
                   GOODQUANTITY = B.QUANTITY
            FROM   #TEMP1 B
            WHERE  1 = 1
                   AND TMMDETAIL.DOCUMENTDETAILID = B.DOCUMENTDETAILID

            UPDATE TMMHEAD
            SET TOTALQUANTITY = SUB.GOODQUANTITY
            FROM   (SELECT SUM(A.GOODQUANTITY) GOODQUANTITY,
                           A.DOCUMENTID
                    FROM   TMMDETAIL A,
            #TEMP1 B
                    WHERE A.DOCUMENTID = B.DOCUMENTID
                    GROUP BY A.DOCUMENTID) SUB
            WHERE  1 = 1
                   AND TMMHEAD.DOCUMENTID = SUB.DOCUMENTID

            UPDATE TSTOCKLEDGER
            SET    TRANSACTIONQUANTITY = B.QUANTITY,
                   QUANTITY = B.QUANTITY,
                   GOODQUANTITY = B.QUANTITY,
                   TRANSACTIONACTUALQUANTITY = B.QUANTITY,
                   ACTUALQUANTITY = B.QUANTITY
            FROM   #TEMP1 B
            WHERE  1 = 1
                   AND TSTOCKLEDGER.OBJECTDETAILID = B.DOCUMENTDETAILID
                   AND TSTOCKLEDGER.OBJECTDETAILTYPEID = -1899997854

            UPDATE TSTOCKPOSITION
            SET QUANTITY = SUB.QUANTITY
            FROM   (SELECT c.OUID,
                           c.ITEMID,
                           c.SKUID,
                           c.STOREID,
                           SUM(CASE
                                 WHEN c.STOCKPOSTTYPE = 0 THEN c.GOODQUANTITY
                                 ELSE -1 * c.GOODQUANTITY
                               END) QUANTITY
                    FROM   TSTOCKLEDGER A,
            #TEMP1 B,TSTOCKLEDGER c
                    WHERE A.OBJECTID = B.DOCUMENTID
                           AND A.OBJECTTYPEID = -1899997952
                           AND 1 = 1
                           AND c.STOCKPOSTTYPE IN( 0, 1 )
                  AND a.OUID = c.OUID
                  AND a.ITEMID = c.ITEMID
                  AND a.SKUID = c.SKUID
                  AND a.STOREID = c.STOREID 

                    GROUP BY c.OUID,
                              c.ITEMID,
                              c.SKUID,
                              c.STOREID) SUB
            WHERE  1 = 1
                   AND TSTOCKPOSITION.OUID = SUB.OUID
                   AND TSTOCKPOSITION.ITEMID = SUB.ITEMID
                   AND TSTOCKPOSITION.SKUID = SUB.SKUID
                   AND TSTOCKPOSITION.STOREID = SUB.STOREID 
";

                    Query = Query.Replace(":packnumberid", PackNumberId.ToString());
                    // The invariant culture writes 12.5 as "12.5", never "12,5", so the SQL
                    // numeric literal parses regardless of the server's culture.
                    Query = Query.Replace(":packqty", Quantity.ToString(CultureInfo.InvariantCulture));

                    // The whole batch runs as one command inside the open transaction, so a
                    // failure in any statement rolls back the earlier ones.
                    iGenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);
                }
                else if (Type == 1)
                {
                    // The event log entry is only built here. It is saved after the delete
                    // commits.
                    eventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog("Deleted PackNumber :" + PackNumber, "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999323, -1, -1, PackNumberId, -1, -1, LoginDTO);
                    // @LOTID is read before the pack row is deleted, because afterwards it can no
                    // longer be looked up. Since there is no GROUP BY and ISNULL wraps the sum,
                    // #TEMP always gets one row. Deleting the last pack of a lot therefore sets
                    // its totals to 0, and deleting a 20 from packs of 10 and 20 leaves 10. The
                    // remaining steps match the quantity-edit batch.
                    Query = @"IF OBJECT_ID('TEMPDB.DBO.#TEMP', 'U') IS NOT NULL
             DROP TABLE #TEMP;

           IF OBJECT_ID('TEMPDB.DBO.#TEMP1', 'U') IS NOT NULL
             DROP TABLE #TEMP1;

           DECLARE @PACKNUMBERID INT
            SET @PACKNUMBERID = :packnumberid

           DECLARE @LOTID AS INT
           SELECT @LOTID = LOTID
           FROM TPACKNUMBER
           WHERE PACKNUMBERID = @PACKNUMBERID

         
         


            delete from TPACKDETAIL where 1=1 and PACKNUMBERID=@PACKNUMBERID
            delete from TPACKNUMBER where 1=1 and PACKNUMBERID =@PACKNUMBERID


          

           SELECT @LOTID AS LOTID,
                  ISNULL(SUM(QUANTITY), 0) QUANTITY
           INTO   #TEMP
           FROM TPACKNUMBER
           WHERE LOTID = @LOTID

           UPDATE TLOTDETAIL
           SET    QUANTITY = SUB.QUANTITY,
                  GOODQUANTITY = SUB.QUANTITY,
                  PLANNEDQUANTITY = SUB.QUANTITY
           FROM   #TEMP SUB
           WHERE  1 = 1
                  AND TLOTDETAIL.LOTID = SUB.LOTID

           SELECT A.OBJECTID AS DOCUMENTDETAILID,
                  A.QUANTITY,
                  A.OBJECTHEADERID AS DOCUMENTID
           INTO   #TEMP1
           FROM TLOTDETAIL A,
           #TEMP B
           WHERE  1 = 1
                  AND A.OBJECTTYPEID = -1899997854
                  AND a.STOCKPOSTTYPE=0
                  AND A.LOTID = B.LOTID

           UPDATE TMMDETAIL
           SET TRANSACTIONQUANTITY = B.QUANTITY,
                  TRANSACTIONACTUALQUANTITY = B.QUANTITY,
                  ACTUALQUANTITY = B.QUANTITY,
                  ITEMPOSTEDQUANTITY = B.QUANTITY,
                  GOODQUANTITY = B.QUANTITY
           FROM   #TEMP1 B
           WHERE  1 = 1
                  AND TMMDETAIL.DOCUMENTDETAILID = B.DOCUMENTDETAILID

           UPDATE TMMHEAD
           SET TOTALQUANTITY = SUB.GOODQUANTITY
           FROM   (SELECT SUM(A.GOODQUANTITY) GOODQUANTITY,
                          A.DOCUMENTID
                   FROM   TMMDETAIL A,
           #TEMP1 B
                   WHERE A.DOCUMENTID = B.DOCUMENTID
                   GROUP BY A.DOCUMENTID) SUB
           WHERE  1 = 1
                  AND TMMHEAD.DOCUMENTID = SUB.DOCUMENTID

           UPDATE TSTOCKLEDGER
           SET    TRANSACTIONQUANTITY = B.QUANTITY,
                  QUANTITY = B.QUANTITY,
                  GOODQUANTITY = B.QUANTITY,
                  TRANSACTIONACTUALQUANTITY = B.QUANTITY,
                  ACTUALQUANTITY = B.QUANTITY
           FROM   #TEMP1 B
           WHERE  1 = 1
                  AND TSTOCKLEDGER.OBJECTDETAILID = B.DOCUMENTDETAILID
                  AND TSTOCKLEDGER.OBJECTDETAILTYPEID = -1899997854

           UPDATE TSTOCKPOSITION
           SET QUANTITY = SUB.QUANTITY
           FROM   (SELECT c.OUID,
                          c.ITEMID,
                          c.SKUID,
                          c.STOREID,
                          SUM(CASE
                                WHEN c.STOCKPOSTTYPE = 0 THEN c.GOODQUANTITY
                                ELSE -1 * c.GOODQUANTITY
                              END) QUANTITY
                   FROM   TSTOCKLEDGER A,
           #TEMP1 B,TSTOCKLEDGER c
                   WHERE A.OBJECTID = B.DOCUMENTID
                          AND A.OBJECTTYPEID = -1899997952
                          AND 1 = 1
                          AND c.STOCKPOSTTYPE IN( 0, 1 )
                 AND a.OUID = c.OUID
                 AND a.ITEMID = c.ITEMID
                 AND a.SKUID = c.SKUID
                 AND a.STOREID = c.STOREID

                   GROUP BY c.OUID,
                             c.ITEMID,
                             c.SKUID,
                             c.STOREID) SUB
           WHERE  1 = 1
                  AND TSTOCKPOSITION.OUID = SUB.OUID
                  AND TSTOCKPOSITION.ITEMID = SUB.ITEMID
                  AND TSTOCKPOSITION.SKUID = SUB.SKUID
                  AND TSTOCKPOSITION.STOREID = SUB.STOREID 
";

                    // Only the id is substituted. This batch has no quantity placeholder.
                    Query = Query.Replace(":packnumberid", PackNumberId.ToString());


                    // The deletes and recalculations execute on the same transaction as the status
                    // check above.
                    iGenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);

                    iGenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);

                }
                else
                {
                    // This check comes after the status guard, so a pack that is not RECEIVED
                    // reports the status error even when Type is also invalid.
                    throw new MethodNotAllowedException("Only Type 0 and 1 are supported..");
                }

                // The pack changes are committed before the log is written, so a failure while
                // logging cannot undo them.
                iGenericLazyLoadingFrameDAL.Commit();


                // save event log in seperate transaction

                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The DTO filled in the chosen branch is converted into the persisted event log
                // entity.
                Evrenia.FrameworkDAL.Poco.Event.EventLog eventLog = iCommonFunctionFrameDAL.GenericConversionDToToPoco<Evrenia.FrameworkDAL.Poco.Event.EventLog>(eventLogDTO);

                // The log is saved through a new data access object. If this fails, the catch
                // rolls back only this second transaction, and the committed pack changes remain.
                iGenericLazyLoadingFrameDAL.SaveWithoutWorkFlow<FrameworkDAL.Poco.Event.EventLog>(eventLog, LoginDTO);

                iGenericLazyLoadingFrameDAL.Commit();

                return "Record Updated/Deleted susccessfully..";
            }
            catch (Exception ex)
            {
                // Rollback targets whichever data access object is current: the first before its
                // commit, the second after it.
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                Query = "";
                iCommonFunctionFrameDAL = null;
                iFillFrameDLLEventLogDTO = null;
                eventLogDTO = null;
                PackNumber = "";

            }
        }
    }
}
