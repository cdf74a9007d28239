/*
 * Turns pending-allocation picklist queries into JSON strings for callers of AllocationBLL. Each
 * method makes its own CommonFunctionFrameDAL and AllocationDAL, asks the DAL for a list of DTOs
 * with the caller's criteria and login, and passes that list to SerializeJson. No state is kept
 * between calls, so the methods can be called in any order. Exceptions from the DAL or the
 * serializer are rethrown, and the finally blocks drop the local references either way. One method
 * picks its query by database type, so its paging arguments are used on some databases only.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.ServiceModel;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.Allocation;
using TalraVia.CustomCode;


using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Allocation;
using System.Linq.Expressions;
using Evrenia.FrameworkDAL.CustomCode;
using TalraVia.DTO.Store;
using Evrenia.AccountsDAL.DTO.Voucher;

namespace Evrenia.MMBLL.Allocation
{
    public partial class AllocationBLL : IAllocationBLL
    {
        /// <summary>
        /// Returns the rows from GetPendingNew as JSON. LoadFromAllocationPicklist makes the same
        /// DAL call on Oracle, so on that database both methods give the same result for the same
        /// criteria.
        /// </summary>
        public string GetPendingNewSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IAllocationDAL AllocationDAL = new AllocationDAL();

            try
            {
                string strJSON = "";
                List<AllocationNewDTO> AllocationNewDTO;
                AllocationNewDTO = AllocationDAL.GetPendingNew(CriteriaDTO, LoginDTO);
                strJSON = CommonFunction.SerializeJson<List<AllocationNewDTO>>(AllocationNewDTO);
                return strJSON;
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CommonFunction = null;
                AllocationDAL = null;
            }
        }

        /// <summary>
        /// Same flow as GetPendingNewSelectList but over the DAL's production-plan query. The JSON
        /// is an array of AllocationNewDTO in both methods, so one client type can read either
        /// result.
        /// </summary>
        public string GetPendingNewListForProductionPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IAllocationDAL AllocationDAL = new AllocationDAL();

            try
            {
                string JSONString = "";
                List<AllocationNewDTO> AllocationNewDTO;
                AllocationNewDTO = AllocationDAL.GetPendingNewListForProductionPlan(CriteriaDTO, LoginDTO);
                JSONString = CommonFunction.SerializeJson<List<AllocationNewDTO>>(AllocationNewDTO);
                return JSONString;
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CommonFunction = null;
                AllocationDAL = null;

            }
        }

        /// <summary>
        /// Serializes the DAL's pending-for-contract rows, again as a list of AllocationNewDTO.
        /// </summary>
        public string GetPendingForContract(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IAllocationDAL AllocationDAL = new AllocationDAL();

            try
            {
                string JSONString = "";
                List<AllocationNewDTO> AllocationNewDTO;
                AllocationNewDTO = AllocationDAL.GetPendingForContract(CriteriaDTO, LoginDTO);
                JSONString = CommonFunction.SerializeJson<List<AllocationNewDTO>>(AllocationNewDTO);
                return JSONString;
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CommonFunction = null;
                AllocationDAL = null;

            }
        }

        /// <summary>
        /// Unlike the other picklists here, the DAL returns RateDifferenceDTO rows, so the JSON
        /// carries their fields and not those of AllocationNewDTO. The local keeps the
        /// AllocationNewDTO name but holds rate-difference rows.
        /// </summary>
        public string GetSupplementaryInvoicePicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IAllocationDAL AllocationDAL = new AllocationDAL();

            try
            {
                string JSONString = "";
                List<RateDifferenceDTO> AllocationNewDTO;
                AllocationNewDTO = AllocationDAL.GetSupplementaryInvoicePicklist(CriteriaDTO, LoginDTO);
                JSONString = CommonFunction.SerializeJson<List<RateDifferenceDTO>>(AllocationNewDTO);
                return JSONString;
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CommonFunction = null;
                AllocationDAL = null;

            }
        }

        /// <summary>
        /// FirstNumber and MaxResult reach the DAL only on the non-Oracle path, where they are
        /// passed to AllocationDAL.LoadFromAllocationPicklist together with the criteria.
        /// </summary>
        public string LoadFromAllocationPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IAllocationDAL AllocationDAL = new AllocationDAL();

            try
            {

                string JSONString = "";


                // On Oracle the paging arguments are not used. The else branch calls
                // GetPendingNew, which takes no FirstNumber/MaxResult window, so it returns
                // whatever that query yields for the criteria.
                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    List<AllocationNewDTO> AllocationNewDTO;
                    AllocationNewDTO = AllocationDAL.LoadFromAllocationPicklist(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    JSONString = CommonFunction.SerializeJson<List<AllocationNewDTO>>(AllocationNewDTO);
                }
                else
                {
                    List<AllocationNewDTO> AllocationNewDTO;
                    AllocationNewDTO = AllocationDAL.GetPendingNew(CriteriaDTO, LoginDTO);
                    JSONString = CommonFunction.SerializeJson<List<AllocationNewDTO>>(AllocationNewDTO);
                }




                // Both branches serialize the same DTO type, so the caller gets one JSON shape
                // whatever the database type.
                return JSONString;
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CommonFunction = null;
                AllocationDAL = null;
            }
        }

    }
}
