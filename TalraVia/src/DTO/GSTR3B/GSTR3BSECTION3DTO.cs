/*
 * Row with a Section string, a GSTId, a POS string, TaxableValue, and IGSTAmount, CGSTAmount,
 * SGSTAmount and CESSAmount as decimals. Unlike the GSTR1 row classes, it exposes PascalCase
 * property names over lowercase fields.
 */
namespace TalraVia.DTO.GSTR3B
{
    public class GSTR3BSECTION3DTO
    {
        /// <summary>
        /// Section is free text. The part of the report a row belongs to depends only on the string
        /// the caller stores, and no set of allowed values is enforced.
        /// </summary>
        private string section;

        public string Section
        {
            get { return section; }
            set { section = value; }
        }
        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }
        /// <summary>
        /// The backing field is pos and the property is POS, so binding by member name sees the
        /// uppercase form.
        /// </summary>
        private string pos;

        public string POS
        {
            get { return pos; }
            set { pos = value; }
        }
        private decimal taxablevalue;

        public decimal TaxableValue
        {
            get { return taxablevalue; }
            set { taxablevalue = value; }
        }
        private decimal igstamount;

        public decimal IGSTAmount
        {
            get { return igstamount; }
            set { igstamount = value; }
        }
        private decimal cgstamount;

        public decimal CGSTAmount
        {
            get { return cgstamount; }
            set { cgstamount = value; }
        }
        private decimal sgstamount;

        public decimal SGSTAmount
        {
            get { return sgstamount; }
            set { sgstamount = value; }
        }
        private decimal cessamount;

        public decimal CESSAmount
        {
            get { return cessamount; }
            set { cessamount = value; }
        }

    }
}
