/*
 * Checks that the XML file status job mails a report whose subject carries the number of files in
 * the configured XMLPath folder. The test rebuilds that folder with two files, sets a primary mail
 * id on the login, runs the job while a MailServerStandIn listens on the configured MailServer and
 * MailPort, and then searches the messages it received.
 */
using System.Collections.Generic;
using System.IO;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MM.Example;
using Evrenia.Stubs.OutsideServices;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class GetXmlMMHeadBLLTests
    {
        [Fact]
        public void FileStatusMailsTheNumberOfFilesInTheXmlFolder()
        {
            string folder = FrameworkSettings.CommonConfig("XMLPath");
            if (Directory.Exists(folder))
            {
                // Removing the folder first drops files left by other runs, so the subject's count
                // is exactly the two files written below.
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "order1.xml"), "<SaleOrder/>");
            File.WriteAllText(Path.Combine(folder, "order2.xml"), "<SaleOrder/>");
            LoginDTO login = TestDatabase.Login();
            login.UserPrimaryMailId = "orders@localhost";

            List<MailServerStandInMessage> mails;
            using (MailServerStandIn mail = new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                Program.Run("GetXmlMMHeadBLL", "XMLFileStatus", new string[0], login);
                mails = mail.Messages;
            }

            // Cleanup runs before the assertion, so the folder is gone even when the subject check
            // fails.
            Directory.Delete(folder, true);
            Assert.Contains(mails, m => m.Subject == "SOLVOFEN File status report 2 orders");
        }
    }
}
