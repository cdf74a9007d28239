using System;

namespace Evrenia.FrameworkDAL.DTO.NumberConversion
{
    /// <summary>
    /// How amounts are shown scaled: divided by Value, followed by AmountIn (" Lakhs").
    /// </summary>
    [Serializable]
    public class NumberConversionDTO
    {
        public string Value { get; set; }
        public string AmountIn { get; set; }
    }
}
