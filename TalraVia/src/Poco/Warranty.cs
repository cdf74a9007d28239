using System;

namespace TalraVia.Poco
{ 
    /// <summary>
    /// Defines the <see cref="Warranty" />.
    /// </summary>
    [Serializable]
    public class Warranty : Evrenia.DevadminDAL.Poco.GB4Transaction
    {
        /// <summary>
        /// Extends GB4Transaction like the production classes; members here carry both the base
        /// warranty and an extended warranty, with the extended fields prefixed Ew.
        /// </summary>
        private int id;

        private TalraVia.Poco.MMDetail documentdetail;

        private TalraVia.Poco.MMHead document;

        private TalraVia.Poco.Item item;

        private TalraVia.Poco.SKU sku;

        private TalraVia.Poco.Lot lot;

        private String lotnumber;

        /// <summary>
        /// The month counts are doubles and stand apart from the dates; nothing here computes
        /// ComprehensiveTo or WarrantyTo from them, so both must be kept in step by the caller.
        /// </summary>
        private double comprehensivemonths;

        private double noncomprehensivemonths;

        /// <summary>
        /// A value type; an unset end date reads as DateTime.MinValue.
        /// </summary>
        private DateTime comprehensiveto;

        private double warrantyinmonths;

        private DateTime warrantyfrom;

        /// <summary>
        /// Not checked against WarrantyFrom; a To before From is accepted.
        /// </summary>
        private DateTime warrantyto;

        /// <summary>
        /// From here on the fields describe the extended warranty, which has its own unit,
        /// document, item, SKU and vendor apart from the base ones above.
        /// </summary>
        private Evrenia.AdminDAL.Poco.OrganizationUnit ewou;

        private TalraVia.Poco.MMDetail ewdocumentdetail;

        private DateTime ewdocumentdate;

        private TalraVia.Poco.Item ewitem;

        private TalraVia.Poco.SKU ewsku;

        private Evrenia.AccountsDAL.Poco.Party ewvendor;

        /// <summary>
        /// Byte used as a yes/no marker; any value 0 to 255 is accepted.
        /// </summary>
        private Byte isewown;

        private String ewnumber;

        /// <summary>
        /// Like the base month counts, not tied to ExtendedFrom or ExtendedTo here.
        /// </summary>
        private double ewmonths;

        private DateTime extendedfrom;

        private DateTime extendedto;

        private double quantity;

        /// <summary>
        /// Int32 status code with no range check.
        /// </summary>
        private Int32 installationstatus;

        /// <summary>
        /// A task from the CRM data layer, distinct from System.Threading.Tasks.Task.
        /// </summary>
        private Evrenia.CRMDAL.Poco.Task installationtask;

        private DateTime installationdate;

        private Evrenia.FrameworkDAL.Poco.Address.Address installaddress;

        private String customerremarks;

        private String installationremarks;

        /// <summary>
        /// Byte marker, paired with EwAcceptedOn; nothing here requires the date to be set when
        /// this is set.
        /// </summary>
        private Byte isewaccepted;

        private DateTime ewacceptedon;

        private String remarks;

        public Warranty() { }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public virtual Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the DocumentDetail.
        /// </summary>
        public virtual TalraVia.Poco.MMDetail DocumentDetail
        {
            get { return documentdetail; }
            set { documentdetail = value; }
        }

        /// <summary>
        /// Gets or sets the Document.
        /// </summary>
        public virtual TalraVia.Poco.MMHead Document
        {
            get { return document; }
            set { document = value; }
        }

        /// <summary>
        /// Gets or sets the Item.
        /// </summary>
        public virtual TalraVia.Poco.Item Item
        {
            get { return item; }
            set { item = value; }
        }

        /// <summary>
        /// Gets or sets the SKU.
        /// </summary>
        public virtual TalraVia.Poco.SKU SKU
        {
            get { return sku; }
            set { sku = value; }
        }

        /// <summary>
        /// Gets or sets the Lot.
        /// </summary>
        public virtual TalraVia.Poco.Lot Lot
        {
            get { return lot; }
            set { lot = value; }
        }

        /// <summary>
        /// Gets or sets the LotNumber.
        /// </summary>
        public virtual String LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        /// <summary>
        /// Gets or sets the ComprehensiveMonths.
        /// </summary>
        public virtual double ComprehensiveMonths
        {
            get { return comprehensivemonths; }
            set { comprehensivemonths = value; }
        }

        /// <summary>
        /// Gets or sets the NonComprehensiveMonths.
        /// </summary>
        public virtual double NonComprehensiveMonths
        {
            get { return noncomprehensivemonths; }
            set { noncomprehensivemonths = value; }
        }

        /// <summary>
        /// Gets or sets the ComprehensiveTo.
        /// </summary>
        public virtual DateTime ComprehensiveTo
        {
            get { return comprehensiveto; }
            set { comprehensiveto = value; }
        }

        /// <summary>
        /// Gets or sets the WarrantyInMonths.
        /// </summary>
        public virtual double WarrantyInMonths
        {
            get { return warrantyinmonths; }
            set { warrantyinmonths = value; }
        }

        /// <summary>
        /// Gets or sets the WarrantyFrom.
        /// </summary>
        public virtual DateTime WarrantyFrom
        {
            get { return warrantyfrom; }
            set { warrantyfrom = value; }
        }

        /// <summary>
        /// Gets or sets the WarrantyTo.
        /// </summary>
        public virtual DateTime WarrantyTo
        {
            get { return warrantyto; }
            set { warrantyto = value; }
        }

        /// <summary>
        /// Gets or sets the EwOU.
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit EwOU
        {
            get { return ewou; }
            set { ewou = value; }
        }

        /// <summary>
        /// Gets or sets the EwDocumentDetail.
        /// </summary>
        public virtual TalraVia.Poco.MMDetail EwDocumentDetail
        {
            get { return ewdocumentdetail; }
            set { ewdocumentdetail = value; }
        }

        /// <summary>
        /// Gets or sets the EwDocumentDate.
        /// </summary>
        public virtual DateTime EwDocumentDate
        {
            get { return ewdocumentdate; }
            set { ewdocumentdate = value; }
        }

        /// <summary>
        /// Gets or sets the EwItem.
        /// </summary>
        public virtual TalraVia.Poco.Item EwItem
        {
            get { return ewitem; }
            set { ewitem = value; }
        }

        /// <summary>
        /// Gets or sets the EwSKU.
        /// </summary>
        public virtual TalraVia.Poco.SKU EwSKU
        {
            get { return ewsku; }
            set { ewsku = value; }
        }

        /// <summary>
        /// Gets or sets the EwVendor.
        /// </summary>
        public virtual Evrenia.AccountsDAL.Poco.Party EwVendor
        {
            get { return ewvendor; }
            set { ewvendor = value; }
        }

        /// <summary>
        /// Gets or sets the IsEwOwn.
        /// </summary>
        public virtual Byte IsEwOwn
        {
            get { return isewown; }
            set { isewown = value; }
        }

        /// <summary>
        /// Gets or sets the EwNumber.
        /// </summary>
        public virtual String EwNumber
        {
            get { return ewnumber; }
            set { ewnumber = value; }
        }

        /// <summary>
        /// Gets or sets the EwMonths.
        /// </summary>
        public virtual double EwMonths
        {
            get { return ewmonths; }
            set { ewmonths = value; }
        }

        /// <summary>
        /// Gets or sets the ExtendedFrom.
        /// </summary>
        public virtual DateTime ExtendedFrom
        {
            get { return extendedfrom; }
            set { extendedfrom = value; }
        }

        /// <summary>
        /// Gets or sets the ExtendedTo.
        /// </summary>
        public virtual DateTime ExtendedTo
        {
            get { return extendedto; }
            set { extendedto = value; }
        }

        /// <summary>
        /// Gets or sets the Quantity.
        /// </summary>
        public virtual double Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// Gets or sets the InstallationStatus.
        /// </summary>
        public virtual Int32 InstallationStatus
        {
            get { return installationstatus; }
            set { installationstatus = value; }
        }

        /// <summary>
        /// Gets or sets the InstallationTask.
        /// </summary>
        public virtual Evrenia.CRMDAL.Poco.Task InstallationTask
        {
            get { return installationtask; }
            set { installationtask = value; }
        }

        /// <summary>
        /// Gets or sets the InstallationDate.
        /// </summary>
        public virtual DateTime InstallationDate
        {
            get { return installationdate; }
            set { installationdate = value; }
        }

        /// <summary>
        /// Gets or sets the InstallAddress.
        /// </summary>
        public virtual Evrenia.FrameworkDAL.Poco.Address.Address InstallAddress
        {
            get { return installaddress; }
            set { installaddress = value; }
        }

        /// <summary>
        /// Gets or sets the CustomerRemarks.
        /// </summary>
        public virtual String CustomerRemarks
        {
            get { return customerremarks; }
            set { customerremarks = value; }
        }

        /// <summary>
        /// Gets or sets the InstallationRemarks.
        /// </summary>
        public virtual String InstallationRemarks
        {
            get { return installationremarks; }
            set { installationremarks = value; }
        }

        /// <summary>
        /// Gets or sets the IsEwAccepted.
        /// </summary>
        public virtual Byte IsEwAccepted
        {
            get { return isewaccepted; }
            set { isewaccepted = value; }
        }

        /// <summary>
        /// Gets or sets the EwAcceptedOn.
        /// </summary>
        public virtual DateTime EwAcceptedOn
        {
            get { return ewacceptedon; }
            set { ewacceptedon = value; }
        }

        /// <summary>
        /// Gets or sets the Remarks.
        /// </summary>
        public virtual String Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
    }
}
