using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.MM.Example;
using Evrenia.Stubs.OutsideServices;
using Newtonsoft.Json;
using TalraVia.DTO.MMHead;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class AuctionImportMMandVoucherTests
    {
        /// <summary>
        /// The payment import hands each voucher file of the folder to the voucher import: the
        /// voucher of known accounts is saved with its lines, the one of an unknown account is
        /// reported; the logs are zipped and mailed.
        /// </summary>
        [Fact]
        public void ImportFilesDuringPaymentSavesTheVouchersOfItsVoucherFilesAndReportsTheRefusedOnes()
        {
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERID IN (SELECT VOUCHERID FROM TVOUCHER WHERE VOUCHERNUMBER LIKE 'I10P%')");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERNUMBER LIKE 'I10P%'");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID IN (1995, 1996)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1997");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME, ACCOUNTTYPE) VALUES (1995, 'I10CASH', 'Cash', 0), (1996, 'I10BUYER', 'Buyer', 0)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1997, 'I10RCPT', 'Auction receipt', -1, 1, 1)");
            string files = Path.Combine(Path.GetTempPath(), "evrenia-i10-auction-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(files);
            File.WriteAllText(Path.Combine(files, "PaymentVoucher.csv"), "VOUCHERNUMBER,VOUCHERDATE,REFERENCENUMBER,BIZTRANSACTIONTYPECODE,ACCOUNTCODE,DRCR,AMOUNT,NARRATION\n"
                + "I10P1,2026-05-04,AUC-1,I10RCPT,I10CASH,Dr,100,Lot 7\nI10P1,2026-05-04,AUC-1,I10RCPT,I10BUYER,Cr,100,Lot 7\nI10P2,2026-05-05,AUC-2,I10RCPT,NOBODY,Dr,5,Lot 8\n");
            Evrenia.FrameworkDAL.DTO.Login.LoginDTO login = TestDatabase.Login();
            login.UserPrimaryMailId = "accounts@localhost";
            string import = JsonConvert.SerializeObject(new MMHeadAsyncImportDTO { FileDirectory = files, IsSkip = 1, LoginDTO = login });

            string log = null;
            List<MailServerStandInMessage> mails;
            using (MailServerStandIn mail = new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                string done = CSVFileProcessingTests.WithAttachments(() =>
                {
                    string result = (string)Program.Run("AuctionImportMMandVoucher", "ImportFilesDuringPayment", new[] { import }, TestDatabase.Login());
                    string folder = Directory.GetDirectories(Path.Combine((string)FrameworkSettings.Settings["CommonConfig"]["LogPath"], "AuctionPaymentImport")).Single();
                    Assert.True(File.Exists(Path.Combine(folder, "AuctionPaymentFiles.zip")));
                    log = File.ReadAllText(Path.Combine(folder, "PaymentVoucher", "IMPORT.txt"));
                    return result;
                });
                mails = mail.Messages;
                Assert.Equal("Imported..", done);
            }

            Assert.Contains("Record saved for I10P1", log);
            Assert.Contains("Record not saved for I10P2: Account not found: NOBODY", log);
            Assert.Contains(mails, m => m.Subject.StartsWith("Auction Payment Import Finished"));
            Assert.Equal(new[] { "I10P1 2026-05-04 1997 AUC-1" }, TestDatabase.Rows("SELECT VOUCHERNUMBER, TO_CHAR(VOUCHERDATE, 'YYYY-MM-DD'), BIZTRANSACTIONTYPEID, VOUCHERREFERENCENUMBER FROM TVOUCHER WHERE VOUCHERNUMBER LIKE 'I10P%'"));
            Assert.Equal(new[] { "1 1995 100", "2 1996 100" }, TestDatabase.Rows("SELECT D.SLNO, D.VOUCHERACCOUNTID, D.VOUCHERAMOUNT FROM TVOUCHERDETAIL D JOIN TVOUCHER V ON V.VOUCHERID = D.VOUCHERID WHERE V.VOUCHERNUMBER = 'I10P1' ORDER BY D.SLNO"));
        }
    }
}
