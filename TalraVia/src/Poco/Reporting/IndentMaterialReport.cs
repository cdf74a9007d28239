/*
 * Holds one material row of an indent detail for reporting; rows are reached through
 * IndentDetailReport.IndentMaterialArray and tied back by IndentDetailId. A row records the
 * process and the item the material serves, the material item with its SKU and unit, quantities
 * from required through waste, net, adjusted and final, and stock and bin data. Each property only
 * stores and returns its field. None of the quantities is computed from the others here, so any
 * relation between them holds only if the code that fills the object keeps it.
 */
using Evrenia.FrameworkDAL.Poco.Reporting;


namespace TalraVia.Poco.Reporting
{
    public class IndentMaterialReport
    {
        #region Private Variables

        private int id;
        private int indentdetailid;
        private short slno;
        private ProcessReport process;
        private ItemReport processforitem;
        private double processforqty;
        /// <summary>
        /// materialslno is a second short serial alongside slno. The two are set independently, and
        /// both are limited to the short range, at most 32767.
        /// </summary>
        private short materialslno;
        private ItemReport item;
        private SKUReport sku;
        private double requiredquantity;
        private double materialrequiredper;
        private double totalquantity;
        /// <summary>
        /// Stored as a plain double with no range check; nothing here applies it to totalquantity
        /// or netquantity.
        /// </summary>
        private double wastepercentage;
        private double netquantity;
        private UOMReport uom;
        private double ends;
        private double adjustquantity;
        private double finalquantity;
        /// <summary>
        /// Raw byte with no derived name text, unlike the priority and beam type bytes on
        /// IndentDetailReport.
        /// </summary>
        private byte typeofdata;
        private string binnumber;
        private string remarks;
        private double currentstock;
        #endregion

        #region Public Proprties

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual int IndentDetailId
        {
            get
            { return indentdetailid; }
            set
            { indentdetailid = value; }
        }

        public virtual short SlNo
        {
            get
            { return slno; }
            set
            { slno = value; }
        }


        public virtual ProcessReport Process
        {
            get { return process; }
            set { process = value; }
        }

        public virtual ItemReport ProcessForItem
        {
            get { return processforitem; }
            set { processforitem = value; }
        }

        public virtual double ProcessForQty
        {
            get
            { return processforqty; }
            set
            { processforqty = value; }
        }

        public virtual short MaterialSlNo
        {
            get
            { return materialslno; }
            set
            { materialslno = value; }
        }

        public virtual ItemReport Item
        {
            get
            { return item; }
            set
            { item = value; }
        }

        public virtual SKUReport SKU
        {
            get
            { return sku; }
            set
            { sku = value; }
        }

        public virtual double RequiredQuantity
        {
            get { return requiredquantity; }
            set { requiredquantity = value; }
        }

        public virtual double MaterialRequiredPer
        {
            get { return materialrequiredper; }
            set { materialrequiredper = value; }
        }

        public virtual double TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }

        public virtual double WastePercentage
        {
            get { return wastepercentage; }
            set { wastepercentage = value; }
        }

        public virtual double NetQuantity
        {
            get { return netquantity; }
            set { netquantity = value; }
        }

        public virtual UOMReport UOM
        {
            get { return uom; }
            set { uom = value; }
        }

        public virtual double Ends
        {
            get { return ends; }
            set { ends = value; }
        }

        public virtual double AdjustQuantity
        {
            get { return adjustquantity; }
            set { adjustquantity = value; }
        }

        public virtual double FinalQuantity
        {
            get { return finalquantity; }
            set { finalquantity = value; }
        }

        public virtual byte TypeOfData
        {
            get { return typeofdata; }
            set { typeofdata = value; }
        }

        /// <summary>
        /// Exposed as ItemStockBinNumber though the field is binnumber, so code or report templates
        /// binding by name must use the property name.
        /// </summary>
        public string ItemStockBinNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }

        /// <summary>
        /// ItemStockBinNumber, Remarks and CurrentStock are not virtual, unlike the properties
        /// above, so a derived type cannot override them.
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public double CurrentStock
        {
            get { return currentstock; }
            set { currentstock = value; }
        }


        #endregion
    }
}
