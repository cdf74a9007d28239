/*
 * Builds a JSON picklist of price categories. It loads only the Id, Code and Name fields of the
 * matching records through a GenericNhibernateFrameDAL, converts them to picklist DTOs, and
 * serializes that list into the returned string. Each call creates its own helpers, so calls share
 * no state.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.PriceCategory;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using System.Collections;


namespace Evrenia.MMBLL.PriceCategory
{
    public class PriceCategoryBLL: IPriceCategoryBLL
    {  
        public string GetSelectListPriceCategory(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericFrameDAL _IGenericFramDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IEnumerable<PriceCategoryPicklistDTO> lstPriceCategoryPicklistDTO = null;

            try
            {
                List<TalraVia.Poco.PriceCategory> lstPriceCategory = new List<TalraVia.Poco.PriceCategory>();

                // Only the three fields the picklist shows are requested, and CriteriaDTO and
                // LoginDTO are passed through to decide which records come back.
                lstPriceCategory = _IGenericFramDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.PriceCategory>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO, null);

                lstPriceCategoryPicklistDTO = _ICommonFunctionFrameDAL.GenericConversionPocoListToPicklist<PriceCategoryPicklistDTO>(lstPriceCategory);

                return _ICommonFunctionFrameDAL.SerializeJson<IEnumerable<PriceCategoryPicklistDTO>>(lstPriceCategoryPicklistDTO);


            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                // The finally block runs after the return expression has already produced the JSON
                // string, so clearing these locals does not change the result.
                _IGenericFramDAL = null;
                _ICommonFunctionFrameDAL = null;
                lstPriceCategoryPicklistDTO = null;
            }

        }



    }
}
