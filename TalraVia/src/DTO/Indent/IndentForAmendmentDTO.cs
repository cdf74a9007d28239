/*
 * Holds indent header data as public fields rather than properties. The fields cover ids, numbers
 * and dates for the indent, reference, period and OU, the transaction type and class, process,
 * party branch and work center, delivery and completion dates, and change-reason, status, version
 * and audit values. Because nothing here is a property, any binder or serializer that reads only
 * properties skips every member.
 */
using System;

namespace TalraVia.DTO.Indent
{
    public class IndentForAmendmentDTO
    {
        public int INDENTID;
        public string INDENTNUMBER;
        public DateTime INDENTDATE;

        public string REFERENCENUMBER;

        public DateTime REFERENCEDATE;

        public int PERIODID;
        public string PERIODNAME;

        public DateTime PERIODFROMDATE;
        public DateTime PERIODTODATE;
        public int OUID;
        public string OUNAME;
        public int BIZTRANSACTIONTYPEID;
        public string BIZTRANSACTIONTYPENAME;
        public int BIZTRANSACTIONCLASSID;
        public int NATURE;
        public int PROCESSID;
        public string PROCESSNAME;
        public int PARTYBRANCHID;
        public string PARTYBRANCHNAME;
        public int WORKCENTERID;
        public string WORKCENTERNAME;
        public int PLANNEDNUMBEROFMACHINES;
        public int ISBATCHREQUIRED;
        public DateTime EXPECTEDFIRSTDELIVERYDATE;
        public DateTime EXPECTEDCOMPLETIONDATE;
        public int RECEIVEDBYID;
        public string RECEIVEDBYNAME;
        public DateTime RECEIVEDON;
        public string REMARKS;
        public int CHANGEREASONID;
        public string CHANGEDREASONNAME;
        public string CHANGEREMARKS;
        public int INDENTTYPE;
        public int STATUS;

        /// <summary>
        /// VERSION is a plain int field, so nothing here increments it when the record changes; the
        /// caller sets it.
        /// </summary>
        public int VERSION;

        public int CREATEDBYID;
        public DateTime CREATEDON;
        public int MODIFIEDBYID;
        public DateTime MODIFIEDON;
        public int COMBINEINDENTID;
        public int AMENDMENTSLNO;
        public int INDENTNATURE;

        /// <summary>
        /// PENDING is a stored decimal with no link to any other field in this class.
        /// </summary>
        public decimal PENDING;

    }
}
