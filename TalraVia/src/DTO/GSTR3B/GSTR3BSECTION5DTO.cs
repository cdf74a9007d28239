/*
 * Row with a Section string, a GSTId and two decimals, Inter and Intra. Both default to 0 and are
 * kept separately; nothing here adds them.
 */
namespace TalraVia.DTO.GSTR3B
{
    public class GSTR3BSECTION5DTO
    {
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
        private decimal inter;

        public decimal Inter
        {
            get { return inter; }
            set { inter = value; }
        }
        private decimal intra;

        public decimal Intra
        {
            get { return intra; }
            set { intra = value; }
        }

    }
}
