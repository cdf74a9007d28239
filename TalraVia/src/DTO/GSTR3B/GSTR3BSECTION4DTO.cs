/*
 * Row with a Section string, a GSTId and four decimals, IGSTITC, CGSTITC, SGSTITC and CESSITC. It
 * has no taxable value or POS member, and all values are stored as given.
 */
namespace TalraVia.DTO.GSTR3B
{
    public class GSTR3BSECTION4DTO
    {
        /// <summary>
        /// As in GSTR3BSECTION3DTO, Section is unchecked text that alone tags which part the row
        /// belongs to.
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
        private decimal igstitc;

        public decimal IGSTITC
        {
            get { return igstitc; }
            set { igstitc = value; }
        }
        private decimal cgstitc;

        public decimal CGSTITC
        {
            get { return cgstitc; }
            set { cgstitc = value; }
        }
        private decimal sgstitc;

        public decimal SGSTITC
        {
            get { return sgstitc; }
            set { sgstitc = value; }
        }
        private decimal cessitc;

        public decimal CESSITC
        {
            get { return cessitc; }
            set { cessitc = value; }
        }

    }
}
