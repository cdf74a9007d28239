/*
 * Holds one order booking report row: item, design, ordered quantity, unit price, order type,
 * shipment type, currency, merchandiser and buyer. All of these are plain get/set properties.
 * Quantity and price are double, and the shipment type uses the nested ShipmentTypeValue enum.
 */
using System;


namespace TalraVia.DTO.MMHead
{
    
    /// <summary>
	///	This DTO Class Represents the Object to be Transferred Between MMDAL.
	///	This Class is Used for Storing Fields of OrderBookingReport
    ///	</summary>
	public class OrderBookingReportDTO
    {

    #region Constructors
	
        public OrderBookingReportDTO()
        {

        }
		#endregion

        #region Declarations

		private Int32		        itemid;
		private String			    designname;
		private Double		        orderqty;
		private Double		        unitprice;
		/// <summary>
		/// A raw byte, separate from the ShipmentTypeValue enum, with no named values attached to
		/// it here.
		/// </summary>
		private Byte			    ordertype;
		/// <summary>
		/// Enum fields default to the member whose value is 0, so an unset shipment type reads as
		/// DOMESTIC.
		/// </summary>
		private ShipmentTypeValue   shipmenttype;
		private String			    currencycode;
		private String			    merchandiser;
		private String			    buyername;

        #endregion

        #region Properties

		public Int32 ItemId       
		{
			get{ return itemid;}
			set{ itemid = value;}
		}	

		public String DesignName     
		{
			get{ return designname;}
			set{ designname = value;}
		}

		public Double OrderQty       
		{
			get{ return orderqty;}
			set{ orderqty = value;}
		}

		public Double UnitPrice        
		{
			get{ return unitprice;}
			set{ unitprice = value;}
		}

		public Byte OrderType    
		{
			get{ return ordertype;}
			set{ ordertype = value;}
		}

		public ShipmentTypeValue ShipmentType  
		{
			get{ return shipmenttype;}
			set{ shipmenttype = value;}
		}

		public String CurrencyCode   
		{
			get{ return currencycode;}
			set{ currencycode = value;}
		}

		public String Merchandiser   
		{
			get{ return merchandiser;}
			set{ merchandiser = value;}
		}

		public String BuyerName      
		{
			get{ return buyername;}
			set{ buyername = value;}
		}
		#endregion

        /// <summary>
        /// Nested inside the class, so code outside it refers to it as
        /// OrderBookingReportDTO.ShipmentTypeValue. Any other byte-range integer can still be cast
        /// into it.
        /// </summary>
        public enum ShipmentTypeValue
        {
            DOMESTIC = 0,
            EXPORT = 1,
      
        }
    }
}
