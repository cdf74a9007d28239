/*
 * Serves two item operations: one returns the slab price-list rows matching a quantity criteria as
 * a JSON string, and the other replaces item detail rows. The replacement deletes the stored rows
 * for each incoming detail's item and SKU, converts the details to persistence objects, reserves a
 * block of numbers for their ids, and saves them. The deletes and saves all go through one
 * data-access object and are committed together, or rolled back if any step throws.
 */
using System.Collections.Generic;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.DTO.Item;
using TalraVia.CustomCode.Item;
using TalraVia.DTO.PriceList;
using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;


namespace Evrenia.MMBLL.Item
{
    public partial class ItemBLL : IItemBLL
    {
        #region SlabRate
        /// <summary>
        /// To Get Slab Rate From Item Quantity.
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetSlabRateFromQuantity(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The pooled helper is disposed in the finally block whether the fetch succeeds or
            // throws.
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                string Json = "";

                // The data layer applies the criteria; this method only turns the returned list
                // into a string.
                List<PriceListDetailDTO> PriceListDetailDTOs = IItemDAL.GetSlabRateFromQuantity(CriteriaDTO, LoginDTO);
                Json = PooledCommonFunctionFrameDAL.SerializeJson(PriceListDetailDTOs);
                return Json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
                IItemDAL = null;
            }
        }
        #endregion

        #region Item Detail
        public bool NewSaveItemDetails(List<ItemDetailDTO> ItemDetailDTOs, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            try
            {
                // Starts at one and gains one per detail, since every detail takes a new number
                // below, so the count asked for is one more than the number of rows.
                int NosOfId = 1;
                // The deletes, number request and saves all run through this one object, so they
                // share the Commit or Rollback called on it below.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<ItemDetail> ItemDetails = new List<ItemDetail>();
                for (int i = 0; i < ItemDetailDTOs.Count; i++)
                {
                    // All deletes run before any save. So if two details share an item and SKU,
                    // both new rows are kept rather than the second replacing the first.
                    string itemDetaildeleteqry = "DELETE FROM MITEMDETAIL WHERE ITEMID =" + ItemDetailDTOs[i].ItemId + " and SKUID=" + ItemDetailDTOs[i].SKUId + "";
                    IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(itemDetaildeleteqry, LoginDTO);
                    ItemDetail ItemDetail = new ItemDetail();
                    ItemDetail = ICommonFunctionFrameDAL.GenericConversionDToToPoco<ItemDetail>(ItemDetailDTOs[i]);
                    ItemDetails.Add(ItemDetail);
                }
                for (int i = 0; i < ItemDetails.Count; i++)
                {
                    NosOfId++;
                }
                // Numbers come from the "ITEM" sequence. For example, with three details NosOfId
                // is 4, and the ids become StartNumber, StartNumber+1 and StartNumber+2, which
                // leaves the fourth reserved number unassigned.
                AutoNumberDTO AutoNumberDTO = IGenericLazyLoadingFrameDAL.GetNumber(NosOfId, "ITEM", LoginDTO);
                Int32 counter = 0;
                for (int i = 0; i < ItemDetails.Count; i++)
                {
                    // counter advances in step with i, so ids follow the order of the input list.
                    ItemDetails[i].Id = AutoNumberDTO.StartNumber + counter;
                    IGenericLazyLoadingFrameDAL.Save<ItemDetail>(ItemDetails[i], LoginDTO);
                    counter++;
                }

                IGenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // If the data-access constructor throws, the reference is still null and there is
                // nothing to roll back.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
                ICommonFunctionFrameDAL = null;
                IGenericLazyLoadingFrameDAL = null;
            }

        }
        #endregion
    }
}
