/*
 * Declares standard-type operations in the same shape as the standard contract: string-returning
 * save, get and delete, and a paged list.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.StandardType;

namespace Evrenia.MMBLL.StandardType
{
    public interface IStandardTypeBLL
    {
        string SaveStandardType(StandardTypeDTO StandardTypeDTO, LoginDTO LoginDTO);
        string GetStandardType(int StandardTypeId, LoginDTO LoginDTO);
        string DeleteStandardType(int StandardTypeId, LoginDTO LoginDTO);

        /// <summary>
        /// Takes the paging window but, unlike most list methods in this layer, has no Count flag.
        /// </summary>
        string GetSelectListStandardType(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,LoginDTO LoginDTO);
    }
}
