/*
 * Wraps item data-access calls for the business layer. Each method creates its own ItemDAL, passes
 * the caller's criteria and login straight through, and returns the result as a string. Lists are
 * turned into JSON by a pooled common-function helper, which is created per call and disposed in
 * the finally block, so calls share no state. The master report method serves either a page of
 * rows or a record total, chosen by a flag.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.Item;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.Poco.Reporting;
namespace Evrenia.MMBLL.Item
{
    public partial class ItemBLL : IItemBLL
    {
        #region Get Item Details
        /// <summary>
        /// Fetches item detail rows from the DAL for the given criteria and login and returns them
        /// as one JSON array string. Exceptions are rethrown after the finally block has disposed
        /// the helper.
        /// </summary>
        public string GetItemDetailsFromTransaction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL objPooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL ObjItemDAL = new ItemDAL();

            try
            {
                String stritemDetailDTOJson = "";

                List<ItemDetailsDTO> lstItemDetailsDTO = ObjItemDAL.GetItemDetailsFromTransaction(CriteriaDTO, LoginDTO);

                stritemDetailDTOJson = objPooledCommonFunctionFrameDAL.SerializeJson<List<ItemDetailsDTO>>(lstItemDetailsDTO);

                return stritemDetailDTOJson;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

                // This runs on both success and failure, because the helper is created before the
                // try and nothing else holds it.
                objPooledCommonFunctionFrameDAL.Dispose();
                ObjItemDAL = null;
            }

        }
        #endregion

        public string GetItemSelectlistFromQuery(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL objPooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL ObjItemDAL = new ItemDAL();

            try
            {
                String stritemDTOJson = "";

                // This is the same fetch-then-serialize sequence as the detail lookup, but it
                // produces a JSON list of picklist entries.
                List<ItemPicklistDTO> lstItemDTO = ObjItemDAL.GetItemSelectlistFromQuery(CriteriaDTO, LoginDTO);

                stritemDTOJson = objPooledCommonFunctionFrameDAL.SerializeJson<List<ItemPicklistDTO>>(lstItemDTO);

                return stritemDTOJson;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objPooledCommonFunctionFrameDAL.Dispose();
                ObjItemDAL = null;
            }
        }

        public string UpdateRouting(int RoutingId, int ItemId, LoginDTO LoginDTO)
        {

            IItemDAL objItemDAL = new ItemDAL();
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            try
            {
                // The routing and item ids go to the DAL unchanged, and its string result is
                // returned as is, with no serialization here.
                return objItemDAL.UpdateRouting(RoutingId, ItemId, LoginDTO);
            }
            catch (Exception Ex)
            {
                if (objGenericLazyLoadingFrameDAL != null) objGenericLazyLoadingFrameDAL.Rollback();
                throw Ex;
            }
            finally
            {
                objItemDAL = null;
                objGenericLazyLoadingFrameDAL = null;
            }
        }

        #region Item Master Reports
        /// <summary>
        /// FromNumber, ToNumber and the sort field go to the DAL together. Count decides whether
        /// the method returns serialized rows or only a total.
        /// </summary>
        public string GetItemMasterReportDetails(int FromNumber, int ToNumber, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, string Orderbyfield, bool Count = false)
        {
            PooledCommonFunctionFrameDAL objPooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL objItemDAL = new ItemDAL();
            try
            {
                string JsonData = "";
                if (!Count)
                {
                    IList<ItemMasterReport> GetItemMasterReportDetails = objItemDAL.GetItemMasterReport(CriteriaDTO, LoginDTO, FromNumber, ToNumber, Orderbyfield, false);
                    JsonData = objPooledCommonFunctionFrameDAL.SerializeJson<IList<ItemMasterReport>>(GetItemMasterReportDetails);
                }
                else
                {
                    IList<ItemMasterReport> GetItemMasterReportDetails = objItemDAL.GetItemMasterReport(CriteriaDTO, LoginDTO, FromNumber, ToNumber, Orderbyfield, Count);
                    // In count mode the total is read from NumberOfReocrds on the first returned
                    // row, so the DAL must return at least one row. A total of 42 comes back as
                    // the plain string "42", not as JSON.
                    JsonData = GetItemMasterReportDetails[0].NumberOfReocrds.ToString();
                }
                return JsonData;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                objPooledCommonFunctionFrameDAL.Dispose();
                objItemDAL = null;
            }
        }
        #endregion
    }
}
