/*
 * Builds lot detail rows for material movement lines and offers thin JSON-returning queries over
 * the MM data layer. AssignBatchGridFastNew walks the header's detail lines and resolves each
 * line's lot against a lot list the caller supplies and the item master. It then fills the line's
 * MMLotDetailArray in place and returns the same header it was given. The other methods each
 * create an MMHeadDAL, fetch a list and turn it into JSON text with
 * CommonFunctionFrameDAL.SerializeJson. Nothing is kept between calls: every DAL and helper
 * instance is local to one method.
 */
using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Item;
using TalraVia.DTO.Lot;
using TalraVia.DTO.LotDetail;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.MMHead;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {
        #region FastShipment MaterialReceipt/MaterialIssue


        /// <summary>
        /// Fills lot details only for lines that have a non-empty batch number and no lot details
        /// yet, so a second call leaves lines that are already filled untouched. FullItemDTOs must
        /// contain the line's item before anything is added. LotDTOs is searched only in memory, so
        /// a lot that is not passed in resolves to LotId -1. The header is changed in place and
        /// also returned.
        /// </summary>
        public MMHeadDTO AssignBatchGridFastNew(MMHeadDTO MMHeadDTO, BIZTransactionTypeDTO BIZTransactionTypeDTO,
            List<ItemDTO> FullItemDTOs, List<LotDTO> LotDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            try
            {
              
                // When the transaction type has BIZTransactionTypeIsBatchDetails equal to 1, all
                // work here is skipped and the header comes back unchanged.
                if (BIZTransactionTypeDTO.BIZTransactionTypeIsBatchDetails != 1)
                {
                    #region Assign Batch Grid

                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        // A line with an empty batch number is skipped entirely and keeps whatever
                        // lot details it already has.
                        if (MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber != "")
                        {
                            List<LotDetailDTO> LotDetailArray = new List<LotDetailDTO>();
                            // Lines that already hold lot details, whether from an earlier pass or
                            // from the caller, are left as they are.
                            if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Count == 0)
                            {
                                // The branch below always overwrites this, either with the id of a
                                // matching lot or with -1 when no lot matches.
                                int LotId = 0;
                                #region LotId

                                // Both values of TempIsBatchCreationPossible resolve LotId the
                                // same way: search LotDTOs for the line's lot number, item and
                                // SKU.
                                if (BIZTransactionTypeDTO.TempIsBatchCreationPossible == 1)
                                {
                                    String TempLotNumber = @"NONE";
                                    if (MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber != "")
                                    {
                                        TempLotNumber = MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber;
                                    }

                                    // A lot matches only when lot number, ItemId and SKUId all
                                    // agree, and if several match, the first in LotDTOs order
                                    // wins. Example: batch B7 for item 10, SKU 2 matches a lot
                                    // B7/10/2 and takes its LotId, while a lot B7/10/3 is ignored.
                                    List<LotDTO> CurrentLot = LotDTOs.FindAll(delegate (LotDTO DTO1)
                                    { return DTO1.LotLotNumber == TempLotNumber && DTO1.ItemId == MMHeadDTO.MMDetailArray[i].ItemId && DTO1.SKUId == MMHeadDTO.MMDetailArray[i].SKUId; });
                                    if (CurrentLot.Count != 0)
                                    {
                                        LotId = CurrentLot[0].LotId;
                                    }
                                    else
                                    {
                                         // -1 marks a batch number that has no lot in LotDTOs, and
                                         // this value is copied onto every lot detail row built
                                         // for the line.
                                         LotId = -1;
                                    }
                                }
                                #endregion
                                else
                                {
                                    String TempLotNumber = @"NONE";
                                    if (MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber != "")
                                    {
                                        TempLotNumber = MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber;
                                    }

                                    List<LotDTO> CurrentLot = LotDTOs.FindAll(delegate (LotDTO DTO1)
                                    { return DTO1.LotLotNumber == TempLotNumber && DTO1.ItemId == MMHeadDTO.MMDetailArray[i].ItemId && DTO1.SKUId == MMHeadDTO.MMDetailArray[i].SKUId; });
                                    if (CurrentLot.Count != 0)
                                    {
                                        LotId = CurrentLot[0].LotId;
                                    }
                                    else
                                    {
                                        LotId = -1;
                                    }
                                }
                                // The item master decides how rows are built. If the line's item
                                // is not in FullItemDTOs, no rows are created and the line keeps
                                // its empty lot detail array.
                                IList<ItemDTO> ItemDTOList = FullItemDTOs.FindAll(delegate (ItemDTO DTO8) { return DTO8.ItemId == MMHeadDTO.MMDetailArray[i].ItemId; });
                                if (ItemDTOList.Count > 0)
                                {
                                    #region Department Store Lot Calculation
                                    // Rows are built only for items whose TempIsBatchStock is 0;
                                    // all other items are skipped here.
                                    if (ItemDTOList[0].TempIsBatchStock == 0)
                                    {
                                        #region Department Store Lot Details
                                        // LotCount is the number of lot detail rows the line gets:
                                        // one, unless TempIsUniqueBatch is 0, in which case there
                                        // is one row per unit of good quantity.
                                        double LotCount = 1;
                                        if (ItemDTOList[0].TempIsUniqueBatch == 0)
                                        {
                                            #region Check Extreme Limits
                                            // The absolute value lets negative quantities also
                                            // produce one row per unit. Example: good quantity -3
                                            // gives LotCount 3 and three rows of quantity -1,
                                            // numbered 1 to 3.
                                            LotCount = Math.Abs(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity);
                                            // The bounds match the Int16 range, which is the type
                                            // each row's LotDetailSlNo is converted to. Larger
                                            // quantities are refused with
                                            // MethodNotAllowedException before any row is built
                                            // for this line. Earlier lines of the same header keep
                                            // the rows already assigned to them.
                                            if (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity > 32767)
                                            {
                                                throw new MethodNotAllowedException("Supplied quantity is >> " + MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity.ToString() + " that is more to form lot for item Name>>" + MMHeadDTO.MMDetailArray[i].ItemName);
                                            }
                                            if (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity < -32768)
                                            {
                                                throw new MethodNotAllowedException("Supplied quantity is >> " + MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity.ToString() + " that is more to form lot for item Name>>" + MMHeadDTO.MMDetailArray[i].ItemName);
                                            }
                                            #endregion
                                        }

                                        // j is a double because LotCount is one. Each pass builds
                                        // a single LotDetailDTO whose serial number is j + 1.
                                        for (double j = 0; j < LotCount; j++)
                                        {
                                            //Get the Lot Variables
                                            #region Lot Variables
                                            LotDetailDTO TempLotDetailDTO = new LotDetailDTO();
                                            // New rows start with LotDetailId 0. The type ids tie
                                            // each row to an MM header document of this
                                            // transaction type.
                                            TempLotDetailDTO.LotDetailId = 0;
                                            TempLotDetailDTO.BizTransactionTypeId = BIZTransactionTypeDTO.BIZTransactionTypeId;
                                            TempLotDetailDTO.ObjectHeaderTypeId = (int)ObjectHeaderTypeConstantsDTO.MMHead;
                                            TempLotDetailDTO.ObjectTypeId = (int)ObjectTypeConstantsDTO.MM;
                                            TempLotDetailDTO.LotDetailSlNo = Convert.ToInt16(j + 1);
                                            #endregion
                                            //Now Lot Number
                                            #region Lot Number Coding
                                            if (MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber != "")
                                            {
                                                // The line's batch number becomes the lot number,
                                                // except that "none" in any letter case is stored as
                                                // an empty string.
                                                TempLotDetailDTO.LotLotNumber = MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber;
                                                if (TempLotDetailDTO.LotLotNumber.ToLower() == "none")
                                                {
                                                    TempLotDetailDTO.LotLotNumber = "";
                                                }
                                            }
                                            else
                                            {
                                                TempLotDetailDTO.LotLotNumber = "NONE";
                                                TempLotDetailDTO.LotDetailId = -1;
                                                TempLotDetailDTO.LotId = -1;
                                            }
                                            #endregion
                                            //Now Lot Detail Quantity
                                            #region Lot DetailQuantity Coding
                                            if (ItemDTOList[0].TempIsUniqueBatch == 0)
                                            {
                                                // Per-unit rows carry +1 or -1, taking the sign of
                                                // the line's good quantity, and leave rejected,
                                                // rework, other and pack quantities at 0. Example:
                                                // good quantity 5 gives five rows, each with
                                                // quantity 1 and good quantity 1.
                                                TempLotDetailDTO.LotDetailQuantity = 1 * (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / Math.Abs(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity));
                                                TempLotDetailDTO.LotDetailGoodQuantity = TempLotDetailDTO.LotDetailQuantity;
                                                TempLotDetailDTO.LotDetailRejectedQuantity = 0;
                                                TempLotDetailDTO.LotDetailReworkQuantity = 0;
                                                TempLotDetailDTO.LotDetailOtherQuantity = 0;
                                                TempLotDetailDTO.LotDetailPackQuantity = 0;
                                            }
                                            else
                                            {
                                                // A single row carries the whole line. Quantity and
                                                // good quantity are good plus free, pack quantity is
                                                // good alone, and rejected, rework and other are
                                                // copied across. Example: good 8 and free 2 give
                                                // quantity 10, good quantity 10 and pack quantity 8.
                                                TempLotDetailDTO.LotDetailQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity+MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                TempLotDetailDTO.LotDetailGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                TempLotDetailDTO.LotDetailRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                                                TempLotDetailDTO.LotDetailReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                                                TempLotDetailDTO.LotDetailOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                                                TempLotDetailDTO.LotDetailPackQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                                            }
                                            #endregion
                                            //Now OUId
                                            #region OUId
                                            TempLotDetailDTO.OUId = MMHeadDTO.OUId;
                                            #endregion
                                            //Now StoreId
                                            #region StoreId
                                            TempLotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                            #endregion
                                            //Now PartyBranchId
                                            #region PartyBranchId
                                            TempLotDetailDTO.PartyBranchId = MMHeadDTO.StoreId;
                                            #endregion
                                            //Now StockLedgerNumber
                                            #region StockLedgerNumber
                                            TempLotDetailDTO.LotDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                            #endregion
                                            //Now ReferenceNumber
                                            #region ReferenceNumber
                                            TempLotDetailDTO.LotDetailReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                                            #endregion
                                            //Now StockLedgerDate
                                            #region StockLedgerDate
                                            TempLotDetailDTO.LotDetailStockLedgerDate = MMHeadDTO.MMHeadDate;
                                            #endregion
                                            //Now ReferenceDate
                                            #region ReferenceDate
                                            TempLotDetailDTO.LotDetailReferenceDate = MMHeadDTO.MMHeadPartyReferenceDate;
                                            #endregion
                                            //Now Type Fields
                                            #region Type Fields
                                            TempLotDetailDTO.LotDetailLocationType = (byte)DocumentTypeDTO.Normal;
                                            //The Stock Post type logic
                                            if (BIZTransactionTypeDTO.TempStockPostType == (byte)DocumentTypeDTO.Normal)
                                            {
                                                #region Header Post
                                                // The row's post type comes from the class settings
                                                // only when the transaction type's TempStockPostType
                                                // is Normal; any other value gives 4. If
                                                // TempIsMovementType is also Normal, the line's own
                                                // stock post direction picks the input or output
                                                // class setting. Any other TempIsMovementType uses
                                                // TempClassStockPostType instead.
                                                if (BIZTransactionTypeDTO.TempIsMovementType == (byte)DocumentTypeDTO.Normal)
                                                {
                                                    // Increment lines follow TempClassInputPostType and
                                                    // decrement lines follow TempClassOutputPostType. A
                                                    // class setting of Normal or Yes is copied through,
                                                    // and any other value becomes 4.
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (byte)StockPostDTO.increment)
                                                    {
                                                        if (BIZTransactionTypeDTO.TempClassInputPostType == (byte)DocumentTypeDTO.Normal)
                                                        {
                                                            TempLotDetailDTO.LotDetailStockPostType = (byte)DocumentTypeDTO.Normal;
                                                        }
                                                        else if (BIZTransactionTypeDTO.TempClassInputPostType == (byte)DocumentTypeDTO.Yes)
                                                        {
                                                            TempLotDetailDTO.LotDetailStockPostType = (byte)DocumentTypeDTO.Yes;
                                                        }
                                                        else
                                                        {
                                                            TempLotDetailDTO.LotDetailStockPostType = 4;
                                                        }
                                                    }
                                                    else if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (byte)StockPostDTO.decrement)
                                                    {
                                                        if (BIZTransactionTypeDTO.TempClassOutputPostType == (byte)DocumentTypeDTO.Normal)
                                                        {
                                                            TempLotDetailDTO.LotDetailStockPostType = (byte)DocumentTypeDTO.Normal;
                                                        }
                                                        else if (BIZTransactionTypeDTO.TempClassOutputPostType == (byte)DocumentTypeDTO.Yes)
                                                        {
                                                            TempLotDetailDTO.LotDetailStockPostType = (byte)DocumentTypeDTO.Yes;
                                                        }
                                                        else
                                                        {
                                                            TempLotDetailDTO.LotDetailStockPostType = 4;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A line whose MMDetailStockPostType is neither
                                                        // increment nor decrement also gets 4.
                                                        TempLotDetailDTO.LotDetailStockPostType = 4;
                                                    }
                                                }
                                                #endregion
                                                #region Detail Post
                                                else
                                                {
                                                    // Here the line's direction is ignored, and one
                                                    // class-wide setting applies to every row of the
                                                    // transaction type.
                                                    if (BIZTransactionTypeDTO.TempClassStockPostType == (byte)DocumentTypeDTO.Normal)
                                                    {
                                                        TempLotDetailDTO.LotDetailStockPostType = (byte)DocumentTypeDTO.Normal;
                                                    }
                                                    else if (BIZTransactionTypeDTO.TempClassStockPostType == (byte)DocumentTypeDTO.Yes)
                                                    {
                                                        TempLotDetailDTO.LotDetailStockPostType = (byte)DocumentTypeDTO.Yes;
                                                    }
                                                    else
                                                    {
                                                        TempLotDetailDTO.LotDetailStockPostType = 4;
                                                    }
                                                }
                                                #endregion
                                            }
                                            else
                                            {
                                                TempLotDetailDTO.LotDetailStockPostType = 4;
                                            }
                                            // Location and ownership types are fixed to Normal for
                                            // every row built here.
                                            TempLotDetailDTO.LotDetailMaterialOwnerShipType = (byte)DocumentTypeDTO.Normal;
                                            #endregion
                                            //Now StoreId
                                            #region StoreId
                                            TempLotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                            #endregion
                                            //Now PackId
                                            #region PackId
                                            TempLotDetailDTO.PackId = -1;
                                            #endregion
                                            //Now LotId
                                            #region LotId
                                            TempLotDetailDTO.LotId = LotId;
                                            #endregion
                                            //Now append to lotdetail array
                                            #region Add to LotDetail Array
                                            LotDetailArray.Add(TempLotDetailDTO);
                                            #endregion
                                            // The same list object is assigned on every pass, so
                                            // after the loop the line holds all LotCount rows in
                                            // serial-number order.
                                            MMHeadDTO.MMDetailArray[i].MMLotDetailArray = LotDetailArray;
                                        }
                                        #endregion
                                    }
                                    #endregion
                                }
                               
                            }
                            
                        }
                    }
                   
                    #endregion
                }

                // The object returned is the one passed in, now carrying any lot detail rows added
                // above.
                return MMHeadDTO;

            }
            catch (Exception Exc)
            {
                // Any exception, including the quantity-limit MethodNotAllowedException, is
                // rethrown to the caller.
                throw Exc;
            }
            finally
            {

            }
        }

        #endregion

        #region NCR Document Selection Grid

        /// <summary>
        /// Passes the paging numbers and criteria straight to MMHeadDAL.MMHeadSelectListforNCR and
        /// returns the resulting list of MMHeadDTOForNCR as JSON text.
        /// </summary>
        public string MMHeadSelectListforNCR(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            TalraVia.CustomCode.MMHead.IMMHeadDAL MMHeadDAL;
            List<MMHeadDTOForNCR> MMHeadDTOList = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                MMHeadDAL = new TalraVia.CustomCode.MMHead.MMHeadDAL();
                MMHeadDTOList = MMHeadDAL.MMHeadSelectListforNCR(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                // Serialization runs inside the try block, so a failure in either the DAL call or
                // the serializer reaches the same catch and is rethrown.
                return CommonFunctionFrameDAL.SerializeJson<List<MMHeadDTOForNCR>>(MMHeadDTOList);

            }
            catch (Exception Exc)
            {
                throw Exc;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        #endregion

        #region New.Finished Goods Receipt From Store

        /// <summary>
        /// Reads the stock transfer plan rows that match the criteria through a fresh MMHeadDAL and
        /// returns them as JSON text for a list of StockTransferPlanDTO.
        /// </summary>
        public string StockTransferPlanForMM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            TalraVia.CustomCode.MMHead.IMMHeadDAL MMHeadDAL;
            List<StockTransferPlanDTO> MMHeadDTOList = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                MMHeadDAL = new TalraVia.CustomCode.MMHead.MMHeadDAL();
                MMHeadDTOList = MMHeadDAL.StockTransferPlanForMM(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<List<StockTransferPlanDTO>>(MMHeadDTOList);

            }
            catch (Exception Exc)
            {
                throw Exc;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        #endregion

        #region Common

        #region MMQacheck For Stock Issue

        /// <summary>
        /// Loads the detail lines for DocumentId and wraps them in a newly built MMHeadDTO, so the
        /// caller receives header-shaped JSON rather than a bare list.
        /// </summary>
        public string GetMMForConsumptionBOM(int DocumentId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            TalraVia.CustomCode.MMHead.IMMHeadDAL IMMHeadDAL = new MMHeadDAL();

            try
            {
                List<MMDetailDTO> MMHeadDTOList = null;
                MMHeadDTOList = IMMHeadDAL.GetMMForConsumptionBOM(DocumentId, LoginDTO);
                // Only MMHeadId, MMHeadVersion and MMDetailArray are set on this header; every
                // other field keeps the value a new MMHeadDTO starts with.
                MMHeadDTO MMHead = new MMHeadDTO();
                MMHead.MMHeadId = DocumentId;

                // The version is always 1 here; it is not taken from anything the DAL returns.
                MMHead.MMHeadVersion = Convert.ToInt16(1);
                MMHead.MMDetailArray = MMHeadDTOList;
                return CommonFunctionFrameDAL.SerializeJson<MMHeadDTO>(MMHead);

            }
            catch (Exception Exc)
            {
                throw Exc;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IMMHeadDAL = null;
            }
        }
        /// <summary>
        /// Private, and builds the same kind of wrapper as GetMMForConsumptionBOM, but its lines
        /// come from GetMismatchFromPhysicalStock. MMHeadId is not set, so the header id in the
        /// JSON stays at the value a new MMHeadDTO starts with.
        /// </summary>
        private string GetMismatchFromPhysicalStockOld(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            TalraVia.CustomCode.MMHead.IMMHeadDAL IMMHeadDAL = new MMHeadDAL();
            try
            {
                List<MMDetailDTO> MMHeadDTOList = null;
                MMHeadDTOList = IMMHeadDAL.GetMismatchFromPhysicalStock(CriteriaDTO, LoginDTO);
                MMHeadDTO MMHead = new MMHeadDTO();
                MMHead.MMHeadVersion = Convert.ToInt16(1);
                MMHead.MMDetailArray = MMHeadDTOList;
                return CommonFunctionFrameDAL.SerializeJson<MMHeadDTO>(MMHead);

            }
            catch (Exception Exc)
            {
                throw Exc;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                IMMHeadDAL = null;
            }
        }
        #endregion UnderMMQacheck
        #endregion
    }
}
