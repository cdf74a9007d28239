using System;

namespace Evrenia.FrameworkDAL.DTO.SucessORErrorDTO
{
    /// <summary>
    /// The answer of a save: the id and the number (Body) of what was saved, and the
    /// validation messages where there are any.
    /// </summary>
    [Serializable]
    public class SuccessDTO
    {
        public int Id { get; set; }
        public string Body { get; set; }
        public string ValidationBody { get; set; }
    }
}
