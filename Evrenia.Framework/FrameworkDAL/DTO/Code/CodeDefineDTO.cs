using System;

namespace Evrenia.FrameworkDAL.DTO.Code
{
    /// <summary>
    /// A code category, as GetGenericId("CODEDEFINE", ...) gives it.
    /// </summary>
    [Serializable]
    public class CodeDefineDTO
    {
        public int CodeDefineId { get; set; }
        public string CodeDefineCategoryCode { get; set; }
        public string CodeDefineCategoryName { get; set; }
        public int CodeDefineAutoLoadId { get; set; }
    }
}
