/*
 * Holds one row of a form register report: document identity and values, party, forms-received
 * details, references, in-charge employee, OU and business transaction type, plus a set of Final
 * totals. It extends ReportPaginationDTO, so it also carries the members that base declares. Its
 * own properties are field-backed pass-throughs with no logic, and only the four reference
 * properties are virtual, so a derived class can replace them.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    public class FormRegisterReportDTO : ReportPaginationDTO
    {
        private int documentid;
        /// <summary>
        /// DocumentDate and FormsReceivedDate are set to DateTime.UtcNow when each instance is
        /// created, so an unset row shows its creation moment in UTC rather than DateTime.MinValue,
        /// and two rows built a moment apart hold different values here.
        /// </summary>
        private DateTime documentdate = DateTime.UtcNow;
        private string documentnumber;
        private decimal totalnetvalue = default(decimal);
        private decimal totalitembasicvalue = default(decimal);

        /// <summary>
        /// PartyId starts at -1, while PartyBranchId, InChargeId, OUId, DocumentId and
        /// BizTransactionTypeId start at 0, so the check for an unset id differs between them.
        /// </summary>
        private int partyid = -1;
        private string partycode;
        private string partyname;
        private int partybranchid;

        /// <summary>
        /// FormsReceivedStatus and FormNature are byte codes that start at 0 and are stored as
        /// given; this class attaches no meaning to their values.
        /// </summary>
        private byte formsreceivedstatus = 0;
        private string formsreceivedtype;
        private string formsreceivednumber;
        private DateTime formsreceiveddate = DateTime.UtcNow;

        private byte formnature = 0;
        /// <summary>
        /// Unlike the two dates above, the party reference date and the reference date further down
        /// have no initializer and hold DateTime.MinValue until set.
        /// </summary>
        private DateTime partyreferencedate;
        private string partyreferencenumber;

        private DateTime referencedate;
        private string referencenumber;

        private int inchargeid;
        private string employeecode;
        private string employeename;

        private int ouid;
        private string oucode;
        private string ouname;

        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;


        /// <summary>
        /// Each Final value is a separate field from its plain counterpart, for example DutyValue
        /// and FinalDutyValue; nothing here copies or derives one from the other, so setting
        /// DutyValue to 50 leaves FinalDutyValue at 0.
        /// </summary>
        private decimal dutyvalue = default(decimal);
        private decimal cstvalue = default(decimal);
        private decimal formsreceivedvalue = default(decimal);
        private decimal finaldutyvalue = default(decimal);
        private decimal finalcstvalue = default(decimal);
        private decimal finalformsreceivedvalue = default(decimal);

        /// <summary>
        /// FinalTotalNetValue and FinalTotalItemBasicValue likewise stay independent of
        /// TotalNetValue and TotalItemBasicValue.
        /// </summary>
        private decimal finaltotalnetvalue = default(decimal);
        private decimal finaltotalitembasicvalue = default(decimal);

        public decimal FinalFormsReceivedValue { get { return finalformsreceivedvalue; } set { finalformsreceivedvalue = value; } }
        public decimal FinalDutyValue { get { return finaldutyvalue; } set { finaldutyvalue = value; } }

        public decimal FinalCSTValue { get { return finalcstvalue; } set { finalcstvalue = value; } }
        public decimal FinalTotalNetValue { get { return finaltotalnetvalue; } set { finaltotalnetvalue = value; } }
        public decimal FinalTotalItemBasicValue { get { return finaltotalitembasicvalue; } set { finaltotalitembasicvalue = value; } }
        public decimal FormsReceivedValue { get { return formsreceivedvalue; } set { formsreceivedvalue = value; } }

        public int OUId { get { return ouid; } set { ouid = value; } }
        public int DocumentId { get { return documentid; } set { documentid = value; } }
        public string OUCode { get { return oucode; } set { oucode = value; } }
        public string OUName { get { return ouname; } set { ouname = value; } }

        public int BizTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        public string BizTransactionTypeCode { get { return biztransactiontypecode; } set { biztransactiontypecode = value; } }
        public string BizTransactionTypeName { get { return biztransactiontypename; } set { biztransactiontypename = value; } }

        public int PartyId { get { return partyid; } set { partyid = value; } }
        public string PartyCode { get { return partycode; } set { partycode = value; } }
        public string PartyName { get { return partyname; } set { partyname = value; } }
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }

        public int InChargeId { get { return inchargeid; } set { inchargeid = value; } }
        public string EmployeeCode { get { return employeecode; } set { employeecode = value; } }
        public string EmployeeName { get { return employeename; } set { employeename = value; } }

        public DateTime DocumentDate { get { return documentdate; } set { documentdate = value; } }
        public string DocumentNumber { get { return documentnumber; } set { documentnumber = value; } }

        public decimal TotalNetValue { get { return totalnetvalue; } set { totalnetvalue = value; } }

        public decimal TotalItemBasicValue { get { return totalitembasicvalue; } set { totalitembasicvalue = value; } }

        public decimal DutyValue { get { return dutyvalue; } set { dutyvalue = value; } }
        public decimal CSTValue { get { return cstvalue; } set { cstvalue = value; } }
        public byte FormsReceivedStatus { get { return formsreceivedstatus; } set { formsreceivedstatus = value; } }
        public string FormsReceivedType { get { return formsreceivedtype; } set { formsreceivedtype = value; } }
        public string FormsReceivedNumber { get { return formsreceivednumber; } set { formsreceivednumber = value; } }
        public DateTime FormsReceivedDate { get { return formsreceiveddate; } set { formsreceiveddate = value; } }

        public byte FormNature { get { return formnature; } set { formnature = value; } }
        /// <summary>
        /// Because these four properties are virtual, a subclass can override them; calls then
        /// reach the subclass version, which need not use the private fields here, whereas every
        /// other property in this class always reads and writes its own field.
        /// </summary>
        public virtual DateTime PartyReferenceDate { get { return partyreferencedate; } set { partyreferencedate = value; } }
        public virtual string PartyReferenceNumber { get { return partyreferencenumber; } set { partyreferencenumber = value; } }

        public virtual DateTime ReferenceDate { get { return referencedate; } set { referencedate = value; } }
        public virtual string ReferenceNumber { get { return referencenumber; } set { referencenumber = value; } }
    }
}
