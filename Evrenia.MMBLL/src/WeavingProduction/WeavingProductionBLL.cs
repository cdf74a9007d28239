/*
 * Saves a weaving production document together with its details and each detail's stoppages and
 * workers. It then posts the stock ledger and allocation entries for the document, all through one
 * data session that is committed once at the end. Save reserves one block of numbers for the
 * header and every child, assigns child ids from that block in a fixed order, and writes those ids
 * back into the input DTO before the DTO goes to the stock and allocation code. Two read methods
 * return JSON: a picklist of Id, Date and Number for documents matching a criteria, and the
 * readings for one machine.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.Poco;
using System.ServiceModel;
using TalraVia.DTO.WeavingProduction;
using TalraVia.CustomCode.WeavingProduction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.Authentication;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.MMBLL.Stock;
using TalraVia.DTO.Stock;
using Evrenia.MMBLL.Allocation;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.FrameworkDAL.Constant;

namespace Evrenia.MMBLL.WeavingProduction
{
    public class WeavingProductionBLL : IWeavingProductionBLL
    {
        /// <summary>
        /// Returns the header id. A zero id in the DTO means a new document, which is inserted with
        /// a generated number when its transaction type asks for one. A nonzero id means an update:
        /// the stored details are deleted by query and the whole graph is saved again. Any
        /// exception rolls back the shared session, which the stock and allocation calls were also
        /// given.
        /// </summary>
        public int Save(TalraVia.DTO.WeavingProduction.WeavingProductionDTO WeavingProductionDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null;
            ICommonFunctionFrameDAL CommonDal = new CommonFunctionFrameDAL();
            IAuthenticationDAL AuthDal = new AuthenticationDAL();
            TalraVia.Poco.WeavingProductionDetail _WeavingProductionDetail;
            TalraVia.Poco.WeavingStoppage _WeavingStoppage;
            TalraVia.Poco.WeavingWorker _WeavingWorker;
            IList<WeavingStoppage> WeavingStoppages = new List<WeavingStoppage>();
            IList<WeavingWorker> WeavingWorkers = new List<WeavingWorker>();
            IFillFrameDLLEventLogDTO fillEventLogDTO = new FillFrameDLLEventLogDTO();
            IVnoGenerationDLL VnoGenerationDLL = new VnoGenerationDLL();
            IList<Evrenia.AdminDAL.Poco.BIZTransactionType> ListBIZTransactionType;
            IWeavingProductionDAL weavingproductiondal = new WeavingProductionDAL();
            IStockLib StockLibBLL = new StockLib();
            IStockLedgerBLL StockLedgerBLL = new StockLedgerBLL();
            IAllocationLib AllocationBLL = new AllocationLib();
            try
            {
                int noOfNo = 1;
                int i;
                int ii;
                int _Status;

                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                int Existid;

                TalraVia.Poco.WeavingProduction WeavingProduction = CommonDal.GenericConversionDToToPoco<TalraVia.Poco.WeavingProduction>(WeavingProductionDTO);
                Existid = WeavingProduction.Id;
                WeavingProduction.WeavingProductionDetailArray = new List<TalraVia.Poco.WeavingProductionDetail>();
                

                // Counts the numbers needed: one for the header, plus one for each detail and one
                // for each of its stoppages and workers. Suppose one detail has 2 stoppages and 1
                // worker and another has 3 workers; that needs 1 + 4 + 4 = 9.
                for (i = 0; i < WeavingProductionDTO.WeavingProductionDetailArray.Count; i++)
                {
                    noOfNo = noOfNo + 1;
                    for (ii = 0; ii < WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingStoppageArray.Count; ii++)
                    {
                        noOfNo = noOfNo + 1;
                    }
                    for (ii = 0; ii < WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingWorkerArray.Count; ii++)
                    {
                        noOfNo = noOfNo + 1;
                    }
                }


                AutoNumberDTO AoNumberDTO = new AutoNumberDTO();
                AoNumberDTO = GenericDal.GetNumber(noOfNo, "WEAVINGPRODUCTION", LoginDTO);


                // Only a new header takes StartNumber. An existing header keeps its id, while its
                // details still take new numbers from the block.
                if (WeavingProduction.Id == 0)
                {
                    WeavingProduction.Id = AoNumberDTO.StartNumber;
                }


                DateTime currentDate = System.DateTime.UtcNow;
                // Created and modified fields are both set to the current user and the UTC time,
                // on updates as well as inserts.
                int UserId = AuthDal.GetUserId(LoginDTO, LoginDTO.UserCode);

                WeavingProduction.CreatedById = UserId;
                WeavingProduction.CreatedOn = currentDate;
                WeavingProduction.ModifiedById = UserId;
                WeavingProduction.ModifiedOn = currentDate;

                // _no counts the numbers handed out after StartNumber. With StartNumber S and the
                // example above, detail one gets S+1, its stoppages S+2 and S+3, and its worker
                // S+4. Detail two then gets S+5 and its workers S+6 to S+8, which uses the whole
                // block of nine.
                int _no = 0;
                int extracount = 0;

                for (i = 0; i < WeavingProductionDTO.WeavingProductionDetailArray.Count; i++)
                {
                    // Ids are written into the DTO before conversion so the POCOs carry them. The
                    // DTO passed later to the stock and allocation calls therefore holds the same
                    // ids.
                    WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingId = WeavingProduction.Id;
                    WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingProductionDetailId = AoNumberDTO.StartNumber + _no + 1;

                    _WeavingProductionDetail = CommonDal.GenericConversionDToToPoco<TalraVia.Poco.WeavingProductionDetail>(WeavingProductionDTO.WeavingProductionDetailArray[i]);
                    _no = _no + 1;
                    extracount = 0;
                    WeavingStoppages = new List<WeavingStoppage>();
                    for (ii = 0; ii < WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingStoppageArray.Count; ii++)
                    {
                        WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingStoppageArray[ii].WeavingStoppageId = AoNumberDTO.StartNumber + _no + ii + 1;
                        WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingStoppageArray[ii].WeavingDetailId = WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingProductionDetailId;
                        _WeavingStoppage = CommonDal.GenericConversionDToToPoco<TalraVia.Poco.WeavingStoppage>(WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingStoppageArray[ii]);
                        // Each child POCO points back to this detail POCO through WeavingDetail,
                        // as well as carrying WeavingDetailId.
                        _WeavingStoppage.WeavingDetail = _WeavingProductionDetail;
                        WeavingStoppages.Add(_WeavingStoppage);
                        extracount = ii + 1;
                    }
                    // extracount ends as the number of stoppages, or 0 when there are none, so _no
                    // moves past them before the workers are numbered.
                    _no = _no + extracount;
                    _WeavingProductionDetail.WeavingStoppageArray = WeavingStoppages;
                    extracount = 0;
                    WeavingWorkers = new List<WeavingWorker>();
                    for (ii = 0; ii < WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingWorkerArray.Count; ii++)
                    {
                        WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingWorkerArray[ii].WeavingWorkerId = AoNumberDTO.StartNumber + _no + ii + 1;
                        WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingWorkerArray[ii].WeavingDetailId = WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingProductionDetailId;
                        _WeavingWorker = CommonDal.GenericConversionDToToPoco<TalraVia.Poco.WeavingWorker>(WeavingProductionDTO.WeavingProductionDetailArray[i].WeavingWorkerArray[ii]);
                        _WeavingWorker.WeavingDetail = _WeavingProductionDetail;
                        WeavingWorkers.Add(_WeavingWorker);
                        extracount = ii + 1;
                    }
                    _no = _no + extracount;

                    _WeavingProductionDetail.WeavingWorkerArray = WeavingWorkers;
                    WeavingProduction.WeavingProductionDetailArray.Add(_WeavingProductionDetail);

                }

                EventLogDTO EventDTO = new EventLogDTO();
                // The event log entry records the header id, so it is built only after that id is
                // settled.
                EventDTO = fillEventLogDTO.FillEventLog("Save WeavingProduction", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1799999631, -1, -1, WeavingProduction.Id, -1, -1, LoginDTO);


                // Existid holds the id the DTO carried before StartNumber could be assigned, so it
                // still tells a new document from an existing one.
                if (Existid == 0)
                {
                    ListBIZTransactionType = GenericDal.GetCondition<Evrenia.AdminDAL.Poco.BIZTransactionType>("Id", WeavingProduction.BizTransactionType.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, 0, 0);

                    if (ListBIZTransactionType.Count > 0)
                    {
                        // A Number is generated from the transaction type and the document date
                        // only when the type is found and its NOGenerationType is 0. Otherwise the
                        // Number from the DTO is kept.
                        if (ListBIZTransactionType[0].NOGenerationType == 0)
                        {
                            WeavingProduction.Number = VnoGenerationDLL.GetNextVno(WeavingProduction.BizTransactionType.Id, WeavingProduction.Date, LoginDTO);
                        }
                    }

                    GenericDal.Save(WeavingProduction, LoginDTO, EventDTO);
                    _Status = 0;
                }
                else
                {
                    // _Status is passed to AllocationSave: 0 for a new document, 1 for an update.
                    _Status = 1;
                    //Delete NoQueryAndinsert child
                    string query = weavingproductiondal.DeleteWeavingProductionDetails(WeavingProduction.Id);
                    // The query from DeleteWeavingProductionDetails runs before
                    // SaveOrUpdateGeneric. The stored details are therefore removed before the
                    // details, which always carry fresh ids, are saved again.
                    GenericDal.ExceuteUpdateQuery(query, LoginDTO);
                    GenericDal.SaveOrUpdateGeneric(WeavingProduction, LoginDTO);
                }


                // Stock entries are built from both the DTO and the saved POCO in the same
                // session. The ledger is written only when at least one entry comes back.
                List<StockLedgerDTO> ListStockLedgerDTO = StockLibBLL.StockNewSave(WeavingProductionDTO, WeavingProduction, 1, EntityConstant.ObjectWeavingProduction, LoginDTO, GenericDal);

                if (ListStockLedgerDTO.Count != 0)
                {
                    StockLedgerBLL.StockLedgerSave(WeavingProductionDTO.BizTransactionTypeId, ListStockLedgerDTO, LoginDTO, GenericDal);
                }

                AllocationBLL.AllocationSave(WeavingProductionDTO, WeavingProduction, _Status, -1899996197, LoginDTO, GenericDal);

                // One commit covers the header, the children, the stock ledger and the allocation,
                // since each of these calls was given GenericDal.
                GenericDal.Commit();

                return WeavingProduction.Id;

            }
            catch (Exception Ex)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericDal = null;
                CommonDal = null;
                AuthDal = null;
                fillEventLogDTO = null;
                VnoGenerationDLL = null;
                ListBIZTransactionType = null;
                weavingproductiondal = null;
                StockLibBLL = null;
                StockLedgerBLL = null;
                AllocationBLL = null;
            }
        }


        /// <summary>
        /// Loads only the Id, Date and Number fields of documents matching the criteria, converts
        /// them to picklist DTOs and returns them as JSON. It uses a non-lazy DAL and neither
        /// commits nor rolls back.
        /// </summary>
        public string GetSelectListWeavingProduction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonDal = new CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            IEnumerable<WeavingProductionPicklistDTO> WeavingProductionPicklistDTOs = null;


            try
            {

                List<TalraVia.Poco.WeavingProduction> WeavingProductions = new List<TalraVia.Poco.WeavingProduction>();
                WeavingProductions = GenericDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.WeavingProduction>("Id,Date,Number", -1, -1, LoginDTO, CriteriaDTO);

                WeavingProductionPicklistDTOs = CommonDal.GenericConversionPocoListToPicklist<WeavingProductionPicklistDTO>(WeavingProductions);


                return CommonDal.SerializeJson(WeavingProductionPicklistDTOs);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonDal = null;
                GenericDAL = null;
                WeavingProductionPicklistDTOs = null;
            }

        }

        /// <summary>
        /// Passes the machine's reading lookup to the DAL and returns the resulting list as JSON,
        /// with no session to commit.
        /// </summary>
        public string GetReadingForWeavingProduction(int MachineId,LoginDTO LoginDTO)
        {
            IWeavingProductionDAL WeavingProductionDAL = new WeavingProductionDAL();
            ICommonFunctionFrameDAL CommonDal = new CommonFunctionFrameDAL();

            try
            {
                List<WeavingReadingDTO> GetReadingForWeavingProductiondata = WeavingProductionDAL.GetReadingForWeavingProduction(MachineId,LoginDTO);

                return CommonDal.SerializeJson(GetReadingForWeavingProductiondata);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                WeavingProductionDAL = null;
                CommonDal = null;
            }

        }


    }
}
