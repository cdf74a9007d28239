#region Namespaces

// System Binder Namespaces
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;

// Framework Namespaces
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.Poco.Base;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.DTO.Address;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.Criteria;



using Evrenia.AdminDAL.Poco;

using Evrenia.AccountsDAL.Poco;

using Evrenia.LogisticsDAL.Poco;

// MM Namespaces
using TalraVia.CustomCode.Allocation;
using Evrenia.MMBLL.MMHead;
using TalraVia.CustomCode.MMHead;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Allocation;
using TalraVia.Poco;
using TalraVia;

using Oracle.DataAccess.Client;
using AsyncFunc;

#endregion

/// GRN Module BLL Class Implementation

namespace Evrenia.MMBLL.MMHead
{
    /// <summary>
    ///  Class Name: MMHeadBLL
    /// </summary>
    /// <remarks>
    /// Description: MMHeadBLL class is used to manage all MMHead related functionality.
    /// </remarks>
    public partial class MMHeadBLL : IMMHeadBLL
    {

        #region class SubContractor Bill Passing BatchPost

        /// <summary>
        /// Builds one new document per pending allocation and queues them all for saving in the
        /// background. It first reads the bill-passing type id and the invoice date from the
        /// criteria, then loads the pending allocations and the matching transaction type. Each
        /// allocation's head is then rebuilt with its detail lines linked back to the source head.
        /// The method returns true as soon as the list is handed to MMHeadAsyncSave, before any
        /// save has run. When no allocation is pending, nothing is queued and it still returns
        /// true.
        /// </summary>
        private bool SubContractorBillPassingBatchPostingAsync(BillPassingAsyncDTO BillPassingAsyncDTO)
        {
            CommonFunctionFrameDAL commonfunctionframe = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
               CriteriaDTO criteriadto = new CriteriaDTO();
                LoginDTO logindto = new LoginDTO();
                criteriadto = BillPassingAsyncDTO.CriteriaDTO;
                logindto = BillPassingAsyncDTO.LoginDTO;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(logindto, false, false);
                List<MMHeadDTO> lstMMHeads = new List<MMHeadDTO>();
                List<MMHeadDTO> lstmmheads = new List<MMHeadDTO>();
                // -1 marks "not yet found", so only the first biztypeid in the criteria is kept
                // and any later one is ignored. If none is present, the value stays -1 and is
                // passed on unchanged.
                int BizTransactionTypeid = -1;
                // With no invoicedate criterion, every built head is dated with the default
                // DateTime value. When several are present, the last one read wins, unlike
                // biztypeid.
                DateTime InvoiceDate = new DateTime();
                if (criteriadto != null)
                {
                    for (int i = 0; i < criteriadto.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < criteriadto.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are lower-cased before comparing, so "BizTypeId" and
                            // "biztypeid" both match.
                            if (criteriadto.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztypeid")
                            {
                                if (BizTransactionTypeid == -1)
                                {
                                    BizTransactionTypeid = Convert.ToInt32(criteriadto.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                            }
                            else if (criteriadto.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "invoicedate")
                            {
                                InvoiceDate = Convert.ToDateTime(criteriadto.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                
                IAllocationDAL allocationdal = new AllocationDAL();
                // The same criteria and login are passed through unchanged. The count of this list
                // decides how many heads are built, one per allocation.
                List<AllocationNewDTO> lstallocationnewdtos = allocationdal.GetPendingNew(criteriadto, logindto);
                if (lstallocationnewdtos.Count != 0)
                {

                    // Looks up the transaction type by the id found above. Its first row supplies
                    // the selection type, store and selection class used for every allocation
                    // below, so the lookup must return at least one row.
                    IList<BIZTransactionType> lstbiztypes = GenericLazyLoadingFrameDAL.GetCondition<BIZTransactionType>("Id", BizTransactionTypeid, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, logindto, 0, 0, null);


                    for (int j = 0; j < lstallocationnewdtos.Count; j++)
                    {
                        MMHeadDTO mmheaddto = new MMHeadDTO();
                        // GetMMHead returns the head as a JSON string, which is deserialized on
                        // the next line. The allocation's header id is passed as text, with the
                        // type's selection type and store.
                        string query = GetMMHead(Convert.ToString(lstallocationnewdtos[j].AllocationObjectHeaderId), BizTransactionTypeid, lstbiztypes[0].SelectionType, lstbiztypes[0].Store.Id, logindto, "", 0, 0);

                        mmheaddto = commonfunctionframe.JsonDeserializerString<MMHeadDTO>(query);
                        for (int i = 0; i < mmheaddto.MMDetailArray.Count; i++)
                        {
                            // These link fields are filled while the DTO still carries the source
                            // head's id and detail ids. AllotedHeaderObjectId takes MMHeadId here,
                            // so this loop has to run before MMHeadId is cleared below. Otherwise
                            // every line would point to header 0.
                            mmheaddto.MMDetailArray[i].AllotedBizTransactionTypeId = mmheaddto.BizTransactionTypeId;
                            mmheaddto.MMDetailArray[i].AllotedBizTransactionClassId = lstbiztypes[0].SelectionClass.Id;
                            mmheaddto.MMDetailArray[i].AllotedHeaderTypeId = -1899997952;
                            mmheaddto.MMDetailArray[i].AllotedObjectTypeId = -1899997854;
                            mmheaddto.MMDetailArray[i].AllotedHeaderObjectId = mmheaddto.MMHeadId;
                            mmheaddto.MMDetailArray[i].AllotedObjectId = mmheaddto.MMDetailArray[i].MMDetailId;
                            mmheaddto.MMDetailArray[i].AllotedForProcessOrDespatch = lstbiztypes[0].SelectionType;
                        }

                        // Clearing the id and setting version 1 makes the save treat the head as a
                        // new record rather than an update of the source head.
                        mmheaddto.MMHeadId = 0;
                        mmheaddto.BizTransactionTypeId = BizTransactionTypeid;
                        mmheaddto.MMHeadDate = InvoiceDate;
                        mmheaddto.MMHeadVersion = 1;
                        lstMMHeads.Add(mmheaddto);
                    }
                }

                if (lstMMHeads.Count != 0)
                {
                    // Only a non-empty list is queued. The call returns without waiting, so save
                    // failures show up only in the completion log, not as an exception here.
                    MMHeadAsyncSave(lstMMHeads, logindto);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonfunctionframe = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// Completion handler that turns the outcome of a background run into a log entry. An error
        /// is logged at ERROR with its message, a cancellation is logged at INFO, and anything else
        /// is logged as finished. If logging itself fails, that message is logged at INFO and the
        /// exception is thrown again.
        /// </summary>
        private void getresultBillPassingPosting_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO loggingdto = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    loggingdto.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.ERROR, null);
                }
                else if (e.Cancelled == true)
                {
                    loggingdto.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.INFO, null);
                }
                else
                {
                    loggingdto.Write("StockBatchFreshPosting  Finsihed>>", FrameworkEnumDTO.LogLevel.INFO, null);
                }

            }
            catch (Exception ex)
            {
                loggingdto.Write(ex.Message, FrameworkEnumDTO.LogLevel.INFO, null);
                throw ex;
            }
            finally
            {
                loggingdto = null;
            }
        }
        #endregion


        #region Async Save MMHead PostingTime Optimization

        /// <summary>
        /// Wraps the heads and the login into one MMHeadAsyncDTO, because the AsyncFunc delegate
        /// takes a single argument. It then starts MMheadAsynchProcess on it without waiting. The
        /// Completed handler is attached before InvokeAsync, so an early finish is still reported.
        /// True means only that the run was started. The catch here sees failures in setting up the
        /// call, not failures of the saves.
        /// </summary>
        private bool MMHeadAsyncSave(List<MMHeadDTO> MMHeadDTOs, LoginDTO LoginDTO)
        {

            LoggingDTO loggingdto = new LoggingDTO();
            try
            {
                MMHeadAsyncDTO mmheadasyncdto = new MMHeadAsyncDTO();
                mmheadasyncdto.MMHeadDTOs = MMHeadDTOs;
                mmheadasyncdto.LoginDTO = LoginDTO;
                AsyncFunc<MMHeadAsyncDTO, bool> asyncFunc;
                //Call Async method
                asyncFunc = new AsyncFunc<MMHeadAsyncDTO, bool>(this.MMheadAsynchProcess);
                //Asynchronous call
                asyncFunc.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultMMheadAsyncSave_Completed);
                loggingdto.Write("Calling List MMHead Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.INFO, null);
                asyncFunc.InvokeAsync(mmheadasyncdto);

                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                loggingdto = null;
            }
        }

        /// <summary>
        /// This is async part. It saves each MMHead of the list.
        /// </summary>
        private bool MMheadAsynchProcess(MMHeadAsyncDTO MMHeadAsyncDTO)
        {
            // Runs in the background and saves the heads one at a time, in list order, all with
            // the same login. An exception from any Save stops the loop, so the heads after it are
            // not saved, and the exception leaves this method.
            try
            {
                
                for (int i = 0; i < MMHeadAsyncDTO.MMHeadDTOs.Count; i++)
                {
                    Save(MMHeadAsyncDTO.MMHeadDTOs[i], MMHeadAsyncDTO.LoginDTO,null,false,-1,0);
                }

                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// This event is called when the async save completes 
        /// </summary>
        private void getresultMMheadAsyncSave_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            // to write log
            LoggingDTO loggingdto = new LoggingDTO();
            try
            {
                // Same outcome logging as the bill-passing handler, but with a message for the
                // list save: an error at ERROR level, and cancellation or completion at INFO.
                if (e.Error != null)
                {
                    loggingdto.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.ERROR, null);
                }
                else if (e.Cancelled == true)
                {
                    loggingdto.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.INFO, null);
                }
                else
                {
                    loggingdto.Write("List MMHead Post Finsihed>>", FrameworkEnumDTO.LogLevel.INFO, null);

                }

            }
            catch (System.Exception ex)
            {
                loggingdto.Write(ex.Message, FrameworkEnumDTO.LogLevel.INFO, null);
                throw ex;

            }
            finally
            {
                loggingdto = null;
            }
        }


        #endregion

        #region Forming MMHead for Autoposting
        /// <summary>
        /// This function is used for Forming MMHead for Autoposting
        /// </summary>
        /// <returns>Newly formed MMHeadDTO</returns>
        private MMHeadDTO FormingAutoMMHead(MMHeadDTO MMHeadDTO, TalraVia.Poco.MMHead MMHead, IList<BIZTransactionType> BIZTransactionTypeTwo, IList<Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass> BIZTransactionClassOne, LoginDTO LoginDTO)
        {
            // Builds a variance document from a received document and its lines. For each line it
            // can add a quality, quantity or rate variance line, each enabled by its flag on
            // BIZTransactionTypeTwo[0]. Only these new lines replace the detail array. The head
            // takes the first transaction type of the fixed class that matches the login's work
            // period and OU. Charges are then applied and the head totals are summed again from
            // the new lines.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IMMHeadLib iMMHeadLib = new MMHeadLib();
            CommonFunctionFrameDAL commonfunctionframe = new CommonFunctionFrameDAL();
            try
            {
                MMHeadDTO newMMHeadDTO = new MMHeadDTO();
                decimal DecimalField = 0;
                // newMMHeadDTO is the same object as the MMHeadDTO argument, not a copy. Every
                // change below, including the replaced detail array, also changes the caller's
                // DTO. Later reads such as MMHeadDTO.PartyBranchId see the same object.
                newMMHeadDTO = MMHeadDTO;

                // Id 0 and version 1 make the formed head save as a new record.
                newMMHeadDTO.MMHeadId = 0;    //Since GRN is for QC GRN, doesnt contain Ids from HAND tbls.
                newMMHeadDTO.MMHeadVersion = 1;

                if (BIZTransactionClassOne.Count != 0)
                {
                    // When the first transaction class has FromAddress equal to 0, the ship-to
                    // party and branch are taken from the document's own party. An empty class
                    // list skips this.
                    if (BIZTransactionClassOne[0].FromAddress == 0)
                    {
                        newMMHeadDTO.ShipToPartyId = MMHeadDTO.PartyId;
                        newMMHeadDTO.ShipToPartyBranchId = MMHeadDTO.PartyBranchId;
                    }

                }

                ((FinalRootFrame)newMMHeadDTO).GuId = Convert.ToString(Guid.NewGuid());

                //GRN is receiving
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Finds address ids attached to the party branch, with PartyBranchId appended as
                // text. Only the first row is used, for both bill-to and ship-to. With no row,
                // both addresses keep whatever values the DTO already held.
                string Query = "select addressid as Id from maddress where objecttypeid=-1899999839 and objectid=" + MMHeadDTO.PartyBranchId.ToString();
                List<AddressPicklistDTO> lstAddress = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<AddressPicklistDTO>(Query, LoginDTO);
                
                if (lstAddress.Count > 0)
                {
                    newMMHeadDTO.BillToAddressId = lstAddress[0].Id;
                    newMMHeadDTO.ShipToAddressId = lstAddress[0].Id;
                }

                // Candidate types for the variance document are all types of the fixed class,
                // narrowed to the login's WorkPeriodId and WorkOUId. The empty-list check comes
                // only after the detail loop, so the loop's work is thrown away when no type
                // matches.
                List<BIZTransactionType> lstBIZTransactionTypes = (List<BIZTransactionType>)GenericLazyLoadingFrameDAL.GetCondition<BIZTransactionType>("BIZTransactionTypeClassId", -1399999951, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                lstBIZTransactionTypes = lstBIZTransactionTypes.FindAll(biztype => biztype.Period.Id == LoginDTO.WorkPeriodId && biztype.OrganizationUnit.Id == LoginDTO.WorkOUId);

                List<MMDetailDTO> lstMMDetailDTO = new List<MMDetailDTO>();

                for (int i = 0; i < newMMHeadDTO.MMDetailArray.Count; i++)
                {
                    // Each of the three variance kinds is checked separately for every line. A
                    // line can therefore give up to three variance lines, each a copy of it.
                    if (BIZTransactionTypeTwo[0].IsQualityVariance == 0)
                    {
                        // The quality variance is rejected plus other quantity. For example,
                        // rejected 3 and other 2 give 5. At rate 10 the new line has actual and
                        // transaction quantities of 5, good quantity 0 and a basic value of 50. A
                        // sum of 0 adds no line.
                        decimal Rejectedquantity = Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity) + Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity);
                        if (Rejectedquantity != DecimalField)
                        {
                            MMDetailDTO objMMDetailDTO = new MMDetailDTO();
                            // objMMDetailDTO is a copy of the source line, so the quantity and
                            // rate checks that follow read the line's own values.
                            objMMDetailDTO = commonfunctionframe.GenericConversionPocoToDToFast<MMDetailDTO>(newMMHeadDTO.MMDetailArray[i]);
                            objMMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(Rejectedquantity);
                            objMMDetailDTO.MMDetailGoodQuantity = 0;
                            objMMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(Rejectedquantity);
                            objMMDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(Rejectedquantity);
                            // The local and FC basic values are both computed from MMDetailRate,
                            // so they are equal on this line.
                            objMMDetailDTO.MMDetailItemBasicValue = (Convert.ToDouble(Rejectedquantity) * objMMDetailDTO.MMDetailRate);
                            objMMDetailDTO.MMDetailItemBasicValueFC = Convert.ToDouble(Rejectedquantity) * objMMDetailDTO.MMDetailRate;
                            objMMDetailDTO.AllotedBizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                            objMMDetailDTO.AllotedHeaderTypeId = EntityConstant.ObjectMMHead;
                            objMMDetailDTO.AllotedObjectTypeId = EntityConstant.ObjectMMDetail;
                            objMMDetailDTO.AllotedBizTransactionClassId = MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId;
                            objMMDetailDTO.AllotedHeaderObjectId = MMHead.Id;
                            // AllotedObjectId is the copied line's own MMDetailId, and
                            // AllotedHeaderObjectId is the id of the saved MMHead, so each
                            // variance line points back to its source.
                            objMMDetailDTO.AllotedObjectId = objMMDetailDTO.MMDetailId;

                            lstMMDetailDTO.Add(objMMDetailDTO);
                        }
                    }
                    if (BIZTransactionTypeTwo[0].IsQuantityVariance == 0)
                    {
                        // Quantity variance is only checked for lines with a previous document,
                        // meaning PreviousDocumentId is not -1.
                        if (newMMHeadDTO.MMDetailArray[i].PreviousDocumentId != -1)
                        {
                            // The absolute gap between transaction and actual quantity, so a
                            // shortage and an excess give the same positive value. For example,
                            // transaction 100 and actual 96 give 4, which becomes all four
                            // quantities, with a basic value of 4 × rate. Equal quantities add no
                            // line.
                            decimal QuantityVariance = Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].MMDetailTransactionQuantity) - Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].MMDetailActualQuantity);
                            QuantityVariance = Math.Abs(QuantityVariance);
                            if (QuantityVariance != DecimalField)
                            {
                                MMDetailDTO objMMDetailDTO = new MMDetailDTO();
                                objMMDetailDTO = commonfunctionframe.GenericConversionPocoToDToFast<MMDetailDTO>(newMMHeadDTO.MMDetailArray[i]);
                                objMMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(QuantityVariance);
                                objMMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(QuantityVariance);
                                objMMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(QuantityVariance);
                                objMMDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(QuantityVariance);
                                objMMDetailDTO.MMDetailItemBasicValue = Convert.ToDouble(QuantityVariance) * objMMDetailDTO.MMDetailRate;
                                objMMDetailDTO.MMDetailItemBasicValueFC = Convert.ToDouble(QuantityVariance) * objMMDetailDTO.MMDetailRate;
                                objMMDetailDTO.AllotedBizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                objMMDetailDTO.AllotedBizTransactionClassId = MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId;
                                objMMDetailDTO.AllotedHeaderObjectId = MMHead.Id;
                                objMMDetailDTO.AllotedObjectId = objMMDetailDTO.MMDetailId;
                                objMMDetailDTO.AllotedHeaderTypeId = EntityConstant.ObjectMMHead;
                                objMMDetailDTO.AllotedObjectTypeId = EntityConstant.ObjectMMDetail;
                                lstMMDetailDTO.Add(objMMDetailDTO);
                            }
                        }
                    }
                    if (BIZTransactionTypeTwo[0].IsRateVariance == 0)
                    {
                        // A TempOldRate of 0 means there is no old rate to compare, so no rate
                        // variance line is made.
                        if (newMMHeadDTO.MMDetailArray[i].TempOldRate != 0)
                        {
                            // The absolute gap between the old rate and the FC rate. For example,
                            // an old rate of 12 against an FC rate of 10 gives 2, which replaces
                            // all three rate fields on the copy.
                            decimal RateVariance = Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].TempOldRate) - Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].MMDetailRateFC);
                            RateVariance = Math.Abs(RateVariance);
                            if (RateVariance != DecimalField)
                            {
                                MMDetailDTO objMMDetailDTO = new MMDetailDTO();
                                objMMDetailDTO = commonfunctionframe.GenericConversionPocoToDToFast<MMDetailDTO>(newMMHeadDTO.MMDetailArray[i]);
                                objMMDetailDTO.MMDetailRate = Convert.ToDouble(RateVariance);
                                objMMDetailDTO.MMDetailRateFC = Convert.ToDouble(RateVariance);
                                objMMDetailDTO.MMDetailTransactionRate = Convert.ToDouble(RateVariance);
                                // Good quantity is the copied line's own value and is not changed
                                // here. With good quantity 50 and variance 2, both basic values
                                // become 100.
                                objMMDetailDTO.MMDetailItemBasicValue = objMMDetailDTO.MMDetailGoodQuantity * objMMDetailDTO.MMDetailRate;
                                objMMDetailDTO.MMDetailItemBasicValueFC = objMMDetailDTO.MMDetailGoodQuantity * objMMDetailDTO.MMDetailRate;
                                objMMDetailDTO.AllotedBizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                objMMDetailDTO.AllotedBizTransactionClassId = MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId;
                                objMMDetailDTO.AllotedHeaderObjectId = MMHead.Id;
                                objMMDetailDTO.AllotedObjectId = objMMDetailDTO.MMDetailId;
                                objMMDetailDTO.AllotedHeaderTypeId = EntityConstant.ObjectMMHead;
                                objMMDetailDTO.AllotedObjectTypeId = EntityConstant.ObjectMMDetail;

                                lstMMDetailDTO.Add(objMMDetailDTO);
                            }
                        }
                    }
                }

                if (lstBIZTransactionTypes.Count == 0)
                {
                    // Thrown when no transaction type matched the login's period and OU, so no
                    // variance document is formed.
                    throw new ValidationFaliedException(ExceptionMessages.UNIB0169);
                }

                newMMHeadDTO.BizTransactionTypeId = lstBIZTransactionTypes[0].Id;
                // The original lines are dropped and only the variance lines remain. If no
                // variance was found, the array is empty and every total below comes out as 0.
                newMMHeadDTO.MMDetailArray = lstMMDetailDTO;
                // Detail charges are assigned before header charges, and both use the DTO's
                // currency. The totals below are summed only after these calls, so they read the
                // line values as the charge calls left them.
                newMMHeadDTO = iMMHeadLib.AssignValueToChargeDetail(newMMHeadDTO, newMMHeadDTO.CurrencyId, LoginDTO, GenericLazyLoadingFrameDAL);
                newMMHeadDTO = iMMHeadLib.AssignValueToChargeHeader(newMMHeadDTO, newMMHeadDTO.CurrencyId, LoginDTO, GenericLazyLoadingFrameDAL);
                decimal Quantity = 0;
                decimal ItembasicValue = 0;
                decimal Totalcost = 0;
                decimal Totalgrossvalue = 0;
                decimal TotalNetvalue = 0;
                for (int i = 0; i < newMMHeadDTO.MMDetailArray.Count; i++)
                {
                    // Net value is gross plus mother-plus minus mother-minus. For example, gross
                    // 100, plus 5 and minus 2 give 103. The sum is done in decimal and stored back
                    // as a double.
                    newMMHeadDTO.MMDetailArray[i].MMDetailItemNetValue = Convert.ToDouble(Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue) + Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].MMDetailItemMotherPlus) - Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].MMDetailItemMotherMinus));
                    // The totals are summed in decimal and converted to double once at the end.
                    // The quantity total uses MMDetailTransactionActualQuantity, and the cost
                    // total uses MMDetailItemNetCost.
                    Quantity = Quantity + Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity);
                    ItembasicValue = ItembasicValue + Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].MMDetailItemBasicValue);
                    Totalcost = Totalcost + Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].MMDetailItemNetCost);
                    Totalgrossvalue = Totalgrossvalue + Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].MMDetailItemGrossValue);
                    TotalNetvalue = TotalNetvalue + Convert.ToDecimal(newMMHeadDTO.MMDetailArray[i].MMDetailItemNetValue);
                }
                newMMHeadDTO.MMHeadTotalQuantity = Convert.ToDouble(Quantity);
                newMMHeadDTO.MMHeadTotalItemBasicValue = Convert.ToDouble(ItembasicValue);
                newMMHeadDTO.MMHeadCostValue = Convert.ToDouble(Totalcost);
                newMMHeadDTO.MMHeadTotalItemGrossValue = Convert.ToDouble(Totalgrossvalue);
                newMMHeadDTO.MMHeadTotalNetValue = Convert.ToDouble(TotalNetvalue);
                // The FC net total is set to the same value as the local net total. No currency
                // conversion happens here.
                newMMHeadDTO.MMHeadTotalNetValueFC = Convert.ToDouble(TotalNetvalue);
                return newMMHeadDTO;
            }
            catch (Exception exp)
            {

                throw exp;
            }
            finally
            {
                // Only the data-access reference is cleared here. The caller keeps the returned
                // DTO, which is the same object it passed in.
                GenericLazyLoadingFrameDAL = null;
            }
        }
        #endregion
    }

}
