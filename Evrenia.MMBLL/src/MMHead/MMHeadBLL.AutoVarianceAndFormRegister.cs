/*
 * Builds an automatic variance document from a saved material movement head, and also serves the
 * form register report and starts invoice generation in the background. FormingAutoMMHeadVariance
 * copies the source head, links it to a transaction type of a fixed class for the login's work
 * period and organization unit, and builds new detail lines for quality, quantity and rate
 * differences found in the source lines. Charges are then assigned to details and header, and the
 * header totals are summed from the resulting lines. One lazy-loading data session is opened for
 * the lookups and charge calls and is closed in the finally block. GetFormRegisterReport returns
 * either serialized report rows or just a record count, and GenerateInvoice hands its criteria to
 * GenerateInvoiceAsync and returns at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia;
using Evrenia.FrameworkDAL.Constant;
using TalraVia.DTO.MMHead;
using Evrenia.MMBLL.MMHead;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AccountsBLL.Voucher;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Address;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.Poco.Base;
using System.ServiceModel.Activation;
using TalraVia.CustomCode.Indent;
using Evrenia.FrameworkDAL.DTO.Event;
using System.Data.Common;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.DevadminDAL.Poco;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Evrenia.FrameworkDAL.Criteria;
using AsyncFunc;
using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {
        /// <summary>
        ///     Formings the automatic mm head variance.
        /// </summary>
        /// <param name="MMHeadDTO">The mm head dto.</param>
        /// <param name="BIZTransactionTypeTwo">The biz transaction type two.</param>
        /// <param name="BIZTransactionClassOne">The biz transaction class one.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns></returns>
        public MMHeadDTO FormingAutoMMHeadVariance(MMHeadDTO MMHeadDTO, IList<BIZTransactionType> BIZTransactionTypeTwo, IList<Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass> BIZTransactionClassOne, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            IMMHeadLib IMMHeadLib = new MMHeadLib();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                MMHeadDTO MMHeadDTOChild = new MMHeadDTO();
                decimal qty = 0;
                // The child starts as a converted copy of the source head, so every header field
                // not overwritten below keeps the source's value, including the source detail list
                // that the loop reads.
                MMHeadDTOChild = CommonFunctionFrameDAL.GenericConversionPocoToDToFast<MMHeadDTO>(MMHeadDTO);
                // Clearing the id and setting version 1 keeps the copy from carrying the source
                // head's identity and version.
                MMHeadDTOChild.MMHeadId = 0;
                MMHeadDTOChild.MMHeadVersion = 1;
                MMHeadDTOChild.BizTransactionTypeBIZTransactionTypeClassId = -1399999951;
                // Only when the first transaction class entry has FromAddress 0 is the ship-to
                // party taken from the source head's party; with an empty class list the copied
                // ship-to values stay as they were.
                if (BIZTransactionClassOne.Count != 0 && BIZTransactionClassOne[0].FromAddress == 0)
                {
                    MMHeadDTOChild.ShipToPartyId = MMHeadDTO.PartyId;
                    MMHeadDTOChild.ShipToPartyBranchId = MMHeadDTO.PartyBranchId;
                }
                MMHeadDTOChild.GuId = Convert.ToString(Guid.NewGuid());                

                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Reads the address ids stored against the source head's party branch; the branch
                // id is appended into the SQL text.
                string Query = "select addressid as Id from maddress where objecttypeid=-1899999839 and objectid=" + MMHeadDTO.PartyBranchId.ToString() + "";
                List<AddressPicklistDTO> ListObjectValue = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<AddressPicklistDTO>(Query, LoginDTO, -1, -1);

                // When the branch has addresses, the first one returned becomes both bill-to and
                // ship-to; with none, the copied address ids are kept.
                if (ListObjectValue.Count > 0)
                {
                    MMHeadDTOChild.BillToAddressId = ListObjectValue[0].Id; ;
                    MMHeadDTOChild.ShipToAddressId = ListObjectValue[0].Id; ;
                }

                List<BIZTransactionType> ListBizTransactionType = (List<BIZTransactionType>)GenericNhibernateLazyLoadingFrameDAL.GetCondition<BIZTransactionType>("BIZTransactionTypeClassId", -1399999951, CommonCriteria.OperationType.Equals, LoginDTO);
                ListBizTransactionType = ListBizTransactionType.FindAll(biztype => biztype.Period.Id == LoginDTO.WorkPeriodId
                                                                                   && biztype.OrganizationUnit.Id == LoginDTO.WorkOUId);
                // Collects the new variance lines, which later replace the copied detail list as a
                // whole.
                List<MMDetailDTO> MMDetailArray = new List<MMDetailDTO>();
                // A source line can yield up to three variance lines, one per kind; each kind is
                // built only when its flag on the first entry of BIZTransactionTypeTwo is 0, and
                // lines whose PreviousDocumentId is -1 are skipped for all kinds, so that list
                // needs at least one entry whenever there are details.
                for (int i = 0; i < MMHeadDTOChild.MMDetailArray.Count; i++)
                {
                    if (BIZTransactionTypeTwo[0].IsQualityVariance == 0 && MMHeadDTOChild.MMDetailArray[i].PreviousDocumentId != -1)
                    {
                        // Quality variance quantity is the rejected plus other quantity, e.g.
                        // rejected 2 and other 1 give 3; at a rate of 10 the basic value becomes
                        // 30.
                        decimal EleVal = Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailRejectedQuantity) + Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailOtherQuantity);

                        if (EleVal != 0)
                        {
                            MMDetailDTO MMDetailDTOChild = new MMDetailDTO();
                            // Converted from the source head's detail rather than the child's, so
                            // the new line keeps the source line's rate, item and ids, which the
                            // Alloted fields below use to point back to the source head and line.
                            MMDetailDTOChild = CommonFunctionFrameDAL.GenericConversionPocoToDToFast<MMDetailDTO>(MMHeadDTO.MMDetailArray[i]);
                            MMDetailDTOChild.MMDetailActualQuantity = Convert.ToDouble(EleVal);
                            MMDetailDTOChild.MMDetailGoodQuantity = Convert.ToDouble(EleVal);
                            // The variance line carries the whole difference as good quantity, so
                            // its rejected, rework and other quantities are cleared.
                            MMDetailDTOChild.MMDetailRejectedQuantity = 0;
                            MMDetailDTOChild.MMDetailReworkQuantity = 0;
                            MMDetailDTOChild.MMDetailOtherQuantity = 0;
                            MMDetailDTOChild.MMDetailTransactionQuantity = Convert.ToDouble(EleVal);
                            MMDetailDTOChild.MMDetailTransactionActualQuantity = Convert.ToDouble(EleVal);
                            MMDetailDTOChild.MMDetailItemBasicValue = (Convert.ToDouble(EleVal)) * MMDetailDTOChild.MMDetailRate;
                            MMDetailDTOChild.MMDetailItemBasicValueFC = (Convert.ToDouble(EleVal)) * MMDetailDTOChild.MMDetailRateFC;
                            MMDetailDTOChild.AllotedBizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                            MMDetailDTOChild.AllotedHeaderTypeId = EntityConstant.ObjectMMHead;
                            MMDetailDTOChild.AllotedObjectTypeId = EntityConstant.ObjectMMDetail;
                            MMDetailDTOChild.AllotedBizTransactionClassId = MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId;
                            MMDetailDTOChild.AllotedHeaderObjectId = MMHeadDTO.MMHeadId;
                            MMDetailDTOChild.AllotedObjectId = MMDetailDTOChild.MMDetailId;
                            // Variance type 2 marks quality, 0 quantity and 1 rate in this method.
                            MMDetailDTOChild.MMDetailVarianceType = 2;
                            MMDetailArray.Add(MMDetailDTOChild);
                        }
                    }
                    if (BIZTransactionTypeTwo[0].IsQuantityVariance == 0 && MMHeadDTOChild.MMDetailArray[i].PreviousDocumentId != -1)
                    {
                        // Quantity variance is the absolute gap between transaction and actual
                        // quantity, e.g. transaction 10 and actual 8 give 2.
                        decimal EleVal = Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailTransactionQuantity) - Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailActualQuantity);

                        EleVal = Math.Abs(EleVal);

                        if (EleVal != 0)
                        {
                            var MMDetailDTOChild = new MMDetailDTO();
                            MMDetailDTOChild = CommonFunctionFrameDAL.GenericConversionPocoToDToFast<MMDetailDTO>(MMHeadDTO.MMDetailArray[i]);
                            MMDetailDTOChild.MMDetailActualQuantity = Convert.ToDouble(EleVal);
                            MMDetailDTOChild.MMDetailGoodQuantity = Convert.ToDouble(EleVal);
                            MMDetailDTOChild.MMDetailTransactionQuantity = Convert.ToDouble(EleVal);
                            MMDetailDTOChild.MMDetailTransactionActualQuantity = Convert.ToDouble(EleVal);
                            MMDetailDTOChild.MMDetailRejectedQuantity = 0;
                            MMDetailDTOChild.MMDetailReworkQuantity = 0;
                            MMDetailDTOChild.MMDetailOtherQuantity = 0;
                            MMDetailDTOChild.MMDetailItemBasicValue = (Convert.ToDouble(EleVal)) * MMDetailDTOChild.MMDetailRate;
                            MMDetailDTOChild.MMDetailItemBasicValueFC = (Convert.ToDouble(EleVal)) * MMDetailDTOChild.MMDetailRateFC;
                            MMDetailDTOChild.AllotedBizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                            MMDetailDTOChild.AllotedBizTransactionClassId = MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId;
                            MMDetailDTOChild.AllotedHeaderObjectId = MMHeadDTO.MMHeadId;
                            MMDetailDTOChild.AllotedObjectId = MMDetailDTOChild.MMDetailId;
                            MMDetailDTOChild.AllotedHeaderTypeId = EntityConstant.ObjectMMHead;
                            MMDetailDTOChild.AllotedObjectTypeId = EntityConstant.ObjectMMDetail;
                            MMDetailDTOChild.MMDetailVarianceType = 0;
                            // The sign of the unrounded difference sets the direction: transaction
                            // 10 with actual 8 gives 2, so the flag is 1; actual 12 gives -2, so
                            // the flag is 0; a zero gap never reaches here.
                            if (Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailTransactionQuantity) - Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailActualQuantity) < 0)
                            {
                                MMDetailDTOChild.VarianceExcessOrLess = 0;
                            }
                            else
                            {
                                MMDetailDTOChild.VarianceExcessOrLess = 1;
                            }

                            MMDetailArray.Add(MMDetailDTOChild);
                        }
                    }
                    if (BIZTransactionTypeTwo[0].IsRateVariance == 0 && MMHeadDTOChild.MMDetailArray[i].PreviousDocumentId != -1)
                    {
                        // A TempOldRate of 0 means there is no old rate to compare with, so no
                        // rate variance is formed.
                        if (MMHeadDTOChild.MMDetailArray[i].TempOldRate != 0)
                        {
                            // Rate variance is the absolute gap between the old rate and the
                            // line's foreign-currency rate, e.g. old rate 12 and rate 10 give 2.
                            decimal EleVal = Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].TempOldRate) - Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailRateFC);
                            EleVal = Math.Abs(EleVal);

                            if (EleVal != 0)
                            {
                                var MMDetailDTOChild = new MMDetailDTO();
                                // Unlike the other two kinds, this works on the child's own detail
                                // object instead of a converted copy, so the rate and value
                                // changes below are made on that object itself and it is the one
                                // added to the new list.
                                MMDetailDTOChild = MMHeadDTOChild.MMDetailArray[i];
                                MMDetailDTOChild.MMDetailRate = Convert.ToDouble(EleVal);
                                MMDetailDTOChild.MMDetailRateFC = Convert.ToDouble(EleVal);
                                // The transaction rate keeps the old rate, while rate and rate FC
                                // carry only the difference, e.g. 12 and 2.
                                MMDetailDTOChild.MMDetailTransactionRate = Convert.ToDouble(MMHeadDTOChild.MMDetailArray[i].TempOldRate);
                                // Basic value is good quantity times the rate difference, e.g.
                                // good quantity 5 at a difference of 2 gives 10.
                                MMDetailDTOChild.MMDetailItemBasicValue = MMDetailDTOChild.MMDetailGoodQuantity * MMDetailDTOChild.MMDetailRate;
                                MMDetailDTOChild.MMDetailItemBasicValueFC = MMDetailDTOChild.MMDetailGoodQuantity * MMDetailDTOChild.MMDetailRate;
                                MMDetailDTOChild.AllotedBizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                MMDetailDTOChild.AllotedBizTransactionClassId = MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId;
                                MMDetailDTOChild.AllotedHeaderObjectId = MMHeadDTO.MMHeadId;
                                MMDetailDTOChild.AllotedObjectId = MMDetailDTOChild.MMDetailId;
                                MMDetailDTOChild.AllotedHeaderTypeId = EntityConstant.ObjectMMHead;
                                MMDetailDTOChild.AllotedObjectTypeId = EntityConstant.ObjectMMDetail;
                                MMDetailDTOChild.MMDetailVarianceType = 1;
                                MMDetailArray.Add(MMDetailDTOChild);
                            }
                        }
                    }
                }

                // Checked only after all lines are built: if no transaction type of the class
                // exists for the work period and organization unit, a validation exception is
                // thrown and nothing is returned.
                if (ListBizTransactionType.Count == 0)
                {
                    throw new ValidationFaliedException(ExceptionMessages.UNIB0169);
                }

                MMHeadDTOChild.BizTransactionTypeId = ListBizTransactionType[0].Id;
                // The copied detail list is replaced by the variance lines alone; if no line had a
                // difference the head goes on with an empty list and zero totals.
                MMHeadDTOChild.MMDetailArray = MMDetailArray;
                // Charges are assigned first at detail level and then at header level, both in the
                // copy's currency and through the same open session.
                MMHeadDTOChild = IMMHeadLib.AssignValueToChargeDetail(MMHeadDTOChild, MMHeadDTOChild.CurrencyId, LoginDTO, GenericNhibernateLazyLoadingFrameDAL);
                MMHeadDTOChild = IMMHeadLib.AssignValueToChargeHeader(MMHeadDTOChild, MMHeadDTOChild.CurrencyId, LoginDTO, GenericNhibernateLazyLoadingFrameDAL);

                // Totals are summed after the charge calls, so they use whatever gross and charge
                // values those calls left on the lines.
                decimal Quantity = 0, BasicValue = 0, NetCost = 0, TotalItemGrossValue = 0, NetValue = 0;

                for (int i = 0; i < MMHeadDTOChild.MMDetailArray.Count; i++)
                {
                    // Net value per line is gross value plus mother plus minus mother minus, e.g.
                    // gross 100, plus 5, minus 2 give 103.
                    MMHeadDTOChild.MMDetailArray[i].MMDetailItemNetValue = Convert.ToDouble((Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailItemGrossValue) + Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailItemMotherPlus) - Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailItemMotherMinus)));
                    // Quantities and values are added as decimals and turned back into doubles
                    // only once for the header fields.
                    Quantity += Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailTransactionActualQuantity);
                    BasicValue += Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailItemBasicValue);
                    NetCost += Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailItemNetCost);
                    TotalItemGrossValue += Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailItemGrossValue);
                    NetValue += Convert.ToDecimal(MMHeadDTOChild.MMDetailArray[i].MMDetailItemNetValue);
                }

                MMHeadDTOChild.MMHeadTotalQuantity = Convert.ToDouble(Quantity);
                MMHeadDTOChild.MMHeadTotalItemBasicValue = Convert.ToDouble(BasicValue);
                MMHeadDTOChild.MMHeadCostValue = Convert.ToDouble(NetCost);
                MMHeadDTOChild.MMHeadTotalItemGrossValue = Convert.ToDouble(TotalItemGrossValue);
                MMHeadDTOChild.MMHeadTotalNetValue = Convert.ToDouble(NetValue);
                // The foreign-currency net total is set to the same sum as the local net total.
                MMHeadDTOChild.MMHeadTotalNetValueFC = Convert.ToDouble(NetValue);
                return MMHeadDTOChild;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The method's own reading session is closed, so that each save forming a variance
                // gives its connection back.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.CloseConnection();
                }
                // References are dropped after the session is closed, which happens whether the
                // method returned or threw.
                GenericNhibernateLazyLoadingFrameDAL = null;
                IMMHeadLib = null;
                CommonFunctionFrameDAL = null;
            }
        }

      
        #region Reports

        #region Form Register Report
        /// <summary>
        /// GetFormRegisterReport
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetFormRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            TalraVia.CustomCode.MMHead.IMMHeadDAL MMHeadDAL = new MMHeadDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Holds either the JSON of the report rows or the record count as text, depending
                // on Count.
                string FormList = "";
                if (Count == false)
                {
                    // With Count false the DAL call goes without the flag, so its default applies,
                    // and the rows for the requested page are serialized to JSON.
                    List<FormRegisterReportDTO> ListFormRegister = MMHeadDAL.GetFormRegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    FormList = CommonFunctionFrameDAL.SerializeJson(ListFormRegister);
                }
                else
                {
                    // With Count true the DAL is asked for a count and the caller gets the first
                    // row's NumberOfRecords as a string, so that call is expected to return at
                    // least one row.
                    List<FormRegisterReportDTO> ListFormRegister = MMHeadDAL.GetFormRegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    FormList = ListFormRegister[0].NumberOfRecords.ToString();
                }
                return FormList;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Only the local references are cleared here; nothing is closed by this method
                // itself.
                MMHeadDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion Form Register Report
        /// <summary>
        /// GenerateInvoice
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public bool GenerateInvoice(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // GenerateInvoiceAsync does the work off the caller's thread, and its result goes
                // to getresultGenerateInvoice_Completed rather than back to this method.
                AsyncFunc<BillPassingAsyncDTO, bool> function = new AsyncFunc<BillPassingAsyncDTO, bool>(GenerateInvoiceAsync);
                // The handler is attached before InvokeAsync is called, so a run that finishes
                // quickly still raises it.
                function.Completed += getresultGenerateInvoice_Completed;
                LoggingDTO.Write("Calling MMHead Save Event Asynchronously", FrameworkEnumDTO.LogLevel.TimeWatch, null);
                // Criteria and login travel together in one BillPassingAsyncDTO, since the async
                // function takes a single argument.
                BillPassingAsyncDTO BillPassingAsyncDTO = new BillPassingAsyncDTO();
                BillPassingAsyncDTO.CriteriaDTO = CriteriaDTO;
                BillPassingAsyncDTO.LoginDTO = LoginDTO;
                function.InvokeAsync(BillPassingAsyncDTO);
                LoggingDTO.Write("Called MMhead Save Asynchronously", FrameworkEnumDTO.LogLevel.TimeWatch, null);
                // True only means the background call was started; the outcome of invoice
                // generation is not known here.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
        #endregion Reports
    }
}
