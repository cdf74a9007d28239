/*
 * Builds and runs a SQL Server report of input materials with pending allocation quantities on
 * indents, comparing each item and SKU's total pending quantity with stock in non-planning stores
 * to give a shortage, limited to the output items chosen in the filter. GetProjectWiseShortage
 * reads filter values from the first criteria section and turns id lists into SQL fragments
 * through KeepIdList. An item list is required. It then creates and fills a #projectlist temp
 * table through the same DAL object that later runs the report. It picks a detail or count query,
 * adds request and user criteria through ApplyProjectWiseShortage, fills the named placeholders,
 * and runs a paged select or a count.
 */
using System;
using System.Collections.Generic;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;

using TalraVia.DTO.Indent;
  
    namespace TalraVia.CustomCode.Indent
{
public partial class  IndentDAL:IIndentDAL
    {
                        
             /// <summary>
             /// Returns one page of shortage rows, starting at FirstNumber and holding at most
             /// MaxResult rows, or, when Count is true, a single DTO whose NumberOfRecords holds
             /// the row count. LoginDTO must not be null, because its UserCriteriaDTO is read after
             /// the query is built.
             /// </summary>
             public List<ProjectWiseShortageDTO> GetProjectWiseShortage(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO,LoginDTO LoginDTO, Boolean Count = false)
             { 
                 // Declared outside the try block so the finally block can clear it whether the
                 // query succeeds or throws.
                 IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL=null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try{

            // One lazy-loading DAL instance runs the temp-table statements and the final select. A
            // # temp table is visible only to the session that created it, so these calls must not
            // be split across separate instances.
            GenericLazyLoadingFrameDAL=new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

            string SQLText = " ";
            string OUId = "";
            string StoreId = "";
            string PeriodFromDate = "";
            string PeriodToDate = "";
            string AllocationNature = "";
            string AllocationNatureReplace = "";
            string PORelaceFilter = "";
            string IndentId = "";
            // Defaults to 1, which leaves the shortage-only condition off. Only a criteria value
            // of 0 adds it, further down.
            int Type = 1;
            string WorkCenterId = "";
            string ItemId = "";
            
            string ProcessId = "";
            string AllocationId = "";

            string IndentReplace="";
            string HeaderFilterText = "";
            string ProjectItemId = "";
            string PendingReplaceFilter="";
            // When CriteriaDTO is null, every filter stays empty. ItemId stays empty too, so the
            // method always ends in the NotFoundException below.
            if (CriteriaDTO != null)
            {
                // Only the first section is read, so an empty section list fails on the index.
                // Field names are matched case-insensitively. A name that appears twice overwrites
                // its plain variable, but it appends a second copy of any filter fragment it
                // builds.
                for (int k = 0; k < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; k++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "periodfromdate")
                    {
                        // The criteria value is an epoch number, converted by FromEpoch and
                        // formatted as yyyy/MM/dd. It is later placed inside the quoted
                        // ':periodfromdate' literal in both pending subqueries. A non-numeric
                        // value makes Convert.ToInt64 throw.
                        PeriodFromDate = (CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue))).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = (CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue))).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "ouid".ToLower())
                    {
                        // One cleaned list feeds three fragments, one for each alias. For an input
                        // of "3, x,5", OUId becomes "3,5" and HeaderFilterText gains " and  a.ouid
                        // in(3,5)". The same list goes into mmhead.ouid for the PO subquery and
                        // b.ouid for the Totalpending subquery.
                        OUId = KeepIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue));
                            HeaderFilterText = HeaderFilterText + " and  a.ouid in(" + OUId + ")";
                            PORelaceFilter = PORelaceFilter + " and  mmhead.ouid in(" + OUId + ")";

                            PendingReplaceFilter = PendingReplaceFilter + " and  b.ouid in(" + OUId + ")";
                        }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "workcenterid".ToLower())
                    {
                        WorkCenterId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "itemid".ToLower())
                    {
                        // ItemId drives the required-filter check, the Totalpending subquery
                        // filter on d.itemid, and the #projectlist fallback. An input with no
                        // parseable numbers gives an empty string here and trips the check below.
                        ItemId= KeepIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue));
                            PendingReplaceFilter = PendingReplaceFilter + " and  d.itemid in(" + ItemId + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "projectitemid".ToLower())
                    {
                        ProjectItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);

                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "processid".ToLower())
                    {
                        ProcessId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "storeid".ToLower())
                    {
                        // HeaderFilterText fills :stockreplacefilter. In that subquery, alias a is
                        // TSTOCKPOSITION, so store and OU filters restrict the summed stock to
                        // those stores and OUs.
                        StoreId = KeepIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue));
                         
                            HeaderFilterText = HeaderFilterText + " and  a.storeid in(" + StoreId + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "allocationid".ToLower())
                    {
                        AllocationId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "allocationnature".ToLower())
                    {
                        AllocationNature = KeepIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue));
                        
                            // Goes into the vv subquery, where alias a is
                            // VpendingAllocationDetail. It therefore restricts per-material
                            // pending rows, but not the Totalpending sums.
                            AllocationNatureReplace = AllocationNatureReplace + " and   a.allocationnature in (" + AllocationNature + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "indentid".ToLower())
                    {
                        IndentId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "type".ToLower())
                    {
                        // Convert.ToInt32 throws on a value that is not an integer, so a bad type
                        // value fails the whole call.
                        Type = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);

                    }

                }
            }
                   // The check runs before any SQL is sent, so a missing item filter never creates
                   // the temp table.
                   if (ItemId == "")
                   {
                       throw new NotFoundException(ExceptionMessages.UNID0182);

                   }

                    string SQLText1 = "";
                    string SQLText2 = "";

                    // slno is an identity column that SQL Server fills on insert. It is returned
                    // as SlNo and used as the last sort key.
                    SQLText1 = "create table #projectlist (slno smallint identity,itemid int)\r\n";

                    // The table must exist before the insert below and before the report query,
                    // which joins it as PL.
                    GenericLazyLoadingFrameDAL.ExceuteQuery(SQLText1, LoginDTO, null);
                    SQLText2 = "insert into #projectlist select  * from  dbo.comma2row (':projectitemid')      ---  Values selected in filter\r\n";
                   
                    // The projectitemid placeholder is filled from ProjectItemId, or from ItemId
                    // when no output-item filter is given. Both pass through KeepIdList, so it
                    // holds only comma-separated integers.
                    SQLText2 = CommonFunctionDAL.ChangedByNamedParam(SQLText2,
                        new[] { "projectitemid" },
                        new object[] { string.IsNullOrEmpty(ProjectItemId) ? ItemId : KeepIdList(ProjectItemId) });
                    
                    // After this insert, the report keeps only indent lines whose output item is
                    // in #projectlist, through b.ITEMID = PL.itemid.
                    GenericLazyLoadingFrameDAL.ExceuteQuery(SQLText2, LoginDTO, null);

                 
                    // The detail and count texts share the same joins and where clause, so the
                    // Type condition and criteria appended later apply to both. A join or filter
                    // change made in one text must be mirrored in the other.
                    if (!Count)
            {
                     // Builds one row per input material line. Shortage is TotalPending minus
                     // StockQuantity: with total pending 120 and stock 45, Shortage is 75.
                     // IssuedQuantity is the absolute value of finalquantity minus the pending
                     // quantity, so 50 required with 20 pending gives 30. When nestingplanid is
                     // not -1, the output code and name come from the nesting plan instead of the
                     // item. The text ends with a newline, so appended clauses start on a fresh
                     // line.
                     SQLText = @"select 
                b.allocationid as AllocationId,
                m.allocationname as AllocationName,
                m.description as AllocationDescription,
                pl.slno as SlNo,
                b.ITEMID as OutputItemId,
                case when b.nestingplanid <> -1 then np.nestingplancode else z.ITEMCODE end as OutputItemCode,
                case when b.nestingplanid <> -1 then np.remarks else z.ITEMNAME end as OutputItemName,
                a.INDENTID as IndentId,
                a.INDENTNUMBER as WorkOrderNumber,
                a.indentdate   as WorkOrderDate,
                a.expectedfirstdeliverydate as FirstDeliveryDate,
                d.ITEMID as ItemId,
                d.ITEMCODE as ItemCode,
                d.ITEMNAME as ItemName,
                e.SKUID as SKUId,
                e.SKUCODE as SKUCode,
                e.SKUNAME as SKUName,
                CASE WHEN d.ISMAKEORBUY=0 then 'MAKE' else 'BUY' end as ISMakeOrBuy,
                abs(c.finalquantity) as RequiredQuantity,
                abs(case when vv.pendingquantity is null then c.finalquantity else (c.finalquantity-vv.pendingquantity) end)  AS IssuedQuantity,
                isnull(vv.pendingquantity,0) as PendingQuantity,
                ISNULL(SUBSTK.STOCKQUANTITY,0) AS StockQuantity,
                isnull(totalpending.pendingquantity,0) TotalPending,
                ISNULL(po.POPending,0) as POPending,
                vpallocdetail.pendingquantity   AS PendingWorkOrder,
                isnull(totalpending.pendingquantity,0) - ISNULL(SUBSTK.STOCKQUANTITY,0) Shortage,
                f.UOMID as UOMId,
                f.UOMCODE as UOMCode,
                f.UOMNAME as UOMName,
                ISNULL(l.BINNUMBER,'') as BINNumber,
                g.WORKCENTERID as WorkCenterId,
                g.WORKCENTERNAME as WorkCenterName,
                h.PROCESSID as ProcessId,
                h.PROCESSCode as ProcessCode,
                h.PROCESSNAME as ProcessName
            from
                TINDENT A
                left outer join TINDENTDETAIL B on(  A.INDENTID=B.INDENTID)
                left outer join TINDENTMATERIAL C on(B.INDENTDETAILID=C.INDENTDETAILID)
                left outer join vpendingallocationdetail vpallocdetail on(
                c.INDENTdetailID    =  vpallocdetail.objectid
                and  b.RELEASESTATUS not in(4,5,7)
                and vpallocdetail.objecttypeid=-1899997529 
                and  vpallocdetail.pendingquantity <>0
                and vpallocdetail.allocationnature IN(1))
                LEFT OUTER JOIN
                (
                SELECT
                    a.ouid,A.ITEMID,A.SKUID, sum(A.QUANTITY) as STOCKQUANTITY
                FROM
                    TSTOCKPOSITION  A,
                    mstore b
                WHERE
                    1=1
                and  a.storeid =b.storeid
                and  b.isplanning = 0
            :stockreplacefilter
                GROUP BY
                    a.ouid,A.ITEMID,A.SKUID
                )SUBSTK
                ON (SUBSTK.ITEMID=C.ITEMID AND SUBSTK.SKUID=C.SKUID and substk.ouid=a.ouid)
                left outer join MBIZTRANSACTIONTYPE k on(k.BIZTRANSACTIONTYPEID=A.BIZTRANSACTIONTYPEID)
                LEFT outer join MITEMSTOCK l on( c.SKUID=l.SKUID and c.ITEMID=l.ITEMID and l.STOREID=k.STOREID)
                left outer join (select
                d.indentmaterialid,d.ITEMID, d.skuid,(a.pendingquantity) as pendingquantity
                from 
                        VpendingAllocationDetail a, TINDENT b ,TINDENTDETAIL c,TINDENTMATERIAL d
                where  1=1
                and a.objectheaderid=b.INDENTID
                and b.INDENTID=c.INDENTID
                and c.INDENTDETAILID=d.INDENTDETAILID
                and a.objectid=d.INDENTMATERIALID
                and a.objecttypeid=  -1899997494
                and b.STATUS in (0,1)
                and  d.TYPEOFDATA=0     --input
                and b.expectedfirstdeliverydate >=':periodfromdate'
                and b.expectedfirstdeliverydate <=':periodtodate'
            :allocationnaturereplace
            :indentreplace
                )vv on (c.indentmaterialid=vv.indentmaterialid and c.ITEMID=vv.ITEMID AND c.SKUID=vv.SKUID)
                -- for  pending total at item,sku level
                left outer join
                (select 
                        d.ITEMID, d.skuid,sum(a.pendingquantity) as pendingquantity
                from 
                        VpendingAllocationDetail a, TINDENT b ,TINDENTDETAIL c,TINDENTMATERIAL d
                where  1=1
                    and a.objectheaderid=b.INDENTID
                    and b.INDENTID=c.INDENTID
                    and c.INDENTDETAILID=d.INDENTDETAILID
                    and a.objectid=d.INDENTMATERIALID
                    and a.objecttypeid=  -1899997494--  tobe added in summary also
                :indentreplace
                :pendingreplace 
                    and b.STATUS in (0,1)
                    and  d.TYPEOFDATA=0     --input
                    and b.expectedfirstdeliverydate >=':periodfromdate'
                    and b.expectedfirstdeliverydate <=':periodtodate'
  
                group by
                    d.ITEMID, d.skuid
                ) Totalpending
                on (c.ITEMID=Totalpending.ITEMID AND c.SKUID=Totalpending.SKUID)
                left outer join (
                Select mmdetail.ItemId as ItemId,
                sum(pendingallocation.PendingQuantity) as POPending
                From 
                    TMMHEAD mmhead,MBIZTRANSACTIONTYPE biztransactiontype,
                    TMMDETAIL mmdetail,

TPENDINGALLOCATION pendingallocation
                Where 1=1
                and mmhead.BizTransactionTypeId= biztransactiontype.BizTransactionTypeId
                and mmhead.DocumentId = mmdetail.DocumentId
and pendingallocation.ObjectId=mmdetail.DocumentDetailId
and pendingallocation.ObjectHeaderId = mmdetail.DocumentId
and pendingallocation.OBJECTHEADERTYPEID = -1899997952 
and pendingallocation.OBJECTTYPEID=-1899997854
            
                and pendingallocation.AllocationNature =1
               
                and biztransactiontype.BizTransactionClassId IN (-1499999975)
                and pendingallocation.PendingQuantity>0
                :poreplace
                and mmhead.Status In (0,1)
                group by mmdetail.ItemId ) po  on  (po.itemid = c.itemid),
                MITEM d,MSKU e,MUOM f,MWORKCENTER g,MPROCESS h, MITEM z,tnestingplan np,mallocation m
                ,#projectlist  PL
            where
                1=1
                and b.allocationid=m.allocationid
                and b.releasestatus not in(4,5,7)
                AND C.TYPEOFDATA=0
                and c.Type=0--input
                AND c.ITEMID=d.ITEMID
                AND c.SKUID=e.SKUID
                and b.nestingplanid=np.nestingplanid
                AND c.UOMID=f.UOMID
                AND a.WORKCENTERID=g.WORKCENTERID
                AND a.PROCESSID=h.PROCESSID
                AND b.ITEMID=z.ITEMID
                and A.STATUS in (0,1)
                and isnull(vv.pendingquantity,0)<>0  
                AND d.ItemOrTemplate=0 
            --    and ISNULL(SUBSTK.STOCKQUANTITY,0) < isnull(totalpending.pendingquantity,0) 
                and b.ITEMID = PL.itemid
";
                }
                else
                {
                    // The count text keeps the stock, vv and Totalpending joins and the full where
                    // clause. It drops the PO and pending-work-order joins and all output columns,
                    // returning count(b.ITEMID) under the OutputItemId alias.
                    SQLText = @"select 
            count(b.ITEMID) as OutputItemId
            from
                TINDENT A
                left outer join TINDENTDETAIL B on(  A.INDENTID=B.INDENTID)
                left outer join TINDENTMATERIAL C on(B.INDENTDETAILID=C.INDENTDETAILID)
               
                left outer join MBIZTRANSACTIONTYPE k on(k.BIZTRANSACTIONTYPEID=A.BIZTRANSACTIONTYPEID)
                LEFT outer join MITEMSTOCK l on( c.SKUID=l.SKUID and c.ITEMID=l.ITEMID and l.STOREID=k.STOREID)
   LEFT OUTER JOIN
                (
                SELECT
                    a.ouid,A.ITEMID,A.SKUID, sum(A.QUANTITY) as STOCKQUANTITY
                FROM
                    TSTOCKPOSITION  A,
                    mstore b
                WHERE
                    1=1
                and  a.storeid =b.storeid
                and  b.isplanning = 0
            :stockreplacefilter
                GROUP BY
                    a.ouid,A.ITEMID,A.SKUID
                )SUBSTK
                ON (SUBSTK.ITEMID=C.ITEMID AND SUBSTK.SKUID=C.SKUID and substk.ouid=a.ouid)
                left outer join (select
                d.indentmaterialid,d.ITEMID, d.skuid,(a.pendingquantity) as pendingquantity
                from 
                        VpendingAllocationDetail a, TINDENT b ,TINDENTDETAIL c,TINDENTMATERIAL d
                where  1=1
                and a.objectheaderid=b.INDENTID
                and b.INDENTID=c.INDENTID
                and c.INDENTDETAILID=d.INDENTDETAILID
                and a.objectid=d.INDENTMATERIALID
                and a.objecttypeid=  -1899997494
                and b.STATUS in (0,1)
                and  d.TYPEOFDATA=0     --input
                and b.expectedfirstdeliverydate >=':periodfromdate'
                and b.expectedfirstdeliverydate <=':periodtodate'
            :allocationnaturereplace
            :indentreplace
                )vv on (c.indentmaterialid=vv.indentmaterialid and c.ITEMID=vv.ITEMID AND c.SKUID=vv.SKUID)
                -- for  pending total at item,sku level
                left outer join
                (select 
                        d.ITEMID, d.skuid,sum(a.pendingquantity) as pendingquantity
                from 
                        VpendingAllocationDetail a, TINDENT b ,TINDENTDETAIL c,TINDENTMATERIAL d
                where  1=1
                    and a.objectheaderid=b.INDENTID
                    and b.INDENTID=c.INDENTID
                    and c.INDENTDETAILID=d.INDENTDETAILID
                    and a.objectid=d.INDENTMATERIALID
                    and a.objecttypeid=  -1899997494--  tobe added in summary also
                :indentreplace
                :pendingreplace
                    and b.STATUS in (0,1)
                    and  d.TYPEOFDATA=0     --input
                    and b.expectedfirstdeliverydate >=':periodfromdate'
                    and b.expectedfirstdeliverydate <=':periodtodate'

                group by
                    d.ITEMID, d.skuid
                ) Totalpending
                on (c.ITEMID=Totalpending.ITEMID AND c.SKUID=Totalpending.SKUID),
               
                MITEM d,MSKU e,MUOM f,MWORKCENTER g,MPROCESS h, MITEM z,tnestingplan np,mallocation m
                ,#projectlist  PL
            where
                1=1
                and b.allocationid=m.allocationid
                and b.releasestatus not in(4,5,7)
                AND C.TYPEOFDATA=0
                and c.Type=0--input
                AND c.ITEMID=d.ITEMID
                AND c.SKUID=e.SKUID
                and b.nestingplanid=np.nestingplanid
                AND c.UOMID=f.UOMID
                AND a.WORKCENTERID=g.WORKCENTERID
                AND a.PROCESSID=h.PROCESSID
                AND b.ITEMID=z.ITEMID
                and A.STATUS in (0,1)
                and isnull(vv.pendingquantity,0)<>0  
                AND d.ItemOrTemplate=0 
            --    and ISNULL(SUBSTK.STOCKQUANTITY,0) < isnull(totalpending.pendingquantity,0) 
                and b.ITEMID = PL.itemid 
";

                }

            // Type 0 keeps only rows where summed stock is below total pending, so they have a
            // positive Shortage. For example, 45 against 120 is kept, while 130 against 120 is
            // dropped.
            if (Type == 0)
            { 
                SQLText =SQLText+ @"and ISNULL(SUBSTK.STOCKQUANTITY,0) < isnull(totalpending.pendingquantity,0)";
            }

            // This runs twice, first with the request criteria and then with the criteria held on
            // the login. Both passes use the same field-to-column map and act on the text built so
            // far.
            SQLText = ApplyProjectWiseShortage(SQLText, CriteriaDTO,LoginDTO);
            SQLText = ApplyProjectWiseShortage(SQLText, LoginDTO.UserCriteriaDTO, LoginDTO);




            // ORDER BY is appended only in detail mode, and after both criteria passes, so it
            // comes after whatever text those passes return.
            if (!Count)
            { 
            SQLText =SQLText+ @"order by d.itemid,a.INDENTID,pl.slno ";
            }

            // Names and values are matched by position, so the two arrays must stay the same
            // length and order. Empty fragments, such as a missing OU or store filter, replace
            // their placeholder with nothing.
            SQLText = CommonFunctionDAL.ChangedByNamedParam(SQLText,
         new[] { "stockreplacefilter", "poreplace", "allocationnaturereplace", "periodfromdate", "periodtodate", "indentreplace", "ouid", "pendingreplace", "projectitemid" },
        new object[] { HeaderFilterText, PORelaceFilter, AllocationNatureReplace, PeriodFromDate, PeriodToDate, IndentReplace, OUId, PendingReplaceFilter, ItemId  });


                    if (!Count)
                    {
                        
                        // FirstNumber and MaxResult are passed through for paging. The select must
                        // run on this same DAL object for #projectlist to be visible.
                        return GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<ProjectWiseShortageDTO>(SQLText, LoginDTO, FirstNumber, MaxResult, null);
                    }
                    else
                    { 
                        // The count is returned inside a one-element list, so callers read
                        // NumberOfRecords from the first entry rather than from the list size.
                        List<ProjectWiseShortageDTO> ProjectWiseShortageList = new List<ProjectWiseShortageDTO>();
                 
                        ProjectWiseShortageDTO ProjectWiseShortageCount = new ProjectWiseShortageDTO();
                        // The count text is sent on the same session as the temp table, since the
                        // count query also joins #projectlist.
                        int NumberOfRecords = GenericLazyLoadingFrameDAL.TotalCountSqlSameSession(SQLText, LoginDTO, true);
                        ProjectWiseShortageCount.NumberOfRecords = NumberOfRecords;
                        ProjectWiseShortageList.Add(ProjectWiseShortageCount);
                        return ProjectWiseShortageList;
                    }
                }
            catch (Exception Exc)   
                { 
                // Any failure from parsing, SQL execution or the NotFoundException above is
                // rethrown to the caller.
                throw Exc;
            }
                        
                         finally
                        {     
                        // Clears both local references on every exit path, including after an
                        // exception.
                        GenericLazyLoadingFrameDAL=null;
                        CommonFunctionDAL = null;
                        }
             }

            /// <summary>
            /// Splits on commas, trims each part, and keeps only parts that parse as a long,
            /// re-emitting them in canonical form. For example, " 12,abc, 007" becomes "12,7". A
            /// null or empty input is returned unchanged, and an input with no parseable parts
            /// gives an empty string. The result is spliced straight into IN lists, so only digits,
            /// minus signs and commas can reach the SQL.
            /// </summary>
            private static string KeepIdList(string Value)
            {
                if (string.IsNullOrEmpty(Value))
                {
                    return Value;
                }
                List<string> Ids = new List<string>();
                foreach (string Part in Value.Split(','))
                {
                    long Id;
                    if (long.TryParse(Part.Trim(), out Id))
                    {
                        Ids.Add(Id.ToString());
                    }
                }
                return string.Join(",", Ids);
            }

            /// <summary>
            /// Returns sql unchanged when CriteriaDTO is null. Otherwise,
            /// CommonFunctionDAL.ApplyCriteria receives the text together with a field-to-column
            /// map.
            /// </summary>
            public string ApplyProjectWiseShortage(string sql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
            {
                ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
                try
                {

                    if (CriteriaDTO != null)
                    {
                        // Each pair maps a criteria field name to a column expression. The
                        // expressions use the outer query's aliases: a for TINDENT, b for
                        // TINDENTDETAIL, d for MITEM, e for MSKU and k for MBIZTRANSACTIONTYPE.
                        // Both period fields map to a.expectedfirstdeliverydate. An alias used
                        // here must exist in both the detail and count query texts.
                        string[,] remapFieldName = { 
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
                     {"ItemId","d.ITEMID"},
              {"SKUId","e.SKUID"},         
               {"BIZTransactionId","k.BIZTRANSACTIONID"},
                   };

                        // ApplyCriteria is handed the current text, so it sees any shortage
                        // condition already appended but no ORDER BY.
                        sql = CommonFunctionDAL.ApplyCriteria(sql, remapFieldName, CriteriaDTO, LoginDTO);

                    }
                    return sql;
                }
                catch (Exception Exc){ throw Exc;}
                finally
                {
                    CommonFunctionDAL = null;
                }
            }





}
}
