/*
 * Holds one row of a pending schedule report, pairing a document line with one schedule entry.
 * That means document and account identity, the item, its rate and net cost, currency, ordered and
 * pending quantities, and the schedule date, quantity and pending amount. Every member is a
 * get/set pass-through with no logic, and quantities here are Decimal rather than the double used
 * by MMScheduleDTO.
 */
using System;


namespace TalraVia.DTO.MMHead
{
    
    /// <summary>
	///	This DTO Class Represents the Object to be Transferred Between MMDAL.
	///	This Class is Used for Storing Fields of PendingScheduleReport
    ///	</summary>
	public class PendingScheduleReportDTO
    {
		#region Constructors
	
		
        /// <summary>
        /// PendingScheduleReportDTO - Default Constructor Initialises the memory for PendingScheduleReportDTO
        /// </summary>
        public PendingScheduleReportDTO()
        {

        }
		#endregion
		
        #region Declarations

		private Int32		documentid;
		private String		documentnumber;
		private DateTime	documentdate;
		private Int32		accountid;
		private String		accountcode;
		private String		accountname;
		/// <summary>
		/// Int16 is short, so values above 32767 cannot be stored without wrapping under an
		/// unchecked cast.
		/// </summary>
		private Int16		slno;
		private Int32		itemid;
		private String		itemcode;
		private String		itemname;
		/// <summary>
		/// Kept apart from itemnetcost; the class does not derive one from the other or from the
		/// quantities.
		/// </summary>
		private Decimal		rate;
        private Decimal     itemnetcost;
        /// <summary>
        /// The id is stored next to the code and name, but nothing here keeps them consistent with
        /// each other.
        /// </summary>
        private Int32       currencyid;
		private String		currencycode;
		private String		currencyname;
		/// <summary>
		/// OrderQuantity, Pending, ScheduleQuantity and SchedulePending are independent decimals.
		/// For example, SchedulePending is not computed as ScheduleQuantity minus anything.
		/// </summary>
		private Decimal		orderquantity;
		private Decimal		pending;
		/// <summary>
		/// Int64, so it can hold row numbers beyond the int range.
		/// </summary>
		private Int64		row;
		/// <summary>
		/// Reads as DateTime.MinValue until set, as documentdate does.
		/// </summary>
		private DateTime	scheduledate;
		private Decimal		schedulequantity;
		private Decimal		schedulepending;

        #endregion

        #region Properties

		public Int32 DocumentId       
		{
			get{ return documentid;}
			set{ documentid = value;}
		}	
		
		public String DocumentNumber   
		{
			get{ return documentnumber;}
			set{ documentnumber = value;}
		}	
		
		public DateTime DocumentDate    
		{
			get{ return documentdate;}
			set{ documentdate = value;}
		}	
		
		public Int32 AccountId       
		{
			get{ return accountid;}
			set{ accountid = value;}
		}	
		
		public String AccountCode      
		{
			get{ return accountcode;}
			set{ accountcode = value;}
		}	
		
		public String AccountName      
		{
			get{ return accountname;}
			set{ accountname = value;}
		}	
		
		public Int16 SlNo         
		{
			get{ return slno;}
			set{ slno = value;}
		}	
		
		public Int32 ItemId       
		{
			get{ return itemid;}
			set{ itemid = value;}
		}	

		public String ItemCode       
		{
			get{ return itemcode;}
			set{ itemcode = value;}
		}	

		public String ItemName       
		{
			get{ return itemname;}
			set{ itemname = value;}
		}	

        public Decimal Rate
		{
			get{ return rate;}
			set{ rate = value;}
		}

        public Decimal ItemNetCost
        {
            get{ return itemnetcost;}
            set{ itemnetcost = value;}
        }

        public Int32 CurrencyId       
        {
            get{ return currencyid;}
            set{ currencyid = value;}
        }	
		
        public String CurrencyCode     
		{
			get{ return currencycode;}
			set{ currencycode = value;}
		}	
		
        public String CurrencyName     
		{
			get{ return currencyname;}
			set{ currencyname = value;}
		}	
		
		public Decimal OrderQuantity     
		{
			get{ return orderquantity;}
			set{ orderquantity = value;}
		}	
		
		public Decimal Pending        
		{
			get{ return pending;}
			set{ pending = value;}
		}	
		
		public Int64 Row         
		{
			get{ return row;}
			set{ row = value;}
		}	
		
		public DateTime ScheduleDate    
		{
			get{ return scheduledate;}
			set{ scheduledate = value;}
		}	
		
		public Decimal ScheduleQuantity   
		{
			get{ return schedulequantity;}
			set{ schedulequantity = value;}
		}	
		
		public Decimal SchedulePending    
		{
			get{ return schedulepending;}
			set{ schedulepending = value;}
		}	
        #endregion
    }
}
