/*
 * Returns measure types as a JSON picklist of Id, Code and Name, paged by the caller's FirstNumber
 * and MaxResult, or returns the text "0" when IsCount is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.MeasureType;
using TalraVia.Poco;

namespace Evrenia.MMBLL.MeasureType
{
    public class MeasureTypeBLL : IMeasureTypeBLL
    {
        public string GetSelectListMeasureType(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO
                                                    , LoginDTO LoginDTO, bool IsCount = false)
        {
            ICommonFunctionFrameDAL commonFunctionMeasureTypeFrameDALObject = new CommonFunctionFrameDAL();
            // The non-lazy data layer is used, so no Commit or Rollback is called in this method.
            IGenericFrameDAL GenericDALObject = new GenericNhibernateFrameDAL();
            IEnumerable<MeasureTypePicklistDTO> measureTypePicklistDTO = null;

            try
            {
                string returnResult = "";
                // With IsCount true no query runs and the string "0" is returned whatever
                // CriteriaDTO holds; with the default false, the matching rows are loaded and
                // serialized.
                if (!IsCount)
                {
                    List<TalraVia.Poco.MeasureType> measureTypePocoList = new List<TalraVia.Poco.MeasureType>();
                    // FirstNumber and MaxResult pass straight to the query, unlike the account and
                    // group picklists, which pass -1.
                    measureTypePocoList = GenericDALObject.GetGenericCriteriaLoadFields<TalraVia.Poco.MeasureType>("Id,Code,Name", FirstNumber, MaxResult,
                                                                            LoginDTO, CriteriaDTO, null);
                    measureTypePicklistDTO = commonFunctionMeasureTypeFrameDALObject.GenericConversionPocoListToPicklist<MeasureTypePicklistDTO>(measureTypePocoList);
                    returnResult = commonFunctionMeasureTypeFrameDALObject.SerializeJson<IEnumerable<MeasureTypePicklistDTO>>(measureTypePicklistDTO);
                }
                else
                {
                    returnResult = 0.ToString();
                }
                return returnResult;
            }
            catch (Exception SelectListMeasureTypeExceptionObject)
            {
                throw SelectListMeasureTypeExceptionObject;
            }
            finally
            {
                commonFunctionMeasureTypeFrameDALObject = null;
                GenericDALObject = null;
            }
        }
    }
}
