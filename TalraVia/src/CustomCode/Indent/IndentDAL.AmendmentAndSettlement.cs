/*
 * Reads and closes work orders (indents) through the framework's data layer. Two picklist queries
 * return one row per indent detail of indents with status 1 in the login's working OU and period,
 * and the caller's criteria and the user's own criteria can narrow the first. The settlement
 * methods run native SQL to compare the material each work order was given with what is still
 * pending and what production has used. UpdateWorkOrderSettlement writes status codes to every
 * indent combined under a work order. Every method builds its query text, substitutes named
 * parameters into it with ChangedByNamedParam, and only then executes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.Indent;
using TalraVia.Poco;
using TalraVia;
using TalraVia.CustomCode.Indent;

namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL : IIndentDAL
    {

        public List<IndentPicklistDTO> AmendmentPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Both helpers are created per call and dropped in finally, so the method keeps no
            // state between calls.
            ICommonFunctionFrameDAL objCommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL objGenericFrameDAL = new GenericNhibernateFrameDAL();
            
            try
            {
                string Hql = "";
                // One row per indent detail joined to its nesting plan, material movement head,
                // SKU, item and the header's process, so an indent with three details gives three
                // rows. The inner joins drop a detail that lacks any of these links. "where 1=1"
                // keeps the clause valid whatever conditions follow.
                Hql = "Select  \r\n" +
                       "               indent.Id as Id, \r\n" +
                       "               indent.IndentNumber as IndentNumber, \r\n" +
                       "               indent.IndentDate as IndentDate, \r\n" +
                       "               indent.ReferenceNumber as ReferenceNumber, \r\n" +
                       "               indent.ReferenceDate as ReferenceDate, \r\n" +
                       "               indentdetail.NestingPlan.Id as NestingPlanId, \r\n" +
                       "               nestingplan.Code as NestingPlanCode, \r\n" +
                       "               indentdetail.Id as IndentDetailId, \r\n" +
                       "               indentdetail.MMDetail.Id as MMDetailId, \r\n" +
                       "               mmhead.Number as DocumentNumber, \r\n" +
                       "               indentdetail.SKU.Id as SKUId, \r\n" +
                       "               sku.Code as SKUCode, \r\n" +
                       "               sku.Name as SKUName, \r\n" +
                       "               indentdetail.Item.Id as ItemId, \r\n" +
                       "               item.Code as ItemCode, \r\n" +
                       "               item.Name as ItemName, \r\n" +
                       "               indent.Process.Id as ProcessId, \r\n" +
                       "               process.Code as ProcessCode, \r\n" +
                       "               process.Name as ProcessName, \r\n" +
                       "               indentdetail.PlannedQuantity as PlannedQuantity \r\n" +
                       "            from Indent indent, IndentDetail indentdetail,NestingPlan nestingplan,MMDetail mmdetail,MMHead mmhead,SKU sku, Item item, Process process \r\n" +
                       "            where 1=1 \r\n" +
                       "               and indent.Id = indentdetail.Indent.Id   \r\n" +
                       "               and indent.Status = 1   \r\n" +
                       "               and indentdetail.NestingPlan.Id = nestingplan.Id   \r\n" +
                       "               and indentdetail.MMDetail.Id = mmdetail.Id   \r\n" +
                       "               and mmhead.Id = mmdetail.Document.Id   \r\n" +
                       "               and indentdetail.SKU.Id = sku.Id   \r\n" +
                       "               and indentdetail.Item.Id = item.Id   \r\n" +
                       "               and indent.Process.Id = process.Id   \r\n" +
                       "               and indent.OU.Id = :ouid   \r\n" +
                       "               and indent.Period.Id = :periodid  \r\n";
                // Criteria are applied twice: first the caller's filter, then the filter attached
                // to the logged-in user, so a row must satisfy both.
                Hql = ApplyAmendmentIndent(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyAmendmentIndent(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Names and values are matched by position, so the two arrays must stay in the
                // same order.
                String[] arrParam = { "ouid", "periodid" };
                Object[] arrParamValue = { LoginDTO.WorkOUId, LoginDTO.WorkPeriodId } ;
                // The values are written into the query text, which is why the execute call that
                // follows passes null for parameters.
                Hql = objCommonFunctionDAL.ChangedByNamedParam(Hql, arrParam, arrParamValue);
                // FirstNumber and MaxResult are passed through for paging.
                return objGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<IndentPicklistDTO>(Hql, LoginDTO, FirstNumber, MaxResult, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objCommonFunctionDAL = null;
                objGenericFrameDAL = null;
            }
        }

        /// <summary>
        /// Passes CriteriaDTO to ApplyCriteria with a table that maps criteria property names to
        /// the HQL paths used by the picklist queries. When CriteriaDTO is null, the query comes
        /// back unchanged, which lets AmendmentPicklist pass a user criteria that may be unset.
        /// </summary>
        public string ApplyAmendmentIndent(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Left column is the property name the criteria use, right column the alias
                    // path in the query. Every path must use the aliases "indent" or
                    // "indentdetail" declared in AmendmentPicklist's from clause.
                    string[,] propertyMapping = {{ "IndentNumber", "indent.IndentNumber" }, //DTO: Mapping
                { "IndentId", "indent.Id" }, //DTO: Mapping
                { "IndentDetail", "indentdetail.Id" },
                 { "Nature", "indent.Nature" },//DTO: Mapping
                { "Incharge", "indent.Receivedby.Id" },  //DTO: Mapping 
                { "Process", "indent.Process.Id" },  //DTO: Mapping 
                 { "NestingPlan", "indentdetail.NestingPlan.Id" },  //DTO: Mapping 
                { "BizTransactionType", "indent.BizTransactionType.Id" },
                { "Status", "indent.Status" }, 
                { "Process", "indent.Process.Id" },
                { "ReleaseStatus", "indentdetail.ReleaseStatus" },
                { "Call", "indentdetail.Call.Id" },
                 { "Task", "indentdetail.Task.Id" },
                 { "ItemId", "indentdetail.Item.Id" },
            };
                    Hql = objCommonFunctionDAL.ApplyCriteria(Hql, propertyMapping, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objCommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Same query as AmendmentPicklist, narrowed to one exact indent number and without caller
        /// criteria or paging, so it returns every detail row of the matching indent.
        /// </summary>
        public List<IndentPicklistDTO> GetIndentBasedOnCriteria(string Number, LoginDTO LoginDTO)
        {
            IGenericFrameDAL objGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL objCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string Hql = " ";
                // The ":number" placeholder sits inside single quotes, so substitution produces a
                // string literal, unlike the numeric OU and period values.
                Hql = "Select  \r\n" +
                      "                indent.Id as Id, \r\n" +
                      "                indent.IndentNumber as IndentNumber, \r\n" +
                      "                indent.IndentDate as IndentDate, \r\n" +
                      "                indent.ReferenceNumber as ReferenceNumber, \r\n" +
                      "                indent.ReferenceDate as ReferenceDate, \r\n" +
                      "                indentdetail.NestingPlan.Id as NestingPlanId, \r\n" +
                      "                nestingplan.Code as NestingPlanCode, \r\n" +
                      "                indentdetail.Id as IndentDetailId, \r\n" +
                      "                indentdetail.MMDetail.Id as MMDetailId, \r\n" +
                      "                mmhead.Number as DocumentNumber, \r\n" +
                      "                indentdetail.SKU.Id as SKUId, \r\n" +
                      "                sku.Code as SKUCode, \r\n" +
                      "                sku.Name as SKUName, \r\n" +
                      "                indentdetail.Item.Id as ItemId, \r\n" +
                      "                item.Code as ItemCode, \r\n" +
                      "                item.Name as ItemName, \r\n" +
                      "                indent.Process.Id as ProcessId, \r\n" +
                      "                process.Code as ProcessCode, \r\n" +
                      "                process.Name as ProcessName, \r\n" +
                      "                indentdetail.PlannedQuantity as PlannedQuantity \r\n" +
                      "            from Indent indent, IndentDetail indentdetail,NestingPlan nestingplan,MMDetail mmdetail,MMHead mmhead,SKU sku, Item item, Process process \r\n" +
                      "            where 1=1 \r\n" +
                      "                and indent.Id = indentdetail.Indent.Id   \r\n" +
                      "                and indent.Status = 1   \r\n" +
                      "                and indentdetail.NestingPlan.Id = nestingplan.Id   \r\n" +
                      "                and indentdetail.MMDetail.Id = mmdetail.Id   \r\n" +
                      "                and mmhead.Id = mmdetail.Document.Id   \r\n" +
                      "                and indentdetail.SKU.Id = sku.Id   \r\n" +
                      "                and indentdetail.Item.Id = item.Id   \r\n" +
                      "                and indent.Process.Id = process.Id   \r\n" +
                      "                and indent.OU.Id = :ouid   \r\n" +
                      "                and indent.Period.Id = :periodid   \r\n" +
                      "                and indent.IndentNumber = ':number'  \r\n";
                String[] arrParam = { "ouid", "periodid", "number" };
                // Single quotes in Number are doubled before substitution, so A'12 becomes A''12,
                // which the quoted literal reads back as A'12. A null Number is passed through as
                // null.
                Object[] arrParamValue = { LoginDTO.WorkOUId, LoginDTO.WorkPeriodId, Number == null ? null : Number.Replace("'", "''") };
                Hql = objCommonFunctionDAL.ChangedByNamedParam(Hql, arrParam, arrParamValue);
                // Passes -1 for both paging arguments, where AmendmentPicklist passes the caller's
                // values.
                return objGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<IndentPicklistDTO>(Hql, LoginDTO, -1, -1, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objGenericFrameDAL = null;
                objCommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Lists the pending allocation of each material line of one work order, together with its
        /// item, SKU and required quantities.
        /// </summary>
        public List<WorkOrderSettlementDTO> GetWorkOrderSettlement(int WorkOrderId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL objGenericFrameNHDAL = null;
            try
            {
                objGenericFrameNHDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The work order is loaded only to read its business transaction type's
                // SelectionType, which becomes the allocation nature filter below.
                TalraVia.Poco.Indent objWO = objGenericFrameNHDAL.Get<TalraVia.Poco.Indent>(WorkOrderId, LoginDTO, null);
                string Hql = " ";
                // Despite the variable name this is native SQL against the physical tables and the
                // pending allocation view. MaterialType is a constant '0', and both Quantity and
                // MaterilFinalQuantity come from the same FINALQUANTITY column.
                Hql = "select a.PENDINGQUANTITY as PendingQuantity,  \r\n" +
                        "b.ITEMID as ItemId,  \r\n" +
                        "b.ITEMCODE as ItemCode,  \r\n" +
                        "b.ITEMNAME as ItemName,  \r\n" +
                        "c.SKUID as SKUId,  \r\n" +
                        "c.SKUCODE as SKUCode,  \r\n" +
                        "c.SKUNAME as SKUName,  \r\n" +
                         "'0'       as MaterialType, \r\n" +
                        "a.OBJECTID as AllotedObjectId, \r\n" +
                         "e.INDENTNUMBER as WorkOrderNumber, \r\n" +
                         "d.MATERIALREQUIREDPER as RequiredPerQuantity, \r\n" +
                         "d.FINALQUANTITY as Quantity, \r\n " +
                         "d.FINALQUANTITY as MaterilFinalQuantity, \r\n" +
                         
                         "d.INDENTDETAILID as IndentDetailId \r\n" +
                    "from VPENDINGALLOCATIONdetail a, MITEM b, MSKU c, TINDENTMATERIAL d,TINDENT e  \r\n" +
                    "where a.OBJECTHEADERID =:documentid   \r\n" +
                    "and a.ALLOCATIONNATURE =:nature   \r\n" +
                    "and e.OUID  =:ouid   \r\n" +
                    "and e.PERIODID  =:periodid   \r\n" +
                    "and e.INDENTID  =a.OBJECTHEADERID   \r\n" +
                     "and a.objecttypeid <>-1899997529  \r\n" +
                    "and a.objectid =d.INDENTMATERIALID   \r\n" +
                    "and d.ITEMID =b.ITEMID   \r\n " +
                     "and d.SKUID =c.SKUID  \r\n";

                String[] arrParam = { "documentid", "nature","ouid", "periodid" };
                // The nature value comes from the loaded work order, matching the ALLOCATIONNATURE
                // = SELECTIONTYPE join used in WorkOrderShortCloseNew.
                Object[] arrParamValue = { WorkOrderId, objWO.BizTransactionType.SelectionType, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };
                Hql = objCommonFunctionFrameDAL.ChangedByNamedParam(Hql, arrParam, arrParamValue);
                List<WorkOrderSettlementDTO> objGetWorkOrderSettlementDTO = objGenericFrameNHDAL.ExceuteSelectQuery<WorkOrderSettlementDTO>(Hql, LoginDTO, -1, -1, null);
                // Commit runs after this read too. On any exception the catch rolls back instead,
                // but only if the DAL was already created.
                objGenericFrameNHDAL.Commit();
                return objGetWorkOrderSettlementDTO;
            }
            catch (Exception ex)
            {
                if (objGenericFrameNHDAL != null) objGenericFrameNHDAL.Rollback();
                throw ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
                objGenericFrameNHDAL = null;
            }
        }

        /// <summary>
        /// Closes out the indents combined under a work order. It reads the first detail of
        /// WorkOrderId, takes that detail's indent id, finds every indent whose CombineIndent
        /// points to it, and for each one sets its first detail's ReleaseStatus to 7 and its own
        /// Status to 4. It returns the WorkOrderId it was given.
        /// </summary>
        public int UpdateWorkOrderSettlement(int WorkOrderId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objGenericFrameNHDAL = null;
            IGenericFrameDAL objGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                objGenericFrameNHDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The detail lookup is filtered on Indent.Id equal to WorkOrderId, so
                // objIndentDetail[0].Indent.Id equals WorkOrderId. At least one detail must exist
                // because element 0 is read.
                IList<IndentDetail> objIndentDetail = objGenericFrameNHDAL.GetCondition<IndentDetail>("Indent.Id",WorkOrderId,OperationType.Equal,LoginDTO,0,0, null);
                // Lists all indents combined under this work order; if none match, the loop does
                // nothing and only the commit runs.
                IList<TalraVia.Poco.Indent> objDTO = objGenericFrameNHDAL.GetCondition<TalraVia.Poco.Indent>("CombineIndent.Id", objIndentDetail[0].Indent.Id, OperationType.Equal, LoginDTO, 0, 0, null);
                string squery = "";
                for (int i = 0; i < objDTO.Count; i++)
                {
                    // Only IndentDetailArray[0] of each combined indent is updated, so each
                    // combined indent must have at least one detail. The ids are concatenated as
                    // integers into the text.
                    squery = "UPDATE TINDENTDETAIL SET RELEASESTATUS=7 WHERE INDENTDETAILID=" + objDTO[i].IndentDetailArray[0].Id.ToString() + " ";
                    // The two UPDATE statements are joined with a space and sent as one batch per
                    // indent through objGenericFrameDAL, not through the lazy-loading DAL that is
                    // committed afterwards.
                    squery = squery + "UPDATE TINDENT SET STATUS=4 WHERE INDENTID=" + objDTO[i].Id.ToString() + " ";
                    objGenericFrameDAL.ExceuteUpdateQuery(squery, LoginDTO, null);
                }
                objGenericFrameNHDAL.Commit();
                return WorkOrderId;
            }
            catch (Exception ex)
            {
                if (objGenericFrameNHDAL != null) objGenericFrameNHDAL.Rollback();
                throw ex;
            }
            finally
            {
                objGenericFrameNHDAL = null;
                objGenericFrameDAL = null;
            }
        }
        /// <summary>
        /// Public entry point for short close; it hands the whole job to WorkOrderShortCloseNew,
        /// which opens, commits or rolls back its own session.
        /// </summary>
        public List<WorkOrderSettlementDTO> WorkOrderShortClose(int WorkOrderId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL objGenericFrameNHDAL = null;

            try
            {
                // Exceptions from the callee pass through this catch and are rethrown to the
                // caller.
                return WorkOrderShortCloseNew(WorkOrderId, LoginDTO);
            }
            catch (Exception ex)
            {
                if (objGenericFrameNHDAL != null) objGenericFrameNHDAL.Rollback();
                throw ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
                objGenericFrameNHDAL = null;
            }
        }

        /// <summary>
        /// Builds the short-close settlement for every posted indent detail that shares the input
        /// work order's combine indent. For each material line it reports final, pending, issued
        /// and produced quantities and a variance. It runs in two steps on one session: the first
        /// fills a temporary table, and the second reads it.
        /// </summary>
        private List<WorkOrderSettlementDTO> WorkOrderShortCloseNew(int WorkOrderId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL objGenericFrameNHDAL = null;
            List<WorkOrderSettlementDTO> objGetWorkOrderSettlementDTO = new List<WorkOrderSettlementDTO>();

            string Hql = "";

            try
            {
                // Both queries must go through this one instance, because a "#" temporary table in
                // SQL Server is visible only to the connection that created it.
                objGenericFrameNHDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Sums the quantities of every allocation row pointing at a given allocation
                // through ALLOTEDALLOCATIONID, grouped by that target allocation's header, object
                // and nature. The result goes into #tempallication, so the summed QUANTITY becomes
                // PENDINGQUANTITY per material object.
                Hql = @"SELECT       
                b.biztransactiontypeid,    
                b.objectheadertypeid,    
                b.objectheaderid,     
                b.objecttypeid,    
                b.objectid,    
                b.allocationnature,    
                A.ALLOTEDALLOCATIONID ,      
                (SUM(A.QUANTITY)) AS PENDINGQUANTITY,    
                (SUM(A.REJECTEDQUANTITY)) AS PENDINGREJECTEDQUANTITY,     
                (SUM(A.REWORKQUANTITY)) AS PENDINGREWORKQUANTITY,     
                (SUM(A.OTHERQUANTITY)) AS PENDINGOTHERQUANTITY    
                into  #tempallication  
            FROM           
                TALLOCATION A , tallocation B    
            where    
                a.ALLOTEDALLOCATIONID =b.allocationid    
                GROUP BY       
                b.biztransactiontypeid,    
                b.objectheadertypeid,    
                b.objectheaderid,    
                b.objecttypeid,    
                b.objectid,    
                b.allocationnature,    
                A.ALLOTEDALLOCATIONID   ";

                // This must run before the select below, which names #tempallication in its from
                // clause.
                objGenericFrameNHDAL.ExceuteQuery(Hql, LoginDTO, null);
                    
                // IssueQuantity is final minus pending, and ProducedQuantity is produced plus MM
                // received. Because ISNULL wraps the whole sum, it gives 0 if either column is
                // null. VarianceQuantity is issued minus (final / planned) × produced, cast to
                // Numeric(18,4). A planned value of 0 is replaced by 1 so the division cannot
                // fail, and one business transaction class always gets 0. For example, final 100,
                // pending 20, planned 50, produced 20 and MM received 10 give issued 80, produced
                // 30, per-unit 2, consumed 60 and variance 20.
                Hql = @"SELECT a.PENDINGQUANTITY         AS PendingQuantity,

                dtlitem.ITEMID            AS DetailItemId,
                dtlitem.ITEMCODE          AS DetailItemCode,
                dtlitem.ITEMNAME          AS DetailItemName,
                dtlsku.SKUID              AS DetailSKUId,
                dtlsku.SKUCODE            AS DetailSKUCode,
                dtlsku.SKUNAME            AS DetailSKUName,

                b.ITEMID                  AS ItemId,
                b.ITEMCODE                AS ItemCode,
                b.ITEMNAME                AS ItemName,
                c.SKUID                   AS SKUId,
                c.SKUCODE                 AS SKUCode,
                c.SKUNAME                 AS SKUName,
                '0'                       AS MaterialType,
                a.OBJECTID                AS AllotedObjectId,
                cc.MATERIALREQUIREDPER    AS RequiredPerQuantity,
                d.PLANNED                 AS Quantity,
                e.INDENTNUMBER            AS WorkOrderNumber,
                d.INDENTDETAILID          AS IndentDetailId,
                cc.FINALQUANTITY          AS MaterilFinalQuantity,
                cc.FINALQUANTITY-a.PENDINGQUANTITY   AS IssueQuantity,
                Isnull(d.produced+d.MMreceived,0)     AS ProducedQuantity,
                Isnull(d.PLANNED-d.produced-d.MMreceived,0)     AS IndentFinalQuantity,
                case when biztype.BIZTRANSACTIONCLASSID=-1399999908 then 0 else cc.FINALQUANTITY-a.PENDINGQUANTITY   -( Cast((cc.FINALQUANTITY/CASE WHEN  d.PLANNED=0 THEN 1 ELSE  d.PLANNED END )*Isnull(d.produced+d.MMreceived,0) as Numeric(18,4))) END AS VarianceQuantity --Issue-Producted*perQuantity

            FROM   #tempallication A,
                TINDENT MAIN,
                TINDENT E,MBIZTRANSACTIONTYPE BIZTYPE,
                MITEM B,
                MSKU C,
                TPOSTEDINDENTDETAIL D,
                TINDENTMATERIAL CC,
     	        MITEM dtlitem,
     	        MSKU dtlsku
            WHERE  1 = 1      
                AND A.OBJECTHEADERTYPEID = -1899997569--Indent
                AND a.ObjectTypeid = -1899997494--Material 
                AND MAIN.INDENTID =:documentid --Inpurt work Order 
                AND MAIN.COMBINEINDENTID = D.COMBINEINDENTID
                AND A.OBJECTHEADERID = D.INDENTID
                AND A.ALLOCATIONNATURE = BIZTYPE.SELECTIONTYPE
                AND CC.ITEMID = B.ITEMID
                AND D.INDENTID = E.INDENTID
                AND E.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
                AND E.OUID  =:ouid 
                AND E.PERIODID  =:periodid 
                AND CC.SKUID = C.SKUID
                AND D.INDENTDETAILID = CC.INDENTDETAILID
                AND CC.TYPEOFDATA = 0
                AND CC.INDENTMATERIALID = A.OBJECTID
     	        AND d.ITEMID = dtlitem.ITEMID
     	        AND d.skuid = dtlsku.skuid
     	        order by d.ROUTINGDETAILSLNO,e.indentid
";

                String[] arrParam = { "documentid", "ouid", "periodid" };
                // documentid, ouid and periodid are substituted by position, matching the order of
                // arrParam.
                Object[] arrParamValue = { WorkOrderId, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };
                Hql = objCommonFunctionFrameDAL.ChangedByNamedParam(Hql, arrParam, arrParamValue);
                // The same-session select is needed so that the query can still see the temporary
                // table created above.
                objGetWorkOrderSettlementDTO = objGenericFrameNHDAL.ExceuteSelectQuerySameSession<WorkOrderSettlementDTO>(Hql, LoginDTO, -1, -1, null);
                // Commit ends the work on the session that created the temporary table. A failure
                // in either query lands in the catch, which rolls back and rethrows.
                objGenericFrameNHDAL.Commit();
                return objGetWorkOrderSettlementDTO;
            }
            catch (Exception ex)
            {
                if (objGenericFrameNHDAL != null) objGenericFrameNHDAL.Rollback();
                throw ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
                objGenericFrameNHDAL = null;
                objGetWorkOrderSettlementDTO = null;
                Hql = null;
            }
        }

    }
}
