/*
 * Returns the Diecut rows that match the caller's criteria as a JSON array of DiecutPicklistDTO,
 * loading only their Id and Number.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.Diecut;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace Evrenia.MMBLL.Diecut
{
    public class DiecutBLL:IDiecutBLL
    {

        #region GetSelectListDiecut

        public string GetSelectListDiecut(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();

            IGenericFrameDAL _GenericNhibernateLazyLoadingDAL = new GenericNhibernateFrameDAL();
            IEnumerable<DiecutPicklistDTO> DTOList = null;

            try
            {
                List<TalraVia.Poco.Diecut> PocoList = new List<TalraVia.Poco.Diecut>();
                // The field list names only Id and Number, and the two -1 arguments are passed to
                // the DAL as given; the POCO list is then mapped to picklist DTOs and serialized.
                PocoList = _GenericNhibernateLazyLoadingDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Diecut>("Id,Number", -1, -1, LoginDTO, CriteriaDTO);

                DTOList = _CommonFunctionDAL.GenericConversionPocoListToPicklist<DiecutPicklistDTO>(PocoList);

                return _CommonFunctionDAL.SerializeJson<IEnumerable<DiecutPicklistDTO>>(DTOList);









            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // All three locals are cleared whether the method returns or rethrows.
                _CommonFunctionDAL = null;
                _GenericNhibernateLazyLoadingDAL = null;
                DTOList = null;

            }

        }

        #endregion
    }
}
