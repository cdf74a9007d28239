/*
 * Flattens one applicable scheme row for an invoice: scheme header, a single slab (SlNo with
 * RangeFrom and RangeTo), and a single free or discount entry (FreeSlNo, FreeType and its item or
 * SKU). Configured values (FreeQuantity, DiscountPercent, DiscountAmount, InLieuAmount) sit beside
 * Calculated* counterparts, which are separate properties and are not computed by this class. It
 * uses int where SchemeDTO uses byte or short, and decimal where SchemeItemDTO and SchemeFreeDTO
 * use double.
 */
using System;

namespace TalraVia.DTO.Scheme
{
    public class SchemeForInvDTO

    {
        private int schemeid;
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
        /// Nature, IsSlab and BasedOn are ints here, widened from the byte fields of the same
        /// meaning in SchemeDTO.
        /// </summary>
        private int nature;

        public int Nature
        {
            get { return nature; }
            set { nature = value; }
        }
        private int isslab;

        public int IsSlab
        {
            get { return isslab; }
            set { isslab = value; }
        }
        private int basedon;

        public int BasedOn
        {
            get { return basedon; }
            set { basedon = value; }
        }

        private int partycriteriaid;

        public int PartyCriteriaId
        {
            get { return partycriteriaid; }
            set { partycriteriaid = value; }
        }

        private int pricelisttypeid;

        public int PriceListTypeId
        {
            get { return pricelisttypeid; }
            set { pricelisttypeid = value; }
        }

        /// <summary>
        /// ValidFrom and ValidTo default to DateTime.MinValue, and ValidFromTime and ValidToTime
        /// are ints held apart from the dates.
        /// </summary>
        private DateTime validfrom;

        public DateTime ValidFrom
        {
            get { return validfrom; }
            set { validfrom = value; }
        }
        private DateTime validto;

        public DateTime ValidTo
        {
            get { return validto; }
            set { validto = value; }
        }
        private int validfromtime;

        public int ValidFromTime
        {
            get { return validfromtime; }
            set { validfromtime = value; }
        }

        private int validtotime;

        public int ValidToTime
        {
            get { return validtotime; }
            set { validtotime = value; }
        }

        /// <summary>
        /// SlNo picks out the one slab this row describes, so a scheme with several slabs yields
        /// several rows.
        /// </summary>
        private int slno;

        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        /// <summary>
        /// The range bounds are decimal, so a value such as 10.5 is kept exactly, unlike the double
        /// ranges in SchemeItemDTO.
        /// </summary>
        private decimal rangefrom;

        public decimal RangeFrom
        {
            get { return rangefrom; }
            set { rangefrom = value; }
        }

        private decimal rangeto;

        public decimal RangeTo
        {
            get { return rangeto; }
            set { rangeto = value; }
        }

        /// <summary>
        /// DiscountPerType mirrors SchemeItemDiscountPerType but is an int.
        /// </summary>
        private int discountpertype;

        public int DiscountPerType
        {
            get { return discountpertype; }
            set { discountpertype = value; }
        }

        /// <summary>
        /// FreeSlNo picks the free entry within the slab, and FreeType holds that entry's kind as
        /// an int.
        /// </summary>
        private int freeslno;

        public int FreeSlNo
        {
            get { return freeslno; }
            set { freeslno = value; }
        }

        private int freetype;

        public int FreeType
        {
            get { return freetype; }
            set { freetype = value; }
        }

        /// <summary>
        /// FreeItemId and FreeSKUId default to 0, whereas SchemeFreeDTO starts the same ids at -1,
        /// so code that reads both has to treat the defaults differently.
        /// </summary>
        private int freeitemid;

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
        /// MaterialAccountId has no counterpart in SchemeFreeDTO or SchemeItemDTO.
        /// </summary>
        private int materialaccountid;

        public int MaterialAccountId
        {
            get { return materialaccountid; }
            set { materialaccountid = value; }
        }

        private int freeskuid;

        public int FreeSKUId
        {
            get { return freeskuid; }
            set { freeskuid = value; }
        }

        private string freeskuname;

        public string FreeSKUName
        {
            get { return freeskuname; }
            set { freeskuname = value; }
        }

        /// <summary>
        /// FreeQuantity is the configured amount, and CalculatedFreeQuantity is a separate field;
        /// setting one never changes the other.
        /// </summary>
        private decimal freequantity;

        public decimal FreeQuantity
        {
            get { return freequantity; }
            set { freequantity = value; }
        }

        private decimal discountpercent;

        public decimal DiscountPercent
        {
            get { return discountpercent; }
            set { discountpercent = value; }
        }

        private decimal discountamount;

        public decimal DiscountAmount
        {
            get { return discountamount; }
            set { discountamount = value; }
        }

        private decimal inlieuamount;

        public decimal InLieuAmount
        {
            get { return inlieuamount; }
            set { inlieuamount = value; }
        }

        /// <summary>
        /// The Calculated* fields start at 0 and stay 0 until a caller assigns them.
        /// </summary>
        private decimal calculatedfreequantity;

        public decimal CalculatedFreeQuantity
        {
            get { return calculatedfreequantity; }
            set { calculatedfreequantity = value; }
        }

        /// <summary>
        /// SchemeFreeId ties this row back to a SchemeFreeDTO by id and is not checked here.
        /// </summary>
        private int schemefreeid;

        public int SchemeFreeId
        {
            get { return schemefreeid; }
            set { schemefreeid = value; }
        }

        private decimal calculateddiscountpercent;

        public decimal CalculatedDiscountPercent
        {
            get { return calculateddiscountpercent; }
            set { calculateddiscountpercent = value; }
        }

        private decimal calculateddiscountamount;

        public decimal CalculatedDiscountAmount
        {
            get { return calculateddiscountamount; }
            set { calculateddiscountamount = value; }
        }

        private decimal calculatedinlieuamount;

        public decimal CalculatedInLieuAmount
        {
            get { return calculatedinlieuamount; }
            set { calculatedinlieuamount = value; }
        }

    }

}
