/*
 * Describes one slab line of a scheme: its serial number, the range from and to, discount percent
 * or amount with a per-type code, and the SKU, item or item criteria it applies to. It owns a
 * SchemeFreeDetailArray of SchemeFreeDTO entries, created empty with the object, and is itself
 * held in SchemeDTO.SchemeItemDetailArray. Ids default to -1 and the query text to "".
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Scheme
{
    public class SchemeItemDTO
    {
		
		private int schemeitemid;
		public int SchemeItemId
		{
			get { return schemeitemid; }
			set { schemeitemid = value; }
		}
		
		private short schemeitemslno;
		public short SchemeItemSlNo
		{
			get { return schemeitemslno; }
			set { schemeitemslno = value; }
		}
		
		/// <summary>
		/// The range bounds are doubles, and nothing checks that RangeFrom is at most RangeTo or
		/// that ranges of sibling slabs do not overlap.
		/// </summary>
		private double schemeitemrangefrom;
		public double SchemeItemRangeFrom
		{
			get { return schemeitemrangefrom; }
			set { schemeitemrangefrom = value; }
		}
		
		private double schemeitemrangeto;
		public double SchemeItemRangeTo
		{
			get { return schemeitemrangeto; }
			set { schemeitemrangeto = value; }
		}
		
		/// <summary>
		/// Percent and amount are separate doubles, and SchemeItemDiscountPerType (a byte, default
		/// 0) is stored beside them without being enforced here.
		/// </summary>
		private double schemeitemdiscountpercent;
		public double SchemeItemDiscountPercent
		{
			get { return schemeitemdiscountpercent; }
			set { schemeitemdiscountpercent = value; }
		}
		
		private double schemeitemdiscountamount;
		public double SchemeItemDiscountAmount
		{
			get { return schemeitemdiscountamount; }
			set { schemeitemdiscountamount = value; }
		}
		
		private byte schemeitemdiscountpertype;
		public byte SchemeItemDiscountPerType
		{
			get { return schemeitemdiscountpertype; }
			set { schemeitemdiscountpertype = value; }
		}
		
		
		/// <summary>
		/// SKUId and ItemId start at -1, so a new slab names neither until a caller sets one.
		/// </summary>
		private int skuid = -1;
		public int SKUId
		{
			get { return skuid; }
			set { skuid = value; }
		}
		
		
		private string skucode;
		public string SKUCode
		{
			get { return skucode; }
			set { skucode = value; }
		}
		
		
		private string skuname;
		public string SKUName
		{
			get { return skuname; }
			set { skuname = value; }
		}
		
		
		private int itemid = -1;
		public int ItemId
		{
			get { return itemid; }
			set { itemid = value; }
		}
		
		
		private string itemcode;
		public string ItemCode
		{
			get { return itemcode; }
			set { itemcode = value; }
		}
		
		
		private string itemname;
		public string ItemName
		{
			get { return itemname; }
			set { itemname = value; }
		}
		
		
		/// <summary>
		/// SchemeId starts at -1 and is not filled from any parent SchemeDTO automatically.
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
		/// The nested list is created with each slab, so adding free entries needs no null check
		/// unless the setter is given null.
		/// </summary>
		private List<Scheme.SchemeFreeDTO> schemefreedetailarray = new List<Scheme.SchemeFreeDTO>();
		public List<Scheme.SchemeFreeDTO> SchemeFreeDetailArray
		{ 
			get { return schemefreedetailarray; }
			set { schemefreedetailarray = value; }
		}
		
		
		/// <summary>
		/// ItemCriteriaId starts at -1, and ItemCriteriaName is stored apart from it.
		/// </summary>
		private int itemcriteriaid = -1;
		public int ItemCriteriaId
		{
			get { return itemcriteriaid; }
			set { itemcriteriaid = value; }
		}
		
		
		private string itemcriterianame;
		public string ItemCriteriaName
		{
			get { return itemcriterianame; }
			set { itemcriterianame = value; }
		}
		
		
		/// <summary>
		/// SchemeItemItemQuery starts as "" rather than null.
		/// </summary>
		private string schemeitemitemquery = "";
		public string SchemeItemItemQuery
		{
			get { return schemeitemitemquery; }
			set { schemeitemitemquery = value; }
		}
		
	}
}
