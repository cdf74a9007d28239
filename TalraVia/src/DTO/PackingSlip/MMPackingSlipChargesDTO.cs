/*
 * Carries one charge line. It holds the document and detail it belongs to, the formula used with
 * its code, name and printing name, the charge nature, a print-required value, input and
 * calculated values, and three store code and name pairs. The fields have no access modifier, so
 * they are private and reached only through the properties. None has an initializer.
 */
namespace TalraVia.DTO.PackingSlip
{
    public class MMPackingSlipChargesDTO
    {
        #region Constructors

        /// <summary>
        /// Sets nothing, so all numbers start at 0 and all strings at null.
        /// </summary>
        public MMPackingSlipChargesDTO() { }

        #endregion Constructors

        #region Variables

        int documentid;
        int documentdetailid;

        int formulaid;

        string chargenature;
        /// <summary>
        /// A short rather than a bool, so any value from -32768 to 32767 is accepted. The class
        /// does not restrict it to 0 and 1.
        /// </summary>
        short printrequired;

        /// <summary>
        /// Independent decimals. Nothing here derives one from the other or from FormulaId, so for
        /// an input of 100 the calculated value stays 0 until a caller stores it.
        /// </summary>
        decimal calculatedvalue;
        decimal inputvalue;

        string formulacode;
        string formulaname;
        string printingname;

        /// <summary>
        /// The from-store, to-store and plain store pairs are three separate code and name pairs
        /// with no id. The class does not require any of them to be filled or to differ from one
        /// another.
        /// </summary>
        string fromstorecode;
        string fromstorename;

        string tostorecode;
        string tostorename;

        string storecode;
        string storename;

        #endregion Variables

        #region Properties

        public int DocumentId
        {
            set { documentid = value; }
            get { return documentid; }
        }

        public int DocumentDetailId
        {
            set { documentdetailid = value; }
            get { return documentdetailid; }
        }

        public int FormulaId
        {
            set { formulaid = value; }
            get { return formulaid; }
        }

        public string ChargeNature
        {
            set { chargenature = value; }
            get { return chargenature; }
        }

        public short PrintRequired
        {
            set { printrequired = value; }
            get { return printrequired; }
        }

        public decimal CalculatedValue
        {
            set { calculatedvalue = value; }
            get { return calculatedvalue; }
        }

        public decimal InputValue
        {
            set { inputvalue = value; }
            get { return inputvalue; }
        }

        public string FormulaCode
        {
            set { formulacode = value; }
            get { return formulacode; }
        }

        public string FormulaName
        {
            set { formulaname = value; }
            get { return formulaname; }
        }

        public string PrintingName
        {
            set { printingname = value; }
            get { return printingname; }
        }

        public string FromStoreCode
        {
            set { fromstorecode = value; }
            get { return fromstorecode; }
        }

        public string FromStoreName
        {
            set { fromstorename = value; }
            get { return fromstorename; }
        }

        public string ToStoreCode
        {
            set { tostorecode = value; }
            get { return tostorecode; }
        }

        public string ToStoreName
        {
            set { tostorename = value; }
            get { return tostorename; }
        }

        public string StoreCode
        {
            set { storecode = value; }
            get { return storecode; }
        }

        public string StoreName
        {
            set { storename = value; }
            get { return storename; }
        }

        #endregion Properties
    }
}
