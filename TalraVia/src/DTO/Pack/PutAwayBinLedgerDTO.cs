/*
 * Carries one put-away posting into a bin. It holds the organisation, period and transaction type,
 * the source document with its detail line and serial, and the item, SKU, lot, pack and pack
 * number. It also holds the document's good quantity and the target bin with its own serial. The
 * per-bin quantities come as strings, one overall and one for each of the good, rejected, rework
 * and other categories, while DocGoodQuantity is a decimal. Nothing here converts or checks them.
 */
namespace TalraVia.DTO.Pack
{
    using System;

    public class PutAwayBinLedgerDTO
    {
        #region Constructor
        public PutAwayBinLedgerDTO()
        {
        }
        #endregion

        private int ouid;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        private int periodid;
        public int PeriodId
        {
            get { return periodid; }
            set { periodid = value; }
        }

        private int biztransactiontypeid;
        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private string documnetnumber;
        public string DocumnetNumber
        {
            get { return documnetnumber; }
            set { documnetnumber = value; }
        }

        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        private int documentdetailid;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        private short slno;
        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private int lotid;
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        private int packid;
        public int PackId
        {
            get { return packid; }
            set { packid = value; }
        }

        private int packnumberid;
        public int PackNumberId
        {
            get { return packnumberid; }
            set { packnumberid = value; }
        }

        /// <summary>
        /// DocGoodQuantity is a decimal, but each bin quantity below is a string. Code comparing
        /// them must parse the text first, for example with decimal.Parse, which throws
        /// ArgumentNullException on null.
        /// </summary>
        private decimal docgoodquantity;
        public decimal DocGoodQuantity
        {
            get { return docgoodquantity; }
            set { docgoodquantity = value; }
        }

        private int binid;
        public int BinId
        {
            get { return binid; }
            set { binid = value; }
        }

        /// <summary>
        /// BinSlNo and SlNo are both short, capping each at 32767.
        /// </summary>
        private short binslno;
        public short BinSlNo
        {
            get { return binslno; }
            set { binslno = value; }
        }

        private string binquantity;
        public string BinQuantity
        {
            get { return binquantity; }
            set { binquantity = value; }
        }

        /// <summary>
        /// StockPostType is a byte, so only 0 to 255 fit. Assigning from an int needs an explicit
        /// cast, which in an unchecked context keeps only the low eight bits of larger values.
        /// </summary>
        private byte stockposttype;
        public byte StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }
        /// <summary>
        /// Both object type ids start at fixed negative values instead of zero, so a new instance
        /// already carries them unless a caller assigns others. PutAwayDTO declares the same
        /// members without an initializer, so there they start at zero.
        /// </summary>
        private int objectheadertypeid = -1899997952;
        public int ObjectHeaderTypeId
        {
            get { return objectheadertypeid; }
            set { objectheadertypeid = value; }
        }
        private int objecttypeid = -1899997854;
        public int ObjectTypeId
        {
            get { return objecttypeid; }
            set { objecttypeid = value; }
        }

        /// <summary>
        /// Four category strings sit beside BinQuantity; no member relates them to BinQuantity or
        /// to each other.
        /// </summary>
        private string goodbinquantity;
        public string GoodBinQuantity
        {
            get { return goodbinquantity; }
            set { goodbinquantity = value; }
        }

        private string rejectedbinquantity;
        public string RejectedBinQuantity
        {
            get { return rejectedbinquantity; }
            set { rejectedbinquantity = value; }
        }

        private string reworkbinquantity;
        public string ReworkBinQuantity
        {
            get { return reworkbinquantity; }
            set { reworkbinquantity = value; }
        }

        private string otherbinquantity;
        public string OtherBinQuantity
        {
            get { return otherbinquantity; }
            set { otherbinquantity = value; }
        }
    }

}
