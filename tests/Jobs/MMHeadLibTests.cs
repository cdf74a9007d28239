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

        /// <summary>
        /// Voucher 9701 of unit 1 whose line on account 9651 holds bill INV-1 of 100, pending in full
        /// (allocated -100).
        /// </summary>
        static void PendingBill()
        {
            TestDatabase.Execute("DELETE FROM TBILLALLOCATION WHERE BILLALLOCATIONLINEID = 9703");
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERDETAILID = 9702");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERID = 9701");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 9651");
            TestDatabase.Execute("INSERT INTO MROUTE (ROUTEID) VALUES (-1) ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MEMPLOYEE (EMPLOYEEID) VALUES (-1) ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MPRICECATEGORY (PRICECATEGORYID, PRICECATEGORYCODE) VALUES (-1, '') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MCURRENCY (CURRENCYID, CURRENCYCODE) VALUES (-1, '') ON CONFLICT DO NOTHING");
            TestDatabase.Execute("INSERT INTO MACCOUNT (ACCOUNTID, ACCOUNTCODE, ACCOUNTNAME, BILLALLOCATIONTYPE) VALUES (9651, 'SUPP', 'Suppliers', 2)");
            TestDatabase.Execute("INSERT INTO TVOUCHER (VOUCHERID, OUID) VALUES (9701, 1)");
            TestDatabase.Execute("INSERT INTO TVOUCHERDETAIL (VOUCHERDETAILID, VOUCHERID, VOUCHERACCOUNTID, SUBACCOUNTID) VALUES (9702, 9701, 9651, -1)");
            TestDatabase.Execute("INSERT INTO TBILLALLOCATION (BILLALLOCATIONLINEID, VOUCHERDETAILID, SLNO, ALLOCATIONTYPE, DETAILNUMBER, REFERENCENUMBER, FULLAMOUNT, ALLOCATEDAMOUNT, ALLOCATIONLINEID, ROUTEID, INCHARGEID, PRICECATEGORYID, CURRENCYID) VALUES "
                + "(9703, 9702, 1, 0, 'INV-1', 'INV-1', 100, -100, -1, -1, -1, -1, -1)");
        }

        static void RemovePendingBill()
        {
            TestDatabase.Execute("DELETE FROM TBILLALLOCATION WHERE BILLALLOCATIONLINEID = 9703");
            TestDatabase.Execute("DELETE FROM TVOUCHERDETAIL WHERE VOUCHERDETAILID = 9702");
            TestDatabase.Execute("DELETE FROM TVOUCHER WHERE VOUCHERID = 9701");
            TestDatabase.Execute("DELETE FROM MACCOUNT WHERE ACCOUNTID = 9651");
        }

        /// <summary>A payment PAY/1 of Amount on account 9651 that allocates 150 against bill INV-1.</summary>
        static string Payment(int Amount)
        {
            return "{\"OrganizationUnitId\":1,\"VoucherVoucherNumber\":\"PAY/1\",\"VoucherDetailArray\":[{\"VoucherAccountId\":9651,\"VoucherDetailDetailType\":0,\"VoucherDetailAmount\":" + Amount
                + ",\"VoucherBillAllocationArray\":[{\"VoucherBillAllocationType\":2,\"AllocationLineDetailNumber\":\"INV-1\",\"VoucherBillAllocationDetailNumber\":\"PAY/1\",\"VoucherBillAllocationAllocatedAmount\":150}]}]}";
        }

        [Fact]
        public void AutoBillAllocationSettlesTheBillsPendingAmountAndLeavesTheRestAsANewReference()
        {
            PendingBill();

            Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO formed = (Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO)Program.Run("MMHeadLib", "VoucherAutoBillAllocationFormation", new[] { Payment(150) }, TestDatabase.Login());
            RemovePendingBill();

            Assert.Equal(new[] { "2 9703 -100", "0 -1 50" }, formed.VoucherDetailArray[0].VoucherBillAllocationArray.Select(b => b.VoucherBillAllocationType + " " + b.AllocationLineId + " " + b.VoucherBillAllocationAllocatedAmount));
        }

        [Fact]
        public void AutoAdjustmentPutsTheAmountBeyondTheAllocationsOnAccountAndSettlesTheBill()
        {
            PendingBill();

            Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO formed = (Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO)Program.Run("MMHeadLib", "AutoAdustDetailWithAllocation", new[] { Payment(200) }, TestDatabase.Login());
            RemovePendingBill();

            Assert.Equal(new[] { "2 9703 -100", "0 -1 50", "0 -1 50" }, formed.VoucherDetailArray[0].VoucherBillAllocationArray.Select(b => b.VoucherBillAllocationType + " " + b.AllocationLineId + " " + b.VoucherBillAllocationAllocatedAmount));
        }
    }
}
