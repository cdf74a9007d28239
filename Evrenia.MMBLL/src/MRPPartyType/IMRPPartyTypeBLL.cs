/*
 * MRPPartyType offers a select list, save, delete and a fetch by id. Save returns an int, delete
 * returns a bool, and both reads return a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MRPPartyType;

namespace Evrenia.MMBLL.MRPPartyType
{
    public interface IMRPPartyTypeBLL
    {
        string GetSelectListMRPPartyType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        int SaveMRPPartyType(MRPPartyTypeDTO MRPPartyTypeDTO, LoginDTO LoginDTO);

        bool DeleteMRPPartyType(int MRPPartyTypeId, LoginDTO LoginDTO);

        string GetMRPPartyType(int MRPPartyTypeId, LoginDTO LoginDTO);
    }
}
