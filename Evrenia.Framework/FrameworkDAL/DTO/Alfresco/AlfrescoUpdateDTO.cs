using System;

namespace Evrenia.FrameworkDAL.DTO.Alfresco
{
    /// <summary>
    /// A document kept in the document store (Alfresco) for a record.
    /// </summary>
    [Serializable]
    public class AlfrescoUpdateDTO
    {
        /// <summary>The store's node reference (workspace://SpacesStore/...).</summary>
        public string AlfrescoId { get; set; }
        public string FileName { get; set; }
        /// <summary>The address that shows the document.</summary>
        public string Urls { get; set; }
    }
}
