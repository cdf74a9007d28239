/*
 * Builds and runs three raw SQL statements over work orders (TINDENT headers with TINDENTDETAIL
 * lines) for the production module. One returns dismantling-nature indent lines whose good
 * production is still below plan. One marks as released-status 4 the lines of indents whose
 * planned quantity is fully produced. One lists work-order lines with their resources, routing and
 * report format, within a date range. The two list methods share one pattern: criteria fields are
 * read into local filter strings, and each non-empty one becomes a LIKE or equality fragment. The
 * fragments are ORed together into a single trailing "and (...)" group, :name placeholders are
 * filled from LoginDTO and the criteria, and the text is passed to a framework DAL for execution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.CustomCode.Production;
using TalraVia.DTO.Indent;

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        #region Dismantlingpicklist

        /// <summary>
        /// Returns one row per dismantling indent line (indentnature 3, status 1, in the caller's
        /// work OU) whose summed good production is still below its planned quantity. Optional
        /// criteria narrow the rows by text filters.
        /// </summary>
        public List<IndentPicklistDismantlingDTO> DismantlingIndentPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL LocalSQLClassDAL = null;
            ICommonFunctionFrameDAL LocalCommonFunction = new CommonFunctionFrameDAL();

            try
            {
                string SQLQuery = "";
                int DismantlingPicklist = 1;
                string FilterIndentNumber = "";
                string FilterMMNumber = "";
                string FilterItemCode = "";
                string FilterItemName = "";
                string FilterSKUName = "";
                string FilterProcessName = "";
                string FilterNestingPlanCode = "";
                string FilterReferenceNumber = "";
                string OptrSkip = "";
                string Operation = "";
                string FilterWorkOrderNumber = "";

                // Criteria field names are compared in lower case, so "ItemCode" and "itemcode"
                // select the same filter. If a field appears more than once, the last value read
                // wins.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                "number")
                            {
                                FilterIndentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[i]
                                    .AttributesCriteriaList[j].FieldValue);
                                // OptrSkip turns non-empty as soon as any text filter has a value.
                                // It later decides whether the ORed filter group is appended at
                                // all.
                                if (FilterIndentNumber != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                     "workordernumber")
                            {
                                FilterWorkOrderNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[i]
                                    .AttributesCriteriaList[j].FieldValue);
                                if (FilterWorkOrderNumber != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                     "documentnumber")
                            {
                                FilterMMNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[i]
                                    .AttributesCriteriaList[j].FieldValue);
                                if (FilterMMNumber != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                     "itemcode")
                            {
                                FilterItemCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[i]
                                    .AttributesCriteriaList[j].FieldValue);
                                if (FilterItemCode != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                     "itemname")
                            {
                                FilterItemName = Convert.ToString(CriteriaDTO.SectionCriteriaList[i]
                                    .AttributesCriteriaList[j].FieldValue);
                                if (FilterItemName != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                     "skuname")
                            {
                                FilterSKUName = Convert.ToString(CriteriaDTO.SectionCriteriaList[i]
                                    .AttributesCriteriaList[j].FieldValue);
                                if (FilterSKUName != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                     "processname")
                            {
                                FilterProcessName = Convert.ToString(CriteriaDTO.SectionCriteriaList[i]
                                    .AttributesCriteriaList[j].FieldValue);
                                if (FilterProcessName != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                     "nestingplancode")
                            {
                                FilterNestingPlanCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[i]
                                    .AttributesCriteriaList[j].FieldValue);
                                if (FilterNestingPlanCode != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                     "referencenumber")
                            {
                                FilterReferenceNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[i]
                                    .AttributesCriteriaList[j].FieldValue);
                                if (FilterReferenceNumber != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() ==
                                     "dismantlingpicklist")
                            {
                                DismantlingPicklist = Convert.ToInt16(CriteriaDTO.SectionCriteriaList[i]
                                    .AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }

                // The LEFT OUTER JOINs to TPRODUCTIONDETAIL and TPRODUCTIONITEMS keep indent lines
                // that have no production yet; their Sum(d.GOODQUANTITY) is NULL. DocumentNumber
                // is returned as an empty literal because the MM head table is not joined here.
                // The text deliberately ends inside the WHERE clause so that further conditions
                // can be appended.
                SQLQuery = @"SELECT A.INDENTID as Id,
A.INDENTNUMBER as IndentNumber,
A.INDENTDATE as IndentDate,
a.REFERENCENUMBER as ReferenceNumber,
a.REFERENCEDATE as ReferenceDate,
b.INDENTDETAILID as IndentDetailId,
b.MMDETAILDOCUMENTDETAILID as MMDetailId,
''             as     DocumentNumber,
b.SKUID as SKUId,
e.SKUCODE as SKUCode,
e.SKUNAME as SKUName,
b.ITEMID as ItemId,
f.ITEMCODE as ItemCode,
f.ITEMNAME as ItemName,
a.PROCESSID as ProcessId,
g.PROCESSCODE as ProcessCode,
g.PROCESSNAME as ProcessName,
b.PLANNEDQUANTITY   AS PlannedQuantity,
Sum(d.GOODQUANTITY) AS ProductionQuantity
FROM   TINDENT a,
TINDENTDETAIL b
LEFT OUTER JOIN TPRODUCTIONDETAIL c
 ON ( b.INDENTDETAILID = c.INDENTDETAILID )
LEFT OUTER JOIN TPRODUCTIONITEMS d
  ON ( c.PRODUCTIONDETAILID = d.PRODUCTIONDETAILID ),
MSKU e,
MITEM f,
MPROCESS g
WHERE  1 = 1
AND a.INDENTID = b.INDENTID
AND a.STATUS = 1
AND a.indentnature = 3 --dismantle
AND b.SKUID = e.SKUID
AND b.ITEMID = f.ITEMID
AND a.PROCESSID = g.PROCESSID
AND  a.OUID=:ouid 
";
                // The query is passed through ApplyIndentDismantling twice: first with the
                // request's criteria, then with the user-level criteria carried on LoginDTO. Both
                // passes run before the ORed filter group is appended.
                SQLQuery = ApplyIndentDismantling(SQLQuery, CriteriaDTO, LoginDTO);
                SQLQuery = ApplyIndentDismantling(SQLQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Appends "and (" only when at least one text filter was supplied. The matching
                // ")" is added after the fragments below.
                SQLQuery += OptrSkip;

                // Each active filter adds a fragment that starts with " :operation ". Single
                // quotes in the value are doubled so that the value stays inside its SQL string
                // literal, for example O'Brien becomes O''Brien.
                Operation = "";
                if (FilterIndentNumber != "")
                {
                    Operation = Operation + " :operation a.IndentNumber like ('%" + FilterIndentNumber.Replace("'", "''") + "%') ";
                }
                if (FilterWorkOrderNumber != "")
                {
                    // Uses the same IndentNumber column as the "number" filter, but with exact
                    // equality instead of LIKE. A value of WO-1 therefore matches WO-1 only, not
                    // WO-10.
                    Operation = Operation + " :operation a.IndentNumber = '" + FilterWorkOrderNumber.Replace("'", "''") + "'";
                }
                if (FilterItemCode != "")
                {
                    Operation = Operation + " :operation f.itemCode like ('%" + FilterItemCode.Replace("'", "''") + "%') ";
                }
                if (FilterItemName != "")
                {
                    Operation = Operation + " :operation f.itemName like ('%" + FilterItemName.Replace("'", "''") + "%') ";
                }
                if (FilterSKUName != "")
                {
                    Operation = Operation + " :operation e.SKUNAME like ('%" + FilterSKUName.Replace("'", "''") + "%') ";
                }
                if (FilterProcessName != "")
                {
                    Operation = Operation + " :operation g.PROCESSNAME like ('%" + FilterProcessName.Replace("'", "''") + "%')";
                }
                if (FilterReferenceNumber != "")
                {
                    Operation = Operation + " :operation a.REFERENCENUMBER like ('%" + FilterReferenceNumber.Replace("'", "''") + "%')";
                }
                if (FilterMMNumber != "")
                {
                    // The document number is matched through a subquery on TMMDETAIL/TMMHEAD,
                    // because the main query does not join those tables.
                    Operation = Operation + " :operation b.MMDETAILDOCUMENTDETAILID in (select mmd.DOCUMENTDETAILID from TMMDETAIL mmd, TMMHEAD mmh where mmd.DOCUMENTID = mmh.DOCUMENTID and mmh.DOCUMENTNUMBER like ('%" + FilterMMNumber.Replace("'", "''") + "%')) ";
                }
                if (FilterNestingPlanCode != "")
                {
                    // The nesting plan code is matched through a subquery on TNESTINGPLAN, since
                    // that table is not in the main FROM list.
                    Operation = Operation + " :operation b.NESTINGPLANID in (select np.NESTINGPLANID from TNESTINGPLAN np where np.NESTINGPLANCODE like ('%" + FilterNestingPlanCode.Replace("'", "''") + "%')) ";
                }

                if (OptrSkip != "")
                {
                    // " :operation" is 11 characters, so this strips the leading connector of the
                    // first fragment, and the remaining placeholders become "or". Example: the
                    // number filter A1 plus item code X gives " :operation a.IndentNumber like
                    // ('%A1%')  :operation f.itemCode like ('%X%') ". That becomes "a.IndentNumber
                    // like ('%A1%') or f.itemCode like ('%X%')", wrapped in "and ( ... )". Filters
                    // therefore widen each other rather than narrow.
                    Operation = Operation.Substring(11, Operation.Length - 11);
                    Operation = Operation.Replace(":operation", "or");
                    SQLQuery = SQLQuery + Operation + ")";
                }

                LocalSQLClassDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string[] namedParam = { "ouid" };
                object[] parmvalue = { LoginDTO.WorkOUId };
                // Fills the :ouid placeholder in the WHERE text with the login's WorkOUId. The
                // GROUP BY and HAVING appended afterwards carry no placeholders.
                SQLQuery = LocalCommonFunction.ChangedByNamedParam(SQLQuery, namedParam, parmvalue);
                // The GROUP BY must list every non-aggregated column of the SELECT so that
                // Sum(d.GOODQUANTITY) is computed per indent line.
                SQLQuery += "GROUP  BY A.INDENTID,";
                SQLQuery += "A.INDENTNUMBER,";
                SQLQuery += "A.INDENTDATE,";
                SQLQuery += "a.REFERENCENUMBER,";
                SQLQuery += "a.REFERENCEDATE,";
                SQLQuery += "b.INDENTDETAILID,";
                SQLQuery += "b.MMDETAILDOCUMENTDETAILID,";
                SQLQuery += "b.SKUID,";
                SQLQuery += "e.SKUCODE,";
                SQLQuery += "e.SKUNAME,";
                SQLQuery += "b.ITEMID,";
                SQLQuery += "f.ITEMCODE,";
                SQLQuery += "f.ITEMNAME,";
                SQLQuery += "a.PROCESSID,";
                SQLQuery += "g.PROCESSCODE,";
                SQLQuery += "g.PROCESSNAME,";
                SQLQuery += "b.PLANNEDQUANTITY";
                // Keeps only lines not yet fully produced, with NULL sums treated as 0. Example:
                // planned 10 with good quantities 4 and 3 gives 7 < 10, so the line is kept. A
                // line with no production gives 0 < 10 and is kept. Good quantities totalling 10
                // drop the line.
                SQLQuery += " HAVING isnull(Sum(d.GOODQUANTITY),0) < b.PLANNEDQUANTITY ";

                // Both -1 arguments are passed through unchanged to the framework select. Rows are
                // mapped onto IndentPicklistDismantlingDTO by the column aliases in the SELECT.
                return LocalSQLClassDAL.ExceuteSelectQuery<
                            IndentPicklistDismantlingDTO>(SQLQuery, LoginDTO, -1, -1, null);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        #endregion

        #region CloseWorkOrder

        /// <summary>
        /// Sets RELEASESTATUS to 4 on work-order lines whose planned quantity has been fully
        /// produced, then commits. It returns true on success. Any failure rolls back and rethrows,
        /// so false is never returned. CriteriaDTO is not read.
        /// </summary>
        public bool CloseWorkOrder(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL LocalSQLClassDAL = null;
            ICommonFunctionFrameDAL LocalCommonFunction = new CommonFunctionFrameDAL();

            try
            {
                // The same DAL instance runs the update, the commit and the rollback. It must
                // therefore be created before any of them.
                LocalSQLClassDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // This is T-SQL UPDATE ... FROM. The subquery selects indents (status 1, NATURE 1,
                // in the login OU) that have a line in release status 3 or 6 with NESTINGPLANID -1
                // and a balance of exactly 0. Because only NESTINGPLANID -1 passes, both CASE
                // divisors evaluate to 1, and the balance reduces to PLANNEDQUANTITY minus
                // isnull(Sum(PRODUCTIONQUANTITY), 0). Example: planned 50 with production 30 and
                // 20 gives 0, so the indent is selected. The outer join on Indentid then updates
                // every TINDENTDETAIL row of that indent, not only the balanced line.
                string SQLQuery = @"update 
TINDENTDETAIL
set  RELEASESTATUS=4
from
(SELECT  indent1_.INDENTID   as Indentid,indentdeta10_.PLANNEDQUANTITY - ( Isnull(Sum(production9_.PRODUCTIONQUANTITY / Isnull(CASE
WHEN indentdeta10_.NESTINGPLANID = -1 THEN 1 ELSE nestingpla3_.QUANTITY END, 1)), 0) / ( CASE WHEN indentdeta10_.NESTINGPLANID <> -1
THEN Sum(CASE WHEN production9_.GOODQUANTITY > 0 THEN 1 ELSE 1 END)ELSE 1 END ) ) AS Balancequantity  
FROM   TRESOURCEPUNCH resourcepu0_
RIGHT OUTER JOIN TINDENT indent1_
ON resourcepu0_.WORKORDERID = indent1_.INDENTID,
TNESTINGPLAN nestingpla2_,
TNESTINGPLANDETAIL nestingpla3_,
TMMDETAIL mmdetail4_,
TMMHEAD mmhead5_,
MSKU sku6_,
MITEM item7_,
MPROCESS process8_,
TPRODUCTIONDETAIL production9_
RIGHT OUTER JOIN TINDENTDETAIL indentdeta10_
ON production9_.INDENTDETAILID = indentdeta10_.INDENTDETAILID
WHERE  1 = 1
AND indent1_.INDENTID = indentdeta10_.INDENTID
AND indent1_.STATUS = 1
AND indentdeta10_.NESTINGPLANID = nestingpla2_.NESTINGPLANID
AND indentdeta10_.MMDETAILDOCUMENTDETAILID = mmdetail4_.DOCUMENTDETAILID
AND mmhead5_.DOCUMENTID = mmdetail4_.DOCUMENTID
AND indentdeta10_.SKUID = sku6_.SKUID
AND indentdeta10_.ITEMID = item7_.ITEMID
AND indent1_.PROCESSID = process8_.PROCESSID
AND indent1_.OUID = :loginouid
AND nestingpla3_.NESTINGPLANID = nestingpla2_.NESTINGPLANID
AND ( Isnull(CASE
WHEN indentdeta10_.NESTINGPLANID = -1 THEN production9_.SKUID
ELSE nestingpla3_.SKUID
END, -1) = Isnull(production9_.SKUID, -1)
OR production9_.SKUID IS NULL )
AND ( Isnull(CASE
WHEN indentdeta10_.NESTINGPLANID = -1 THEN production9_.ITEMID
ELSE nestingpla3_.ITEMID
END, -1) = Isnull(production9_.ITEMID, -1)
OR production9_.SKUID IS NULL )
AND ( indentdeta10_.RELEASESTATUS IN ( 3, 6 ) )
AND ( indent1_.NATURE IN ( 1 ) )
AND ( indentdeta10_.NESTINGPLANID IN ( -1 ) )
GROUP  BY indent1_.INDENTID,
indent1_.INDENTNUMBER,
indent1_.INDENTDATE,
indent1_.REFERENCENUMBER,
indent1_.REFERENCEDATE,
indentdeta10_.NESTINGPLANID,
nestingpla2_.NESTINGPLANCODE,
indentdeta10_.INDENTDETAILID,
indentdeta10_.MMDETAILDOCUMENTDETAILID,
mmhead5_.DOCUMENTNUMBER,
indentdeta10_.SKUID,
sku6_.SKUCODE,
sku6_.SKUNAME,
indentdeta10_.ITEMID,
item7_.ITEMCODE,
item7_.ITEMNAME,
indent1_.PROCESSID,
process8_.PROCESSCODE,
process8_.PROCESSNAME,
indentdeta10_.PLANNEDQUANTITY,
resourcepu0_.RESOURCEPUNCHID,
resourcepu0_.STATUS
HAVING indentdeta10_.PLANNEDQUANTITY - ( Isnull(Sum(production9_.PRODUCTIONQUANTITY / Isnull(CASE WHEN indentdeta10_.NESTINGPLANID = -1 
THEN 1 ELSE nestingpla3_.QUANTITY END, 1)), 0) / ( CASE WHEN indentdeta10_.NESTINGPLANID <> -1 THEN Sum
(CASE WHEN production9_.GOODQUANTITY > 0 THEN 1 ELSE 1 END) ELSE 1 END ) ) =0
) sub
where sub.Indentid=TINDENTDETAIL.Indentid
";

                // Only :loginouid needs substituting. The value comes from the login's working OU,
                // so only that OU's work orders can be updated.
                string[] namedParam = { "loginouid" };
                object[] parmvalue = { LoginDTO.WorkOUId };
                SQLQuery = LocalCommonFunction.ChangedByNamedParam(SQLQuery, namedParam, parmvalue);

                // Grouping also by RESOURCEPUNCHID can return the same Indentid more than once.
                // Every match sets the same constant 4, so the final row values do not depend on
                // which match is applied.
                LocalSQLClassDAL.ExceuteUpdateQuery(SQLQuery, LoginDTO, null);

                // The commit runs only after the update has returned without an exception.
                LocalSQLClassDAL.Commit();

                return true;
            }
            catch (Exception Ex)
            {
                // The null-conditional call covers a failure in the DAL constructor, where no
                // instance exists to roll back.
                LocalSQLClassDAL?.Rollback();
                throw Ex;
            }
            finally
            {
                LocalSQLClassDAL = null;
                LocalCommonFunction = null;
            }
        }

        #endregion

         #region WorkOrderResourcePending
        /// <summary>
        /// Lists work-order lines, joined to resources, routing version detail, MM document,
        /// nesting plan and the transaction type's report format, whose indent date lies in the
        /// requested range. By default, lines in release status 4 or 5, or lines that already have
        /// a TINDENTRESOURCE row, are left out.
        /// </summary>
        public List<WorkOrderResourcePendingDTO> WorkOrderResourcePending(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // This method uses GenericNhibernateFrameDAL, not the lazy-loading DAL used by the
            // other two queries.
            IGenericFrameDAL localGenDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL LocalCommonFunction = new CommonFunctionFrameDAL();
            try
            {

                string selectAvailableResourceSQL = "";
                // The :fromdate and :todate placeholders sit inside quotes, so the substituted
                // dates are compared as string literals. :needtimetag is a text slot filled with
                // either a condition or nothing before parameter substitution.
                selectAvailableResourceSQL = @"Select distinct 
               indent.INDENTID as IndentId,
               bizt.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,
               bizt.BIZTRANSACTIONCLASSID as BIZTransactionClassId,
               bizt.BIZTRANSACTIONSUBCLASSID as BIZTransactionSubClassId,
               bizt.REPORTFORMATID as ReportFormatId,
               bizt.STOREID AS StoreId, 
               rpt.REPORTFILE as FileName,
               rpt.DATASOURCEFILENAME as SourceName,
               indent.INDENTNUMBER as IndentNumber,
               indent.REFERENCEDATE as ReferenceDate,
               indent.REFERENCENUMBER as ReferenceNumber,
               indent.INDENTDATE as IndentDate,
               indent.NATURE as Nature,
               indent.PROCESSID as ProcessId,
               process.PROCESSCODE as ProcessCode,
               process. PROCESSNAME as ProcessName,
               indent.WORKCENTERID as WorkCenterId,
               workcenter.WORKCENTERCODE as WorkCenterCode,
               workcenter.WORKCENTERNAME as WorkCenterName,
               workcenter.WORKINGMINUTES as WorkingMinutes,
               indent.RECEIVEDBYID as InchargeId,
               incharge.EMPLOYEECODE as InchargeCode,
               incharge.EMPLOYEENAME as InchargeName,
               indentdetail.INDENTDETAILID as IndentDetailId,
               indentdetail.PLANNEDQUANTITY as PlannedQuantity,
               indentdetail.ITEMID as ItemId,
               item.ITEMCODE as ItemCode,
               item.ITEMNAME as ItemName,
               indentdetail.RELEASEDATE as ReleaseDate,
               indentdetail.RELEASESTATUS as ReleaseStatus,
               indentdetail.NESTINGPLANID as NestingPlanId,
               nestingplan.NESTINGPLANCODE as NestingPlanCode,
               indentdetail.SKUID as SKUId,
               indentdetail.ALLOCATIONID    AS AllocationId, 
               sku.SKUCODE as SKUCode,
               sku.SKUNAME as SKUName,
               mmdetail.DOCUMENTDETAILID as DocumentDetailId,
               mmhead.DOCUMENTNUMBER as DocumentNumber,
               rvd.SLNO as SlNo,
               indentresource.PlanStartDate as IndentResourcePlanStartDate,
               indentresource.PlanStartTime as IndentResourcePlanStartTime,
               indentresource.PlanEndDate as IndentResourcePlanEndDate,
               indentresource.PlanEndTime as IndentResourcePlanEndTime, rvd.MANUFACTURINGLEADTIME  as MFGLeadTime,indentdetail.ROUTINGID as RoutingId,indentresource.INDENTRESOURCEID as IndentResourceId,
               indent.EXPECTEDFIRSTDELIVERYDATE as IndentExpectedFirstDeliveryDate, 
               workcenter.STARTTIME as WorkCenterStartTime, 
               indentresource.RESOURCETYPEID as IndentResourceTypeId
           FROM TINDENT indent, TINDENTDETAIL indentdetail 
                   left outer join TINDENTRESOURCE indentresource on( indentresource.INDENTDETAILID  = indentdetail.INDENTDETAILID),  MEMPLOYEE incharge,MITEM item,MPROCESS process,MWORKCENTER workcenter,TNESTINGPLAN NestingPlan, TMMDETAIL mmdetail, TMMHEAD mmhead, MSKU sku,MROUTINGVERSIONDETAIL rvd,mbiztransactiontype bizt,Mreportformat rpt
           WHERE 1=1

               and indentdetail.IndentId = indent.INDENTID  
               and indent.RECEIVEDBYID = incharge.EMPLOYEEID  
               and indent.biztransactiontypeid = bizt.biztransactiontypeid  
               and bizt.ReportFormatId=rpt.reportformatid
               and indentdetail.ITEMID = item.ITEMID  
               and indent.PROCESSID = process.PROCESSID  
               and indent.OUID = :ouid 
               and indent.STATUS = 1
               and indent.WORKCENTERID = workcenter.WORKCENTERID  
               and indentdetail.ROUTINGDETAILID=rvd.ROUTINGDETAILID
               and indentdetail.MMDETAILDOCUMENTDETAILID = mmdetail.DOCUMENTDETAILID
               and mmdetail.DOCUMENTID = mmhead.DOCUMENTID  
               and indentdetail.SKUID = sku.SKUID
               and indentdetail.NESTINGPLANID = nestingplan.NESTINGPLANID
              -- and indentdetail.RELEASESTATUS not IN(4,5) --Completed,Closed
               and indent.INDENTDATE >=':fromdate'
               and indent.INDENTDATE <=':todate'
               :needtimetag 
";
                // The criteria mapping in ApplyPending runs first for the request criteria, then
                // for the user-level criteria from LoginDTO, before the release-status and ORed
                // filter clauses are appended.
                selectAvailableResourceSQL = ApplyPending(selectAvailableResourceSQL, CriteriaDTO, LoginDTO);
                selectAvailableResourceSQL = ApplyPending(selectAvailableResourceSQL, LoginDTO.UserCriteriaDTO, LoginDTO);
                string IndentNumber = "";
                string DocNumber = "";
                string itemCode = "";
                string itemName = "";
                string skuName = "";
                string ProcessName = "";
                string NestingPlanName = "";
                string ReferenceNumber = "";
                // -1 means no needtimetag criterion was given. This selects the "no resource yet"
                // condition below.
                int NeedTimeTag = -1;
                // The wide default range makes the date conditions effectively open when no
                // fromdate/todate criterion is supplied.
                string FromDate = "01-Jan-1899";
                string ToDate = "31-Dec-9999";
                string OptrSkip = "";
                string Operation = "";
                // The default "0" is non-empty, so the release-status exclusion applies unless the
                // caller sends an empty PendingWorkOrder value.
                string pendingworkorder = "0";

                if (CriteriaDTO != null)
                {

                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {

                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "number")
                            {
                                IndentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                if (IndentNumber != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "documentnumber")
                            {
                                DocNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                if (DocNumber != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemcode")
                            {
                                itemCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                if (itemCode != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemname")
                            {
                                itemName = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                if (itemName != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "skuname")
                            {
                                skuName = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                if (skuName != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "processname")
                            {
                                ProcessName = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                if (ProcessName != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "nestingplancode")
                            {
                                NestingPlanName = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                if (NestingPlanName != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "referencenumber")
                            {
                                ReferenceNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                if (ReferenceNumber != "")
                                    OptrSkip = "and (";
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "needtimetag")
                            {
                                NeedTimeTag = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == ("fromdate").ToLower())
                            {
                                // The criterion value is read as an Int64, turned into a date by
                                // FromEpoch, and formatted as yyyy/MM/dd for the quoted
                                // comparison.
                                FromDate = Convert.ToDateTime(LocalCommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue))).ToString("yyyy/MM/dd");
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == ("todate").ToLower())
                            {
                                ToDate = Convert.ToDateTime(LocalCommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue))).ToString("yyyy/MM/dd");
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == ("PendingWorkOrder").ToLower())
                            {
                                // Convert.ToString of a null value returns an empty string. A
                                // PendingWorkOrder field sent with no value therefore switches the
                                // release-status exclusion off.
                                pendingworkorder = Convert.ToString( CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                
                            }
                        }
                    }
                }
                // Any non-empty value, including "0", adds the exclusion of release status 4 and
                // 5. This hides lines that CloseWorkOrder has set to 4. Only an empty value lists
                // all statuses.
                if (pendingworkorder !="")
                {
                     selectAvailableResourceSQL += "and  indentdetail.RELEASESTATUS not IN(4,5) \r\n";
         
                }
                else
                {
                     selectAvailableResourceSQL += ""; 
                }

                // This builds the same ORed filter group as in DismantlingIndentPicklist, against
                // the aliases of this query.
                selectAvailableResourceSQL += OptrSkip;
                Operation = "";

                if (IndentNumber != "")
                {
                    // Each fragment doubles single quotes and wraps the value in % so that it
                    // matches anywhere in the column.
                    Operation = Operation + " :operation indent.INDENTNUMBER like ('%" + IndentNumber.Replace("'", "''") + "%') ";
                }
                if (DocNumber != "")
                {
                    Operation = Operation + " :operation mmhead.DOCUMENTNUMBER like ('%" + DocNumber.Replace("'", "''") + "%') ";
                }
                if (itemCode != "")
                {
                    Operation = Operation + " :operation item.ITEMCODE like ('%" + itemCode.Replace("'", "''") + "%') ";
                }
                if (itemName != "")
                {
                    Operation = Operation + " :operation item.ITEMNAME like ('%" + itemName.Replace("'", "''") + "%') ";
                }
                if (skuName != "")
                {
                    Operation = Operation + " :operation sku.SKUNAME like ('%" + skuName.Replace("'", "''") + "%') ";
                }
                if (ProcessName != "")
                {
                    Operation = Operation + " :operation process.PROCESSNAME like ('%" + ProcessName.Replace("'", "''") + "%')";
                }
                if (NestingPlanName != "")
                {
                    Operation = Operation + " :operation nestingplan.NESTINGPLANCODE like ('%" + NestingPlanName.Replace("'", "''") + "%')";
                }
                if (ReferenceNumber != "")
                {
                    Operation = Operation + " :operation indent.REFERENCENUMBER like ('%" + ReferenceNumber.Replace("'", "''") + "%')";
                }
                if (OptrSkip != "")
                {
                    // This removes the first 11-character " :operation" connector and turns the
                    // rest into "or". Any two filters therefore combine as alternatives inside one
                    // "and ( ... )".
                    Operation = Operation.Substring(11, Operation.Length - 11);
                    Operation = Operation.Replace(":operation", "or");
                    selectAvailableResourceSQL = selectAvailableResourceSQL + Operation + ")";
                }
                // With the default -1, only lines without any TINDENTRESOURCE row are returned,
                // because the left outer join leaves INDENTDETAILID null. Any other value drops
                // the condition. Lines then appear once per resource row, since the resource
                // columns are part of the DISTINCT select.
                if (NeedTimeTag == -1)
                {
                    selectAvailableResourceSQL = selectAvailableResourceSQL.Replace(":needtimetag", "and indentresource.INDENTDETAILID IS NULL");
                }
                else
                {
                    selectAvailableResourceSQL = selectAvailableResourceSQL.Replace(":needtimetag", "");
                }
                // Supplies the OU, the two formatted dates and the pending flag for placeholder
                // substitution.
                string[] namedParam = { "ouid", "fromdate", "todate", "pendingworkorder" };
                object[] parmvalue = { LoginDTO.WorkOUId, FromDate, ToDate, pendingworkorder };
                selectAvailableResourceSQL = LocalCommonFunction.ChangedByNamedParam(selectAvailableResourceSQL, namedParam, parmvalue);
                // ORDER BY is appended after substitution and after every WHERE fragment, so it
                // stays the final clause.
                selectAvailableResourceSQL += " ORDER BY \r\n";
                selectAvailableResourceSQL += "indent.INDENTID\r\n";
                // The -1, -1 and null arguments are passed as in the other selects. Rows map onto
                // WorkOrderResourcePendingDTO by column alias.
                return localGenDAL.ExceuteSelectQuery<WorkOrderResourcePendingDTO>(selectAvailableResourceSQL, LoginDTO, -1, -1, null);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                localGenDAL = null;
                LocalCommonFunction = null;
            }
        }

         /// <summary>
         /// Returns the pending-work-order SQL with criteria-based conditions applied by
         /// ApplyCriteria. If CriteriaDTO is null, the SQL is returned unchanged.
         /// </summary>
         public string ApplyPending(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
             ICommonFunctionFrameDAL LocalCommonFunction = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Each pair maps a criteria field name to the qualified column it filters. The
                    // aliases indent, indentdetail, incharge and bizt must match the FROM list of
                    // the WorkOrderResourcePending query, because this mapping is only applied to
                    // that text.
                    string[,] MatchColumns ={{"IndentId", "indent.INDENTID"},
                        {"IndentDetail", "indentdetail.INDENTDETAILID"},{"Nature", "indent.NATURE"},
                         {"ReleseStatus","indentdetail.RELEASESTATUS" },
                         {"Incharge","indent.RECEIVEDBYID"},
                         {"DepartmentId","incharge.DEPARTMENTID"},
                         {"Process","indent.PROCESSID"},{ "WorkCenterId","indent.WORKCENTERID"},
                          {"Status","indent.STATUS"},
                          { "ItemId", "indentdetail.ITEMID"},
                          { "BIZTransactionId","bizt.BIZTRANSACTIONID" },
                       };
                    // ApplyCriteria receives the SQL, the field-to-column table, the criteria and
                    // the login, and its result replaces sql.
                    sql = LocalCommonFunction.ApplyCriteria(sql, MatchColumns, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                LocalCommonFunction = null;
            }
        }

        #endregion
    }
}
