/*
 * Holds one row of a routing explosion: a production item and one of its input items, the input
 * and output processes, quantities, unit of measure, SKU, routing, branch and work center, plus
 * fields a nesting report uses to order and place rows. Each property is a direct getter and
 * setter over a private field, so the class does no arithmetic. Any relation between
 * ProductionQty, PerProductionQuantity, WastePercentage and AdjustQuantity is up to the code that
 * fills the row. Apart from locationtype, every field starts at its type default: 0 for numbers
 * and null for strings.
 */
using System;

namespace TalraVia.DTO.Item
{
    public class NestingRoutingIndentDTO
    {
        private int productionitemid;
        /// <summary>
        /// String fields here start null. With Required(AllowEmptyStrings = false), a validator
        /// reports each unset code or name as missing, while the numeric properties always pass.
        /// </summary>
        private string productionitemcode;
        private string productionitemname;
        private int inputitemid;
        private string inputitemcode;
        private string inputitemname;
        /// <summary>
        /// Level is a byte, so tree depth is limited to 0 through 255. An unchecked cast from a
        /// larger int wraps, so 256 would read back as 0.
        /// </summary>
        private byte level;
        private int inputprocessid;
        private string inputprocessname;
        /// <summary>
        /// ProductionQty, PerProductionQuantity, WastePercentage and AdjustQuantity are independent
        /// doubles. Setting one never updates another, so a caller changing a quantity must
        /// recompute any dependent figure itself.
        /// </summary>
        private double productionqty;
        private string productionstage;
        private double perproductionquantity;
        /// <summary>
        /// WastePercentage is stored exactly as given. Nothing here fixes whether 5 means five
        /// percent or a fraction, so the code writing it and the code reading it must use the same
        /// scale.
        /// </summary>
        private double wastepercentage;
        private double adjustquantity;
        /// <summary>
        /// MaterialType, LocationType, ProductType and ItemorTemplate are plain bytes, not enums.
        /// Any value from 0 to 255 is accepted, and this class does not define what each code
        /// stands for.
        /// </summary>
        private byte materialtype;
        private int productionuomid;
        private string productionuomname;
        private int skuid;
        private string skuname;
        private int routingid;
        private string routingname;
        private int outputprocessid;
        private string outputprocessname;
        private int partybranchid;
        private string partybranchname;
        private int workcenterid;
        private string workcentername;
        /// <summary>
        /// The explicit 0 is what a byte field starts at anyway, so removing the initializer would
        /// not change any value.
        /// </summary>
        private byte locationtype = 0;
        private byte producttype;
        private double standaredrate;
        /// <summary>
        /// rowposition, based, position and current back the nesting-report properties below. All
        /// four start at 0, so a row never given them reports 0 for each.
        /// </summary>
        private int rowposition;
        private int based;
        private int position;
        /// <summary>
        /// current is exposed through the property spelled Currecnt. Serialized output and data
        /// binding see the name Currecnt, so callers must use that spelling.
        /// </summary>
        private int current;
        private byte itemortemplate;

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int ProductionItemId { get { return productionitemid; } set { productionitemid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ProductionItemCode { get { return productionitemcode; } set { productionitemcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ProductionItemName { get { return productionitemname; } set { productionitemname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int InputItemId { get { return inputitemid; } set { inputitemid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string InputItemCode { get { return inputitemcode; } set { inputitemcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string InputItemName { get { return inputitemname; } set { inputitemname = value; } }

        /// <summary>
        /// Required on a byte never fails, because a byte is never null, so Level validates even at
        /// its default 0. The same holds for every int, double and byte property in this class.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public byte Level { get { return level; } set { level = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int InputProcessId { get { return inputprocessid; } set { inputprocessid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string InputProcessName { get { return inputprocessname; } set { inputprocessname = value; } }

        /// <summary>
        /// ProductionQty is a double, so fractional quantities like 12.75 are kept as is. Required
        /// accepts 0 and negative values alike.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double ProductionQty { get { return productionqty; } set { productionqty = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ProductionStage { get { return productionstage; } set { productionstage = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double PerProductionQuantity { get { return perproductionquantity; } set { perproductionquantity = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double WastePercentage { get { return wastepercentage; } set { wastepercentage = value; } }


        /// <summary>
        /// AdjustQuantity is not derived from the other quantities here; it holds only what was
        /// assigned.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double AdjustQuantity { get { return adjustquantity; } set { adjustquantity = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public byte MaterialType { get { return materialtype; } set { materialtype = value; } }

        /// <summary>
        /// ProductionUOMId and ProductionUOMName are set separately. Nothing keeps the name in step
        /// with the id.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int ProductionUOMId { get { return productionuomid; } set { productionuomid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ProductionUOMName { get { return productionuomname; } set { productionuomname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int SKUId { get { return skuid; } set { skuid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUName { get { return skuname; } set { skuname = value; } }

        /// <summary>
        /// RoutingId starts at 0, not -1, so an unset routing reads 0 here. In ListItemDTO an unset
        /// RoutingId reads -1.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int RoutingId { get { return routingid; } set { routingid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string RoutingName { get { return routingname; } set { routingname = value; } }

        /// <summary>
        /// OutputProcessId pairs with InputProcessId above. The two are separate ints, and nothing
        /// compares or links them.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int OutputProcessId { get { return outputprocessid; } set { outputprocessid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string OutputProcessName { get { return outputprocessname; } set { outputprocessname = value; } }


        /// <summary>
        /// ProductType is declared here, ahead of the branch properties, although its backing field
        /// follows locationtype. Property order and field order need not match for get and set to
        /// work.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public byte ProductType { get { return producttype; } set { producttype = value; } }

        /// <summary>
        /// PartyBranchId and WorkCenterId are ints that start at 0. Required cannot report them as
        /// missing when unset.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string PartyBranchName { get { return partybranchname; } set { partybranchname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int WorkCenterId { get { return workcenterid; } set { workcenterid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string WorkCenterName { get { return workcentername; } set { workcentername = value; } }

        /// <summary>
        /// LocationType reads 0 until set, because of the initializer above.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public byte LocationType { get { return locationtype; } set { locationtype = value; } }

        /// <summary>
        /// Added So This Report Can Be Also Used My Routing Explosion For Standard Costing Data 
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double StandaredRate { get { return standaredrate; } set { standaredrate = value; } }

        /// <summary>
        /// This Field Is Added for Nesting Report Where in The Recordset We Can Have Multiple Flat Entries From the Nested Type and This Is Created to Sequence Sorting Becomes Ascending in the UI Itself
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int RowPosition { get { return rowposition; } set { rowposition = value; } }

        /// <summary>
        /// This Field Is Added for Nesting Report Where in Instead of Type Displaying Either All or AO or PO It Is Dumped *as 1 or 2 or 3*
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int Based { get { return based; } set { based = value; } }

        /// <summary>
        /// This Field Is Added for Nesting Report Where Position Is the Actual Location in Tree Structure
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int Position { get { return position; } set { position = value; } }

        /// <summary>
        /// This Field Is Added for Nesting Report Where the User For Reducing Explosion When User Decides to Start Report From Any Particular Point in Report
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int Currecnt { get { return current; } set { current = value; } }

        /// <summary>
        /// ItemorTemplate is a byte flag that Required cannot reject, so a row never given it
        /// reports 0.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public byte ItemorTemplate { get { return itemortemplate; } set { itemortemplate = value; } }
    }
}
