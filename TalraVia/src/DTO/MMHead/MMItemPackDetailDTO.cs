/*
 * Carries one pack-level line of a document: the document and detail line it belongs to, its
 * transaction type, the pack, lot and bin numbers, the item and SKU, and a quantity. Each property
 * only reads or writes its private field with no checks. Unset strings read null, unset ids and
 * Quantity read 0, and DocumentDate reads DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// DocumentId and DocumentDetailId are stored separately, so a row names both the document and
    /// the line within it. Nothing here checks that the two agree.
    /// </summary>
    public class MMItemPackDetailDTO
    {
        private int slno;
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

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

        private int biztransactiontypeid;
        public int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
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
        /// Packnumber, LotNumber and BINNumber are independent strings with no format check, and
        /// any of them reads null until it is set.
        /// </summary>
        private string packnumber;
        public string Packnumber
        {
            get { return packnumber; }
            set { packnumber = value; }
        }

        private string lotnumber;
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        private string binnumber;
        public string BINNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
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

        /// <summary>
        /// Quantity is a decimal, so fractional amounts are kept exactly, and negative values are
        /// accepted as given.
        /// </summary>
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

    }
}
