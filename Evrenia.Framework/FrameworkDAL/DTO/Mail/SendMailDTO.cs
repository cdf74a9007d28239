using System;

namespace Evrenia.FrameworkDAL.DTO.Mail
{
    /// <summary>
    /// A mail to send: MailTo takes addresses separated by commas or semicolons; every file of
    /// the folder AttachmentPath goes with it.
    /// </summary>
    [Serializable]
    public class SendMailDTO
    {
        public string MailTo { get; set; }
        public string ReplyTo { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string AttachmentPath { get; set; }
        /// <summary>The event the mail is about.</summary>
        public long EventTypeId { get; set; }
    }
}
