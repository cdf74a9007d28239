using System;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.AdminDAL.CustomCode.MailConfig;
using Evrenia.FrameworkDAL.DTO.Mail;
using System.Collections.Generic;
using TalraVia.DTO.Indent;
using System.Data;


namespace TalraVia.CustomCode.Indent
{
    public class IndentDAL : IIndentDAL
    {       
      
        /// <summary>
        /// Maps criteria field names to the columns of the detailed shortage query. Several names
        /// can share one column, such as the two period bounds, and with null criteria the SQL is
        /// returned unchanged.
        /// </summary>
        public string ApplyWorkShortageNewReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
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
        /// Maps criteria fields to the stage-2 indent query (#temp2), where date bounds use
        /// plandeliverydate and item filters use the detail line item.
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
        /// Keeps only digits, commas, minus signs and spaces, and collapses runs of "--" so the
        /// value cannot open an SQL line comment. Null or empty input is returned unchanged.
        /// </summary>
        private static string SanitizeIdList(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            string cleaned = new string(value.Where(c => (c >= '0' && c <= '9') || c == ',' || c == '-' || c == ' ').ToArray());
            while (cleaned.Contains("--"))
                cleaned = cleaned.Replace("--", "-");
            return cleaned;
        }

        public List<WorkOrderShortageNewReportDTO> GetIndentBasedShortage(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string sql = " ";
                // "-1" is the value passed to the pending-allocation function when no OU, party
                // branch or item filter is given.
                string OUId = "-1";
                string StoreId = "";
                string ItemId = "-1";
                string PartyBranchId = "-1";
                string Desc1 = "";
                string Desc3 = "";
                string InputItemId1 = "";
                string Types = "";
                string todate = "";
                string fromdate = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region From Previous Logic

                // Only SectionCriteriaList[0] is read here, so a criteria object without that
                // section throws. Values found here fill the placeholders in the raw SQL below.
                if (CriteriaDTO != null)
                {
                    #region old

                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; j++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                        {
                            // FieldValue is taken as epoch time and written as yyyy/MM/dd because
                            // it is placed inside a quoted function argument.
                            fromdate = commonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                        {
                            todate = commonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "ouid".ToLower())
                        {
                            OUId = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue));
                            // Each ouid or storeid entry appends another "and ... in(...)" clause
                            // to Desc1, which fills :stockreplace in the stock subquery.
                            Desc1 = Desc1 + " and  a.ouid in(" + OUId + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "inputitemid".ToLower())
                        {
                            InputItemId1 = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue));
                            // Desc3 fills :replacefilter, which limits the totals of other demand
                            // and supply to these input items.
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
                            // Type is not sanitized, but it is only compared against "0", "1" and
                            // "2" and is never inserted into the SQL.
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
                // BIND and VALUES are matched by position, so both arrays must stay the same
                // length and in the same order.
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

                // Stage 1 stores into #temp1 the pending quantity per document detail line, item
                // and stock unit from the pending-allocation function, joined through allocations
                // to the indent detail lines. Later steps read this table, so this query must run
                // first and on the same session.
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
                // ChangedByNamedParam replaces the :name placeholders, including those inside
                // quoted function arguments, so every placeholder in the SQL must have an entry in
                // BIND.
                sql = commonFunctionFrameDAL.ChangedByNamedParam(sql, BIND, VALUES);
                GenericLazyLoadingFrameDAL.ExceuteQuery(sql, LoginDTO);

                #endregion
                #region OuterQuery

                // Stage 2 expands each pending output line into its level-0 BOM inputs.
                // PerRequiredQuantity is finalquantity / productionqty, and RequiredQuantity is
                // that value times the pending quantity. Example: 4 per BOM of 2 with 10 pending
                // gives 2 each and 20 required.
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

                // Criteria are applied twice, first with the report filters and then with the
                // user's own criteria, so both sets narrow #temp2.
                sql = ApplyConsolidatedShortageIndentBased(sql, CriteriaDTO, LoginDTO);
                sql = ApplyConsolidatedShortageIndentBased(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Placeholders are replaced after ApplyCriteria, so any placeholder text the
                // criteria insert is also replaced.
                sql = commonFunctionFrameDAL.ChangedByNamedParam(sql, BIND, VALUES);
                GenericLazyLoadingFrameDAL.ExceuteQuery(sql, LoginDTO);

                #endregion
                #endregion


                #region new test

                sql = @";with cte as(
            Select * from #temp2 
";

                // Derived columns, per item, stock unit and OU: TotalRequired = other open demand
                // + TotalRequiredQuantity of this report; StockDifference = TotalRequired - stock;
                // PlanDifference = StockDifference - planned supply. Example: other 40, this
                // report 60, stock 30, planned 50 gives TotalRequired 100, StockDifference 70,
                // PlanDifference 20.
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
            (select itemid,sum(RequiredQuantity ) TotalRequiredQuantity from cte group by ItemId ) b
            where
            a.itemid= b.itemid  
";

                // Type "0" keeps only rows where demand exceeds stock, type "1" only rows covered
                // by stock, and type "2" or any other value adds no condition.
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

                // Placeholders in the final query are replaced only here, after the Type condition
                // is appended, so the appended text may not contain them.
                sql = commonFunctionFrameDAL.ChangedByNamedParam(sql, BIND, VALUES);

                #endregion

                // With Count set, the final query is never executed: one row is returned with
                // NumberOfRecords set to 0, and FirstNumber and MaxResult are not used in either
                // branch.
                if (!Count)
                {
                    // The -1, -1 arguments are passed in place of a first-row and page-size pair,
                    // and this select must use the same session that created #temp1 and #temp2.
                    List<WorkOrderShortageNewReportDTO> workOrderShortageNewReportDTO = (List<WorkOrderShortageNewReportDTO>)GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<WorkOrderShortageNewReportDTO>(sql, LoginDTO, -1, -1);
                    return workOrderShortageNewReportDTO;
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
                // On any failure the lazy-loading session is rolled back before the exception is
                // thrown again.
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
    }
}
