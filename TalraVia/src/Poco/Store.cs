/*
 * Describes one store as a serializable plain data object derived from GB4Master: a code, a name,
 * a Byte type, the owning organization unit and a party branch. Three Byte flags and a default
 * dimension value set id complete it, each behind a virtual pass-through property.
 */
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using System;

namespace TalraVia.Poco
{
    [Serializable]
    public class Store : GB4Master
    {
        private Int32 id;
        private String code;
        private String name;
        private Byte type;
        private OrganizationUnit organizationunit;
        private PartyBranch partybranch;
        /// <summary>
        /// The flags are Bytes, not bools, so values other than 0 and 1 are stored as given;
        /// nothing here restricts them.
        /// </summary>
        private Byte isplanning;
        private Byte isstockvalue;
        private Byte isreservation;
        /// <summary>
        /// The default dimension value set is held only as an id, so an unset one reads as 0 and
        /// nothing here resolves it.
        /// </summary>
        private Int32 defaultbizdimensionvaluesetid;

        public virtual Int32 Id { get { return id; } set { id = value; } }
        public virtual String Code { get { return code; } set { code = value; } }
        public virtual String Name { get { return name; } set { name = value; } }
        public virtual Byte Type { get { return type; } set { type = value; } }
        public virtual OrganizationUnit OrganizationUnit { get { return organizationunit; } set { organizationunit = value; } }
        public virtual PartyBranch PartyBranch { get { return partybranch; } set { partybranch = value; } }
        public virtual Byte IsPlanning { get { return isplanning; } set { isplanning = value; } }
        public virtual Byte IsStockValue { get { return isstockvalue; } set { isstockvalue = value; } }
        public virtual Byte IsReservation { get { return isreservation; } set { isreservation = value; } }
        public virtual Int32 DefaultBizdimensionValueSetid { get { return defaultbizdimensionvaluesetid; } set { defaultbizdimensionvaluesetid = value; } }
    }
}
