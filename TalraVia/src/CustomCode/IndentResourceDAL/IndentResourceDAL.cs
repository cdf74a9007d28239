/*
 * Builds and runs reporting queries over indent resources, which are the employee, machine and
 * resource assignments planned against indent details, and returns the rows as DTO lists. Four
 * query methods build a fixed HQL or SQL Server query string and pass it through a criteria helper
 * twice: first with the caller's CriteriaDTO, then with LoginDTO.UserCriteriaDTO. Each helper maps
 * criteria field names to query columns and hands off to the framework's ApplyCriteria. Methods
 * that use the lazy-loading DAL open it per call, commit after the read, and roll back before
 * rethrowing on any exception. PreviousWorkOrder walks back through earlier indent details
 * recursively and can throw when an earlier work order has no resources assigned.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using Generic = System.Collections.Generic;
using System.Linq;

using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using TalraVia.CustomCode.IndentResourceDAL;
using TalraVia.Poco;

#endregion



namespace TalraVia.CustomCode.IndentResourceDAL
{
    /// <summary>
    /// Declares no fields, so every DAL and criteria helper is a local created inside the method
    /// that uses it, and calls share no state.
    /// </summary>
    public class IndentResourceDAL : IIndentResourceDAL
    {
        #region Method

        /// <summary>
        /// Returns one row per indent resource that has all of its related records, with codes and
        /// names pulled from the master tables and the plan dates, times and duration. It runs
        /// through the plain NHibernate frame DAL rather than the lazy-loading one, so this method
        /// does no commit or rollback.
        /// </summary>
        public List<IndentResourceReportDTO> GetIndentResourceReport(
          CriteriaDTO CriteriaDTO,

          LoginDTO LoginDTO)
        {
            // Created before the try block, so the finally clause can always clear it.
            IGenericFrameDAL GenericNHibernateFrame = new GenericNhibernateFrameDAL();
            try
            {
                // The HQL joins entities by listing them in FROM and equating ids in WHERE, so
                // these are inner joins. An indent resource missing a machine, employee, resource
                // or any other linked record drops out of the report.
                string Hql = "";

                // The leading WHERE 1=1 gives the clause a fixed first condition, so the criteria
                // passes below can add their conditions after the join conditions.
                Hql = "Select " +
                    "indentresource.Id as IndentResourceId, " +
                    "indentresource.SlNo as IndentResourceSlNo, " +
                    "indent.IndentNumber as IndentNumber, " +
                    "indentresource.ResourceType.Id as ResourceTypeId, " +
                    "resourcetype.Code as ResourceTypeCode, " +
                    "resourcetype.Name as ResourceTypeName, " +
                    "indentresource.Machine.Id as MachineId, " +
                    "machine.Code as MachineCode, " +
                    "machine.Name as MachineName, " +
                    "indent.Process.Id as ProcessId, " +
                    "process.Code as ProcessCode, " +
                    "process.Name as ProcessName, " +
                    "indentdetail.Item.Id as ItemId, " +
                    "item.Code as ItemCode, " +
                    "item.Name as ItemName, " +
                    "mmhead.Allocation.Id as AllocationId, " +
                    "allocation.Name as AllocationName, " +
                    "indentdetail.PlannedQuantity as IndentDetailPlannedQuantity, " +
                    "indentresource.Employee.Id as EmployeeId, " +
                    "employee.Code as EmployeeCode, " +
                    "employee.Name as EmployeeName, " +
                    "indentresource.PlanStartDate as IndentResourcePlanStartDate, " +
                    "indentresource.PlanStartTime as IndentResourcePlanStartTime, " +
                    "indentresource.PlanEndDate as IndentResourcePlanEndDate, " +
                    "indentresource.PlanEndTime as IndentResourcePlanEndTime, " +
                    "indentresource.PlanDuration as IndentResourcePlanDuration, " +
                    "indentresource.Resource.Id as ResourceId, " +
                    "resource.Code as ResourceCode, " +
                    "resource.Name as ResourceName\n" +

                    "FROM " +
                        "IndentResource indentresource," +
                        "ResourceType resourcetype," +
                        "Machine machine," +
                        "Employee employee, \n" +

                        "Resource resource," +
                        "IndentDetail indentdetail," +
                        "Indent indent," +
                        "MMHead mmhead," +
                        "MMDetail mmdetail,\n" +

                        "Item item," +
                        "MAllocation allocation," +
                        "Process process\n" +

                    "WHERE 1=1 " +
                        "AND indentresource.ResourceType.Id=resourcetype.Id " +
                        "AND indentresource.Machine.Id=machine.Id " +
                        "AND indentresource.Employee.Id=employee.Id " +
                        "AND indentresource.Employee.Id =employee.Id " +
                        "AND indentresource.Resource.Id = resource.Id " +
                        "AND indentresource.IndentDetail.Id =indentdetail.Id " +
                        "AND indentdetail.Indent.Id=indent.Id " +
                        "AND indentdetail.MMDetail.Id=mmdetail.Id " +
                        "AND mmdetail.Document.Id=mmhead.Id " +
                        "AND indentdetail.Item.Id=item.Id " +
                        "AND mmhead.Allocation.Id=allocation.Id " +
                        "AND indent.Process.Id=process.Id \n";



                //applying criteria
                Hql = GetIndentResourceAnalysisReport(Hql, CriteriaDTO, LoginDTO);
                // The second pass applies the logged-in user's own criteria on top of the
                // caller's. It goes through the same field mapping, so both sets of restrictions
                // end up in one query.
                Hql = GetIndentResourceAnalysisReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Passes -1 in the two positions where the other methods pass FirstNumber and
                // MaxResult.
                return GenericNHibernateFrame.GetDistinctFieldsFromEachTableQuery<IndentResourceReportDTO>(Hql, LoginDTO, -1, -1, null);

            }
            catch (Exception ex)
            {
                // Rethrows the caught exception unchanged for the caller to handle.
                throw ex;
            }
            finally
            {
                // Only drops the local reference; there is nothing to commit or roll back on this
                // DAL.
                GenericNHibernateFrame = null;
            }
        }

        /// <summary>
        /// Restricts the indent resource report HQL by whatever fields the criteria carries, using
        /// the aliases declared in GetIndentResourceReport. It returns the string unchanged when
        /// the criteria is null, so the caller can run it for both caller and user criteria without
        /// checking.
        /// </summary>
        public string GetIndentResourceAnalysisReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {

                // A null criteria means no filtering, which lets the user-criteria pass be skipped
                // silently when LoginDTO.UserCriteriaDTO is null.
                if (CriteriaDTO != null)
                {

                    // Each row pairs a criteria field name with the HQL path it filters. For
                    // example, an EmployeeId criterion becomes a condition on
                    // indentresource.Employee.Id. The period range is split so that the from-date
                    // bounds PlanStartDate and the to-date bounds PlanEndDate.
                    string[,] FieldParam = new string[,]{
                        {"EmployeeId","indentresource.Employee.Id"},                        
                        {"ResourceTypeId","indentresource.ResourceType.Id"},                        
                        {"Resource","indentresource.Resource.Id"},                        
                        {"PeriodFromDate","indentresource.PlanStartDate"},                        
                        {"PeriodToDate","indentresource.PlanEndDate"},                        
                        };

                    // The framework helper receives the query, the mapping and the criteria, and
                    // its result replaces the query string.
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldParam, CriteriaDTO, LoginDTO);
                }

                // Returned as is when no criteria was given.
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Lists resource activity: each indent resource row with its employee, machine, resource,
        /// work order, project, item, process, unit of measure and plan dates, one page at a time.
        /// It also adds the plan duration formatted as hours and minutes. The status code is
        /// translated to a label in SQL, and production numbers and dates are added where they
        /// exist.
        /// </summary>
        public List<ResourceActivityRegisterDTO> ResourceActivity(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Declared as null outside the try block so the catch block can tell whether the
            // constructor ran before trying to roll back.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                // Constructed inside the try block, so a failure here reaches the catch block with
                // the variable still null and no rollback is attempted.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string Hql = "";
                List<ResourceActivityRegisterDTO> ResourceActivityRegisterDTOs = new List<ResourceActivityRegisterDTO>();
                List<ResourceActivityRegisterDTO> returnResourceActivityRegister = new List<ResourceActivityRegisterDTO>();
              

                // Despite the variable name, this is SQL Server style SQL over the physical
                // tables. TINDENTDETAIL is left-joined to production detail and production, so
                // indent details with no production still appear with null ProductionNumber and
                // ProductionDate. A detail with several production lines appears once per line.
                // The CASE turns RELEASESTATUS codes 0 to 6 into labels, and any other code yields
                // a null Status.
                Hql = @"select
a.RESOURCETYPEID AS ResourceTypeId,
L.RESOURCETYPECODE AS ResourceTypeCode,
L.RESOURCETYPENAME AS ResourceTypeName,
a.EMPLOYEEID as EmployeeId,
b.EMPLOYEECODE as EmployeeCode,
b.EMPLOYEENAME as EmployeeName,
a.MACHINEID     as MachineId,
c.MACHINECODE as MachineCode,
c.MACHINENAME as MachineName,
a.RESOURCEID as ResourceId,
d.RESOURCECODE as ResourceCode,
d.RESOURCENAME as ResourceName,
e.INDENTDETAILID as IndentDetailId,
f.INDENTID as IndentId,
f.INDENTNUMBER as IndentNumber,
e.ALLOCATIONID as ProjectId,
g.ALLOCATIONNAME as ProjectName,
e.ITEMID as ItemId,
i.ITEMCODE as ItemCode,
i.ITEMNAME as ItemName,
f.PROCESSID as ProcessId,
j.PROCESSNAME as ProcessName,
e.PLANNEDQUANTITY as Quantity,
i.STOCKUOMID as UOMId,
k.UOMNAME as UOMName,
a.PLANDURATION as ProductionHrs,
a.PLANSTARTDATE as PlanStartDate,
a.PLANENDDATE as PlanEndDate,
case  e.RELEASESTATUS
when 0 then 'Planned' 
when  1 then 'FirmPlanned'
when 2 then 'ReadyToRelease'
when 3 then 'Released'
when 4 then 'Completed'
when 5 then 'Closed'
when 6 then  'Pending' 
end AS Status,
pr.PRODUCTIONNUMBER AS ProductionNumber,
pr.PRODUCTIONDATE   AS ProductionDate
from TINDENTRESOURCE a, MEMPLOYEE  b , MMACHINE c, MRESOURCE d, TINDENTDETAIL e left outer join TPRODUCTIONDETAIL pd on (e.INDENTDETAILID = pd.INDENTDETAILID) left outer join TPRODUCTION pr on (pr.PRODUCTIONID = pd.PRODUCTIONID), TINDENT f, MALLOCATION g,MITEM i, MPROCESS j,
MUOM k, MRESOURCETYPE L
where a.EMPLOYEEID =b.EMPLOYEEID 
and a.MACHINEID =c.MACHINEID 
and a.RESOURCEID =d.RESOURCEID 
and a.INDENTDETAILID =e.INDENTDETAILID 
and e.INDENTID =f.INDENTID 
and e.ALLOCATIONID =g.ALLOCATIONID 
and e.ITEMID =i.ITEMID 
and f.PROCESSID =j.PROCESSID 
and k.UOMID =i.STOCKUOMID 
and a.RESOURCETYPEID =L.RESOURCETYPEID 
";

                //applying criteria
                Hql = ApplyActivityCriteria(Hql, CriteriaDTO, LoginDTO);
                // User criteria are applied after the caller's criteria and use the same column
                // mapping.
                Hql = ApplyActivityCriteria(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The ORDER BY is appended only after both criteria passes, so any conditions they
                // add stay inside the WHERE clause. Rows come grouped by employee, then machine,
                // then resource, in plan start order.
                Hql = Hql + "order by  a.EMPLOYEEID, a.MACHINEID,a.RESOURCEID,a.PLANSTARTDATE";
                // FirstNumber and MaxResult are passed through for paging, and the ordering above
                // makes the page boundaries stable.
                ResourceActivityRegisterDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<ResourceActivityRegisterDTO>(Hql, LoginDTO, FirstNumber, MaxResult, null);

                if (ResourceActivityRegisterDTOs.Count > 0)
                {
                    for (int i = 0; i < ResourceActivityRegisterDTOs.Count; i++)
                    {
                        // ProductionHrs holds minutes. For example, 135 becomes a TimeSpan of 2
                        // hours 15 minutes.
                        TimeSpan time = TimeSpan.FromMinutes(ResourceActivityRegisterDTOs[i].ProductionHrs);
                        // The whole-hours part comes from TotalHours rather than the Hours
                        // component, so durations over a day do not wrap. For example, 135 minutes
                        // gives "02" plus ":15", which is "02:15", and 1500 minutes gives "25:00"
                        // rather than "01:00".
                        string ProductionCalHrs = ((int)time.TotalHours).ToString("00") + time.ToString(@"\:mm");
                        ResourceActivityRegisterDTOs[i].ProductionCalHrs = Convert.ToString(ProductionCalHrs);
                    }
                }
              
                // The read runs inside the DAL's transaction, so it is committed before the list
                // is returned.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return ResourceActivityRegisterDTOs;
            }
            catch (Exception Ex)
            {
                // The null check covers a constructor failure, where there is no transaction to
                // roll back.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }

                // Rethrows the caught exception after the rollback.
                throw Ex;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Adds caller or user criteria to the resource activity SQL using the aliases a (indent
        /// resource), e (indent detail) and f (indent). It returns the SQL unchanged for null
        /// criteria.
        /// </summary>
        public string ApplyActivityCriteria(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // A null criteria leaves the SQL untouched, so ResourceActivity can pass
                // LoginDTO.UserCriteriaDTO without checking it.
                if (CriteriaDTO != null)
                {
                    // Both PeriodFromDate and PeriodToDate map to a.PLANSTARTDATE, so a period
                    // range bounds only the plan start date at both ends. Status filters on the
                    // raw RELEASESTATUS code, not on the label produced by the CASE.
                    string[,] FiledParam = new string[,]{
                            {"OUId","f.OUID"},
                            {"AllocationId","e.ALLOCATIONID"},
                            {"PeriodFromDate","a.PLANSTARTDATE"},
                            {"PeriodToDate","a.PLANSTARTDATE"},
                            {"InchargeId","f.RECEIVEDBYID"},
                            {"ProcessId","f.PROCESSID"},
                            {"WorkCenterId","f.WORKCENTERID"}, 
                            {"ItemId","e.ITEMID"}, 
                            {"EmployeeId","a.EMPLOYEEID"}, 
                            {"MachineId","a.MACHINEID"}, 
                            {"ResourceId","a.RESOURCEID"},
                            {"Status","e.RELEASESTATUS"},
                            {"ResourceTypeId","a.RESOURCETYPEID"},
                    };

                    // The framework helper's result replaces the SQL string.
                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, FiledParam, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Finds the indent detail immediately before the given one within the login's work OU and
        /// checks it. When that earlier work order has Nature other than 2, NestingPlanId of -1 and
        /// Status of 1, it must have at least one indent resource, or a NotFoundException names its
        /// indent number. Otherwise the walk recurses to the detail before that, until it runs out
        /// of earlier details or a check throws.
        /// </summary>
        public List<PreviousWorkOrderDTO> PreviousWorkOrder(
       int IndentDetailId,
       LoginDTO LoginDTO)
        {
         Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                string Hql = "";
                // Each call, including each recursive one, opens its own lazy-loading DAL and
                // transaction.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The inner query left-joins each requested detail to every detail with a smaller
                // id and keeps the largest such id. For a requested detail 50 whose lower ids
                // include 42 and 47, PreviousIndentDetailId is 47. When there is no lower id,
                // Isnull turns the result into -1. PreviousIndentId is a separate Max over
                // INDENTID, and the outer join to TINDENT on that id and the OU supplies the
                // indent fields.
                Hql = @"SELECT 
                dd.CurrectIndentDetailId  AS CurrectIndentDetailId,
                dd.PreviousIndentDetailId AS PreviousIndentDetailId,
                a.INDENTNUMBER            AS IndentNumber,
                a.INDENTID                AS IndentId,
                a.INDENTDATE              AS IndentDate,
                a.REFERENCENUMBER         AS ReferenceNumber,
                a.REFERENCEDATE           AS ReferenceDate,
                dd.NestingPlanId          AS NestingPlanId,
                a.NATURE                  AS Nature,
                a.STATUS                  AS Status,
                dd.ReleseStatus           AS ReleseStatus
            FROM   (SELECT a.INDENTDETAILID             AS CurrectIndentDetailId,
                        Isnull(Max(b.INDENTDETAILID), -1) AS PreviousIndentDetailId,
                        Isnull(Max(b.INDENTID), -1)       AS PreviousIndentId,
                        a.NESTINGPLANID                   AS NestingPlanId,
                        a.RELEASESTATUS                   AS ReleseStatus
                    FROM   TINDENTDETAIL a
                        LEFT OUTER JOIN TINDENTDETAIL b
                        ON ( a.INDENTDETAILID > b.INDENTDETAILID )
                    WHERE  a.INDENTDETAILID IN( :indentdetailid )  
                    GROUP  BY a.INDENTDETAILID,
                            a.NESTINGPLANID,a.RELEASESTATUS)dd,
                    TINDENT a
                WHERE  dd.PreviousIndentId = a.INDENTID  and a.OUID =:ouid 
";

                // The names and values are matched by position, so :indentdetailid takes
                // IndentDetailId and :ouid takes LoginDTO.WorkOUId.
                string[] StringParam = new string[] { "indentdetailid", "ouid" };
                object[] ObjectParam = new object[] { IndentDetailId, LoginDTO.WorkOUId };
                // The named parameters are resolved into the query string before it is executed.
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, StringParam, ObjectParam);

                // Read with no paging, so every matching row comes back, but only the first row
                // drives the checks below.
                List<PreviousWorkOrderDTO> PreviousWorkOrderDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<PreviousWorkOrderDTO>(Hql, LoginDTO, -1, -1, null);

                // No row, or -1 from the Isnull default, means there is no earlier indent detail,
                // so the walk stops here without error.
                if (PreviousWorkOrderDTOs.Count == 0 || PreviousWorkOrderDTOs[0].PreviousIndentDetailId == -1)
                {
                    //No more data
                }
                else if (PreviousWorkOrderDTOs[0].Nature != 2 && PreviousWorkOrderDTOs[0].NestingPlanId == -1 && PreviousWorkOrderDTOs[0].Status == 1)
                {
                    
                        // Loads the indent resources attached to the previous indent detail.
                        IList<IndentResource> IndentResource = GenericNhibernateLazyLoadingFrameDAL.GetCondition<IndentResource>("IndentDetail.Id", PreviousWorkOrderDTOs[0].PreviousIndentDetailId, OperationType.Equal, LoginDTO, 0, 0, null);
                     
                     // An empty result means the previous work order has no resources assigned.
                     // This throws, the catch block rolls back, and the error passes up through
                     // every recursive level to the original caller.
                     if (IndentResource.Count == 0)
                     {                        
                             // The message ends with the previous work order's indent number so
                             // the user knows which one needs resources.
                             throw new NotFoundException("Resource not Assigned for the previous workorder please assign the resource for the workorder number. "+ PreviousWorkOrderDTOs[0].IndentNumber);
                     }
                }
                else
                {
                    // Steps one detail further back. The list returned here still holds only this
                    // level's rows; the deeper call matters through any exception it raises.
                    PreviousWorkOrder(PreviousWorkOrderDTOs[0].PreviousIndentDetailId, LoginDTO);
                }
                // Reached only if no check threw at this level or any deeper one.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return PreviousWorkOrderDTOs;
            }
            catch (Exception Ex)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }

                throw Ex;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns one row per machine per indent resource planned on that machine over the chosen
        /// date, with work center, machine type, resource type and work order details. The date
        /// comes from a plandate criterion. Machines with nothing planned still appear once, with
        /// defaulted work order columns.
        /// </summary>
        public List<DailyResourcePlanDTO> GetResourceForMachineWisePlan(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Hql = "";

                string WorkOrderBooked = "";
                // Scans every section and attribute for a plandate field, compared
                // case-insensitively. If several are present, the last one wins. The value is used
                // only through the :productiondate placeholder, because the criteria mapping has
                // no plandate entry.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "plandate")
                            {
                                // Convert.ToString turns a null FieldValue into an empty string
                                // rather than null.
                                WorkOrderBooked = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }

                    }
                }

                // Created after the criteria scan, so an exception during the scan reaches the
                // catch block with the DAL still null and no rollback.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // OUTER APPLY runs the inner query once per machine, matching indent resources
                // whose plan range covers the chosen date. Machines with no match still return one
                // row, with the Isnull defaults: 0, empty text, getdate() for dates and '00:00'
                // for durations. BalanceQuantity is the posted PLANNED minus GOODQUANTITY minus
                // EXCESSSHORTAGEQUANTITY.
                Hql = @"select w.WORKCENTERID as WorkCenterId,w.WORKCENTERCODE as  WorkCenterCode, 
w.WORKCENTERNAME as WorkCenterName, 
rt.RESOURCETYPEID as ResourceTypeId, 
rt.RESOURCETYPECODE as ResourceTypecode,rt.RESOURCETYPENAME as ResourceTypeName,
mt.MACHINETYPEID as MachineTypeId, 
mt.MACHINETYPECODE as MachineTypeCode, 
mt.MACHINETYPENAME as MachineTypeName,
m.MACHINEID as MachineId,m.MACHINECODE as MachineCode, 
m.MACHINENAME as MachineName,m.MACHINESTATUS as MachineStatus,
isnull(ind.INDENTID,0) as IndentId, isnull(ind.INDENTNUMBER,'') as IndentNumber,
isnull(ind.INDENTDATE,getdate()) as IndentDate,isnull(ind.CombinedIndent,'') as CombinedIndent,
isnull(ind.ITEMID,0) as ItemId,isnull(ind.ITEMCODE,'') as ItemCode,isnull(ind.ITEMname,'') as ItemName, 
isnull(ind.SKUID,0) as SKUId,isnull(ind.SKUCODE,'') as SKUCode,isnull(ind.skuname,'') as SKUName,
isnull(ind.PLANNEDQUANTITY,0) as PlannedQuantity, isnull(ind.BalanceQuantity,0) as BalanceQuantity,
isnull(ind.PLANDURATION,0) as PlanDuration,isnull([DBO].MINUTESTODURATION(ind.PLANDURATION),'00:00') as PlanDurationInHrs,
isnull(ind.PLANSTARTDATE,getdate()) as PlanStartDate,isnull(ind.PLANSTARTTIME,0) as PlanStartTime ,
isnull(ind.PLANENDDATE,getdate()) as PlanEndDate,isnull(ind.PLANENDTIME,0) as PlanEndTime,isnull(ind.processid,0) as ProcessId,isnull(ind.PROCESSCODE,'') as ProcessCode 
,isnull(ind.PROCESSNAME,'') as ProcessName,
 isnull([DBO].MINUTESTODURATION(ind.PLANSTARTTIME),'00:00') as StartTimeInHrs,
isnull([DBO].MINUTESTODURATION(ind.PLANENDTIME),'00:00') as EndTimeInHrs,
isnull(ind.INDENTRESOURCEID,0) as IndentResourceId
from
MRESOURCETYPE  rt,
MMACHINETYPE MT,
MMACHINE M
outer apply
    (select  
   i.indentid, i.indentnumber,i.INDENTDATE,
ci.indentnumber CombinedIndent,mi.ITEMID ,mi.ITEMCODE , mi.itemname, ms.SKUID,ms.skucode ,ms.skuname,
id.PLANNEDQUANTITY ,
pid.PLANNED - pid.GOODQUANTITY - pid.EXCESSSHORTAGEQUANTITY BalanceQuantity,
ir.PLANSTARTDATE ,ir.PLANSTARTTIME ,ir.PLANENDDATE ,ir.PLANENDTIME ,
ir.PLANDURATION  , p.PROCESSCODE ,p.PROCESSNAME,pid.PROCESSID,ir.INDENTRESOURCEID
     from  
   tindent i,
TINDENTDETAIL id,
TINDENTRESOURCE ir,
tindent CI,
mitem mi,
msku ms,
TPOSTEDINDENTDETAIL pid,
mprocess P
     where
       i.indentid          =  id.INDENTID
 and id.INDENTDETAILID   =  ir.INDENTDETAILID
 and i.COMBINEINDENTID   =  ci.INDENTID
 and id.ITEMID           =  mi.itemid
 and id.SKUID            =  ms.skuid
 and id.INDENTDETAILID   =  pid.INDENTDETAILID
 and i.PROCESSID         =  p.PROCESSID
 and ir.MACHINEid         =  m.MACHINEID  
 and ir.PLANSTARTDATE      <=  ':productiondate' 
 and ir.PLANENDDATE        >=  ':productiondate' 
      ) ind    
, mworkcenter W
 where
   rt.machinetypeid  =  mt.machinetypeid
and  m.MACHINETYPEID   =  mt.MACHINETYPEID
and  m.WORKCENTERID    =  w.WORKCENTERID
";

                // The placeholder sits inside single quotes in the query, so the date becomes a
                // string literal. Any single quote in the value is doubled so it stays within that
                // literal.
                Hql = Hql.Replace(":productiondate", WorkOrderBooked.Replace("'", "''"));

                //applying criteria
                Hql = ApplyGetResourceForMachineWisePlan(Hql, CriteriaDTO, LoginDTO);
                // User criteria go through the same mapping, which refers only to the m, rt and w
                // aliases of the outer query.
                Hql = ApplyGetResourceForMachineWisePlan(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Paging is applied with FirstNumber and MaxResult.
                List<DailyResourcePlanDTO> DailyResourcePlanDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<DailyResourcePlanDTO>(Hql, LoginDTO, FirstNumber, MaxResult, null);

                GenericNhibernateLazyLoadingFrameDAL.Commit();

                return DailyResourcePlanDTOs;


            }
            catch (Exception Ex)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }

                throw Ex;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Lists machines together with their work center, machine type and resource type, with no
        /// work order data, one page at a time. It reads the plandate criterion and uses the same
        /// criteria mapping as the machine-wise plan.
        /// </summary>
        public List<DailyResourcePlanDTO> GetResourceForResourceIdleTime(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string Hql = "";

                string WorkOrderBooked = "";
                // Same plandate scan as in GetResourceForMachineWisePlan; the last matching
                // attribute wins.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "plandate")
                            {
                                WorkOrderBooked = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }

                    }
                }

                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);



                // Adds a join condition that the machine-wise query lacks: the resource type must
                // also match the machine type's RESOURCETYPEID, besides sharing its machine type
                // id.
                Hql = @"select w.WORKCENTERID as WorkCenterId,w.WORKCENTERCODE as  WorkCenterCode, 
w.WORKCENTERNAME as WorkCenterName, 
rt.RESOURCETYPEID as ResourceTypeId, 
rt.RESOURCETYPECODE as ResourceTypecode,rt.RESOURCETYPENAME as ResourceTypeName,
mt.MACHINETYPEID as MachineTypeId, 
mt.MACHINETYPECODE as MachineTypeCode, 
mt.MACHINETYPENAME as MachineTypeName,
m.MACHINEID as MachineId,m.MACHINECODE as MachineCode, 
m.MACHINENAME as MachineName,m.MACHINESTATUS as MachineStatus
from
MRESOURCETYPE  rt,
MMACHINETYPE MT,
MMACHINE M
, mworkcenter W
 where
   rt.machinetypeid  =  mt.machinetypeid
and  m.MACHINETYPEID   =  mt.MACHINETYPEID
and  m.WORKCENTERID    =  w.WORKCENTERID
and  rt.RESOURCETYPEID     =  MT.RESOURCETYPEID 
";



                Hql = Hql.Replace(":productiondate", WorkOrderBooked);

                //applying criteria
                Hql = ApplyGetResourceForMachineWisePlan(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyGetResourceForMachineWisePlan(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Paging is applied with FirstNumber and MaxResult, then the transaction is
                // committed before returning.
                List<DailyResourcePlanDTO> DailyResourcePlanDTOs = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<DailyResourcePlanDTO>(Hql, LoginDTO, FirstNumber, MaxResult, null);

                GenericNhibernateLazyLoadingFrameDAL.Commit();

                return DailyResourcePlanDTOs;


            }
            catch (Exception Ex)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }

                throw Ex;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Shared criteria mapping for GetResourceForMachineWisePlan and
        /// GetResourceForResourceIdleTime. Both queries define the m, rt and w aliases it refers
        /// to. It returns the SQL unchanged for null criteria.
        /// </summary>
        public string ApplyGetResourceForMachineWisePlan(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Maps criteria field names to machine, resource type and work center columns.
                    // DepartmentId and ProcessId filter on the work center, and everything else
                    // filters on the machine or resource type.
                    string[,] FiledParam = new string[,]{
                            {"OUId","m.OUID"},
                            {"MachineTypeId","m.MACHINETYPEID"},
                            {"ResourceTypeId","rt.resourcetypeid"},
                            {"WorkCenterId","m.WORKCENTERID"}, 
                            {"DepartmentId","w.DEPARTMENTID"}, 
                            {"MachineId","m.MACHINEID"}, 
                            {"ProcessId","w.PROCESSID"}
                    };

                    sql = CommonFunctionFrameDAL.ApplyCriteria(sql, FiledParam, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }





        #endregion


    }
}
