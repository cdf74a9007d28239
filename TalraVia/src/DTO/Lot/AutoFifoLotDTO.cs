/*
 * Carries one lot's item, SKU, store, lot, cost, expiry, stock and unit-of-measure values as a bag
 * of mutable fields. Every property is a plain get/set pair over a private field, so nothing is
 * validated, computed or kept consistent between properties. Whoever fills an instance decides
 * whether LotQuantity, LotStock and PostedCost agree, and reading a property never changes state.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace TalraVia.DTO.Lot
{
    /// <summary>
    /// Quantity, cost and stock are decimal, so sums over many lots stay exact in base ten; copying
    /// them into the double-typed margin DTOs needs an explicit cast, which can round.
    /// </summary>
    public class AutoFifoLotDTO
    {
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skuname;
        private int ouid;
        private int storeid;
        private int lotid;
        private int lotdetailid;
        /// <summary>
        /// Starts as an empty string rather than null, so LotNumber read before any set can be
        /// compared or have members such as Length called on it without a null check; a caller can
        /// still assign null.
        /// </summary>
        private string lotnumber = "";
        private decimal lotquantity;
        private decimal postedcost;
        /// <summary>
        /// An int, not a bool: any integer can be stored, and the property does not check which
        /// values count as tracking on.
        /// </summary>
        private int isexpirytrackingrequired;
        /// <summary>
        /// Unset, this holds DateTime.MinValue (year 1), while an unset LotDTO expiry is year 9999,
        /// so a lot copied across without its expiry moves from sorting last by expiry to sorting
        /// first.
        /// </summary>
        private DateTime lotexpirydate;
        private decimal lotstock;
        private int uomid;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// Starts at -1 while every other int field here starts at 0, so a DocumentDetailId of -1
        /// shows the property was never assigned, as long as callers never store -1 themselves.
        /// </summary>
        private int documentdetailid = -1;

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

        public int SKUId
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

        public string SKUName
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

        public int OUId
        {
            get
            {
                return ouid;
            }
            set
            {
                ouid = value;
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

        public int LotId
        {
            get
            {
                return lotid;
            }
            set
            {
                lotid = value;
            }
        }

        public int LotDetailId
        {
            get
            {
                return lotdetailid;
            }
            set
            {
                lotdetailid = value;
            }
        }

        public string LotNumber
        {
            get
            {
                return lotnumber;
            }
            set
            {
                lotnumber = value;
            }
        }

        public decimal LotQuantity
        {
            get
            {
                return lotquantity;
            }
            set
            {
                lotquantity = value;
            }
        }

        public decimal PostedCost
        {
            get
            {
                return postedcost;
            }
            set
            {
                postedcost = value;
            }
        }

        public int IsExpiryTrackingRequired
        {
            get
            {
                return isexpirytrackingrequired;
            }
            set
            {
                isexpirytrackingrequired = value;
            }
        }

        public DateTime LotExpiryDate
        {
            get
            {
                return lotexpirydate;
            }
            set
            {
                lotexpirydate = value;
            }
        }

        public decimal LotStock
        {
            get
            {
                return lotstock;
            }
            set
            {
                lotstock = value;
            }
        }

        public int UomId
        {
            get
            {
                return uomid;
            }
            set
            {
               uomid = value;
            }
        }

        public string UomCode
        {
            get
            {
                return uomcode;
            }
            set
            {
                uomcode = value;
            }
        }

        public string UomName
        {
            get
            {
                return uomname;
            }
            set
            {
                uomname = value;
            }
        }

        public int DocumentDetailId
        {
            get
            {
                return documentdetailid;
            }
            set
            {
                documentdetailid = value;
            }
        }
    }

}
