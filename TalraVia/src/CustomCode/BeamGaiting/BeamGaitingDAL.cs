/*
 * Reads beam gaiting records for a work center and totals the calculated meters of the weaving
 * production detail rows tied to one beam gaiting. The two list methods run the same HQL
 * projection, which flattens the beam gaiting and its organization unit, transaction type, work
 * center, machine, indent detail and both beam lots into one row. The run-out list adds a filter
 * on UpdateType being 0. Every method passes its placeholder name and value through
 * ChangedByNamedParam, then runs the returned text through GetDistinctFieldsFromEachTableQuery
 * with the caller's LoginDTO. The helpers are created on each call, and no state is shared between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evrenia;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.BeamGaiting;
using TalraVia.DTO.WeavingProduction;

namespace TalraVia.CustomCode.BeamGaiting
{
    /// <summary>
    /// Has no fields; each method builds its own helpers.
    /// </summary>
    public class BeamGaitingDAL : IBeamGaitingDAL
    {
        /// <summary>
        /// Returns the work center's beam gaitings whatever their UpdateType, with the related
        /// codes, names and production settings in each row.
        /// </summary>
        public List<BeamGaitingDTO> GetBeamListForWorkCenter(int WorkCenterId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();            
            try
            {
                string strQuery = "";

                // Each related entity is joined through an equality in WHERE, which acts as an
                // inner join. A beam gaiting that lacks any of these references, such as a null
                // lower beam lot, therefore does not appear. The alias after each column is the
                // name that the projected value carries.
                strQuery =

               @"Select  
                    beamgaiting.Id as BeamGaitingId ,beamgaiting.Number as BeamGaitingNumber,beamgaiting.BeamGaitingDate as BeamGaitingBeamGaitingDate,
                    beamgaiting.OU.Id as OUId,beamgaiting.OU.Code as OUCode,beamgaiting.OU.Name as OUName,
                    beamgaiting.BizTransactionType.Id as BizTransactionTypeId,beamgaiting.BizTransactionType.Code as BizTransactionTypeCode,beamgaiting.BizTransactionType.Name as BizTransactionTypeName,
                    beamgaiting.WorkCenter.Id as WorkCenterId,beamgaiting.WorkCenter.Code as WorkCenterCode,beamgaiting.WorkCenter.Name as WorkCenterName,
                    beamgaiting.Machine.Id as MachineId,beamgaiting.Machine.Code as MachineCode,beamgaiting.Machine.Name as MachineName,
                    beamgaiting.IndentDetail.Id as IndentDetailId,
                    beamgaiting.IndentDetail.Indent.IndentNumber as IndentDetailIndentIndentNumber,
                    beamgaiting.IndentDetail.Item.Id as IndentDetailItemId,beamgaiting.IndentDetail.Item.Name as IndentDetailItemName,
                    beamgaiting.UpperBeamLot.Id as UpperBeamLotId,beamgaiting.LowerBeamLot.Id as LowerBeamLotId,
                    beamgaiting.FromDate as BeamGaitingFromDate,beamgaiting.Speed as BeamGaitingSpeed,beamgaiting.WarpMeters as BeamGaitingWarpMeters,
                    beamgaiting.PickPerInch as BeamGaitingPickPerInch,beamgaiting.WagePerPick as BeamGaitingWagePerPick,beamgaiting.ExpectedProductionPerDay as BeamGaitingExpectedProductionPerDay,
                    beamgaiting.ExpectedToDate as BeamGaitingExpectedToDate,beamgaiting.UpdateType as BeamGaitingUpdateType,beamgaiting.UpdateDate as BeamGaitingUpdateDate,
                    beamgaiting.Remarks as BeamGaitingRemarks,
                    beamgaiting.Version as BeamGaitingVersion            
            FROM
                    BeamGaiting beamgaiting,OrganizationUnit ou, WorkCenter workcenter,BIZTransactionType biztransactiontype, Machine machine,Lot upperbeamlot, Lot lowerbeamlot,IndentDetail indentdetail 
            WHERE 
                    ou.Id=beamgaiting.OU.Id and workcenter.Id=beamgaiting.WorkCenter.Id and biztransactiontype.Id=beamgaiting.BizTransactionType.Id and
                    machine.Id=beamgaiting.Machine.Id and indentdetail.Id=beamgaiting.IndentDetail.Id and upperbeamlot.Id=beamgaiting.UpperBeamLot.Id and lowerbeamlot.Id=beamgaiting.LowerBeamLot.Id and
                    workcenter.Id=:workcenterid
";
                // The name must match the :workcenterid placeholder, and the two arrays pair by
                // position.
                string[] strParameterNames = new string[] { "workcenterid" };
                object[] objParameterValues = new object[] { WorkCenterId };
                strQuery = CommonFunctionFrameDAL.ChangedByNamedParam(strQuery, strParameterNames, objParameterValues);
                // An exception from the substitution or from the query run leaves through the
                // catch and reaches the caller; nothing is returned in that case.
                return GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<BeamGaitingDTO>(strQuery, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateFrameDAL = null;
            }
        }

        /// <summary>
        /// Uses the same projection and joins as GetBeamListForWorkCenter, narrowed to beam
        /// gaitings whose UpdateType is 0.
        /// </summary>
        public List<BeamGaitingDTO> GetBeamListForRunOut(int WorkCenterId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string strQuery = "";

                // The UpdateType=0 condition is the only difference from the work-center text. A
                // change to the columns or joins therefore has to be made in both texts to keep
                // the two lists alike.
                strQuery =

               @"Select  
                    beamgaiting.Id as BeamGaitingId ,beamgaiting.Number as BeamGaitingNumber,beamgaiting.BeamGaitingDate as BeamGaitingBeamGaitingDate,
                    beamgaiting.OU.Id as OUId,beamgaiting.OU.Code as OUCode,beamgaiting.OU.Name as OUName,
                    beamgaiting.BizTransactionType.Id as BizTransactionTypeId,beamgaiting.BizTransactionType.Code as BizTransactionTypeCode,beamgaiting.BizTransactionType.Name as BizTransactionTypeName,
                    beamgaiting.WorkCenter.Id as WorkCenterId,beamgaiting.WorkCenter.Code as WorkCenterCode,beamgaiting.WorkCenter.Name as WorkCenterName,
                    beamgaiting.Machine.Id as MachineId,beamgaiting.Machine.Code as MachineCode,beamgaiting.Machine.Name as MachineName,
                    beamgaiting.IndentDetail.Id as IndentDetailId,
                    beamgaiting.IndentDetail.Indent.IndentNumber as IndentDetailIndentIndentNumber,
                    beamgaiting.IndentDetail.Item.Id as IndentDetailItemId,beamgaiting.IndentDetail.Item.Name as IndentDetailItemName,
                    beamgaiting.UpperBeamLot.Id as UpperBeamLotId,beamgaiting.LowerBeamLot.Id as LowerBeamLotId,
                    beamgaiting.FromDate as BeamGaitingFromDate,beamgaiting.Speed as BeamGaitingSpeed,beamgaiting.WarpMeters as BeamGaitingWarpMeters,
                    beamgaiting.PickPerInch as BeamGaitingPickPerInch,beamgaiting.WagePerPick as BeamGaitingWagePerPick,beamgaiting.ExpectedProductionPerDay as BeamGaitingExpectedProductionPerDay,
                    beamgaiting.ExpectedToDate as BeamGaitingExpectedToDate,beamgaiting.UpdateType as BeamGaitingUpdateType,beamgaiting.UpdateDate as BeamGaitingUpdateDate,
                    beamgaiting.Remarks as BeamGaitingRemarks,
                    beamgaiting.Version as BeamGaitingVersion 
            FROM 
                    BeamGaiting beamgaiting,OrganizationUnit ou,WorkCenter workcenter,BIZTransactionType biztransactiontype,Machine machine,Lot upperbeamlot,Lot lowerbeamlot,IndentDetail indentdetail 
            WHERE 
                    ou.Id=beamgaiting.OU.Id and workcenter.Id=beamgaiting.WorkCenter.Id and biztransactiontype.Id=beamgaiting.BizTransactionType.Id and 
                    machine.Id=beamgaiting.Machine.Id and indentdetail.Id=beamgaiting.IndentDetail.Id and upperbeamlot.Id=beamgaiting.UpperBeamLot.Id and lowerbeamlot.Id=beamgaiting.LowerBeamLot.Id and beamgaiting.UpdateType=0 and 
                    workcenter.Id=:workcenterid
";
                string[] strParameterNames = new string[] { "workcenterid" };
                object[] objParameterValues = new object[] { WorkCenterId };
                // The text returned here is the one that runs; the original text with
                // :workcenterid is not executed.
                strQuery = CommonFunctionFrameDAL.ChangedByNamedParam(strQuery, strParameterNames, objParameterValues);
                return GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<BeamGaitingDTO>(strQuery, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns the sum of CalculatedMeters over the matching weaving production detail rows,
        /// or 0 when there is none.
        /// </summary>
        public double GetCalcMetersForWeavingDetail(int BeamGaitingId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string strQuery = "";

                // Only the CalculatedMeters column is projected, for the weaving production detail
                // rows whose BeamGaiting is the given id.
                strQuery =

               @"Select  
                    weavingproductiondetail.CalculatedMeters as WeavingProductionDetailCalculatedMeters 
            FROM 
                     WeavingProductionDetail weavingproductiondetail,BeamGaiting beamgaiting 
            WHERE 
                    beamgaiting.Id=weavingproductiondetail.BeamGaiting.Id and weavingproductiondetail.BeamGaiting.Id=:beamgaitingid 
";

                string[] strParameterNames = new string[] { "beamgaitingid" };
                object[] objParameterValues = new object[] { BeamGaitingId };
                strQuery = CommonFunctionFrameDAL.ChangedByNamedParam(strQuery, strParameterNames, objParameterValues);
                // Each row fills only the WeavingProductionDetailCalculatedMeters field of its
                // DTO.
                List<WeavingProductionDetailDTO> List = GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<WeavingProductionDetailDTO>(strQuery, LoginDTO);
                if (List.Count != 0)
                {
                    double TotalMeters = 0;
                    // Example: rows of 120.5 and 79.5 meters give a total of 200.
                    foreach (WeavingProductionDetailDTO Detail in List)
                    {
                        TotalMeters += Detail.WeavingProductionDetailCalculatedMeters;
                    }
                    return TotalMeters;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                // The total has already been returned, so clearing the locals has no effect on the
                // result.
                CommonFunctionFrameDAL = null;
                GenericNhibernateFrameDAL = null;
            }
        }
    }
}
