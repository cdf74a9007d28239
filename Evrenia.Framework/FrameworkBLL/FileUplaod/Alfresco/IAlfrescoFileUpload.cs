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
        /// <summary>Stores the file of the folder in the store, links it to the object and returns its node id.</summary>
        string FileUploadWebWithMetaData(string FolderPath, string FileName, string Extension, int ObjectId, int ObjectTypeId, LoginDTO LoginDTO, int Index);
        /// <summary>The stored document's addresses, as a JSON FileDownloadDTO.</summary>
        string FileDownload(string CmsId);
        /// <summary>Downloads the stored document into the folder and returns the file's path.</summary>
        string FileDownload(string CmsId, string FolderPath);
    }
}
