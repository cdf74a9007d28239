/*
 * Saves, reads, lists and deletes heat records together with their detail and ladle child rows,
 * and keeps the stock ledger in step. SaveHeat converts hh:mm start and end times to minutes and
 * checks the heat date against the chosen period. It then reserves a block of ids from the HEAT
 * auto-number series and either inserts a new heat or updates an existing one, reconciling its
 * children. After that it writes stock ledger entries and commits everything in one unit of work.
 * GetHeat turns the stored minutes back into hh:mm, DeleteHeat removes the stock entries before
 * the heat, and the two picklist methods only serialize DAL results.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.DTO.Heat;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.AdminDAL.Poco;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using TalraVia.CustomCode.Casting;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

using Evrenia.MMBLL.Stock;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

namespace Evrenia.MMBLL.Heat
{
    using Heat = TalraVia.Poco.Heat;

    public class HeatBLL : IHeatBLL
    {
        /// <summary>
        /// Returns the heat's Number. For a new heat whose transaction type uses generation type 0,
        /// that is the freshly generated voucher number; otherwise it is the Number left after
        /// conversion and standard field assignment.
        /// </summary>
        public string SaveHeat(HeatDTO HeatDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL TransactionScope = null;
            ICommonFunctionFrameDAL frameDAl = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IVnoGenerationDLL vnogen = new VnoGenerationDLL();
            IGenericLazyLoadingFrameDAL NHB = null;
              
            IStockLedgerBLL StockLedgerBLL = new StockLedgerBLL();
            IStockLib ObjStockLib = new StockLib();

            try
            {
                // Starts at 1 to reserve one number for the heat header, then grows by one for
                // each new detail and ladle row. For example, a new heat with 2 new details and 1
                // new ladle reserves 4 numbers.
                int AutonumberCount = 1;
                TransactionScope = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                int id;
                
                // A time-of-day string such as "06:30" parses to 390 minutes, which is stored in
                // HeatStartTime. A string that cannot be parsed throws FormatException.
                // Convert.ToInt16 rounds fractional minutes to a whole number.
                string assignLaditleTimer = Convert.ToString(HeatDTO.HeatCalcStartTime);                                     
                double startTime = TimeSpan.Parse(assignLaditleTimer).TotalMinutes;
                HeatDTO.HeatStartTime = Convert.ToInt16(startTime);

                string endTimer = Convert.ToString(HeatDTO.HeatCalcEndTime);
                double EndTimer = TimeSpan.Parse(endTimer).TotalMinutes;
                HeatDTO.HeatEndTime = Convert.ToInt16(EndTimer);
                
                // The minute fields are filled in before the conversion so that the DTO handed to
                // it already carries them.
                Heat HeatPoco = frameDAl.GenericConversionDToToPoco<Heat>(HeatDTO);

                // If no period has this id, both bounds stay at DateTime.Now, taken moments apart,
                // so almost any HeatDate fails the range check below.
                IList<Period> PropPocolist = TransactionScope.GetCondition<Period>("Id", HeatDTO.PeriodId, OperationType.EqualsTo, LoginDTO);
                DateTime Fromdate = DateTime.Now;
                DateTime Todate = DateTime.Now;

                if (PropPocolist.Count > 0)
                {
                    Fromdate = PropPocolist[0].FromDate;
                    Todate = PropPocolist[0].ToDate;
                }
                // Both bounds are inclusive. A heat dated outside the period throws before
                // anything is reserved or written, so the catch block only has an unused unit of
                // work to roll back.
                if (HeatDTO.HeatDate >= Fromdate && HeatDTO.HeatDate <= Todate)
                {

                }
                else
                {
                    throw new ValidationFaliedException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0083);
                }               

                // id keeps the incoming id: 0 means insert, anything else means update.
                // HeatPoco.Id may be overwritten below, so this copy decides every later
                // insert-or-update branch.
                id = HeatPoco.Id;


                // Only rows whose DTO id is 0 are new and need a reserved number. Rows that
                // already exist keep their ids.
                for (int i = 0; i < HeatDTO.HeatDetailArray.Count; i++)
                {
                    if (HeatDTO.HeatDetailArray[i].HeatDetailId == 0)
                    {
                        AutonumberCount = AutonumberCount + 1;
                    }

                }
                for (int i = 0; i < HeatDTO.HeatLaddleArray.Count; i++)
                {
                    if (HeatDTO.HeatLaddleArray[i].HeatLaddleId == 0)
                    {
                        AutonumberCount = AutonumberCount + 1;
                    }

                }

                int tCount = 0;
                // Numbers from the reserved block are handed out in order: header first (new heat
                // only), then new details, then new ladles. With StartNumber 500, a new heat, 2
                // new details and 1 new ladle get 500, 501, 502 and 503. On an update tCount
                // starts at 0, so the first new child gets 500 and the header's reserved number is
                // left unused.
                AutoNumberDTO AutonumberDTO = TransactionScope.GetNumber(AutonumberCount, "HEAT", LoginDTO);

                if (id == 0)
                {
                    HeatPoco.Id = AutonumberDTO.StartNumber;
                    tCount = 1;
                }
                // From here on the poco returned by standard field assignment is the one that is
                // used.
                HeatPoco = TransactionScope.StandardFieldAssiging<Heat>("HEAT", HeatPoco, LoginDTO, true);
                // The poco and DTO child arrays are read index by index: the DTO's HeatDetailId at
                // position i decides whether the poco row at i gets a new id. Both arrays must
                // therefore have the same length and order. SlNo is renumbered from 1 on every
                // save, so a removed row closes the gap.
                for (int i = 0; i < HeatPoco.HeatDetailArray.Count; i++)
                {
                    HeatPoco.HeatDetailArray[i].Heat = HeatPoco;
                    HeatPoco.HeatDetailArray[i].SlNo = Convert.ToInt16(i + 1);


                    if (HeatDTO.HeatDetailArray[i].HeatDetailId == 0)
                    {
                        HeatPoco.HeatDetailArray[i].Id = AutonumberDTO.StartNumber + tCount;
                        tCount++;
                    }



                }

                for (int i = 0; i < HeatPoco.HeatLaddleArray.Count; i++)
                {
                    HeatPoco.HeatLaddleArray[i].Heat = HeatPoco;
                    HeatPoco.HeatLaddleArray[i].SlNo = Convert.ToInt16(i + 1);

                    if (HeatDTO.HeatLaddleArray[i].HeatLaddleId == 0)
                    {
                        HeatPoco.HeatLaddleArray[i].Id = AutonumberDTO.StartNumber + tCount;
                        tCount++;
                    }
                }

                // This JSON snapshot of the DTO, taken after the minute fields were set, is stored
                // in the event log entry.
                string JsonResult = frameDAl.SerializeJson<HeatDTO>(HeatDTO);

                if (id == 0)
                {                    

                    EventLogDTO eventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Details Saved With HeadNumber" + HeatDTO.HeatNumber, "", -1, LoginDTO.UserId, "", "", JsonResult, LoginDTO.MachineIP, -1399999717, -1, -1, HeatPoco.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                   
                    // HeatPoco.BizTransactionType must be set, or reading its Id throws. A voucher
                    // number is generated inside the same unit of work only when the type is found
                    // and its NOGenerationType is 0.
                    IList<BIZTransactionType> BIZlisss = TransactionScope.GetCondition<BIZTransactionType>("Id", HeatPoco.BizTransactionType.Id, OperationType.EqualsTo, LoginDTO);
                    if (BIZlisss.Count > 0)
                    {
                        if (BIZlisss[0].NOGenerationType == 0)
                        {
                            HeatPoco.Number = vnogen.GetNextVno(HeatPoco.BizTransactionType.Id, HeatPoco.Date, LoginDTO, TransactionScope);
                        }
                    }
                    // On the insert path the children are not saved one by one; they go in only as
                    // part of the heat passed to this call.
                    TransactionScope.Save<Heat>(HeatPoco, LoginDTO, eventLogDTO);
                }
                else
                {
                    // A second lazy-loading unit of work is opened only to read the stored
                    // children for HeatDTO.HeatId before they are reconciled. It is committed
                    // after the reconciliation. The casts require GetCondition to return a List.
                    NHB = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    List<HeatDetail> list = (List<HeatDetail>)NHB.GetCondition<HeatDetail>("Heat.Id", HeatDTO.HeatId, OperationType.EqualsTo, LoginDTO);
                    List<HeatLaddle> listHL = (List<HeatLaddle>)NHB.GetCondition<HeatLaddle>("Heat.Id", HeatDTO.HeatId, OperationType.EqualsTo, LoginDTO);
                    EventLogDTO eventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Details Updated With" + HeatDTO.HeatNumber, "", -1, LoginDTO.UserId, "", "", JsonResult, LoginDTO.MachineIP, -1399999717, -1, -1, HeatPoco.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                  

                    // The child lists are detached so that SaveOrUpdateGeneric writes the header
                    // alone, and each child is written separately afterwards. HeatPoco keeps the
                    // empty lists for the rest of the method, including the StockNewSave call.
                    IList<HeatDetail> list1 = HeatPoco.HeatDetailArray;
                    HeatPoco.HeatDetailArray = new List<HeatDetail>();

                    IList<HeatLaddle> list3 = HeatPoco.HeatLaddleArray;
                    HeatPoco.HeatLaddleArray = new List<HeatLaddle>();

                    TransactionScope.SaveOrUpdateGeneric(HeatPoco, LoginDTO, eventLogDTO); ;
                    for (int i = 0; i < list1.Count; i++)
                    {
                        // A child whose DTO id is 0 already carries its reserved id and is
                        // inserted. A child that already exists has its parent id reset to the
                        // original id and is saved or updated.
                        if (HeatDTO.HeatDetailArray[i].HeatDetailId == 0)
                        {
                            list1[i].Heat = HeatPoco;
                            TransactionScope.Save<HeatDetail>(list1[i], LoginDTO);
                        }
                        else
                        {
                            list1[i].Heat.Id = id;
                            TransactionScope.SaveOrUpdateGeneric(list1[i], LoginDTO);
                        }
                    }
                    // Any stored detail whose id is absent from the submitted list is deleted. If
                    // the submitted list is empty, every stored row is deleted.
                    bool val = false;
                    for (int i = 0; i < list.Count; i++)
                    {
                        val = true;
                        // Example: stored ids {10, 11, 12} and submitted ids {10, 12, 503}, where
                        // 503 is a newly reserved id. Only 11 finds no match and is deleted. Newly
                        // reserved ids never match a stored row.
                        for (int j = 0; j < list1.Count; j++)
                        {
                            if (list[i].Id == list1[j].Id)
                            {
                                val = false;
                                break;
                            }
                            else
                                val = true;
                        }
                        if (val)
                            TransactionScope.Delete<HeatDetail>(list[i].Id, LoginDTO);
                    }

                    // Ladles follow the same rule as details: DTO id 0 means insert, anything else
                    // means save or update, again relying on matching order in the DTO array.
                    for (int i1 = 0; i1 < list3.Count; i1++)
                    {
                        if (HeatDTO.HeatLaddleArray[i1].HeatLaddleId == 0)
                        {
                            list3[i1].Heat = HeatPoco;
                            TransactionScope.Save<HeatLaddle>(list3[i1], LoginDTO);
                        }
                        else
                        {
                            list3[i1].Heat.Id = id;
                            TransactionScope.SaveOrUpdateGeneric(list3[i1], LoginDTO);
                        }
                    }
                    bool val1 = false;
                    // Stored ladles not present in the submitted list are deleted, exactly as for
                    // details above.
                    for (int i1 = 0; i1 < listHL.Count; i1++)
                    {
                        val1 = true;
                        for (int j1 = 0; j1 < list3.Count; j1++)
                        {
                            if (listHL[i1].Id == list3[j1].Id)
                            {
                                val1 = false;
                                break;
                            }
                            else
                                val1 = true;
                        }
                        if (val1)
                            TransactionScope.Delete<HeatLaddle>(listHL[i1].Id, LoginDTO);
                    }
                    // This commits only the unit of work that was opened for reading. All writes
                    // belong to TransactionScope and are committed further down.
                    NHB.Commit();
                }

                List<StockLedgerDTO> ObjStockLedger;

                // Builds stock ledger entries from both the DTO and the poco. The value
                // -1399999242 is the same one DeleteHeat passes to StockDelete.
                ObjStockLedger = ObjStockLib.StockNewSave(HeatDTO, HeatPoco, 1, -1399999242, LoginDTO, TransactionScope, 0, false, null);

                // The ledger is written only when entries were produced. The last flag is false
                // for a new heat and true for an update.
                if (ObjStockLedger.Count != 0)
                {
                    if (id == 0)
                    {
                        StockLedgerBLL.StockLedgerSave(HeatDTO.BizTransactionTypeId, ObjStockLedger, LoginDTO, TransactionScope, false);
                    }
                    else
                    {
                        StockLedgerBLL.StockLedgerSave(HeatDTO.BizTransactionTypeId, ObjStockLedger, LoginDTO, TransactionScope, true);
                    }
                }

                // A single commit covers the header, children, voucher number and stock ledger. An
                // exception at any earlier step rolls all of them back in the catch block.
                TransactionScope.Commit();


                // Runs only after the commit, using the same event constant as the save and update
                // log entries.
                frameDAl.PostEventTrigger(HeatDTO, -1399999717, LoginDTO, -1, -1, -1);


                return HeatPoco.Number;


            }
            catch (Exception ExceptionType)
            {
                // TransactionScope is still null if opening it failed, so Rollback is skipped in
                // that case.
                if (TransactionScope != null)
                {
                    TransactionScope.Rollback();
                }
                throw ExceptionType;
            }
            finally
            {
                TransactionScope = null;
                frameDAl = null;
                FillFrameDLLEventLogDTO = null;
                vnogen = null;
                NHB = null;
                StockLedgerBLL = null;
                ObjStockLib = null;
            }
        }

        /// <summary>
        /// With IsCount true this returns the string "0" without querying. Otherwise it loads Id
        /// and Number for the requested page of matching heats and returns them as picklist JSON.
        /// </summary>
        public string GetSelectListHeat(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            IEnumerable<HeatPicklistDTO> HeatPicklistDTO = null;

            try
            {
                string s = "";
                if (!IsCount)
                {
                    List<Heat> lstHeat = new List<Heat>();
                    lstHeat = GenericFrameDAL.GetGenericCriteriaLoadFields<Heat>("Id,Number", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);
                    HeatPicklistDTO = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<HeatPicklistDTO>(lstHeat);
                    s = CommonFunctionFrameDAL.SerializeJson<IEnumerable<HeatPicklistDTO>>(HeatPicklistDTO);
                }
                else
                {
                    s = 0.ToString();
                }
                return s;
            }
            catch (Exception ExceptionType)
            {

                throw ExceptionType;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericFrameDAL = null;
                HeatPicklistDTO = null;
            }
        }

        /// <summary>
        /// Reverses SaveHeat's time conversion. The "hh\:mm" format shows only the hour-of-day
        /// part, so 390 minutes gives "06:30" but 1500 minutes (25 hours) gives "01:00".
        /// </summary>
        public string GetHeat(int HeatId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL NHB = null;
            ICommonFunctionFrameDAL commonFunctionFrameDal = new CommonFunctionFrameDAL();
            try
            {
                NHB = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                Heat Heat = NHB.Get<Heat>(HeatId, LoginDTO);
                HeatDTO HeatDTO = new HeatDTO();
                HeatDTO = commonFunctionFrameDal.GenericConversionPocoToDTo<HeatDTO>(Heat);

                TimeSpan StartTimeconvert = TimeSpan.FromMinutes(Heat.StartTime);
                string assignLaditleStartTimer = StartTimeconvert.ToString(@"hh\:mm");
                HeatDTO.HeatCalcStartTime = Convert.ToString(assignLaditleStartTimer);

                TimeSpan EndTimeconvert = TimeSpan.FromMinutes(Heat.EndTime);
                string assignLaditleEndTimer = EndTimeconvert.ToString(@"hh\:mm");
                HeatDTO.HeatCalcEndTime = Convert.ToString(assignLaditleEndTimer);

                string jsonResults = commonFunctionFrameDal.SerializeJson<HeatDTO>(HeatDTO);

                // Only reads happened, so the commit just closes the unit of work. Any failure
                // rolls it back and rethrows.
                NHB.Commit();
                return jsonResults;
            }
            catch (Exception ExceptionType)
            {
                if (NHB != null)
                {
                    NHB.Rollback();
                }
                throw ExceptionType;
            }
            finally
            {
                NHB = null;
                commonFunctionFrameDal = null;
            }
        }

        /// <summary>
        /// Returns true on success; every failure is rethrown rather than reported as false.
        /// </summary>
        public bool DeleteHeat(int HeatId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL NHB = null;
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                IStockLedgerBLL StockLedgerBll = new StockLedgerBLL();
                NHB = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The heat is loaded first because its transaction type id is needed for the stock
                // deletion. It must exist and have a transaction type, or this step throws.
                Heat Heat = NHB.Get<Heat>(HeatId, LoginDTO);
                // The stock entries are removed through the same unit of work before the heat is
                // deleted, so a later failure rolls back both.
                StockLedgerBll.StockDelete(Heat.BizTransactionType.Id, -1399999242, HeatId, LoginDTO, NHB);


                EventLogDTO eventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Delete Heat With Id:" + HeatId.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999715, -1, -1, HeatId, -1, LoginDTO.WorkOUId, LoginDTO);
                NHB.Delete<Heat>(HeatId, LoginDTO, eventLogDTO);

                NHB.Commit();

                return true;
            }
            catch (Exception ExceptionType)
            {
                if (NHB != null)
                {
                    NHB.Rollback();
                }
                throw ExceptionType;
            }
            finally
            {
                NHB = null;
                FillFrameDLLEventLogDTO = null;

            }
        }

        /// <summary>
        /// Passes the criteria straight to CastingDAL and serializes the returned list. No unit of
        /// work is opened here.
        /// </summary>
        public string HeatLaddelPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDal = new CommonFunctionFrameDAL();
            try
            {
                ICastingDAL CastingDAL = new CastingDAL();
                List<HeatLaddelPicklistDTO> dto = CastingDAL.HeatLaddelPicklist(CriteriaDTO, LoginDTO);
                return commonFunctionFrameDal.SerializeJson<List<HeatLaddelPicklistDTO>>(dto);
            }
            catch (Exception ExceptionType)
            {
                throw ExceptionType;
            }
            finally
            {
                commonFunctionFrameDal = null;
            }

        }
    }
}
