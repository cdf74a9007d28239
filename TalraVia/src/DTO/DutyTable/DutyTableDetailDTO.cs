/*
 * Carries duty table data in three shapes. DutyTableDTO is a header with audit fields and a list
 * of detail rows. DutyTableDetailDTO is a detail row that repeats the header's id, code and name
 * next to its own serial number, transaction type and add-on list. DutyTablePicklistDTO is a small
 * id, code and name struct. None of the types has logic; every property just reads or writes its
 * backing field. The header starts with an empty detail list, while each detail's add-on list
 * starts null.
 */
using System;
using System.Collections.Generic;
using TalraVia.Poco;

namespace TalraVia.DTO.DutyTable
{
    public class DutyTableDetailDTO
    {
        #region Properties
        private int dutytabledetailid;
        public int DutyTableDetailId
        {
            get { return dutytabledetailid; }
            set { dutytabledetailid = value; }
        }

        /// <summary>
        /// DutyTableId, DutyTableCode and DutyTableName here are plain copies of the header's
        /// values. Changing the header later does not update a detail that is already built.
        /// </summary>
        private int dutytableid;
        public int DutyTableId
        {
            get { return dutytableid; }
            set { dutytableid = value; }
        }
        private string dutytablecode;
        public string DutyTableCode
        {
            get { return dutytablecode; }
            set { dutytablecode = value; }
        }

        private string dutytablename;
        public string DutyTableName
        {
            get { return dutytablename; }
            set { dutytablename = value; }
        }

        /// <summary>
        /// A short, so serial numbers range from -32768 to 32767. Nothing here keeps them unique or
        /// ordered within a table.
        /// </summary>
        private short dutytabledetailslno;
        public short DutyTableDetailSlNo
        {
            get { return dutytabledetailslno; }
            set { dutytabledetailslno = value; }
        }

        /// <summary>
        /// Starts null, unlike DutyTableDTO.DutyTableDetailArray. Enumerating it or calling Add
        /// before the setter runs throws NullReferenceException.
        /// </summary>
        private IList<DutyTableDetailAddOn> dutytabledetailaddon;
        public IList<DutyTableDetailAddOn> DutyTableDetailAddOn
        {
            get { return dutytabledetailaddon; }
            set { dutytabledetailaddon = value; }
        }

        /// <summary>
        /// The only field in this file with a -1 initializer; every other id starts at 0. A -1 here
        /// marks a transaction type that was never assigned.
        /// </summary>
        private int transactiontypeid = -1;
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
        #endregion
    }

    public class DutyTableDTO
    {
        #region Properties
        private int dutytableid;
        public int DutyTableId
        {
            get { return dutytableid; }
            set { dutytableid = value; }
        }

        private string dutytablecode;
        public string DutyTableCode
        {
            get { return dutytablecode; }
            set { dutytablecode = value; }
        }

        private string dutytablename;
        public string DutyTableName
        {
            get { return dutytablename; }
            set { dutytablename = value; }
        }

        private short dutytablesortorder;
        public short DutyTableSortOrder
        {
            get { return dutytablesortorder; }
            set { dutytablesortorder = value; }
        }

        /// <summary>
        /// A single byte, so status values are limited to 0 through 255. No set of allowed values
        /// is enforced here.
        /// </summary>
        private byte dutytablestatus;
        public byte DutyTableStatus
        {
            get { return dutytablestatus; }
            set { dutytablestatus = value; }
        }

        /// <summary>
        /// Stored as given. Nothing in this class changes the version when other properties change.
        /// </summary>
        private short dutytableversion;
        public short DutyTableVersion
        {
            get { return dutytableversion; }
            set { dutytableversion = value; }
        }

        private int dutytablecreatedbyid;
        public int DutyTableCreatedById
        {
            get { return dutytablecreatedbyid; }
            set { dutytablecreatedbyid = value; }
        }

        /// <summary>
        /// The created and modified dates read DateTime.MinValue until set. The class never fills
        /// them from the clock.
        /// </summary>
        private DateTime dutytablecreatedon;
        public DateTime DutyTableCreatedOn
        {
            get { return dutytablecreatedon; }
            set { dutytablecreatedon = value; }
        }

        private string dutytablecreatedbyname;
        public string DutyTableCreatedByName
        {
            get { return dutytablecreatedbyname; }
            set { dutytablecreatedbyname = value; }
        }

        private int dutytablemodifiedbyid;
        public int DutyTableModifiedById
        {
            get { return dutytablemodifiedbyid; }
            set { dutytablemodifiedbyid = value; }
        }

        private DateTime dutytablemodifiedon;
        public DateTime DutyTableModifiedOn
        {
            get { return dutytablemodifiedon; }
            set { dutytablemodifiedon = value; }
        }

        private string dutytablemodifiedbyname;
        public string DutyTableModifiedByName
        {
            get { return dutytablemodifiedbyname; }
            set { dutytablemodifiedbyname = value; }
        }

        /// <summary>
        /// Starts as an empty list, so a fresh header has zero details instead of null and can be
        /// appended to at once. The setter still accepts null, which would bring back the null
        /// case.
        /// </summary>
        private List<DutyTableDetailDTO> dutytabledetailarray = new List<DutyTableDetailDTO>();
        public List<DutyTableDetailDTO> DutyTableDetailArray
        {
            get { return dutytabledetailarray; }
            set { dutytabledetailarray = value; }
        }
        #endregion
    }

    /// <summary>
    /// A struct, so assigning or passing it copies all three fields. Setting Code through a
    /// List&lt;DutyTablePicklistDTO&gt; indexer does not compile; the element must be copied out,
    /// changed and stored back. Its default value has Id 0 and null Code and Name.
    /// </summary>
    public struct DutyTablePicklistDTO
    {
        #region Properties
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
        #endregion
    }
}
