/*
 * Master record for an MRP setup. It holds a Code and Name, a set of Byte switches and type codes,
 * the organization scope it applies to and the MasterSchedule it uses. It derives from GB4Master
 * and has no logic. The Is… and Include… members are Byte rather than bool, so they can hold any
 * value from 0 to 255, and their meaning is left to the code that reads them. MRPRun rows point
 * back to a setup through their MRP property.
 */
using System;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    public class MRP : GB4Master
    {
        private int id;
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        private String code;
        public virtual String Code
        {
            get { return this.code; }
            set { this.code = value; }
        }
        private String name;
        public virtual String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Byte switch rather than bool. Nothing limits it to 0 or 1.
        /// </summary>
        private Byte isautorelease;
        public virtual Byte IsAutoRelease
        {
            get { return this.isautorelease; }
            set { this.isautorelease = value; }
        }
        private Byte istrackconversion;
        public virtual Byte IsTrackConversion
        {
            get { return this.istrackconversion; }
            set { this.istrackconversion = value; }
        }
        private Byte overwritetype;
        public virtual Byte OverWriteType
        {
            get { return this.overwritetype; }
            set { this.overwritetype = value; }
        }

        /// <summary>
        /// OrganizationType sits beside two references, OU and OUGroup. Nothing ties the type code
        /// to which reference is filled, so either one, both or neither may be set.
        /// </summary>
        private Byte organizationtype;
        public virtual Byte OrganizationType
        {
            get { return this.organizationtype; }
            set { this.organizationtype = value; }
        }

        private OrganizationUnit ou;
        public virtual OrganizationUnit OU
        {
            get { return this.ou; }
            set { this.ou = value; }
        }
        private OrganizationGroup ougroup;
        public virtual OrganizationGroup OUGroup
        {
            get { return this.ougroup; }
            set { this.ougroup = value; }
        }
        private MasterSchedule masterschedule;
        public virtual MasterSchedule MasterSchedule
        {
            get { return this.masterschedule; }
            set { this.masterschedule = value; }
        }
        /// <summary>
        /// IsPending is a plain stored value. This class never changes it on its own.
        /// </summary>
        private Byte ispending;
        public virtual Byte IsPending
        {
            get { return this.ispending; }
            set { this.ispending = value; }
        }
        private Byte includeleadtime;
        public virtual Byte IncludeLeadTime
        {
            get { return this.includeleadtime; }
            set { this.includeleadtime = value; }
        }
        private Byte includelotsize;
        public virtual Byte IncludeLotSize
        {
            get { return this.includelotsize; }
            set { this.includelotsize = value; }
        }
        private Byte includestockintransit;
        public virtual Byte IncludeStockInTransit
        {
            get { return this.includestockintransit; }
            set { this.includestockintransit = value; }
        }
        private Byte includestock;
        public virtual Byte IncludeStock
        {
            get { return this.includestock; }
            set { this.includestock = value; }
        }
    }
}
