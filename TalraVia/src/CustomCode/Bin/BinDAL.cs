/*
 * Builds and runs the SQL for two bin reports. One lists storage bins with their contents, status
 * and cost. The other matches stock ledger movement lines against bin ledger postings, or sums
 * stock ledger quantities per item and SKU. Each report method first scans the criteria for a few
 * fields it handles itself, then builds raw SQL text. It passes that text through an Apply* helper
 * twice, once with the request criteria and once with the user's criteria on LoginDTO, and fills
 * in ':name' tokens before a framework DAL runs it with paging. Each helper's key-to-column map
 * must match the table aliases of the SQL it is applied to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.BinMaster;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.Bin
{
    /// <summary>
    /// Holds no state between calls; every method creates its own framework helpers.
    /// </summary>
    public  class BinDAL : IBinDAL
    {

        #region "EmptyStorageBin Report List"
        /// <summary>
        /// Returns storage bins for the report. When isemptybin is "1" it returns only the bin
        /// number, warehouse and store of empty bins. Otherwise it returns one row per bin usage
        /// row, with item, SKU, lot, pack, quantity and a cost taken from stock positions.
        /// FirstNumber and MaxResult go straight to the paging call. When Count is true no query
        /// runs, and the result is a one-element list whose NumberOfRecords is 0.
        /// </summary>
        public List<StorageBinDTO> GetEmptyStorageBin(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {


            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                String Sql = "";
                // The flags default to "-1", which matches none of the tests below, so an absent
                // criterion adds no condition.
                String isemptybin = "-1";
                String isunassignedbin = "-1";
                String isquantity = "-1";
                String isitem = "-1";
                // storeid stays "-1" unless a storeid criterion arrives; it is only used as a
                // named-parameter value.
                String storeid = "-1";
                // Collects conditions that replace ':replacefilter'. That token sits inside the
                // stock-position subquery, where alias a is tstockposition, so store and OU
                // criteria narrow the cost lookup rather than the bin list itself.
                String Filters = "";
                // Defaults to the login's working OU; an ouid criterion replaces it.
                String OUId = LoginDTO.WorkOUId.ToString();
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are compared lower-cased, so "IsEmptyBin" also matches.
                            // A null FieldName throws NullReferenceException. When a flag appears
                            // more than once, the last value wins.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "isemptybin")
                            {
                                isemptybin = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "isunassignedbin")
                            {
                                isunassignedbin = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "isquantity")
                            {
                                isquantity = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "isitem")
                            {
                                isitem = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "storeid")
                            {
                                // Each storeid criterion appends its own IN clause, so with two of
                                // them both must hold. ToIdList keeps only integers: "5, 9"
                                // becomes "5,9", and an unparseable value becomes "-1".
                                storeid = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                Filters += " and  a.storeid in(" + storeid + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid")
                            {
                                OUId = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                Filters += " and  a.ouid in(" + OUId + ")";
                            }
                        }
                    }
                }
                // Any value other than "1" takes the detailed path; "1" switches to the empty-bin
                // list.
                if (isemptybin != "1")
                {
                    // Alias b is the total usage per bin and c is each usage row. A bin with three
                    // usage rows therefore yields three rows, and a bin with none yields one row
                    // with null item columns. Cost is the highest average cost across stock
                    // positions for that item and SKU, with a missing cost counted as 0.
                    // PostedValue is that cost times the row's quantity.
                    Sql = @"Select  
              a.WAREHOUSEID as WareHouseId,
              d.WAREHOUSECODE as WareHouseCode,
              d.WAREHOUSENAME as WareHouseName,
              a.BINID as BinId,
              a.BINNUMBER as BinNumber,
              a.bintypeid as BinTypeId,
              bt.BINTYPECODE as BinTypeCode,
              bt.BINTYPENAME as BinTypeName,
              a.BinStatus as BinStatus,
              CASE WHEN a.BinStatus = 0 THEN 'Request' 
             WHEN a.BinStatus = 1 THEN 'Ordered' 
             WHEN a.BinStatus = 2 THEN 'WIP' 
             WHEN a.BinStatus = 3 THEN 'Capitalized' 
             WHEN a.BinStatus = 4 THEN 'Retired' 
              End as BinStatusName,
              C.ITEMID as ItemId,
              i.itemcode as ItemCode,
              i.itemname as ItemName,
              C.SKUID as SKUId,
              s.SKUCODE as SKUCode,
              s.skuname as SKUName,
              C.LOTID as LotId,
              l.LOTNUMBER as LotNumber,
              c.PACKID as PackId,
              p.PACKNUMBER as PackNumber,
              d.STOREID as StoreId,
              ST.STORECODE as StoreCode,
              ST.STORENAME as StoreName,
              c.QUANTITY as Quantity,
              i.STOCKUOMID as StockUomId,
              u.UOMCODE as UomCode,
              u.UOMNAME as UomName,
    isnull(stk.cost,0) as Cost,
               isnull(stk.cost,0)* c.QUANTITY as PostedValue
 
            from
            mbin a
            left outer join(select binid, sum(quantity) totalbinqty from mbinusage ia group by binid) b on(a.binid= b.binid)
            left outer join mbinusage c on(A.BINID = c.binid)
            left outer join mitem i on(c.ITEMID = i.itemid)
            left outer join msku s on(c.skuid = s.skuid)
            left outer join tlot l on(c.lotid= l.lotid)
            left outer join TPACKNUMBER p on(c.PACKID = p.packnumberid)
            left outer join MUOM u on(i.STOCKUOMID = u.uomid)
 left outer join
         (select 
         itemid,
         skuid,
        -- storeid,
         max(averagecost) as Cost
         from 
          tstockposition a
          where 1=1
          :replacefilter
          group by 
          itemid,skuid)
         
         stk on (stk.itemid=c.itemid and stk.skuid=c.skuid)
            ,MWAREHOUSE d,
            MBINTYPE bt,
            MSTORE st
            where 
            a.WAREHOUSEID = d.WAREHOUSEID
            and a.BINTYPEID = bt.BINTYPEID
            and d.STOREID = st.STOREID
            and a.binid <> -1
";
                    // Both the request criteria and the user's criteria are applied. The map in
                    // ApplyEmptyStorageBin refers to aliases a, d and C as this query defines
                    // them.
                    Sql = ApplyEmptyStorageBin(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyEmptyStorageBin(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                else
                {
                    // First half: bins that have a usage row whose GOODQUANTITY is 0.
                    Sql = @"
select 
a.binnumber as BinNumber,
b.warehousecode as WareHouseCode,
b.warehousename as WareHouseName,
s.storecode as StoreCode,
s.storename as StoreName
 from 
 mbin a ,mwarehouse b,mstore s
 where 
 1=1
 and a.binid in (select binid from mbinusage where GOODQUANTITY  =0)
 and a.warehouseid=b.warehouseid
 and b.storeid=s.storeid


";
                    // Criteria are applied to each half separately, once now and once after the
                    // union is added. Both halves use the same aliases a, b and s, so the same
                    // ApplyBINList map fits each.
                    Sql = ApplyBINList(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyBINList(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Second half: bins with no usage row at all. The halves are disjoint, because
                    // one needs a usage row and the other needs none, so UNION ALL does not repeat
                    // a bin.
                    Sql += @"
union all
select 
a.binnumber as BinNumber,
b.warehousecode as WareHouseCode,
b.warehousename as WareHouseName,
s.storecode as StoreCode,
s.storename as StoreName
 from 
 mbin a,mwarehouse b,mstore s
 where 
 1=1
 and a.binid not in ( select binid from mbinusage)
  and a.warehouseid=b.warehouseid
 and b.storeid=s.storeid
 


";
                    Sql = ApplyBINList(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyBINList(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }

                // These names match ':name' tokens in the SQL text; the detailed query carries
                // ':replacefilter'.
                string[] FieldName = new string[] { "replacefilter", "ouid", "storeid", "isemptybin" };
                object[] FieldValue = new object[] { Filters, OUId, storeid, isemptybin };
                // Runs before the flag conditions below are appended, so those conditions never
                // pass through substitution.
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, FieldName, FieldValue);
                // Each flag adds its condition only when its value is "0". For example, isemptybin
                // "0" keeps bins whose total usage quantity is 0 or absent, and isunassignedbin
                // "0" keeps only bins with no usage row. The conditions go at the end of the text,
                // after any criteria clauses.
                if (isemptybin != "1")
                {
                    if (isemptybin == "0")
                    {
                        Sql += @" and isnull(b.totalbinqty,0)   = 0";
                    }
                    if (isunassignedbin == "0")
                    {
                        Sql += @" and isnull(b.binid,-1)   = -1";
                    }
                    if (isquantity == "0")
                    {
                        Sql += @" and isnull(c.QUANTITY ,0) <> 0";
                    }
                    if (isitem == "0")
                    {
                        Sql += @" and isnull(C.ITEMID,-1)<>-1";
                    }
                    // Oracle uses nvl where SQL Server uses isnull. The replace is case-sensitive,
                    // and every isnull in this query is lowercase, so all of them change; the
                    // empty-bin branch contains none.
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE) { Sql = Sql.Replace("isnull", "nvl"); }
                }

                if (!Count)
                {
                    return GenericFrameDAL.ExceuteSelectQuery<StorageBinDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    List<StorageBinDTO> ReturnObject = new List<StorageBinDTO>();
                    StorageBinDTO obj = new StorageBinDTO();
                    int TotalCount = 0;
                    obj.NumberOfRecords = TotalCount;
                    ReturnObject.Add(obj);
                    return ReturnObject;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
            }
        }

        /// <summary>
        /// Turns a comma-separated criterion value into an integer list for an IN clause. Each part
        /// is trimmed and parsed with invariant culture, and parts that are not integers in long
        /// range are dropped, so "3, abc, 4" gives "3,4". Duplicates are kept. An empty input, or
        /// one with no valid part, gives "-1", so the IN list is never empty.
        /// </summary>
        private static string ToIdList(string Value)
        {
            List<string> Ids = new List<string>();
            if (!String.IsNullOrEmpty(Value))
            {
                foreach (string Part in Value.Split(','))
                {
                    long Id;
                    if (Int64.TryParse(Part.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out Id))
                    {
                        Ids.Add(Id.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
            }
            return Ids.Count > 0 ? String.Join(",", Ids) : "-1";
        }

        /// <summary>
        /// Applies criteria to the empty-bin list. Keys on the left map to columns on the right,
        /// with a as mbin and b as mwarehouse in both union halves, so StoreId and OUId filter on
        /// the warehouse row. Null criteria return Sql unchanged.
        /// </summary>
        public string ApplyBINList(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] CriteriaString = new string[,] {
                    { "WareHouseId", "a.warehouseid" },

                    {"StoreId","b.STOREID"},
                    {"BinId", "a.BINID" },
                    {"OUId", "b.OUId" },



                };

                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, CriteriaString, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Same pattern for the detailed query: a is mbin, d is mwarehouse and C is the bin usage
        /// row. An ItemId criterion therefore filters usage rows rather than bins.
        /// </summary>
        public string ApplyEmptyStorageBin(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] CriteriaString = new string[,] {
                    { "WareHouseId", "a.warehouseid" },
                    { "WareHouseAreaId", "a.warehouseareaid" },
                    { "StorageSectionId", "a.storagesectionid" },
                    { "BinTypeId", "a.bintypeid" },
                    { "BinStatus", "a.binstatus" },
                    { "TenantId", "a.tenantid" },
                    {"StoreId","d.STOREID"},
                    {"ItemId", "C.ITEMID" },
                    {"BinId", "a.BINID" },
                    {"OUId", "d.OUId" },



                };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, CriteriaString, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion
        #region "StockLedger BIN Report"
        /// <summary>
        /// Builds the stock ledger bin report. Type 0 lists movement detail lines that have no bin
        /// ledger posting. Type 1 lists them with any postings and, given a bintype criterion,
        /// keeps only posted ones. Any other Type sums stock ledger quantities per item and SKU.
        /// Types 0 and 1 run in two steps: one statement fills #temp, and the paged select then
        /// reads it. Count true returns a one-element list with NumberOfRecords 0 and runs no
        /// select.
        /// </summary>
        public List<StockLedgerBINReportDTO> GetStockLedgerBINReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericFrameDAL = null;
            try
            {
                String Sql = "";
                // bintype is never changed here and is passed as the value for ':storeid'.
                String bintype = "-1";
                String Filters = "";
                String OUId = LoginDTO.WorkOUId.ToString();
                String periodtodate = "";
                String periodfromdate = "";
                // -1 means no bintype criterion was given; for any other value, Type 1 adds a
                // 'b.binid is not null' condition.
                Int32 BINTrackRequired = -1;
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {


                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                // The value is an epoch number, converted with FromEpoch and
                                // formatted as day, abbreviated month and four-digit year, then
                                // quoted into the SQL through ':periodfromdate'. A non-numeric
                                // value makes Convert.ToInt64 throw FormatException. Without this
                                // criterion the string stays empty.
                                periodfromdate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd/MMM/yyyy");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                periodtodate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd/MMM/yyyy");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "bintype")
                            {
                                // Convert.ToInt32 throws FormatException for a non-numeric value.
                                BINTrackRequired = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }

                        }
                    }
                }


                // Created once, so the statement that fills #temp and the select that reads it go
                // through the same DAL instance. A SQL Server #temp table is visible only to the
                // session that created it.
                GenericFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string[] FieldName = new string[] { "replacefilter", "ouid", "storeid", "periodtodate", "periodfromdate", "bintype" };
                object[] FieldValue = new object[] { Filters, OUId, bintype, periodtodate, periodfromdate, BINTrackRequired };
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, FieldName, FieldValue);
                if (Type == 0)
                {
                    // Temp-table step: one row per movement detail line, with its ledger post
                    // type. Rows are limited to detail lines whose skuid is -1 and to post types 0
                    // and 1. Each row also carries the document number and date of the
                    // pre-allotted allocation, if one exists.
                    Sql = @"
select
a.documentid,a.documentNumber,a.documentdate,b.documentdetailid,b.itemid,b.skuid,a.storeid,b.Binids,c.stockposttype,a.ouid,a.createdbyId,a.PARTYREFERENCENUMBER,a.PARTYREFERENCEDATE,
a.BiztransactionTypeid,a.referencenumber,a.referencedate,b.TRANSACTIONQUANTITY,b.goodquantity,a.periodid,b.rejectedquantity,b.otherquantity,b.reworkquantity,a.partyid,
pre.documentnumber as PreDocumentNumber,
pre.documentdate as PreDocumentDate
into #temp
from 
Tmmhead a, Tmmdetail b 
left outer join TPENDINGALLOCATION allocation on(b.documentdetailid = allocation.objectid and b.documentid = allocation.objectheaderid and allocation.OBJECTHEADERTYPEID= -1899997952  and allocation.OBJECTTYPEID= -1899997854 and allocation.allocationnature= 1)
left outer join TPENDINGALLOCATION pre on(allocation.PREALLOTEDALLOCATIONID = pre.ALLOTEDALLOCATIONID),
tstockledger c,mitem d,mbiztransactiontype e
where 1=1
and a.documentid=b.documentid
--and cAST(a.createdon As Date)>':periodtodate'
--and a.createdon>':periodtodate'
and b.documentid=c.objectid
and b.documentdetailid=c.objectdetailid
and b.itemid=d.itemid
and a.biztransactiontypeid=e.biztransactiontypeid
--and d.isbintrackingrequired=0
and b.skuid=-1
--and c.storeid=-1900000000  
and c.stockposttype in(0,1)  
";

                    // Both period bounds are inclusive and are filled in by the named-parameter
                    // pass below.
                    Sql += @"and a.documentdate >=':periodfromdate'
";
                    Sql += @"and a.documentdate <=':periodtodate'
";


                    // Criteria go into the temp-table step, where aliases a, c, d and e exist; the
                    // final select takes no criteria of its own.
                    Sql = ApplyStockLedgerBINTemp(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyStockLedgerBINTemp(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, FieldName, FieldValue);
                    Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, FieldName, FieldValue);
                    // Runs the SELECT ... INTO that creates and fills #temp; it returns no rows to
                    // the caller.
                    GenericFrameDAL.ExceuteQuery(Sql, LoginDTO, null);
                    


                    // Type 0 select: joins each #temp row to any bin ledger posting for the same
                    // document and detail line. It splits the row's BINIDS with
                    // dbo.SplitBracedRowsWithDetail to get a bin id and number. SlNo, Status,
                    // Version and similar columns are constants.
                    Sql = @"
select 
a.OUID as OUId,  
a.PERIODID as PeriodId,
a.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,
a.documentNumber BINLedgerNumber,
a.documentdate as BINLedgerDate,
a.REFERENCENUMBER as ReferenceNumber,
a.REFERENCEDATE as ReferenceDate,
a.partyreferencenumber as PartyReferenceNumber,
a.partyreferencedate as PartyReferenceDate,

1 SlNo,
-1899997952 ObjectHeaderTypeId,
a.documentid ObjectHeaderId,
-1899997854 ObjectTypeId,
a.documentdetailid ObjectId,
a.ITEMID as ItemId,
a.SKUID as SKUId,
-1 LotId  ,
-1 PackId  ,
-1 PackNumberId  ,
1 BINSlNo,  
isnull(bin.binid,-1) BINId,
a.STOCKPOSTTYPE as StockPostType,
a.TRANSACTIONQUANTITY Quantity,
a.GOODQUANTITY as Goodquantity,
a.REJECTEDQUANTITY as RejectedQuantity,
a.REWORKQUANTITY as ReworkQuantity,
a.OTHERQUANTITY as OtherQuantity,
b.Quantity as BINQuantity,
b.GOODQUANTITY as BINGoodQuantity,
b.REJECTEDQUANTITY as BINRejectedQuantity,
b.REWORKQUANTITY as BINReworkQuantity,
b.OTHERQUANTITY as BINOtherQuantity,
'Manual Posting ' Remarks,
b.REMARKS as BINRemarks,
1 Status ,
1 Version ,
isnull(cby.username,'') CreatedByName,
b.CreatedOn CreatedOn,
-1 ModifiedById,
getdate() ModifiedOn,
isnull(mb.binnumber,bin.binnumber) as BINNumber,
item.itemcode as ItemCode,
item.itemname as ItemName,
sku.skucode as SKUCode,
sku.skuname as SKUName,
a.predocumentnumber as PreDocumentNumber,
a.predocumentdate as PreDocumentDate,
p.partycode as PartyCode,  
p.partyname as PartyName
  from 
  #temp a
  Left outer join Tbinledger b on (a.documentid=b.OBJECTHEADERID and a.documentdetailid=b.OBJECTID)
    outer apply (select *from dbo.SplitBracedRowsWithDetail(a.documentdetailid, a.BINIDS) bin)  bin  
  outer apply(select binnumber from mbin mb where 1=1 and mb.binid = b.binid )mb
,
    mitem item,
    msku sku,
    muser cby ,mparty p  
  where 1=1
  and item.itemid=a.itemid
and a.partyid=p.partyid
  and sku.skuid=a.skuid
  and cby.userid=isnull(b.createdbyid,-1)



";

                    // Keeps only rows without a bin ledger posting, so mb.binnumber is null and
                    // the bin number comes from the split BINIDS.
                    Sql += @"and b.binid is null
";



                
                }
                else if (Type == 1)
                {

                    Sql = @"
select
a.documentid,a.documentNumber,a.documentdate,b.documentdetailid,b.itemid,b.skuid,a.storeid,b.Binids,c.stockposttype,a.ouid,a.createdbyId,a.PARTYREFERENCENUMBER,a.PARTYREFERENCEDATE,
a.BiztransactionTypeid,a.referencenumber,a.referencedate,b.TRANSACTIONQUANTITY,b.goodquantity,a.periodid,b.rejectedquantity,b.otherquantity,b.reworkquantity,a.partyid,
pre.documentnumber as PreDocumentNumber,
pre.documentdate as PreDocumentDate
into #temp
from 
Tmmhead a, Tmmdetail b 
left outer join TPENDINGALLOCATION allocation on(b.documentdetailid = allocation.objectid and b.documentid = allocation.objectheaderid and allocation.OBJECTHEADERTYPEID= -1899997952  and allocation.OBJECTTYPEID= -1899997854 and allocation.allocationnature= 1)
left outer join TPENDINGALLOCATION pre on(allocation.PREALLOTEDALLOCATIONID = pre.ALLOTEDALLOCATIONID),
tstockledger c,mitem d,mbiztransactiontype e
where 1=1
and a.documentid=b.documentid
--and cAST(a.createdon As Date)>':periodtodate'
--and a.createdon>':periodtodate'
and b.documentid=c.objectid
and b.documentdetailid=c.objectdetailid
and b.itemid=d.itemid
and a.biztransactiontypeid=e.biztransactiontypeid
--and d.isbintrackingrequired=0
and b.skuid=-1
--and c.storeid=-1900000000  
and c.stockposttype in(0,1)  
";

                    Sql += @"and a.documentdate >=':periodfromdate'
";
                    Sql += @"and a.documentdate <=':periodtodate'
";



                    Sql = ApplyStockLedgerBINTemp(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyStockLedgerBINTemp(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, FieldName, FieldValue);
                    Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, FieldName, FieldValue);
                    GenericFrameDAL.ExceuteQuery(Sql, LoginDTO, null);


                    // Unlike Type 0, the BINIDS split is limited to the posted bin when a posting
                    // exists. A detail line listing two bins but posted to one yields one row for
                    // that bin, not two.
                    Sql = @"
select 
a.OUID as OUId,  
a.PERIODID as PeriodId,
a.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,
a.documentNumber BINLedgerNumber,
a.documentdate as BINLedgerDate,
a.REFERENCENUMBER as ReferenceNumber,
a.REFERENCEDATE as ReferenceDate,
a.partyreferencenumber as PartyReferenceNumber,
a.partyreferencedate as PartyReferenceDate,

1 SlNo,
-1899997952 ObjectHeaderTypeId,
a.documentid ObjectHeaderId,
-1899997854 ObjectTypeId,
a.documentdetailid ObjectId,
a.ITEMID as ItemId,
a.SKUID as SKUId,
-1 LotId  ,
-1 PackId  ,
-1 PackNumberId  ,
1 BINSlNo,  
isnull(bin.binid,-1) BINId,
a.STOCKPOSTTYPE as StockPostType,
a.TRANSACTIONQUANTITY Quantity,
a.GOODQUANTITY as Goodquantity,
a.REJECTEDQUANTITY as RejectedQuantity,
a.REWORKQUANTITY as ReworkQuantity,
a.OTHERQUANTITY as OtherQuantity,
b.Quantity as BINQuantity,
b.GOODQUANTITY as BINGoodQuantity,
b.REJECTEDQUANTITY as BINRejectedQuantity,
b.REWORKQUANTITY as BINReworkQuantity,
b.OTHERQUANTITY as BINOtherQuantity,
'Manual Posting ' Remarks,
b.REMARKS as BINRemarks,
1 Status ,
1 Version ,
isnull(cby.username,'') CreatedByName,
b.CreatedOn CreatedOn,
-1 ModifiedById,
getdate() ModifiedOn,
isnull(mb.binnumber,bin.binnumber) as BINNumber,
item.itemcode as ItemCode,
item.itemname as ItemName,
sku.skucode as SKUCode,
sku.skuname as SKUName,
a.predocumentnumber as PreDocumentNumber,
a.predocumentdate as PreDocumentDate,
p.partycode as PartyCode,  
p.partyname as PartyName
  from 
  #temp a
  Left outer join Tbinledger b on (a.documentid=b.OBJECTHEADERID and a.documentdetailid=b.OBJECTID)
    outer apply (select *from dbo.SplitBracedRowsWithDetail(a.documentdetailid, a.BINIDS) bin where b.binid is null or bin.binid = b.binid)  bin  
  outer apply(select binnumber from mbin mb where 1=1 and mb.binid = b.binid )mb
,
    mitem item,
    msku sku,
    muser cby ,mparty p  
  where 1=1
  and item.itemid=a.itemid
and a.partyid=p.partyid
  and sku.skuid=a.skuid
  and cby.userid=isnull(b.createdbyid,-1)



";

                    // With a bintype criterion only posted rows remain; without one, unposted
                    // detail lines also appear, with null BIN quantities.
                    if (BINTrackRequired != -1)
                    {
                        Sql += @" and b.binid is not null 
";
                    }

                  
                }
                else
                {
                    // Summary query for any other Type. Quantity adds post type 0 and subtracts
                    // type 1: receipts of 10 and 4 with an issue of 3 give 11. SupplierQuantity
                    // and WIPQuantity use types 2 and 3, split by whether partybranchid is -1.
                    // PendingQuantity sums allocations matched to each ledger row by item, SKU,
                    // header and detail.
                    Sql = @"
select
a.itemid as ItemId,
a.skuid as SKUId,
b.itemcode as ItemCode,
b.itemname as ItemName,
c.skucode as SKUCode,
c.skuname as SKUName,
sum (case when a.stockposttype = 0 then a.quantity 
          when a.stockposttype = 1 then a.quantity*-1 else 0 end )  as Quantity,
          
sum ( case when a.partybranchid <>-1 then 
          case when a.stockposttype = 2 then a.quantity 
          when a.stockposttype = 3 then a.quantity*-1 else 0 end else 0 end)  as SupplierQuantity,
          
sum ( case when a.partybranchid =-1 then 
          case when a.stockposttype = 2 then a.quantity 
          when a.stockposttype = 3 then a.quantity*-1 else 0 end else 0 end)  as WIPQuantity, 
          sum (p.quantity) as PendingQuantity,
sum (case when a.stockposttype = 0 then a.RejectedQuantity 
          when a.stockposttype = 1 then a.RejectedQuantity*-1 else 0 end )  as RejectedQuantity, 
sum (case when a.stockposttype = 0 then a.ReworkQuantity 
          when a.stockposttype = 1 then a.ReworkQuantity*-1 else 0 end )  as ReworkQuantity                    
                   

from 
tstockledger a
left outer join (select itemid,skuid,objectheaderid,objectid,sum(quantity) as quantity from tpendingallocation group by itemid,skuid,objectheaderid,objectid) p on (p.itemid=a.itemid and a.skuid=p.skuid and a.objectid =p.objectheaderid and a.objectdetailid=p.objectid),
mitem b,msku c
where 1=1
and a.itemid=b.itemid
and a.skuid=c.skuid



";
             
                    // Criteria use this query's aliases, a as tstockledger and b as mitem;
                    // PeriodToDate filters on the ledger date.
                    Sql = ApplyStockLedgerPendingReport(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyStockLedgerPendingReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, FieldName, FieldValue);
                    // GROUP BY and ORDER BY are appended only after the criteria, because they
                    // must follow the WHERE conditions.
                    Sql += @"group by b.itemcode  ,a.itemid,a.skuid,b.itemname  ,c.skucode  ,c.skuname
";

                    Sql += "order by b.itemcode,c.skucode\r\n";
        }
         // Runs on the text of whichever branch was taken, including the final selects of Types 0
         // and 1.
         Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, FieldName, FieldValue);
                if (!Count)
                {
            // For Types 0 and 1 this select reads #temp, so it must be the same-session call on
            // the instance that ran the fill step.
            return GenericFrameDAL.ExceuteSelectQuerySameSession<StockLedgerBINReportDTO> (Sql, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    List<StockLedgerBINReportDTO> ReturnObject = new List<StockLedgerBINReportDTO>();
                    StockLedgerBINReportDTO obj = new StockLedgerBINReportDTO();
                    int TotalCount = 0;
                    obj.NumberOfRecords = TotalCount;
                    ReturnObject.Add(obj);
                    return ReturnObject;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
            }
        }
        /// <summary>
        /// Criteria for the temp-table step of Types 0 and 1: c is tstockledger, d is mitem, a is
        /// the movement header and e is the business transaction type. FromDocumentId and
        /// ToocumentId both map to a.documentid. Null criteria leave Sql unchanged.
        /// </summary>
        public string ApplyStockLedgerBINTemp(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] CriteriaString = new string[,] {
                    {"StoreId","c.STOREID"},
                    {"ItemId", "d.ITEMID" },
                    {"BINTrackRequired", " d.isbintrackingrequired" },
                    {"OUId", "a.OUId" },
                    {"BIZTransactionClassId", "e.BIZTransactionClassId" },
                    {"BIZTransactionSubClassId", "e.BIZTransactionSubClassId" },
                    {"BIZTransactionId", "e.BIZTransactionId" },
                    {"BIZTransactionTypeId", "a.BIZTransactionTypeId" },
                    { "FromDocumentId", "a.documentid" },
                    { "ToocumentId", "a.documentid" },
                    { "CategoryId", "d.CategoryId" },
                    { "SubCategoryId", "d.SubCategoryId" },
                    { "ItemGroupId", "d.ItemGroupId" },
                    { "ItemBrandId", "d.ItemBrandId" },
                    {  "ModelId","d.modelid"},


                };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, CriteriaString, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Criteria for the per-item summary, with a as tstockledger and b as mitem. The same map
        /// serves both the request criteria and the user's criteria. Null criteria leave Sql
        /// unchanged.
        /// </summary>
        public string ApplyStockLedgerPendingReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] CriteriaString = new string[,] {
                    {"StoreId","a.STOREID"},
                    {"ItemId", "a.ITEMID" },
                    {"SKUId", "a.SKUId" },

                   { "CategoryId", "b.CategoryId" },
                    { "SubCategoryId", "b.SubCategoryId" },
                    { "ItemGroupId", "b.ItemGroupId" },
                    { "ItemBrandId", "b.ItemBrandId" },
                    {  "ModelId","b.modelid"},
                    {"BINTrackRequired", " b.isbintrackingrequired" },
                    {"OUId", "a.OUId" },
                    {"PeriodToDate","a.stockledgerdate" }


                };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, CriteriaString, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion

    }
}
