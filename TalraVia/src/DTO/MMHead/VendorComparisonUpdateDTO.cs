/*
 * Carries only a party status and a share percentage, with the same names and types as in
 * VendorComparisonDetailDTO.
 */
namespace TalraVia.DTO.MMHead
{
    public partial class VendorComparisonUpdateDTO
    {
        private int partystatus;
        private decimal sharepercentage;

        public int PartyStatus { get => partystatus; set => partystatus = value; }
        public decimal SharePercentage { get => sharepercentage; set => sharepercentage = value; }
    }
}
