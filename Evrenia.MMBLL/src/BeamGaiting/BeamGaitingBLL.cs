/*
 * Saves beam gaiting records and answers three JSON read queries. Save turns the incoming DTO into
 * an entity and stamps its audit fields. For a new record it also assigns an id and, depending on
 * the transaction type, a generated number. It then inserts or updates the record through a
 * lazy-loading DAL, commits, and rolls back if anything fails. The reads return a picklist, a list
 * of beams per work center, and a run-out list whose meters are refreshed from weaving detail.
 */
using TalraVia.CustomCode.BeamGaiting;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.Authentication;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.AdminDAL.Poco;
using TalraVia.Poco;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using System;
using System.Collections.Generic;

using TalraVia.DTO.BeamGaiting;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;


namespace Evrenia.MMBLL.BeamGaiting
{
	public class BeamGaitingBLL: IBeamGaitingBLL
	{


		#region Save

		public int Save(TalraVia.DTO.BeamGaiting.BeamGaitingDTO BeamGaitingDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
		{
			IGenericLazyLoadingFrameDAL DAL = null;
			ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
			IAuthenticationDAL AuthenticationDAL = new AuthenticationDAL();
			IFillFrameDLLEventLogDTO FillEventLogDTOBLL = new FillFrameDLLEventLogDTO();
			IVnoGenerationDLL GenFrameWork = new VnoGenerationDLL();
				
			try
				{
					// The DAL is created inside the try block so the catch can test it for null.
					// If construction fails, there is nothing to roll back.
					DAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
					
					int beamGaitingId;
					TalraVia.Poco.BeamGaiting BeamGaiting = CommonDAL.GenericConversionDToToPoco<TalraVia.Poco.BeamGaiting> ( BeamGaitingDTO ); 
					
					// A number is fetched on every call, including updates, but its StartNumber is
					// used only when the record is new.
					FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoNumberDTO = DAL.GetNumber(1, "BeamGaiting", LoginDTO);
				
					// The incoming id is kept here before it is overwritten below. The later
					// branches still need it to tell an insert from an update after Id has been
					// set.
					beamGaitingId = BeamGaiting.Id;

					// One UTC timestamp is used for both the created and modified fields, so a new
					// record gets identical values.
					DateTime CurrentDate = DateTime.UtcNow;

					int CurrentUserId = AuthenticationDAL.GetUserId(LoginDTO, LoginDTO.UserCode);
					// Created fields are stamped only on insert. On update they keep whatever the
					// incoming DTO carried.
					if (beamGaitingId == 0)
					{
						BeamGaiting.CreatedById = CurrentUserId;
						BeamGaiting.CreatedOn = CurrentDate;
					}
					BeamGaiting.ModifiedById = CurrentUserId;
					BeamGaiting.ModifiedOn = CurrentDate;

					if (BeamGaiting.Id == 0)
					{
						BeamGaiting.Id = AutoNumberDTO.StartNumber;
					}
					// The event log entry is built after the id is assigned, so it carries the
					// final id. It is passed only to the insert path, because the update call
					// below passes null.
					EventLogDTO ELDTO = FillEventLogDTOBLL.FillEventLog("Save BeamGaiting", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1799999631, -1, -1, BeamGaiting.Id, -1, -1, LoginDTO);

					if (beamGaitingId == 0)
					{
						// BizTransactionType must be set on a new record, because its Id is read
						// here.
						IList<Evrenia.AdminDAL.Poco.BIZTransactionType> GSTGDTO = DAL.GetCondition<Evrenia.AdminDAL.Poco.BIZTransactionType>("Id", BeamGaiting.BizTransactionType.Id, OperationType.Equal, LoginDTO);

						if (GSTGDTO.Count > 0)
						{
							// A number is generated only when the transaction type's
							// NOGenerationType is 0. Otherwise, or if no type row is found, Number
							// stays as it came in the DTO.
							if (GSTGDTO[0].NOGenerationType == 0)
								BeamGaiting.Number = GenFrameWork.GetNextVno(BeamGaiting.BizTransactionType.Id, BeamGaiting.BeamGaitingDate, LoginDTO, null);
						}
						DAL.Save<TalraVia.Poco.BeamGaiting>(BeamGaiting, LoginDTO,ELDTO);
					}

					else
					{
						

						DAL.SaveOrUpdateGeneric(BeamGaiting, LoginDTO, null);
					}
					// Both the insert and the update take effect only at this commit. For a new
					// record the returned id is the fetched StartNumber.
					DAL.Commit();


			        return BeamGaiting.Id;
			}
			catch (Exception ex)
				{
					// Rollback runs only if the DAL was constructed.
					if (DAL != null)
                        DAL.Rollback();

					throw ex;

				}
				finally
				{
					DAL = null;
					CommonDAL = null;
					AuthenticationDAL = null;
					FillEventLogDTOBLL = null;
					GenFrameWork = null;
				}
		}

		#endregion


		#region Custom Methods

		public string GetSelectListBeamGaiting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
		{
			ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
			IGenericFrameDAL DAL = new GenericNhibernateFrameDAL();
			IEnumerable<BeamGaitingPicklistDTO> pickLists = null;
			try
			{
				List<TalraVia.Poco.BeamGaiting> BeamGaitingPOCO = new List<TalraVia.Poco.BeamGaiting>();
				// Only Id, BeamGaitingDate and Number are loaded for the picklist.
				BeamGaitingPOCO = DAL.GetGenericCriteriaLoadFields<TalraVia.Poco.BeamGaiting>("Id,BeamGaitingDate,Number", -1, -1, LoginDTO, CriteriaDTO);
				pickLists = CommonDAL.GenericConversionPocoListToPicklist<BeamGaitingPicklistDTO>(BeamGaitingPOCO);
				return CommonDAL.SerializeJson(pickLists);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				CommonDAL = null;
				DAL = null;
				pickLists = null;
			}
		}
		public string GetBeamListForWorkCenter(int WorkCenterId,LoginDTO LoginDTO)
		{
			IBeamGaitingDAL DAL = new BeamGaitingDAL();
			ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
			try
			{
				List<BeamGaitingDTO> _BeamGaitingDTO = DAL.GetBeamListForWorkCenter(WorkCenterId, LoginDTO);
				return CommonDAL.SerializeJson(_BeamGaitingDTO);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				DAL = null;
				CommonDAL = null;
			}
		}

		public string GetBeamListForRunOut(int WorkCenterId, LoginDTO LoginDTO)
		{
			IBeamGaitingDAL DAL = new BeamGaitingDAL();
			ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
			try
			{
				List<BeamGaitingDTO> _BeamGaitingDTO = DAL.GetBeamListForRunOut(WorkCenterId, LoginDTO);
				// This makes one extra DAL query per beam. A non-zero computed value replaces
				// CalcMeters, while zero keeps the value the list already had. For example, with a
				// listed value of 120, a result of 85 gives 85 and a result of 0 leaves 120.
				for (int i = 0; i < _BeamGaitingDTO.Count; i++)
				{
					double CalcMeters = DAL.GetCalcMetersForWeavingDetail(_BeamGaitingDTO[i].BeamGaitingId, LoginDTO);
					if (CalcMeters != 0)
					{
						_BeamGaitingDTO[i].CalcMeters = CalcMeters;
					}
				}
				return CommonDAL.SerializeJson(_BeamGaitingDTO);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				DAL = null;
				CommonDAL = null;
			}
		}

		#endregion Custom Methods
	}
}
