/*
 * Loads, saves, deletes and reads MRPPartyType records, each a header with a list of detail lines,
 * and returns the results as JSON strings. The picklist and single-record reads convert persisted
 * objects into DTOs before serializing them. The save converts the incoming DTO into a persisted
 * object, gives new rows ids from a reserved numbering block, and then inserts it or replaces its
 * lines. Save, delete and single read each open their own lazy-loading data-access object. They
 * commit it on success, and on an exception they roll it back and rethrow. No state is kept
 * between calls, because every helper is a local of the method that uses it.
 */
#region Directives
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.MRPPartyType;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
#endregion
namespace Evrenia.MMBLL.MRPPartyType
{
    using MRPPartyType = TalraVia.Poco.MRPPartyType;

    //Implements the MRPPartyTypeBLL
    public class MRPPartyTypeBLL : IMRPPartyTypeBLL
    {
           #region GetSelectListMRPPartyType
        /// <summary>
        /// GetSelectListMRPPartyType
        /// </summary>
        public string GetSelectListMRPPartyType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CFDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenDAL = new GenericNhibernateFrameDAL();
            IEnumerable<MRPPartyTypePicklistDTO> MRPPartyTypeListDTO = null;
            try
            {
                List<MRPPartyType> MRPPartyTypeListPOCO = new List<MRPPartyType>();
                // Only the Id, Code and Name fields are loaded, narrowed by CriteriaDTO for the
                // caller in LoginDTO; the result is then reshaped into picklist DTOs and
                // serialized.
                MRPPartyTypeListPOCO = GenDAL.GetGenericCriteriaLoadFields<MRPPartyType>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);
                MRPPartyTypeListDTO = CFDAL.GenericConversionPocoListToPicklist<MRPPartyTypePicklistDTO>(MRPPartyTypeListPOCO);
                return CFDAL.SerializeJson<IEnumerable<MRPPartyTypePicklistDTO>>(MRPPartyTypeListDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CFDAL = null;
                GenDAL = null;
                MRPPartyTypeListDTO = null;
            }
         }
        #endregion 
 		           #region SaveMRPPartyType
        /// <summary>
        /// SaveMRPPartyType
        /// </summary>
        public int SaveMRPPartyType(MRPPartyTypeDTO MRPPartyTypeDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL LzyGenDAL = null;
            ICommonFunctionFrameDAL CFDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventlog = new FillFrameDLLEventLogDTO();
            try
            {
                int Count = 1;
                string HQL;
                LzyGenDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                List<MRPPartyTypeDetailDTO> MRPPartyTypeDetailListDTO = new List<MRPPartyTypeDetailDTO>();
                MRPPartyType MRPPartyTypeListPOCO = CFDAL.GenericConversionDToToPoco<MRPPartyType>(MRPPartyTypeDTO);
                // IdExists keeps the header id as it arrived, before an id from the numbering
                // block can be written into the POCO, so later it still separates an insert (0)
                // from an update.
                int IdExists = MRPPartyTypeListPOCO.Id;
                // If any detail line is new (its id is 0), Count becomes one more than the total number of
                // lines, so the id block reserved below is large enough for the header and every
                // line.
                for (int i = 0; i < MRPPartyTypeDTO.MRPPartyTypeDetailArray.Count; i++)
                {
                    if (MRPPartyTypeDTO.MRPPartyTypeDetailArray[i].MRPPartyTypeDetailId == 0)
                    {
                        Count = MRPPartyTypeDTO.MRPPartyTypeDetailArray.Count + 1;
                    }
                    else
                    {
                        MRPPartyTypeDetailListDTO.Add(MRPPartyTypeDTO.MRPPartyTypeDetailArray[i]);
                    }
                }
                // StupidStrike is the offset into the reserved block for the next new id; it
                // becomes 1 once the header takes StartNumber, so new detail lines are numbered
                // after the header.
                int StupidStrike = 0;
                // The block is requested on every save, with Count left at 1 when no line is new.
                AutoNumberDTO AutoNumberDTO = LzyGenDAL.GetNumber(Count, "MRPPARTYTYPE", LoginDTO);

                // Only a new header takes StartNumber; an existing header keeps its id, and new
                // lines then start at StartNumber itself.
                if (MRPPartyTypeListPOCO.Id == 0)
                {
                    MRPPartyTypeListPOCO.Id = AutoNumberDTO.StartNumber;
                    StupidStrike = 1;
                }
                // Standard fields are filled after the header id is set, and the detail loop below
                // works on the object this call returns.
                MRPPartyTypeListPOCO = LzyGenDAL.StandardFieldAssiging<MRPPartyType>("MRPPARTYTYPE", MRPPartyTypeListPOCO, LoginDTO);

                for (int i = 0; i < MRPPartyTypeListPOCO.MRPPartyTypeDetailArray.Count; i++)
                {
                    MRPPartyTypeListPOCO.MRPPartyTypeDetailArray[i].MRPPartyType = MRPPartyTypeListPOCO;
                    // SlNo is rewritten 1, 2, 3… from the current array order on every save, so
                    // stored serial numbers always follow the order the caller sent.
                    MRPPartyTypeListPOCO.MRPPartyTypeDetailArray[i].SlNo = Convert.ToInt16(i + 1);
                    if (MRPPartyTypeListPOCO.MRPPartyTypeDetailArray[i].Id == 0)
                    {
                        MRPPartyTypeListPOCO.MRPPartyTypeDetailArray[i].Id = AutoNumberDTO.StartNumber + StupidStrike;
                        StupidStrike++;
                    }
                }

                if (IdExists == 0)
                {
                    // The event log entry for an insert carries the full incoming DTO as JSON and
                    // the header id just assigned.
                    string OuputJson = CFDAL.SerializeJson<MRPPartyTypeDTO>(MRPPartyTypeDTO);
                    EventLogDTO EventlogDTO = FillEventlog.FillEventLog("Save MRPPartyType With Name" + MRPPartyTypeDTO.MRPPartyTypeName, "", -1, LoginDTO.UserId, "", "", OuputJson, LoginDTO.MachineIP, 	-1399999573, -1, -1, MRPPartyTypeListPOCO.Id, -1, -1, LoginDTO);
                    LzyGenDAL.Save<MRPPartyType>(MRPPartyTypeListPOCO ,LoginDTO,EventlogDTO);
                }
                else
                {
                    string OuputJson = CFDAL.SerializeJson<MRPPartyTypeDTO>(MRPPartyTypeDTO);
                    EventLogDTO EventlogDTO = FillEventlog.FillEventLog("Update MRPPartyType With Name" + MRPPartyTypeDTO.MRPPartyTypeName, "", -1, LoginDTO.UserId, "", "", OuputJson, LoginDTO.MachineIP, 	-1399999573, -1, -1, MRPPartyTypeListPOCO.Id, -1, -1, LoginDTO);


                    // On update every stored detail row of this header is deleted first and the
                    // current lines are saved again, so lines left out of the incoming DTO are
                    // removed; both steps run on the same data-access object and only become
                    // permanent at Commit.
                    HQL = @"DELETE FROM MMRPPARTYTYPEDETAIL WHERE MRPPARTYTYPEID =" + MRPPartyTypeListPOCO.Id.ToString() + @" ";
                    LzyGenDAL.ExceuteUpdateQuery(HQL, LoginDTO);
                    LzyGenDAL.SaveOrUpdateGeneric(MRPPartyTypeListPOCO, LoginDTO, EventlogDTO);
                }
                // Commit runs once after either path, so header, lines and event log are written
                // together; the id returned is the newly assigned one for an insert.
                LzyGenDAL.Commit();           
                return MRPPartyTypeListPOCO.Id;  
            }

            catch (Exception Ex)
            {
                // LzyGenDAL is still null only if its constructor failed, and then there is
                // nothing to roll back.
                if (LzyGenDAL != null) LzyGenDAL.Rollback();
                throw Ex;
            }
            finally
            {
                LzyGenDAL = null;
                CFDAL = null;
                FillEventlog = null;
            }
        }
        #endregion 
		 		           #region DeleteMRPPartyType
        /// <summary>
        /// DeleteMRPPartyType
        /// </summary>
        public bool DeleteMRPPartyType(int MRPPartyTypeId, LoginDTO LoginDTO)
        {
             IGenericLazyLoadingFrameDAL LzyGenDAL = null;
            IFillFrameDLLEventLogDTO FillEventlog = new FillFrameDLLEventLogDTO();
            try
            {
                LzyGenDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                EventLogDTO EventlogDTO = FillEventlog.FillEventLog("Delete MRPPartyType With Id >>" + MRPPartyTypeId.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, 	-1399999572, -1, -1, MRPPartyTypeId, -1, -1, LoginDTO);
                LzyGenDAL.Delete<MRPPartyType>(MRPPartyTypeId,LoginDTO,EventlogDTO);
                LzyGenDAL.Commit();
                // True is returned only after Commit; any failure rolls back and rethrows, so the
                // method never returns false.
                return true;
            }
            catch (Exception Ex)
            {
                if (LzyGenDAL != null) LzyGenDAL.Rollback();
                throw Ex;
            }
            finally
            {
                LzyGenDAL = null;
                FillEventlog = null;
            }
         }
 		#endregion 
		            #region GetMRPPartyType
        /// <summary>
        /// GetMRPPartyType
        /// </summary>
        public string GetMRPPartyType(int MRPPartyTypeId, LoginDTO LoginDTO)
        {
             IGenericLazyLoadingFrameDAL LzyGenDAL = null;
             ICommonFunctionFrameDAL CFDAL = new CommonFunctionFrameDAL();
              try
                {
                 LzyGenDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                 // The record is read through the lazy-loading object so that its detail lines can
                 // still be reached while it is converted to the DTO below.
                 MRPPartyType MRPPartyTypePOCO= LzyGenDAL.Get<MRPPartyType>(MRPPartyTypeId,LoginDTO);
                 MRPPartyTypeDTO MRPPartyTypelistDTO = new   MRPPartyTypeDTO();
                 MRPPartyTypelistDTO = CFDAL.GenericConversionPocoToDTo<MRPPartyTypeDTO>(MRPPartyTypePOCO);
                 string OutputJson = CFDAL.SerializeJson<MRPPartyTypeDTO>(MRPPartyTypelistDTO);
                 // The JSON is built before Commit, while this data-access object is still open.
                 LzyGenDAL.Commit();
                 return OutputJson;
              }
              catch (Exception Ex)
              {
                 if (LzyGenDAL != null) LzyGenDAL.Rollback();
                 throw Ex;
               }
             finally
              {
                LzyGenDAL = null;
                CFDAL = null;                
              }
        }
        #endregion 


    }

}
