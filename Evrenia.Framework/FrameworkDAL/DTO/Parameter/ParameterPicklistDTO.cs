using System;

namespace Evrenia.FrameworkDAL.DTO.Parameter
{
    /// <summary>
    /// A parameter to pick from a list.
    /// </summary>
    [Serializable]
    public class ParameterPicklistDTO
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
