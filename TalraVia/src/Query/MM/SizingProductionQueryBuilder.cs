/*
 * Holds query texts for sizing production over mapped entities, as string constants with no state.
 * One works out how much of an indent detail's material is still left to size. Another lists the
 * productions on a work center. The third builds a report row for each production, with meters,
 * weights, waste and pick-up derived from the indent material. Named parameters such as
 * :indentdetailid and :workcenterid are supplied by whoever runs the text.
 */
namespace TalraVia.Query.MM
{
    /// <summary>
    /// Holds constants only. The texts share aliases such as sizingproduction and indentmaterial,
    /// but each one stands alone.
    /// </summary>
    public class SizingProductionQueryBuilder
    {
        /// <summary>
        /// Gives the remaining quantity and weight for one indent detail: its type-0 material's
        /// FinalQuantity and NetQuantity, less the summed OutputQty and SizedWeight of the
        /// productions against it. The right join keeps a detail that has no productions, and the
        /// case expressions count the resulting NULLs as 0, so such a detail returns its full
        /// amounts. Example: FinalQuantity 1000 with outputs 400 and 350 leaves 250, and
        /// NetQuantity 500 with weights 200 and 180 leaves 120. HAVING drops the row once either
        /// remainder reaches zero or below, so a used-up detail returns no row.
        /// </summary>
        public const string GET_INDENT_QUANTITY_FOR_SIZINGPRODUCTION = "Select  \r\n" +
                                                "           indentmaterial.FinalQuantity-sum(case when sizingproduction.OutputQty is null then 0 else sizingproduction.OutputQty end) as OutputQty, \r\n" +
                                                "           indentmaterial.NetQuantity-sum(case when sizingproduction.SizedWeight is null then 0 else sizingproduction.SizedWeight end) as Weight \r\n" +
                                                "       from \r\n" +
                                                "       SizingProduction sizingproduction right join sizingproduction.IndentDetail indentdetail,IndentMaterial indentmaterial        \r\n" +
                                                "       where  \r\n" +
                                                "           indentmaterial.IndentDetail.Id=indentdetail.Id and indentmaterial.TypeOfData=0 and  \r\n" +
                                                "           indentdetail.Id=:indentdetailid \r\n" +
                                                "       GROUP BY indentmaterial.FinalQuantity,indentmaterial.NetQuantity\r\n" +
                                                "        having (indentmaterial.FinalQuantity-sum(case when sizingproduction.OutputQty is null then 0 else sizingproduction.OutputQty end)) > 0  and  \r\n" +
                                                "           (indentmaterial.NetQuantity-sum(case when sizingproduction.SizedWeight is null then 0 else sizingproduction.SizedWeight end)) > 0\r\n" +
                                                "";
        /// <summary>
        /// Lists the sizing productions for the work center given as :workcenterid. It names the
        /// item through the indent detail's document, MM detail and item, and gives the shift by
        /// description and the beam type by name. Nothing is summed, so each production is one row.
        /// </summary>
        public const string GET_SIZINGPRODUCTION_ON_WORKCENTER = "Select  \r\n" +
                                                "           sizingproduction.IndentDetail.IndentDetailDocument.MMDetail.Item.Name as IndentDetailMMDetailItemName,  \r\n" +
                                                "           sizingproduction.Shift.Description as ShiftDescription,  \r\n" +
                                                "           sizingproduction.BeamStickerNumber as SizingProductionBeamStickerNumber,  \r\n" +
                                                "           sizingproduction.BeamType.Name as BeamTypeName,  \r\n" +
                                                "           sizingproduction.OutputQty as SizingProductionOutputQty,  \r\n" +
                                                "           sizingproduction.SizedWeight as SizingProductionSizedWeight,  \r\n" +
                                                "           sizingproduction.Remarks as SizingProductionRemarks,  \r\n" +
                                                "           sizingproduction.MixType as SizingProductionMixType        \r\n" +
                                                "        from  \r\n" +
                                                "           SizingProduction sizingproduction  \r\n" +
                                                "        where  \r\n" +
                                                "           sizingproduction.WorkCenter.Id=:workcenterid\r\n" +
                                                "";
        /// <summary>
        /// Builds a report row for each sizing production, joined to its indent, shift, machine,
        /// beam type, design fabric and type-0 indent material. WarpMeter works out to
        /// FinalQuantity, and WasteMeter to FinalQuantity less OutputQty: 1000 and 950 give 1000
        /// and 50. The weights follow the same pattern, and PickUp is
        /// (NetQuantity-SizedWeight)*100/NetQuantity rounded to 2 places: 500 and 540 give -8.00.
        /// Warping productions match on the indent detail's machine and on an indent detail for the
        /// same MM detail, so a sizing row repeats once for each such warping production, each with
        /// its own WarpBeamNumber.
        /// </summary>
        public const string SIZING_PRODUCTION_REPORT = "Select \r\n" +
            "            sizing.Id as SizingProductionId, \r\n" +
            "            sizing.ProductionDate as SizingProductionDate, \r\n" +
            "            sizing.ProductionNumber as SizingProductionNumber, \r\n" +
            "            sizing.MixType as MixType, \r\n" +
            "            sizing.BeamStickerNumber as SizingBeamNumber, \r\n" +
            "            sizing.IndentDetail.Id as IndentDetailId, \r\n" +
            "            indentdetail.Indent.Id as IndentId, \r\n" +
            "            indent.IndentNumber as IndentNumber, \r\n" +
            "            sizing.Shift.Id as ShiftId, \r\n" +
            "            shift.Description as ShiftName, \r\n" +
            "            fabric.Id as DesignId, \r\n" +
            "            fabric.Name as DesignName, \r\n" +
            "            fabric.Construction as WarpCounts, \r\n" +
            "            fabric.TotalEnds as TotalEnds, \r\n" +
            "            sizing.BeamType.Id as BeamTypeId, \r\n" +
            "            machinetype.Name as BeamTypeName, \r\n" +
            "            sizing.Machine.Id as MachineId, \r\n" +
            "            machine.Name as MachineName, \r\n" +
            "            sizing.OutputQty as SizedMeter, \r\n" +
            "            sizing.SizedWeight as SizedWeight, \r\n" +
            "            warpprod.BeamStickerNumber as WarpBeamNumber, \r\n" +
            "            (indentmaterial.FinalQuantity -sizing.OutputQty)+ sizing.OutputQty as WarpMeter, \r\n" +
            "            ((indentmaterial.FinalQuantity -sizing.OutputQty)+ sizing.OutputQty)-(sizing.OutputQty) as WasteMeter, \r\n" +
            "            (indentmaterial .NetQuantity -sizing.SizedWeight) +sizing.SizedWeight as WarpingWeight , \r\n" +
            "            ((indentmaterial .NetQuantity -sizing.SizedWeight) +sizing.SizedWeight)-(sizing.SizedWeight) as WasteWeight, \r\n" +
            "            round((indentmaterial .NetQuantity -sizing.SizedWeight)*100/(indentmaterial.NetQuantity ),2) as PickUp, \r\n" +
            "            indentdetail.Rate as Rate \r\n" +
            "        from  \r\n" +
            "            SizingProduction sizing ,IndentDetail indentdetail,IndentDetail indentdetaildocument, \r\n" +
            "            MMDetail mmdetail,Fabric fabric,MachineType machinetype,WarpingProduction warpprod , \r\n" +
            "            IndentDetail warpindentdetail,IndentMaterial indentmaterial,Shift shift,Indent indent,Machine machine \r\n" +
            "        where 1=1 \r\n" +
            "            and sizing.IndentDetail.Id=indentdetail.Id \r\n" +
            "            and sizing.Machine.Id=machine.Id \r\n" +
            "            and indentdetail.IndentDetailDocument.Id=indentdetaildocument.Id \r\n" +
            "            and mmdetail.Id=indentdetaildocument.MMDetail.Id \r\n" +
            "            and mmdetail.Item.Id=fabric.Id \r\n" +
            "            and sizing.BeamType.Id =machinetype.Id  \r\n" +
            "            and warpprod.Machine.Id =indentdetail.Machine.Id  \r\n" +
            "            and warpprod.IndentDetail.Id =warpindentdetail.Id  \r\n" +
            "            and mmdetail.Id =warpindentdetail.MMDetail.Id  \r\n" +
            "            and indentdetail.Id =indentmaterial.IndentDetail.Id  \r\n" +
            "            and indentmaterial.TypeOfData =0 \r\n" +
            "            and sizing.Shift.Id =shift.Id  \r\n" +
            "            and indentdetail.Indent.Id =indent.Id\r\n";
    }
}
