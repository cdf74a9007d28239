/*
 * Holds one material line under an indent detail as public fields. The line carries the process
 * and level, the item or SKU used, required, total, net, adjusted and final quantities with a
 * waste percentage, and UOM and remarks.
 */
namespace TalraVia.DTO.Indent
{
    public class IndentForAmendmentMaterialDTO
    {
        public int INDENTMATERIALID;
        public int INDENTDETAILID;
        public int SLNO;
        public int PROCESSID;
        public string PROCESSNAME;
        public int LEVEL;
        public int PROCESSFORITEMID;
        public decimal PROCESSFORQTY;
        public int MATERIALSLNO;
        public int ITEMID;
        public string ITEMNAME;
        public int TYPE;
        public int SKUID;
        public string SKUNAME;
        public decimal REQUIREDQUANTITY;
        public decimal MATERIALREQUIREDPER;
        public decimal TOTALQUANTITY;
        public decimal WASTEPERCENTAGE;
        /// <summary>
        /// NETQUANTITY and FINALQUANTITY are plain fields; nothing here applies WASTEPERCENTAGE or
        /// ADJUSTQUANTITY to compute them.
        /// </summary>
        public decimal NETQUANTITY;
        public int UOMID;
        public string UOMNAME;
        public string REMARKS;
        public decimal ADJUSTQUANTITY;
        public decimal FINALQUANTITY;
        public int TYPEOFDATA;
        public decimal ENDS;
    }
}
