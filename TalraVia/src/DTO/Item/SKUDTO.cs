/*
 * Describes one SKU in full: its own code and name, the item it belongs to, its count, color,
 * process, brand, style and size, text for price point, grade, season and specs, a set of physical
 * measures, audit data, sort order, status, version, source type, net weight and five spare
 * numeric slots. All properties pass straight through to private fields, and nothing derives a
 * code, name or measure from the others. Initializers set the reference ids to -1, the four
 * descriptive strings to "NONE" and the measures to 0, so a new instance already holds those
 * values before any setter runs.
 */
using System;

namespace TalraVia.DTO.Item
{
    public class SKUDTO
    {
        /// <summary>
        /// skuid has no initializer and starts at 0, unlike the reference ids below, which start at
        /// -1. A check for -1 that finds unset item or color ids will not catch an unset SKUId.
        /// </summary>
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// itemid, countid, colorid, processid, brandid, skustyleid and skusizeid start at -1. An
        /// instance never given them carries -1 for each wherever it is sent or stored.
        /// </summary>
        private int itemid = -1;
        /// <summary>
        /// Code and name strings start null, and Required(AllowEmptyStrings = false) reports each
        /// one as missing until it holds non-blank text.
        /// </summary>
        private string itemcode;
        private string itemname;
        private int countid = -1;
        private string countcode;
        private string countname;
        private int colorid = -1;
        private string colorcode;
        private string colorname;
        private int processid = -1;
        private string processcode;
        private string processname;
        private int brandid = -1;
        private string brandcode;
        private string brandname;
        private int skustyleid = -1;
        private string skustylename;
        private int skusizeid = -1;
        private string skusizename;
        /// <summary>
        /// These four strings start as the text NONE rather than null, so Required accepts them
        /// even if they are never set. Only an explicit null, empty or whitespace value fails
        /// validation.
        /// </summary>
        private string skupricepoint = "NONE";
        private string skugrade = "NONE";
        private string skuseason = "NONE";
        private string skuspecs = "NONE";
        /// <summary>
        /// The explicit 0 starts match the double default. A 0 here cannot be told apart from a
        /// measurement that really was zero.
        /// </summary>
        private double skureed = 0;
        private double skupick = 0;
        private double skuends = 0;
        private double skuwidth = 0;
        private double skuheight = 0;
        /// <summary>
        /// The field and property names repeat SKU (SKUSKULength, SKUSKUWeight). Callers and
        /// serialized data use those public spellings.
        /// </summary>
        private double skuskulength = 0;
        private double skuskuweight = 0;
        private double skuthickness = 0;
        /// <summary>
        /// available is an int starting at 0 rather than a bool, so any integer is accepted.
        /// </summary>
        private int available = 0;
        private int skucreatedbyid;
        private string skucreatedbyname;
        /// <summary>
        /// DateTime fields without initializers start at DateTime.MinValue. Required cannot reject
        /// a DateTime, so an instance never given created or modified times validates and reports
        /// MinValue.
        /// </summary>
        private DateTime skucreatedon;
        private int skumodifiedbyid;
        private string skumodifiedbyname;
        private DateTime skumodifiedon;
        /// <summary>
        /// skusortorder and skuversion are Int16, limited to 32767. Incrementing SKUVersion past
        /// that in unchecked code wraps to -32768.
        /// </summary>
        private Int16 skusortorder;
        /// <summary>
        /// skustatus is a byte, so it accepts any value 0 to 255. This class defines no named
        /// status codes.
        /// </summary>
        private byte skustatus;
        private Int16 skuversion;
        private byte skusourcetype;
        /// <summary>
        /// Net weight is a double here, while SKUPicklistDTO holds SKUNetWeight as decimal, so
        /// copying between them needs an explicit cast.
        /// </summary>
        private double skunetweight;

        /// <summary>
        /// skud1 to skud5 are five spare doubles starting at 0. This class gives them no fixed
        /// meaning.
        /// </summary>
        private double skud1;
        private double skud2;
        private double skud3;
        private double skud4;
        private double skud5;

        /// <summary>
        /// Required never fails on int, double, byte, Int16 or DateTime properties because they
        /// cannot be null. In this class it can reject only strings that are null, empty or
        /// whitespace, naming the property in place of {0}.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int SKUId { get { return skuid; } set { skuid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUCode { get { return skucode; } set { skucode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUName { get { return skuname; } set { skuname = value; } }

        /// <summary>
        /// ItemId reads -1 until set, and -1 passes Required.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int ItemId { get { return itemid; } set { itemid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ItemName { get { return itemname; } set { itemname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int CountId { get { return countid; } set { countid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string CountCode { get { return countcode; } set { countcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string CountName { get { return countname; } set { countname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int ColorId { get { return colorid; } set { colorid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ColorCode { get { return colorcode; } set { colorcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ColorName { get { return colorname; } set { colorname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int ProcessId { get { return processid; } set { processid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ProcessCode { get { return processcode; } set { processcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string ProcessName { get { return processname; } set { processname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int BrandId { get { return brandid; } set { brandid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string BrandCode { get { return brandcode; } set { brandcode = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string BrandName { get { return brandname; } set { brandname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int SKUStyleId { get { return skustyleid; } set { skustyleid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUStyleName { get { return skustylename; } set { skustylename = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int SKUSizeId { get { return skusizeid; } set { skusizeid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUSizeName { get { return skusizename; } set { skusizename = value; } }

        /// <summary>
        /// SKUPricePoint reads "NONE" until a caller sets another value, and setting it to null
        /// makes it fail validation.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUPricePoint { get { return skupricepoint; } set { skupricepoint = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUGrade { get { return skugrade; } set { skugrade = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUSeason { get { return skuseason; } set { skuseason = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUSpecs { get { return skuspecs; } set { skuspecs = value; } }

        /// <summary>
        /// SKUReed and the measures after it accept any double, including negative values, NaN or
        /// infinity. Nothing here bounds them.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double SKUReed { get { return skureed; } set { skureed = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double SKUPick { get { return skupick; } set { skupick = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double SKUEnds { get { return skuends; } set { skuends = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double SKUWidth { get { return skuwidth; } set { skuwidth = value; } }
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double SKUHeight { get { return skuheight; } set { skuheight = value; } }
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double SKUSKULength { get { return skuskulength; } set { skuskulength = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double SKUSKUWeight { get { return skuskuweight; } set { skuskuweight = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double SKUThickness { get { return skuthickness; } set { skuthickness = value; } }

        /// <summary>
        /// Available starts at 0 and Required accepts any integer.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int Available { get { return available; } set { available = value; } }


        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int SKUCreatedById { get { return skucreatedbyid; } set { skucreatedbyid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUCreatedByName { get { return skucreatedbyname; } set { skucreatedbyname = value; } }

        /// <summary>
        /// SKUCreatedOn reads DateTime.MinValue when never assigned.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public DateTime SKUCreatedOn { get { return skucreatedon; } set { skucreatedon = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public int SKUModifiedById { get { return skumodifiedbyid; } set { skumodifiedbyid = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public string SKUModifiedByName { get { return skumodifiedbyname; } set { skumodifiedbyname = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public DateTime SKUModifiedOn { get { return skumodifiedon; } set { skumodifiedon = value; } }

        /// <summary>
        /// SKUSortOrder is Int16, so a sort position above 32767 cannot be stored.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public Int16 SKUSortOrder { get { return skusortorder; } set { skusortorder = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public byte SKUStatus { get { return skustatus; } set { skustatus = value; } }

        /// <summary>
        /// SKUVersion is held as given; nothing here raises it when other properties change.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public Int16 SKUVersion { get { return skuversion; } set { skuversion = value; } }

        /// <summary>
        /// 0 For Normal Item SKU, 1 For Batch
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public byte SKUSourceType { get { return skusourcetype; } set { skusourcetype = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public double SKUNetWeight { get { return skunetweight; } set { skunetweight = value; } }


        /// <summary>
        /// SKUD1 to SKUD5 are virtual, unlike every other property here, so a subclass can override
        /// them. The override then decides whether skud1 to skud5 are read or written at all.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public virtual double SKUD1 { get { return skud1; } set { skud1 = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public virtual double SKUD2 { get { return skud2; } set { skud2 = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public virtual double SKUD3 { get { return skud3; } set { skud3 = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public virtual double SKUD4 { get { return skud4; } set { skud4 = value; } }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "{0} is required")]
        public virtual double SKUD5 { get { return skud5; } set { skud5 = value; } }
    }
}
