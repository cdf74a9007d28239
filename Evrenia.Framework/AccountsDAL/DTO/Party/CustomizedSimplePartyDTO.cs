namespace Evrenia.AccountsDAL.DTO.Party
{
    /// <summary>
    /// A party with one branch and its address, as an outside system hands it over: references
    /// (control account, account group, currency, city, state, country) are given by code.
    /// </summary>
    public class CustomizedSimplePartyDTO
    {
        public string CodeCategory { get; set; }
        public string ControlAccount { get; set; }
        public string AccountGroup { get; set; }
        public string PartyCode { get; set; }
        public string PartyName { get; set; }
        /// <summary>1 where the party is kept as a ledger account of its own.</summary>
        public int PartyIsAccount { get; set; }
        public string PartyBranchCode { get; set; }
        public string PartyBranchName { get; set; }
        public string Currency { get; set; }
        public string PaymentTerms { get; set; }
        public string TaxType { get; set; }
        public string GST { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressLine4 { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string PhoneNo { get; set; }
        public string MobileNo { get; set; }
        public string Mailid { get; set; }
        public string Website { get; set; }
    }
}
