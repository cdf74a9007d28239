/*
 * Holds one SKU row made of a serial number, filter type, SKU id, code and name, process id, and
 * two decimal values. Each value is stored and returned unchanged by its property.
 */
namespace TalraVia.DTO.Item
{
    public class SKUGenerateDTO
    {
        private int slno;
        private int filtertype;
        private int skuid;
        private string skucode;
        private string skuname;
        private int processid;
        /// <summary>
        /// D1 and D2 are decimal, and they read 0 when never assigned.
        /// </summary>
        private decimal d1;
        private decimal d2;

        public int SlNo { get => slno; set => slno = value; }
        public int FilterType { get => filtertype; set => filtertype = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public int ProcessId { get => processid; set => processid = value; }

        public decimal D1 { get => d1; set => d1 = value; }
        public decimal D2 { get => d2; set => d2 = value; }
    }
}
