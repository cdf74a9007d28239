/*
 * Exercises the warranty business calls against a seeded sale, customer and item. It covers saving
 * new and stored warranties, reading one warranty with its sale and customer, mailing customers
 * whose extended warranty is accepted, and taking the answer of the mailed link. SetUp gives every
 * test the same sale with two warranties, 1 accepted and 2 not, after clearing the rows it owns.
 * The mail test decrypts the id that the mail carries, and the link tests encrypt their own link
 * parts with the same CommonFunctionFrameDAL pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.MM.Example;
using Evrenia.Stubs.OutsideServices;
using Newtonsoft.Json;
using TalraVia.DTO.Warranty;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class WarrantyBLLTests
    {
        /// <summary>
        /// A sale of a washing machine to a customer with a mail address, and two warranties of it:
        /// 1 with its extended warranty accepted, 2 without.
        /// </summary>
        private static void SetUp()
        {
            // Every warranty row is deleted, not only ids 1 and 2, so the save tests can count
            // rows above 70 and the update test can list the whole table.
            TestDatabase.Execute("DELETE FROM TWARRANTY");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1611");
            TestDatabase.Execute("DELETE FROM MPARTY WHERE PARTYID = 1611");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1611");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID = 1611");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1611");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1611");
            TestDatabase.Execute("DELETE FROM MITEMCATEGORY WHERE ITEMCATEGORYID = 1611");
            TestDatabase.Execute("DELETE FROM MITEMBRAND WHERE ITEMBRANDID = 1611");
            // The action is deleted by its event type id; only the mail test inserts the event
            // type, template and action again.
            TestDatabase.Execute("DELETE FROM MACTION WHERE EVENTTYPEID = -1399999399");
            TestDatabase.Execute("DELETE FROM MTEMPLATE WHERE TEMPLATEID = 1611");
            TestDatabase.Execute("DELETE FROM MEVENTTYPE WHERE EVENTTYPEID = -1399999399");
            TestDatabase.Execute("INSERT INTO MPARTY (PARTYID, PARTYCODE, PARTYNAME) VALUES (1611, 'C-9', 'Asha Rao')");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYID, DEFAULTADDRESSID) VALUES (1611, 'C-9', 'Asha Rao', 1611, 1611)");
            // The branch names this address as its default, and it carries the mail and mobile
            // used by the warranty read and the mail job.
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, OBJECTTYPEID, OBJECTID, MAIL, MOBILE) VALUES (1611, -1899999839, 1611, 'asha@customer.example', '98450')");
            TestDatabase.Execute("INSERT INTO MITEMCATEGORY (ITEMCATEGORYID, ITEMCATEGORYCODE, ITEMCATEGORYNAME) VALUES (1611, 'WM', 'Washing machines')");
            TestDatabase.Execute("INSERT INTO MITEMBRAND (ITEMBRANDID, ITEMBRANDCODE, ITEMBRANDNAME) VALUES (1611, 'AQ', 'Aqua')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, ITEMDESCRIPTION, CATEGORYID, ITEMBRANDID) VALUES (1611, 'WM-7', 'Washer 7 kg', 'Front loader', 1611, 1611)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1611, 'WM-7-W', 'Washer white', 1611)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, DOCUMENTNUMBER, DOCUMENTDATE, PARTYID, PARTYBRANCHID) VALUES (1611, 'INV/00031', '2026-03-02', 1611, 1611)");
            // Warranty 1 has its extended warranty accepted (1) and warranty 2 does not (0);
            // neither has months or an end date set.
            TestDatabase.Execute("INSERT INTO TWARRANTY (WARRANTYID, DOCUMENTID, ITEMID, SKUID, ISEWACCEPTED) VALUES (1, 1611, 1611, 1611, 1), (2, 1611, 1611, 1611, 0)");
        }

        [Fact]
        public void WarrantySaveStoresEachWarrantyUnderANewNumber()
        {
            SetUp();
            // The WARRANTY auto-number is reset to 70, so the saves below must take 71 and 72.
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'WARRANTY'");
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES ('WARRANTY', 70)");
            // WarrantyId 0 marks each warranty as new; the two differ in months, end date and
            // quantity, so the stored rows can be told apart.
            string warranties = "[{\"WarrantyId\":0,\"DocumentId\":1611,\"ItemId\":1611,\"SKUId\":1611,\"WarrantyLotNumber\":\"NONE\",\"WarrantyWarrantyInMonths\":24,\"WarrantyWarrantyFrom\":\"2026-03-02T00:00:00\",\"WarrantyWarrantyTo\":\"2028-03-01T00:00:00\",\"WarrantyQuantity\":1},"
                + "{\"WarrantyId\":0,\"DocumentId\":1611,\"ItemId\":1611,\"SKUId\":1611,\"WarrantyLotNumber\":\"NONE\",\"WarrantyWarrantyInMonths\":12,\"WarrantyWarrantyFrom\":\"2026-03-02T00:00:00\",\"WarrantyWarrantyTo\":\"2027-03-01T00:00:00\",\"WarrantyQuantity\":2}]";

            bool saved = (bool)Program.Run("WarrantyBLL", "WarrantySave", new[] { warranties }, TestDatabase.Login());

            Assert.True(saved);
            // Expected rows in input order: the 24-month warranty as 71 and the 12-month one as
            // 72, each with its own end date and quantity.
            Assert.Equal(new[] { "71 1611 1611 NONE 24 2028-03-01 1", "72 1611 1611 NONE 12 2027-03-01 2" },
                TestDatabase.Rows("SELECT WARRANTYID, DOCUMENTID, ITEMID, LOTNUMBER, WARRANTYINMONTHS, TO_CHAR(WARRANTYTO, 'YYYY-MM-DD'), QUANTITY FROM TWARRANTY WHERE WARRANTYID > 70 ORDER BY WARRANTYID"));
        }

        [Fact]
        public void WarrantySaveOfAStoredWarrantyUpdatesItUnderItsOwnNumber()
        {
            SetUp();
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'WARRANTY'");
            TestDatabase.Execute("INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES ('WARRANTY', 70)");
            // WarrantyId 2 is an existing row, here given 36 months and a new end date.
            string warranties = "[{\"WarrantyId\":2,\"DocumentId\":1611,\"ItemId\":1611,\"SKUId\":1611,\"WarrantyLotNumber\":\"NONE\",\"WarrantyWarrantyInMonths\":36,\"WarrantyWarrantyFrom\":\"2026-03-02T00:00:00\",\"WarrantyWarrantyTo\":\"2029-03-01T00:00:00\",\"WarrantyQuantity\":1}]";

            bool saved = (bool)Program.Run("WarrantyBLL", "WarrantySave", new[] { warranties }, TestDatabase.Login());

            Assert.True(saved);
            // The query lists the whole table, so exactly two rows means no new number was taken.
            // Warranty 1 keeps 0 months and no end date; only warranty 2 changes.
            Assert.Equal(new[] { "1 1611 0 null", "2 1611 36 2029-03-01" },
                TestDatabase.Rows("SELECT WARRANTYID, DOCUMENTID, WARRANTYINMONTHS, TO_CHAR(WARRANTYTO, 'YYYY-MM-DD') FROM TWARRANTY ORDER BY WARRANTYID"));
        }

        [Fact]
        public void WarrantyDataBasedonIdGivesTheWarrantyWithItsSaleAndCustomer()
        {
            SetUp();

            // The argument is the warranty id as a string.
            string json = (string)Program.Run("WarrantyBLL", "WarrantyDataBasedonId", new[] { "2" }, TestDatabase.Login());

            List<WarrantyMailDTO> rows = JsonConvert.DeserializeObject<List<WarrantyMailDTO>>(json);
            // The row joins the warranty, the sale head, the item, the SKU, the category, the
            // brand and the branch address; the sale date comes back as day, short month name and
            // year.
            Assert.Equal(new[] { "2 INV/00031 02-Mar-2026 WM-7 WM-7-W asha@customer.example Asha Rao Washing machines Aqua Front loader" },
                rows.Select(r => r.WarrantyId + " " + r.DocumentNumber + " " + r.DocumentDateStringFormat + " " + r.ItemCode + " " + r.SkuCode + " " + r.Mail + " " + r.PartyName + " " + r.CategoryName + " " + r.BrandName + " " + r.Description));
        }

        [Fact]
        public void WarrantyMailGenerateMailsTheCustomerOfEachAcceptedWarrantyALinkToTheMailServerOfTheSettings()
        {
            SetUp();
            // Only this test inserts the event type, template and action, so the other tests run
            // with no mail set up.
            TestDatabase.Execute("INSERT INTO MEVENTTYPE (EVENTTYPEID, EVENTTYPENAME) VALUES (-1399999399, 'Warranty mail')");
            // Subject and body carry placeholders in braces, filled from the warranty data; the
            // action's recipient is the {Mail} placeholder.
            TestDatabase.Execute("INSERT INTO MTEMPLATE (TEMPLATEID, SUBJECT, BODY) VALUES (1611, 'Extended warranty for your {ItemName}', 'Dear {PartyName}, accept at {WarrantyApproveLink}')");
            TestDatabase.Execute("INSERT INTO MACTION (ACTIONID, EVENTTYPEID, TEMPLATEID, MAILTO) VALUES (1611, -1399999399, 1611, '{Mail}')");
            List<MailServerStandInMessage> messages;

            // The mail server opened on the host and port from the settings catches what the job
            // sends; its messages are read before it is disposed.
            using (MailServerStandIn mail = new MailServerStandIn(FrameworkSettings.CommonConfig("MailServer"), int.Parse(FrameworkSettings.CommonConfig("MailPort"))))
            {
                // The one argument is a page URL whose base the approval link keeps.
                string answer = (string)Program.Run("WarrantyBLL", "WarrantyMailGenerate", new[] { "https://erp.example/gb4/mms/index.html" }, TestDatabase.Login());
                Assert.Equal("Warranty Mail posted..", answer);
                messages = mail.Messages;
            }

            // Only warranty 1 has its extended warranty accepted, so exactly one mail is expected.
            MailServerStandInMessage sent = Assert.Single(messages);
            Assert.Equal(new[] { "asha@customer.example" }, sent.To);
            Assert.Equal("Extended warranty for your Washer 7 kg", sent.Subject);
            // The link keeps the host and path of the URL passed in, swaps the page for the status
            // update service, and carries the warranty id as a query parameter.
            Assert.StartsWith("Dear Asha Rao, accept at https://erp.example/gb4/mms/MMHead.svc/Warranty/Status/Update/?WarrantyId=", sent.Body);
            // Takes the text after "WarrantyId=" up to the next '&', or to the end of the body if
            // there is none.
            string warrantyId = sent.Body.Split(new[] { "WarrantyId=" }, StringSplitOptions.None)[1].Split('&')[0];
            // The id travels encrypted; decrypting it must give warranty 1, the accepted one.
            Assert.Equal("1", new CommonFunctionFrameDAL().MailingDataDecrypt(warrantyId));
        }

        [Fact]
        public void WarrantyStatusUpdateStoresTheAnswerOfTheMailedLink()
        {
            SetUp();
            CommonFunctionFrameDAL crypt = new CommonFunctionFrameDAL();
            // The link has five parts: the encrypted warranty id 1, a plain "-1", an encrypted
            // expiry ten minutes ahead in day, short month, year and time form, an encrypted
            // number, and the encrypted database name of the login.
            string[] link = { crypt.MailingDataEncrypt("1"), "-1", crypt.MailingDataEncrypt(DateTime.Now.AddMinutes(10).ToString("dd-MMM-yyyy HH:mm:ss")), crypt.MailingDataEncrypt("-1396958061"), crypt.MailingDataEncrypt(TestDatabase.Login().DatabaseName) };

            string answer = (string)Program.Run("WarrantyBLL", "WarrantyStatusUpdate", link, TestDatabase.Login());

            Assert.Equal("Warranty Updated..", answer);
            // Warranty 1 goes from accepted (1) to 0, and warranty 2 stays at 0.
            Assert.Equal(new[] { "1 0", "2 0" }, TestDatabase.Rows("SELECT WARRANTYID, ISEWACCEPTED FROM TWARRANTY ORDER BY WARRANTYID"));
        }

        [Fact]
        public void WarrantyStatusUpdateRefusesALinkPastItsTime()
        {
            SetUp();
            CommonFunctionFrameDAL crypt = new CommonFunctionFrameDAL();
            // Same link as before, but its time is one minute in the past.
            string[] link = { crypt.MailingDataEncrypt("1"), "-1", crypt.MailingDataEncrypt(DateTime.Now.AddMinutes(-1).ToString("dd-MMM-yyyy HH:mm:ss")), crypt.MailingDataEncrypt("-1396958061"), crypt.MailingDataEncrypt(TestDatabase.Login().DatabaseName) };

            Exception error = Assert.ThrowsAny<Exception>(() => Program.Run("WarrantyBLL", "WarrantyStatusUpdate", link, TestDatabase.Login()));

            // The message is checked on the inner exception if there is one, otherwise on the
            // exception itself.
            Assert.Contains("does not fall in given time frame", (error.InnerException ?? error).Message);
            // A refused link leaves warranty 1 accepted.
            Assert.Equal(new[] { "1 1" }, TestDatabase.Rows("SELECT WARRANTYID, ISEWACCEPTED FROM TWARRANTY WHERE WARRANTYID = 1"));
        }
    }
}
