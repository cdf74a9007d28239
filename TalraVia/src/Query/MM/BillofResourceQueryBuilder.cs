/*
 * Holds query text as string constants for bill-of-resource lookups. Some are entity-style queries
 * over BillOfResource, Employee, Resource, Machine, Asset and RoutingVersionDetail; others are
 * table-level SQL over the routing and bill-of-resource tables. Most end in an open where clause
 * that starts with 1=1, so a caller can append any number of and-conditions without checking which
 * one comes first. The class has no methods or state: a caller picks a constant, appends filters
 * and binds any named parameters.
 */
using System;
using System.Linq;

namespace TalraVia.Query.MM
{
    public class BillofResourceQueryBuilder
    {
        public const string GET_BILL_OF_RESOURCE = "Select  \r\n                    billofresource \r\n            from\r\n                    BillOfResource billofresource\r\n            where 1=1\r\n";
        /// <summary>
        /// Sums three columns over every matched row into one result row; with no matching rows,
        /// SQL SUM gives null rather than zero.
        /// </summary>
        public const string GET_BILL_OF_RESOURCE_TOTAL = "Select  \r\n                    Sum(billofresource.NUMBEROFRESOURCES)   TotalNumberOfResources, \r\n                    Sum(billofresource.RESOURCEWORKLOAD)    TotalResourceWorkLoad,\r\n                    Sum(billofresource.TIMEREQUIRED)        TotalTimeRequired\r\n            FROM  \r\n                    BillOfResource billofresource\r\n            where 1=1\r\n";
        /// <summary>
        /// The employee, resource, machine and asset queries all alias their columns as Id, Code
        /// and Name, so each resource kind yields the same three-column shape.
        /// </summary>
        public const string GET_EMPLOYEE_RESOURCE = "Select  \r\n                    employee.Id as Id, \r\n                    employee.Code as Code, \r\n                    employee.Name as Name \r\n            from\r\n                     Employee employee \r\n            where 1=1\r\n";
        public const string GET_RESOURCE_RESOURCE = "Select  \r\n                    resource.Id as Id, \r\n                    resource.Code as Code, \r\n                    resource.Name as Name \r\n            from\r\n                    Resource resource \r\n            where 1=1\r\n";
        public const string GET_MACHINE_RESOURCE = "Select  \r\n                    machine.Id as Id, \r\n                    machine.Code as Code, \r\n                    machine.Name as Name \r\n            from\r\n                    Machine machine \r\n            where 1=1\r\n";
        public const string GET_ASSET_RESOURCE = "Select  \r\n                    asset.Id as Id, \r\n                    asset.Code as Code, \r\n                    asset.Name as Name \r\n            from\r\n                    Asset asset \r\n            where 1=1\r\n";
        /// <summary>
        /// Joins routing to its versions and their detail rows through the routing and version ids;
        /// the next constant builds the same query, differing only in whitespace.
        /// </summary>
        public const string GET_ROUTINGVERSION_DETAIL = " SELECT \r\n                    a.ITEMID as ItemId ,c.PROCESSID as ProcessId,c.ROUTINGDETAILID as RoutingDetailId,b.VERSION as Version \r\n            FROM \r\n                    MROUTING a ,MROUTINGVERSION b , MROUTINGVERSIONDETAIL c \r\n            WHERE \r\n                    1=1  \r\n                    AND a.ROUTINGID=b.ROUTINGID \r\n                    AND b.ROUTINGVERSIONID =c.ROUTINGVERSIONID \r\n";
        public const string GET_ROUTINGVERSION_DETAIL_WORKCENTERWISE = "SELECT\r\n                     a.ITEMID as ItemId ,c.PROCESSID as ProcessId,c.ROUTINGDETAILID as RoutingDetailId,b.VERSION as Version\r\n            FROM\r\n                    MROUTING a ,MROUTINGVERSION b , MROUTINGVERSIONDETAIL c\r\n            WHERE\r\n                    1=1 \r\n                    AND a.ROUTINGID=b.ROUTINGID\r\n                    AND b.ROUTINGVERSIONID =c.ROUTINGVERSIONID\r\n";
        /// <summary>
        /// Distinct collapses rows that repeat the same version, work center, dates, type, item,
        /// routing detail, operation and nesting plan combination.
        /// </summary>
        public const string GET_BOR_VERSION = "Select distinct a.VERSION as Version,a.WORKCENTERID as WorkCenterId ,a.FROMDATE as FromDate,a.TODATE as ToDate,a.TYPE as Type,a.ITEMID as ItemId,a.ROUTINGDETAILID as RoutingDetailId ,a.ROUTINGOPERATIONID as RoutingOperationId,a.NESTINGPLANID as NestingPlanId  \r\n            from MBILLOFRESOURCE a\r\n            where 1=1\r\n";
        /// <summary>
        /// Is complete as written, taking itemid, processid and workcenterid parameters; sorting by
        /// version descending puts rows from the highest routing version first.
        /// </summary>
        public const string GET_ROUTINGVERSIONDETAIL_FOR_BOR_WORKCENTER = "Select a\r\n            from RoutingVersionDetail a,RoutingVersion b, Routing c \r\n            where 1=1\r\n            and a.RoutingVersion.Id  =b.Id \r\n            and b.Routing.Id =c.Id  \r\n            and c.Item.Id =:itemid\r\n            and a.Process.Id =:processid\r\n            and a.WorkCenter.Id =:workcenterid\r\n            order by b.Version desc\r\n";
        /// <summary>
        /// Sets ToDate on BillOfResource rows picked by id and version.
        /// </summary>
        public const string UPDATE_MBILLOFRESOURCE = "UPDATE BillOfResource rv SET rv.ToDate=':todate'\r\n             where rv.Id :borids and rv.Version=:version \r\n";
    }
}
