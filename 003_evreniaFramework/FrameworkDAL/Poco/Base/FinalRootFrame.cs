using System;

namespace Evrenia.FrameworkDAL.Poco.Base
{
    /// <summary>
    /// The base of document DTOs.
    /// </summary>
    [Serializable]
    public class FinalRootFrame
    {
    }
}
