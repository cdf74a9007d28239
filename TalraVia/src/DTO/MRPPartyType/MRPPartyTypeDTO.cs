/*
 * Describes party type records as plain property objects. MRPPartyTypeDTO holds the header, its
 * audit fields and a list of MRPPartyTypeDetailDTO rows. MRPPartyTypePicklistDTO is a small id,
 * code and name value. The header creates its detail list when it is constructed, so a fresh
 * object reads an empty list rather than null. Each detail row repeats its parent's id, code and
 * name, and nothing here keeps those copies equal to the header.
 */
namespace TalraVia.DTO.MRPPartyType
{
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// One detail row. It ties an item type and a business transaction to a party type, and each of
    /// those is held as an id, code and name.
    /// </summary>
    public class MRPPartyTypeDetailDTO
    {
        private int mrppartytypedetailid;
        /// <summary>
        /// A short, so serial numbers go up to 32767.
        /// </summary>
        private short mrppartytypedetailslno;
        private int mrpitemtypeid;
        private string mrpitemtypecode;
        private string mrpitemtypename;
        /// <summary>
        /// The parent party type's id, code and name are copied onto each row. Changing them on the
        /// header does not update rows that were already built.
        /// </summary>
        private int mrppartytypeid;
        private string mrppartytypecode;
        private string mrppartytypename;
        /// <summary>
        /// A raw short with no meaning defined in this class. It reads 0 until set.
        /// </summary>
        private short mrppartytypedetailnature;
        /// <summary>
        /// The business transaction id, code and name are independent fields. Setting the id does
        /// not fill the code or the name.
        /// </summary>
        private int biztransactionid;
        private string biztransactioncode;
        private string biztransactionname;
        public int MRPPartyTypeDetailId
        {
            get { return mrppartytypedetailid; }
            set { mrppartytypedetailid = value; }
        }
        public short MRPPartyTypeDetailSlNo
        {
            get { return mrppartytypedetailslno; }
            set { mrppartytypedetailslno = value; }
        }
        public int MRPItemTypeId
        {
            get { return mrpitemtypeid; }
            set { mrpitemtypeid = value; }
        }
        public string MRPItemTypeCode
        {
            get { return mrpitemtypecode; }
            set { mrpitemtypecode = value; }
        }
        public string MRPItemTypeName
        {
            get { return mrpitemtypename; }
            set { mrpitemtypename = value; }
        }
        public short MRPPartyTypeDetailNature
        {
            get { return mrppartytypedetailnature; }
            set { mrppartytypedetailnature = value; }
        }
        public int BIZTransactionId
        {
            get { return biztransactionid; }
            set { biztransactionid = value; }
        }
        public string BIZTransactionCode
        {
            get { return biztransactioncode; }
            set { biztransactioncode = value; }
        }
        public string BIZTransactionName
        {
            get { return biztransactionname; }
            set { biztransactionname = value; }
        }
        public int MRPPartyTypeId
        {
            get { return mrppartytypeid; }
            set { mrppartytypeid = value; }
        }
        public string MRPPartyTypeCode
        {
            get { return mrppartytypecode; }
            set { mrppartytypecode = value; }
        }
        public string MRPPartyTypeName
        {
            get { return mrppartytypename; }
            set { mrppartytypename = value; }
        }
    }
    public class MRPPartyTypeDTO
    {
        private int mrppartytypeid;
        private string mrppartytypecode;
        private string mrppartytypename;
        private string mrppartytypeparticulars;
        /// <summary>
        /// Created as an empty list at construction, so callers can call Add on a new
        /// MRPPartyTypeDTO without allocating the list first.
        /// </summary>
        private List<MRPPartyTypeDetailDTO> mrppartytypedetaildetailarray = new List<MRPPartyTypeDetailDTO>();
        /// <summary>
        /// Source type and status are bytes, so they only hold values from 0 to 255. Sort order and
        /// version are shorts.
        /// </summary>
        private byte mrppartytypesourcetype;
        private short mrppartytypesortorder;
        private byte mrppartytypestatus;
        private short mrppartytypeversion;
        /// <summary>
        /// Audit ids and names are separate fields. Setting MRPPartyTypeCreatedById leaves
        /// MRPPartyTypeCreatedByName null until it is set too.
        /// </summary>
        private int mrppartytypecreatedbyid;
        /// <summary>
        /// The audit timestamps read DateTime.MinValue until assigned.
        /// </summary>
        private DateTime mrppartytypecreatedon;
        private int mrppartytypemodifiedbyid;
        private DateTime mrppartytypemodifiedon;
        private string mrppartytypecreatedbyname;
        private string mrppartytypemodifiedbyname;
        public int MRPPartyTypeId
        {
            get { return mrppartytypeid; }
            set { mrppartytypeid = value; }
        }
        public string MRPPartyTypeCode
        {
            get { return mrppartytypecode; }
            set { mrppartytypecode = value; }
        }
        public string MRPPartyTypeName
        {
            get { return mrppartytypename; }
            set { mrppartytypename = value; }
        }
        public string MRPPartyTypeParticulars
        {
            get { return mrppartytypeparticulars; }
            set { mrppartytypeparticulars = value; }
        }
        /// <summary>
        /// The setter accepts any reference, including null. A null replaces the empty list made at
        /// construction, and later Add calls on it then throw.
        /// </summary>
        public List<MRPPartyTypeDetailDTO> MRPPartyTypeDetailArray
        {
            get { return mrppartytypedetaildetailarray; }
            set { mrppartytypedetaildetailarray = value; }
        }
        public byte MRPPartyTypeSourceType
        {
            get { return mrppartytypesourcetype; }
            set { mrppartytypesourcetype = value; }
        }
        public short MRPPartyTypeSortOrder
        {
            get { return mrppartytypesortorder; }
            set { mrppartytypesortorder = value; }
        }
        public byte MRPPartyTypeStatus
        {
            get { return mrppartytypestatus; }
            set { mrppartytypestatus = value; }
        }
        public short MRPPartyTypeVersion
        {
            get { return mrppartytypeversion; }
            set { mrppartytypeversion = value; }
        }
        public int MRPPartyTypeCreatedById
        {
            get { return mrppartytypecreatedbyid; }
            set { mrppartytypecreatedbyid = value; }
        }
        public DateTime MRPPartyTypeCreatedOn
        {
            get { return mrppartytypecreatedon; }
            set { mrppartytypecreatedon = value; }
        }
        public int MRPPartyTypeModifiedById
        {
            get { return mrppartytypemodifiedbyid; }
            set { mrppartytypemodifiedbyid = value; }
        }
        public DateTime MRPPartyTypeModifiedOn
        {
            get { return mrppartytypemodifiedon; }
            set { mrppartytypemodifiedon = value; }
        }
        public string MRPPartyTypeCreatedByName
        {
            get { return mrppartytypecreatedbyname; }
            set { mrppartytypecreatedbyname = value; }
        }
        public string MRPPartyTypeModifiedByName
        {
            get { return mrppartytypemodifiedbyname; }
            set { mrppartytypemodifiedbyname = value; }
        }
    }
    /// <summary>
    /// A struct, so assigning it or reading it out of a list gives a copy. Setting Code directly on
    /// an element of List&lt;MRPPartyTypePicklistDTO&gt; will not compile. A default value has Id 0
    /// and null Code and Name.
    /// </summary>
    public struct MRPPartyTypePicklistDTO
    {
        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Setting Id on a copy leaves the original value unchanged.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
