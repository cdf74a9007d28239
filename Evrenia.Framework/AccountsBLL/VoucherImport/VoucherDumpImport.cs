/*
 * Reads a CSV from the attachment folder, splits each non-blank line with Split, and groups the
 * data rows by their VOUCHERNUMBER field. Each group becomes one VoucherDTO whose business
 * transaction type and account ids are looked up by code through IdOf. Vouchers are saved through
 * VoucherBLL on one shared DAL and committed one by one; a failed voucher is rolled back and
 * logged. The log is written in finally, so IMPORT.txt exists whenever the folder was made, even
 * if the import throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Evrenia.AccountsBLL.Voucher;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;

namespace Evrenia.AccountsBLL.VoucherImport
{
    /// <summary>
    /// Imports vouchers from a CSV of the attachment folder (LogPath/AttachmentFolder), one line a
    /// voucher line, grouped by VOUCHERNUMBER; columns VOUCHERDATE, REFERENCENUMBER,
    /// BIZTRANSACTIONTYPECODE, ACCOUNTCODE, DRCR (Dr/Cr), AMOUNT, NARRATION. Each voucher is saved
    /// through VoucherBLL; the outcome goes, a line a voucher, to IMPORT.txt of a new folder under
    /// LogPath/VoucherImport, whose path is returned.
    /// </summary>
    public class VoucherDumpImport
    {
        /// <summary>
        /// With IsSkip 1 a voucher that fails is recorded and the rest go on; with 0 the first
        /// failure stops the import. PostedFromType is kept on every voucher saved.
        /// </summary>
        public string VoucherCsvImport(string FileName, int IsSkip, int IsImportPreProcess, int ImportSubTypeId, int PostedFromType, LoginDTO LoginDTO, int ApprovalDuringImport = 0)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL dal = null;
            string logPath = commonFunction.ReadValueFromCommonConfig("LogPath");
            // A new GUID gives each call a log folder of its own.
            string folder = Path.Combine(logPath, "VoucherImport", Guid.NewGuid().ToString("N"));
            StringBuilder log = new StringBuilder();
            try
            {
                Directory.CreateDirectory(folder);
                // Blank lines are dropped before splitting, and the first remaining line is the
                // header. A file with no such line makes rows[0] throw, which reaches the outer
                // catch.
                List<string[]> rows = File.ReadAllLines(Path.Combine(logPath, "AttachmentFolder", FileName)).Where(l => l.Trim().Length > 0).Select(Split).ToList();
                List<string> headers = rows[0].Select(h => h.Trim().ToUpperInvariant()).ToList();
                // A column missing from the header, or a row shorter than the header, reads as an
                // empty string. Headers are trimmed and upper-cased, so "drcr " matches DRCR, and
                // values are trimmed.
                Func<string[], string, string> field = (row, name) => headers.IndexOf(name) < 0 || headers.IndexOf(name) >= row.Length ? "" : row[headers.IndexOf(name)].Trim();
                dal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                IVoucherBLL voucherBLL = new VoucherBLL();
                // GroupBy keeps the lines of one voucher number together even when they are not
                // adjacent, and yields groups in the order their numbers first appear. Lines
                // without a voucher number all fall into one group.
                foreach (IGrouping<string, string[]> lines in rows.Skip(1).GroupBy(r => field(r, "VOUCHERNUMBER")))
                {
                    try
                    {
                        string[] first = lines.First();
                        // Date, reference, narration and transaction type come from the group's
                        // first line only. A date or amount that does not parse throws and fails
                        // just this voucher. A DRCR value starting with C, in any case, makes a
                        // credit line; anything else, blank included, makes a debit.
                        VoucherDTO voucher = new VoucherDTO
                        {
                            VoucherVoucherNumber = lines.Key,
                            VoucherVoucherDate = DateTime.Parse(field(first, "VOUCHERDATE"), CultureInfo.InvariantCulture),
                            VoucherReferenceNumber = field(first, "REFERENCENUMBER"),
                            VoucherNarration = field(first, "NARRATION"),
                            VoucherPostedFromType = (byte)PostedFromType,
                            OrganizationUnitId = LoginDTO.WorkOUId,
                            PeriodId = LoginDTO.WorkPeriodId,
                            BizTransactionTypeId = IdOf(dal, "select BIZTRANSACTIONTYPEID from MBIZTRANSACTIONTYPE where BIZTRANSACTIONTYPECODE=':code'", field(first, "BIZTRANSACTIONTYPECODE"), commonFunction, LoginDTO),
                            BulkImport = true,
                            VoucherDetailArray = lines.Select((line, i) => new VoucherDetailDTO
                            {
                                VoucherDetailSlno = i + 1,
                                VoucherAccountCode = field(line, "ACCOUNTCODE"),
                                VoucherAccountId = IdOf(dal, "select ACCOUNTID from MACCOUNT where ACCOUNTCODE=':code'", field(line, "ACCOUNTCODE"), commonFunction, LoginDTO),
                                VoucherDetailDetailType = field(line, "DRCR").StartsWith("C", StringComparison.OrdinalIgnoreCase) ? VoucherDetailType.Credit : VoucherDetailType.Debit,
                                VoucherDetailAmount = double.Parse(field(line, "AMOUNT"), CultureInfo.InvariantCulture),
                                VoucherDetailVoucherLineNarration = field(line, "NARRATION")
                            }).ToList()
                        };
                        // Account codes IdOf could not find are joined, e.g. "Account not found:
                        // 4100, 4200", and the voucher is then not sent to SaveVoucher.
                        string missing = string.Join(", ", voucher.VoucherDetailArray.Where(d => d.VoucherAccountId == -1).Select(d => d.VoucherAccountCode));
                        // Passing Commit as true makes SaveVoucher commit each voucher on the
                        // shared DAL as soon as it is saved.
                        SuccessDTO saved = missing.Length > 0 ? new SuccessDTO { Id = -1, ValidationBody = "Account not found: " + missing } : voucherBLL.SaveVoucher(voucher, LoginDTO, dal, true);
                        // An Id of -1, from a missing account or an empty or unbalanced voucher,
                        // becomes an exception so it takes the same logging path as other
                        // failures.
                        if (saved.Id == -1)
                        {
                            throw new InvalidOperationException(saved.ValidationBody);
                        }
                        log.AppendLine("Record saved for " + lines.Key + " (" + saved.Id + ")");
                    }
                    catch (Exception ex)
                    {
                        // SaveVoucher leaves rollback to its caller when given a DAL, so this
                        // voucher's unfinished work is rolled back here before the next voucher.
                        dal.Rollback();
                        log.AppendLine("Record not saved for " + lines.Key + ": " + ex.Message);
                        // With IsSkip 0 the loop stops, but the method still returns the folder
                        // normally; vouchers committed before the failure stay saved.
                        if (IsSkip == 0)
                        {
                            break;
                        }
                    }
                }
                return folder;
            }
            catch (Exception)
            {
                // dal is still null when the failure came before it was made, such as while
                // reading the file.
                if (dal != null)
                {
                    dal.Rollback();
                }
                throw;
            }
            finally
            {
                if (Directory.Exists(folder))
                {
                    File.WriteAllText(Path.Combine(folder, "IMPORT.txt"), log.ToString());
                }
            }
        }

        /// <summary>The id the select gives for the code; -1 where there is none.</summary>
        static int IdOf(IGenericLazyLoadingFrameDAL Dal, string Select, string Code, ICommonFunctionFrameDAL CommonFunction, LoginDTO LoginDTO)
        {
            // The code is sent with its single quotes doubled, because :code sits inside a quoted
            // literal in each select passed here.
            var ids = Dal.ExceuteSelectQuery(CommonFunction.ChangedByNamedParam(Select, new[] { "code" }, new object[] { Code.Replace("'", "''") }), LoginDTO);
            // The first value the select returns is converted to int; no row gives -1.
            return ids.Count == 0 ? -1 : Convert.ToInt32(ids[0]);
        }

        /// <summary>The fields of a CSV line; quoted fields may hold commas and doubled quotes.</summary>
        static string[] Split(string Line)
        {
            List<string> fields = new List<string>();
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < Line.Length; i++)
            {
                char c = Line[i];
                // Inside quotes, a doubled quote yields one quote and skips the second. Any other
                // quote toggles quoting and is dropped, and commas split only outside quotes. For
                // example, a,"b,c","d""e" gives a, then b,c, then d"e.
                if (c == '"' && quoted && i + 1 < Line.Length && Line[i + 1] == '"') { current.Append('"'); i++; }
                else if (c == '"') { quoted = !quoted; }
                else if (c == ',' && !quoted) { fields.Add(current.ToString()); current.Clear(); }
                else { current.Append(c); }
            }
            // The last field is added after the loop, so a line ending in a comma yields a
            // trailing empty field.
            fields.Add(current.ToString());
            return fields.ToArray();
        }
    }
}
