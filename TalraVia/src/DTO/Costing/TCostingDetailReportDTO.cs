/*
 * Holds one costing detail report entry. It carries item, SKU, document and quantity data, and
 * material, process, charge, expense, revenue and total figures in Current, Previous and All
 * groups. It also holds further value and rate figures, inventory rate and quantity, and a list of
 * TCostingMaterialReportDTO entries. Each value sits in a private field behind a plain get/set
 * property, so nothing here computes, rounds or checks a figure, and callers may fill it in any
 * order. Decimals and ids start at 0, strings at null, and the material list at null until
 * assigned.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Costing
{
    public class TCostingDetailReportDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Quantity is independent of InvQuantity, and neither is copied into the other.
        /// </summary>
        private decimal quantity;
        /// <summary>
        /// CostingDetailId and DocumentId are plain ints defaulting to 0, and nothing here ties
        /// them to each other or to DocumentNumber.
        /// </summary>
        private int costingdetailid;

        private int documentid;
        private string documentnumber;
        /// <summary>
        /// Each Current material figure is set on its own. CurrentMaterialTotalCost is not computed
        /// from CurrentMaterailCost and Quantity, so cost 4 and quantity 3 leave it at 0 until
        /// assigned.
        /// </summary>
        private decimal currentmaterialcost;
        private decimal currentmaterialprojectedcost;
        private decimal currentmaterialtotalcost;
        private decimal currentmaterialprojectedtotalcost;

        private decimal currentprocesscost;
        private decimal currentprojectedprocesscost;
        private decimal currentchargecost;
        private decimal currentexpensecost;
        private decimal currenttotalrevenue;
        /// <summary>
        /// CurrentTotalCost and CurrentProjectTotalCost are stored totals, and changing any Current
        /// part leaves them as they were.
        /// </summary>
        private decimal currenttotalcost;
        private decimal currentprojectedtotalcost;

        /// <summary>
        /// The Previous group repeats the Current shape field for field, and each value is assigned
        /// separately.
        /// </summary>
        private decimal previousmaterialcost;
        private decimal previousmaterialprojectedcost;
        private decimal previousmaterialtotalcost;
        private decimal previousmaterialprojectedtotalcost;

        private decimal previousprocesscost;
        private decimal previousprojectedprocesscost;
        private decimal previouschargecost;
        private decimal previousexpensecost;
        private decimal previoustotalrevenue;
        private decimal previoustotalcost;
        private decimal previousprojectedtotalcost;

        /// <summary>
        /// The All group repeats the same shape again; no code here sums Current and Previous into
        /// it.
        /// </summary>
        private decimal allmaterialcost;
        private decimal allmaterialprojectedcost;
        private decimal allmaterialtotalcost;
        private decimal allmaterialprojectedtotalcost;

        private decimal allprocesscost;
        private decimal allprojectedprocesscost;
        private decimal allchargecost;
        private decimal allexpensecost;
        private decimal alltotalrevenue;
        private decimal alltotalcost;
        private decimal allprojectedtotalcost;

        /// <summary>
        /// MaterialTotalValue and MaterialProjectedTotalValue stand apart from the Current,
        /// Previous and All material totals and are not derived from them.
        /// </summary>
        private decimal materialtotalvalue;
        private decimal materialprojectedtotalvalue;

        /// <summary>
        /// ProcessValue, ProjectedProcessValue, ExpenseValue and ActualExpenseValue are independent
        /// of the process and expense cost fields above, and each keeps only what it is given.
        /// </summary>
        private decimal processvalue;
        private decimal projectedprocessvalue;
        private decimal expensevalue;
        private decimal actualexpensevalue;

        /// <summary>
        /// ActualTransactionValue is not rate times quantity. A rate of 2 with Quantity 5 leaves it
        /// at 0 unless a caller sets it.
        /// </summary>
        private decimal transactionrate;
        private decimal actualtransactionrate;
        private decimal actualtransactionvalue;

        /// <summary>
        /// costingmaterialarray starts as null, so reading CostingMaterialArray before it is
        /// assigned gives null, not an empty list.
        /// </summary>
        private IList<TCostingMaterialReportDTO> costingmaterialarray;

        /// <summary>
        /// InvRate and InvQuantity are separate from TransactionRate and Quantity, and no member
        /// converts between them.
        /// </summary>
        private decimal invrate;
        private decimal invquantity;

        public decimal InvQuantity
        {
            get { return invquantity; }
            set { invquantity = value; }
        }
        public decimal InvRate
        {
            get { return invrate; }
            set { invrate = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        public int CostingDetailId
        {
            get { return costingdetailid; }
            set { costingdetailid = value; }
        }

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        /// <summary>
        /// CurrentMaterailCost and CurrentMaterailProjectedCost are the public names for
        /// currentmaterialcost and currentmaterialprojectedcost. The property spelling differs from
        /// the field, so callers must use it as written.
        /// </summary>
        public decimal CurrentMaterailCost
        {
            get { return currentmaterialcost; }
            set { currentmaterialcost = value; }
        }
        public decimal CurrentMaterailProjectedCost
        {
            get { return currentmaterialprojectedcost; }
            set { currentmaterialprojectedcost = value; }
        }
        public decimal CurrentMaterialTotalCost
        {
            get { return currentmaterialtotalcost; }
            set { currentmaterialtotalcost = value; }
        }
        public decimal CurrentMaterialProjectedTotalCost
        {
            get { return currentmaterialprojectedtotalcost; }
            set { currentmaterialprojectedtotalcost = value; }
        }
        public decimal CurrentProcessCost
        {
            get { return currentprocesscost; }
            set { currentprocesscost = value; }
        }

        public decimal CurrentProjectedProcessCost
        {
            get { return currentprojectedprocesscost; }
            set { currentprojectedprocesscost = value; }
        }

        public decimal CurrentChargeCost
        {
            get { return currentchargecost; }
            set { currentchargecost = value; }
        }
        public decimal CurrentExpenseCost
        {
            get { return currentexpensecost; }
            set { currentexpensecost = value; }
        }
        public decimal CurrentTotalRevenue
        {
            get { return currenttotalrevenue; }
            set { currenttotalrevenue = value; }
        }
        public decimal CurrentTotalCost
        {
            get { return currenttotalcost; }
            set { currenttotalcost = value; }
        }
        /// <summary>
        /// CurrentProjectTotalCost backs currentprojectedtotalcost, so the property name and its
        /// field differ in form.
        /// </summary>
        public decimal CurrentProjectTotalCost
        {
            get { return currentprojectedtotalcost; }
            set { currentprojectedtotalcost = value; }
        }

        public decimal PreviousMaterailCost
        {
            get { return previousmaterialcost; }
            set { previousmaterialcost = value; }
        }
        public decimal PreviousMaterailProjectedCost
        {
            get { return previousmaterialprojectedcost; }
            set { previousmaterialprojectedcost = value; }
        }
        public decimal PreviousMaterialTotalCost
        {
            get { return previousmaterialtotalcost; }
            set { previousmaterialtotalcost = value; }
        }
        public decimal PreviousMaterialProjectedTotalCost
        {
            get { return previousmaterialprojectedtotalcost; }
            set { previousmaterialprojectedtotalcost = value; }
        }
        public decimal PreviousProcessCost
        {
            get { return previousprocesscost; }
            set { previousprocesscost = value; }
        }
        /// <summary>
        /// PreviousProjectProessCost backs previousprojectedprocesscost. Its spelling is the public
        /// one and must be matched exactly by name-based readers.
        /// </summary>
        public decimal PreviousProjectProessCost
        {
            get { return previousprojectedprocesscost; }
            set { previousprojectedprocesscost = value; }
        }
        public decimal PreviousChargeCost
        {
            get { return previouschargecost; }
            set { previouschargecost = value; }
        }
        public decimal PreviousExpenseCost
        {
            get { return previousexpensecost; }
            set { previousexpensecost = value; }
        }
        public decimal PreviousTotalRevenue
        {
            get { return previoustotalrevenue; }
            set { previoustotalrevenue = value; }
        }
        public decimal PreviousTotalCost
        {
            get { return previoustotalcost; }
            set { previoustotalcost = value; }
        }
        public decimal PreviousProjectTotalCost
        {
            get { return previousprojectedtotalcost; }
            set { previousprojectedtotalcost = value; }
        }

        /// <summary>
        /// AllMaterailCost and AllMaterailProjectedCost use the same property spelling as the
        /// Current and Previous pairs.
        /// </summary>
        public decimal AllMaterailCost
        {
            get { return allmaterialcost; }
            set { allmaterialcost = value; }
        }
        public decimal AllMaterailProjectedCost
        {
            get { return allmaterialprojectedcost; }
            set { allmaterialprojectedcost = value; }
        }
        public decimal AllMaterialTotalCost
        {
            get { return allmaterialtotalcost; }
            set { allmaterialtotalcost = value; }
        }
        public decimal AllMaterialProjectedTotalCost
        {
            get { return allmaterialprojectedtotalcost; }
            set { allmaterialprojectedtotalcost = value; }
        }

        public decimal AllProcessCost
        {
            get { return allprocesscost; }
            set { allprocesscost = value; }
        }
        public decimal AllProjectedProcessCost
        {
            get { return allprojectedprocesscost; }
            set { allprojectedprocesscost = value; }
        }
        public decimal AllChargeCost
        {
            get { return allchargecost; }
            set { allchargecost = value; }
        }
        public decimal AllExpenseCost
        {
            get { return allexpensecost; }
            set { allexpensecost = value; }
        }
        public decimal AllTotalRevenue
        {
            get { return alltotalrevenue; }
            set { alltotalrevenue = value; }
        }
        public decimal AllTotalCost
        {
            get { return alltotalcost; }
            set { alltotalcost = value; }
        }
        public decimal AllProjectedTotalCost
        {
            get { return allprojectedtotalcost; }
            set { allprojectedtotalcost = value; }
        }

        public decimal MaterialTotalValue
        {
            get { return materialtotalvalue; }
            set { materialtotalvalue = value; }
        }

        public decimal MaterialProjectedTotalValue
        {
            get { return materialprojectedtotalvalue; }
            set { materialprojectedtotalvalue = value; }
        }

        public decimal ProcessValue
        {
            get { return processvalue; }
            set { processvalue = value; }
        }

        public decimal ProjectedProcessValue
        {
            get { return projectedprocessvalue; }
            set { projectedprocessvalue = value; }
        }

        public decimal ExpenseValue
        {
            get { return expensevalue; }
            set { expensevalue = value; }
        }

        public decimal ActualExpenseValue
        {
            get { return actualexpensevalue; }
            set { actualexpensevalue = value; }
        }

        public decimal TransactionRate
        {
            get { return transactionrate; }
            set { transactionrate = value; }
        }

        public decimal ActualTransactionRate
        {
            get { return actualtransactionrate; }
            set { actualtransactionrate = value; }
        }

        public decimal ActualTransactionValue
        {
            get { return actualtransactionvalue; }
            set { actualtransactionvalue = value; }
        }

        /// <summary>
        /// The getter returns the stored list reference itself, so adding to the list a caller gets
        /// changes this object's contents. The setter keeps whatever list, or null, it is given.
        /// </summary>
        public IList<TCostingMaterialReportDTO> CostingMaterialArray
        {
            get { return costingmaterialarray; }
            set { costingmaterialarray = value; }
        }
    }
}
