/*
 * Holds one flattened row of a costing report. The costing header (number, date, version,
 * projected totals), a costing detail line, a material line and the other-charge figures all sit
 * side by side as read-write properties. Every property only stores and returns its private field,
 * and none computes, rounds or checks a value, so every total must already be worked out by
 * whoever fills the object. Fields that are never set keep the C# defaults: 0 for the decimal and
 * int members, null for the strings and DateTime.MinValue for CostingDate.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Several members have close names at different levels, such as ProjectedTotalCost,
    /// CostingDetailTotalCost and MaterialProjectedTotalCost. They are independent stores, so
    /// setting one never updates another.
    /// </summary>
    public class MMHeadWithCostingReportDTO
    {
        /// <summary>
        /// Each private field is reached only through the property just below it, so a rename has
        /// to keep the pair in step.
        /// </summary>
        private decimal costingdetailotherbasicvalue;
        public decimal CostingDetailOtherBasicValue
        {
            get { return costingdetailotherbasicvalue; }
            set { costingdetailotherbasicvalue = value; }
        }

        private decimal materialchargesvalue;
        public decimal MaterialChargesValue
        {
            get { return materialchargesvalue; }
            set { materialchargesvalue = value; }
        }

        private decimal costingmaterialprojectedcost;
        public decimal CostingMaterialProjectedCost
        {
            get { return costingmaterialprojectedcost; }
            set { costingmaterialprojectedcost = value; }
        }

        private decimal totalothervalue;
        public decimal TotalOtherValue
        {
            get { return totalothervalue; }
            set { totalothervalue = value; }
        }

        private decimal materialprojectedvalue;
        public decimal MaterialProjectedValue
        {
            get { return materialprojectedvalue; }
            set { materialprojectedvalue = value; }
        }
        /// <summary>
        /// CostingMaterialProjectedTotalValue and MaterialProjectedValue are separate fields
        /// despite their overlapping names, so a value written to one is never seen through the
        /// other.
        /// </summary>
        private decimal costingmaterialprojectedtotalvalue;
        public decimal CostingMaterialProjectedTotalValue
        {
            get { return costingmaterialprojectedtotalvalue; }
            set { costingmaterialprojectedtotalvalue = value; }
        }

        private string materialdescription;
        public string MaterialDescription
        {
            get { return materialdescription; }
            set { materialdescription = value; }
        }

        private string specifications;
        public string Specifications
        {
            get { return specifications; }
            set { specifications = value; }
        }
        /// <summary>
        /// SlNo is an int with no initializer, so a row whose serial number was never assigned
        /// reads 0 rather than a missing value.
        /// </summary>
        private int slno;
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        private int costingid;
        public int CostingId
        {
            get { return costingid; }
            set { costingid = value; }
        }
        private string costingnumber;
        public string CostingNumber
        {
            get { return costingnumber; }
            set { costingnumber = value; }
        }

        /// <summary>
        /// CostingDate is a non-nullable DateTime, so an unset date reads DateTime.MinValue because
        /// the type cannot hold null.
        /// </summary>
        private DateTime costingdate;
        public DateTime CostingDate
        {
            get { return costingdate; }
            set { costingdate = value; }
        }

        /// <summary>
        /// Version is a short, so it holds whole numbers from -32768 to 32767, and an int source
        /// has to be narrowed before assignment.
        /// </summary>
        private short version;
        public short Version
        {
            get { return version; }
            set { version = value; }
        }

        private decimal projectedtotalcost;
        public decimal ProjectedTotalCost
        {
            get { return projectedtotalcost; }
            set { projectedtotalcost = value; }
        }

        private decimal projectedtotalvalue;
        public decimal ProjectedTotalValue
        {
            get { return projectedtotalvalue; }
            set { projectedtotalvalue = value; }
        }
        private decimal costingdetailmaterialprojectedcost;
        public decimal CostingDetailMaterialProjectedCost
        {
            get { return costingdetailmaterialprojectedcost; }
            set { costingdetailmaterialprojectedcost = value; }
        }

        private decimal costingdetailmaterialprojectedvalue;
        public decimal CostingDetailMaterialProjectedValue
        {
            get { return costingdetailmaterialprojectedvalue; }
            set { costingdetailmaterialprojectedvalue = value; }
        }

        private decimal costingdetailtotalvalue;
        public decimal CostingDetailTotalValue
        {
            get { return costingdetailtotalvalue; }
            set { costingdetailtotalvalue = value; }
        }

        private decimal costingdetailtotalcost;
        public decimal CostingDetailTotalCost
        {
            get { return costingdetailtotalcost; }
            set { costingdetailtotalcost = value; }
        }


        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private string productdescription;
        public string ProductDescription
        {
            get { return productdescription; }
            set { productdescription = value; }
        }

        /// <summary>
        /// Quantity and MaterialFinalQuantity are stored separately. Nothing here multiplies a
        /// quantity by a rate, so this class does not keep MaterialTotalCost equal to
        /// MaterialFinalQuantity times MaterialProjectedRate.
        /// </summary>
        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private string uomcode;
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        private string materialitemcode;
        public string MaterialItemCode
        {
            get { return materialitemcode; }
            set { materialitemcode = value; }
        }

        private string materialitemname;
        public string MaterialItemName
        {
            get { return materialitemname; }
            set { materialitemname = value; }
        }

        private decimal materialprojectedtotalcost;
        public decimal MaterialProjectedTotalCost
        {
            get { return materialprojectedtotalcost; }
            set { materialprojectedtotalcost = value; }
        }

        private decimal materialprojectedtotalvalue;
        public decimal MaterialProjectedTotalValue
        {
            get { return materialprojectedtotalvalue; }
            set { materialprojectedtotalvalue = value; }
        }

        private decimal materialprojectedrate;
        public decimal MaterialProjectedRate
        {
            get { return materialprojectedrate; }
            set { materialprojectedrate = value; }
        }

        private decimal materialfinalquantity;
        public decimal MaterialFinalQuantity
        {
            get { return materialfinalquantity; }
            set { materialfinalquantity = value; }
        }

        private decimal materialtotalcost;
        public decimal MaterialTotalCost
        {
            get { return materialtotalcost; }
            set { materialtotalcost = value; }
        }

        private decimal materialtotalvalue;
        public decimal MaterialTotalValue
        {
            get { return materialtotalvalue; }
            set { materialtotalvalue = value; }
        }

        /// <summary>
        /// OtherRate, OtherCost, OtherValue, OtherCharges, OtherChargesCost and TotalOtherValue
        /// each have their own field. None of them is summed from the others here, so changing
        /// OtherCost leaves TotalOtherValue as it was.
        /// </summary>
        private decimal otherrate;
        public decimal OtherRate
        {
            get { return otherrate; }
            set { otherrate = value; }
        }

        private decimal othercost;
        public decimal OtherCost
        {
            get { return othercost; }
            set { othercost = value; }
        }

        private decimal othervalue;
        public decimal OtherValue
        {
            get { return othervalue; }
            set { othervalue = value; }
        }

        private decimal othercharges;
        public decimal OtherCharges
        {
            get { return othercharges; }
            set { othercharges = value; }
        }


        /// <summary>
        /// MaterialUOMCode is kept apart from UOMCode, so the material line and the product line
        /// can carry different units in one row.
        /// </summary>
        private string materialuomcode;
        public string MaterialUOMCode
        {
            get { return materialuomcode; }
            set { materialuomcode = value; }
        }


        /// <summary>
        /// CostingId, CostingDetailId and CostingMaterialId are plain ints that default to 0, and
        /// nothing here checks that they belong to the same costing.
        /// </summary>
        private int costingdetailid;
        public int CostingDetailId
        {
            get { return costingdetailid; }
            set { costingdetailid = value; }
        }

        private int costingmaterialid;
        public int CostingMaterialId
        {
            get { return costingmaterialid; }
            set { costingmaterialid = value; }
        }

        private decimal otherchargescost;
        public decimal OtherChargesCost
        {
            get { return otherchargescost; }
            set { otherchargescost = value; }
        }

        /// <summary>
        /// Remarks takes any string with no length or null check, and an unset value reads null.
        /// </summary>
        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
    }

}
