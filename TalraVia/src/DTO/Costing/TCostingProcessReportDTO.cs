/*
 * Holds one process-costing line. It carries a process id, code and name; an item, SKU and unit
 * triple for the line and a second Detail-prefixed item, SKU and unit triple; an int Type;
 * available and projected cost, quantity and value; and separate warp and weaving figures for
 * available cost, projected cost and quantity. Every property reads or writes a single field with
 * no calculation. TCostingProcessReportDTO is the element type of
 * TCostingReportDTO.CostingProcessArray.
 */
using System;

namespace TalraVia.DTO.Costing
{
    /// <summary>
    /// The class has no base type and no constructor beyond the implicit one. A new row starts with
    /// every id and amount at 0 and every code and name null.
    /// </summary>
    public class TCostingProcessReportDTO
    {       
        int processid;
        string processcode;
        string processname;

        /// <summary>
        /// availablecost and projectedcost are declared with the process fields, but their
        /// properties come later. The two amounts are independent, and the class computes no
        /// difference between them.
        /// </summary>
        decimal availablecost;
        decimal projectedcost;
        
        /// <summary>
        /// ItemId and DetailItemId both default to 0. A reader cannot tell an unset id from an id
        /// of 0 without checking other fields, such as a null ItemCode.
        /// </summary>
        int itemid;
        string itemcode;
        string itemname;
        
        int skuid;
        string skucode;
        string skuname;

        int uomid;
        string uomcode;
        string uomname;

        /// <summary>
        /// The Detail triples mirror ItemId, SKUId and UOMId field for field, so a row can name two
        /// items at once. Nothing requires the two sets to differ or to match.
        /// </summary>
        int detailitemid;
        string detailitemcode;
        string detailitemname;

        int detailskuid;
        string detailskucode;
        string detailskuname;

        int detailuomid;
        string detailuomcode;
        string detailuomname;

        /// <summary>
        /// Type is an int with no named constants in this class, and any value, including
        /// negatives, is accepted.
        /// </summary>
        int type;
        decimal quantity;
        /// <summary>
        /// AvailableValue and ProjectedValue are stored, not derived. With Quantity 40 and
        /// Availablecost 2.5, the class does not put 100 into AvailableValue.
        /// </summary>
        decimal availablevalue;
        decimal projectedvalue;
        

        /// <summary>
        /// The warp and weaving figures come in three pairs (available cost, projected cost and
        /// quantity) and are separate from the combined Availablecost, ProjectedCost and Quantity.
        /// With WarpAvailableCost 30 and WeavingAvailableCost 45, Availablecost still reads its own
        /// value, not 75.
        /// </summary>
        decimal warpavailablecost;
        decimal weavingavailablecost;

        /// <summary>
        /// Projected warp and weaving costs are held apart from the available ones, so a row can
        /// carry one pair and leave the other at 0.
        /// </summary>
        decimal warpprojectedcost;
        decimal weavingprojectedcost;

        decimal warpquantity;
        decimal weavingquantity;

        public int DetailItemId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailitemid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailitemid = value;
            }
        }
        public string DetailItemCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailitemcode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailitemcode = value;
            }
        }
        public string DetailItemName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailitemname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailitemname = value;
            }
        }
        /// <summary>
        /// Properties here write SKU and UOM in capitals (SKUId, DetailUOMCode), while
        /// CostingReportDTO uses SkuId and UOMCode. Code that moves values across must use each
        /// class's own names.
        /// </summary>
        public int DetailSKUId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailskuid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailskuid = value;
            }
        }
        public string DetailSKUCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailskucode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailskucode = value;
            }
        }
        public string DetailSKUName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailskuname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailskuname = value;
            }
        }
        /// <summary>
        /// DetailUOMId, DetailUOMCode and DetailUOMName can name a different unit from UOMId on the
        /// same row. Comparing quantities between the two levels needs a conversion that this class
        /// does not provide.
        /// </summary>
        public int DetailUOMId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailuomid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailuomid = value;
            }
        }
        public string DetailUOMCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailuomcode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailuomcode = value;
            }
        }
        public string DetailUOMName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.detailuomname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.detailuomname = value;
            }
        }


        public int Type
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.type;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.type = value;
            }
        }
        public int ItemId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemid = value;
            }
        }
        public string ItemCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemcode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemcode = value;
            }
        }
        public string ItemName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.itemname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.itemname = value;
            }
        }
        public int SKUId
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
        public string SKUCode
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
        public string SKUName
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
        /// <summary>
        /// UOMId, UOMCode and UOMName are separate, and assigning UOMId leaves the code and name
        /// unchanged.
        /// </summary>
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
        public string UOMName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.uomname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.uomname = value;
            }
        }
        /// <summary>
        /// ProcessId, ProcessCode and ProcessName identify the process for the whole row. Unlike
        /// ProcessCostReportDTO, this class has no second, Detail-level process.
        /// </summary>
        public int ProcessId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.processid;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.processid = value;
            }
        }
        public string ProcessCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.processcode;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.processcode = value;
            }
        }
        public string ProcessName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.processname;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.processname = value;
            }
        }

        /// <summary>
        /// Availablecost has a lowercase c, unlike ProjectedCost beside it, and member access needs
        /// the exact casing.
        /// </summary>
        public decimal Availablecost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.availablecost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.availablecost = value;
            }
        }
        /// <summary>
        /// Decimal keeps costs such as 0.1 exact, so summing ProjectedCost over ten rows of 0.1
        /// gives exactly 1.0, with no rounding drift.
        /// </summary>
        public decimal ProjectedCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.projectedcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.projectedcost = value;
            }
        }
        /// <summary>
        /// Quantity is a decimal, so fractional amounts such as 12.75 are kept exactly.
        /// WarpQuantity and WeavingQuantity are not added into it.
        /// </summary>
        public decimal Quantity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.quantity;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.quantity = value;
            }
        }        
        public decimal AvailableValue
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

        public decimal WarpAvailableCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.warpavailablecost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.warpavailablecost = value;
            }
        }
        public decimal WeavingAvailableCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.weavingavailablecost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.weavingavailablecost = value;
            }
        }
        public decimal WarpProjectedCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.warpprojectedcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.warpprojectedcost = value;
            }
        }
        public decimal WeavingProjectedCost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.weavingprojectedcost;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.weavingprojectedcost = value;
            }
        }

        /// <summary>
        /// Like the other amounts, WarpQuantity and WeavingQuantity accept zero and negative
        /// values. A reader that divides a warp or weaving cost by them must guard against 0.
        /// </summary>
        public decimal WarpQuantity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.warpquantity;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.warpquantity = value;
            }
        }
        public decimal WeavingQuantity
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.weavingquantity;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.weavingquantity = value;
            }
        }        
    }
}
