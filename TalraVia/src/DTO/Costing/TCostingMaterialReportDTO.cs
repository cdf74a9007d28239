/*
 * Holds one material line of a costing result. It carries two filter ids, count, color, SKU, stage
 * and unit identifiers, an Ends figure, three parallel blocks of eleven cost and revenue figures
 * (Current, Previous and All), quantity and rate fields, and a list of
 * TCostingMaterialDetailReportDTO rows. Each property reads or writes one private field and does
 * no arithmetic, so totals, projected values and quantities are only as consistent as the code
 * that sets them. New instances hold 0 in every number, null in every string and a null detail
 * list.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Costing
{
    /// <summary>
    /// The class has only the implicit parameterless constructor and no validation. An object can
    /// therefore be built with any mix of assigned and unassigned fields and still be passed on.
    /// </summary>
    public class TCostingMaterialReportDTO
    {
        /// <summary>
        /// FilterItemId and FilterSkuId are ints that read 0 when unset, so a reader cannot tell an
        /// unset filter from an id of 0.
        /// </summary>
        int filteritemid;
        int filterskuid;
        /// <summary>
        /// Count and color each come as an id, a code and a name. Setting CountId alone leaves
        /// CountCode and CountName null, and the same holds for ColorId.
        /// </summary>
        int countid;
        string countcode;
        string countname;
        int colorid;
        string colorcode;
        string colorname;
        int skuid;
        string skucode;
        string skuname;
        /// <summary>
        /// StageCode is a string with no matching id or name field in this class, unlike count,
        /// color, SKU and unit.
        /// </summary>
        string stagecode;
        /// <summary>
        /// UOMId and UOMCode are separate, and there is no unit name here. Changing UOMId does not
        /// refresh UOMCode.
        /// </summary>
        int uomid;
        string uomcode;
        /// <summary>
        /// Ends is a decimal like the cost fields and is stored as given. Nothing here multiplies
        /// it into a quantity or a cost.
        /// </summary>
        decimal ends;
        /// <summary>
        /// Each block holds eleven figures in the same order: material cost, material projected
        /// cost, material total cost, material projected total cost, process cost, projected
        /// process cost, charge cost, expense cost, total revenue, total cost and projected total
        /// cost. The blocks are independent fields, so filling Current does not fill Previous or
        /// All.
        /// </summary>
        decimal currentmaterialcost;
        decimal currentmaterialprojectedcost;
        /// <summary>
        /// Material total cost is not derived from material cost and a quantity. With
        /// CurrentMaterailCost 8 and FinalQuantity 25, CurrentMaterialTotalCost stays 0 unless it
        /// is set; it does not read 200.
        /// </summary>
        decimal currentmaterialtotalcost;
        decimal currentmaterialprojectedtotalcost;
        decimal currentprocesscost;
        decimal currentprojectedprocesscost;
        decimal currentchargecost;
        /// <summary>
        /// Charge cost and expense cost are two separate fields in each block, and neither includes
        /// the other here, so code that needs both must read both.
        /// </summary>
        decimal currentexpensecost;        
        /// <summary>
        /// Revenue sits beside the costs, but the class computes no margin. CurrentTotalRevenue
        /// minus CurrentTotalCost, if needed, must be worked out by the reader.
        /// </summary>
        decimal currenttotalrevenue;
        /// <summary>
        /// CurrentTotalCost is not summed from its parts. With material total 200, process 50,
        /// charges 10 and expense 5, it still reads its own stored value, not 265.
        /// </summary>
        decimal currenttotalcost;
        /// <summary>
        /// Each block pairs an actual and a projected figure for material cost, material total,
        /// process cost and total cost. Charge cost, expense cost and revenue have no projected
        /// counterpart.
        /// </summary>
        decimal currentprojectedtotalcost;
        
        /// <summary>
        /// The Previous block repeats the eleven Current fields one for one. A reader that compares
        /// the blocks takes matching pairs, for example CurrentTotalCost 265 against
        /// PreviousTotalCost 240, for a difference of 25.
        /// </summary>
        decimal previousmaterialcost;
        decimal previousmaterialprojectedcost;
        decimal previousmaterialtotalcost;
        decimal previousmaterialprojectedtotalcost;
        decimal previousprocesscost;
        decimal previousprojectedprocesscost;
        decimal previouschargecost;
        decimal previousexpensecost;        
        decimal previoustotalrevenue;
        decimal previoustotalcost;
        decimal previousprojectedtotalcost;

        /// <summary>
        /// The All block has the same eleven fields, and nothing adds Current and Previous into it.
        /// AllTotalCost reads 0 on an object where only Current and Previous were set.
        /// </summary>
        decimal allmaterialcost;
        decimal allmaterialprojectedcost;
        decimal allmaterialtotalcost;
        decimal allmaterialprojectedtotalcost;
        decimal allprocesscost;
        decimal allprojectedprocesscost;
        decimal allchargecost;
        decimal allexpensecost;
        decimal alltotalrevenue;
        decimal alltotalcost;
        decimal allprojectedtotalcost;
        
        /// <summary>
        /// PerProductionQuantity, RequiredPerProductionQuantity, NetQuantity, AdjustQuantity and
        /// FinalQuantity are five independent decimals. No rule such as FinalQuantity = NetQuantity
        /// + AdjustQuantity is applied, so with NetQuantity 100 and AdjustQuantity -4,
        /// FinalQuantity reads only what was assigned.
        /// </summary>
        decimal perproductionquantity;
        decimal netquantity;
        /// <summary>
        /// AdjustQuantity is a signed decimal and can hold negative adjustments. Nothing here
        /// clamps it, or FinalQuantity, at zero.
        /// </summary>
        decimal adjustquantity;
        decimal finalquantity;
        /// <summary>
        /// AvailableRate and AvailableValue, and ProjectedRate and ProjectedValue, are kept as
        /// separate pairs, and a value is not recomputed when its rate changes. Setting
        /// AvailableRate to 3 after AvailableValue was set from a rate of 2 leaves AvailableValue
        /// unchanged.
        /// </summary>
        decimal availablerate;
        decimal availablevalue;
        /// <summary>
        /// A projected cost and projected value pair also appears, as ProjectedCost and
        /// ProjectedValue, in TCostingProcessReportDTO. The two classes share no base type, so
        /// copying between them is done property by property.
        /// </summary>
        decimal projectedrate;
        decimal projectedvalue;
        decimal requiredperproductionquantity;
        /// <summary>
        /// WastePercentage is stored as a raw decimal, with no scale stated in the class. Whether 5
        /// or 0.05 means five percent is left to the code that fills and reads it, and no range
        /// check stops values below 0 or above 100.
        /// </summary>
        decimal wastepercentage;


        /// <summary>
        /// The detail list starts null. The setter keeps the caller's reference, so later changes
        /// to that list show through CostingMaterialDetailArray.
        /// </summary>
        IList<TCostingMaterialDetailReportDTO> costingmaterialdetailarray;

        
        /// <summary>
        /// FilterItemId and FilterSkuId sit alongside SkuId, but nothing requires FilterSkuId to
        /// equal SkuId, since each is set separately.
        /// </summary>
        public int FilterItemId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.filteritemid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.filteritemid = value;
            }
        }
        public int FilterSkuId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.filterskuid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.filterskuid = value;
            }
        }
        public int CountId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.countid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.countid = value;
            }
        }
        public string CountCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.countcode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.countcode = value;
            }
        }
        public string CountName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.countname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.countname = value;
            }
        }
        public int ColorId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.colorid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.colorid = value;
            }
        }
        public string ColorCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.colorcode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.colorcode = value;
            }
        }
        public string ColorName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.colorname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.colorname = value;
            }
        }
        public int UOMId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.uomid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.uomid = value;
            }
        }
        public string UOMCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.uomcode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.uomcode = value;
            }
        }
        public int SkuId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.skuid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.skuid = value;
            }
        }
        public string SkuCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.skucode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.skucode = value;
            }
        }
        public string SkuName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.skuname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.skuname = value;
            }
        }
        public string StageCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.stagecode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.stagecode = value;
            }
        }
        public decimal Ends
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.ends;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.ends = value;
            }
        }
        /// <summary>
        /// The property is spelled CurrentMaterailCost while its field is currentmaterialcost, and
        /// callers must use the property spelling. The same pattern holds for the Projected,
        /// Previous and All material cost properties.
        /// </summary>
        public decimal CurrentMaterailCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.currentmaterialcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.currentmaterialcost = value;
            }
        }
        public decimal CurrentMaterailProjectedCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.currentmaterialprojectedcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.currentmaterialprojectedcost = value;
            }
        }
        public decimal CurrentMaterialTotalCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.currentmaterialtotalcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.currentmaterialtotalcost = value;
            }
        }
        public decimal CurrentMaterialProjectedTotalCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.currentmaterialprojectedtotalcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.currentmaterialprojectedtotalcost = value;
            }
        }
        public decimal CurrentProcessCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.currentprocesscost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.currentprocesscost = value;
            }
        }
        public decimal CurrentProjectedProcessCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.currentprojectedprocesscost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.currentprojectedprocesscost = value;
            }
        }
        public decimal CurrentChargeCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.currentchargecost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.currentchargecost = value;
            }
        }
        public decimal CurrentExpenseCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.currentexpensecost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.currentexpensecost = value;
            }
        }
        public decimal CurrentTotalRevenue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.currenttotalrevenue;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.currenttotalrevenue = value;
            }
        }
        public decimal CurrentTotalCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.currenttotalcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.currenttotalcost = value;
            }
        }
        /// <summary>
        /// CurrentProjectTotalCost is backed by currentprojectedtotalcost. The property drops the
        /// "ed" that the field and AllProjectedTotalCost keep, so code that maps the three blocks
        /// by name needs each spelling.
        /// </summary>
        public decimal CurrentProjectTotalCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.currentprojectedtotalcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.currentprojectedtotalcost = value;
            }
        }
        
        public decimal PreviousMaterailCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previousmaterialcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previousmaterialcost = value;
            }
        }
        public decimal PreviousMaterailProjectedCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previousmaterialprojectedcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previousmaterialprojectedcost = value;
            }
        }
        public decimal PreviousMaterialTotalCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previousmaterialtotalcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previousmaterialtotalcost = value;
            }
        }
        public decimal PreviousMaterialProjectedTotalCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previousmaterialprojectedtotalcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previousmaterialprojectedtotalcost = value;
            }
        }
        public decimal PreviousProcessCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previousprocesscost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previousprocesscost = value;
            }
        }
        /// <summary>
        /// PreviousProjectProessCost is backed by previousprojectedprocesscost. Its Current and All
        /// counterparts are CurrentProjectedProcessCost and AllProjectedProcessCost, so a loop that
        /// builds property names from a shared suffix will not find this one.
        /// </summary>
        public decimal PreviousProjectProessCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previousprojectedprocesscost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previousprojectedprocesscost = value;
            }
        }
        public decimal PreviousChargeCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previouschargecost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previouschargecost = value;
            }
        }
        public decimal PreviousExpenseCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previousexpensecost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previousexpensecost = value;
            }
        }
        public decimal PreviousTotalRevenue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previoustotalrevenue;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previoustotalrevenue = value;
            }
        }
        public decimal PreviousTotalCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previoustotalcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previoustotalcost = value;
            }
        }
        public decimal PreviousProjectTotalCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.previousprojectedtotalcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.previousprojectedtotalcost = value;
            }
        }
        public decimal AllMaterailCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allmaterialcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allmaterialcost = value;
            }
        }
        public decimal AllMaterailProjectedCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allmaterialprojectedcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allmaterialprojectedcost = value;
            }
        }
        public decimal AllMaterialTotalCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allmaterialtotalcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allmaterialtotalcost = value;
            }
        }
        public decimal AllMaterialProjectedTotalCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allmaterialprojectedtotalcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allmaterialprojectedtotalcost = value;
            }
        }
        public decimal AllProcessCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allprocesscost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allprocesscost = value;
            }
        }
        public decimal AllProjectedProcessCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allprojectedprocesscost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allprojectedprocesscost = value;
            }
        }
        public decimal AllChargeCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allchargecost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allchargecost = value;
            }
        }
        public decimal AllExpenseCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allexpensecost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allexpensecost = value;
            }
        }
        public decimal AllTotalRevenue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.alltotalrevenue;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.alltotalrevenue = value;
            }
        }
        public decimal AllTotalCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.alltotalcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.alltotalcost = value;
            }
        }
        /// <summary>
        /// AllProjectedTotalCost spells Projected in full, so of the three projected total cost
        /// properties, only the All one matches its field name.
        /// </summary>
        public decimal AllProjectedTotalCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.allprojectedtotalcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.allprojectedtotalcost = value;
            }
        }


        public decimal PerProductionQuantity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.perproductionquantity;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.perproductionquantity = value;
            }
        }
        public decimal RequiredPerProductionQuantity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.requiredperproductionquantity;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.requiredperproductionquantity = value;
            }
        }
        public decimal NetQuantity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.netquantity;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.netquantity = value;
            }
        }
        public decimal WastePercentage
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.wastepercentage;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.wastepercentage = value;
            }
        }
       
        public decimal AdjustQuantity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.adjustquantity;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.adjustquantity = value;
            }
        }
        /// <summary>
        /// FinalQuantity is read exactly as stored. Code that multiplies it by AvailableRate or
        /// ProjectedRate to check AvailableValue or ProjectedValue must do so itself, for example
        /// 25 × 3 = 75.
        /// </summary>
        public decimal FinalQuantity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.finalquantity;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.finalquantity = value;
            }
        }
        /// <summary>
        /// Rates and values keep full decimal precision and are not rounded to currency places
        /// here, so a rate such as 12.3456 reads back unchanged.
        /// </summary>
        public decimal AvailableRate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.availablerate;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.availablerate = value;
            }
        }
        /// <summary>
        /// Availablevalue is spelled with a lowercase v, unlike ProjectedValue and the
        /// AvailableValue property of TCostingProcessReportDTO. C# member lookup is case-sensitive,
        /// so the exact spelling is needed.
        /// </summary>
        public decimal Availablevalue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.availablevalue;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.availablevalue = value;
            }
        }
        public decimal ProjectedValue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.projectedvalue;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.projectedvalue = value;
            }
        }
        public decimal ProjectedRate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.projectedrate;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.projectedrate = value;
            }
        }
        
        /// <summary>
        /// Each element is a TCostingMaterialDetailReportDTO, and the list may be null, empty or
        /// hold any number of rows. The class does not check that the rows' values add up to this
        /// row's totals.
        /// </summary>
        public IList<TCostingMaterialDetailReportDTO> CostingMaterialDetailArray
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.costingmaterialdetailarray;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.costingmaterialdetailarray = value;
            }
        }
    }
}
