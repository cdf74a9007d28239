/*
 * Rewrites the quantities recorded for packing-slip lines during a transfer, in one database
 * session that is committed only after every line has been written. Input rows are grouped by pack
 * detail. Each row either overwrites an existing lot detail row through SQL text, or, when it has
 * no lot detail yet, is saved as a new lot detail through the lot business layer and recorded as a
 * FIFO violation against a sibling row's lot. The summed row quantities then become the pack
 * detail quantity, and the packing is marked with status 1. FIFO violation events are posted only
 * after the commit, and any exception triggers a rollback and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;

using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.DTO.Event;
using  Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.PackDetail;
using TalraVia.DTO.Pack;
using TalraVia.CustomCode.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Lot;
using Evrenia.MMBLL.Lot;
using TalraVia.DTO.LotDetail;
using TalraVia.Poco;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace Evrenia.MMBLL.Packing
{
    using Item = TalraVia.Poco.Item;
    public partial class PackingBLL : IPackingBLL
    {
        #region UpdateActualQuantity
        /// <summary>
        /// To update Actual quantity during transfer for Reports
        /// </summary>
        /// <returns>string</returns>
        public string UpdateActualQuantity(List<UpdatePackingSlipDTO> UpdatePackingSlipDTOs, LoginDTO LoginDTO)
        {
            
            ICommonFunctionFrameDAL _CQS = new CommonFunctionFrameDAL();
            IPackDetailDAL _IPackDetailDAL = new PackDetailDAL();
            IMMHeadDAL _IMMHeadDAL = new MMHeadDAL();
            // Starts as null and is created inside the try, so the catch can use a null check to
            // tell whether there is a session to roll back.
            IGenericLazyLoadingFrameDAL _GenericDatabaseDAL = null;
            IList<AutoFifoLotDTO> AutoFifoLotSummaryDTO = new List<AutoFifoLotDTO>();
            string strQuery = "";
            List<TalraVia.DTO.LotDetail.LotDetailDTO> LotDetailDTOs = new List<TalraVia.DTO.LotDetail.LotDetailDTO>();
            ILotBLL _LotBLL = new LotBLL();
            FIFOViolationDTO _FIFOViolationDTO = new FIFOViolationDTO();
            List<FIFOViolationDTO> _FifoViolationDTOList = new List<FIFOViolationDTO>();
            try
            {                
                // One session serves every read, every SQL update and the lot save below, so they
                // commit or roll back together.
                _GenericDatabaseDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Keeps the first row for each PackDetailId, in input order, so the outer loop
                // visits each pack detail once even when several rows name it; for example, rows
                // with PackDetailId 10, 11, 10 give the unique list 10, 11.
                var UniqueUpdatePackingSlipDTOs =
                    UpdatePackingSlipDTOs.GroupBy(current => new { current.PackDetailId })
                        .Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                for (int i = 0; i < UniqueUpdatePackingSlipDTOs.Count; i++)
                {
                    // Collects all rows for this pack detail in input order, including the
                    // representative row; their quantities are summed into TotalPackQty.
                    var FilteredPackingSlipDTOs = UpdatePackingSlipDTOs.FindAll(DTO => DTO.PackDetailId == UniqueUpdatePackingSlipDTOs[i].PackDetailId);
                    decimal TotalPackQty = 0;
                    for (int j = 0; j < FilteredPackingSlipDTOs.Count; j++)
                    {
                        // A zero LotDetailId means the row picks a lot that has no lot detail
                        // record yet, so a record is created instead of updated.
                        if (FilteredPackingSlipDTOs[j].LotDetailId == 0)
                        {
                            _FIFOViolationDTO = new FIFOViolationDTO();
                            // The first sibling row that already has a lot detail serves as the
                            // reference batch; without one there is nothing to compare against, so
                            // the whole call fails and rolls back.
                            var LotDetailCheckFIFOViolations = FilteredPackingSlipDTOs.FindAll(DTO => DTO.LotDetailId != 0);
                            if (LotDetailCheckFIFOViolations.Count == 0)
                            {
                                throw new MethodNotAllowedException("There is an unknown error found in the data loaded and could not proceed. Please reload the screen.");
                            }
                            // The item and the first batch come from the reference sibling, and
                            // the picked batch comes from the current row, all read through the
                            // shared session.
                            var ItemBase = _GenericDatabaseDAL.Get<Item>(LotDetailCheckFIFOViolations[0].ItemId, LoginDTO);
                            var FirstExpiringBatch = _GenericDatabaseDAL.Get<TalraVia.Poco.Lot>(LotDetailCheckFIFOViolations[0].LotId, LoginDTO);
                            var PickedBatch = _GenericDatabaseDAL.Get<TalraVia.Poco.Lot>(FilteredPackingSlipDTOs[j].LotId, LoginDTO);
                            _FIFOViolationDTO.ItemCode = ItemBase.Code;
                            _FIFOViolationDTO.FirstBatch = FirstExpiringBatch.LotNumber;
                            _FIFOViolationDTO.FirstBatchExpiry = FirstExpiringBatch.LotExpiryDate.ToString("dd-MMM-yyyy");
                            _FIFOViolationDTO.PickedBatch = PickedBatch.LotNumber;
                            _FIFOViolationDTO.PickedBacthExpiry = PickedBatch.LotExpiryDate.ToString("dd-MMM-yyyy");
                            // Violations are only collected here; they are posted as events after
                            // the commit.
                            _FifoViolationDTOList.Add(_FIFOViolationDTO);
                            // The list is replaced each time, so LotDetailSave receives only this
                            // one record.
                            LotDetailDTOs = new List<TalraVia.DTO.LotDetail.LotDetailDTO>();
                            var LotDetailDTO = new TalraVia.DTO.LotDetail.LotDetailDTO();
                            LotDetailDTO.BizTransactionTypeId = FilteredPackingSlipDTOs[j].BizTransactionTypeId;
                            LotDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectPacking;
                            LotDetailDTO.LotDetailObjectHeaderId = FilteredPackingSlipDTOs[j].PackingId;
                            LotDetailDTO.ObjectTypeId = -1899997854;
                            LotDetailDTO.LotDetailObjectId = FilteredPackingSlipDTOs[j].DocumentDetailId;
                            LotDetailDTO.LotDetailSlNo = 1;
                            LotDetailDTO.LotId = FilteredPackingSlipDTOs[j].LotId;
                            // The decimal row quantity is converted to double; with rejected,
                            // rework and other quantities set to zero, the good quantity equals
                            // the full quantity.
                            LotDetailDTO.LotDetailQuantity = Convert.ToDouble(FilteredPackingSlipDTOs[j].Quantity);
                            LotDetailDTO.LotDetailGoodQuantity = Convert.ToDouble(FilteredPackingSlipDTOs[j].Quantity);
                            LotDetailDTO.LotDetailRejectedQuantity = 0;
                            LotDetailDTO.LotDetailReworkQuantity = 0;
                            LotDetailDTO.LotDetailOtherQuantity = 0;
                            LotDetailDTO.PackId = -1;
                            LotDetailDTO.LotDetailPackQuantity = LotDetailDTO.LotDetailQuantity;
                            LotDetailDTO.LotDetailStockLedgerNumber = "";
                            // Formatting the current time and parsing it back drops the time of
                            // day, leaving today's date.
                            LotDetailDTO.LotDetailStockLedgerDate = Convert.ToDateTime(System.DateTime.Now.ToString("dd-MMM-yyyy"));
                            LotDetailDTO.LotDetailReferenceNumber = "";
                            LotDetailDTO.LotDetailReferenceDate = Convert.ToDateTime(System.DateTime.Now.ToString("dd-MMM-yyyy"));
                            
                            LotDetailDTO.PartyBranchId = -1;
                            LotDetailDTO.OUId = LoginDTO.WorkOUId;
                            LotDetailDTO.StoreId = FilteredPackingSlipDTOs[j].StoreId;
                            LotDetailDTO.LotDetailStockPostType = 4;
                            LotDetailDTO.IsPlannedQuantityToBeZeroInLotDetail = 0;
                            LotDetailDTOs.Add(LotDetailDTO);
                            // Saved with the shared session, so the new lot detail joins the same
                            // commit or rollback.
                            _LotBLL.LotDetailSave(LotDetailDTOs, LoginDTO, 0, _GenericDatabaseDAL);
                            TotalPackQty = TotalPackQty + FilteredPackingSlipDTOs[j].Quantity;
                        }
                        else
                        {
                            strQuery = "UPDATE  TLOTDETAIL SET QUANTITY=:quantity,GOODQUANTITY=:quantity WHERE LOTDETAILID=:lotdetailid";
                            TotalPackQty = TotalPackQty + FilteredPackingSlipDTOs[j].Quantity;
                            // Values are placed into the SQL text by string replacement, so the
                            // text is whatever decimal.ToString gives under the invariant culture.
                            strQuery = strQuery.Replace(":quantity", FilteredPackingSlipDTOs[j].Quantity.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            strQuery = strQuery.Replace(":lotdetailid", FilteredPackingSlipDTOs[j].LotDetailId.ToString());
                            // Both quantity and good quantity of the existing lot detail are
                            // overwritten with the row quantity, not added to it.
                            _GenericDatabaseDAL.ExceuteQuery(strQuery, LoginDTO);
                        }
                    }
                    // Runs after all rows of this pack detail, so the pack detail holds the sum of
                    // new and existing lot quantities; for example, rows of 3 and 2 set both
                    // columns to 5.
                    strQuery = "UPDATE  TPACKDETAIL SET QUANTITY=:quantity,GOODQUANTITY=:quantity WHERE PACKDETAILID=:packdetailid";
                    strQuery = strQuery.Replace(":quantity", TotalPackQty.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    strQuery = strQuery.Replace(":packdetailid", UniqueUpdatePackingSlipDTOs[i].PackDetailId.ToString());
                    _GenericDatabaseDAL.ExceuteQuery(strQuery, LoginDTO);

                    // Sets the packing of the representative row to status 1; when a packing has
                    // several pack details, this same update runs once for each of them.
                    strQuery = " UPDATE TPACKING SET STATUS=1 where PACKINGID=:packingid";
                    strQuery = strQuery.Replace(":packingid", UniqueUpdatePackingSlipDTOs[i].PackingId.ToString());
                    _GenericDatabaseDAL.ExceuteQuery(strQuery, LoginDTO);
                }
                
                // Nothing is committed until every pack detail has been processed, so a failure on
                // any row leaves all of them unwritten.
                _GenericDatabaseDAL.Commit();
                // Posts one event for each collected violation, in the order the violations were
                // found.
                for (int i = 0; i < _FifoViolationDTOList.Count; i++)
                {
                    _CQS.PostEventTrigger(_FifoViolationDTOList[i], -1399999331, LoginDTO, -1, -1, -1);
                }
                return "Record updated..";
            }
            catch (Exception e)
            {
                // Null only when creating the session itself failed, in which case there is
                // nothing to roll back.
                if (_GenericDatabaseDAL != null)
                {
                    _GenericDatabaseDAL.Rollback();
                }
                // Passes the exception to the caller after the rollback.
                throw e;
            }
            finally
            {
                // Clears the locals on every exit path, whether the method returns or throws.
                _GenericDatabaseDAL = null;
                _CQS = null;
                AutoFifoLotSummaryDTO = null;
                _IPackDetailDAL = null;
                LotDetailDTOs = null;
                _FIFOViolationDTO = null;
                _FifoViolationDTOList = null;
            }
        }
        #endregion
    }
}
