/*
 * Holds one bin-level quantity row of a document detail line. It carries document and detail ids,
 * a serial number, item, SKU, lot and pack identifiers, a bin serial and number, five decimal
 * quantities and a unit of measure. The properties pass straight through to private fields with no
 * checks or derived values.
 */
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Enum;
namespace TalraVia.DTO.MMHead
{
	public class MMDocumentDetailBinLedgerDTO
	{
		#region Member Variables
		int documentid;
		int documentdetailid;
		short slno;
		/// <summary>
		/// Several fields share one declaration, and each still has its own property below.
		/// </summary>
		string itemcode, itemname;
		string skucode, skuname;
		string lotnumber;
		string packcode,packname,packnumber;
		/// <summary>
		/// The bin serial number is a short kept apart from the row's SlNo, and both default to 0.
		/// </summary>
		short binslno;
		string binnumber;
		/// <summary>
		/// Quantities are decimal, so 0.1m + 0.2m is exactly 0.3m. Nothing requires the good,
		/// rejected, rework and other quantities to add up to Quantity: Quantity 10 with 7, 2, 0
		/// and 0 is accepted unchanged.
		/// </summary>
		decimal quantity, goodquantity, rejectedquantity,reworkquantity, otherquantity;
		string uomcode, uomname;
		#endregion
		#region Public Variables
		public int DocumentId
		{
			get { return documentid; }
			set { documentid = value; }
		}
		public int DocumentDetailId
		{
			get { return documentdetailid; }
			set { documentdetailid = value; }
		}
		public short SlNo
		{
			get { return slno; }
			set { slno = value; }
		}
		public string ItemCode
		{
			get { return itemcode; }
			set { itemcode = value; }
		}
		public string ItemName
		{
			get { return itemname; }
			set { itemname = value; }
		}
		public string SKUCode
		{
			get { return skucode; }
			set { skucode = value; }
		}
		public string SKUName
		{
			get { return skuname; }
			set { skuname = value; }
		}
		public string LotNumber
		{
			get { return lotnumber; }
			set { lotnumber = value; }
		}
		public string PackCode
		{
			get { return packcode; }
			set { packcode = value; }
		}
		public string PackName
		{
			get { return packname; }
			set { packname = value; }
		}
		public string PackNumber
		{
			get { return packnumber; }
			set { packnumber = value; }
		}
		public short BinSlNo
		{
			get { return binslno; }
			set { binslno = value; }
		}
		public string BinNumber
		{
			get { return binnumber; }
			set { binnumber = value; }
		}
		public decimal Quantity
		{
			get { return quantity; }
			set { quantity = value; }
		}
		public decimal GoodQuantity
		{
			get { return goodquantity; }
			set { goodquantity = value; }
		}
		public decimal RejectedQuantity
		{
			get { return rejectedquantity; }
			set { rejectedquantity = value; }
		}
		public decimal ReworkQuantity
		{
			get { return reworkquantity; }
			set { reworkquantity = value; }
		}
		public decimal OtherQuantity
		{
			get { return otherquantity; }
			set { otherquantity = value; }
		}
		public string UOMCode
		{
			get { return uomcode; }
			set { uomcode = value; }
		}
		public string UOMName
		{
			get { return uomname; }
			set { uomname = value; }
		}
		#endregion
	}
}
