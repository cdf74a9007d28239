/*
 * Checks that posting a sales invoice through LMWAPITransferBLL reaches the wallet held by
 * OutsideServicesStandIn, and how the wallet's answers come back to the caller. Each test opens
 * its own instance inside a using block with its own keys, so its invoice store starts empty and
 * is disposed at the end.
 */
using System;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.MM.Example;
using Evrenia.Stubs.OutsideServices;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class LMWAPITransferBLLTests
    {
        /// <summary>The stand-in with the wallet keys the code sends.</summary>
        private static OutsideServicesStandIn StandIn(string AppKey = "YOUR_APP_KEY")
        {
            OutsideServicesStandIn standIn = new OutsideServicesStandIn(FrameworkSettings.CommonConfig("OutsideServicesStandIn"));
            // Only the appkey varies between tests. Any value other than the default makes the
            // wallet reject the call.
            standIn.Give(OutsideServicesStandIn.WalletKeys, new { appkey = AppKey, token = "YOUR_API_TOKEN", paramid = "YOUR_PARAM_ID" });
            return standIn;
        }

        private const string Invoice = "{\"Buyer\":{\"C_InternalID\":\"C01035\",\"C_LegalName\":\"Sample Buyer Ltd\"},\"DocDetails\":{\"D_OrderNumber\":\"SI/00017\",\"D_OrderStatus\":\"Y\","
            + "\"D_TotalPaymentDuePriceCurrency\":\"INR\",\"D_TotalPaymentDueMinPrice\":11800.50,\"D_ExpiryDate\":\"2026-04-03\",\"D_PaymentTerms\":0,\"D_OrderedDate\":\"2026-04-03\"},"
            + "\"ReferencesOrder\":{\"R_OrderNumber\":\"\",\"R_Discount\":0},\"OrderedItems\":[],\"AdditionalProperties\":{\"A_TDS\":0,\"A_RoundOff\":0.5,\"A_AccountingDate\":\"2026-04-03\"}}";

        [Fact]
        public void PostingSalesInvoiceToPRINETRAGivesTheTxnIdOfTheWallet()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                string txnId = (string)Program.Run("LMWAPITransferBLL", "PostingSalesInvoiceToPRINETRA", new[] { Invoice }, TestDatabase.Login());

                // The first invoice in a new instance is expected to be numbered TXN000001. The
                // held record keeps the invoice body as sent, so 11800.50 reads back as 11800.5.
                Assert.Equal("TXN000001", txnId);
                Assert.Equal(new[] { "TXN000001 C01035 SI/00017 11800.5 0.5" }, standIn.Held(OutsideServicesStandIn.WalletInvoices).Select(i => i["txnID"] + " " + i["invoice"]["Buyer"]["C_InternalID"] + " "
                    + i["invoice"]["DocDetails"]["D_OrderNumber"] + " " + i["invoice"]["DocDetails"]["D_TotalPaymentDueMinPrice"] + " " + i["invoice"]["AdditionalProperties"]["A_RoundOff"]));
            }
        }

        [Fact]
        public void PostingSalesInvoiceToPRINETRAGivesNoIdForAnInvoiceTheWalletHasAlready()
        {
            using (OutsideServicesStandIn standIn = StandIn())
            {
                Program.Run("LMWAPITransferBLL", "PostingSalesInvoiceToPRINETRA", new[] { Invoice }, TestDatabase.Login());

                // The second post of the same invoice is not stored again, and the call yields an
                // empty string rather than a second id.
                string again = (string)Program.Run("LMWAPITransferBLL", "PostingSalesInvoiceToPRINETRA", new[] { Invoice }, TestDatabase.Login());

                Assert.Equal("", again);
                Assert.Single(standIn.Held(OutsideServicesStandIn.WalletInvoices));
            }
        }

        [Fact]
        public void PostingSalesInvoiceToPRINETRAIsRefusedForUnknownKeys()
        {
            using (OutsideServicesStandIn standIn = StandIn("OTHER_APP_KEY"))
            {
                Exception ex = Assert.ThrowsAny<Exception>(() => Program.Run("LMWAPITransferBLL", "PostingSalesInvoiceToPRINETRA", new[] { Invoice }, TestDatabase.Login()));

                // GetBaseException reaches the innermost exception, so the wallet's message is
                // found even if the error arrives wrapped. Nothing may be stored.
                Assert.Contains("Unknown appkey", ex.GetBaseException().Message);
                Assert.Empty(standIn.Held(OutsideServicesStandIn.WalletInvoices));
            }
        }
    }
}
