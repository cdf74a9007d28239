namespace Evrenia.FrameworkDAL.DTO.Login
{
    /// <summary>
    /// Client ids (LoginDTO.ClientId) the code treats specially.
    /// </summary>
    public static class ERPAdmin
    {
        /// <summary>Clients: GarveVik takes the currency conversion given on the document.</summary>
        public enum Client
        {
            GarveVik = -1299992121
        }
    }
}
