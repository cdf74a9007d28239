/*
 * Holds a lot header with its list of LotDetailDTO rows and three temporary decimal quantities,
 * and declares two small mutable structs that carry a lot id, number and date for pick lists, one
 * of them with four more text fields. The header covers number, item, SKU, dates, process, type,
 * audit fields, status, version, MRP rate and posted cost. Field initializers give each new LotDTO
 * -1 for its item, SKU, process and lot type ids, the current UTC time as lot date, empty remarks
 * and its own empty detail list. All properties are plain get/set pairs with no checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using TalraVia.DTO.LotDetail;

namespace TalraVia.DTO.Lot
{
    /// <summary>
    /// A reference type: passing a LotDTO around shares one instance, so a change made through any
    /// reference, including to its detail list, is seen by every holder.
    /// </summary>
    public class LotDTO
    {

        private int lotid;
        private string lotlotnumber;
        /// <summary>
        /// Item, SKU, process and lot type ids read -1 until assigned, not 0; their matching code
        /// and name strings stay null, not empty.
        /// </summary>
        private int itemid = -1;
        private string itemcode;
        private string itemname;
        private int skuid = -1;
        private string skucode;
        private string skuname;
        /// <summary>
        /// DateTime.UtcNow is read once per instance as the object is built, so two LotDTOs made a
        /// moment apart get different dates, and the value has Kind Utc; assigning a local time
        /// through LotLotDate replaces it without any conversion.
        /// </summary>
        private DateTime lotlotdate = DateTime.UtcNow;
        /// <summary>
        /// With no expiry given, the lot is treated as expiring on the last day of year 9999, so it
        /// sorts after any real expiry date. The date is built from its year, month and day, in
        /// the constructor of every new LotDTO.
        /// </summary>
        private DateTime lotlotexpirydate = new DateTime(9999, 12, 31);

        /// <summary>
        /// Remarks start empty, not null, unlike the other string fields of this class.
        /// </summary>
        private string lotremarks = "";

        private int processid = -1;
        private string processcode;
        private string processname;

        private int lottypeid = -1;

        private string lottypename;
        /// <summary>
        /// Audit fields have no initializer: the created and modified ids read 0 and the dates
        /// DateTime.MinValue until a caller sets them; nothing in this class stamps them on change.
        /// </summary>
        private int lotcreatedbyid;
        private DateTime lotcreatedon;

        private int lotmodifiedbyid;
        private DateTime lotmodifiedon;

        /// <summary>
        /// Status is a byte (0 to 255) and version a short (-32768 to 32767); assigning an int to
        /// either needs an explicit cast, and in the default unchecked context the cast wraps, so
        /// 256 cast to byte becomes 0.
        /// </summary>
        private byte lotstatus;

        private short lotversion;
        /// <summary>
        /// MRP rate and item posted cost are double while the temporary quantities are decimal;
        /// combining them in arithmetic needs an explicit conversion one way or the other.
        /// </summary>
        private double lotmrprate;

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

        public string LotLotNumber
        {
            get
            {
                return lotlotnumber;
            }
            set
            {
                lotlotnumber = value;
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

        public string SKUCode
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

        public DateTime LotLotDate
        {
            get
            {
                return lotlotdate;
            }
            set
            {
                lotlotdate = value;
            }
        }

        public DateTime LotLotExpiryDate
        {
            get
            {
                return lotlotexpirydate;
            }
            set
            {
                lotlotexpirydate = value;
            }
        }

        public string LotRemarks
        {
            get
            {
                return lotremarks;
            }
            set
            {
                lotremarks = value;
            }
        }

        public int ProcessId
        {
            get
            {
                return processid;
            }
            set
            {
                processid = value;
            }
        }

        public string ProcessCode
        {
            get
            {
                return processcode;
            }
            set
            {
                processcode = value;
            }
        }

        public string ProcessName
        {
            get
            {
                return processname;
            }
            set
            {
                processname = value;
            }
        }

        public int LotTypeId
        {
            get
            {
                return lottypeid;
            }
            set
            {
                lottypeid = value;
            }
        }

        public string LotTypeName
        {
            get
            {
                return lottypename;
            }
            set
            {
                lottypename = value;
            }
        }

        public int LotCreatedById
        {
            get
            {
                return lotcreatedbyid;
            }
            set
            {
                lotcreatedbyid = value;
            }
        }

        public DateTime LotCreatedOn
        {
            get
            {
                return lotcreatedon;
            }
            set
            {
                lotcreatedon = value;
            }
        }

        public int LotModifiedById
        {
            get
            {
                return lotmodifiedbyid;
            }
            set
            {
                lotmodifiedbyid = value;
            }
        }

        public DateTime LotModifiedOn
        {
            get
            {
                return lotmodifiedon;
            }
            set
            {
                lotmodifiedon = value;
            }
        }

        public byte LotStatus
        {
            get
            {
                return lotstatus;
            }
            set
            {
                lotstatus = value;
            }
        }

        public short LotVersion
        {
            get
            {
                return lotversion;
            }
            set
            {
                lotversion = value;
            }
        }

        /// <summary>
        /// Returns the list held by the object itself, not a copy, so Add or Remove on the returned
        /// list changes this lot's details; the setter swaps in a whole new list and accepts null,
        /// after which the getter returns null.
        /// </summary>
        public List<LotDetailDTO> LotDetailArray
        {
            get
            {
                return lotdetail;
            }
            set
            {
                lotdetail = value;
            }
        }

        public double LotMRPRate
        {
            get
            {
                return lotmrprate;
            }
            set
            {
                lotmrprate = value;
            }
        }
        /// <summary>
        /// The three Temp values have no initializer and start at 0; nothing in this class fills
        /// them from the detail list, so each holds whatever a caller last wrote.
        /// </summary>
        private decimal templotstock;
        public decimal TempLotStock 
        {
            get 
            {
                return templotstock;
            }
            set 
            {
                templotstock = value;
            }
        }

        private decimal templotnetquantity;
        public decimal TempLotNetQuantity
        {
            get
            {
                return templotnetquantity;
            }
            set
            {
                templotnetquantity = value;
            }
        }
        private decimal tempgoodquantity;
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
        /// <summary>
        /// Declared after the property that reads it; C# runs all field initializers before any
        /// constructor body, so LotDetailArray already returns an empty list on a new instance.
        /// </summary>
        private List<LotDetailDTO> lotdetail = new List<LotDetailDTO>();

        /// <summary>
        /// An explicit 0.0, the same value a double field gets by default.
        /// </summary>
        private double lotitempostedcost = 0.0;

        public double LotItemPostedCost 
        {
            get
            {
                return lotitempostedcost;
            }
            set 
            {
                lotitempostedcost = value;
            }
        }
    }

    /// <summary>
    /// A struct, so assigning it or reading it out of a list yields a copy: setting Id on that copy
    /// leaves the stored element unchanged, and setting a property directly through a List indexer
    /// does not compile. default(LotPicklistDTO) gives Id 0, a null LotNumber and
    /// DateTime.MinValue.
    /// </summary>
    public struct LotPicklistDTO
    {
        int id;
        string lotnumber;
        DateTime lotdate;

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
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

        public DateTime LotDate
        {
            get
            {
                return lotdate;
            }
            set
            {
                lotdate = value;
            }
        }
    }

    /// <summary>
    /// Repeats the three fields of LotPicklistDTO rather than containing one, so neither struct
    /// converts to the other; copying between them means assigning Id, LotNumber and LotDate one by
    /// one. The four extra strings are null in a default instance.
    /// </summary>
    public struct LotPicklistWithInfoDTO
    {
        int id;
        string lotnumber;
        DateTime lotdate;
        string dgsetslno;
        string engine;
        string alternater;
        string cpnl;
 

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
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

        public DateTime LotDate
        {
            get
            {
                return lotdate;
            }
            set
            {
                lotdate = value;
            }
        }

        public string DGSETSLNO
        {
            get
            {
                return dgsetslno;
            }
            set
            {
                dgsetslno = value;
            }
        }

        public string Engine
        {
            get
            {
                return engine;
            }
            set
            {
                engine = value;
            }
        }

        public string Alternater
        {
            get
            {
                return alternater;
            }
            set
            {
                alternater = value;
            }
        }

        public string CPNL
        {
            get
            {
                return cpnl;
            }
            set
            {
                cpnl = value;
            }
        }
    }

}
