/*
 * Holds one line of an indent report, as collected in the IndentReportDetail list of
 * IndentReportDTO. It names the SKU, process, count, color and unit of measure, and holds a rate,
 * planned, final, net and adjusted quantities, ends, a priority, a serial number and remarks. Each
 * property stores its field unchanged, and FinalQuantity is not computed from NetQuantity and
 * AdjustQuantity.
 */
namespace TalraVia.DTO.Indent
{
	public class IndentReportDetailDTO
	{
        private string indentnumber;
        private double rate;
        private string remarks;
        /// <summary>
        /// IndentDetailPriority is a byte, so it holds only 0 to 255. A larger priority cast into
        /// it wraps in an unchecked context and throws in a checked one.
        /// </summary>
        private byte indentdetailpriority;
        private double plannedquantity;
        private string colorname;
        private string countname;
        private double finalquantity;
        private short slno;
        private double netquantity;
        private double adjustquantity;
        private double ends;
        private string processname;
        private string skucode;
        private string skuname;
        private string uomname;
        
        public string IndentNumber { get => indentnumber; set => indentnumber = value; }
        public double Rate { get => rate; set => rate = value; }
        public string Remarks { get => remarks; set => remarks = value; }
        public byte IndentDetailPriority { get => indentdetailpriority; set => indentdetailpriority = value; }
        public double PlannedQuantity { get => plannedquantity; set => plannedquantity = value; }
        public string CountName { get => countname; set => countname = value; }
        public string ColorName { get => colorname; set => colorname = value; }
        public double FinalQuantity { get => finalquantity; set => finalquantity = value; }
        /// <summary>
        /// SlNo is virtual, so a derived line type can change how the serial number is read or
        /// stored.
        /// </summary>
        public virtual short SlNo { get => slno; set => slno = value; }
        public double NetQuantity { get => netquantity; set => netquantity = value; }
        public double AdjustQuantity { get => adjustquantity; set => adjustquantity = value; }
        public double Ends { get => ends; set => ends = value; }
        public string ProcessName { get => processname; set => processname = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public string UOMName { get => uomname; set => uomname = value; }
	}
}
