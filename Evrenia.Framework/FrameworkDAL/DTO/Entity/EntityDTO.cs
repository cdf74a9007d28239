using System;

namespace Evrenia.FrameworkDAL.DTO.Entity
{
    /// <summary>
    /// An entity (a kind of record) or one of its fields, as a select names it.
    /// </summary>
    [Serializable]
    public class EntityDTO
    {
        public int EntityId { get; set; }
        public string EntityCode { get; set; }
        public string EntityName { get; set; }
    }
}
