using System.Linq;
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class MMHeadLibTests
    {
        /// <summary>
        /// Store 9641 whose default dimension set 9631 holds North zone (9621) and Steel (9622).
        /// </summary>
        public MMHeadLibTests()
        {
            TestDatabase.Execute("DELETE FROM MSTORE WHERE STOREID = 9641");
            TestDatabase.Execute("DELETE FROM MBIZDIMENSIONVALUESET WHERE BIZDIMENSIONVALUESETID = 9631");
            TestDatabase.Execute("DELETE FROM MBIZDIMENSIONVALUE WHERE BIZDIMENSIONVALUEID IN (9621, 9622)");
            TestDatabase.Execute("INSERT INTO MBIZDIMENSIONVALUE (BIZDIMENSIONVALUEID, BIZDIMENSIONVALUENAME) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MBIZDIMENSIONVALUE (BIZDIMENSIONVALUEID, BIZDIMENSIONVALUENAME) VALUES (9621, 'North zone'), (9622, 'Steel')");
            TestDatabase.Execute("INSERT INTO MBIZDIMENSIONVALUESET (BIZDIMENSIONVALUESETID, V1, V2, V3, V4, V5) VALUES (9631, 9621, 9622, -1, -1, -1)");
            TestDatabase.Execute("INSERT INTO MSTORE (STOREID, STORECODE, STORENAME, DEFAULTBIZDIMENSIONVALUESETID) VALUES (9641, 'NZ', 'North store', 9631)");
        }

        [Fact]
        public void VoucherDimensionsAreTheStoresDefaultDimensionSetOnEveryVoucherLine()
        {
            Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO voucher = (Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO)Program.Run("MMHeadLib", "FormDimesionForVoucher",
                new[] { "{\"MMDetailArray\":[]}", "9641", "{\"VoucherDetailArray\":[{\"VoucherAccountId\":951},{\"VoucherAccountId\":911}]}" }, TestDatabase.Login());

            Assert.Equal(new[] { "951 9621 9622 -1 -1 -1", "911 9621 9622 -1 -1 -1" },
                voucher.VoucherDetailArray.Select(l => l.VoucherAccountId + " " + l.L1Id + " " + l.L2Id + " " + l.L3Id + " " + l.L4Id + " " + l.L5Id));
        }

        [Fact]
        public void BillAllocationIsFormedForTheVoucherLinesOnAnAccountThatAllocatesBillsAutomatically()
        {
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID IN (9651, 9652)");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME, BILLALLOCATIONTYPE) VALUES (9651, 'SUPP', 'Suppliers', 2), (9652, 'FRT', 'Freight', 0)");
            string voucher = "{\"VoucherVoucherNumber\":\"GRN/00007\",\"VoucherVoucherDate\":\"2026-05-04T00:00:00\",\"VoucherReferenceDate\":\"2026-05-03T00:00:00\",\"VoucherDetailArray\":["
                + "{\"VoucherAccountId\":9651,\"VoucherDetailDetailType\":1,\"VoucherDetailAmount\":100},{\"VoucherAccountId\":9652,\"VoucherDetailDetailType\":0,\"VoucherDetailAmount\":100}]}";

            Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO formed = (Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO)Program.Run("MMHeadLib", "AutoAllocationFormaingIfSettingFound", new[] { voucher }, TestDatabase.Login());
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID IN (9651, 9652)");

            Assert.Equal(new[] { "GRN/00007 2026-05-04 100 -100" }, formed.VoucherDetailArray[0].VoucherBillAllocationArray.Select(b => b.VoucherBillAllocationDetailNumber + " " + b.VoucherBillAllocationDueDate.ToString("yyyy-MM-dd") + " " + b.VoucherBillAllocationFullAmount + " " + b.VoucherBillAllocationAllocatedAmount));
            Assert.Empty(formed.VoucherDetailArray[1].VoucherBillAllocationArray);
        }
    }
}
