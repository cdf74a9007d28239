/*
 * Holds a transaction type definition and a small picklist struct. Five numeric codes each have a
 * name string that their setter fills by casting the number to an enum nested in Gb4EnumDTO and
 * calling ToString: TransactionTypeType, TransactionTypeLocationType, TransactionTypeCreditType,
 * TransactionTypeTrackingType and TransactionTypeRG1Category. A defined enum value gives its
 * member name, and a number the enum does not define can come back as plain digits. Each name
 * stays null until its code is assigned. The remaining fields hold plain values, with "NONE" as
 * the default VAT section and GST category name and -1 as the default GST category id.
 */
using System;
using Evrenia.DevadminDAL.DTO.Enum;

namespace TalraVia.DTO.TransactionType
{
    public class TransactionTypeDTO
    {
        private int transactiontypeid;

        public int TransactionTypeId
        {
            get { return transactiontypeid; }
            set { transactiontypeid = value; }
        }
        private string transactiontypecode;

        public string TransactionTypeCode
        {
            get { return transactiontypecode; }
            set { transactiontypecode = value; }
        }
        private string transactiontypename;

        public string TransactionTypeName
        {
            get { return transactiontypename; }
            set { transactiontypename = value; }
        }
        private int transactiontypetype;

        /// <summary>
        /// The setter stores the int, then reads it back through the getter, casts it to the enum
        /// and stores ToString() as TransactionTypeTypeName. The cast never throws, so any int is
        /// accepted. A value of 0 that is never assigned leaves the name null rather than naming
        /// the enum's zero member.
        /// </summary>
        public int TransactionTypeType
        {
            get { return transactiontypetype; }
            set
            {
                transactiontypetype = value;
                TransactionTypeTypeName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.TransactionTypeType)TransactionTypeType).ToString();
            }
        }
        private string transactiontypetypename;

        public string TransactionTypeTypeName
        {
            get { return transactiontypetypename; }
            set { transactiontypetypename = value; }
        }
        private byte transactiontypelocationtype;

        /// <summary>
        /// Same pattern from a byte, so only 0 to 255 can reach the enum cast.
        /// </summary>
        public byte TransactionTypeLocationType
        {
            get { return transactiontypelocationtype; }
            set 
            {
                transactiontypelocationtype = value;
                TransactionTypeLocationTypeName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.TransactionTypeLocationType)TransactionTypeLocationType).ToString();
            }
        }
        private string transactiontypelocationtypename;

        public string TransactionTypeLocationTypeName
        {
            get { return transactiontypelocationtypename; }
            set { transactiontypelocationtypename = value; }
        }
        private string transactiontypeformreceived;

        /// <summary>
        /// The form-received and form-issued texts sit beside byte flags of the same names; nothing
        /// here keeps each text and its flag consistent or says which flag values mean yes.
        /// </summary>
        public string TransactionTypeFormReceived
        {
            get { return transactiontypeformreceived; }
            set { transactiontypeformreceived = value; }
        }
        private string transactiontypeformissued;

        public string TransactionTypeFormIssued
        {
            get { return transactiontypeformissued; }
            set { transactiontypeformissued = value; }
        }
        private byte transactiontypeisformreceived;

        public byte TransactionTypeIsFormReceived
        {
            get { return transactiontypeisformreceived; }
            set { transactiontypeisformreceived = value; }
        }
        private byte transactiontypeisformissued;

        public byte TransactionTypeIsFormIssued
        {
            get { return transactiontypeisformissued; }
            set { transactiontypeisformissued = value; }
        }
        private string transactiontypevatcategory;

        public string TransactionTypeVatCategory
        {
            get { return transactiontypevatcategory; }
            set { transactiontypevatcategory = value; }
        }
        /// <summary>
        /// Default for TransactionTypeVatSection, whose property is declared further down; a new
        /// instance reports "NONE" rather than null.
        /// </summary>
        private string transactiontypevatsection = "NONE";
        private int transactiontypetransctype;

        /// <summary>
        /// A plain int with no name derived from it, unlike the enum-backed codes.
        /// </summary>
        public int TransactionTypeTranscType
        {
            get { return transactiontypetransctype; }
            set { transactiontypetransctype = value; }
        }
        private int transactiontypecredittype;

        /// <summary>
        /// Virtual, so a derived class can override it. An override of the setter that does not
        /// call the base one leaves TransactionTypeCreditTypeName unchanged, and because the cast
        /// reads through the getter, an overridden getter decides the name.
        /// </summary>
        public virtual int TransactionTypeCreditType
        {
            get { return transactiontypecredittype; }
            set
            {
                transactiontypecredittype = value;
                TransactionTypeCreditTypeName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.TransactionTypeCreditType)TransactionTypeCreditType).ToString();
            }
        }
        private int transactiontypetrackingtype;

        /// <summary>
        /// Virtual, like TransactionTypeCreditType. The base setter derives
        /// TransactionTypeTrackingTypeName by assigning the virtual name property, so an override
        /// of that property also receives the derived text.
        /// </summary>
        public virtual int TransactionTypeTrackingType
        {
            get { return transactiontypetrackingtype; }
            set
            {
                transactiontypetrackingtype = value;
                TransactionTypeTrackingTypeName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.TransactionTypeTrackingType)TransactionTypeTrackingType).ToString();
            }
        }

        public string TransactionTypeVatSection
        {
            get { return transactiontypevatsection; }
            set { transactiontypevatsection = value; }
        }
        private int transactiontyperg1category;

        /// <summary>
        /// The setter is written on one line with the field assignment, but it still derives
        /// TransactionTypeRG1CategoryName from the enum in the same way as the other codes.
        /// </summary>
        public int TransactionTypeRG1Category
        {
            get { return transactiontyperg1category; }
            set { transactiontyperg1category = value;
            TransactionTypeRG1CategoryName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.TransactionTypeRg1Category)TransactionTypeRG1Category).ToString();
            }
        }
        private string transactiontyperg1categoryname;

        public string TransactionTypeRG1CategoryName
        {
            get { return transactiontyperg1categoryname; }
            set { transactiontyperg1categoryname = value; }
        }
        private string transactiontypecredittypename;

        public string TransactionTypeCreditTypeName
        {
            get { return transactiontypecredittypename; }
            set { transactiontypecredittypename = value; }
        }
        private string transactiontypetrackingtypename;

        /// <summary>
        /// Virtual, so a derived class may change how the tracking name is stored or returned.
        /// </summary>
        public virtual string TransactionTypeTrackingTypeName
        {
            get { return transactiontypetrackingtypename; }
            set { transactiontypetrackingtypename = value; }
        }
        private int gstcategoryid = -1;

        /// <summary>
        /// Starts at -1 rather than 0, so an instance whose category was never set can be told
        /// apart from one given id 0.
        /// </summary>
        public int GSTCategoryId
        {
            get { return gstcategoryid; }
            set { gstcategoryid = value; }
        }
        private string gstcategoryname = "NONE";

        /// <summary>
        /// Starts as "NONE", and nothing here updates it when GSTCategoryId changes.
        /// </summary>
        public string GSTCategoryName
        {
            get { return gstcategoryname; }
            set { gstcategoryname = value; }
        }
        private byte transactiontyperegistration;

        /// <summary>
        /// Registration, status and source type are bytes whose meanings are not defined in this
        /// class.
        /// </summary>
        public byte TransactionTypeRegistration
        {
            get { return transactiontyperegistration; }
            set { transactiontyperegistration = value; }
        }
        private int transactiontypecreatedbyid;

        public int TransactionTypeCreatedById
        {
            get { return transactiontypecreatedbyid; }
            set { transactiontypecreatedbyid = value; }
        }
        private string transactiontypecreatedbyname;

        public string TransactionTypeCreatedByName
        {
            get { return transactiontypecreatedbyname; }
            set { transactiontypecreatedbyname = value; }
        }
        private DateTime transactiontypecreatedon;

        public DateTime TransactionTypeCreatedOn
        {
            get { return transactiontypecreatedon; }
            set { transactiontypecreatedon = value; }
        }
        private int transactiontypemodifiedbyid;

        public int TransactionTypeModifiedById
        {
            get { return transactiontypemodifiedbyid; }
            set { transactiontypemodifiedbyid = value; }
        }
        private string transactiontypemodifiedbyname;

        public string TransactionTypeModifiedByName
        {
            get { return transactiontypemodifiedbyname; }
            set { transactiontypemodifiedbyname = value; }
        }
        private DateTime transactiontypemodifiedon;

        public DateTime TransactionTypeModifiedOn
        {
            get { return transactiontypemodifiedon; }
            set { transactiontypemodifiedon = value; }
        }
        private short transactiontypesortorder;

        public short TransactionTypeSortOrder
        {
            get { return transactiontypesortorder; }
            set { transactiontypesortorder = value; }
        }
        private byte transactiontypestatus;

        public byte TransactionTypeStatus
        {
            get { return transactiontypestatus; }
            set { transactiontypestatus = value; }
        }
        private short transactiontypeversion;

        public short TransactionTypeVersion
        {
            get { return transactiontypeversion; }
            set { transactiontypeversion = value; }
        }
        private byte transactiontypesourcetype;

        public byte TransactionTypeSourceType
        {
            get { return transactiontypesourcetype; }
            set { transactiontypesourcetype = value; }
        }
    }
    /// <summary>
    /// Picklist struct holding id, code, name and the raw type int. It derives no type name, is
    /// copied on assignment, and has Id 0, Type 0 and null strings by default.
    /// </summary>
    public struct TransactionTypePicklistDTO
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string code;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private int type;

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

    }
}
