/*
 * Bundles a login, subject, event type id, an Exception and a message for a mail send. Each is
 * null or 0 until set.
 */
namespace TalraVia.DTO.MMHead
{
    using System;
    using Evrenia.FrameworkDAL.DTO.Login;

    public partial class WMSMailSendingDTO
    {
        public LoginDTO LoginDTO { get; set; }
        public string Subject { get; set; }
        public int EventTypeId { get; set; }
        public Exception Error { get; set; }
        public string Message { get; set; }
    }
}
