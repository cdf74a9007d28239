using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using Evrenia.FrameworkDAL.CustomCode.ServiceHandler;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Mail;
using Evrenia.FrameworkDAL.DTO.NumberConversion;
using Evrenia.FrameworkDAL.MailDAL.DirectMethodDAL;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction
{
    /// <summary>
    /// Mails, queue messages, zip files, number scales and weeks.
    /// </summary>
    public partial class CommonFunctionFrameDAL
    {
        /// <summary>
        /// Mails the user of the login about the event: the subject, the body and the
        /// exception's text where there is one, the file FileName of folder Path attached.
        /// </summary>
        public void GenerateMail(LoginDTO LoginDTO, string Subject, long EventTypeId, Exception Exception = null, string Body = "", string Path = "", string FileName = "")
        {
            string attachments = null;
            if (!string.IsNullOrEmpty(FileName) && File.Exists(System.IO.Path.Combine(LocalPath(Path), FileName)))
            {
                attachments = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "evrenia-mail-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(attachments);
                File.Copy(System.IO.Path.Combine(LocalPath(Path), FileName), System.IO.Path.Combine(attachments, FileName));
            }
            SendMailDTO SendMailDTO = new SendMailDTO();
            SendMailDTO.MailTo = LoginDTO.UserPrimaryMailId;
            SendMailDTO.Subject = Subject;
            SendMailDTO.Message = "Event " + EventTypeId + "\r\n" + (Body ?? "") + (Exception == null ? "" : "\r\n" + Exception);
            SendMailDTO.AttachmentPath = attachments;
            try
            {
                new MailFrameDAL().SendMail(SendMailDTO, LoginDTO);
            }
            finally
            {
                if (attachments != null)
                {
                    Directory.Delete(attachments, true);
                }
            }
        }

        /// <summary>
        /// Puts the message on the queue of the message broker at Url (the broker's REST
        /// address, from the settings).
        /// </summary>
        public void PostToActiveMQ(string Message, string Url, string QueueName, LoginDTO LoginDTO)
        {
            string answer;
            if (!ServiceHandler.ServiceHandler.Send(Url.TrimEnd('/') + "/api/message/" + Uri.EscapeDataString(QueueName) + "?type=queue", "POST", "application/json", Message, out answer))
            {
                throw new InvalidOperationException("The message broker refused the message for " + QueueName + ": " + answer);
            }
        }

        /// <summary>
        /// Zips the files of the folder, its sub-folders too, into the zip file (replaced).
        /// </summary>
        public void ZipFolder(string FolderPath, string ZipPath)
        {
            string zip = LocalPath(ZipPath);
            if (File.Exists(zip))
            {
                File.Delete(zip);
            }
            // Built outside the folder and moved in: a zip written inside the folder it zips takes
            // itself in (the imports zip their log folder into that folder).
            string built = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            ZipFile.CreateFromDirectory(LocalPath(FolderPath), built);
            File.Move(built, zip);
        }

        /// <summary>
        /// The scale of a factor (1000, 100000, ...): Value is the factor, AmountIn its name; a
        /// factor that is not a positive number leaves amounts as they are.
        /// </summary>
        public NumberConversionDTO NumberConversion(string Factor)
        {
            NumberConversionDTO NumberConversionDTO = new NumberConversionDTO();
            decimal factor;
            if (!decimal.TryParse(Factor, NumberStyles.Number, CultureInfo.InvariantCulture, out factor) || factor <= 0)
            {
                factor = 1;
            }
            NumberConversionDTO.Value = factor.ToString(CultureInfo.InvariantCulture);
            switch ((long)factor)
            {
                case 1000: NumberConversionDTO.AmountIn = " Thousands"; break;
                case 100000: NumberConversionDTO.AmountIn = " Lakhs"; break;
                case 1000000: NumberConversionDTO.AmountIn = " Millions"; break;
                case 10000000: NumberConversionDTO.AmountIn = " Crores"; break;
                case 1000000000: NumberConversionDTO.AmountIn = " Billions"; break;
                default: NumberConversionDTO.AmountIn = factor == 1 ? "" : " x " + NumberConversionDTO.Value; break;
            }
            return NumberConversionDTO;
        }

        /// <summary>
        /// The week of the year of the date: weeks begin on Monday, the first week holds the
        /// first Thursday of the year.
        /// </summary>
        public int FindWeekNumber(DateTime Date, LoginDTO LoginDTO)
        {
            return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(Date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }
    }
}
