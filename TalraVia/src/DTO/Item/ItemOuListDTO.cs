/*
 * Describes one item's settings for one OU as a flat row. It also inherits ReportPaginationDTO, so
 * it can be used wherever that base type is expected. It carries ids, codes and names for the
 * item, OU, planner, procurement in-charge, raw material item and SKU, and nesting plan, plus
 * planning quantities, levels and several lead time parts. Flags and method choices are plain ints
 * rather than bool or enum, so any int assigned is stored, and no property computes anything.
 */
using Evrenia.DevadminDAL.DTO.Base;
using TalraVia.Poco;

namespace TalraVia.DTO.Item
{
    public class ItemOuListDTO : ReportPaginationDTO
    {
        private int itemouid;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int ouid;
        private string oucode;
        private string ouname;
        /// <summary>
        /// IsSaleableItem, IsPurchaseable and the other flag-like members are ints, and nothing
        /// here limits them to two values.
        /// </summary>
        private int issaleableitem;
        private int ispurchaseable;
        private int bomtype;
        private int tollerancetype;
        private int masterplanmethod;
        private int mrpplanmethod;
        /// <summary>
        /// LeadTime is a whole int, while the lead time parts below are decimal; this class does
        /// not add those parts into LeadTime.
        /// </summary>
        private int leadtime;
        private int reviewperiod;
        private decimal tollerancevalue;
        private decimal minimumorderquantity;
        /// <summary>
        /// MinLevel and MaxLevel are not checked against each other, so a minimum above the maximum
        /// is accepted.
        /// </summary>
        private decimal minlevel;
        private decimal maxlevel;
        private decimal lotsize;
        private int routingid;
        private int plannerid;
        private string plannercode;
        private string plannername;
        private int procurementinchargeid;
        private string procurementinchargecode;
        private string procurementinchargename;
        private int ismakeorbuy;
        /// <summary>
        /// The pre-processing, processing and post-processing lead times are independent values.
        /// This class does not sum them or keep them in line with FixedLeadTime, VariableLeadTime
        /// or ManufactureingLeadTime.
        /// </summary>
        private decimal preprocessingleadtime;
        private decimal processingleadtime;
        private decimal postprocessingleadtime;
        private decimal leadtimelostsize;
        private decimal fixedleadtime;
        private decimal variableleadtime;
        private decimal variablequantity;
        private decimal manufactureingleadtime;
        private decimal leadtimeoffset;
        private int safetystockmethod;
        private decimal saftydays;
        private int lotmethod;
        private int inventorymethod;
        /// <summary>
        /// The raw material id, code and name are separate fields, so setting the id does not fill
        /// in or clear the code and name.
        /// </summary>
        private int rawmaterialitemid;
        private string rawmaterialitemcode;
        private string rawmaterialitemname;
        private int rawmaterialskuid;
        private string rawmaterialskucode;
        private string rawmaterialskuname;
        private decimal rawmaterialquantity;
        private int itemortemplate;
        private int nestingplanid;
        private string nestingplancode;
        private int isstockposting;

        public int ItemOuId { get => itemouid; set => itemouid = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int OUId { get => ouid; set => ouid = value; }
        public string OUCode { get => oucode; set => oucode = value; }
        public string OUName { get => ouname; set => ouname = value; }
        public int IsSaleableItem { get => issaleableitem; set => issaleableitem = value; }
        public int IsPurchaseable { get => ispurchaseable; set => ispurchaseable = value; }
        public int BomType { get => bomtype; set => bomtype = value; }
        public int TolleranceType { get => tollerancetype; set => tollerancetype = value; }
        public int MasterPlanMethod { get => masterplanmethod; set => masterplanmethod = value; }
        public int MRPPlanMethod { get => mrpplanmethod; set => mrpplanmethod = value; }
        public int LeadTime { get => leadtime; set => leadtime = value; }
        public int ReviewPeriod { get => reviewperiod; set => reviewperiod = value; }
        public decimal TolleranceValue { get => tollerancevalue; set => tollerancevalue = value; }
        public decimal MinimumOrderQuantity { get => minimumorderquantity; set => minimumorderquantity = value; }
        public decimal MinLevel { get => minlevel; set => minlevel = value; }
        public decimal MaxLevel { get => maxlevel; set => maxlevel = value; }
        public decimal LotSize { get => lotsize; set => lotsize = value; }
        public int RoutingId { get => routingid; set => routingid = value; }
        public int PlannerId { get => plannerid; set => plannerid = value; }
        public string PlannerCode { get => plannercode; set => plannercode = value; }
        public string PlannerName { get => plannername; set => plannername = value; }
        public int ProcurementInchargeId { get => procurementinchargeid; set => procurementinchargeid = value; }
        public string ProcurementInchargeCode { get => procurementinchargecode; set => procurementinchargecode = value; }
        public string ProcurementInchargeName { get => procurementinchargename; set => procurementinchargename = value; }
        public int IsMakeOrBuy { get => ismakeorbuy; set => ismakeorbuy = value; }
        /// <summary>
        /// Code that maps values by property name must use the spelling PreprocessInGleadTime
        /// exactly as written.
        /// </summary>
        public decimal PreprocessInGleadTime { get => preprocessingleadtime; set => preprocessingleadtime = value; }
        public decimal ProcessingLeadTime { get => processingleadtime; set => processingleadtime = value; }
        public decimal PostProcessingLeadTime { get => postprocessingleadtime; set => postprocessingleadtime = value; }
        public decimal LeadTimeLostSize { get => leadtimelostsize; set => leadtimelostsize = value; }
        public decimal FixedLeadTime { get => fixedleadtime; set => fixedleadtime = value; }
        public decimal VariableLeadTime { get => variableleadtime; set => variableleadtime = value; }
        public decimal VariableQuantity { get => variablequantity; set => variablequantity = value; }
        public decimal ManufactureingLeadTime { get => manufactureingleadtime; set => manufactureingleadtime = value; }
        public decimal LeadTimeOffSet { get => leadtimeoffset; set => leadtimeoffset = value; }
        public int SafetyStockMethod { get => safetystockmethod; set => safetystockmethod = value; }
        public decimal SaftyDays { get => saftydays; set => saftydays = value; }
        public int LotMethod { get => lotmethod; set => lotmethod = value; }
        public int InventoryMethod { get => inventorymethod; set => inventorymethod = value; }
        public int RawMaterialItemId { get => rawmaterialitemid; set => rawmaterialitemid = value; }
        public string RawMaterialItemCode { get => rawmaterialitemcode; set => rawmaterialitemcode = value; }
        public string RawMaterialItemName { get => rawmaterialitemname; set => rawmaterialitemname = value; }
        public int RawMaterialSKUId { get => rawmaterialskuid; set => rawmaterialskuid = value; }
        public string RawMaterialSKUCode { get => rawmaterialskucode; set => rawmaterialskucode = value; }
        public string RawMaterialSKUName { get => rawmaterialskuname; set => rawmaterialskuname = value; }
        public decimal RawMaterialQuantity { get => rawmaterialquantity; set => rawmaterialquantity = value; }
        /// <summary>
        /// NestingPlanId and NestingPlanCode are assigned separately; changing one neither looks up
        /// nor resets the other.
        /// </summary>
        public int NestingPlanId { get => nestingplanid; set => nestingplanid = value; }
        public int ItemOrTemplate { get => itemortemplate; set => itemortemplate = value; }
        public string NestingPlanCode { get => nestingplancode; set => nestingplancode = value; }

        /// <summary>
        /// IsStockPosting is an int like the other flags, and it reads 0 when unset.
        /// </summary>
        public int IsStockPosting { get => isstockposting; set => isstockposting = value; }
    }
}
