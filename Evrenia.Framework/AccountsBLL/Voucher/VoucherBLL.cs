/*
 * Builds and saves a voucher as one entity graph. The lines are first checked to balance. The
 * voucher then gets an id: it keeps an existing id after its old rows are deleted, takes one from
 * a reserved batch block, or draws one singly. The voucher, its lines, bill allocations and
 * instruments are converted from their DTOs, linked to their parents and numbered from one id
 * block per level, then saved by a single Save. Who commits depends on whether a DAL was passed
 * in; DeleteVoucher follows the same rule, and SaveVoucher calls it with its own DAL to replace a
 * voucher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;
using VoucherPoco = Evrenia.AccountsDAL.Poco.Voucher;
using VoucherDetailPoco = Evrenia.AccountsDAL.Poco.VoucherDetail;
using VoucherBillAllocationPoco = Evrenia.AccountsDAL.Poco.VoucherBillAllocation;
using VoucherInstrumentPoco = Evrenia.AccountsDAL.Poco.VoucherInstrument;

namespace Evrenia.AccountsBLL.Voucher
{
    /// <summary>
    /// Saves vouchers (TVOUCHER, TVOUCHERDETAIL, TBILLALLOCATION, TVOUCHERINSTRUMENT) through the
    /// generic DAL; ids come from the auto-numbers VOUCHER, VOUCHERDETAIL, BILLALLOCATION and
    /// VOUCHERINSTRUMENT.
    /// </summary>
    public class VoucherBLL : IVoucherBLL
    {
        readonly ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
        /// <summary>
        /// Holds the id block for the batch in progress. It lives on the object, so every voucher
        /// of a batch must go through the same VoucherBLL instance.
        /// </summary>
        AutoNumberDTO batchNumbers;

        public SuccessDTO SaveVoucher(VoucherDTO VoucherDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDAL = null, bool Commit = false, bool IsBatch = false, int BatchCount = -1, int BatchIndex = 0, int Status = 0, int AllowUnbalanced = 0)
        {
            IGenericLazyLoadingFrameDAL dal = GenericDAL ?? new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            SuccessDTO successDTO = new SuccessDTO();
            try
            {
                List<VoucherDetailDTO> lines = VoucherDTO.VoucherDetailArray ?? new List<VoucherDetailDTO>();
                // Lines of any other detail type count toward neither sum.
                double debit = lines.Where(l => l.VoucherDetailDetailType == VoucherDetailType.Debit).Sum(l => l.VoucherDetailAmount);
                double credit = lines.Where(l => l.VoucherDetailDetailType == VoucherDetailType.Credit).Sum(l => l.VoucherDetailAmount);
                // An empty voucher is refused even when AllowUnbalanced is set. The difference is
                // rounded to two places: debit 100.004 against credit 100 gives 0.00 and passes,
                // while 100.01 against 100 gives 0.01 and is refused. Nothing has been written
                // yet, so nothing needs undoing.
                if (lines.Count == 0 || (AllowUnbalanced == 0 && Math.Round(debit - credit, 2) != 0))
                {
                    successDTO.Id = -1;
                    successDTO.ValidationBody = lines.Count == 0 ? "Voucher " + VoucherDTO.VoucherReferenceNumber + " has no lines."
                        : "Voucher " + VoucherDTO.VoucherReferenceNumber + " is not balanced: debit " + debit + ", credit " + credit + ".";
                    return successDTO;
                }
                if (VoucherDTO.VoucherId > 0)
                {
                    // The delete runs in the same DAL, so it is not committed on its own and is
                    // undone along with the save. A voucher that isn't found just returns false,
                    // and the save goes on under the given id.
                    DeleteVoucher(VoucherDTO.VoucherId, LoginDTO, dal);
                    // Flushing sends the deletes to the database before the voucher is saved again
                    // under the same id.
                    dal.SessionFlush();
                    // The version is raised on the DTO before conversion, so the saved voucher
                    // carries the new version.
                    VoucherDTO.VoucherVersion++;
                }
                else if (IsBatch && BatchCount > 0)
                {
                    // The block is reserved at index 0, or when none is held yet. For example,
                    // BatchCount 5 with StartNumber 1000 gives ids 1000 to 1004, and index 3 takes
                    // 1003. A BatchCount of 0 or less falls to the single-number branch.
                    if (BatchIndex == 0 || batchNumbers == null)
                    {
                        batchNumbers = dal.GetNumber(BatchCount, "VOUCHER", LoginDTO);
                    }
                    VoucherDTO.VoucherId = batchNumbers.StartNumber + BatchIndex;
                }
                else
                {
                    VoucherDTO.VoucherId = dal.GetNumber(1, "VOUCHER", LoginDTO).StartNumber;
                }
                VoucherPoco voucher = commonFunction.GenericConversionDToToPoco<VoucherPoco>(VoucherDTO);
                voucher.Id = VoucherDTO.VoucherId;
                voucher.OUId = VoucherDTO.OrganizationUnitId;
                // An empty voucher number falls back to the id as text, so id 1003 gives the
                // number 1003.
                voucher.VoucherNumber = string.IsNullOrEmpty(VoucherDTO.VoucherVoucherNumber) ? voucher.Id.ToString() : VoucherDTO.VoucherVoucherNumber;
                // A voucher amount of 0 takes the debit total instead.
                voucher.VoucherAmount = VoucherDTO.VoucherVoucherAmount != 0 ? VoucherDTO.VoucherVoucherAmount : debit;
                if (Status != 0)
                {
                    // Status 0 keeps the status the conversion gave; any other value is cast to
                    // byte.
                    voucher.Status = (byte)Status;
                }
                voucher = dal.StandardFieldAssiging("VOUCHER", voucher, LoginDTO);
                // One block covers all lines: with StartNumber 700 and three lines, the lines get
                // 700, 701 and 702.
                int detailId = dal.GetNumber(lines.Count, "VOUCHERDETAIL", LoginDTO).StartNumber;
                int allocationCount = lines.Sum(l => l.VoucherBillAllocationArray == null ? 0 : l.VoucherBillAllocationArray.Count);
                // Allocations of all lines share one block, handed out in line order and then
                // allocation order. Lines with 2 and 1 allocations starting from 500 get 500, 501
                // and 502. With no allocations, no number is drawn and the 0 is never used;
                // instruments follow the same rule.
                int allocationId = allocationCount == 0 ? 0 : dal.GetNumber(allocationCount, "BILLALLOCATION", LoginDTO).StartNumber;
                int instrumentCount = lines.Sum(l => l.VoucherInstrumentArray == null ? 0 : l.VoucherInstrumentArray.Count);
                int instrumentId = instrumentCount == 0 ? 0 : dal.GetNumber(instrumentCount, "VOUCHERINSTRUMENT", LoginDTO).StartNumber;
                voucher.VoucherDetailArray = new List<VoucherDetailPoco>();
                for (int i = 0; i < lines.Count; i++)
                {
                    VoucherDetailPoco detail = commonFunction.GenericConversionDToToPoco<VoucherDetailPoco>(lines[i]);
                    detail.Id = detailId + i;
                    detail.Voucher = voucher;
                    // A positive serial number from the DTO is kept; otherwise the position
                    // supplies it, starting at 1. Allocations and instruments are numbered the
                    // same way within their line.
                    detail.Slno = lines[i].VoucherDetailSlno > 0 ? lines[i].VoucherDetailSlno : i + 1;
                    detail.VoucherBillAllocationArray = new List<VoucherBillAllocationPoco>();
                    List<VoucherBillAllocationDTO> allocations = lines[i].VoucherBillAllocationArray ?? new List<VoucherBillAllocationDTO>();
                    for (int j = 0; j < allocations.Count; j++)
                    {
                        VoucherBillAllocationPoco allocation = commonFunction.GenericConversionDToToPoco<VoucherBillAllocationPoco>(allocations[j]);
                        allocation.Id = allocationId++;
                        allocation.VoucherDetail = detail;
                        allocation.Slno = allocations[j].VoucherBillAllocationSlno > 0 ? allocations[j].VoucherBillAllocationSlno : j + 1;
                        detail.VoucherBillAllocationArray.Add(allocation);
                    }
                    detail.VoucherInstrumentArray = new List<VoucherInstrumentPoco>();
                    List<VoucherInstrumentDTO> instruments = lines[i].VoucherInstrumentArray ?? new List<VoucherInstrumentDTO>();
                    for (int j = 0; j < instruments.Count; j++)
                    {
                        VoucherInstrumentPoco instrument = commonFunction.GenericConversionDToToPoco<VoucherInstrumentPoco>(instruments[j]);
                        instrument.Id = instrumentId++;
                        instrument.VoucherDetail = detail;
                        instrument.Slno = instruments[j].VoucherInstrumentSlno > 0 ? instruments[j].VoucherInstrumentSlno : j + 1;
                        detail.VoucherInstrumentArray.Add(instrument);
                    }
                    // Ids are written back into the caller's line DTOs, so after the call they
                    // match the saved rows.
                    lines[i].VoucherDetailId = detail.Id;
                    lines[i].VoucherId = voucher.Id;
                    voucher.VoucherDetailArray.Add(detail);
                }
                dal.Save(voucher, LoginDTO);
                // With a caller's DAL, the commit happens only when Commit is true; otherwise the
                // caller ends the unit of work.
                if (GenericDAL == null || Commit)
                {
                    dal.Commit();
                }
                successDTO.Id = voucher.Id;
                successDTO.Body = voucher.VoucherNumber;
                return successDTO;
            }
            catch (Exception)
            {
                // A caller's DAL is not rolled back here; the exception reaches the caller, who
                // owns that unit of work.
                if (GenericDAL == null)
                {
                    dal.Rollback();
                }
                throw;
            }
        }

        public bool DeleteVoucher(int VoucherId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDAL = null)
        {
            IGenericLazyLoadingFrameDAL dal = GenericDAL ?? new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            try
            {
                // A voucher that isn't found returns false without a commit or rollback.
                if (dal.Get<VoucherPoco>(VoucherId, LoginDTO) == null)
                {
                    return false;
                }
                dal.Delete<VoucherPoco>(VoucherId, LoginDTO);
                if (GenericDAL == null)
                {
                    dal.Commit();
                }
                return true;
            }
            catch (Exception)
            {
                if (GenericDAL == null)
                {
                    dal.Rollback();
                }
                throw;
            }
        }
    }
}
