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

        /// <summary>
        /// The object as JSON, whatever its type.
        /// </summary>
        string SerializeJosn(object Value);

        /// <summary>
        /// The JSON text read into a T; null text gives default(T).
        /// </summary>
        T JsonDeserializerString<T>(string Json);

        /// <summary>
        /// An amount (as text, either decimal separator) in words, led by the currency code and
        /// closed by "Only": "INR One Lakh Twenty Thousand and Fifty Paise Only". INR amounts are
        /// grouped in crores, lakhs and thousands, others in billions, millions and thousands;
        /// the fraction is rounded to two digits.
        /// </summary>
        string ChangeToWords(string Amount, string CurrencyCode);
    }
}
