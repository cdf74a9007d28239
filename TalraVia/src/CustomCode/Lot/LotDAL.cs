/*
 * Builds and runs SQL and HQL for lots (TLOT) and their detail rows (TLOTDETAIL). Delete and
 * update methods only return SQL text, and the caller runs it. The query methods run through the
 * framework's NHibernate data-access classes. They read control values from a CriteriaDTO by
 * scanning every section's attribute list for known field names. ApplySelectListForLot or
 * ApplySelectListForLotDetail then maps screen field names to query columns before grouping
 * clauses are added. GetLotSelectListForQuantity's first-in-first-out mode runs three statements
 * on one lazy-loading session, since its later statements read temporary tables made by the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Lot;
using TalraVia.DTO.LotDetail;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.Lot
{
    /// <summary>
    /// Lot data access behind ILotDAL; it keeps no fields, so every method builds its own framework
    /// helpers and the instance holds no state between calls.
    /// </summary>
    public class LotDAL : ILotDAL
    {
        /// <summary>
        /// Returns one SQL batch of two DELETE statements for the given lot; nothing is executed
        /// here.
        /// </summary>
        public string DeleteLotWithDetails(int LotId)
        {
            try
            {
                // Detail rows come first in the batch, ahead of the TLOT row that shares their
                // LOTID. The id is written as a quoted string literal, so the database compares
                // LOTID against text.
                string Hql = "DELETE FROM TLOTDETAIL WHERE LOTID ='" + LotId.ToString() + "' ";
                Hql = Hql + "DELETE FROM TLOT WHERE LOTID ='" + LotId.ToString() + "' ";
                return Hql;
            }
            catch (Exception e)
            { throw e; }

        }


        /// <summary>
        /// Returns a DELETE for only the detail rows of one lot, leaving the TLOT row in place; the
        /// caller executes it.
        /// </summary>
        public string DeleteLotDetail(int LotId)
        {
            try
            {
                return "DELETE FROM TLOTDETAIL WHERE LOTID ='" + LotId.ToString() + "' ";
            }
            catch (Exception e)
            { throw e; }

        }

        /// <summary>
        /// Returns a DELETE for only the TLOT header row of one lot. Detail rows with the same
        /// LOTID are not touched, so callers wanting both use DeleteLotWithDetails or run
        /// DeleteLotDetail first.
        /// </summary>
        public string DeleteLot(int LotId)
        {
            try
            {
                return "DELETE FROM TLOT WHERE LOTID ='" + LotId.ToString() + "' ";
            }
            catch (Exception e)
            { throw e; }



        }


        /// <summary>
        /// Returns a DELETE of detail rows matched on all four object fields at once, across every
        /// lot. Unlike the LOTID deletes, the values here are unquoted numbers.
        /// </summary>
        public string DeleteLotDetailBasedOnObjectDatas(int BizTransactionTypeId, int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId)
        {
            try
            {
                return "DELETE FROM TLOTDETAIL WHERE BIZTRANSACTIONTYPEID =" + BizTransactionTypeId.ToString() + " AND OBJECTHEADERTYPEID = "
                     + ObjectHeaderTypeId.ToString() + " AND OBJECTHEADERID =" + ObjectHeaderId.ToString() + " AND OBJECTTYPEID = " + ObjectTypeId.ToString();
            }
            catch (Exception e)
            { throw e; }

        }


        #region GetLotForQuantity
        /// <summary>
        /// Returns pending-picklist rows of lots with stock. The query shape comes from criteria
        /// fields "type" and "fifoqty". Type 1 and Type 2 use plain aggregate queries. Otherwise
        /// fifoqty 1 lists lots with extra info, and fifoqty 0 spreads the requested quantity
        /// "inpqty" across lots in LOTID order.
        /// </summary>
        public List<LotDetailPendingPicklistDTO> GetLotSelectListForQuantity(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            // Created only in the first-in-first-out branch. The catch block relies on it staying
            // null elsewhere, so it rolls back only when that session exists.
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                // Defaults used when the criteria omit a field. -1 means no fifotag was sent, and
                // the working OU of the login is used unless an "ouid" field overrides it.
                int FifoTag = -1;
                int FifoQty = 1;
                int IsStock = 0;
                int OUId = LoginDTO.WorkOUId;
                int Type = 0;
                decimal InputQuantity = 0;

                if (CriteriaDTO != null)
                {
                    // Field names are compared in lower case, so "FifoTag" and "fifotag" both
                    // match. If a name appears more than once, the last one read wins. Convert
                    // throws on text that is not a number, and the catch rethrows that.
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList.Count; j++)
                    {
                        for (int i = 0; i < CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList.Count; i++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "fifotag")
                                FifoTag = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                                OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "type")
                                Type = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "fifoqty")
                                FifoQty = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "inpqty")
                                InputQuantity = Convert.ToDecimal(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "isstock")
                                IsStock = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);

                        }
                    }
                }

                string Hql = " "; // for quantity
                if (Type == 1) // for ITN only
                {
                    // Net quantity per lot and pack: rows with STOCKPOSTTYPE 0 add GOODQUANTITY
                    // and rows with 1 subtract its absolute value. AvailableLotQuantity is that
                    // net minus the summed marked quantity. For example 0:+50, 1:-10 with 5 marked
                    // gives 40 good and 35 available. The "1=1" lets criteria be added as AND
                    // clauses.
                    Hql = "SELECT  B.OUID as OUId,A.ITEMID as ItemId,A.SKUID as SkuId,B.PACKID as LotPicklistPackId,A.LOTNUMBER as LotPicklistNumber,\r\n" +
                        "            A.LotId as LotPicklistId,SUM(CASE B.STOCKPOSTTYPE when 0 THEN B.GOODQUANTITY  \r\n" +
                        "            WHEN 1 THEN abs(B.GOODQUANTITY) * -1 END)  AS GoodQuantity, \r\n" +
                        "            Sum(Isnull(b.MARKEDGOODQUANTITY, 0))                           AS MarkedGoodQuantity,\r\n" +
                        "            ( Isnull(Sum(CASE\r\n" +
                        "                    WHEN b.stockposttype = 0 THEN b.goodquantity\r\n" +
                        "                    WHEN b.stockposttype = 1 THEN abs(B.GOODQUANTITY) * -1\r\n" +
                        "                    END), 0) - Sum(Isnull(b.MARKEDGOODQUANTITY, 0)) ) AS AvailableLotQuantity\r\n" +
                        "            FROM TLOT A , TLOTDETAIL B WHERE \r\n" +
                        "            1=1 AND A.LOTID=B.LOTID \r\n";
                }
                else if (Type == 2) // for STN only
                {
                    // Same net and available sums as the Type 1 query, plus B.OTHERQUANTITY as a
                    // plain column. That column is why the Type 2 grouping further down also
                    // groups by it.
                    Hql = "SELECT  B.OUID as OUId,A.ITEMID as ItemId,A.SKUID as SkuId,B.PACKID as LotPicklistPackId,A.LOTNUMBER as LotPicklistNumber,\r\n" +
                "            A.LotId as LotPicklistId,SUM(CASE B.STOCKPOSTTYPE when 0 THEN B.GOODQUANTITY  \r\n" +
                "            WHEN 1 THEN abs(B.GOODQUANTITY) * -1 END)  AS GoodQuantity,  \r\n" +
                "            B.OTHERQUANTITY as OtherQuantity,\r\n" +
                "            Sum(Isnull(b.MARKEDGOODQUANTITY, 0))                           AS MarkedGoodQuantity,\r\n" +
                "            ( Isnull(Sum(CASE\r\n" +
                "                    WHEN b.stockposttype = 0 THEN b.goodquantity\r\n" +
                "                    WHEN b.stockposttype = 1 THEN abs(B.GOODQUANTITY) * -1\r\n" +
                "                    END), 0) - Sum(Isnull(b.MARKEDGOODQUANTITY, 0)) ) AS AvailableLotQuantity\r\n" +
                "            FROM TLOT A , TLOTDETAIL B WHERE \r\n" +
                "            1=1 AND A.LOTID=B.LOTID \r\n";
                }
                else
                {
                    if (FifoQty == 1)
                    {
                        // TLOTINFO is LEFT JOINed so lots without an info row still appear. Its
                        // text columns are wrapped in MAX because the query is grouped per lot and
                        // pack, and isnull turns a missing info row into empty strings. The :ouid
                        // placeholder is filled near the end of the method.
                        Hql = "Select  \r\n" +
                        "                a.LOTID as LotPicklistId ," +
                         "a.LOTNUMBER as LotPicklistNumber,b.packid as LotPicklistPackId,a.skuid as SkuId,a.ITEMID as ItemId,a.MRPRATE as MRPRate,a.ITEMPOSTEDCOST as LotPostedCost,a.LOTDATE as LotPicklistDate,a.LOTEXPIRYDATE as LotPicklistExpiryDate,\r\n" +
                        "                sum(case when B.stockposttype=0 then GoodQuantity else GoodQuantity * -1 end ) as GoodQuantity,\r\n" +
                        "                Sum(Isnull(b.MARKEDGOODQUANTITY, 0))                           AS MarkedGoodQuantity,\r\n" +
                        "                ( Isnull(Sum(CASE\r\n" +
                        "                        WHEN b.stockposttype = 0 THEN b.goodquantity\r\n" +
                        "                        WHEN b.stockposttype = 1 THEN (B.GOODQUANTITY) * -1\r\n" +
                        "                        END), 0) - Sum(Isnull(b.MARKEDGOODQUANTITY, 0)) ) AS AvailableLotQuantity,\r\n" +
                        "\r\n" +
                        "                 MAX(isnull(linfo.PRODUCTCODE,'')) as ProductCode,\r\n" +
                        "                 MAX(isnull(linfo.DGSETSLNO,'')) as DGSETSLNO,\r\n" +
                        "                 MAX(isnull(linfo.KRM,'')) as KRM ,\r\n" +
                        "                 MAX(isnull(linfo.ENGINE,'')) as Engine,\r\n" +
                        "                 MAX(isnull(linfo.ALTERNATER,'')) as Alternater,\r\n" +
                        "                 MAX(isnull(linfo.CPNL,'')) as CPNL \r\n" +
                        "                from TLOT a\r\n" +
                        "                    LEFT OUTER JOIN TLOTINFO linfo on (a.LotId=linfo.LotId)\r\n" +
                        "                 , TLOTDETAIL b\r\n" +
                        "                where\r\n" +
                        "                a.lotid=b.lotid \r\n" +
                        "                and b.OUID =:ouid\r\n" +
                        "                and b.STOCKPOSTTYPE in (0,1)  \r\n";
                    }
                    else if (FifoQty == 0)
                    {
                        #region FirstInFirstOUt
                        // One lazy-loading session runs all three FIFO statements. SQL Server
                        // drops #temp tables when the session ends, so #temp1 and #TEMP2 must stay
                        // on this same session.
                        GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                        // Writes every lot with a positive net quantity into #temp1. Each row gets
                        // a serial number slno by ascending LOTID, and that order decides which
                        // lot is drawn from first.
                        string Hql1 = "Select  \r\n" +
                        "            ROW_NUMBER() Over(order by a.LOTID) as slno ,a.LOTID as LotPicklistId ," +
                        "a.LOTNUMBER as LotPicklistNumber,b.packid as LotPicklistPackId,a.skuid as SkuId,a.ITEMID as ItemId,a.MRPRATE as MRPRate,\r\n" +
                        "            sum(case when B.stockposttype=0 then GoodQuantity else GoodQuantity * -1 end ) as GoodQuantity,\r\n" +
                        "            Sum(Isnull(b.MARKEDGOODQUANTITY, 0))                           AS MarkedGoodQuantity,\r\n" +
                        "            ( Isnull(Sum(CASE\r\n" +
                        "                    WHEN b.stockposttype = 0 THEN b.goodquantity\r\n" +
                        "                    WHEN b.stockposttype = 1 THEN (B.GOODQUANTITY) * -1\r\n" +
                        "                    END), 0) - Sum(Isnull(b.MARKEDGOODQUANTITY, 0)) ) AS AvailableLotQuantity into #temp1 \r\n" +
                        "            from TLOT a , TLOTDETAIL b\r\n" +
                        "            where\r\n" +
                        "            a.lotid=b.lotid \r\n" +
                        "            and b.OUID =:ouid\r\n" +
                        "            and b.STOCKPOSTTYPE in (0,1)  \r\n";

                        // Criteria must be applied before the GROUP BY and HAVING are added.
                        // Otherwise the added conditions would land after the grouping clause.
                        Hql1 = ApplySelectListForLot(Hql1, CriteriaDTO, LoginDTO);
                        Hql1 = ApplySelectListForLot(Hql1, LoginDTO.UserCriteriaDTO, LoginDTO);
                        Hql1 = Hql1 + "group by a.LOTID,itemid,skuid,b.packid,a.LOTNUMBER,a.MRPRATE " +
                            "\r\nhaving sum(case when B.stockposttype=0 then GoodQuantity else GoodQuantity * -1 end ) > 0\r\n";
                        // Here the OU id goes in by plain text replacement instead of
                        // ChangedByNamedParam, because this statement is executed directly below.
                        Hql1 = Hql1.Replace(":ouid", OUId.ToString());

                        GenericNhibernateLazyLoadingFrameDAL.ExceuteQuery(Hql1, LoginDTO, null);

                        // The cursor walks #temp1 by slno and copies each row into #TEMP2 with the
                        // quantity taken from that lot, never more than its GOODQUANTITY. The
                        // SELECT ... WHERE 1 <> 1 creates #TEMP2 empty with #temp1's columns.
                        // Example: input 30, lots with 20, 15 and 10. Lot 1 gives 20 and leaves
                        // 10. Lot 2 gives 10 and leaves 0. Lot 3 gives 0.
                        string Hql2 = "SELECT SLNO,\r\n" +
                                "                LOTPICKLISTID,\r\n" +
                                "                LOTPICKLISTNUMBER,\r\n" +
                                "                LOTPICKLISTPACKID,\r\n" +
                                "                SKUID,\r\n" +
                                "                ITEMID,\r\n" +
                                "                MRPRATE,\r\n" +
                                "                GOODQUANTITY,\r\n" +
                                "                MARKEDGOODQUANTITY,\r\n" +
                                "                AVAILABLELOTQUANTITY,\r\n" +
                                "                AVAILABLELOTQUANTITY AS FINALBALNCEQUANTITY\r\n" +
                                "            INTO   #TEMP2\r\n" +
                                "            FROM   #TEMP1\r\n" +
                                "            WHERE  1 <> 1\r\n" +
                                "            DECLARE @INPUTQUANTITY NUMERIC(18, 4)\r\n" +
                                "            DECLARE @INPUTBALQUANTITY NUMERIC(18, 4)\r\n" +
                                "            SET @INPUTQUANTITY= :inpqty \r\n" +
                                "            DECLARE @SLNO INT\r\n" +
                                "            DECLARE CUR CURSOR FOR\r\n" +
                                "            SELECT SLNO\r\n" +
                                "            FROM   #TEMP1\r\n" +
                                "            OPEN CUR\r\n" +
                                "            FETCH NEXT FROM CUR INTO @SLNO\r\n" +
                                "            WHILE @@FETCH_STATUS = 0\r\n" +
                                "            BEGIN\r\n" +
                                "                PRINT @SLNO\r\n" +
                                "                INSERT INTO #TEMP2\r\n" +
                                "                SELECT SLNO,\r\n" +
                                "                        LOTPICKLISTID,\r\n" +
                                "                        LOTPICKLISTNUMBER,\r\n" +
                                "                        LOTPICKLISTPACKID,\r\n" +
                                "                        SKUID,\r\n" +
                                "                        ITEMID,\r\n" +
                                "                        MRPRATE,\r\n" +
                                "                        GOODQUANTITY,\r\n" +
                                "                        MARKEDGOODQUANTITY,\r\n" +
                                "                        AVAILABLELOTQUANTITY,\r\n" +
                                "                        CASE\r\n" +
                                "                        WHEN @SLNO = 1 THEN\r\n" +
                                "                            CASE\r\n" +
                                "                            WHEN GOODQUANTITY - @INPUTQUANTITY < 0 THEN GOODQUANTITY\r\n" +
                                "                            ELSE @INPUTQUANTITY\r\n" +
                                "                            END\r\n" +
                                "                        ELSE\r\n" +
                                "                            CASE\r\n" +
                                "                            WHEN GOODQUANTITY - @INPUTBALQUANTITY < 0 THEN GOODQUANTITY\r\n" +
                                "                            ELSE @INPUTBALQUANTITY\r\n" +
                                "                            END\r\n" +
                                "                        END AS FINALBALNCEQUANTITY\r\n" +
                                "                FROM   #TEMP1\r\n" +
                                "                WHERE  SLNO = @SLNO\r\n" +
                                "                SELECT @INPUTBALQUANTITY = CASE\r\n" +
                                "                                            WHEN @SLNO = 1 THEN\r\n" +
                                "                                                CASE\r\n" +
                                "                                                WHEN @INPUTQUANTITY - GOODQUANTITY > 0 THEN @INPUTQUANTITY - GOODQUANTITY\r\n" +
                                "                                                ELSE 0\r\n" +
                                "                                                END\r\n" +
                                "                                            ELSE\r\n" +
                                "                                                CASE\r\n" +
                                "                                                WHEN @INPUTBALQUANTITY - GOODQUANTITY > 0 THEN @INPUTBALQUANTITY - GOODQUANTITY\r\n" +
                                "                                                ELSE 0\r\n" +
                                "                                                END\r\n" +
                                "                                            END\r\n" +
                                "                FROM   #TEMP1\r\n" +
                                "                WHERE  SLNO = @SLNO\r\n" +
                                "                PRINT @INPUTBALQUANTITY\r\n" +
                                "                FETCH NEXT FROM CUR INTO @SLNO\r\n" +
                                "            END\r\n" +
                                "            CLOSE CUR\r\n" +
                                "            DEALLOCATE CUR \r\n";

                        // InputQuantity is written with decimal.ToString(), which follows the
                        // current culture. The text then goes into the NUMERIC assignment.
                        Hql2 = Hql2.Replace(":inpqty", InputQuantity.ToString());

                        GenericNhibernateLazyLoadingFrameDAL.ExceuteQuery(Hql2, LoginDTO, null);

                        // Reads the allocation back and reports each lot's allocated quantity as
                        // GoodQuantity. Lots that received nothing (zero) are filtered out, so
                        // only lots actually drawn from are returned.
                        string Hql3 = "Select  \r\n" +
                                    "             a.LotPicklistId as LotPicklistId ,a.LotPicklistNumber as LotPicklistNumber,a.LotPicklistPackId as LotPicklistPackId,a.skuid as SkuId,a.ITEMID as ItemId,a.MRPRATE as MRPRate,\r\n" +
                                    "             a.FINALBALNCEQUANTITY as GoodQuantity,\r\n" +
                                    "             a.MarkedGoodQuantity                        AS MarkedGoodQuantity,         \r\n" +
                                    "                     a.AvailableLotQuantity AS AvailableLotQuantity\r\n" +
                                    "             from #TEMP2 a\r\n" +
                                    "             where\r\n" +
                                    "             1=1 and a.FINALBALNCEQUANTITY>0  \r\n";

                        List<LotDetailPendingPicklistDTO> Obj1 = new List<LotDetailPendingPicklistDTO>();
                        // Runs on the same session as the two statements before, so #TEMP2 is
                        // still visible. -1, -1 requests no paging, so FirstNumber and MaxResult
                        // are ignored in this mode.
                        Obj1 = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<LotDetailPendingPicklistDTO>(Hql3, LoginDTO, -1, -1, null);

                        // The commit ends the session and its temp tables. This branch returns
                        // here and skips the criteria, grouping and FifoTag sort below.
                        GenericNhibernateLazyLoadingFrameDAL.Commit();

                        return Obj1;
                        #endregion
                    }
                }

                // Criteria sent with the request are applied first, then the criteria stored on
                // the login, both before the grouping text is added.
                Hql = ApplySelectListForLot(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplySelectListForLot(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Keeps only lots whose net good quantity is above zero. The Type 1 and Type 2
                // queries place the STOCKPOSTTYPE filter here rather than in their base text.
                if (Type == 1) // for ITN only
                    Hql = Hql + "AND B.STOCKPOSTTYPE IN ( 0, 1 )\r\nGROUP BY B.LOTID,A.ITEMID,A.SKUID,A.LOTNUMBER,b.OUID,B.PACKID,A.LotId\r\nHAVING SUM(CASE B.STOCKPOSTTYPE when 0 THEN B.GOODQUANTITY WHEN 1 \r\nTHEN abs(B.GOODQUANTITY) * -1 END )  > 0";
                else if (Type == 2) // for STN only
                    Hql += "AND B.STOCKPOSTTYPE IN ( 0, 1 )\r\nGROUP BY B.LOTID,A.ITEMID,A.SKUID,A.LOTNUMBER,b.OUID,B.PACKID,A.LotId,B.OTHERQUANTITY\r\nHAVING SUM(CASE B.STOCKPOSTTYPE when 0 THEN B.GOODQUANTITY WHEN 1 \r\nTHEN abs(B.GOODQUANTITY) * -1 END )  > 0 \r\nAND B.OTHERQUANTITY=0";
                else
                {
                    Hql = Hql + "group by a.LOTID,a.itemid,a.skuid,b.packid,a.LOTNUMBER,a.MRPRATE,a.ITEMPOSTEDCOST,a.LOTDATE,a.LOTEXPIRYDATE \r\n";
                    // With isstock 0 (the default) only lots with positive net quantity are kept.
                    // Any other value leaves out the HAVING, so zero or negative lots are listed
                    // too.
                    if (IsStock == 0)
                    {
                        Hql += "having sum(case when B.stockposttype=0 then GoodQuantity else GoodQuantity * -1 end ) > 0\r\n";
                    }
                }
                String[] strName = { "ouid" };
                Object[] objValue = { OUId };
                // Puts the OU id into the :ouid placeholder that the non-Type query text and its
                // criteria rely on.
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, strName, objValue);
                List<LotDetailPendingPicklistDTO> Obj = new List<LotDetailPendingPicklistDTO>();
                // FirstNumber and MaxResult page the result in the database, before the sort
                // below.
                Obj = GenericNhibernateFrameDAL.ExceuteSelectQuery<LotDetailPendingPicklistDTO>(Hql, LoginDTO, FirstNumber, MaxResult, null);
                if (FifoTag != -1)
                {
                    // Sorting runs in memory after paging, so a fifotag orders only the fetched
                    // page by lot number, not the whole result.
                    Obj = Obj.OrderBy(o => o.LotPicklistNumber).ToList();
                }
                return Obj;

            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                throw e;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                CommonFunctionFrameDAL = null;
                GenericNhibernateLazyLoadingFrameDAL = null;

            }

        }
        #endregion

        #region ApplytSelectList
        /// <summary>
        /// Maps criteria field names to columns and hands them to the framework's ApplyCriteria,
        /// which returns the extended query text. A null CriteriaDTO returns the query unchanged.
        /// </summary>
        public string ApplySelectListForLot(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Columns assume the query aliases TLOT as a and TLOTDETAIL as b. SKUId/SkuId
                    // and OUId/OUIdb are pairs of names that map to the same column.
                    string[,] FieldMapping = { 
                                            { "ItemId", "a.ItemId" },
                                            { "SKUId", "a.SKUId" },
                                            { "SkuId", "a.SKUId" },
                                            { "ProcessId", "a.ProcessId" },
                                            { "OUId", "b.OUID" },
                                            { "OUIdb", "b.OUID" },
                                            { "LotTypeId", "a.LotTypeId" },
                                            { "LotNumber", "a.LotNumber" },
                                            { "ObjectHeaderId", "b.OBJECTHEADERID" },
                                            { "ObjectId", "b.OBJECTID" },
                                            { "StoreId", "b.STOREID" }};

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldMapping, CriteriaDTO, LoginDTO);

                }
                return Hql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }

        }

        #endregion ApplyCriteria

        #region GetLotS
        /// <summary>
        /// Loads LotDetail entities with HQL against the mapped entity, not SQL. Filtering comes
        /// entirely from the request criteria and the login's criteria, through the lotdetail alias
        /// mappings.
        /// </summary>
        public IList<Poco.LotDetail> GetLotDetailForOpeningStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Hql = "";
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // "where 1=1" gives ApplyCriteria a WHERE clause it can add AND conditions to,
                // even when no criteria are given.
                Hql = "Select \r\n               lotdetail \r\n               from \r\n               LotDetail lotdetail \r\n               where 1=1  \r\n";

                Hql = ApplySelectListForLotDetail(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplySelectListForLotDetail(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // -1, -1 requests no paging, so every matching detail row is loaded.
                return GenericNhibernateLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<Poco.LotDetail>(Hql, LoginDTO, -1, -1, null);

            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                throw e;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }

        #endregion

        #region ApplytSelectList

        /// <summary>
        /// Same pattern as ApplySelectListForLot, but the targets are HQL property paths on the
        /// lotdetail alias. BizTransactionId is reached through the BizTransactionType association.
        /// </summary>
        public string ApplySelectListForLotDetail(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldMapping = { 
                                            { "BizTransactionId", "lotdetail.BizTransactionType.BIZTransaction.Id" },
                                            { "BizTransactionTypeId", "lotdetail.BizTransactionType.Id" },
                                            { "ObjectHeaderId", "lotdetail.ObjectHeaderId" },
                                            { "ObjectId", "lotdetail.ObjectId" }};

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldMapping, CriteriaDTO, LoginDTO);

                }
                return Hql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }

        }
        #endregion
        /// <summary>
        /// Returns an UPDATE that sets FROMNUMBER on one lot type; the caller executes it.
        /// </summary>
        public String UpdateLotType(int FromNumber, int LotTypeId)
        {
            try
            {
                return "UPDATE MLOTTYPE SET FROMNUMBER =" + FromNumber.ToString() + " WHERE LOTTYPEID =" + LotTypeId.ToString() + " ";
            }
            catch (Exception e)
            { throw e; }

        }

        /// <summary>
        /// Reads the highest LOTNUMBER among lots of the login's working OU for one item and SKU.
        /// It is returned as a LotNumberAttributeDTO.
        /// </summary>
        public LotNumberAttributeDTO GetMaxLotNumberAttributes(int ItemId, int SKUId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Hql = " ";
                // MAX is computed on LOTNUMBER as stored, so its ordering follows the column type.
                // With a text column "9" sorts after "10".
                Hql = "Select  \r\n" +
                "                    max(lot.LOTNUMBER) as LotNumber \r\n"
                + "                from\r\n"
                + "                    TLOT lot \r\n"
                + "                where      \r\n"
                + "                    1=1 \r\n"
                + "                    and lot.OUID =:ouid \r\n"
                + "                    and lot.ItemId =:itemid            \r\n"
                + "                    and lot.SKUId =:skuid \r\n";

                String[] strName = { "ouid", "itemid", "skuid" };
                Object[] objValue = { LoginDTO.WorkOUId, ItemId, SKUId };
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, strName, objValue);

                // The third constructor argument here is true, unlike the false used by the other
                // methods of this class.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                List<LotNumberAttributeDTO> Lots = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<LotNumberAttributeDTO>(Hql, LoginDTO, -1, -1, null);

                LotNumberAttributeDTO obj = new LotNumberAttributeDTO();

                // An empty result returns a new DTO with default values. The connection is closed
                // on both the empty and the found path before returning.
                if (Lots.Count == 0)
                {
                    GenericNhibernateLazyLoadingFrameDAL.CloseConnection();
                    return obj;
                }

                GenericNhibernateLazyLoadingFrameDAL.CloseConnection();
                //Convert To DTO
                obj = CommonFunctionFrameDAL.GenericConversionPocoToDTo<LotNumberAttributeDTO>(Lots[0]);

                return obj;
            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                throw e;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
            }

        }


        #region GetLotOPticalItemMapping
        /// <summary>
        /// Returns prefix, maximum lot and last number rows from the OpticalLot table function for
        /// one item subcategory. The subcategory comes from criteria, or failing that from the
        /// item's MITEM row.
        /// </summary>
        public List<LotMaxNoDTO> GetFromNoFromLotFunction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL LazyDAL = null;
            List<LotMaxNoDTO> labelitemmapDTO = new List<LotMaxNoDTO>();
            try
            {
                // -1 marks a value the criteria did not supply. If neither subcategory nor item
                // arrives, -1 is passed to the function as is.
                int OUId = -1;
                int Itemsubcategoryid = -1;
                int ItemId = -1;
                string strHql;

                if (CriteriaDTO != null)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList.Count; j++)
                    {
                        for (int i = 0; i < CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList.Count; i++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                                OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "itemsubcategoryid")
                                Itemsubcategoryid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "itemid")
                                ItemId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);

                        }
                    }
                }
                LazyDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Only when no subcategory was given but an item was: SUBCATEGORYID is read from
                // MITEM and carried in LotPicklistDTO.Id. If no MITEM row matches, the subcategory
                // stays -1.
                if (Itemsubcategoryid == -1 && ItemId != -1)
                {
                    string Hql2 = "select SUBCATEGORYID as Id from MITEM where ITEMID=" + ItemId;

                    List<LotPicklistDTO> Obj1 = LazyDAL.ExceuteSelectQuery<LotPicklistDTO>(Hql2, LoginDTO, -1, -1, null);
                    if (Obj1.Count > 0)
                    {
                        Itemsubcategoryid = Obj1[0].Id;
                    }
                }

                // OpticalLot is called as a table-valued function with the subcategory id as its
                // argument. The id goes into the text by string replacement.
                strHql = "Select  \r\n" +
                "              a.prefix as Prefix, \r\n" +
                "              a.maxlot as MaxLot,\r\n" +
                "              a.lastnumber as LastNo\r\n" +
                "              from OpticalLot (:itid) a \r\n";
                strHql = strHql.Replace(":itid", Itemsubcategoryid.ToString());
                labelitemmapDTO = LazyDAL.ExceuteSelectQuery<LotMaxNoDTO>(strHql, LoginDTO, -1, -1, null);

                // Commits the lazy session before returning.
                LazyDAL.Commit();
                return labelitemmapDTO;
            }
            catch (Exception e)
            {
                if (LazyDAL != null)
                    LazyDAL.Rollback();
                throw e;
            }
            finally
            {
                LazyDAL = null;
                // Clearing this local in finally does not change the list already handed back,
                // because the return value was evaluated before finally runs.
                labelitemmapDTO = null;
            }

        }
        #endregion
    }
}
