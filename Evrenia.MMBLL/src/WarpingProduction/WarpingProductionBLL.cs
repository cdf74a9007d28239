/*
 * Saves warping production records and serves their lookups and reports as JSON. Save runs in a
 * fixed order. It first updates the beam's machine row in a separate session that it commits
 * straight away, then reads the machine back. From the machine code and last number it builds a
 * Lot. For a new record it saves and commits that lot in its own session, assigns a voucher number
 * and saves the production. It then writes the stock entries, stock ledger and allocation through
 * one shared session that is committed at the end. The other methods pass criteria to
 * WarpingProductionDAL or the generic data layer and serialize the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.WarpingProduction;
using TalraVia.CustomCode.WarpingProduction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Machine;
using TalraVia.DTO.Indent;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.MMBLL.Stock;
using Evrenia.GenericBusinessLayer;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.Authentication;
using Evrenia.FrameworkDAL.GenericClassDAL;

namespace Evrenia.MMBLL.WarpingProduction
{
    public class WarpingProductionBLL : IWarpingProductionBLL
    {
        #region Save WarpingProduction
        /// <summary>
        /// Returns the Id of the saved production. A DTO Id of 0 creates a new record, and any
        /// other value updates the existing one.
        /// </summary>
        public int Save(TalraVia.DTO.WarpingProduction.WarpingProductionDTO WarpingProductionDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericClassLoadCollectionDAL = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericClassDAL = null;
            IAuthenticationDAL IAuthentication = new AuthenticationDAL();
            IFillFrameDLLEventLogDTO FillEvent = new FillFrameDLLEventLogDTO();
            IVnoGenerationDLL VnoGeneration = new VnoGenerationDLL();
            IGenericBusinessBLL GenericBusinessBLL = new GenericBusinessLayer.GenericBusinessBLL();
            IStockLib StockLib = new StockLib();
            Allocation.IAllocationLib AllocationLib = new Allocation.AllocationLib();
            Stock.IStockLedgerBLL StockLedgerBLL = new StockLedgerBLL();
                 
                     
            try
            {
                GenericClassLoadCollectionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                TalraVia.Poco.WarpingProduction WarpingProductionPOCO = CommonFunctionDAL.GenericConversionDToToPoco<TalraVia.Poco.WarpingProduction>(WarpingProductionDTO);
                // This number is reserved before the method knows whether the record is new, but
                // it is used only when the incoming Id is 0.
                FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoNumberDTO = GenericClassLoadCollectionDAL.GetNumber(1, "WarpingProduction", LoginDTO);
                // The incoming Id is copied here because the POCO's Id is overwritten for new
                // records further down; the create-or-update branch tests this copy.
                int Id = WarpingProductionPOCO.Id;
               
                // Update the Machine code Last Number
                TalraVia.CustomCode.WarpingProduction.IWarpingProductionDAL WarpingProduction = new TalraVia.CustomCode.WarpingProduction.WarpingProductionDAL();
                #region Updating the MachineLastNumber
                // The machine update runs in its own session and is committed at once. The
                // rollback in the catch block covers only the main session, so it does not undo
                // this update.
                GenericClassDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string UpdateQ = WarpingProduction.UpdateMachine(WarpingProductionPOCO.Beam.Id);
                GenericClassDAL.ExceuteUpdateQuery(UpdateQ, LoginDTO);
                GenericClassDAL.Commit();
                #endregion
                #region Getting Deatils from the MachineId
                // The beam's Id is passed as the machine id. The read happens after the update is
                // committed, so the code and last number used below come from the row as it stands
                // after that update.
                string MachinejsonString = GenericBusinessBLL.GetGenericId("MACHINE", WarpingProductionPOCO.Beam.Id, LoginDTO, null);
                TalraVia.DTO.Machine.MachineDTO MachineDTO = new TalraVia.DTO.Machine.MachineDTO();
                MachineDTO = CommonFunctionDAL.JsonDeserializerString<TalraVia.DTO.Machine.MachineDTO>(MachinejsonString);
                #endregion
           

                // One timestamp is shared by the created and modified fields of both the
                // production and the lot, so they match exactly.
                DateTime dtNow = DateTime.UtcNow;

                //Transaction
                int UserId = IAuthentication.GetUserId(LoginDTO, LoginDTO.UserCode);
                WarpingProductionPOCO.CreatedById = UserId;
                WarpingProductionPOCO.CreatedOn = dtNow;
                WarpingProductionPOCO.ModifiedById = UserId;
                WarpingProductionPOCO.ModifiedOn = dtNow;

                #region Saving in Lot
                // Saving the data in LOT table   


                FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL ProxywLazyLoadingDAL = null;
                ProxywLazyLoadingDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                TalraVia.DTO.Lot.LotDTO LotDTO = new TalraVia.DTO.Lot.LotDTO();
                TalraVia.Poco.Lot LotPOCO = CommonFunctionDAL.GenericConversionDToToPoco<TalraVia.Poco.Lot>(LotDTO);
                // The lot number is reserved through the main session, although the lot itself is
                // saved through ProxywLazyLoadingDAL.
                FrameworkDAL.DTO.AutoNumber.AutoNumberDTO LotAutoNumberDTO = GenericClassLoadCollectionDAL.GetNumber(1, "LOT", LoginDTO);

                // On an update the lot is not saved, and BeamLotId keeps the production's own lot.
                LotPOCO.Id = LotAutoNumberDTO.StartNumber;

                LotPOCO.SKU.Id = -1500000001;
                LotPOCO.Item.Id = WarpingProductionDTO.WarpingProductionItemId;
                // With MachineCode "WM2" and MachineLastNumber 15 the lot number is "WM2/15". The
                // same string becomes BeamStickerNumber for a new production.
                LotPOCO.LotNumber = MachineDTO.MachineCode + "/" + MachineDTO.MachineLastNumber;
                LotPOCO.LotDate = WarpingProductionPOCO.Date;
                // 9999-12-31 is the last date DateTime can represent.
                LotPOCO.LotExpiryDate = new DateTime(9999, 12, 31);
                LotPOCO.Remarks = WarpingProductionPOCO.Remarks;
                LotPOCO.Status = WarpingProductionPOCO.Status;
                LotPOCO.Version = WarpingProductionPOCO.Version;
                LotPOCO.CreatedById = UserId;
                LotPOCO.CreatedOn = dtNow;
                LotPOCO.ModifiedById = UserId;
                LotPOCO.ModifiedOn = dtNow;
                #endregion Saving in Lot

                #region FillingEventLogForLot
                // The production Id written to this log is still the incoming value, which is 0
                // for a new record, because the new Id is assigned only inside the branch below.
                EventLogDTO EventLogForLot = FillEvent.FillEventLog("Save Lot For LotNumber>>" + LotPOCO.LotNumber, "", -1, LoginDTO.UserId, "", "", CommonFunctionDAL.SerializeJosn(LotPOCO),
           LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveLotEventTypeId, -1, -1, WarpingProductionPOCO.Id, -1, -1, LoginDTO);
                #endregion FillingEventLogForLot
                #region Save Or Update

                // For a new production the lot is saved and committed before the production
                // itself. BeamLotId can only be set once the lot's Id is fixed, and the main
                // rollback cannot undo this commit.
                if (WarpingProductionPOCO.Id == 0)
                {
                    WarpingProductionPOCO.Id = AutoNumberDTO.StartNumber;

                    ProxywLazyLoadingDAL.Save(LotPOCO, LoginDTO,EventLogForLot);
                    
                    ProxywLazyLoadingDAL.Commit();
                    WarpingProductionPOCO.BeamLotId = LotPOCO.Id;
                }
                // This log is built after the Id assignment, so for a new record it carries the
                // newly assigned Id.
                EventLogDTO EventLog = FillEvent.FillEventLog("Save WarpingProduction", "", -1, LoginDTO.UserId, "", "", "",
           LoginDTO.MachineIP, -1799999631, -1, -1, WarpingProductionPOCO.Id, -1, -1, LoginDTO);
                #endregion
                int ModeType;
                List<StockLedgerDTO> stockLedgerDTOList = new List<StockLedgerDTO>();
                // Branches on the copied incoming Id, because WarpingProductionPOCO.Id is no
                // longer 0 at this point.
                if (Id == 0)
                {
                    IList<AdminDAL.Poco.BIZTransactionType> BizTransactionTypeList = GenericClassLoadCollectionDAL.GetCondition
                                 <AdminDAL.Poco.BIZTransactionType>("Id", WarpingProductionPOCO.BizTransactionType.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, 0, 0, null);
                    if (BizTransactionTypeList.Count > 0)
                    {
                        // A voucher number is generated only when the transaction type is found
                        // and its NOGenerationType is 0. Otherwise Number keeps the value mapped
                        // from the DTO.
                        if (BizTransactionTypeList[0].NOGenerationType == 0)
                        {
                            WarpingProductionPOCO.Number = VnoGeneration.GetNextVno(WarpingProductionPOCO.BizTransactionType.Id, WarpingProductionPOCO.Date, LoginDTO, null);
                        }
                    }
                    WarpingProductionPOCO.BeamStickerNumber = MachineDTO.MachineCode + "/" + MachineDTO.MachineLastNumber;
                    GenericClassLoadCollectionDAL.Save(WarpingProductionPOCO, LoginDTO, EventLog);
                    // ModeType records the path taken, 0 for create and 1 for update, and is
                    // passed to AllocationSave.
                    ModeType = 0;
                }
                else
                {
                    ModeType = 1;
                    GenericClassLoadCollectionDAL.SaveOrUpdateGeneric(WarpingProductionPOCO, LoginDTO);
                }
                // Stock entries are written through the main session, so they commit or roll back
                // together with the production.
                stockLedgerDTOList = StockLib.StockNewSave(WarpingProductionDTO, WarpingProductionPOCO, 1, Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectWarpingProduction, LoginDTO, GenericClassLoadCollectionDAL, 0);
                #region Stock Ledger

                // This step reads Count, so StockNewSave must return a list, even an empty one. An
                // empty list skips the ledger step.
                if (stockLedgerDTOList.Count != 0)
                {
                    StockLedgerBLL.StockLedgerSave(WarpingProductionDTO.BizTransactionTypeId, stockLedgerDTOList, LoginDTO, GenericClassLoadCollectionDAL, false);
                }
                #endregion
                #region Allocation

                AllocationLib.AllocationSave(WarpingProductionDTO, WarpingProductionPOCO, ModeType, -1899996639, LoginDTO, GenericClassLoadCollectionDAL);

                #endregion Allocation
                // This single commit makes the production, stock, ledger and allocation writes
                // durable together.
                GenericClassLoadCollectionDAL.Commit();

                return WarpingProductionPOCO.Id;
            }
            catch (Exception e)
            {
                if (GenericClassLoadCollectionDAL != null)
                {
                    GenericClassLoadCollectionDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericClassLoadCollectionDAL = null;
                CommonFunctionDAL = null;
                GenericClassDAL = null;
                IAuthentication = null;
                FillEvent = null;
                VnoGeneration = null;
                GenericBusinessBLL = null;
                StockLib = null;
                AllocationLib = null;
                StockLedgerBLL = null;
            }
        }
        #endregion
        #region GetSelectListWarpingProduction
        /// <summary>
        /// Fetches only Id, Date, Number and BeamStickerNumber for the criteria and returns them as
        /// a serialized picklist.
        /// </summary>
        public string GetSelectListWarpingProduction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IEnumerable<TalraVia.DTO.WarpingProduction.WarpingProductionPicklistDTO> WarpingProductionPicklistDTOList = null;
            try
            {
                List<TalraVia.Poco.WarpingProduction> WarpingProductionPOCOList = new List<TalraVia.Poco.WarpingProduction>();
                WarpingProductionPOCOList = GenericFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.WarpingProduction>("Id,Date,Number,BeamStickerNumber",
                           -1, -1,LoginDTO, CriteriaDTO);
                
                WarpingProductionPicklistDTOList = CommonFunctionDAL.GenericConversionPocoListToPicklist<TalraVia.DTO.WarpingProduction.WarpingProductionPicklistDTO>(WarpingProductionPOCOList);

                return CommonFunctionDAL.SerializeJson<IEnumerable<TalraVia.DTO.WarpingProduction.WarpingProductionPicklistDTO>>(WarpingProductionPicklistDTOList);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionDAL = null;
                WarpingProductionPicklistDTOList = null;
            }

        }
        #endregion GetSelectListWarpingProduction


        #region GetIndentQuantityForWarpProduction
        /// <summary>
        /// Passes the indent detail id to WarpingProductionDAL and serializes the rows it returns.
        /// </summary>
        public string GetIndentQuantityForWarpProduction(int IndentDetailId, LoginDTO LoginDTO)
        {
            IWarpingProductionDAL WarpingProductionDAL = new WarpingProductionDAL();
            CommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                List<IndentDetailDTO> IndentDetailList = WarpingProductionDAL.GetIndentQuantityForWarpProduction(IndentDetailId, LoginDTO);
                
                return CommonFunctionDAL.SerializeJson<List<IndentDetailDTO>>(IndentDetailList);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                WarpingProductionDAL = null;
                CommonFunctionDAL = null;
            }
        }
        #endregion GetIndentQuantityForWarpProduction

        #region GetWarpingProductionListOnWorkCenter
        /// <summary>
        /// Passes the criteria to WarpingProductionDAL and returns the resulting production list as
        /// JSON.
        /// </summary>
        public string GetWarpingProductionListOnWorkCenter(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IWarpingProductionDAL WarpingProductionDAL = new WarpingProductionDAL();
            CommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                List<WarpingProductionDTO> WarpingProductionDTOList = WarpingProductionDAL.GetWarpingProductionListOnWorkCenter(CriteriaDTO, LoginDTO);
                
                return CommonFunctionDAL.SerializeJson<List<WarpingProductionDTO>>(WarpingProductionDTOList);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                WarpingProductionDAL = null;
                CommonFunctionDAL = null;
            }
        }
        #endregion GetWarpingProductionListOnWorkCenter

        #region Warping Production Report

        /// <summary>
        /// The report rows come entirely from WarpingProductionDAL and are only serialized here.
        /// </summary>
        public string WarpingProductionReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            TalraVia.CustomCode.WarpingProduction.IWarpingProductionDAL WarpingProductionDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericClassDAL = null;
            

            try
            {
                WarpingProductionDAL = new TalraVia.CustomCode.WarpingProduction.WarpingProductionDAL();
                CommonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
                
                GenericClassDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                List<TalraVia.DTO.WarpingProduction.WarpingProductionReportDTO> WarpingProductionReportDTOList = WarpingProductionDAL.WarpingProductionReport(CriteriaDTO, LoginDTO);

               
            
                return CommonFunctionDAL.SerializeJson<List<TalraVia.DTO.WarpingProduction.WarpingProductionReportDTO>>(WarpingProductionReportDTOList);
            }
            catch (Exception e)
            {
                if (GenericClassDAL != null)
                {
                    GenericClassDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                WarpingProductionDAL = null;
                CommonFunctionDAL = null;
                GenericClassDAL = null;
            }
        }
        #endregion

        #region Warping Beam Stock Report

        /// <summary>
        /// Count selects the kind of result. When false, it returns one page of report rows as
        /// JSON, with FirstNumber and MaxResult passed through to the DAL. When true, it returns
        /// only the total record count as a plain number string.
        /// </summary>
        public string WarpingBeamStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            TalraVia.CustomCode.WarpingProduction.IWarpingProductionDAL WarpingProductionDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericClassDAL = null;


            try
            {
                WarpingProductionDAL = new TalraVia.CustomCode.WarpingProduction.WarpingProductionDAL();
                CommonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

                string WarpingProductionListJsonString = "";
                GenericClassDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (Count == false)
                {
                    List<WarpingBeamStockReportDTO> WarpingBeamStockReportDTOList = WarpingProductionDAL.WarpingBeamStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);


                    WarpingProductionListJsonString = CommonFunctionDAL.SerializeJson<List<WarpingBeamStockReportDTO>>(WarpingBeamStockReportDTOList);
                }
                else
                {
                    List<WarpingBeamStockReportDTO> WarpingBeamStockReportDTOList = WarpingProductionDAL.WarpingBeamStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);

                    // The total is read from the first row's NumberOfReocrds, so an empty result
                    // throws ArgumentOutOfRangeException and the session is rolled back.
                    WarpingProductionListJsonString = WarpingBeamStockReportDTOList[0].NumberOfReocrds.ToString();
  
                }
                return WarpingProductionListJsonString;
            }
            catch (Exception e)
            {
                if (GenericClassDAL != null)
                {
                    GenericClassDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                WarpingProductionDAL = null;
                CommonFunctionDAL = null;
                GenericClassDAL = null;
            }
        }
        #endregion


    }
}
