/*
 * Serves two read queries for beams, both keyed by design id. Each query gets a list of DTOs from
 * the beam DAL and returns it as a JSON string through the common-function helper. Each call
 * creates its own helpers, so no state is shared between calls.
 */
using TalraVia.CustomCode.Beam;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using System;
using System.Collections.Generic;
using TalraVia.DTO.WarpingProduction;
using TalraVia.DTO.Beam;




namespace Evrenia.MMBLL.Beam
{
	public class BeamBLL: IBeamBLL
	{

		#region Custom Methods


		public string GetBeamListForDesign(int DesignId,LoginDTO LoginDTO)
		{
			ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
			IBeamDAL DAL = new BeamDAL();
			try
			{
				// The DTO type here is the warping-production DTO, not a beam DTO, so the JSON
				// shape follows that class.
				List<WarpingProductionDTO> _WarpingProductionDTO = DAL.GetBeamListForDesign(DesignId,LoginDTO);
				return CommonDAL.SerializeJson(_WarpingProductionDTO);
			}
			catch (Exception ex)
			{				
				throw ex;
			}
			finally
			{				
				CommonDAL = null;
				DAL = null;				
			}
		}

		public string GetListOfBeams(int DesignId, LoginDTO LoginDTO)
		{
			ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
			IBeamDAL DAL = new BeamDAL();
			try
			{
				// Unlike the method above, this returns the beam-list DTOs. It takes the same
				// design id and login.
				List<BeamListsDTO> _BeamListsDTO = DAL.GetListOfBeams(DesignId, LoginDTO);
				return CommonDAL.SerializeJson(_BeamListsDTO);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				CommonDAL = null;
				DAL = null;
			}
		}


		#endregion Custom Methods

	}
}
