/*
 * Holds one pack-number row for a pick list: the pack and lot as id-plus-text pairs, a quantity
 * and remarks, the SKU, and three weights. It only stores values; nothing ties the weights
 * together or checks the quantity.
 */
namespace TalraVia.DTO.Pack
{
    public class PackNumberLotPicklistDTO
    {
        public PackNumberLotPicklistDTO()
        { }

        private int packnumberid;
        public int PackNumberId
        {
            get { return packnumberid; }
            set { packnumberid = value; }
        }
        private string packnumber;
        public string PackNumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }
        private int lotid;
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }
        private string lotnumber;
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }
        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        /// <summary>
        /// NetWeight, GrossWeight and TareWeight are stored separately, and no member derives one
        /// from the others. A row with gross 12.5 and tare 0.5 keeps whatever net was assigned, not
        /// necessarily 12.0.
        /// </summary>
        private decimal netweight;
        public decimal NetWeight
        {
            get { return netweight; }
            set { netweight = value; }
        }
        private decimal grossweight;
        public decimal GrossWeight
        {
            get { return grossweight; }
            set { grossweight = value; }
        }
        private decimal tareweight;
        public decimal TareWeight
        {
            get { return tareweight; }
            set { tareweight = value; }
        }
    }
}
