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
        private const string Vouchers = "VOUCHERNUMBER,VOUCHERDATE,REFERENCENUMBER,BIZTRANSACTIONTYPECODE,ACCOUNTCODE,DRCR,AMOUNT,NARRATION\n"
            + "I10P1,2026-05-04,AUC-1,I10RCPT,I10CASH,Dr,100,Lot 7\nI10P1,2026-05-04,AUC-1,I10RCPT,I10BUYER,Cr,100,Lot 7\nI10P2,2026-05-05,AUC-2,I10RCPT,NOBODY,Dr,5,Lot 8\n";

        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERID IN (SELECT VOUCHERID FROM TVOUCHER WHERE VOUCHERNUMBER LIKE 'I10P%')");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERNUMBER LIKE 'I10P%'");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID IN (1995, 1996)");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1997");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME, ACCOUNTTYPE) VALUES (1995, 'I10CASH', 'Cash', 0), (1996, 'I10BUYER', 'Buyer', 0)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1997, 'I10RCPT', 'Auction receipt', -1, 1, 1)");
        }

        /// <summary>
        /// Runs the import on a new folder holding the voucher file, with a mail server; gives its
        /// answer, the IMPORT.txt of the file's log folder and the mails sent. The zip must be there.
        /// </summary>
        private static string Import(string Method, string VoucherFile, string LogFolder, string Zip, out string Log, out List<MailServerStandInMessage> Mails)
        {
            string files = Path.Combine(Path.GetTempPath(), "evrenia-i10-auction-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(files);
            File.WriteAllText(Path.Combine(files, VoucherFile), Vouchers);
            Evrenia.FrameworkDAL.DTO.Login.LoginDTO login = TestDatabase.Login();
            login.UserPrimaryMailId = "accounts@localhost";
            string import = JsonConvert.SerializeObject(new MMHeadAsyncImportDTO { FileDirectory = files, IsSkip = 1, LoginDTO = login });
            string log = null;
            using (MailServerStandIn mail = new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                string done = CSVFileProcessingTests.WithAttachments(() =>
                {
                    string result = (string)Program.Run("AuctionImportMMandVoucher", Method, new[] { import }, TestDatabase.Login());
                    string folder = Directory.GetDirectories(Path.Combine((string)FrameworkSettings.Settings["CommonConfig"]["LogPath"], LogFolder)).Single();
                    Assert.True(File.Exists(Path.Combine(folder, Zip)));
                    log = File.ReadAllText(Path.Combine(folder, Path.GetFileNameWithoutExtension(VoucherFile), "IMPORT.txt"));
                    return result;
                });
                Mails = mail.Messages;
                Log = log;
                return done;
            }
        }

        /// <summary>
        /// The auction import hands a voucher file of the folder to the voucher import (its other
        /// files, the sales documents, go to the dump import): the voucher of known accounts is
        /// saved as posted from type 0, the one of an unknown account is reported.
        /// </summary>
        [Fact]
        public void ImportFilesSavesTheVouchersOfItsVoucherFilesAndReportsTheRefusedOnes()
        {
            SetUp();

            string log;
            List<MailServerStandInMessage> mails;
            string done = Import("ImportFiles", "BrokerageVoucher.csv", "AuctionImport", "AuctionFiles.zip", out log, out mails);

            Assert.Equal("Imported..", done);
            Assert.Contains("Record saved for I10P1", log);
            Assert.Contains("Record not saved for I10P2: Account not found: NOBODY", log);
            Assert.Contains(mails, m => m.Subject.StartsWith("Auction Import Finished"));
            Assert.Equal(new[] { "I10P1 2026-05-04 1997 AUC-1 0" }, TestDatabase.Rows("SELECT VOUCHERNUMBER, TO_CHAR(VOUCHERDATE, 'YYYY-MM-DD'), BIZTRANSACTIONTYPEID, VOUCHERREFERENCENUMBER, POSTEDFROMTYPE FROM TVOUCHER WHERE VOUCHERNUMBER LIKE 'I10P%'"));
        }

        /// <summary>
        /// The payment import hands each voucher file of the folder to the voucher import: the
        /// voucher of known accounts is saved with its lines (posted from type 1), the one of an
        /// unknown account is reported; the logs are zipped and mailed.
        /// </summary>
        [Fact]
        public void ImportFilesDuringPaymentSavesTheVouchersOfItsVoucherFilesAndReportsTheRefusedOnes()
        {
            SetUp();

            string log;
            List<MailServerStandInMessage> mails;
            string done = Import("ImportFilesDuringPayment", "PaymentVoucher.csv", "AuctionPaymentImport", "AuctionPaymentFiles.zip", out log, out mails);

            Assert.Equal("Imported..", done);
            Assert.Contains("Record saved for I10P1", log);
            Assert.Contains("Record not saved for I10P2: Account not found: NOBODY", log);
            Assert.Contains(mails, m => m.Subject.StartsWith("Auction Payment Import Finished"));
            Assert.Equal(new[] { "I10P1 2026-05-04 1997 AUC-1 1" }, TestDatabase.Rows("SELECT VOUCHERNUMBER, TO_CHAR(VOUCHERDATE, 'YYYY-MM-DD'), BIZTRANSACTIONTYPEID, VOUCHERREFERENCENUMBER, POSTEDFROMTYPE FROM TVOUCHER WHERE VOUCHERNUMBER LIKE 'I10P%'"));
            Assert.Equal(new[] { "1 1995 100", "2 1996 100" }, TestDatabase.Rows("SELECT D.SLNO, D.VOUCHERACCOUNTID, D.VOUCHERAMOUNT FROM TVOUCHERDETAIL D JOIN TVOUCHER V ON V.VOUCHERID = D.VOUCHERID WHERE V.VOUCHERNUMBER = 'I10P1' ORDER BY D.SLNO"));
        }
    }
}
