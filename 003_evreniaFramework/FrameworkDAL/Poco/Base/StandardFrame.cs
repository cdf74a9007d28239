using System;

namespace Evrenia.FrameworkDAL.Poco.Base
{
    /// <summary>
    /// The base of plain master Pocos.
    /// </summary>
    [Serializable]
    public class StandardFrame
    {
    }
}
