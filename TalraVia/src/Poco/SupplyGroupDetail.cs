/*
 * Holds one numbered row of a SupplyGroup, linking an organization unit and a party branch to a
 * share percentage, as a plain data object with virtual pass-through properties.
 */
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;
using System;

namespace TalraVia.Poco
{
    public class SupplyGroupDetail
    {
        private Int32 id;
        private SupplyGroup supplygroup;
        private Int16 slno;
        private String particulars;
        private OrganizationUnit ou;
        private PartyBranch partybranch;
        /// <summary>
        /// SharePercent is Decimal, unlike the Double figures elsewhere, so base-10 values such as
        /// 33.3 are held exactly; nothing here bounds it or sums it across rows.
        /// </summary>
        private Decimal sharepercent;

        public virtual Int32 Id { get { return id; } set { id = value; } }
        public virtual Int16 SlNo { get { return slno; } set { slno = value; } }
        public virtual String Particulars { get { return particulars; } set { particulars = value; } }
        public virtual SupplyGroup SupplyGroup { get { return supplygroup; } set { supplygroup = value; } }
        public virtual OrganizationUnit Ou { get { return ou; } set { ou = value; } }
        public virtual PartyBranch PartyBranch { get { return partybranch; } set { partybranch = value; } }
        public virtual Decimal SharePercent { get { return sharepercent; } set { sharepercent = value; } }
    }
}
