/*
 * Business-layer contract for bills of resource: saving and deleting detail lists, deleting by
 * item id, and reading lists and version picklists. Each call takes the caller's LoginDTO, and the
 * reads take a CriteriaDTO and return text.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.BIllOfResource;

namespace Evrenia.MMBLL.BillOfResource
{
    public interface IBillOfResourceBLL
    {
        bool DeleteBillOfResourceOnResourceType(int ItemId, LoginDTO LoginDTO);
        bool SaveBillOfResourceDetail(List<BillOfResourceDTO> BillOfResourceDTOs, LoginDTO LoginDTO);//New
        bool DeleteBillOfResourceOnDetail(List<BillOfResourceDTO> BillOfResourceDTOs, LoginDTO LoginDTO);//New
        string GetBillOfResourceList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        /// <summary>
        /// Takes the same criteria as GetBillOfResourceList, plus an int Type selector.
        /// </summary>
        string GetBillOfResourceLists(CriteriaDTO CriteriaDTO, int Type, LoginDTO LoginDTO);//New
        string BillOfResourceVersionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
    }
}
