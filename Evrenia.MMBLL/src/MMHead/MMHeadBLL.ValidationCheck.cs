/*
 * Validates a material-movement document (header, detail lines and their charges, schedules, lots,
 * packs, cost-centre allocations, processes, quality parameters and voucher) before it is saved,
 * and returns true only if every rule passes. It reads settings from the single supplied
 * transaction-type record and the first transaction-class record into local variables. It then
 * checks the header and the document-level charges, and walks each detail line in order. Along the
 * way it accumulates line totals, which are compared with the header totals after the loop. The
 * first broken rule throws a ValidationFaliedException, NotFoundException or FoundException, so
 * later rules are never reached. The method also rewrites parts of the DTO it checks: line stores
 * and currencies, process lists, default lots, gross weights, currency conversions and
 * foreign-currency basic values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Reflection;

using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using TalraVia;
using TalraVia.Poco;
using TalraVia.DTO.Item;
using TalraVia.DTO.Charge;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.LotDetail;
using TalraVia.CustomCode;
using TalraVia.CustomCode.MMHead;


using Evrenia.CostingDAL.Poco;
using Evrenia.CostingDAL.Constant;


using Evrenia.AccountsDAL.DTO.Voucher;





namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL
    {
        /// <summary>
        /// Preconditions: BIZTransactionTypes must hold exactly one record, or the method throws
        /// before doing anything else. Later checks read BIZTransactionClass[0] directly, so that
        /// list is expected to hold at least one entry. MMHeadDTO.MMDetailArray and each line's
        /// MMDetailProcessArray must be non-null because they are iterated unguarded. isamendment
        /// defaults to 1, which turns on the schedule-date check for the two module ids named
        /// there.
        /// </summary>
        public bool ValidationCheck(TalraVia.DTO.MMHead.MMHeadDTO MMHeadDTO, IList<Evrenia.AdminDAL.Poco.BIZTransactionType> BIZTransactionTypes, IList<FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass> BIZTransactionClass, IGenericLazyLoadingFrameDAL GenericDal,LoginDTO LoginDTO,int isamendment=1)
        {
            try
            {
                

                TalraVia.CustomCode.MMHead.IMMHeadDAL MMHeadDAL = new MMHeadDAL();

                // Used only to copy the line charge and process lists into List<T>, so that
                // FindAll can be used for the duplicate-detection passes.
                ICommonFunctionFrameDAL _ICommonFunctionDAL = new CommonFunctionFrameDAL();

                
                // Loads the accounting period for the document. If no row matches, the date range
                // below falls back to the current time.
                IList<Evrenia.AdminDAL.Poco.Period> Periods = GenericDal.GetCondition<Evrenia.AdminDAL.Poco.Period>("Id", MMHeadDTO.MMHeadPeriodId, OperationType.Equal, LoginDTO, 0, 0, null);

                List<MMDetailProcessDTO> DetailProcessDTOs = new List<MMDetailProcessDTO>();

                // Throughout this method a flag value of 0 is what switches a check on (for
                // example, schedules are required only when ShowSchedule is 0). Starting these at
                // 1 therefore keeps their checks off unless the transaction type sets them to 0.
                byte ShowSchedule = Convert.ToByte(1);
                byte ShowCharges = Convert.ToByte(1);
                byte IsCostCenter = Convert.ToByte(1);

                // -1 means no charge structure is configured. OtherSC is the document-level charge
                // id and AdditionalSC is the per-line charge id; the charge presence and matching
                // checks apply only when these are not -1.
                int OtherSC = -1;
                int AdditionalSC = -1;

                // Running total of each line's counted quantity, built inside the loop and
                // compared with MMHeadTotalQuantity after it. Which quantity a line contributes
                // depends on its kit type and excess percentage.
                decimal Quanty = 0;


                // Receives the class's IsCharges value, the same value as ShowCharges. A value of
                // 0 enables the charge-id, basic-value and header-total checks.
                int stocktype = 0;

                int moduletype = -1;


                // Receives the class's StockPostType. Only the value 3 triggers the
                // same-store/same-quality rejection. The default of 2 leaves that rejection off
                // when no class record is supplied.
                int TransactionClass = 2;
               
                // Receives the class's IsPartyApplicable. A value of 0 makes a party mandatory;
                // the default of -1 leaves the party unchecked.
                int isparty = -1;

                // Holds the transaction class's own Id. Several rules below are skipped or applied
                // only for particular class ids compared against this value.
                int DMModuleTypeId = -1;

                // Copied from the type's IsCostCenter, the same source as IsCostCenter. When it is
                // 0, the final pass requires a cost centre on every line, with exceptions
                // described there.
                Byte StoreIndent = 1;

                // The type list must contain exactly one record. Zero records raises
                // NotFoundException and more than one raises FoundException, so every later
                // BIZTransactionTypes[0] access refers to that single record.
                if (BIZTransactionTypes.Count == 0)
                {
                    throw new NotFoundException("No Record Found for the supplied BizTransactionId>>" + MMHeadDTO.BizTransactionTypeId);
                }

                if (BIZTransactionTypes.Count > 1)
                {
                    throw new FoundException("More than one Record Found for the supplied BizTransactionId>>" + MMHeadDTO.BizTransactionTypeId);
                }

                if (BIZTransactionTypes.Count == 1)
                {
                    // OtherCharge and AdditionalCharge are dereferenced here, so the type record
                    // must carry both objects, even if their Id is -1.
                    ShowSchedule = BIZTransactionTypes[0].IsDeliverySchedule;
                    IsCostCenter = BIZTransactionTypes[0].IsCostCenter;
                    OtherSC = BIZTransactionTypes[0].OtherCharge.Id;
                    AdditionalSC = BIZTransactionTypes[0].AdditionalCharge.Id;
                    StoreIndent = BIZTransactionTypes[0].IsCostCenter;
                    // Class settings are copied only when a class record exists; otherwise the
                    // defaults declared above stay in force.
                    if (BIZTransactionClass.Count > 0)
                    {
                        ShowCharges = BIZTransactionClass[0].IsCharges;
                        stocktype = BIZTransactionClass[0].IsCharges;
                        TransactionClass = BIZTransactionClass[0].StockPostType;
                        DMModuleTypeId = BIZTransactionClass[0].Id;
                        isparty = BIZTransactionClass[0].IsPartyApplicable;
                        moduletype = BIZTransactionClass[0].Module.Id;
                    }

                    // The type must belong to the document's organisation unit. The separate -1
                    // check that follows catches the case where both ids are -1: the equality test
                    // passes, and UNIB0184 then rejects the unset unit.
                    if (BIZTransactionTypes[0].OrganizationUnit.Id != MMHeadDTO.OUId)
                    {
                        throw new ValidationFaliedException(ExceptionMessages.UNIB0081);
                    }

                    if (MMHeadDTO.OUId == -1)
                    {
                        throw new ValidationFaliedException(ExceptionMessages.UNIB0184);
                    }

                    
                } 
                
                     
                // Both bounds default to the moment of the call. With no matching period the range
                // is therefore essentially a single instant, and the period check below rejects
                // nearly any document date except for opening stock.
                DateTime fromdate = DateTime.Now;
                DateTime todate = DateTime.Now;

                if (Periods.Count > 0)
                {
                    fromdate = Periods[0].FromDate;
                    todate = Periods[0].ToDate;
                }

                // -1 means no incharge was chosen. A chosen id must also exist as an employee row,
                // which the count query below verifies.
                if (MMHeadDTO.InchargeId == -1)
                {
                    throw new ValidationFaliedException("Salesman/ReceivedBy/Incharge is set as none.Please check");
                }

                // InchargeId is an int, so the concatenation produces a plain numeric literal.
                // TotalCountSql returning 0 means no matching employee row, which is rejected.
                string empchk = "SELECT EMPLOYEEID FROM MEMPLOYEE WHERE EMPLOYEEID=" + MMHeadDTO.InchargeId;

                int playempid = GenericDal.TotalCountSql(empchk, LoginDTO, true);

                if (playempid == 0)
                {
                    throw new ValidationFaliedException("Please check selected Salesman/ReceivedBy/Incharge is available in Employee Master also.");
                }


                if (BIZTransactionTypes.Count != 0)
                {
                    // When the type's IsFormDetails is 0, the tax transaction type is loaded. A
                    // form issued or received status of 0 is rejected whenever that tax type's
                    // IsFormIssued or IsFormReceived is also 0.
                    if (BIZTransactionTypes[0].IsFormDetails == 0)
                    {
                        var data = GenericDal.Get<TalraVia.Poco.TransactionType>(MMHeadDTO.TaxTransactionTypeId, LoginDTO);

                        if (data.IsFormIssued==0 && MMHeadDTO.MMHeadFormsIssuedStatus==0)
                        {
                            throw new ValidationFaliedException("Form Issued Status is passing not applicable.Please check form issued field in particulars.");
                        }

                         if (data.IsFormReceived == 0 && MMHeadDTO.MMHeadFormsReceivedStatus == 0)
                        {
                            throw new ValidationFaliedException("Form Received Status is passing not applicable.Please check form Received field in particulars.");
                        }
                    }
                }


                // For stock post type 3, a movement whose source and destination store and quality
                // types all match is rejected, except for class id -1399999870. Example:
                // FromStoreId 5 and ToStoreId 5 with both qualities 1 fails with UNIB0082, while
                // the same store with qualities 1 and 2 passes.
                if (TransactionClass == 3)
                {
                    if (DMModuleTypeId != -1399999870)
                    {
                        if (MMHeadDTO.FromStoreId == MMHeadDTO.ToStoreId && MMHeadDTO.MMHeadFromQualityType == MMHeadDTO.MMHeadToQualityType)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0082);
                        }
                    }
                }


                // Opening-stock documents skip the period test. All others must fall within the
                // period, with both bounds inclusive, so a date equal to FromDate or ToDate is
                // accepted.
                if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId != Convert.ToInt32(BizTransactionClassConstant.OpeningStock))
                {
                    if (MMHeadDTO.MMHeadDate >= fromdate && MMHeadDTO.MMHeadDate <= todate)
                    {

                    }

                    else
                    {
                        throw new ValidationFaliedException(ExceptionMessages.UNIB0083);
                    }
                }


                if (MMHeadDTO.MMHeadFormsIssuedStatus == 0)
                {
                    if (MMHeadDTO.MMHeadFormsIssuedType != "" || MMHeadDTO.MMHeadFormsIssuedType != "NONE" || MMHeadDTO.MMHeadFormsIssuedType != null)
                    { }
                }

                // A party-bearing document whose class has FromAddress set to 1 must also carry a
                // ship-to party.
                if (MMHeadDTO.PartyId != -1 && BIZTransactionClass[0].FromAddress==1 )
                {
                    if (MMHeadDTO.ShipToPartyId == -1)
                    {
                        throw new ValidationFaliedException("Ship to Party is going none in particulars.Please check.");
                    }
                }

                if (MMHeadDTO.MMHeadFormsIssuedStatus == 1)
                {
                    if (MMHeadDTO.MMHeadFormsIssuedType == "" || MMHeadDTO.MMHeadFormsIssuedType == "NONE" || MMHeadDTO.MMHeadFormsIssuedType == null)
                    { }
                }

                // isparty is 0 only when a class record set it, so documents without a class
                // record never reach this mandatory-party rule.
                if (isparty == 0)
                {
                    if (MMHeadDTO.PartyId == -1)
                        throw new ValidationFaliedException("Party is going none.Please check party selection..");
                }


                // For IsAccountPosting 0 with a voucher attached, the voucher date must equal the
                // document date exactly. DateTime equality includes the time of day, so the same
                // day with a different time fails with UNIB0084.
                if (MMHeadDTO.IsAccountPosting == 0)
                {
                    if (MMHeadDTO.VoucherDTO != null)
                    {

                        if (MMHeadDTO.MMHeadDate != MMHeadDTO.VoucherDTO.VoucherVoucherDate)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0084);
                        }

                        if (MMHeadDTO.VoucherDTO.VoucherDetailArray.Count != 0)
                        {

                            if (BIZTransactionTypes[0].AccountPostBasis == 1 && BIZTransactionTypes[0].CashBillAccountingType !=2)
                            {
                                if (MMHeadDTO.VoucherDTO.VoucherDetailArray[1].VoucherAccountId != MMHeadDTO.MMDetailArray[0].AccountId)
                                {
                                }



                            }

                        }
                    }
                } 


                if (MMHeadDTO.MMChargesArray != null)
                {
                    if (MMHeadDTO.MMChargesArray.Count > 0)
                    {
                        // Sums the plus and minus amounts over every document-level charge row.
                        // Each value goes through Convert.ToDecimal so the comparison with the
                        // header totals is done in decimal.
                        decimal docAmtplus = 0;

                        decimal docAmtMinus = 0;

                        for (int ij = 0; ij < MMHeadDTO.MMChargesArray.Count; ij++)
                        {
                            docAmtplus += Convert.ToDecimal(MMHeadDTO.MMChargesArray[ij].MMChargesAmountPlus);

                            docAmtMinus += Convert.ToDecimal(MMHeadDTO.MMChargesArray[ij].MMChargesAmountMinus);
                        }

                        if (docAmtplus != Convert.ToDecimal(MMHeadDTO.MMHeadTotalOtherAmountPlus))
                        {

                        }

                        // The summed minus amounts must equal MMHeadTotalOtherAmountMinus.
                        // Example: charge rows with minus amounts 10 and 5 need a header total of
                        // 15, otherwise UNIB0086 is raised.
                        if (docAmtMinus != Convert.ToDecimal(MMHeadDTO.MMHeadTotalOtherAmountMinus))
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0086);
                        }
                    }
                }

               

                // These accumulators span all lines of the document, not a single line. After the
                // loop they are compared with the header's item totals when stocktype is 0 and the
                // StockviewType is 0 or 3.
                decimal detailChargePlus = 0;
                decimal detailChargeMinus = 0;

                decimal totalbasic = 0;
                decimal totalnet = 0;
                decimal totalgross = 0;
                

                if (stocktype == 0)
                {

                    // When a document charge is chosen, it must be the type's configured document
                    // charge, except for class id -1399999951. This check is done once, before any
                    // line is examined.
                    if (MMHeadDTO.MMHeadDocumentChargesId != -1)
                    {
                        if (OtherSC != MMHeadDTO.MMHeadDocumentChargesId && DMModuleTypeId != -1399999951)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0087);
                        }
                    }


                } 


                // Main per-line pass. Lines are validated in order, the first failing line stops
                // everything, and some fields of line i are rewritten before later checks on that
                // same line read them. An empty MMDetailArray skips the loop entirely and is only
                // rejected after the totals checks.
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {

                    
                    // For types with IsMultipleStores 1, every line's store is overwritten with
                    // the header store, whatever the client sent.
                    if (BIZTransactionTypes[0].IsMultipleStores == 1)
                    {
                        MMHeadDTO.MMDetailArray[i].StoreId = MMHeadDTO.StoreId;

                    }

                    // Negative actual quantities are rejected for every class except the two ids
                    // excluded here.
                    if (DMModuleTypeId != -1799999914 && DMModuleTypeId != -1799999909)
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity < 0)
                        {
                            throw new ValidationFaliedException("Quantity is passing negative.Please check.");
                        }
                    }

                    
                    // With ShowCharges 0, charge arrays must be present whenever a charge
                    // structure is configured. The null tests come before the Count tests, so a
                    // missing array reports UNIB0088 or UNIB0089 rather than the empty-array
                    // messages UNIB0090 or UNIB0091.
                    if (ShowCharges == 0)
                    {

                        if (MMHeadDTO.MMChargesArray == null && OtherSC != -1)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0088);
                        }

                        if (MMHeadDTO.MMDetailArray[i].MMChargesArray == null && AdditionalSC != -1)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0089);
                        }



                        if (MMHeadDTO.MMChargesArray.Count == 0 && OtherSC != -1)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0090);
                        }

                        if (MMHeadDTO.MMDetailArray[i].MMChargesArray.Count == 0 && AdditionalSC != -1 && DMModuleTypeId != -1399999951)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0091);
                        }

                        if (stocktype == 0)
                        {
                            if(AdditionalSC != -1)
                            {
                                // The line's detail charge must be the type's additional charge,
                                // unless the class id is -1399999951.
                                if (AdditionalSC != MMHeadDTO.MMDetailArray[i].MMDetailDetailChargesId && DMModuleTypeId != -1399999951)
                                {
                                    throw new ValidationFaliedException(ExceptionMessages.UNIB0092);
                                }

                           // Loads the serial numbers and detail ids of the type's additional
                           // charge; AdditionalSC is an int, so the query text contains only
                           // digits. Each line charge whose SlNo matches a charge-detail row must
                           // carry that row's ChargeDetailId. Example: a row (SlNo 1, id 501) and
                           // a line charge with SlNo 1 and id 502 fails. Line charges whose SlNo
                           // matches no row are not checked.
                           string str = "SELECT CHARGEDETAILID as ChargeDetailId,SLNO as ChargeDetailSlNo from mchargedetail where chargeid=" + AdditionalSC.ToString();

                                List<ChargeDetailDTO> chargedetails = new List<ChargeDetailDTO>();

                                chargedetails = GenericDal.ExceuteSelectQuery<ChargeDetailDTO>(str, LoginDTO, -1, -1);

                                if(chargedetails.Count>0)
                                {
                                    for (int mk = 0; mk < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; mk++)
                                    {
                                        for (int ml = 0; ml < chargedetails.Count; ml++)
                                        {
                                            if (MMHeadDTO.MMDetailArray[i].MMChargesArray[mk].MMChargesSlNo == chargedetails[ml].ChargeDetailSlNo)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMChargesArray[mk].ChargeDetailId != chargedetails[ml].ChargeDetailId)
                                                {
                                                    throw new ValidationFaliedException("ChargeDetailId is passsing wrong in Document when compared to biztransactiontype charges.");
                                                
                                                }
                                            }
                                        }
                                    } 
                                }
                            }
                        }
                    }


                  

                    // Adding zero changes nothing, so these guards only skip the conversion. The
                    // three totals end up as plain sums over all lines, compared with the header
                    // after the loop.
                    if (MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue != 0)
                    {
                        totalbasic += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue);
                    }

                    if (MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue != 0)
                    {

                        totalnet += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemNetValue);
                    }

                    
                    if (MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue != 0)
                    {

                        totalgross += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue);
                    }

                    if(MMHeadDTO.MMDetailArray[i].MMChargesArray!=null)
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMChargesArray.Count > 0)
                        {

                            

                            // For each charge of the line, collects every charge on that line with
                            // the same ChargeDetailId. More than one hit is a duplicate, and the
                            // message lists their serial numbers. Example: SlNos 1 and 2 both with
                            // ChargeDetailId 7 give "1,2,". The list is converted on every
                            // iteration, so the cost grows with the square of the charge count.
                            for (int chargedup = 0; chargedup < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; chargedup++)
                            {
                                List<MMChargesDTO> mM = _ICommonFunctionDAL.ConvertILisTToList<MMChargesDTO>(MMHeadDTO.MMDetailArray[i].MMChargesArray);

                                List<MMChargesDTO> mMarray = mM.FindAll(delegate(MMChargesDTO DTO)
                                {
                                    return DTO.ChargeDetailId == MMHeadDTO.MMDetailArray[i].MMChargesArray[chargedup].ChargeDetailId;

                                });

                                if (mMarray.Count > 1)
                                {
                                    string allom = "";

                                    for (int kk=0; kk < mMarray.Count ;kk++)
                                    {
                                        allom = allom + mMarray[kk].MMChargesSlNo.ToString() + ",";
                                    }

                                    throw new ValidationFaliedException("MMDetail has duplicate charge entry with SLNOs>> " +allom+ " .Please Refresh the form..");

                                }
                            }

                            // Runs only after the line passed the duplicate scan. It adds the
                            // line's charge amounts to the document-wide detail totals checked
                            // against MMHeadTotalItemAmountPlus and MMHeadTotalItemAmountMinus.
                            for (int jk = 0; jk < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; jk++)
                            {
                                detailChargePlus += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[jk].MMChargesAmountPlus);

                                detailChargeMinus += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[jk].MMChargesAmountMinus);
                            }

                        }
                    }


                    // Multi-currency types force every line to the header currency. For them the
                    // currency-equality check later in the loop always passes.
                    if (BIZTransactionTypes[0].IsMultiCurrency == 1)
                    {
                        MMHeadDTO.MMDetailArray[i].TransactionCurrencyId = MMHeadDTO.CurrencyId;
                    }

                    // A line loaded from a previous document (PreviousDocumentId neither -1 nor 0)
                    // must carry the allotted object id. Without it the form is asked to be
                    // refreshed.
                    if (MMHeadDTO.MMDetailArray[i].PreviousDocumentId != -1 && MMHeadDTO.MMDetailArray[i].PreviousDocumentId != 0)
                    {
                        if (MMHeadDTO.MMDetailArray[i].AllotedObjectId == -1)
                        {
                            throw new ValidationFaliedException("There is issue in Loaded document.Please refresh the form.");
                        }
                    }

                    
                    // Once a party is chosen, every line must carry an account, and the error
                    // names the item code.
                    if (MMHeadDTO.PartyId != -1)
                    {
                        if (MMHeadDTO.MMDetailArray[i].AccountId == -1)
                        {
                            throw new ValidationFaliedException("Account is passing none for the Item Code :" + MMHeadDTO.MMDetailArray[i].ItemCode);
                        }
                    }


                    // Keeps only the processes whose ProcessApplicableForAll is 0. The line's list
                    // is replaced only if at least one is kept. Example: flags 0, 1 and 0 leave
                    // two processes, while flags all 1 leave the original list untouched. The
                    // later duplicate and process-required checks see the filtered list.
                    DetailProcessDTOs = new List<MMDetailProcessDTO>();

                    for (int processup = 0; processup < MMHeadDTO.MMDetailArray[i].MMDetailProcessArray.Count; processup++)
                    {

                        if (MMHeadDTO.MMDetailArray[i].MMDetailProcessArray[processup].ProcessApplicableForAll == 0)
                        {
                            DetailProcessDTOs.Add(MMHeadDTO.MMDetailArray[i].MMDetailProcessArray[processup]);
                        }


                    }

                    if (DetailProcessDTOs.Count != 0)
                    {
                        MMHeadDTO.MMDetailArray[i].MMDetailProcessArray = DetailProcessDTOs;
                    }

                    // A line with zero transaction quantity and no rejected, rework or other
                    // quantity is rejected, except for class id -1399999824. Such zero lines add
                    // nothing to Quanty.
                    if (MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity == 0)
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity == 0 && MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity ==0 && MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity == 0)
                        {
                            if (DMModuleTypeId != -1399999824)
                            {
                                throw new ValidationFaliedException("Quantity Is zero for the Item Name>>" + MMHeadDTO.MMDetailArray[i].ItemCode);
                            }
                        }
                    }
                    else
                    {
                        // Kit types 1 and 2 add nothing to Quanty. For other lines without an
                        // excess percentage, the actual quantity is used when good quantity is 0;
                        // otherwise good plus rejected plus rework plus other is used. Example:
                        // good 8 and rejected 2 add 10. Lines with an excess percentage add only
                        // their good quantity.
                        if (MMHeadDTO.MMDetailArray[i].MMDetailKitType == 1 || MMHeadDTO.MMDetailArray[i].MMDetailKitType == 2)
                        {

                        }
                        else
                        {
                            if (MMHeadDTO.MMDetailArray[i].MMDetailItemExcessPercentage == 0)
                            {
                                if (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity == 0)
                                {
                                    Quanty = Quanty + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity);
                                }
                                else
                                {
                                    Quanty = Quanty + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity) 
                                         + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity)
                                        + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity);
                                }
                            }
                            else
                            {
                                if (MMHeadDTO.MMDetailArray[i].MMDetailItemExcessPercentage != 0)
                                {
                                    Quanty = Quanty + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity);
                                }



                            }
                        }
                    }


                    // With ShowSchedule 0, every line needs at least one schedule, and the
                    // schedule quantities must add up to MMDetailTransactionQuantity. Example:
                    // schedules of 4 and 6 fit a transaction quantity of 10. The sum is a double
                    // compared for exact equality.
                    if (ShowSchedule == 0)
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMScheduleArray == null)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0100);
                        }


                        if (MMHeadDTO.MMDetailArray[i].MMScheduleArray.Count == 0)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0101);
                        }

                        if (MMHeadDTO.MMDetailArray[i].MMScheduleArray != null)
                        {
                            if (MMHeadDTO.MMDetailArray[i].MMScheduleArray.Count > 0)
                            {
                                double qua = 0;
                                for (int ij = 0; ij < MMHeadDTO.MMDetailArray[i].MMScheduleArray.Count; ij++)
                                {
                                    qua += MMHeadDTO.MMDetailArray[i].MMScheduleArray[ij].MMScheduleScheduleQuantity;

                                    if (isamendment == 1)
                                    {

                                        // Formatting and re-parsing both dates drops the time of
                                        // day, so the comparison is by calendar day. A schedule at
                                        // 09:00 and a document at 15:00 on the same day count as
                                        // equal and pass. The rule applies only when isamendment
                                        // is 1 and the class is one of the two ids listed.
                                        string aa = MMHeadDTO.MMDetailArray[i].MMScheduleArray[ij].MMScheduleScheduleDate.ToString("yyyy/MM/dd");
                                        var aa1 = Convert.ToDateTime(aa);


                                        string dd = MMHeadDTO.MMHeadDate.ToString("yyyy/MM/dd");
                                        var dd1 = Convert.ToDateTime(dd);


                                        if (DMModuleTypeId == -1799999905 || DMModuleTypeId == -1499999975)
                                        {
                                            if (aa1 < dd1)
                                            {
                                                throw new ValidationFaliedException("Please Check Schedule Date in S Button for the Item Code>>" + MMHeadDTO.MMDetailArray[i].ItemCode + ".Schedule date should be equal or greater than Document Date.");
                                            }
                                        }
                                    }
                                }

                                if (qua != MMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity)
                                {

                                    throw new ValidationFaliedException("Item Name>>" + MMHeadDTO.MMDetailArray[i].ItemName + " does not have GoodQuantity matching with Schedule Qunatity");

                                }

                            }
                        }


                    }

                    // With IsBatchDetails 0, lines marked LotRequired 0 and Packyes 1 need lot
                    // rows. Movement types need them always. Otherwise they are needed for input
                    // lines (stock post type 1) unless the class's InputPostType is 2, and for
                    // output lines (stock post type 2) unless its OutputPosttype is 2.
                    if (BIZTransactionTypes[0].IsBatchDetails == 0)
                    {
                        if (MMHeadDTO.MMDetailArray[i].LotRequired == 0 && MMHeadDTO.MMDetailArray[i].Packyes == 1)
                        {
                            if (BIZTransactionTypes[0].IsMovementType == 1)
                            {
                                if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Count == 0)
                                {
                                    throw new ValidationFaliedException("The Item -" + MMHeadDTO.MMDetailArray[i].ItemName + " does not have Lot/Batch details");
                                }
                            }
                            else
                            {
                                if (BIZTransactionClass[0].InputPostType != 2)
                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                    {
                                        if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Count == 0)
                                        {
                                            throw new ValidationFaliedException("The Item -" + MMHeadDTO.MMDetailArray[i].ItemName + " does not have Lot/Batch details");
                                        }
                                    }
                            }
                            if (BIZTransactionClass[0].OutputPosttype != 2)
                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                {
                                    if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Count == 0)
                                    {
                                        throw new ValidationFaliedException("The Item -" + MMHeadDTO.MMDetailArray[i].ItemName + " does not have Lot/Batch details");
                                    }
                                }
                        }

                    }
                    // With no delivery tracking and default delivery type 3, a line with no lot
                    // list and LotRequired 0 gets a single default lot. Its quantity is the line's
                    // good quantity, it takes the header reference and the login's work unit, and
                    // its pack and lot ids are -1. This runs after the lot-required check, so that
                    // check saw the list before this default existed.
                    if (BIZTransactionTypes[0].IsDeliveryTracking == 0)
                    {
                        if (BIZTransactionTypes[0].DefaultDeliveryType == 3)
                        {
                            if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray == null && MMHeadDTO.MMDetailArray[i].LotRequired == 0)
                            {
                                LotDetailDTO LotDetailDTO = new LotDetailDTO();
                                LotDetailDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                LotDetailDTO.LotDetailGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                                LotDetailDTO.LotDetailQuantity = LotDetailDTO.LotDetailGoodQuantity;
                                LotDetailDTO.LotDetailReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                LotDetailDTO.LotDetailReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                LotDetailDTO.LotDetailSlNo = Convert.ToInt16(1);
                                LotDetailDTO.OUId = LoginDTO.WorkOUId;
                                LotDetailDTO.PackId = -1;
                                LotDetailDTO.LotId = -1;
                                MMHeadDTO.MMDetailArray[i].MMLotDetailArray = new List<LotDetailDTO>();
                                MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Add(LotDetailDTO);
                            }
                        }
                    }

                    // With packing details on and batch details off, the absolute sum of the lot
                    // good quantities must equal good plus free quantity. Example: lots of 6 and 4
                    // fit good 9 plus free 1. Lots summing to -10 also pass because of Math.Abs.
                    if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray != null)
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Count > 0)
                        {
                            if (BIZTransactionTypes[0].IsPackingDetails == 1)
                            {
                                if (BIZTransactionTypes[0].IsBatchDetails == 0)
                                {
                                    decimal lotdetailQuantity = 0;
                                    for (int iju = 0; iju < MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Count; iju++)
                                    {
                                        lotdetailQuantity += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMLotDetailArray[iju].LotDetailGoodQuantity);
                                    }

                                    if (Math.Abs(lotdetailQuantity) != Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity))
                                    {
                                        throw new ValidationFaliedException("Item Name>>" + MMHeadDTO.MMDetailArray[i].ItemName + " does not have GoodQuantity matching with Lot/Batch Quantity");
                                    }
                                }
                            }
                        }
                    }
                    // Pack rows are required for lines with Packyes 0 when the type has both
                    // IsPackingQuality and IsPackingDetails set to 0. The movement-type and
                    // stock-post-type rules are the same as for lot rows.
                    if (BIZTransactionTypes[0].IsPackingQuality == 0 && BIZTransactionTypes[0].IsPackingDetails == 0)
                    {
                            if (MMHeadDTO.MMDetailArray[i].Packyes == 0)
                            {
                                if (BIZTransactionTypes[0].IsMovementType == 1)
                                {
                                    if (MMHeadDTO.MMDetailArray[i].MMPackDetailArray.Count == 0)
                                    {
                                        throw new ValidationFaliedException("The Item -" + MMHeadDTO.MMDetailArray[i].ItemName + "does not have Pack details");
                                    }
                                }
                                else
                                {
                                    if (BIZTransactionClass[0].InputPostType != 2)
                                        if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                        {
                                            if (MMHeadDTO.MMDetailArray[i].MMPackDetailArray.Count == 0)
                                            {
                                                throw new ValidationFaliedException("The Item -" + MMHeadDTO.MMDetailArray[i].ItemName + "does not have Pack details");
                                            }
                                        }
                                }
                                if (BIZTransactionClass[0].OutputPosttype != 2)
                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                    {
                                        if (MMHeadDTO.MMDetailArray[i].MMPackDetailArray.Count == 0)
                                        {
                                            throw new ValidationFaliedException("The Item -" + MMHeadDTO.MMDetailArray[i].ItemName + "does not have Pack details");
                                        }
                                    }
                            }

                    }

                    if (MMHeadDTO.MMDetailArray[i].MMPackDetailArray != null)
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMPackDetailArray.Count > 0)
                        {
                                // Pack totals are checked only for items whose ItemorTemplate is
                                // 0. The line's gross weight is overwritten with the sum of pack
                                // gross weights before the quantity comparison. Unlike the lot
                                // check, the absolute pack quantity must equal good quantity
                                // alone, without free quantity.
                                TalraVia.Poco.Item itemobj = GenericDal.Get<TalraVia.Poco.Item>(MMHeadDTO.MMDetailArray[i].ItemId, LoginDTO);


                                if (itemobj.ItemorTemplate == 0)
                                {

                                    decimal packdetailquantity = 0;
                                    decimal packdetailgrossweight = 0;
                                    for (int ij = 0; ij < MMHeadDTO.MMDetailArray[i].MMPackDetailArray.Count; ij++)
                                    {
                                        packdetailgrossweight += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMPackDetailArray[ij].PackDetailGrossWeight);
                                        packdetailquantity += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMPackDetailArray[ij].PackDetailGoodQuantity);
                                    }

                                    MMHeadDTO.MMDetailArray[i].MMDetailItemGrossWeight = Convert.ToDouble(packdetailgrossweight);

                                    if (Math.Abs(packdetailquantity) != Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity))
                                    {
                                        throw new ValidationFaliedException("Item Name>>" + MMHeadDTO.MMDetailArray[i].ItemName + "does not have GoodQuantity matching with Pack Quantity");
                                    }
                                }
                        }
                    }

                    
                    // With IsCostCenter 0, a line without a cost-centre allocation list is
                    // rejected. This uses UNIB0100, the same message code as a missing schedule
                    // list.
                    if (IsCostCenter == 0)
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMCostCenterAllocationArray == null)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0100);
                        }

                        if (MMHeadDTO.MMDetailArray[i].MMCostCenterAllocationArray.Count == 0)
                        {
                        }
                    }

                    if (MMHeadDTO.MMDetailArray[i].MMCostCenterAllocationArray != null)
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMCostCenterAllocationArray.Count > 0)
                        {
                            // For multiple-cost-category types, the allocated quantities must add
                            // up to the line's good quantity. Example: allocations of 3 and 7 fit
                            // good 10. The values are doubles compared for exact equality.
                            if (BIZTransactionTypes[0].IsMultipleCostCategory == 1)
                            {
                                double alcc = 0;

                                for (int io = 0; io < MMHeadDTO.MMDetailArray[i].MMCostCenterAllocationArray.Count; io++)
                                {
                                    alcc += MMHeadDTO.MMDetailArray[i].MMCostCenterAllocationArray[io].CostCenterAllocationAllocatedQuantity;
                                }

                                if (alcc != MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity)
                                {

                                    throw new ValidationFaliedException("Item Name>>" + MMHeadDTO.MMDetailArray[i].ItemName + "does not have GoodQuantity matching with Cost Center Allocateds Quantity");

                                }
                            }
                        }
                    }


                    if (MMHeadDTO.MMDetailArray[i].MMChargesArray != null)
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMChargesArray.Count > 0)
                        {
        
                                // The line's own charge sums must equal its MMDetailItemPlus and
                                // MMDetailItemMinus. Example: charges plus 5 and 2.5 need ItemPlus
                                // 7.5.
                                decimal gharrayPlus = 0;

                                decimal chargeamountMinus = 0;

                                for (int ij = 0; ij < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; ij++)
                                {
                                    gharrayPlus += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[ij].MMChargesAmountPlus);

                                    chargeamountMinus += Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMChargesArray[ij].MMChargesAmountMinus);
                                }

                                if (gharrayPlus != Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemPlus))
                                {

                                    throw new ValidationFaliedException("Item Name>>" + MMHeadDTO.MMDetailArray[i].ItemName + "does not have ItemPlus matching with Charge Amount Plus");

                                }


                                if (chargeamountMinus != Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailItemMinus))
                                {
                                    throw new ValidationFaliedException("Item Name>>" + MMHeadDTO.MMDetailArray[i].ItemName + "does not have ItemMinus matching with Charge Amount Minus");

                                }


                        }
                    }

                    // Recomputes the basic value only for charge-bearing classes (stocktype 0),
                    // non-bulk imports, stock view types other than 1 and 2, and lines with a
                    // nonzero transaction quantity.
                    if (stocktype == 0 && !MMHeadDTO.BulkImport && BIZTransactionTypes[0].StockviewType !=1 && BIZTransactionTypes[0].StockviewType !=2 )
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity != 0)
                        {
                            double conversion = 1;

                            // A line conversion of 0 inherits the header's conversion, and that
                            // value is written back to the line. Multi-currency types then compute
                            // with 1, although the written-back line value stays.
                            if (MMHeadDTO.MMDetailArray[i].MMDetailTransactionCurrencyConversion == 0)
                            {
                                conversion = MMHeadDTO.MMHeadCurrencyConversion;

                                MMHeadDTO.MMDetailArray[i].MMDetailTransactionCurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                            }

                            else
                            {
                                conversion = MMHeadDTO.MMDetailArray[i].MMDetailTransactionCurrencyConversion;
                            }

                            if (BIZTransactionTypes[0].IsMultiCurrency == 1)
                            {
                                conversion = 1;
                            }

                            // Guards the division. If both line and header conversion are 0, the
                            // foreign-currency basic value is left as it was. The expected basic
                            // value below then becomes 0 because it is multiplied by the
                            // conversion.
                            if (conversion != 0)
                            {
                                MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValueFC = MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue / conversion;

                                MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValueFC = Math.Round(MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValueFC, 2);


                            }


                            decimal quantity = 0;
                            decimal basicvalue = 0;

                            // Expected basic value = actual quantity × foreign rate × conversion,
                            // rounded to 2 places for currency -1 or to the currency's
                            // NumberOfDecimal otherwise. Example: 10 × 12.5 × 1 = 125.
                            quantity = Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity * MMHeadDTO.MMDetailArray[i].MMDetailRateFC * conversion);

                            int cid = MMHeadDTO.CurrencyId;

                            if (cid == -1)
                            {
                                quantity = Math.Round(quantity, 2);
                            }
                            else
                            {
                                var rd = GenericDal.Get<Evrenia.AdminDAL.Poco.Currency>(cid, LoginDTO);

                                quantity = Math.Round(quantity, rd.NumberOfDecimal);

                            }


                            // Both values are converted to whole numbers before comparing, with
                            // Convert.ToInt32 rounding to the nearest integer and halves to even.
                            // Example: a sent basic value of 125.4 against 125 passes, while 126
                            // fails and the user is asked to re-tab from the rate.
                            if (Convert.ToInt32(MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue) != Convert.ToInt32(quantity))
                            {
                                throw new ValidationFaliedException("Basic Value is wrong for the item code>>" + MMHeadDTO.MMDetailArray[i].ItemCode + ".Please press tab from rate of that item.");

                            }
                        }
                    }

                    // For charge-bearing classes outside the two module ids excluded here, a
                    // free-applicable item may not have a zero rate. It also may not have a zero
                    // basic value unless rejected, rework or other quantity exists. A missing line
                    // charge is rejected when a line charge structure applies. A negative rate is
                    // rejected except for type class -1799999909.
                    if (stocktype == 0 && (moduletype != -1399999998 && moduletype != -1399999999))
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMDetailRate == 0 && MMHeadDTO.MMDetailArray[i].ItemIsFreeApplicable == 1)
                        {
                            throw new ValidationFaliedException("Item " + MMHeadDTO.MMDetailArray[i].ItemName + " Rate is passing zero");
                        }
                        if (MMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue == 0 && MMHeadDTO.MMDetailArray[i].ItemIsFreeApplicable == 1 && MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity == 0 && MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity == 0
                            && MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity == 0)
                        {
                            throw new ValidationFaliedException("Item " + MMHeadDTO.MMDetailArray[i].ItemName + " Basic Value is passing zero");
                        }

                        if (MMHeadDTO.MMDetailArray[i].MMChargesArray.Count == 0 && AdditionalSC != -1 && DMModuleTypeId != -1399999951)
                        {
                            throw new ValidationFaliedException("Item " + MMHeadDTO.MMDetailArray[i].ItemName + " does not have charges");

                        }
                        if (MMHeadDTO.MMDetailArray[i].MMDetailRate < 0 && BIZTransactionTypes[0].BIZTransactionTypeClassId != -1799999909)
                        {
                            throw new ValidationFaliedException("Item " + MMHeadDTO.MMDetailArray[i].ItemName + " has negative rate");

                        }
                    }

                    // When reasons apply (IsReasonApplicable 0), any rejected, rework or other
                    // quantity on a line requires at least one reason entry.
                    if (BIZTransactionTypes[0].IsReasonApplicable == 0)
                    {
                        if ((MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity != 0 || MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity != 0)
                            || (MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity != 0))
                        {
                            if (MMHeadDTO.MMDetailArray[i].ItemReasonDTOArray == null || MMHeadDTO.MMDetailArray[i].ItemReasonDTOArray.Count == 0)
                            {
                                throw new ValidationFaliedException("Reason is enabled in biztransaction type.So Please put entries in Reason Lightbox.");
                            }
                        }
                    }
                    
                    
                    // Actual quantity must split exactly into good, rejected, rework and other,
                    // all compared in decimal. Example: 10 = 7 + 2 + 1 + 0 passes, while 7 + 2 + 0
                    // + 0 fails.
                    if (Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity) == Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity)
                            + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity) + Convert.ToDecimal(MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity))
                    {

                    }
                    else
                    {
                        throw new ValidationFaliedException("Please check Good,Rejected,Rework and Other Quantity for the Item "+ MMHeadDTO.MMDetailArray[i].ItemName);
                    }
 
                    // Each line's currency must equal the header's. Multi-currency types already
                    // had the line currency set above.
                    if (MMHeadDTO.CurrencyId == MMHeadDTO.MMDetailArray[i].TransactionCurrencyId)
                    {


                    }
                    else
                    {
                        throw new ValidationFaliedException("Currency is passing different when compared to Header for the item " + MMHeadDTO.MMDetailArray[i].ItemName);

                    }

                   


                    // Rejects processes on the same line that share a serial number. The scan runs
                    // over the possibly filtered list and lists every matching SlNo in the
                    // message. Example: two processes with SlNo 3 give "3,3,".
                    for (int processup = 0; processup < MMHeadDTO.MMDetailArray[i].MMDetailProcessArray.Count; processup++)
                    {
                        List<MMDetailProcessDTO> mMD = _ICommonFunctionDAL.ConvertILisTToList<MMDetailProcessDTO>(MMHeadDTO.MMDetailArray[i].MMDetailProcessArray);

                        List<MMDetailProcessDTO> mMDarray = mMD.FindAll(delegate(MMDetailProcessDTO DTO)
                        {
                            return DTO.MMDetailProcessSlNo == MMHeadDTO.MMDetailArray[i].MMDetailProcessArray[processup].MMDetailProcessSlNo;

                        });

                        if (mMDarray.Count > 1)
                        {
                            string allom = "";

                            for (int kk = 0; kk < mMDarray.Count; kk++)
                            {
                                allom = allom + mMDarray[kk].MMDetailProcessSlNo.ToString() + ",";
                            }

                            throw new ValidationFaliedException("MMDetail has duplicate Process entry with SLNOs>> " + allom + " in Item Code>> "+MMHeadDTO.MMDetailArray[i].ItemCode);

                        }
                    }




                    // When the type names a process, output lines (stock post type 2) must keep at
                    // least one process after the filtering above.
                    if (BIZTransactionTypes[0].Process.Id != -1)
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMDetailProcessArray.Count == 0 && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                        {
                            throw new ValidationFaliedException("Process is not found.Please put entries in process screen");
                        }
                    }


                    if (BIZTransactionTypes[0].IsQualityDetails == 0)
                    {
                        if (MMHeadDTO.MMDetailArray[i].MMParameterArray == null || MMHeadDTO.MMDetailArray[i].MMParameterArray.Count == 0)
                        {

                            // When quality details are on and the line sent no parameters, the
                            // item's quality parameter set id is read; the column is aliased so
                            // that ItemPicklistDTO can carry it. A set id other than -1 makes
                            // parameters mandatory, under the same movement-type and
                            // stock-post-type rules as lots and packs.
                            string strparam = "SELECT QUALITYPARAMETERSETID AS ItemPicklistId FROM MITEM WHERE ITEMID=" + MMHeadDTO.MMDetailArray[i].ItemId;

                            List<ItemPicklistDTO> arraparam = new List<ItemPicklistDTO>();

                            arraparam = GenericDal.ExceuteSelectQuery<ItemPicklistDTO>(strparam, LoginDTO, -1, -1);

                            if (arraparam.Count > 0)
                            {
                                if (arraparam[0].ItemPicklistId != -1)
                                {
                                    if (BIZTransactionTypes[0].IsMovementType == 1)
                                    {
                                        throw new ValidationFaliedException("Item Code :" + MMHeadDTO.MMDetailArray[i].ItemCode + " does not have Quality parameter details.");
                                    }
                                    if (BIZTransactionTypes[0].IsMovementType == 0)
                                    {
                                        if (BIZTransactionClass[0].InputPostType != 2)
                                            if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                            {
                                                throw new ValidationFaliedException("Item Code :" + MMHeadDTO.MMDetailArray[i].ItemCode + " does not have Quality parameter details.");
                                            }
                                        if (BIZTransactionClass[0].OutputPosttype != 2)
                                            if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                            {
                                                throw new ValidationFaliedException("Item Code :" + MMHeadDTO.MMDetailArray[i].ItemCode + " does not have Quality parameter details.");
                                            }
                                    }
                                }
                            }
                        }
                    }

                }


                // Document-level consistency: the summed line charges, basic values and net values
                // must equal the header totals. Example: lines with net values 100 and 50 need
                // MMHeadTotalNetValue 150. The net-value message includes both figures.
                if (stocktype == 0 && (BIZTransactionTypes[0].StockviewType  ==0 || BIZTransactionTypes[0].StockviewType ==3))
                {

                    if (detailChargePlus != Convert.ToDecimal(MMHeadDTO.MMHeadTotalItemAmountPlus))
                    {
                        throw new ValidationFaliedException(ExceptionMessages.UNIB0093);
                    }


                    if (detailChargeMinus != Convert.ToDecimal(MMHeadDTO.MMHeadTotalItemAmountMinus))
                    {
                        throw new ValidationFaliedException(ExceptionMessages.UNIB0094);
                    }

                    if (totalbasic != Convert.ToDecimal(MMHeadDTO.MMHeadTotalItemBasicValue))
                    {
                        throw new ValidationFaliedException(ExceptionMessages.UNIB0095);
                    }


                    if (totalnet != Convert.ToDecimal(MMHeadDTO.MMHeadTotalNetValue))
                    {
                        throw new ValidationFaliedException(ExceptionMessages.UNIB0096+ "ItemNet Value is :" + totalnet.ToString()  + " And MMHead Total net valie is :" + MMHeadDTO.MMHeadTotalNetValue.ToString() );
                    }


                }
 

                if (MMHeadDTO.VoucherDTO != null)
                {

                    VoucherDTO tm = MMHeadDTO.VoucherDTO;

                    if (tm != null)
                    {
                        decimal VoucherDetaiDebitAmount = 0;

                        decimal VoucherDetaiCreditAmount = 0;

                        // Detail type 0 rows add to the debit total and type 1 rows to the credit
                        // total. Rows of any other type count toward neither.
                        for (int j = 0; j < tm.VoucherDetailArray.Count; j++)
                        {

                            if (tm.VoucherDetailArray[j].VoucherDetailDetailType == 0)
                            {
                                VoucherDetaiDebitAmount += Convert.ToDecimal(tm.VoucherDetailArray[j].VoucherDetailAmount);
                            }
                            if (tm.VoucherDetailArray[j].VoucherDetailDetailType == 1)
                            {
                                VoucherDetaiCreditAmount += Convert.ToDecimal(tm.VoucherDetailArray[j].VoucherDetailAmount);
                            }

                        }

                        if (VoucherDetaiDebitAmount != VoucherDetaiCreditAmount)
                        {
                        }

                    }
                   
                }


                // Reached only after the loop and the header-total checks, so an empty line list
                // with nonzero header totals fails on those totals first.
                if (MMHeadDTO.MMDetailArray.Count == 0)
                {
                    throw new ValidationFaliedException(ExceptionMessages.UNIB0098);
                }

                    // The quantity accumulated in the loop must equal MMHeadTotalQuantity, except
                    // for the two module ids excluded here. Example: lines contributing 10 and 5
                    // need a header total of 15, otherwise UNIB0103 is raised.
                    if (Quanty == Convert.ToDecimal(MMHeadDTO.MMHeadTotalQuantity))
                    {


                    }
                    else
                    {
                        if (moduletype != -1399999998 && moduletype != -1399999999)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0103);
                        }
                    }
                
                // When the type's IsCostCenter is 0, every line needs a cost centre.
                // Single-category types always raise an error for a missing one. Multi-category
                // types skip lines without an account, and lines whose account lists "-1" as
                // applicable cost centres. The reported serial number is 1-based, so the third
                // line gives "slno: 3.".
                if (StoreIndent == 0)
                {
                    
                        for (int ij = 0; ij < MMHeadDTO.MMDetailArray.Count; ij++)
                        {
                            if (MMHeadDTO.MMDetailArray[ij].CostCenterId == -1)
                            {
                                if (BIZTransactionTypes[0].IsMultipleCostCategory == 0)
                                {
                                    throw new NotFoundException("Please select costcenter for  slno: " + (ij + 1) + ".");
                                }
                                else
                                {
                                    if (MMHeadDTO.MMDetailArray[ij].AccountId == -1)
                                    {
                                        continue;
                                    }

                                    var acdd= GenericDal.Get<Evrenia.AccountsDAL.Poco.Account>(MMHeadDTO.MMDetailArray[ij].AccountId, LoginDTO);

                                    if (acdd.ApplicableCostCenterIds=="-1")
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        throw new NotFoundException("Please select costcenter for  slno: " + (ij + 1) + ".");
                                    }

                                    
                                }

                                

                            }
                        }
                    
                }
                // True is returned only when every rule above passed; any failure leaves by an
                // exception instead.
                return true;

            }
            catch (Exception ex)
            {

                // Every exception, whether a validation failure or an error from a data call, is
                // passed on to the caller; none is swallowed here.
                throw ex;

            }

        }
    }
}
