using System;

namespace Evrenia.FrameworkDAL.DTO.Address
{
    /// <summary>
    /// An address, as far as the DAL classes read it.
    /// </summary>
    [Serializable]
    public class AddressDTO
    {
        public string AddressGSTIn { get; set; }
        /// <summary>MADDRESS.MOBILE.</summary>
        public string AddressMobile { get; set; }
    }
}
