/*
 * Looks up indents and the records linked to them with HQL: the other documents that use an
 * indent, the indents and indent groups still free for a production plan, flat indent report rows,
 * and the resource schedule of one indent detail. Each public method creates its own generic DAL
 * and common-function helper as locals, builds a query string, and fills it in one of two ways:
 * through ChangedByNamedParam for a single id placeholder, or through one of the Apply… methods
 * for criteria filters. It then runs the query and returns a typed list. The Apply… methods take a
 * query string and return a query string, and return it unchanged when the criteria is null, so
 * callers chain them: first for the caller's criteria, then for the criteria held on the login.
 * Nothing is kept between calls, and the helpers are set to null in each finally block.
 * GetIndentResource is the only method that loads whole entities through a lazy-loading DAL and
 * ends with Commit, or with Rollback on failure.
 */
using System;
using System.Collections.Generic;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Collections;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Indent;
using TalraVia.DTO.ProcessGroup;

namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL : IIndentDAL
    {
        /// <summary>
        /// Runs four independent queries against the same indent id and concatenates their rows in
        /// a fixed order: dyeing indents, procurement groups, workplans, dyeing indent groups. Each
        /// row carries a literal ObjectType string so the caller can tell which query produced it.
        /// Distinct works only inside a single query, so nothing de-duplicates rows across the
        /// four. Example: an indent used by one procurement group and two workplans yields three
        /// rows, with the group row first. If nothing matches, the list comes back empty.
        /// </summary>
        public List<TalraVia.DTO.Indent.WhereUsedDTO> GetProcurementCheckCases(int IndentId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL igenericdal = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL icommonfunction = new CommonFunctionFrameDAL();
            try
            {
                string hql = "";

                // Accumulates the rows of all four queries; each query's result is appended to it
                // in turn.
                List<TalraVia.DTO.Indent.WhereUsedDTO> objWhereUsedDTOList = new List<WhereUsedDTO>();

                //Check Case For IndentDetailDoucment Used In Indent
                string[] paraname = { "indentid" };
                // The same name and value arrays serve all four queries, so every query must keep
                // its placeholder spelled exactly :indentid.
                object[] paravalue = { IndentId };
                // Finds other indents with a detail row that points back, through
                // IndentDetailDocument, at any detail of this indent; only detail rows with the
                // one LinkType id in the condition count.
                hql = "Select distinct\r\n                'DYING INDENT' as ObjectType, indent.Id as ObjectId,indent.IndentNumber as ObjectNumber,\r\n                indent.IndentDate as ObjectDate,indent.ReferenceNumber as ObjectReferenceNumber,indent.ReferenceDate as ObjectReferenceDate\r\n            from\r\n                IndentDetail indentdetail,Indent indent\r\n            where    \r\n                indentdetail.Indent.Id = indent.Id and indentdetail.LinkType.Id = -1899997569\r\n                and indentdetail.IndentDetailDocument.Id in (Select distinct indentdetail.Id from IndentDetail indentdetail where indentdetail.Indent.Id= :indentid ) \r\n";
                // The filled-in string returned here is the query that runs; the raw text with
                // :indentid is not executed.
                hql = icommonfunction.ChangedByNamedParam(hql, paraname, paravalue);
                List<TalraVia.DTO.Indent.WhereUsedDTO> ObjectQueryDTOList = igenericdal.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.WhereUsedDTO>(hql, LoginDTO);
                // This check only guards the copy loop. A null result would already throw at
                // Count, so the DAL call has to return a list even when there are no rows.
                if (ObjectQueryDTOList.Count > 0)
                {
                    for (int i = 0; i < ObjectQueryDTOList.Count; i++)
                    {
                        objWhereUsedDTOList.Add(ObjectQueryDTOList[i]);
                    }
                }

                // Procurement Group
                hql = "";
                // Matches at material level: a group qualifies when one of its detail rows
                // references an IndentMaterial of this indent's details. The subquery also
                // requires the indent itself to have the second class id, so an indent of any
                // other class gets no rows from this query.
                hql = "  Select distinct\r\n                'PROCUREMENT GROUP' as ObjectType, processgroup.Id as ObjectId,processgroup.ProcessGroupNumber as ObjectNumber,\r\n                processgroup.ProcessGroupDate as ObjectDate,\r\n                processgroup.ReferenceNumber as ObjectReferenceNumber, processgroup.ReferenceDate as ObjectReferenceDate\r\n            from\r\n                ProcessGroup processgroup, ProcessGroupDetail processgroupdetail\r\n            where 1=1\r\n                and processgroupdetail.ProcessGroup.Id = processgroup.Id \r\n                and processgroup.BizTransactionType.BIZTransactionTypeClassId = -1499999998 \r\n                and processgroupdetail.IndentMaterial.Id in (Select distinct indentmaterial.Id\r\n                from IndentDetail indentdetail,IndentMaterial indentmaterial where indentmaterial.IndentDetail.Id=indentdetail.Id\r\n                and indentdetail.Indent.BizTransactionType.BIZTransactionTypeClassId=-1499999997\r\n                and indentdetail.Indent.Id= :indentid)\r\n";
                ObjectQueryDTOList = new List<TalraVia.DTO.Indent.WhereUsedDTO>();
                hql = icommonfunction.ChangedByNamedParam(hql, paraname, paravalue);
                ObjectQueryDTOList = igenericdal.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.WhereUsedDTO>(hql, LoginDTO);
                if (ObjectQueryDTOList.Count > 0)
                {
                    for (int i = 0; i < ObjectQueryDTOList.Count; i++)
                    {
                        objWhereUsedDTOList.Add(ObjectQueryDTOList[i]);
                    }
                }

                // Workplan
                hql = "";
                // Links workplans directly to this indent's detail rows, and counts only workplan
                // detail rows whose ProcessGroup id is -1.
                hql = "  Select distinct\r\n                'WORKPLAN' as ObjectType, workplan.Id as ObjectId,workplan.WorkPlanNumber as ObjectNumber,\r\n                workplan.WorkPlanDate as ObjectDate,\r\n                workplan.ReferenceNumber as ObjectReferenceNumber, workplan.ReferenceDate as ObjectReferenceDate\r\n            from\r\n                WorkPlan workplan, WorkPlanDetail workplandetail\r\n            where 1=1\r\n                and workplandetail.WorkPlan.Id = workplan.Id and workplandetail.ProcessGroup.Id = -1 \r\n                and workplandetail.IndentDetail.Id in (Select distinct indentdetail.Id from IndentDetail indentdetail where indentdetail.Indent.Id= :indentid ) \r\n";
                ObjectQueryDTOList = new List<TalraVia.DTO.Indent.WhereUsedDTO>();
                hql = icommonfunction.ChangedByNamedParam(hql, paraname, paravalue);
                ObjectQueryDTOList = igenericdal.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.WhereUsedDTO>(hql, LoginDTO);
                if (ObjectQueryDTOList.Count > 0)
                {
                    for (int i = 0; i < ObjectQueryDTOList.Count; i++)
                    {
                        objWhereUsedDTOList.Add(ObjectQueryDTOList[i]);
                    }
                }

                // Dyeing Indent Group
                hql = "";
                // Like the procurement-group query, but it links through
                // ProcessGroupDetail.IndentDetail instead of IndentMaterial, excludes group id -1,
                // and uses a different pair of class ids for the group and for the indent.
                hql = "  Select distinct\r\n                'DYEING INDENT GROUP' as ObjectType, processgroup.Id as ObjectId,processgroup.ProcessGroupNumber as ObjectNumber,\r\n                processgroup.ProcessGroupDate as ObjectDate,\r\n                processgroup.ReferenceNumber as ObjectReferenceNumber, processgroup.ReferenceDate as ObjectReferenceDate\r\n            from\r\n                ProcessGroup processgroup, ProcessGroupDetail processgroupdetail\r\n            where 1=1\r\n                and processgroupdetail.ProcessGroup.Id = processgroup.Id \r\n                and processgroupdetail.ProcessGroup.Id <> -1 \r\n                and processgroup.BizTransactionType.BIZTransactionTypeClassId = -1499999996 \r\n                and processgroupdetail.IndentDetail.Id in (Select distinct indentdetail.Id\r\n                from IndentDetail indentdetail where 1=1 \r\n                and indentdetail.Indent.BizTransactionType.BIZTransactionTypeClassId=-1499999995\r\n                and indentdetail.Indent.Id= :indentid)\r\n";
                ObjectQueryDTOList = new List<TalraVia.DTO.Indent.WhereUsedDTO>();
                hql = icommonfunction.ChangedByNamedParam(hql, paraname, paravalue);
                ObjectQueryDTOList = igenericdal.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.WhereUsedDTO>(hql, LoginDTO);
                if (ObjectQueryDTOList.Count > 0)
                {
                    for (int i = 0; i < ObjectQueryDTOList.Count; i++)
                    {
                        objWhereUsedDTOList.Add(ObjectQueryDTOList[i]);
                    }
                }
                // Rows come out grouped by source in the order the queries ran; inside each block,
                // the order is whatever the DAL returned.
                return objWhereUsedDTOList;
            }
            catch (Exception objException)
            {
                throw objException;
            }
            finally
            {
                igenericdal = null;
                icommonfunction = null;
            }
        }

        #region For ProductionPlan

        /// <summary>
        /// Builds one select list for production planning. Indent rows come first, then
        /// indent-group rows, and both are shaped as IndentDTO, with the group's id, number, date
        /// and references placed in the Indent… aliases. Only indent details and groups that no
        /// ProductionPlanDetail row references yet are offered. The caller can read
        /// BizTransactionTypeBIZTransactionTypeClassId to tell the two kinds of row apart.
        /// </summary>
        public List<TalraVia.DTO.Indent.IndentDTO> GetProductionPlanIndentAndIndentGroupSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL igenericdal = new GenericNhibernateFrameDAL();
            try
            {
                string hql = "";
                List<TalraVia.DTO.Indent.IndentDTO> objIndentDTOList = new List<TalraVia.DTO.Indent.IndentDTO>();

                // Priority is part of the distinct row, so an indent whose unplanned details carry
                // priorities 1 and 2 shows up twice with the same IndentId. Details that are
                // already planned are dropped one by one, so a partly planned indent still appears
                // for its remaining details.
                hql = "Select distinct\r\n                indent.Id as IndentId,indent.IndentNumber as IndentIndentNumber,\r\n                indent.IndentDate as IndentIndentDate,indent.ReferenceNumber as IndentReferenceNumber,indent.ReferenceDate as IndentReferenceDate,\r\n                indentdetail.Priority as IndentIndentType,    --Assign Priority TO IndentType Column\r\n                indent.BizTransactionType.Id as BizTransactionTypeId,\r\n                indent.BizTransactionType.BIZTransactionTypeClassId as BizTransactionTypeBIZTransactionTypeClassId\r\n            from\r\n                IndentDetail indentdetail,Indent indent\r\n            where   1=1 \r\n                and indentdetail.Indent.Id = indent.Id and indent.Nature <> 3   --JobOrder Must Be Not Come\r\n                and indentdetail.Id not in (Select distinct productionplandetail.IndentDetail.Id from ProductionPlanDetail productionplandetail)\r\n                and indent.BizTransactionType.BIZTransactionTypeClassId = -1499999995 \r\n";

                // Filters are appended in order: first the caller's criteria, then the user
                // criteria from the login. Either one may be null and is then skipped. This query
                // has no group by, so the conditions can go straight onto the end.
                hql = ApplyProductionPlanLoadBasedOnIndent(hql, CriteriaDTO, LoginDTO);
                hql = ApplyProductionPlanLoadBasedOnIndent(hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                List<TalraVia.DTO.Indent.IndentDTO> ObjectQueryDTOList = igenericdal.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.IndentDTO>(hql, LoginDTO);
                if (ObjectQueryDTOList.Count > 0)
                {
                    for (int i = 0; i < ObjectQueryDTOList.Count; i++)
                    {
                        objIndentDTOList.Add(ObjectQueryDTOList[i]);
                    }
                }


                //Indent Group Load 
                hql = "";
                // Reset before the second query. The assignment after the query call is what
                // actually supplies the group rows.
                ObjectQueryDTOList = new List<TalraVia.DTO.Indent.IndentDTO>();

                // The group's priority is the largest priority among its member details, so one
                // red-card detail lifts the whole group's value. The string deliberately stops
                // after the where clause so that the criteria conditions can be appended before
                // the group by.
                hql = "  Select distinct\r\n                processgroup.Id as IndentId,processgroup.ProcessGroupNumber as IndentIndentNumber,\r\n                processgroup.ProcessGroupDate as IndentIndentDate,\r\n                processgroup.ReferenceNumber as IndentReferenceNumber, processgroup.ReferenceDate as IndentReferenceDate,\r\n                max(indentdetail.Priority) As IndentIndentType,\r\n                processgroup.BizTransactionType.Id as BizTransactionTypeId,\r\n                processgroup.BizTransactionType.BIZTransactionTypeClassId as BizTransactionTypeBIZTransactionTypeClassId\r\n            from\r\n                ProcessGroup processgroup, ProcessGroupDetail processgroupdetail,IndentDetail indentdetail\r\n            where 1=1 \r\n                and processgroupdetail.ProcessGroup.Id = processgroup.Id \r\n                and processgroupdetail.IndentDetail.Id = indentdetail.Id \r\n                and processgroup.Id not in (Select distinct productionplandetail.ProcessGroup.Id\r\n                from ProductionPlanDetail productionplandetail)\r\n                and processgroup.BizTransactionType.BIZTransactionTypeClassId = -1499999996 \r\n";

                // Criteria must be appended before the group by lines that follow. Conditions
                // added after group by would produce invalid HQL.
                hql = ApplyProductionPlanLoadBasedOnIndentGroup(hql, CriteriaDTO, LoginDTO);
                hql = ApplyProductionPlanLoadBasedOnIndentGroup(hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The group by has to list every non-aggregated column in the select;
                // max(indentdetail.Priority) is the only aggregate. Adding a select column means
                // adding it here as well.
                hql = hql + " group by \r\n";
                hql = hql + " processgroup.Id,processgroup.ProcessGroupNumber, \r\n";
                hql = hql + " processgroup.ProcessGroupDate, \r\n";
                hql = hql + " processgroup.ReferenceNumber, processgroup.ReferenceDate, \r\n";
                hql = hql + " processgroup.BizTransactionType.Id, \r\n";
                hql = hql + " processgroup.BizTransactionType.BIZTransactionTypeClassId \r\n";

                ObjectQueryDTOList = igenericdal.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.IndentDTO>(hql, LoginDTO);
                if (ObjectQueryDTOList.Count > 0)
                {
                    for (int i = 0; i < ObjectQueryDTOList.Count; i++)
                    {
                        objIndentDTOList.Add(ObjectQueryDTOList[i]);
                    }
                }

                // Indent rows first, then indent-group rows, in one list.
                return objIndentDTOList;
            }
            catch (Exception objException)
            {
                throw objException;
            }
            finally
            {
                igenericdal = null;
            }
        }
        /// <summary>
        /// Adds filters for the indent query. Each table row pairs a criteria key with an HQL path
        /// under the aliases indent and indentdetail, so only queries that define both aliases can
        /// use it. A null criteria returns Hql untouched.
        /// </summary>
        public string ApplyProductionPlanLoadBasedOnIndent(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL icommonfunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] fieldParameters ={
                                                  {"ProcessId","indent.Process.Id"},{"WorkCenterId","indent.WorkCenter.Id"},{"FabricId","indentdetail.MMDetail.Item.Id"},
                                                  {"MerchandiserId","indentdetail.MMDetail.Document.Merchandiser.Id"},{"IndentNumber","indent.IndentNumber"}
                                              };
                    // ApplyCriteria receives the query, the key-to-path table, the criteria and
                    // the login, and its returned string replaces Hql.
                    Hql = icommonfunction.ApplyCriteria(Hql, fieldParameters, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception objException)
            {
                throw objException;
            }
            finally
            {
                icommonfunction = null;
            }
        }

        /// <summary>
        /// Counterpart for the group query, with paths under the processgroup alias. It has only
        /// two rows: IndentNumber is matched against ProcessGroupNumber, and there is no row for
        /// FabricId, WorkCenterId or MerchandiserId.
        /// </summary>
        public string ApplyProductionPlanLoadBasedOnIndentGroup(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL icommonfunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] fieldParameters ={{"ProcessId","processgroup.Process.Id"},{"IndentNumber","processgroup.ProcessGroupNumber"}};
                    Hql = icommonfunction.ApplyCriteria(Hql, fieldParameters, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception objException)
            {
                throw objException;
            }
            finally
            {
                icommonfunction = null;
            }
        }

        /// <summary>
        /// Returns one row per indent detail and SKU (with its color and count), where
        /// IndentDetailPlannedQuantity is the sum of FinalQuantity over the matching material rows.
        /// Example: two material rows for one SKU under the same detail, with 40 and 60, give one
        /// row of 100. The same SKU under two different details gives two rows.
        /// </summary>
        public List<TalraVia.DTO.Indent.IndentDetailDTO> GetIndentDetailFromMaterialForProductionPlanSKUWise(int IndentId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL igenericdal = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL icommonfunction = new CommonFunctionFrameDAL();
            try
            {
                string hql = "";

                // The group by is already part of the text, and this query takes no criteria.
                // Anything appended later would land after the group by.
                hql = "Select distinct  \r\n                indentdetail.Id as IndentDetailId,indent.Id as IndentId, indent.IndentNumber as IndentIndentNumber,indentdetail.Priority as IndentDetailPriority,  \r\n                indentmaterial.SKU.Id as SKUId,indentmaterial.SKU.Color.Id as SKUColorId,indentmaterial.SKU.Color.Name as SKUColorName,  \r\n                indentmaterial.SKU.Count.Id as SKUCountId,indentmaterial.SKU.Count.Name as SKUCountName,  \r\n                sum(indentmaterial.FinalQuantity) as IndentDetailPlannedQuantity  \r\n            from \r\n                Indent indent,IndentDetail indentdetail,IndentMaterial indentmaterial  \r\n            where   1=1   \r\n                and indentdetail.Indent.Id = indent.Id  \r\n                and indentmaterial.IndentDetail.Id = indentdetail.Id  \r\n                and indent.Id=:indentid  \r\n                group by  \r\n                indentdetail.Id, indent.Id, indent.IndentNumber,indentdetail.Priority,  \r\n                indentmaterial.SKU.Id,indentmaterial.SKU.Color.Id ,indentmaterial.SKU.Color.Name ,  \r\n                indentmaterial.SKU.Count.Id ,indentmaterial.SKU.Count.Name \r\n";

                string[] paraname = { "indentid" };
                object[] paravalue = { IndentId };
                // Only the :indentid placeholder is filled; the string returned here is the one
                // executed.
                hql = icommonfunction.ChangedByNamedParam(hql, paraname, paravalue);

                return igenericdal.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.IndentDetailDTO>(hql, LoginDTO);
            }
            catch (Exception objException)
            {
                throw objException;
            }
            finally
            {
                igenericdal = null;
                icommonfunction = null;
            }
        }
        #endregion

        #region For IndentReport
        /// <summary>
        /// Produces one flat report row per indent material, joined with its detail, its indent and
        /// a Fabric row, and restricted to a single class id. Only the caller's criteria are
        /// applied; unlike the dyer report, no user criteria are applied and no order by is added.
        /// There is no distinct either, so every material row stays its own report row.
        /// </summary>
        public List<TalraVia.DTO.Indent.IndentReportQueryDTO> GetIndentReport(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL igenericdal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            try
            {
                string hql = "";

                // Fabric is joined by equating indentdetail.Item.Id with fabric.Id, which is an
                // inner join. A detail whose item has no Fabric row, and all of that detail's
                // materials, are left out of the report.
                hql = "Select  \r\n                indent.IndentDate as IndentDate ,indent.IndentNumber as IndentNumber,   \r\n                indent.ReferenceDate as ReferenceDate,indent.ReferenceNumber as ReferenceNumber,  \r\n                indent.Nature as Nature,indent.IndentType as IndentType,  \r\n                indent.BizTransactionType.Name  as TransactionTypeName,  \r\n                indentdetail.MMDetail.PlanDeliveryDate as PlanDeliveryDate, \r\n                indentdetail.MMDetail.Document.Date as OrderDate, \r\n                indentdetail.MMDetail.TransactionActualQuantity as TransactionActualQuantity, \r\n                indentdetail.Rate as Rate, indentdetail.Remarks as Remarks, \r\n                indentdetail.Priority as IndentDetailPriority,indentdetail.PlannedQuantity as PlannedQuantity, \r\n                indentdetail.Item.Name as ItemName, \r\n   \r\n                indent.WorkCenter.Id as WorkCenterId, \r\n                indent.WorkCenter.Code as WorkCenterCode, \r\n                indent.WorkCenter.Name as WorkCenterName, \r\n\r\n                indentmaterial.SlNo as SlNo,  \r\n                indentmaterial.SKU.Color.Name as ColorName,  \r\n                indentmaterial.SKU.Count.Name as CountName,  \r\n                indentmaterial.FinalQuantity as FinalQuantity, \r\n                indentmaterial.NetQuantity as NetQuantity, \r\n                indentmaterial.AdjustQuantity as AdjustQuantity, \r\n                indentmaterial.Ends as Ends, \r\n                indentmaterial.Process.Name as ProcessName, \r\n                fabric.TotalEnds as TotalEnds, \r\n                fabric.FinishedReed as FinishedReed, \r\n                fabric.FinishedPick as FinishedPick, \r\n                fabric.FinishedWidth as FinishedWidth, \r\n                fabric.ProcurementWastePerCentage as ProcurementWastePerCentage, \r\n                fabric.SelvedgeWastePerCentage as SelvedgeWastePerCentage, \r\n                fabric.DyeingWastePerCentage  as DyeingWastePerCentage, \r\n                fabric.WarpingSizingWastePerCentage as WarpingSizingWastePerCentage, \r\n                fabric.WeaverWastePercentage as WeaverWastePercentage, \r\n                fabric.IkatWastePercentage as IkatWastePercentage, \r\n                fabric.CountWastePercentage as CountWastePercentage, \r\n                fabric.SSWastePercentage as SSWastePercentage, \r\n                fabric.TwistWastePercentage as TwistWastePercentage, \r\n                fabric.WeaverCrimpPercentage as WeaverCrimpPercentage, \r\n                fabric.FringeWastePercentage as FringeWastePercentage \r\n            from \r\n                  Indent indent,IndentDetail indentdetail,  \r\n                  IndentMaterial indentmaterial,Fabric fabric \r\n            where  \r\n                  indentdetail.Indent.Id = indent.Id  \r\n                 and indentmaterial.IndentDetail.Id = indentdetail.Id  \r\n                 and indentdetail.Item.Id=fabric.Id \r\n                 and indent.BizTransactionType.BIZTransactionTypeClassId= -1499999997 \r\n";

                hql = ApplyCriteriaForIndentReport(hql, CriteriaDTO, LoginDTO);
                return igenericdal.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.IndentReportQueryDTO>(hql, LoginDTO, 0, 0);

            }
            catch (Exception objException)
            {
                throw objException;
            }
            finally
            {
                igenericdal = null;
            }
        }

        /// <summary>
        /// Dyer report over all indent classes, limited to material rows with TypeOfData 0. CASE
        /// expressions turn the numeric Nature, IndentType, Priority and IndentBeamType codes into
        /// labels. When a detail's ProcessGroup id is -1, the source number and date come from the
        /// linked source indent; otherwise they come from the process group. DesignName takes the
        /// source detail's item for one class, the detail's own item for four other classes, and
        /// 'NONE' for any other class.
        /// </summary>
        public List<TalraVia.DTO.Indent.IndentReportQueryDTO> GetDyerIndentReport(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL igenericdal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            try
            {
                string hql = "";

                // The Nature, IndentType, Priority and BeamType CASE expressions have no ELSE, so
                // a code outside the listed values yields a null label rather than text.
                hql = "Select  \r\n                indent.IndentDate as IndentDate ,indent.IndentNumber as IndentNumber,   \r\n                indent.ReferenceDate as ReferenceDate,indent.ReferenceNumber as ReferenceNumber,  \r\n                case indent.Nature when 0 then 'NONE' when 1 then 'INHOUSE'   \r\n                when 2 then 'JOBWORK' when 3 then 'JOBORDER' End as ProcessType,  \r\n                case when indentdetail.ProcessGroup.Id = -1 then 'Procurement' else 'Procurement Group' End as Indentfrom,  \r\n                case when indentdetail.ProcessGroup.Id = -1 then  indentdetail.IndentDetailDocument.Indent.IndentNumber  \r\n                else indentdetail.ProcessGroup.ProcessGroupNumber End as ProcurementNumber,  \r\n                case when indentdetail.ProcessGroup.Id = -1 then  indentdetail.IndentDetailDocument.Indent.IndentDate  \r\n                else indentdetail.ProcessGroup.ProcessGroupDate End as ProcurementDate,  \r\n                case indent.BizTransactionType.BIZTransactionTypeClassId when -1499999995 then  indentdetail.IndentDetailDocument.Item.Name     --DyeingIndent\r\n                when -1499999997 then  indentdetail.Item.Name                                                                                   --Yarn Procurement\r\n                when -1499999993 then  indentdetail.Item.Name                                                                                   --Warping Indent\r\n                when -1499999987 then  indentdetail.Item.Name                                                                                   --SizingIndent\r\n                when -1499999984 then  indentdetail.Item.Name                                                                                   --WeavingIndent\r\n                else 'NONE' End as DesignName,  \r\n                indent.PartyBranch.Name as PartyBranchName, \r\n                indent.WorkCenter.Name as WorkCenterName, \r\n                case indent.IndentType when 0 then 'REGULAR' when 1 then 'ADDITIONAL'   \r\n                when 2 then 'TEMPROVARY' when 3 then 'PARTIAL' End as Type,  \r\n                indent.Receivedby.Name as ReceivedByName, \r\n                indent.ChangeRemarks as ChangeRemarks, \r\n                indent.Nature as Nature,indent.IndentType as IndentType,  \r\n                indent.BizTransactionType.Name  as TransactionTypeName,  \r\n                indentdetail.Rate as Rate, indent.Remarks as Remarks, \r\n                indentdetail.Priority as IndentDetailPriority,indentdetail.PlannedQuantity as PlannedQuantity, \r\n                case indentdetail.Priority when 0 then 'NONE' when 1 then 'NORAML'   \r\n                when 2 then 'REDCARD' End as Priority,  \r\n                case when indentdetail.IndentBeamType = 0 then 'NONE' when indentdetail.IndentBeamType =1 then 'LOWER'   \r\n                when indentdetail.IndentBeamType = 2 then 'UPPER' when indentdetail.IndentBeamType = 3 then 'BOTH' End as BeamType,  \r\n            -- indentdetail.Item.Name as ItemName, \r\n                indentdetail.MachineType.Name as MachineTypeName, \r\n                indentdetail.Machine.Name as MachineName, \r\n                indentdetail.BeamLot.LotNumber as BeamLotNumber, \r\n                indentmaterial.Item.Name as ItemName, \r\n                indentmaterial.Process.Name as ProcessName, \r\n                indentmaterial.UOM.Name as UOMName, \r\n                indentmaterial.SlNo as SlNo,  \r\n                indentmaterial.SKU.Code as SKUCode,  \r\n                indentmaterial.SKU.Name as SKUName,  \r\n                indentmaterial.SKU.Color.Name as ColorName,  \r\n                indentmaterial.SKU.Count.Name as CountName,  \r\n                indentmaterial.FinalQuantity as FinalQuantity, \r\n                indentmaterial.NetQuantity as NetQuantity, \r\n                indentmaterial.AdjustQuantity as AdjustQuantity,  \r\n                indentmaterial.Ends as Ends,  \r\n                fabric.TotalEnds as TotalEnds, \r\n                fabric.FinishedReed as FinishedReed, \r\n                fabric.FinishedPick as FinishedPick, \r\n                fabric.FinishedWidth as FinishedWidth, \r\n                fabric.ProcurementWastePerCentage as ProcurementWastePerCentage, \r\n                fabric.SelvedgeWastePerCentage as SelvedgeWastePerCentage, \r\n                fabric.DyeingWastePerCentage  as DyeingWastePerCentage, \r\n                fabric.WarpingSizingWastePerCentage as WarpingSizingWastePerCentage, \r\n                fabric.WeaverWastePercentage as WeaverWastePercentage, \r\n                fabric.IkatWastePercentage as IkatWastePercentage, \r\n                fabric.CountWastePercentage as CountWastePercentage, \r\n                fabric.SSWastePercentage as SSWastePercentage, \r\n                fabric.TwistWastePercentage as TwistWastePercentage, \r\n                fabric.WeaverCrimpPercentage as WeaverCrimpPercentage, \r\n                fabric.FringeWastePercentage as FringeWastePercentage \r\n            from \r\n                Indent indent,IndentDetail indentdetail,  \r\n                IndentMaterial indentmaterial,Fabric fabric  \r\n            where  \r\n                indentdetail.Indent.Id = indent.Id  \r\n                and indentmaterial.IndentDetail.Id = indentdetail.Id  \r\n                and indentdetail.Item.Id = fabric.Id  \r\n                and indentmaterial.TypeOfData = 0 \r\n";

                // Both sets of criteria have to be appended while the query still ends in its
                // where clause, because the order by is added next.
                hql = ApplyCriteriaForIndentReport(hql, CriteriaDTO, LoginDTO);
                hql = ApplyCriteriaForIndentReport(hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Sorts by class id first and then by indent number, so rows of one transaction
                // class stay together.
                hql = hql + " Order By  indent.BizTransactionType.BIZTransactionTypeClassId, indent.IndentNumber ";
                return igenericdal.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.IndentReportQueryDTO>(hql, LoginDTO);
            }
            catch (Exception objException)
            {
                throw objException;
            }
            finally
            {
                igenericdal = null;
            }
        }

        /// <summary>
        /// Shared by both reports. FromNumber and ToNumber point at the same IndentNumber path, and
        /// the two period dates both point at IndentDate, so each pair filters a single column from
        /// both ends. Only the indent alias is referenced, which every report query defines.
        /// </summary>
        private string ApplyCriteriaForIndentReport(string Hql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL icommonfunction = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] fieldParameters ={
                                                  {"FromNumber","indent.IndentNumber"},{"ToNumber","indent.IndentNumber"},
                                                  {"PeriodFromDate","indent.IndentDate"},{"PeriodToDate","indent.IndentDate"}
                                              };
                    Hql = icommonfunction.ApplyCriteria(Hql, fieldParameters, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception objException)
            {
                throw objException;
            }
            finally
            {
                icommonfunction = null;
            }
        }
        #endregion

        #region Indent Resource

        /// <summary>
        /// Loads whole IndentResource entities for one indent detail, converts each one to a DTO,
        /// and adds three text fields for the plan duration, end time and start time. Commit runs
        /// only after the conversion loop, so every entity is converted before the DAL is
        /// committed. An empty result still commits and returns an empty list.
        /// </summary>
        public List<TalraVia.DTO.Indent.IndentResourceDTO> GetIndentResource(int IndentDetailId,LoginDTO LoginDTO)
        {
            // Starts as null and is created inside try, so that the catch can test it and call
            // Rollback only when construction has succeeded.
            IGenericLazyLoadingFrameDAL igenericdal = null;
            ICommonFunctionFrameDAL icommonfunction = new CommonFunctionFrameDAL();
            
            try
            {
                igenericdal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false); 
                string hql = " ";

                hql = "Select  \r\n                indentresource  \r\n                from  \r\n                IndentResource indentresource \r\n            where indentresource.IndentDetail.Id=:indentdetailid\r\n";
                string[] paraname = { "indentdetailid" };
                object[] paravalue = { IndentDetailId };
                // The detail id fills the :indentdetailid placeholder; this query has no other
                // parameters.
                hql = icommonfunction.ChangedByNamedParam(hql, paraname, paravalue);
                IList<IndentResource> objIndentResourceList = igenericdal.GetGenericCriteriaLoadQuery<IndentResource>(hql, LoginDTO, 0, 0);
                List<IndentResourceDTO> objIndentResourceDTOList = new List<IndentResourceDTO>();
                for (int i = 0; i < objIndentResourceList.Count; i++)
                {
                    IndentResourceDTO objIndentResourceDTO = new IndentResourceDTO();
                    // The converted DTO is where the stored minute values are read for the
                    // formatting below.
                    objIndentResourceDTO = icommonfunction.GenericConversionPocoToDTo<IndentResourceDTO>(objIndentResourceList[i]);
                    // Durations and times are stored as minutes. "hh\:mm" prints only the hours
                    // and minutes parts and drops whole days, so the duration takes its total
                    // hours: 95 minutes gives "01:35" and 1500 minutes "25:00".
                    TimeSpan planduration = TimeSpan.FromMinutes(objIndentResourceDTO.IndentResourcePlanDuration);
                    // TotalHours is truncated to an int and padded to at least two digits, so
                    // longer durations are not cut off: 6000 minutes gives "100:00". The minutes
                    // come from the TimeSpan's minutes part.
                    objIndentResourceDTO.IndentResourceCalPlanDuration = Convert.ToString(((int)planduration.TotalHours).ToString("00") + planduration.ToString(@"\:mm"));
                    TimeSpan planendtime = TimeSpan.FromMinutes(objIndentResourceDTO.IndentResourcePlanEndTime);
                    // "hh" is the hours part of the TimeSpan, not its total hours, so end and
                    // start times wrap after a day: 1500 minutes prints as "01:00" here, while the
                    // same value as a duration prints "25:00".
                    objIndentResourceDTO.IndentResourceCalPlanEndTime = Convert.ToString(planendtime.ToString(@"hh\:mm"));
                    TimeSpan planstarttime = TimeSpan.FromMinutes(objIndentResourceDTO.IndentResourcePlanStartTime);
                    objIndentResourceDTO.IndentResourceCalPlanStartTime = Convert.ToString(planstarttime.ToString(@"hh\:mm"));
                    objIndentResourceDTOList.Add(objIndentResourceDTO);
                }
                // Commit is reached only when every row has been converted; an exception in the
                // loop goes to the catch and rolls back instead.
                igenericdal.Commit();

                return objIndentResourceDTOList;
            }
            catch (Exception objException)
            {
                if (igenericdal != null)
                {
                    // Rolls back whatever the lazy-loading DAL opened before the exception is
                    // rethrown.
                    igenericdal.Rollback();
                }
                throw objException;
            }
            finally
            {
                igenericdal = null;
                icommonfunction = null;
            }
        }
        #endregion
    }
}
