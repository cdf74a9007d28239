namespace TalraVia.DTO.Charge
{
    /// <summary>
    /// Which account a per-unit charge override sets (ChargeDetailOUDTO.ForAccountType): 0 the
    /// party (debit) account, 1 the contra (credit) account.
    /// </summary>
    public enum ChargePartyAccountType
    {
        Dr = 0,
        Cr = 1
    }
}
