/*
 * Declares pack-set data access: deleting a pack set's details, which returns a bool, and a
 * criteria-driven picklist of packs from pack sets.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Pack;

namespace TalraVia.CustomCode.PackSet
{
    public interface IPackSetDAL
    {
        bool DeletePackSetDetail(int PackSetId, LoginDTO LoginDTO);
        IEnumerable<PackPicklistDTO> GetSelectListPackFromPackSet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
