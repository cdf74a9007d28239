/*
 * Holds one pending pick-list line for a lot. It carries the pick list's id, number, pack and
 * dates; the SKU, item and OU it belongs to; the picked quantities; the good, other, marked-good
 * and available lot quantities with rate and cost; and several descriptive strings. It has only
 * fields and plain, non-virtual properties, and no logic.
 */
using System;

namespace TalraVia.DTO.LotDetail
{
    public class LotDetailPendingPicklistDTO
    {
        /// <summary>
        /// lotpicklistpackid starts at 0 while skuid, itemid and ouid start at -1, and
        /// lotpicklistpackname starts as "NONE", so a new line reads as having pack id 0 named
        /// NONE.
        /// </summary>
        private int lotpicklistid;
        private string lotpicklistnumber;
        private int lotpicklistpackid;
        private string lotpicklistpackname = "NONE";
        private DateTime lotpicklistdate;
        private DateTime lotpicklistexpirydate;
        private int skuid = -1;
        private int itemid = -1;
        private int ouid = -1;
        /// <summary>
        /// The pick-list quantities are double, while the good, other, marked-good and available
        /// quantities and the rate and cost are decimal. Copying between the two groups needs an
        /// explicit cast, and a double outside decimal's range throws OverflowException.
        /// </summary>
        private double lotdetailpicklistquantity;
        private double lotdetailpicklistpackquantity;
        //For Marketing
        private decimal goodquantity;
        //For Others
        private decimal otherquantity;
        private decimal markedgoodquantity;
        private decimal availablelotquantity;
        
        private decimal mrprate;
        private decimal lotpostedcost;

        /// <summary>
        /// These strings have no initializer and stay null until set, unlike the pack name, which
        /// starts as "NONE".
        /// </summary>
        private string productcode;
        private string dgsetslno;
        private string krm;
        private string engine;
        private string alternater;
        private string cpnl;

        public int LotPicklistId { get { return lotpicklistid; } set { lotpicklistid = value; } }
        public string LotPicklistNumber { get { return lotpicklistnumber; } set { lotpicklistnumber = value; } }
        public int LotPicklistPackId { get { return lotpicklistpackid; } set { lotpicklistpackid = value; } }
        public string LotPicklistPackName { get { return lotpicklistpackname; } set { lotpicklistpackname = value; } }
        public DateTime LotPicklistDate { get { return lotpicklistdate; } set { lotpicklistdate = value; } }
        public DateTime LotPicklistExpiryDate { get { return lotpicklistexpirydate; } set { lotpicklistexpirydate = value; } }
        public double LotDetailPicklistQuantity { get { return lotdetailpicklistquantity; } set { lotdetailpicklistquantity = value; } }
        public double LotDetailPicklistPackQuantity { get { return lotdetailpicklistpackquantity; } set { lotdetailpicklistpackquantity = value; } }
        //For Marketing
        public decimal GoodQuantity { get { return goodquantity; } set { goodquantity = value; } }
        public int SkuId { get { return skuid; } set { skuid = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public int OUId { get { return ouid; } set { ouid = value; } }
        //For Others
        public decimal OtherQuantity { get { return otherquantity; } set { otherquantity = value; } }
        public decimal MarkedGoodQuantity { get { return markedgoodquantity; } set { markedgoodquantity = value; } }
        public decimal AvailableLotQuantity { get { return availablelotquantity; } set { availablelotquantity = value; } }
        public decimal MRPRate { get { return mrprate; } set { mrprate = value; } }
        public decimal LotPostedCost { get { return lotpostedcost; } set { lotpostedcost = value; } }

        public string ProductCode { get { return productcode; } set { productcode = value; } }
        public string DGSETSLNO { get { return dgsetslno; } set { dgsetslno = value; } }
        public string KRM { get { return krm; } set { krm = value; } }
        public string Engine { get { return engine; } set { engine = value; } }
        public string Alternater { get { return alternater; } set { alternater = value; } }
        public string CPNL { get { return cpnl; } set { cpnl = value; } }
    }
}
