using System;

namespace Evrenia.FrameworkDAL.DTO.Project
{
    /// <summary>
    /// An operation to pick from a list.
    /// </summary>
    [Serializable]
    public class OperationPicklistDTO
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
