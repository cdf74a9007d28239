/*
 * Holds one row of input for an MRP pass: the detail line id, item and SKU, lead time, lot size,
 * make-or-buy byte, due date, total quantity, low level code, BOM type and two markers. Fields are
 * plain stores, and only IsProcess has a non-zero starting value.
 */
using System;
namespace TalraVia.DTO.MasterSchedule
{
    public class MasterScheduleMRPDTO
    {
        private int masterscheduledetailid;
        public int MasterScheduleDetailId
        {
            get { return masterscheduledetailid; }
            set { masterscheduledetailid = value; }
        }
        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        /// <summary>
        /// A short, so lead time ranges from -32768 to 32767. Nothing here rejects a negative
        /// value.
        /// </summary>
        private short leadtime;
        public short LeadTime
        {
            get { return leadtime; }
            set { leadtime = value; }
        }
        /// <summary>
        /// A double, so a lot size of 0 is stored as is. Any division by it is left to the reader.
        /// </summary>
        private double lotsize;
        public double LotSize
        {
            get { return lotsize; }
            set { lotsize = value; }
        }
        private byte makeorbuy;
        public byte MakeOrBuy
        {
            get { return makeorbuy; }
            set { makeorbuy = value; }
        }
        private DateTime dateto;
        public DateTime DateTo
        {
            get { return dateto; }
            set { dateto = value; }
        }
        private double totalquantity;
        public double TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }
        /// <summary>
        /// A byte, so the code ranges from 0 to 255.
        /// </summary>
        private byte lowlevelcode;
        public byte LowLevelCode
        {
            get { return lowlevelcode; }
            set { lowlevelcode = value; }
        }
        /// <summary>
        /// Starts at 1, so a row built without setting this reads 1, not the byte default 0.
        /// </summary>
        private byte isprocess = 1;
        public byte IsProcess
        {
            get { return isprocess; }
            set { isprocess = value; }
        }
        /// <summary>
        /// Set to 0 explicitly, which equals the int default. It is an int here but a byte on
        /// MasterScheduleDTO.
        /// </summary>
        private int demandtype =0;
        public int DemandType
        {
            get { return demandtype; }
            set { demandtype = value; }
        }
        private int skuid;
        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private byte bomtype;
        public byte BomType
        {
            get { return bomtype; }
            set { bomtype = value; }
        }
    }
}
