/*
 * Holds one charge account entry with its name, type codes, operation type, amount and merge
 * settings as plain read-write values. The type and merge settings are bare integers, so no valid
 * set of codes is enforced here. Each property reads or writes its own field with no checks.
 */
namespace TalraVia.DTO.MMHead
{
    public class ChargesFormingAccountDTO
    {
        private int chargeaccountid;
        public int ChargeAccountId
        {
            get { return chargeaccountid; }
            set { chargeaccountid = value; }
        }
        private string chargeaccountname;
        public string ChargeAccountName
        {
            get { return chargeaccountname; }
            set { chargeaccountname = value; }
        }
        /// <summary>
        /// Any int is accepted, negatives included, since no enum or range check stands behind
        /// these codes.
        /// </summary>
        private int partyaccounttype;
        public int PartyAccountType
        {
            get { return partyaccounttype; }
            set { partyaccounttype = value; }
        }
        private int chargebillallocationtype;
        public int ChargeBillAllocationType
        {
            get { return chargebillallocationtype; }
            set { chargebillallocationtype = value; }
        }
        private int contraaccounttype;
        public int ContraAccountType
        {
            get { return contraaccounttype; }
            set { contraaccounttype = value; }
        }
        /// <summary>
        /// This operation type is a double, unlike the int type codes, so a value such as 1.5 is
        /// kept rather than rejected.
        /// </summary>
        private double chargeaccountoptype;
        public double ChargeAccountOpType
        {
            get { return chargeaccountoptype; }
            set { chargeaccountoptype = value; }
        }
        /// <summary>
        /// Double arithmetic is binary, so summing 0.1 and 0.2 gives 0.30000000000000004; round
        /// before comparing totals.
        /// </summary>
        private double chargeaccountamt;
        public double ChargeAccountAmt
        {
            get { return chargeaccountamt; }
            set { chargeaccountamt = value; }
        }
        /// <summary>
        /// The two merge values and PartyContra are stored apart, and none is derived from the
        /// account types above.
        /// </summary>
        private int chargedetailpartyaccountmerge;
        public int ChargeDetailPartyAccountMerge
        {
            get { return chargedetailpartyaccountmerge; }
            set { chargedetailpartyaccountmerge = value; }
        }
        private int chargedetailcontraaccountmerge;
        public int ChargeDetailContraAccountMerge
        {
            get { return chargedetailcontraaccountmerge; }
            set { chargedetailcontraaccountmerge = value; }
        }
        private int partycontra;
        public int PartyContra
        {
            get { return partycontra; }
            set { partycontra = value; }
        }
    }
}
