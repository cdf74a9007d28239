/*
 * Returns the Defect rows that match the caller's criteria as a JSON array of DefectPicklistDTO,
 * loading only Id, Code and Name.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.Defect;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace Evrenia.MMBLL.Defect
{
  public class DefectBLL:IDefectBLL
    {
        #region GetSelectListDefect

      public string GetSelectListDefect(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
      {
          ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();

          IGenericFrameDAL _GenericNhibernateLazyLoadingDAL = new GenericNhibernateFrameDAL();
          IEnumerable<DefectPicklistDTO> DTOList = null;

          try
          {
              List<TalraVia.Poco.Defect> PocoList = new List<TalraVia.Poco.Defect>();
              // The field list limits the load to three fields; mapping to picklist DTOs and then
              // serialization to JSON follow in that order, and any exception is rethrown to the
              // caller.
              PocoList = _GenericNhibernateLazyLoadingDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Defect>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);

              DTOList = _CommonFunctionDAL.GenericConversionPocoListToPicklist<DefectPicklistDTO>(PocoList);

              return _CommonFunctionDAL.SerializeJson<IEnumerable<DefectPicklistDTO>>(DTOList);









          }
          catch (Exception ex)
          {
              throw ex;
          }
          finally
          {
              // Only DTOList is cleared here, and both DAL objects are left to go out of scope
              // with the method.
              DTOList = null;

          }

      }

        #endregion
    }
}
