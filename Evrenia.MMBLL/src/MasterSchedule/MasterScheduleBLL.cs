#region Disable StyleCop warnings that i don't agree

/*
SA1401: FieldsMustBePrivate
SA1601: PartialElementsMustBeDocumented
SA1635: Documentation text must meet minimum character length.
SA1649: File name must match first type name
*/

#pragma warning disable SA1401
#pragma warning disable SA1601
#pragma warning disable SA1635
#pragma warning disable SA1649

#endregion Disable StyleCop warnings that i don't agree

namespace Evrenia.MMBLL.MasterSchedule
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
    using Evrenia.FrameworkDAL.CustomCode;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.DTO.AutoNumber;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.Logging;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.Poco.Event;
    using Evrenia.MMBLL.ForeCastData;
    using TalraVia.CustomCode.ForeCastData;
    using TalraVia.CustomCode.MasterSchedule;
    using TalraVia.DTO.ForeCastData;
    using TalraVia.DTO.MasterSchedule;
    using TalraVia.DTO.MMHead;
    using TalraVia.Poco;
    using AsyncFunc;
    using FillEventLogDTO = Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;

    /// <summary>
    /// This is MasterSchedule BLL file which defines all Store Service Operation of Service MasterScheduleImpl
    /// </summary>
    public class MasterScheduleBLL : IMasterScheduleBLL
    {
        /// <summary>
        /// This method is useful to fetch list for picklist
        /// It has criteria parameter using which we can filter out our search
        /// </summary>
        /// <param name="CriteriaDTO">This is a criteria based filter.</param>
        /// <param name="LoginDTO">This is logindto object for event logging.</param>
        /// <returns>This is the array of master schedule picklist entity masterscheduleid, masterschedulecode,masterschedulename.</returns>
        public string GetSelectListMasterSchedule(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The session is declared before try so that the finally block, which ends it, works
            // on the same instance the query used.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IEnumerable<MasterSchedulePicklistDTO> MasterSchedulePicklistDTOs = null;

            try
            {
                // The two false flags are the constructor arguments every session in this class
                // receives, so this read runs under the same settings as the saves.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                List<MasterSchedule> MasterSchedule = new List<MasterSchedule>();
                // Only Id, Code and Name are loaded, the three values the picklist carries.
                // CriteriaDTO filters the rows. The -1, -1 pair sits in the positions where
                // ExceuteSelectQuery receives the same pair elsewhere in this class.
                MasterSchedule = GenericLazyLoadingFrameDAL.GetGenericCriteriaLoadFields<MasterSchedule>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);
                // The generic converter maps the loaded pocos into MasterSchedulePicklistDTO
                // items, so the shape of the JSON is set by that DTO rather than by the entity.
                MasterSchedulePicklistDTOs = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<MasterSchedulePicklistDTO>(MasterSchedule);
                return CommonFunctionFrameDAL.SerializeJson<IEnumerable<MasterSchedulePicklistDTO>>(MasterSchedulePicklistDTOs);

            }
            catch (Exception e)
            {
                // No rollback is done here because this method writes nothing. The finally block
                // still runs before the exception leaves the method.
                throw e;
            }
            finally
            {
                // The commit runs in finally, so a read-only session is closed on both success and
                // error.
                GenericLazyLoadingFrameDAL.Commit();
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                MasterSchedulePicklistDTOs = null;
            }
        }

        /// <summary>
        /// This function is used to save MasterSchedule
        /// </summary>
        /// <param name="MasterScheduleDTO">This is schema object to be saved</param>
        /// <param name="LoginDTO">This is login object parameter</param>
        /// <returns>This is saved value of MasterSchedule Id</returns>
        public int SaveMasterSchedule(MasterScheduleDTO MasterScheduleDTO, LoginDTO LoginDTO)
        {
            // The session is declared before try so the catch can check it for null and roll back
            // only a session that was actually opened.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // This builder produces the EventLogDTO that is handed to the save call, so the log
            // entry goes into the same session as the record.
            FillEventLogDTO.IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillEventLogDTO.FillFrameDLLEventLogDTO();

            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                int Intid;
                // The DTO is mapped to a MasterSchedule poco, and the poco is what gets persisted.
                // The DTO is kept because its id is updated below and it is passed to
                // PostEventTrigger after the commit.
                MasterSchedule MasterScheduleCast = CommonFunctionFrameDAL.GenericConversionDToToPoco<MasterSchedule>(MasterScheduleDTO);
                Intid = MasterScheduleCast.Id;
                // An id of 0 marks a new schedule and draws one number from the MASTERSCHEDULE
                // series. The DTO gets the same id, so PostEventTrigger sees it.
                if (MasterScheduleCast.Id == 0)
                {
                    // GetNumber reserves a block of one number from the MASTERSCHEDULE series in
                    // the current session. Its StartNumber becomes the id on both the poco and the
                    // DTO.
                    AutoNumberDTO AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(1, "MASTERSCHEDULE", LoginDTO);
                    MasterScheduleCast.Id = AutoNumberDTO.StartNumber;
                    MasterScheduleDTO.MasterScheduleId = AutoNumberDTO.StartNumber;
                }

                // StandardFieldAssiging receives the series name, the poco and true, and its
                // return value replaces the poco. Whatever standard fields it fills are therefore
                // part of the saved record. It runs after the id is settled, so it sees the final
                // id.
                MasterScheduleCast = GenericLazyLoadingFrameDAL.StandardFieldAssiging<MasterSchedule>("MASTERSCHEDULE", MasterScheduleCast, LoginDTO, true);

                // The schedule name is serialized to JSON text and passed to FillEventLog as
                // filter text. DeleteMasterSchedule passes an empty string in this position.
                string FilterName = CommonFunctionFrameDAL.SerializeJson<string>(MasterScheduleCast.Name);
                // Intid keeps the incoming id, so insert or update is decided by the original
                // value rather than the newly assigned one.
                if (Intid == 0)
                {
                    // The insert log text names both code and name from the DTO, and the schedule
                    // id is the object id, so the entry can be matched to the new record. Insert
                    // and update use the same save event type.
                    EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Save MasterSchedule For MasterScheduleCode>>" + MasterScheduleDTO.MasterScheduleCode + " MasterScheduleName>>" + MasterScheduleDTO.MasterScheduleName, string.Empty, -1, LoginDTO.UserId, string.Empty, string.Empty, FilterName, LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveMasterScheduleEventTypeId, -1, -1, MasterScheduleCast.Id, -1, -1, LoginDTO);

                    // Save is used for a new record, while the update branch calls
                    // SaveOrUpdateGeneric. Both receive the log entry built just before them.
                    GenericLazyLoadingFrameDAL.Save<MasterSchedule>(MasterScheduleCast, LoginDTO, EventLogDTO);
                }
                else
                {
                    EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Update MasterSchedule", string.Empty, -1, LoginDTO.UserId, string.Empty, string.Empty, FilterName, LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveMasterScheduleEventTypeId, -1, -1, MasterScheduleCast.Id, -1, -1, LoginDTO);

                    GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(MasterScheduleCast, LoginDTO, EventLogDTO);
                }

                GenericLazyLoadingFrameDAL.Commit();
                // The event trigger runs only after the commit, so it never fires for a
                // rolled-back save.
                CommonFunctionFrameDAL.PostEventTrigger(MasterScheduleDTO, -1799999057, LoginDTO, -1, -1, -1);
                // The returned id is the freshly reserved number for an insert and the incoming id
                // for an update. Example: a DTO with id 0 and a reserved number of 41 returns 41,
                // while a DTO with id 17 returns 17.
                return MasterScheduleCast.Id;
            }
            catch (Exception e)
            {
                // The null check covers a failure in the session constructor itself. In that case
                // there is nothing to roll back, and the original exception is rethrown.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw e;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                FillFrameDLLEventLogDTO = null;
            }
        }

        /// <summary>
        /// This function is used to delete MasterSchedule
        /// </summary>
        /// <param name="MasterScheduleId">This is MasterSchedule id to be deleted.</param><param name="LoginDTO">This is LoginDTO object</param>
        /// <returns>This is  boolean true return in case of successfull deletion</returns>
        public bool DeleteMasterSchedule(int MasterScheduleId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            FillEventLogDTO.IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillEventLogDTO.FillFrameDLLEventLogDTO();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The delete log entry uses the delete event type, an empty filter text and the
                // schedule id as object id, so the removed record can still be traced from the
                // log.
                EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Delete MasterSchedule for MasterScheduleId>>" + MasterScheduleId.ToString(), string.Empty, -1, LoginDTO.UserId, string.Empty, string.Empty, string.Empty, LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.DeleteMasterScheduleEventTypeId, -1, -1, MasterScheduleId, -1, -1, LoginDTO);
                // Delete receives only the id and the log entry. Both are stored by the single
                // Commit on the next line.
                GenericLazyLoadingFrameDAL.Delete<MasterSchedule>(MasterScheduleId, LoginDTO, EventLogDTO);
                GenericLazyLoadingFrameDAL.Commit();
                // True is returned only after the commit succeeds. No path returns false, so any
                // failure reaches the caller as an exception.
                return true;
            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw e;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                FillFrameDLLEventLogDTO = null;
            }
        }

        /// <summary>
        /// Removes the detail rows that match one schedule, item and SKU through MasterScheduleDAL.
        /// This layer opens no session of its own, so it has nothing to roll back and only
        /// rethrows.
        /// </summary>
        public bool DeleteMasterScheduleDetails(int MasterScheduleId, int ItemId, int SKUId, LoginDTO LoginDTO)
        {
            try
            {
                IMasterScheduleDAL MasterScheduleDAL = new MasterScheduleDAL();
                MasterScheduleDAL.DeleteMasterScheduleDetails(MasterScheduleId, ItemId, SKUId, LoginDTO);
                // True only tells the caller that the DAL call returned without throwing.
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Saves a batch of detail rows in one session. Rows with id 0 get new numbers from a
        /// single reserved block and are inserted, and rows with an id are updated. One commit then
        /// stores them all.
        /// </summary>
        public bool SaveMasterScheduleDetail(List<MasterScheduleDetailDTO> MasterScheduleDetailDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                List<MasterScheduleDetail> MasterScheduleDetails = new List<MasterScheduleDetail>();
                // Every DTO is converted before any number is reserved, so a conversion error
                // stops the batch before the session has done any work.
                for (int Row = 0; Row < MasterScheduleDetailDTOs.Count; Row++)
                {
                    MasterScheduleDetail MasterScheduleDetailCast = new MasterScheduleDetail();
                    MasterScheduleDetailCast = CommonFunctionFrameDAL.GenericConversionDToToPoco<MasterScheduleDetail>(MasterScheduleDetailDTOs[Row]);
                    MasterScheduleDetails.Add(MasterScheduleDetailCast);
                }

                // Count sizes the block to reserve. It starts at 1 and adds the index of each row
                // with id 0. Example: new rows at indexes 0, 1 and 2 give 1 + 0 + 1 + 2 = 4, one
                // new row at index 0 gives 1, and a batch with no new rows still reserves 1.
                int Count = 1;
                for (int Row = 0; Row < MasterScheduleDetails.Count; Row++)
                {
                    if (MasterScheduleDetails[Row].Id == 0)
                    {
                        Count += Row;
                    }
                }

                // The block is reserved once, up front, so the loop below only adds offsets to
                // StartNumber and makes no further GetNumber calls.
                AutoNumberDTO AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(Count, "MASTERSCHEDULEDETAIL", LoginDTO);

                // IncrementValue advances only on new rows, so their ids stay consecutive even
                // when updated rows lie between them. Example: ids 0, 7 and 0 with StartNumber 200
                // become 200, 7 and 201.
                int IncrementValue = 0;

                // New rows get consecutive numbers from the reserved block, while rows that have
                // an id are updated as they are.
                for (int Row = 0; Row < MasterScheduleDetails.Count; Row++)
                {
                    if (MasterScheduleDetails[Row].Id == 0)
                    {
                        MasterScheduleDetails[Row].Id = AutoNumberDTO.StartNumber + IncrementValue;
                        // New detail rows are saved without an event log entry. In this class, the
                        // header save in SaveMasterSchedule is the save that logs.
                        GenericLazyLoadingFrameDAL.Save<MasterScheduleDetail>(MasterScheduleDetails[Row], LoginDTO);
                        IncrementValue += 1;
                    }
                    else
                    {
                        GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(MasterScheduleDetails[Row], LoginDTO);
                    }
                }

                // One commit covers all inserts and updates. If any row fails, the catch rolls the
                // session back, so none of the batch is kept.
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Rollback runs only when a session exists. A null session means the constructor
                // failed before anything was written.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw e;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// For each workbench entry, reads the existing detail rows of its schedule and item and
        /// adds one new row. The row takes its quantity, SKU and date from the entry and other
        /// fields from the first existing row, and all new rows are committed together at the end.
        /// </summary>
        public bool SaveMasterScheduleDetailBasedOnQty(List<MasterScheduleWorkBenchDTO> MasterScheduleWorkBenchDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                // Set before the session is opened, so the setting applies to the session created
                // below.
                LoginDTO.IsTransactionBeginRequired = 2;

                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                // All entries share the single session opened above, so the work for every entry
                // is committed or rolled back as one unit.
                for (int i = 0; i < MasterScheduleWorkBenchDTOs.Count; i++)
                {
                    // The attribute and section lists are created fresh for each entry, so one
                    // entry's conditions never carry into the next entry's query.
                    List<AttributesCriteriaDTO> attributeCollection = new List<AttributesCriteriaDTO>();

                    List<SectionCriteriaDTO> SectionCriteriaDTOCollection = new List<SectionCriteriaDTO>();
                    //-------------------------------------------------- The Main Section criteria ---------------------------------------        

                    CriteriaDTO CriteriaDTO = new CriteriaDTO();


                    //-------------------------------------------------- The Main Attribute Criteria ---------------------------------------                     
                    AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();

                    IList<MasterScheduleDetail> MasterScheduleDetails = new List<MasterScheduleDetail>();

                    // The first condition matches the entry's schedule id and is joined with AND
                    // to the item condition that follows.
                    AttributesCriteriaDTO = new AttributesCriteriaDTO();
                    AttributesCriteriaDTO.FieldName = "MasterScheduleId";
                    AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTO.FieldValue = MasterScheduleWorkBenchDTOs[i].MasterScheduleId;
                    AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributeCollection.Add(AttributesCriteriaDTO);

                    // The second condition matches the entry's item id. SKU is not part of the
                    // filter, so rows of other SKUs of the same item count toward the serial
                    // number and can serve as the template row.
                    AttributesCriteriaDTO = new AttributesCriteriaDTO();
                    AttributesCriteriaDTO.FieldName = "ItemId";
                    AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTO.FieldValue = MasterScheduleWorkBenchDTOs[i].ItemId;
                    AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributeCollection.Add(AttributesCriteriaDTO);

                    // Both conditions go into one section with operation type None, so the whole
                    // filter is a single AND group.
                    SectionCriteriaDTO SectionCriteriaDTO = new SectionCriteriaDTO();
                    SectionCriteriaDTO.AttributesCriteriaList = attributeCollection;
                    SectionCriteriaDTO.OperationType = CriteriaDTO.SectionOperationType.None;
                    SectionCriteriaDTOCollection.Add(SectionCriteriaDTO);

                    CriteriaDTO.SectionCriteriaList = SectionCriteriaDTOCollection;

                    IMasterScheduleDAL MasterScheduleDAL = new MasterScheduleDAL();

                    // The existing rows are read through MasterScheduleDAL, not through the
                    // session opened above. The list supplies both the template row at index 0 and
                    // the count used for the serial number.
                    MasterScheduleDetails = MasterScheduleDAL.GetMasterScheduleList(CriteriaDTO, LoginDTO);

                    CriteriaDTO = null;

                    // The new row is built as a DTO and converted to a poco afterwards, the same
                    // route the other detail saves in this class take.
                    MasterScheduleDetailDTO MasterScheduleDetailsDTO = new MasterScheduleDetailDTO();

                    // The new line is dated at the from date plus the item lead time. Example: the
                    // 1st plus 5 days gives the 6th.
                    DateTime date = MasterScheduleWorkBenchDTOs[i].MasterScheduleDetailFromDate.AddDays(MasterScheduleWorkBenchDTOs[i].ItemLeadTime);

                    // Total, balance and planned quantity all start at the entry's total quantity.
                    // Example: an entry total of 120 puts 120 in each of the three, with nothing
                    // consumed yet.
                    MasterScheduleDetailsDTO.MasterScheduleDetailTotalQuantity = MasterScheduleWorkBenchDTOs[i].MasterScheduleDetailTotalQuantity;
                    // Party, allocation, days, relief, source and task are copied from the first
                    // existing detail row, so at least one must exist.
                    MasterScheduleDetailsDTO.AllocationId = MasterScheduleDetails[0].Allocation.Id;
                    MasterScheduleDetailsDTO.PartyId = MasterScheduleDetails[0].Party.Id;
                    // Item and SKU come from the workbench entry, so the new row can carry a SKU
                    // different from the template row's.
                    MasterScheduleDetailsDTO.ItemId = MasterScheduleWorkBenchDTOs[i].ItemId;
                    MasterScheduleDetailsDTO.MasterScheduleDetailBalanceQuantity = MasterScheduleWorkBenchDTOs[i].MasterScheduleDetailTotalQuantity;
                    // A daily quantity of 0, with DateFrom equal to DateTo, makes the new row
                    // cover the single lead-time date.
                    MasterScheduleDetailsDTO.MasterScheduleDetailDailyQuantity = 0;
                    MasterScheduleDetailsDTO.MasterScheduleDetailDateFrom = date;
                    MasterScheduleDetailsDTO.MasterScheduleDetailDateTo = date;
                    MasterScheduleDetailsDTO.MasterScheduleDetailDays = MasterScheduleDetails[0].Days;
                    // The 0 is a placeholder that is replaced a few lines below by a reserved
                    // number, before the conversion.
                    MasterScheduleDetailsDTO.MasterScheduleDetailId = 0;
                    MasterScheduleDetailsDTO.MasterScheduleDetailPlannedQuantity = MasterScheduleWorkBenchDTOs[i].MasterScheduleDetailTotalQuantity;
                    MasterScheduleDetailsDTO.MasterScheduleDetailRelief = MasterScheduleDetails[0].Relief;
                    MasterScheduleDetailsDTO.MasterScheduleDetailRemarks = string.Empty;
                    // The serial number follows the number of existing rows, for example 4
                    // existing rows give SLNO 5.
                    MasterScheduleDetailsDTO.MasterScheduleDetailSlNo = MasterScheduleDetails.Count + 1;
                    // Source object id and source object type id are both -1, so the new row is
                    // not linked to a source document.
                    MasterScheduleDetailsDTO.MasterScheduleDetailSourceObjectId = -1;
                    MasterScheduleDetailsDTO.MasterScheduleDetailSourceType = MasterScheduleDetails[0].SourceType;
                    MasterScheduleDetailsDTO.MasterScheduleDetailTaskId = MasterScheduleDetails[0].TaskId;
                    // The schedule id is read from the template row. Because the rows were
                    // filtered by the entry's schedule id, it equals the entry's own id.
                    MasterScheduleDetailsDTO.MasterScheduleId = MasterScheduleDetails[0].MasterSchedule.Id;
                    MasterScheduleDetailsDTO.SKUId = MasterScheduleWorkBenchDTOs[i].SKUId;
                    MasterScheduleDetailsDTO.SourceObjectTypeId = -1;

                    // One number is reserved per entry, so N entries make N GetNumber calls inside
                    // the one session.
                    AutoNumberDTO AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(1, "MASTERSCHEDULEDETAIL", LoginDTO);

                    // The reserved number replaces the placeholder before conversion, so the poco
                    // is saved with its final id.
                    MasterScheduleDetailsDTO.MasterScheduleDetailId = AutoNumberDTO.StartNumber;

                    MasterScheduleDetail MasterScheduleDetailCast = CommonFunctionFrameDAL.GenericConversionDToToPoco<MasterScheduleDetail>(MasterScheduleDetailsDTO);

                    // The row is saved without an event log entry, like the inserts in
                    // SaveMasterScheduleDetail.
                    GenericLazyLoadingFrameDAL.Save<MasterScheduleDetail>(MasterScheduleDetailCast, LoginDTO);

                }

                // This commit after the loop is the only one in the method, so a failure at any
                // entry also rolls back the rows added for all earlier entries.
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw e;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// This function is used to fetch MasterSchedule detail list
        /// </summary>
        /// <param name="MasterScheduleId">This is the MasterSchedule id</param>
        /// <param name="LoginDTO">This is the LoginDTO Object</param>
        /// <returns>This is the serialized MasterSchedule detail collection</returns>
        public string GetMasterScheduleDetailList(int MasterScheduleId, LoginDTO LoginDTO)
        {
            // Both helpers are created before try so the finally block can clear them even if the
            // DAL call throws.
            IMasterScheduleDAL MasterScheduleDAL = new MasterScheduleDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                // The DAL returns DTOs directly, so no poco-to-DTO conversion is needed before
                // serializing.
                List<MasterScheduleDetailDTO> masterscheduleDetailDTOCollectionDTO = MasterScheduleDAL.MasterScheduleDetailGet(MasterScheduleId, LoginDTO);

                // The caller receives JSON text rather than objects, as with the other list
                // methods here.
                return CommonFunctionFrameDAL.SerializeJson<List<MasterScheduleDetailDTO>>(masterscheduleDetailDTOCollectionDTO);

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                MasterScheduleDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Works in two modes chosen by Count. With false it returns one page of pending rows as
        /// JSON, and with true it returns only the total number of records as plain digits, for
        /// example "42". Callers must parse the result according to the mode they asked for.
        /// </summary>
        public string GetMasterSchedulePending(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMasterScheduleDAL MasterScheduleDAL = new MasterScheduleDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                string serializeJson = string.Empty;
                // FirstNumber, MaxResult and the criteria are passed through unchanged in both
                // modes. How they limit the rows is decided inside the DAL.
                if (Count == false)
                {
                    List<MasterSchedulePendingAndRegisterDTO> masterSchedulePendingDTOs = MasterScheduleDAL.GetMasterSchedulePending(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    serializeJson = CommonFunctionFrameDAL.SerializeJson<List<MasterSchedulePendingAndRegisterDTO>>(masterSchedulePendingDTOs);
                }
                else
                {
                    // In this branch Convert.ToBoolean(Count) is simply true, so the DAL is asked
                    // for the count form of the same query.
                    List<MasterSchedulePendingAndRegisterDTO> masterSchedulePendingDTOs = MasterScheduleDAL.GetMasterSchedulePending(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Convert.ToBoolean(Count));
                    // In count mode the DAL returns a single row that carries only
                    // NumberOfRecords.
                    serializeJson = masterSchedulePendingDTOs[0].NumberOfRecords.ToString();
                }

                return serializeJson;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                MasterScheduleDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Same two-mode pattern as GetMasterSchedulePending, but running the register query. Both
        /// reports share MasterSchedulePendingAndRegisterDTO as their row type.
        /// </summary>
        public string GetMasterScheduleRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMasterScheduleDAL MasterScheduleDAL = new MasterScheduleDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                string serializeJson = string.Empty;
                if (Count == false)
                {
                    List<MasterSchedulePendingAndRegisterDTO> masterScheduleRegisterDTOs = MasterScheduleDAL.GetMasterScheduleRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    serializeJson = CommonFunctionFrameDAL.SerializeJson<List<MasterSchedulePendingAndRegisterDTO>>(masterScheduleRegisterDTOs);
                }
                else
                {
                    List<MasterSchedulePendingAndRegisterDTO> masterScheduleRegisterDTOs = MasterScheduleDAL.GetMasterScheduleRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Convert.ToBoolean(Count));
                    // As in the pending report, the count is read from NumberOfRecords on the
                    // first row. If the DAL returned an empty list, indexing [0] would throw
                    // ArgumentOutOfRangeException to the caller.
                    serializeJson = masterScheduleRegisterDTOs[0].NumberOfRecords.ToString();
                }

                return serializeJson;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                MasterScheduleDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Same two-mode pattern for the requirement report, with MasterScheduleRequirementDTO
        /// rows.
        /// </summary>
        public string GetMasterScheduleRequirement(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMasterScheduleDAL MasterScheduleDAL = new MasterScheduleDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                string serializeJson = string.Empty;
                if (Count == false)
                {
                    List<MasterScheduleRequirementDTO> masterScheduleRequirementDTOs = MasterScheduleDAL.GetMasterScheduleRequirement(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    serializeJson = CommonFunctionFrameDAL.SerializeJson<List<MasterScheduleRequirementDTO>>(masterScheduleRequirementDTOs);
                }
                else
                {
                    List<MasterScheduleRequirementDTO> masterScheduleRequirementDTOs = MasterScheduleDAL.GetMasterScheduleRequirement(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Convert.ToBoolean(Count));
                    // Count mode reads NumberOfRecords from the first MasterScheduleRequirementDTO
                    // row and returns it as text.
                    serializeJson = masterScheduleRequirementDTOs[0].NumberOfRecords.ToString();
                }

                return serializeJson;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                MasterScheduleDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Same two-mode pattern for the shortage report, with MasterScheduleShortageReportDTO
        /// rows.
        /// </summary>
        public string GetMasterScheduleShortageReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMasterScheduleDAL MasterScheduleDAL = new MasterScheduleDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                string serializeJson = string.Empty;
                if (Count == false)
                {
                    List<MasterScheduleShortageReportDTO> masterScheduleShortageReportDTOs = MasterScheduleDAL.GetMasterScheduleShortageReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    serializeJson = CommonFunctionFrameDAL.SerializeJson<List<MasterScheduleShortageReportDTO>>(masterScheduleShortageReportDTOs);
                }
                else
                {
                    List<MasterScheduleShortageReportDTO> masterScheduleShortageReportDTOs = MasterScheduleDAL.GetMasterScheduleShortageReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Convert.ToBoolean(Count));
                    // Count mode reads NumberOfRecords from the first shortage row and returns it
                    // as text instead of JSON.
                    serializeJson = masterScheduleShortageReportDTOs[0].NumberOfRecords.ToString();
                }

                return serializeJson;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                MasterScheduleDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This function starts loading of MasterSchedule details asynchronously
        /// </summary>
        /// <param name="MasterScheduleFilterDTO">This is the load filter</param>
        /// <param name="LoginDTO">This is the LoginDTO Object</param>
        /// <returns>True once the load has been started</returns>
        public bool LoadMasterSchedule(MasterScheduleFilterDTO MasterScheduleFilterDTO, LoginDTO LoginDTO)
        {
            // The logger is created before try so the catch can record a failure's message before
            // rethrowing it.
            LoggingDTO Log = new LoggingDTO();
            try
            {
                // An id of 0 is rejected here, while the background method separately rejects -1.
                if (MasterScheduleFilterDTO.MasterScheduleId == 0)
                {
                    // This check runs before any background work is started, so a schedule id of 0
                    // fails the request directly instead of appearing only in the event log.
                    throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0076);
                }

                // The login travels inside the filter because the background method takes a single
                // argument.
                MasterScheduleFilterDTO.LoginDTO = LoginDTO;
                // The load runs in the background, so true only means it was started. The outcome
                // goes to the event log and mail in LoadMasterScheduleAsynch.
                AsyncFunc<MasterScheduleFilterDTO, bool> oAsyncCallerData = new AsyncFunc<MasterScheduleFilterDTO, bool>(LoadMasterScheduleAsynch);
                // The completion handler is attached before the call starts, so it is in place
                // whenever the background load ends. The handler only writes log lines.
                oAsyncCallerData.Completed += new AsyncFuncCompletedEventHandler<bool>(this.getresultMasterSchedulePosting_Completed);
                Log.Write("Calling Master Schedule Loading Event Asynchronously", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.INFO, null);
                // InvokeAsync hands the filter to LoadMasterScheduleAsynch and returns without
                // waiting, so the log line after it records only that the start was issued.
                oAsyncCallerData.InvokeAsync(MasterScheduleFilterDTO);
                Log.Write("Called Master Schedule Loading Event  Posting Event Asynchronously", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.INFO, null);
                return true;
            }
            catch (Exception e)
            {
                // Errors caught here come from the id check or from starting the call. Failures
                // inside the load are handled by that method's own catch and then surface to the
                // completion handler.
                Log.Write(e.Message, FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.INFO, null);
                throw e;
            }
            finally
            {
                Log = null;
            }
        }

        /// <summary>
        /// This function loads MasterSchedule details for the given filter
        /// </summary>
        /// <param name="MasterScheduleFilterDTO">This is the load filter carrying the LoginDTO</param>
        /// <returns>True on success</returns>
        public bool LoadMasterScheduleAsynch(MasterScheduleFilterDTO MasterScheduleFilterDTO)
        {
            // This variable is reassigned many times below, once for each new session, and the
            // catch rolls back whichever session it holds at that moment.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // The same event log builder serves both the success entry at the end and the failure
            // entry in the catch.
            FillEventLogDTO.IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillEventLogDTO.FillFrameDLLEventLogDTO();
            try
            {
                LoginDTO LoginDTO = MasterScheduleFilterDTO.LoginDTO;
                // AutoNumberDTO is replaced by each branch's GetNumber call. The indent material
                // step keeps its own reservation in a separate variable.
                AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();
                // Flag starts false and is set only where a forecast count of open lines in the OU
                // comes out zero. It is read once, after the branch and its commits are done.
                bool Flag = false;

                if (MasterScheduleFilterDTO is null)
                {
                    throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0077);
                }

                if (MasterScheduleFilterDTO.MasterScheduleId == -1)
                {
                    throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0078);
                }

                // The id lists are reduced to numeric entries, since they are concatenated
                // straight into IN (...) clauses below. A list left empty makes its filter drop
                // out through the != "" checks.
                MasterScheduleFilterDTO.ItemIds = SafeIdList(MasterScheduleFilterDTO.ItemIds);
                MasterScheduleFilterDTO.SalesOrderIds = SafeIdList(MasterScheduleFilterDTO.SalesOrderIds);
                MasterScheduleFilterDTO.BizTransactionTypeId = SafeIdList(MasterScheduleFilterDTO.BizTransactionTypeId);
                MasterScheduleFilterDTO.BizTransactionClassId = SafeIdList(MasterScheduleFilterDTO.BizTransactionClassId);

                // This first session holds only the resets and the delete. Nothing here inserts
                // rows.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // Before anything is reloaded, forecast consumption written by earlier loads of
                // this schedule is reset for each source type. This stops a reload from consuming
                // the same forecast twice.
                if (MasterScheduleFilterDTO.SourceType == 1)
                {
                    #region SQL Query
                    // The schedule id is written into the SQL text by string Replace rather than
                    // bound as a parameter. Because it is an int, only digits and a minus sign can
                    // be placed.
                    string UpdateQuery = "UPDATE TMMDETAIL \r\n          SET    FORECASTCONSUMEDQUANTITY = 0 \r\n          WHERE  ISFORECASTCONSUME = 0 \r\n\t\t\t AND DOCUMENTID IN(SELECT DOCUMENTID \r\n\t\t\t   FROM   TMMHEAD \r\n\t\t\t\t WHERE  DOCUMENTID IN (SELECT SOURCEOBJECTID\r\n\t\t\t\t\t FROM   MMASTERSCHEDULEDETAIL a,\r\n\t\t\t\t\t\tTFORECASTDATA b,\r\n\t\t\t\t\t\tMFORECAST c\r\n\t\t\t\t\t\tWHERE  a.MASTERSCHEDULEID =:masterscheduleid\r\n\t\t\t\t\t\tAND a.ITEMID = b.ITEMID\r\n\t\t\t\t\t\tAND b.FORECASTID = c.FORECASTID\r\n\t\t\t\t\t\tAND c.ISFORECASTCONSUME = 0\r\n\t\t\t\t\t\tAND SOURCEOBJECTTYPEID = -1899997952))  \r\n";
                    UpdateQuery = UpdateQuery.Replace(":masterscheduleid", MasterScheduleFilterDTO.MasterScheduleId.ToString());
                    #endregion SQL Query
                    // The reset runs in the first session and is stored by the commit that follows
                    // the delete, so the reset and the delete are kept or lost together.
                    GenericLazyLoadingFrameDAL.ExceuteQuery(UpdateQuery, LoginDTO);

                }
                else if (MasterScheduleFilterDTO.SourceType == 2)
                {
                    #region SQL Query
                    // The forecast data reset runs first, because its join reads the detail rows
                    // of this schedule and those rows are deleted just below.
                    string UpdateQuery = "update\r\n            TFORECASTDATA\r\n\r\n            set \r\n            TFORECASTDATA.CONSUMEDQUANTITY=0\r\n            from \r\n            (\r\n            Select  b.itemid,A.FORECASTID\r\n            from \r\n            MFORECAST a,TFORECASTDATA b,MMASTERSCHEDULEDETAIL c,TMMDETAIL d\r\n            where 1=1\r\n            and a.FORECASTID=b.FORECASTID\r\n            and b.ITEMID=c.ITEMID\r\n            and a.ISFORECASTCONSUME=0\r\n            and b.ITEMID=d.ITEMID\r\n            and d.ISFORECASTCONSUME=0\r\n            and c.SOURCEOBJECTTYPEID= -1899997952\r\n            and c.SOURCEOBJECTID=d.documentid\r\n            and c.MASTERSCHEDULEID=:masterscheduleid\r\n            group by b.itemid,A.FORECASTID)sub,MFORECAST forecast\r\n            where 1=1\r\n            and sub.FORECASTID=TFORECASTDATA.FORECASTID\r\n            and forecast.FORECASTID=TFORECASTDATA.FORECASTID\r\n            and forecast.ISFORECASTCONSUME=0\r\n            and sub.ITEMID=TFORECASTDATA.ITEMID \r\n";
                    UpdateQuery = UpdateQuery.Replace(":masterscheduleid", MasterScheduleFilterDTO.MasterScheduleId.ToString());
                    #endregion SQL Query
                    GenericLazyLoadingFrameDAL.ExceuteQuery(UpdateQuery, LoginDTO);
                    // The second statement is the same TMMDETAIL reset that source type 1 runs
                    // alone, so source type 2 clears both the forecast side and the order-line
                    // side.
                    string UpdateQuery1 = "UPDATE TMMDETAIL \r\n          SET    FORECASTCONSUMEDQUANTITY = 0 \r\n          WHERE  ISFORECASTCONSUME = 0 \r\n\t\t\t AND DOCUMENTID IN(SELECT DOCUMENTID \r\n\t\t\t   FROM   TMMHEAD \r\n\t\t\t\t WHERE  DOCUMENTID IN (SELECT SOURCEOBJECTID\r\n\t\t\t\t\t FROM   MMASTERSCHEDULEDETAIL a,\r\n\t\t\t\t\t\tTFORECASTDATA b,\r\n\t\t\t\t\t\tMFORECAST c\r\n\t\t\t\t\t\tWHERE  a.MASTERSCHEDULEID =:masterscheduleid\r\n\t\t\t\t\t\tAND a.ITEMID = b.ITEMID\r\n\t\t\t\t\t\tAND b.FORECASTID = c.FORECASTID\r\n\t\t\t\t\t\tAND c.ISFORECASTCONSUME = 0\r\n\t\t\t\t\t\tAND SOURCEOBJECTTYPEID = -1899997952))  \r\n";
                    // UpdateQuery is reused to hold the second statement once its placeholder is
                    // replaced. The first statement has already run at this point.
                    UpdateQuery = UpdateQuery1.Replace(":masterscheduleid", MasterScheduleFilterDTO.MasterScheduleId.ToString());
                    GenericLazyLoadingFrameDAL.ExceuteQuery(UpdateQuery, LoginDTO);
                }
                else if (MasterScheduleFilterDTO.SourceType == 4)
                {
                    #region SQL Query
                    // Source type 4 runs the same two resets as source type 2, in the same order.
                    string UpdateQuery = "update\r\n            TFORECASTDATA\r\n\r\n            set \r\n            TFORECASTDATA.CONSUMEDQUANTITY=0\r\n            from \r\n            (\r\n            Select  b.itemid,A.FORECASTID\r\n            from \r\n            MFORECAST a,TFORECASTDATA b,MMASTERSCHEDULEDETAIL c,TMMDETAIL d\r\n            where 1=1\r\n            and a.FORECASTID=b.FORECASTID\r\n            and b.ITEMID=c.ITEMID\r\n            and a.ISFORECASTCONSUME=0\r\n            and b.ITEMID=d.ITEMID\r\n            and d.ISFORECASTCONSUME=0\r\n            and c.SOURCEOBJECTTYPEID= -1899997952\r\n            and c.SOURCEOBJECTID=d.documentid\r\n            and c.MASTERSCHEDULEID=:masterscheduleid\r\n            group by b.itemid,A.FORECASTID)sub,MFORECAST forecast\r\n            where 1=1\r\n            and sub.FORECASTID=TFORECASTDATA.FORECASTID\r\n            and forecast.FORECASTID=TFORECASTDATA.FORECASTID\r\n            and forecast.ISFORECASTCONSUME=0\r\n            and sub.ITEMID=TFORECASTDATA.ITEMID \r\n";
                    UpdateQuery = UpdateQuery.Replace(":masterscheduleid", MasterScheduleFilterDTO.MasterScheduleId.ToString());
                    #endregion SQL Query
                    GenericLazyLoadingFrameDAL.ExceuteQuery(UpdateQuery, LoginDTO);
                    string UpdateQuery1 = "UPDATE TMMDETAIL \r\n          SET    FORECASTCONSUMEDQUANTITY = 0 \r\n          WHERE  ISFORECASTCONSUME = 0 \r\n\t\t\t AND DOCUMENTID IN(SELECT DOCUMENTID \r\n\t\t\t   FROM   TMMHEAD \r\n\t\t\t\t WHERE  DOCUMENTID IN (SELECT SOURCEOBJECTID\r\n\t\t\t\t\t FROM   MMASTERSCHEDULEDETAIL a,\r\n\t\t\t\t\t\tTFORECASTDATA b,\r\n\t\t\t\t\t\tMFORECAST c\r\n\t\t\t\t\t\tWHERE  a.MASTERSCHEDULEID =:masterscheduleid\r\n\t\t\t\t\t\tAND a.ITEMID = b.ITEMID\r\n\t\t\t\t\t\tAND b.FORECASTID = c.FORECASTID\r\n\t\t\t\t\t\tAND c.ISFORECASTCONSUME = 0\r\n\t\t\t\t\t\tAND SOURCEOBJECTTYPEID = -1899997952))  \r\n";
                    UpdateQuery = UpdateQuery1.Replace(":masterscheduleid", MasterScheduleFilterDTO.MasterScheduleId.ToString());
                    GenericLazyLoadingFrameDAL.ExceuteQuery(UpdateQuery, LoginDTO);

                }
                else if (MasterScheduleFilterDTO.SourceType == 5)
                {
                    #region SQL Query
                    // Source type 5 runs the same two resets as source type 2, in the same order.
                    // Source types 0, 3 and 6 run no reset at all.
                    string UpdateQuery = "update\r\n            TFORECASTDATA\r\n\r\n            set \r\n            TFORECASTDATA.CONSUMEDQUANTITY=0\r\n            from \r\n            (\r\n            Select  b.itemid,A.FORECASTID\r\n            from \r\n            MFORECAST a,TFORECASTDATA b,MMASTERSCHEDULEDETAIL c,TMMDETAIL d\r\n            where 1=1\r\n            and a.FORECASTID=b.FORECASTID\r\n            and b.ITEMID=c.ITEMID\r\n            and a.ISFORECASTCONSUME=0\r\n            and b.ITEMID=d.ITEMID\r\n            and d.ISFORECASTCONSUME=0\r\n            and c.SOURCEOBJECTTYPEID= -1899997952\r\n            and c.SOURCEOBJECTID=d.documentid\r\n            and c.MASTERSCHEDULEID=:masterscheduleid\r\n            group by b.itemid,A.FORECASTID)sub,MFORECAST forecast\r\n            where 1=1\r\n            and sub.FORECASTID=TFORECASTDATA.FORECASTID\r\n            and forecast.FORECASTID=TFORECASTDATA.FORECASTID\r\n            and forecast.ISFORECASTCONSUME=0\r\n            and sub.ITEMID=TFORECASTDATA.ITEMID \r\n";
                    UpdateQuery = UpdateQuery.Replace(":masterscheduleid", MasterScheduleFilterDTO.MasterScheduleId.ToString());
                    #endregion SQL Query
                    GenericLazyLoadingFrameDAL.ExceuteQuery(UpdateQuery, LoginDTO);
                    string UpdateQuery1 = "UPDATE TMMDETAIL \r\n          SET    FORECASTCONSUMEDQUANTITY = 0 \r\n          WHERE  ISFORECASTCONSUME = 0 \r\n\t\t\t AND DOCUMENTID IN(SELECT DOCUMENTID \r\n\t\t\t   FROM   TMMHEAD \r\n\t\t\t\t WHERE  DOCUMENTID IN (SELECT SOURCEOBJECTID\r\n\t\t\t\t\t FROM   MMASTERSCHEDULEDETAIL a,\r\n\t\t\t\t\t\tTFORECASTDATA b,\r\n\t\t\t\t\t\tMFORECAST c\r\n\t\t\t\t\t\tWHERE  a.MASTERSCHEDULEID =:masterscheduleid\r\n\t\t\t\t\t\tAND a.ITEMID = b.ITEMID\r\n\t\t\t\t\t\tAND b.FORECASTID = c.FORECASTID\r\n\t\t\t\t\t\tAND c.ISFORECASTCONSUME = 0\r\n\t\t\t\t\t\tAND SOURCEOBJECTTYPEID = -1899997952))  \r\n";
                    UpdateQuery = UpdateQuery1.Replace(":masterscheduleid", MasterScheduleFilterDTO.MasterScheduleId.ToString());
                    GenericLazyLoadingFrameDAL.ExceuteQuery(UpdateQuery, LoginDTO);
                    
                }

                // Only rows with MRPRUNID -1 are removed. These are the rows a load creates, so
                // rows tied to an MRP run survive a reload.
                string UpdateQueryForDelete = "Delete From MMASTERSCHEDULEDETAIL where MASTERSCHEDULEID=:masterscheduleid and MRPRUNID=-1";
                // The delete runs for every source type, including 0, 3 and 6, which have no reset
                // step above.
                UpdateQueryForDelete = UpdateQueryForDelete.Replace(":masterscheduleid", MasterScheduleFilterDTO.MasterScheduleId.ToString());
                GenericLazyLoadingFrameDAL.ExceuteQuery(UpdateQueryForDelete, LoginDTO);
                // The reset and delete are committed before any insert. Each later step opens its
                // own session, so a failure afterwards leaves the cleared state in place.
                GenericLazyLoadingFrameDAL.Commit();

               

                // Setting this to 2 before the new sessions are opened is the same pattern
                // SaveMasterScheduleDetailBasedOnQty follows. The value is set back to 0 only on
                // success.
                LoginDTO.IsTransactionBeginRequired = 2;


                // Source type 0 loads only forecast lines. It counts the open lines in the OU,
                // reserves ids, inserts the chosen forecast's open lines with one INSERT ...
                // SELECT, and marks those lines consumed.
                if (MasterScheduleFilterDTO.SourceType == 0)
                {
                   

                    // A fresh session is needed here because the first one was committed above.
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    #region SQL Query
                    string strtotalcount = "Select\r\n                Count(*)\r\n                from\r\n                MFORECAST a,TFORECASTDATA b\r\n                where 1=1 \r\n                and b.ouid=:ouid\r\n                and a.FORECASTID=b.FORECASTID and (b.QUANTITY-b.CONSUMEDQUANTITY)>0 and b.FCSTATUS=0 \r\n";
                    // The count covers open lines of all forecasts in the OU. The insert is
                    // limited to the chosen forecast and the item filter, so the reserved block
                    // can be larger than the number of rows inserted.
                    strtotalcount = strtotalcount.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                    int Totalcount = GenericLazyLoadingFrameDAL.TotalCountSql(strtotalcount, LoginDTO, false);
                    #endregion SQL Query
                    if (Totalcount == 0)
                    {
                        Flag = true;
                    }

                    // Ids are reserved for the counted rows plus 10 spare. The insert numbers rows
                    // as autoid plus ROW_NUMBER, which starts at 1. Example: a start number of 500
                    // with 3 rows gives ids 501 to 503, all inside the reserved block.
                    AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(Totalcount + 10, "MASTERSCHEDULEDETAIL", LoginDTO);
                    // A new session replaces the one that made the reservation. The reserved
                    // StartNumber stays in AutoNumberDTO and is used by the insert.
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    #region SQL Query
                    // SLNO continues after the highest serial number already in this schedule.
                    // Example: a max SLNO of 12 gives new rows 13, 14 and so on.
                    strtotalcount = "insert into  MMASTERSCHEDULEDETAIL \r\n            (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,\r\n            DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,\r\n            TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,\r\n            MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)\r\n                Select       \r\n            (:autoid+ROW_NUMBER () OVER(ORDER BY b.itemid ))         as MASTERSCHEDULEDETAILID,\r\n            :masterscheduleid as MASTERSCHEDULEID,\r\n            (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY b.itemid )) as SLNO,\r\n            b.ITEMID,\r\n            b.SKUID,\r\n            0  as SourceType,\r\n            -1 as SourceObjectTypeid,\r\n            -1 as SourceObjectid,\r\n                b.FORECASTFROMDATE,\r\n            b.FORECASTTODATE,\r\n            1 as Days,\r\n                b.QUANTITY-b.CONSUMEDQUANTITY as DailyQunatity,\r\n                b.QUANTITY-b.CONSUMEDQUANTITY as TOTALQUANTITY,\r\n                b.QUANTITY-b.CONSUMEDQUANTITY as PLANNEDQUANTITY,\r\n                b.QUANTITY-b.CONSUMEDQUANTITY as BALANCEQUANTITY,\r\n                b.PARTYID,\r\n                b.ALLOCATIONID,\r\n                b.TASKID,\r\n                'Forecast',\r\n\r\n                0 as RELIEF,\r\n                b.CONSUMEDQUANTITY as CONSUMEDQUANTITY\r\n                ,''  as REFERENCENUMBER,\r\n                '1899-01-01' as REFERENCEDATE\r\n            ,-1 as MRPRUNID\r\n            ,:userid as CREATEDBYID\r\n            ,getdate() as CREATEDON\r\n            ,:userid as MODIFIEDBYID\r\n            ,getdate() as MODIFIEDON\r\n\r\n            from\r\n            MFORECAST a,TFORECASTDATA b\r\n            where 1=1 \r\n            and b.ouid=:ouid\r\n            and a.FORECASTID=b.FORECASTID and (b.QUANTITY-b.CONSUMEDQUANTITY)>0 and b.FCSTATUS=0  \r\n            and a.FORECASTID=:forcastid \r\n";
                    // With ItemIds empty after SafeIdList, no item clause is added and every open
                    // line of the chosen forecast is inserted.
                    if (MasterScheduleFilterDTO.ItemIds != "")
                    {
                        strtotalcount = strtotalcount + "and b.ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                    }
                    // Names and values are paired by index, and ChangedByNamedParam returns the
                    // text with each colon placeholder replaced by the value at the same position.
                    // Each inserted row takes QUANTITY less CONSUMEDQUANTITY as daily, total,
                    // planned and balance quantity, so a line of 100 with 30 consumed gives 70 in
                    // all four columns.
                    string[] parameternames = { "autoid", "masterscheduleid", "forcastid", "ouid", "userid" };
                    object[] parametervalues = { AutoNumberDTO.StartNumber, MasterScheduleFilterDTO.MasterScheduleId, MasterScheduleFilterDTO.ForeCastId, LoginDTO.WorkOUId, LoginDTO.UserId };
                    strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternames, parametervalues);
                    #endregion SQL Query
                    // When Totalcount is 0 the insert still runs but selects nothing, since its
                    // filter is narrower than the count's.
                    GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalcount, LoginDTO);

                    if (Totalcount != 0)
                    {
                        #region SQL Query
                        // After forecast lines are copied in, they are marked fully consumed with
                        // status 1. This keeps a later load from picking them up again through the
                        // QUANTITY-CONSUMEDQUANTITY>0 and FCSTATUS=0 filter.
                        strtotalcount = " UPDATE TFORECASTDATA set CONSUMEDQUANTITY=QUANTITY,FCSTATUS=1 WHERE FORECASTID=:forcastid and FCSTATUS=0 \r\n";
                        // Only the forcastid placeholder occurs in this statement. LoadForeCast
                        // later copies fully consumed lines into the next version at full
                        // quantity, so a line of 100 marked consumed 100 here comes back as an
                        // open line of 100 in the new version.
                        strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternames, parametervalues);
                        #endregion SQL Query
                        // The same item clause as the insert limits the consumed marking to
                        // exactly the lines that were copied.
                        if (MasterScheduleFilterDTO.ItemIds != "")
                        {
                            strtotalcount = strtotalcount + " and ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                        }
                        GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalcount, LoginDTO);
                    }

                    // One commit stores the inserted rows and their marking together, so a failure
                    // before it leaves neither behind.
                    GenericLazyLoadingFrameDAL.Commit();
                }
                else if (MasterScheduleFilterDTO.SourceType == 1)
                {
                    // Source type 1 loads open sales-order lines. One aggregate query finds them,
                    // and each result becomes a detail DTO. Forecast consumption is then written
                    // in this session, and the DTOs are saved through MasterScheduelDetailSave
                    // after the commit. conditiononinvoice collects the optional AND clauses as
                    // text, which later replace the :replacefield placeholder placed just before
                    // GROUP BY.
                    string conditiononinvoice = "";

                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    #region Sql Query

                    // GoodQuantity sums the pending quantities, and the SUM(0) subtraction removes
                    // nothing. ScheduleQuantity takes the cumulative schedule less received
                    // quantity, floored at 0 and capped at the schedule quantity. Example:
                    // cumulative 150, received 120 and schedule 50 give 30, while cumulative 100
                    // with 120 received gives 0. With no running-schedule match, both comparisons
                    // are unknown, and the full schedule quantity is used.
                    string GetSQl_Query = "select  \r\n            dtl.ItemId as ItemId,dtl.SKUID as SkuId,dtl.DocumentId as DocumentId,head.DOCUMENTNUMBER as DocumentNumber,head.DOCUMENTDATE as DocumentDate,\r\n            (SUM(ISNULL( pendingalloc.PENDINGQUANTITY,0))-ISNULL(SUM(0),0)) as GoodQuantity,\r\n    \r\n         isnull(     sum(   case when ((CUM_Schedule - RecdQty) <= 0) then 0\r\n          when ((CUM_Schedule - RecdQty) <= sch.ScheduleQuantity)  then CUM_Schedule-RecdQty else  sch.ScheduleQuantity  end ),0) - ISNULL(SUM(0),0) as ScheduleQuantity,\r\n\r\n            dtl.PLANDELIVERYDATE as DeliveryDate,\r\n             case when  sch.SCHEDULEDATE IS  null then '1800-01-01' else  sch.SCHEDULEDATE  end  as ScheduleDate,\r\n           head.Partyid as PartyId ,head.AllocationId as AllocationId,dtl.ISFORECASTCONSUME  as ISForeCastConsume \r\n           ,case when class.BIZTRANSACTIONCLASSID=-1799999905 then 1 else 5 end as DetailSourceType \r\n  \r\n          from\r\n               TMMhead head,\r\n               TMMDetail dtl \r\n               left outer join TMMSCHEDULE sch on(dtl.DOCUMENTDETAILID=sch.DOCUMENTDETAILID and dtl.DOCUMENTID=sch.DOCUMENTID)\r\n          left outer join (\r\n           Select \r\n           mmdetail.DOCUMENTDETAILID, mmdetail.DOCUMENTID,sch.MMSCHEDULEID,\r\n           case when sch.ScheduleQuantity IS null then mmdetail.goodquantity  else  sch.ScheduleQuantity end as ScheduleQuantity,\r\n          mmdetail.TransactionActualQuantity - pendingalloc.PendingQuantity as  RecdQty,\r\n          (SELECT SUM(tmmschedule.ScheduleQuantity)  FROM TMMSCHEDULE tmmschedule WHERE (tmmschedule.documentdetailid=sch.documentdetailid and tmmschedule.slno<=sch.slno))  as CUM_Schedule\r\n          From \r\n          TMMSCHEDULE sch,TmmDetail mmdetail,\r\n--TALLOCATION alloc,\r\n--VPENDINGALLOCATION pendingalloc \r\nTPENDINGALLOCATION pendingalloc  \r\n          where sch.DOCUMENTDETAILID=mmdetail.DOCUMENTDETAILID\r\n          and   sch.documentid=mmdetail.documentid       \r\n         -- and mmdetail.DOCUMENTDETAILID=alloc.OBJECTID\r\n      -- and mmdetail.DOCUMENTID=alloc.OBJECTHEADERID\r\n       --   and alloc.AllocationId=pendingalloc.ALLOTEDALLOCATIONID\r\nand mmdetail.DOCUMENTID=pendingalloc.OBJECTHEADERID\r\nand mmdetail.DOCUMENTDETAILID=pendingalloc.OBJECTID\r\nand pendingalloc.OBJECTHEADERTYPEID = -1899997952 \r\nand pendingalloc.OBJECTTYPEID=-1899997854\r\n\r\n          and pendingalloc.AllocationNature IN(1)\r\n           and pendingalloc.PendingQuantity > 0       \r\n          )runnningsch  on(runnningsch.MMSCHEDULEID=sch.MMSCHEDULEID)\r\n       ,Mbiztransactiontype biztype,mitem item,MBIZTRANSACTION biztransaction,MBIZTRANSACTIONCLASS class\r\n         --  ,TALLOCATION alloc,VPENDINGALLOCATION pendingalloc\r\n,TPENDINGALLOCATION pendingalloc \r\n         where head.documentid=dtl.documentid and head.status=1--only Active\r\n         and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n         and item.Itemid=dtl.itemid\r\n         and biztype.BIZTRANSACTIONID=biztransaction.BIZTRANSACTIONID\r\n         and biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID\r\n \r\n          and biztype.INCLUDEFORPLANNING=0 --only Include for planning Type should load\r\nand dtl.DOCUMENTID=pendingalloc.OBJECTHEADERID\r\nand dtl.DOCUMENTDETAILID=pendingalloc.OBJECTID\r\nand pendingalloc.OBJECTHEADERTYPEID = -1899997952 \r\nand pendingalloc.OBJECTTYPEID=-1899997854\r\n\r\n       \r\n     \r\n          \r\n          --and dtl.FORECASTCONSUMEDQUANTITY>0--Need to load all document either FORECASTCONSUMEDQUANTITY is 0 or Nonzero done by Kiran on 13 Oct 2022 after discussion with Suresh\r\n\r\n         and pendingalloc.AllocationNature IN(0,1)\r\n         and pendingalloc.PendingQuantity > 0\r\n\r\n\r\n\r\n         :replacefield\r\n\r\n         GROUP BY  class.BIZTRANSACTIONCLASSID,dtl.ItemId ,dtl.SKUID ,dtl.DocumentId,head.DOCUMENTNUMBER,head.DOCUMENTDATE,dtl.PLANDELIVERYDATE,sch.SCHEDULEDATE ,head.Partyid ,head.AllocationId,dtl.ISFORECASTCONSUME,dtl.FORECASTCONSUMEDQUANTITY \r\n";

                    // The year 1899 marks a date that was not given. Each bound is added only when
                    // its own date is set.
                    if (MasterScheduleFilterDTO.FromDate.Year != 1899 && MasterScheduleFilterDTO.ToDate.Year == 1899)
                    {
                        // With only FromDate set, just the lower bound is added.
                        string FromDate = MasterScheduleFilterDTO.FromDate.ToString("yyyy/MM/dd");
                        conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE>='" + FromDate + "'\r\n";
                    }

                    // When ToDate is set, both bounds are added if FromDate is also set, and
                    // otherwise only the upper bound. The first if handles FromDate alone, so no
                    // case adds the same bound twice.
                    if (MasterScheduleFilterDTO.ToDate.Year != 1899)
                    {
                        string FromDate = MasterScheduleFilterDTO.FromDate.ToString("yyyy/MM/dd");
                        string ToDate = MasterScheduleFilterDTO.ToDate.ToString("yyyy/MM/dd");
                        if (MasterScheduleFilterDTO.FromDate.Year != 1899)
                        {
                            conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE>='" + FromDate + "'\r\n";
                            conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE<='" + ToDate + "'\r\n";
                        }
                        else
                        {
                            conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE<='" + ToDate + "'\r\n";
                        }
                    }

                    if (MasterScheduleFilterDTO.SalesOrderIds != "")
                    {
                        conditiononinvoice = conditiononinvoice + "and head.DOCUMENTID in(" + MasterScheduleFilterDTO.SalesOrderIds + ")\r\n";
                    }

                    if (MasterScheduleFilterDTO.ItemIds != "")
                    {
                        conditiononinvoice = conditiononinvoice + "and dtl.ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                    }

                    // In source type 1 the type clause is skipped for "-1" as well as for an empty
                    // list. The other sales-order branches skip it only for an empty list.
                    if (MasterScheduleFilterDTO.BizTransactionTypeId != "-1" && MasterScheduleFilterDTO.BizTransactionTypeId != "")
                    {
                        conditiononinvoice = conditiononinvoice + "and head.BizTransactionTypeId in(" + MasterScheduleFilterDTO.BizTransactionTypeId + ")\r\n";
                    }

                    // BizTransactionId is a single int, so this clause holds one value, and -1
                    // adds no clause.
                    if (MasterScheduleFilterDTO.BizTransactionId != -1)
                    {
                        conditiononinvoice = conditiononinvoice + "and biztransaction.BIZTRANSACTIONID in(" + MasterScheduleFilterDTO.BizTransactionId.ToString() + ")\r\n";
                    }

                    // The class list is compared with "-1" rather than with empty text, unlike the
                    // item and order lists.
                    if (MasterScheduleFilterDTO.BizTransactionClassId != "-1")
                    {
                        conditiononinvoice = conditiononinvoice + "and class.BIZTRANSACTIONCLASSID in(" + MasterScheduleFilterDTO.BizTransactionClassId + ")\r\n";
                    }

                    // With WorkOUId -1 no OU clause is added. Otherwise only transaction types of
                    // the working OU qualify.
                    if (LoginDTO.WorkOUId != -1)
                    {
                        conditiononinvoice = conditiononinvoice + "and biztype.OUID in(" + LoginDTO.WorkOUId.ToString() + ")\r\n";
                    }

                    // The single replacement puts the whole clause text in place of :replacefield,
                    // so all the optional filters enter the query as text in one step.
                    string[] parameternameforMasterScheduleload = { "replacefield" };
                    object[] parametervaluesMasterScheduleload = { conditiononinvoice };
                    GetSQl_Query = CommonFunctionFrameDAL.ChangedByNamedParam(GetSQl_Query, parameternameforMasterScheduleload, parametervaluesMasterScheduleload);
                    #endregion Sql Query
                    // Results are read as MasterScheduleLoadDTO. Aliases in the SELECT list, such
                    // as GoodQuantity, ScheduleDate and ISForeCastConsume, are the fields the loop
                    // below reads.
                    IList<MasterScheduleLoadDTO> indentMateralMasterScheduleLoadDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MasterScheduleLoadDTO>(GetSQl_Query, LoginDTO, -1, -1);

                    // DTOs are only collected here. The detail rows are saved after the
                    // consumption updates have been committed.
                    List<MasterScheduleDetailDTO> MasterScheduleDetailDTOCollection = new List<MasterScheduleDetailDTO>();

                    // Count is the result row index. Serial numbers run 1, 2, 3 in query order and
                    // start again at 1 on every load.
                    for (int Count = 0; Count < indentMateralMasterScheduleLoadDTOs.Count; Count++)
                    {
                        MasterScheduleDetailDTO MasterScheduleDetailDTO = new MasterScheduleDetailDTO();
                        MasterScheduleDetailDTO.MasterScheduleId = MasterScheduleFilterDTO.MasterScheduleId;
                        // Convert.ToInt16 makes the serial number throw past 32766 rows, which
                        // sets a limit on how many rows one load can hold.
                        MasterScheduleDetailDTO.MasterScheduleDetailSlNo = Convert.ToInt16(Count + 1);
                        // The GROUP BY includes SKU, so lines of one item with different SKUs
                        // arrive as separate rows and become separate detail rows.
                        MasterScheduleDetailDTO.ItemId = indentMateralMasterScheduleLoadDTOs[Count].ItemId;
                        MasterScheduleDetailDTO.SKUId = indentMateralMasterScheduleLoadDTOs[Count].SkuId;
                        // The query gives DetailSourceType 1 for one class and 5 for every other
                        // class, and the value is narrowed to a byte here.
                        MasterScheduleDetailDTO.MasterScheduleDetailSourceType = Convert.ToByte(indentMateralMasterScheduleLoadDTOs[Count].DetailSourceType);
                        // This fixed source object type id matches the SOURCEOBJECTTYPEID value
                        // that the reset queries at the top of this method look for.
                        MasterScheduleDetailDTO.SourceObjectTypeId = -1899997952;
                        // The order's document id becomes the source object id. The TMMDETAIL
                        // reset uses it through SOURCEOBJECTID to find the lines to clear on the
                        // next reload.
                        MasterScheduleDetailDTO.MasterScheduleDetailSourceObjectId = indentMateralMasterScheduleLoadDTOs[Count].DocumentId;
                        MasterScheduleDetailDTO.MasterScheduleDetailReferenceNumber = indentMateralMasterScheduleLoadDTOs[Count].DocumentNumber;
                        MasterScheduleDetailDTO.MasterScheduleDetailReferenceDate = indentMateralMasterScheduleLoadDTOs[Count].DocumentDate;

                        // The query returns 1800-01-01 when a line has no schedule row. In that
                        // case the plan delivery date and the whole pending good quantity are
                        // used, and otherwise the schedule date and the schedule quantity.
                        if (indentMateralMasterScheduleLoadDTOs[Count].ScheduleDate.Year == 1800)
                        {
                            // Formatting to yyyy/MM/dd and parsing back removes the time part, so
                            // DateFrom and DateTo compare as whole days.
                            MasterScheduleDetailDTO.MasterScheduleDetailDateFrom = Convert.ToDateTime(indentMateralMasterScheduleLoadDTOs[Count].DeliveryDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDateTo = Convert.ToDateTime(indentMateralMasterScheduleLoadDTOs[Count].DeliveryDate.ToString("yyyy/MM/dd"));
                            // Daily and planned quantity start at 0 in both cases. The set-based
                            // forecast and safety-stock inserts instead fill every quantity
                            // column.
                            MasterScheduleDetailDTO.MasterScheduleDetailDailyQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity = Convert.ToDouble(indentMateralMasterScheduleLoadDTOs[Count].GoodQuantity);
                            MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity = 0;
                            // With planned quantity 0, balance equals total. Example: a total of
                            // 25 gives a balance of 25.
                            MasterScheduleDetailDTO.MasterScheduleDetailBalanceQuantity = MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity - MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity;

                        }
                        else
                        {
                            MasterScheduleDetailDTO.MasterScheduleDetailDateFrom = Convert.ToDateTime(indentMateralMasterScheduleLoadDTOs[Count].ScheduleDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDateTo = Convert.ToDateTime(indentMateralMasterScheduleLoadDTOs[Count].ScheduleDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDailyQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity = Convert.ToDouble(indentMateralMasterScheduleLoadDTOs[Count].ScheduleQuantity);
                            MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailBalanceQuantity = MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity - MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity;
                        }

                        // Days counts both ends, so the same from and to date gives 1.
                        // Convert.ToInt16 throws if the span exceeds 32766 days.
                        MasterScheduleDetailDTO.MasterScheduleDetailDays = Convert.ToInt16((MasterScheduleDetailDTO.MasterScheduleDetailDateTo - MasterScheduleDetailDTO.MasterScheduleDetailDateFrom).Days + 1);
                        // Party and allocation come from the order header, not from the order
                        // line.
                        MasterScheduleDetailDTO.PartyId = indentMateralMasterScheduleLoadDTOs[Count].PartyId;
                        MasterScheduleDetailDTO.AllocationId = indentMateralMasterScheduleLoadDTOs[Count].AllocationId;
                        // Task id -1, the remark text and relief 0 are the same for every loaded
                        // sales-order row.
                        MasterScheduleDetailDTO.MasterScheduleDetailTaskId = -1;
                        MasterScheduleDetailDTO.MasterScheduleDetailRemarks = "Sales Order";
                        MasterScheduleDetailDTO.MasterScheduleDetailRelief = 0;
                        MasterScheduleDetailDTOCollection.Add(MasterScheduleDetailDTO);

                        // Only lines not already flagged for forecast consumption are consumed
                        // against the forecast chosen in the filter.
                        if (indentMateralMasterScheduleLoadDTOs[Count].ISForeCastConsume == 0)
                        {
                            string update = string.Empty;
                            // The open lines of the chosen forecast for this item are read with
                            // their remaining quantity. Only lines with something left and status
                            // 0 qualify, and one forecast can return several of them.
                            update = "Select a.FORECASTDATAID as Id,a.ItemId as ItemId, (a.Quantity-a.CONSUMEDQUANTITY)  as RemainingQuantity  \r\n          From TFORECASTDATA a ,MForeCast b\r\n          where 1=1\r\n          and a.FORECASTID=b.FORECASTID \r\n          and a.ouid=:ouid\r\n          and b.ISFORECASTCONSUME=0 \r\n          and  (a.Quantity-a.CONSUMEDQUANTITY) >0 and a.FCSTATUS=0\r\n          and ItemId=:itemid  and b.FORECASTID=:forecastid\r\n";

                            // Names and values are paired by index, so the item, OU and forecast
                            // ids fill :itemid, :ouid and :forecastid.
                            string[] parametrnamesforForecast = { "itemid", "ouid", "forecastid" };
                            object[] parametervaluesForForecast = { indentMateralMasterScheduleLoadDTOs[Count].ItemId, LoginDTO.WorkOUId, MasterScheduleFilterDTO.ForeCastId };

                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parametrnamesforForecast, parametervaluesForForecast);
                            IList<ForcastDataLoadDTO> forcastDataLoadDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ForcastDataLoadDTO>(update, LoginDTO, -1, -1);

                            // If the forecast has no open line for the item, nothing is consumed.
                            // The detail DTO was already added above and is still saved.
                            if (forcastDataLoadDTOs.Count > 0)
                            {
                                for (int CountForeCast = 0; CountForeCast < forcastDataLoadDTOs.Count; CountForeCast++)
                                {
                                    // For each forecast line, the detail rows of this order
                                    // document and item are read again. Each read comes after the
                                    // consumption written for the previous forecast line.
                                    update = "select\r\n               mmdetail.DocumentDetailId as Id ,\r\n\t\t       mmdetail.ForecastConsumedQuantity as ForecastConsumedQuantity,\r\n\t\t       mmdetail.GoodQuantity as GoodQuantity \r\n               from\r\n                TMMHead mmhead,TMMDetail mmdetail,MBIZTRANSACTIONTYPE biztype \r\n               where 1=1 \r\n\t\t       and mmhead.DocumentId=mmdetail.DocumentId \r\n\t\t       and mmhead.DocumentId=:documentid \r\n\t\t       and mmdetail.ItemId=:itemid \r\n\t\t       and mmhead.BIZTRANSACTIONTYPEID= biztype.BIZTRANSACTIONTYPEID \r\n\t\t       and mmhead.ouid=:ouid  \r\n";
                                    string[] parameternamesForMM = { "documentid", "itemid", "biztransactiontypeid", "ouid" };
                                    object[] parameterdivalueForMM = { indentMateralMasterScheduleLoadDTOs[Count].DocumentId, indentMateralMasterScheduleLoadDTOs[Count].ItemId, MasterScheduleFilterDTO.BizTransactionTypeId, LoginDTO.WorkOUId };
                                    update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameternamesForMM, parameterdivalueForMM);

                                    // The type, class and transaction clauses are repeated on this
                                    // query so consumption stays within the kinds of transaction
                                    // the load selected.
                                    if (MasterScheduleFilterDTO.BizTransactionTypeId != "")
                                    {
                                        update = update + "and biztype.BIZTRANSACTIONTYPEID in (" + MasterScheduleFilterDTO.BizTransactionTypeId + ")\r\n";
                                    }
                                    if (MasterScheduleFilterDTO.BizTransactionClassId != "-1")
                                    {
                                        update = update + "and biztype.BIZTRANSACTIONCLASSID in(" + MasterScheduleFilterDTO.BizTransactionClassId + ")\r\n";
                                    }
                                    if (MasterScheduleFilterDTO.BizTransactionId != -1)
                                    {
                                        update = update + "and biztype.BIZTRANSACTIONID in(" + MasterScheduleFilterDTO.BizTransactionId.ToString() + ")\r\n";
                                    }

                                    IList<MMDetailConsumedQuantityDTO> MMDetail = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMDetailConsumedQuantityDTO>(update, LoginDTO, -1, -1);

                                    double qty = 0;
                                    // qty is what remains of this forecast line. It shrinks as
                                    // detail rows consume it, and the loop stops once it is no
                                    // longer positive.
                                    qty = Convert.ToDouble(forcastDataLoadDTOs[CountForeCast].RemainingQuantity);

                                    decimal goodquantity = 0;
                                    // ConsumedQunatity is set only in the branch where the
                                    // forecast runs out. Until then it keeps its starting value of
                                    // 0.
                                    double ConsumedQunatity = 0;

                                    for (int row = 0; row < MMDetail.Count && qty > 0; row++)
                                    {
                                        // A row whose open quantity is 0 leaves qty unchanged, and
                                        // both of its updates add 0.
                                        goodquantity = MMDetail[row].GoodQuantity - MMDetail[row].ForecastConsumedQuantity;


                                        // The same consumption rule applies as in the other
                                        // sales-order loads. A positive difference consumes the
                                        // whole open row quantity, otherwise only the remaining
                                        // forecast, for example 100 against rows of 30, 50 and 40
                                        // gives 30, 50 and 20.
                                        if (qty - Convert.ToDouble(goodquantity) > 0)
                                        {
                                            qty = qty - Convert.ToDouble(goodquantity);

                                        }
                                        else
                                        {
                                            ConsumedQunatity = qty;
                                            qty = qty - Convert.ToDouble(goodquantity);
                                        }

                                        // While qty stays positive, the detail row is charged its
                                        // whole open quantity. Once qty drops to zero or below,
                                        // the row is charged ConsumedQunatity instead. In the 100
                                        // example, the rows of 30 and 50 are charged in full and
                                        // the row of 40 gets 20.
                                        if (qty > 0)
                                        {
                                            update = "Update TMMDETAIL SET FORECASTCONSUMEDQUANTITY=FORECASTCONSUMEDQUANTITY+:forecastconsumedquantity where Documentdetailid=:id";
                                            string[] parameterna = { "id", "forecastconsumedquantity" };
                                            object[] parametervalue = { MMDetail[row].Id, goodquantity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }
                                        else
                                        {
                                            update = "Update TMMDETAIL SET FORECASTCONSUMEDQUANTITY=FORECASTCONSUMEDQUANTITY+:forecastconsumedquantity where Documentdetailid=:id";
                                            string[] parameterna = { "id", "forecastconsumedquantity" };
                                            object[] parametervalue = { MMDetail[row].Id, ConsumedQunatity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }

                                        // The forecast line is updated inside the row loop, once
                                        // for each detail row, with the same amount that row
                                        // received. In the 100 example it gains 30, 50 and 20,
                                        // reaching 100.
                                        if (qty <= 0)
                                        {
                                            update = "update TFORECASTDATA set CONSUMEDQUANTITY=CONSUMEDQUANTITY+:consumedqunatity,FCSTATUS=0 where FORECASTDATAID=:id";
                                            string[] parameterna = { "id", "consumedqunatity" };
                                            object[] parametervalue = { forcastDataLoadDTOs[CountForeCast].Id, ConsumedQunatity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }
                                        else
                                        {
                                            update = "update TFORECASTDATA set CONSUMEDQUANTITY=CONSUMEDQUANTITY+:consumedqunatity,FCSTATUS=0 where FORECASTDATAID=:id";
                                            string[] parameterna = { "id", "consumedqunatity" };
                                            object[] parametervalue = { forcastDataLoadDTOs[CountForeCast].Id, goodquantity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }
                                    }
                                }
                            }

                        }
                    }

                    // The consumption updates are committed before the detail rows are saved.
                    // MasterScheduelDetailSave uses its own session and transaction.
                    GenericLazyLoadingFrameDAL.Commit();

                    if (MasterScheduleDetailDTOCollection.Count > 0)
                    {
                        // MasterScheduelDetailSave opens and commits its own session. This branch
                        // does not use the committed session in its own variable again.
                        this.MasterScheduelDetailSave(MasterScheduleDetailDTOCollection, LoginDTO);
                    }
                }
                else if (MasterScheduleFilterDTO.SourceType == 2)
                {
                    // Source type 2 first runs the sales-order load of source type 1. It then
                    // inserts the chosen forecast's remaining open lines the way source type 0
                    // does, so both kinds of demand land in the same schedule within one load.
                    string conditiononinvoice = "";

                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    #region Sql Query

                    // The query text is the same as in source type 1.
                    string GetSQl_Query = "select  \r\n            dtl.ItemId as ItemId,dtl.SKUID as SkuId,dtl.DocumentId as DocumentId,head.DOCUMENTNUMBER as DocumentNumber,head.DOCUMENTDATE as DocumentDate,\r\n            (SUM(ISNULL( pendingalloc.PENDINGQUANTITY,0))-ISNULL(SUM(0),0)) as GoodQuantity,\r\n    \r\n         isnull(     sum(   case when ((CUM_Schedule - RecdQty) <= 0) then 0\r\n          when ((CUM_Schedule - RecdQty) <= sch.ScheduleQuantity)  then CUM_Schedule-RecdQty else  sch.ScheduleQuantity  end ),0) - ISNULL(SUM(0),0) as ScheduleQuantity,\r\n\r\n            dtl.PLANDELIVERYDATE as DeliveryDate,\r\n             case when  sch.SCHEDULEDATE IS  null then '1800-01-01' else  sch.SCHEDULEDATE  end  as ScheduleDate,\r\n           head.Partyid as PartyId ,head.AllocationId as AllocationId,dtl.ISFORECASTCONSUME  as ISForeCastConsume \r\n           ,case when class.BIZTRANSACTIONCLASSID=-1799999905 then 1 else 5 end as DetailSourceType \r\n  \r\n          from\r\n               TMMhead head,\r\n               TMMDetail dtl \r\n               left outer join TMMSCHEDULE sch on(dtl.DOCUMENTDETAILID=sch.DOCUMENTDETAILID and dtl.DOCUMENTID=sch.DOCUMENTID)\r\n          left outer join (\r\n           Select \r\n           mmdetail.DOCUMENTDETAILID, mmdetail.DOCUMENTID,sch.MMSCHEDULEID,\r\n           case when sch.ScheduleQuantity IS null then mmdetail.goodquantity  else  sch.ScheduleQuantity end as ScheduleQuantity,\r\n          mmdetail.TransactionActualQuantity - pendingalloc.PendingQuantity as  RecdQty,\r\n          (SELECT SUM(tmmschedule.ScheduleQuantity)  FROM TMMSCHEDULE tmmschedule WHERE (tmmschedule.documentdetailid=sch.documentdetailid and tmmschedule.slno<=sch.slno))  as CUM_Schedule\r\n          From \r\n          TMMSCHEDULE sch,TmmDetail mmdetail,\r\n--TALLOCATION alloc,\r\n--VPENDINGALLOCATION pendingalloc \r\nTPENDINGALLOCATION pendingalloc  \r\n          where sch.DOCUMENTDETAILID=mmdetail.DOCUMENTDETAILID\r\n          and   sch.documentid=mmdetail.documentid       \r\n         -- and mmdetail.DOCUMENTDETAILID=alloc.OBJECTID\r\n      -- and mmdetail.DOCUMENTID=alloc.OBJECTHEADERID\r\n       --   and alloc.AllocationId=pendingalloc.ALLOTEDALLOCATIONID\r\nand mmdetail.DOCUMENTID=pendingalloc.OBJECTHEADERID\r\nand mmdetail.DOCUMENTDETAILID=pendingalloc.OBJECTID\r\nand pendingalloc.OBJECTHEADERTYPEID = -1899997952 \r\nand pendingalloc.OBJECTTYPEID=-1899997854\r\n\r\n          and pendingalloc.AllocationNature IN(1)\r\n           and pendingalloc.PendingQuantity > 0       \r\n          )runnningsch  on(runnningsch.MMSCHEDULEID=sch.MMSCHEDULEID)\r\n       ,Mbiztransactiontype biztype,mitem item,MBIZTRANSACTION biztransaction,MBIZTRANSACTIONCLASS class\r\n         --  ,TALLOCATION alloc,VPENDINGALLOCATION pendingalloc\r\n,TPENDINGALLOCATION pendingalloc \r\n         where head.documentid=dtl.documentid and head.status=1--only Active\r\n         and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n         and item.Itemid=dtl.itemid\r\n         and biztype.BIZTRANSACTIONID=biztransaction.BIZTRANSACTIONID\r\n         and biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID\r\n \r\n          and biztype.INCLUDEFORPLANNING=0 --only Include for planning Type should load\r\nand dtl.DOCUMENTID=pendingalloc.OBJECTHEADERID\r\nand dtl.DOCUMENTDETAILID=pendingalloc.OBJECTID\r\nand pendingalloc.OBJECTHEADERTYPEID = -1899997952 \r\nand pendingalloc.OBJECTTYPEID=-1899997854\r\n\r\n       \r\n     \r\n          \r\n          --and dtl.FORECASTCONSUMEDQUANTITY>0--Need to load all document either FORECASTCONSUMEDQUANTITY is 0 or Nonzero done by Kiran on 13 Oct 2022 after discussion with Suresh\r\n\r\n         and pendingalloc.AllocationNature IN(0,1)\r\n         and pendingalloc.PendingQuantity > 0\r\n\r\n\r\n\r\n         :replacefield\r\n\r\n         GROUP BY  class.BIZTRANSACTIONCLASSID,dtl.ItemId ,dtl.SKUID ,dtl.DocumentId,head.DOCUMENTNUMBER,head.DOCUMENTDATE,dtl.PLANDELIVERYDATE,sch.SCHEDULEDATE ,head.Partyid ,head.AllocationId,dtl.ISFORECASTCONSUME,dtl.FORECASTCONSUMEDQUANTITY \r\n";

                    if (MasterScheduleFilterDTO.FromDate.Year != 1899 && MasterScheduleFilterDTO.ToDate.Year == 1899)
                    {
                        string FromDate = MasterScheduleFilterDTO.FromDate.ToString("yyyy/MM/dd");
                        conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE>='" + FromDate + "'\r\n";
                    }

                    if (MasterScheduleFilterDTO.ToDate.Year != 1899)
                    {
                        string FromDate = MasterScheduleFilterDTO.FromDate.ToString("yyyy/MM/dd");
                        string ToDate = MasterScheduleFilterDTO.ToDate.ToString("yyyy/MM/dd");
                        if (MasterScheduleFilterDTO.FromDate.Year != 1899)
                        {
                            conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE>='" + FromDate + "'\r\n";
                            conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE<='" + ToDate + "'\r\n";
                        }
                        else
                        {
                            conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE<='" + ToDate + "'\r\n";
                        }
                    }

                    if (MasterScheduleFilterDTO.SalesOrderIds != "")
                    {
                        conditiononinvoice = conditiononinvoice + "and head.DOCUMENTID in(" + MasterScheduleFilterDTO.SalesOrderIds + ")\r\n";
                    }

                    if (MasterScheduleFilterDTO.ItemIds != "")
                    {
                        conditiononinvoice = conditiononinvoice + "and dtl.ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                    }

                    // Here the type clause is skipped only when the list is empty.
                    if (MasterScheduleFilterDTO.BizTransactionTypeId != "")
                    {
                        conditiononinvoice = conditiononinvoice + "and head.BizTransactionTypeId in(" + MasterScheduleFilterDTO.BizTransactionTypeId + ")\r\n";
                    }

                    if (MasterScheduleFilterDTO.BizTransactionId != -1)
                    {
                        conditiononinvoice = conditiononinvoice + "and biztransaction.BIZTRANSACTIONID in(" + MasterScheduleFilterDTO.BizTransactionId.ToString() + ")\r\n";
                    }

                    if (MasterScheduleFilterDTO.BizTransactionClassId != "-1")
                    {
                        conditiononinvoice = conditiononinvoice + "and class.BIZTRANSACTIONCLASSID in(" + MasterScheduleFilterDTO.BizTransactionClassId + ")\r\n";
                    }

                    if (LoginDTO.WorkOUId != -1)
                    {
                        conditiononinvoice = conditiononinvoice + "and biztype.OUID in(" + LoginDTO.WorkOUId.ToString() + ")\r\n";
                    }

                    string[] parameternameforMasterScheduleload = { "replacefield" };
                    object[] parametervaluesMasterScheduleload = { conditiononinvoice };
                    GetSQl_Query = CommonFunctionFrameDAL.ChangedByNamedParam(GetSQl_Query, parameternameforMasterScheduleload, parametervaluesMasterScheduleload);
                    #endregion Sql Query
                    IList<MasterScheduleLoadDTO> MasterScheduleLoadDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MasterScheduleLoadDTO>(GetSQl_Query, LoginDTO, -1, -1);

                    // For sales-order loads, an empty result stops the whole load with an error.
                    // Source type 1 just saves nothing in that case.
                    if (MasterScheduleLoadDTOs.Count == 0)
                    {
                        throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("There is no Record to post..");
                    }

                    List<MasterScheduleDetailDTO> MasterScheduleDetailLoadCollection = new List<MasterScheduleDetailDTO>();

                    // The DTO building below matches source type 1 field for field.
                    for (int Count = 0; Count < MasterScheduleLoadDTOs.Count; Count++)
                    {
                        MasterScheduleDetailDTO MasterScheduleDetailDTO = new MasterScheduleDetailDTO();
                        MasterScheduleDetailDTO.MasterScheduleId = MasterScheduleFilterDTO.MasterScheduleId;
                        MasterScheduleDetailDTO.MasterScheduleDetailSlNo = Convert.ToInt16(Count + 1);
                        MasterScheduleDetailDTO.ItemId = MasterScheduleLoadDTOs[Count].ItemId;
                        MasterScheduleDetailDTO.SKUId = MasterScheduleLoadDTOs[Count].SkuId;
                        MasterScheduleDetailDTO.MasterScheduleDetailSourceType = Convert.ToByte(MasterScheduleLoadDTOs[Count].DetailSourceType);
                        MasterScheduleDetailDTO.SourceObjectTypeId = -1899997952;
                        MasterScheduleDetailDTO.MasterScheduleDetailSourceObjectId = MasterScheduleLoadDTOs[Count].DocumentId;
                        MasterScheduleDetailDTO.MasterScheduleDetailReferenceNumber = MasterScheduleLoadDTOs[Count].DocumentNumber;
                        MasterScheduleDetailDTO.MasterScheduleDetailReferenceDate = MasterScheduleLoadDTOs[Count].DocumentDate;

                        if (MasterScheduleLoadDTOs[Count].ScheduleDate.Year == 1800)
                        {
                            MasterScheduleDetailDTO.MasterScheduleDetailDateFrom = Convert.ToDateTime(MasterScheduleLoadDTOs[Count].DeliveryDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDateTo = Convert.ToDateTime(MasterScheduleLoadDTOs[Count].DeliveryDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDailyQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity = Convert.ToDouble(MasterScheduleLoadDTOs[Count].GoodQuantity);
                            MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailBalanceQuantity = MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity - MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity;

                        }
                        else
                        {
                            MasterScheduleDetailDTO.MasterScheduleDetailDateFrom = Convert.ToDateTime(MasterScheduleLoadDTOs[Count].ScheduleDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDateTo = Convert.ToDateTime(MasterScheduleLoadDTOs[Count].ScheduleDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDailyQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity = Convert.ToDouble(MasterScheduleLoadDTOs[Count].ScheduleQuantity);
                            MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailBalanceQuantity = MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity - MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity;
                        }

                        MasterScheduleDetailDTO.MasterScheduleDetailDays = Convert.ToInt16((MasterScheduleDetailDTO.MasterScheduleDetailDateTo - MasterScheduleDetailDTO.MasterScheduleDetailDateFrom).Days + 1);
                        MasterScheduleDetailDTO.PartyId = MasterScheduleLoadDTOs[Count].PartyId;
                        MasterScheduleDetailDTO.AllocationId = MasterScheduleLoadDTOs[Count].AllocationId;
                        MasterScheduleDetailDTO.MasterScheduleDetailTaskId = -1;
                        MasterScheduleDetailDTO.MasterScheduleDetailRemarks = "Sales Order";
                        MasterScheduleDetailDTO.MasterScheduleDetailRelief = 0;
                        MasterScheduleDetailLoadCollection.Add(MasterScheduleDetailDTO);

                        // Consumption runs before the forecast insert further down, so the
                        // forecast rows inserted there carry only what the sales orders left.
                        if (MasterScheduleLoadDTOs[Count].ISForeCastConsume == 0)
                        {
                            string update = string.Empty;
                            update = "Select a.FORECASTDATAID as Id,a.ItemId as ItemId, (a.Quantity-a.CONSUMEDQUANTITY)  as RemainingQuantity  \r\n          From TFORECASTDATA a ,MForeCast b\r\n          where 1=1\r\n          and a.FORECASTID=b.FORECASTID \r\n          and a.ouid=:ouid\r\n          and b.ISFORECASTCONSUME=0 \r\n          and  (a.Quantity-a.CONSUMEDQUANTITY) >0 and a.FCSTATUS=0\r\n          and ItemId=:itemid  and b.FORECASTID=:forecastid\r\n";

                            string[] parametrnamesforForecast = { "itemid", "ouid", "forecastid" };
                            object[] parametervaluesForForecast = { MasterScheduleLoadDTOs[Count].ItemId, LoginDTO.WorkOUId, MasterScheduleFilterDTO.ForeCastId };

                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parametrnamesforForecast, parametervaluesForForecast);
                            IList<ForcastDataLoadDTO> forcastDataLoadDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ForcastDataLoadDTO>(update, LoginDTO, -1, -1);

                            if (forcastDataLoadDTOs.Count > 0)
                            {
                                for (int CountForeCast = 0; CountForeCast < forcastDataLoadDTOs.Count; CountForeCast++)
                                {
                                    update = "select\r\n               mmdetail.DocumentDetailId as Id ,\r\n\t\t       mmdetail.ForecastConsumedQuantity as ForecastConsumedQuantity,\r\n\t\t       mmdetail.GoodQuantity as GoodQuantity \r\n               from\r\n                TMMHead mmhead,TMMDetail mmdetail,MBIZTRANSACTIONTYPE biztype \r\n               where 1=1 \r\n\t\t       and mmhead.DocumentId=mmdetail.DocumentId \r\n\t\t       and mmhead.DocumentId=:documentid \r\n\t\t       and mmdetail.ItemId=:itemid \r\n\t\t       and mmhead.BIZTRANSACTIONTYPEID= biztype.BIZTRANSACTIONTYPEID \r\n\t\t       and mmhead.ouid=:ouid  \r\n";
                                    string[] parameternamesForMM = { "documentid", "itemid", "biztransactiontypeid", "ouid" };
                                    object[] parameterdivalueForMM = { MasterScheduleLoadDTOs[Count].DocumentId, MasterScheduleLoadDTOs[Count].ItemId, MasterScheduleFilterDTO.BizTransactionTypeId, LoginDTO.WorkOUId };
                                    update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameternamesForMM, parameterdivalueForMM);

                                    if (MasterScheduleFilterDTO.BizTransactionTypeId != "")
                                    {
                                        update = update + "and biztype.BIZTRANSACTIONTYPEID in (" + MasterScheduleFilterDTO.BizTransactionTypeId + ")\r\n";
                                    }
                                    if (MasterScheduleFilterDTO.BizTransactionClassId != "-1")
                                    {
                                        update = update + "and biztype.BIZTRANSACTIONCLASSID in(" + MasterScheduleFilterDTO.BizTransactionClassId + ")\r\n";
                                    }
                                    if (MasterScheduleFilterDTO.BizTransactionId != -1)
                                    {
                                        update = update + "and biztype.BIZTRANSACTIONID in(" + MasterScheduleFilterDTO.BizTransactionId.ToString() + ")\r\n";
                                    }

                                    IList<MMDetailConsumedQuantityDTO> MMDetail = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMDetailConsumedQuantityDTO>(update, LoginDTO, -1, -1);

                                    double qty = 0;
                                    qty = Convert.ToDouble(forcastDataLoadDTOs[CountForeCast].RemainingQuantity);

                                    decimal goodquantity = 0;
                                    double ConsumedQunatity = 0;

                                    for (int row = 0; row < MMDetail.Count && qty > 0; row++)
                                    {
                                        goodquantity = MMDetail[row].GoodQuantity - MMDetail[row].ForecastConsumedQuantity;


                                        // The same consumption rule applies as in the other
                                        // sales-order loads. A positive difference consumes the
                                        // whole open row quantity, otherwise only the remaining
                                        // forecast.
                                        if (qty - Convert.ToDouble(goodquantity) > 0)
                                        {
                                            qty = qty - Convert.ToDouble(goodquantity);

                                        }
                                        else
                                        {
                                            ConsumedQunatity = qty;
                                            qty = qty - Convert.ToDouble(goodquantity);
                                        }

                                        if (qty > 0)
                                        {
                                            update = "Update TMMDETAIL SET FORECASTCONSUMEDQUANTITY=FORECASTCONSUMEDQUANTITY+:forecastconsumedquantity where Documentdetailid=:id";
                                            string[] parameterna = { "id", "forecastconsumedquantity" };
                                            object[] parametervalue = { MMDetail[row].Id, goodquantity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }
                                        else
                                        {
                                            update = "Update TMMDETAIL SET FORECASTCONSUMEDQUANTITY=FORECASTCONSUMEDQUANTITY+:forecastconsumedquantity where Documentdetailid=:id";
                                            string[] parameterna = { "id", "forecastconsumedquantity" };
                                            object[] parametervalue = { MMDetail[row].Id, ConsumedQunatity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }

                                        if (qty <= 0)
                                        {
                                            update = "update TFORECASTDATA set CONSUMEDQUANTITY=CONSUMEDQUANTITY+:consumedqunatity,FCSTATUS=0 where FORECASTDATAID=:id";
                                            string[] parameterna = { "id", "consumedqunatity" };
                                            object[] parametervalue = { forcastDataLoadDTOs[CountForeCast].Id, ConsumedQunatity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }
                                        else
                                        {
                                            update = "update TFORECASTDATA set CONSUMEDQUANTITY=CONSUMEDQUANTITY+:consumedqunatity,FCSTATUS=0 where FORECASTDATAID=:id";
                                            string[] parameterna = { "id", "consumedqunatity" };
                                            object[] parametervalue = { forcastDataLoadDTOs[CountForeCast].Id, goodquantity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }
                                    }
                                }
                            }

                        }
                    }

                    // This commit stores the consumption before the forecast count below, so lines
                    // the sales orders used up entirely are no longer counted as open.
                    GenericLazyLoadingFrameDAL.Commit();

                    if (MasterScheduleDetailLoadCollection.Count > 0)
                    {
                        // The sales-order rows are saved before the forecast insert, so the
                        // forecast rows' SLNO, computed from max(SLNO), continues after them.
                        this.MasterScheduelDetailSave(MasterScheduleDetailLoadCollection, LoginDTO);
                    }



                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    #region SQL Query
                    string strtotalforcastvalidcount = "Select\r\n                Count(*)\r\n                from\r\n                MFORECAST a,TFORECASTDATA b\r\n                where 1=1 \r\n                and b.ouid=:ouid\r\n                and a.FORECASTID=b.FORECASTID and (b.QUANTITY-b.CONSUMEDQUANTITY)>0 and b.FCSTATUS=0 \r\n";
                    strtotalforcastvalidcount = strtotalforcastvalidcount.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                    // The count is taken after the consumption commit, so it reflects only what
                    // the sales orders left open.
                    int TotalforcastValidcount = GenericLazyLoadingFrameDAL.TotalCountSql(strtotalforcastvalidcount, LoginDTO, false);
                    if (TotalforcastValidcount == 0)
                    {
                        Flag = true;
                    }

                    // Unlike source type 0, the insert below runs in this same session without
                    // opening another one after the reservation.
                    AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(TotalforcastValidcount + 10, "MASTERSCHEDULEDETAIL", LoginDTO);
                    strtotalforcastvalidcount = "insert into  MMASTERSCHEDULEDETAIL \r\n            (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,\r\n            DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,\r\n            TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,\r\n            MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)\r\n                Select       \r\n            (:autoid+ROW_NUMBER () OVER(ORDER BY b.itemid ))         as MASTERSCHEDULEDETAILID,\r\n            :masterscheduleid as MASTERSCHEDULEID,\r\n            (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY b.itemid )) as SLNO,\r\n            b.ITEMID,\r\n            b.SKUID,\r\n            0  as SourceType,\r\n            -1 as SourceObjectTypeid,\r\n            -1 as SourceObjectid,\r\n                b.FORECASTFROMDATE,\r\n            b.FORECASTTODATE,\r\n            1 as Days,\r\n                b.QUANTITY-b.CONSUMEDQUANTITY as DailyQunatity,\r\n                b.QUANTITY-b.CONSUMEDQUANTITY as TOTALQUANTITY,\r\n                b.QUANTITY-b.CONSUMEDQUANTITY as PLANNEDQUANTITY,\r\n                b.QUANTITY-b.CONSUMEDQUANTITY as BALANCEQUANTITY,\r\n                b.PARTYID,\r\n                b.ALLOCATIONID,\r\n                b.TASKID,\r\n                'Forecast',\r\n\r\n                0 as RELIEF,\r\n                b.CONSUMEDQUANTITY as CONSUMEDQUANTITY\r\n                ,''  as REFERENCENUMBER,\r\n                '1899-01-01' as REFERENCEDATE\r\n            ,-1 as MRPRUNID\r\n            ,:userid as CREATEDBYID\r\n            ,getdate() as CREATEDON\r\n            ,:userid as MODIFIEDBYID\r\n            ,getdate() as MODIFIEDON\r\n\r\n            from\r\n            MFORECAST a,TFORECASTDATA b\r\n            where 1=1 \r\n            and b.ouid=:ouid\r\n            and a.FORECASTID=b.FORECASTID and (b.QUANTITY-b.CONSUMEDQUANTITY)>0 and b.FCSTATUS=0  \r\n            and a.FORECASTID=:forcastid \r\n";
                    if (MasterScheduleFilterDTO.ItemIds != "")
                    {
                        strtotalforcastvalidcount = strtotalforcastvalidcount + "and b.ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                    }

                    string[] parameternamesfffforcastvalid = { "autoid", "masterscheduleid", "forcastid", "ouid", "userid" };
                    object[] parametervalueforforcastvalid = { AutoNumberDTO.StartNumber, MasterScheduleFilterDTO.MasterScheduleId, MasterScheduleFilterDTO.ForeCastId, LoginDTO.WorkOUId, LoginDTO.UserId };
                    strtotalforcastvalidcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalforcastvalidcount, parameternamesfffforcastvalid, parametervalueforforcastvalid);
                    #endregion SQL Query
                    // Inserted rows take QUANTITY less CONSUMEDQUANTITY. A forecast line of 100
                    // with 70 consumed by sales orders comes in with 70 as consumed and 30 in each
                    // quantity column.
                    GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalforcastvalidcount, LoginDTO);

                    if (TotalforcastValidcount != 0)
                    {
                        #region SQL Query
                        // Unlike source types 0 and 6, only the status is set here and
                        // CONSUMEDQUANTITY is left as it is. Consumption written by the
                        // sales-order pass above is kept.
                        strtotalforcastvalidcount = " UPDATE TFORECASTDATA set FCSTATUS=1 WHERE FORECASTID=:forcastid and FCSTATUS=0\r\n";
                        // LoadForeCast later carries the unconsumed part into the next version, so
                        // the line of 100 with 70 consumed returns as a new open line of 30.
                        strtotalforcastvalidcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalforcastvalidcount, parameternamesfffforcastvalid, parametervalueforforcastvalid);

                        if (MasterScheduleFilterDTO.ItemIds != "")
                        {
                            strtotalforcastvalidcount = strtotalforcastvalidcount + " and ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                        }

                        GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalforcastvalidcount, LoginDTO);
                        #endregion SQL Query
                    }

                    // One commit stores the forecast insert and the status change together.
                    GenericLazyLoadingFrameDAL.Commit();
                }

                else if (MasterScheduleFilterDTO.SourceType == 3)
                {
                    // Source type 3 loads safety-stock rows only. A count, a number reservation
                    // and one INSERT ... SELECT all run in this single session.
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    #region SQL Query
                    // The safety-stock rows cover items stocked in any store of the schedule's OU
                    // that use SAFETYSTOCKMETHOD 0 with a positive SAFETYDAYS. The SAFETYDAYS
                    // value is written as the quantity.
                    string strtotalcount = "Select\r\n                Count(*)\r\n                from\r\n                MitemOu a ,\r\n                (select \r\n                distinct a.ITEMID \r\n                from MITEMSTOCK a, MSTORE b,MMASTERSCHEDULE c \r\n                where a.STOREID=b.STOREID \r\n                and b.OUID=c.OUID \r\n                and c.MASTERSCHEDULEID=:masterscheduleid) b\r\n                where 1=1 \r\n                and a.ouid=:ouid\r\n                and a.ITEMID=b.ITEMID \r\n                and a.SAFETYSTOCKMETHOD=0 \r\n                and a.SAFETYDAYS>0 \r\n";
                    // WorkOUId from the login selects the MITEMOU rows, while the stock subquery
                    // takes the OU stored on the schedule itself.
                    string[] parameternamesfortotalcount = { "ouid", "masterscheduleid" };
                    object[] parametervaluesforstrtotalcount = { LoginDTO.WorkOUId, MasterScheduleFilterDTO.MasterScheduleId };

                    strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternamesfortotalcount, parametervaluesforstrtotalcount);
                    int Totalcount = GenericLazyLoadingFrameDAL.TotalCountSql(strtotalcount, LoginDTO, false);
                    #endregion SQL Query
                    // The block is the count plus 10, as in the forecast branches.
                    AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(Totalcount + 10, "MASTERSCHEDULEDETAIL", LoginDTO);
                    #region SQL Query
                    // Rows get SourceType 6, SKU -1, today's date for both dates, and no party,
                    // allocation or task.
                    strtotalcount = "insert into  MMASTERSCHEDULEDETAIL \r\n            (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,\r\n            DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,\r\n            TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,\r\n            MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)\r\n\r\n           Select \r\n           (:autoid+ROW_NUMBER () OVER(ORDER BY b.itemid ))         as MASTERSCHEDULEDETAILID,\r\n            :masterscheduleid as MASTERSCHEDULEID,\r\n           (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY b.itemid )) as SLNO,\r\n            a.ITEMID,\r\n             -1  as SKUID,  \r\n            6  as SourceType,\r\n            -1 as SourceObjectTypeid,\r\n            -1 as SourceObjectid,\r\n            CONVERT (DATE, GETDATE()),\r\n            CONVERT (DATE, GETDATE()),\r\n            1 as Days,\r\n              a.SAFETYDAYS as DailyQunatity,\r\n            a.SAFETYDAYS as TOTALQUANTITY,\r\n            a.SAFETYDAYS as PLANNEDQUANTITY,\r\n            a.SAFETYDAYS as BALANCEQUANTITY,\r\n             -1 as PARTYID,\r\n             -1 as ALLOCATIONID,\r\n            - 1 as TASKID,\r\n              'Saftey Stock',\r\n             0 as RELIEF,\r\n             0  as CONSUMEDQUANTITY\r\n             ,''  as REFERENCENUMBER,\r\n             '1899-01-01' as REFERENCEDATE\r\n           ,-1 as MRPRUNID\r\n           ,:userid as CREATEDBYID\r\n           ,getdate() as CREATEDON\r\n           ,:userid as MODIFIEDBYID\r\n           ,getdate() as MODIFIEDON\r\n\r\n            from\r\n           MITEMOU a,\r\n\r\n           (select \r\n          distinct a.ITEMID \r\n          from MITEMSTOCK a, MSTORE b,MMASTERSCHEDULE c \r\n          where a.STOREID=b.STOREID \r\n          and b.OUID=c.OUID \r\n          and c.MASTERSCHEDULEID=:masterscheduleid) b\r\n\r\n           where 1=1 \r\n            and a.ouid=:ouid\r\n           and a.ITEMID=b.ITEMID \r\n           and a.SAFETYSTOCKMETHOD=0\r\n           and a.SAFETYDAYS>0  \r\n";
                    if (MasterScheduleFilterDTO.ItemIds != "")
                    {
                        // The item clause is added to the insert only, so the count above can
                        // exceed the rows actually inserted.
                        strtotalcount = strtotalcount + "and b.ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                    }

                    string[] parameternamesforsafetyitems = { "autoid", "masterscheduleid", "ouid", "userid" };
                    object[] parametervaluesforstrsafetyitem = { AutoNumberDTO.StartNumber, MasterScheduleFilterDTO.MasterScheduleId, LoginDTO.WorkOUId, LoginDTO.UserId };
                    strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternamesforsafetyitems, parametervaluesforstrsafetyitem);
                    #endregion SQL Query
                    GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalcount, LoginDTO);

                    // Source type 3 does not touch Flag, so it cannot end with the no-forecast
                    // error.
                    GenericLazyLoadingFrameDAL.Commit();


                }
                else if (MasterScheduleFilterDTO.SourceType == 4)
                {
                    // Source type 4 inserts safety-stock rows as in source type 3 and commits
                    // them. It then runs the sales-order load with forecast consumption. It
                    // inserts no forecast lines and never sets Flag, so it cannot end with the
                    // no-forecast error.
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    #region SQL Query
                    string strtotalcount = "Select\r\n                Count(*)\r\n                from\r\n                MitemOu a ,\r\n                (select \r\n                distinct a.ITEMID \r\n                from MITEMSTOCK a, MSTORE b,MMASTERSCHEDULE c \r\n                where a.STOREID=b.STOREID \r\n                and b.OUID=c.OUID \r\n                and c.MASTERSCHEDULEID=:masterscheduleid) b\r\n                where 1=1 \r\n                and a.ouid=:ouid\r\n                and a.ITEMID=b.ITEMID \r\n                and a.SAFETYSTOCKMETHOD=0 \r\n                and a.SAFETYDAYS>0 \r\n";
                    string[] parameternamesfortotalcount = { "ouid", "masterscheduleid" };
                    object[] parametervaluesforstrtotalcount = { LoginDTO.WorkOUId, MasterScheduleFilterDTO.MasterScheduleId };

                    strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternamesfortotalcount, parametervaluesforstrtotalcount);
                    int Totalcount = GenericLazyLoadingFrameDAL.TotalCountSql(strtotalcount, LoginDTO, false);
                    #endregion SQL Query
                    AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(Totalcount + 10, "MASTERSCHEDULEDETAIL", LoginDTO);
                    #region SQL Query
                    strtotalcount = "insert into  MMASTERSCHEDULEDETAIL \r\n            (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,\r\n            DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,\r\n            TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,\r\n            MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)\r\n\r\n           Select \r\n           (:autoid+ROW_NUMBER () OVER(ORDER BY b.itemid ))         as MASTERSCHEDULEDETAILID,\r\n            :masterscheduleid as MASTERSCHEDULEID,\r\n           (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY b.itemid )) as SLNO,\r\n            a.ITEMID,\r\n             -1  as SKUID,  \r\n            6  as SourceType,\r\n            -1 as SourceObjectTypeid,\r\n            -1 as SourceObjectid,\r\n            CONVERT (DATE, GETDATE()),\r\n            CONVERT (DATE, GETDATE()),\r\n            1 as Days,\r\n              a.SAFETYDAYS as DailyQunatity,\r\n            a.SAFETYDAYS as TOTALQUANTITY,\r\n            a.SAFETYDAYS as PLANNEDQUANTITY,\r\n            a.SAFETYDAYS as BALANCEQUANTITY,\r\n             -1 as PARTYID,\r\n             -1 as ALLOCATIONID,\r\n            - 1 as TASKID,\r\n              'Saftey Stock',\r\n             0 as RELIEF,\r\n             0  as CONSUMEDQUANTITY\r\n             ,''  as REFERENCENUMBER,\r\n             '1899-01-01' as REFERENCEDATE\r\n           ,-1 as MRPRUNID\r\n           ,:userid as CREATEDBYID\r\n           ,getdate() as CREATEDON\r\n           ,:userid as MODIFIEDBYID\r\n           ,getdate() as MODIFIEDON\r\n\r\n            from\r\n           MITEMOU a,\r\n\r\n           (select \r\n          distinct a.ITEMID \r\n          from MITEMSTOCK a, MSTORE b,MMASTERSCHEDULE c \r\n          where a.STOREID=b.STOREID \r\n          and b.OUID=c.OUID \r\n          and c.MASTERSCHEDULEID=:masterscheduleid) b\r\n\r\n           where 1=1 \r\n            and a.ouid=:ouid\r\n           and a.ITEMID=b.ITEMID \r\n           and a.SAFETYSTOCKMETHOD=0\r\n           and a.SAFETYDAYS>0  \r\n";
                    if (MasterScheduleFilterDTO.ItemIds != "")
                    {
                        strtotalcount = strtotalcount + "and b.ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                    }

                    string[] parameternamesforsafetyitems = { "autoid", "masterscheduleid", "ouid", "userid" };
                    object[] parametervaluesforstrsafetyitem = { AutoNumberDTO.StartNumber, MasterScheduleFilterDTO.MasterScheduleId, LoginDTO.WorkOUId, LoginDTO.UserId };
                    strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternamesforsafetyitems, parametervaluesforstrsafetyitem);
                    #endregion SQL Query
                    GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalcount, LoginDTO);
                    // The safety-stock rows are committed here, so a later failure in the
                    // sales-order part, such as an empty result, leaves them in place.
                    GenericLazyLoadingFrameDAL.Commit();
                    ////##### load the consumed+quantity for forecast data#################on 30112022//////////
                    string conditiononinvoice = "";

                    // A fresh session for the sales-order part, since the safety-stock session has
                    // been committed.
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    #region Sql Query

                    // Same query text as in source types 1 and 2.
                    string GetSQl_Query = "select  \r\n            dtl.ItemId as ItemId,dtl.SKUID as SkuId,dtl.DocumentId as DocumentId,head.DOCUMENTNUMBER as DocumentNumber,head.DOCUMENTDATE as DocumentDate,\r\n            (SUM(ISNULL( pendingalloc.PENDINGQUANTITY,0))-ISNULL(SUM(0),0)) as GoodQuantity,\r\n    \r\n         isnull(     sum(   case when ((CUM_Schedule - RecdQty) <= 0) then 0\r\n          when ((CUM_Schedule - RecdQty) <= sch.ScheduleQuantity)  then CUM_Schedule-RecdQty else  sch.ScheduleQuantity  end ),0) - ISNULL(SUM(0),0) as ScheduleQuantity,\r\n\r\n            dtl.PLANDELIVERYDATE as DeliveryDate,\r\n             case when  sch.SCHEDULEDATE IS  null then '1800-01-01' else  sch.SCHEDULEDATE  end  as ScheduleDate,\r\n           head.Partyid as PartyId ,head.AllocationId as AllocationId,dtl.ISFORECASTCONSUME  as ISForeCastConsume \r\n           ,case when class.BIZTRANSACTIONCLASSID=-1799999905 then 1 else 5 end as DetailSourceType \r\n  \r\n          from\r\n               TMMhead head,\r\n               TMMDetail dtl \r\n               left outer join TMMSCHEDULE sch on(dtl.DOCUMENTDETAILID=sch.DOCUMENTDETAILID and dtl.DOCUMENTID=sch.DOCUMENTID)\r\n          left outer join (\r\n           Select \r\n           mmdetail.DOCUMENTDETAILID, mmdetail.DOCUMENTID,sch.MMSCHEDULEID,\r\n           case when sch.ScheduleQuantity IS null then mmdetail.goodquantity  else  sch.ScheduleQuantity end as ScheduleQuantity,\r\n          mmdetail.TransactionActualQuantity - pendingalloc.PendingQuantity as  RecdQty,\r\n          (SELECT SUM(tmmschedule.ScheduleQuantity)  FROM TMMSCHEDULE tmmschedule WHERE (tmmschedule.documentdetailid=sch.documentdetailid and tmmschedule.slno<=sch.slno))  as CUM_Schedule\r\n          From \r\n          TMMSCHEDULE sch,TmmDetail mmdetail,\r\n--TALLOCATION alloc,\r\n--VPENDINGALLOCATION pendingalloc \r\nTPENDINGALLOCATION pendingalloc  \r\n          where sch.DOCUMENTDETAILID=mmdetail.DOCUMENTDETAILID\r\n          and   sch.documentid=mmdetail.documentid       \r\n         -- and mmdetail.DOCUMENTDETAILID=alloc.OBJECTID\r\n      -- and mmdetail.DOCUMENTID=alloc.OBJECTHEADERID\r\n       --   and alloc.AllocationId=pendingalloc.ALLOTEDALLOCATIONID\r\nand mmdetail.DOCUMENTID=pendingalloc.OBJECTHEADERID\r\nand mmdetail.DOCUMENTDETAILID=pendingalloc.OBJECTID\r\nand pendingalloc.OBJECTHEADERTYPEID = -1899997952 \r\nand pendingalloc.OBJECTTYPEID=-1899997854\r\n\r\n          and pendingalloc.AllocationNature IN(1)\r\n           and pendingalloc.PendingQuantity > 0       \r\n          )runnningsch  on(runnningsch.MMSCHEDULEID=sch.MMSCHEDULEID)\r\n       ,Mbiztransactiontype biztype,mitem item,MBIZTRANSACTION biztransaction,MBIZTRANSACTIONCLASS class\r\n         --  ,TALLOCATION alloc,VPENDINGALLOCATION pendingalloc\r\n,TPENDINGALLOCATION pendingalloc \r\n         where head.documentid=dtl.documentid and head.status=1--only Active\r\n         and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n         and item.Itemid=dtl.itemid\r\n         and biztype.BIZTRANSACTIONID=biztransaction.BIZTRANSACTIONID\r\n         and biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID\r\n \r\n          and biztype.INCLUDEFORPLANNING=0 --only Include for planning Type should load\r\nand dtl.DOCUMENTID=pendingalloc.OBJECTHEADERID\r\nand dtl.DOCUMENTDETAILID=pendingalloc.OBJECTID\r\nand pendingalloc.OBJECTHEADERTYPEID = -1899997952 \r\nand pendingalloc.OBJECTTYPEID=-1899997854\r\n\r\n       \r\n     \r\n          \r\n          --and dtl.FORECASTCONSUMEDQUANTITY>0--Need to load all document either FORECASTCONSUMEDQUANTITY is 0 or Nonzero done by Kiran on 13 Oct 2022 after discussion with Suresh\r\n\r\n         and pendingalloc.AllocationNature IN(0,1)\r\n         and pendingalloc.PendingQuantity > 0\r\n\r\n\r\n\r\n         :replacefield\r\n\r\n         GROUP BY  class.BIZTRANSACTIONCLASSID,dtl.ItemId ,dtl.SKUID ,dtl.DocumentId,head.DOCUMENTNUMBER,head.DOCUMENTDATE,dtl.PLANDELIVERYDATE,sch.SCHEDULEDATE ,head.Partyid ,head.AllocationId,dtl.ISFORECASTCONSUME,dtl.FORECASTCONSUMEDQUANTITY \r\n";

                    if (MasterScheduleFilterDTO.FromDate.Year != 1899 && MasterScheduleFilterDTO.ToDate.Year == 1899)
                    {
                        string FromDate = MasterScheduleFilterDTO.FromDate.ToString("yyyy/MM/dd");
                        conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE>='" + FromDate + "'\r\n";
                    }

                    if (MasterScheduleFilterDTO.ToDate.Year != 1899)
                    {
                        string FromDate = MasterScheduleFilterDTO.FromDate.ToString("yyyy/MM/dd");
                        string ToDate = MasterScheduleFilterDTO.ToDate.ToString("yyyy/MM/dd");
                        if (MasterScheduleFilterDTO.FromDate.Year != 1899)
                        {
                            conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE>='" + FromDate + "'\r\n";
                            conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE<='" + ToDate + "'\r\n";
                        }
                        else
                        {
                            conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE<='" + ToDate + "'\r\n";
                        }
                    }

                    if (MasterScheduleFilterDTO.SalesOrderIds != "")
                    {
                        conditiononinvoice = conditiononinvoice + "and head.DOCUMENTID in(" + MasterScheduleFilterDTO.SalesOrderIds + ")\r\n";
                    }

                    if (MasterScheduleFilterDTO.ItemIds != "")
                    {
                        conditiononinvoice = conditiononinvoice + "and dtl.ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                    }

                    if (MasterScheduleFilterDTO.BizTransactionTypeId != "")
                    {
                        conditiononinvoice = conditiononinvoice + "and head.BizTransactionTypeId in(" + MasterScheduleFilterDTO.BizTransactionTypeId + ")\r\n";
                    }

                    if (MasterScheduleFilterDTO.BizTransactionId != -1)
                    {
                        conditiononinvoice = conditiononinvoice + "and biztransaction.BIZTRANSACTIONID in(" + MasterScheduleFilterDTO.BizTransactionId.ToString() + ")\r\n";
                    }

                    if (MasterScheduleFilterDTO.BizTransactionClassId != "-1")
                    {
                        conditiononinvoice = conditiononinvoice + "and class.BIZTRANSACTIONCLASSID in(" + MasterScheduleFilterDTO.BizTransactionClassId + ")\r\n";
                    }

                    if (LoginDTO.WorkOUId != -1)
                    {
                        conditiononinvoice = conditiononinvoice + "and biztype.OUID in(" + LoginDTO.WorkOUId.ToString() + ")\r\n";
                    }

                    string[] parameternameforMasterScheduleload = { "replacefield" };
                    object[] parametervaluesMasterScheduleload = { conditiononinvoice };
                    GetSQl_Query = CommonFunctionFrameDAL.ChangedByNamedParam(GetSQl_Query, parameternameforMasterScheduleload, parametervaluesMasterScheduleload);
                    #endregion Sql Query
                    IList<MasterScheduleLoadDTO> indentMateralMasterScheduleLoadDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MasterScheduleLoadDTO>(GetSQl_Query, LoginDTO, -1, -1);
                    // An empty result throws here, after the safety-stock rows were already
                    // committed.
                    if (indentMateralMasterScheduleLoadDTOs.Count == 0)
                    {
                        throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("There is no Record to post..");
                    }

                    List<MasterScheduleDetailDTO> MasterScheduleDetailDTOCollection = new List<MasterScheduleDetailDTO>();

                    // The DTO building and the consumption loop below match source type 2.
                    for (int Count = 0; Count < indentMateralMasterScheduleLoadDTOs.Count; Count++)
                    {
                        MasterScheduleDetailDTO MasterScheduleDetailDTO = new MasterScheduleDetailDTO();
                        MasterScheduleDetailDTO.MasterScheduleId = MasterScheduleFilterDTO.MasterScheduleId;
                        MasterScheduleDetailDTO.MasterScheduleDetailSlNo = Convert.ToInt16(Count + 1);
                        MasterScheduleDetailDTO.ItemId = indentMateralMasterScheduleLoadDTOs[Count].ItemId;
                        MasterScheduleDetailDTO.SKUId = indentMateralMasterScheduleLoadDTOs[Count].SkuId;
                        MasterScheduleDetailDTO.MasterScheduleDetailSourceType = Convert.ToByte(indentMateralMasterScheduleLoadDTOs[Count].DetailSourceType);
                        MasterScheduleDetailDTO.SourceObjectTypeId = -1899997952;
                        MasterScheduleDetailDTO.MasterScheduleDetailSourceObjectId = indentMateralMasterScheduleLoadDTOs[Count].DocumentId;
                        MasterScheduleDetailDTO.MasterScheduleDetailReferenceNumber = indentMateralMasterScheduleLoadDTOs[Count].DocumentNumber;
                        MasterScheduleDetailDTO.MasterScheduleDetailReferenceDate = indentMateralMasterScheduleLoadDTOs[Count].DocumentDate;

                        if (indentMateralMasterScheduleLoadDTOs[Count].ScheduleDate.Year == 1800)
                        {
                            MasterScheduleDetailDTO.MasterScheduleDetailDateFrom = Convert.ToDateTime(indentMateralMasterScheduleLoadDTOs[Count].DeliveryDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDateTo = Convert.ToDateTime(indentMateralMasterScheduleLoadDTOs[Count].DeliveryDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDailyQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity = Convert.ToDouble(indentMateralMasterScheduleLoadDTOs[Count].GoodQuantity);
                            MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailBalanceQuantity = MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity - MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity;

                        }
                        else
                        {
                            MasterScheduleDetailDTO.MasterScheduleDetailDateFrom = Convert.ToDateTime(indentMateralMasterScheduleLoadDTOs[Count].ScheduleDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDateTo = Convert.ToDateTime(indentMateralMasterScheduleLoadDTOs[Count].ScheduleDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDailyQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity = Convert.ToDouble(indentMateralMasterScheduleLoadDTOs[Count].ScheduleQuantity);
                            MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailBalanceQuantity = MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity - MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity;
                        }

                        MasterScheduleDetailDTO.MasterScheduleDetailDays = Convert.ToInt16((MasterScheduleDetailDTO.MasterScheduleDetailDateTo - MasterScheduleDetailDTO.MasterScheduleDetailDateFrom).Days + 1);
                        MasterScheduleDetailDTO.PartyId = indentMateralMasterScheduleLoadDTOs[Count].PartyId;
                        MasterScheduleDetailDTO.AllocationId = indentMateralMasterScheduleLoadDTOs[Count].AllocationId;
                        MasterScheduleDetailDTO.MasterScheduleDetailTaskId = -1;
                        MasterScheduleDetailDTO.MasterScheduleDetailRemarks = "Sales Order";
                        MasterScheduleDetailDTO.MasterScheduleDetailRelief = 0;
                        MasterScheduleDetailDTOCollection.Add(MasterScheduleDetailDTO);

                        if (indentMateralMasterScheduleLoadDTOs[Count].ISForeCastConsume == 0)
                        {
                            string update = string.Empty;
                            update = "Select a.FORECASTDATAID as Id,a.ItemId as ItemId, (a.Quantity-a.CONSUMEDQUANTITY)  as RemainingQuantity  \r\n          From TFORECASTDATA a ,MForeCast b\r\n          where 1=1\r\n          and a.FORECASTID=b.FORECASTID \r\n          and a.ouid=:ouid\r\n          and b.ISFORECASTCONSUME=0 \r\n          and  (a.Quantity-a.CONSUMEDQUANTITY) >0 and a.FCSTATUS=0\r\n          and ItemId=:itemid  and b.FORECASTID=:forecastid\r\n";

                            string[] parametrnamesforForecast = { "itemid", "ouid", "forecastid" };
                            object[] parametervaluesForForecast = { indentMateralMasterScheduleLoadDTOs[Count].ItemId, LoginDTO.WorkOUId, MasterScheduleFilterDTO.ForeCastId };

                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parametrnamesforForecast, parametervaluesForForecast);
                            IList<ForcastDataLoadDTO> forcastDataLoadDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ForcastDataLoadDTO>(update, LoginDTO, -1, -1);

                            if (forcastDataLoadDTOs.Count > 0)
                            {
                                for (int CountForeCast = 0; CountForeCast < forcastDataLoadDTOs.Count; CountForeCast++)
                                {
                                    update = "select\r\n               mmdetail.DocumentDetailId as Id ,\r\n\t\t       mmdetail.ForecastConsumedQuantity as ForecastConsumedQuantity,\r\n\t\t       mmdetail.GoodQuantity as GoodQuantity \r\n               from\r\n                TMMHead mmhead,TMMDetail mmdetail,MBIZTRANSACTIONTYPE biztype \r\n               where 1=1 \r\n\t\t       and mmhead.DocumentId=mmdetail.DocumentId \r\n\t\t       and mmhead.DocumentId=:documentid \r\n\t\t       and mmdetail.ItemId=:itemid \r\n\t\t       and mmhead.BIZTRANSACTIONTYPEID= biztype.BIZTRANSACTIONTYPEID \r\n\t\t       and mmhead.ouid=:ouid  \r\n";
                                    string[] parameternamesForMM = { "documentid", "itemid", "biztransactiontypeid", "ouid" };
                                    object[] parameterdivalueForMM = { indentMateralMasterScheduleLoadDTOs[Count].DocumentId, indentMateralMasterScheduleLoadDTOs[Count].ItemId, MasterScheduleFilterDTO.BizTransactionTypeId, LoginDTO.WorkOUId };
                                    update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameternamesForMM, parameterdivalueForMM);

                                    if (MasterScheduleFilterDTO.BizTransactionTypeId != "")
                                    {
                                        update = update + "and biztype.BIZTRANSACTIONTYPEID in (" + MasterScheduleFilterDTO.BizTransactionTypeId + ")\r\n";
                                    }
                                    if (MasterScheduleFilterDTO.BizTransactionClassId != "-1")
                                    {
                                        update = update + "and biztype.BIZTRANSACTIONCLASSID in(" + MasterScheduleFilterDTO.BizTransactionClassId + ")\r\n";
                                    }
                                    if (MasterScheduleFilterDTO.BizTransactionId != -1)
                                    {
                                        update = update + "and biztype.BIZTRANSACTIONID in(" + MasterScheduleFilterDTO.BizTransactionId.ToString() + ")\r\n";
                                    }

                                    IList<MMDetailConsumedQuantityDTO> MMDetail = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMDetailConsumedQuantityDTO>(update, LoginDTO, -1, -1);

                                    double qty = 0;
                                    qty = Convert.ToDouble(forcastDataLoadDTOs[CountForeCast].RemainingQuantity);

                                    decimal goodquantity = 0;
                                    double ConsumedQunatity = 0;

                                    for (int row = 0; row < MMDetail.Count && qty > 0; row++)
                                    {
                                        goodquantity = MMDetail[row].GoodQuantity - MMDetail[row].ForecastConsumedQuantity;


                                        // The same consumption rule applies as in the other
                                        // sales-order loads. A positive difference consumes the
                                        // whole open row quantity, otherwise only the remaining
                                        // forecast.
                                        if (qty - Convert.ToDouble(goodquantity) > 0)
                                        {
                                            qty = qty - Convert.ToDouble(goodquantity);

                                        }
                                        else
                                        {
                                            ConsumedQunatity = qty;
                                            qty = qty - Convert.ToDouble(goodquantity);
                                        }

                                        if (qty > 0)
                                        {
                                            update = "Update TMMDETAIL SET FORECASTCONSUMEDQUANTITY=FORECASTCONSUMEDQUANTITY+:forecastconsumedquantity where Documentdetailid=:id";
                                            string[] parameterna = { "id", "forecastconsumedquantity" };
                                            object[] parametervalue = { MMDetail[row].Id, goodquantity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }
                                        else
                                        {
                                            update = "Update TMMDETAIL SET FORECASTCONSUMEDQUANTITY=FORECASTCONSUMEDQUANTITY+:forecastconsumedquantity where Documentdetailid=:id";
                                            string[] parameterna = { "id", "forecastconsumedquantity" };
                                            object[] parametervalue = { MMDetail[row].Id, ConsumedQunatity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }

                                        if (qty <= 0)
                                        {
                                            update = "update TFORECASTDATA set CONSUMEDQUANTITY=CONSUMEDQUANTITY+:consumedqunatity,FCSTATUS=0 where FORECASTDATAID=:id";
                                            string[] parameterna = { "id", "consumedqunatity" };
                                            object[] parametervalue = { forcastDataLoadDTOs[CountForeCast].Id, ConsumedQunatity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }
                                        else
                                        {
                                            update = "update TFORECASTDATA set CONSUMEDQUANTITY=CONSUMEDQUANTITY+:consumedqunatity,FCSTATUS=0 where FORECASTDATAID=:id";
                                            string[] parameterna = { "id", "consumedqunatity" };
                                            object[] parametervalue = { forcastDataLoadDTOs[CountForeCast].Id, goodquantity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }
                                    }
                                }
                            }

                        }
                    }

                    // This commit stores the consumption before the detail rows are saved in their
                    // own session.
                    GenericLazyLoadingFrameDAL.Commit();

                    if (MasterScheduleDetailDTOCollection.Count > 0)
                    {
                        this.MasterScheduelDetailSave(MasterScheduleDetailDTOCollection, LoginDTO);
                    }

                }
                else if (MasterScheduleFilterDTO.SourceType == 5)
                {
                    // Source type 5 inserts safety-stock rows first. It then runs a sales-order
                    // pass over lines already flagged for forecast consumption, and finally
                    // inserts open lines of every forecast in the OU. Each of these three parts is
                    // committed before the next begins.
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    #region SQL Query
                    string strtotalcount = "Select\r\n                Count(*)\r\n                from\r\n                MitemOu a ,\r\n                (select \r\n                distinct a.ITEMID \r\n                from MITEMSTOCK a, MSTORE b,MMASTERSCHEDULE c \r\n                where a.STOREID=b.STOREID \r\n                and b.OUID=c.OUID \r\n                and c.MASTERSCHEDULEID=:masterscheduleid) b\r\n                where 1=1 \r\n                and a.ouid=:ouid\r\n                and a.ITEMID=b.ITEMID \r\n                and a.SAFETYSTOCKMETHOD=0 \r\n                and a.SAFETYDAYS>0 \r\n";
                    string[] parameternamesfortotalcount = { "ouid", "masterscheduleid" };
                    object[] parametervaluesforstrtotalcount = { LoginDTO.WorkOUId, MasterScheduleFilterDTO.MasterScheduleId };

                    strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternamesfortotalcount, parametervaluesforstrtotalcount);
                    int Totalcount = GenericLazyLoadingFrameDAL.TotalCountSql(strtotalcount, LoginDTO, false);
                    #endregion SQL Query
                    AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(Totalcount + 10, "MASTERSCHEDULEDETAIL", LoginDTO);
                    #region SQL Query
                    strtotalcount = "insert into  MMASTERSCHEDULEDETAIL \r\n            (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,\r\n            DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,\r\n            TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,\r\n            MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)\r\n\r\n           Select \r\n           (:autoid+ROW_NUMBER () OVER(ORDER BY b.itemid ))         as MASTERSCHEDULEDETAILID,\r\n            :masterscheduleid as MASTERSCHEDULEID,\r\n           (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY b.itemid )) as SLNO,\r\n            a.ITEMID,\r\n             -1  as SKUID,  \r\n            6  as SourceType,\r\n            -1 as SourceObjectTypeid,\r\n            -1 as SourceObjectid,\r\n            CONVERT (DATE, GETDATE()),\r\n            CONVERT (DATE, GETDATE()),\r\n            1 as Days,\r\n              a.SAFETYDAYS as DailyQunatity,\r\n            a.SAFETYDAYS as TOTALQUANTITY,\r\n            a.SAFETYDAYS as PLANNEDQUANTITY,\r\n            a.SAFETYDAYS as BALANCEQUANTITY,\r\n             -1 as PARTYID,\r\n             -1 as ALLOCATIONID,\r\n            - 1 as TASKID,\r\n              'Saftey Stock',\r\n             0 as RELIEF,\r\n             0  as CONSUMEDQUANTITY\r\n             ,''  as REFERENCENUMBER,\r\n             '1899-01-01' as REFERENCEDATE\r\n           ,-1 as MRPRUNID\r\n           ,:userid as CREATEDBYID\r\n           ,getdate() as CREATEDON\r\n           ,:userid as MODIFIEDBYID\r\n           ,getdate() as MODIFIEDON\r\n\r\n            from\r\n           MITEMOU a,\r\n\r\n           (select \r\n          distinct a.ITEMID \r\n          from MITEMSTOCK a, MSTORE b,MMASTERSCHEDULE c \r\n          where a.STOREID=b.STOREID \r\n          and b.OUID=c.OUID \r\n          and c.MASTERSCHEDULEID=:masterscheduleid) b\r\n\r\n           where 1=1 \r\n            and a.ouid=:ouid\r\n           and a.ITEMID=b.ITEMID \r\n           and a.SAFETYSTOCKMETHOD=0\r\n           and a.SAFETYDAYS>0  \r\n";
                    if (MasterScheduleFilterDTO.ItemIds != "")
                    {
                        strtotalcount = strtotalcount + "and b.ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                    }

                    string[] parameternamesforsafetyitems = { "autoid", "masterscheduleid", "ouid", "userid" };
                    object[] parametervaluesforstrsafetyitem = { AutoNumberDTO.StartNumber, MasterScheduleFilterDTO.MasterScheduleId, LoginDTO.WorkOUId, LoginDTO.UserId };
                    strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternamesforsafetyitems, parametervaluesforstrsafetyitem);
                    #endregion SQL Query
                    GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalcount, LoginDTO);

                    // The safety-stock rows are committed before the sales-order query runs.
                    GenericLazyLoadingFrameDAL.Commit();
                    ////##### load the consumed+quantity for forecast data#################on 30112022//////////
                    string conditiononinvoice = "";

                    // Unlike the other sales-order queries, this one reaches pending quantities
                    // through TALLOCATION and VPENDINGALLOCATION. Example of the planned
                    // deduction: pending 80 with 30 already planned on matching rows gives a
                    // GoodQuantity of 50.
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    #region Sql Query

                    // This query subtracts quantity already planned by source-type-1 rows of the
                    // same document and item. It only takes lines that are already flagged for
                    // forecast consumption.
                    string GetSQl_Query = "select  \r\n            dtl.ItemId as ItemId,dtl.SKUID as SkuId,dtl.DocumentId as DocumentId,head.DOCUMENTNUMBER as DocumentNumber,head.DOCUMENTDATE as DocumentDate,\r\n            (SUM(ISNULL( pendingalloc.PENDINGQUANTITY,0))-ISNULL(SUM(masterschdtl.PLANNEDQUANTITY),0)) as GoodQuantity,\r\n\r\n            isnull(     sum(   case when ((CUM_Schedule - RecdQty) <= 0) then 0\r\n            when ((CUM_Schedule - RecdQty) <= sch.ScheduleQuantity)  then CUM_Schedule-RecdQty else  sch.ScheduleQuantity  end ),0) - ISNULL(SUM(masterschdtl.PLANNEDQUANTITY),0) as ScheduleQuantity,\r\n\r\n            dtl.PLANDELIVERYDATE as DeliveryDate,\r\n                case when  sch.SCHEDULEDATE IS  null then '1800-01-01' else  sch.SCHEDULEDATE  end  as ScheduleDate,\r\n            head.Partyid as PartyId ,head.AllocationId as AllocationId,dtl.ISFORECASTCONSUME  as ISForeCastConsume \r\n            ,case when class.BIZTRANSACTIONCLASSID=-1799999905 then 1 else 5 end as DetailSourceType \r\n\r\n        from\r\n                TMMhead head,\r\n                TMMDetail dtl \r\n                left outer join TMMSCHEDULE sch on(dtl.DOCUMENTDETAILID=sch.DOCUMENTDETAILID and dtl.DOCUMENTID=sch.DOCUMENTID)\r\n            left outer join (\r\n            Select \r\n            mmdetail.DOCUMENTDETAILID, mmdetail.DOCUMENTID,sch.MMSCHEDULEID,\r\n            case when sch.ScheduleQuantity IS null then mmdetail.goodquantity  else  sch.ScheduleQuantity end as ScheduleQuantity,\r\n            mmdetail.TransactionActualQuantity - pendingalloc.PendingQuantity as  RecdQty,\r\n            (SELECT SUM(tmmschedule.ScheduleQuantity)  FROM TMMSCHEDULE tmmschedule WHERE (tmmschedule.documentdetailid=sch.documentdetailid and tmmschedule.slno<=sch.slno))  as CUM_Schedule\r\n            From \r\n            TMMSCHEDULE sch,TmmDetail mmdetail,TALLOCATION alloc,VPENDINGALLOCATION pendingalloc\r\n            where sch.DOCUMENTDETAILID=mmdetail.DOCUMENTDETAILID\r\n            and   sch.documentid=mmdetail.documentid\r\n            and mmdetail.DOCUMENTDETAILID=alloc.OBJECTID\r\n            and mmdetail.DOCUMENTID=alloc.OBJECTHEADERID\r\n            and alloc.AllocationId=pendingalloc.ALLOTEDALLOCATIONID\r\n            and alloc.AllocationNature IN(1)\r\n            and pendingalloc.PendingQuantity > 0\r\n            )runnningsch  on(runnningsch.MMSCHEDULEID=sch.MMSCHEDULEID)\r\n            left outer join MmasterscheduleDetail masterschdtl \r\n            on( masterschdtl.SOURCEOBJECTID=dtl.documentid and masterschdtl.SOURCEOBJECTTYPEID=-1899997952 and masterschdtl.SOURCETYPE=1 and masterschdtl.ITEMID=dtl.ITEMID),\r\n            Mbiztransactiontype biztype,mitem item,MBIZTRANSACTION biztransaction,MBIZTRANSACTIONCLASS class\r\n            ,TALLOCATION alloc,VPENDINGALLOCATION pendingalloc\r\n\r\n        where head.documentid=dtl.documentid and head.status=1--only Active\r\n        and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n        and item.Itemid=dtl.itemid\r\n        and biztype.BIZTRANSACTIONID=biztransaction.BIZTRANSACTIONID\r\n        and biztype.BIZTRANSACTIONCLASSID=class.BIZTRANSACTIONCLASSID\r\n\r\n        and biztype.INCLUDEFORPLANNING=0 --only Include for planning Type should load\r\n        and dtl.DOCUMENTDETAILID=alloc.OBJECTID\r\n        and dtl.DOCUMENTID=alloc.OBJECTHEADERID\r\n            and alloc.AllocationId=pendingalloc.ALLOTEDALLOCATIONID\r\n            and dtl.ISFORECASTCONSUME>0\r\n\r\n        and alloc.AllocationNature IN(0,1)\r\n        and pendingalloc.PendingQuantity > 0\r\n\r\n\r\n\r\n        :replacefield\r\n        GROUP BY class.BIZTRANSACTIONCLASSID,dtl.ItemId ,dtl.SKUID ,dtl.DocumentId,head.DOCUMENTNUMBER,head.DOCUMENTDATE,dtl.PLANDELIVERYDATE,sch.SCHEDULEDATE ,head.Partyid ,head.AllocationId,dtl.ISFORECASTCONSUME,dtl.FORECASTCONSUMEDQUANTITY \r\n";

                    // The date and filter clauses are built the same way as in the other
                    // sales-order branches.
                    if (MasterScheduleFilterDTO.FromDate.Year != 1899 && MasterScheduleFilterDTO.ToDate.Year == 1899)
                    {
                        string FromDate = MasterScheduleFilterDTO.FromDate.ToString("yyyy/MM/dd");
                        conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE>='" + FromDate + "'\r\n";
                    }

                    if (MasterScheduleFilterDTO.ToDate.Year != 1899)
                    {
                        string FromDate = MasterScheduleFilterDTO.FromDate.ToString("yyyy/MM/dd");
                        string ToDate = MasterScheduleFilterDTO.ToDate.ToString("yyyy/MM/dd");
                        if (MasterScheduleFilterDTO.FromDate.Year != 1899)
                        {
                            conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE>='" + FromDate + "'\r\n";
                            conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE<='" + ToDate + "'\r\n";
                        }
                        else
                        {
                            conditiononinvoice = conditiononinvoice + "and head.DOCUMENTDATE<='" + ToDate + "'\r\n";
                        }
                    }

                    if (MasterScheduleFilterDTO.SalesOrderIds != "")
                    {
                        conditiononinvoice = conditiononinvoice + "and head.DOCUMENTID in(" + MasterScheduleFilterDTO.SalesOrderIds + ")\r\n";
                    }

                    if (MasterScheduleFilterDTO.ItemIds != "")
                    {
                        conditiononinvoice = conditiononinvoice + "and dtl.ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                    }

                    if (MasterScheduleFilterDTO.BizTransactionTypeId != "")
                    {
                        conditiononinvoice = conditiononinvoice + "and head.BizTransactionTypeId in(" + MasterScheduleFilterDTO.BizTransactionTypeId + ")\r\n";
                    }

                    if (MasterScheduleFilterDTO.BizTransactionId != -1)
                    {
                        conditiononinvoice = conditiononinvoice + "and biztransaction.BIZTRANSACTIONID in(" + MasterScheduleFilterDTO.BizTransactionId.ToString() + ")\r\n";
                    }

                    if (MasterScheduleFilterDTO.BizTransactionClassId != "-1")
                    {
                        conditiononinvoice = conditiononinvoice + "and class.BIZTRANSACTIONCLASSID in(" + MasterScheduleFilterDTO.BizTransactionClassId + ")\r\n";
                    }

                    if (LoginDTO.WorkOUId != -1)
                    {
                        conditiononinvoice = conditiononinvoice + "and biztype.OUID in(" + LoginDTO.WorkOUId.ToString() + ")\r\n";
                    }

                    string[] parameternameforMasterScheduleload = { "replacefield" };
                    object[] parametervaluesMasterScheduleload = { conditiononinvoice };
                    GetSQl_Query = CommonFunctionFrameDAL.ChangedByNamedParam(GetSQl_Query, parameternameforMasterScheduleload, parametervaluesMasterScheduleload);
                    #endregion Sql Query
                    IList<MasterScheduleLoadDTO> indentMateralMasterScheduleLoadDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MasterScheduleLoadDTO>(GetSQl_Query, LoginDTO, -1, -1);
                    // An empty result throws, after the safety-stock rows were already committed.
                    if (indentMateralMasterScheduleLoadDTOs.Count == 0)
                    {
                        throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("There is no Record to post..");
                    }

                    List<MasterScheduleDetailDTO> MasterScheduleDetailDTOCollection = new List<MasterScheduleDetailDTO>();

                    // The DTO building matches the other sales-order branches.
                    for (int Count = 0; Count < indentMateralMasterScheduleLoadDTOs.Count; Count++)
                    {
                        MasterScheduleDetailDTO MasterScheduleDetailDTO = new MasterScheduleDetailDTO();
                        MasterScheduleDetailDTO.MasterScheduleId = MasterScheduleFilterDTO.MasterScheduleId;
                        MasterScheduleDetailDTO.MasterScheduleDetailSlNo = Convert.ToInt16(Count + 1);
                        MasterScheduleDetailDTO.ItemId = indentMateralMasterScheduleLoadDTOs[Count].ItemId;
                        MasterScheduleDetailDTO.SKUId = indentMateralMasterScheduleLoadDTOs[Count].SkuId;
                        MasterScheduleDetailDTO.MasterScheduleDetailSourceType = Convert.ToByte(indentMateralMasterScheduleLoadDTOs[Count].DetailSourceType);
                        MasterScheduleDetailDTO.SourceObjectTypeId = -1899997952;
                        MasterScheduleDetailDTO.MasterScheduleDetailSourceObjectId = indentMateralMasterScheduleLoadDTOs[Count].DocumentId;
                        MasterScheduleDetailDTO.MasterScheduleDetailReferenceNumber = indentMateralMasterScheduleLoadDTOs[Count].DocumentNumber;
                        MasterScheduleDetailDTO.MasterScheduleDetailReferenceDate = indentMateralMasterScheduleLoadDTOs[Count].DocumentDate;

                        if (indentMateralMasterScheduleLoadDTOs[Count].ScheduleDate.Year == 1800)
                        {
                            MasterScheduleDetailDTO.MasterScheduleDetailDateFrom = Convert.ToDateTime(indentMateralMasterScheduleLoadDTOs[Count].DeliveryDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDateTo = Convert.ToDateTime(indentMateralMasterScheduleLoadDTOs[Count].DeliveryDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDailyQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity = Convert.ToDouble(indentMateralMasterScheduleLoadDTOs[Count].GoodQuantity);
                            MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailBalanceQuantity = MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity - MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity;

                        }
                        else
                        {
                            MasterScheduleDetailDTO.MasterScheduleDetailDateFrom = Convert.ToDateTime(indentMateralMasterScheduleLoadDTOs[Count].ScheduleDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDateTo = Convert.ToDateTime(indentMateralMasterScheduleLoadDTOs[Count].ScheduleDate.ToString("yyyy/MM/dd"));
                            MasterScheduleDetailDTO.MasterScheduleDetailDailyQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity = Convert.ToDouble(indentMateralMasterScheduleLoadDTOs[Count].ScheduleQuantity);
                            MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity = 0;
                            MasterScheduleDetailDTO.MasterScheduleDetailBalanceQuantity = MasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity - MasterScheduleDetailDTO.MasterScheduleDetailPlannedQuantity;
                        }

                        MasterScheduleDetailDTO.MasterScheduleDetailDays = Convert.ToInt16((MasterScheduleDetailDTO.MasterScheduleDetailDateTo - MasterScheduleDetailDTO.MasterScheduleDetailDateFrom).Days + 1);
                        MasterScheduleDetailDTO.PartyId = indentMateralMasterScheduleLoadDTOs[Count].PartyId;
                        MasterScheduleDetailDTO.AllocationId = indentMateralMasterScheduleLoadDTOs[Count].AllocationId;
                        MasterScheduleDetailDTO.MasterScheduleDetailTaskId = -1;
                        MasterScheduleDetailDTO.MasterScheduleDetailRemarks = "Sales Order";
                        MasterScheduleDetailDTO.MasterScheduleDetailRelief = 0;
                        MasterScheduleDetailDTOCollection.Add(MasterScheduleDetailDTO);

                        if (indentMateralMasterScheduleLoadDTOs[Count].ISForeCastConsume == 0)
                        {
                            string update = string.Empty;
                            update = "Select a.FORECASTDATAID as Id,a.ItemId as ItemId, (a.Quantity-a.CONSUMEDQUANTITY)  as RemainingQuantity  \r\n          From TFORECASTDATA a ,MForeCast b\r\n          where 1=1\r\n          and a.FORECASTID=b.FORECASTID \r\n          and a.ouid=:ouid\r\n          and b.ISFORECASTCONSUME=0 \r\n          and  (a.Quantity-a.CONSUMEDQUANTITY) >0 and a.FCSTATUS=0\r\n          and ItemId=:itemid  and b.FORECASTID=:forecastid\r\n";

                            string[] parametrnamesforForecast = { "itemid", "ouid", "forecastid" };
                            object[] parametervaluesForForecast = { indentMateralMasterScheduleLoadDTOs[Count].ItemId, LoginDTO.WorkOUId, MasterScheduleFilterDTO.ForeCastId };

                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parametrnamesforForecast, parametervaluesForForecast);
                            IList<ForcastDataLoadDTO> forcastDataLoadDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ForcastDataLoadDTO>(update, LoginDTO, -1, -1);

                            if (forcastDataLoadDTOs.Count > 0)
                            {
                                for (int CountForeCast = 0; CountForeCast < forcastDataLoadDTOs.Count; CountForeCast++)
                                {
                                    update = "select\r\n               mmdetail.DocumentDetailId as Id ,\r\n\t\t       mmdetail.ForecastConsumedQuantity as ForecastConsumedQuantity,\r\n\t\t       mmdetail.GoodQuantity as GoodQuantity \r\n               from\r\n                TMMHead mmhead,TMMDetail mmdetail,MBIZTRANSACTIONTYPE biztype \r\n               where 1=1 \r\n\t\t       and mmhead.DocumentId=mmdetail.DocumentId \r\n\t\t       and mmhead.DocumentId=:documentid \r\n\t\t       and mmdetail.ItemId=:itemid \r\n\t\t       and mmhead.BIZTRANSACTIONTYPEID= biztype.BIZTRANSACTIONTYPEID \r\n\t\t       and mmhead.ouid=:ouid  \r\n";
                                    string[] parameternamesForMM = { "documentid", "itemid", "biztransactiontypeid", "ouid" };
                                    object[] parameterdivalueForMM = { indentMateralMasterScheduleLoadDTOs[Count].DocumentId, indentMateralMasterScheduleLoadDTOs[Count].ItemId, MasterScheduleFilterDTO.BizTransactionTypeId, LoginDTO.WorkOUId };
                                    update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameternamesForMM, parameterdivalueForMM);

                                    if (MasterScheduleFilterDTO.BizTransactionTypeId != "")
                                    {
                                        update = update + "and biztype.BIZTRANSACTIONTYPEID in (" + MasterScheduleFilterDTO.BizTransactionTypeId + ")\r\n";
                                    }
                                    if (MasterScheduleFilterDTO.BizTransactionClassId != "-1")
                                    {
                                        update = update + "and biztype.BIZTRANSACTIONCLASSID in(" + MasterScheduleFilterDTO.BizTransactionClassId + ")\r\n";
                                    }
                                    if (MasterScheduleFilterDTO.BizTransactionId != -1)
                                    {
                                        update = update + "and biztype.BIZTRANSACTIONID in(" + MasterScheduleFilterDTO.BizTransactionId.ToString() + ")\r\n";
                                    }

                                    IList<MMDetailConsumedQuantityDTO> MMDetail = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMDetailConsumedQuantityDTO>(update, LoginDTO, -1, -1);

                                    double qty = 0;
                                    qty = Convert.ToDouble(forcastDataLoadDTOs[CountForeCast].RemainingQuantity);

                                    decimal goodquantity = 0;
                                    double ConsumedQunatity = 0;

                                    for (int row = 0; row < MMDetail.Count && qty > 0; row++)
                                    {
                                        // Open quantity of a detail row is its good quantity less
                                        // what earlier forecasts already consumed on it. Example:
                                        // good 50 with 10 consumed gives 40.
                                        goodquantity = MMDetail[row].GoodQuantity - MMDetail[row].ForecastConsumedQuantity;


                                        // A positive difference means the forecast outlasts this
                                        // row, so the whole open row quantity is consumed.
                                        // Otherwise only the forecast that is left is recorded in
                                        // ConsumedQunatity before qty turns zero or negative.
                                        if (qty - Convert.ToDouble(goodquantity) > 0)
                                        {
                                            qty = qty - Convert.ToDouble(goodquantity);

                                        }
                                        else
                                        {
                                            ConsumedQunatity = qty;
                                            qty = qty - Convert.ToDouble(goodquantity);
                                        }

                                        // While forecast remains, the detail row is charged its
                                        // full open quantity. Once the forecast runs out, it is
                                        // charged only the leftover amount captured above.
                                        if (qty > 0)
                                        {
                                            update = "Update TMMDETAIL SET FORECASTCONSUMEDQUANTITY=FORECASTCONSUMEDQUANTITY+:forecastconsumedquantity where Documentdetailid=:id";
                                            string[] parameterna = { "id", "forecastconsumedquantity" };
                                            object[] parametervalue = { MMDetail[row].Id, goodquantity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }
                                        else
                                        {
                                            update = "Update TMMDETAIL SET FORECASTCONSUMEDQUANTITY=FORECASTCONSUMEDQUANTITY+:forecastconsumedquantity where Documentdetailid=:id";
                                            string[] parameterna = { "id", "forecastconsumedquantity" };
                                            object[] parametervalue = { MMDetail[row].Id, ConsumedQunatity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }

                                        // The forecast line gets the same amount as the detail
                                        // row, so both sides of the consumption stay equal.
                                        // FCSTATUS is written as 0 here; only the bulk load below
                                        // sets it to 1.
                                        if (qty <= 0)
                                        {
                                            update = "update TFORECASTDATA set CONSUMEDQUANTITY=CONSUMEDQUANTITY+:consumedqunatity,FCSTATUS=0 where FORECASTDATAID=:id";
                                            string[] parameterna = { "id", "consumedqunatity" };
                                            object[] parametervalue = { forcastDataLoadDTOs[CountForeCast].Id, ConsumedQunatity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }
                                        else
                                        {
                                            update = "update TFORECASTDATA set CONSUMEDQUANTITY=CONSUMEDQUANTITY+:consumedqunatity,FCSTATUS=0 where FORECASTDATAID=:id";
                                            string[] parameterna = { "id", "consumedqunatity" };
                                            object[] parametervalue = { forcastDataLoadDTOs[CountForeCast].Id, goodquantity };
                                            update = CommonFunctionFrameDAL.ChangedByNamedParam(update, parameterna, parametervalue);
                                            GenericLazyLoadingFrameDAL.ExceuteQuery(update, LoginDTO);
                                        }
                                    }
                                }
                            }

                        }
                    }

                    GenericLazyLoadingFrameDAL.Commit();

                    if (MasterScheduleDetailDTOCollection.Count > 0)
                    {
                        this.MasterScheduelDetailSave(MasterScheduleDetailDTOCollection, LoginDTO);
                    }

                    // A fresh session for the forecast part, opened after the detail rows were
                    // saved.
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    #region SQL Query
                    //// Loading for forecast details////
                    string strtotalvalidcount = "Select\r\n                Count(*)\r\n                from\r\n                MFORECAST a,TFORECASTDATA b\r\n                where 1=1 \r\n                and b.ouid=:ouid\r\n                and a.FORECASTID=b.FORECASTID and (b.QUANTITY-b.CONSUMEDQUANTITY)>0 and b.FCSTATUS=0 \r\n";
                    strtotalvalidcount = strtotalvalidcount.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                    // The count covers all open forecast lines in the OU, the same scope as the
                    // insert below apart from its item clause.
                    int TotalvalidCount = GenericLazyLoadingFrameDAL.TotalCountSql(strtotalvalidcount, LoginDTO, false);
                    #endregion SQL Query
                    if (TotalvalidCount == 0)
                    {
                        Flag = true;
                    }

                    AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(TotalvalidCount + 10, "MASTERSCHEDULEDETAIL", LoginDTO);
                    #region SQL Query
                    // Unlike the other forecast inserts, this one does not filter on the chosen
                    // forecast id, and it takes the full QUANTITY as planned quantity.
                    strtotalvalidcount = "insert into  MMASTERSCHEDULEDETAIL \r\n            (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,\r\n            DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,\r\n            TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,\r\n            MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)\r\n\r\n                Select\r\n            (:autoid+ROW_NUMBER () OVER(ORDER BY b.itemid ))         as MASTERSCHEDULEDETAILID,\r\n            :masterscheduleid as MASTERSCHEDULEID,\r\n            (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY b.itemid )) as SLNO,\r\n            b.ITEMID,\r\n            b.SKUID,\r\n            0  as SourceType,\r\n            -1 as SourceObjectTypeid,\r\n            -1 as SourceObjectid,\r\n            b.FORECASTTODATE,\r\n            b.FORECASTTODATE,\r\n            1 as Days,\r\n                b.QUANTITY as DailyQunatity,\r\n                b.QUANTITY as TOTALQUANTITY,\r\n                b.QUANTITY as PLANNEDQUANTITY,\r\n                b.QUANTITY-b.CONSUMEDQUANTITY as BALANCEQUANTITY,\r\n                b.PARTYID,\r\n                b.ALLOCATIONID,\r\n                b.TASKID,\r\n                'Forecast',\r\n                0 as RELIEF,\r\n                b.CONSUMEDQUANTITY as CONSUMEDQUANTITY\r\n                ,''  as REFERENCENUMBER,\r\n                '1899-01-01' as REFERENCEDATE\r\n            ,-1 as MRPRUNID\r\n            ,:userid as CREATEDBYID\r\n            ,getdate() as CREATEDON\r\n            ,:userid as MODIFIEDBYID\r\n            ,getdate() as MODIFIEDON\r\n\r\n            from\r\n            MFORECAST a,TFORECASTDATA b\r\n            where 1=1 \r\n            and b.ouid=:ouid\r\n            and a.FORECASTID=b.FORECASTID and (b.QUANTITY-b.CONSUMEDQUANTITY)>0 and b.FCSTATUS=0 \r\n";
                    // Example: a line of 100 with 30 consumed is inserted with 100 as daily, total
                    // and planned quantity, 70 as balance and 30 as consumed. Both of its dates
                    // are FORECASTTODATE.
                    if (MasterScheduleFilterDTO.ItemIds != "")
                    {
                        strtotalvalidcount = strtotalvalidcount + "and b.ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                    }

                    string[] parameternamesforvalid = { "autoid", "masterscheduleid", "forcastid", "ouid", "userid" };
                    object[] parametervalueforvalid = { AutoNumberDTO.StartNumber, MasterScheduleFilterDTO.MasterScheduleId, MasterScheduleFilterDTO.ForeCastId, LoginDTO.WorkOUId, LoginDTO.UserId };
                    strtotalvalidcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalvalidcount, parameternamesforvalid, parametervalueforvalid);
                    #endregion SQL Query
                    GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalvalidcount, LoginDTO);

                    // Only the chosen forecast's lines are set to status 1. As in source type 2,
                    // CONSUMEDQUANTITY is left as it is.
                    if (TotalvalidCount != 0)
                    {
                        #region SQL Query
                        strtotalvalidcount = " UPDATE TFORECASTDATA set FCSTATUS=1 WHERE FORECASTID=:forcastid and FCSTATUS=0\r\n";
                        strtotalvalidcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalvalidcount, parameternamesforvalid, parametervalueforvalid);

                        if (MasterScheduleFilterDTO.ItemIds != "")
                        {
                            strtotalvalidcount = strtotalvalidcount + " and ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                        }

                        GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalvalidcount, LoginDTO);
                        #endregion SQL Query
                    }

                    // One commit stores the forecast rows and the status change together.
                    GenericLazyLoadingFrameDAL.Commit();
                }
                else if (MasterScheduleFilterDTO.SourceType == 6)
                {
                    // Source type 6 loads the chosen forecast's open lines as in source type 0 and
                    // commits them. It then inserts safety-stock rows as in source type 3 in a
                    // second session.
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    #region SQL Query
                    string strtotalcount = "Select\r\n                Count(*)\r\n                from\r\n                MFORECAST a,TFORECASTDATA b\r\n                where 1=1 \r\n                and b.ouid=:ouid\r\n                and a.FORECASTID=b.FORECASTID and (b.QUANTITY-b.CONSUMEDQUANTITY)>0 and b.FCSTATUS=0 \r\n";
                    strtotalcount = strtotalcount.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                    int Totalcount = GenericLazyLoadingFrameDAL.TotalCountSql(strtotalcount, LoginDTO, false);
                    #endregion SQL Query
                    // Here the reservation comes before Flag is set, the reverse of the order in
                    // source type 0.
                    AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(Totalcount + 10, "MASTERSCHEDULEDETAIL", LoginDTO);

                    if (Totalcount == 0)
                    {
                        Flag = true;
                    }

                    // The reserved id block from the session above is still used by this insert.
                    // Only the session is replaced.
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    #region SQL Query
                    strtotalcount = "insert into  MMASTERSCHEDULEDETAIL \r\n            (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,\r\n            DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,\r\n            TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,\r\n            MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)\r\n                Select       \r\n            (:autoid+ROW_NUMBER () OVER(ORDER BY b.itemid ))         as MASTERSCHEDULEDETAILID,\r\n            :masterscheduleid as MASTERSCHEDULEID,\r\n            (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY b.itemid )) as SLNO,\r\n            b.ITEMID,\r\n            b.SKUID,\r\n            0  as SourceType,\r\n            -1 as SourceObjectTypeid,\r\n            -1 as SourceObjectid,\r\n                b.FORECASTFROMDATE,\r\n            b.FORECASTTODATE,\r\n            1 as Days,\r\n                b.QUANTITY-b.CONSUMEDQUANTITY as DailyQunatity,\r\n                b.QUANTITY-b.CONSUMEDQUANTITY as TOTALQUANTITY,\r\n                b.QUANTITY-b.CONSUMEDQUANTITY as PLANNEDQUANTITY,\r\n                b.QUANTITY-b.CONSUMEDQUANTITY as BALANCEQUANTITY,\r\n                b.PARTYID,\r\n                b.ALLOCATIONID,\r\n                b.TASKID,\r\n                'Forecast',\r\n\r\n                0 as RELIEF,\r\n                b.CONSUMEDQUANTITY as CONSUMEDQUANTITY\r\n                ,''  as REFERENCENUMBER,\r\n                '1899-01-01' as REFERENCEDATE\r\n            ,-1 as MRPRUNID\r\n            ,:userid as CREATEDBYID\r\n            ,getdate() as CREATEDON\r\n            ,:userid as MODIFIEDBYID\r\n            ,getdate() as MODIFIEDON\r\n\r\n            from\r\n            MFORECAST a,TFORECASTDATA b\r\n            where 1=1 \r\n            and b.ouid=:ouid\r\n            and a.FORECASTID=b.FORECASTID and (b.QUANTITY-b.CONSUMEDQUANTITY)>0 and b.FCSTATUS=0  \r\n            and a.FORECASTID=:forcastid \r\n";
                    if (MasterScheduleFilterDTO.ItemIds != "")
                    {
                        strtotalcount = strtotalcount + "and b.ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                    }

                    string[] parameternames = { "autoid", "masterscheduleid", "forcastid", "ouid", "userid" };
                    object[] parametervalues = { AutoNumberDTO.StartNumber, MasterScheduleFilterDTO.MasterScheduleId, MasterScheduleFilterDTO.ForeCastId, LoginDTO.WorkOUId, LoginDTO.UserId };

                    strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternames, parametervalues);
                    #endregion SQL Query
                    GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalcount, LoginDTO);

                    // As in source type 0, the copied lines are set fully consumed with status 1.
                    if (Totalcount != 0)
                    {
                        #region SQL Query
                        strtotalcount = " UPDATE TFORECASTDATA set CONSUMEDQUANTITY=QUANTITY,FCSTATUS=1 WHERE FORECASTID=:forcastid and FCSTATUS=0 \r\n";
                        strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternames, parametervalues);

                        if (MasterScheduleFilterDTO.ItemIds != "")
                        {
                            strtotalcount = strtotalcount + " and ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                        }

                        GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalcount, LoginDTO);
                        #endregion SQL Query
                    }

                    // The forecast rows are committed first, so the safety-stock insert's
                    // max(SLNO) sees them. Example: forecast rows with SLNO 1 to 5 make the
                    // safety-stock rows start at 6.
                    GenericLazyLoadingFrameDAL.Commit();

                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    #region SQL Query
                    strtotalcount = "Select\r\n                Count(*)\r\n                from\r\n                MitemOu a ,\r\n                (select \r\n                distinct a.ITEMID \r\n                from MITEMSTOCK a, MSTORE b,MMASTERSCHEDULE c \r\n                where a.STOREID=b.STOREID \r\n                and b.OUID=c.OUID \r\n                and c.MASTERSCHEDULEID=:masterscheduleid) b\r\n                where 1=1 \r\n                and a.ouid=:ouid\r\n                and a.ITEMID=b.ITEMID \r\n                and a.SAFETYSTOCKMETHOD=0 \r\n                and a.SAFETYDAYS>0 \r\n";
                    string[] parameternamesfortotalcounttyope6 = { "ouid", "masterscheduleid" };
                    object[] parametervaluesforstrtotalcounttype6 = { LoginDTO.WorkOUId, MasterScheduleFilterDTO.MasterScheduleId };

                    strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternamesfortotalcounttyope6, parametervaluesforstrtotalcounttype6);
                    // Totalcount is reused for the safety-stock count, since the forecast count
                    // has already served its purpose.
                    Totalcount = GenericLazyLoadingFrameDAL.TotalCountSql(strtotalcount, LoginDTO, false);
                    #endregion SQL Query
                    AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(Totalcount + 10, "MASTERSCHEDULEDETAIL", LoginDTO);
                    #region SQL Query
                    strtotalcount = "insert into  MMASTERSCHEDULEDETAIL \r\n            (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,\r\n            DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,\r\n            TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,\r\n            MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)\r\n\r\n           Select \r\n           (:autoid+ROW_NUMBER () OVER(ORDER BY b.itemid ))         as MASTERSCHEDULEDETAILID,\r\n            :masterscheduleid as MASTERSCHEDULEID,\r\n           (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY b.itemid )) as SLNO,\r\n            a.ITEMID,\r\n             -1  as SKUID,  \r\n            6  as SourceType,\r\n            -1 as SourceObjectTypeid,\r\n            -1 as SourceObjectid,\r\n            CONVERT (DATE, GETDATE()),\r\n            CONVERT (DATE, GETDATE()),\r\n            1 as Days,\r\n              a.SAFETYDAYS as DailyQunatity,\r\n            a.SAFETYDAYS as TOTALQUANTITY,\r\n            a.SAFETYDAYS as PLANNEDQUANTITY,\r\n            a.SAFETYDAYS as BALANCEQUANTITY,\r\n             -1 as PARTYID,\r\n             -1 as ALLOCATIONID,\r\n            - 1 as TASKID,\r\n              'Saftey Stock',\r\n             0 as RELIEF,\r\n             0  as CONSUMEDQUANTITY\r\n             ,''  as REFERENCENUMBER,\r\n             '1899-01-01' as REFERENCEDATE\r\n           ,-1 as MRPRUNID\r\n           ,:userid as CREATEDBYID\r\n           ,getdate() as CREATEDON\r\n           ,:userid as MODIFIEDBYID\r\n           ,getdate() as MODIFIEDON\r\n\r\n            from\r\n           MITEMOU a,\r\n\r\n           (select \r\n          distinct a.ITEMID \r\n          from MITEMSTOCK a, MSTORE b,MMASTERSCHEDULE c \r\n          where a.STOREID=b.STOREID \r\n          and b.OUID=c.OUID \r\n          and c.MASTERSCHEDULEID=:masterscheduleid) b\r\n\r\n           where 1=1 \r\n            and a.ouid=:ouid\r\n           and a.ITEMID=b.ITEMID \r\n           and a.SAFETYSTOCKMETHOD=0\r\n           and a.SAFETYDAYS>0  \r\n";
                    if (MasterScheduleFilterDTO.ItemIds != "")
                    {
                        strtotalcount = strtotalcount + "and b.ITEMID in(" + MasterScheduleFilterDTO.ItemIds + ")\r\n";
                    }

                    string[] parameternamesforsafetyitemsitype6 = { "autoid", "masterscheduleid", "ouid", "userid" };
                    object[] parametervaluesforstrsafetyitemtype6 = { AutoNumberDTO.StartNumber, MasterScheduleFilterDTO.MasterScheduleId, LoginDTO.WorkOUId, LoginDTO.UserId };
                    strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternamesforsafetyitemsitype6, parametervaluesforstrsafetyitemtype6);
                    #endregion SQL Query
                    GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalcount, LoginDTO);

                    GenericLazyLoadingFrameDAL.Commit();


                }

                // Flag is raised when no open forecast lines exist for the OU. It turns the whole
                // load into a failure only after every insert for the source type has been
                // committed.
                if (Flag)
                {
                    // Throwing here skips the class block, the indent material insert and
                    // LoadForeCast for this load. The catch below then logs and mails the message.
                    throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("There is no forecast available..Either already loaded in Master Schedule Detail or not created..");
                }

                // Contains checks the comma-joined class id list as text.
                if (MasterScheduleFilterDTO.BizTransactionClassId.Contains("-1399999916"))
                {
                    // This block adds work-order demand rows when the class list contains the
                    // tested id. It runs after whichever source-type branch ran.
                    AutoNumberDTO = new AutoNumberDTO();
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    #region SQL Query
                    // The count and the insert below share the same core filter: allocations with
                    // AllocationNature 1 and ALLOCATIONTYPE 0 of that class, status 1, pending
                    // quantity above 0, and a schedule or pending date no later than now.
                    string strtotalcount = "SELECT\r\n                COUNT(a.ALLOCATIONID)\r\n\r\n            FROM   vwallocation a\r\n                    LEFT OUTER JOIN vMMSCHEDULE S ON (A.objectid = S.DOCUMENTDETAILID  AND a.objecttypeid = -1899997854 ),\r\n                    tpendingallocation b,\r\n                    mbiztransactiontype c\r\n            WHERE 1=1 \r\n                \r\n            and a.allocationid = b.allotedallocationid\r\n            AND a.AllocationNature IN ( 1 )--  Only Stock\r\n            AND a.ALLOCATIONTYPE IN ( 0 ) -- Only New\r\n            AND a.biztransactiontypeid = c.biztransactiontypeid\r\n            and (a.OutputType = 0) and (c.BIZTRANSACTIONCLASSID in( -1399999916))\r\n            AND c.INCLUDEFORPLANNING = 0 --only Include for planning Type should load\r\n\r\n            and a.status in (1)    \r\n            and b.PENDINGQUANTITY>0\r\n            --filter\r\n            --and CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END   <= (select max(DATETO) from Mmasterscheduledetail where mrprunid=-1)   --todate\r\n            and CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END   <= getdate()   --todate\r\n            AND a.ouid = :ouid   \r\n";
                    // The type and transaction clauses are appended to the count as well as to the
                    // insert, so both see the same rows.
                    if (MasterScheduleFilterDTO.BizTransactionTypeId != "")
                    {
                        strtotalcount = strtotalcount + "\r\nand c.BizTransactionTypeId in(" + MasterScheduleFilterDTO.BizTransactionTypeId + ")\r\n";
                    }
                    if (MasterScheduleFilterDTO.BizTransactionId != -1)
                    {
                        strtotalcount = strtotalcount + "\r\nand c.BIZTRANSACTIONID in(" + MasterScheduleFilterDTO.BizTransactionId.ToString() + ")\r\n";
                    }

                    string[] parameternamesfortotalcountype = { "ouid" };
                    object[] parametervaluesforstrtotalcounttype = { LoginDTO.WorkOUId };
                    strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternamesfortotalcountype, parametervaluesforstrtotalcounttype);

                    // TotalCountSql gets true here, as the indent material count does, while the
                    // counts inside the source-type branches pass false.
                    int Totalcounttype = GenericLazyLoadingFrameDAL.TotalCountSql(strtotalcount, LoginDTO, true);
                    #endregion SQL Query
                    // 5000 extra ids are reserved on top of the count, in addition to the usual
                    // 10.
                    Totalcounttype = Totalcounttype + 5000;
                    // The requested block is count + 5000 + 10. Example: a count of 120 reserves
                    // 5130 numbers.
                    AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(Totalcounttype + 10, "MASTERSCHEDULEDETAIL", LoginDTO);

                    // Names and values are paired by index and applied before the filters are
                    // appended, so any placeholder inside the appended clauses would stay
                    // unreplaced.
                    string[] parameternames = { "autoid", "masterscheduleid", "ouid", "userid" };
                    object[] parametervalues = { AutoNumberDTO.StartNumber, MasterScheduleFilterDTO.MasterScheduleId, LoginDTO.WorkOUId, LoginDTO.UserId };
                    #region SQL Query
                    // Ids come from autoid plus ROW_NUMBER, so the reserved block must be at least
                    // as large as the number of rows selected.
                    strtotalcount = "insert into  MMASTERSCHEDULEDETAIL \r\n            (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,\r\n            DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,\r\n            TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,\r\n            MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)\r\n            SELECT\r\n            (:autoid+ROW_NUMBER () OVER(ORDER BY a.itemid,a.skuid ))         as MASTERSCHEDULEDETAILID,\r\n            :masterscheduleid as MASTERSCHEDULEID,\r\n            (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY a.itemid,a.skuid )) as SLNO,\r\n            a.ITEMID,       \r\n            a.skuid  as SKUID,  \r\n                7  as SourceType,\r\n            -1899997569 as SourceObjectTypeid,\r\n            -1 as SourceObjectid,\r\n            CONVERT (DATE, GETDATE()),\r\n            CONVERT (DATE, GETDATE()),\r\n            1 as Days,      \r\n            (CASE WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  ) <= 0 ) THEN 0\r\n                WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity)   -  ( a.Quantity - b.PendingQuantity )  ) <=  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ) THEN ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  )\r\n                ELSE  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END\r\n                                    END)  as DailyQunatity,\r\n            (CASE WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  ) <= 0 ) THEN 0\r\n                WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity)   -  ( a.Quantity - b.PendingQuantity )  ) <=  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ) THEN ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  )\r\n                ELSE  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END\r\n                                        END)  as TOTALQUANTITY,\r\n            (CASE WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  ) <= 0 ) THEN 0\r\n                WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity)   -  ( a.Quantity - b.PendingQuantity )  ) <=  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ) THEN ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  )\r\n                ELSE  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END\r\n                                        END)  as PLANNEDQUANTITY,\r\n            (CASE WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  ) <= 0 ) THEN 0\r\n                WHEN ( ( ISNULL(s.CUM_Schedule, a.Quantity)   -  ( a.Quantity - b.PendingQuantity )  ) <=  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END  ) THEN ( ISNULL(s.CUM_Schedule, a.Quantity) -  ( a.Quantity - b.PendingQuantity )  )\r\n                ELSE  CASE  WHEN S.ScheduleQuantity IS NULL THEN a.Quantity ELSE s.ScheduleQuantity  END\r\n                                        END)  as BALANCEQUANTITY,\r\n                -1 as PARTYID,\r\n                -1 as ALLOCATIONID,\r\n            - 1 as TASKID,\r\n                'WOD For WONO '+ a.DOCUMENTNUMBER +' and WorkOrderDate'+ convert(NVARCHAR,a.documentDate,106) ,\r\n                0 as RELIEF,\r\n                0  as CONSUMEDQUANTITY\r\n                ,''  as REFERENCENUMBER,\r\n                '1899-01-01' as REFERENCEDATE\r\n            ,-1 as MRPRUNID\r\n            ,:userid as CREATEDBYID\r\n            ,getdate() as CREATEDON\r\n            ,:userid as MODIFIEDBYID\r\n            ,getdate() as MODIFIEDON\r\n            FROM   vwallocation a\r\n                    LEFT OUTER JOIN vMMSCHEDULE S ON (A.objectid = S.DOCUMENTDETAILID  AND a.objecttypeid = -1899997854 ),\r\n                    tpendingallocation b,\r\n                    mbiztransactiontype c\r\n            WHERE 1=1 \r\n                -- and  a.itemid =-1899997564\r\n            and a.allocationid = b.allotedallocationid\r\n            AND a.AllocationNature IN ( 1 )--  Only Stock\r\n            AND a.ALLOCATIONTYPE IN ( 0 ) -- Only New\r\n            AND a.biztransactiontypeid = c.biztransactiontypeid\r\n            and (a.OutputType = 0) and (c.BIZTRANSACTIONCLASSID in( -1399999916))--- Input Type and Wo Class\r\n            AND c.INCLUDEFORPLANNING = 0 --only Include for planning Type should load      \r\n            and a.status=1 --only active\r\n            -- and a.status in (0,1)    -- to be checked?\r\n            --filter\r\n            --and CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END   <= (select max(DATETO) from Mmasterscheduledetail where mrprunid=-1)  --todate\r\n            and CASE  WHEN S.ScheduleDate IS NULL THEN a.PendingDate ELSE s.ScheduleDate   END   <= getdate()  --todate\r\n            and b.PENDINGQUANTITY>0\r\n\r\n            AND a.ouid = :ouid \r\n";
                    // Each quantity column uses one CASE: the cumulative schedule, or the
                    // allocation quantity when there is no schedule, less what has already been
                    // issued. The result is floored at 0 and capped at the schedule quantity.
                    // Example: quantity 100 with 40 pending and no schedule gives 100 - 60 = 40,
                    // and with cumulative 70 and schedule quantity 30 it gives 10.
                    strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternames, parametervalues);
                    if (MasterScheduleFilterDTO.BizTransactionTypeId != "")
                    {
                        strtotalcount = strtotalcount + "\r\nand c.BizTransactionTypeId in(" + MasterScheduleFilterDTO.BizTransactionTypeId + ")\r\n";
                    }
                    if (MasterScheduleFilterDTO.BizTransactionId != -1)
                    {
                        strtotalcount = strtotalcount + "\r\nand c.BIZTRANSACTIONID in(" + MasterScheduleFilterDTO.BizTransactionId.ToString() + ")\r\n";
                    }

                    GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalcount, LoginDTO);
                    // The work-order rows are committed on their own, before the indent material
                    // step.
                    GenericLazyLoadingFrameDAL.Commit();
                    #endregion SQL Query
                }

                // Indent material rows are added, in a new session, for every source type that
                // reaches this point.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                #region SQL Query
                //// Indent material pending allocations
                string strindentmaterialcount = "select \r\n        count(*)\r\n        from\r\n        TINDENTMATERIAL A, TPENDINGALLOCATION B , TINDENTDETAIL C, TINDENT D,MPARTYBRANCH E\r\n        WHERE 1=1\r\n        AND A.INDENTMATERIALID=B.OBJECTID\r\n        AND B.OBJECTTYPEID= -1899997494\r\n        AND A.INDENTDETAILID= C.INDENTDETAILID\r\n        AND C.INDENTID= D.INDENTID\r\n        AND A.TYPEOFDATA= 0\r\n        AND D.PARTYBRANCHID= E.PARTYBRANCHID\r\n        AND B.PENDINGQUANTITY<>0\r\n        and d.ouid=:ouid";
                // The insert below uses the same WHERE clause as this count, so the block of count
                // + 10 fits the inserted rows unless the data changes between the two statements.
                strindentmaterialcount = strindentmaterialcount.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                int TotalIndentMaterialCount = GenericLazyLoadingFrameDAL.TotalCountSql(strindentmaterialcount, LoginDTO, true);
                // This reservation has its own variable, so the branch reservation held in
                // AutoNumberDTO is left untouched.
                AutoNumberDTO AutoNumberDTOIndentMaterial = GenericLazyLoadingFrameDAL.GetNumber(TotalIndentMaterialCount + 10, "MASTERSCHEDULEDETAIL", LoginDTO);
                // Indent material rows number SLNO from 1 and do not continue after the existing
                // maximum like the other inserts. This block runs for every source type.
                string strindentmaterialinsert = "INSERT INTO MMasterscheduledetail(MASTERSCHEDULEDETAILID,\r\n        MASTERSCHEDULEID,\r\n        SLNO,\r\n        ITEMID,\r\n        SKUID,\r\n        SOURCETYPE,\r\n        SOURCEOBJECTTYPEID,\r\n        SOURCEOBJECTID,\r\n        DATEFROM,\r\n        DATETO,\r\n        DAYS,\r\n        DAILYQUANTITY,\r\n        TOTALQUANTITY,\r\n        PLANNEDQUANTITY,\r\n        BALANCEQUANTITY,\r\n        PARTYID,\r\n        ALLOCATIONID,\r\n        TASKID,\r\n        REMARKS,\r\n        RELIEF,\r\n        CONSUMEDQUANTITY,\r\n        REFERENCENUMBER,\r\n        REFERENCEDATE,\r\n        MRPRUNID,\r\n        CREATEDBYID,\r\n        CREATEDON,\r\n        MODIFIEDBYID,\r\n        MODIFIEDON)\r\n\r\n        select \r\n\r\n        :autoid+ ROW_NUMBER()  OVER(ORDER BY A.INDENTMATERIALID) MASTERSCHEDULEDETAILID,\r\n        :masterscheduleid MASTERSCHEDULEID,\r\n        ROW_NUMBER()  OVER(ORDER BY A.INDENTMATERIALID) SLNO,\r\n        A.ITEMID,\r\n        A.SKUID,\r\n        7 SOURCETYPE,--WO DEMAND\r\n        -1 SOURCEOBJECTTYPEID,\r\n        -1 SOURCEOBJECTID,\r\n        D.INDENTDATE DATEFROM,\r\n        D.INDENTDATE DATETO,\r\n        1 AS DAYS,\r\n        B.PENDINGQUANTITY DAILYQUANTITY,\r\n        B.PENDINGQUANTITY TOTALQUANTITY,\r\n        B.PENDINGQUANTITY PLANNEDQUANTITY,\r\n        B.PENDINGQUANTITY BALANCEQUANTITY,\r\n        E.PARTYID PARTYID,\r\n        -1 ALLOCATIONID,\r\n        -1 TASKID,\r\n        'LOADED FROM INDENTMATERIAL' REMARKS,\r\n        0  RELIEF,\r\n        0 CONSUMEDQUANTITY,\r\n        D.INDENTNUMBER REFERENCENUMBER,\r\n        D.INDENTDATE REFERENCEDATE,\r\n        -1 MRPRUNID,\r\n        :userid CREATEDBYID,\r\n        GETDATE() CREATEDON,\r\n        :userid MODIFIEDBYID,\r\n        GETDATE()  MODIFIEDON\r\n        from\r\n        TINDENTMATERIAL A, TPENDINGALLOCATION B , TINDENTDETAIL C, TINDENT D,MPARTYBRANCH E\r\n        WHERE 1=1\r\n        AND A.INDENTMATERIALID=B.OBJECTID\r\n        AND B.OBJECTTYPEID= -1899997494\r\n        AND A.INDENTDETAILID= C.INDENTDETAILID\r\n        AND C.INDENTID= D.INDENTID\r\n        AND A.TYPEOFDATA= 0\r\n        AND D.PARTYBRANCHID= E.PARTYBRANCHID\r\n        AND B.PENDINGQUANTITY<>0\r\n        and d.ouid=:ouid";
                // Each row takes the pending quantity as daily, total, planned and balance
                // quantity, the indent date for both dates, and the indent number as reference.
                string[] parameternamesforindentmaterial = { "autoid", "masterscheduleid", "ouid", "userid" };
                object[] parametervaluesforindentmaterial = { AutoNumberDTOIndentMaterial.StartNumber, MasterScheduleFilterDTO.MasterScheduleId, LoginDTO.WorkOUId, LoginDTO.UserId };
                strindentmaterialinsert = CommonFunctionFrameDAL.ChangedByNamedParam(strindentmaterialinsert, parameternamesforindentmaterial, parametervaluesforindentmaterial);
                #endregion SQL Query
                GenericLazyLoadingFrameDAL.ExceuteQuery(strindentmaterialinsert, LoginDTO);
                // The indent rows are committed before LoadForeCast, which works in its own
                // session.
                GenericLazyLoadingFrameDAL.Commit();
                // LoadForeCast runs after all detail rows are committed. It creates the next
                // forecast version from the consumption recorded in this load.
                this.LoadForeCast(MasterScheduleFilterDTO.ForeCastId, LoginDTO);

                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Success is logged and mailed in a fresh session, because every earlier session
                // has been committed.
                EventLogDTO EventLogDTOMasterSchedulePosting = FillFrameDLLEventLogDTO.FillEventLog("Load Master Schedule Detail Done Successfully for given Criteria..", string.Empty, -1, LoginDTO.UserId, string.Empty, string.Empty, "Load Master Schedule Detail posting Completed Successfully", LoginDTO.MachineIP, -1399999824, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                
                // The success entry is converted to an EventLog poco and stored with
                // SaveWithoutEvent, rather than attached to a record save as in
                // SaveMasterSchedule.
                EventLog EventLoggingPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(EventLogDTOMasterSchedulePosting);

                GenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(EventLoggingPoco, LoginDTO);

                GenericLazyLoadingFrameDAL.Commit();
                // Mail goes out only after the log entry is committed, and it passes a null
                // exception. The failure path passes the caught exception instead.
                CommonFunctionFrameDAL.GenerateMail(LoginDTO, "  Master Schedule Detail Posting", -1399999824, null, string.Empty, string.Empty, string.Empty);
                LoginDTO.IsTransactionBeginRequired = 0;
                return true;
            }
            catch (Exception e)
            {

                // Rollback affects only the current session. Steps already committed in this load
                // stay in the database.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                // The failure is written in a new session so it is stored even though the working
                // session was rolled back. The inner exception message is used when there is one.
                LoginDTO LoginDTOMasterScheduleDay = MasterScheduleFilterDTO.LoginDTO;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTOMasterScheduleDay, false, false);
                EventLogDTO EventLogDTO = new EventLogDTO();
                // A wrapped exception contributes its inner cause, while a direct one such as
                // "There is no Record to post.." contributes its own message.
                if (e.InnerException != null)
                {
                    EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Master Schedule Detail Posting failed to complete due to " + e.InnerException.Message, string.Empty, -1, LoginDTOMasterScheduleDay.UserId, string.Empty, string.Empty, string.Empty, LoginDTOMasterScheduleDay.MachineIP, -1399999824, -1, -1, -1, -1, -1, LoginDTOMasterScheduleDay);
                }
                else
                {
                    EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Master Schedule Detail Posting failed to complete due to " + e.Message, string.Empty, -1, LoginDTOMasterScheduleDay.UserId, string.Empty, string.Empty, string.Empty, LoginDTOMasterScheduleDay.MachineIP, -1399999824, -1, -1, -1, -1, -1, LoginDTOMasterScheduleDay);
                }

                EventLog EventLog = CommonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(EventLogDTO);
                GenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(EventLog, LoginDTOMasterScheduleDay);
                GenericLazyLoadingFrameDAL.Commit();
                // The failure entry is committed and mailed before the rethrow, so both exist by
                // the time the completion handler sees the error.
                CommonFunctionFrameDAL.GenerateMail(MasterScheduleFilterDTO.LoginDTO, "Master Schedule Detail Posting", -1399999824, e, string.Empty, string.Empty, string.Empty);
                throw e;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                FillFrameDLLEventLogDTO = null;
            }
        }

        /// <summary>
        /// This function keeps only numeric ids of a comma separated id list.
        /// </summary>
        /// <param name="Ids">Comma separated id list</param>
        /// <returns>The cleaned id list</returns>
        private static string SafeIdList(string Ids)
        {
            // Null or blank input is returned unchanged. Entries that do not parse as long are
            // dropped, so "1, x,3" becomes "1,3".
            if (string.IsNullOrWhiteSpace(Ids))
            {
                return Ids;
            }

            // Each entry is trimmed and written back from its parsed value, so " 007" becomes "7".
            // A "-1" entry parses and is kept, so the "-1" comparisons in the load still see it.
            List<string> SafeIds = new List<string>();
            foreach (string Id in Ids.Split(','))
            {
                long Value;
                if (long.TryParse(Id.Trim(), out Value))
                {
                    SafeIds.Add(Value.ToString());
                }
            }

            // The input order is kept and duplicates are not removed, so "3,3" stays "3,3".
            return string.Join(",", SafeIds);
        }

        /// <summary>
        /// This function is used to load the latest forecast version again as a new version.
        /// </summary>
        /// <param name="ForeCastId">This is forecast header id</param>
        /// <param name="LoginDTO">This is the LoginDTO Object</param>
        private void LoadForeCast(int ForeCastId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // The new version is stored through ForeCastDataBLL.SaveForeCastData rather than by
            // raw SQL in this class.
            IForeCastDataBLL ForeCastDataBLL = new ForeCastDataBLL();

            try
            {
                // With -1 the method does nothing, so loads without a chosen forecast create no
                // new version.
                if (ForeCastId != -1)
                {
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    List<ForeCastData> ForeCastData2 = new List<ForeCastData>();

                    // All data lines of the forecast are read, across every version, before being
                    // narrowed to the newest one.
                    ForeCastData2 = (List<ForeCastData>)(object)GenericLazyLoadingFrameDAL.GetCondition<ForeCastData>("ForeCast.Id", ForeCastId, FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);

                    // Max throws when the forecast has no data lines, so a ForeCastId other than
                    // -1 must have at least one line.
                    int MaxVersion = ForeCastData2.Max(y => y.FcVersion);
                    // Only lines of the highest FcVersion stay. Example: lines of versions 1, 2
                    // and 2 keep the two version-2 lines.
                    ForeCastData2 = ForeCastData2.FindAll(Poco => Poco.FcVersion == MaxVersion);

                    List<ForeCastDataDTO> ForeCastDataDTOs = new List<ForeCastDataDTO>();

                    for (int Row = 0; Row < ForeCastData2.Count; Row++)
                    {
                        // Fully consumed lines are copied into the next version at full quantity.
                        // Partly consumed lines carry only their remainder, for example quantity
                        // 100 with 40 consumed becomes 60. Over-consumed lines are not carried.
                        if (ForeCastData2[Row].Quantity - ForeCastData2[Row].ConsumedQuantity == 0)
                        {
                            ForeCastDataDTO ForeCastDataDTO = CommonFunctionFrameDAL.GenericConversionPocoToDToFast<ForeCastDataDTO>(ForeCastData2[Row]);
                            // An id of 0 makes SaveForeCastData treat each line as a new row, so
                            // the old version is kept.
                            ForeCastDataDTO.ForeCastDataId = 0;
                            // Every copied line comes from the newest version, so every new line
                            // gets that version plus 1.
                            ForeCastDataDTO.ForeCastDataFcVersion = ForeCastDataDTO.ForeCastDataFcVersion + 1;
                            // Status 0 and consumed 0 reopen the copied lines, so a later load
                            // finds them again through its FCSTATUS=0 and
                            // QUANTITY-CONSUMEDQUANTITY>0 filters.
                            ForeCastDataDTO.ForeCastDataFcStatus = 0;
                            ForeCastDataDTO.ForeCastDataConsumedQuantity = 0;
                            ForeCastDataDTO.ForeCastDataModifiedById = LoginDTO.UserId;
                            ForeCastDataDTO.ForeCastDataModifiedOn = DateTime.Now;
                            ForeCastDataDTOs.Add(ForeCastDataDTO);
                        }
                        else if (ForeCastData2[Row].Quantity - ForeCastData2[Row].ConsumedQuantity > 0 )
                        {
                            ForeCastDataDTO ForeCastDataDTO = CommonFunctionFrameDAL.GenericConversionPocoToDToFast<ForeCastDataDTO>(ForeCastData2[Row]);
                            ForeCastDataDTO.ForeCastDataId = 0;
                            ForeCastDataDTO.ForeCastDataFcVersion = ForeCastDataDTO.ForeCastDataFcVersion + 1;
                            ForeCastDataDTO.ForeCastDataFcStatus = 0;
                            // The quantity becomes the remainder, and with consumed reset to 0 the
                            // new line's open quantity equals that remainder.
                            ForeCastDataDTO.ForeCastDataQuantity = ForeCastData2[Row].Quantity-ForeCastData2[Row].ConsumedQuantity;
                            ForeCastDataDTO.ForeCastDataConsumedQuantity = 0;
                            ForeCastDataDTO.ForeCastDataModifiedById = LoginDTO.UserId;
                            ForeCastDataDTO.ForeCastDataModifiedOn = DateTime.Now;
                            ForeCastDataDTOs.Add(ForeCastDataDTO);
                        }
                    }

                    // The read session is committed before saving. If no line qualifies, an empty
                    // list is still passed to SaveForeCastData.
                    GenericLazyLoadingFrameDAL.Commit();
                    ForeCastDataBLL.SaveForeCastData(ForeCastDataDTOs, LoginDTO);
                }
            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw e;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                ForeCastDataBLL = null;
            }
        }

        /// <summary>
        /// This private function saves MasterSchedule details with no event logging.
        /// </summary>
        /// <param name="MasterScheduleDetailDTOs">MasterSchedule detail DTO objects</param>
        /// <param name="LoginDTO">Login object for transaction control</param>
        /// <returns>True or False</returns>
        private bool MasterScheduelDetailSave(List<MasterScheduleDetailDTO> MasterScheduleDetailDTOs, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The id block is sized to the list count, and the row index is added to the start
                // number. Rows that already have an id are skipped and leave gaps.
                AutoNumberDTO AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(MasterScheduleDetailDTOs.Count, "MASTERSCHEDULEDETAIL", LoginDTO);

                // All DTOs are converted before any save, so a conversion failure leaves nothing
                // written.
                List<MasterScheduleDetail> MasterScheduleDetails = new List<MasterScheduleDetail>();

                for (int Row = 0; Row < MasterScheduleDetailDTOs.Count; Row++)
                {
                    MasterScheduleDetail MasterScheduleDetail = new MasterScheduleDetail();
                    MasterScheduleDetail = CommonFunctionFrameDAL.GenericConversionDToToPoco<MasterScheduleDetail>(MasterScheduleDetailDTOs[Row]);
                    MasterScheduleDetails.Add(MasterScheduleDetail);
                }

                // ServiceDate is read once, so every row in the batch gets the same CreatedOn and
                // ModifiedOn.
                DateTime date = CommonFunctionFrameDAL.ServiceDate(LoginDTO);

                for (int Row = 0; Row < MasterScheduleDetails.Count; Row++)
                {
                    if (MasterScheduleDetails[Row].Id == 0)
                    {
                        // Example: StartNumber 900 gives ids 900, 901 and 902 to rows 0, 1 and 2.
                        MasterScheduleDetails[Row].Id = AutoNumberDTO.StartNumber + Row;

                        // Loaded rows get MRPRunId -1 so the next reload's delete removes them.
                        MasterScheduleDetails[Row].MRPRunId = -1;
                        MasterScheduleDetails[Row].CreatedById = LoginDTO.UserId;
                        MasterScheduleDetails[Row].CreatedOn = date;
                        MasterScheduleDetails[Row].ModifiedById = LoginDTO.UserId;
                        MasterScheduleDetails[Row].ModifiedOn = date;
                        // No event log entry is written per row. The load writes a single entry at
                        // its end instead.
                        GenericLazyLoadingFrameDAL.SaveWithoutEvent<MasterScheduleDetail>(MasterScheduleDetails[Row], LoginDTO);
                    }
                }

                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw e;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        #region  GetResult The Return Parameter From Async Method Result Completed

        /// <summary>
        /// GetResult For AsyncFunc Completed Event.
        /// </summary>
        /// <param name="sender">object parameter</param>
        /// <param name="e">Async Event Args</param>
        private void getresultMasterSchedulePosting_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();

            try
            {
                // Runs when the background load ends. Errors are only logged here, since
                // LoadMasterScheduleAsynch already stored its own event and mail.
                if (e.Error != null)
                {
                    // Error is checked before Cancelled, so a failed run is logged at ERROR level.
                    LoggingDTO.Write(e.Error.Message, FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.ERROR, null);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Process Cancelled", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.INFO, null);
                }
                else
                {
                    LoggingDTO.Write("Master Schedule Detail Loaded>>", FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.INFO, null);
                }
            }
            catch (Exception ex)
            {
                // A failure while logging is itself logged at INFO level and rethrown from the
                // handler.
                LoggingDTO.Write(ex.Message, FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel.INFO, null);
                throw ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }

        #endregion  GetResult The Return Parameter From Async Method Result Completed

        /// <summary>
        /// Deletes a single detail row by its id in its own session, without an event log entry.
        /// DeleteMasterSchedule, by contrast, logs the header delete.
        /// </summary>
        public bool DeleteMasterScheduleDetail(int MasterScheduleDetailId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                GenericLazyLoadingFrameDAL.Delete<MasterScheduleDetail>(MasterScheduleDetailId, LoginDTO);
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw e;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Passes the delete of a schedule's details to MasterScheduleDAL.DeleteDetails. As in
        /// DeleteMasterScheduleDetails, no session is opened here, and true follows a call that
        /// returned.
        /// </summary>
        public bool DeleteDetails(int MasterScheduleId, LoginDTO LoginDTO)
        {
            try
            {
                IMasterScheduleDAL MasterScheduleDAL = new MasterScheduleDAL();
                MasterScheduleDAL.DeleteDetails(MasterScheduleId, LoginDTO);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns MasterScheduleDetailsDTO rows as JSON, a different row type from the
        /// MasterScheduleDetailDTO list that GetMasterScheduleDetailList returns.
        /// </summary>
        public string GetMasterScheduleDetails(int MasterScheduleId, LoginDTO LoginDTO)
        {
            IMasterScheduleDAL MasterScheduleDAL = new MasterScheduleDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                List<MasterScheduleDetailsDTO> masterscheduleDetailDTOCollectionDTO = MasterScheduleDAL.GetMasterScheduleDetails(MasterScheduleId, LoginDTO);

                return CommonFunctionFrameDAL.SerializeJson<List<MasterScheduleDetailsDTO>>(masterscheduleDetailDTOCollectionDTO);

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                MasterScheduleDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Rebuilds the load-created rows of an MRP run's schedule from stock levels. It deletes
        /// rows with MRPRUNID -1, then inserts one row per item of the working OU that has
        /// ISMAKEORBUY 1, the planning method given by Type, and total stock at or below both
        /// MINLEVEL and MAXLEVEL.
        /// </summary>
        public bool LoadMasterScheduleBasedonItemType(int MRPId, int Type, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The MRP record supplies the schedule id used by both the delete and the insert.
                MRP MrpPoco = GenericLazyLoadingFrameDAL.Get<MRP>(MRPId, LoginDTO);


                // Only load-created rows of the MRP run's schedule are cleared before the min/max
                // reload.
                string strdelete = "Delete From MMASTERSCHEDULEDETAIL where MASTERSCHEDULEID=:masterscheduleid and MRPRUNID=-1";
                strdelete = strdelete.Replace(":masterscheduleid", MrpPoco.MasterSchedule.Id.ToString());
                // The delete and the insert share one session and one commit, so a failed insert
                // rolls back the delete as well.
                GenericLazyLoadingFrameDAL.ExceuteQuery(strdelete, LoginDTO);

                // The stock subquery sums TSTOCKPOSITION per OU and item, so each comparison uses
                // total stock across the OU.
                string strtotalcount = "Select   \r\n              COUNT(*)\r\n              from\r\n              MITEMOU  a,\r\n             (select OUID , itemid ,SUM(quantity)quantity  from TSTOCKPOSITION group by OUID,ITEMID) b\r\n              where 1=1\r\n               and a.ouid=:ouid\r\n               and a.OUID=b.OUID\r\n               and a.ITEMID=b.ITEMID\r\n               and a.MINLEVEL>=b.quantity\r\n               and a.MAXLEVEL>=b.quantity\r\n               and a.ISMAKEORBUY=1\r\n               and a.MASTERPLANMETHOD=:masterplanmethod \r\n";

                string[] parameternames = { "masterplanmethod", "ouid" };
                object[] parametervalues = { Type, LoginDTO.WorkOUId };

                strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternames, parametervalues);
                int Totalcounttype = GenericLazyLoadingFrameDAL.TotalCountSql(strtotalcount, LoginDTO, true);

                // The block is count + 10, and the insert uses the same WHERE clause as the count.
                AutoNumberDTO AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(Totalcounttype + 10, "MASTERSCHEDULEDETAIL", LoginDTO);

                // The quantity is MAXLEVEL less the total stock across the OU. Example: max 100
                // with stock 30 gives 70.
                strtotalcount = "insert into  MMASTERSCHEDULEDETAIL \r\n              (MASTERSCHEDULEDETAILID,MASTERSCHEDULEID,SLNO,ITEMID,SKUID,SOURCETYPE,SOURCEOBJECTTYPEID,SOURCEOBJECTID,\r\n              DATEFROM,DATETO,DAYS,DAILYQUANTITY,TOTALQUANTITY,PLANNEDQUANTITY,BALANCEQUANTITY,PARTYID,ALLOCATIONID,\r\n              TASKID,REMARKS,RELIEF,CONSUMEDQUANTITY,REFERENCENUMBER,REFERENCEDATE,\r\n              MRPRUNID,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)\r\n              Select   \r\n               (:autoid+ROW_NUMBER () OVER(ORDER BY b.itemid ))         as MASTERSCHEDULEDETAILID,\r\n               :masterscheduleid as MASTERSCHEDULEID,\r\n               (isnull((select max(SLNO) from MMASTERSCHEDULEDETAIL where  MASTERSCHEDULEID=:masterscheduleid),0)+ ROW_NUMBER () OVER(ORDER BY b.itemid )) as SLNO,\r\n                b.ITEMID,\r\n                -1,\r\n                5  as SourceType,\r\n                -1 as SourceObjectTypeid,\r\n                -1 as SourceObjectid\r\n                ,cast(getdate() as date),\r\n                cast(getdate() as date),\r\n                1 as Days,\r\n                 a.MAXLEVEL -b.quantity as DailyQunatity,\r\n                 a.MAXLEVEL -b.quantity as TOTALQUANTITY,\r\n                 a.MAXLEVEL -b.quantity as PLANNEDQUANTITY,\r\n                 a.MAXLEVEL -b.quantity as BALANCEQUANTITY,\r\n                -1 as PARTYID,\r\n                -1 as ALLOCATIONID,\r\n                -1 as TASKID,\r\n              '' as Remarks,\r\n                 0 as RELIEF,\r\n                 0 as CONSUMEDQUANTITY\r\n                 ,''  as REFERENCENUMBER,\r\n                 '1899-01-01' as REFERENCEDATE\r\n               ,-1 as MRPRUNID\r\n                ,:userid as CREATEDBYID\r\n               ,getdate() as CREATEDON\r\n                ,:userid as MODIFIEDBYID\r\n               ,getdate() as MODIFIEDON\r\n                from\r\n               MITEMOU  a,\r\n              (select OUID , itemid ,SUM(quantity)quantity  from TSTOCKPOSITION group by OUID,ITEMID) b\r\n               where 1=1\r\n                and a.ouid=:ouid\r\n                and a.OUID=b.OUID\r\n                and a.ITEMID=b.ITEMID\r\n                and a.MINLEVEL>=b.quantity\r\n                and a.MAXLEVEL>=b.quantity\r\n                and a.ISMAKEORBUY=1\r\n                and a.MASTERPLANMETHOD=:masterplanmethod--Min/max \r\n";

                // Names and values are paired by index, so the two arrays must stay in the same
                // order. Inserted rows get SourceType 5, SKU -1 and today's date.
                string[] parameternamesliststr = { "autoid", "masterscheduleid", "userid", "ouid", "masterplanmethod" };
                object[] parametervalues1 = { AutoNumberDTO.StartNumber, MrpPoco.MasterSchedule.Id, LoginDTO.UserId, LoginDTO.WorkOUId, Type };
                strtotalcount = CommonFunctionFrameDAL.ChangedByNamedParam(strtotalcount, parameternamesliststr, parametervalues1);

                GenericLazyLoadingFrameDAL.ExceuteQuery(strtotalcount, LoginDTO);
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw e;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Same two-mode pattern as the other report methods, for MasterScheduleListReportDTO rows.
        /// </summary>
        public string GetMasterScheduleListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IMasterScheduleDAL MasterScheduleDAL = new MasterScheduleDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                string serializeJson = string.Empty;
                if (Count == false)
                {
                    List<MasterScheduleListReportDTO> masterScheduleListReportDTOs = MasterScheduleDAL.GetMasterScheduleListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    serializeJson = CommonFunctionFrameDAL.SerializeJson<List<MasterScheduleListReportDTO>>(masterScheduleListReportDTOs);
                }
                else
                {
                    List<MasterScheduleListReportDTO> masterScheduleListReportDTOs = MasterScheduleDAL.GetMasterScheduleListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Convert.ToBoolean(Count));
                    serializeJson = masterScheduleListReportDTOs[0].NumberOfRecords.ToString();
                }

                return serializeJson;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                MasterScheduleDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
#pragma warning restore SA1649
#pragma warning restore SA1635
#pragma warning restore SA1601
#pragma warning restore SA1401
