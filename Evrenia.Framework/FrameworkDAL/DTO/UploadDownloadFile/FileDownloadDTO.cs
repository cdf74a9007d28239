using System;

namespace Evrenia.FrameworkDAL.DTO.UploadDownloadFile
{
    /// <summary>
    /// A document kept in the document store: its node id, file name and the addresses that
    /// show and download it.
    /// </summary>
    [Serializable]
    public class FileDownloadDTO
    {
        public string Id { get; set; }
        public string FileName { get; set; }
        public string ViewUrl { get; set; }
        public string DownLoadUrl { get; set; }
    }
}
