/*
 * Declares excise register access: details loaded as ExciseDetail entities, a string-returning
 * delete, bool updates of the last number and page, a max entry number lookup by page, and a
 * criteria-driven pick list.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.Poco;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Excise;


namespace TalraVia.CustomCode.ExciseRegister
{
    public interface IExciseRegisterDAL
    {

         IList<ExciseDetail> GetExciseDetails(int ExciseRegisterId, LoginDTO LoginDTO);

         string DeleteExciseRegisterDetails(int ExciseRegisterId);
       

         /// <summary>
         /// SameTransaction defaults to null; both updates and GetMaxOfEntryNo let a caller pass an
         /// existing IGenericLazyLoadingFrameDAL here.
         /// </summary>
         bool UpdateExciseRegisterLastNo(int ExciseRegisterId, int ExciseRegisterLastNo, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

         bool UpdateExciseRegisterLastNoAndPage(int ExciseRegisterId, int ExciseRegisterPageNo, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

         List<MMMaxDTO> GetMaxOfEntryNo(int PageNo, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);


         IList<ExcisePicklistDTO> GetSelectListExciseRegisterNew(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }



}
