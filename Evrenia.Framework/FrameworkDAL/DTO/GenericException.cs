using System;

namespace Evrenia.FrameworkDAL.DTO
{
    /// <summary>
    /// The fault a service operation answers with when it fails: the message code (as
    /// ExceptionMessages leads its texts with) and the text.
    /// </summary>
    [Serializable]
    public class GenericException
    {
        public string Code { get; set; }
        public string Message { get; set; }
    }
}
