/*
 * Scheme queries for inventory details and for a lens-and-frame item picklist, each taking a
 * CriteriaDTO and the caller's LoginDTO.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Scheme;
using System.Collections.Generic;

namespace TalraVia.CustomCode.Scheme
{
    public interface ISchemeDAL
    {
        List<SchemeForInvDTO> GetSchemeDetailsForInventory(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<SchemeLensFrameDTO> GetLensFrameItemPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

    }
}
