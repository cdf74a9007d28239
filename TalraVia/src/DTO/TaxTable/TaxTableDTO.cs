/*
 * Holds a tax table header with its code, name and audit fields, plus two child lists: the periods
 * it is effective in and its detail lines. Both lists are created with the object, so items can be
 * added straight away; the setters accept any list, null included, without checks. Each child
 * stores its own TaxTableId, code and name, and nothing here fills those in from the header.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.TaxTable
{
    public class TaxTableDTO
    {
        private int taxtableid;
        public int TaxTableId
        {
            get { return taxtableid; }
            set { taxtableid = value; }
        }

        private string taxtablecode;
        public string TaxTableCode
        {
            get { return taxtablecode; }
            set { taxtablecode = value; }
        }

        private string taxtablename;
        public string TaxTableName
        {
            get { return taxtablename; }
            set { taxtablename = value; }
        }

        private int taxtablecreatedbyid;
        public int TaxTableCreatedById
        {
            get { return taxtablecreatedbyid; }
            set { taxtablecreatedbyid = value; }
        }

        private DateTime taxtablecreatedon;
        public DateTime TaxTableCreatedOn
        {
            get { return taxtablecreatedon; }
            set { taxtablecreatedon = value; }
        }

        private int taxtablemodifiedbyid;
        public int TaxTableModifiedById
        {
            get { return taxtablemodifiedbyid; }
            set { taxtablemodifiedbyid = value; }
        }

        private DateTime taxtablemodifiedon;
        public DateTime TaxTableModifiedOn
        {
            get { return taxtablemodifiedon; }
            set { taxtablemodifiedon = value; }
        }

        /// <summary>
        /// SortOrder and Version are shorts and Status is a byte. None is bounded or incremented
        /// here, and in unchecked code incrementing a version of 32767 gives -32768.
        /// </summary>
        private short taxtablesortorder;
        public short TaxTableSortOrder
        {
            get { return taxtablesortorder; }
            set { taxtablesortorder = value; }
        }

        private byte taxtablestatus;
        public byte TaxTableStatus
        {
            get { return taxtablestatus; }
            set { taxtablestatus = value; }
        }

        private short taxtableversion;
        public short TaxTableVersion
        {
            get { return taxtableversion; }
            set { taxtableversion = value; }
        }

        /// <summary>
        /// The getter hands out this live list, so edits made through it change this object
        /// directly, and replacing it through the setter drops every item previously added.
        /// </summary>
        private List<TaxTablePeriodDTO> taxtableperiod = new List<TaxTablePeriodDTO>();

        public List<TaxTablePeriodDTO> TaxTablePeriodArray
        {
            get { return taxtableperiod; }
            set { taxtableperiod = value; }
        }

        private List<TaxTableDetailDTO> taxtabledetail = new List<TaxTableDetailDTO>();

        public List<TaxTableDetailDTO> TaxTableDetailArray
        {
            get { return taxtabledetail; }
            set { taxtabledetail = value; }
        }

        
    }
}
