using System;

namespace Evrenia.FrameworkDAL.DTO.Alfresco
{
    /// <summary>
    /// A document kept in the document store (Alfresco) for a record.
    /// </summary>
    [Serializable]
    public class AlfrescoUpdateDTO
    {
    }
}
