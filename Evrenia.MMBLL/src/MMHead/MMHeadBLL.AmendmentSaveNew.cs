/*
 * Saves an amendment of an MMHead document as a new record. It reads the current head by its id to
 * raise the amendment serial, then takes a new head id from a first session and commits that
 * session. A second session reserves one block of ids for the head's charges and addons, each
 * detail line, and each line's process, addon, charge and schedule children. The DTO tree is
 * copied into POCOs with those ids and parent links and saved as one graph; allocation rows,
 * item-party posting and the previous head's status are then written through that same session
 * before one commit. Any exception rolls back whichever sessions were created and is rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.GenericBusinessLayer;
using TalraVia.DTO.MMHead;
using TalraVia.CustomCode.MMHead;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.DTO.Allocation;
using Evrenia.MMBLL.Allocation;
using TalraVia.CustomCode.Allocation;

using MMDetailDTO = TalraVia.DTO.MMHead.MMDetailDTO;
using MMAddonDTO = TalraVia.DTO.MMHead.MMAddonDTO;
using MMChargesDTO = TalraVia.DTO.MMHead.MMChargesDTO;
using MMDetailProcessDTO = TalraVia.DTO.MMHead.MMDetailProcessDTO;
using MMScheduleDTO = TalraVia.DTO.MMHead.MMScheduleDTO;
namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {
        /// <summary>
        /// Returns the id of the new head. The caller's MMHeadDTO is changed in place: its
        /// amendment number, child ids, document links, dates, store and sample counts are
        /// overwritten while the POCOs are built. MMHeadDTO.MMHeadId must name an existing head,
        /// and every child array on the head and on each detail must be non-null, since their Count
        /// is read without checks.
        /// </summary>
        public int AmendmentSaveNew(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IGenericBusinessBLL GenericBusinessBLL = new GenericBusinessBLL();
            AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL1 = null;

            IAllocationDAL AllocationDAL = new AllocationDAL();

            try
            {
                // Id of the previous document, used at the end to change that head's STATUS once
                // the new document is saved.
                int OldHeadId = MMHeadDTO.MMHeadId;
              
                // The first session only reserves the head number and commits it, separately from
                // the session that saves the document.
                GenericLazyLoadingFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                int ParentRecordCount = 0;


                TalraVia.DTO.MMHead.MMHeadDTO OldDocDTO = new TalraVia.DTO.MMHead.MMHeadDTO();
                // Fetches the current head as a JSON string keyed by its id. It is deserialized
                // and converted to a POCO only to read its AmendmentSlNo.
                String OldDocDTOCriteria = GenericBusinessBLL.GetGenericId("MMHEAD",

                    MMHeadDTO.MMHeadId, LoginDTO, null);


                OldDocDTO = CommonFunctionFrameDAL.JsonDeserializerString<MMHeadDTO>(OldDocDTOCriteria);

                TalraVia.Poco.MMHead OldDocumentPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMHead>(OldDocDTO);


                // Example: a stored AmendmentSlNo of 2 gives 3 on the new document.
                // Convert.ToInt16 throws OverflowException above 32767, which ends in the catch
                // block.
                MMHeadDTO.MMHeadAmendmentSlNo = Convert.ToInt16(OldDocumentPoco.AmendmentSlNo + 1);

                // Reserves one number for the new head; its StartNumber becomes the new document
                // id two steps below.
                AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(1, "MMHEAD", LoginDTO);

                TalraVia.Poco.MMHead POCODto = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMHead>(MMHeadDTO);

                POCODto.Id = AutoNumberDTO.StartNumber;
                // Fills the standard fields for the MMHEAD entity on the new head POCO after its
                // id is set and before any children are attached.
                POCODto = GenericLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.MMHead>("MMHEAD", POCODto, LoginDTO, true);

                EventLogDTO eventLogPoco = FillFrameDLLEventLogDTO.FillEventLog("Save Amendment MMHead", "", -1,
                 LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1799999279, -1,
                -1, POCODto.Id, -1, LoginDTO.WorkOUId, LoginDTO);


                // Commits the first session before the second one starts, independently of whether
                // the later save succeeds.
                GenericLazyLoadingFrameDAL.Commit();


                // No . Of Records Transaction.
                GenericLazyLoadingFrameDAL1 = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Counts one slot for the head in the block reserved below, although the head id
                // came from the earlier reservation.
                ParentRecordCount = 1; // Hardcoded for AutoNumber

                // Fresh lists, filled only by the loops below from the DTO arrays with newly
                // assigned ids.
                POCODto.MMDetailArray = new List<TalraVia.Poco.MMDetail>();
                POCODto.MMChargesArray = new List<TalraVia.Poco.MMCharges>();
                POCODto.MMAddonArray = new List<TalraVia.Poco.MMAddon>();

                /* For Currency Conversion */
                if (POCODto.CurrencyConversion != 0)
                {
                    // Foreign-currency figures are the local values divided by the rate. For
                    // example, TotalNetValue 500 with CurrencyConversion 50 gives TotalNetValueFC
                    // 10. With a rate of 0 the division is skipped and the FC fields keep what the
                    // conversion copied.
                    POCODto.TotalItemAmountPlusFC = POCODto.TotalItemAmountPlus / POCODto.CurrencyConversion;
                    POCODto.TotalItemAmountMinusFC = POCODto.TotalItemAmountMinus / POCODto.CurrencyConversion;
                    POCODto.TotalOtherAmountPlusFC = POCODto.TotalOtherAmountPlus / POCODto.CurrencyConversion;
                    POCODto.TotalOtherAmountMinusFC = POCODto.TotalOtherAmountMinus / POCODto.CurrencyConversion;
                    POCODto.TotalItemBasicValueFC = POCODto.TotalItemBasicValue / POCODto.CurrencyConversion;
                    POCODto.TotalNetValueFC = POCODto.TotalNetValue / POCODto.CurrencyConversion;
                    POCODto.ValueFC = POCODto.Value / POCODto.CurrencyConversion;
                    POCODto.TotalItemGrossValueFC = POCODto.TotalItemGrossValue / POCODto.CurrencyConversion;

                    // The source value here is RealisationValue, stored into
                    // DocumentRealisationValueFC.
                    POCODto.DocumentRealisationValueFC = POCODto.RealisationValue / POCODto.CurrencyConversion;
                }

                // Size of the id block: 1, plus head charges and head addons, plus, for each
                // detail, 1 and its process, charge, addon and schedule counts. Example: 1 head
                // charge and one detail with 2 processes gives 1 + 1 + 1 + 2 = 5.
                ParentRecordCount = ParentRecordCount
                    + MMHeadDTO.MMChargesArray.Count
                    + MMHeadDTO.MMAddonArray.Count;


                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    ParentRecordCount = ParentRecordCount + 1;
                    for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMDetailProcessArray.Count; j++)
                    {
                        ParentRecordCount = ParentRecordCount + 1;
                    }
                    for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMChargesArray.Count; j++)
                    {
                        ParentRecordCount = ParentRecordCount + 1;
                    }
                    for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMAddonArray.Count; j++)
                    {
                        ParentRecordCount = ParentRecordCount + 1;
                    }
                    for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMScheduleArray.Count; j++)
                    {
                        ParentRecordCount = ParentRecordCount + 1;
                    }
                }

                AutoNumberDTO = new AutoNumberDTO();

                // The second session reserves the whole block at once. Every child and detail id
                // below is AutoNumberDTO.StartNumber plus an offset starting at 1.
                AutoNumberDTO = GenericLazyLoadingFrameDAL1.GetNumber(ParentRecordCount, "MMHEAD", LoginDTO);

                // StartNumber is the running offset of ids already handed out from the block.
                // CountNumber holds how many ids the last loop used and is added to StartNumber
                // after each loop.
                int StartNumber = 0;
                int CountNumber = 0;


                for (int i = 0; i < MMHeadDTO.MMChargesArray.Count; i++)
                {
                    MMHeadDTO.MMChargesArray[i].DocumentId = POCODto.Id;

                    // Head-level charges get DocumentDetailId -1 unless they carry -2, which is
                    // kept as is.
                    if (MMHeadDTO.MMChargesArray[i].DocumentDetailId != -2)
                        MMHeadDTO.MMChargesArray[i].DocumentDetailId = -1;
                    else if (MMHeadDTO.MMChargesArray[i].DocumentDetailId == -2)
                        MMHeadDTO.MMChargesArray[i].DocumentDetailId = -2;

                    // Head charges take offsets 1 to C, where C is their count. In the 5-slot
                    // example with base B, the single head charge gets B + 1.
                    MMHeadDTO.MMChargesArray[i].MMChargesId = AutoNumberDTO.StartNumber + StartNumber + i + 1;

                    TalraVia.Poco.MMCharges MMChargesPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMCharges>(MMHeadDTO.MMChargesArray[i]);

                    POCODto.MMChargesArray.Add(MMChargesPoco);
                    CountNumber = i + 1;
                }

                StartNumber = StartNumber + CountNumber;
                CountNumber = 0;

                for (int i = 0; i < MMHeadDTO.MMAddonArray.Count; i++)
                {
                    MMHeadDTO.MMAddonArray[i].DocumentId = POCODto.Id;
                    MMHeadDTO.MMAddonArray[i].DocumentDetailId = -1;
                    // Head addons follow the charges, at offsets C+1 to C+A, where A is their
                    // count.
                    MMHeadDTO.MMAddonArray[i].MMAddonId = AutoNumberDTO.StartNumber + StartNumber + i + 1;

                    TalraVia.Poco.MMAddon MMAddonPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMAddon>(MMHeadDTO.MMAddonArray[i]);

                    POCODto.MMAddonArray.Add(MMAddonPoco);
                    CountNumber = i + 1;
                }
                StartNumber = StartNumber + CountNumber;
                /******* Linewise Tracking - Sample No Logic Starts *******/
                for (int h = 0; h < MMHeadDTO.MMDetailArray.Count; h++)
                {
                    // When LinewiseTracking is 0, each line not marked MMDetailIsForecastConsume
                    // gets its sample count raised by one. Convert.ToByte throws OverflowException
                    // if the result reaches 256.
                    if (MMHeadDTO.LinewiseTracking == 0)
                    {
                        if (MMHeadDTO.MMDetailArray[h].MMDetailIsForecastConsume == 0)
                        {
                            MMHeadDTO.MMDetailArray[h].MMDetailNumberOfSamples = Convert.ToByte(MMHeadDTO.MMDetailArray[h].MMDetailNumberOfSamples + 1);
                        }
                    }
                    /******* Linewise Tracking - Sample No Logic Ends *******/

                    MMHeadDTO.MMDetailArray[h].DocumentId = POCODto.Id;
                    // Every line takes a number from the reserved block, in the slot right after
                    // its own children.
                    MMHeadDTO.MMDetailArray[h].MMDetailId = AutoNumberDTO.StartNumber + StartNumber + h + 1
                        + MMHeadDTO.MMDetailArray[h].MMDetailProcessArray.Count
                        + MMHeadDTO.MMDetailArray[h].MMAddonArray.Count
                        + MMHeadDTO.MMDetailArray[h].MMChargesArray.Count
                        + MMHeadDTO.MMDetailArray[h].MMScheduleArray.Count;
                    // Both delivery dates go through GetActualDateForSavinginDatabase with the
                    // login before being stored, and each line takes the head's FromStoreId as its
                    // store.
                    MMHeadDTO.MMDetailArray[h].MMDetailPlanDeliveryDate = CommonFunctionFrameDAL.GetActualDateForSavinginDatabase(MMHeadDTO.MMDetailArray[h].MMDetailPlanDeliveryDate, LoginDTO);
                    MMHeadDTO.MMDetailArray[h].MMDetailRequiredDeliveryDate = CommonFunctionFrameDAL.GetActualDateForSavinginDatabase(MMHeadDTO.MMDetailArray[h].MMDetailRequiredDeliveryDate, LoginDTO);
                    MMHeadDTO.MMDetailArray[h].StoreId = MMHeadDTO.FromStoreId;

                    // The detail POCO is built after its id is set, so the children below can
                    // point DocumentDetail at it and DocumentDetailId at the same id.
                    TalraVia.Poco.MMDetail MMDetailPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMDetail>(MMHeadDTO.MMDetailArray[h]);

                    CountNumber = 0;

                    IList<TalraVia.Poco.MMDetailProcess> MMDetailProcessList = new List<TalraVia.Poco.MMDetailProcess>();
                    for (int i = 0; i < MMHeadDTO.MMDetailArray[h].MMDetailProcessArray.Count; i++)
                    {
                        // The h term skips the ids of earlier detail lines, each of which sits
                        // after its own children. Example with base B, StartNumber 1 and 2
                        // processes: the processes get B+2 and B+3, and the detail gets B+4.
                        MMHeadDTO.MMDetailArray[h].MMDetailProcessArray[i].MMDetailProcessId = AutoNumberDTO.StartNumber + StartNumber + h + i + 1;
                        MMHeadDTO.MMDetailArray[h].MMDetailProcessArray[i].DocumentDetailId = MMHeadDTO.MMDetailArray[h].MMDetailId;

                        TalraVia.Poco.MMDetailProcess MMDetailProcessPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMDetailProcess>(MMHeadDTO.MMDetailArray[h].MMDetailProcessArray[i]);
                        MMDetailProcessPoco.DocumentDetail = MMDetailPoco;

                        MMDetailProcessList.Add(MMDetailProcessPoco);
                        CountNumber = i + 1;
                    }
                    // StartNumber grows by each child count after every loop, so this line's
                    // addons, charges and schedules take consecutive ids after its processes.
                    StartNumber = StartNumber + CountNumber;
                    MMDetailPoco.MMDetailProcessArray = MMDetailProcessList;
                    CountNumber = 0;
                    IList<TalraVia.Poco.MMAddon> MMAddonList = new List<TalraVia.Poco.MMAddon>();
                    for (int i = 0; i < MMHeadDTO.MMDetailArray[h].MMAddonArray.Count; i++)
                    {
                        // Detail-level addons, charges and schedules also carry the head id in
                        // DocumentId, while processes are linked only through DocumentDetailId.
                        MMHeadDTO.MMDetailArray[h].MMAddonArray[i].MMAddonId = AutoNumberDTO.StartNumber + StartNumber + h + i + 1;
                        MMHeadDTO.MMDetailArray[h].MMAddonArray[i].DocumentDetailId = MMHeadDTO.MMDetailArray[h].MMDetailId;
                        MMHeadDTO.MMDetailArray[h].MMAddonArray[i].DocumentId = POCODto.Id;
                        TalraVia.Poco.MMAddon MMAddonPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMAddon>(MMHeadDTO.MMDetailArray[h].MMAddonArray[i]);
                        MMAddonPoco.DocumentDetail = MMDetailPoco;
                        MMAddonList.Add(MMAddonPoco);

                        CountNumber = i + 1;
                    }
                    StartNumber = StartNumber + CountNumber;
                    MMDetailPoco.MMAddonArray = MMAddonList;

                    CountNumber = 0;
                    IList<TalraVia.Poco.MMCharges> MMChargesList = new List<TalraVia.Poco.MMCharges>();
                    for (int i = 0; i < MMHeadDTO.MMDetailArray[h].MMChargesArray.Count; i++)
                    {
                        MMHeadDTO.MMDetailArray[h].MMChargesArray[i].MMChargesId = AutoNumberDTO.StartNumber + StartNumber + h + i + 1;
                        MMHeadDTO.MMDetailArray[h].MMChargesArray[i].DocumentDetailId = MMHeadDTO.MMDetailArray[h].MMDetailId;
                        MMHeadDTO.MMDetailArray[h].MMChargesArray[i].DocumentId = POCODto.Id;
                        TalraVia.Poco.MMCharges MMChargesPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMCharges>(MMHeadDTO.MMDetailArray[h].MMChargesArray[i]);
                        MMChargesPoco.DocumentDetail = MMDetailPoco;
                        MMChargesList.Add(MMChargesPoco);

                        CountNumber = i + 1;
                    }
                    StartNumber = StartNumber + CountNumber;
                    MMDetailPoco.MMChargesArray = MMChargesList;

                    CountNumber = 0;
                    IList<TalraVia.Poco.MMSchedule> mmscheduleList = new List<TalraVia.Poco.MMSchedule>();
                    for (int j = 0; j < MMHeadDTO.MMDetailArray[h].MMScheduleArray.Count; j++)
                    {
                        // On the next detail the offset has grown by all of this line's children,
                        // and the h term adds one more for this line's own id.
                        MMHeadDTO.MMDetailArray[h].MMScheduleArray[j].MMScheduleId = AutoNumberDTO.StartNumber + StartNumber + h + j + 1;
                        MMHeadDTO.MMDetailArray[h].MMScheduleArray[j].DocumentDetailId = MMHeadDTO.MMDetailArray[h].MMDetailId;
                        MMHeadDTO.MMDetailArray[h].MMScheduleArray[j].DocumentId = POCODto.Id;

                        TalraVia.Poco.MMSchedule MMSchedYulePoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.MMSchedule>(MMHeadDTO.MMDetailArray[h].MMScheduleArray[j]);
                        MMSchedYulePoco.DocumentDetail = MMDetailPoco;

                        mmscheduleList.Add(MMSchedYulePoco);
                        CountNumber = j + 1;


                    }
                    StartNumber = StartNumber + CountNumber;
                    MMDetailPoco.MMScheduleArray = mmscheduleList;

                    POCODto.MMDetailArray.Add(MMDetailPoco);
                }

                // Saves the head with all attached POCO lists through the second session. Nothing
                // is committed until the end of the method.
                GenericLazyLoadingFrameDAL1.Save(POCODto, LoginDTO, null);
                /* For HO Allocation Saving */
                List<AllocationDTO> AllocationDTOList = new List<AllocationDTO>();
                for (int i = 0; i < POCODto.MMDetailArray.Count; i++)
                {
                    // For each saved line, looks up allocations already recorded against it. The
                    // numeric arguments are passed unchanged to both DAL calls.
                    IList<TalraVia.Poco.Allocation> AllocationPocoList = AllocationDAL.GetWorkOrderAmendmentAllocation(
                       MMHeadDTO.BizTransactionTypeId, -1899997952, POCODto.Id, -1899997854, POCODto.MMDetailArray[i].Id, LoginDTO);

                    if (AllocationPocoList.Count != 0)
                    {
                                          
                        // If any exist, their quantity is rewritten to the line's
                        // TransactionActualQuantity with a query built by the DAL and run in the
                        // same session.
                        string AllocQuery = AllocationDAL.UpdateAllocationQuantity(MMHeadDTO.BizTransactionTypeId, -1899997952, POCODto.Id,
                        -1899997854, POCODto.MMDetailArray[i].Id,
                        POCODto.MMDetailArray[i].TransactionActualQuantity);

                        GenericLazyLoadingFrameDAL1.ExceuteUpdateQuery(AllocQuery, LoginDTO, null);
                    }
                    else
                    {
                        AutoNumberDTO AutoNumberDTOAlloc = new AutoNumberDTO();

                        AutoNumberDTOAlloc = GenericLazyLoadingFrameDAL1.GetNumber(1, "ALLOCATION", LoginDTO);

                        // Otherwise two allocation rows are built for the line, one with nature 0
                        // and one with nature 1. Both carry the same good, rejected, rework and
                        // other quantities and -1 in every alloted field.
                        for (int j = 0; j < 2; j++)
                        {
                            TalraVia.DTO.Allocation.AllocationDTO AllocationDTO = new TalraVia.DTO.Allocation.AllocationDTO();

                        AllocationDTO.BizTransactionTypeId = POCODto.BizTransactionType.Id;
                        AllocationDTO.ObjectHeaderTypeId = EntityConstant.ObjectMMHead;
                        AllocationDTO.AllocationObjectHeaderId = POCODto.Id;
                        AllocationDTO.ObjectTypeId = EntityConstant.ObjectMMDetail;
                        AllocationDTO.AllocationObjectId = POCODto.MMDetailArray[i].Id;
                        AllocationDTO.AllocationType = 0;
                        if(j==0)
                            AllocationDTO.AllocationNature = 0;
                        else if(j==1)
                          AllocationDTO.AllocationNature =1;
                        AllocationDTO.AllotedBizTransactionTypeId = -1;
                        AllocationDTO.AllotedHeaderTypeId = -1;
                        AllocationDTO.AllocationAllotedHeaderId = -1;
                        AllocationDTO.AllotedObjectTypeId = -1;
                        AllocationDTO.AllocationAllotedObjectId = -1;
                        AllocationDTO.AllocationQuantity = POCODto.MMDetailArray[i].GoodQuantity;
                        AllocationDTO.AllocationRejectedQuantity = POCODto.MMDetailArray[i].RejectedQuantity;
                        AllocationDTO.AllocationReworkQuantity = POCODto.MMDetailArray[i].ReworkQuantity;
                        AllocationDTO.AllocationOtherQuantity = POCODto.MMDetailArray[i].OtherQuantity;

                        AllocationDTOList.Add(AllocationDTO);
                        }
                    }
                }
                // Allocation rows for all lines without existing allocations are saved in one call
                // that reuses the second session, so they commit or roll back with the document.
                if (AllocationDTOList.Count != 0)
                {
                    IAllocationBLL AllocationBLL = new AllocationBLL();
                    AllocationBLL.AllocationSave(AllocationDTOList, LoginDTO, 0, GenericLazyLoadingFrameDAL1, 0); //0 - only transaction, brought from UI
                }
                // Item-party posting is skipped when UpdateItemParty is 4. Otherwise it runs in
                // mode 2 inside the same session.
                if (MMHeadDTO.UpdateItemParty != 4) // Non Critical
                {
                    ItemPartyPosting(MMHeadDTO, 2, LoginDTO, GenericLazyLoadingFrameDAL1); // 2 - For Insert - UpDate
                }
                /* Patch for update the doc status */
                GenericLazyLoadingFrameDAL1.ExceuteQuery("UPDATE TMMHEAD SET STATUS=3 where DOCUMENTId=" + OldHeadId.ToString(), LoginDTO, null);
                // A single commit covers the new document, its allocations, the item-party posting
                // and the previous head's STATUS being set to 3.
                GenericLazyLoadingFrameDAL1.Commit();
                // Returns the new head id taken from the first reservation.
                return POCODto.Id;
            }
            catch (Exception ex)
            {
                // Each session is rolled back only if it was created; a failure before the second
                // session exists leaves that one null.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                if (GenericLazyLoadingFrameDAL1 != null)
                {
                    GenericLazyLoadingFrameDAL1.Rollback();
                }

                // The exception reaches the caller after the rollbacks.
                throw ex;
            }

            finally
            {
                GenericLazyLoadingFrameDAL = null;
                GenericBusinessBLL = null;
                AutoNumberDTO = null;
                CommonFunctionFrameDAL = null;
                FillFrameDLLEventLogDTO = null;
                GenericLazyLoadingFrameDAL1 = null;
                AllocationDAL = null;
            }
        }
    }
}
