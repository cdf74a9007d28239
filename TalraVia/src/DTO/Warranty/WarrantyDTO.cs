/*
 * Defines two plain data holders: WarrantyDTO, which carries a warranty with its item, SKU, lot,
 * document, Ew, installation-address and audit values, and WarrantyMailDTO, which carries a
 * smaller set of document, party, item and link strings. Both are private fields behind get/set
 * properties, with no logic or validation, and nothing here fills one class from the other. Many
 * WarrantyDTO ids start at -1 and several strings start empty, so a new instance differs from a
 * default-zeroed one. Every DateTime stays at DateTime.MinValue until it is assigned.
 */
using System;

namespace TalraVia.DTO.Warranty
{
    /// <summary>
    /// Every field is independent, and no property derives from or updates another. For example,
    /// setting WarrantyWarrantyFrom and WarrantyWarrantyInMonths leaves WarrantyWarrantyTo
    /// unchanged, so any agreement between the three comes only from whoever assigns them.
    /// </summary>
    public class WarrantyDTO
    {
        #region Variables

        /// <summary>
        /// This field has no initialiser, so it begins at 0, as do the created-by and modified-by
        /// ids. Every id below that has an initialiser begins at -1 instead.
        /// </summary>
        private int warrantyid;
        private string itemname;
        private string itemcode;
        /// <summary>
        /// Starts at -1 instead of 0, so a fresh instance never reports 0 for this key. The same -1
        /// start is used for every id below that carries an initialiser: SKU, lot, document,
        /// document detail, the Ew ids, install address and installation task.
        /// </summary>
        private int itemid = -1;
        private int skuid = -1;
        private string skuname;
        private string skucode;
        private int lotid = -1;
        /// <summary>
        /// LotLotNumber and WarrantyLotNumber are separate strings that both start null. Setting
        /// one leaves the other as it was.
        /// </summary>
        private string lotlotnumber;
        private string warrantylotnumber;
        /// <summary>
        /// Month counts are double, so fractional values such as 1.5 are accepted. Nothing here
        /// turns them into the matching To dates.
        /// </summary>
        private double warrantycomprehensivemonths = 0;
        private double warrantynoncomprehensivemonths = 0;
        /// <summary>
        /// Like every other DateTime field here, this has no initialiser and reads as
        /// DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime warrantycomprehensiveto;
        private double warrantywarrantyinmonths = 0;
        private DateTime warrantywarrantyfrom;
        private DateTime warrantywarrantyto;
        private int documentid = -1;
        private int documentdetailid = -1;
        private int ewouid = -1;
        private string ewoucode;
        private string ewouname;
        private int ewdocumentdetailid = -1;
        private DateTime warrantyewdocumentdate;
        private int ewitemid = -1;
        private string ewitemname;
        private string ewitemcode;
        private int ewskuid = -1;
        private string ewskuname;
        private string ewskucode;
        private int ewvendorid = -1;
        private string ewvendorcode;
        private string ewvendorname;
        /// <summary>
        /// A byte starting at 0. Its type allows 0 to 255, and nothing here limits it to two
        /// values; WarrantyIsEwAccepted follows the same pattern.
        /// </summary>
        private byte warrantyisewown = 0;
        /// <summary>
        /// Starts as an empty string rather than null, as do the three remark fields, so reading
        /// any of them on a fresh instance does not yield null.
        /// </summary>
        private string warrantyewnumber = "";
        private double warrantyewmonths = 0;
        private DateTime warrantyextendedfrom;
        private DateTime warrantyextendedto;
        /// <summary>
        /// A double, so it accepts fractional amounts such as 2.5. Nothing here rejects zero or
        /// negative values.
        /// </summary>
        private double warrantyquantity = 0;
        /// <summary>
        /// An int starting at 0, whereas WarrantyStatus below is a byte with no initialiser. Both
        /// begin at 0 but have different ranges.
        /// </summary>
        private int warrantyinstallationstatus = 0;
        private DateTime warrantyinstallationdate;
        /// <summary>
        /// InstallAddressId starts at -1, while the address lines and mail start null. Setting the
        /// id does not fill the lines, and filling the lines does not set the id.
        /// </summary>
        private int installaddressid = -1;
        private string installaddressline1;
        private string installaddressline2;
        private string installaddressline3;
        private string installaddressline4;
        private string installaddressline5;
        /// <summary>
        /// An int with no initialiser, so it reads 0 until it is set.
        /// </summary>
        private int installaddresszipcode;
        private string installaddressmail;
        private string warrantycustomerremarks = "";
        private string warrantyinstallationremarks = "";
        private byte warrantyisewaccepted = 0;
        /// <summary>
        /// Independent of WarrantyIsEwAccepted: setting that flag does not stamp this date, which
        /// stays DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime warrantyewacceptedon;
        private string warrantyremarks = "";
        /// <summary>
        /// WarrantyStatus (byte, 0 to 255) and WarrantyVersion (short, -32768 to 32767) have no
        /// initialisers and start at 0. Nothing here increments the version or compares it.
        /// </summary>
        private byte warrantystatus;
        private short warrantyversion;
        /// <summary>
        /// The created and modified audit values are plain settable fields that nothing here
        /// stamps. They hold 0 and DateTime.MinValue until something assigns them.
        /// </summary>
        private int warrantycreatedbyid;
        private DateTime warrantycreatedon;
        private int warrantymodifiedbyid;
        private DateTime warrantymodifiedon;
        private int installationtaskid = -1;

        #endregion Variables

        #region Properties

        public int WarrantyId
        {
            get { return warrantyid; }
            set { warrantyid = value; }
        }
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        /// <summary>
        /// Spelled SKUCode here but SkuCode in WarrantyMailDTO, so a case-sensitive name match
        /// between the two classes will not pair these members.
        /// </summary>
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }
        public string LotLotNumber
        {
            get { return lotlotnumber; }
            set { lotlotnumber = value; }
        }
        public string WarrantyLotNumber
        {
            get { return warrantylotnumber; }
            set { warrantylotnumber = value; }
        }
        public double WarrantyComprehensiveMonths
        {
            get { return warrantycomprehensivemonths; }
            set { warrantycomprehensivemonths = value; }
        }
        public double WarrantyNonComprehensiveMonths
        {
            get { return warrantynoncomprehensivemonths; }
            set { warrantynoncomprehensivemonths = value; }
        }
        public DateTime WarrantyComprehensiveTo
        {
            get { return warrantycomprehensiveto; }
            set { warrantycomprehensiveto = value; }
        }
        public double WarrantyWarrantyInMonths
        {
            get { return warrantywarrantyinmonths; }
            set { warrantywarrantyinmonths = value; }
        }
        public DateTime WarrantyWarrantyFrom
        {
            get { return warrantywarrantyfrom; }
            set { warrantywarrantyfrom = value; }
        }
        public DateTime WarrantyWarrantyTo
        {
            get { return warrantywarrantyto; }
            set { warrantywarrantyto = value; }
        }
        public int EwOUId
        {
            get { return ewouid; }
            set { ewouid = value; }
        }
        public string EwOUCode
        {
            get { return ewoucode; }
            set { ewoucode = value; }
        }
        public string EwOUName
        {
            get { return ewouname; }
            set { ewouname = value; }
        }
        public int EwDocumentDetailId
        {
            get { return ewdocumentdetailid; }
            set { ewdocumentdetailid = value; }
        }
        public DateTime WarrantyEwDocumentDate
        {
            get { return warrantyewdocumentdate; }
            set { warrantyewdocumentdate = value; }
        }
        public string EwItemName
        {
            get { return ewitemname; }
            set { ewitemname = value; }
        }
        public string EwItemCode
        {
            get { return ewitemcode; }
            set { ewitemcode = value; }
        }
        public int EwItemId
        {
            get { return ewitemid; }
            set { ewitemid = value; }
        }
        public int EwSKUId
        {
            get { return ewskuid; }
            set { ewskuid = value; }
        }
        public string EwSKUName
        {
            get { return ewskuname; }
            set { ewskuname = value; }
        }
        public string EwSKUCode
        {
            get { return ewskucode; }
            set { ewskucode = value; }
        }
        public int EwVendorId
        {
            get { return ewvendorid; }
            set { ewvendorid = value; }
        }
        public string EwVendorCode
        {
            get { return ewvendorcode; }
            set { ewvendorcode = value; }
        }
        public string EwVendorName
        {
            get { return ewvendorname; }
            set { ewvendorname = value; }
        }
        public byte WarrantyIsEwOwn
        {
            get { return warrantyisewown; }
            set { warrantyisewown = value; }
        }
        public string WarrantyEwNumber
        {
            get { return warrantyewnumber; }
            set { warrantyewnumber = value; }
        }
        public double WarrantyEwMonths
        {
            get { return warrantyewmonths; }
            set { warrantyewmonths = value; }
        }
        public DateTime WarrantyExtendedFrom
        {
            get { return warrantyextendedfrom; }
            set { warrantyextendedfrom = value; }
        }
        public DateTime WarrantyExtendedTo
        {
            get { return warrantyextendedto; }
            set { warrantyextendedto = value; }
        }
        public double WarrantyQuantity
        {
            get { return warrantyquantity; }
            set { warrantyquantity = value; }
        }
        public int WarrantyInstallationStatus
        {
            get { return warrantyinstallationstatus; }
            set { warrantyinstallationstatus = value; }
        }
        public DateTime WarrantyInstallationDate
        {
            get { return warrantyinstallationdate; }
            set { warrantyinstallationdate = value; }
        }
        public int InstallAddressId
        {
            get { return installaddressid; }
            set { installaddressid = value; }
        }
        /// <summary>
        /// Five free-form address lines, each starting null. Nothing here orders, trims or joins
        /// them.
        /// </summary>
        public string InstallAddressLine1
        {
            get { return installaddressline1; }
            set { installaddressline1 = value; }
        }
        public string InstallAddressLine2
        {
            get { return installaddressline2; }
            set { installaddressline2 = value; }
        }
        public string InstallAddressLine3
        {
            get { return installaddressline3; }
            set { installaddressline3 = value; }
        }
        public string InstallAddressLine4
        {
            get { return installaddressline4; }
            set { installaddressline4 = value; }
        }
        public string InstallAddressLine5
        {
            get { return installaddressline5; }
            set { installaddressline5 = value; }
        }
        public int InstallAddressZipCode
        {
            get { return installaddresszipcode; }
            set { installaddresszipcode = value; }
        }
        public string InstallAddressMail
        {
            get { return installaddressmail; }
            set { installaddressmail = value; }
        }
        public string WarrantyCustomerRemarks
        {
            get { return warrantycustomerremarks; }
            set { warrantycustomerremarks = value; }
        }
        public string WarrantyInstallationRemarks
        {
            get { return warrantyinstallationremarks; }
            set { warrantyinstallationremarks = value; }
        }
        public byte WarrantyIsEwAccepted
        {
            get { return warrantyisewaccepted; }
            set { warrantyisewaccepted = value; }
        }
        public DateTime WarrantyEwAcceptedOn
        {
            get { return warrantyewacceptedon; }
            set { warrantyewacceptedon = value; }
        }
        public string WarrantyRemarks
        {
            get { return warrantyremarks; }
            set { warrantyremarks = value; }
        }
        public byte WarrantyStatus
        {
            get { return warrantystatus; }
            set { warrantystatus = value; }
        }
        public short WarrantyVersion
        {
            get { return warrantyversion; }
            set { warrantyversion = value; }
        }
        public int WarrantyCreatedById
        {
            get { return warrantycreatedbyid; }
            set { warrantycreatedbyid = value; }
        }
        public DateTime WarrantyCreatedOn
        {
            get { return warrantycreatedon; }
            set { warrantycreatedon = value; }
        }
        public int WarrantyModifiedById
        {
            get { return warrantymodifiedbyid; }
            set { warrantymodifiedbyid = value; }
        }
        public DateTime WarrantyModifiedOn
        {
            get { return warrantymodifiedon; }
            set { warrantymodifiedon = value; }
        }
        /// <summary>
        /// Reads -1 through its field initialiser until a task id is assigned, rather than the int
        /// default of 0.
        /// </summary>
        public int InstallationTaskId
        {
            get { return installationtaskid; }
            set { installationtaskid = value; }
        }

        #endregion Properties
    }

    /// <summary>
    /// Independent of WarrantyDTO: it shares WarrantyId by name only, and nothing here copies
    /// values between the two. None of its fields has an initialiser, so its strings start null,
    /// WarrantyId starts at 0 and DocumentDate starts at DateTime.MinValue.
    /// </summary>
    public class WarrantyMailDTO
    {
        #region Variables

        private int warrantyid;
        private string documentnumber;
        /// <summary>
        /// DocumentDate and DocumentDateStringFormat are stored separately, and setting the
        /// DateTime does not update the string. Both have to be assigned for them to agree.
        /// </summary>
        private DateTime documentdate;
        private string documentdatestringformat;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        private string mail;
        private string mobile;
        private string partycode;
        private string partyname;
        private string categoryname;
        private string brandname;
        private string description;
        /// <summary>
        /// Kept as a plain string; nothing here builds, encodes or checks it.
        /// </summary>
        private string warrantyapprovelink;

        #endregion Variables

        #region Properties

        public int WarrantyId
        {
            get { return warrantyid; }
            set { warrantyid = value; }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        public string DocumentDateStringFormat
        {
            get { return documentdatestringformat; }
            set { documentdatestringformat = value; }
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
        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public string Mail
        {
            get { return mail; }
            set { mail = value; }
        }
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; }
        }
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        public string CategoryName
        {
            get { return categoryname; }
            set { categoryname = value; }
        }
        public string BrandName
        {
            get { return brandname; }
            set { brandname = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public string WarrantyApproveLink
        {
            get { return warrantyapprovelink; }
            set { warrantyapprovelink = value; }
        }

        #endregion Properties
    }
}
