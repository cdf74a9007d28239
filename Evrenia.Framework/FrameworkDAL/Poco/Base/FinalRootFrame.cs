using System;

namespace Evrenia.FrameworkDAL.Poco.Base
{
    /// <summary>
    /// The base of document DTOs.
    /// </summary>
    [Serializable]
    public class FinalRootFrame
    {
        /// <summary>The id the client gives a document, to tell a repeated request.</summary>
        public string GuId { get; set; }
        /// <summary>The workflow process instance the document runs in.</summary>
        public string ProcessInstanceId { get; set; }
        /// <summary>The user in charge of the document's current workflow step.</summary>
        public int WorkFlowInchargeId { get; set; }
        /// <summary>The tenant (client) the document belongs to; -1 for all.</summary>
        public int BaseTenantId { get; set; }
    }
}
