/*
 * Builds the multi-process indent report and a combine-indent picklist from SQL text run through a
 * lazy-loading NHibernate session. MultiProcessReport assembles one large joined query and lets
 * ApplyCriteriaForMultiProcessReport splice in request and user filters before GROUP BY and ORDER
 * BY are appended. It then either pages the rows or returns only a total count. For each returned
 * row it runs two more queries keyed on IndentDetailId to attach input materials and resources,
 * then formats resource minutes as hh:mm. MultiProcessPicklist follows the same build, filter,
 * group and run order through ApplyMultiProcess, and both public methods commit on success or roll
 * back and rethrow.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Indent;

namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL : IIndentDAL
    {
        /// <summary>
        /// Returns report rows for indent details, or, when Count is true, a one-element list whose
        /// DTO carries the total in NumberOfRecords. FirstNumber and MaxResult are used as the
        /// paging window only in the non-count path.
        /// </summary>
        public List<MultiProcessReortDTO> MultiProcessReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,
            LoginDTO LoginDTO, bool Count = false)
        {
            // Declared outside the try so the catch can tell whether the session was created
            // before the failure and roll back only a session that exists.
            IGenericLazyLoadingFrameDAL iLSession = null;
            // Used only to bind the detail id into each per-detail query in the two loops below.
            ICommonFunctionFrameDAL iCFDAL = new CommonFunctionFrameDAL();
            try
            {
                // This one session runs the main query and every per-detail query of the call, and
                // is committed once at the end.
                iLSession = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Created up front so the count path can add its single DTO to it.
                List<MultiProcessReortDTO> objList = new List<MultiProcessReortDTO>();
                string Hql = "";
                // Only the first three joins and the stock join are outer. The WHERE conditions
                // a.INDENTID = b.INDENTID and those tying each comma-listed table make the rest
                // required, so a detail appears only with an item, SKU, allocation, nesting plan
                // with detail lines, routing detail, BOM, work center, process, employee, party
                // branch and creator. Since x joins per nesting plan detail line, one indent
                // detail yields one row per line, so IndentDetailId can repeat. Location stays
                // null when no stock row exists for the transaction type's store.
                Hql = @"Select  
                    a.INDENTID as IndentId,  
                    b.INDENTDETAILID as IndentDetailId, 
                    a.COMBINEINDENTID as CombineIndentId ,  
                    a.INDENTNUMBER as IndentNumber,  
                    a.INDENTDATE as IndentDate,  
                    a.Remarks as Remarks,  
                    b.ITEMID as ItemId,   
                    c.ITEMNAME as ItemName,  
                    c.ITEMCODE as ItemCode ,  
                    c.DRAWINGNUMBER as DrawingNumber ,  
                    a.BIZTRANSACTIONTYPEID as BizTransactionTypeId,  
                    v.BIZTRANSACTIONTYPECODE as BizTransactionTypeCode,  
                    v.BIZTRANSACTIONTYPENAME as BizTransactionTypeName,  
                    c.BOMTYPE AS RMSpecfication,  
                    c.WEIGHT AS Weight,  
                    c.RAWMATERIALQUANTITY AS RMQty,  
                    b.SKUID as SKUId,  
                    d.SKUCODE as SKUCode,  
                    d.SKUNAME as SKUName,  
                    b.PLANNEDQUANTITY as Quantity,  
                    c.STOCKUOMID as UOMId ,  
                    ss.UOMCODE as UOMCode,  
                    a.EXPECTEDFIRSTDELIVERYDATE as DeliveryDate,  
                    a.RECEIVEDBYID as InchargeId,  
                    f.EMPLOYEECODE as InchargeCode,  
                    f.EMPLOYEENAME as InchargeName,  
                    b.ALLOCATIONID as AllocationId,  
                    g.ALLOCATIONNAME as AllocationName,  
                    b.RELEASESTATUS as Status,  
                    a.REFERENCENUMBER as ReferenceNumber,  
                    b.ROUTINGID as RoutingId,  
                    h.ROUTINGCODE as RoutingCode,  
                    h.ROUTINGNAME as RoutingName,  
                    max(i.VERSION ) as RoutingVersion,  
                    b.NESTINGPLANID as NestingPlanId,  
                    j.NESTINGPLANCODE as NestingPlanCode ,  
                    a.NATURE as Nature,  
                    a.IndentNATURE as IndentNature,  
                    a.PROCESSID as ProcessId,  
                    k.PROCESSCODE as ProcessCode,  
                    k.PROCESSNAME as ProcessName,  
                    k.REMARKS as ProcessRemarks,  
                    a.WORKCENTERID as WorkCenterId,  
                    l.WORKCENTERCODE as WorkCenterCode,  
                    l.WORKCENTERNAME as WorkCenterName,  

                    roudetail.FIXEDLEADTIME as SetupTime,  
                    roudetail.VARIABLELEADTIME as CycleTime,  


                    --isNULL (IR.ResourceTypeId,-1) as ResourceTypeId,  
                    --ISNULL(gg.RESOURCETYPECODE,'NONE') as ResourceTypeCode,  
                    --isnull(gg.RESOURCETYPENAME,'NONE') as ResourceTypeName,  
                    --isnull(gg.RESOURCENATURE ,3)as ResourceNature,  
                    --isnull(IR.EMPLOYEEID,-1) as EmployeeId,  
                    --ISNULL(hh.EMPLOYEECODE ,'NONE') as EmployeeCode,  
                    --isnull(hh.EmployeeName,'NONE') as EmployeeName,  
                    --isnull(IR.MACHINEID,-1) as MachineId,  
                    --ISNULL(kk.MachineCODE ,'NONE') as MachineCode,  
                    --isnull(kk.MachineName,'NONE') as MachineName,  
                    --isnull(IR.RESOURCEID,-1) as ResourceId,  
                    --ISNULL(rr.RESOURCECODE ,'NONE') as ResourceCode,  
                    --isnull(rr.RESOURCENAME,'NONE') as ResourceName,  
                    --isnull(IR.PLANSTARTTIME,0)as FromTime,  
                    --isnull(IR.PLANENDTIME,0)as ToTime,  
                    --isnull(IR.PLANSTARTDATE,'1897-01-01 00:00:00.000')as FromDate,  
                    --isnull(IR.PLANENDDATE,'9999-12-31 00:00:00.000')as ToDate,  
                    --isnull(IR.PLANDURATION,0)as Duration,  
                    case when b.LINKTYPEID =-1899997952 OR  bom.BOMID IS null then -1 else bom.BOMID end as BOMId,  
                    case when b.LINKTYPEID =-1899997952 OR  bom.VERSIONNAME IS null then '0' else bom.VERSIONNAME end as BOMVersion,  
                    bom.BOMNAME as BOMName, 
                    cr.username as CreatedByName, 
                    j.SHEETITEMID as NestingItemId,  
                    nestingitem.ITEMCODE as NestingItemCode,  
                    nestingitem.ITEMNAME as NestingItemName,  
                    j.SHEETWEIGHT as NestingItemWeight,  
                    NestingUOM.UOMNAME  as NestingUOM,  
                    nestingdetailitem.ITEMCODE as NestingDetailItemCode,  
                    nestingdetailitem.ITEMNAME  as NestingDetailItemName,  
                    x.QUANTITY as NestingDetailQuantity,  
                    x.WEIGHT as NestingDetailWeight,  
                    --indmet.ITEMID as InputItemId, 
                    --metitem.ITEMCODE as InputItemCode, 
                    --metitem.ITEMNAME  as InputItemName, 
                    --indmet.SKUID as SKUId, 
                    --metsku.SKUCODE as InputSKUCode, 
                    --metsku.SKUNAME as InputSKUName, 
                    --indmet.PROCESSID  as InputProcessId, 
                    --metprocess.PROCESSCODE  as InputProcessCode, 
                    --metprocess.PROCESSNAME  as InputProcessName, 
                    --indmet .FINALQUANTITY as FinalQuantity, 
                    --indmet.UOMID as InputUOMId, 
                    --metuom.UOMCODE as InputUOMCode, 
                    --metuom.UOMNAME  as InputUOMName, 
                    --indmet.MATERIALREQUIREDPER  as RequiredPerQuantity, 
                    a.PARTYBRANCHID as PartyBranchId, 
                    pb.PARTYBRANCHCODE as PartyBranchCode, 
                    pb.PARTYBRANCHNAME as PartyBranchName, 
                    pb.PARTYID as PartyId, 
                    pty.PARTYCODE as PartyCode, 
                    pty.PARTYNAME as PartyName, 
                    st.BINNUMBER as Location, 
                    c.ITEMDESCRIPTION as ItemDescription 
                    ,roudetail.remarks as RoutingDetailRemarks 

                from TINDENT a
                 left outer join mbiztransactiontype v on (a.biztransactiontypeid=v.biztransactiontypeid)
                left outer join TINDENTDETAIL b on (b.indentid=a.indentid)
                left outer join MITEMSTOCK st on (b.itemid=st.itemid and b.SKUID =st.SKUID and v.storeid=st.storeid ), 
--TINDENTDETAIL b 
                --left outer join MITEMSTOCK st on (b.itemid=st.itemid and b.SKUID =st.SKUID ), 
                    --left outer join MITEMSTOCK st on (b.itemid=st.itemid), 
                    --left outer join TINDENTRESOURCE IR on(IR.INDENTDETAILID =b.INDENTDETAILID) left outer join MRESOURCETYPE gg on(IR.RESOURCETYPEID=gg.RESOURCETYPEID) left outer join MEMPLOYEE hh on(IR.EMPLOYEEID=hh.EMPLOYEEID) left outer join MMACHINE kk on(IR.MACHINEID=kk.MACHINEID) 
                    --left outer join MRESOURCE rr on(IR.RESOURCEID=rr.RESOURCEID),  
                    MITEM c, 
                    --left outer join MBOM bom on(bom.productionitemid=c.itemid and bom.DEFAULTBOMID =c.DEFAULTBOMID ), 
                    MSKU d,MUOM e, MEMPLOYEE f,MALLOCATION g, 
                    MROUTING h,mbom bom 
                    ,MROUTINGVERSIONDETAIL roudetail, 
                    --left outer join MBOM bom on(bom.productionitemid=h.itemid) 
                    MROUTINGVERSION i,TNESTINGPLAN  j, MPROCESS k, MWORKCENTER l,MUOM ss,
--MBIZTRANSACTIONTYPE v,MBIZTRANSACTIONCLASS u, 
                    TNESTINGPLANDETAIL x,MITEM nestingitem,MITEM nestingdetailitem, MUOM NestingUOM, 

                    --TINDENTMATERIAL indmet,MITEM metitem,MSKU metsku, MPROCESS metprocess,MUOM metuom, 

                    MPARTYBRANCH pb, MPARTY pty,muser cr 


                where 1=1 

                    and a.PARTYBRANCHID =pb.PARTYBRANCHID  
                    and pb.PARTYID =pty.PARTYID  
                    and NestingUOM.UOMID =nestingitem.STOCKUOMID  
                    and j.SHEETITEMID  =nestingitem.ITEMID  
                    and x.ITEMID =nestingdetailitem.ITEMID  
                    and j.NESTINGPLANID =x.NESTINGPLANID 
                    and cr.userid=a.createdbyid 
                    and a.INDENTID =b.INDENTID  
                    and b.ITEMID =c.ITEMID  
                    and b.SKUID =d.SKUID  
                    and e.UOMID =c.STOCKUOMID  
                    and f.EMPLOYEEID =a.RECEIVEDBYID  
                    and b.ALLOCATIONID =g.ALLOCATIONID  

                    and b.NESTINGPLANID  =j.NESTINGPLANID  
                    and k.PROCESSID  =a.PROCESSID   
                    and c.STOCKUOMID=ss.UOMID  
                 --   and a.BIZTRANSACTIONTYPEID=v.BIZTRANSACTIONTYPEID  
                  --  and v.BIZTRANSACTIONCLASSID =u.BIZTRANSACTIONCLASSID 



                    --and a.INDENTDATE>=i.FROMDATE and a.INDENTDATE <=i.TODATE 

                    --and b.INDENTDETAILID =indmet.INDENTDETAILID  
                    --and indmet.ITEMID =metitem.ITEMID  
                    --and indmet.SKUID =metsku.SKUID  
                    --and indmet.PROCESSID =metprocess .PROCESSID 
                    --and indmet.TYPEOFDATA =0  
                    --and indmet.UOMID =metuom.UOMID  
                    and l.WORKCENTERID =a.WORKCENTERID  
                    and b.bomid=bom.bomid 

                        and b.ROUTINGID =h.ROUTINGID  
                    and h.ROUTINGID =i.ROUTINGID  
                    and b.ROUTINGDETAILID=roudetail.ROUTINGDETAILID 
                    and i.ROUTINGVERSIONID =roudetail.ROUTINGVERSIONID 
";
                // The text still ends inside the WHERE clause here, so criteria must be applied
                // before the GROUP BY and ORDER BY text below is appended.
                Hql = ApplyCriteriaForMultiProcessReport(Hql, CriteriaDTO, LoginDTO);
                // The logged-in user's own criteria go through the same column mapping, so both
                // sets of restrictions apply together; a null set leaves the text unchanged.
                Hql = ApplyCriteriaForMultiProcessReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Every non-aggregated select expression must be listed here, including both CASE
                // expressions repeated verbatim, because RoutingVersion is the only aggregate. A
                // column added to the select list without a matching entry makes the statement
                // fail. Within a group the max runs over routing version rows whose
                // ROUTINGVERSIONID matches the routing detail's.
                Hql += @"group by a.INDENTNUMBER,b.INDENTDETAILID,a.INDENTDATE,b.ITEMID ,c.ITEMNAME, c.ITEMCODE , b.SKUID ,d.SKUCODE, d.SKUNAME ,a.REMARKS,b.PLANNEDQUANTITY ,c.STOCKUOMID  ,a.EXPECTEDFIRSTDELIVERYDATE ,a.RECEIVEDBYID ,f.EMPLOYEECODE ,f.EMPLOYEENAME ,b.ALLOCATIONID ,g.ALLOCATIONNAME,b.RELEASESTATUS ,a.REFERENCENUMBER, b.ROUTINGID ,h.ROUTINGCODE, h.ROUTINGNAME ,a.INDENTID ,a.COMBINEINDENTID ,b.NESTINGPLANID,j.NESTINGPLANCODE , b.LINKTYPEID , a.NATURE ,a.PROCESSID ,k.PROCESSCODE,k.PROCESSNAME ,a.WORKCENTERID ,l.WORKCENTERCODE,l.WORKCENTERNAME,l.WORKCENTERNAME,ss.UOMCODE,c.DRAWINGNUMBER, case when b.LINKTYPEID =-1899997952 OR  bom.BOMID IS null then -1 else bom.BOMID end,  case when b.LINKTYPEID =-1899997952 OR  bom.VERSIONNAME IS null then '0' else bom.VERSIONNAME end, c.BOMTYPE,  c.WEIGHT , c.RAWMATERIALQUANTITY, a.BIZTRANSACTIONTYPEID , v.BIZTRANSACTIONTYPECODE, v.BIZTRANSACTIONTYPENAME  ,b.NESTINGPLANID ,j.NESTINGPLANCODE ,j.SHEETITEMID ,nestingitem.ITEMCODE ,nestingitem.ITEMNAME ,nestingdetailitem.ITEMCODE ,nestingdetailitem.ITEMNAME,x.QUANTITY ,x.WEIGHT ,j.SHEETWEIGHT,NestingUOM.UOMNAME, a.PARTYBRANCHID , pb.PARTYBRANCHCODE ,pb.PARTYBRANCHNAME,pb.PARTYID , pty.PARTYCODE,pty.PARTYNAME,k.REMARKS,roudetail.FIXEDLEADTIME ,roudetail.VARIABLELEADTIME,st.binnumber,bom.BOMNAME,cr.username,a.IndentNature,c.ITEMDESCRIPTION,roudetail.remarks ";
                // Gives paging a defined order by indent; rows within one indent have no further
                // ordering.
                Hql += @" order by a.INDENTID ";
                List<InputItemDTO> InputItemList;
                List<InputResourceDTO> InputResourceList;

                // Report mode reads only the requested window of rows.
                if (!Count)
                {
                    objList = iLSession.ExceuteSelectQuery<MultiProcessReortDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    // In count mode the detail loops below still run once for this element, using
                    // whatever IndentDetailId a new DTO carries.
                    MultiProcessReortDTO DTO = new MultiProcessReortDTO();
                    // Receives the same text as the paged query, grouping and ordering included.
                    int TotalCount = iLSession.TotalCountSql(Hql, LoginDTO);
                    DTO.NumberOfRecords = TotalCount;
                    objList.Add(DTO);
                }

                // One input-material query runs per report row, so a page of 20 rows costs 20
                // extra queries here and 20 more in the resource loop, 41 in total with the main
                // query. Rows sharing an IndentDetailId repeat the same query.
                InputItemList = new List<InputItemDTO>();
                for (int i = 0; i < objList.Count; i++)
                {
                    string Query = "";
                    // Lists the materials of one indent detail whose TYPEOFDATA is 0. Item, SKU,
                    // process and UOM are required through the WHERE. Detail, indent, transaction
                    // type and stock are outer joined only to find the bin in the transaction
                    // type's store, so Location is null when no matching stock row exists.
                    Query = @"SELECT indmat.ITEMID               AS InputItemId, 
                        item.ITEMCODE              AS InputItemCode, 
                        item.ITEMNAME              AS InputItemName, 
                        indmat.SKUID               AS InputSKUId, 
                        sku.SKUCODE                AS InputSKUCode, 
                        sku.SKUNAME                AS InputSKUName, 
                        indmat.PROCESSID           AS InputProcessId, 
                        process.PROCESSCODE        AS InputProcessCode, 
                        process.PROCESSNAME        AS InputProcessName, 
                        indmat.FINALQUANTITY       AS FinalQuantity, 
                        indmat.MATERIALREQUIREDPER AS RequiredPerQuantity, 
                        indmat.UOMID               AS InputUOMId, 
                        uom.UOMCODE                AS InputUOMCode, 
                        uom.UOMNAME                AS InputUOMName, 
                        st.BINNUMBER as Location, 
                        ITEM.ISMAKEORBUY as MakeorBuy 
                from   
                --   TINDENT a, TINDENTDETAIL b, 
                --   MBIZTRANSACTIONTYPE v, 
                --       TINDENTMATERIAL indmat 
                TINDENTMATERIAL indmat 
                LEFT OUTER JOIN TINDENTDETAIL b ON (indmat.INDENTDETAILID = b.INDENTDETAILID) 
                LEFT OUTER JOIN TINDENT a ON (a.IndentId = b.IndentId) 
                LEFT OUTER JOIN MBIZTRANSACTIONTYPE v ON ( v.BIZTRANSACTIONTYPEID = a.BIZTRANSACTIONTYPEID ) 
                left outer join MITEMSTOCK st on (st.itemid=indmat.itemid AND st.STOREID = v.STOREID and st.skuid= indmat.skuid), 
                        MITEM item, 
                        MSKU sku, 
                        MPROCESS process, 
                        MUOM uom 
                WHERE  1 = 1 
            --            and a.INDENTID =b.INDENTID   
            --      and b.INDENTDETAILID =indmat.INDENTDETAILID 
            --       and v.STOREID =st.STOREID  
            --      and a.BIZTRANSACTIONTYPEID =v.BIZTRANSACTIONTYPEID  
                        AND indmat.ITEMID = item.ITEMID 
                        AND indmat.SKUID = sku.SKUID 
                        AND indmat.PROCESSID = process.PROCESSID 
                        AND indmat.UOMID = uom.UOMID 
                        AND indmat.TYPEOFDATA = 0 
                        AND indmat.INDENTDETAILID = :indentdetailid 
";
                    // Binds the current row's IndentDetailId to the :indentdetailid placeholder;
                    // the name is passed without its colon.
                    string[] name = { "indentdetailid" };
                    object[] value = { objList[i].IndentDetailId };
                    Query = iCFDAL.ChangedByNamedParam(Query, name, value);

                    // The paging window of the outer page does not apply to this per-detail query.
                    // Passing -1 for both paging arguments reads each detail's whole input list.
                    InputItemList = iLSession.ExceuteSelectQuery<InputItemDTO>(Query, LoginDTO, -1, -1);

                    // Each row keeps its own list object; the shared variable only holds the
                    // latest one.
                    objList[i].InputItem = InputItemList;
                }
                InputResourceList = new List<InputResourceDTO>();
                // Same per-row pattern as the input loop, attaching the resource list to each
                // report row.
                for (int i = 0; i < objList.Count; i++)
                {

                    string Query = "";
                    // Starts from TINDENTDETAIL and outer joins the rest, so an existing detail
                    // with no resources still yields one row with ids -1, codes and names 'NONE',
                    // nature 3, times and duration 0, and the two fixed dates as bounds. A detail
                    // with several resources yields one row each, in whatever order the database
                    // returns them, since there is no ORDER BY.
                    Query = @"SELECT 
                Isnull (IR.ResourceTypeId, -1)                     AS ResourceTypeId, 
                Isnull(gg.RESOURCETYPECODE, 'NONE')                AS ResourceTypeCode, 
                Isnull(gg.RESOURCETYPENAME, 'NONE')                AS ResourceTypeName, 
                Isnull(gg.RESOURCENATURE, 3)                       AS ResourceNature, 
                Isnull(IR.EMPLOYEEID, -1)                          AS EmployeeId, 
                Isnull(hh.EMPLOYEECODE, 'NONE')                    AS EmployeeCode, 
                Isnull(hh.EmployeeName, 'NONE')                    AS EmployeeName, 
                Isnull(IR.MACHINEID, -1)                           AS MachineId, 
                Isnull(kk.MachineCODE, 'NONE')                     AS MachineCode, 
                Isnull(kk.MachineName, 'NONE')                     AS MachineName, 
                Isnull(IR.RESOURCEID, -1)                          AS ResourceId, 
                Isnull(rr.RESOURCECODE, 'NONE')                    AS ResourceCode, 
                Isnull(rr.RESOURCENAME, 'NONE')                    AS ResourceName, 
                Isnull(IR.PLANSTARTTIME, 0)                        AS FromTime, 
                Isnull(IR.PLANENDTIME, 0)                          AS ToTime, 
                Isnull(IR.PLANSTARTDATE, '1897-01-01 00:00:00.000')AS FromDate, 
                Isnull(IR.PLANENDDATE, '9999-12-31 00:00:00.000')  AS ToDate, 
                Isnull(IR.PLANDURATION, 0)                         AS Duration 
            FROM   TINDENTDETAIL b 
                LEFT OUTER JOIN TINDENTRESOURCE IR 
                    ON( IR.INDENTDETAILID = b.INDENTDETAILID ) 
                LEFT OUTER JOIN MRESOURCETYPE gg 
                    ON( IR.RESOURCETYPEID = gg.RESOURCETYPEID ) 
                LEFT OUTER JOIN MEMPLOYEE hh 
                    ON( IR.EMPLOYEEID = hh.EMPLOYEEID ) 
                LEFT OUTER JOIN MMACHINE kk 
                    ON( IR.MACHINEID = kk.MACHINEID ) 
                LEFT OUTER JOIN MRESOURCE rr 
                    ON( IR.RESOURCEID = rr.RESOURCEID ) 
            WHERE  1 = 1 
                AND b.INDENTDETAILID =:indentdetailid 
";
                    string[] name = { "indentdetailid" };
                    object[] value = { objList[i].IndentDetailId };
                    Query = iCFDAL.ChangedByNamedParam(Query, name, value);
                    InputResourceList = iLSession.ExceuteSelectQuery<InputResourceDTO>(Query, LoginDTO, -1, -1);
                    objList[i].InputResource = InputResourceList;
                }
                // The guard only skips work; with an empty list the loop below would also do
                // nothing.
                if (objList.Count > 0)
                {

                    for (int t = 0; t < objList.Count; t++)
                    {
                        // The inner loop runs only when this is at least 1, so ResourceCount - 1
                        // is never negative where it is used. Any existing detail returns at least
                        // one resource row.
                        int ResourceCount = objList[t].InputResource.Count;

                        for (int j = 0; j < objList[t].InputResource.Count; j++)
                        {
                            // FromTime and ToTime are minutes: 545 becomes 9 h 5 min and prints as
                            // 09:05. The hh specifier prints only the hours component, so 1500
                            // minutes (1 day 1 h) prints as 01:00.
                            TimeSpan time = TimeSpan.FromMinutes(Convert.ToDouble(objList[t].InputResource[j].FromTime));
                            objList[t].InputResource[j].CalFromTime = Convert.ToString(time.ToString(@"hh\:mm"));
                            TimeSpan time1 = TimeSpan.FromMinutes(Convert.ToDouble(objList[t].InputResource[j].ToTime));
                            objList[t].InputResource[j].CalToTime = Convert.ToString(time1.ToString(@"hh\:mm"));
                            // Every resource row of a detail carries the detail's overall span,
                            // using the first row's start date and the last row's end date. For
                            // rows spanning D1 to D3, all rows get D1 and D3, so the result
                            // depends on the query's row order.
                            objList[t].InputResource[j].PlanStartDate = objList[t].InputResource[0].FromDate;
                            objList[t].InputResource[j].PlanEndDate = objList[t].InputResource[ResourceCount - 1].ToDate;
                            // Reading index 0 is valid on every pass: at j = 0 its CalFromTime was
                            // set just above, and later passes reuse it.
                            objList[t].InputResource[j].CalPlanStart = objList[t].InputResource[0].CalFromTime;
                            // CalToTime of the last row is filled only when the loop reaches that
                            // row, so the plan end is formatted here from the last row's ToTime.
                            // Every row then carries the computed end time.
                            objList[t].InputResource[j].CalPlanEnd = Convert.ToString(TimeSpan.FromMinutes(Convert.ToDouble(objList[t].InputResource[ResourceCount - 1].ToTime)).ToString(@"hh\:mm"));
                        }
                    }
                }


                // Reached only after the main query, both detail loops and the formatting succeed;
                // any exception skips it.
                iLSession.Commit();
                return objList;
            }
            catch (Exception ex)
            {
                // The session is still null if its constructor threw, and then there is nothing to
                // roll back.
                if (iLSession != null)
                {
                    iLSession.Rollback();
                }

                throw ex;
            }

            finally
            {
                // No Dispose call is made here; clearing the locals only drops the references.
                iLSession = null;
                iCFDAL = null;
            }
        }
        /// <summary>
        /// Maps filter names from a criteria object to columns of the indent alias a and passes
        /// them to the shared ApplyCriteria helper. Null criteria return the text unchanged.
        /// </summary>
        private string ApplyCriteriaForMultiProcessReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCFDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria name with the column it filters; the From and To
                    // names of a range point at the same column.
                    string[,] parameters = {  { "FromIndentNumber","a.IndentNumber"},{ "ToIndentNumber","a.IndentNumber"}
                                              , { "PeriodFromDate","a.IndentDate"} , { "PeriodToDate","a.IndentDate"}
                                              ,{ "FromIndentId","a.IndentId"} , { "ToIndentId","a.IndentId"},{ "CombineIndentId","a.CombineIndentId"},{ "CombineIndentId","a.CombineIndentId"}
                                           };
                    Hql = iCFDAL.ApplyCriteria(Hql, parameters, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }

            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iCFDAL = null;
            }
        }
        /// <summary>
        /// Returns one row per combine-indent group among indents with STATUS = 1, giving the
        /// lowest indent id and indent number in that group. Indents 10 and 12 sharing
        /// COMBINEINDENTID 5 give one row with IndentId 10 and CombineIndentId 5.
        /// </summary>
        public List<MultiProcessPicklistDTO> MultiProcessPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iLSession = null;
            try
            {
                iLSession = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Hql = "";
                // COMBINEINDENTID needs no aggregate because it is the grouping column; the other
                // two are reduced with MIN.
                Hql = @"select min(a.INDENTID)as IndentId,min(a.INDENTNUMBER) as IndentNumber,(a.COMBINEINDENTID) as CombineIndentId   from TINDENT a where 1=1 and a.STATUS=1
";
                // Filters go in before the GROUP BY, so the minimum is taken only among indents
                // that pass them.
                Hql = ApplyMultiProcess(Hql, CriteriaDTO, LoginDTO);
                // The user's own criteria are added the same way, so both restrict the picklist.
                Hql = ApplyMultiProcess(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                Hql += @" group by a.COMBINEINDENTID";
                // Read unpaged with -1, -1, so every group is returned.
                List<MultiProcessPicklistDTO> objList = iLSession.ExceuteSelectQuery<MultiProcessPicklistDTO>(Hql, LoginDTO, -1, -1);
                iLSession.Commit();
                return objList;
            }
            catch (Exception ex)
            {
                if (iLSession != null)
                {
                    iLSession.Rollback();
                }
                throw ex;
            }
            finally
            {
                iLSession = null;
            }
        }
        /// <summary>
        /// Picklist counterpart of the report's criteria helper, mapping IndentId and IndentNumber
        /// to their TINDENT columns. Null criteria leave the text unchanged.
        /// </summary>
        public string ApplyMultiProcess(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCFDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] parameters = {  {"IndentId","a.INDENTID"}, {"IndentNumber","a.INDENTNUMBER"}
                          };
                    Hql = iCFDAL.ApplyCriteria(Hql, parameters, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iCFDAL = null;
            }
        }
    }
}
