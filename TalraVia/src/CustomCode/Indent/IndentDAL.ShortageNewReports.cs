/*
 * Builds and runs the SQL behind the shortage reports of IndentDAL. Three Apply methods each pair
 * criteria field names with column expressions written in one query's table aliases and hand them
 * to CommonFunctionFrameDAL.ApplyCriteria. The report methods call their Apply method once for the
 * request's criteria and once for the user's own. SanitizeIdList cuts free-text id lists down to
 * digits, commas, hyphens and spaces before they are pasted into SQL. GetIndentBasedShortage works
 * in stages: it fills the session temp tables #temp1 and then #temp2, and finally selects from
 * #temp2 with stock and pending totals, so its statements must run in that order on one session.
 * GetWorkOrderShortageNewReport builds a single query, fills its store placeholder, and returns
 * either one page of rows or a count.
 */
using System;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Mail;
using System.Collections.Generic;
using TalraVia.DTO.Indent;
using System.Data;


namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL : IIndentDAL
    {       
      
        /// <summary>
        /// Criteria mapping for the query in GetWorkOrderShortageNewReport, which calls it twice.
        /// The aliases a, b, c, d, e, k and w match that query's TINDENT, TINDENTDETAIL,
        /// TINDENTMATERIAL, MITEM, MSKU, MBIZTRANSACTIONTYPE and MWORKCENTER. When CriteriaDTO is
        /// null, the sql comes back unchanged, so a null UserCriteriaDTO is harmless.
        /// </summary>
        public string ApplyWorkShortageNewReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A fresh helper is made per call, and its reference is dropped in finally.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criterion name with the column it filters. ItemId filters
                    // the material line's item (c), while OutPutItemId filters the work order
                    // detail's item (b). Any alias added here must also exist in the query text
                    // passed in.
                    string[,] strFieldList = new string[,]{                   
                        {"OUId","a.ouid"},
                        {"WorkCenterId","a.WorkCenterId"},
                        {"ProcessId","a.processid"},
                        {"InchargeId","a.receivedbyid"},
                        {"PlannerId","d.plannerid"},
                        {"BuyerId","d.PROCUREMENTINCHARGEID"},
                        {"IsMakeOrBuy","d.ismakeorbuy"},
                        {"AllocationId","b.allocationid"},
                        {"IndentId","A.INDENTID"},
                        {"PeriodFromDate","a.expectedfirstdeliverydate"},
                        {"PeriodToDate","a.expectedfirstdeliverydate"},
                        {"OutPutItemId","b.ITEMID"},
                        {"InputItemId","d.ITEMID"},
                        {"InputSKUId","e.SKUID"},
                        {"ItemId","c.ITEMID"},
                        {"SKUId","e.SKUID"},
                        {"BIZTransactionId","k.BIZTRANSACTIONID"},
                        {"CombineIndentId","a.CombineIndentId"},
                        {"DepartmentId","w.DepartmentId"}
                    };
                    sql = commonFunctionFrameDAL.ApplyCriteria(sql, strFieldList, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// A smaller mapping of four criteria. Here InchargeId points at the item's procurement
        /// incharge column (d.PROCUREMENTINCHARGEID), not at a.receivedbyid as in
        /// ApplyWorkShortageNewReport.
        /// </summary>
        public string ApplyWorkShortageSummaryNewReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] strFieldList = new string[,]{                   
                        {"InchargeId","d.PROCUREMENTINCHARGEID"},
                        {"ISMakeOrBuy","d.ismakeorbuy"},
                        {"ItemId","d.ITEMID"},
                        {"SKUId","e.SKUID"}
                    };
                    sql = commonFunctionFrameDAL.ApplyCriteria(sql, strFieldList, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Criteria mapping for the #temp2 statement of GetIndentBasedShortage. There, A is
        /// Tmmhead, b is Tmmdetail, d is the BOM component item and k is the business transaction
        /// type. ItemId therefore filters the output item on b, and InputItemId filters the
        /// component on d.
        /// </summary>
        public string ApplyConsolidatedShortageIndentBased(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] strFieldList = new string[,]{
                        {"OUId","a.ouid"},
                        {"IsMakeOrBuy","d.ismakeorbuy"},
                        {"AllocationId","b.allocationid"},
                        {"DocumentId","A.documentid"},
                        {"FromDocumentId","A.documentid"},
                        {"ToDocumentId","A.documentid"},
                        {"PeriodFromDate","b.plandeliverydate"},
                        {"PeriodToDate","b.plandeliverydate"},
                        {"ItemId","b.ITEMID"},
                        {"InputItemId","d.ITEMID"},
                        {"SKUId","b.SKUID"},
                        {"BIZTransactionTypeId","k.BIZTRANSACTIONTYPEID"},
                        {"BIZTransactionClassId","k.BIZTRANSACTIONCLASSID"},
                        {"BIZTransactionSubClassId","k.BIZTransactionSubClassId"},
                        {"BIZTransactionId","k.BIZTRANSACTIONID"},
                    };
                    sql = commonFunctionFrameDAL.ApplyCriteria(sql, strFieldList, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Keeps only digits, commas, hyphens and spaces, then collapses hyphen runs, so the result
        /// never holds the two-hyphen sequence that opens an SQL line comment. For example, "12,
        /// 3--4;x" becomes "12, 3-4".
        /// </summary>
        private static string SanitizeIdList(string value)
        {
            // Null or empty input is returned as is. GetWorkOrderShortageNewReport treats an empty
            // result as "no store filter".
            if (string.IsNullOrEmpty(value))
                return value;
            string cleaned = new string(value.Where(c => (c >= '0' && c <= '9') || c == ',' || c == '-' || c == ' ').ToArray());
            // One Replace pass is not enough for longer runs. "---" turns into "--" on the first
            // pass and into "-" on the second, hence the loop.
            while (cleaned.Contains("--"))
                cleaned = cleaned.Replace("--", "-");
            return cleaned;
        }

        /// <summary>
        /// Shortage report keyed on Tmmhead documents. It reads filters from the first criteria
        /// section, fills #temp1 with pending quantities per document line, and fills #temp2 with
        /// BOM component requirements for those lines. It then selects from #temp2 alongside stock
        /// and pending demand and supply totals. The Count flag chooses a one-row result instead of
        /// data rows.
        /// </summary>
        public List<WorkOrderShortageNewReportDTO> GetIndentBasedShortage(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string sql = " ";
                // These defaults reach the FNPENDINGallocation arguments whenever no matching
                // criterion is present.
                string OUId = "-1";
                string StoreId = "";
                string ItemId = "-1";
                string PartyBranchId = "-1";
                // Desc1 gathers the ouid and storeid clauses for the stock subquery
                // (:stockreplace). Desc3 gathers the itemid clause for the pending-totals subquery
                // (:replacefilter).
                string Desc1 = "";
                string Desc3 = "";
                string InputItemId1 = "";
                string Types = "";
                string todate = "";
                string fromdate = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region From Previous Logic

                if (CriteriaDTO != null)
                {
                    #region old

                    // Only SectionCriteriaList[0] is read, so the list must hold at least one
                    // section. A repeated field name overwrites the single-value variables but
                    // appends another AND clause to Desc1 or Desc3.
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; j++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                        {
                            // FieldValue holds an epoch number. Convert.ToInt64 throws on text
                            // that is not a number, and the catch block rethrows it. The date is
                            // formatted yyyy/MM/dd for the quoted function argument.
                            fromdate = commonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                        {
                            todate = commonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "ouid".ToLower())
                        {
                            // The sanitized list is used twice: as the :ouid function argument and
                            // as an a.ouid filter on stock positions.
                            OUId = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue));
                            Desc1 = Desc1 + " and  a.ouid in(" + OUId + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "inputitemid".ToLower())
                        {
                            InputItemId1 = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue));
                            // In the pending-totals subquery, b is vwallocation, so this clause
                            // narrows demand and supply totals by item.
                            Desc3 = Desc3 + " and  b.itemid in(" + InputItemId1 + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "ItemId".ToLower())
                        {
                            ItemId = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue));

                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "partybranchid".ToLower())
                        {
                            PartyBranchId = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue));
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "type".ToLower())
                        {
                            // Types is not sanitized. It is only compared against "0", "1" and "2"
                            // when the final filter is chosen.
                            Types = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "storeid".ToLower())
                        {
                            StoreId = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue));
                            Desc1 = Desc1 + " and  a.storeid in(" + StoreId + ")";
                        }
                    }

                    #endregion
                }                
                // Index i of BIND names the placeholder that VALUES[i] fills, so both arrays must
                // keep the same length and order.
                string[] BIND ={
                               "stockreplace",
                               "replacefilter",
                               "periodfromdate",
                               "periodtodate",
                               "ouid",
                               "partybranchid",
                               "itemid",
                               "type"
                              };

                object[] VALUES ={
                                 Desc1,
                                 Desc3,
                                 fromdate,
                                 todate,
                                 OUId,
                                 PartyBranchId,
                                 ItemId,
                                 Types
                              };

                #endregion


                #region First Temp Table

                // Pending quantity per Tmmdetail line. It comes from FNPENDINGallocation, linked
                // through TALLOCATION rows whose object header and object point at the document
                // and its detail line. Placeholders sit inside quotes, so the substituted values
                // arrive as string arguments.
                sql = @"select
		        c.documentdetailid ,c.ITEMID, c.skuid,(a.pendingquantity) as pendingquantity
	        into #temp1
		        from
                    FNPENDINGallocation (':periodtodate',':ouid',':partybranchid',':itemid') a,  Tmmdetail c,TALLOCATION d
                    where  1=1
                and   d.ALLOCATIONID = a.AllotedAllocationId
                    and   d.allocationnature in (1)
                and   d.ObjectHeaderTypeId = -1899997952
                and   d.ObjectTypeId = -1899997854
                and    d.objectheaderid = c.documentid
                and   d.objectid       = c.documentdetailid 
";
                sql = commonFunctionFrameDAL.ChangedByNamedParam(sql, BIND, VALUES);
                // #temp1 and #temp2 exist only for the SQL Server session that created them. Every
                // later statement therefore goes through this same GenericLazyLoadingFrameDAL
                // instance, after this one.
                GenericLazyLoadingFrameDAL.ExceuteQuery(sql, LoginDTO);

                #endregion
                #region OuterQuery

                // One row per level-0 component of the output item's default BOM, for document
                // lines of status 0 or 1 that still have pending quantity. PerRequiredQuantity is
                // finalquantity over productionqty, and RequiredQuantity scales it by pending. For
                // example, 6 over 2 gives 3, and with 4 pending the line needs 12.
                sql = @"select
                    a.ouid as OUId,
                    b.documentdetailid as DocumentDetailId,
                    b.allocationid as AllocationId,
                    m.allocationname as AllocationName,
                    m.description as AllocationDescription,
                    a.documentid as DocumentId ,
                    a.documentnumber as  DocumentNumber,
                    a.documentdate as DocumentDate ,
                    b.plandeliverydate as FirstDeliveryDate ,
                    2 as ConsolidatedType,
                    b.ITEMID as OutputItemId,
                    z.ITEMCODE  as OutputItemCode,
                    z.ITEMNAME as OutputItemName,
                    b.transactionquantity  PlannedQuantity,
                    isnull(vv.pendingquantity,0) as PendingQuantity,
                    c.slno as SlNo,
                    d.ITEMID as ItemId,
                    d.ITEMCODE as ItemCode,
                    d.ITEMNAME as ItemName,
                    uom.uomcode as UOMCode,
                    c.SKUID as SKUId,
                    e.SKUCODE as SKUCode,
                    e.SKUNAME as SKUName,
                    CASE WHEN d.ISMAKEORBUY=0 then 'MAKE' else 'BUY' end as ISMakeOrBuy,
                    (c.finalquantity/mbom.productionqty) as PerRequiredQuantity,
                    (c.finalquantity/mbom.productionqty)* isnull(vv.pendingquantity,0)  as RequiredQuantity
                    into #temp2
                from
                    Tmmhead A
                    left outer join MBIZTRANSACTIONTYPE k on(k.BIZTRANSACTIONTYPEID=A.BIZTRANSACTIONTYPEID)
                    left outer join Tmmdetail  B on(  A.documentid=B.documentid)
                    left outer join mitem z on (b.itemid=z.itemid)
                    left outer join mbom   on( z.defaultbomid = mbom.bomid)
                    left outer join Mbomdetail  C on(mbom.bomid  = C.bomid and c.bomlevel=0)
                    left outer join MITEM d on (c.ITEMID =d.ITEMID )
                    left outer join msku e on (c.SKUID  =e.SKUID )
                left outer join muom uom on (uom.UOMID  =d.stockuomid )
                    left outer join (
            select * from #temp1
                        )vv on (b.documentdetailid=vv.documentdetailid and b.ITEMID=vv.ITEMID AND b.SKUID=vv.SKUID),
            --        mitem d,MSKU e ,  commented by devuser added in left outer for 28342
                mallocation m
            -- muom uom
            where
                    1=1
                    and b.allocationid=m.allocationid
            --       AND c.ITEMID=d.ITEMID
            --       AND c.SKUID=e.SKUID
            --       AND d.stockuomid=uom.uomid
                    and A.STATUS in (0,1)
                    and isnull(vv.pendingquantity,0)>0
                --       and k.BIZTRANSACTIONCLASSID IN(-1799999920)
            --filter 
";


                #region Criteria               

                // The request's criteria and then the user's criteria are applied to the same
                // text, so both sets of filters hold at once.
                sql = ApplyConsolidatedShortageIndentBased(sql, CriteriaDTO, LoginDTO);
                sql = ApplyConsolidatedShortageIndentBased(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                sql = commonFunctionFrameDAL.ChangedByNamedParam(sql, BIND, VALUES);
                GenericLazyLoadingFrameDAL.ExceuteQuery(sql, LoginDTO);

                #endregion
                #endregion


                #region new test

                // The final select joins every #temp2 row to the totals of its ouid, item and SKU.
                // TotalRequired is other pending demand plus TotalRequiredQuantity from #temp2.
                // StockDifference subtracts stock, and PlanDifference also subtracts planned
                // supply. For example, 8 other plus 12 gives 20; 20 less 15 in stock gives 5; 5
                // less 3 planned gives 2.
                sql = @";with cte as(
            Select * from #temp2 
";

                sql += @") 
            select
            a.* ,b.TotalRequiredQuantity,
            isnull(totalpending.RequiredQTY,0)   TotalOtherRequired, 
            isnull(totalpending.RequiredQTY,0) + TotalRequiredQuantity TotalRequired, 
            isnull(SUBSTK.STOCKQUANTITY,0)  StockQuantity, 
            isnull(totalpending.RequiredQTY,0)+  TotalRequiredQuantity  - ISNULL(SUBSTK.STOCKQUANTITY,0) StockDifference, 
            isnull(totalpending.PlannedQty,0) TotalPlanned,
            isnull(totalpending.RequiredQTY,0)+ TotalRequiredQuantity - ISNULL(SUBSTK.STOCKQUANTITY,0) -  isnull(totalpending.PlannedQty,0)  PlanDifference 
            from
            cte  a
            LEFT OUTER JOIN
                    (
                    SELECT
                        a.ouid,A.ITEMID,A.SKUID, sum(A.QUANTITY) as STOCKQUANTITY
                    FROM
                        TSTOCKPOSITION  A
                    WHERE
                        1=1
            :stockreplace
                    GROUP BY
                        a.ouid,A.ITEMID,A.SKUID
                    )SUBSTK
            ON (SUBSTK.ITEMID=a.ITEMID AND SUBSTK.SKUID=a.SKUID and substk.ouid=a.ouid)
            left outer join(
                select
                    b.ouid,b.ITEMID, b.skuid,
                    sum(case when c.biztransactionclassid in (-1799999905,-1799999920)  then  a.pendingquantity else 0 end ) as RequiredQty,
                    sum(case when c.biztransactionclassid in (-1499999975)  then  a.pendingquantity else 0 end ) as PlannedQty
                from
                        FNPENDINGallocation (':periodtodate',':ouid',':partybranchid',':itemid') a ,vwallocation  b , mbiztransactiontype c
                where  1=1
                and   b.ALLOCATIONID = a.AllotedAllocationId
                and   b.allocationnature in (1)
                and   b.biztransactiontypeid = c.biztransactiontypeid
                and   (
                    (c.biztransactionclassid in ( -1799999905,-1799999920 ) ) or     -- Demand/Required   (WO input, Sale ord , etc)
                    (c.biztransactionclassid in (-1499999975 )     )-- Supply/Plannned   (po,wo output,PR, etc)
                    )      
            --filters
            :replacefilter
            group by
                        b.ITEMID, b.skuid,b.ouid
                    ) Totalpending
                    on (a.ITEMID=Totalpending.ITEMID AND a.SKUID=Totalpending.SKUID   and a.ouid=totalpending.ouid),
            (select ouid,itemid,skuid,sum(RequiredQuantity ) TotalRequiredQuantity from cte group by ouid,ItemId,skuid ) b
            where
            a.itemid= b.itemid and a.skuid=b.skuid and a.ouid=b.ouid 
";

                // Type "0" keeps rows where requirement exceeds stock, and "1" keeps rows where
                // stock covers it. Any other value adds no clause. For example, a StockDifference
                // of 5 passes "0" and fails "1".
                if (Types == "0")
                {
                    sql += "and (isnull(totalpending.RequiredQTY,0)+  TotalRequiredQuantity  - ISNULL(SUBSTK.STOCKQUANTITY,0))>0";
                }
                if (Types == "1")
                {
                    sql += "and (isnull(totalpending.RequiredQTY,0)+  TotalRequiredQuantity  - ISNULL(SUBSTK.STOCKQUANTITY,0))<=0";
                }
                if (Types == "2")
                {
                    sql = sql ?? "";
                }

                // This second substitution fills :stockreplace, :replacefilter and the
                // FNPENDINGallocation arguments of the final statement.
                sql = commonFunctionFrameDAL.ChangedByNamedParam(sql, BIND, VALUES);

                #endregion

                if (!Count)
                {
                    // The select uses the same session call so that it can still see #temp2.
                    return GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<WorkOrderShortageNewReportDTO>(sql, LoginDTO, -1, -1);
                }
                else
                {
                    List<WorkOrderShortageNewReportDTO> workOrderShortageNewReportDTOList = new List<WorkOrderShortageNewReportDTO>();
                    WorkOrderShortageNewReportDTO rec = new WorkOrderShortageNewReportDTO();
                    int count = 0;
                    rec.NumberOfRecords = count;
                    workOrderShortageNewReportDTOList.Add(rec);
                    return workOrderShortageNewReportDTOList;
                }
            }
            catch (Exception ex)
            {
                // On failure, the session is rolled back if it was created, and the exception is
                // rethrown.
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Shortage of the input materials of open work orders: one row per input material line,
        /// with what it needs per unit of output, what was issued, stock, and what the work order
        /// and the previous work order of its combine group have produced. Count gives one row
        /// holding only NumberOfRecords.
        /// </summary>
        public List<WorkOrderShortageNewReportDTO> GetWorkOrderShortageNewReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // The store list narrows only the stock subquery, so issued and required figures
                // stay whole.
                string StoreFilter = "";
                // Unlike GetIndentBasedShortage, every section is scanned. Two store criteria add
                // two IN clauses, and both must hold.
                if (CriteriaDTO != null)
                {
                    foreach (SectionCriteriaDTO Section in CriteriaDTO.SectionCriteriaList)
                    {
                        foreach (AttributesCriteriaDTO Attribute in Section.AttributesCriteriaList)
                        {
                            // A value that sanitizes to nothing, such as "abc", is skipped, which
                            // keeps an empty in() out of the SQL.
                            if (Attribute.FieldName.ToLower() == "storeid" && SanitizeIdList(Convert.ToString(Attribute.FieldValue)) != "")
                            {
                                StoreFilter = StoreFilter + " and x.STOREID in(" + SanitizeIdList(Convert.ToString(Attribute.FieldValue)) + ")";
                            }
                        }
                    }
                }
                // PerRequiredQuantity is the line's final quantity over the planned output, e.g.
                // 20 for 10 planned gives 2. The previous work order is the latest posted one
                // before it in the same combine group and OU.
                string sql = @"select
    a.INDENTID as IndentId,
    a.INDENTNUMBER as WorkOrderNumber,
    a.INDENTDATE as WorkOrderDate,
    a.EXPECTEDFIRSTDELIVERYDATE as FirstDeliveryDate,
    b.ALLOCATIONID as AllocationId,
    b.ITEMID as OutputItemId,
    z.ITEMCODE as OutputItemCode,
    z.ITEMNAME as OutputItemName,
    d.ITEMID as ItemId,
    d.ITEMCODE as ItemCode,
    d.ITEMNAME as ItemName,
    e.SKUID as SKUId,
    e.SKUCODE as SKUCode,
    e.SKUNAME as SKUName,
    case when d.ISMAKEORBUY=0 then 'MAKE' else 'BUY' end as ISMakeOrBuy,
    f.UOMID as UOMId,
    f.UOMCODE as UOMCode,
    f.UOMNAME as UOMName,
    abs(c.FINALQUANTITY) as RequiredQuantity,
    abs(c.FINALQUANTITY) / (case when b.PLANNEDQUANTITY=0 then 1 else b.PLANNEDQUANTITY end) as PerRequiredQuantity,
    b.PLANNEDQUANTITY as PlannedQuantity,
    abs(case when vv.PENDINGQUANTITY is null then c.FINALQUANTITY else c.FINALQUANTITY-vv.PENDINGQUANTITY end) as IssuedQuantity,
    coalesce(vv.PENDINGQUANTITY,0) as PendingQuantity,
    coalesce(stk.STOCKQUANTITY,0) as StockQuantity,
    coalesce(l.BINNUMBER,'') as BINNumber,
    w.WORKCENTERID as WorkCenterId,
    w.WORKCENTERNAME as WorkCenterName,
    h.PROCESSID as ProcessId,
    h.PROCESSCODE as ProcessCode,
    h.PROCESSNAME as ProcessName,
    coalesce(prd.GOODQUANTITY,0) as AlreadyProduced,
    coalesce(prev.PREVINDENTID,-1) as PreviousIndentId,
    coalesce(pi.INDENTNUMBER,'') as PreviousIndentNumber,
    coalesce(prevprd.GOODQUANTITY,0) as PreviousProduced,
    d.BOMTOLLERANCEVALUE as TolleranceValueForItem,
    k.TRANSFERSTOCKPOSTTYPE as TransferStockpostType
from
    TINDENT a
    inner join TINDENTDETAIL b on (a.INDENTID=b.INDENTID)
    inner join TINDENTMATERIAL c on (b.INDENTDETAILID=c.INDENTDETAILID)
    left outer join MBIZTRANSACTIONTYPE k on (k.BIZTRANSACTIONTYPEID=a.BIZTRANSACTIONTYPEID)
    left outer join MITEMSTOCK l on (c.SKUID=l.SKUID and c.ITEMID=l.ITEMID and l.STOREID=k.STOREID)
    left outer join (select x.OUID, x.ITEMID, x.SKUID, sum(x.QUANTITY) as STOCKQUANTITY from TSTOCKPOSITION x
        where 1=1 :storereplace group by x.OUID, x.ITEMID, x.SKUID) stk on (stk.OUID=a.OUID and stk.ITEMID=c.ITEMID and stk.SKUID=c.SKUID)
    left outer join (select p.OBJECTID, sum(p.PENDINGQUANTITY) as PENDINGQUANTITY from VPENDINGALLOCATIONDETAIL p
        where p.OBJECTTYPEID=-1899997494 group by p.OBJECTID) vv on (vv.OBJECTID=c.INDENTMATERIALID)
    left outer join (select INDENTDETAILID, sum(GOODQUANTITY) as GOODQUANTITY from TPRODUCTIONDETAIL group by INDENTDETAILID) prd on (prd.INDENTDETAILID=b.INDENTDETAILID)
    left outer join (select p1.INDENTID, max(p2.INDENTID) as PREVINDENTID from TINDENT p1, TINDENT p2
        where p1.OUID=p2.OUID and p1.COMBINEINDENTID=p2.COMBINEINDENTID and p2.INDENTID<p1.INDENTID and p2.STATUS=1 group by p1.INDENTID) prev on (prev.INDENTID=a.INDENTID)
    left outer join TINDENT pi on (pi.INDENTID=prev.PREVINDENTID)
    left outer join (select q.INDENTID, sum(p.GOODQUANTITY) as GOODQUANTITY from TPRODUCTIONDETAIL p, TINDENTDETAIL q
        where p.INDENTDETAILID=q.INDENTDETAILID group by q.INDENTID) prevprd on (prevprd.INDENTID=prev.PREVINDENTID),
    MITEM d, MSKU e, MUOM f, MWORKCENTER w, MPROCESS h, MITEM z
where 1=1
    and c.ITEMID=d.ITEMID
    and c.SKUID=e.SKUID
    and c.UOMID=f.UOMID
    and a.WORKCENTERID=w.WORKCENTERID
    and a.PROCESSID=h.PROCESSID
    and b.ITEMID=z.ITEMID
    and a.STATUS in (0,1)
    and b.RELEASESTATUS not in (4,5,7)
    and c.TYPEOFDATA=0
    and c.TYPE=0
    and d.ITEMORTEMPLATE=0
";
                // Further points about the query above. When PLANNEDQUANTITY is 0, the divisor
                // becomes 1, so 20 over 0 planned yields 20. IssuedQuantity is the absolute value
                // of final minus pending, or of final alone when nothing is pending; for example,
                // 20 final with 5 pending gives 15. PreviousIndentId is -1 when the group has no
                // earlier posted work order. Request criteria go on first, then the user's.
                sql = ApplyWorkShortageNewReport(sql, CriteriaDTO, LoginDTO);
                sql = ApplyWorkShortageNewReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The store placeholder is filled after the criteria are applied. An empty
                // StoreFilter leaves "where 1=1", so stock is summed over all stores of the OU.
                sql = commonFunctionFrameDAL.ChangedByNamedParam(sql, new[] { "storereplace" }, new object[] { StoreFilter });
                // The session is opened only after the SQL is built. An exception before this
                // point leaves it null, and the catch block then skips the rollback.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<WorkOrderShortageNewReportDTO> Result = new List<WorkOrderShortageNewReportDTO>();
                if (Count)
                {
                    WorkOrderShortageNewReportDTO CountDTO = new WorkOrderShortageNewReportDTO();
                    // The count runs on the unordered text, since ordering does not change how
                    // many rows match.
                    CountDTO.NumberOfRecords = GenericLazyLoadingFrameDAL.TotalCountSql(sql, LoginDTO, true);
                    Result.Add(CountDTO);
                }
                else
                {
                    // The query text ends with a line break, so this clause needs no leading
                    // space. Pages taken with FirstNumber and MaxResult follow item, then SKU,
                    // then work order.
                    sql = sql + "order by d.ITEMID, e.SKUID, a.INDENTID\n";
                    Result = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<WorkOrderShortageNewReportDTO>(sql, LoginDTO, FirstNumber, MaxResult);
                }
                // Both the count path and the page path commit before returning.
                GenericLazyLoadingFrameDAL.Commit();
                return Result;
            }
            catch (Exception)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                // The rollback runs first, then the original exception is rethrown.
                throw;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                commonFunctionFrameDAL = null;
            }
        }
    }
}
