/*
 * Holds negative integer ids as public static int fields, one per field name, with no methods and
 * no logic. The names mostly pair a save action with a delete action on one kind of record, such
 * as items, lots, tax tables and price lists. Callers read each value by field name. The values
 * fall in three negative ranges: -1399999..., -1799999..., and -1899999... for processing
 * production alone.
 */
namespace TalraVia.Constant
{
    /// <summary>
    /// Every member is static, so values are read as EventTypeConstant.SomeField without an
    /// instance. The fields are neither const nor readonly. Each is therefore read from this class
    /// at run time rather than copied into callers at compile time, and any code can assign a new
    /// value that later readers then see.
    /// </summary>
    public class EventTypeConstant
    {
        /// <summary>
        /// The delete id is listed before its save id here; order in the class carries no meaning,
        /// and pairs are linked by name only. This delete id is the save id plus one (-1399999899 +
        /// 1 = -1399999898). That holds for many pairs but not for all, so one id of a pair cannot
        /// be computed from its partner.
        /// </summary>
        public static int DeleteChargeEventTypeId = -1399999898;
        public static int SaveChargeEventTypeId = -1399999899;

        

        /// <summary>
        /// As initialized, no two fields in the class share a value. A new id must be checked
        /// against every value here, across all three ranges, to keep it distinct.
        /// </summary>
        public static int SaveChargeElementEventTypeId = -1799999202;
        public static int DeleteChargeElementEventTypeId = -1799999201;

        public static int SaveColorEventTypeId = -1799999198;
        public static int DeleteColorEventTypeId = -1799999197;

        public static int SaveCounterEventTypeId = -1799999194;
        public static int DeleteCounterEventTypeId = -1799999193;

        public static int SaveDefectEventTypeId = -1799999190;
        public static int DeleteDefectEventTypeId = -1799999189;

        public static int SaveInspectionAreaEventTypeId = -1799999186;
        public static int DeleteInsepectionAreaEventTypeId = -1799999185;

        public static int SaveItemEventTypeId = -1799999664;
        public static int DeleteItemEventTypeId = -1799999663;

        public static int SaveItemBrandEventTypeId = -1799999706;
        public static int DeleteItemBrandEventTypeId = -1799999705;

        public static int SaveItemCategoryEventTypeId = -1799999712;
        public static int DeleteItemCategoryEventTypeId = -1799999711;

        /// <summary>
        /// Some kinds have only a delete id and no save partner in this class: both ids here, and
        /// the item-stock-on-store, master schedule detail, item template BOM and forecast data
        /// ids.
        /// </summary>
        public static int DeleteItemFeatureEventTypeId = -1799999176;
        public static int DeleteItemFeatureOnItemEventTypeId = -1799999175;

        public static int SaveItemGroupEventTypeId = -1799999715;
        public static int DeleteItemGroupEventTypeId = -1799999714;

        public static int SaveItemModelEventTypeId = -1799999703;
        public static int DeleteItemModelEventTypeId = -1799999702;

        /// <summary>
        /// This save and delete pair sits one above DeleteItemStockOnStoreEventtypeId, so the three
        /// values -1799999165, -1799999164 and -1799999163 run consecutively.
        /// </summary>
        public static int SaveItemStockEvenTypeId = -1799999165;
        public static int DeleteItemStockEventTypeId = -1799999164;

        public static int DeleteItemStockOnStoreEventtypeId = -1799999163;

        public static int SaveItemSubCategoryEventTypeId = -1799999709;
        public static int DeleteItemSubCategoryEventTypeId = -1799999708;

        public static int SaveLotEventTypeId = -1799999157;
        public static int DeleteLotEventTypeId = -1799999156;

        public static int SaveMachineEventTypeId = -1799999151;
        public static int DeleteMachineEventTypeId = -1799999150;

        public static int SaveMachineTypeEventTypeId = -1799999145;
        public static int DeleteMachineTypeEventTypeId = -1799999144;

        public static int SavePriceListTypeEventTypeId=-1799999141;
        public static int DeletePriceListTypeEventTypeId=-1799999140;


        public static int SaveMaterialAccoutEventTypeId = -1799999688;
        public static int DeleteMaterialAccountEventTypeId = -1799999687;

        public static int SaveMaterialGroupEventTypeId = -1799999697;
        public static int DeleteMaterialGroupEventTypeId = -1799999696;

        public static int SavePackEventTypeId = -1799999131;
        public static int DeletePackEventTypeId = -1799999130;

        public static int SaveProcessEventTypeId = -1799999694;
        public static int DeleteProcessEventTypeId = -1799999693;

        public static int SavePackSetEventTypeId=-1799999124;
        public static int DeletePackSetEventTypeId=-1799999123;

        public static int SavePartyPriceCategoryEventTypeId=-1799999116;
        public static int DeletePartyPriceCategoryEventTypeId=-1799999115;

        public static int SaveProcessGroupEventTypeId=-1799999118;
        public static int DeleteProcessGroupEventTypeId=-1799999117;

        public static int SavePaymentTermEventTypeId=-1799999107;
        public static int DeletePaymentTermEventTypeId=-1799999106;

        public static int SavePriceCategoryEventTypeId=-1799999700;
        public static int DeletePriceCategoryEventTypeId=-1799999699;

        public static int SaveProcessOperationEventTypeId=-1799999101;
        public static int DeleteProcessOperationEventTypeId=-1799999100;

        /// <summary>
        /// The only pair in the -1899999... range; its two values differ by one, like most of its
        /// neighbours.
        /// </summary>
        public static int SaveProcessingProductionEventTypeId=-1899999990;
        public static int DeleteProcessingProductionEventTypeId=-1899999989;

        public static int SaveProcessTypeEventTypeId=-1799999095;
        public static int DeleteProcessTypeEventTypeId=-1799999094;

        public static int SaveProductionPlanEventTypeId=-1799999091;
        public static int DeleteProductionPlanEventTypeId=-1799999090;

        public static int SaveRoutingEventTypeId=-1799999084;
        public static int DeleteRoutingEventTypeId=-1799999083;

        public static int SaveShiftEventTypeId=-1799999080;
        public static int DeleteShiftEventTypeId=-1799999079;

        public static int SaveSizingProductionEventTypeId=-1799999076;
        public static int DeleteSizingProductionEventTypeId=-1799999075;

        /// <summary>
        /// This pair is two apart, -1799999057 and -1799999055, not one.
        /// </summary>
        public static int SaveMasterScheduleEventTypeId=-1799999057;
        public static int DeleteMasterScheduleEventTypeId=-1799999055;

        public static int DeleteMasterScheduleDetailEventTypeId=-1799999052;

        public static int SaveMRPEventTypeId=-1799999051;
        public static int DeleteMRPEventTypeId=-1799999050;

        public static int SaveSkuEventTypeId=-1799999048;
        public static int DeleteSkuEventTypeId=-1799999047;

        public static int SaveStoreEventTypeId=-1799999044;
        public static int DeleteStoreEventTypeId=-1799999043;

        public static int SaveTaxTableEventTypeId=-1799999040;
        public static int DeleteTaxTableEventTypeId=-1799999039;

        public static int SaveTaxTablePeriodEventTypeId=-1799999087;
        public static int DeletetTaxTablePeriodEventTypeId=-1799999086;

        /// <summary>
        /// Save and delete here are far apart: -1399999518 - (-1399999994) = 476.
        /// </summary>
        public static int SaveLotTypeEventTypeId=-1399999994;
        public static int DeleteLotTypeEventTypeId=-1399999518;

        /// <summary>
        /// Packing has a third id, for update, between save and delete, each one apart:
        /// -1399999974, -1399999973, -1399999972.
        /// </summary>
        public static int SavePackingEventTypeId=-1399999974;
        public static int UpdatePackingEventTypeId=-1399999973;
        public static int DeletePackingEventTypeId=-1399999972;

        /// <summary>
        /// For terms, terms set, nesting plan, allocation adjust, price list and rating, the delete
        /// id is the save id plus two, e.g. -1399999929 + 2 = -1399999927. The bill of resource,
        /// ECR and excise register pairs in between differ by one.
        /// </summary>
        public static int SaveTermsEventTypeId=-1399999929;
        public static int DeleteTermsEventTypeId=-1399999927;

        public static int SaveTermsSetEventTypeId=-1399999926;
        public static int DeleteTermsSetEventTypeId=-1399999924;

        public static int SaveNestingPlanEventTypeId=-1399999947;
        public static int DeleteNestingPlanEventTypeId=-1399999945;

        public static int SaveAllocationAdjustEventTypeId=-1399999917;
        public static int DeleteAllocationAdjustEventTypeId=-1399999915;

        public static int SavePriceListEventTypeId=-1399999902;
        public static int DeletePriceListEventTypeId=-1399999900;

        public static int SaveBillOfResourceEventTypeId=-1399999891;
        public static int DeleteBillOfResourceEventTypeId=-1399999890;

        public static int SaveECREventTypeId=-1399999879;
        public static int DeleteECREventTypeId=-1399999878;

        public static int SaveExciseRegisterEventTypeId=-1399999813;
        public static int DeleteExciseRegisterEventTypeId=-1399999812;

        /// <summary>
        /// Though placed among the -1399999... ids, this pair uses the -1799999... range and is two
        /// apart, -1799999060 and -1799999058.
        /// </summary>
        public static int SaveItemPartyEventTypeId=-1799999060;
        public static int DeleteItemPartyEventTypeId=-1799999058;

        public static int SaveRatingEventTypeId=-1399999803;
        public static int DeleteRatingEventTypeId=-1399999801;

        /// <summary>
        /// Several names from here on drop the EventType part, such as SaveTransactionTypeId and
        /// SaveBillOfMaterialId, but they are declared exactly like the fields above.
        /// </summary>
        public static int SaveTransactionTypeId = -1799999691;
        public static int DeleteTransactionTypeId = -1799999690;

        /// <summary>
        /// Two apart, -1799999064 and -1799999062, like the item party pair.
        /// </summary>
        public static int SavePartyTaxTypeId=-1799999064;
        public static int DeletePartyTaxTypeId=-1799999062;

        public static int DeleteItemTemplateBOMId=-1799999549;

        public static int SaveBillOfMaterialId=-1799999541;
        public static int DeleteBillOfMaterialId=-1799999540;

        public static int SaveTExciseId=-1399999789;
        public static int DeleteTExciseId=-1399999788;

        public static int SaveDiecutId=-1399999769;
        public static int DeleteDiecutId = -1399999768;

        public static int DeleteForeCastDataId=-1399999750;

        /// <summary>
        /// The target and target data ids fill four consecutive values, -1399999653 through
        /// -1399999650, so no unused value lies between the two pairs.
        /// </summary>
        public static int SaveTargetEventTypeId=-1399999653;
        public static int DeleteTargetEventTypeId=-1399999652;

        public static int SaveTargetDataEventTypeId = -1399999651;
        public static int DeleteTargetDataEventTypeId = -1399999650;

        public static int SaveCycleClassEventTypeId = -1399999460;
        public static int DeleteCycleClassEventTypeId = -1399999459;

        public static int SaveMeasureTypeEventTypeId=-1399999369;
        public static int DeleteMeasureTypeEventTypeId=-1399999368;
    }
}
