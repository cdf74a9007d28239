/*
 * Builds a JSON picklist of forecast sets. It loads only the Id, Code and Name fields of
 * ForeCastSet rows that match the caller's criteria through the NHibernate generic DAL, converts
 * them to picklist DTOs and serializes the result.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.ForeCastSet;
using TalraVia.Poco;

namespace Evrenia.MMBLL.ForeCastSet
{
    using ForeCastSet = TalraVia.Poco.ForeCastSet;

    public class ForeCastSetBLL : IForeCastSetBLL
    {
        public string GetSelectListForeCastSet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            IEnumerable<ForeCastSetPicklistDTO> ForeCastSetPicklistDTO = null;
            try
            {
                List<ForeCastSet> lstForeCastSet = new List<ForeCastSet>();
                // The -1, -1 arguments sit where GetSelectListHeat passes FirstNumber and
                // MaxResult, so this picklist takes no paging values from the caller. Only the
                // three named fields are loaded.
                lstForeCastSet = GenericFrameDAL.GetGenericCriteriaLoadFields<ForeCastSet>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);
                ForeCastSetPicklistDTO = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ForeCastSetPicklistDTO>(lstForeCastSet);
                return CommonFunctionFrameDAL.SerializeJson<IEnumerable<ForeCastSetPicklistDTO>>(ForeCastSetPicklistDTO);
            }
            catch (Exception ExceptionType)
            {
                // Any failure in loading, converting or serializing is rethrown unchanged. Nothing
                // is written, so there is nothing to roll back.
                throw ExceptionType;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericFrameDAL = null;
                ForeCastSetPicklistDTO = null;
            }
        }
    }
}
