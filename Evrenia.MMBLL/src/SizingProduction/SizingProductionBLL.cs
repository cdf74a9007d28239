/*
 * Saves sizing production records and serves their lists and reports as JSON. Save first runs a
 * machine update in a separate session and commits it, then reads the machine for the beam id back
 * as JSON. It builds a lot numbered from the machine's code and last number. For a new production
 * the lot is saved and committed in its own session, a production number may be generated from the
 * transaction type, and the production is inserted; an existing production is updated. Stock
 * ledger entries and allocations are then written through the main session, which commits last or
 * rolls back on failure.
 */
using System;
using System.Collections.Generic;
using TalraVia.Constant;
using TalraVia.Poco;
using TalraVia.CustomCode.SizingProduction;
using TalraVia.DTO.SizingProduction;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.MMBLL.Stock;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.Authentication;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.MMBLL.Allocation;
using TalraVia.CustomCode.Lot;
using Evrenia.GenericBusinessLayer;
using TalraVia.DTO.Lot;
using TalraVia.DTO.Machine;
using Poco = TalraVia.Poco;

namespace Evrenia.MMBLL.SizingProduction
{
    public class SizingProductionBLL : ISizingProductionBLL
    {

        /// <summary>
        /// Returns the production id; the Status passed to allocation is 0 for a new production and
        /// 1 for an update.
        /// </summary>
        public int Save(SizingProductionDTO SizingProductionDTO,LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL MGenericLazyLoadingFrameDAL = null;
            IGenericBusinessBLL MGenericBusinessBLL = new GenericBusinessBLL();
            IAuthenticationDAL IAuthenticationDAL = new AuthenticationDAL();

            IFillFrameDLLEventLogDTO FillEventLogDTO = new FillFrameDLLEventLogDTO();
            IVnoGenerationDLL IVnoGenerationDLL = new VnoGenerationDLL();
            IStockLib IStockLib = new StockLib();
            IStockLedgerBLL IStockLedgerBLL = new StockLedgerBLL();

            IAllocationLib IAllocationLib = new AllocationLib();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                int Id = 0;
                int Status = 0;
                Poco.SizingProduction SizingProduction = ICommonFunctionFrameDAL.GenericConversionDToToPoco<Poco.SizingProduction>(SizingProductionDTO);
                // A production number is reserved on every call, but it is used only when the
                // incoming id is 0.
                AutoNumberDTO SizingProductionAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(1, "SizingProduction", LoginDTO);
                // Id keeps the incoming id, so the insert-or-update choice below is not changed
                // when SizingProduction.Id is assigned.
                Id = SizingProduction.Id;

                ISizingProductionDAL ISizingProductionDAL = new SizingProductionDAL();
                MGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                string Query = string.Empty;
                // The machine row is chosen by the beam's id. This update runs in its own session
                // and is committed before the main work, so a later rollback of the main session
                // does not undo it.
                Query = ISizingProductionDAL.UpdateMachine(SizingProduction.Beam.Id);
                MGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Query, LoginDTO);


                MGenericLazyLoadingFrameDAL.Commit();

                // The machine is read after that commit. Its MachineCode and MachineLastNumber
                // form both the lot number and the beam sticker number; for example, code M1 with
                // last number 42 gives M1/42.
                string MachineJsonString = MGenericBusinessBLL.GetGenericId("MACHINE", SizingProduction.Beam.Id, LoginDTO);

                MachineDTO SelectedMachineDTO = new MachineDTO();
                SelectedMachineDTO = ICommonFunctionFrameDAL.JsonDeserializerString<MachineDTO>(MachineJsonString);
                // One UTC timestamp and one user id are shared by the production and the lot, so
                // their created and modified fields match.
                DateTime DetailTime = System.DateTime.UtcNow;
                int UserId = IAuthenticationDAL.GetUserId(LoginDTO, LoginDTO.UserCode);

                SizingProduction.CreatedById = UserId;
                SizingProduction.CreatedOn = DetailTime;
                SizingProduction.ModifiedById = UserId;
                SizingProduction.ModifiedOn = DetailTime;


          
                IGenericLazyLoadingFrameDAL LotGenericLazyLoadingFrameDAL = null;
                LotGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The lot starts from an empty LotDTO converted to an entity, and its fields are
                // then set from the production and the machine.
                LotDTO LotDTO = new LotDTO();
                TalraVia.Poco.Lot LotPoco = ICommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.Lot>(LotDTO);
                // The lot number is reserved through the main session even when the lot is not
                // saved.
                AutoNumberDTO LotAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(1, "LOT", LoginDTO);
                LotPoco.Id = LotAutoNumberDTO.StartNumber;
                LotPoco.LotNumber = SelectedMachineDTO.MachineCode+ "/" + SelectedMachineDTO.MachineLastNumber.ToString(); 
                LotPoco.LotDate = SizingProduction.ProductionDate;
                // The expiry date is the last date DateTime can represent.
                LotPoco.LotExpiryDate = new DateTime(9999, 12, 31);
                LotPoco.Remarks = SizingProduction.Remarks;
                LotPoco.Status = SizingProduction.Status;
                LotPoco.Version = SizingProduction.Version;
                LotPoco.CreatedById = UserId;
                LotPoco.CreatedOn = DetailTime;
                LotPoco.ModifiedById = UserId;
                LotPoco.ModifiedOn = DetailTime;
                // The lot event log reads SizingProduction.Id before the new id is assigned below,
                // so for a new production it records 0.
                EventLogDTO EventLogDTOForLot = FillEventLogDTO.FillEventLog("Save Lot For LotNumber>>"+LotPoco.LotNumber, "",
                -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, EventTypeConstant.SaveLotEventTypeId, -1, -1, SizingProduction.Id, -1, -1, LoginDTO);
                // The lot is saved and committed only for a new production, which takes it as its
                // beam lot. On update, BeamLotId keeps the production's own lot.
                if (SizingProduction.Id == 0)
                {
                    SizingProduction.Id = SizingProductionAutoNumberDTO.StartNumber;
                    LotGenericLazyLoadingFrameDAL.Save<TalraVia.Poco.Lot>(LotPoco, LoginDTO, EventLogDTOForLot);
                    LotGenericLazyLoadingFrameDAL.Commit();
                    SizingProduction.BeamLotId = LotPoco.Id;
                }
                // This log is built after the id assignment, so it records the new production id.
                EventLogDTO EventLogDTO = FillEventLogDTO.FillEventLog("Save SizingProduction for SizingProductionNumber>>" + SizingProductionDTO.SizingProductionProductionNumber, "",
                -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, EventTypeConstant.SaveSizingProductionEventTypeId, -1, -1, SizingProduction.Id, -1, -1, LoginDTO);
                List<StockLedgerDTO> StockLedgerDTOList;
                if (Id == 0)
                {
                    // A number is generated only when the transaction type is found and its
                    // NOGenerationType is 0; otherwise ProductionNumber keeps the value converted
                    // from the DTO.
                    IList<BIZTransactionType> BIZTransactionTypeList = GenericLazyLoadingFrameDAL.GetCondition<BIZTransactionType>("Id", (long)SizingProduction.BizTransactionType.Id, OperationType.Equal, LoginDTO, 0, 0, null);

                    if (BIZTransactionTypeList.Count > 0)
                    {
                        if (BIZTransactionTypeList[0].NOGenerationType == 0)
                        {
                            SizingProduction.ProductionNumber = IVnoGenerationDLL.GetNextVno(SizingProduction.BizTransactionType.Id, SizingProduction.ProductionDate, LoginDTO, null);
                        }
                    }
                    // The beam sticker number is set only on insert.
                    SizingProduction.BeamStickerNumber = SelectedMachineDTO.MachineCode + "/" + SelectedMachineDTO.MachineLastNumber.ToString();
                    GenericLazyLoadingFrameDAL.Save<Poco.SizingProduction>(SizingProduction, LoginDTO, EventLogDTO);
                    Status = 0;
                }
                else
                {
                    Status = 1;
                    // The update passes no event log, and BeamStickerNumber and ProductionNumber
                    // stay as converted from the DTO.
                    GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(SizingProduction, LoginDTO);
                }
                // Stock entries are built on both paths through the main session, so they commit
                // or roll back together with the production.
                StockLedgerDTOList = IStockLib.StockNewSave(SizingProductionDTO, SizingProduction, 1, EntityConstant.ObjectSizingProduction, LoginDTO, GenericLazyLoadingFrameDAL);


                // An empty ledger list skips the ledger save.
                if (StockLedgerDTOList.Count != 0)
                {
                    IStockLedgerBLL.StockLedgerSave(SizingProductionDTO.BizTransactionTypeId, StockLedgerDTOList, LoginDTO, GenericLazyLoadingFrameDAL);
                }

                // Allocation also goes through the main session, and it receives Status to tell a
                // first save from an update.
                IAllocationLib.AllocationSave(SizingProductionDTO, SizingProduction, Status, -1899996514, LoginDTO, GenericLazyLoadingFrameDAL);
                GenericLazyLoadingFrameDAL.Commit();
                return SizingProduction.Id;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                ICommonFunctionFrameDAL = null;
                MGenericLazyLoadingFrameDAL = null;
                MGenericBusinessBLL = null;
                IAuthenticationDAL = null;
                FillEventLogDTO = null;
                IVnoGenerationDLL = null;
                IStockLib = null;
                IStockLedgerBLL = null;
                IAllocationLib = null;
            }
        }

        public string GetSelectListSizingProduction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            IEnumerable<SizingProductionPicklistDTO> SizingProductionPicklistDTO = null;
            try
            {
                List<Poco.SizingProduction> SizingProductionPicklist = new List<Poco.SizingProduction>();
                // Only the four listed fields are loaded, and the load is unpaged.
                SizingProductionPicklist = IGenericFrameDAL.GetGenericCriteriaLoadFields<Poco.SizingProduction>("Id,ProductionDate,ProductionNumber,BeamStickerNumber", -1, -1, LoginDTO, CriteriaDTO, null);

                SizingProductionPicklistDTO = ICommonFunctionFrameDAL.GenericConversionPocoListToPicklist<SizingProductionPicklistDTO>(SizingProductionPicklist);
                return ICommonFunctionFrameDAL.SerializeJson<IEnumerable<SizingProductionPicklistDTO>>(SizingProductionPicklistDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                IGenericFrameDAL = null;
                SizingProductionPicklistDTO = null;
            }
        }

        public string GetIndentQuantityForSizingProduction(int IndentDetailId,LoginDTO LoginDTO)
        {
            ISizingProductionDAL ISizingProductionDAL = new SizingProductionDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<SizingProductionQuantityDTO> SelectedSizingProductionQuantityDTOList = new List<SizingProductionQuantityDTO>();
                SelectedSizingProductionQuantityDTOList = ISizingProductionDAL.GetIndentQuantityForSizingProduction(IndentDetailId, LoginDTO);
                return ICommonFunctionFrameDAL.SerializeJson<List<SizingProductionQuantityDTO>>(SelectedSizingProductionQuantityDTOList);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ISizingProductionDAL = null;
                ICommonFunctionFrameDAL = null;
            }


        }

        public string GetSizingProductionListOnWorkCenter(int WorkCenterId, LoginDTO LoginDTO)
        {
            ISizingProductionDAL ISizingProductionDAL = new SizingProductionDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<SizingProductionDTO> SelectedSizingProductionDTOList = new List<SizingProductionDTO>();
                SelectedSizingProductionDTOList = ISizingProductionDAL.GetSizingProductionListOnWorkCenter(WorkCenterId, LoginDTO);
                return ICommonFunctionFrameDAL.SerializeJson<List<SizingProductionDTO>>(SelectedSizingProductionDTOList);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ISizingProductionDAL = null;
                ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// In count mode the DAL is called with its count flag, and the method returns the first
        /// row's NumberOfRecords as text, so it expects at least one row. Otherwise the page of
        /// report rows is serialized.
        /// </summary>
        public string SizingProductionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ISizingProductionDAL ISizingProductionDAL = new SizingProductionDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string JsonString=string.Empty;
                // This session is used only for the rollback in catch; the report itself is read
                // through the sizing production DAL.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (!Count)
                {
                    List<SizingProductionReportDTO> BeamSendReportDTOList = ISizingProductionDAL.SizingProductionReport(FirstNumber,MaxResult, CriteriaDTO, LoginDTO,false);
                    JsonString = ICommonFunctionFrameDAL.SerializeJson<List<SizingProductionReportDTO>>(BeamSendReportDTOList);
                }
                else
                {
                    List<SizingProductionReportDTO> BeamSendReportCountDTOList = ISizingProductionDAL.SizingProductionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO,true);
                    JsonString = BeamSendReportCountDTOList[0].NumberOfRecords.ToString();
                }

                return JsonString;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                ISizingProductionDAL = null;
                ICommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

    }
}
