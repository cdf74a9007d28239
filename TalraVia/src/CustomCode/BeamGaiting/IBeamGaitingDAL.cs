/*
 * Declares beam lookups keyed by a work center id for gaiting and for run-out, and a meters figure
 * returned as a double for one beam gaiting id.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.BeamGaiting;


namespace TalraVia.CustomCode.BeamGaiting
{
    public interface IBeamGaitingDAL
    {
        List<BeamGaitingDTO> GetBeamListForWorkCenter(int WorkCenterId, LoginDTO LoginDTO);
        double GetCalcMetersForWeavingDetail(int BeamGaitingId, LoginDTO LoginDTO);
        List<BeamGaitingDTO> GetBeamListForRunOut(int WorkCenterId, LoginDTO LoginDTO);
    }
}
