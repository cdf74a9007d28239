/*
 * Keeps one table of negative integer ids, each named MMS_<entity>_<operation>, where the
 * operation is SAVE, DELETE or GET. Nothing here computes, checks or looks up these values; the
 * class only supplies them to other code by name. Most entities have one id for each of the three
 * operations, but some have only one or two. The ids within a group follow no single offset, so
 * each id must be read from its own field rather than derived from a neighbour.
 */
namespace TalraVia.Constant
{
    /// <summary>
    /// Every member other than the constructor is a public static int that is neither const nor
    /// readonly. Their values are set by static initializers when the type is first used, any code
    /// can assign a new value at run time, and none of them can serve as a switch case label or
    /// attribute argument, since C# requires those to be constants.
    /// </summary>
    public class WebServiceConstant
    {
        /// <summary>
        /// Sets nothing; the fields are static, so callers read them through the class name and an
        /// instance adds nothing.
        /// </summary>
        public WebServiceConstant()
        {
        }
        
        /// <summary>
        /// Here the three ids run in order, with DELETE being SAVE + 1 and GET being SAVE + 2:
        /// -1899996856, -1899996855, -1899996854. Many groups below follow this step, but not all
        /// of them, as the examples below show.
        /// </summary>
        public static int MMS_BOM_SAVE = -1899996856;
        public static int MMS_BOM_DELETE = -1899996855;
        public static int MMS_BOM_GET = -1899996854;

        public static int MMS_CHARGE_SAVE = -1899999677;
        public static int MMS_CHARGE_DELETE = -1899999676;
        public static int MMS_CHARGE_GET = -1899999675;

        public static int MMS_CHARGEELEMENT_SAVE = -1899999681;
        public static int MMS_CHARGEELEMENT_DELETE = -1899999680;
        public static int MMS_CHARGEELEMENT_GET = -1899999679;

        public static int MMS_COLOR_SAVE = -1899996852;
        public static int MMS_COLOR_DELETE = -1899996851;
        public static int MMS_COLOR_GET = -1899996850;

        public static int MMS_COUNT_SAVE = -1899996848;
        public static int MMS_COUNT_DELETE = -1899996847;
        public static int MMS_COUNT_GET = -1899996846;

        public static int MMS_FABRIC_SAVE = -1899996840;
        public static int MMS_FABRIC_DELETE = -1899996839;
        public static int MMS_FABRIC_GET = -1899996838;

        public static int MMS_INSPECTIONAREA_SAVE = -1899998881;
        public static int MMS_INSPECTIONAREA_DELETE = -1899998880;
        public static int MMS_INSPECTIONAREA_GET = -1899998879;

        public static int MMS_ITEM_SAVE = -1899998877;
        public static int MMS_ITEM_DELETE = -1899998876;
        public static int MMS_ITEM_GET = -1899998875;

        /// <summary>
        /// Unlike the BOM group, these ids fall as the operations go on: DELETE is SAVE - 1 and GET
        /// is SAVE - 4 (-1899999912, -1899999913, -1899999916). Adding 1 or 2 to a SAVE id
        /// therefore does not give the matching DELETE or GET.
        /// </summary>
        public static int MMS_ITEMBRAND_SAVE = -1899999912;
        public static int MMS_ITEMBRAND_DELETE = -1899999913;
        public static int MMS_ITEMBRAND_GET = -1899999916;

        public static int MMS_ITEMCATEGORY_SAVE = -1899999926;
        /// <summary>
        /// The DELETE name in this group is spelled differently from its SAVE and GET names, so
        /// code must use that spelling as it stands, and a search for the other spelling will not
        /// find it.
        /// </summary>
        public static int MMS_ITEMCATEOGRY_DELETE = -1899999927;
        public static int MMS_ITEMCATEGORY_GET = -1899999930;

        /// <summary>
        /// These ids step by 2 rather than 1: -1899999609, -1899999607, -1899999605.
        /// </summary>
        public static int MMS_ITEMFEATURE_SAVE = -1899999609;
        public static int MMS_ITEMFEATURE_DELETE = -1899999607;
        public static int MMS_ITEMFEATURE_GET = -1899999605;

        public static int MMS_ITEMGROUP_SAVE = -1899999933;
        public static int MMS_ITEMGROUP_DELETE = -1899999934;
        public static int MMS_ITEMGROUP_GET = -1899999937;

        public static int MMS_ITEMMODEL_SAVE = -1899999905;
        public static int MMS_ITEMMODEL_DELETE = -1899999906;
        public static int MMS_ITEMMODEL_GET = -1899999909;

        public static int MMS_ITEMPARTY_SAVE = -1899999588;
        public static int MMS_ITEMPARTY_DELETE = -1899999587;
        public static int MMS_ITEMPARTY_GET = -1899999586;

        /// <summary>
        /// SAVE is 5 away from DELETE here (-1899999620 against -1899999615), while DELETE and GET
        /// are adjacent (-1899999615, -1899999614).
        /// </summary>
        public static int MMS_ITEMSTOCK_SAVE = -1899999620;
        public static int MMS_ITEMSTOCK_DELETE = -1899999615;
        public static int MMS_ITEMSTOCK_GET = -1899999614;

        public static int MMS_ITEMSUBCATEGORY_SAVE = -1899999919;
        public static int MMS_ITEMSUBCATEGORY_DELETE = -1899999920;
        public static int MMS_ITEMSUBCATEGORY_GET = -1899999923;

        public static int MMS_ITEMTEMPLATEPART_SAVE = -1899999844;
        public static int MMS_ITEMTEMPLATEPART_DELETE = -1899999845;
        public static int MMS_ITEMTEMPLATEPART_GET = -1899999848;

        public static int MMS_MACHINE_SAVE = -1899998854;
        public static int MMS_MACHINE_DELETE = -1899998853;
        public static int MMS_MACHINE_GET = -1899998852;

        public static int MMS_MACHINETYPE_SAVE = -1899998850;
        public static int MMS_MACHINETYPE_DELETE = -1899998849;
        public static int MMS_MACHINETYPE_GET = -1899998848;

        public static int MMS_MASTERSCHEDULE_SAVE = -1899999599;
        public static int MMS_MASTERSCHEDULE_DELETE = -1899999598;
        public static int MMS_MASTERSCHEDULE_GET = -1899999597;

        public static int MMS_MASTERSCHEDULEDETAIL_SAVE = -1899999540;
        public static int MMS_MASTERSCHEDULEDETAIL_DELETE = -1899999539;
        /// <summary>
        /// The GET id here, -1399999392, lies far from its SAVE and DELETE ids (-1899999540,
        /// -1899999539), so the ids of one group need not even be close together.
        /// </summary>
        public static int MMS_MASTERSCHEDULEDETAIL_GET = -1399999392;

        public static int MMS_MATERIALACCOUNT_SAVE = -1899999827;
        public static int MMS_MATERIALACCOUNT_DELETE = -1899999828;
        public static int MMS_MATERIALACCOUNT_GET = -1899999831;

        public static int MMS_MATERIALGROUP_SAVE = -1899999865;
        public static int MMS_MATERIALGROUP_DELETE = -1899999866;
        public static int MMS_MATERIALGROUP_GET = -1899999869;

        public static int MMS_PACK_SAVE = -1899998838;
        public static int MMS_PACK_DELETE = -1899998837;
        public static int MMS_PACK_GET = -1899998836;

        public static int MMS_PACKSET_SAVE = -1899998834;
        public static int MMS_PACKSET_DELETE = -1899998833;
        public static int MMS_PACKSET_GET = -1899998832;

        public static int MMS_PARTYPRICECATEGORY_SAVE = -1899996834;
        public static int MMS_PARTYPRICECATEGORY_DELETE = -1899996833;
        public static int MMS_PARTYPRICECATEGORY_GET = -1899996832;

        public static int MMS_PAYMENTTERM_SAVE = -1899996830;
        public static int MMS_PAYMENTTERM_DELETE = -1899996829;
        public static int MMS_PAYMENTTERM_GET = -1899996828;

        public static int MMS_PRICECATEGORY_SAVE = -1899999898;
        public static int MMS_PRICECATEGORY_DELETE = -1899999899;
        public static int MMS_PRICECATEGORY_GET = -1899999902;

        /// <summary>
        /// These three hold exactly the same values as the MMS_PRICECATEGORY fields above
        /// (-1899999898, -1899999899, -1899999902). An id compared against either group matches
        /// both, and the value alone cannot tell the two names apart.
        /// </summary>
        public static int MMS_PRICELISTTYPE_SAVE = -1899999898;
        public static int MMS_PRICELISTTYPE_DELETE = -1899999899;
        public static int MMS_PRICELISTTYPE_GET = -1899999902;

        public static int MMS_PROCESS_SAVE = -1899999858;
        public static int MMS_PROCESS_DELETE = -1899999859;
        public static int MMS_PROCESS_GET = -1899999862;

        public static int MMS_PROCESSGROUP_SAVE = -1899996820;
        public static int MMS_PROCESSGROUP_DELETE = -1899996819;
        public static int MMS_PROCESSGROUP_GET = -1899996818;

        /// <summary>
        /// The SAVE name in this group is spelled differently from its DELETE and GET names and
        /// must be referenced in that spelling.
        /// </summary>
        public static int MMS_PROCESINGPRODUCTION_SAVE = -1899996813;
        public static int MMS_PROCESSINGPRODUCTION_DELETE = -1899996812;
        public static int MMS_PROCESSINGPRODUCTION_GET = -1899996811;

        public static int MMS_PROCESSOPERATION_SAVE = -1899996809;
        public static int MMS_PROCESSOPERATION_DELETE = -1899996808;
        public static int MMS_PROCESSOPERATION_GET = -1899996807;

        public static int MMS_PROCESSTYPE_SAVE = -1899996805;
        public static int MMS_PROCESSTYPE_DELETE = -1899996804;
        public static int MMS_PROCESSTYPE_GET = -1899996803;

        public static int MMS_PRODUCTIONPLAN_SAVE = -1899996801;
        public static int MMS_PRODUCTIONPLAN_DELETE = -1899996800;
        public static int MMS_PRODUCTIONPLAN_GET = -1899996799;

        public static int MMS_ROUTING_SAVE = -1899996796;
        public static int MMS_ROUTING_DELETE = -1899996795;
        public static int MMS_ROUTING_GET = -1899996794;

        public static int MMS_SHIFT_SAVE = -1899996792;
        public static int MMS_SHIFT_DELETE = -1899996791;
        public static int MMS_SHIFT_GET = -1899996790;

        public static int MMS_SIZINGPRODUCTION_SAVE = -1899996788;
        /// <summary>
        /// Numerically, GET lies between SAVE and DELETE here: SAVE -1899996788, GET -1899996787,
        /// DELETE -1899996785.
        /// </summary>
        public static int MMS_SIZINGPRODUCTION_DELETE = -1899996785;
        public static int MMS_SIZINGPRODUCTION_GET = -1899996787;

        public static int MMS_TAXTABLE_SAVE = -1899999879;
        public static int MMS_TAXTABLE_DELETE = -1899999880;
        public static int MMS_TAXTABLE_GET = -1899999883;

        public static int MMS_TAXTABLEPERIOD_SAVE = -1899999872;
        public static int MMS_TAXTABLEPERIOD_DELETE = -1899999873;
        public static int MMS_TAXTABLEPERIOD_GET = -1899999876;

        public static int MMS_TRANASACTIONTYPE_SAVE = -1899999891;
        public static int MMS_TRANASACTIONTYPE_DELETE = -1899999892;
        public static int MMS_TRANASACTIONTYPE_GET = -1899999895;

        public static int MMS_WARPINGPRODUCTION_SAVE = -1899996776;
        /// <summary>
        /// GET (-1899996775) again lies between SAVE (-1899996776) and DELETE (-1899996773). The
        /// weaving, packing, efficiency, size set, beam gaiting, forecast, forecast set, rating and
        /// measure type groups also have GET numerically between SAVE and DELETE.
        /// </summary>
        public static int MMS_WARPINGPRODUCTION_DELETE = -1899996773;
        public static int MMS_WARPINGPRODUCTION_GET = -1899996775;

        public static int MMS_WEAVINGPRODUCTION_SAVE = -1899996770;
        public static int MMS_WEAVINGPRODUCTION_DELETE = -1899996768;
        public static int MMS_WEAVINGPRODUCTION_GET = -1899996769;

        public static int MMS_WORKCENTER_SAVE = -1899996765;
        public static int MMS_WORKCENTER_DELETE = -1899996764;
        public static int MMS_WORKCENTER_GET = -1899996763;

        public static int MMS_SKU_SAVE = -1899999526;
        public static int MMS_SKU_DELETE = -1899999525;
        public static int MMS_SKU_GET = -1899999524;

        public static int MMS_STORE_SAVE = -1899996781;
        public static int MMS_STORE_DELETE = -1899996780;
        public static int MMS_STORE_GET = -1899996779;

        public static int MMS_WORKPLAN_SAVE = -1899996761;
        public static int MMS_WORKPLAN_DELETE = -1899996760;
        public static int MMS_WORKPLAN_GET = -1899996759;

        public static int MMS_MMHEAD_SAVE = -1899998843;
        public static int MMS_MMHEAD_DELETE =-1899998842;
        public static int MMS_MMHEAD_GET = -1899998841;

        public static int MMS_INDENT_SAVE = -1899998894;
        public static int MMS_INDENT_DELETE = -1899998893;
        public static int MMS_INDENT_GET = -1899998892;

        public static int MMS_PACKING_SAVE = -1399999920;
        public static int MMS_PACKING_DELETE = -1399999918;
        public static int MMS_PACKING_GET = -1399999919;

        public static int MMS_PRODUCTION_SAVE = -1399999366;
        public static int MMS_PRODUCTION_DELETE = -1399999365;
        public static int MMS_PRODUCTION_GET = -1399999364;

        /// <summary>
        /// These ids equal the MMS_ADJUSTALLOCATION ids further down (-1899998858, -1899998857,
        /// -1899998856), so a value that matches one group matches the other as well.
        /// </summary>
        public static int MMS_LOT_SAVE = -1899998858;
        public static int MMS_LOT_DELETE = -1899998857;
        public static int MMS_LOT_GET = -1899998856;

        public static int MMS_EFFICIENCY_SAVE = -1399995213;
        public static int MMS_EFFICIENCY_DELETE = -1399995211;
        public static int MMS_EFFICIENCY_GET = -1399995212;

        public static int MMS_LABEL_SAVE = -1399995228;
        public static int MMS_LABEL_DELETE = -1399995226;
        /// <summary>
        /// This GET id, -1399995003, is 225 above its SAVE id -1399995228 rather than next to it.
        /// </summary>
        public static int MMS_LABEL_GET = -1399995003;

        public static int MMS_TEXCISE_SAVE = -1399995181;
        public static int MMS_TEXCISE_DELETE = -1399995180;
        public static int MMS_TEXCISE_GET = -1399995179;

        public static int MMS_EXCISEREGISTER_SAVE = -1399995296;
        public static int MMS_EXCISEREGISTER_DELETE = -1399995295;
        public static int MMS_EXCISEREGISTER_GET = -1399995294;

        public static int MMS_SIZESET_SAVE = -1399995221;
        public static int MMS_SIZESET_DELETE = -1399995215;
        public static int MMS_SIZESET_GET = -1399995216;

        /// <summary>
        /// These hold the same three values as the MMS_LOT fields.
        /// </summary>
        public static int MMS_ADJUSTALLOCATION_SAVE = -1899998858;
        public static int MMS_ADJUSTALLOCATION_DELETE = -1899998857;
        public static int MMS_ADJUSTALLOCATION_GET = -1899998856;

        /// <summary>
        /// Allocation has only a GET id in this class; there is no MMS_ALLOCATION_SAVE or
        /// MMS_ALLOCATION_DELETE field.
        /// </summary>
        public static int MMS_ALLOCATION_GET = -1899996870;

        public static int MMS_BEAMGAITING_SAVE = -1899996863;
        public static int MMS_BEAMGAITING_DELETE = -1899996860;
        public static int MMS_BEAMGAITING_GET = -1899996862;

        public static int MMS_BILLOFRESOURCE_SAVE = -1399999467;
        public static int MMS_BILLOFRESOURCE_DELETE = -1399999466;
        public static int MMS_BILLOFRESOURCE_GET = -1399999465;

        public static int MMS_COUNTER_SAVE = -1899999562;
        public static int MMS_COUNTER_DELETE = -1899999561;
        public static int MMS_COUNTER_GET = -1899999560;

        public static int MMS_DEFECT_SAVE = -1899996844;
        public static int MMS_DEFECT_DELETE = -1899996843;
        public static int MMS_DEFECT_GET = -1899996842;

        public static int MMS_DELIVERY_SAVE = -1399999452;
        public static int MMS_DELIVERY_DELETE = -1399999451;
        public static int MMS_DELIVERY_GET = -1399999450;

        public static int MMS_DUTYTABLE_SAVE = -1399999952;
        public static int MMS_DUTYTABLE_DELETE = -1399999951;
        public static int MMS_DUTYTABLE_GET = -1399999950;

        public static int MMS_DUTYTARIFF_SAVE = -1399999962;
        public static int MMS_DUTYTARIFF_DELETE = -1399999961;
        public static int MMS_DUTYTARIFF_GET = -1399999960;

        public static int MMS_FORECAST_SAVE = -1399995413;
        public static int MMS_FORECAST_DELETE = -1399995411;
        public static int MMS_FORECAST_GET = -1399995412;

        public static int MMS_FORECASTSET_SAVE = -1399995416;
        public static int MMS_FORECASTSET_DELETE = -1399995414;
        public static int MMS_FORECASTSET_GET = -1399995415;

        public static int MMS_ITEMDETAIL_SAVE = -1399999417;
        public static int MMS_ITEMDETAIL_DELETE = -1399999416;
        public static int MMS_ITEMDETAIL_GET = -1399999415;

        public static int MMS_ITEMTEMPLATEBOM_SAVE = -1899999833;
        public static int MMS_ITEMTEMPLATEBOM_DELETE = -1899999834;
        public static int MMS_ITEMTEMPLATEBOM_GET = -1899999837;

        public static int MMS_ITEMTEMPLATEPARTVSPARAMETER_SAVE = -1899999839;
        /// <summary>
        /// SAVE here (-1899999839) is 975 below DELETE and GET (-1899998864, -1899998863).
        /// </summary>
        public static int MMS_ITEMTEMPLATEPARTVSPARAMETER_DELETE = -1899998864;
        public static int MMS_ITEMTEMPLATEPARTVSPARAMETER_GET = -1899998863;

        public static int MMS_LOTTYPE_SAVE = -1399999398;
        public static int MMS_LOTTYPE_DELETE = -1399999397;
        public static int MMS_LOTTYPE_GET = -1399999396;

        public static int MMS_MRP_SAVE = -1899999538;
        public static int MMS_MRP_DELETE = -1899999537;
        public static int MMS_MRP_GET = -1899999536;

        public static int MMS_PARTYTAXTYPE_SAVE = -1899999596;
        public static int MMS_PARTYTAXTYPE_DELETE = -1899999595;
        public static int MMS_PARTYTAXTYPE_GET = -1899999594;


        public static int MMS_PRICELIST_SAVE = -1399999795;
        public static int MMS_PRICELIST_DELETE = -1399999794;
        public static int MMS_PRICELIST_GET = -1399999793;

        public static int MMS_RATING_SAVE = -1399995210;
        public static int MMS_RATING_DELETE = -1399995208;
        public static int MMS_RATING_GET = -1399995209;

        public static int MMS_TERMS_SAVE = -1399999346;
        public static int MMS_TERMS_DELETE = -1399999345;
        public static int MMS_TERMS_GET = -1399999344;

        public static int MMS_TERMSSET_SAVE = -1399999342;
        public static int MMS_TERMSSET_DELETE = -1399999341;
        public static int MMS_TERMSSET_GET = -1399999340;

        public static int MMS_TARGET_SAVE = -1399993079;
        public static int MMS_TARGET_DELETE = -1399993078;
        public static int MMS_TARGET_GET = -1399993077;

        /// <summary>
        /// Target data has SAVE and DELETE ids but no GET. Target share below has DELETE and GET
        /// but no SAVE, and its GET (-1399991791) is 1282 above its DELETE (-1399993073).
        /// </summary>
        public static int MMS_TARGETDATA_SAVE = -1399993075;
        public static int MMS_TARGETDATA_DELETE = -1399993074;

        public static int MMS_TARGETSHARE_DELETE = -1399993073;
        public static int MMS_TARGETSHARE_GET = -1399991791;

        public static int MMS_SCHEME_SAVE = -1399993066;
        public static int MMS_SCHEME_DELETE = -1399993065;
        public static int MMS_SCHEME_GET = -1399993064;

        /// <summary>
        /// Barcode has only DELETE and GET ids here.
        /// </summary>
        public static int MMS_BARCODE_DELETE = -1399993043;
        public static int MMS_BARCODE_GET = -1399993042;

        /// <summary>
        /// This group and the counter operation, cash discount and MRP party type groups below have
        /// only SAVE and DELETE ids, with each DELETE being its SAVE + 1.
        /// </summary>
        public static int MMS_COLLECTION_SAVE = -1399992986;
        public static int MMS_COLLECTION_DELETE = -1399992985;

        public static int MMS_COUNTEROPERATION_SAVE = -1399992981;
        public static int MMS_COUNTEROPERATION_DELETE = -1399992980;

        public static int MMS_CASHDISCOUNT_SAVE = -1399992972;
        public static int MMS_CASHDISCOUNT_DELETE = -1399992971;

        public static int MMS_MRPPARTYTYPE_SAVE = -1399992915;
        public static int MMS_MRPPARTYTYPE_DELETE = -1399992914;

        public static int MMS_CYCLECLASS_SAVE = -1399992756;
        public static int MMS_CYCLECLASS_DELETE = -1399992755;
        public static int MMS_CYCLECLASS_GET = -1399992754;

        public static int MMS_MEASURETYPE_SAVE = -1399992022;
        public static int MMS_MEASURETYPE_DELETE = -1399992019;
        public static int MMS_MEASURETYPE_GET = -1399992020;

    }
}
