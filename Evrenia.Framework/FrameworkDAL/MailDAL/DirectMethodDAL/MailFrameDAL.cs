/*
 * Builds one mail from a SendMailDTO and sends it over SMTP to the server named in the common
 * settings, failing before any mail is built when no server is set. Recipients come from one
 * string split on commas and semicolons, and each file in an attachment folder is attached. The
 * message and the client are disposed when the send returns or throws. The login argument is not
 * read.
 */
using System;
using System.IO;
using System.Net.Mail;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Mail;

namespace Evrenia.FrameworkDAL.MailDAL.DirectMethodDAL
{
    /// <summary>
    /// Sends a mail straight to the SMTP server named by the common config keys MailServer and
    /// MailPort (25 where not set), from the address MailFrom.
    /// </summary>
    public class MailFrameDAL : IMailFrameDAL
    {
        public void SendMail(SendMailDTO SendMailDTO, LoginDTO LoginDTO)
        {
            string server = FrameworkSettings.CommonConfig("MailServer");
            if (string.IsNullOrEmpty(server))
            {
                throw new InvalidOperationException("No MailServer in the CommonConfig section of the settings.");
            }
            // An empty port falls back to 25; a non-numeric one makes int.Parse throw a
            // FormatException inside the try.
            string port = FrameworkSettings.CommonConfig("MailPort");
            try
            {
                using (MailMessage message = new MailMessage())
                using (SmtpClient client = new SmtpClient(server, string.IsNullOrEmpty(port) ? 25 : int.Parse(port)))
                {
                    message.From = new MailAddress(FrameworkSettings.CommonConfig("MailFrom"));
                    foreach (string address in (SendMailDTO.MailTo ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        message.To.Add(address.Trim());
                    }
                    if (!string.IsNullOrEmpty(SendMailDTO.ReplyTo))
                    {
                        message.ReplyToList.Add(SendMailDTO.ReplyTo);
                    }
                    message.Subject = SendMailDTO.Subject;
                    message.Body = SendMailDTO.Message ?? "";
                    // Only the folder's top-level files are attached; a missing folder adds no
                    // attachment.
                    if (!string.IsNullOrEmpty(SendMailDTO.AttachmentPath) && Directory.Exists(SendMailDTO.AttachmentPath))
                    {
                        foreach (string file in Directory.GetFiles(SendMailDTO.AttachmentPath))
                        {
                            message.Attachments.Add(new Attachment(file));
                        }
                    }
                    // Send blocks until the server accepts or rejects the message; disposing the
                    // message afterwards also disposes its attachments and so releases their file
                    // handles.
                    client.Send(message);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
