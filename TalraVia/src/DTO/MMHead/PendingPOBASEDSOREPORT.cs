/*
 * Holds one report row per item and SKU with received, SO, demand, supply and net supply-demand
 * quantities. It derives from ReportPaginationDTO, so rows carry that base type's members too, and
 * the expression-bodied properties only read and write the private fields.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    public class PendingPOBASEDSOREPORT : ReportPaginationDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private decimal receivedquantity;
        private decimal soquantity;
        private decimal demandquantity;
        /// <summary>
        /// netsupplydemand is a stored value; it is not calculated from supplyquantity and
        /// demandquantity here, so changing either leaves it unchanged.
        /// </summary>
        private decimal netsupplydemand;
        private decimal supplyquantity;

        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public decimal ReceivedQuantity { get => receivedquantity; set => receivedquantity = value; }
        public decimal SOQuantity { get => soquantity; set => soquantity = value; }
        public decimal DemandQuantity { get => demandquantity; set => demandquantity = value; }
        public decimal SupplyQuantity { get => supplyquantity; set => supplyquantity = value; }
        public decimal NetSupplyDemand { get => netsupplydemand; set => netsupplydemand = value; }
    }
}
