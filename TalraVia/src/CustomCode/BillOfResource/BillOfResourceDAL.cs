/*
 * Reads, filters and deletes bill-of-resource records, and builds the picklists and routing
 * lookups used next to them. Each public query method builds a base query string and passes it
 * twice through an Apply* helper: once with the caller's criteria and once with the logged-in
 * user's criteria. It then appends any ordering and runs the text through a data-access object
 * created for that call. The Apply* helpers are paired with their query methods: each maps
 * criteria field names onto the aliases that its own query declares, so a helper only fits the
 * query text it was written for. Writes and some reads commit on the same data-access object.
 * Failures roll it back when it exists and are rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BillOfResourceDTO = TalraVia.DTO.BIllOfResource.BillOfResourceDTO;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.BIllOfResource;
using Evrenia.FrameworkDAL;
using System.Data.SqlClient;
using CriteriaDTO = Evrenia.FrameworkDAL.DTO.Criteria;
using LoginDTO = Evrenia.FrameworkDAL.DTO.Login;
using EmployeePicklistDTO = Evrenia.PayrollDAL.DTO.Employee.EmployeePicklistDTO;
using ResourcePicklistDTO = Evrenia.CostingDAL.DTO.ResourceType.ResourcePicklistDTO;
using AssetPicklistDTO = Evrenia.FMDAL.DTO.Asset.AssetPicklistDTO;
using MachinePicklistDTO = TalraVia.DTO.Machine.MachinePicklistDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

namespace TalraVia.CustomCode.BillOfResource
{
    /// <summary>
    /// Holds no fields, so no state is shared between calls. Every method creates and drops its own
    /// data-access or common-function object, and the methods can be called in any order.
    /// </summary>
    public  class BillOfResourceDAL: IBillOfResourceDAL
    {

        /// <summary>
        /// DAL Method For the BillOfResource screen to delete the BillOfResource records of a resource type
        /// </summary>
        /// <param name="ResourceTypeId" > the resource type whose records are to be deleted </param>
        /// <param name="LoginDTO" > contains the Login info </param>
        /// <returns>true when the records are deleted</returns>
        public bool DeleteBillOfResourceOnResourceType(int ResourceTypeId, LoginDTO.LoginDTO LoginDTO)
        {

            // Set to null before the try block so the catch block can tell whether construction
            // got far enough for a rollback to be possible.
            IGenericLazyLoadingFrameDAL gDAL = null;
            try
            {

                string YieldEfficiencyQuery = "";
                // The lazy-loading data-access object is built from the login, and the delete,
                // commit and rollback all go through this one instance.
                gDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The integer is concatenated into the statement text directly, so a
                // ResourceTypeId of 7 yields "DELETE FROM MBILLOFRESOURCE WHERE RESOURCETYPEID=7".
                // All rows for that resource type go in one statement, and zero matching rows
                // still reaches the commit and returns true.
                YieldEfficiencyQuery = "DELETE FROM MBILLOFRESOURCE WHERE RESOURCETYPEID=" + ResourceTypeId;
                gDAL.ExceuteUpdateQuery(YieldEfficiencyQuery, LoginDTO);
                // The commit must follow the update; without it the delete is not committed
                // through this object before the method returns.
                gDAL.Commit();
                // Returns true once the statement has run and committed; it does not report how
                // many rows were removed.
                return true;
            }
            catch (Exception exp)
            {
                // Rollback runs only when the data-access object was created. If the constructor
                // itself threw, there is nothing to roll back and the original exception is
                // rethrown as is.
                if (gDAL != null)
                gDAL.Rollback();
                throw exp;
            }
            finally
            {
                gDAL = null;
            }
        }


        /// <summary>
        /// Deletes one bill-of-resource row per DTO in the list, matching on all four of
        /// BillOfResourceId, ItemId, RoutingDetailId and RoutingOperationId. A row differing in any
        /// one of these is left in place.
        /// </summary>
        public bool DeleteBillOfResourceOnDetail(List<BillOfResourceDTO> BillOfResourceDTOs, LoginDTO.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL gDAL = null;
            try
            {
                // Created before the count check, so a null list throws a NullReferenceException
                // inside the try and the catch block rolls back this object.
                gDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // An empty list skips the loop entirely, so no statement runs and nothing is
                // committed, yet the method still returns true.
                if (BillOfResourceDTOs.Count > 0)
                {
                    string yieldEfficiencyQuery = "";
                    for (int i = 0; i < BillOfResourceDTOs.Count; i++)
                    {
                        // Each value goes through QuoteLiteral and is then wrapped in single
                        // quotes, so even numeric ids are compared as quoted literals. An id of 12
                        // becomes BILLOFRESOURCEID='12'.
                        yieldEfficiencyQuery = " DELETE FROM MBILLOFRESOURCE WHERE BILLOFRESOURCEID='" +
                            QuoteLiteral(BillOfResourceDTOs[i].BillOfResourceId) + "'  AND ITEMID='" +
                            QuoteLiteral(BillOfResourceDTOs[i].ItemId) + "' AND ROUTINGDETAILID= '" +
                            QuoteLiteral(BillOfResourceDTOs[i].RoutingDetailId) + "' AND ROUTINGOPERATIONID= '" +
                            QuoteLiteral(BillOfResourceDTOs[i].RoutingOperationId) + "'";
                        gDAL.ExceuteUpdateQuery(yieldEfficiencyQuery, LoginDTO);
                        // The commit sits inside the loop, so each row's delete is committed
                        // before the next statement is built, not once for the whole list.
                        gDAL.Commit();
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                if (gDAL != null)
                    gDAL.Rollback();
                throw exp;
            }
            finally
            {
                gDAL = null;
            }
        }

        /// <summary>
        /// Converts any value to text and doubles every single quote so it can sit between the
        /// quotes added by the caller; for example ab'c becomes ab''c. Convert.ToString returns an
        /// empty string for a null object, so a null id gives '' in the statement.
        /// </summary>
        private static string QuoteLiteral(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }




        /// <summary>
        /// DAL Method For the BillOfResource screen to get a list of BillOfResources based on the filter
        /// </summary>
        /// <param name="CriteriaDTO" > contains the Filter values </param>
        /// <param name="LoginDTO" > contains the Login info </param>
        /// <returns>IList of BillOfResource</returns>
        public IList<TalraVia.Poco.BillOfResource> GetBillOfResource(CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL gDAL = null;
            try
            {
                gDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The base query selects whole BillOfResource entities under the alias
                // billofresource. The "where 1=1" keeps the WHERE clause valid when no filter is
                // appended.
                var Hql = @"Select  
                    billofresource 
            from
                    BillOfResource billofresource
            where 1=1
";
                // Filters from the request criteria are applied first. The helper returns the
                // string unchanged when the criteria object is null.
                Hql = ApplyBillOfResource(Hql, CriteriaDTO, LoginDTO);
                // The logged-in user's own criteria are applied on top of the request filters.
                // When the user has none, this call is a no-op because of the null check in the
                // helper.
                Hql = ApplyBillOfResource(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Ordering is appended only after both filter passes, so every filter text lands
                // before ORDER BY. Newest versions come first.
                Hql += "ORDER BY billofresource.Version DESC\r\n";
                // Only this method's HQL is run here; nothing is committed because the method only
                // reads.
                return gDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.BillOfResource>(Hql, LoginDTO);
            }
            catch (Exception exp)
            {
                if (gDAL != null)
                    gDAL.Rollback();
                throw exp;
            }
            finally
            {
                gDAL = null;
            }
        }
        /// <summary>
        /// Same base HQL and ordering as GetBillOfResource, but both filter passes use a mapping
        /// with a single WorkCenterId row, so only that one criteria field name is mapped to an
        /// entity path.
        /// </summary>
        public IList<TalraVia.Poco.BillOfResource> GetBillOfResourceWorkCenterWise(CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL gDAL = null;
            try
            {
                gDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string Hql = @"Select  
                    billofresource 
            from
                    BillOfResource billofresource
            where 1=1
";
                // The request criteria are applied first, then the user criteria, with the same
                // null-skip rule as the other helpers.
                Hql = ApplyBillOfResourceWorkCenteWise(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyBillOfResourceWorkCenteWise(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                Hql += "ORDER BY billofresource.Version DESC\r\n";
                return gDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.BillOfResource>(Hql, LoginDTO);
            }
            catch (Exception exp)
            {
                if (gDAL != null)
                    gDAL.Rollback();
                throw exp;
            }
            finally
            {
                gDAL = null;
            }
        }

        /// <summary>
        /// DAL Method For the BillOfResource screen to apply CriteriaDTO on the passed Hql string
        /// </summary>
        /// <param name="CriteriaDTO" > contains the Filter values </param>
        /// <param name="LoginDTO" > contains the Login info </param>
        /// <param name="Hql" > Contains the HQL string on which the filters are to be applied </param>
        /// <returns>string</returns>
        public string ApplyBillOfResource(string Hql, CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            // A new common-function object is made for each call and dropped in the finally block;
            // it is not reused across calls.
            ICommonFunctionFrameDAL commDAL = new CommonFunctionFrameDAL();

            try
            {
                // A null criteria object leaves the query text untouched, which is what lets
                // callers pass LoginDTO.UserCriteriaDTO without checking it first.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name (first column) with the HQL property
                    // path on the billofresource alias (second column). These paths are only
                    // meaningful in queries that declare that alias.
                    string[,] stringToBeReplacedWith = new string[,]  {{"ItemId","billofresource.Item.Id"}
                    ,{"Type","billofresource.Type"}
,{"Id","billofresource.Id"}
,{"ResourceTypeId","billofresource.ResourceType.Id"}
,{"RoutingDetailId","billofresource.RoutingDetail.Id"}
,{"RoutingOperationId","billofresource.RoutingOperation.Id"}
,{"NestingPlanId","billofresource.NestingPlan.Id"}
,{"WorkCenterId","billofresource.WorkCenter.Id"}
,{"Version","billofresource.Version"}
,{"AssetActivityId","billofresource.AssetActivity.Id"}
,{"ActivityId","billofresource.Activity.Id"}
};

                    // The mapping, criteria and login are handed to ApplyCriteria, and whatever
                    // string it returns replaces the query text.
                    Hql = commDAL.ApplyCriteria(Hql, stringToBeReplacedWith, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commDAL = null;
            }
        }
        public string ApplyBillOfResourceWorkCenteWise(string Hql, CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // One-row mapping: WorkCenterId is the only field name paired with a path
                    // here.
                    string[,] stringToBeReplacedWith = new string[,]  {
{"WorkCenterId","billofresource.WorkCenter.Id"}
};

                    Hql = commDAL.ApplyCriteria(Hql, stringToBeReplacedWith, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commDAL = null;
            }
        }
        /// <summary>
        /// Dal Method For the GetEmployeeOnCriteria
        /// </summary>
        public List<EmployeePicklistDTO> GetEmployeeOnCriteria(CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            // Uses the non-lazy GenericNhibernateFrameDAL. Unlike the lazy-loading methods, the
            // catch block here has no rollback and simply rethrows.
            IGenericFrameDAL gDAL = new GenericNhibernateFrameDAL();
            try
            {
                string YieldEfficiencyQuery = " ";
                // Projects Id, Code and Name under aliases with the same names for the employee
                // picklist. The same three-column shape is used by the resource, asset and machine
                // picklists below.
                YieldEfficiencyQuery = @"Select  
                    employee.Id as Id, 
                    employee.Code as Code, 
                    employee.Name as Name 
            from
                     Employee employee 
            where 1=1
";
                // The request criteria are applied, then the user criteria. ApplyEmployee maps
                // only Id, so no other field name is given an entity path.
                YieldEfficiencyQuery = ApplyEmployee(YieldEfficiencyQuery, CriteriaDTO, LoginDTO);
                YieldEfficiencyQuery = ApplyEmployee(YieldEfficiencyQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The projected rows are returned through GetDistinctFieldsFromEachTableQuery as
                // EmployeePicklistDTO items.
                return gDAL.GetDistinctFieldsFromEachTableQuery<EmployeePicklistDTO>(YieldEfficiencyQuery, LoginDTO);
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                gDAL = null;
            }
        }

        /// <summary>
        /// Dal Method For the ApplyEmployee
        /// </summary>
        public string ApplyEmployee(string Hql, CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Only the Id field name is mapped, onto the employee alias declared in
                    // GetEmployeeOnCriteria's query.
                    string[,] stringToBeReplacedWith = new string[,]  {{"Id","employee.Id"}     };

                    Hql = commDAL.ApplyCriteria(Hql, stringToBeReplacedWith, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commDAL = null;
            }
        }
        /// <summary>
        /// Dal Method For the GetResourceOnCriteria
        /// </summary>
        public List<ResourcePicklistDTO> GetResourceOnCriteria(CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            // Follows the same pattern as GetEmployeeOnCriteria, against the Resource entity under
            // the alias resource.
            IGenericFrameDAL gDAL = new GenericNhibernateFrameDAL();
            try
            {
                string YieldEfficiencyQuery = " ";
                YieldEfficiencyQuery = @"Select  
                    resource.Id as Id, 
                    resource.Code as Code, 
                    resource.Name as Name 
            from
                    Resource resource 
            where 1=1
";
                // Runs the request criteria, then the user criteria, through ApplyResource, whose
                // only mapped field name is Id.
                YieldEfficiencyQuery = ApplyResource(YieldEfficiencyQuery, CriteriaDTO, LoginDTO);
                YieldEfficiencyQuery = ApplyResource(YieldEfficiencyQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                return gDAL.GetDistinctFieldsFromEachTableQuery<ResourcePicklistDTO>(YieldEfficiencyQuery, LoginDTO);
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                gDAL = null;
            }
        }

        /// <summary>
        /// Dal Method For the ApplyResource
        /// </summary>
        public string ApplyResource(string Hql, CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Maps only Id, onto the resource alias declared in GetResourceOnCriteria's
                    // query.
                    string[,] stringToBeReplacedWith = new string[,]  {{"Id","resource.Id"}     };

                    Hql = commDAL.ApplyCriteria(Hql, stringToBeReplacedWith, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commDAL = null;
            }
        }
        /// <summary>
        /// Dal Method For the GetAssetOnCriteria
        /// </summary>
        public List<AssetPicklistDTO> GetAssetOnCriteria(CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            // Follows the same pattern as GetEmployeeOnCriteria, against the Asset entity under
            // the alias asset.
            IGenericFrameDAL gDAL = new GenericNhibernateFrameDAL();
            try
            {
                string YieldEfficiencyQuery = " ";
                YieldEfficiencyQuery = @"Select  
                    asset.Id as Id, 
                    asset.Code as Code, 
                    asset.Name as Name 
            from
                    Asset asset 
            where 1=1
";
                YieldEfficiencyQuery = ApplyAsset(YieldEfficiencyQuery, CriteriaDTO, LoginDTO);
                YieldEfficiencyQuery = ApplyAsset(YieldEfficiencyQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                return gDAL.GetDistinctFieldsFromEachTableQuery<AssetPicklistDTO>(YieldEfficiencyQuery, LoginDTO);
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                gDAL = null;
            }
        }

        /// <summary>
        /// Dal Method For the ApplyAsset
        /// </summary>
        public string ApplyAsset(string Hql, CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Maps only Id, onto the asset alias declared in GetAssetOnCriteria's query.
                    string[,] stringToBeReplacedWith = new string[,]  {{"Id","asset.Id"}     };

                    Hql = commDAL.ApplyCriteria(Hql, stringToBeReplacedWith, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commDAL = null;
            }
        }
        /// <summary>
        /// Dal Method For the GetMachineOnCriteria
        /// </summary>
        public List<MachinePicklistDTO> GetMachineOnCriteria(CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            // Follows the same pattern as GetEmployeeOnCriteria, against the Machine entity under
            // the alias machine.
            IGenericFrameDAL gDAL = new GenericNhibernateFrameDAL();
            try
            {
                string YieldEfficiencyQuery = " ";
                YieldEfficiencyQuery = @"Select  
                    machine.Id as Id, 
                    machine.Code as Code, 
                    machine.Name as Name 
            from
                    Machine machine 
            where 1=1
";
                YieldEfficiencyQuery = ApplyMachine(YieldEfficiencyQuery, CriteriaDTO, LoginDTO);
                YieldEfficiencyQuery = ApplyMachine(YieldEfficiencyQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                return gDAL.GetDistinctFieldsFromEachTableQuery<MachinePicklistDTO>(YieldEfficiencyQuery, LoginDTO);
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                gDAL = null;
            }
        }

        /// <summary>
        /// Dal Method For the ApplyMachine
        /// </summary>
        public string ApplyMachine(string Hql, CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Maps only Id, onto the machine alias declared in GetMachineOnCriteria's
                    // query.
                    string[,] stringToBeReplacedWith = new string[,]  {{"Id","machine.Id"}     };

                    Hql = commDAL.ApplyCriteria(Hql, stringToBeReplacedWith, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commDAL = null;
            }
        }

        /// <summary>
        /// Validates the criteria, then queries routing, routing-version and routing-version-detail
        /// tables joined by their ids, returning item, process, routing detail and version, with
        /// the highest version first.
        /// </summary>
        public List<BillOfResourceCustomDTO> GetRoutingVersionBasedDetails(CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL gDAL = null;

            try
            {
                if (CriteriaDTO != null)
                {

                    // Every section and every attribute is scanned. A null SectionCriteriaList or
                    // AttributesCriteriaList throws before any query is built, and a null
                    // FieldName throws on ToLower.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // The name match ignores case, so "ItemId" and "ITEMID" both hit. Only
                            // fields that are present with a null value are rejected; a criteria
                            // object with no itemid field at all passes this check.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemid")
                            {
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue == null)
                                {
                                    throw new NotFoundException("ItemId is not passing in Filter.Please refresh the form.");
                                }
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "processid")
                            {
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue == null)
                                {
                                    throw new NotFoundException("ProcessId is not passing in Filter.Please refresh the form.");
                                }
                            }

                            // A type field with a null value is rejected here as well, even though
                            // ApplyRoutingVersionBasedDetails has no Type row in its mapping.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "type")
                            {
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue == null)
                                {
                                    throw new NotFoundException("Type is not passing in Filter.Please refresh the form.");
                                }
                            }
                        }
                    }
                   
                }
                string Hql = "";
                // The data-access object is created only after validation, so a validation failure
                // reaches the catch block with gDAL still null and no rollback is attempted.
                gDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Despite the variable name, this is table-level SQL with comma joins. Routing
                // links to version on ROUTINGID and version links to detail on ROUTINGVERSIONID,
                // and each selected column gets a property-style alias.
                Hql = " SELECT \r\n                    a.ITEMID as ItemId ,c.PROCESSID as ProcessId,c.ROUTINGDETAILID as RoutingDetailId,b.VERSION as Version \r\n" +
                  "            FROM \r\n                    MROUTING a ,MROUTINGVERSION b , MROUTINGVERSIONDETAIL c \r\n" +
                   "            WHERE \r\n                    1=1  \r\n" +
                    "                    AND a.ROUTINGID=b.ROUTINGID \r\n" +
                     "                    AND b.ROUTINGVERSIONID =c.ROUTINGVERSIONID \r\n";

                // The request criteria are applied first, then the user criteria; both passes use
                // the alias mapping a/c declared in this query.
                Hql = ApplyRoutingVersionBasedDetails(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyRoutingVersionBasedDetails(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Ordering comes after both filter passes so appended conditions stay in the WHERE
                // part.
                Hql += "ORDER BY b.VERSION DESC\r\n";


                // The rows are read through ExceuteSelectQuery as BillOfResourceCustomDTO items,
                // and the method does not commit.
                return gDAL.ExceuteSelectQuery<BillOfResourceCustomDTO>(Hql, LoginDTO);

            }
            catch (Exception exp)
            {
                if (gDAL != null)
                    gDAL.Rollback();
                throw exp;
            }
            finally
            {
                gDAL = null;
            }
        }



        /// <summary>
        /// Its query text and both filter passes match GetRoutingVersionBasedDetails; only the
        /// validation differs, since here only a null routingdetailid value is rejected.
        /// </summary>
        public List<BillOfResourceCustomDTO> GetRoutingVersionBasedDetailsWorkCenterWise(CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL gDAL = null;

            try
            {
                if (CriteriaDTO != null)
                {

                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // The match ignores case. As above, a missing routingdetailid field is
                            // not caught; only one present with a null value is.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "routingdetailid")
                            {
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue == null)
                                {
                                    throw new NotFoundException("RoutingDetailId is not passing in Filter.Please refresh the form.");
                                }
                            }
                        }
                    }

                }
                string Hql = "";
                gDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                Hql = "SELECT\r\n" +
                "                     a.ITEMID as ItemId ,c.PROCESSID as ProcessId,c.ROUTINGDETAILID as RoutingDetailId,b.VERSION as Version\r\n" +
                "            FROM\r\n                    MROUTING a ,MROUTINGVERSION b , MROUTINGVERSIONDETAIL c\r\n" +
                 "            WHERE\r\n                    1=1 \r\n" +
                  "                    AND a.ROUTINGID=b.ROUTINGID\r\n" +
                   "                    AND b.ROUTINGVERSIONID =c.ROUTINGVERSIONID\r\n";

                // It reuses ApplyRoutingVersionBasedDetails, so the mapped field names are ItemId,
                // ProcessId and RoutingDetailId; WorkCenterId is not among them.
                Hql = ApplyRoutingVersionBasedDetails(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyRoutingVersionBasedDetails(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                Hql += "ORDER BY b.VERSION DESC\r\n";

                return gDAL.ExceuteSelectQuery<BillOfResourceCustomDTO>(Hql, LoginDTO);

            }
            catch (Exception exp)
            {
                if (gDAL != null)
                    gDAL.Rollback();
                throw exp;
            }
            finally
            {
                gDAL = null;
            }
        }


        public string ApplyRoutingVersionBasedDetails(string Hql, CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // The paths point at the a and c aliases of the routing SQL, so this helper
                    // only fits queries that declare those aliases.
                    string[,] stringToBeReplacedWith = new string[,]  {{"ItemId","a.ITEMID"}
                    ,{"ProcessId","c.PROCESSID"}
                    ,{"RoutingDetailId","c.ROUTINGDETAILID"}
                };

                    Hql = commDAL.ApplyCriteria(Hql, stringToBeReplacedWith, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commDAL = null;
            }
        }

        /// <summary>
        /// Lists the distinct version-related column combinations stored in the bill-of-resource
        /// table, filtered by request and user criteria and not ordered.
        /// </summary>
        public List<BillOfResourcePicklistDTO> BillOfResourceVersionPicklist(CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL gDAL = null;
            try
            {
                gDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Because of distinct, two records that agree on all nine selected columns
                // collapse into one picklist row.
                var Hql = @"Select distinct a.VERSION as Version,a.WORKCENTERID as WorkCenterId ,a.FROMDATE as FromDate,a.TODATE as ToDate,a.TYPE as Type,a.ITEMID as ItemId,a.ROUTINGDETAILID as RoutingDetailId ,a.ROUTINGOPERATIONID as RoutingOperationId,a.NESTINGPLANID as NestingPlanId  
            from MBILLOFRESOURCE a
            where 1=1
";
                Hql = ApplyBillOfResourceVersion(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyBillOfResourceVersion(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The result is captured before the commit so the commit runs on the same object
                // before the rows are returned.
                List<BillOfResourcePicklistDTO> data = gDAL.ExceuteSelectQuery<BillOfResourcePicklistDTO>(Hql, LoginDTO);
                gDAL.Commit();
                return data;
            }
            catch (Exception exp)
            {
                if (gDAL != null)
                    gDAL.Rollback();
                throw exp;
            }
            finally
            {
                gDAL = null;
            }
        }

        public string ApplyBillOfResourceVersion(string Hql, CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // The names map onto columns of the a alias over MBILLOFRESOURCE. Unlike
                    // ApplyBillOfResource, there is no Id, AssetActivityId or ActivityId row.
                    string[,] stringToBeReplacedWith = new string[,]{{"ItemId","a.ITEMID"}
,{"Type","a.TYPE"}
,{"RoutingDetailId","a.ROUTINGDETAILID"}
,{"RoutingOperationId","a.ROUTINGOPERATIONID"}
,{"NestingPlanId","a.NESTINGPLANID"}
,{"WorkCenterId","a.WORKCENTERID"}
,{"Version","a.VERSION"}
};

                    Hql = commDAL.ApplyCriteria(Hql, stringToBeReplacedWith, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commDAL = null;
            }
        }


        /// <summary>
        /// DAL Method For the BillOfResource screen to get a list of GetWorkCenterRouting based on the filter
        /// </summary>
        /// <param name="CriteriaDTO" > contains the Filter values </param>
        /// <param name="LoginDTO" > contains the Login info </param>
        /// <returns>IList of RoutingVersionDetail</returns>
        public IList<RoutingVersionDetail> GetWorkCenterRouting(CriteriaDTO.CriteriaDTO CriteriaDTO, LoginDTO.LoginDTO LoginDTO)
        {
            // Only the lazy-loading object is checked before rollback; commDAL is created outside
            // the try and is only cleared in finally.
            IGenericLazyLoadingFrameDAL gDAL = null;
            ICommonFunctionFrameDAL commDAL = new CommonFunctionFrameDAL();
            try
            {
                gDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Each id defaults to 0 so that a missing or null field can be detected
                // afterwards.
                int itemId = 0, processId = 0 ,workCenterId=0;
                // Only the first section is read. A criteria object with no sections throws on the
                // index, and a null CriteriaDTO throws on SectionCriteriaList.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // The field name matched here is "itemids", plural, after lowercasing. A field
                    // named "itemid" is therefore not picked up and leaves itemId at 0.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemids")
                    {
                        // Convert.ToInt32 turns a null object into 0, so a null value is treated
                        // like a missing one. If the name repeats, the last occurrence wins.
                        itemId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "processid")
                    {
                        processId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "workcenterid")
                    {
                        workCenterId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                }
                // Item and process must both be non-zero. With itemids "15", processid "3" and no
                // workcenterid, the checks pass, workCenterId stays 0, and the query looks for
                // WorkCenter.Id = 0.
                if (itemId == 0)
                {
                    // The message text comes from the ExceptionMessages constants rather than a
                    // literal string.
                    throw new NotFoundException(ExceptionMessages.UNID0136);
                }
                if (processId == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0137);
                }

                var Hql = " ";
                // The routing, routing-version and routing-version-detail entities are joined by
                // id, restricted by three named parameters and ordered by version with the newest
                // first.
                Hql = @"Select a
            from RoutingVersionDetail a,RoutingVersion b, Routing c 
            where 1=1
            and a.RoutingVersion.Id  =b.Id 
            and b.Routing.Id =c.Id  
            and c.Item.Id =:itemid
            and a.Process.Id =:processid
            and a.WorkCenter.Id =:workcenterid
            order by b.Version desc
";
                // HQL Name parameters passig
                string[] participents = { "itemid", "processid", "workcenterid" };
                // Names and values are paired by position with the participents array, so itemid
                // goes with itemId, processid with processId and workcenterid with workCenterId.
                // Reordering one array without the other mismatches them.
                object[] partValues = { itemId, processId, workCenterId };

                // The named placeholders are handed to ChangedByNamedParam together with their
                // values, and the string it returns is what gets run.
                Hql = commDAL.ChangedByNamedParam(Hql, participents, partValues);
                IList<RoutingVersionDetail> data = gDAL.GetGenericCriteriaLoadQuery<RoutingVersionDetail>(Hql, LoginDTO);
                // Commits after the load, as BillOfResourceVersionPicklist does, and before the
                // loaded list is returned.
                gDAL.Commit();
                return data;
            }
            catch (Exception exp)
            {
                if (gDAL != null)
                    gDAL.Rollback();
                throw exp;
            }
            finally
            {
                gDAL = null;
                commDAL = null;
            }
        }
    }
}
