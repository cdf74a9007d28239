/*
 * Builds report queries over lot and batch data as raw SQL, filters them, and either runs them one
 * page at a time or counts their rows. Each public Get method starts from a fixed select that uses
 * implicit inner joins. It then appends filter conditions twice, first from the caller's
 * CriteriaDTO and then from the logged-in user's own criteria. When Count is false it adds an
 * ORDER BY and runs a paged select. When Count is true it runs a count and wraps the number in a
 * single DTO. ApplyMappedBatchDetailsRegister supplies the criteria-to-column map that the shared
 * ApplyCriteria helper turns into SQL conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Report;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.MMHead;
namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {       
        /// <summary>
        /// Callers choose the shape of the result with Count: false returns a page of rows, and
        /// true returns a one-element list where only NumberOfRecords is set. FirstNumber and
        /// MaxResult are used only on the paged path.
        /// </summary>
        public List<MappedBatchDetailsRegisterDTO> GetMappedBatchDetailsRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Sql = "";

                // Alias e holds output lot rows, which link to the production header and to output
                // detail line b. Alias j holds input lot rows for the same production, which link
                // to input item g and must have the same slno as e. This pairs each output lot row
                // with the input lot rows that share its serial number. biz is joined only so the
                // biz class, subclass and transaction criteria have columns to filter on.
                Sql = @"select
            a.productiondate as ProductionDate,
            a.productionnumber as ProductionNumber,
            a.referencenumber as ReferenceNumber,
            a.referencedate as ReferenceDate,
            b.slno as ProDetailSlno,
            c.itemcode as OutputItemCode,
            c.itemname as OutputItemName,
            d.skucode as OutputSkuCode,
            d.skuname as OutputSkuName,
            b.quantity as OutputQuantity,
            e.slno as LotDetailSlno,
            f.lotnumber as LotNumber,
            j.slno as InputSlno,
            h.itemcode as InputItemCode,
            h.itemname as InputItemName,
            i.skucode as InputSkuCode,
            i.skuname as InputSkuName,
            k.lotnumber as InputLotNumber

            from
            tproduction a,
           
            tproductiondetail b,
            tlotdetail e , 
            tproductionitems g ,
            tlotdetail j ,

            mitem c,
            msku d,
            tlot f,
            mitem h,
            msku i,
            tlot k,
            MBIZTRANSACTIONTYPE biz
            where
            a.productionid = b.productionid
             and (a.biztransactiontypeid=e.biztransactiontypeid and a.productionid=e.objectheaderid and b.productiondetailid=e.objectid)
             and (b.productiondetailid=g.productiondetailid)
            and (a.biztransactiontypeid=j.biztransactiontypeid and a.productionid=j.objectheaderid and
                g.productionitemid = j.objectid and e.slno=j.slno)
            and b.itemid=c.itemid
            and  b.skuid=d.skuid
            and  e.lotid=f.lotid
            and  g.itemid= h.itemid
            and  g.skuid = i.skuid
            and  j.lotid=k.lotid
              and a.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID
";
                // The caller's criteria are applied first, then the user's, so both sets of
                // conditions end up in the query. LoginDTO is dereferenced for UserCriteriaDTO, so
                // a null LoginDTO throws a NullReferenceException here.
                Sql = ApplyMappedBatchDetailsRegister(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyMappedBatchDetailsRegister(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (!Count)
                {
                    // ORDER BY is added only after every filter, because it must come last in the
                    // statement. The fixed order, ending in the serial numbers, keeps pages from
                    // FirstNumber and MaxResult consistent between calls.
                    Sql += " ORDER BY \r\n";
                    Sql += " a.productiondate,a.productionnumber,a.referencenumber,a.referencedate,b.slno,e.slno,f.lotnumber,j.slno\r\n";
                }
                if (!Count)
                {
                    return GenericFrameDAL.ExceuteSelectQuery<MappedBatchDetailsRegisterDTO>(Sql, LoginDTO, FirstNumber: FirstNumber, MaxResult: MaxResult);
                }
                else
                {
                    List<MappedBatchDetailsRegisterDTO> ListMappedBatchDetailsRegisterDTO = new List<MappedBatchDetailsRegisterDTO>();
                    MappedBatchDetailsRegisterDTO tMappedBatchDetailsRegisterDTO = new MappedBatchDetailsRegisterDTO();
                    // The count query gets the filtered SQL without the ORDER BY, since ordering
                    // has no effect on the number of rows.
                    int NumberOfRecords = GenericFrameDAL.TotalCountSql(Sql, LoginDTO, false);

                    tMappedBatchDetailsRegisterDTO.NumberOfRecords = NumberOfRecords;
                    ListMappedBatchDetailsRegisterDTO.Add(tMappedBatchDetailsRegisterDTO);
                    return ListMappedBatchDetailsRegisterDTO;
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericFrameDAL = null;
            }
        }
        /// <summary>
        /// When CriteriaDTO is null, sql comes back unchanged, which is how a user with no
        /// UserCriteriaDTO adds no extra filter.
        /// </summary>
        public string ApplyMappedBatchDetailsRegister(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the aliased column it filters. The
                    // prefixes must match the aliases in the select, so renaming an alias there
                    // means changing it here too. PeriodFromDate and PeriodToDate both map to
                    // a.productiondate, so a period becomes two bounds on that column. StoreId
                    // filters the input lot rows j, not the output rows e.
                    string[,] cr = {
                                    {"ProductionId", "a.productionid"},
                                    {"PeriodFromDate", "a.productiondate"},
                                    {"PeriodToDate", "a.productiondate"},
                                    {"OutputLotId", "e.lotid"},
                                    {"InputLotId", "j.lotid"},
                                    {"OutputItemId","b.itemid"},
                                    {"OutputSkuId",  "b.skuid"},
                                    {"InputItemId", "g.itemid"},
                                    {"InputSkuId", "g.skuid"},
                                    {"BIZTransactionTypeId", "a.BIZTRANSACTIONTYPEID" },
                                   {"BIZTransactionClassId", "biz.BIZTRANSACTIONCLASSID" },
                                   {"BIZTransactionSubClassId", "biz.BIZTransactionSubClassId" },
                                   {"BIZTransactionId", "biz.BIZTRANSACTIONID" },
                                    {"OUId", "a.ouid" },
                                   {"StoreId", "j.StoreId" },
                };
                    // The column map, the criteria and the login go to ApplyCriteria, and its
                    // returned string replaces sql.
                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, cr, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Follows the same Count contract as the mapped-batch report, but its rows are individual
        /// lot detail ledger entries.
        /// </summary>
        public List<BatchHistoryRegisterDTO> GetBatchHistoryRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Sql = "";

                // Each tlotdetail row is joined to its transaction type, its lot, its party
                // through the party branch, and its store. Item and SKU come from the lot f, not
                // from the ledger row. Because the joins are inner joins, a ledger row with no
                // matching party branch or store is left out.
                Sql = @"select
            f.itemid as ItemId,
            a.OBJECTHEADERID AS DocumentId,
            a.stockledgerdate as StockLedgerDate,
            a.stockledgernumber as StockLedgerNumber,
            a.referencenumber as ReferenceNumber,
            a.referencedate as ReferenceDate,
            b.biztransactiontypecode as BiztransactionTypeCode,
            b.biztransactiontypename as BiztransactionTypeName,   
            c.itemcode as ItemCode,
            c.itemname as ItemName,
            d.skucode as SkuCode,
            d.skuname as SkuName, 
            g.partycode as PartyCode,
            g.partyname as PartyName, 
            h.storecode as StoreCode,
            h.storename as StoreName,
            a.LOTDETAILID as LotDetailId ,
            f.lotnumber as LotNumber, 
            f.lotdate as LotDate,
            f.lotexpirydate as LotExpiryDate,
            f.remarks as Remarks,
            a.stockposttype as StockPostType,   
            a.quantity as Quantity
            

            from
            tlotdetail a , 
            mbiztransactiontype b,   
            mitem c,
            msku d,
            mpartybranch e,
            tlot f,
            mparty g,
            mstore h
            
            where
            a.biztransactiontypeid=b.biztransactiontypeid    
            and  a.partybranchid=e.partybranchid
            and  a.lotid=f.lotid
            and  f.itemid=c.itemid
            and  f.skuid=d.skuid 
            and  e.partyid=g.partyid
            
            and  a.storeid=h.storeid 
";
                // ApplyGetBatchHistoryRegister is applied in the same two passes as above, caller
                // criteria first and then the user's.
                Sql = ApplyGetBatchHistoryRegister(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyGetBatchHistoryRegister(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (!Count)
                {
                    Sql += " ORDER BY \r\n";
                    // Ordering by item, SKU and lot number, then ledger date, lists each lot's
                    // movements together and in date order.
                    Sql += " c.itemcode,d.skucode,f.lotnumber,a.stockledgerdate\r\n";
                }
                if (!Count)
                {
                    return GenericFrameDAL.ExceuteSelectQuery<BatchHistoryRegisterDTO>(Sql, LoginDTO, FirstNumber: FirstNumber, MaxResult: MaxResult);
                }
                else
                {
                    List<BatchHistoryRegisterDTO> ListBatchHistoryRegisterDTO = new List<BatchHistoryRegisterDTO>();
                    BatchHistoryRegisterDTO tBatchHistoryRegisterDTO = new BatchHistoryRegisterDTO();
                    // As with the mapped-batch count, the unordered filtered SQL is counted, and
                    // the result is returned in one otherwise empty DTO.
                    int NumberOfRecords = GenericFrameDAL.TotalCountSql(Sql, LoginDTO, false);

                    tBatchHistoryRegisterDTO.NumberOfRecords = NumberOfRecords;
                    ListBatchHistoryRegisterDTO.Add(tBatchHistoryRegisterDTO);
                    return ListBatchHistoryRegisterDTO;
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericFrameDAL = null;
            }
        }

    }
}
