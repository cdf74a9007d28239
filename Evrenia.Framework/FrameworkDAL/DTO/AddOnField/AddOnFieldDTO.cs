using System;

namespace Evrenia.FrameworkDAL.DTO.AddOnField
{
    /// <summary>
    /// An add-on field of an entity: the extra column it adds.
    /// </summary>
    [Serializable]
    public class AddOnFieldDTO
    {
        public string AddOnFieldFieldName { get; set; }
    }
}
