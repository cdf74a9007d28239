using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkBLL.FileUplaod.Alfresco
{
    /// <summary>
    /// Links to the documents kept in the document store (Alfresco) named by the settings.
    /// </summary>
    public interface IAlfrescoFileUpload
    {
        /// <summary>A ticket of the store's user; value true asks for a new one even where one is kept.</summary>
        string GetAlfrescoToken(bool value = false);
        /// <summary>The address that shows the content of the document with the ticket.</summary>
        string GetAlfrescoViewUrl(string CmsId, int Index, string Token);
        /// <summary>
        /// The documents linked to the object (TALFRESCOFILE) as a JSON list of FileDownloadDTO with their view addresses.
        /// </summary>
        string FileListWithMetaData(int ObjectId, int ObjectTypeId, LoginDTO LoginDTO, int Index);
        /// <summary>Links the documents of one object to another object too; the stored documents are shared.</summary>
        void AlfrescoFileCopyFromOneObjectTypeToAnotherType(int FromObjectId, int FromObjectTypeId, int ToObjectId, int ToObjectTypeId, LoginDTO LoginDTO);
    }
}
