#region NameSpaces

using System;
using AsyncFunc;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.MMHead;
using Evrenia.AdminBLL;
using Evrenia.MMBLL.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using TalraVia.CustomCode.MMHead;


#endregion

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    {

        #region Multi MMhead Posting and Generate Proforma Invoice

        //** Async Call Back Function after Method Completed

        private void getresultGenerateProformaInvoice_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO objLoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    objLoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.ERROR, null);
                }
                else if (e.Cancelled)
                {
                    objLoggingDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.INFO, null);
                }
                else
                {
                    objLoggingDTO.Write("Multi MMhead  Finsihed>>", FrameworkEnumDTO.LogLevel.INFO, null);
                }
            }
            catch (Exception ex)
            {
                // A failure while logging is written at INFO level and then rethrown from the
                // completion callback.
                objLoggingDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.INFO, null);

                throw ex;
            }
            finally
            {
                objLoggingDTO = null;
            }
        }

        //** This Method is Asynchornous Method Function for Call Save Method

        private bool MMHeadAsyncSaveForGenerateProformaInvoice(List<MMHeadDTO> MMHeadDTOs, LoginDTO LoginDTO)
        {
            LoggingDTO objLoggingDTO = new LoggingDTO();
            try
            {
                MMHeadAsyncDTO objMMHeadAsyncDTO = new MMHeadAsyncDTO();
                objMMHeadAsyncDTO.MMHeadDTOs = MMHeadDTOs;
                objMMHeadAsyncDTO.LoginDTO = LoginDTO;


                //** Created a Async Method with call back function

                AsyncFunc<MMHeadAsyncDTO, bool> MMheadAsync = new AsyncFunc<MMHeadAsyncDTO, bool>(MMheadAsynchProcessForGenerateProformaInvoice);
                // The handler is attached before InvokeAsync so a job that finishes quickly still
                // has its outcome logged.
                MMheadAsync.Completed += getresultMMheadAsyncSaveForGenerateProformaInvoice_Completed;

                objLoggingDTO.Write("Calling List MMHead Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.INFO, null);
                MMheadAsync.InvokeAsync(objMMHeadAsyncDTO);
                // True means the batch was handed to the background job, not that any record was
                // saved.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objLoggingDTO = null;
            }
        }

        //This Method Only Implement Save Method if more Mmhead for Invoke Asynchronously

        private bool MMheadAsynchProcessForGenerateProformaInvoice(MMHeadAsyncDTO MMHeadAsyncDTO)
        {
            try
            {
                // Records are saved one by one in list order; an exception stops the loop, so
                // records before it stay saved and later ones are skipped, and the error surfaces
                // in the Completed handler.
                for (int i = 0; i < MMHeadAsyncDTO.MMHeadDTOs.Count; i++)
                {
                    // Each record goes through the same Save used elsewhere, with a null third
                    // argument, false, -1 and 0 fixed for every record in the batch.
                    Save(MMHeadAsyncDTO.MMHeadDTOs[i], MMHeadAsyncDTO.LoginDTO, null, false, -1, 0);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // ** Async Call Back Function after Method Completed

        private void getresultMMheadAsyncSaveForGenerateProformaInvoice_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO objLoggingDTO = new LoggingDTO();
            try
            {
                // Error is checked before Cancelled, so a job that both failed and was cancelled
                // is logged as an error.
                if (e.Error != null)
                {
                    objLoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.ERROR, null);
                }
                else if (e.Cancelled)
                {
                    objLoggingDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.INFO, null);
                }
                else
                {
                    objLoggingDTO.Write("List MMHead Post Finsihed>>", FrameworkEnumDTO.LogLevel.INFO, null);
                }
            }
            catch (Exception ex)
            {
                objLoggingDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.INFO, null);

                throw ex;
            }
            finally
            {
                objLoggingDTO = null;
            }
        }
        /// <summary>
        /// Builds a plain-text body and passes it to the framework mail sender; the Subject text
        /// doubles as the process name inside the body.
        /// </summary>
        private void GenerateMail(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error = null)
        {
            ICommonFunctionFrameDAL objCF = new CommonFunctionFrameDAL();
            try
            {
                string Body = "";
                if (Error == null)
                {
                    // With Subject "Invoice Posting" the body reads "Hi", a line break, then
                    // "Invoice Posting Completed Sucessfully".
                    Body = "Hi" + "\r\n" + Subject + " Completed Sucessfully";
                }
                else
                {
                    Body = "Hi" + "\r\n" + Subject + " error occured" + "\r\n\r\nError Message: " + Error.Message + "\r\n\r\n";
                    // Only the first inner exception is appended, in its full ToString form, which
                    // includes its stack trace.
                    if (Error.InnerException != null)
                    {
                        Body = Body + "Inner Exception: " + Convert.ToString(Error.InnerException) + "\r\n\r\n\r\n";
                    }
                }

                // The null and two empty strings are passed as-is for every mail built here.
                objCF.GenerateMail(LoginDTO, Subject, EventTypeId, null, Body, "", "");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objCF = null;
            }
        }

        #endregion

        /// <summary>
        /// Saves one document. It is checked against its transaction type and class first; a
        /// failed check comes back as a SuccessDTO whose ValidationBody carries the message and the
        /// "@#$" marker, which callers turn into an error. A new document (MMHeadId 0) gets its
        /// number from the transaction type's numbering and ids for the header and every child row;
        /// an existing one keeps its number and ids and only new child rows get ids. The DTO is
        /// updated in place. With GenericDal the save joins the caller's session and the caller
        /// commits; the numbers are then drawn in that session, so the NumberOfVno documents of a
        /// batch (this one at HeadCount) get consecutive numbers. Without it the save commits.
        /// </summary>
        public string Save(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null, bool MultiVnoRequired = false, int NumberOfVno = -1, int HeadCount = 0)
        {
            IGenericLazyLoadingFrameDAL GenericLazyDAL = GenericDal;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            MMHeadBLL MMHeadBLL = new MMHeadBLL();
            IVnoGenerationDLL VnoGeneration = new VnoGenerationDLL();
            Evrenia.MMBLL.Stock.IStockLib StockLib = new Evrenia.MMBLL.Stock.StockLib();
            Evrenia.MMBLL.Stock.IStockLedgerBLL StockLedgerBLL = new Evrenia.MMBLL.Stock.StockLedgerBLL();
            MMHeadLib MMHeadLib = new MMHeadLib();
            Evrenia.MMBLL.Allocation.IMAllocationLibBLL MAllocationLibBLL = new Evrenia.MMBLL.Allocation.MAllocationLibBLL();
            Evrenia.MMBLL.Allocation.IAllocationLib AllocationLib = new Evrenia.MMBLL.Allocation.AllocationLib();
            Evrenia.AccountsBLL.Voucher.IVoucherBLL VoucherBLL = new Evrenia.AccountsBLL.Voucher.VoucherBLL();
            Evrenia.MMBLL.Stock.IStockValuation StockValuation = new Evrenia.MMBLL.Stock.StockValuation();
            try
            {
                if (GenericLazyDAL == null)
                {
                    GenericLazyDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                }
                IList<Evrenia.AdminDAL.Poco.BIZTransactionType> BIZTypes = GenericLazyDAL.GetCondition<Evrenia.AdminDAL.Poco.BIZTransactionType>("Id", MMHeadDTO.BizTransactionTypeId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equals, LoginDTO);
                int ClassId = BIZTypes.Count > 0 ? BIZTypes[0].BIZTransactionTypeClassId : -1;
                IList<Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass> BIZClasses = GenericLazyDAL.GetCondition<Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>("Id", ClassId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equals, LoginDTO);
                if (BIZTypes.Count != 0)
                {
                    // Lines without schedules get one where the type asks for delivery schedules
                    // (dated back by the item's lead time) or tracks deliveries; the validation
                    // below asks every line for its schedules.
                    MMHeadDTO = MMHeadLib.FormingScheduleArray(MMHeadDTO, BIZTypes[0].IsDeliverySchedule, LoginDTO, GenericLazyDAL);
                    MMHeadDTO = MMHeadBLL.FormingScheduleArray(MMHeadDTO, BIZTypes[0].IsDeliveryTracking);
                }
                try
                {
                    MMHeadBLL.ValidationCheck(MMHeadDTO, BIZTypes, BIZClasses, GenericLazyDAL, LoginDTO);
                }
                catch (ValidationFaliedException Ex)
                {
                    if (GenericDal == null)
                    {
                        GenericLazyDAL.Rollback();
                    }
                    SuccessDTO ValidationDTO = new SuccessDTO();
                    ValidationDTO.ValidationBody = Ex.Message + "@#$";
                    return CommonFunctionFrameDAL.SerializeJson(ValidationDTO);
                }

                // The type's checking settings (credit limit, party reference, schedule date,
                // previous stage quantity) refuse the document with an exception.
                MMHeadBLL.CheckingSettingMM(MMHeadDTO, BIZTypes, LoginDTO, GenericLazyDAL);
                MMHeadDTO = MMHeadBLL.SpecialCaseCheck(MMHeadDTO, BIZClasses[0]);
                // A vehicle number typed without a vehicle chosen takes the vehicle of that number,
                // or is saved as a new vehicle where none has it.
                if ((MMHeadDTO.VehicleId == 0 || MMHeadDTO.VehicleId == -1) && !string.IsNullOrEmpty(MMHeadDTO.VehicleNumber))
                {
                    MMHeadDTO.VehicleId = GenericLazyDAL.FindSingleFieldValueFromSqlQuery(new MMHeadDAL().GetVehicleIdForMMSave(MMHeadDTO.VehicleNumber), LoginDTO);
                    if (MMHeadDTO.VehicleId == 0)
                    {
                        MMHeadDTO.VehicleId = MMHeadLib.VehicleFormAndSave(MMHeadDTO.VehicleNumber, LoginDTO, GenericLazyDAL);
                    }
                }
                // Lines of a size get the SKU of their item, size and dimensions.
                if (MMHeadDTO.MMDetailArray.Any(o => o.SizeSetDetailId != -1))
                {
                    MMHeadDTO = MMHeadLib.MMSKUGeneration(MMHeadDTO, LoginDTO, GenericLazyDAL);
                }

                bool IsNew = MMHeadDTO.MMHeadId == 0;
                // A new document is new with all its rows: ids its rows carry (a document formed
                // from another, as the variance, carries its source's) are drawn anew.
                if (IsNew)
                {
                    MMHeadDTO.MMChargesArray.Concat(MMHeadDTO.MMDetailArray.SelectMany(o => o.MMChargesArray)).ToList().ForEach(o => o.MMChargesId = 0);
                    MMHeadDTO.MMAddonArray.Concat(MMHeadDTO.MMDetailArray.SelectMany(o => o.MMAddonArray)).ToList().ForEach(o => o.MMAddonId = 0);
                    MMHeadDTO.MMDetailArray.SelectMany(o => o.MMDetailProcessArray).ToList().ForEach(o => o.MMDetailProcessId = 0);
                    MMHeadDTO.MMDetailArray.SelectMany(o => o.MMScheduleArray).ToList().ForEach(o => o.MMScheduleId = 0);
                    MMHeadDTO.MMDetailArray.ToList().ForEach(o => o.MMDetailId = 0);
                }
                // One id for the header (when new) and one for every child row without one.
                int IdCount = IsNew ? 1 : 0;
                IdCount += MMHeadDTO.MMChargesArray.Count(o => o.MMChargesId == 0) + MMHeadDTO.MMAddonArray.Count(o => o.MMAddonId == 0);
                foreach (MMDetailDTO Detail in MMHeadDTO.MMDetailArray)
                {
                    IdCount += (Detail.MMDetailId == 0 ? 1 : 0) + Detail.MMDetailProcessArray.Count(o => o.MMDetailProcessId == 0)
                        + Detail.MMChargesArray.Count(o => o.MMChargesId == 0) + Detail.MMAddonArray.Count(o => o.MMAddonId == 0)
                        + Detail.MMScheduleArray.Count(o => o.MMScheduleId == 0);
                }
                int NextId = 0;
                if (IdCount > 0)
                {
                    AutoNumberDTO AutoNumberDTO = GenericLazyDAL.GetNumber(IdCount, "MMHEAD", LoginDTO);
                    NextId = AutoNumberDTO.StartNumber;
                }
                if (IsNew)
                {
                    MMHeadDTO.MMHeadId = NextId++;
                    MMHeadDTO.MMHeadNumber = VnoGeneration.GetNextVno(MMHeadDTO.BizTransactionTypeId, MMHeadDTO.MMHeadDate, LoginDTO, GenericLazyDAL);
                }
                // A type of allocation nature 0 makes the document an allocation of its own (as
                // NCR and indent do): a new document, or one without, gets a new one, a saved one
                // rewrites its own. With line-wise tracking each line gets its own, named by its
                // item and serial number.
                if (BIZTypes[0].IsAllocation == 0 && BIZTypes[0].AllocationNature == 0)
                {
                    if (IsNew || MMHeadDTO.AllocationId == -1)
                    {
                        MMHeadDTO.AllocationId = 0;
                    }
                    if (MMHeadDTO.LinewiseTracking == 0 && MMHeadDTO.AllocationId == 0)
                    {
                        foreach (MMDetailDTO Detail in MMHeadDTO.MMDetailArray)
                        {
                            Detail.MMDetailId = Detail.MMDetailId == 0 ? NextId++ : Detail.MMDetailId;
                            Detail.AllocationId = MAllocationLibBLL.MAllocationSaveDTOTailNew(MMHeadDTO, Detail.ItemCode, Detail.MMDetailSlNo, Detail.MMDetailId, BIZTypes[0], Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMDetail, LoginDTO, GenericLazyDAL);
                        }
                        MMHeadDTO.AllocationId = -1;
                    }
                    else
                    {
                        MMHeadDTO.AllocationId = MAllocationLibBLL.MAllocationSaveDTONew(MMHeadDTO, BIZTypes[0], Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMHead, LoginDTO, GenericLazyDAL);
                    }
                }

                TalraVia.Poco.MMHead HeadPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMHead>(MMHeadDTO);
                HeadPoco = GenericLazyDAL.StandardFieldAssiging<TalraVia.Poco.MMHead>("MMHEAD", HeadPoco, LoginDTO, IsNew);
                HeadPoco.MMChargesArray = new List<TalraVia.Poco.MMCharges>();
                HeadPoco.MMAddonArray = new List<TalraVia.Poco.MMAddon>();
                HeadPoco.MMDetailArray = new List<TalraVia.Poco.MMDetail>();
                foreach (MMChargesDTO Charge in MMHeadDTO.MMChargesArray)
                {
                    Charge.MMChargesId = Charge.MMChargesId == 0 ? NextId++ : Charge.MMChargesId;
                    Charge.DocumentId = MMHeadDTO.MMHeadId;
                    TalraVia.Poco.MMCharges HeadChargePoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMCharges>(Charge);
                    HeadChargePoco.Document = HeadPoco;
                    HeadPoco.MMChargesArray.Add(HeadChargePoco);
                }
                foreach (MMAddonDTO Addon in MMHeadDTO.MMAddonArray)
                {
                    Addon.MMAddonId = Addon.MMAddonId == 0 ? NextId++ : Addon.MMAddonId;
                    Addon.DocumentId = MMHeadDTO.MMHeadId;
                    TalraVia.Poco.MMAddon HeadAddonPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMAddon>(Addon);
                    HeadAddonPoco.Document = HeadPoco;
                    HeadPoco.MMAddonArray.Add(HeadAddonPoco);
                }
                foreach (MMDetailDTO Detail in MMHeadDTO.MMDetailArray)
                {
                    Detail.MMDetailId = Detail.MMDetailId == 0 ? NextId++ : Detail.MMDetailId;
                    Detail.DocumentId = MMHeadDTO.MMHeadId;
                    TalraVia.Poco.MMDetail DetailPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMDetail>(Detail);
                    DetailPoco.Document = HeadPoco;
                    DetailPoco.MMDetailProcessArray = new List<TalraVia.Poco.MMDetailProcess>();
                    DetailPoco.MMChargesArray = new List<TalraVia.Poco.MMCharges>();
                    DetailPoco.MMAddonArray = new List<TalraVia.Poco.MMAddon>();
                    DetailPoco.MMScheduleArray = new List<TalraVia.Poco.MMSchedule>();
                    foreach (MMDetailProcessDTO Process in Detail.MMDetailProcessArray)
                    {
                        Process.MMDetailProcessId = Process.MMDetailProcessId == 0 ? NextId++ : Process.MMDetailProcessId;
                        Process.DocumentDetailId = Detail.MMDetailId;
                        TalraVia.Poco.MMDetailProcess ProcessPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMDetailProcess>(Process);
                        ProcessPoco.DocumentDetail = DetailPoco;
                        DetailPoco.MMDetailProcessArray.Add(ProcessPoco);
                    }
                    foreach (MMChargesDTO Charge in Detail.MMChargesArray)
                    {
                        Charge.MMChargesId = Charge.MMChargesId == 0 ? NextId++ : Charge.MMChargesId;
                        Charge.DocumentId = MMHeadDTO.MMHeadId;
                        Charge.DocumentDetailId = Detail.MMDetailId;
                        TalraVia.Poco.MMCharges ChargePoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMCharges>(Charge);
                        ChargePoco.Document = HeadPoco;
                        ChargePoco.DocumentDetail = DetailPoco;
                        DetailPoco.MMChargesArray.Add(ChargePoco);
                    }
                    foreach (MMAddonDTO Addon in Detail.MMAddonArray)
                    {
                        Addon.MMAddonId = Addon.MMAddonId == 0 ? NextId++ : Addon.MMAddonId;
                        Addon.DocumentId = MMHeadDTO.MMHeadId;
                        Addon.DocumentDetailId = Detail.MMDetailId;
                        TalraVia.Poco.MMAddon AddonPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMAddon>(Addon);
                        AddonPoco.Document = HeadPoco;
                        AddonPoco.DocumentDetail = DetailPoco;
                        DetailPoco.MMAddonArray.Add(AddonPoco);
                    }
                    foreach (MMScheduleDTO Schedule in Detail.MMScheduleArray)
                    {
                        Schedule.MMScheduleId = Schedule.MMScheduleId == 0 ? NextId++ : Schedule.MMScheduleId;
                        Schedule.DocumentId = MMHeadDTO.MMHeadId;
                        Schedule.DocumentDetailId = Detail.MMDetailId;
                        TalraVia.Poco.MMSchedule SchedulePoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMSchedule>(Schedule);
                        SchedulePoco.Document = HeadPoco;
                        SchedulePoco.DocumentDetail = DetailPoco;
                        DetailPoco.MMScheduleArray.Add(SchedulePoco);
                    }
                    HeadPoco.MMDetailArray.Add(DetailPoco);
                }
                HeadPoco = MMHeadBLL.SpecialCaseCheck(HeadPoco, BIZClasses[0]);

                if (IsNew)
                {
                    GenericLazyDAL.Save<TalraVia.Poco.MMHead>(HeadPoco, LoginDTO);
                }
                else
                {
                    GenericLazyDAL.SaveOrUpdate<TalraVia.Poco.MMHead>(HeadPoco, LoginDTO);
                }
                // The document's allocation rows (a status row each way for every line, and a
                // consuming row for a line taken from another document) where the type keeps
                // allocations and posts them now, not by pending posting (as NCR does); a saved
                // document's are replaced.
                if (BIZTypes[0].IsAllocation == 0 && (BIZTypes[0].PendingPosting == Evrenia.FrameworkDAL.Constant.SPConstant.PendingPostingTypes.Default || BIZTypes[0].IsPendingPost == Evrenia.FrameworkDAL.Constant.MMSetConstant.YesOrNO.No))
                {
                    AllocationLib.AllocationSave(MMHeadDTO, HeadPoco, IsNew ? 0 : 1, Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMHead, LoginDTO, GenericLazyDAL);
                }
                // The stock ledger and position are posted from the saved document where its type
                // and class post stock; StockNewSave gives no rows for the others.
                List<TalraVia.DTO.Stock.StockLedgerDTO> StockLedgerDTOs = StockLib.StockNewSave(MMHeadDTO, HeadPoco, IsNew ? 0 : 1, Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMHead, LoginDTO, GenericLazyDAL);
                StockLedgerDTOs = MMHeadBLL.SpecialCaseCheckForStockLedger(StockLedgerDTOs, BIZClasses[0]);
                if (StockLedgerDTOs.Count != 0)
                {
                    StockLedgerBLL.StockLedgerSave(MMHeadDTO.BizTransactionTypeId, StockLedgerDTOs, LoginDTO, GenericLazyDAL, !IsNew);
                }
                // The postings of the saved document, in the same session: its voucher where the
                // document posts accounts (IsAccountPosting 0, "YES"), formed here unless the caller
                // formed it, under the document's number so that an edit finds and replaces it; the
                // advance voucher of its payment instruments; the deferral plans of its lines; its
                // assets where the type posts assets; its rates as the party's item prices unless
                // UpdateItemParty is "no update"; its stock valuation where the document asks for it
                // (StockValuation 0) and the class affects stock value.
                if (MMHeadDTO.IsAccountPosting == 0)
                {
                    if (MMHeadDTO.VoucherDTO == null)
                    {
                        MMHeadDTO = MMHeadLib.VoucherFormingFromMMHead(MMHeadDTO, MMHeadDTO.MMHeadNumber, BIZTypes[0], LoginDTO, GenericLazyDAL);
                    }
                    if (string.IsNullOrEmpty(MMHeadDTO.VoucherDTO.VoucherVoucherNumber))
                    {
                        MMHeadDTO.VoucherDTO.VoucherVoucherNumber = MMHeadDTO.MMHeadNumber;
                    }
                    MMHeadDTO.VoucherDTO = MMHeadLib.FormDimesionForVoucher(MMHeadDTO, MMHeadDTO.StoreId, MMHeadDTO.VoucherDTO, GenericLazyDAL, LoginDTO);
                    SuccessDTO VoucherSaved = VoucherBLL.SaveVoucher(MMHeadDTO.VoucherDTO, LoginDTO, GenericLazyDAL);
                    if (VoucherSaved.Id == -1)
                    {
                        throw new MethodNotAllowedException(VoucherSaved.ValidationBody);
                    }
                    MMHeadDTO.VoucherId = VoucherSaved.Id;
                    HeadPoco.Voucher = GenericLazyDAL.Get<Evrenia.AccountsDAL.Poco.Voucher>(MMHeadDTO.VoucherId, LoginDTO);
                }
                if (MMHeadDTO.InstrumentHeaderTemp.Count != 0)
                {
                    MMHeadDTO = MMHeadLib.VoucherForAdvancedAccountPosting(MMHeadDTO, BIZTypes[0], LoginDTO, GenericLazyDAL);
                    HeadPoco.Voucher = GenericLazyDAL.Get<Evrenia.AccountsDAL.Poco.Voucher>(MMHeadDTO.VoucherId, LoginDTO);
                    HeadPoco.AdvanceAccount = GenericLazyDAL.Get<Evrenia.AccountsDAL.Poco.Account>(MMHeadDTO.AdvanceAccountId, LoginDTO);
                    HeadPoco.AdvanceAmount = MMHeadDTO.MMHeadAdvanceAmount;
                    HeadPoco.AdvanceDocument = GenericLazyDAL.Get<TalraVia.Poco.MMHead>(MMHeadDTO.AdvanceDocumentId, LoginDTO);
                }
                MMHeadLib.PreVoucherPostingFromMMHead(MMHeadDTO, BIZTypes[0], IsNew ? 0 : 1, LoginDTO, GenericLazyDAL);
                if (BIZTypes[0].AssetPostType != 0)
                {
                    MMHeadLib.FAMPosting(MMHeadDTO, MMHeadDTO.MMHeadNumber, BIZTypes, LoginDTO, GenericLazyDAL);
                }
                if (MMHeadDTO.UpdateItemParty != (int)ItemPartyStatus.NOUPDATENEEDED)
                {
                    MMHeadBLL.ItemPartyPosting(MMHeadDTO, IsNew ? 0 : 1, LoginDTO, GenericLazyDAL);
                }
                if (MMHeadDTO.StockValuation == 0 && (BIZClasses[0].StockValueAffecting == 0 || BIZClasses[0].StockValueAffecting == 1))
                {
                    StockValuation.StkValuationDuringTransactionSynchronous(MMHeadDTO, LoginDTO, GenericLazyDAL);
                }
                // Where the document asks for variance tracking (0 is "yes") and is not itself a
                // variance, its variance document is formed from its lines taken from an earlier one
                // by the kinds its type tracks (quality, quantity, rate) and, with lines, saved here
                // as a new document of the unit's variance type: it posts accounts as that type
                // says, not the source's voucher, advance or item prices.
                if (MMHeadDTO.VarianceTrackingRequired == 0 && ClassId != -1399999951)
                {
                    MMHeadDTO Variance = MMHeadBLL.FormingAutoMMHeadVariance(MMHeadDTO, BIZTypes, BIZClasses, LoginDTO);
                    if (Variance.MMDetailArray.Count != 0)
                    {
                        Variance.IsAccountPosting = GenericLazyDAL.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(Variance.BizTransactionTypeId, LoginDTO).AccountPostType;
                        Variance.VoucherDTO = null;
                        Variance.VoucherId = -1;
                        Variance.InstrumentHeaderTemp.Clear();
                        Variance.UpdateItemParty = (byte)ItemPartyStatus.NOUPDATENEEDED;
                        string VarianceSaved = Save(Variance, LoginDTO, GenericLazyDAL);
                        if (VarianceSaved.Contains("@#$"))
                        {
                            throw new MethodNotAllowedException(CommonFunctionFrameDAL.JsonDeserializerString<SuccessDTO>(VarianceSaved).ValidationBody);
                        }
                    }
                }
                if (GenericDal == null)
                {
                    GenericLazyDAL.Commit();
                }
                return "Record saved with :" + MMHeadDTO.MMHeadNumber;
            }
            catch (Exception)
            {
                if (GenericDal == null && GenericLazyDAL != null)
                {
                    GenericLazyDAL.Rollback();
                }
                throw;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                MMHeadBLL = null;
                VnoGeneration = null;
                StockLib = null;
                StockLedgerBLL = null;
                MMHeadLib = null;
                MAllocationLibBLL = null;
                AllocationLib = null;
                VoucherBLL = null;
                StockValuation = null;
            }
        }

        /// <summary>
        /// Starts GenerateProformaInvoiceAsync in the background with the criteria and login and
        /// returns true once it is queued; the outcome is logged by the Completed handler.
        /// </summary>
        public bool GenerateProformaInvoice(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO objLoggingDTO = new LoggingDTO();
            try
            {
                AsyncFunc<BillPassingAsyncDTO, bool> ProformaInvoiceAsync = new AsyncFunc<BillPassingAsyncDTO, bool>(GenerateProformaInvoiceAsync);
                ProformaInvoiceAsync.Completed += getresultGenerateProformaInvoice_Completed;
                objLoggingDTO.Write("Calling Multi MMHead Save Event Asynchronously", FrameworkEnumDTO.LogLevel.INFO, null);
                BillPassingAsyncDTO objBillPassingAsyncDTO = new BillPassingAsyncDTO();
                objBillPassingAsyncDTO.CriteriaDTO = CriteriaDTO;
                objBillPassingAsyncDTO.LoginDTO = LoginDTO;
                ProformaInvoiceAsync.InvokeAsync(objBillPassingAsyncDTO);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                objLoggingDTO = null;
            }
        }

        public bool GenerateSalesInvoiceTimeSheet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            LoggingDTO objLoggingDTO = new LoggingDTO();
            try
            {
                // The caller returns true as soon as the work is queued; failures in
                // GenerateSalesInvoiceTimeSheetAsync reach only the Completed handler, not this
                // caller.
                AsyncFunc<BillPassingAsyncDTO, bool> SalesInvoiceTimeSheetAsync = new AsyncFunc<BillPassingAsyncDTO, bool>(GenerateSalesInvoiceTimeSheetAsync);
                SalesInvoiceTimeSheetAsync.Completed += getresultMMheadAsyncSaveForGenerateSalesInvoiceTimeSheet_Completed;
                objLoggingDTO.Write("Calling MMHead Save Event Asynchronously", FrameworkEnumDTO.LogLevel.INFO, null);
                // The criteria and login are packed into one object because AsyncFunc takes a
                // single argument.
                BillPassingAsyncDTO objBillPassingAsyncDTO = new BillPassingAsyncDTO();
                objBillPassingAsyncDTO.CriteriaDTO = CriteriaDTO;
                objBillPassingAsyncDTO.LoginDTO = LoginDTO;
                SalesInvoiceTimeSheetAsync.InvokeAsync(objBillPassingAsyncDTO);

                // This entry means the job was started, not that it finished; the completion is
                // logged by the Completed handler.
                objLoggingDTO.Write("Called MMhead Save Asynchronously", FrameworkEnumDTO.LogLevel.INFO, null);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objLoggingDTO = null;
            }
        }
    }
}
