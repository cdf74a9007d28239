/*
 * Holds, as a value type, a document's number, date and reference, an item and SKU, object header
 * and allocation ids, a transaction type, and two decimal quantities. Each property only stores
 * and returns its field.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.DTO.StockReservation
{
    /// <summary>
    /// As a struct, every assignment or method argument copies all fields, and setting a property
    /// on a copy leaves the original alone. On a List of these, writing list[i].ItemId = 5 does not
    /// compile because the indexer returns a copy, so callers must read the element, change it and
    /// store it back.
    /// </summary>
    public struct StockReservationSelectDTO
    {
        /// <summary>
        /// Both default(StockReservationSelectDTO) and new StockReservationSelectDTO() give null
        /// strings, zero ids and quantities, and DateTime.MinValue dates. An instance itself can
        /// never be null.
        /// </summary>
        private string documentnumber;
        private DateTime documentdate;
        private string referencenumber;
        private DateTime referencedate;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// ObjectHeaderTypeId, ObjectHeaderId and AllotedAllocationId are plain ints with no codes
        /// or names beside them. The item, SKU and transaction type, by contrast, also carry a code
        /// and name.
        /// </summary>
        private int objectheadertypeid;
        private int objectheaderid;
        private int allotedallocationid;
        /// <summary>
        /// The transaction type's code and name are independent of its id, so setting
        /// BiztransactionTypeId alone leaves them as they were.
        /// </summary>
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        /// <summary>
        /// The two Temp quantities are decimals with no link between them in this code, so
        /// TempReservedQuantity may exceed TempGoodQuantity without complaint.
        /// </summary>
        private decimal tempgoodquantity;
        private decimal tempreservedquantity;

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
        public int ObjectHeaderTypeId
        {
            get
            {
                return objectheadertypeid;
            }
            set
            {
                objectheadertypeid = value;
            }
        }
        public int ObjectHeaderId
        {
            get
            {
                return objectheaderid;
            }
            set
            {
                objectheaderid = value;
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
        public decimal TempGoodQuantity
        {
            get
            {
                return tempgoodquantity;
            }
            set
            {
                tempgoodquantity = value;
            }
        }
        public decimal TempReservedQuantity
        {
            get
            {
                return tempreservedquantity;
            }
            set
            {
                tempreservedquantity = value;
            }
        }


    }
}
