using System;

namespace Evrenia.FrameworkDAL.DTO.Client
{
    /// <summary>
    /// A client: the company an organisation unit belongs to, by its names.
    /// </summary>
    [Serializable]
    public class ClientDTO
    {
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public string ClientShortName { get; set; }
    }
}
