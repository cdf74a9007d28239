/*
 * Holds one charge row with an id, a serial number and the input, base, calculated, plus and minus
 * amounts, each read and written straight through its field. All eight fields match fields of
 * MMChargesReport by name and type. This class has no currency, though, and builds no
 * amount-in-words text.
 */
namespace TalraVia.Poco.Reporting
{
    public class MMChargesHeaderReport
    {
        # region private declaration
        private int id;
        /// <summary>
        /// A short, so SlNo only holds -32768 to 32767.
        /// </summary>
        private short slno;
        private double inputvalue;
        /// <summary>
        /// A byte holding 0 to 255, and the class attaches no meaning to its values.
        /// </summary>
        private byte inputtype;
        private double calculatedon;
        private double calculatedvalue;
        private double amountplus;
        private double amountminus;
        #endregion

        #region public declaration
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        public virtual short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        public virtual double InputValue
        {
            get { return inputvalue; }
            set { inputvalue = value; }
        }
        public virtual byte InputType
        {
            get { return inputtype; }
            set { inputtype = value; }
        }
        public virtual double CalculatedOn
        {
            get { return calculatedon; }
            set { calculatedon = value; }
        }
        public virtual double CalculatedValue
        {
            get { return calculatedvalue; }
            set { calculatedvalue = value; }
        }
        public virtual double AmountPlus
        {
            get { return amountplus; }
            set { amountplus = value; }
        }
        public virtual double AmountMinus
        {
            get { return amountminus; }
            set { amountminus = value; }
        }

        #endregion
    }
}
