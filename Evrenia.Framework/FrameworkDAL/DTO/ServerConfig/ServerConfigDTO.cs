using System;

namespace Evrenia.FrameworkDAL.DTO.ServerConfig
{
    /// <summary>
    /// Where a database lives and how to sign in to it, as the settings give it.
    /// </summary>
    [Serializable]
    public class ServerConfigDTO
    {
        #region Properties
        public int ServerConfigId { get; set; }
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        public string ServerIP { get; set; }
        /// <summary>0 MS SQL, 1 Oracle, 2 PostgreSQL.</summary>
        public int DbType { get; set; }
        public string DatabaseName { get; set; }
        public string DatabaseUserId { get; set; }
        public string DatabasePassword { get; set; }
        public int DatabasePort { get; set; }
        #endregion
    }
}
