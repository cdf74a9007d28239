/*
 * Serves counter-operation records to callers as JSON or a SuccessDTO. It reads a picklist or a
 * single record, deletes or saves a record, and passes several counter queries through to
 * CounterDAL. Read-one, delete and save each open their own lazy-loading DAL unit, commit it on
 * success, roll it back in the catch when it was created, and rethrow. Save checks the date
 * against the chosen Period, takes an Id from the auto-number source for new rows, may generate a
 * voucher number, logs an event, commits and then fires the post-event trigger. Every method
 * builds its own helpers and clears them in finally, so calls share no state.
 */
using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;
using Evrenia.FrameworkDAL.Poco;
using TalraVia.CustomCode.Counter;
using TalraVia.DTO.Counter;
using TalraVia.DTO.CounterOperation;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.Constant;

namespace Evrenia.MMBLL.CounterOperation
{
    public class CounterOperationBLL : ICounterOperationBLL
    {
        /// <summary>
        /// Builds the picklist from a criteria query without opening a lazy-loading unit, so
        /// nothing is committed or rolled back here.
        /// </summary>
        public string GetSelectListCounterOperation(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNHBME = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL1 = new CommonFunctionFrameDAL();
            IEnumerable<CounterOperationPicklistDTO> CounterOperationPicklistDTO = null;
            try
            {
                List<TalraVia.Poco.CounterOperation> CounterOperationListPocoList = new List<TalraVia.Poco.CounterOperation>();
                // Only the Id and Number fields are requested; which rows come back is decided
                // entirely by CriteriaDTO and LoginDTO.
                CounterOperationListPocoList = GenericNHBME.GetGenericCriteriaLoadFields<TalraVia.Poco.CounterOperation>
                    ("Id,Number", -1, -1, LoginDTO, CriteriaDTO, null);

                // Maps each loaded poco onto a CounterOperationPicklistDTO; an empty query result
                // gives an empty list, which serializes as an empty JSON array.
                CounterOperationPicklistDTO = CommonFunctionFrameDAL1.GenericConversionPocoListToPicklist
                    <CounterOperationPicklistDTO>(CounterOperationListPocoList);


                return CommonFunctionFrameDAL1.SerializeJson<IEnumerable<CounterOperationPicklistDTO>>
                    (CounterOperationPicklistDTO);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                // The return value is already computed when finally runs, so clearing these locals
                // does not affect what the caller receives.
                GenericNHBME = null;
                CommonFunctionFrameDAL1 = null;
                CounterOperationPicklistDTO = null;
            }
        }
        /// <summary>
        /// Loads one record by Id inside a DAL unit created with LoginDTO and two false flags, and
        /// returns it as JSON.
        /// </summary>
        public string GetCounterOperation(int CounterOperaionId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingDAO = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL1 = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                TalraVia.Poco.CounterOperation CounterOperationPoco =
                GenericLazyLoadingDAO.Get<TalraVia.Poco.CounterOperation>(CounterOperaionId, LoginDTO, null);

                CounterOperationDTO CounterOperationDTO1 = new CounterOperationDTO();
                // Conversion and serialization happen before Commit, while the unit opened above
                // is still active.
                CounterOperationDTO1 = CommonFunctionFrameDAL1.GenericConversionPocoToDTo
                        <CounterOperationDTO>(CounterOperationPoco);
                string Json = CommonFunctionFrameDAL1.SerializeJson
                    <CounterOperationDTO>(CounterOperationDTO1);
                GenericLazyLoadingDAO.Commit();
                return Json;
            }
            catch (Exception Ex)
            {
                // The null check matters because the DAL constructor itself may throw, leaving the
                // variable unassigned; in that case there is nothing to roll back.
                if (GenericLazyLoadingDAO != null)
                    GenericLazyLoadingDAO.Rollback();
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingDAO = null;
                CommonFunctionFrameDAL1 = null;
            }
        }

        /// <summary>
        /// Returns true only after a successful delete and commit; any failure surfaces as a
        /// rethrown exception, never as false.
        /// </summary>
        public bool DeleteCounterOperation(int CounterOperaionId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingDAO = null;
            IFillFrameDLLEventLogDTO EventLog = new FillFrameDLLEventLogDTO();
            try
            {
                GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The event log entry is built before the delete so it can travel with the Delete
                // call; the record Id is both in the message text and in the record-id argument.
                EventLogDTO EventLogDTO = EventLog.FillEventLog("Delete Number With Id >>" + CounterOperaionId.ToString(), "", -1, LoginDTO.UserId,
                "", "", "", LoginDTO.MachineIP, (int)ScreenId.Counter, -1, -1,
                CounterOperaionId, -1, -1, LoginDTO);
                GenericLazyLoadingDAO.Delete<TalraVia.Poco.CounterOperation>(CounterOperaionId, LoginDTO, EventLogDTO);
                GenericLazyLoadingDAO.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingDAO != null)
                    GenericLazyLoadingDAO.Rollback();
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingDAO = null;
                EventLog = null;
            }
        }

        /// <summary>
        /// Creates or updates a counter operation. An incoming Id of 0 means insert; any other Id
        /// means update. The returned SuccessDTO carries the resulting Id and Number.
        /// </summary>
        public SuccessDTO SaveCounterOperation(CounterOperationDTO CounterOperationDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingDAO = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL1 = new CommonFunctionFrameDAL();
            IVnoGenerationDLL VNoGenerationDll = new VnoGenerationDLL();
            IFillFrameDLLEventLogDTO EventLog = new FillFrameDLLEventLogDTO();
            try
            {
                // BizId is fixed at 1 and is only used to ask for the next "COUNTEROPERATION"
                // auto-number.
                int BizId = 1, IsNew, HeaderId = 0;

                GenericLazyLoadingDAO = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                SuccessDTO SuccessDTO = new SuccessDTO();
                TalraVia.Poco.CounterOperation CounterOperationPoco = CommonFunctionFrameDAL1.GenericConversionDToToPoco
                         <TalraVia.Poco.CounterOperation>(CounterOperationDTO);

                //Account Period Validation
                IList<Period> PCapList = GenericLazyLoadingDAO.GetCondition<Period>("Id", CounterOperationDTO.PeriodId, OperationType.Equal, LoginDTO, 0, 0, null);
                // When no Period row matches PeriodId, both bounds keep the current time. The
                // range check below then accepts only a date that falls between these two nearly
                // equal instants.
                DateTime FromDate = DateTime.Now;
                DateTime ToDate = DateTime.Now;

                if (PCapList.Count > 0)
                {
                    FromDate = PCapList[0].FromDate;
                    ToDate = PCapList[0].ToDate;
                }
                // Both ends are inclusive: a CounterOperationDate equal to FromDate or ToDate
                // passes, and anything outside throws MethodNotAllowedException before any write.
                if (CounterOperationDTO.CounterOperationDate >= FromDate && CounterOperationDTO.CounterOperationDate <= ToDate)
                {
                }
                else
                {
                    throw new MethodNotAllowedException("Counter Operation Date is Not in Financial Range");

                }

                // The incoming Id decides the branch; 0 selects the insert path at both checks
                // below.
                IsNew = CounterOperationPoco.Id;
                int IsNumberGen = 0;
                // The auto-number is requested for updates as well, but its StartNumber is only
                // used when the record is new.
                AutoNumberDTO NoGeneration = GenericLazyLoadingDAO.GetNumber(BizId, "COUNTEROPERATION", LoginDTO);
                if (IsNew == 0)
                {
                    // A new record takes StartNumber as its Id; for example, if StartNumber is 57,
                    // the poco is saved with Id 57 and SuccessDTO.Id is 57.
                    CounterOperationPoco.Id = NoGeneration.StartNumber;
                    IsNumberGen = 1;
                }


                // Runs after the Id is assigned, and the returned object replaces the poco, so
                // later steps work on that result.
                CounterOperationPoco = GenericLazyLoadingDAO.StandardFieldAssiging<TalraVia.Poco.CounterOperation>
             ("COUNTEROPERATION", CounterOperationPoco, LoginDTO, true);

                if (IsNew == 0)
                {

                    // Needs BizTransactionType to be set on the poco for new records; its Id
                    // selects the transaction-type row consulted below.
                    IList<BIZTransactionType> BizTypeList = GenericLazyLoadingDAO.GetCondition<BIZTransactionType>
                        ("Id", CounterOperationPoco.BizTransactionType.Id, OperationType.Equal, LoginDTO, 0, 0, null);
                    if (BizTypeList.Count > 0)
                    {
                        // A number is generated only when the type's NOGenerationType is 0. With
                        // any other value, or with no matching type row, Number keeps whatever
                        // came in the DTO.
                        if (BizTypeList[0].NOGenerationType == 0)
                        {
                            // Passes the same DAL unit to the number generator, so the number is
                            // drawn inside this transaction and the later Commit or Rollback
                            // covers it too.
                            CounterOperationPoco.Number = VNoGenerationDll.GetNextVno
                           (CounterOperationPoco.BizTransactionType.Id, CounterOperationPoco.Date,
                           LoginDTO, GenericLazyLoadingDAO);
                        }

                    }


                    // Built after number generation so the logged message and record Id reflect
                    // the final Number and Id.
                    EventLogDTO EventLogDTO = EventLog.FillEventLog("Save Counter Operation with Number>>" + CounterOperationPoco.Number, "", -1, LoginDTO.UserId,
                         "", "", "", LoginDTO.MachineIP, (int)ScreenId.CounterOperation, -1, -1,
                         CounterOperationPoco.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                    GenericLazyLoadingDAO.Save<TalraVia.Poco.CounterOperation>
                        (CounterOperationPoco, LoginDTO, EventLogDTO);
                    HeaderId = (int)ScreenId.CounterOperation;

                    // The insert path reports StartNumber, the same value assigned to the Id
                    // above, as the new record's Id.
                    SuccessDTO.Id = NoGeneration.StartNumber;
                    SuccessDTO.Body = CounterOperationPoco.Number;
                }
                else
                {

                    EventLogDTO EventLogDTO = EventLog.FillEventLog("Update Counter Operation with Number>>" + CounterOperationPoco.Number, "", -1, LoginDTO.UserId,
                         "", "", "", LoginDTO.MachineIP, (int)ScreenId.CounterOperation, -1, -1,
                         CounterOperationPoco.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                    // The update path uses SaveOrUpdateGeneric with the incoming Id and keeps the
                    // Number supplied by the caller.
                    GenericLazyLoadingDAO.SaveOrUpdateGeneric(CounterOperationPoco, LoginDTO, EventLogDTO);
                    SuccessDTO.Id = CounterOperationPoco.Id;
                    SuccessDTO.Body = CounterOperationPoco.Number;
                }

                GenericLazyLoadingDAO.Commit();
                // Runs after Commit and receives the incoming DTO, not the saved poco. If it
                // throws, the data is already committed, yet the catch still calls Rollback and
                // rethrows.
                CommonFunctionFrameDAL1.PostEventTrigger(CounterOperationDTO, (int)ScreenId.CounterOperation, LoginDTO, -1, -1, -1);

                return SuccessDTO;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingDAO != null)
                    GenericLazyLoadingDAO.Rollback();
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingDAO = null;
                CommonFunctionFrameDAL1 = null;
                VNoGenerationDll = null;
                EventLog = null;
            }
        }

        /// <summary>
        /// Forwards the criteria to CounterDAL.GetCounterCloseAmount and serializes the rows it
        /// returns; no DAL unit, commit or rollback is involved.
        /// </summary>
        public string GetCounterCloseAmount(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CFD = new CommonFunctionFrameDAL();
            ICounterDAL CNTR = new CounterDAL();
            try
            {
                List<CounterOperationClosingDTO> List = CNTR.GetCounterCloseAmount(CriteriaDTO, LoginDTO);
                return CFD.SerializeJson<List<CounterOperationClosingDTO>>(List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CFD = null;
                CNTR = null;
            }
        }
        /// <summary>
        /// Same pass-through shape as GetCounterCloseAmount, using
        /// CounterDAL.GetCounterTransactions and the same closing-DTO row type.
        /// </summary>
        public string GetCounterTransactions(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CFD = new CommonFunctionFrameDAL();
            ICounterDAL CNTR = new CounterDAL();
            try
            {
                List<CounterOperationClosingDTO> List = CNTR.GetCounterTransactions(CriteriaDTO, LoginDTO);
                return CFD.SerializeJson<List<CounterOperationClosingDTO>>(List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CFD = null;
                CNTR = null;
            }
        }
        /// <summary>
        /// Same pass-through shape, calling CounterDAL.GetCounterOpenedTransactions and returning
        /// its closing-DTO rows as JSON.
        /// </summary>
        public string GetCounterOpenedTransactions(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CFD = new CommonFunctionFrameDAL();
            ICounterDAL CNTR = new CounterDAL();
            try
            {
                List<CounterOperationClosingDTO> List = CNTR.GetCounterOpenedTransactions(CriteriaDTO, LoginDTO);
                return CFD.SerializeJson<List<CounterOperationClosingDTO>>(List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CFD = null;
                CNTR = null;
            }
        }

        /// <summary>
        /// Unlike the other pass-throughs, this one returns CounterDTO rows from
        /// CounterDAL.CounterOpenClose rather than closing DTOs.
        /// </summary>
        public string CounterOpenClose(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CFD = new CommonFunctionFrameDAL();
            ICounterDAL CNTR = new CounterDAL();
            try
            {
                List<CounterDTO> List = CNTR.CounterOpenClose(CriteriaDTO, LoginDTO);
                return CFD.SerializeJson<List<CounterDTO>>(List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CFD = null;
                CNTR = null;
            }
        }


        /// <summary>
        /// Serializes the rows from CounterDAL.GetCashierTransfer; any exception from the DAL is
        /// rethrown to the caller unchanged.
        /// </summary>
        public string GetCashierTransafer(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CFD = new CommonFunctionFrameDAL();
            ICounterDAL CNTR = new CounterDAL();
            try
            {
                List<CounterOperationClosingDTO> List = CNTR.GetCashierTransfer(CriteriaDTO, LoginDTO);
                return CFD.SerializeJson<List<CounterOperationClosingDTO>>(List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CFD = null;
                CNTR = null;
            }
        }
    }




}
