/*
 * Holds one document line broken down by reason: rejected, rework and good quantities with a
 * reason code, name and remarks. It also carries the item, UOM, SKU, SKU process, stock post type,
 * posted cost and rates. All members are plain stored properties over private fields, with no
 * checks and no derived values. Unset numbers read 0, unset strings read null and DocumentDate
 * reads DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMItemReasonDetailDTO
    {
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private int documentdetailid;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        /// <summary>
        /// The rejected, rework and good quantities are three separate decimals. Nothing here
        /// requires them to add up to TransactionActualQuantity, and any of them may be zero or
        /// negative.
        /// </summary>
        private decimal reasonrejectedquantity;
        public decimal ReasonRejectedQuantity
        {
            get { return reasonrejectedquantity; }
            set { reasonrejectedquantity = value; }
        }

        private decimal reasonreworkquantity;
        public decimal ReasonReworkQuantity
        {
            get { return reasonreworkquantity; }
            set { reasonreworkquantity = value; }
        }

        private decimal reasongoodqiantity;
        public decimal ReasonGoodQiantity
        {
            get { return reasongoodqiantity; }
            set { reasongoodqiantity = value; }
        }

        /// <summary>
        /// ItemReasonRemarks, ReasonRemarks and Remarks are three distinct fields, so text written
        /// to one is not seen through the others.
        /// </summary>
        private string itemreasonremarks;
        public string ItemReasonRemarks
        {
            get { return itemreasonremarks; }
            set { itemreasonremarks = value; }
        }

        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private string reasoncode;
        public string ReasonCode
        {
            get { return reasoncode; }
            set { reasoncode = value; }
        }

        private string reasonname;
        public string ReasonName
        {
            get { return reasonname; }
            set { reasonname = value; }
        }

        private string reasonremarks;
        public string ReasonRemarks
        {
            get { return reasonremarks; }
            set { reasonremarks = value; }
        }

        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        /// <summary>
        /// StockPostType is a byte, so it can hold only 0 to 255, and an int source has to be
        /// narrowed before assignment.
        /// </summary>
        private byte stockposttype;
        public byte StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }

        /// <summary>
        /// ItemPostedCost, Rate and RateFC are stored separately, and this class never converts
        /// Rate and RateFC into each other.
        /// </summary>
        private decimal itempostedcost;
        public decimal ItemPostedCost
        {
            get { return itempostedcost; }
            set { itempostedcost = value; }
        }

        private decimal rate;
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        private decimal ratefc;
        public decimal RateFC
        {
            get { return ratefc; }
            set { ratefc = value; }
        }

        /// <summary>
        /// TransactionActualQuantity is the only quantity here that is not tied to a reason. It is
        /// a separate decimal from the three reason quantities and is not derived from them.
        /// </summary>
        private decimal transactionactualquantity;
        public decimal TransactionActualQuantity
        {
            get { return transactionactualquantity; }
            set { transactionactualquantity = value; }
        }

        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// The UOM, SKU and SKU process groups each pair an int id with a code and a name. The id
        /// and the text are set independently, so nothing keeps them describing the same record.
        /// </summary>
        private int uomid;
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        private string uomcode;
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        private string uomname;
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        private int skuprocessid;
        public int SKUProcessId
        {
            get { return skuprocessid; }
            set { skuprocessid = value; }
        }

        private string skuprocesscode;
        public string SKUProcessCode
        {
            get { return skuprocesscode; }
            set { skuprocesscode = value; }
        }

        private string skuprocessname;
        public string SKUProcessName
        {
            get { return skuprocessname; }
            set { skuprocessname = value; }
        }

    }
}
