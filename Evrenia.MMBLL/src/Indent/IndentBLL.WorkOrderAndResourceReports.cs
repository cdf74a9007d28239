/*
 * Indent report endpoints for the business layer, returning each result as a JSON string. Every
 * method creates fresh data-access and common-function objects, runs one query on the indent or
 * indent-resource data layer, and serializes the returned list with SerializeJson. Only
 * GetRoutingIndent opens an NHibernate lazy-loading unit, committing it after serialization and
 * rolling it back on failure. MultiProcessReport can instead return just a record count.
 * Exceptions are rethrown to the caller, and each finally block clears the local references.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.Indent;
using TalraVia.CustomCode.IndentResourceDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace Evrenia.MMBLL.Indent
{
    public partial class IndentBLL : IIndentBLL
    {
        /// <summary>
        /// Returns the routing indent rows for RoutingId as JSON, wrapped in a lazy-loading unit
        /// that is committed on success and rolled back on failure.
        /// </summary>
        public String GetRoutingIndent(int RoutingId, LoginDTO LoginDTO)
        {
            // Declared as null before the try so the catch block can tell whether the unit was
            // ever created.
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IIndentDAL _IIndentDAL = new IndentDAL();
            try
            {
                // The unit is built from the login but is not passed to the GetRoutingIndent DAL
                // call, which receives only the routing id and login.
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<TalraVia.DTO.Indent.RoutingIndentDTO> _List = _IIndentDAL.GetRoutingIndent(RoutingId, LoginDTO);
                String Out = _ICommonFunctionFrameDAL.SerializeJson<List<TalraVia.DTO.Indent.RoutingIndentDTO>>(_List);
                // Commit runs only after serialization succeeds, so a serialization exception
                // still reaches the rollback path.
                _IGenericLazyLoadingFrameDAL.Commit();
                return Out;
            }
            catch (Exception ex)
            {
                // If the constructor above threw, the variable is still null, and this check keeps
                // a NullReferenceException from replacing the original exception.
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }
                // Rollback happens first, then the same exception object goes back to the caller.
                throw ex;
            }
            finally
            {
                // Only the local references are cleared here; this method makes no Dispose call on
                // any of the three objects.
                _IGenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
                _IIndentDAL = null;
            }
        }

        /// <summary>
        /// Serializes the generated work orders matching the criteria; no lazy-loading unit is
        /// opened, so there is no commit or rollback step here.
        /// </summary>
        public String GeneratedWorkOrder(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IIndentDAL _IIndentDAL = new IndentDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<TalraVia.DTO.Indent.WorkOrderGeneratedDTO> _List = _IIndentDAL.GeneratedWorkOrder(CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<TalraVia.DTO.Indent.WorkOrderGeneratedDTO>>(_List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IIndentDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Uses the indent-resource data layer rather than the indent one, and returns its resource
        /// report list as JSON.
        /// </summary>
        public String GetIndentResourceDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IIndentResourceDAL _IIndentResourceDAL = new IndentResourceDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<TalraVia.DTO.Indent.IndentResourceReportDTO> _List = _IIndentResourceDAL.GetIndentResourceReport(CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<TalraVia.DTO.Indent.IndentResourceReportDTO>>(_List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IIndentResourceDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Type, FirstNumber and MaxResult are forwarded unchanged, so any paging or type filtering
        /// is decided inside the DAL query.
        /// </summary>
        public String WorkOrderShortage(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IIndentDAL _IIndentDAL = new IndentDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<TalraVia.DTO.Indent.WorkOrderShortageDTO> _List = _IIndentDAL.WorkOrderShortage(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<TalraVia.DTO.Indent.WorkOrderShortageDTO>>(_List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IIndentDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns one page of resource activity register rows, with FirstNumber and MaxResult
        /// passed straight through to the DAL.
        /// </summary>
        public String ResourceActivity(int FirstNumber, int MaxResult,CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IIndentResourceDAL _IIndentResourceDAL = new IndentResourceDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<TalraVia.DTO.Indent.ResourceActivityRegisterDTO> _List = _IIndentResourceDAL.ResourceActivity(FirstNumber,MaxResult,CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<TalraVia.DTO.Indent.ResourceActivityRegisterDTO>>(_List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IIndentResourceDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Produces the same DailyResourcePlanDTO JSON shape as GetResourceForResourceIdleTime;
        /// only the DAL query differs.
        /// </summary>
        public String GetResourceForMachineWisePlan(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IIndentResourceDAL _IIndentResourceDAL = new IndentResourceDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<TalraVia.DTO.Indent.DailyResourcePlanDTO> _List = _IIndentResourceDAL.GetResourceForMachineWisePlan(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<TalraVia.DTO.Indent.DailyResourcePlanDTO>>(_List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IIndentResourceDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

    /// <summary>
    /// Shares its return type and paging parameters with GetResourceForMachineWisePlan, but calls
    /// the idle-time query.
    /// </summary>
    public String GetResourceForResourceIdleTime(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IIndentResourceDAL _IIndentResourceDAL = new IndentResourceDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<TalraVia.DTO.Indent.DailyResourcePlanDTO> _List = _IIndentResourceDAL.GetResourceForResourceIdleTime(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<TalraVia.DTO.Indent.DailyResourcePlanDTO>>(_List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IIndentResourceDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Works in two modes: with Count false it returns the page of report rows as JSON, and
        /// with Count true it returns only the total record count as plain text.
        /// </summary>
        public String MultiProcessReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IIndentDAL _IIndentDAL = new IndentDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Starts as an empty string, but each branch below assigns Out before it is
                // returned.
                string Out = "";
                if (Count == false)
                {
                    // The literal false asks the DAL for the data rows in this branch.
                    List<TalraVia.DTO.Indent.MultiProcessReortDTO> _List = _IIndentDAL.MultiProcessReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Out = _ICommonFunctionFrameDAL.SerializeJson<List<TalraVia.DTO.Indent.MultiProcessReortDTO>>(_List);
                }
                else
                {
                    // In this branch Count is always true, so the DAL is asked for its count form
                    // of the query.
                    List<TalraVia.DTO.Indent.MultiProcessReortDTO> _List = _IIndentDAL.MultiProcessReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count is read from the first row's NumberOfRecords, so for example a
                    // value of 42 returns "42". An empty list throws ArgumentOutOfRangeException,
                    // which the catch block rethrows.
                    Out = _List[0].NumberOfRecords.ToString();
                }
                return Out;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IIndentDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns the multi-process picklist entries for the criteria as JSON, with no paging
        /// parameters.
        /// </summary>
        public String MultiProcessPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IIndentDAL _IIndentDAL = new IndentDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<TalraVia.DTO.Indent.MultiProcessPicklistDTO> _List = _IIndentDAL.MultiProcessPicklist(CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<TalraVia.DTO.Indent.MultiProcessPicklistDTO>>(_List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IIndentDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
    }
}
