/*
 * Describes one free or discount entry of a scheme slab: its type, free quantity, discount percent
 * or amount, in-lieu amount, and the SKU or item given. It links back through SchemeItemId and
 * SchemeId, and these objects sit inside SchemeItemDTO.SchemeFreeDetailArray. Several ids start at
 * -1 rather than 0, and the query text starts empty rather than null.
 */
namespace TalraVia.DTO.Scheme
{
    public class SchemeFreeDTO
    {
		
		private int schemefreeid;
		public int SchemeFreeId
		{
			get { return schemefreeid; }
			set { schemefreeid = value; }
		}
		
		/// <summary>
		/// SchemeFreeSlNo is a short that orders entries within a slab; duplicates are not blocked.
		/// </summary>
		private short schemefreeslno;
		public short SchemeFreeSlNo
		{
			get { return schemefreeslno; }
			set { schemefreeslno = value; }
		}
		
		/// <summary>
		/// SchemeFreeFreeType is a byte code defaulting to 0.
		/// </summary>
		private byte schemefreefreetype;
		public byte SchemeFreeFreeType
		{
			get { return schemefreefreetype; }
			set { schemefreefreetype = value; }
		}
		
		/// <summary>
		/// Quantities and amounts are doubles, so values like 0.1 are held in binary approximation,
		/// unlike the decimal fields in SchemeForInvDTO.
		/// </summary>
		private double schemefreefreequantity;
		public double SchemeFreeFreeQuantity
		{
			get { return schemefreefreequantity; }
			set { schemefreefreequantity = value; }
		}
		
		private double schemefreediscountpercent;
		public double SchemeFreeDiscountPercent
		{
			get { return schemefreediscountpercent; }
			set { schemefreediscountpercent = value; }
		}
		
		private double schemefreediscountamount;
		public double SchemeFreeDiscountAmount
		{
			get { return schemefreediscountamount; }
			set { schemefreediscountamount = value; }
		}
		
		private double schemefreeinlieuamount;
		public double SchemeFreeInlieuAmount
		{
			get { return schemefreeinlieuamount; }
			set { schemefreeinlieuamount = value; }
		}
		
		
		private int schemeitemid;
		public int SchemeItemId
		{
			get { return schemeitemid; }
			set { schemeitemid = value; }
		}
		
		
		/// <summary>
		/// FreeSKUId starts at -1, so a fresh entry can be told apart from one given SKU id 0.
		/// </summary>
		private int freeskuid = -1;
		public int FreeSKUId
		{
			get { return freeskuid; }
			set { freeskuid = value; }
		}
		
		
		private string freeskucode;
		public string FreeSKUCode
		{
			get { return freeskucode; }
			set { freeskucode = value; }
		}
		
		
		private string freeskuname;
		public string FreeSKUName
		{
			get { return freeskuname; }
			set { freeskuname = value; }
		}
		
		
		/// <summary>
		/// FreeItemId also starts at -1, while its code and name start as null.
		/// </summary>
		private int freeitemid = -1;
		public int FreeItemId
		{
			get { return freeitemid; }
			set { freeitemid = value; }
		}
		
		
		private string freeitemcode;
		public string FreeItemCode
		{
			get { return freeitemcode; }
			set { freeitemcode = value; }
		}
		
		
		private string freeitemname;
		public string FreeItemName
		{
			get { return freeitemname; }
			set { freeitemname = value; }
		}
		
		
		/// <summary>
		/// SchemeId defaults to -1 here but to 0 in SchemeDTO and SchemeOUDTO.
		/// </summary>
		private int schemeid = -1;
		public int SchemeId
		{
			get { return schemeid; }
			set { schemeid = value; }
		}
		
		
		private string schemecode;
		public string SchemeCode
		{
			get { return schemecode; }
			set { schemecode = value; }
		}
		
		
		private string schemename;
		public string SchemeName
		{
			get { return schemename; }
			set { schemename = value; }
		}
		
		
		/// <summary>
		/// FreeItemCriteriaId starts at -1, and FreeItemCriteriaName is held separately with no
		/// link enforced.
		/// </summary>
		private int freeitemcriteriaid = -1;
		public int FreeItemCriteriaId
		{
			get { return freeitemcriteriaid; }
			set { freeitemcriteriaid = value; }
		}
		
		
		private string freeitemcriterianame;
		public string FreeItemCriteriaName
		{
			get { return freeitemcriterianame; }
			set { freeitemcriterianame = value; }
		}
		
		
		/// <summary>
		/// The query text starts as "" rather than null, so string operations on an unset value do
		/// not throw.
		/// </summary>
		private string schemefreefreeitemquery = "";
		public string SchemeFreeFreeItemQuery
		{
			get { return schemefreefreeitemquery; }
			set { schemefreefreeitemquery = value; }
		}
		
	}
}
