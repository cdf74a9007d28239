/*
 * Holds a full scheme definition: its header fields, a list of SchemeOUDTO rows for the operating
 * units it applies to, and a list of SchemeItemDTO rows that each nest their own SchemeFreeDTO
 * list. Both lists start empty, so a new scheme can be filled by adding rows without creating the
 * lists first. The class does no checks, so date order, slab ranges and code values are left to
 * the code that fills or reads it.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Scheme
{
    public class SchemeDTO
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
        /// SchemeNature, SchemeIsSlab, SchemeBasedOn, SchemeStatus, SchemeSourceType and
        /// SchemeSchemeType are bytes that default to 0, so an unset field cannot be told apart
        /// from a stored code of 0.
        /// </summary>
        private byte schemenature;
        public byte SchemeNature
        {
            get { return schemenature; }
            set { schemenature = value; }
        }

        private byte schemeisslab;
        public byte SchemeIsSlab
        {
            get { return schemeisslab; }
            set { schemeisslab = value; }
        }

        private byte schemebasedon;
        public byte SchemeBasedOn
        {
            get { return schemebasedon; }
            set { schemebasedon = value; }
        }

        /// <summary>
        /// An unset DateTime here reads as DateTime.MinValue rather than null, because the fields
        /// are not nullable.
        /// </summary>
        private DateTime schemevalidfromdate;
        public DateTime SchemeValidFromDate
        {
            get { return schemevalidfromdate; }
            set { schemevalidfromdate = value; }
        }

        private DateTime schemevalidtodate;
        public DateTime SchemeValidToDate
        {
            get { return schemevalidtodate; }
            set { schemevalidtodate = value; }
        }

        /// <summary>
        /// Valid-from and valid-to times are shorts held apart from the dates, so any comparison
        /// has to combine the two by hand.
        /// </summary>
        private short schemevalidfromtime;
        public short SchemeValidFromTime
        {
            get { return schemevalidfromtime; }
            set { schemevalidfromtime = value; }
        }

        private short schemevalidtotime;
        public short SchemeValidToTime
        {
            get { return schemevalidtotime; }
            set { schemevalidtotime = value; }
        }

        private string schemeremarks;
        public string SchemeRemarks
        {
            get { return schemeremarks; }
            set { schemeremarks = value; }
        }

        /// <summary>
        /// PartyCriteriaId and PriceListTypeId default to 0, unlike the -1 defaults used for ids in
        /// SchemeItemDTO and SchemeFreeDTO.
        /// </summary>
        private int partycriteriaid;
        public int PartyCriteriaId
        {
            get { return partycriteriaid; }
            set { partycriteriaid = value; }
        }

        private string partycriterianame;
        public string PartyCriteriaName
        {
            get { return partycriterianame; }
            set { partycriterianame = value; }
        }
        private int pricelisttypeid;
        public int PriceListTypeId
        {
            get { return pricelisttypeid; }
            set { pricelisttypeid = value; }
        }

        private string pricelisttypecode;
        public string PriceListTypeCode
        {
            get { return pricelisttypecode; }
            set { pricelisttypecode = value; }
        }

        private string pricelisttypename;
        public string PriceListTypeName
        {
            get { return pricelisttypename; }
            set { pricelisttypename = value; }
        }

        /// <summary>
        /// The list is created with the object, so reading SchemeOUDetailArray gives an empty list
        /// rather than null unless the setter is later given null.
        /// </summary>
        private List<SchemeOUDTO> schemeoudetailarray = new List<SchemeOUDTO>();
        public List<SchemeOUDTO> SchemeOUDetailArray
        {
            get { return schemeoudetailarray; }
            set { schemeoudetailarray = value; }
        }

        /// <summary>
        /// Each SchemeItemDTO in this list holds its own SchemeFreeDetailArray, giving the
        /// three-level shape scheme → item → free.
        /// </summary>
        private List<SchemeItemDTO> schemeitemdetailarray = new List<SchemeItemDTO>();
        public List<SchemeItemDTO> SchemeItemDetailArray
        {
            get { return schemeitemdetailarray; }
            set { schemeitemdetailarray = value; }
        }

        /// <summary>
        /// The created and modified fields each keep both an id and a name, and nothing here keeps
        /// the pair consistent.
        /// </summary>
        private int schemecreatedbyid;
        public int SchemeCreatedById
        {
            get { return schemecreatedbyid; }
            set { schemecreatedbyid = value; }
        }

        private string schemecreatedbyname;
        public string SchemeCreatedByName
        {
            get { return schemecreatedbyname; }
            set { schemecreatedbyname = value; }
        }

        private DateTime schemecreatedon;
        public DateTime SchemeCreatedOn
        {
            get { return schemecreatedon; }
            set { schemecreatedon = value; }
        }

        private int schememodifiedbyid;
        public int SchemeModifiedById
        {
            get { return schememodifiedbyid; }
            set { schememodifiedbyid = value; }
        }

        private string schememodifiedbyname;
        public string SchemeModifiedByName
        {
            get { return schememodifiedbyname; }
            set { schememodifiedbyname = value; }
        }

        private DateTime schememodifiedon;
        public DateTime SchemeModifiedOn
        {
            get { return schememodifiedon; }
            set { schememodifiedon = value; }
        }

        /// <summary>
        /// SchemeSortOrder and SchemeVersion are shorts, so values above 32767 do not fit.
        /// </summary>
        private short schemesortorder;
        public short SchemeSortOrder
        {
            get { return schemesortorder; }
            set { schemesortorder = value; }
        }

        private byte schemestatus;
        public byte SchemeStatus
        {
            get { return schemestatus; }
            set { schemestatus = value; }
        }

        private short schemeversion;
        public short SchemeVersion
        {
            get { return schemeversion; }
            set { schemeversion = value; }
        }
        private byte schemesourcetype;
        public byte SchemeSourceType
        {
            get { return schemesourcetype; }
            set { schemesourcetype = value; }
        }

        private byte schemeschemetype;
        public byte SchemeSchemeType
        {
            get { return schemeschemetype; }
            set { schemeschemetype = value; }
        }

    }
}
