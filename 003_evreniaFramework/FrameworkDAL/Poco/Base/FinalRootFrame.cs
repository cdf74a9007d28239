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
    }
}
