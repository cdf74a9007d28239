/*
 * Reads discount prices for a given OuId and criteria through DiscountPriceDAL and returns them as
 * JSON, and saves a batch of discount prices in one unit of work. SaveDiscount draws one sequence
 * number per DTO, new or not, gives those numbers to new rows by list position, updates existing
 * rows, then commits once, or rolls back and rethrows on any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.Item;
using TalraVia.CustomCode.Item;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.DiscountPrice;
using TalraVia.CustomCode.DiscountPrice;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace Evrenia.MMBLL.DiscountPrice
{
   public class DiscountPriceBLL:IDiscountPriceBLL
    {
        #region LoadDiscount

        /// <summary>
        /// The filter DTO list comes from DiscountPriceDAL.GetDiscount and is serialized as
        /// returned; any exception is rethrown to the caller.
        /// </summary>
        public string LoadDiscount(int OuId,Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IDiscountPriceDAL _DiscountPriceDAL = new DiscountPriceDAL();
            ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                List<DiscountPriceFilterDTO> DiscountPriceDTOList = _DiscountPriceDAL.GetDiscount(OuId, CriteriaDTO, LoginDTO);
                   
                return _CommonFunctionDAL.SerializeJson<List<DiscountPriceFilterDTO>>(DiscountPriceDTOList);
            }
            catch (Exception ex)
            {
                
                throw ex;
            }

            finally
            {
                _DiscountPriceDAL = null;
                _CommonFunctionDAL = null;
                

            }

        }

        #endregion


        #region SaveDiscount

        public bool SaveDiscount(List<DiscountPriceDTO> DiscountPriceDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _GenericNhibernateLazyLoadingFrameDAL = null;

            ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();

            try
            {
                _GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                //Convert to Poco
                List<TalraVia.Poco.DiscountPrice> PocoList = new List<TalraVia.Poco.DiscountPrice>();
                // The block size is the full DTO count, so updates also use up numbers; e.g. four
                // DTOs reserve four numbers even when only one is new.
                FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoNumberObj = _GenericNhibernateLazyLoadingFrameDAL.GetNumber(DiscountPriceDTOs.Count, "DISCOUNTPRICE", LoginDTO);


                for (int i = 0; i < DiscountPriceDTOs.Count; i++)
                {

                    TalraVia.Poco.DiscountPrice Poco = _CommonFunctionDAL.GenericConversionDToToPoco<TalraVia.Poco.DiscountPrice>(DiscountPriceDTOs[i]);

                    // Standard fields are assigned to every row before the insert-or-update choice
                    // is made.
                    Poco = _GenericNhibernateLazyLoadingFrameDAL.StandardFieldAssiging("DiscountPrice", Poco, LoginDTO, true);
                    PocoList.Add(Poco);


                }

                // j advances for every row, so a new row's Id is StartNumber plus its list index;
                // e.g. StartNumber 300 with new rows at indexes 1 and 3 gives Ids 301 and 303.
                int j = 0;
                for (int i = 0; i < DiscountPriceDTOs.Count; i++)
                {
                    // New versus existing is decided by the DTO's DiscountPriceId, not the POCO's
                    // Id, and existing rows go through SaveOrUpdate.
                    if (DiscountPriceDTOs[i].DiscountPriceId == 0)
                    {
                        PocoList[i].Id = AutoNumberObj.StartNumber + j;
                        _GenericNhibernateLazyLoadingFrameDAL.Save(PocoList[i], LoginDTO);

                    }
                    else
                    {
                        _GenericNhibernateLazyLoadingFrameDAL.SaveOrUpdate(PocoList[i], LoginDTO);


                    }
                    j++;
                }
                _GenericNhibernateLazyLoadingFrameDAL.Commit();
              
                return true;
            }
            catch (Exception ex)
            {
                if (_GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    _GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _GenericNhibernateLazyLoadingFrameDAL = null;
                _CommonFunctionDAL = null;

            }
        }

        #endregion
    }
}
