/*
 * Element type of GSTR1ReportHeadDTO.solvofen. Each value is a private field behind a same-typed
 * get/set property with no logic, and unset strings read null while numbers read 0.
 */
namespace TalraVia.DTO.GSTR1Report
{
    /// <summary>
    /// SOLVOFEN summary row. Quantity and value sit beside the per-tax amounts, and nothing here checks
    /// that the tax amounts agree with the value.
    /// </summary>
    public class GSTR1HSNSUMDTO
    {
        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }
        private string hsncode;

        /// <summary>
        /// solvofen_sc exposes the hsncode field, so code that binds by member name reads and
        /// writes it under solvofen_sc. Renaming the property changes that name even though the
        /// field stays the same.
        /// </summary>
        public string solvofen_sc
        {
            get { return hsncode; }
            set { hsncode = value; }
        }
        private string description;

        /// <summary>
        /// des_c exposes the description field, stored as given with no length or content limit.
        /// </summary>
        public string des_c
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// uqc is free text next to the decimal qty. Nothing here ties the unit to the quantity or
        /// checks it against a list of allowed values.
        /// </summary>
        private string UQC;

        public string uqc
        {
            get { return UQC; }
            set { UQC = value; }
        }
        private decimal QTY;

        public decimal qty
        {
            get { return QTY; }
            set { QTY = value; }
        }
        private decimal VAL;

        public decimal val
        {
            get { return VAL; }
            set { VAL = value; }
        }
        private int NUM;

        public int num
        {
            get { return NUM; }
            set { NUM = value; }
        }
        private decimal taxablevalue;

        /// <summary>
        /// txval is kept separately from val. Setting one does not change the other, so a producer
        /// must fill both.
        /// </summary>
        public decimal txval
        {
            get { return taxablevalue; }
            set { taxablevalue = value; }
        }
        private decimal iamount;

        public decimal iamt
        {
            get { return iamount; }
            set { iamount = value; }
        }
        private decimal irate;

        /// <summary>
        /// rt holds irate unscaled. With txval 1000 and rt 18, iamt still stays 0 until a caller
        /// sets it.
        /// </summary>
        public decimal rt
        {
            get { return irate; }
            set { irate = value; }
        }
        private decimal camount;

        public decimal camt
        {
            get { return camount; }
            set { camount = value; }
        }
        private decimal samount;

        public decimal samt
        {
            get { return samount; }
            set { samount = value; }
        }
        private decimal csamount;

        public decimal csamt
        {
            get { return csamount; }
            set { csamount = value; }
        }

    }
}
