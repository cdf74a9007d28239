/*
 * Business-layer rating operations that hand results back as JSON or ids. Three vendor-rating
 * reports return either a JSON page of rows or, when Count is true, a record count read from the
 * first row's NumberOfRecords. SaveRating reserves a block of auto-numbers and uses it to give ids
 * to a rating header and its detail rows, then writes them with an event log and commits.
 * DeleteRating removes a rating by id and commits, and GetRating returns the ratings of one type
 * as JSON. Save and delete roll back and rethrow on any exception, and every method creates its
 * own DAL and helper objects and nulls them in finally.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using System.Collections.Generic;
using TalraVia.DTO.MMHead;
using System;
using TalraVia.DTO.MMReports;
using TalraVia.CustomCode.MMReports;
using Evrenia.DevadminDAL.DTO.Base;
using TalraVia.DTO.Rating;
using TalraVia.CustomCode.Rating;
using Evrenia.FrameworkDAL.DTO.AutoNumber;

namespace Evrenia.MMBLL.Rating
{
    public class RatingBLL : IRatingBLL
    {

        /// <summary>
        /// Count picks the result shape: false gives the serialized page from
        /// FirstNumber/MaxResult, true gives a bare number as a string. In count mode the DAL must
        /// return at least one row, or indexing [0] throws ArgumentOutOfRangeException.
        /// </summary>
        public string VendorRatingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRatingDAL RatingDAL = new RatingDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";

                if (!Count)
                {
                    List<VendorRatingReportDTO> VendorRatingReportList = RatingDAL.VendorRatingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonResult = CommonFunctionFrameDAL.SerializeJson<List<VendorRatingReportDTO>>(VendorRatingReportList);
                }
                else
                {
                    var VendorRatingReportList = RatingDAL.VendorRatingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count travels on the first row, so a first row with NumberOfRecords 37
                    // makes the method return "37".
                    JsonResult = VendorRatingReportList[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RatingDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns the rating's id, which is new when the incoming Id was 0. The header and all
        /// detail rows are written in one unit that is committed only after every step succeeds.
        /// </summary>
        public int SaveRating(RatingDTO RatingDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IrecordBLL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IRatingDAL RatingDAL = new RatingDAL();
            try
            {
                // One number for the header plus one per detail row, so three details request 4
                // numbers in total.
                int TotalRequestAmount = 1;
                IrecordBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                TalraVia.Poco.Rating Rating = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.Rating>(RatingDTO);
                // The detail collection starts empty and is rebuilt from the DTO's details below,
                // once their ids have been set.
                Rating.RatingDetailArray = new List<TalraVia.Poco.RatingDetail>();
                // Keeps the incoming Id before it may be replaced at 76, because it decides
                // between insert and update at 92.
                int TestRecord = Rating.Id;

                for (int i = 0; i < RatingDTO.RatingDetailArray.Count; i++)
                {
                   TotalRequestAmount = TotalRequestAmount + 1;
                }
                // A single call reserves the whole block, and StartNumber is its first value.
                AutoNumberDTO autoRating = IrecordBLL.GetNumber(TotalRequestAmount, "RATING", LoginDTO);
                // An existing rating keeps its id, and only a new one (Id 0) takes the first
                // number of the block.
                if (Rating.Id == 0)
                {
                    Rating.Id = autoRating.StartNumber;
                }
                Rating = IrecordBLL.StandardFieldAssiging<TalraVia.Poco.Rating>("RATING", Rating, LoginDTO, true);
                int Cont = 0;
                // Cont is never changed, so each detail id works out to StartNumber + i + 1.
                for (int i = 0; i < RatingDTO.RatingDetailArray.Count; i++)
                {
                    // The DTO rows are changed in place, so the event trigger at 103 also sees the
                    // final RatingId and RatingDetailId values.
                    RatingDTO.RatingDetailArray[i].RatingId = Rating.Id;
                    // Details always get fresh ids from the block, even when the rating already
                    // exists. With StartNumber 500 and three details, the ids are 501, 502 and
                    // 503, and a new header gets 500.
                    RatingDTO.RatingDetailArray[i].RatingDetailId = autoRating.StartNumber + Cont + i + 1;
                    TalraVia.Poco.RatingDetail RatingDetail = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.RatingDetail>(RatingDTO.RatingDetailArray[i]);
                    Rating.RatingDetailArray.Add(RatingDetail);
                }
               
                // The log is built after the details are attached, so the serialized payload holds
                // the header together with all its detail rows.
                EventLogDTO EventLogDTO = FillDLLEventLogDTO.FillEventLog
                ("Save Rating", "", -1, LoginDTO.UserId, "", "",
                CommonFunctionFrameDAL.SerializeJosn(Rating), LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveRatingEventTypeId, -1, -1, Rating.Id, -1, -1, LoginDTO);

                // A new rating is inserted as is. For an existing one, its old detail rows are
                // deleted first, because the replacements carry new ids and would otherwise sit
                // beside the old ones.
                if (TestRecord == 0)
                {
                    IrecordBLL.Save(Rating, LoginDTO, EventLogDTO);
                }
                else
                {
                    // The delete query runs through the same object as the save that follows, and
                    // both happen before the commit at 102.
                    string Query = RatingDAL.DeleteRatingDetail(Rating.Id);
                    IrecordBLL.ExceuteUpdateQuery(Query, LoginDTO);
                    IrecordBLL.SaveOrUpdateGeneric(Rating, LoginDTO, EventLogDTO);
                }
                IrecordBLL.Commit();
                // The event trigger runs only after a successful commit and receives the DTO, not
                // the saved entity.
                CommonFunctionFrameDAL.PostEventTrigger(RatingDTO, -1399999803, LoginDTO, -1, -1, -1);
                return Rating.Id;
            }
            catch (Exception ex)
            {
                // IrecordBLL is still null if its constructor at 63 failed, and there is then
                // nothing to roll back.
                if (IrecordBLL != null) { IrecordBLL.Rollback(); }
                throw ex;
            }
            finally
            {
                IrecordBLL = null;
                CommonFunctionFrameDAL = null;
                FillDLLEventLogDTO = null;
                RatingDAL = null;
            }
        }

        /// <summary>
        /// Returns true only on success. A failure is rolled back and rethrown and never shows up
        /// as a false return value.
        /// </summary>
        public bool DeleteRating(int RatingId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IrecordBLL = null;
            IFillFrameDLLEventLogDTO FillDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                IrecordBLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Unlike the save, this log entry has an empty payload and no record id.
                EventLogDTO EventLogDTO = FillDLLEventLogDTO.FillEventLog("Delete Rating", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.DeleteRatingEventTypeId, -1, -1, -1, -1, -1, LoginDTO);

                IrecordBLL.Delete<TalraVia.Poco.Rating>(RatingId, LoginDTO, EventLogDTO);
                IrecordBLL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (IrecordBLL != null) { IrecordBLL.Rollback(); }
                throw ex;
            }
            finally
            {
                IrecordBLL = null;
                FillDLLEventLogDTO = null;
            }
        }

        /// <summary>
        /// Same two modes as VendorRatingReport, built on summary rows, and the count mode needs at
        /// least one row in the same way.
        /// </summary>
        public string VendorRatingSummaryReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRatingDAL RatingDAL = new RatingDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";

                if (!Count)
                {
                    List<VendorRatingSummaryReportDTO> VendorRatingSummaryReportList = RatingDAL.VendorRatingSummaryReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonResult = CommonFunctionFrameDAL.SerializeJson<List<VendorRatingSummaryReportDTO>>(VendorRatingSummaryReportList);
                }
                else
                {
                    var VendorRatingSummaryReportList = RatingDAL.VendorRatingSummaryReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonResult = VendorRatingSummaryReportList[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RatingDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Reuses VendorRatingReportDTO as its row type, so the JSON has the same fields as the
        /// vendor rating report.
        /// </summary>
        public string GetScheduleVarianceReceiptedMaterialReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRatingDAL RatingDAL = new RatingDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";

                if (!Count)
                {
                    List<VendorRatingReportDTO> VendorRatingReportList = RatingDAL.GetScheduleVarianceReceiptedMaterialReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonResult = CommonFunctionFrameDAL.SerializeJson<List<VendorRatingReportDTO>>(VendorRatingReportList);
                }
                else
                {
                    var VendorRatingReportList = RatingDAL.GetScheduleVarianceReceiptedMaterialReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    JsonResult = VendorRatingReportList[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RatingDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Type is passed straight to the DAL. Each entity is converted to a RatingDTO one at a
        /// time, and no matches give a serialized empty list.
        /// </summary>
        public string GetRating(int Type, LoginDTO LoginDTO)
        {
            IRatingDAL RatingDAL = new RatingDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";
               
                    IList<TalraVia.Poco.Rating> getRatingPoco = RatingDAL.GetRating(Type,LoginDTO);
                    List<RatingDTO> ratingDTOs = new List<RatingDTO>();
                    for(int i=0; i < getRatingPoco.Count; i++)
                    {
                    RatingDTO ratingDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<TalraVia.DTO.Rating.RatingDTO>(getRatingPoco[i]);
                    ratingDTOs.Add(ratingDTO);
                    }
                JsonResult = CommonFunctionFrameDAL.SerializeJson<List<RatingDTO>>(ratingDTOs);
                    
                return JsonResult;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                RatingDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
