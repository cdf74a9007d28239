/*
 * Handles deleting an indent, reading one indent with extra computed data, and producing
 * picklists, lookup lists and reports for indents as JSON strings or DTO lists. Most list methods
 * pass the call to IndentDAL and serialize its result, while Delete and Get do the work themselves
 * through a lazy-loading NHibernate DAL built from the LoginDTO. Delete checks rights, back-dating
 * and existing allotments, then removes the indent, its allocations and its resource rows, and
 * commits them together. Get loads the indent and adds routing data, item category, pending
 * quantity, where-used cases, resources and the minimum amendment quantity. Each method creates
 * its own helpers, rethrows any exception, and clears its locals in finally.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using System.ServiceModel;
using System.Security.Cryptography;
using TalraVia.Poco;
using TalraVia.DTO;
using TalraVia.DTO.Indent;
using TalraVia.DTO.WorkCenter;
using TalraVia.CustomCode;
using Evrenia.FrameworkDAL.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.GenericBusinessLayer;
using Evrenia.FrameworkBLL.Authorization;
using Evrenia.AdminBLL.BIZTransactionType;
using TalraVia.CustomCode.Indent;
using TalraVia.CustomCode.Allocation;
using TalraVia.Query.MM;
using TalraVia.Constant;
using Omu.ValueInjecter;

namespace Evrenia.MMBLL.Indent
{
    using Allocation = TalraVia.Poco.Allocation;
    using Indent = TalraVia.Poco.Indent;

    public partial class IndentBLL : IIndentBLL
    {
        /// <summary>
        /// this method is used for Deleting the Indent details
        /// </summary>
        /// <param name="IndentId">Indent Id </param>
        /// <param name="LoginDTO"> LoginDTO</param>
        /// <returns> true or false </returns>
        public Boolean Delete(int IndentId, LoginDTO LoginDTO)
        {
            // Helpers are created anew on every call, so no state is carried between calls or
            // shared with the other methods here.
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            // Left null until it is built inside the try, so the catch block can tell whether a
            // session exists before it calls Rollback.
            IGenericLazyLoadingFrameDAL genericLazyLoadingDAL = null;
            IGenericBusinessBLL genericBusinessBLL = new GenericBusinessBLL();
            IAuthorizationFrameBLL authorizationFrameBLL = new AuthorizationFrameBLL();
            IBIZTransactionTypeBLL bizTransactionTypeBLL = new BIZTransactionTypeBLL();
            IFillFrameDLLEventLogDTO eventLogDLL = new FillFrameDLLEventLogDTO();
            IAllocationDAL allocationDAL = new AllocationDAL();
            try
            {
                // All reads, deletes and raw SQL below go through this one instance, so the Commit
                // at the end and the Rollback in catch cover all of that work.
                genericLazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The indent comes back as a JSON string and is deserialized below, which gives
                // the transaction type, the type class and the indent date needed by the checks
                // that follow.
                string result = genericBusinessBLL.GetGenericId("INDENT", IndentId, LoginDTO);
                IndentDTO indentDTO = new IndentDTO();
                indentDTO = commonFunctionDAL.JsonDeserializerString<IndentDTO>(result);
                // Check User Authorization
                TimeSpan SERVER_TIME = new TimeSpan(0, LoginDTO.DatabaseOffset, 0);
                // The rights check runs before anything is changed, so an exception from it leaves
                // the indent untouched and only triggers the rollback.
                authorizationFrameBLL.CheckUserRights(WebServiceConstant.MMS_INDENT_DELETE, indentDTO.BizTransactionTypeBIZTransactionTypeClassId, indentDTO.IndentIndentDate, FrameworkEnumDTO.OperationType.DELETE, LoginDTO);
                // The indent date is shifted by LoginDTO.DatabaseOffset minutes before the
                // back-date check; for example, an offset of 330 gives a TimeSpan of 5:30:00 added
                // to the date.
                bizTransactionTypeBLL.CheckBackDateSettings((indentDTO.IndentIndentDate + SERVER_TIME), indentDTO.BizTransactionTypeId, FrameworkEnumDTO.OperationType.DELETE, LoginDTO);
                //Check For Indent Used in production Plan
                if (indentDTO != null)
                {
                    // The inner select finds this indent's Type = 1 allocations, and the outer
                    // select returns every allocation whose AllotedAllocation points at one of
                    // them.
                    string jointCondition = "";
                    jointCondition = @" Select  
            allocation  
            from   
                Allocation allocation
            where  
            1=1  
            and allocation.AllotedAllocation.Id in  
            (  
            Select  
                allocation.Id  
            from   
                Allocation allocation
            where  
                1=1  
                and allocation.Type = 1 
                    and allocation.BizTransactionType.Id=:biztransactiontypeid 
                    and allocation.ObjectHeaderType.Id=:objectheadertypeid  
                    and allocation.ObjectHeaderId=:objectheaderid  
             )  
";
                    // The names must stay in the same order as the values on the next line,
                    // because ChangedByNamedParam pairs them by position.
                    string[] conditionparam = { "biztransactiontypeid", "objectheadertypeid", "objectheaderid" };
                    // The fixed header type value is the same one passed to
                    // DeleteAllocationDetails further down, so the check and the delete target the
                    // same allocation rows.
                    object[] objectvalue = { indentDTO.BizTransactionTypeId, -1899997569, IndentId };
                    // The values are written into the query text here, which produces a finished
                    // HQL string with no bound parameters left.
                    jointCondition = commonFunctionDAL.ChangedByNamedParam(jointCondition, conditionparam, objectvalue);
                    IList<Allocation> allocationlist = genericLazyLoadingDAL.GetGenericCriteriaLoadQuery<Allocation>(jointCondition, LoginDTO);
                    // One matching row is enough to block the delete, and the throw happens before
                    // any data is changed.
                    if (allocationlist.Count > 0)
                    {
                        throw new Exception("This Indent is Already Used..");
                    }
                }

                //FillEvent Log
                EventLogDTO eventLogDTO = eventLogDLL.FillEventLog("Delete Indent", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1799999549, -1, -1, IndentId, -1, -1, LoginDTO);

                //Delete Indent      
                
                genericLazyLoadingDAL.Delete<Indent>(IndentId, LoginDTO, eventLogDTO);
                // Delete Allocation query
                string allocationquery = allocationDAL.DeleteAllocationDetails(indentDTO.BizTransactionTypeId, -1899997569, IndentId);
                // Resource rows are looked up only for the first detail row, keyed on its
                // IndentDetailId; an empty detail array makes this index throw, and the catch then
                // rolls back.
                IList<IndentResource> indentresourcelist = genericLazyLoadingDAL.GetCondition<IndentResource>("IndentDetail.Id", indentDTO.IndentDetailArray[0].IndentDetailId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.EQUALTO, LoginDTO);
                if (indentresourcelist.Count != 0)
                {
                    // The resource delete uses the detail id from the first resource found and is
                    // appended to the allocation delete text so that both run in a single call.
                    allocationquery = allocationquery + "DELETE FROM TINDENTRESOURCE WHERE INDENTDETAILID IN (" + indentresourcelist[0].IndentDetail.Id.ToString() + ")";
                }
                // The combined statement runs in the same session as the header delete, so the
                // following Commit makes all three deletions permanent together.
                genericLazyLoadingDAL.ExceuteUpdateQuery(allocationquery, LoginDTO);
                genericLazyLoadingDAL.Commit();
                // The method returns true only at this point; every failure ends in the rethrow,
                // so callers see an exception and never false.
                return true;
            }
            catch (Exception ex)
            {
                // The null check covers a failure in the DAL constructor, when there is no session
                // to roll back.
                if (genericLazyLoadingDAL != null)
                {
                    genericLazyLoadingDAL.Rollback();
                }
                // Rethrows after the rollback so the caller gets the original exception.
                throw ex;
            }
            finally
            {
                // Setting the locals to null does not close or dispose anything; it only drops the
                // references.
                commonFunctionDAL = null;
                genericLazyLoadingDAL = null;
                genericBusinessBLL = null;
                authorizationFrameBLL = null;
                bizTransactionTypeBLL = null;
                eventLogDLL = null;
                allocationDAL = null;
            }
        }
        /// <summary>
        /// This method get the Indent Details(Indent Id, Indent Date ,Indent Number,Referance Number,Referance Date,Combine Indent)
        /// </summary>
        /// <param name="FirstNumber"> FirstResult in list</param>
        /// <param name="MaxResult">MaxResult in list</param>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <param name="IsCount"> IsCount</param> 
        /// <returns>returns the Json String of Indent List </returns>
        public string GetSelectListIndent(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean IsCount = false)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            // Uses the plain generic DAL, not the lazy-loading one, so this read has no Commit or
            // Rollback.
            IGenericFrameDAL genericDAL = new GenericNhibernateFrameDAL();
            IList<IndentPicklistDTO> indentPicklistDTO = null;
            try
            {
                string json = "";
                // When IsCount is true no query runs at all and the method returns the string "0".
                if (!IsCount)
                {
                    List<Indent> indentList = new List<Indent>();
                    // Only the six listed fields are loaded, paged by FirstNumber and MaxResult
                    // and filtered by CriteriaDTO.
                    indentList = genericDAL.GetGenericCriteriaLoadFields<Indent>("Id,IndentDate,IndentNumber,ReferenceNumber,ReferenceDate,CombineIndent", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);
                    // The conversion keeps list order, which the loop below depends on to match
                    // each DTO with its entity by index.
                    indentPicklistDTO = commonFunctionDAL.GenericConversionPocoListToPicklist<IndentPicklistDTO>(indentList);
                    for (int i = 0; i < indentPicklistDTO.Count; i++)
                    {
                        // Copies the combine indent's id from the loaded entity onto the DTO at
                        // the same position.
                        indentPicklistDTO[i].CombineIndentId = indentList[i].CombineIndent.Id;
                    }
                    json = commonFunctionDAL.SerializeJson<IList<IndentPicklistDTO>>(indentPicklistDTO);
                }
                else
                {
                    // Always "0", whatever the criteria are.
                    json = 0.ToString();
                }
                return json;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                genericDAL = null;
                indentPicklistDTO = null;
            }

        }
        /// <summary>
        /// This method get the Total Procured
        /// </summary>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns> returns the Json String of IndentDetailDTO List</returns>
        public string GetTotalProcured(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Declares 
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            // A new IndentDAL is built per call; the query and its filtering happen there, and
            // this method only serializes the result.
            IIndentDAL indentDAL = new IndentDAL();
            try
            {
                string json = "";
                // The criteria are passed through unchanged, so any filtering is done by
                // IndentDAL.GetTotalProcured.
                List<IndentDetailDTO> indentDTOList = indentDAL.GetTotalProcured(CriteriaDTO, LoginDTO);
                // The list is serialized as a List of IndentDetailDTO, which decides the JSON
                // shape callers receive.
                json = commonFunctionDAL.SerializeJson<List<IndentDetailDTO>>(indentDTOList);
                return json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                indentDAL = null;
            }
        }
        /// <summary>
        /// This method returns the Json List for Fabric Selection
        /// </summary>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>returns the Json string of Fabric List</returns>
        public string GetSelectListForFabric(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Declares 
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            // The fabric picklist type comes from the Fabric DTO namespace, not the Indent one.
            IIndentDAL indentDAL = new IndentDAL();
            try
            {
                // The DAL returns fabric picklist rows filtered by CriteriaDTO.
                List<TalraVia.DTO.Fabric.FabricPicklistDTO> fabricDTOList = indentDAL.GetSelectListForFabric(CriteriaDTO, LoginDTO);
                return commonFunctionDAL.SerializeJson<List<TalraVia.DTO.Fabric.FabricPicklistDTO>>(fabricDTOList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                indentDAL = null;
            }
        }
        /// <summary>
        /// This method returns the Json List for Process Group
        /// </summary>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>returns the Json string of Process Group List</returns>
        public string GetIndentForProcessGroup(LoginDTO LoginDTO)
        {
            // Declares 
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            // This list takes only the login, so no caller filter is applied here.
            IIndentDAL indentDAL = new IndentDAL();
            try
            {
                // The process-group rows come back as IndentMaterialDTO items.
                List<IndentMaterialDTO> indentDTOList = indentDAL.GetIndentForProcessGroup(LoginDTO);
                return commonFunctionDAL.SerializeJson<List<IndentMaterialDTO>>(indentDTOList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                indentDAL = null;
            }
        }
        /// <summary>
        /// This method returns the Json List for IndentSelectionProcurement
        /// </summary>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>returns the Json string of Indent List</returns>
        public string GetSelectListForProcurement(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Declares 
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IIndentDAL indentDAL = new IndentDAL();
            try
            {
                // The DAL does the filtering, and the picklist DTOs are serialized as returned.
                List<IndentPicklistDTO> indentDTOList = indentDAL.GetSelectListForProcurement(CriteriaDTO, LoginDTO);
                return commonFunctionDAL.SerializeJson<List<IndentPicklistDTO>>(indentDTOList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                indentDAL = null;
            }
        }
        /// <summary>
        /// This method returns the Json List for IndentSelectionDyeIndent
        /// </summary>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>returns the Json string of Indent List</returns>
        public string GetProcessGroupForDyeIndent(int ProcessGroupId, LoginDTO LoginDTO)
        {
            // Declares 
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IIndentDAL indentDAL = new IndentDAL();
            try
            {
                // ProcessGroupId is passed straight to the DAL, which selects rows for that group.
                List<IndentMaterialDTO> indentDTOList = indentDAL.GetProcessGroupForDyeIndent(ProcessGroupId, LoginDTO);
                return commonFunctionDAL.SerializeJson<List<IndentMaterialDTO>>(indentDTOList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                indentDAL = null;
            }
        }
        /// <summary>
        /// This method returns the Json List for Get Indent In House For Process Group
        /// </summary>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>returns the Json string of Indent List</returns>
        public string GetIndentInHouseForProcessGroup(LoginDTO LoginDTO)
        {
            // Declares 
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IIndentDAL indentDAL = new IndentDAL();
            try
            {
                // Returns IndentDetailDTO rows, unlike the material-based lists above, so the JSON
                // shape is different.
                List<IndentDetailDTO> indentDTOList = indentDAL.GetIndentInHouseForProcessGroup(LoginDTO);
                return commonFunctionDAL.SerializeJson<List<IndentDetailDTO>>(indentDTOList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                indentDAL = null;
            }
        }
        /// <summary>
        /// This method returns the Json List for Get Indent For Work Plan
        /// </summary>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>returns the Json string of Indent List</returns>
        public string GetProcurementForWorkPlan(int IndentId, LoginDTO LoginDTO)
        {
            // Declares 
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IIndentDAL indentDAL = new IndentDAL();
            try
            {
                // IndentId is passed straight to the DAL, which returns the material rows for that
                // indent.
                List<IndentMaterialDTO> indentDTOList = indentDAL.GetProcurementForWorkPlan(IndentId, LoginDTO);
                return commonFunctionDAL.SerializeJson<List<IndentMaterialDTO>>(indentDTOList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                indentDAL = null;
            }
        }
        /// <summary>
        /// This method get the Indent(Indent Date ,Indent Number,Referance Number,Referance Date,Combine Indent etc)
        /// </summary>
        /// <param name="IndentId">Indent Id</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>returns the Json String of IndentDTO </returns>
        public String Get(int IndentId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            // Kept null until built inside try, so catch rolls back only when a session was
            // actually opened.
            IGenericLazyLoadingFrameDAL genericLazyLoadingDAL = null;
            IAuthorizationFrameBLL authorizationFrameBLL = new AuthorizationFrameBLL();
            IIndentDAL indentDAL = new IndentDAL();
            string result = "";
            try
            {

                IndentDTO indentDTO = new IndentDTO();
                genericLazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Loads the indent entity, whose navigation properties are read later for the
                // pending and type-class checks.
                Indent indent = genericLazyLoadingDAL.Get<Indent>(IndentId, LoginDTO);
                // The DTO keeps the entity's detail order, so IndentDetailArray[0] here and
                // indent.IndentDetailArray[0] below refer to the same detail.
                indentDTO = commonFunctionDAL.GenericConversionPocoToDTo<IndentDTO>(indent);

                // One routing version detail is loaded for each detail row, and its parameter set,
                // batch type, pack flag, net weight and lot type are copied onto that row.
                for (int i = 0; i < indentDTO.IndentDetailArray.Count; i++)
                {
                    RoutingVersionDetail routingVersion = genericLazyLoadingDAL.Get<RoutingVersionDetail>(indentDTO.IndentDetailArray[i].RoutingDetailId, LoginDTO);
                    indentDTO.IndentDetailArray[i].RoutingDetailParameterSetId = routingVersion.ParameterSet.Id;
                    indentDTO.IndentDetailArray[i].RoutingDetailBatchType = routingVersion.BatchType;
                    indentDTO.IndentDetailArray[i].RoutingDetailPackdetailsRequired = routingVersion.PackDetailsRequired;
                    indentDTO.IndentDetailArray[i].SKUNetWeight = routingVersion.NetWeight;
                    indentDTO.IndentDetailArray[i].RoutingDetailLotTypeId = routingVersion.LotType.Id;

                    // to get the Item Code Define
                    result = "select b.CODEDEFINEID as ItemCodeDefineId,b.CATEGORYCODE as ItemCodeDefineCode,b.CATEGORYNAME as ItemCodeDefineName from MITEM a, MCODEDEFINE b where a.CODECATEGORYID=b.CODEDEFINEID and a.ITEMID=:itemid";
                    // The item id is written in as plain digits; for item 42 the condition becomes
                    // a.ITEMID=42.
                    result = result.Replace(":itemid", indentDTO.IndentDetailArray[i].ItemId.ToString());
                    IList<IndentDetailDTO> tempIndentDetailArray = genericLazyLoadingDAL.ExceuteSelectQuery<IndentDetailDTO>(result, LoginDTO);
                    // When no row matches, the three ItemCodeDefine fields keep whatever the
                    // conversion gave them.
                    if (tempIndentDetailArray.Count > 0)
                    {
                        indentDTO.IndentDetailArray[i].ItemCodeDefineId = tempIndentDetailArray[0].ItemCodeDefineId;
                        indentDTO.IndentDetailArray[i].ItemCodeDefineCode = tempIndentDetailArray[0].ItemCodeDefineCode;
                        indentDTO.IndentDetailArray[i].ItemCodeDefineName = tempIndentDetailArray[0].ItemCodeDefineName;
                    }
                }

                // Check User Authorization                               
                authorizationFrameBLL.CheckUserRights(WebServiceConstant.MMS_INDENT_GET, indentDTO.BizTransactionTypeBIZTransactionTypeClassId, indentDTO.IndentIndentDate, FrameworkEnumDTO.OperationType.READ, LoginDTO);

                #region Pending Indetn 
                // Pending is computed only for these two type classes; for any other class,
                // Pending keeps its converted value.
                if (indent.BizTransactionType.BIZTransactionTypeClassId == -1399999916 || indent.BizTransactionType.BIZTransactionTypeClassId == -1399999908)
                {
                    // Only the first detail row is checked for production records.
                    IList<ProductionDetail> productionListCount = genericLazyLoadingDAL.GetCondition<ProductionDetail>("IndentDetail.Id", indent.IndentDetailArray[0].Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.EQUALTO, LoginDTO);
                    // When there is no production for that detail, the branch at the end sets
                    // Pending to the full planned quantity.
                    if (productionListCount.Count != 0)
                    {
                        // For nature type 3, Pending is the planned quantity minus the sum of good
                        // quantity across that detail's production items.
                        if (indent.IndentNatureType == 3)
                        {
                            string query5 = @"select ( c.PLANNEDQUANTITY -sum(a.GOODQUANTITY) ) as Pending  
            from TPRODUCTIONITEMS a, 
                TPRODUCTIONDETAIL b, 
                TINDENTDETAIL c 
            where  
                a.PRODUCTIONDETAILID=b.PRODUCTIONDETAILID 
                and b.INDENTDETAILID=c.INDENTDETAILID 
                and c.INDENTDETAILID =:indentdetail  
                group by c.PLANNEDQUANTITY  
";
                            string[] param5 = { "indentdetail" };
                            object[] value5 = { indent.IndentDetailArray[0].Id };
                            query5 = commonFunctionDAL.ChangedByNamedParam(query5, param5, value5);
                            // TotalCountSql returns an int, so a fractional pending value is cut
                            // to a whole number.
                            int sqlQueryResult51 = genericLazyLoadingDAL.TotalCountSql(query5, LoginDTO, true);
                            indentDTO.Pending = sqlQueryResult51;
                        }
                        else
                        {
                            // A nesting plan id of -1 makes Pending come from the posted indent
                            // detail as planned minus produced minus received.
                            if (indent.IndentDetailArray[0].NestingPlan.Id == -1)
                            {
                                string query5 = @"select PLANNED-PRODUCED-MMRECEIVED as Pending 
            from TPOSTEDINDENTDETAIL 
            where 1=1  
            and INDENTDETAILID =:indentdetail 
";
                                string[] param5 = { "indentdetail" };
                                object[] value5 = { indent.IndentDetailArray[0].Id };
                                query5 = commonFunctionDAL.ChangedByNamedParam(query5, param5, value5);
                                int sqlQueryResult51 = genericLazyLoadingDAL.TotalCountSql(query5, LoginDTO, true);
                                indentDTO.Pending = sqlQueryResult51;
                            }
                            else
                            {
                                // Otherwise the packed quantity is summed over production details
                                // that have good quantity above zero, then subtracted from
                                // planned; for example, planned 100 and a packed sum of 37 give
                                // 63.
                                string query5 = @"select sum(PACKQUANTITY) as Produced  from TPRODUCTIONITEMS where PRODUCTIONDETAILID in( 
            select PRODUCTIONDETAILID  from TPRODUCTIONDETAIL where INDENTDETAILID =:indentdetail and GOODQUANTITY>0) 
";
                                string[] param5 = { "indentdetail" };
                                object[] value5 = { indent.IndentDetailArray[0].Id };
                                query5 = commonFunctionDAL.ChangedByNamedParam(query5, param5, value5);
                                double sqlQueryResult51 = genericLazyLoadingDAL.TotalCountSql(query5, LoginDTO, true);
                                indentDTO.Pending = Convert.ToInt32(indent.IndentDetailArray[0].PlannedQuantity - sqlQueryResult51);
                            }
                        }
                    }
                    else
                    {
                        // No production yet, so the whole planned quantity is still pending.
                        indentDTO.Pending = Convert.ToDecimal(indent.IndentDetailArray[0].PlannedQuantity);
                    }
                }
                #endregion
                #region To Procurement Check Cases
                // Where-used cases for procurement; a non-empty list sets IsUsed to 0 and attaches
                // the list, and an empty list leaves both as converted.
                List<WhereUsedDTO> whereUsedDTOList = indentDAL.GetProcurementCheckCases(IndentId, LoginDTO);
                if (whereUsedDTOList.Count > 0)
                {
                    indentDTO.IsUsed = 0;
                    indentDTO.WhereUsed = whereUsedDTOList;
                }
                #endregion
                // Add all indent resources to the indent detail array
                #region GET INDENT Item

                List<IndentResourceDTO> indentResource = indentDAL.GetIndentResource(indentDTO.IndentDetailArray[0].IndentDetailId, LoginDTO);

                if (indentResource.Count != 0)
                {
                    for (int i = 0; i < indentResource.Count; i++)
                    {
                        indentDTO.IndentDetailArray[0].IndentResourceArray.Add(indentResource[i]);
                    }
                }
                #endregion
                #region Find the Minimum Qty for Amendment

                // The first statement runs with the indent id substituted; the second runs without
                // any id in the same session, so the order of these two calls matters.
                string query = IndentQueryBuilder.TO_FIND_ISSUE_FOR_WORK_ORDER_1.Replace(":indentid", IndentId.ToString());
                genericLazyLoadingDAL.ExceuteQuery(query, LoginDTO);
                query = IndentQueryBuilder.TO_FIND_ISSUE_FOR_WORK_ORDER_2;
                IList amendmentResultList = genericLazyLoadingDAL.ExceuteSelectQuery(query, LoginDTO);
                // A row means a minimum applies: the flag becomes 1 and the first value becomes
                // the minimum quantity. With no row, the flag becomes 0 and the minimum defaults
                // to 1.
                if (amendmentResultList.Count > 0)
                {
                    indentDTO.IsGridDeleteRequiredDuringAmendment = 1;
                    indentDTO.MinimumAmendmentQuantity = Convert.ToDouble(amendmentResultList[0]);
                }
                else
                {
                    indentDTO.IsGridDeleteRequiredDuringAmendment = 0;
                    indentDTO.MinimumAmendmentQuantity = 1;
                }
                #endregion
                // Serialization happens before Commit, so a failure in Commit still goes through
                // the rollback path.
                string json = commonFunctionDAL.SerializeJson<IndentDTO>(indentDTO);
                // The read path also commits, which ends the session's work, including the
                // statement run on the amendment step.
                genericLazyLoadingDAL.Commit();
                return json;

            }
            catch (Exception ex)
            {
                // The null check covers a constructor failure, when there is no session to roll
                // back.
                if (genericLazyLoadingDAL != null)
                {
                    genericLazyLoadingDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                genericLazyLoadingDAL = null;
                authorizationFrameBLL = null;
                indentDAL = null;
            }
        }

        public string GetProductionPlanIndentAndIndentGroupSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Declares 
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IIndentDAL indentDAL = new IndentDAL();
            try
            {
                // The DAL returns full IndentDTO items for both indents and indent groups, and
                // they are serialized unchanged.
                List<IndentDTO> indentDTOList = indentDAL.GetProductionPlanIndentAndIndentGroupSelectList(CriteriaDTO, LoginDTO);
                return commonFunctionDAL.SerializeJson<List<IndentDTO>>(indentDTOList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                indentDAL = null;
            }
        }
        public string GetIndentDetailFromMaterialForProductionPlanSKUWise(int IndentId, LoginDTO LoginDTO)
        {
            // Declares 
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IIndentDAL indentDAL = new IndentDAL();
            try
            {
                // IndentId is passed straight to the DAL, which returns SKU-wise detail rows for
                // the production plan.
                List<IndentDetailDTO> indentDTOList = indentDAL.GetIndentDetailFromMaterialForProductionPlanSKUWise(IndentId, LoginDTO);
                return commonFunctionDAL.SerializeJson<List<IndentDetailDTO>>(indentDTOList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                indentDAL = null;
            }
        }

        /// <summary>
        /// Returns typed DTOs instead of JSON, so callers get objects.
        /// </summary>
        public List<IndentReportDTO> GetIndentReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Declare 
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // Declared inside try, so the finally block does not clear it, unlike the other
                // methods.
                IIndentDAL indentDAL = new IndentDAL();
                List<IndentReportQueryDTO> queryList = indentDAL.GetIndentReport(CriteriaDTO, LoginDTO);
                // Flat query rows are grouped by IndentNumber into IndentReportDTO objects, each
                // holding its rows in a List of IndentReportDetailDTO under IndentReportDetail.
                object classList = commonFunctionDAL.MultiLevelDTO<IndentReportQueryDTO>(queryList, typeof(IndentReportDTO), typeof(IndentReportDetailDTO), "IndentReportDetail", 
                    typeof(List<IndentReportDetailDTO>), "IndentNumber");
                string json = commonFunctionDAL.SerializeJosn(classList);
                // The grouped object is untyped, so it is serialized and read back to get a typed
                // list.
                List<IndentReportDTO> indentReportDTOList = commonFunctionDAL.JsonDeserializerString<List<IndentReportDTO>>(json);
                // Each report gets its own work center built from its position; for example, the
                // third report gets WorkCenterId 2, code NONE and its indent number as the name.
                for (int i = 0; i < indentReportDTOList.Count; i++)
                {
                    WorkCenterDTO workCenterDTO = new WorkCenterDTO();

                    workCenterDTO.WorkCenterId = i;
                    workCenterDTO.WorkCenterCode = "NONE";
                    workCenterDTO.WorkCenterName = indentReportDTOList[i].IndentNumber;

                    indentReportDTOList[i].WorkCenterDetail = workCenterDTO;
                }
                
                return indentReportDTOList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
            }
        }
        public List<IndentReportDTO> GetDyerIndentReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Declare 
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IIndentDAL indentDAL = new IndentDAL();
            try
            {
                List<IndentReportQueryDTO> queryList = indentDAL.GetDyerIndentReport(CriteriaDTO, LoginDTO);
                // Uses the same grouping by IndentNumber as GetIndentReport, but no work center
                // detail is added.
                object classList = commonFunctionDAL.MultiLevelDTO<IndentReportQueryDTO>(queryList, typeof(IndentReportDTO), typeof(IndentReportDetailDTO), "IndentReportDetail",
                    typeof(List<IndentReportDetailDTO>), "IndentNumber");
                string json = commonFunctionDAL.SerializeJosn(classList);
                // The JSON round trip turns the untyped grouped object into the typed list that is
                // returned.
                return commonFunctionDAL.JsonDeserializerString<List<IndentReportDTO>>(json);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                indentDAL = null;
            }
        }
    }
}
