namespace Evrenia.AccountsDAL.DTO.Party
{
    /// <summary>
    /// A party as it travels to the screens and reports.
    /// </summary>
    public class PartyReportDTO
    {
    }
}
