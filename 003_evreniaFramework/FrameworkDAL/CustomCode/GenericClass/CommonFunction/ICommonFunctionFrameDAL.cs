using System.Collections;
using System.Collections.Generic;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction
{
    /// <summary>
    /// Common helpers: config values, Poco to DTO conversion and JSON.
    /// </summary>
    public interface ICommonFunctionFrameDAL
    {
        /// <summary>
        /// A value of the common config, or null where it is not set.
        /// </summary>
        string ReadValueFromCommonConfig(string Key);

        /// <summary>
        /// Copies each Poco of the list into a picklist DTO, property by property of the same name;
        /// a DTO property named after a reference and one of its properties (PurchaseUOMId) takes
        /// that nested value.
        /// </summary>
        List<T> GenericConversionPocoListToPicklist<T>(IEnumerable PocoList);

        string SerializeJson<T>(T Value);
    }
}
