/*
 * Builds the follow-on documents an MM head produces and serves its read-only detail queries as
 * JSON. The forming methods map fields from a populated MMHeadDTO into new, unsaved DTOs and
 * return them to the caller without touching storage. For item-party rate records they also use
 * one MMDetailDTO, and they can produce NCR documents with one material line each, or an advance
 * payment with a single detail line. Each query method creates its own MMHeadDAL and serializer
 * per call and passes the criteria straight to the data layer. It returns the rows as JSON, and no
 * state is shared between calls. Batch posting for bill passing is handed to an asynchronous
 * delegate, and the method returns without waiting for it.
 */
namespace Evrenia.MMBLL.MMHead
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evrenia.AccountsDAL.DTO.Payment;
    using Evrenia.AccountsDAL.DTO.Voucher;
    using Evrenia.AccountsDAL.Poco;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO;
    using Evrenia.FrameworkDAL.Constant;
    using Evrenia.FrameworkDAL.DTO.Enum;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.DTO.Logging;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.AdminDAL.Poco;
    using Evrenia.AccountsDAL.CustomCode.Voucher;
    using Evrenia.AccountsBLL.Voucher;
    using TalraVia.DTO.MMHead;
    using TalraVia.CustomCode.MMHead;
    using Evrenia.AccountsDAL.DTO.Payment;
    using TalraVia.DTO.Inspection;
    using TalraVia.CustomCode.Inspection;
    using TalraVia.DTO.ItemParty;
    using TalraVia.DTO.NCR;
    using TalraVia.DTO.NCRMaterial;
    using Evrenia.AdminBLL;
    using AsyncFunc;


    public partial class MMHeadBLL : IMMHeadBLL
    {
        /// <summary>
        /// Maps one MM detail line, together with its head's party, into the item-party rate
        /// structure used when amending. The result is a list of exactly one ItemPartyDTO holding
        /// exactly one ItemPartyDetailDTO. That detail holds one charge entry per entry in
        /// MMDetailDTO.MMChargesArray. LoginDTO is not read, and the returned objects are not
        /// persisted here.
        /// </summary>
        private IList<ItemPartyDTO> FormingItemPartyDtosForAmend(MMHeadDTO MMHeadDTO, MMDetailDTO MMDetailDTO, LoginDTO LoginDTO)
        {
            try
            {
                List < ItemPartyDTO > ItemPartyDtoArray = new List < ItemPartyDTO>();
                ItemPartyDTO ItemPartyDTO = new ItemPartyDTO();
                ItemPartyDTO.PartyId = MMHeadDTO.PartyId;
                // ItemPartyId 0 and version 1 describe a record that does not exist yet. ProcessId
                // gets -1, the value these methods put in id fields they have nothing to fill
                // with.
                ItemPartyDTO.ItemPartyId = 0;
                ItemPartyDTO.ItemPartyCode=MMHeadDTO.PartyCode;
                ItemPartyDTO.ItemPartyName=MMHeadDTO.PartyName;
                ItemPartyDTO.ItemId = MMDetailDTO.ItemId;
                ItemPartyDTO.SkuId = MMDetailDTO.SKUId;
                // The item-party type comes from the head's UpdateItemParty value, so the head
                // decides what kind of item-party record the amendment creates.
                ItemPartyDTO.ItemPartyType = MMHeadDTO.UpdateItemParty;
                ItemPartyDTO.ProcessId = -1;
                ItemPartyDTO.ItemPartyVersion = 1;
                /////detail
                List<ItemPartyDetailDTO> ItemPartyDetailDtoArray = new List<ItemPartyDetailDTO>();
                ItemPartyDetailDTO ItemPartyDetailDTO=new ItemPartyDetailDTO();
                // The rate is the line's foreign-currency rate, paired with the same line's
                // transaction currency and rate UOM, so these three values must stay consistent
                // with each other.
                ItemPartyDetailDTO.ItemPartyDetailRate=MMDetailDTO.MMDetailRateFC;
                ItemPartyDetailDTO.CurrencyId=MMDetailDTO.TransactionCurrencyId;
                // The rate takes effect from the line's required delivery date and runs to a fixed
                // far-future end value, so it has no practical expiry.
                ItemPartyDetailDTO.ItemPartyDetailEffectiveFrom=MMDetailDTO.MMDetailRequiredDeliveryDate;
                ItemPartyDetailDTO.ItemPartyDetailEffectiveTo=Convert.ToDateTime("9999-12-31 00:00:00.000");
                ItemPartyDetailDTO.RatePerUOMId=MMDetailDTO.TransactionRateUOMId;
                ItemPartyDetailDTO.ChargeId=MMDetailDTO.MMDetailDetailChargesId;
                ItemPartyDetailDTO.ItemPartyDetailAmountPlus=MMDetailDTO.MMDetailItemPlus;
                ItemPartyDetailDTO.ItemPartyDetailAmountMinus=MMDetailDTO.MMDetailItemMinus;
                ItemPartyDetailDTO.ItemPartyDetailCost=MMDetailDTO.MMDetailItemBasicCost;
                ItemPartyDetailDTO.ItemPartyDetailNetCost=MMDetailDTO.MMDetailItemNetCost;
                // DocumentDetailId keeps the link from the rate record back to the MM detail line
                // it was taken from.
                ItemPartyDetailDTO.DocumentDetailId = MMDetailDTO.MMDetailId;
                ////childdetail
                List<ItemPartyChargesDTO> ItemPartyChargesDtoArray = new List<ItemPartyChargesDTO>();
                // Charges are copied in array order with their serial numbers unchanged. An empty
                // MMChargesArray gives an empty charge list, while a null one fails at Count with
                // a NullReferenceException that the catch rethrows.
                for (int j = 0; j < MMDetailDTO.MMChargesArray.Count; j++)
                {
                    ItemPartyChargesDTO ItemPartyChargesDTO=new ItemPartyChargesDTO();
                    ItemPartyChargesDTO.ItemPartyChargesSlNo=MMDetailDTO.MMChargesArray[j].MMChargesSlNo;
                    ItemPartyChargesDTO.ChargeDetailOperationType=MMDetailDTO.MMChargesArray[j].ChargeDetailOperationType;
                    ItemPartyChargesDTO.FormulaId=MMDetailDTO.MMChargesArray[j].ChargeDetailFormulaId;
                    ItemPartyChargesDTO.ItemPartyChargesInputValue=MMDetailDTO.MMChargesArray[j].MMChargesInputValue;
                    ItemPartyChargesDTO.ItemPartyChargesCalculatedValue=MMDetailDTO.MMChargesArray[j].MMChargesCalculatedValue;
                    ItemPartyChargesDTO.ItemPartyChargesAmountPlus=MMDetailDTO.MMChargesArray[j].MMChargesAmountPlus;
                    ItemPartyChargesDTO.ItemPartyChargesAmountMinus=MMDetailDTO.MMChargesArray[j].MMChargesAmountMinus;
                    ItemPartyChargesDtoArray.Add(ItemPartyChargesDTO);
                }
                // The three levels are linked bottom-up: charges into the detail, the detail into
                // the party record, and the party record into the returned list.
                ItemPartyDetailDTO.ItemPartyChargesArray=ItemPartyChargesDtoArray;
                ItemPartyDetailDtoArray.Add(ItemPartyDetailDTO);
                ItemPartyDTO.ItemPartyDetailArray = ItemPartyDetailDtoArray;
                ItemPartyDtoArray.Add(ItemPartyDTO);
                return ItemPartyDtoArray;
               
            }
            catch (Exception ExceptionObj)
            {
                // Any failure reaches the caller as an exception; no partial list is ever
                // returned.
                throw ExceptionObj;
            }

        }

        #region As Such
        /// <summary>
        /// Fetches the MM detail rows matching CriteriaDTO for the As Such view from MMHeadDAL and
        /// returns them as a JSON string.
        /// </summary>
        public string GetMMDetailForAsSuch(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDalObj = new CommonFunctionFrameDAL();
            IMMHeadDAL MMHeadDAlObj = new MMHeadDAL();
            try
            {
               List < MMDetailDTO > MMDetailDtoArray = MMHeadDAlObj.GetMMDetailForAsSuch(CriteriaDTO, LoginDTO);
               // Rows are sorted ascending by duty-paid bill date before serializing. OrderBy is a
               // stable sort, so rows with equal dates keep the order the data layer returned.
               // Example: dates 5th, 2nd, 5th come out as 2nd, then the two 5th rows in their
               // original order.
               MMDetailDtoArray = MMDetailDtoArray.OrderBy(o => o.DocumentDutyPaidBillDate).ToList();
               return CommonFunctionFrameDalObj.SerializeJson(MMDetailDtoArray);
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                // The finally block only clears the local references, and it runs on success and
                // failure alike.
                CommonFunctionFrameDalObj = null;
                MMHeadDAlObj = null;
            }
        }
        #endregion

        #region Item Wise
        /// <summary>
        /// Returns the item-wise detail rows as JSON in the order the data layer returned them;
        /// unlike the As Such query, nothing is re-sorted here.
        /// </summary>
        public string GetMMDetailForItemWise(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDalObj = new CommonFunctionFrameDAL();
            IMMHeadDAL MMHeadDAlObj = new MMHeadDAL();
            try
            {
                List<MMDetailItemWiseDTO> MMDetailNumberWiseDTOArray = MMHeadDAlObj.GetMMDetailForItemWise(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDalObj.SerializeJson(MMDetailNumberWiseDTOArray);
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CommonFunctionFrameDalObj = null;
                MMHeadDAlObj = null;
            }
        }
        #endregion

        #region Issued Received Criteria Wise
        /// <summary>
        /// FirstNumber and MaxResult are passed unchanged to GetMMHeadFormFollowupDetails, so any
        /// paging or limit is applied there. This method adds nothing but JSON serialization.
        /// </summary>
        public string GetIssuedReceivedCriteriaDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDalObj = new CommonFunctionFrameDAL();
            IMMHeadDAL MMHeadDAlObj = new MMHeadDAL();
            try
            {
                List<MMHeadFormFollowUpDTO> IssuedReceivedCriteriaDtos = MMHeadDAlObj.GetMMHeadFormFollowupDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDalObj.SerializeJson(IssuedReceivedCriteriaDtos);
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CommonFunctionFrameDalObj = null;
                MMHeadDAlObj = null;
            }
        }
        #endregion

        #region Where Used
        /// <summary>
        /// Returns as JSON the MM usage rows the data layer finds for one ItemId.
        /// </summary>
        public string GetMMWhereUsedBasedItem(int ItemId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDalObj = new CommonFunctionFrameDAL();
            IMMHeadDAL MMHeadDalObj = new MMHeadDAL();
            try
            {
                List<MMItemWhereUsedDTO> ItemMasterPimWhereUsedDtoArray = MMHeadDalObj.GetMMWhereUsedBasedItem(ItemId, LoginDTO);
                return CommonFunctionFrameDalObj.SerializeJson(ItemMasterPimWhereUsedDtoArray);
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CommonFunctionFrameDalObj = null;
                MMHeadDalObj = null;
            }
        }
        #endregion

        /// <summary>
        /// Builds unsaved NCR documents from an MM head, one NCR per qualifying detail line, each
        /// carrying exactly one material entry for that line. BIZTransactionTypeTwo supplies the
        /// candidate transaction types, and the one matching the head's period and organization
        /// unit is used for every NCR. Number becomes each NCR's document number, while NCRNumber
        /// is left empty. LoginDTO is not read.
        /// </summary>
        public List<NCRDTO> FormingNCRArray(MMHeadDTO MMHeadDTO, string Number, IList<BIZTransactionType> BIZTransactionTypeTwo, LoginDTO LoginDTO)
        {
            try
            {
               List<NCRDTO> NCRDTOArray = new List<NCRDTO>();
                int BIZTransactionType = -1;
                if (BIZTransactionTypeTwo.Count != 0)
                {
                    // The loop does not stop at the first match, so if several entries share the
                    // head's period and unit, the last one in the list wins.
                    for (int k = 0; k < BIZTransactionTypeTwo.Count; k++)
                    {
                        if (MMHeadDTO.MMHeadPeriodId == BIZTransactionTypeTwo[k].Period.Id && MMHeadDTO.OUId == BIZTransactionTypeTwo[k].OrganizationUnit.Id)
                        {
                            BIZTransactionType = BIZTransactionTypeTwo[k].Id;
                        }
                    }
                }
                // A value still at -1 means no entry matched, which includes the case of an empty
                // list. The method then throws MethodNotAllowedException and forms no NCRs at all.
                if(BIZTransactionType==-1)
                {
                    throw new MethodNotAllowedException("There is some problem in NCR Biztransaction..Please check");
                }
                for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
                {
                    // When the head's transaction class id differs from this value, only lines
                    // with a nonzero rejected, rework or other quantity produce an NCR. When it
                    // equals the value, every detail line produces one regardless of quantities.
                    // Example: lines with quantities (rejected 0, rework 0, other 0) and (3, 0, 0)
                    // give one NCR under the first rule and two under the second.
                    if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId != -1399999870)
                    {
                        // A line whose three quantities are all zero is skipped, so under this
                        // rule the result can be shorter than MMDetailArray or even empty.
                        if ((MMHeadDTO.MMDetailArray[j].MMDetailRejectedQuantity != 0 || MMHeadDTO.MMDetailArray[j].MMDetailReworkQuantity != 0) || (MMHeadDTO.MMDetailArray[j].MMDetailOtherQuantity != 0))
                        {
                            NCRDTO NCRDTO = new NCRDTO();
                            if (BIZTransactionTypeTwo.Count != 0)
                            {
                                NCRDTO.BIZTransactionTypeId = BIZTransactionType;
                            }
                            else if (BIZTransactionTypeTwo.Count == 0)
                            {
                                NCRDTO.BIZTransactionTypeId = -1;
                            }
                            // Most header fields copy the MM head, including its date for every
                            // date field. Ids the head does not supply are set to -1 and the
                            // status to 1.
                            NCRDTO.OUId = MMHeadDTO.OUId;
                            NCRDTO.NCRNumber = "";
                            NCRDTO.NCRDocumentNumber = Number;
                            NCRDTO.NCRDocumentDate = MMHeadDTO.MMHeadDate;
                            NCRDTO.NCRDate = MMHeadDTO.MMHeadDate;
                            NCRDTO.NCRReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                            NCRDTO.NCRReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                            NCRDTO.SupplierCategoryId = -1;
                            NCRDTO.PartProcessCategoryId = -1;
                            NCRDTO.NCRIsMaterialRelated = 0;
                            NCRDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                            // ObjectTypeId and NCRObjectId together point the NCR back to the MM
                            // head it came from.
                            NCRDTO.NCRObjectId = MMHeadDTO.MMHeadId;
                            NCRDTO.PartyBranchId = MMHeadDTO.PartyBranchId;
                            NCRDTO.NCRSenton = MMHeadDTO.MMHeadDate;
                            NCRDTO.WorkCenterId = -1;
                            NCRDTO.ProcessId = -1;
                            NCRDTO.EmployeeId = -1;
                            NCRDTO.AllocationId = MMHeadDTO.AllocationId;
                            NCRDTO.ObservedById = -1;
                            NCRDTO.NCRObservedOn = MMHeadDTO.MMHeadDate;
                            NCRDTO.NCRNCRStatus = 1;
                            NCRDTO.RaisedById = -1;
                            NCRDTO.ApprovedById = -1;
                            NCRDTO.ClosedById = -1;
                            NCRDTO.NCRClosedOn = MMHeadDTO.MMHeadDate;
                            NCRDTO.NCRIsDocumentLinked = 0;
                            // When IsAccountPosting is 0, the NCR takes the head's voucher id and
                            // voucher narration, so VoucherDTO must be non-null in that case or
                            // the next lines throw. Otherwise the voucher stays -1 with remarks
                            // "NONE".
                            if (MMHeadDTO.IsAccountPosting == 0)
                            {
                                NCRDTO.VoucherId = MMHeadDTO.VoucherId;
                                NCRDTO.NCRVoucherRemarks = MMHeadDTO.VoucherDTO.VoucherNarration;
                            }
                            else
                            {
                                NCRDTO.VoucherId = -1;
                                NCRDTO.NCRVoucherRemarks = "NONE";
                            }
                            // The head's remarks fill the problem, root cause and corrective
                            // action texts alike, and the head's ReasonId serves as the root cause
                            // id.
                            NCRDTO.NCRProblemDescription = MMHeadDTO.MMHeadRemarks;
                            NCRDTO.NCRRootCauseDescription = MMHeadDTO.MMHeadRemarks;
                            NCRDTO.NCRCorrectiveAction = MMHeadDTO.MMHeadRemarks;
                            NCRDTO.NCRCorrectiveActionTakenOn = MMHeadDTO.MMHeadDate;
                            NCRDTO.RootCauseId = MMHeadDTO.ReasonId;

                            // The totals are declared fresh for each NCR, so nothing carries over
                            // between detail lines.
                            decimal NCRAmount = 0;
                            decimal RejectedQuantitySum = 0;
                            decimal ReworkQuantitySum = 0;
                            decimal OtherQuantitySum = 0;

                            #region NCR Material List
                            NCRMaterialDTO NCRMaterialDTO = new NCRMaterialDTO();
                            NCRMaterialDTO.NCRMaterialSlNo = MMHeadDTO.MMDetailArray[j].MMDetailSlNo;
                            NCRMaterialDTO.ItemId = MMHeadDTO.MMDetailArray[j].ItemId;
                            NCRMaterialDTO.SKUId = MMHeadDTO.MMDetailArray[j].SKUId;
                            // Both the material quantity and the NCR quantity take the line's good
                            // quantity, while the rejected, rework and other quantities are copied
                            // separately.
                            NCRMaterialDTO.NCRMaterialQuantity = MMHeadDTO.MMDetailArray[j].MMDetailGoodQuantity;
                            NCRMaterialDTO.NCRMaterialNCRQuantity = MMHeadDTO.MMDetailArray[j].MMDetailGoodQuantity;
                            NCRMaterialDTO.NCRMaterialRejectedQuantity = MMHeadDTO.MMDetailArray[j].MMDetailRejectedQuantity;
                            NCRMaterialDTO.NCRMaterialReworkQuantity = MMHeadDTO.MMDetailArray[j].MMDetailReworkQuantity;
                            NCRMaterialDTO.NCRMaterialOtherQuantity = MMHeadDTO.MMDetailArray[j].MMDetailOtherQuantity;
                            NCRMaterialDTO.NCRMaterialRate = MMHeadDTO.MMDetailArray[j].MMDetailRate;
                            NCRMaterialDTO.NCRMaterialNCRValue = MMHeadDTO.MMDetailArray[j].MMDetailItemNetValue;
                            NCRMaterialDTO.NCRMaterialNCRStage = "NONE";
                            NCRMaterialDTO.NCRMaterialNCRDetails = "NONE";
                            NCRMaterialDTO.ReasonId = MMHeadDTO.ReasonId;
                            NCRMaterialDTO.NCRMaterialRemarks = MMHeadDTO.MMHeadRemarks;

                            // Each NCR holds a single material entry, so each sum equals that
                            // line's own figure. Example: net value 1200 with rejected 5, rework 0
                            // and other 2 gives totals of 1200, 5, 0 and 2.
                            NCRAmount = NCRAmount + Convert.ToDecimal(NCRMaterialDTO.NCRMaterialNCRValue);
                            RejectedQuantitySum = RejectedQuantitySum + Convert.ToDecimal(NCRMaterialDTO.NCRMaterialRejectedQuantity);
                            ReworkQuantitySum = ReworkQuantitySum + Convert.ToDecimal(NCRMaterialDTO.NCRMaterialReworkQuantity);
                            OtherQuantitySum = OtherQuantitySum + Convert.ToDecimal(NCRMaterialDTO.NCRMaterialOtherQuantity);

                            NCRDTO.NCRMaterialArray.Add(NCRMaterialDTO);
                            #endregion NCR Material List

                            // Accumulation is done in decimal, and only the final totals are
                            // converted to double for the NCR fields.
                            NCRDTO.NCRTotalNCRValue = Convert.ToDouble(NCRAmount);
                            NCRDTO.NCRTotalRejectionValue = Convert.ToDouble(RejectedQuantitySum);
                            NCRDTO.NCRTotalReworkValue = Convert.ToDouble(ReworkQuantitySum);
                            NCRDTO.NCRTotalOtherValue = Convert.ToDouble(OtherQuantitySum);

                            NCRDTOArray.Add(NCRDTO);

                        }
                    }
                    else
                    {
                        // Fills the NCR with the same mapping as the branch above, but for every
                        // line, without the quantity filter.
                        NCRDTO NCRDTO = new NCRDTO();
                        if (BIZTransactionTypeTwo.Count != 0)
                        {
                            NCRDTO.BIZTransactionTypeId = BIZTransactionType;
                        }
                        else if (BIZTransactionTypeTwo.Count == 0)
                        {
                            NCRDTO.BIZTransactionTypeId = -1;
                        }
                        NCRDTO.OUId = MMHeadDTO.OUId;
                        NCRDTO.NCRNumber = "";
                        NCRDTO.NCRDocumentNumber = Number;
                        NCRDTO.NCRDocumentDate = MMHeadDTO.MMHeadDate;
                        NCRDTO.NCRDate = MMHeadDTO.MMHeadDate;
                        NCRDTO.NCRReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                        NCRDTO.NCRReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                        NCRDTO.SupplierCategoryId = -1;
                        NCRDTO.PartProcessCategoryId = -1;
                        NCRDTO.NCRIsMaterialRelated = 0;
                        NCRDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                        NCRDTO.NCRObjectId = MMHeadDTO.MMHeadId;
                        NCRDTO.PartyBranchId = MMHeadDTO.PartyBranchId;
                        NCRDTO.NCRSenton = MMHeadDTO.MMHeadDate;
                        NCRDTO.WorkCenterId = -1;
                        NCRDTO.ProcessId = -1;
                        NCRDTO.EmployeeId = -1;
                        NCRDTO.AllocationId = MMHeadDTO.AllocationId;
                        NCRDTO.ObservedById = -1;
                        NCRDTO.NCRObservedOn = MMHeadDTO.MMHeadDate;
                        NCRDTO.NCRNCRStatus = 1;
                        NCRDTO.RaisedById = -1;
                        NCRDTO.ApprovedById = -1;
                        NCRDTO.ClosedById = -1;
                        NCRDTO.NCRClosedOn = MMHeadDTO.MMHeadDate;
                        NCRDTO.NCRIsDocumentLinked = 0;
                        if (MMHeadDTO.IsAccountPosting == 0)
                        {
                            NCRDTO.VoucherId = MMHeadDTO.VoucherId;
                            NCRDTO.NCRVoucherRemarks = MMHeadDTO.VoucherDTO.VoucherNarration;
                        }
                        else
                        {
                            NCRDTO.VoucherId = -1;
                            NCRDTO.NCRVoucherRemarks = "NONE";
                        }
                        NCRDTO.NCRProblemDescription = MMHeadDTO.MMHeadRemarks;
                        NCRDTO.NCRRootCauseDescription = MMHeadDTO.MMHeadRemarks;
                        NCRDTO.NCRCorrectiveAction = MMHeadDTO.MMHeadRemarks;
                        NCRDTO.NCRCorrectiveActionTakenOn = MMHeadDTO.MMHeadDate;
                        NCRDTO.RootCauseId = MMHeadDTO.ReasonId;

                        decimal NCRAmount = 0;
                        decimal RejectedQuantitySum = 0;
                        decimal ReworkQuantitySum = 0;
                        decimal OtherQuantitySum = 0;

                        #region NCR Material List
                        NCRMaterialDTO NCRMaterialDTO = new NCRMaterialDTO();
                        NCRMaterialDTO.NCRMaterialSlNo = MMHeadDTO.MMDetailArray[j].MMDetailSlNo;
                        NCRMaterialDTO.ItemId = MMHeadDTO.MMDetailArray[j].ItemId;
                        NCRMaterialDTO.SKUId = MMHeadDTO.MMDetailArray[j].SKUId;
                        NCRMaterialDTO.NCRMaterialQuantity = MMHeadDTO.MMDetailArray[j].MMDetailGoodQuantity;
                        NCRMaterialDTO.NCRMaterialNCRQuantity = MMHeadDTO.MMDetailArray[j].MMDetailGoodQuantity;
                        NCRMaterialDTO.NCRMaterialRejectedQuantity = MMHeadDTO.MMDetailArray[j].MMDetailRejectedQuantity;
                        NCRMaterialDTO.NCRMaterialReworkQuantity = MMHeadDTO.MMDetailArray[j].MMDetailReworkQuantity;
                        NCRMaterialDTO.NCRMaterialOtherQuantity = MMHeadDTO.MMDetailArray[j].MMDetailOtherQuantity;
                        NCRMaterialDTO.NCRMaterialRate = MMHeadDTO.MMDetailArray[j].MMDetailRate;
                        NCRMaterialDTO.NCRMaterialNCRValue = MMHeadDTO.MMDetailArray[j].MMDetailItemNetValue;
                        NCRMaterialDTO.NCRMaterialNCRStage = "NONE";
                        NCRMaterialDTO.NCRMaterialNCRDetails = "NONE";
                        NCRMaterialDTO.ReasonId = MMHeadDTO.ReasonId;
                        NCRMaterialDTO.NCRMaterialRemarks = MMHeadDTO.MMHeadRemarks;

                        // As in the filtered branch, each total equals the one line's net value or
                        // quantity.
                        NCRAmount = NCRAmount + Convert.ToDecimal(NCRMaterialDTO.NCRMaterialNCRValue);
                        RejectedQuantitySum = RejectedQuantitySum + Convert.ToDecimal(NCRMaterialDTO.NCRMaterialRejectedQuantity);
                        ReworkQuantitySum = ReworkQuantitySum + Convert.ToDecimal(NCRMaterialDTO.NCRMaterialReworkQuantity);
                        OtherQuantitySum = OtherQuantitySum + Convert.ToDecimal(NCRMaterialDTO.NCRMaterialOtherQuantity);

                        NCRDTO.NCRMaterialArray.Add(NCRMaterialDTO);
                        #endregion NCR Material List

                        NCRDTO.NCRTotalNCRValue = Convert.ToDouble(NCRAmount);
                        NCRDTO.NCRTotalRejectionValue = Convert.ToDouble(RejectedQuantitySum);
                        NCRDTO.NCRTotalReworkValue = Convert.ToDouble(ReworkQuantitySum);
                        NCRDTO.NCRTotalOtherValue = Convert.ToDouble(OtherQuantitySum);

                        NCRDTOArray.Add(NCRDTO);
                    }
                }
                // NCRs appear in the same order as their detail lines in MMDetailArray.
                return NCRDTOArray;

            }
            catch(Exception zz)
            {
                // Any failure, including the missing-transaction-type exception, is rethrown to
                // the caller.
                throw zz;
            }
        }

        #region MultiPicklist
        /// <summary>
        /// Returns as JSON the pick-list rows the data layer finds for CriteriaDTO. The data-layer
        /// object is created inside try, so finally only has the serializer reference to clear.
        /// </summary>
        public string OrderBookingMultiPickList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDalObj = new CommonFunctionFrameDAL();
            try
            {
                MMHeadDAL MMHeadDalObj = new MMHeadDAL();
                IList<MMHeadPicklistDTO> JobDistinctNumberDtoArray = MMHeadDalObj.OrderBookingMultiPickList(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDalObj.SerializeJson(JobDistinctNumberDtoArray);
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                CommonFunctionFrameDalObj = null;
            }
        }

        #endregion

        /// <summary>
        /// Forms an unsaved advance payment against the MM head's party. It is one PaymentDTO with
        /// a single detail line whose required amount is the given percentage of the head's bill
        /// value. PaymentNumber is left empty, and the MM number goes in as the payment's reference
        /// number. LoginDTO is not read.
        /// </summary>
        public PaymentDTO FormingAdvancePayment(MMHeadDTO MMHeadDTO, string Number, int BizTransactionTypeId, double percentage, LoginDTO LoginDTO)
        {
            try
            {
                PaymentDTO PaymentDTO = new PaymentDTO();
                PaymentDTO.BizTransactionTypeId = BizTransactionTypeId;
                PaymentDTO.PaymentId = 0;
                PaymentDTO.OUId = MMHeadDTO.OUId;
                // The organization unit, period and payment date all come from the head, and its
                // incharge is recorded as the preparer.
                PaymentDTO.PeriodId = MMHeadDTO.MMHeadPeriodId;
                PaymentDTO.PaymentNumber = "";
                PaymentDTO.PaymentDate = MMHeadDTO.MMHeadDate;
                PaymentDTO.PaymentReferenceNumber = Number;
                PaymentDTO.PaymentReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                PaymentDTO.PreparedById = MMHeadDTO.InchargeId;
                PaymentDTO.PaymentStatus = 1;

                List<PaymentDetailDTO> paymentDetailsDtoArray = new List<PaymentDetailDTO>();

                PaymentDetailDTO paymentDetailsDTO = new PaymentDetailDTO();
     
                paymentDetailsDTO.PaymentDetailId = 0;
                paymentDetailsDTO.CurrencyId = MMHeadDTO.CurrencyId;
                paymentDetailsDTO.CurrencyName = MMHeadDTO.CurrencyCode;
                paymentDetailsDTO.PaymentId = 0;
                paymentDetailsDTO.PaymentDetailSlNo = 1;
                paymentDetailsDTO.PaymentDetailPaymentType=0;
                paymentDetailsDTO.ObjectTypeId=EntityConstant.ObjectMMHead;
                // ObjectTypeId and PaymentDetailObjectId point the detail line back to the MM
                // head, and the head's party is the account paid to.
                paymentDetailsDTO.PaymentDetailObjectId=MMHeadDTO.MMHeadId;
                paymentDetailsDTO.PayToAccountId=MMHeadDTO.PartyId;
                paymentDetailsDTO.InstrumentId=-1;
                // Example: a bill value of 50000 with percentage 20 gives 50000 * 20 / 100 =
                // 10000. A percentage of 0 gives 0, and values over 100 are not capped.
                paymentDetailsDTO.PaymentDetailAmountRequired = MMHeadDTO.MMHeadBillValue * percentage / 100;
                paymentDetailsDTO.PaymentDetailRequiredDate = MMHeadDTO.MMHeadDate;//required payment date...
                paymentDetailsDTO.PaymentDetailRemarks = MMHeadDTO.MMHeadRemarks;
                // Nothing is paid yet: amount paid is 0, detail status is 0, and the instrument
                // and voucher are both -1.
                paymentDetailsDTO.PaymentDetailAmountPaid=0;
                paymentDetailsDTO.PaymentDetailPaymentStatus = 0;
                paymentDetailsDTO.VoucherId=-1;
                paymentDetailsDtoArray.Add(paymentDetailsDTO);
                PaymentDTO.PaymentDetailArray=paymentDetailsDtoArray;
                return PaymentDTO;
            }

            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
        }

        // Batch posting in bill passing
        public bool SubContractorBillPassingBatchPosting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // Starts bill-passing batch posting on SubContractorBillPassingBatchPostingAsync
                // through an AsyncFunc delegate. The criteria and login are wrapped in one
                // BillPassingAsyncDTO that serves as its single argument.
                AsyncFunc<BillPassingAsyncDTO, bool> BillPassingDelegateObj;
                BillPassingDelegateObj = new AsyncFunc<BillPassingAsyncDTO, bool>(SubContractorBillPassingBatchPostingAsync);
                // The Completed handler is attached before InvokeAsync, so it is already in place
                // whenever the work finishes.
                BillPassingDelegateObj.Completed += getresultBillPassingPosting_Completed;
                LoggingDTO.Write("Calling Bill Passing Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.Debug, null);
                BillPassingAsyncDTO BillPassingAsyncDTOObj = new BillPassingAsyncDTO();
                BillPassingAsyncDTOObj.CriteriaDTO = CriteriaDTO;
                BillPassingAsyncDTOObj.LoginDTO = LoginDTO;
                BillPassingDelegateObj.InvokeAsync(BillPassingAsyncDTOObj);
                LoggingDTO.Write("Called Bill Passing Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.Debug, null);
                // The method returns true as soon as the call has been started, so the value says
                // nothing about whether the posting succeeded. Any outcome is left to the
                // Completed handler.
                return true;
            }
            catch (Exception ExcepObj)
            {
                throw ExcepObj;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
    }
}
