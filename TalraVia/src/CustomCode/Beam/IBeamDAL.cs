/*
 * Declares three beam lookups, each keyed by a design id and a login, returning warping production
 * rows, sizing production rows or beam list rows.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.WarpingProduction;
using TalraVia.DTO.SizingProduction;
using TalraVia.DTO.Beam;


namespace TalraVia.CustomCode.Beam
{
    public interface IBeamDAL
    {
        List<WarpingProductionDTO> GetBeamListForDesign(int DesignId, LoginDTO LoginDTO);
        List<SizingProductionDTO> GetSizingProductionBeamListForDesign(int DesignId, LoginDTO LoginDTO);
        List<BeamListsDTO> GetListOfBeams(int DesignId, LoginDTO LoginDTO);
    }
}
