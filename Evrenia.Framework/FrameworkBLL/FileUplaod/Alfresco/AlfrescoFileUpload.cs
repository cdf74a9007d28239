/*
 * Links records to documents in an Alfresco store over its REST API. It keeps each link as a
 * TALFRESCOFILE row, keyed by object type and object id. Every store call builds its address from
 * BaseUrl and adds the sign-in ticket from GetAlfrescoToken, which caches one ticket in a static
 * field shared by all instances. Database statements go through Select, which opens its own
 * session and commits. Uploading posts the file and then inserts the link row. Listing turns each
 * row's node id into view and download links. Copying duplicates link rows, so two objects point
 * at the same stored nodes.
 */
using System;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.ServiceHandler;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.UploadDownloadFile;

namespace Evrenia.FrameworkBLL.FileUplaod.Alfresco
{
    /// <summary>
    /// Links to the documents kept in the document store (Alfresco) at the common config key
    /// AlfrescoUrl, signed in as AlfrescoUser with AlfrescoPassword. A ticket is kept for the
    /// process and reused.
    /// </summary>
    public class AlfrescoFileUpload : IAlfrescoFileUpload
    {
        /// <summary>
        /// The ticket is shared by all instances and threads. It stays null until the first
        /// sign-in, so the first GetAlfrescoToken call signs in.
        /// </summary>
        static string ticket;
        /// <summary>
        /// Serializes reads and writes of ticket, so that concurrent first calls lead to one
        /// sign-in rather than several.
        /// </summary>
        static readonly object ticketLock = new object();

        public string GetAlfrescoToken(bool value = false)
        {
            lock (ticketLock)
            {
                // value true forces a new sign-in even when a ticket is cached, and the new ticket
                // replaces the old one for every caller.
                if (ticket == null || value)
                {
                    string body = JsonConvert.SerializeObject(new { userId = FrameworkSettings.CommonConfig("AlfrescoUser"), password = FrameworkSettings.CommonConfig("AlfrescoPassword") });
                    string answer;
                    if (!ServiceHandler.Send(BaseUrl() + "/alfresco/api/-default-/public/authentication/versions/1/tickets", "POST", "application/json", body, out answer))
                    {
                        throw new InvalidOperationException("The document store refused the sign-in: " + answer);
                    }
                    // The ticket is the id under entry in the JSON answer. An answer without entry
                    // makes these indexers throw.
                    ticket = (string)JObject.Parse(answer)["entry"]["id"];
                }
                return ticket;
            }
        }

        /// <summary>Index is the caller's row; the link does not depend on it.</summary>
        public string GetAlfrescoViewUrl(string CmsId, int Index, string Token)
        {
            // A null CmsId or Token becomes an empty string before escaping. attachment=false is
            // the marker that callers swap for attachment=true to make download links, so view and
            // download links differ only there.
            return BaseUrl() + "/alfresco/api/-default-/public/alfresco/versions/1/nodes/" + Uri.EscapeDataString(CmsId ?? "")
                + "/content?attachment=false&alf_ticket=" + Uri.EscapeDataString(Token ?? "");
        }

        static string BaseUrl()
        {
            string url = FrameworkSettings.CommonConfig("AlfrescoUrl");
            if (string.IsNullOrEmpty(url))
            {
                throw new InvalidOperationException("No AlfrescoUrl in the CommonConfig section of the settings.");
            }
            // Trailing slashes are trimmed so that appending a path that starts with '/' gives a
            // single slash, even when the setting ends in '/'.
            return url.TrimEnd('/');
        }

        public string FileListWithMetaData(int ObjectId, int ObjectTypeId, LoginDTO LoginDTO, int Index)
        {
            List<FileDownloadDTO> Files = Select<FileDownloadDTO>(@"SELECT CMSID AS Id, FILENAME AS FileName FROM TALFRESCOFILE
                WHERE OBJECTTYPEID = @objecttypeid AND OBJECTID = @objectid ORDER BY ALFRESCOFILEID", new string[,] {
                { "objecttypeid", "int", ObjectTypeId.ToString() }, { "objectid", "int", ObjectId.ToString() } }, LoginDTO);
            // The ticket is fetched only when at least one row exists, so an empty list needs no
            // sign-in.
            if (Files.Count > 0)
            {
                string Token = GetAlfrescoToken();
                foreach (FileDownloadDTO File in Files)
                {
                    File.ViewUrl = GetAlfrescoViewUrl(File.Id, Index, Token);
                    File.DownLoadUrl = File.ViewUrl.Replace("attachment=false", "attachment=true");
                }
            }
            return JsonConvert.SerializeObject(Files);
        }

        public void AlfrescoFileCopyFromOneObjectTypeToAnotherType(int FromObjectId, int FromObjectTypeId, int ToObjectId, int ToObjectTypeId, LoginDTO LoginDTO)
        {
            // New ids start after the current highest ALFRESCOFILEID, numbered in source id order.
            // For example, with a maximum of 10 and three source rows, the copies get 11, 12 and
            // 13. Only node ids and names are copied, and the rows from RETURNING are discarded.
            Select<FileDownloadDTO>(@"INSERT INTO TALFRESCOFILE (ALFRESCOFILEID, OBJECTTYPEID, OBJECTID, CMSID, FILENAME)
                SELECT (SELECT COALESCE(MAX(ALFRESCOFILEID), 0) FROM TALFRESCOFILE) + ROW_NUMBER() OVER (ORDER BY ALFRESCOFILEID), @toobjecttypeid, @toobjectid, CMSID, FILENAME
                FROM TALFRESCOFILE WHERE OBJECTTYPEID = @fromobjecttypeid AND OBJECTID = @fromobjectid
                RETURNING CMSID AS Id, FILENAME AS FileName", new string[,] {
                { "toobjecttypeid", "int", ToObjectTypeId.ToString() }, { "toobjectid", "int", ToObjectId.ToString() },
                { "fromobjecttypeid", "int", FromObjectTypeId.ToString() }, { "fromobjectid", "int", FromObjectId.ToString() } }, LoginDTO);
        }

        public string FileUploadWebWithMetaData(string FolderPath, string FileName, string Extension, int ObjectId, int ObjectTypeId, LoginDTO LoginDTO, int Index)
        {
            // A random boundary makes it unlikely that the multipart delimiter also appears in the
            // file text.
            string boundary = "----mm" + Guid.NewGuid().ToString("N");
            // The body has two parts. The filedata part carries the file text, as text/csv only
            // for the .csv extension and as octet-stream otherwise. The autoRename=true part asks
            // the store to rename the file on a name clash.
            string body = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"filedata\"; filename=\"" + FileName + "\"\r\n"
                + "Content-Type: " + (Extension == ".csv" ? "text/csv" : "application/octet-stream") + "\r\n\r\n"
                + System.IO.File.ReadAllText(System.IO.Path.Combine(FolderPath, FileName)) + "\r\n"
                + "--" + boundary + "\r\nContent-Disposition: form-data; name=\"autoRename\"\r\n\r\ntrue\r\n--" + boundary + "--\r\n";
            string answer;
            // The node is created under -my-, the signed-in AlfrescoUser's home folder, using the
            // cached ticket.
            if (!ServiceHandler.Send(BaseUrl() + "/alfresco/api/-default-/public/alfresco/versions/1/nodes/-my-/children?alf_ticket=" + Uri.EscapeDataString(GetAlfrescoToken()),
                "POST", "multipart/form-data; boundary=" + boundary, body, out answer))
            {
                throw new InvalidOperationException("The document store refused the upload: " + answer);
            }
            string CmsId = (string)JObject.Parse(answer)["entry"]["id"];
            // The link row is written only after the store accepted the upload. Its id is the
            // highest ALFRESCOFILEID plus 1, and COALESCE makes the first row 1 on an empty table.
            Select<FileDownloadDTO>(@"INSERT INTO TALFRESCOFILE (ALFRESCOFILEID, OBJECTTYPEID, OBJECTID, CMSID, FILENAME)
                SELECT COALESCE(MAX(ALFRESCOFILEID), 0) + 1, @objecttypeid, @objectid, @cmsid, @filename FROM TALFRESCOFILE
                RETURNING CMSID AS Id, FILENAME AS FileName", new string[,] {
                { "objecttypeid", "int", ObjectTypeId.ToString() }, { "objectid", "int", ObjectId.ToString() },
                { "cmsid", "string", CmsId }, { "filename", "string", FileName } }, LoginDTO);
            return CmsId;
        }

        public string FileDownload(string CmsId)
        {
            string Token = GetAlfrescoToken();
            // Index 0 is passed because the link does not depend on it.
            string ViewUrl = GetAlfrescoViewUrl(CmsId, 0, Token);
            return JsonConvert.SerializeObject(new FileDownloadDTO { Id = CmsId, ViewUrl = ViewUrl, DownLoadUrl = ViewUrl.Replace("attachment=false", "attachment=true") });
        }

        public string FileDownload(string CmsId, string FolderPath)
        {
            string answer;
            byte[] content;
            // The attachment=true link is fetched as bytes. The answer text is used only in the
            // error message.
            if (!ServiceHandler.Send(GetAlfrescoViewUrl(CmsId, 0, GetAlfrescoToken()).Replace("attachment=false", "attachment=true"), "GET", null, null, out answer, out content))
            {
                throw new InvalidOperationException("The document store refused the download: " + answer);
            }
            // The file is named by the node id alone, with no extension. WriteAllBytes replaces
            // any existing file of that name.
            string FilePath = System.IO.Path.Combine(FolderPath, CmsId);
            System.IO.File.WriteAllBytes(FilePath, content);
            return FilePath;
        }

        /// <summary>Runs the statement in a session of its own, with the values bound as parameters, and commits.</summary>
        static List<T> Select<T>(string Sql, string[,] Parameters, LoginDTO LoginDTO)
        {
            // Stays null if the constructor throws, so the catch rolls back only a session that
            // exists.
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<T> Rows = GenericDAL.ExceuteSelectQueryParameter<T>(Sql, Parameters, LoginDTO);
                // Commit comes after the rows are read, so statements with RETURNING both keep
                // their changes and hand back their rows.
                GenericDAL.Commit();
                return Rows;
            }
            catch (Exception)
            {
                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }
                throw;
            }
        }
    }
}
