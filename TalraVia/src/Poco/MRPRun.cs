/*
 * Records one execution of an MRP setup. It holds the MRP it ran, the run date, a Byte type code,
 * audit fields for who created and last changed it and when, and its list of MRPRunDetail rows.
 * The class is a plain property bag: it neither fills the audit fields nor builds the detail list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.DevadminDAL.Poco;
namespace TalraVia.Poco
{
    public class MRPRun
    {
        private int id;
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        private MRP mrp;
        public virtual MRP MRP
        {
            get { return this.mrp; }
            set { this.mrp = value; }
        }
        private DateTime mrpdate;
        public virtual DateTime MRPDate
        {
            get { return mrpdate; }
            set { mrpdate = value; }
        }
        private Byte type;
        public virtual Byte Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        /// <summary>
        /// User ids default to 0 and the audit dates to DateTime.MinValue until the caller sets
        /// them.
        /// </summary>
        private int createdbyid;
        public virtual int CreatedById
        {
            get { return this.createdbyid; }
            set { this.createdbyid = value; }
        }
        private DateTime createdon;
        public virtual DateTime CreatedOn
        {
            get { return this.createdon; }
            set { this.createdon = value; }
        }
        private int modifiedbyid;
        public virtual int ModifiedById
        {
            get { return this.modifiedbyid; }
            set { this.modifiedbyid = value; }
        }
        private DateTime modifiedon;
        public virtual DateTime ModifiedOn
        {
            get { return this.modifiedon; }
            set { this.modifiedon = value; }
        }
        /// <summary>
        /// Null until assigned, so callers must supply a list before adding details.
        /// </summary>
        private IList<MRPRunDetail> mrprundetailarray;

        public virtual IList<MRPRunDetail> MRPRunDetailArray
        {
            get { return this.mrprundetailarray; }
            set { this.mrprundetailarray = value; }
        }
    }
}
