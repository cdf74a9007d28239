using System;

namespace Evrenia.FrameworkDAL.Poco.Base
{
    /// <summary>
    /// The base of Pocos and DTOs that belong to a tenant.
    /// </summary>
    [Serializable]
    public class BaseTenant
    {
    }
}
