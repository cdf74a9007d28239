/*
 * Business layer for pack numbers and pack detail lines. The read methods call PackDetailDAL and
 * return the result as JSON text or, in count mode, a record count as a string. The two save
 * methods convert DTOs into persistence objects and write them through an
 * IGenericLazyLoadingFrameDAL. Each save method either joins a DAL supplied by the caller, leaving
 * the commit to the caller, or creates its own DAL and commits it itself. On any exception the
 * save methods roll back whichever DAL is in use and rethrow. Insert versus replace is chosen by a
 * tag, which is inferred from the first DTO's id only when the method opens its own DAL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.PackDetail;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Pack;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
namespace Evrenia.MMBLL.PackDetail
{
    using PackNumber = TalraVia.Poco.PackNumber;
    public class PackDetailBLL : IPackDetailBLL
    {
        /// <summary> 
        /// use to get list of PackNumberDTO present in Database depends on criteria.
        /// </summary>
        /// <param name="criteriaDTO">CriteriaDTO</param>
        /// <param name="loginDTO">LoginDTO</param>
        /// <returns>Json(List of PackNumberDTO)</returns>
        public string GetPackNumberList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Both helpers are created fresh on every call; the finally block only drops the
            // references, and no state is shared between calls.
            ICommonFunctionFrameDAL CommonFunctionsFrameDAL = new CommonFunctionFrameDAL();
            IPackDetailDAL PackDetailDAL = new PackDetailDAL();
            try
            {
                // Filtering by criteria and login happens in the DAL; this method only serializes
                // the list that comes back.
                List<PackNumberDTO> PackNumberDTOs = PackDetailDAL.GetPackNumberList(CriteriaDTO, LoginDTO);
                return CommonFunctionsFrameDAL.SerializeJson(PackNumberDTOs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionsFrameDAL = null;
                PackDetailDAL = null;
            }

        }

        /// <summary> 
        /// use to PackDetailSave.
        /// <param name="PackDetailDTO">List<PackDetailDTO></param>
        /// <param name="loginDTO">LoginDTO</param>
        /// <returns>bool</returns>
        /// </summary>
        public bool PackDetailSave(List<PackDetailDTO> PackDetailDTOs, LoginDTO LoginDTO, int PackDetailTag = 0, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunctionsFrameDAL = new CommonFunctionFrameDAL();
            IPackDetailDAL PackDetailDAL = new PackDetailDAL();
            try
            {
                // An empty list is a successful no-op: nothing is deleted, no numbers are reserved
                // and no DAL is opened.
                if (PackDetailDTOs.Count == 0)
                {
                    return true;
                }
                
                // IsCheck records that this method created the DAL and must therefore commit; with
                // a caller-supplied DAL, the caller decides when to commit.
                int IsCheck = 0;
                if (GenericDal == null)
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    IsCheck = 1;
                    // The mode is inferred from the first row only: id 0 means a fresh insert (tag
                    // 0), and any other id means replace the existing set (tag 1). A caller
                    // passing its own DAL must pass the tag, because this inference is skipped.
                    if (PackDetailDTOs[0].PackDetailId == 0)
                    {
                        PackDetailTag = 0;
                    }
                    else
                    {
                        PackDetailTag = 1;
                    }

                }

                AutoNumberDTO autoNumberDTO = new AutoNumberDTO();
                // One block of numbers is reserved for the whole list in both modes, and rows take
                // StartNumber + i. For 3 DTOs and a StartNumber of 500, the rows get ids 500, 501
                // and 502 and SlNo 1, 2 and 3.
                autoNumberDTO = GenericDal.GetNumber(PackDetailDTOs.Count, "PACKDETAIL", LoginDTO);
                if (PackDetailTag == 1)
                {
                    // Replace mode deletes the detail rows matching the first DTO's transaction
                    // type, header type, header id and object type before re-inserting, so every
                    // DTO in the list is treated as belonging to that one header.
                    string DeletePackDetailQuery = PackDetailDAL.DeletePackDetail(PackDetailDTOs[0].BizTransactionTypeId,
                       PackDetailDTOs[0].ObjectHeaderTypeId, PackDetailDTOs[0].PackDetailObjectHeaderId, PackDetailDTOs[0].ObjectTypeId);
                    // The delete runs through the same DAL as the inserts that follow, so the
                    // Rollback in the catch block is issued on that DAL as well.
                    GenericDal.ExceuteUpdateQuery(DeletePackDetailQuery, LoginDTO);
                }
                for (int i = 0; i < PackDetailDTOs.Count; i++)
                {
                    TalraVia.Poco.PackDetail PackDetailPoco = new TalraVia.Poco.PackDetail();
                    // Formatting as yyyy-MM-dd and parsing back drops the time of day, so a value
                    // at 14:30 becomes midnight of the same date. The caller's DTO is changed too,
                    // not just the copy.
                    PackDetailDTOs[i].PackDetailStockLedgerDate =Convert.ToDateTime(PackDetailDTOs[i].PackDetailStockLedgerDate.ToString("yyyy-MM-dd"));  
                    PackDetailPoco = CommonFunctionsFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.PackDetail>(PackDetailDTOs[i]);
                    // The Id is always taken from the reserved block, whatever value the DTO
                    // carried, even in replace mode.
                    PackDetailPoco.Id = autoNumberDTO.StartNumber + i;
                    PackDetailPoco.SlNo = Convert.ToInt16(i + 1);

                    // On every save, the planned quantity is reset to equal the packed quantity.
                    PackDetailPoco.PlannedQuantity = PackDetailPoco.Quantity;

                    // A pack number id of -1 is rejected as NONE. Rows earlier in the list have
                    // already been passed to Save, so the exception path depends on the rollback
                    // below to discard them.
                    if (PackDetailPoco.PackNumberId == -1)                        
                    {
                        throw new ValidationFaliedException("Pack Number cannot be NONE.");
                    }
                    GenericDal.Save<TalraVia.Poco.PackDetail>(PackDetailPoco, LoginDTO);
                }
                // The commit happens only when this method opened the DAL; otherwise the rows stay
                // pending in the caller's unit of work.
                if (IsCheck == 1)
                {
                    GenericDal.Commit();
                }
                return true;

            }
            catch (Exception ex)
            {
                // This rolls back the DAL in use, including one supplied by a caller, and then
                // rethrows.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionsFrameDAL = null;
                PackDetailDAL = null;
            }
        }

        /// <summary> 
        /// use to PackNumberSave.
        /// <param name="PackNumberDTO">List<PackNumberDTO></param>
        /// <param name="loginDTO">LoginDTO</param>
        /// <returns>bool</returns>
        /// </summary>
        public string PackNumberSave(List<PackNumberDTO> PackNumberDTOs, LoginDTO LoginDTO, int PackNumberTag = 0, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunctionsFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // An empty list returns the string "-1" rather than an empty id list, and no DAL
                // is opened.
                if (PackNumberDTOs.Count == 0)
                {
                    return "-1";
                }

                int IsCheck = 0;
                if (GenericDal == null)
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    IsCheck = 1;
                    // As in PackDetailSave, the first row's id decides the mode only when the DAL
                    // is created here: 0 means insert all rows, anything else means save-or-update
                    // them.
                    if (PackNumberDTOs[0].PackNumberId == 0)
                    {
                        PackNumberTag = 0;
                    }
                    else
                    {
                        PackNumberTag = 1;
                    }
                }

                // Ids are accumulated with a leading comma, which is stripped after the commit.
                string PackNumbers = "";
                if (PackNumberTag == 0)
                {
                    for (int i = 0; i < PackNumberDTOs.Count; i++)
                    {
                        PackNumber PackNumberPoco = new PackNumber();
                        PackNumberPoco = CommonFunctionsFrameDAL.GenericConversionDToToPoco<PackNumber>(PackNumberDTOs[i]);
                        AutoNumberDTO autoNumberDTO = new AutoNumberDTO();
                        // Insert mode reserves one number per row, unlike PackDetailSave, which
                        // reserves a single block. Each new id is appended to the result.
                        autoNumberDTO = GenericDal.GetNumber(1, "PACKNUMBER", LoginDTO);
                        PackNumberPoco.Id = autoNumberDTO.StartNumber;
                        GenericDal.SaveWithoutWorkFlow<PackNumber>(PackNumberPoco, LoginDTO);
                        PackNumbers = PackNumbers + "," + autoNumberDTO.StartNumber.ToString();
                    }
                }
                else
                {
                    for (int i = 0; i < PackNumberDTOs.Count; i++)
                    {
                        PackNumber PackNumberPoco = new PackNumber();
                        PackNumberPoco = CommonFunctionsFrameDAL.GenericConversionDToToPoco<PackNumber>(PackNumberDTOs[i]);
                        // Update mode keeps each DTO's own Id and leaves the choice between insert
                        // and update to SaveOrUpdate. The returned ids are those existing ids.
                        GenericDal.SaveOrUpdateWithoutWorkFlow<PackNumber>(PackNumberPoco, LoginDTO);
                        PackNumbers = PackNumbers + "," + PackNumberPoco.Id.ToString();
                    }

                }
                if (IsCheck == 1)
                {
                    GenericDal.Commit();
                }
                // Strips the leading comma: ids 10 and 11 build up as ",10,11" and are returned as
                // "10,11". The list is known to be non-empty here, so there is always a character
                // to drop.
                PackNumbers = PackNumbers.Substring(1);
                return PackNumbers;

            }
            catch (Exception ex)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionsFrameDAL = null;
            }
        }

        /// <summary> 
        /// use to GetPendingSaleOrderPacking.
        /// </summary>
        /// <param name="criteriaDTO">CriteriaDTO</param>
        /// <param name="loginDTO">LoginDTO</param>
        /// <returns>Json(List of PendingSaleOrderPackingDTO)</returns>
        public string GetPendingSaleOrderPacking(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IPackDetailDAL PackDetailDAL = new PackDetailDAL();
            ICommonFunctionFrameDAL CommonFunctionsFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";
                // Count switches the return value from a JSON list of rows to the total record
                // count as plain text.
                if (!Count)
                {
                    List<PendingSaleOrderPackingDTO> SaleOrderPackedandnotInvoicedReportDTOs = PackDetailDAL.GetPendingSaleOrderPacking(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    JsonResult = CommonFunctionsFrameDAL.SerializeJson(SaleOrderPackedandnotInvoicedReportDTOs);
                }
                else
                {
                    List<PendingSaleOrderPackingDTO> SaleOrderPackedandnotInvoicedReportDTOs = PackDetailDAL.GetPendingSaleOrderPacking(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode reads the total from NumberOfRecords on the first returned row,
                    // so it needs the DAL to return at least one row.
                    JsonResult = SaleOrderPackedandnotInvoicedReportDTOs[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                PackDetailDAL = null;
                CommonFunctionsFrameDAL = null;
            }
        }

        /// <summary> 
        /// use to GetSaleOrderPackedandnotInvoicedReport.
        /// </summary>
        /// <param name="criteriaDTO">CriteriaDTO</param>
        /// <param name="loginDTO">LoginDTO</param>
        /// <returns>Json(List of SaleOrderPackedandnotInvoicedReportDTO)</returns>
        public string GetSaleOrderPackedandnotInvoicedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IPackDetailDAL PackDetailDAL = new PackDetailDAL();
            ICommonFunctionFrameDAL CommonFunctionsFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string JsonResult = "";
                // Uses the same list-or-count pattern as GetPendingSaleOrderPacking, applied to
                // the DAL's report query of the same name.
                if (!Count)
                {
                    List<SaleOrderPackedandnotInvoicedReportDTO> SaleOrderPackedandnotInvoicedReportDTOs = PackDetailDAL.GetSaleOrderPackedandnotInvoicedReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    JsonResult = CommonFunctionsFrameDAL.SerializeJson(SaleOrderPackedandnotInvoicedReportDTOs);
                }
                else
                {
                    List<SaleOrderPackedandnotInvoicedReportDTO> SaleOrderPackedandnotInvoicedReportDTOs = PackDetailDAL.GetSaleOrderPackedandnotInvoicedReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count is taken from the first row's NumberOfRecords, so at least one row
                    // must come back.
                    JsonResult = SaleOrderPackedandnotInvoicedReportDTOs[0].NumberOfRecords.ToString();
                }
                return JsonResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                PackDetailDAL = null;
                CommonFunctionsFrameDAL = null;
            }
        }

    }
}
