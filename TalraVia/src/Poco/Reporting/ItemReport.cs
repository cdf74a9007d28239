/*
 * Holds one item's master data as a flat object: each private field is exposed through a get/set
 * property that only reads or stores it, with no validation, defaults or computed values. Related
 * data such as tariffs, groups, categories, units of measure, model and brand is held as
 * references to other report objects. Whoever fills the object builds that graph, and a reference
 * left unset stays null. MMDetailDutyTaxReport, further down, keeps one ItemReport per detail line
 * through its Item property.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Reporting;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// The [Serializable] attribute marks the class for runtime serialization, which works on its
    /// private fields, including the referenced report objects, rather than through the properties.
    /// </summary>
    [Serializable]
    public class ItemReport 
    {
        # region private declaration
        /// <summary>
        /// Stays 0 until assigned, since nothing in this class sets it.
        /// </summary>
        private int id;
        private string code;
        private string name;
        private string shortname;
        private string drawingnumber;
        private string description;
        /// <summary>
        /// Two fields share the DutyTariffReport type, dutytariff here and gsttariff further down.
        /// They are separate references, and setting one never touches the other.
        /// </summary>
        private DutyTariffReport dutytariff;
        private ItemGroupReport itemgroup;
        private ItemCategoryReport itemcategory;
        private ItemSubCategoryReport itemsubcategory;
        private double lastpurchaserate;
        /// <summary>
        /// Both revision dates are value types, so an unset one reads as DateTime.MinValue instead
        /// of null. Nothing distinguishes a date that was never set from that value.
        /// </summary>
        private DateTime itemrevisedfrom;
        private DateTime itemrevisedto;
        /// <summary>
        /// Int16, so LeadTime only holds -32768 to 32767, while processingleadtime below is a
        /// double with no such limit.
        /// </summary>
        private Int16 leadtime;
        private double processingleadtime;
        private double mrprate;
        /// <summary>
        /// vatcommodity and itemtype both use GcmReport but are independent references.
        /// </summary>
        private GcmReport vatcommodity;
        private double weight;
        private string defaultcmsid;
        private string itemimageviewurl;
        private ModelReport modelreport;
        private ItemBrandReport itembrandreport;
        /// <summary>
        /// gsttype, itctype and isstockposting are bytes, so each takes 0 to 255. Nothing in this
        /// class limits them to particular values or gives those values a meaning.
        /// </summary>
        private byte gsttype;
        private byte itctype;
        private DutyTariffReport gsttariff;
        private DutyTableReport gsttable;
        private byte isstockposting;
        private GcmReport itemtype;
        private string qualityplanreferenceno;
        private string cataloguenumber;
        private UOMReport purchaseuom;
        private UOMReport stockuom;
        /// <summary>
        /// conversionfactor is a decimal while every other numeric field here is a double, so
        /// combining it with them in arithmetic needs an explicit cast.
        /// </summary>
        private decimal conversionfactor;
        private double breath;
        private SizeSetReport sizeset;
        /// <summary>
        /// An int rather than a bool, so any int value can be stored.
        /// </summary>
        private int ismakeapplicable;
        private string thumbnail;
        private string revisionnumber;
        /// <summary>
        /// A byte, so a drawing revision is capped at 255, whereas revisionnumber above is free
        /// text.
        /// </summary>
        private byte drawingrevisionnumber;
        private MaterialGroupReport materialgroup;
        private ProcessGroupReport processgroup;
        #endregion

        #region public declaration
        /// <summary>
        /// Most properties below are virtual, so a derived class can override them. Each one only
        /// reads or writes its own field.
        /// </summary>
        public virtual UOMReport PurchaseUOM
        {
            get { return purchaseuom; }
            set { purchaseuom = value; }
        }
        public virtual UOMReport StockUOM
        {
            get { return stockuom; }
            set { stockuom = value; }
        }
        public virtual byte IsStockPosting
        {
            get { return isstockposting; }
            set { isstockposting = value; }
        }
        public virtual GcmReport VatCommodity
        {
            get { return vatcommodity; }
            set { vatcommodity = value; }
        }
        public virtual double ProcessingLeadTime
        {
            get { return processingleadtime; }
            set { processingleadtime = value; }
        }
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }
        public virtual string ShortName
        {
            get { return shortname; }
            set { shortname = value; }
        }
        public virtual string DrawingNumber
        {
            get { return drawingnumber; }
            set { drawingnumber = value; }
        }
        public virtual string CatalogueNumber
        {
            get { return cataloguenumber; }
            set { cataloguenumber = value; }
        }
        public virtual DutyTariffReport DutyTariff
        {
            get { return dutytariff; }
            set { dutytariff = value; }
        }
        public virtual ItemGroupReport ItemGroup
        {
            get { return itemgroup; }
            set { itemgroup = value; }
        }
        public virtual ItemCategoryReport ItemCategory
        {
            get { return itemcategory; }
            set { itemcategory = value; }
        }
        public virtual ItemSubCategoryReport ItemSubCategory
        {
            get { return itemsubcategory; }
            set { itemsubcategory = value; }
        }
        public virtual double LastPurchaseRate
        {
            get { return lastpurchaserate; }
            set { lastpurchaserate = value; }
        }
        /// <summary>
        /// ItemRevisedTo and ItemRevisedFrom are stored independently, and no check keeps From at
        /// or before To.
        /// </summary>
        public virtual DateTime ItemRevisedTo
        {
            get { return itemrevisedto; }
            set { itemrevisedto = value; }
        }
        public virtual DateTime ItemRevisedFrom
        {
            get { return itemrevisedfrom; }
            set { itemrevisedfrom = value; }
        }
        public virtual Int16 LeadTime
        {
            get { return leadtime; }
            set { leadtime = value; }
        }
        public virtual string Description
        {
            get { return description; }
            set { description = value; }
        }
        public virtual double MRPRate
        {
            get { return mrprate; }
            set { mrprate = value; }
        }
        public virtual double Weight
        {
            get { return weight; }
            set { weight = value; }
        }
        public virtual string DefaultCmsId
        {
            get { return defaultcmsid; }
            set { defaultcmsid = value; }
        }
        public virtual string ItemImageViewUrl
        {
            get { return itemimageviewurl; }
            set { itemimageviewurl = value; }
        }
        public virtual ModelReport Model
        {
            get { return modelreport; }
            set { modelreport = value; }
        }
        public virtual ItemBrandReport ItemBrand
        {
            get { return itembrandreport; }
            set { itembrandreport = value; }
        }
        public virtual byte GSTType
        {
            get { return gsttype; }
            set { gsttype = value; }
        }
        public virtual byte ITCType
        {
            get { return itctype; }
            set { itctype = value; }
        }
        public virtual DutyTariffReport GSTTariff
        {
            get { return gsttariff; }
            set { gsttariff = value; }
        }
        public virtual DutyTableReport GSTTable
        {
            get { return gsttable; }
            set { gsttable = value; }
        }
        public virtual GcmReport ItemType
        {
            get { return itemtype; }
            set { itemtype = value; }
        }
        public virtual string QualityPlanReferenceNo
        {
            get { return qualityplanreferenceno; }
            set { qualityplanreferenceno = value; }
        }
        /// <summary>
        /// ConversionFactor, Breath, IsMakeApplicable, ThumbNail, RevisionNumber and
        /// DrawingRevisionNumber are not virtual, unlike the other properties, so a derived class
        /// cannot override these six.
        /// </summary>
        public decimal ConversionFactor
        {
            get { return conversionfactor; }
            set { conversionfactor = value; }
        }
        public double Breath
        {
            get { return breath; }
            set { breath = value; }
        }
        public virtual SizeSetReport SizeSet
        {
            get { return sizeset; }
            set { sizeset = value; }
        }
        public int IsMakeApplicable
        {
            get { return ismakeapplicable; }
            set { ismakeapplicable = value; }
        }
        public string ThumbNail
        {
            get { return thumbnail; }
            set { thumbnail = value; }
        }

        public string RevisionNumber
        {
            get { return revisionnumber; }
            set { revisionnumber = value; }
        }

        public byte DrawingRevisionNumber
        {
            get { return drawingrevisionnumber; }
            set { drawingrevisionnumber = value; }
        }

        /// <summary>
        /// MaterialGroup and ProcessGroup are plain references that stay null until set.
        /// </summary>
        public virtual MaterialGroupReport MaterialGroup
        {
            get { return materialgroup; }
            set { materialgroup = value; }
        }
        public virtual ProcessGroupReport ProcessGroup
        {
            get { return processgroup; }
            set { processgroup = value; }
        }
        #endregion
    }
}
