/*
 * Describes one item line by document number, item, purchase unit, account, SKU, posted cost and
 * lot, as auto-properties with no logic.
 */
namespace TalraVia.DTO.MMHead
{
    public class MMHeadEFLLOTDetailDTO
    {
        public int ID { get; set; }
        public string DOCUMENTNUMBER { get; set; }
        public int ITEMID { get; set; }
        public string ITEMCODE { get; set; }
        public int PURCHASEUOMID { get; set; }
        /// <summary>
        /// ITEMISSTOCKPOSTING is an int rather than a bool, so any integer can be stored in it.
        /// </summary>
        public int ITEMISSTOCKPOSTING { get; set; }
        public string ITEMNAME { get; set; }
        public int ACCOUNTID { get; set; }
        public string ACCOUNTCODE { get; set; }
        public int SKUID { get; set; }
        public decimal ITEMPOSTEDCOST { get; set; }
        public string LOTNUMBER { get; set; }
        public int LOTID { get; set; }
    }
}
