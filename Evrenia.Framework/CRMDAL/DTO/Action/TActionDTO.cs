/*
 * Carries an activity entry and its lines into SaveAction. Where the TAction entity holds the
 * device, party branch and other charge as objects, this holds them as plain ids.
 */
using System;
using System.Collections.Generic;

namespace Evrenia.CRMDAL.DTO.Action
{
    /// <summary>
    /// An activity entry with its lines, as saved by the action business class.
    /// </summary>
    public class TActionDTO
    {
        /// <summary>
        /// 0 asks for a new entry; any other value is the id of the entry to update, and SaveAction
        /// returns the entry id either way.
        /// </summary>
        int tactionid;
        string tactiontransactionnumber;
        DateTime tactiontransactiondate;
        DateTime tactionperiodfrom;
        DateTime tactionperiodto;
        string tactionreferencenumber;
        /// <summary>
        /// DateTime fields left unset hold DateTime.MinValue, not null, so an entry without a
        /// reference date still carries a value here.
        /// </summary>
        DateTime tactionreferencedate;
        byte tactionentrymode;
        int organizationunitid;
        int periodid;
        int biztransactiontypeid;
        int deviceid;
        int partybranchid;
        int personid;
        int otherchargeid;
        string tactionremarks;
        string tactiontags;
        byte tactionstatus;
        /// <summary>
        /// When an existing entry is updated, this must be the version now stored for it.
        /// </summary>
        short tactionversion;
        byte fromresourcepunch;
        /// <summary>
        /// Starts as an empty list, so an entry built without lines has none to save. On update the
        /// stored lines are replaced by these, so an empty list leaves the entry with no lines.
        /// </summary>
        List<TActionDetailDTO> actiondetailarray = new List<TActionDetailDTO>();

        public int TActionId { get { return tactionid; } set { tactionid = value; } }
        public string TActionTransactionNumber { get { return tactiontransactionnumber; } set { tactiontransactionnumber = value; } }
        public DateTime TActionTransactionDate { get { return tactiontransactiondate; } set { tactiontransactiondate = value; } }
        public DateTime TActionPeriodFrom { get { return tactionperiodfrom; } set { tactionperiodfrom = value; } }
        public DateTime TActionPeriodTo { get { return tactionperiodto; } set { tactionperiodto = value; } }
        public string TActionReferenceNumber { get { return tactionreferencenumber; } set { tactionreferencenumber = value; } }
        public DateTime TActionReferenceDate { get { return tactionreferencedate; } set { tactionreferencedate = value; } }
        public byte TActionEntryMode { get { return tactionentrymode; } set { tactionentrymode = value; } }
        public int OrganizationUnitId { get { return organizationunitid; } set { organizationunitid = value; } }
        public int PeriodId { get { return periodid; } set { periodid = value; } }
        public int BIZTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        public int DeviceId { get { return deviceid; } set { deviceid = value; } }
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
        public int PersonId { get { return personid; } set { personid = value; } }
        public int OtherChargeId { get { return otherchargeid; } set { otherchargeid = value; } }
        public string TActionRemarks { get { return tactionremarks; } set { tactionremarks = value; } }
        public string TActionTags { get { return tactiontags; } set { tactiontags = value; } }
        public byte TActionStatus { get { return tactionstatus; } set { tactionstatus = value; } }
        public short TActionVersion { get { return tactionversion; } set { tactionversion = value; } }
        public byte FromResourcePunch { get { return fromresourcepunch; } set { fromresourcepunch = value; } }
        public List<TActionDetailDTO> ActionDetailArray { get { return actiondetailarray; } set { actiondetailarray = value; } }
    }
}
