/*
 * Maintains party price categories, each a header with detail rows, and serves an id-code-name
 * picklist of them as JSON. Save converts the DTO to a Poco and numbers the header and its details
 * from one PARTYPRICECATEGORY block. It then inserts the Poco, or for an existing id runs a
 * detail-delete query and saves or updates it. All of this happens in one NHibernate session,
 * which is committed before a post-save trigger fires. Save and Delete both roll the session back
 * and rethrow on any failure.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.PartyPriceCategory;
using TalraVia.Poco;
using TalraVia.CustomCode.PartyPriceCategory;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace Evrenia.MMBLL.PartyPriceCategory
{
    public class PartyPriceCategoryBLL : IPartyPriceCategoryBLL
    {
        /// <summary>
        /// Follows the same pattern as the pack picklists: only Id, Code and Name are loaded, then
        /// converted to picklist DTOs and serialized.
        /// </summary>
        public string GetSelectListPartyPriceCategory(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL objGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL objConvDTO = new CommonFunctionFrameDAL();
            IEnumerable<PartyPriceCategoryPicklistDTO> objDTO = null;
            try
            {
                List<TalraVia.Poco.PartyPriceCategory> objPoco = new List<TalraVia.Poco.PartyPriceCategory>();

                objPoco = objGenericFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.PartyPriceCategory>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO, null);

                objDTO = objConvDTO.GenericConversionPocoListToPicklist<PartyPriceCategoryPicklistDTO>(objPoco);

                return objConvDTO.SerializeJson<IEnumerable<PartyPriceCategoryPicklistDTO>>(objDTO);
            }
            catch (Exception objException)
            {
                throw objException;
            }
            finally
            {
                objGenericFrameDAL = null;
                objConvDTO = null;
                objDTO = null;
            }
        }

        /// <summary>
        /// A header id of zero on the incoming DTO means insert; any other id means update. The
        /// return value is the Poco's header id, which for a new category is the first number of
        /// the fetched block.
        /// </summary>
        public int Save(PartyPriceCategoryDTO PartyPriceCategoryDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL objConvDTO = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO objFillEvent = new FillFrameDLLEventLogDTO();
            ICommonFunctionFrameDAL ObjFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // ID starts at 1 for the header, and the loop adds one per detail. With 2 details
                // it reaches 3, and three numbers are requested.
                int ID = 1;
                objGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                int IntPartyPriceCategoryId;
                TalraVia.Poco.PartyPriceCategory objPoco = objConvDTO.GenericConversionDToToPoco<TalraVia.Poco.PartyPriceCategory>(PartyPriceCategoryDTO);
                // The converted Poco gets a fresh, empty detail list, so its details are built
                // only from the DTO array in the loop below.
                objPoco.PartyPriceCategoryDetailArray = new List<PartyPriceCategoryDetail>();
                // The id is captured before the Poco can receive a new one, so the
                // insert-or-update choice further down still sees the id as sent.
                IntPartyPriceCategoryId = objPoco.Id;

                for (int intCount = 0; intCount < PartyPriceCategoryDTO.PartyPriceCategoryDetailArray.Count; intCount++)
                {
                    ID = ID + 1;
                }

                Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO objAutoNumberDTO = objGenericLazyLoadingFrameDAL.GetNumber(ID, "PARTYPRICECATEGORY", LoginDTO);


                if (objPoco.Id == 0)
                {
                    // Only a new header takes StartNumber, while details always take StartNumber+1
                    // onward. For example, StartNumber 700 with 2 details gives detail ids 701 and
                    // 702.
                    objPoco.Id = objAutoNumberDTO.StartNumber;
                }

                objPoco = objGenericLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.PartyPriceCategory>("PARTYPRICECATEGORY", objPoco, LoginDTO, true);

                for (int intCount = 0; intCount < PartyPriceCategoryDTO.PartyPriceCategoryDetailArray.Count; intCount++)
                {
                    // The ids are written onto the DTO detail first, so the Poco converted from it
                    // carries them. This changes the caller's DTO array in place.
                    PartyPriceCategoryDTO.PartyPriceCategoryDetailArray[intCount].PartyPriceCategoryId = objPoco.Id;
                    PartyPriceCategoryDTO.PartyPriceCategoryDetailArray[intCount].PartyPriceCategoryDetailId = objAutoNumberDTO.StartNumber + intCount + 1;

                    PartyPriceCategoryDetail objPartyPriceCategoryPricingDetailsPoco = objConvDTO.GenericConversionDToToPoco<PartyPriceCategoryDetail>(PartyPriceCategoryDTO.PartyPriceCategoryDetailArray[intCount]);
                    objPoco.PartyPriceCategoryDetailArray.Add(objPartyPriceCategoryPricingDetailsPoco);
                }

                if (IntPartyPriceCategoryId == 0)
                {
                    EventLogDTO objEvent = objFillEvent.FillEventLog("Save PartyPriceCategory For PriceCategoryCode>>" + PartyPriceCategoryDTO.PartyPriceCategoryCode + " PriceCategoryName>>" +
                                               PartyPriceCategoryDTO.PartyPriceCategoryName, "", -1, LoginDTO.UserId, "", "", ObjFrameDAL.SerializeJosn(objPoco), LoginDTO.MachineIP, EventTypeConstant.SavePartyPriceCategoryEventTypeId, -1, -1, objPoco.Id, -1, -1, LoginDTO);
                    objGenericLazyLoadingFrameDAL.Save<TalraVia.Poco.PartyPriceCategory>(objPoco, LoginDTO, objEvent);
                }
                else
                {
                    EventLogDTO objEvent = objFillEvent.FillEventLog("Update PartyPriceCategory For PriceCategoryCode>>" + PartyPriceCategoryDTO.PartyPriceCategoryCode + " PriceCategoryName>>" +
                                             PartyPriceCategoryDTO.PartyPriceCategoryName, "", -1, LoginDTO.UserId, "", "", ObjFrameDAL.SerializeJosn(objPoco), LoginDTO.MachineIP, EventTypeConstant.SavePartyPriceCategoryEventTypeId, -1, -1, objPoco.Id, -1, -1, LoginDTO);

                    IPartyPriceCategoryDAL objDAL = new PartyPriceCategoryDAL();
                    // The DAL only returns the query text. It is executed through the same
                    // lazy-loading DAL object, before the save and ahead of the single Commit
                    // below.
                    string strQryPartyPriceCategoryDetail = objDAL.DeletePartyPriceCategoryDetail(objPoco.Id);
                    objGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(strQryPartyPriceCategoryDetail, LoginDTO, null);
                    // Runs after the detail query, so the details held in the Poco are written
                    // after that query has executed.
                    objGenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(objPoco, LoginDTO, objEvent);
                }

                // PostEventTrigger receives the DTO rather than the Poco, and it runs only after
                // the commit has succeeded.
                objGenericLazyLoadingFrameDAL.Commit();

                objConvDTO.PostEventTrigger(PartyPriceCategoryDTO, -1799999116, LoginDTO, -1, -1, -1);
                return objPoco.Id;
            }
            catch (Exception objExce)
            {
                if (objGenericLazyLoadingFrameDAL != null)
                {
                    objGenericLazyLoadingFrameDAL.Rollback();
                }
                throw objExce;
            }
            finally
            {
                objGenericLazyLoadingFrameDAL = null;
                objConvDTO = null;
                objFillEvent = null;
                ObjFrameDAL = null;
            }
        }

        /// <summary>
        /// Unlike the save log, this entry passes -1 in the record-id slot; the category id appears
        /// only in the message text.
        /// </summary>
        public bool Delete(int PartyPriceCategoryId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO ObjFillEvent = new FillFrameDLLEventLogDTO();
            try
            {
                objGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                EventLogDTO objEvent = ObjFillEvent.FillEventLog("Delete PartyPriceCategory For PartyPriceCategoryId>>" +
                                   PartyPriceCategoryId.ToString(), "", -1, LoginDTO.UserId, "", "",
                                   "", LoginDTO.MachineIP, EventTypeConstant.DeletePartyPriceCategoryEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
                objGenericLazyLoadingFrameDAL.Delete<TalraVia.Poco.PartyPriceCategory>(PartyPriceCategoryId, LoginDTO, objEvent);
                objGenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception objExce)
            {
                // The session is null only if its constructor threw, and then there is nothing to
                // roll back.
                if (objGenericLazyLoadingFrameDAL != null)
                {
                    objGenericLazyLoadingFrameDAL.Rollback();
                }
                throw objExce;
            }
            finally
            {
                objGenericLazyLoadingFrameDAL = null;
                ObjFillEvent = null;
            }
        }
    }
}
