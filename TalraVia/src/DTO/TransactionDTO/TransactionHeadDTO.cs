/*
 * Holds a transaction header and its tail lines as two plain get/set containers with no logic.
 * TransactionHeadDTO carries class, subclass and voucher type ids, a voucher date and number and
 * an item id, and holds its lines in TransactionTailDTOs. Each TransactionTailDTO carries its own
 * id, a head id, a serial number, an item name, a whole-number quantity and remarks. No code here
 * copies TransactionHeadId into a line's TransactionTailHeadId.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.TransactionDTO
{
     public class TransactionHeadDTO
    {
        private int transactionheadid;

        public int TransactionHeadId
        {
            get { return transactionheadid; }
            set { transactionheadid = value; }
        }
        private int transactionheadclassid;

        public int TransactionHeadClassId
        {
            get { return transactionheadclassid; }
            set { transactionheadclassid = value; }
        }
        private int transactionheadsubclassid;

        public int TransactionHeadSubClassId
        {
            get { return transactionheadsubclassid; }
            set { transactionheadsubclassid = value; }
        }
        private int transactionheadvouchertypeid;

        public int TransactionHeadVoucherTypeId
        {
            get { return transactionheadvouchertypeid; }
            set { transactionheadvouchertypeid = value; }
        }
        private DateTime transactionheadvdate;

        /// <summary>
        /// Defaults to DateTime.MinValue when never assigned, not null.
        /// </summary>
        public DateTime TransactionHeadVdate
        {
            get { return transactionheadvdate; }
            set { transactionheadvdate = value; }
        }
        private string transactionheadvino;

        public string TransactionHeadVino
        {
            get { return transactionheadvino; }
            set { transactionheadvino = value; }
        }
        private int transactionheaditemid;

        public int TransactionHeadItemId
        {
            get { return transactionheaditemid; }
            set { transactionheaditemid = value; }
        }
        /// <summary>
        /// Starts as an empty list, so tail lines can be added to a new header at once. The setter
        /// stores the given reference, so the caller and the header share one list, and it accepts
        /// null, after which Add throws NullReferenceException.
        /// </summary>
        private List<TransactionTailDTO> transactiontaildtos = new List<TransactionTailDTO>();
         public List<TransactionTailDTO> TransactionTailDTOs
     {
         get { return transactiontaildtos; }
         set { transactiontaildtos = value; }
     }
    }
     public class TransactionTailDTO
     {
         private int transactiontailid;

         public int TransactionTailId
         {
             get { return transactiontailid; }
             set { transactiontailid = value; }
         }
         private int transactiontailheadid;

         public int TransactionTailHeadId
         {
             get { return transactiontailheadid; }
             set { transactiontailheadid = value; }
         }
         /// <summary>
         /// Serial as a short, so at most 32767 numbered lines fit.
         /// </summary>
         private short transactiontailslno;

         public short TransactionTailSlno
         {
             get { return transactiontailslno; }
             set { transactiontailslno = value; }
         }
      
         private string transactiontailitemname;

         public string TransactionTailItemName
         {
             get { return transactiontailitemname; }
             set { transactiontailitemname = value; }
         }
         /// <summary>
         /// A long holds whole numbers only, so a fractional quantity such as 2.5 cannot be stored
         /// here without being rounded or truncated first.
         /// </summary>
         private long transactiontailquantity;

         public long TransactionTailQuantity
         {
             get { return transactiontailquantity; }
             set { transactiontailquantity = value; }
         }
         private string transactiontailremarks;

         public string TransactionTailRemarks
         {
             get { return transactiontailremarks; }
             set { transactiontailremarks = value; }
         }
     }
}
