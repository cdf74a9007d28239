using System;

namespace Evrenia.FrameworkDAL.DTO.Enum
{
    /// <summary>
    /// The framework's enumerations, each stored as a byte in its record.
    /// </summary>
    [Serializable]
    public class FrameworkEnumDTO
    {
        /// <summary>
        /// How a formula gives its value: by its expression or by a named database function.
        /// </summary>
        public enum FormulaType : byte
        {
            Expression = 0,
            Function = 1
        }

        /// <summary>
        /// The type of the value a formula gives; the data size is its length or precision.
        /// </summary>
        public enum FormulaDataType : byte
        {
            Number = 0,
            Text = 1,
            Date = 2
        }

        /// <summary>
        /// Whether a call that returns a response object did its work.
        /// </summary>
        public enum ResponseStatus : byte
        {
            Success = 0,
            Failure = 1
        }

        /// <summary>
        /// How much a log line matters.
        /// </summary>
        public enum LogLevel : byte
        {
            DEBUG = 0,
            ERROR = 1
        }
    }
}
