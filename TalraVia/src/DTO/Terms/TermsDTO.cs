/*
 * Holds terms-and-conditions records: a single term (TermsDTO), a named set of terms (TermsSetDTO)
 * that lists its member terms as TermsSetDetailDTO rows in TermsSetDetailArray, and two picklist
 * structs. Three setters derive a display label from a type number, using "Template" for 0 and
 * "DocSpecific" for any other value. Each label stays null until its setter runs, and it can be
 * overwritten directly afterwards. In TermsSetDetailDTO the label is derived when
 * TermsSetDetailReferenceNo is assigned, from whatever TermsType holds at that moment, so
 * TermsType must be set first.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Terms
{
    /// <summary>
    /// A single term: section, description, type and sort order, with status, version and audit
    /// fields.
    /// </summary>
    public class TermsDTO
    {
        private int termsid;

        public int TermsId
        {
            get { return termsid; }
            set { termsid = value; }
        }
        private string termssection;

        public string TermsSection
        {
            get { return termssection; }
            set { termssection = value; }
        }
        private string termsdescription;

        public string TermsDescription
        {
            get { return termsdescription; }
            set { termsdescription = value; }
        }
        private int termstype;

        /// <summary>
        /// The setter stores the value and then sets the label, so 0 gives "Template" and 1, 7 or
        /// -1 all give "DocSpecific". An object that keeps the default 0 without TermsType ever
        /// being assigned has a null TermsTypeName.
        /// </summary>
        public int TermsType
        {
            get { return termstype; }
            set 
            {
                termstype = value;
                if (termstype==0)
                {
                    TermsTypeName = "Template";
                }
                else
                {
                    TermsTypeName = "DocSpecific";
                }
            }
        }
        private string termstypename;

        /// <summary>
        /// Publicly settable, so a caller can replace the derived label; the next TermsType
        /// assignment overwrites that replacement.
        /// </summary>
        public string TermsTypeName
        {
            get { return termstypename; }
            set { termstypename = value; }
        }
        private short termssortorder;

        /// <summary>
        /// A short, so sort positions run from -32768 to 32767.
        /// </summary>
        public short TermsSortOrder
        {
            get { return termssortorder; }
            set { termssortorder = value; }
        }
        private byte termsstatus;

        public byte TermsStatus
        {
            get { return termsstatus; }
            set { termsstatus = value; }
        }
        private short termsversion;

        public short TermsVersion
        {
            get { return termsversion; }
            set { termsversion = value; }
        }
        private int termscreatedbyid;

        public int TermsCreatedById
        {
            get { return termscreatedbyid; }
            set { termscreatedbyid = value; }
        }
        private DateTime termscreatedon;

        public DateTime TermsCreatedOn
        {
            get { return termscreatedon; }
            set { termscreatedon = value; }
        }
        /// <summary>
        /// The creator and modifier names are plain text beside their ids and are not looked up
        /// from them.
        /// </summary>
        private string termscreatedbyname;

        public string TermsCreatedByName
        {
            get { return termscreatedbyname; }
            set { termscreatedbyname = value; }
        }
        private int termsmodifiedbyid;

        public int TermsModifiedById
        {
            get { return termsmodifiedbyid; }
            set { termsmodifiedbyid = value; }
        }
        private DateTime termsmodifiedon;

        public DateTime TermsModifiedOn
        {
            get { return termsmodifiedon; }
            set { termsmodifiedon = value; }
        }
        private string termsmodifiedbyname;

        public string TermsModifiedByName
        {
            get { return termsmodifiedbyname; }
            set { termsmodifiedbyname = value; }
        }
    }
    /// <summary>
    /// Picklist struct holding the id, section and description of a term. It is copied on
    /// assignment, and a default value has Id 0 and null strings.
    /// </summary>
    public struct TermsPicklistDTO
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string section;

        public string Section
        {
            get { return section; }
            set { section = value; }
        }
        private string description;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }
    }
    /// <summary>
    /// One member row of a terms set, carrying the set's id and name and a copy of the term's id,
    /// section, description and type.
    /// </summary>
    public class TermsSetDetailDTO
    {
        private int termssetdetailid;

        public int TermsSetDetailId
        {
            get { return termssetdetailid; }
            set { termssetdetailid = value; }
        }
        private int termssetid;

        public int TermsSetId
        {
            get { return termssetid; }
            set { termssetid = value; }
        }
        private string termssetname;

        public string TermsSetName
        {
            get { return termssetname; }
            set { termssetname = value; }
        }
        /// <summary>
        /// Row serial as a short, limited to -32768 to 32767.
        /// </summary>
        private short termssetdetailslno;

        public short TermsSetDetailSlNo
        {
            get { return termssetdetailslno; }
            set { termssetdetailslno = value; }
        }
        private int termsid;

        public int TermsId
        {
            get { return termsid; }
            set { termsid = value; }
        }
        private string termssection;

        public string TermsSection
        {
            get { return termssection; }
            set { termssection = value; }
        }
        private string termsdescription;

        public string TermsDescription
        {
            get { return termsdescription; }
            set { termsdescription = value; }
        }
        private byte termstype;

        /// <summary>
        /// A byte here but an int in TermsDTO, so copying from TermsDTO needs an explicit cast that
        /// wraps values above 255; (byte)256 gives 0, which would then be labelled "Template".
        /// Setting this property alone does not change TermsTypeDetailTypeName.
        /// </summary>
        public byte TermsType
        {
            get { return termstype; }
            set { termstype = value; }
        }
        private string termstypedetailtypename;

        public string TermsTypeDetailTypeName
        {
            get { return termstypedetailtypename; }
            set { termstypedetailtypename = value; }
        }
        private string termssetdetailreferenceno;

        /// <summary>
        /// Assigning the reference number also refreshes the label from the current TermsType. Set
        /// TermsType to 1 first and the label becomes "DocSpecific". If the reference number is
        /// assigned while TermsType is still 0, the label becomes "Template" and stays that way
        /// when TermsType is later set to 1.
        /// </summary>
        public string TermsSetDetailReferenceNo
        {
            get { return termssetdetailreferenceno; }
            set 
            { 
                
                termssetdetailreferenceno = value;
                if (TermsType==0)
                {
                    TermsTypeDetailTypeName = "Template";
                }
                else
                {
                    TermsTypeDetailTypeName = "DocSpecific";
                }
            }
        }
    }
    /// <summary>
    /// A named set of terms that holds its rows in TermsSetDetailArray, along with type,
    /// sales/purchase applicability, sort order and audit fields.
    /// </summary>
    public class TermsSetDTO
    {
        private int termssetid;

        public int TermsSetId
        {
            get { return termssetid; }
            set { termssetid = value; }
        }
        private string termssetname;

        public string TermsSetName
        {
            get { return termssetname; }
            set { termssetname = value; }
        }
        private byte termssettype;

        /// <summary>
        /// A byte type whose setter labels 0 as "Template" and 1 to 255 as "DocSpecific".
        /// TermsSetTypeName stays null until this property is assigned.
        /// </summary>
        public byte TermsSetType
        {
            get { return termssettype; }
            set 
            { 
                termssettype = value;
                if (termssettype==0)
                {
                    TermsSetTypeName = "Template";
                }
                else
                {
                    TermsSetTypeName = "DocSpecific";
                }
            }
        }
        private string termssettypename;

        public string TermsSetTypeName
        {
            get { return termssettypename; }
            set { termssettypename = value; }
        }
        private byte termssetissalesapplicable;

        /// <summary>
        /// Sales and purchase applicability are bytes, not bools, and no code here says which
        /// values mean applicable.
        /// </summary>
        public byte TermsSetIsSalesApplicable
        {
            get { return termssetissalesapplicable; }
            set { termssetissalesapplicable = value; }
        }
        private byte termssetispurchaseapplicable;

        public byte TermsSetIsPurchaseApplicable
        {
            get { return termssetispurchaseapplicable; }
            set { termssetispurchaseapplicable = value; }
        }
        private short termssetsortorder;

        public short TermsSetSortOrder
        {
            get { return termssetsortorder; }
            set { termssetsortorder = value; }
        }
        private byte termssetstatus;

        public byte TermsSetStatus
        {
            get { return termssetstatus; }
            set { termssetstatus = value; }
        }
        private short termssetversion;

        public short TermsSetVersion
        {
            get { return termssetversion; }
            set { termssetversion = value; }
        }
        private int termssetcreatedbyid;

        public int TermsSetCreatedById
        {
            get { return termssetcreatedbyid; }
            set { termssetcreatedbyid = value; }
        }
        private DateTime termssetcreatedon;

        public DateTime TermsSetCreatedOn
        {
            get { return termssetcreatedon; }
            set { termssetcreatedon = value; }
        }
        private string termssetcreatedbyname;

        public string TermsSetCreatedByName
        {
            get { return termssetcreatedbyname; }
            set { termssetcreatedbyname = value; }
        }
        private int termssetmodifiedbyid;

        public int TermsSetModifiedById
        {
            get { return termssetmodifiedbyid; }
            set { termssetmodifiedbyid = value; }
        }
        private DateTime termssetmodifiedon;

        public DateTime TermsSetModifiedOn
        {
            get { return termssetmodifiedon; }
            set { termssetmodifiedon = value; }
        }
        private string termssetmodifiedbyname;

        public string TermsSetModifiedByName
        {
            get { return termssetmodifiedbyname; }
            set { termssetmodifiedbyname = value; }
        }
        /// <summary>
        /// Starts empty, so rows can be added at once. The setter keeps the given reference, which
        /// then shares the list with the caller, and it accepts null, after which Add throws.
        /// </summary>
        private List<TermsSetDetailDTO> termssetdetailarray = new List<TermsSetDetailDTO>();

        public List<TermsSetDetailDTO> TermsSetDetailArray
        {
            get { return termssetdetailarray; }
            set { termssetdetailarray = value; }
        }
    }
    /// <summary>
    /// Picklist struct holding a set's id and name. It is copied on assignment, and a default value
    /// has Id 0 and Name null.
    /// </summary>
    public struct TermsSetPicklistDTO
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
