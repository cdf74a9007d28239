/*
 * Builds the query text for production data: a delete script that removes one production with its
 * child rows, and lookups for processes, operations, resource types and assigned work-order
 * indents. Each lookup method writes a base query and passes it to its matching Apply method. That
 * method pairs criteria field names with query paths and hands them to the common ApplyCriteria
 * helper. Most lookups apply the caller's criteria first and then the login's UserCriteriaDTO, and
 * run the result through the generic NHibernate DAL. The class keeps no fields, so all state lives
 * in locals created per call.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.Process;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Project;
using Evrenia.CostingDAL.DTO.ResourceType;
using TalraVia.DTO.Indent;


namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        #region DeleteQuery
        /// <summary>
        /// Only builds and returns the SQL batch and does not run it. The caller executes it, and
        /// it removes every row tied to the production, from stoppages up to TPRODUCTIONDETAIL.
        /// </summary>
        public string DeleteProduction(int ProductionId)
        {
            try
            {
				 // The statements run deepest child first: stoppage, resource, operation, process,
				 // items, then detail. Each subquery reaches its rows through TPRODUCTIONDETAIL
				 // and the levels between, so a parent deleted too early would leave the later
				 // subqueries matching nothing.
				 string Delete="DELETE FROM TPRODUCTIONSTOPPAGE WHERE PRODUCTIONRESOURCEID IN(SELECT DISTINCT PRODUCTIONRESOURCEID FROM TPRODUCTIONRESOURCE WHERE PRODUCTIONOPERATIONID IN ( SELECT DISTINCT PRODUCTIONOPERATIONID FROM TPRODUCTIONOPERATION WHERE PRODUCTIONPROCESSID IN (SELECT DISTINCT PRODUCTIONPROCESSID FROM TPRODUCTIONPROCESS WHERE PRODUCTIONDETAILID IN (SELECT DISTINCT PRODUCTIONDETAILID FROM TPRODUCTIONDETAIL WHERE PRODUCTIONID='"+ProductionId.ToString()+"'))))";
				Delete=Delete+ "DELETE FROM TPRODUCTIONRESOURCE WHERE PRODUCTIONOPERATIONID IN(SELECT DISTINCT PRODUCTIONOPERATIONID FROM TPRODUCTIONOPERATION WHERE PRODUCTIONPROCESSID IN( SELECT DISTINCT PRODUCTIONPROCESSID FROM TPRODUCTIONPROCESS WHERE PRODUCTIONDETAILID IN(SELECT DISTINCT PRODUCTIONDETAILID FROM TPRODUCTIONDETAIL WHERE PRODUCTIONID='"+ProductionId.ToString()+"')))";
				Delete=Delete+ "DELETE FROM TPRODUCTIONOPERATION WHERE PRODUCTIONPROCESSID IN(SELECT DISTINCT PRODUCTIONPROCESSID FROM TPRODUCTIONPROCESS WHERE PRODUCTIONDETAILID IN (SELECT DISTINCT PRODUCTIONDETAILID FROM TPRODUCTIONDETAIL WHERE PRODUCTIONID ='"+ProductionId.ToString()+"')) ";
				Delete=Delete+ "DELETE FROM TPRODUCTIONPROCESS WHERE PRODUCTIONDETAILID IN(SELECT DISTINCT PRODUCTIONDETAILID FROM TPRODUCTIONDETAIL WHERE PRODUCTIONID='"+ProductionId.ToString()+"') ";
				Delete=Delete+ "DELETE FROM TPRODUCTIONITEMS WHERE PRODUCTIONDETAILID IN(SELECT DISTINCT PRODUCTIONDETAILID FROM TPRODUCTIONDETAIL WHERE PRODUCTIONID='"+ProductionId.ToString()+"') ";
				// Detail rows go last because all five earlier statements find their targets
				// through the PRODUCTIONDETAILID values these rows still hold.
				Delete=Delete+ "DELETE FROM TPRODUCTIONDETAIL WHERE PRODUCTIONID ="+ProductionId.ToString();
                return Delete;            
            }
            catch (System.Exception exp)
            {
                throw exp; 
            }          
        }
        #endregion

        #region ProcessPicklist Functinality
        /// <summary>
        /// Returns the processes used in routing versions, joined through RoutingVersion to Routing
        /// so that an Item filter can be applied on routing.Item.Id.
        /// </summary>
        public List<ProcessPicklistDTO> ProcessPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The DAL is created per call and only the local reference is cleared in finally.
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Hql="";
                // The where 1=1 lets each join line and each appended condition start with "and".
                Hql=@"Select 
               routingversiondetail.Process.Id as Id,
               routingversiondetail.Process.Code as Code,
               routingversiondetail.Process.Name as Name
             from RoutingVersionDetail routingversiondetail,RoutingVersion routingversion, Routing routing
             where 1=1
               and routingversion.Routing.Id = routing.Id  
               and routingversiondetail.RoutingVersion.Id = routingversion.Id 
";
                // The caller's criteria go first and the user-level criteria from the login
                // second, so both sets of conditions narrow the same query. LoginDTO must be
                // non-null here because its UserCriteriaDTO is read.
                Hql = ApplyProcess(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyProcess(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Duplicate rows can come back, because one process may appear in many routing
                // version details. Reducing the result to distinct fields is left to this DAL
                // call.
                return IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ProcessPicklistDTO>(Hql, LoginDTO);
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
            finally
            {
                IGenericFrameDAL = null;
            }                 
        }
        #endregion
        #region Apply ProcessPicklist Criteria
        /// <summary>
        /// Returns Hql unchanged when CriteriaDTO is null. This is what lets the picklist pass a
        /// login that has no user criteria.
        /// </summary>
        public string ApplyProcess(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name (left) with the query path it filters
                    // (right). A name not listed here has no path in this query to map to.
                    string[,] SectionOperatorFieldList = new string[,] { 
                        {"Item","routing.Item.Id"},
{"Process","routingversiondetail.Process.Id"},
{"VersionId","routingversion.Id"},
{"Version","routingversion.Version"},
                    };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, SectionOperatorFieldList, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion
        #region DistinctProcessPicklist Functinality
        /// <summary>
        /// Unlike the routing-based picklist, this one reads physical tables (TINDENT, MPROCESS)
        /// and lists only processes that some indent references. DISTINCT in the query itself
        /// removes the repeats caused by many indents sharing a process.
        /// </summary>
        public List<ProcessPicklistDTO> DistinctProcessPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Hql="";
                Hql=@"select 
            distinct process.PROCESSID as Id,
            process.PROCESSCODE as Code,
            process.PROCESSNAME as Name
            from TINDENT indent,
            MPROCESS process where indent.PROCESSID=process.PROCESSID
";
                // Only the caller's criteria are applied here. The login's UserCriteriaDTO is not
                // added to this query.
                Hql = ApplyDistinctProcess(Hql, CriteriaDTO, LoginDTO);
                // The query is passed to ExceuteSelectQuery rather than the distinct-fields call,
                // matching its table and column names instead of entity paths.
                return IGenericFrameDAL.ExceuteSelectQuery<ProcessPicklistDTO>(Hql, LoginDTO);
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
            finally
            {
                IGenericFrameDAL = null;
            }                 
        }
        #endregion
        #region Apply DistinctProcessPicklist Criteria
        public string ApplyDistinctProcess(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Only a Name filter is supported, mapped to the physical column
                    // process.PROCESSNAME.
                    string[,] SectionOperatorFieldList = new string[,] { 
                        {"Name","process.PROCESSNAME"},
                    };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, SectionOperatorFieldList, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion
        #region OperationPicklist Functinality
        /// <summary>
        /// Lists operations through RoutingOperation, RoutingVersionDetail, RoutingVersion and
        /// Routing. That join chain lets callers filter by item or by a specific routing detail.
        /// </summary>
        public List<OperationPicklistDTO> OperationPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Hql="";
                Hql=@"Select 
               routingoperation.Operation.Id as Id,
               routingoperation.Operation.Code as Code,
               routingoperation.Operation.Name as Name
             from RoutingOperation routingoperation, RoutingVersionDetail routingversiondetail,RoutingVersion routingversion, Routing routing
             where 1=1
               and routingversion.Routing.Id = routing.Id  
               and routingversiondetail.RoutingVersion.Id = routingversion.Id  
               and routingoperation.RoutingDetail.Id = routingversiondetail.Id
";
                Hql = ApplyOperation(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyOperation(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                return IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<OperationPicklistDTO>(Hql, LoginDTO);
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
            finally
            {
                IGenericFrameDAL = null;
            }                 
        }
        #endregion
        #region Apply OperationPicklist Criteria
        public string ApplyOperation(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // RoutingDetail filters on routingoperation.RoutingDetail.Id, which the base
                    // query joins to routingversiondetail.Id.
                    string[,] SectionOperatorFieldList = new string[,] { 
                        {"Item","routing.Item.Id"},
{"RoutingDetail","routingoperation.RoutingDetail.Id"},
                    };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, SectionOperatorFieldList, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion
        #region ResourceTypePicklist Functinality
        /// <summary>
        /// Lists the resource types that appear in bills of resource. The result can be narrowed to
        /// one item through bor.Item.Id.
        /// </summary>
        public List<ResourceTypePicklistDTO> ResourceTypePicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Hql="";
                Hql=@"Select 
              bor.ResourceType.Id as Id,
              bor.ResourceType.Code as Code,
              bor.ResourceType.Name as Name
            from BillOfResource bor
            where 1=1
";
                Hql = ApplyResourceType(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyResourceType(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                return IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ResourceTypePicklistDTO>(Hql, LoginDTO);
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
            finally
            {
                IGenericFrameDAL = null;
            }                 
        }
        #endregion
        #region Apply ResourceTypePicklist Criteria
        public string ApplyResourceType(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] SectionOperatorFieldList = new string[,] { 
                        {"Item","bor.Item.Id"},
                    };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, SectionOperatorFieldList, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion
        #region WorkOrderResourceAssigned Functinality
        /// <summary>
        /// Lists indent details of active indents (Status = 1) in the login's work organisation
        /// unit, together with their item, SKU, nesting plan, process, work centre, incharge and
        /// source document. These are joined as inner joins, so a detail lacking any of them, or
        /// having no IndentResource row, is left out.
        /// </summary>
        public List<WorkOrderResourceAssignedDTO> WorkOrderResourceAssigned(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Only ICommonFunctionFrameDAL is cleared in finally. Both helpers are local to this
            // call.
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Hql="";
                // The distinct collapses repeated rows, because IndentResource is joined but none
                // of its fields are selected, so a detail with three resources would otherwise
                // appear three times.
                Hql=@"Select distinct
               indent.Id as IndentId,
               indent.IndentNumber as IndentNumber,
               indent.ReferenceDate as ReferenceDate,
               indent.ReferenceNumber as ReferenceNumber,
               indent.IndentDate as IndentDate,
               indent.Nature as Nature,
               indent.Process.Id as ProcessId,
               process.Code as ProcessCode,
               process.Name as ProcessName,
               indent.WorkCenter.Id as WorkCenterId,
               workcenter.Code as WorkCenterCode,
               workcenter.Name as WorkCenterName,
               indent.Receivedby.Id as InchargeId,
               incharge.Code as InchargeCode,
               incharge.Name as InchargeName,
               indentdetail.Id as IndentDetailId,
               indentdetail.PlannedQuantity as PlannedQuantity,
               indentdetail.Item.Id as ItemId,
               item.Code as ItemCode,
               item.Name as ItemName,
               indentdetail.ReleaseDate as ReleaseDate,
               indentdetail.ReleaseStatus as ReleaseStatus,
               indentdetail.NestingPlan.Id as NestingPlanId,
               nestingplan.Code as NestingPlanCode,
               indentdetail.SKU.Id as SKUId,
               sku.Code as SKUCode,
               sku.Name as SKUName,
               mmdetail.Id as DocumentDetailId,
               mmhead.Number as DocumentNumber

             from Indent indent, IndentDetail indentdetail,IndentResource indentresource, Employee incharge,Item item,Process process,WorkCenter workcenter, NestingPlan nestingplan, SKU sku, MMDetail mmdetail, MMHead mmhead

             where 1=1
               and indentdetail.Indent.Id = indent.Id  
               and indentresource.IndentDetail.Id = indentdetail.Id  
               and indent.Receivedby.Id = incharge.Id  
               and indentdetail.Item.Id = item.Id  
               and indentdetail.SKU.Id = sku.Id  
               and indentdetail.NestingPlan.Id = nestingplan.Id  
               and indentdetail.MMDetail.Id = mmdetail.Id  
               and mmdetail.Document.Id = mmhead.Id  
               and indent.Process.Id = process.Id  
               and indent.Status = 1  
               and indent.OU.Id = :ouid  
               and indent.WorkCenter.Id = workcenter.Id
";
                // Structured filters such as IndentId, Nature or Process are applied before the
                // free-text group below. The group is then appended after them as one bracketed
                // condition.
                Hql = ApplyAssigned(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyAssigned(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                #region Search Conditions
                // Each holds one free-text search value. AddOr becomes "and (" as soon as any
                // value is non-empty, and that opens the OR group.
                string IndentNumber="";
                string DocumentNumber="";
                string ItemCode="";
                string ItemName="";
                string SkuName="";
                string ProcessName="";
                string NestingPlanCode="";
                string ReferenceNumber="";
                string AddOr="";
                // Every section and attribute is scanned, and field names are compared in lower
                // case. If the same name appears twice, the later value overwrites the earlier
                // one.
                if(CriteriaDTO!=null)
                {
                    for(int CriteriaCount=0;CriteriaCount<CriteriaDTO.SectionCriteriaList.Count;CriteriaCount++)
                    {
                        for(int AttributeCount=0;AttributeCount<CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList.Count;AttributeCount++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldName.ToLower() == "number")
                            { IndentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldValue); if (IndentNumber != "") { AddOr = "and ("; } }
                            if (CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldName.ToLower() == "documentnumber")
                            { DocumentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldValue); if (DocumentNumber != "") { AddOr = "and ("; } }
                            if (CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldName.ToLower() == "itemcode")
                            { ItemCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldValue); if (ItemCode != "") { AddOr = "and ("; } }
                            if (CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldName.ToLower() == "itemname")
                            { ItemName = Convert.ToString(CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldValue); if (ItemName != "") { AddOr = "and ("; } }
                            if (CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldName.ToLower() == "skuname")
                            { SkuName = Convert.ToString(CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldValue); if (SkuName != "") { AddOr = "and ("; } }
                            if (CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldName.ToLower() == "processname")
                            { ProcessName = Convert.ToString(CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldValue); if (ProcessName != "") { AddOr = "and ("; } }
                            if (CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldName.ToLower() == "nestingplancode")
                            { NestingPlanCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldValue); if (NestingPlanCode != "") { AddOr = "and ("; } }
                            if (CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldName.ToLower() == "referencenumber")
                            { ReferenceNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[CriteriaCount].AttributesCriteriaList[AttributeCount].FieldValue); if (ReferenceNumber != "") { AddOr = "and ("; } }
                        }
                    }
                }
                // AddOr is appended even when empty. In that case nothing is added, and the group
                // below is also skipped.
                Hql = Hql + AddOr;
                // Every present value adds " :operation <path> like ('%value%')". This makes each
                // term a contains-match, and the placeholder is later turned into "or".
                string ConditionString = "";
                if (IndentNumber != "")
                {
                    // EscapeLiteral doubles single quotes so the value stays inside the quoted
                    // literal. For example, O'Neil becomes O''Neil.
                    ConditionString = ConditionString + " :operation indent.IndentNumber like ('%" + EscapeLiteral(IndentNumber) + "%') ";
                }
                if (DocumentNumber != "")
                {
                    ConditionString = ConditionString + " :operation mmhead.Number like ('%" + EscapeLiteral(DocumentNumber) + "%') ";
                }
                if (ItemCode != "")
                {
                    ConditionString = ConditionString + " :operation item.Code like ('%" + EscapeLiteral(ItemCode) + "%') ";
                }
                if (ItemName != "")
                {
                    ConditionString = ConditionString + " :operation item.Name like ('%" + EscapeLiteral(ItemName) + "%') ";
                }
                if (SkuName != "")
                {
                    ConditionString = ConditionString + " :operation sku.Name like ('%" + EscapeLiteral(SkuName) + "%') ";
                }
                if (ProcessName != "")
                {
                    ConditionString = ConditionString + " :operation process.Name like ('%" + EscapeLiteral(ProcessName) + "%')";
                }
                if (NestingPlanCode != "")
                {
                    ConditionString = ConditionString + " :operation nestingplan.Code like ('%" + EscapeLiteral(NestingPlanCode) + "%')";
                }
                if (ReferenceNumber != "")
                {
                    ConditionString = ConditionString + " :operation indent.ReferenceNumber like ('%" + EscapeLiteral(ReferenceNumber) + "%')";
                }
                if (AddOr != "")
                {
                    // The first 11 characters are the leading " :operation" of the first term, and
                    // dropping them removes its connector. For example, with IndentNumber A1 and
                    // ItemCode X, the string becomes " indent.IndentNumber like ('%A1%')
                    // :operation item.Code like ('%X%') ".
                    ConditionString = ConditionString.Substring(11, (ConditionString.Length - 11));
                    // The remaining placeholders become "or". The example then reads
                    // "indent.IndentNumber like ('%A1%')  or item.Code like ('%X%')", so a row
                    // matching any one search value passes.
                    ConditionString = ConditionString.Replace(":operation", "or");
                    // The closing bracket pairs with the "and (" appended earlier. This keeps the
                    // OR terms from mixing with the and-joined conditions before them.
                    Hql = Hql + ConditionString + ")";
                }
                #endregion
                // Replaces the :ouid placeholder in the base query with the login's WorkOUId,
                // which limits results to that organisation unit.
                string[] ChangedByNamedParam=new string[] { "ouid" };
                object[] ChangedByNamedParamValue=new object[] { LoginDTO.WorkOUId };
                Hql=ICommonFunctionFrameDAL.ChangedByNamedParam(Hql,ChangedByNamedParam,ChangedByNamedParamValue);
                // ORDER BY is appended last, after every where condition, because any text added
                // after it would fall outside the where clause.
                Hql+=@" ORDER BY 
";
Hql+=@"indent.Id
";
                return IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<WorkOrderResourceAssignedDTO>(Hql, LoginDTO);
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }                 
        }

        /// <summary>
        /// Returns null unchanged. Otherwise it replaces each single quote with two.
        /// </summary>
        private static string EscapeLiteral(string Value)
        {
            return Value == null ? Value : Value.Replace("'", "''");
        }
        #endregion
        #region Apply WorkOrderResourceAssigned Criteria
        /// <summary>
        /// The field names are matched as given, including ReleseStatus, so callers must use that
        /// exact spelling to filter on indentdetail.ReleaseStatus.
        /// </summary>
        public string ApplyAssigned(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Incharge maps to indent.Receivedby.Id, the same path the base query joins to
                    // the incharge employee.
                    string[,] SectionOperatorFieldList = new string[,] { 
                        {"IndentId","indent.Id"},
{"IndentDetail","indentdetail.Id"},
{"Nature","indent.Nature"},
{"ReleseStatus","indentdetail.ReleaseStatus"},
{"Incharge","indent.Receivedby.Id"},
{"Process","indent.Process.Id"},
                    };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, SectionOperatorFieldList, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion
    }
}
