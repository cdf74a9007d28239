/*
 * Holds one row of reservation data. It carries a free Type text, the allocation, transaction
 * class and type, document and reference numbers and dates, the party, item, SKU and store, then
 * three groups of decimal quantities for stock, reservation and pending amounts. Every property
 * only stores and returns its field. None of the quantities is computed from another, so each row
 * shows exactly what its producer assigned.
 */
using System;

namespace TalraVia.DTO.StockReservation
{
    public class StockReservationGridDTO
    {
        /// <summary>
        /// Type is a free string that is null on a new row, and no list of allowed values is
        /// checked.
        /// </summary>
        private string type;
        /// <summary>
        /// A row's AllotedAllocationId is independent of the owning StockReservationDetailDTO's
        /// value of the same name.
        /// </summary>
        private int allotedallocationid;
        /// <summary>
        /// Transaction class and transaction type each come as id, code and name, and setting one
        /// id leaves its code and name unchanged.
        /// </summary>
        private int biztransactionclassid;
        private string biztransactionclasscode;
        private string biztransactionclassname;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        /// <summary>
        /// Document and reference numbers start null, and their dates start at DateTime.MinValue,
        /// so a row without a document still reports that date rather than no date.
        /// </summary>
        private string documentnumber;
        private DateTime documentdate;
        private string referencenumber;
        private DateTime referencedate;
        /// <summary>
        /// Party, item, SKU and store follow the same id, code and name pattern, with 0 and null on
        /// a new row.
        /// </summary>
        private int partyid;
        private string partycode;
        private string partyname;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int storeid;
        private string storecode;
        private string storename;
        /// <summary>
        /// The four stock values are separate decimals. With StockQuantity 100,
        /// StockReservedQuantity 30 and StockOtherReserved 20, StockAvailable still holds whatever
        /// was assigned to it, which is 0 on a new row.
        /// </summary>
        private decimal stockquantity;
        private decimal stockreservedquantity;
        private decimal stockotherreserved;
        /// <summary>
        /// Negative values are accepted here and in every other quantity, since no setter checks
        /// the sign.
        /// </summary>
        private decimal stockavailable;
        /// <summary>
        /// ReservedForStock and ReservedForDocument are stored independently of the stock and
        /// pending groups. Nothing here keeps them within StockAvailable or PendingAvailable.
        /// </summary>
        private decimal reservedforstock;
        private decimal reservedfordocument;
        /// <summary>
        /// The pending group repeats the pattern: PendingQuanity, PendingReserved and
        /// PendingAvailable are each only what the caller set.
        /// </summary>
        private decimal pendingquanity;
        private decimal pendingreserved;
        private decimal pendingavailable;

        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        public int AllotedAllocationId
        {
            get
            {
                return allotedallocationid;
            }
            set
            {
                allotedallocationid = value;
            }
        }
        public int BiztransactionClassId
        {
            get
            {
                return biztransactionclassid;
            }
            set
            {
                biztransactionclassid = value;
            }
        }
        public string BiztransactionClassCode
        {
            get
            {
                return biztransactionclasscode;
            }
            set
            {
                biztransactionclasscode = value;
            }
        }
        public string BiztransactionClassName
        {
            get
            {
                return biztransactionclassname;
            }
            set
            {
                biztransactionclassname = value;
            }
        }
        public int BiztransactionTypeId
        {
            get
            {
                return biztransactiontypeid;
            }
            set
            {
                biztransactiontypeid = value;
            }
        }
        public string BiztransactionTypeCode
        {
            get
            {
                return biztransactiontypecode;
            }
            set
            {
                biztransactiontypecode = value;
            }
        }
        public string BiztransactionTypeName
        {
            get
            {
                return biztransactiontypename;
            }
            set
            {
                biztransactiontypename = value;
            }
        }
        public string DocumentNumber
        {
            get
            {
                return documentnumber;
            }
            set
            {
                documentnumber = value;
            }
        }
        public DateTime DocumentDate
        {
            get
            {
                return documentdate;
            }
            set
            {
                documentdate = value;
            }
        }
        public string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }
            set
            {
                referencenumber = value;
            }
        }
        public DateTime ReferenceDate
        {
            get
            {
                return referencedate;
            }
            set
            {
                referencedate = value;
            }
        }
        public int PartyId
        {
            get
            {
                return partyid;
            }
            set
            {
                partyid = value;
            }
        }
        public string PartyCode
        {
            get
            {
                return partycode;
            }
            set
            {
                partycode = value;
            }
        }
        public string PartyName
        {
            get
            {
                return partyname;
            }
            set
            {
                partyname = value;
            }
        }
        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }
        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }
        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }
        public int SkuId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }
        public string SkuCode
        {
            get
            {
                return skucode;
            }
            set
            {
                skucode = value;
            }
        }
        public string SkuName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }
        public int StoreId
        {
            get
            {
                return storeid;
            }
            set
            {
                storeid = value;
            }
        }
        public string StoreCode
        {
            get
            {
                return storecode;
            }
            set
            {
                storecode = value;
            }
        }
        public string StoreName
        {
            get
            {
                return storename;
            }
            set
            {
                storename = value;
            }
        }
        public decimal StockQuantity
        {
            get
            {
                return stockquantity;
            }
            set
            {
                stockquantity = value;
            }
        }
        public decimal StockReservedQuantity
        {
            get
            {
                return stockreservedquantity;
            }
            set
            {
                stockreservedquantity = value;
            }
        }
        public decimal StockOtherReserved
        {
            get
            {
                return stockotherreserved;
            }
            set
            {
                stockotherreserved = value;
            }
        }
        public decimal StockAvailable
        {
            get
            {
                return stockavailable;
            }
            set
            {
                stockavailable = value;
            }
        }
        public decimal ReservedForStock
        {
            get
            {
                return reservedforstock;
            }
            set
            {
                reservedforstock = value;
            }
        }
        public decimal ReservedForDocument
        {
            get
            {
                return reservedfordocument;
            }
            set
            {
                reservedfordocument = value;
            }
        }
        /// <summary>
        /// The property keeps the spelling PendingQuanity, so any code binding to it by name must
        /// use that exact spelling.
        /// </summary>
        public decimal PendingQuanity
        {
            get
            {
                return pendingquanity;
            }
            set
            {
                pendingquanity = value;
            }
        }
        public decimal PendingReserved
        {
            get
            {
                return pendingreserved;
            }
            set
            {
                pendingreserved = value;
            }
        }
        public decimal PendingAvailable
        {
            get
            {
                return pendingavailable;
            }
            set
            {
                pendingavailable = value;
            }
        }


    }
}
