/*
 * Holds object-query texts over BeamGaiting entities, which reach related rows through property
 * paths such as beamgaiting.OU.Id and take :name parameters. Two texts list the gaitings of one
 * work center with the same columns and aliases, so one row shape serves both; the runout list
 * adds a filter of UpdateType 0. A third text returns the calculated meters recorded against one
 * gaiting.
 */
using System;

namespace TalraVia.Query.MM
{
    public class BeamGaitingQueryBuilder
    {
        /// <summary>
        /// Each related entity is an inner join, so a gaiting is left out if it lacks any of OU,
        /// work center, transaction type, machine, indent detail, upper beam lot or lower beam lot.
        /// The ou, biztransactiontype and lot aliases only serve these existence checks, while the
        /// selected values come through beamgaiting paths. Upper and lower lots return ids only,
        /// and aliases carry entity prefixes such as BeamGaitingSpeed.
        /// </summary>
        public const string GET_GAITEDBEAMLIST_ON_WORKCENTER = @"Select  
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

        /// <summary>
        /// Returns one CalculatedMeters value per weaving production detail linked to
        /// :beamgaitingid, not a total. A gaiting with three detail rows gives three rows, and one
        /// with none gives an empty result.
        /// </summary>
        public const string GET_CALCMETERS = @"Select  
                    weavingproductiondetail.CalculatedMeters as WeavingProductionDetailCalculatedMeters 
            FROM 
                     WeavingProductionDetail weavingproductiondetail,BeamGaiting beamgaiting 
            WHERE 
                    beamgaiting.Id=weavingproductiondetail.BeamGaiting.Id and weavingproductiondetail.BeamGaiting.Id=:beamgaitingid 
";

        /// <summary>
        /// Has the same columns, joins and work center filter as GET_GAITEDBEAMLIST_ON_WORKCENTER,
        /// narrowed to gaitings whose UpdateType is 0. Keeping the two select lists identical keeps
        /// their result rows interchangeable.
        /// </summary>
        public const string GET_GAITEDBEAMLIST_FOR_RUNOUT = @"Select  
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
    }
}
