/*
 * Reshapes an uploaded CSV to match one file template of a bulk import definition and returns the
 * new file's name. It reads the definition's template rows, ordered by detail id, and picks the
 * FileNumber-th one. Each template column is filled from the source column with the same trimmed
 * header, ignoring case. The DAL session is committed after that read and rolled back if any later
 * step throws. Fields are quoted with CSVFileProcessing.Quote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using LumenWorks.Framework.IO.Csv;

namespace Evrenia.MMBLL.MMHeadImport
{
    /// <summary>
    /// Bulk import (MBULKICE, MBULKICEDETAIL): turns an uploaded CSV into the layout of the
    /// definition's file template (its comma-separated column list), taking each column from the
    /// source column of the same name, empty where the source has none.
    /// </summary>
    public class BulkIceImport
    {
        /// <summary>
        /// Converts FileName (in LogPath/AttachmentFolder) by the FileNumber-th file template of the
        /// bulk import BulkIceId; returns the name of the converted file in the same folder.
        /// </summary>
        public string Bulk_Import(int FileNumber, int BulkIceId, string FileName, string SecondFile, string ThirdFile, string FourthFile, string FifthFile, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL dal = null;
            try
            {
                dal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string sql = commonFunction.ChangedByNamedParam(@"SELECT A.BULKICEID as BulkIceId, A.BULKICECODE as BulkIceCode, B.FILETEMPLATE as FileTemplate,
       B.TEMPTABLENAME as TempTableName, A.SKIPOVERWRITE as SkipOverWrite
FROM MBULKICE A, MBULKICEDETAIL B WHERE A.BULKICEID = B.BULKICEID and A.BULKICEID = :bulkiceid ORDER BY B.BULKICEDETAILID",
                    new[] { "bulkiceid" }, new object[] { BulkIceId });
                List<BulkIceImportDTO> definitions = dal.ExceuteSelectQuery<BulkIceImportDTO>(sql, LoginDTO);
                dal.Commit();
                // A FileNumber below 1 counts as 1. For example, FileNumber 0 with one template
                // row uses row 0, while FileNumber 3 with two rows throws.
                if (definitions.Count < Math.Max(FileNumber, 1))
                {
                    throw new MethodNotAllowedException("There is no file template in BulkIce " + BulkIceId + " for file " + FileNumber);
                }
                // The template is split on commas and trimmed, so "Code, Qty" gives the columns
                // Code and Qty.
                string[] template = definitions[Math.Max(FileNumber, 1) - 1].FileTemplate.Split(',').Select(c => c.Trim()).ToArray();
                string folder = Path.Combine(commonFunction.ReadValueFromCommonConfig("LogPath"), "AttachmentFolder");
                StringBuilder sb = new StringBuilder(string.Join(",", template.Select(CSVFileProcessing.Quote)) + Environment.NewLine);
                using (CsvReader csv = new CsvReader(new StreamReader(Path.Combine(folder, FileName)), true))
                {
                    List<string> headers = csv.GetFieldHeaders().Select(h => h.Trim().ToUpperInvariant()).ToList();
                    // Both sides are upper-cased, so matching ignores case. A template column not
                    // found in the source gets index -1, and when a header is repeated the first
                    // one wins.
                    int[] source = template.Select(c => headers.IndexOf(c.ToUpperInvariant())).ToArray();
                    while (csv.ReadNextRecord())
                    {
                        // A column with index -1 is written as an empty field, keeping every row
                        // as wide as the template.
                        sb.AppendLine(string.Join(",", source.Select(i => CSVFileProcessing.Quote(i < 0 ? "" : csv[i]))));
                    }
                }
                // The GUID prefix keeps repeated imports of the same upload from overwriting each
                // other.
                string target = Guid.NewGuid().ToString("N") + Path.GetFileName(FileName);
                File.WriteAllText(Path.Combine(folder, target), sb.ToString());
                return target;
            }
            catch (Exception)
            {
                // dal is still null if the DAL constructor threw, so there is nothing to roll
                // back.
                if (dal != null)
                {
                    dal.Rollback();
                }
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
