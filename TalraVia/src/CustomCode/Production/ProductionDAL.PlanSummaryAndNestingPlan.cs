/*
 * Builds and runs two SQL reports over production data: a work-order plan summary grouped by one
 * chosen dimension, and a nesting plan listing of header and detail rows. Each report method
 * assembles raw SQL text and filters it twice through its companion Apply method, first with the
 * request criteria and then with the criteria on the login. It then runs a paged main query plus a
 * second query that returns the grand totals, and copies those totals onto every returned row. In
 * count mode it returns one DTO that carries only the record count. The Apply methods are
 * stateless and only rewrite SQL text, so each query string is built afresh on every call.
 */
namespace TalraVia.CustomCode.Production
{
    using System;
    using System.Xml.Serialization;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.GenericClassDAL;
    using System.Collections.Generic;
    using TalraVia.DTO.NestingPlan;
    using TalraVia.DTO.Production;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Returns one page of work-order summary rows grouped by the dimension chosen in Type, or,
        /// when Count is true, a single DTO whose NumberOfRecords holds the count. Type 0 groups by
        /// item, 1 by work center, 2 by process and 3 by resource type. Type 4 lists resource types
        /// per indent and resource together with their plan start and end. CriteriaDTO must carry
        /// at least one section that holds both period dates. LoginDTO must not be null, because
        /// its UserCriteriaDTO is read without a check.
        /// </summary>
        public List<WorkOrderSummaryReportDTO> GetWorkOrderPlanSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Both helpers are created anew on each call, so no state is shared between calls or
            // with the other report methods.
            IGenericFrameDAL _genericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _commonfunction = new CommonFunctionFrameDAL();

            try
            {
                string Sql = "";
                string SqlSub = "";
                string FieldsSql = "";
                string PeriodFromDate = "";
                string PeriodToDate = "";

                #region Exception Handling For Sql

                // A null CriteriaDTO is rejected before anything else runs, since the period
                // lookup below indexes into it.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                #endregion

                #region Get Values

                // Only the first section is searched, and field names are matched without regard
                // to case. If a name repeats, its last occurrence wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // FieldValue is an epoch number, which FromEpoch turns into a date that is
                        // then formatted as year/month/day text.
                        PeriodFromDate = _commonfunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = _commonfunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                }

                // Both period ends are mandatory; each missing one raises its own
                // NotFoundException.
                if (PeriodFromDate == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0132);
                }
                if (PeriodToDate == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0133);
                }
                // For item grouping, a detail whose ITEMID is -1 takes its id, code and name from
                // the nesting plan's sheet item instead of its own item. The same CASE expressions
                // must reappear verbatim in the group by and order by below.
                if (Type == 0)
                {
                    FieldsSql = "case when b.ITEMID  =-1 then np.sheetitemid  else item.ITEMID  end as Id," +
                                "case when b.ITEMID  =-1 then npitem.itemcode else item.ITEMCODE  end as Code," +
                                "case when b.ITEMID  =-1 then npitem.itemname  else item.ITEMNAME end as Name,\r\n";
                }
                // Any Type outside 0 to 3 leaves FieldsSql empty, so the select holds only the
                // aggregates and, unless Type is 4, no group by is added.
                if (Type == 1)
                {
                    FieldsSql = "mw.workcenterid as Id,mw.workcentercode as Code,mw.workcentername as Name,\r\n";
                }
                if (Type == 2)
                {
                    FieldsSql = "prc.processid as Id,prc.processcode as Code,prc.processname as Name,\r\n";
                }
                if (Type == 3)
                {
                    FieldsSql = "mr.RESOURCETYPEId as  Id,mr.RESOURCETYPECODE as Code ,mr.RESOURCETYPEname as Name,\r\n";
                }
                // Both branches share the same from and where text. Each ends inside the where
                // clause so that later steps can add conditions, followed by group by and order
                // by.
                if (!Count)
                {
                    // DurationHrs converts minutes into hours per row before summing: whole hours
                    // plus the leftover minutes divided by 60. For example, 90 minutes gives
                    // floor(90/60) = 1, plus (90 − 60)/60 = 0.5, which is 1.5. A null duration
                    // counts as 0. Cost comes only from cost rows whose type is 0, and CostValue
                    // weights that cost by the planned quantity.
                    Sql = "select\r\n  :fields\r\n  SUM(b.PLANNEDQUANTITY) as PlannedQuantity,\r\n  SUM(c.PLANDURATION ) as Duration,\r\n  SUM (cast ( floor( isnull(c.PLANDURATION,0) / 60)+(cast (isnull(c.PLANDURATION,0) as Numeric(18,4))-(floor( isnull(c.PLANDURATION,0)/ 60)*60))/60 as Numeric(18,4))) DurationHrs,\r\n  count (a.indentid ) as NoofWorkOrder,\r\n  sum (cost.COST) as Cost,\r\n   sum (b.PLANNEDQUANTITY * cost.COST) as CostValue,\r\n   :type as Type\r\n" +
                           "from TINDENT a,TINDENTDETAIL b\r\n    left outer join TINDENTRESOURCE c on (b.INDENTDETAILID =c.INDENTDETAILID )\r\n    left outer join MRESOURCETYPE mr on (mr.RESOURCETYPEID =c.RESOURCETYPEID )\r\n    left outer join MRESOURCETYPECOST cost on (mr.resourcetypeid=cost.resourcetypeid and cost.type=0),\r\n    MWORKCENTER mw,\r\n    MPROCESS prc,\r\n    mitem item,\r\n    MSKU sku,\r\n    mitem npitem,\r\n    MSKU npsku,\r\n    tnestingplan np\r\nwhere 1=1\r\n" +
                           "    and a.INDENTID =b.INDENTID \r\n    and a.WORKCENTERID =mw.WORKCENTERID \r\n    and a.PROCESSID =prc.PROCESSID \r\n    and b.ITEMID =item.ITEMID\r\n    and b.SKUID =sku.SKUID \r\n     and b.NESTINGPLANID =np.NESTINGPLANID \r\n       and np.SHEETITEMID =npitem.ITEMID \r\n       and np.SHEETSKUID =npsku.SKUID \r\n";
                }
                else
                {
                    // In count mode the select list is just count(*), so the :fields and :type
                    // markers never appear in it.
                    Sql = "select\r\ncount(*)\r\n" +
                          "from TINDENT a,TINDENTDETAIL b\r\n    left outer join TINDENTRESOURCE c on (b.INDENTDETAILID =c.INDENTDETAILID )\r\n    left outer join MRESOURCETYPE mr on (mr.RESOURCETYPEID =c.RESOURCETYPEID )\r\n    left outer join MRESOURCETYPECOST cost on (mr.resourcetypeid=cost.resourcetypeid and cost.type=0),\r\n    MWORKCENTER mw,\r\n    MPROCESS prc,\r\n    mitem item,\r\n    MSKU sku,\r\n    mitem npitem,\r\n    MSKU npsku,\r\n    tnestingplan np\r\nwhere 1=1\r\n" +
                          "    and a.INDENTID =b.INDENTID \r\n    and a.WORKCENTERID =mw.WORKCENTERID \r\n    and a.PROCESSID =prc.PROCESSID \r\n    and b.ITEMID =item.ITEMID\r\n    and b.SKUID =sku.SKUID \r\n     and b.NESTINGPLANID =np.NESTINGPLANID \r\n       and np.SHEETITEMID =npitem.ITEMID \r\n       and np.SHEETSKUID =npsku.SKUID \r\n";
                }

                #endregion

                // Type 4 replaces whatever the Count branch built, in both modes. It also adds a
                // join to MRESOURCE for the resource code and name.
                if (Type == 4)
                {
                    Sql = "select\r\nmr.RESOURCETYPEId as Id,\r\nmr.RESOURCETYPECODE as Code,\r\nmr.RESOURCETYPENAME as Name,\r\na.INDENTNUMBER as IndentNumber,\r\nr.RESOURCECODE as ResourceCode,\r\nr.RESOURCENAME as ResourceName,\r\nc.PLANSTARTDATE as PlanStartDate,\r\nc.PLANSTARTTIME as PlanStartTime,\r\nc.PLANENDDATE as PlanEndDate,\r\nc.PLANENDTIME as PlanEndTime,\r\n  SUM(b.PLANNEDQUANTITY) as PlannedQuantity,\r\n  SUM(c.PLANDURATION ) as Duration,\r\n  SUM (cast ( floor( isnull(c.PLANDURATION,0) / 60)+(cast (isnull(c.PLANDURATION,0) as Numeric(18,4))-(floor( isnull(c.PLANDURATION,0)/ 60)*60))/60 as Numeric(18,4))) DurationHrs,\r\n  count (a.indentid ) as NoofWorkOrder,\r\n  sum (cost.COST) as Cost,\r\n   sum (b.PLANNEDQUANTITY * cost.COST) as CostValue,\r\n   :type as Type\r\n" +
                           "from TINDENT a,TINDENTDETAIL b\r\n    left outer join TINDENTRESOURCE c on (b.INDENTDETAILID =c.INDENTDETAILID )\r\n    left outer join MRESOURCETYPE mr on (mr.RESOURCETYPEID =c.RESOURCETYPEID )\r\n    left outer join MRESOURCE r on (r.RESOURCEID =c.RESOURCEID )\r\n    left outer join MRESOURCETYPECOST cost on (mr.resourcetypeid=cost.resourcetypeid and cost.type=0),\r\n    MWORKCENTER mw,\r\n    MPROCESS prc,\r\n    mitem item,\r\n    MSKU sku,\r\n    mitem npitem,\r\n    MSKU npsku,\r\n    tnestingplan np\r\nwhere 1=1\r\n" +
                           "    and a.INDENTID =b.INDENTID \r\n    and a.WORKCENTERID =mw.WORKCENTERID \r\n    and a.PROCESSID =prc.PROCESSID \r\n    and b.ITEMID =item.ITEMID\r\n    and b.SKUID =sku.SKUID \r\n     and b.NESTINGPLANID =np.NESTINGPLANID \r\n       and np.SHEETITEMID =npitem.ITEMID \r\n       and np.SHEETSKUID =npsku.SKUID \r\n";
                }
                // The criteria must be applied before any group by or order by is appended. The
                // request criteria run first, then the criteria held on the login. A null
                // UserCriteriaDTO leaves the text unchanged.
                Sql = ApplyWorkOrderPlanSummaryReport(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyWorkOrderPlanSummaryReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The totals query has no grouping fields, so it yields one row of grand totals
                // over every row that passes the same two criteria passes. This is the figure that
                // is copied onto each page row below.
                SqlSub = "select\r\n  SUM(b.PLANNEDQUANTITY) as PlannedQuantity,\r\n  SUM(c.PLANDURATION ) as TotalDuration,\r\n  SUM (cast ( floor( isnull(c.PLANDURATION,0) / 60)+(cast (isnull(c.PLANDURATION,0) as Numeric(18,4))-(floor( isnull(c.PLANDURATION,0)/ 60)*60))/60 as Numeric(18,4))) TotalDurationHrs,\r\n  count (a.indentid ) as TotalNoofWorkOrder,\r\n  sum (cost.COST) as TotalCost,\r\n   sum (b.PLANNEDQUANTITY * cost.COST) as TotalCostValue,\r\n   :type as Type\r\n" +
                         "from TINDENT a,TINDENTDETAIL b\r\n    left outer join TINDENTRESOURCE c on (b.INDENTDETAILID =c.INDENTDETAILID )\r\n    left outer join MRESOURCETYPE mr on (mr.RESOURCETYPEID =c.RESOURCETYPEID )\r\n    left outer join MRESOURCETYPECOST cost on (mr.resourcetypeid=cost.resourcetypeid and cost.type=0),\r\n    MWORKCENTER mw,\r\n    MPROCESS prc,\r\n    mitem item,\r\n    MSKU sku,\r\n    mitem npitem,\r\n    MSKU npsku,\r\n    tnestingplan np\r\nwhere 1=1\r\n" +
                         "    and a.INDENTID =b.INDENTID \r\n    and a.WORKCENTERID =mw.WORKCENTERID \r\n    and a.PROCESSID =prc.PROCESSID \r\n    and b.ITEMID =item.ITEMID\r\n    and b.SKUID =sku.SKUID \r\n     and b.NESTINGPLANID =np.NESTINGPLANID \r\n       and np.SHEETITEMID =npitem.ITEMID \r\n       and np.SHEETSKUID =npsku.SKUID \r\n";
                SqlSub = ApplyWorkOrderPlanSummaryReport(SqlSub, CriteriaDTO, LoginDTO);
                SqlSub = ApplyWorkOrderPlanSummaryReport(SqlSub, LoginDTO.UserCriteriaDTO, LoginDTO);

                #region SqlParam

                // The names and values pair up by position. :fields and :type are the markers that
                // appear in the select lists built above.
                string[] paramNames = { "periodfromdate", "periodtodate", "fields", "type" };
                object[] values = { PeriodFromDate, PeriodToDate, FieldsSql, Type };

                #endregion

                // Substitution runs after the criteria passes, so any named markers those passes
                // bring in are replaced as well.
                Sql = _commonfunction.ChangedByNamedParam(Sql, paramNames, values);
                SqlSub = _commonfunction.ChangedByNamedParam(SqlSub, paramNames, values);

                // Each group by lists exactly the non-aggregate columns that FieldsSql, or the
                // Type 4 select, produced for the same Type.
                if (Type == 0)
                {
                    Sql += "group by  case when b.ITEMID  =-1 then np.sheetitemid  else item.ITEMID  end ,\r\n";
                    Sql += " case when b.ITEMID  =-1 then npitem.itemcode else item.ITEMCODE  end,\r\n";
                    Sql += " case when b.ITEMID  =-1 then npitem.itemname  else item.ITEMNAME end  \r\n";
                }
                if (Type == 1)
                {
                    Sql += "group by\r\n";
                    Sql += "mw.workcenterid,mw.workcentercode,mw.workcentername\r\n";
                }
                if (Type == 2)
                {
                    Sql += "group by\r\n";
                    Sql += "prc.processid,prc.processcode,prc.processname\r\n";
                }
                if (Type == 3)
                {
                    Sql += "group by\r\n";
                    Sql += "mr.RESOURCETYPEId,mr.RESOURCETYPECODE,mr.RESOURCETYPENAME\r\n";
                }
                if (Type == 4)
                {
                    Sql += "group by\r\n";
                    Sql += "mr.RESOURCETYPEId,mr.RESOURCETYPECODE,mr.RESOURCETYPENAME,a.INDENTNUMBER,r.RESOURCECODE,r.RESOURCENAME,c.PLANSTARTDATE,c.PLANSTARTTIME,c.PLANENDDATE,c.PLANENDTIME\r\n";
                }
                // Types 0 and 4 get their order by whatever the value of Count. Types 1 to 3 get
                // theirs below, only when rows are actually fetched.
                if (Type == 0)
                {
                    Sql += "order by\r\n";
                    Sql += " case when b.ITEMID  =-1 then npitem.itemcode else item.ITEMCODE  end\r\n";
                }
                if (Type == 4)
                {
                    Sql += "order by\r\n";
                    Sql += " c.PLANSTARTDATE,c.PLANSTARTTIME\r\n";
                }
                if (!Count)
                {
                    if (Type == 1)
                    {
                        Sql += "order by mw.workcentercode \r\n";
                    }
                    if (Type == 2)
                    {
                        Sql += "order by prc.processcode \r\n";
                    }
                    if (Type == 3)
                    {
                        Sql += "order by mr.RESOURCETYPECODE \r\n";
                    }
                }

                if (!Count)
                {
                    // FirstNumber and MaxResult page the main query only.
                    List<WorkOrderSummaryReportDTO> dtl = _genericNhibernateFrameDAL.ExceuteSelectQuery<WorkOrderSummaryReportDTO>(Sql, LoginDTO
                                                                                                    , FirstNumber, MaxResult);
                    // The totals query is passed -1 for both paging arguments rather than a page
                    // window.
                    List<WorkOrderSummaryReportDTO> tdtl = _genericNhibernateFrameDAL.ExceuteSelectQuery<WorkOrderSummaryReportDTO>(SqlSub, LoginDTO
                                                                                                    , -1, -1);
                    // If the totals query returns no row, the Total fields are left as the DTO
                    // produced them.
                    for (int i = 0; i < dtl.Count; i++)
                    {
                        if (tdtl.Count > 0)
                        {
                            dtl[i].TotalNoofWorkOrder = tdtl[0].TotalNoofWorkOrder;
                            dtl[i].TotalCost = tdtl[0].TotalCost;
                            dtl[i].TotalCostValue = tdtl[0].TotalCostValue;
                            dtl[i].TotalDuration = tdtl[0].TotalDuration;
                            dtl[i].TotalDurationHrs = tdtl[0].TotalDurationHrs;
                        }
                    }
                    // Each duration goes through Convert.ToInt32, which rounds any fraction to the
                    // nearest whole number before MinutesIntoTime formats it. This loop must
                    // follow the totals copy, because it reads TotalDuration and TotalDurationHrs.
                    for (int i = 0; i < dtl.Count; i++)
                    {
                        dtl[i].CallDuration = _commonfunction.MinutesIntoTime(
                        Convert.ToInt32(dtl[i].Duration));
                        dtl[i].CallTotalDuration = _commonfunction.MinutesIntoTime(
                        Convert.ToInt32(dtl[i].TotalDuration));
                        dtl[i].CallTotalDurationHrs = _commonfunction.MinutesIntoTime(
                        Convert.ToInt32(dtl[i].TotalDurationHrs));
                    }
                    return dtl;
                }
                else
                {
                    // The returned list always holds exactly one DTO, with only NumberOfRecords
                    // set.
                    List<WorkOrderSummaryReportDTO> te = new List<WorkOrderSummaryReportDTO>();
                    WorkOrderSummaryReportDTO t = new WorkOrderSummaryReportDTO();
                    int recordscount = _genericNhibernateFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                    t.NumberOfRecords = recordscount;
                    te.Add(t);
                    return te;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Dropping the helper references here has no effect on the result or on the
                // exception that was thrown.
                _genericNhibernateFrameDAL = null;
                _commonfunction = null;
            }
        }
        /// <summary>
        /// Adds filter conditions to the given SQL from one criteria object and returns the new
        /// text. A null CriteriaDTO returns the SQL unchanged, which lets callers pass the login's
        /// criteria without checking it first.
        /// </summary>
        public string ApplyWorkOrderPlanSummaryReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _commonfunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each pair links a criterion name to the SQL expression it filters. Both
                    // period names map to a.indentdate. ItemId uses the same sheet-item CASE as
                    // the item grouping, so filtering and grouping agree on which item a detail
                    // belongs to.
                    string[,] AttributesDetail = {
                    {"OUId", "a.OUID" },
                    {"PeriodFromDate","a.indentdate"},
                    {"PeriodToDate" ,"a.indentdate" },
                    {"ItemId","case when b.ITEMID  =-1 then np.sheetitemid  else item.ITEMID  end" },
                    {"SKUId","b.SKUID" },
                    {"ResourceTypeId","c.ResourceTypeId" },
                    {"WorkCenterId","a.WorkCenterId"},
                    {"ProcessId","a.ProcessId" }
                };
                    // The table aliases in this map (a, b, c, item, np) must exist in every query
                    // passed in, since ApplyCriteria receives the SQL together with this map.
                    Sql = _commonfunction.ApplyCriteria(Sql, AttributesDetail, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                _commonfunction = null;
            }
        }
        /// <summary>
        /// Returns one page of nesting plan detail rows, each carrying its header fields and the
        /// grand totals, or, when Count is true, a single DTO whose NumberOfRecords holds the
        /// count. Unlike the summary report, no criterion is required and CriteriaDTO is not
        /// checked for null. LoginDTO must still be non-null.
        /// </summary>
        public List<NestingPlanReportDTO> GetNestingPlanReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL _genericNhibernateFrameDAL = new GenericNhibernateFrameDAL();



            try
            {
                #region LocalVariables
                string Sql = "";
                string SqlSub = "";
                #endregion
                #region Query
                // Every lookup is an inner join written in the where clause. A detail row
                // therefore appears only when its plan's sheet item, SKU, lot, pack number,
                // preparer and approver, and its own item and SKU, all match. The text ends inside
                // the where clause so that criteria can be added after it.
                Sql = "select \r\n" +
                      "a.nestingplanid   AS NestingPlanId,\r\n" +
                      "a.nestingplancode AS NestingPlanCode,\r\n" +
                      "a.plandate as PlanDate,\r\n" +
                      "CASE a.plantype\r\n" +
                      "  WHEN 0 THEN 'T'\r\n" +
                      "  WHEN 1 THEN 'O'\r\n" +
                      "END               Type,\r\n" +
                      "rmi.itemid as ItemId,\r\n" +
                      "rmi.itemcode as ItemCode,\r\n" +
                      "rmi.itemname as ItemName,\r\n" +
                      "rms.skuid as SKUId,\r\n" +
                      "rms.skucode  as SKUCode,\r\n" +
                      "rms.skuname  as SKUName,\r\n" +
                      "a.sheetdimension as SheetDimension,\r\n" +
                      "a.sheetweight    as SheetWeight,\r\n" +
                      "rml.lotnumber    as LotNumber,\r\n" +
                      "rmp.packnumber    as PackNumber,\r\n" +
                      "a.referencenumber as ReferenceNumber,\r\n" +
                      "a.referencedate   as ReferenceDate,\r\n" +
                      "a.filereference   as FileReference,\r\n" +
                      "a.nestingtime     as NestingTime,\r\n" +
                      "a.runlength       as PlanRunLength,\r\n" +
                      "a.remarks         as PlanRemarks,\r\n" +
                      "a.totalcomponentweight as TotalComponentWeight,\r\n" +
                      "a.wastagepercentage as WastagePercentage,\r\n" +
                      "a.wastage as Wastage,\r\n" +
                      "p.employeecode   as PreparedByCode,\r\n" +
                      "p.employeename   as PreparedByName,\r\n" +
                      "ap.employeecode  as ApprovedByCode,\r\n" +
                      "ap.employeename  as ApprovedByName,\r\n" +
                      "--detail\r\n" +
                      "b.slno as SlNo,\r\n" +
                      "CASE b.type\r\n" +
                      "  WHEN 0 THEN 'I'\r\n" +
                      "  ELSE 'R'\r\n" +
                      "END               DetailType,\r\n" +
                      "di.itemid as DetailItemId,\r\n" +
                      "di.itemcode as DetailItemCode,\r\n" +
                      "di.itemname as DetailItemName,\r\n" +
                      "ds.skuid as DetailSKUId,\r\n" +
                      "ds.skucode as DetailSKUCode,\r\n" +
                      "ds.skuname as DetailSKUName,\r\n" +
                      "b.quantity as Quantity,\r\n" +
                      "b.weight   as Weight,\r\n" +
                      "b.totalweight as TotalWeight,\r\n" +
                      "b.remarks as Remarks,\r\n" +
                      "b.dimension as Dimension,\r\n" +
                      "b.runlength as RunLength,\r\n" +
                      "b.totalrunlength as TotalRunLength,\r\n" +
                      "b.duration as Duration,\r\n" +
                      "b.totalduration as TotalDuration\r\n" +
                      "from   tnestingplan a,\r\n" +
                      "tnestingplandetail b,\r\n" +
                      "mitem rmi,\r\n" +
                      "msku rms,\r\n" +
                      "tlot rml,\r\n" +
                      "tpacknumber rmp,\r\n" +
                      "memployee p,\r\n" +
                      "memployee ap,\r\n" +
                      "mitem di,\r\n" +
                      "msku ds\r\n" +
                      "where  a.nestingplanid = b.nestingplanid\r\n" +
                      " AND a.sheetitemid = rmi.itemid\r\n" +
                      " AND a.sheetskuid = rms.skuid\r\n" +
                      " AND a.lotid = rml.lotid\r\n" +
                      " AND a.packnumberid = rmp.packnumberid\r\n" +
                      " AND a.planpreparedbyid = p.employeeid\r\n" +
                      " AND a.planapprovedbyid = ap.employeeid\r\n" +
                      " AND b.itemid = di.itemid\r\n" +
                      " AND b.skuid = ds.skuid\r\n";

                // The totals query uses the same from and where text as the main query, so after
                // the same criteria passes it sums exactly the rows the main query would return
                // across all pages.
                SqlSub = "select \r\n" +
                      "sum(b.weight)   as TotalSumWeight,\r\n" +
                      "sum(b.totalweight) as TotalWeightSum,\r\n" +
                      "sum(b.totalrunlength) as TotalSumRunLength,\r\n" +
                      "sum(b.duration) as TotalSumDuration,\r\n" +
                      "sum(b.totalduration) as TotalDurationSum\r\n" +
                      "from   tnestingplan a,\r\n" +
                      "tnestingplandetail b,\r\n" +
                      "mitem rmi,\r\n" +
                      "msku rms,\r\n" +
                      "tlot rml,\r\n" +
                      "tpacknumber rmp,\r\n" +
                      "memployee p,\r\n" +
                      "memployee ap,\r\n" +
                      "mitem di,\r\n" +
                      "msku ds\r\n" +
                      "where  a.nestingplanid = b.nestingplanid\r\n" +
                      " AND a.sheetitemid = rmi.itemid\r\n" +
                      " AND a.sheetskuid = rms.skuid\r\n" +
                      " AND a.lotid = rml.lotid\r\n" +
                      " AND a.packnumberid = rmp.packnumberid\r\n" +
                      " AND a.planpreparedbyid = p.employeeid\r\n" +
                      " AND a.planapprovedbyid = ap.employeeid\r\n" +
                      " AND b.itemid = di.itemid\r\n" +
                      " AND b.skuid = ds.skuid\r\n";
                #endregion
                // The request criteria are applied first, then the login's criteria, each to both
                // queries, so that the rows and the totals stay in step.
                Sql = ApplyNestingPlanReport(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyNestingPlanReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                SqlSub = ApplyNestingPlanReport(SqlSub, CriteriaDTO, LoginDTO);
                SqlSub = ApplyNestingPlanReport(SqlSub, LoginDTO.UserCriteriaDTO, LoginDTO);
                #region OrderBy
                // The order by is added only after the criteria passes, and only to the main
                // query. Ordering by plan code and then serial number gives a stable order for
                // paging.
                Sql += "order by a.nestingplancode,b.slno\r\n";
                #endregion

                if (!Count)
                {
                    // Only the main query is paged; the totals query below is passed -1 for both
                    // paging arguments.
                    List<NestingPlanReportDTO> dtl = _genericNhibernateFrameDAL.ExceuteSelectQuery<NestingPlanReportDTO>(Sql, LoginDTO
                                                                                                    , FirstNumber, MaxResult);
                    List<NestingPlanReportDTO> tdtl = _genericNhibernateFrameDAL.ExceuteSelectQuery<NestingPlanReportDTO>(SqlSub, LoginDTO
                                                                                                    , -1, -1);
                    // Every returned row gets the same five totals from the first totals row. If
                    // no totals row comes back, those fields stay as the DTO produced them.
                    for (int i = 0; i < dtl.Count; i++)
                    {
                        if (tdtl.Count > 0)
                        {
                            dtl[i].TotalSumWeight = tdtl[0].TotalSumWeight;
                            dtl[i].TotalWeightSum = tdtl[0].TotalWeightSum;
                            dtl[i].TotalSumRunLength = tdtl[0].TotalSumRunLength;
                            dtl[i].TotalSumDuration = tdtl[0].TotalSumDuration;
                            dtl[i].TotalDurationSum = tdtl[0].TotalDurationSum;
                        }
                    }
                    return dtl;
                }
                else
                {
                    // As in the summary report, the count is returned on one otherwise empty DTO.
                    List<NestingPlanReportDTO> te = new List<NestingPlanReportDTO>();
                    NestingPlanReportDTO t = new NestingPlanReportDTO();
                    int recordscount = _genericNhibernateFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                    t.NumberOfRecords = recordscount;
                    te.Add(t);
                    return te;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                _genericNhibernateFrameDAL = null;
            }
        }
        /// <summary>
        /// Adds nesting plan filter conditions to the given SQL and returns it. A null CriteriaDTO
        /// leaves the SQL unchanged.
        /// </summary>
        public string ApplyNestingPlanReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _commonfunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Both period names map to a.modifiedon, not a.plandate. Header filters use
                    // alias a and detail filters use alias b, so any query passed in must define
                    // both aliases.
                    string[,] AttributesDetail = {
                    { "NestingPlanId", "a.NESTINGPLANID"},
                    {"PeriodFromDate","a.modifiedon"},
                    {"PeriodToDate" ,"a.modifiedon" },
                    {"SheetItemId","a.sheetitemid" },
                    {"SheetSKUId","a.sheetskuid" },
                    {"DetailItemId","b.itemid" },
                    {"DetailSKUId","b.skuid" }
                };
                    // Only the SQL returned by ApplyCriteria is used from here on; the original
                    // string is not changed in place.
                    Sql = _commonfunction.ApplyCriteria(Sql, AttributesDetail, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                _commonfunction = null;
            }
        }
    }
}
