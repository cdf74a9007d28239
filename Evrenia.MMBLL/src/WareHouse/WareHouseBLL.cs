/*
 * Reads warehouses through the generic NHibernate data layer and returns them as JSON strings.
 * GetSelectListWareHouse fetches only the Id, Code and Name columns for the given criteria, turns
 * the rows into picklist DTOs and serializes that list. GetWareHouse loads one warehouse in a
 * lazy-loading session, replaces its comma-separated store id list with the matching store names,
 * serializes the DTO and then commits the session. If the session was opened, a failure rolls it
 * back, and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.WareHouse;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.MMBLL.WarpingProduction;
using Evrenia.FrameworkDAL.DTO.Login;


namespace Evrenia.MMBLL.WareHouse
{
    public class WareHouseBLL : IWareHouseBLL
    {

        #region GetSelectListWareHouse
        public string GetSelectListWareHouse(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            IEnumerable<WareHousePickListDTO> WareHousePicklistDTOList = null;
            try
            {
                List<TalraVia.Poco.WareHouse> WarehousePOCOList = new List<TalraVia.Poco.WareHouse>();
                // The field list limits the columns fetched to the three the picklist DTO is
                // filled from.
                WarehousePOCOList = GenericFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.WareHouse>("Id,Code,Name",
                           -1, -1, LoginDTO, CriteriaDTO);
                
                WareHousePicklistDTOList = CommonFunctionDAL.GenericConversionPocoListToPicklist<WareHousePickListDTO>(WarehousePOCOList);

                return CommonFunctionDAL.SerializeJson<IEnumerable<WareHousePickListDTO>>(WareHousePicklistDTOList);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionDAL = null;
                GenericFrameDAL = null;
                WareHousePicklistDTOList = null;
            }

        }
        #endregion GetSelectListWareHouse

        #region GetWareHouse
        public string GetWareHouse(int WareHouseId, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();

            try
            {

                GenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                TalraVia.Poco.WareHouse WareHousePOCO = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.WareHouse>(WareHouseId, LoginDTO);
                WareHouseDTO WareHouseDTO = CommonFunctionDAL.GenericConversionPocoToDToFast<WareHouseDTO>(WareHousePOCO);
                string WareHouseStoreNameList = "";
                // An empty string, the text "NONE" and null all count as "no stores" and take the
                // else branch.
                string WareHouseStoreList = WareHouseDTO.WareHouseStoreIds;
                if (WareHouseStoreList != "" && WareHouseStoreList != "NONE" && WareHouseStoreList != null)
                {
                    string[] WarehouseStoreSPlit = WareHouseStoreList.Split(',');
                    if (WarehouseStoreSPlit.Length != 0)
                    {
                        // The lookup starts at index 1, so the entry before the first comma is
                        // never resolved; for ",12,15" stores 12 and 15 are loaded and their names
                        // joined.
                        for (int i = 1; i < WarehouseStoreSPlit.Length; i++)
                        {
                            // A non-numeric or empty entry, as in "12,,15", makes Convert.ToInt32
                            // throw, and the session is rolled back in the catch block.
                            int StoreId = Convert.ToInt32(WarehouseStoreSPlit[i]);
                            TalraVia.Poco.Store store = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Store>(StoreId, LoginDTO);
                            // The first resolved name starts the list without a separator, and
                            // later names are appended after a comma, e.g. "North,South".
                            if (i == 1)
                            {
                                WareHouseStoreNameList = store.Name;
                            }
                            else
                            {
                                WareHouseStoreNameList = WareHouseStoreNameList + ',' + store.Name;
                            }
                        }
                    }
                    // If the split yields a single element, no store is looked up and the names
                    // stay an empty string.
                    WareHouseDTO.WareHouseStoreNames = WareHouseStoreNameList;
                }
                else
                {
                    // Warehouses with no stores get the fixed pair "-1"/"NONE", so the caller
                    // always receives both fields filled.
                    WareHouseDTO.WareHouseStoreIds = "-1";
                    WareHouseDTO.WareHouseStoreNames = "NONE";
                }
                string WarehouseJsonString = CommonFunctionDAL.SerializeJson<WareHouseDTO>(WareHouseDTO);
                // The commit comes after serialization, so a serialization error still reaches the
                // rollback in the catch block.
                GenericLazyLoadingFrameDAL.Commit();

                return WarehouseJsonString;

            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionDAL = null;

            }
        }
        #endregion GetWareHouse

    }
}
