using System;

namespace Evrenia.FrameworkDAL.DTO.DBObject
{
    /// <summary>
    /// A field (column) of a database object.
    /// </summary>
    [Serializable]
    public class DBObjectFieldsDTO
    {
        public string DBObjectFieldsName { get; set; }
    }
}
