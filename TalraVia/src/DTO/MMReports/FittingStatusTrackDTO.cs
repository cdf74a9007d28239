/*
 * Holds one row of a fitting status tracking report. The row has a document detail id,
 * organisational unit, document number and date, two party code and name pairs, a first name and a
 * name, item and lot, required and planned delivery dates, and an employee and a reference
 * employee. It also has a status string, a recovery party and branch with a recovery value, and a
 * delivery type. It extends ReportPaginationDTO, so each row also carries that base class's
 * members. Every property reads and writes its field directly.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    public class FittingStatusTrackDTO: ReportPaginationDTO
    {
        private int documentdetailid;
        private string oucode;
        private string ouname;
        private string documentnumber;
        private DateTime documentdate;
        private string ppartycode;
        /// <summary>
        /// PPartyCode and PPartyName form a separate pair from PartyCode and PartyName, and nothing
        /// here ties either pair to the other.
        /// </summary>
        private string ppartyname;
        private string firstname;
        private string name;
        private string itemcode;
        private string itemname;
        private string lotnumber;
        /// <summary>
        /// RequiredDeliveryDate and PlanDeliveryDate are independent non-nullable dates. The class
        /// does not order them, and an unset one reads as DateTime.MinValue.
        /// </summary>
        private DateTime requireddeliverydate;
        private DateTime plandeliverydate;
        private string partycode;
        private string partyname;
        private string employeecode;
        private string employeename;
        /// <summary>
        /// FStatus is free text, and no set of allowed values is enforced here.
        /// </summary>
        private string fstatus;
        /// <summary>
        /// The reference employee has its own id, code and name, while EmployeeCode and
        /// EmployeeName have no id field alongside them.
        /// </summary>
        private int referenceemployeeid;
        private string referenceemployeecode;
        private string referenceemployeename;
        /// <summary>
        /// The recovery branch and recovery party each carry an id, code and name. No check ties
        /// the branch to the party.
        /// </summary>
        private int recoverypartybranchid;
        private string recoverypartybranchcode;
        private string recoverypartybranchname;
        private int recoverypartyid;
        private string recoverypartycode;
        private string recoverypartyname;
        /// <summary>
        /// Decimal with no sign or range check; an unset value reads 0.
        /// </summary>
        private decimal recoveryvalue;
        /// <summary>
        /// Byte, so DeliveryType holds 0 to 255. Assigning an int needs an explicit cast, which
        /// wraps out-of-range values in an unchecked context and throws OverflowException in a
        /// checked one.
        /// </summary>
        private byte deliverytype;



        public int DocumentDetailId
        {
            get => documentdetailid;
            set => documentdetailid = value;
        }

        public string OUCode
        {
            get => oucode;
            set => oucode = value;
        }

        public string OUName
        {
            get  => ouname;
            set => ouname = value;
        }

        public DateTime DocumentDate
        {
            get => documentdate;
            set => documentdate = value;
        }

        public string DocumentNumber
        {
            get => documentnumber;
            set => documentnumber = value;
        }

        public string PPartyCode
        {
            get => ppartycode;
            set => ppartycode = value;
        }

        public string PPartyName
        {
            get => ppartyname;
            set => ppartyname = value;
        }

        public string FirstName
        {
            get => firstname;
            set => firstname = value;
        }

        public string Name
        {
            get => name;
            set => name = value;
        }

        public string ItemCode
        {
            get => itemcode;
            set => itemcode = value;
        }

        public string ItemName
        {
            get => itemname;
            set => itemname = value;
        }

        public string LotNumber
        {
            get => lotnumber;
            set => lotnumber = value;
        }

        public DateTime RequiredDeliveryDate
        {
            get => requireddeliverydate;
            set => requireddeliverydate = value;
        }

        public DateTime PlanDeliveryDate
        {
            get => plandeliverydate;
            set => plandeliverydate = value;
        }

        public string EmployeeCode
        {
            get => employeecode;
            set => employeecode = value;
        }

        public string EmployeeName
        {
            get => employeename;
            set => employeename = value;
        }

        public string PartyCode
        {
            get => partycode;
            set => partycode = value;
        }

        public string PartyName
        {
            get  => partyname;
            set => partyname = value;
        }

        public string FStatus
        {
            get => fstatus;
            set => fstatus = value;
        }

        public int ReferenceEmployeeId { get => referenceemployeeid; set => referenceemployeeid = value; }
        public string ReferenceEmployeeCode { get => referenceemployeecode; set => referenceemployeecode = value; }
        public string ReferenceEmployeeName { get => referenceemployeename; set => referenceemployeename = value; }
        public int RecoveryPartyBranchId { get => recoverypartybranchid; set => recoverypartybranchid = value; }
        public string RecoveryPartyBranchCode { get => recoverypartybranchcode; set => recoverypartybranchcode = value; }
        public string RecoveryPartyBranchName { get => recoverypartybranchname; set => recoverypartybranchname = value; }
        public int RecoveryPartyId { get => recoverypartyid; set => recoverypartyid = value; }
        public string RecoveryPartyCode { get => recoverypartycode; set => recoverypartycode = value; }
        public string RecoveryPartyName { get => recoverypartyname; set => recoverypartyname = value; }
        public decimal RecoveryValue { get => recoveryvalue; set => recoveryvalue = value; }
        public byte DeliveryType { get => deliverytype; set => deliverytype = value; }
    }
}
