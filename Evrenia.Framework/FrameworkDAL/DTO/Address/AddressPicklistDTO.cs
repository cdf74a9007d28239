namespace Evrenia.FrameworkDAL.DTO.Address
{
    /// <summary>
    /// An address as a pick-list row (MADDRESS.ADDRESSID).
    /// </summary>
    public class AddressPicklistDTO
    {
        public int Id { get; set; }
    }
}
