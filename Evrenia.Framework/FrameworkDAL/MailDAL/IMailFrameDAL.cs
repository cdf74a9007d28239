using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Mail;

namespace Evrenia.FrameworkDAL.MailDAL
{
    /// <summary>
    /// Sends mails through the mail server of the settings.
    /// </summary>
    public interface IMailFrameDAL
    {
        void SendMail(SendMailDTO SendMailDTO, LoginDTO LoginDTO);
    }
}
