/*
 * Builds HQL queries over the Allocation entity, aliased "allocation", and narrows them with
 * caller criteria. Each Apply* method pairs criteria keys with HQL property paths and passes the
 * query text through the framework's ApplyCriteria. When the criteria object is null, it returns
 * the text unchanged. GetAllocationList starts from a projection that ends in "where 1=1", applies
 * the caller's criteria and then the login's user criteria, and runs it for AllocationDTO rows.
 * GetAllocation and GetAllocationNew instead resolve named parameters with ChangedByNamedParam and
 * load whole Allocation entities. GetAllocationNew first rewrites each comma-separated id list
 * through ToIntegerList.
 */
using Evrenia.FrameworkDAL;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using System;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.Allocation;
using NHibernate;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using System.Globalization;

namespace TalraVia.CustomCode.Allocation
{
    public partial class AllocationDAL : IAllocationDAL
    {
        /// <summary>
        /// Source-side filter: every key maps to a path on the allocation row itself, never on
        /// AllotedAllocation. The query passed in must use the alias "allocation", because every
        /// path below starts with it.
        /// </summary>
        public string ApplyGetPendingSource(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL FrameworkCommonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Column 0 is the key looked up in the CriteriaDTO and column 1 is the HQL
                    // path it filters. The declared size [9, 2] must equal the row count, or the
                    // initializer does not compile, so adding a key means changing both.
                    string[,] ParameterArray = new string[9, 2] { 
                        { "Nature", "allocation.Nature" } ,   
                        { "BizTransactionTypeId", "allocation.BizTransactionType.Id" } , 
                        { "BizTransactionClassId", "allocation.BizTransactionType.BIZTransactionTypeClassId" } ,
                        { "BizTransactionId", "allocation.BizTransactionType.BIZTransaction.Id" } ,
                        { "ObjectHeaderTypeId", "allocation.ObjectHeaderType.Id" } , 
                        { "ObjectHeaderId", "allocation.ObjectHeaderId" } , 
                        { "ObjectTypeId", "allocation.ObjectType.Id" },
                        { "ObjectId", "allocation.ObjectId" } ,
                        { "ProcessId", "allocation.Process.Id" } 
                        
                    };
                    // Runs only when criteria exist; a null CriteriaDTO leaves the query text
                    // exactly as it came in.
                    Hql = FrameworkCommonFunctionDAL.ApplyCriteria(Hql, ParameterArray, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                FrameworkCommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Target-side filter: the Alloted* keys filter the linked AllotedAllocation.
        /// BizTransactionId, ProcessId and the Use* keys filter the allocation's own columns. This
        /// side has no plain BizTransactionTypeId key, so callers reach the own transaction type
        /// through UseBizTransactionTypeId instead.
        /// </summary>
        public string ApplyGetPendingTarget(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL FrameworkCommonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Eleven rows, matching the declared [11, 2] size. UseBizTransactionTypeId and
                    // UseBizTransactionClassId point at the same paths that BizTransactionTypeId
                    // and BizTransactionClassId use in the source mapping.
                    string[,] ParameterArray = new string[11, 2] { 
                        { "Nature", "allocation.Nature" } ,   
                        { "BizTransactionId", "allocation.BizTransactionType.BIZTransaction.Id" } ,                         
                        { "AllotedBizTransactionTypeId", "allocation.AllotedAllocation.BizTransactionType.Id" } , 
                        { "AllotedBizTransactionClassId", "allocation.AllotedAllocation.BizTransactionType.BIZTransactionTypeClassId" },
                        { "AllotedHeaderTypeId", "allocation.AllotedAllocation.ObjectHeaderType.Id" } ,                         
                        { "AllotedHeaderId", "allocation.AllotedAllocation.ObjectHeaderId" } , 
                        { "AllotedObjectTypeId", "allocation.AllotedAllocation.ObjectType.Id" },
                        { "AllotedObjectId", "allocation.AllotedAllocation.ObjectId" } ,
                        { "ProcessId", "allocation.Process.Id" } ,
                        { "UseBizTransactionTypeId", "allocation.BizTransactionType.Id" } , 
                        { "UseBizTransactionClassId", "allocation.BizTransactionType.BIZTransactionTypeClassId" } 
                    };
                    Hql = FrameworkCommonFunctionDAL.ApplyCriteria(Hql, ParameterArray, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                FrameworkCommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Returns a flat projection of each allocation together with its linked alloted allocation
        /// and process. It is filtered twice by ApplyAllocationList and executed by the generic
        /// NHibernate DAL.
        /// </summary>
        public List<AllocationDTO> GetAllocationList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            try
            {
                string Hql = " ";
                // Paths such as allocation.AllotedAllocation.BizTransactionType.Code are implicit
                // joins, which HQL treats as inner joins. Rows whose referenced association is
                // null therefore drop out of the result. The trailing "where 1=1" leaves the
                // statement open for the conditions the criteria step adds.
                Hql = @"Select  
            allocation.Id as AllocationId, 
            allocation.BizTransactionType.Id as BizTransactionTypeId, 
            allocation.BizTransactionType.Code as BizTransactionTypeCode, 
            allocation.BizTransactionType.Name as BizTransactionTypeName,         
            allocation.ObjectHeaderType.Id as ObjectHeaderTypeId, 
            allocation.ObjectHeaderType.Code as ObjectHeaderTypeCode, 
            allocation.ObjectHeaderType.Name as ObjectHeaderTypeName, 
            allocation.ObjectHeaderId as AllocationObjectHeaderId, 
            allocation.ObjectType.Id as ObjectTypeId, 
            allocation.ObjectType.Code as ObjectTypeCode, 
            allocation.ObjectType.Name as ObjectTypeName, 
            allocation.ObjectId as AllocationObjectId, 
            allocation.Type as AllocationType, 
            allocation.Nature as AllocationNature, 
    
            allocation.AllotedAllocation.Id as AllotedAllocationId, 
            allocation.AllotedAllocation.BizTransactionType.Id as AllotedBizTransactionTypeId, 
            allocation.AllotedAllocation.BizTransactionType.Code as AllotedBizTransactionTypeCode, 
            allocation.AllotedAllocation.BizTransactionType.Name as AllotedBizTransactionTypeName, 
            allocation.AllotedAllocation.BizTransactionType.BIZTransactionTypeClassId as AllotedBizTransactionClassId, 
            allocation.AllotedAllocation.ObjectHeaderType.Id as AllotedHeaderTypeId, 
            allocation.AllotedAllocation.ObjectHeaderType.Code as AllotedHeaderTypeCode, 
            allocation.AllotedAllocation.ObjectHeaderType.Name as AllotedHeaderTypeName, 
            allocation.AllotedAllocation.ObjectHeaderId as AllocationAllotedHeaderId, 
            allocation.AllotedAllocation.ObjectType.Id as AllotedObjectTypeId, 
            allocation.AllotedAllocation.ObjectType.Code as AllotedObjectTypeCode, 
            allocation.AllotedAllocation.ObjectType.Name as AllotedObjectTypeName, 
            allocation.AllotedAllocation.ObjectId as AllocationAllotedObjectId, 
            allocation.Quantity as AllocationQuantity, 
            allocation.RejectedQuantity as AllocationRejectedQuantity, 
            allocation.ReworkQuantity as AllocationReworkQuantity, 
            allocation.OtherQuantity as AllocationOtherQuantity, 
            allocation.Process.Id as ProcessId, 
            allocation.Process.Code as ProcessCode, 
            allocation.Process.Name as ProcessName 
        from   
            Allocation allocation
        where  
            1=1  
";
                // The caller's own criteria are applied first.
                Hql = ApplyAllocationList(Hql, CriteriaDTO, LoginDTO);
                // The login's user criteria are then applied through the same mapping, so both
                // sets restrict the same query. LoginDTO itself must not be null because it is
                // dereferenced here. A null UserCriteriaDTO is skipped by the null check in
                // ApplyAllocationList.
                Hql = ApplyAllocationList(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                return GenericDAL.GetDistinctFieldsFromEachTableQuery<AllocationDTO>(Hql, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericDAL = null;
            }
        }
        /// <summary>
        /// The widest mapping, used by GetAllocationList for both passes. It has 19 rows covering
        /// Type, the allocation's own columns and the AllotedAllocation columns, so criteria for
        /// either side can be combined in one call.
        /// </summary>
        public string ApplyAllocationList(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL FrameworkCommonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // BizTransactionTypeId and UseBizTransactionTypeId map to the same path, as do
                    // BizTransactionClassId and UseBizTransactionClassId. Criteria built for
                    // either the source or the target mapping therefore also work here.
                    string[,] ParameterArray = new string[19, 2] { 
                        { "Nature", "allocation.Nature" } ,
                        { "Type", "allocation.Type" } , 
                        { "BizTransactionId", "allocation.BizTransactionType.BIZTransaction.Id" } , 
                        { "BizTransactionTypeId", "allocation.BizTransactionType.Id" } , 
                        { "BizTransactionClassId", "allocation.BizTransactionType.BIZTransactionTypeClassId" } ,
                        { "ObjectHeaderTypeId", "allocation.ObjectHeaderType.Id" } , 
                        { "ObjectHeaderId", "allocation.ObjectHeaderId" } , 
                        { "ObjectTypeId", "allocation.ObjectType.Id" },
                        { "ObjectId", "allocation.ObjectId" } ,
                        { "ProcessId", "allocation.Process.Id" } ,                         
                        { "AllotedBizTransactionTypeId", "allocation.AllotedAllocation.BizTransactionType.Id" } , 
                        { "AllotedBizTransactionClassId", "allocation.AllotedAllocation.BizTransactionType.BIZTransactionTypeClassId" } ,
                        { "AllotedBizTransactionId", "allocation.AllotedAllocation.BizTransactionType.BIZTransaction.Id" } ,
                        { "AllotedHeaderTypeId", "allocation.AllotedAllocation.ObjectHeaderType.Id" } , 
                        { "AllotedHeaderId", "allocation.AllotedAllocation.ObjectHeaderId" } , 
                        { "AllotedObjectTypeId", "allocation.AllotedAllocation.ObjectType.Id" },
                        { "AllotedObjectId", "allocation.AllotedAllocation.ObjectId" } ,
                        { "UseBizTransactionTypeId", "allocation.BizTransactionType.Id" } , 
                        { "UseBizTransactionClassId", "allocation.BizTransactionType.BIZTransactionTypeClassId" } 
                    };
                    Hql = FrameworkCommonFunctionDAL.ApplyCriteria(Hql, ParameterArray, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                FrameworkCommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Loads whole Allocation entities with Type fixed at 0 that match all six ids exactly.
        /// Every argument is required, since each one becomes an equality condition.
        /// </summary>
        public IList<TalraVia.Poco.Allocation> GetAllocation(int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId, int ProcessId, int Nature, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL FrameworkCommonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                string Hql = @"Select  
                allocation  
                from
                Allocation allocation
                where  
                1=1  
                and allocation.Type = 0 
                and allocation.Nature = :nature                
                and allocation.ObjectHeaderType.Id = :objectheadertypeid
                and allocation.ObjectHeaderId = :objectheaderid
                and allocation.ObjectType.Id = :objecttypeid
                and allocation.ObjectId = :objectid
                and allocation.Process.Id = :processid  
";
                // Names and values pair up by array position, not by their order in the query
                // text. "nature" is last here although it comes first in the HQL, so both arrays
                // must be reordered together.
                string[] NamedParamArray = new string[] { "objectheadertypeid", "objectheaderid", "objecttypeid", "objectid", "processid", "nature" };
                object[] NamedColumnArray = new object[] { ObjectHeaderTypeId, ObjectHeaderId, ObjectTypeId, ObjectId, ProcessId, Nature };
                // The returned string is what gets executed, so parameter values are placed into
                // the query text here rather than bound later by NHibernate.
                Hql = FrameworkCommonFunctionDAL.ChangedByNamedParam(Hql, NamedParamArray, NamedColumnArray);

                return GenericDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.Allocation>(Hql, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericDAL = null;
                FrameworkCommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Like GetAllocation, but each argument is a comma-separated id list matched with "in".
        /// For example, ProcessId "4,9" accepts allocations of process 4 or process 9.
        /// </summary>
        public IList<TalraVia.Poco.Allocation> GetAllocationNew(string ObjectHeaderTypeId, string ObjectHeaderId, string ObjectTypeId, string ObjectId, string ProcessId, string Nature, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL FrameworkCommonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                string Hql = @"Select 
                allocation 
                from  
                Allocation allocation
                where 
                1=1 
                and allocation.Type = 0
                and allocation.Nature in ( :nature)              
                and allocation.ObjectHeaderType.Id in (:objectheadertypeid)
                and allocation.ObjectHeaderId in ( :objectheaderid)
                and allocation.ObjectType.Id in ( :objecttypeid)
                and allocation.ObjectId in ( :objectid)
                and allocation.Process.Id in ( :processid)  
";
                string[] NamedParamArray = new string[] { "objectheadertypeid", "objectheaderid", "objecttypeid", "objectid", "processid", "nature" };
                // Every list is rewritten to plain integers before it enters the query text; for
                // example, " 3, 07,12" becomes "3,7,12". A part that is not an integer throws
                // here, before any query is built.
                object[] NamedColumnArray = new object[] { ToIntegerList(ObjectHeaderTypeId), ToIntegerList(ObjectHeaderId), ToIntegerList(ObjectTypeId), ToIntegerList(ObjectId), ToIntegerList(ProcessId), ToIntegerList(Nature) };
                Hql = FrameworkCommonFunctionDAL.ChangedByNamedParam(Hql, NamedParamArray, NamedColumnArray);

                return GenericDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.Allocation>(Hql, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericDAL = null;
                FrameworkCommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Parses each comma-separated part as an Int32 and joins the results back with commas and
        /// no spaces. A null or empty input is returned as it is, without parsing.
        /// </summary>
        private static string ToIntegerList(string Values)
        {
            if (string.IsNullOrEmpty(Values))
            {
                return Values;
            }
            // An empty part, such as the middle of "1,,2" or a trailing comma, reaches int.Parse
            // as an empty string and throws FormatException.
            string[] Parts = Values.Split(',');
            for (int i = 0; i < Parts.Length; i++)
            {
                // NumberStyles.Integer allows surrounding whitespace and a leading sign, so "+5"
                // becomes "5" and "-5" stays "-5". Decimals or group separators throw
                // FormatException, and values outside the Int32 range throw OverflowException. The
                // invariant culture keeps parsing and output independent of the thread's culture.
                Parts[i] = int.Parse(Parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            return string.Join(",", Parts);
        }
    }
}
