/*
 * Loads CycleClass rows that match the caller's criteria, keeping only Id, CycleClasso and
 * Description, and returns them as a JSON array of CycleClassPicklistDTO.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.CycleClass;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace Evrenia.MMBLL.CycleClass
{
  public  class CycleClassBLL:ICycleClassBLL
    {

        #region GetSelectListCycleClass

      public string GetSelectListCycleClass(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
      {
          IGenericFrameDAL _GenericNhibernateLazyLoadingDAL = new GenericNhibernateFrameDAL();

          ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();

          IEnumerable<CycleClassPicklistDTO> DTOList = null;

          try
          {
              List<TalraVia.Poco.CycleClass> PocoList = new List<TalraVia.Poco.CycleClass>();
              // Only the three named fields are loaded, and the -1, -1 arguments go to the DAL as
              // given; the resulting POCOs are mapped to picklist DTOs, which are then serialized.
              PocoList = _GenericNhibernateLazyLoadingDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.CycleClass>("Id,CycleClasso,Description", -1, -1, LoginDTO, CriteriaDTO);

              DTOList = _CommonFunctionDAL.GenericConversionPocoListToPicklist<CycleClassPicklistDTO>(PocoList);

              return _CommonFunctionDAL.SerializeJson<IEnumerable<CycleClassPicklistDTO>>(DTOList);









          }
          catch (Exception ex)
          {
              throw ex;
          }
          finally
          {
              // The locals are cleared on both the return path and the rethrow path.
              _GenericNhibernateLazyLoadingDAL = null;
              _CommonFunctionDAL = null;
              DTOList = null;

          }
      }



        #endregion
    }
}
