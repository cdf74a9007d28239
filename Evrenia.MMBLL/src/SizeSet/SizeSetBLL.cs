/*
 * Manages size sets and their size detail rows. Picklists come either from the generic field
 * loader (Id, Code, Name, unpaged) or from the size set DAL and are returned as JSON. The detail
 * rows of one set are fetched through the generic business layer's condition query. Save reserves
 * auto numbers for the header and each detail, renumbers the DTO's details and serializes the DTO
 * for the event log. It then inserts a new set, replaces all details of an existing set, or
 * appends one detail row by raw insert. Save and Delete each use one lazy-loading session that
 * commits at the end or rolls back on failure.
 */
using System;
using System.Collections.Generic;
using TalraVia.Poco;
using TalraVia.CustomCode.SizeSet;
using TalraVia.DTO.SizeSet;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.GenericBusinessLayer;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Poco = TalraVia.Poco;

namespace Evrenia.MMBLL.SizeSet
{
    public class SizeSetBLL : ISizeSetBLL
    {
        public string GetSelectListSizeSet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IEnumerable<SizeSetPickListDTO> SizeSetPickListDTO = null;
            try
            {
                List<Poco.SizeSet> SizeSetPoco = new List<Poco.SizeSet>();
                // The paging arguments are fixed at -1, and the method takes no paging parameters,
                // so callers cannot page this list.
                SizeSetPoco = IGenericFrameDAL.GetGenericCriteriaLoadFields<Poco.SizeSet>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO, null);

                SizeSetPickListDTO = ICommonFunctionFrameDAL.GenericConversionPocoListToPicklist<SizeSetPickListDTO>(SizeSetPoco);
                return ICommonFunctionFrameDAL.SerializeJson<IEnumerable<SizeSetPickListDTO>>(SizeSetPickListDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                IGenericFrameDAL = null;
                ICommonFunctionFrameDAL = null;
                SizeSetPickListDTO = null;

            }
        }

        /// <summary>
        /// Returns the JSON produced by the generic business layer; the lazy-loading session opened
        /// here is used only for the rollback if that call throws.
        /// </summary>
        public string GetSizeSetConditionbasedonSizeSet(int SizeSetId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IGenericBusinessBLL GenericBusinessBLL = new GenericBusinessBLL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Returns the detail rows whose SizeSet.Id equals the given id.
                return GenericBusinessBLL.GetGenericCondition("SizeSetDetail", "SizeSet.Id", SizeSetId, OperationType.Equal, LoginDTO);

            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                GenericBusinessBLL = null;

            }
        }

        /// <summary>
        /// Returns the header id, which is newly assigned when the DTO arrived with id 0.
        /// </summary>
        public int Save(SizeSetDTO SizeSetDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                int TotalNumberOfRecords = 1;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                int Id = 0;
                Poco.SizeSet SizeSet = ICommonFunctionFrameDAL.GenericConversionDToToPoco<Poco.SizeSet>(SizeSetDTO);
                // The detail list converted from the DTO is replaced and then rebuilt below from
                // the renumbered DTO details, so the entity's details always follow
                // SizeSetDTO.SizeSetDetailArray.
                SizeSet.SizeSetDetailArray = new List<SizeSetDetail>();
                Id = SizeSet.Id;

                // Adds one number per detail, so with 4 details TotalNumberOfRecords becomes 5.
                for (int i = 0; i < SizeSetDTO.SizeSetDetailArray.Count; i++)
                {
                    TotalNumberOfRecords = TotalNumberOfRecords + 1;
                }
                AutoNumberDTO SizeSetDetailAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(TotalNumberOfRecords, "SIZESET", LoginDTO);

                if (SizeSet.Id == 0)
                {
                    SizeSet.Id = SizeSetDetailAutoNumberDTO.StartNumber;
                }
                SizeSet = GenericLazyLoadingFrameDAL.StandardFieldAssiging<Poco.SizeSet>("SizeSet", SizeSet, LoginDTO, true);

                // k is always 0, so detail ids run from StartNumber+1 to StartNumber+n; with
                // StartNumber 700 and 2 details they are 701 and 702.
                int k = 0;
                for (int i = 0; i < SizeSetDTO.SizeSetDetailArray.Count; i++)
                {
                    // The DTO itself is modified, so the JSON written to the event log and the DTO
                    // passed to PostEventTrigger both carry the new ids.
                    SizeSetDTO.SizeSetDetailArray[i].SizeSetId =SizeSet.Id ;
                    SizeSetDTO.SizeSetDetailArray[i].SizeSetDetailId = SizeSetDetailAutoNumberDTO.StartNumber + k + i + 1;
                    SizeSetDetail Poco = ICommonFunctionFrameDAL.GenericConversionDToToPoco<SizeSetDetail>(SizeSetDTO.SizeSetDetailArray[i]);
                    SizeSet.SizeSetDetailArray.Add(Poco);
                }
                string SizeSetDTOJsonString = ICommonFunctionFrameDAL.SerializeJson<SizeSetDTO>(SizeSetDTO);


                // Id is the id as received, so this branch runs only on the first save of a set.
                if (Id == 0)
                {
                    EventLogDTO EventLogDTO = FillEventLogDTO.FillEventLog("Save SizeSet with Name>>" + SizeSetDTO.SizeSetName, "",
                    -1, LoginDTO.UserId, "", "", SizeSetDTOJsonString, LoginDTO.MachineIP, -1399999570, -1, -1, -1, -1, -1, LoginDTO);
  
                    GenericLazyLoadingFrameDAL.Save<Poco.SizeSet>(SizeSet, LoginDTO, EventLogDTO);
                }
                else
                {
                    // For an existing set, a nonzero ItemFromSizeSet replaces all details: the DAL
                    // builds a delete script for the set's rows, and then the header and the
                    // renumbered details are saved or updated. A zero value instead appends only
                    // the first DTO detail row and leaves the header untouched.
                    if (SizeSetDTO.ItemFromSizeSet != 0)
                    {
                        ISizeSetDAL ISizeSetDAL = new SizeSetDAL();
                        string SizeSetDetailUpdateScript = ISizeSetDAL.DeleteSizeSetDetail(SizeSet.Id);
                        GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(SizeSetDetailUpdateScript, LoginDTO);
                        EventLogDTO EventLogDTO = FillEventLogDTO.FillEventLog("Update SizeSet with Name>>" + SizeSetDTO.SizeSetName, "",
                        -1, LoginDTO.UserId, "", "", SizeSetDTOJsonString, LoginDTO.MachineIP, -1399999570, -1, -1, -1, -1, -1, LoginDTO);
                        GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(SizeSet, LoginDTO, EventLogDTO);
                    }
                    else
                    {
                        string Query = "";
  
                        // A separate number is reserved for the appended row, so the block
                        // reserved earlier goes unused on this path.
                        AutoNumberDTO SizeSetAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(1, "SIZESET", LoginDTO);
                        // This path needs at least one detail in the DTO; with none, index 0
                        // throws and the session is rolled back. Single quotes are doubled so the
                        // value fits inside the quoted SQL literal, and a null size becomes an
                        // empty literal.
                        string SizeValue = SizeSetDTO.SizeSetDetailArray[0].SizeSetDetailSize == null ? null : SizeSetDTO.SizeSetDetailArray[0].SizeSetDetailSize.ToString().Replace("'", "''");
                        // The parent key comes from SizeSetDTO.SizeSetId, not from the converted
                        // header's Id.
                        Query = "INSERT INTO MSIZESETDETAIL(SIZESETDETAILID,SIZESETID,SLNO,SIZEVALUE) " +
                                "VALUES(" + SizeSetAutoNumberDTO.StartNumber.ToString() + "," + SizeSetDTO.SizeSetId.ToString() + "," +
                                SizeSetDTO.SizeSetDetailArray[0].SizeSetDetailSlno.ToString() + ",'" + SizeValue + "')";
                        GenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);

                    }
                }
                // The post-event trigger runs only after a successful commit.
                GenericLazyLoadingFrameDAL.Commit();
                ICommonFunctionFrameDAL.PostEventTrigger(SizeSetDTO, -1399999570, LoginDTO);
                return SizeSet.Id;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns true only after the delete commits; any failure rolls back and rethrows instead
        /// of returning false.
        /// </summary>
        public Boolean Delete(int SizeSetId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {

                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                GenericLazyLoadingFrameDAL.Delete<Poco.SizeSet>(SizeSetId, LoginDTO);
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Unlike GetSelectListSizeSet, this list comes from the size set DAL as detail DTOs and is
        /// serialized as returned.
        /// </summary>
        public string GetSelectListSizeSetDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            ISizeSetDAL ISizeSetDAL = new SizeSetDAL();
            try
            {
                List<SizeSetDetailDTO> SizeSetDtoList = ISizeSetDAL.GetSelectListSizeSetDetail(CriteriaDTO, LoginDTO);
               
                return ICommonFunctionFrameDAL.SerializeJson<List<SizeSetDetailDTO>>(SizeSetDtoList);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                ISizeSetDAL = null;
            }
        }

    }
}
