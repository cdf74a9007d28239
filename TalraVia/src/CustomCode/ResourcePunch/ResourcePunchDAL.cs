/*
 * Builds query text for picklists of machines and employees found on indent resources, for the
 * newest punch of a resource, and for a paged punch report, then runs that text through the
 * framework's data-access objects. Each query method starts from fixed text and passes it twice
 * through its matching Apply method. The first pass uses the caller's criteria and the second uses
 * the logged-in user's criteria, so both sets narrow the result. Each Apply method gives
 * ApplyCriteria a mapping from criteria names to query columns, and returns the text unchanged for
 * null criteria. The two lazy-loading methods commit on success and roll back on failure before
 * rethrowing.
 */
using TalraVia.DTO.ResourcePunch;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Data.Common;

namespace TalraVia.CustomCode.ResourcePunch
{
    /// <summary>
    /// Holds no fields; each call creates its own data-access and helper objects and drops them in
    /// finally, so no state carries from one call to the next.
    /// </summary>
    public  class ResourcePunchDAL  : IResourcePunchDAL
    {

        /// <summary>
        /// Returns the machines that appear on indent resources, as Id, Code and Name rows read by
        /// GetDistinctFieldsFromEachTableQuery, filtered by the caller's criteria and then by the
        /// user's own criteria.
        /// </summary>
        public List<TalraVia.DTO.Machine.MachinePicklistDTO> MachinePicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL genericGraphDAL = new  GenericNhibernateFrameDAL();
            try
            {
                string Hql = "";
                // Joins IndentResource to Machine on the machine id and drops rows whose machine
                // id is -1; the where clause opens with 1=1, which is always true, so the Apply
                // step can add its conditions after it.
                Hql = @"Select  
            indentresource.Machine.Id as Id, 
            machine.Code as Code, 
            machine.Name as Name 
          from IndentResource indentresource,Machine machine 
          where 1=1 
          and indentresource.Machine.Id <> -1 
          and indentresource.Machine.Id=machine.Id
";


                Hql = ApplyMachine(Hql, CriteriaDTO, LoginDTO);
                // The user's criteria run second on the already filtered text, so a row must pass
                // both sets; ApplyMachine skips a null UserCriteriaDTO, but a null LoginDTO fails
                // on this line.
                Hql = ApplyMachine(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                return genericGraphDAL.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Machine.MachinePicklistDTO>(Hql, LoginDTO);


            }
            catch (Exception exp)
            {                              
                throw exp;
            }
            finally
            {
                genericGraphDAL = null;
            }
        }


        /// <summary>
        /// Returns the query text unchanged when CriteriaDTO is null; otherwise ApplyCriteria
        /// rewrites it from the mapping, and any exception from that call goes back to the caller.
        /// </summary>
        public string ApplyMachine(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
         ICommonFunctionFrameDAL  commonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria name with the query path it filters, e.g. a
                    // WorkOrder value is tested against indentresource.IndentDetail.Id; the paths
                    // use the indentresource alias, so this mapping fits only queries that declare
                    // that alias.
                    string[,] fieldMapping = { { "WorkOrder", @"indentresource.IndentDetail.Id" }, { "ResourceType", @"indentresource.ResourceType.Id" }, { "Employee", @"indentresource.Employee.Id" }, { "Machine", @"indentresource.Machine.Id" } };
                   Hql = commonFunction.ApplyCriteria(Hql, fieldMapping, CriteriaDTO, LoginDTO);                   
                }
                return Hql;
            }
            catch (Exception exp)
            {              
                throw exp;
            }
            finally
            {
                commonFunction = null;
            }
        }


        /// <summary>
        /// Same shape as MachinePicklist, but joins IndentResource to Employee, leaves out employee
        /// id -1 and returns EmployeePicklistDTO rows.
        /// </summary>
        public List<Evrenia.PayrollDAL.DTO.Employee.EmployeePicklistDTO> EmployeePicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL genericGraphDAL = new  GenericNhibernateFrameDAL();
            try
            {
                string Hql = "";
                Hql = @"Select  
           indentresource.Employee.Id as Id, 
           employee.Code as Code, 
           employee.Name as Name 
         from IndentResource indentresource,Employee employee 
         where 1=1 
         and indentresource.Employee.Id <> -1 
         and indentresource.Employee.Id=employee.Id
";


                Hql = ApplyEmployee(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyEmployee(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                return genericGraphDAL.GetDistinctFieldsFromEachTableQuery<Evrenia.PayrollDAL.DTO.Employee.EmployeePicklistDTO>(Hql, LoginDTO);


            }
            catch (Exception exp)
            {                              
                throw exp;
            }
            finally
            {
                genericGraphDAL = null;
            }
        }


        public string ApplyEmployee(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
         ICommonFunctionFrameDAL  commonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Same mapping as ApplyMachine, so one criteria set narrows both picklists in
                    // the same way.
                    string[,] fieldMapping = { { "WorkOrder", @"indentresource.IndentDetail.Id" }, { "ResourceType", @"indentresource.ResourceType.Id" }, { "Employee", @"indentresource.Employee.Id" }, { "Machine", @"indentresource.Machine.Id" } };
                   Hql = commonFunction.ApplyCriteria(Hql, fieldMapping, CriteriaDTO, LoginDTO);                   
                }
                return Hql;
            }
            catch (Exception exp)
            {              
                throw exp;
            }
            finally
            {
                commonFunction = null;
            }
        }


        /// <summary>
        /// Reads the newest punch for the filtered resource: top(1) with the descending sort on
        /// PUNCHDATETIME keeps only the latest matching row, e.g. of punches at 08:00 and 12:30
        /// only the 12:30 one is returned.
        /// </summary>
        public List<TalraVia.DTO.ResourcePunch.ResourceStatusDTO> ResourceStatus(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericGraphDAL = null;
            try
            {
                // Built inside try so the catch block's null check covers a failed construction;
                // once this line succeeds, the object is either committed or rolled back before
                // the method ends.
                genericGraphDAL = new  GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Hql = "";
                Hql = @"Select  
           top(1) 
           resourcepunch.RESOURCEPUNCHID as ResourcePunchId, 
           resourcepunch.RESOURCEID as ResourceId, 
           resourcepunch.EMPLOYEEID as EmployeeId, 
           resourcepunch.MACHINEID as MachineId, 
           resourcepunch.WORKORDERID as WorkOrderId, 
           resourcepunch.ALLOCATIONID as AllocationId, 
           resourcepunch.TASKID as TaskId, 
           resourcepunch.PUNCHDATETIME as PunchDateTime, 
           resourcepunch.STATUS as Status, 
           resourcepunch.QUANTITY as Quantity 
                 
         from TResourcePunch resourcepunch 
         where 1=1
";


                Hql = ApplyResource(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyResource(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The sort is appended only after both filter passes, because the conditions must
                // come before the order by clause.
                Hql = Hql + "order by resourcepunch.PUNCHDATETIME desc\r\n";

                List<TalraVia.DTO.ResourcePunch.ResourceStatusDTO> iList =  genericGraphDAL.ExceuteSelectQuery<TalraVia.DTO.ResourcePunch.ResourceStatusDTO>(Hql, LoginDTO);

                // Commit closes the work begun by this object even though only a select ran; on
                // failure the catch rolls back instead.
                genericGraphDAL.Commit();
                return iList;

            }
            catch (Exception exp)
            {              
                if (genericGraphDAL != null)
                {
                    genericGraphDAL.Rollback();
                }                
                throw exp;
            }
            finally
            {
                genericGraphDAL = null;
            }
        }


        public string ApplyResource(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
         ICommonFunctionFrameDAL  commonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Maps criteria to the raw TResourcePunch columns under the resourcepunch
                    // alias; unlike the picklist mappings it adds Resource, Task and Allocation
                    // and has no ResourceType entry.
                    string[,] fieldMapping = { { "WorkOrder", @"resourcepunch.WORKORDERID" },  { "Employee", @"resourcepunch.EMPLOYEEID" },  { "Machine", @"resourcepunch.MACHINEID" }, { "Resource", @"resourcepunch.RESOURCEID" }, { "Task", @"resourcepunch.TASKID" }, { "Allocation", @"resourcepunch.ALLOCATIONID" } };
                   Hql = commonFunction.ApplyCriteria(Hql, fieldMapping, CriteriaDTO, LoginDTO);                   
                }
                return Hql;
            }
            catch (Exception exp)
            {              
                throw exp;
            }
            finally
            {
                commonFunction = null;
            }
        }


        /// <summary>
        /// Builds the punch report over nine joined tables. With count true it returns one row
        /// holding the total and does not use FirstNumber or MaxResult. Otherwise it returns one
        /// page sorted by indent date and then punch time.
        /// </summary>
        public List<TalraVia.DTO.ResourcePunch.ResourcePunchReportDTO> GetResourcePunchReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool count = false)
        {
            IGenericLazyLoadingFrameDAL genericGraphDAL = null;
            try
            {
                genericGraphDAL = new  GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Hql = "";
                // All the joins are inner joins written in the where clause, so a punch is
                // reported only if every linked row exists; e.g. a punch whose MACHINEID has no
                // MMACHINE row, or whose resource has no MITEM row, is left out of both the page
                // and the count.
                Hql = @"SELECT
                b.IndentNumber as IndentNumber,
                b.INDENTDATE as IndentDate,
                a.RESOURCEPUNCHID as ResourcePunchId,
                a.PUNCHDATETIME as PunchDateTime,
                c.RESOURCECODE as ResourceCode,
                c.RESOURCENAME as ResourceName,
                c.SERVICEFROMDATE as ServiceFromDate,
                c.SERVICETODATE as ServiceToDate,
                c.ITEMID as ResourceItemId,
                d.ItemCode as ItemCode,
                d.ITEMNAME as ItemName,
                e.RESOURCETYPECODE as ResourceTypeCode,
                e.RESOURCETYPENAME as ResourceTypeName,
                f.MACHINEID as MachineId,
                f.MACHINECODE as MachineCode,
                f.MACHINENAME as MachineName,
                g.EMPLOYEEID as EmployeeId,
                g.EMPLOYEECODE as EmployeeCode,
                g.EMPLOYEENAME as EmployeeName,
                h.ALLOCATIONID as AllocationId,
                h.ALLOCATIONNAME as AllocationName,
                i.TASKID as TaskId,
                i.TASKNUMBER as TaskNumber,
                i.TASKDESCRIPTION as TaskDescription,
                i.TASKDATE as TaskDate
                from
                TRESOURCEPUNCH a,
                TINDENT b,
                MRESOURCE c,
                MITEM d,
                MRESOURCETYPE e,
                MMACHINE f,
                MEMPLOYEE g,
                MALLOCATION h,
                TTASK i
                where
                1=1
                and a.WORKORDERID= b.INDENTID
                and a.RESOURCEID= c.RESOURCEID
                and c.ITEMID= d.ITEMID
                and c.RESOURCETYPEID= e.RESOURCETYPEID
                and a.MACHINEID= f.MACHINEID
                and a.EMPLOYEEID= g.EMPLOYEEID
                and a.ALLOCATIONID= h.ALLOCATIONID
                and a.TASKID= i.taskid
";


                Hql = ApplyResourcePunchReport(Hql, CriteriaDTO, LoginDTO);
                // Both filter passes finish before the count or page branch, so the count and the
                // page are built from the same conditions and agree with each other.
                Hql = ApplyResourcePunchReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                List<TalraVia.DTO.ResourcePunch.ResourcePunchReportDTO> iList = new List<TalraVia.DTO.ResourcePunch.ResourcePunchReportDTO>();
                if (count)
                {
                    // In count mode one row is returned, holding only NumberOfRecords; the sort is
                    // left out of the counted query.
                    TalraVia.DTO.ResourcePunch.ResourcePunchReportDTO CountDTO = new TalraVia.DTO.ResourcePunch.ResourcePunchReportDTO();
                    CountDTO.NumberOfRecords = genericGraphDAL.TotalCountSql(Hql, LoginDTO, true);
                    iList.Add(CountDTO);
                }
                else
                {
                    Hql = Hql + "order by b.INDENTDATE,a.PUNCHDATETIME\r\n";

                    // The result list is cast from the return value of ExceuteSelectQuery. Each
                    // aliased column fills the ResourcePunchReportDTO property with the same name.
                    // FirstNumber and MaxResult give the page.
                    iList = genericGraphDAL.ExceuteSelectQuery<TalraVia.DTO.ResourcePunch.ResourcePunchReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                }

                // Runs in both modes, after either the count query or the page query.
                genericGraphDAL.Commit();
                return iList;

            }
            catch (Exception exp)
            {              
                if (genericGraphDAL != null)
                {
                    genericGraphDAL.Rollback();
                }                
                throw exp;
            }
            finally
            {
                genericGraphDAL = null;
            }
        }


        /// <summary>
        /// Returns Hql unchanged for a null criteria set; the mapping uses the report's one-letter
        /// table aliases a, b, c and e, so it fits only the report query.
        /// </summary>
        public string ApplyResourcePunchReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
         ICommonFunctionFrameDAL  commonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // PeriodFromDate and PeriodToDate both map to a.PunchDateTime, so a period
                    // filter is tested on the punch time, not on the indent date; OUId is tested
                    // on the indent's b.OUId.
                    string[,] fieldMapping = { { "IndentId", @"b.IndentId" }, { "ResourcePunchId", @"a.ResourcePunchId" }, { "ResourceId", @"a.ResourceId" }, { "ItemId", @"c.ItemId" }, { "ResourceTypeId", @"e.ResourceTypeId" }, { "OUId", @"b.OUId" }, { "PeriodFromDate", @"a.PunchDateTime" }, { "PeriodToDate", @"a.PunchDateTime" } };
                   Hql = commonFunction.ApplyCriteria(Hql, fieldMapping, CriteriaDTO, LoginDTO);                   
                }
                return Hql;
            }
            catch (Exception exp)
            {              
                throw exp;
            }
            finally
            {
                commonFunction = null;
            }
        }

    }
}
