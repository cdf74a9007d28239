/*
 * Provides two query strings for the fabric screen: one that expands a single fabric's
 * construction lines into yarn count, color and waste figures, and one that lists fabric ids and
 * names for a pick list. Both are object queries over mapped entities, and the first takes the
 * fabric through the named parameter :fabricid.
 */
using System.Linq;

namespace TalraVia.Query.MM
{
    // Purpose              : To manage the display list for Fabric Screen.

    public class FabricQueryBuilder
    {       

        #region GetFabricConstructionQuery

        /// <summary>
        /// Each construction line of the fabric is joined to its count and color, and each count
        /// and color to its first, second and third components. Every join is inner, so a line
        /// whose count or color lacks a matching component row is dropped; for example, a count
        /// whose SecondCount points to no MCount row removes that construction line from the
        /// result. Fabric-level pick, width and waste percentages repeat on every returned row.
        /// Ends is cast to double. Rows are sorted by construction type, then serial number.
        /// </summary>
        public const string GET_FABRIC_CONSTRUCTION = @"Select 
               fabric.Id as FabricId, 
               fabricconstruction.ConstructionType as ConstructionType, 
               fabricconstruction.SlNo as SlNo, 
               fabric.TotalEnds as TotalEnds, 
               fabricconstruction.Count.Id as CountId, 
               mcount.WeightPerMeter as WeightPerMeter, 
               mcount.LengthPerKg as LengthPerKg, 
               mcount.SingleCount as SingleCount, 
               mcount.IsTwist as IsTwistCount, 
               color.Id as ColorId, 
               color.Name as ColorName, firstcolor.Name as FirstColorName,secondcolor.Name as SecondColorName,thirdcolor.Name as ThirdColorName,
               mcount.Name as CountName, firstcount.Name as FirstCountName,secondcount.Name as SecondCountName,thirdcount.Name as ThirdCountName,
               color.IsTwistColor as IsTwistColor, 
               cast(fabricconstruction.Ends as double) as Ends, 
               fabricconstruction.InnerRepeat as InnerRepeat, 
               fabricconstruction.InnerRepeatMark as InnerRepeatMark, 
               fabricconstruction.OuterRepeat as OuterRepeat, 
               fabricconstruction.OuterRepeatMark as OuterRepeatMark, 
               firstcount.Id as FirstCountId, firstcount.WeightPerMeter as FirstWeightPerMeter,firstcount.SingleCount as FirstSingleCount, 
               secondcount.Id as SecondCountId, secondcount.WeightPerMeter as SecondWeightPerMeter, secondcount.SingleCount as SecondSingleCount, 
               thirdcount.Id as ThirdCountId, thirdcount.WeightPerMeter as ThirdWeightPerMeter,thirdcount.SingleCount as ThirdSingleCount, 
               firstcount.LengthPerKg as FirstLengthPerKg, secondcount.LengthPerKg as SecondLengthPerKg,thirdcount.LengthPerKg as ThirdLengthPerKg, 
               color.FirstColor.Id as FirstColorId, color.SecondColor.Id as SecondColorId, color.ThirdColor.Id as ThirdColorId, 
               fabric.OnTablePick as Pick, fabric.OnLoomWidth as Width, 
               fabric.ProcurementWastePerCentage as ProcurementWastePerCentage, fabric.SelvedgeWastePerCentage as SelvedgeWastePerCentage, 
               fabric.DyeingWastePerCentage as DyeingWastePerCentage, fabric.WarpingSizingWastePerCentage as WarpingSizingWastePerCentage, 
               fabric.WeaverWastePercentage as WeaverWastePercentage, fabric.IkatWastePercentage as IkatWastePercentage, 
               fabric.CountWastePercentage as CountWastePercentage, fabric.SSWastePercentage as SSWastePercentage, 
               fabric.WeaverCrimpPercentage as WeaverCrimpPercentage , fabric.TwistWastePercentage as TwistWastePercentage,  
               fabric.FringeWastePercentage as FringeWastePercentage , fabricconstruction.SSIkatType as SSIkatType 
            from 
               FabricConstruction fabricconstruction, Fabric fabric, Color color, 
               Color firstcolor, Color secondcolor, Color thirdcolor, 
               MCount mcount,MCount firstcount,MCount secondcount,MCount thirdcount 
            where 
               fabricconstruction.Fabric.Id =fabric.Id  
               and fabricconstruction.Color.Id =color.Id   
               and fabricconstruction.Count.Id =mcount.Id   
               and mcount.FirstCount.Id = firstcount.Id   
               and mcount.SecondCount.Id = secondcount.Id   
               and mcount.ThirdCount.Id = thirdcount.Id   
               and color.FirstColor.Id = firstcolor.Id   
               and color.SecondColor.Id = secondcolor.Id   
               and color.ThirdColor.Id = thirdcolor.Id   
               and fabricconstruction.Fabric.Id =:fabricid 
               order by 
               fabricconstruction.ConstructionType,fabricconstruction.SlNo   
";

        #endregion
                

        #region GetSelectListPickListFabric

        /// <summary>
        /// 1=1 is always true, so the text as given returns every fabric, and a further condition
        /// can be appended starting with and. Distinct removes repeated id/name pairs.
        /// </summary>
        public const string GET_SELECT_LIST_FABRIC = @"Select distinct
           fabric.Id as FabricPicklistId,fabric.Name as FabricPicklistName
            from
                Fabric fabric 
            where    
                1=1 
";

        #endregion

    }
}
