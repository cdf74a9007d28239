/*
 * Saves, lists, reads, exports and imports usage records, each made of a header and its detail
 * lines. SaveUsage is the one write path: it checks the usage date against the period, reserves
 * ids from the "USAGE" auto-number series, assigns ids and serial numbers, and either inserts a
 * new usage or deletes the replaced detail rows and updates an existing one, all before a single
 * Commit. ExportUsageDetailToExcel writes the detail rows to a CSV, uploads it and returns a
 * download link. ImportUsageDetailToExcel reads such a file back, resolves names to ids and hands
 * the result to SaveUsage. Each method creates its own DAL helpers and nulls them in finally; no
 * state is shared between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TalraVia.Poco;
using TalraVia.DTO.Usage;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.Usage;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Criteria;
using System.IO;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkBLL.FileUplaod.Alfresco;
using Evrenia.FrameworkDAL.DTO.UploadDownloadFile;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.AccountsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;

namespace Evrenia.MMBLL.Usage
{
    using Item = TalraVia.Poco.Item;
    using Usage = TalraVia.Poco.Usage;
    using MMDetail = TalraVia.Poco.MMDetail;

    public class UsageBLL : IUsageBLL
    {
        private string gserverReportPath = "";

        /// <summary>
        ///Purpose: SaveUsage - Save Usage
        /// Created Date: Sep 14 2019
        /// </summary>
        /// <param name="UsageDTO">UsageDTO - To pass Usage to Save</param>
        /// <param name="LoginDTO">LoginDTO - To set Audit Fields</param>
        /// <returns>string - Success or Failure Message</returns>
        public string SaveUsage(UsageDTO UsageDTO, LoginDTO LoginDTO)
        {
            // Stays null until the constructor call below, so the catch block calls Rollback only
            // when a DAL was actually created.
            IGenericLazyLoadingFrameDAL GenericNHibernateDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IVnoGenerationDLL IVnoGenerationDLL = new VnoGenerationDLL();
            IFillFrameDLLEventLogDTO IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                // Counts the auto-numbers to reserve: one for the header plus one for each detail
                // line that arrives without an id.
                int Vcount = 1;

                // To Initiate GenericNHibernate
                GenericNHibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Get UsagePoco Converted from UsageDTO
                int UsageSaveOrUpdate;
                Usage UsagePoco = CommonFunction.GenericConversionDToToPoco<Usage>(UsageDTO);
                UsageDetail UsageDetailPoco = new UsageDetail();

                // The period is looked up by the DTO's PeriodId. When no row matches, both bounds
                // fall back to the current time, so the date is compared against that moment on
                // both sides.
                IList<AdminDAL.Poco.Period> ilstPeriod = GenericNHibernateDAL.GetCondition<Period>("Id", UsageDTO.PeriodId, OperationType.Equalto, LoginDTO);
                DateTime periodFromDate = System.DateTime.Now;
                DateTime periodToDate = System.DateTime.Now;
                if (ilstPeriod.Count > 0)
                {
                    periodFromDate = ilstPeriod[0].FromDate;
                    periodToDate = ilstPeriod[0].ToDate;
                }
                // Both bounds are inclusive: a usage dated exactly on the period's FromDate or
                // ToDate passes, and any other date outside the range throws
                // ValidationFaliedException.
                if (UsageDTO.UsageUsageDate >= periodFromDate && UsageDTO.UsageUsageDate <= periodToDate)
                {

                }
                else
                {
                    throw new ValidationFaliedException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0083);
                }

                // To Hold UsageId
                UsageSaveOrUpdate = UsagePoco.Id;

                // This list collects the lines that already have ids; on update their stored rows
                // are kept by the delete below.
                List<UsageDetailDTO> UsageDetailDTOList = new List<UsageDetailDTO>();

                // To get Count How Many Ids Required Other then Lineitems
                int removedCount = 0;
                for (int i = 0; i < UsageDTO.UsageDetailArray.Count; i++)
                {
                    if (UsageDTO.UsageDetailArray[i].UsageDetailId == 0)
                    {
                        Vcount = Vcount + 1;
                    }
                    else
                    {
                        UsageDetailDTOList.Add(UsageDTO.UsageDetailArray[i]);
                        // This removes from the poco list at the DTO index less the lines already
                        // removed, so the two lists stay lined up after each removal.
                        UsagePoco.UsageDetailArray.Remove(UsagePoco.UsageDetailArray[i - removedCount]);
                        removedCount = removedCount + 1;
                    }
                }

                // Offset from StartNumber for the next new detail id. It stays 0 on update, so new
                // lines there start at StartNumber itself; on insert it becomes 1 because
                // StartNumber goes to the header.
                int detcount = 0;

                // To Get ID from TAutoNumberDetail WIth Count
                AutoNumberDTO AutoNumberDTO = GenericNHibernateDAL.GetNumber(Vcount, "USAGE", LoginDTO);

                // If UsageId is 0 Then only Fetch and Assign UsageId from AutoNumberDTO
                if (UsageSaveOrUpdate == 0)
                {
                    // Example: with StartNumber 1000 and two new lines, the header gets 1000 and
                    // the lines get 1001 and 1002, which is exactly the three numbers reserved by
                    // Vcount.
                    UsagePoco.Id = AutoNumberDTO.StartNumber;
                    detcount = 1;
                }
                // Runs after the header id is set and before the lines are linked, so the lines
                // below point at the poco returned here.
                UsagePoco = GenericNHibernateDAL.StandardFieldAssiging<Usage>("USAGE", UsagePoco, LoginDTO, true);
                // Only the new lines remain in the poco list at this point. SlNo is renumbered
                // 1..n over them, and the lines already stored keep their saved rows untouched.
                for (int i = 0; i < UsagePoco.UsageDetailArray.Count; i++)
                {
                    UsagePoco.UsageDetailArray[i].Usage = UsagePoco;
                    UsagePoco.UsageDetailArray[i].SlNo = Convert.ToInt16(i + 1);
                    if (UsagePoco.UsageDetailArray[i].Id == 0)
                    {
                        UsagePoco.UsageDetailArray[i].Id = AutoNumberDTO.StartNumber + detcount;
                        detcount = detcount + 1;
                    }
                }

                // If Current Saving or Updating Usage Is New One then Only we need to use Autonumber Generation
                if (UsageSaveOrUpdate == 0)
                {
                    // The number is generated only for a new usage whose business transaction type
                    // has NOGenerationType 0. In every other case Number keeps whatever the DTO
                    // carried, which may be empty.
                    IList<BIZTransactionType> biztransactionList = GenericNHibernateDAL.GetCondition<BIZTransactionType>("Id", UsagePoco.BizTransactionType.Id, OperationType.Equalto, LoginDTO);
                    if (biztransactionList.Count > 0)
                    {
                        if (biztransactionList[0].NOGenerationType == 0)
                        {
                            // Called before the event message is built, so the logged text carries
                            // the generated number. It receives this method's DAL instance.
                            UsagePoco.Number = IVnoGenerationDLL.GetNextVno(UsagePoco.BizTransactionType.Id, UsagePoco.UsageDate, LoginDTO, GenericNHibernateDAL);
                        }
                    }
                    // The event log is filled after the id is assigned because it records
                    // UsagePoco.Id.
                    string UsageEventMessage = "Save Usage with Number" + UsagePoco.Number;
                    EventLogDTO UsageEventDTO = IFillFrameDLLEventLogDTO.FillEventLog(UsageEventMessage, "", -1, LoginDTO.UserId, "", "",
                        "", LoginDTO.MachineIP, -1399999704, -1, -1, UsagePoco.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                    GenericNHibernateDAL.Save<Usage>(UsagePoco, LoginDTO, UsageEventDTO);
                }
                else
                {
                    string UsageEventMessage = "Update Usage with Number" + UsagePoco.Number;
                    EventLogDTO UsageEventDTO = IFillFrameDLLEventLogDTO.FillEventLog(UsageEventMessage, "", -1, LoginDTO.UserId, "", "",
                        "", LoginDTO.MachineIP, -1399999704, -1, -1, UsagePoco.Id, -1, LoginDTO.WorkOUId, LoginDTO);
                    //UsageDeatils
                    string deleteQry = "";
                    // On update, every stored detail row for this usage except those of the lines
                    // sent again with their ids is deleted before the header and its new lines are
                    // saved. The id is an int, so the text query takes no string input.
                    deleteQry = "DELETE FROM TUSAGEDETAIL WHERE USAGEID =" + UsagePoco.Id.ToString() + " ";
                    // With no kept lines the query deletes every stored detail row of this usage.
                    // Otherwise the kept ids are joined with commas, for example "57,58", and
                    // bound to the named parameter.
                    if (UsageDetailDTOList.Count != 0)
                    {
                        deleteQry = deleteQry + CommonFunction.ChangedByNamedParam("AND USAGEDETAILID NOT IN (:usagedetailids) ", new string[] { "usagedetailids" }, new object[] { string.Join(",", UsageDetailDTOList.Select(d => d.UsageDetailId)) });
                    }
                    // The delete runs before SaveOrUpdateGeneric, so the new lines are inserted
                    // after the old rows are gone. A failure in either step reaches the catch
                    // block, which calls Rollback before the exception leaves.
                    GenericNHibernateDAL.ExceuteUpdateQuery(deleteQry, LoginDTO);
                    GenericNHibernateDAL.SaveOrUpdateGeneric(UsagePoco, LoginDTO, UsageEventDTO);
                }

                // Nothing is committed before this point, so header, lines, number and deletes are
                // committed together.
                GenericNHibernateDAL.Commit();
                // Returns the usage number rather than the id. On update, or when no number was
                // generated, this is the number that came in on the DTO.
                return UsagePoco.Number;
            }
            catch (Exception ex)
            {
                // Guards against failures raised before the DAL was constructed, when there is
                // nothing to roll back.
                if (GenericNHibernateDAL != null) GenericNHibernateDAL.Rollback();
                throw ex;
            }
            finally
            {
                GenericNHibernateDAL = null;
                CommonFunction = null;
                IVnoGenerationDLL = null;
                IFillFrameDLLEventLogDTO = null;
            }
        }

        /// <summary>
        /// Purpose: GetSelectListUsage - To Get All UsagePicklistDTO for showing all Usages in Picklist form
        /// Created Date: Sep 14 2019
        /// </summary>
        /// <param name="CriteriaDTO">CriteriaDTO - To Pass Criteria of Usage to Filter</param>
        /// <param name="LoginDTO">LoginDTO - To Set Audit Fields</param>
        /// <returns>string - Returns Json as Success with 'IEnumerable of UsagePicklistDTO' or Failure</returns>
        public string GetSelectListUsage(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean IsCount = false)
        {
            // Uses the non-lazy DAL, and no Commit or Rollback is called on it here.
            IGenericFrameDAL GenericNHibernateDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IEnumerable<UsagePicklistDTO> UsagePicklistDTO = null;
            try
            {
                string returnJson = "";
                // When IsCount is true, no query runs and the method returns the string "0".
                if (!IsCount)
                {
                    List<Usage> ilstUsage = new List<Usage>();
                    // Loads only Id and Number for each matching usage. FirstNumber and MaxResult
                    // select the page, and CriteriaDTO together with LoginDTO supply the filters.
                    ilstUsage = GenericNHibernateDAL.GetGenericCriteriaLoadFields<Usage>("Id,Number", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);
                    UsagePicklistDTO = CommonFunction.GenericConversionPocoListToPicklist<UsagePicklistDTO>(ilstUsage);
                    returnJson = CommonFunction.SerializeJson<IEnumerable<UsagePicklistDTO>>(UsagePicklistDTO);
                }
                else
                {
                    returnJson = (0).ToString();
                }
                return returnJson;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericNHibernateDAL = null;
                CommonFunction = null;
                UsagePicklistDTO = null;
            }
        }

        /// <summary>
        /// Purpose : GetUsage - To Get Usage By UsageDTO for Showing in Edit and Inquiry
        /// Created Date: Sep 14 2019
        /// </summary>
        /// <param name="UsageId">UsageId - Id of The Usage to Get.</param>
        /// <param name="LoginDTO">LoginDTO - To Set Audit Fields</param>
        /// <returns>string - Returns Json as Success with UsageDTO or Failure</returns>
        public string GetUsage(int UsageId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNHibernateDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                GenericNHibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Loads the usage by id through the lazy-loading DAL. The conversion to DTO and
                // the JSON serialization both happen before Commit, while the session that loaded
                // it is still in use.
                Usage UsagePoco = GenericNHibernateDAL.Get<Usage>(UsageId, LoginDTO);
                UsageDTO UsageDTO = new UsageDTO();
                UsageDTO = CommonFunction.GenericConversionPocoToDTo<UsageDTO>(UsagePoco);
                string returnJson = CommonFunction.SerializeJson<UsageDTO>(UsageDTO);
                // Commits the read-only work before returning the JSON.
                GenericNHibernateDAL.Commit();
                return returnJson;
            }
            catch (Exception ex)
            {
                if (GenericNHibernateDAL != null) GenericNHibernateDAL.Rollback();
                throw ex;
            }
            finally
            {
                GenericNHibernateDAL = null;
                CommonFunction = null;
            }
        }
        /// <summary>
        // Purpose: To Get Usage Details
        // Created Date: Feb 4 2019
        /// <summary>
        public string GetLoadUsageDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IUsageDAL UsageDAL = new UsageDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // The DAL returns the rows already shaped as LoadUsageDetailDTO; this method only
                // serializes them.
                List<LoadUsageDetailDTO> LoadUsagesDTO = UsageDAL.GetLoadUsageDetail(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                return CommonFunction.SerializeJson<List<LoadUsageDetailDTO>>(LoadUsagesDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                UsageDAL = null;
                CommonFunction = null;
            }
        }
        /// <summary>
        /// Purpose : Export Usages to Excel
        /// Created Date: Jan 310 2018
        /// </summary>
        /// <param name="FirstNumber"> FirstNumber - To Know Number of Records </param>
        /// <param name="MaxResult">  MaxResult - Chunk of Data To Retrieve </param>
        /// <param name="CriteriaDTO"> CriteriaDTO - Contants Search Criteria Parameters</param>
        /// <param name="LoginDTO"> LoginDTO - To get Base Filter we need access to WorkingOUId, WorkingPeroid.,</param>
        /// <returns>Returns the download link of the Usage Details CSV file</returns>
        public string ExportUsageDetailToExcel(int FirstNumber, int MaxResult, FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IUsageDAL UsageDAL = new UsageDAL();
            try
            {
                // Files go under LogPath/UsageLoad/<timestamp>/. Each export gets its own folder,
                // so repeated exports of the same file name do not overwrite one another.
                string serverMapPath = CommonFunction.ReadValueFromCommonConfig("LogPath");
                serverMapPath += "/UsageLoad";
                if (!(Directory.Exists(serverMapPath)))
                {
                    Directory.CreateDirectory(serverMapPath);
                }
                // The timestamp comes from the culture's default DateTime text with "/" turned
                // into "-" and ":" dropped. Example: "3/14/2019 2:05:09 PM" becomes "3-14-2019
                // 20509 PM".
                string exportFilePath = serverMapPath + "/" + (System.DateTime.Now).ToString().Replace("/", "-").Replace(":", "") + "/";
                if (!(Directory.Exists(exportFilePath)))
                {
                    Directory.CreateDirectory(exportFilePath);
                }
                string fileName = "UsagesDetail.csv";
                List<LoadUsageExportDetailDTO> LoadUsageExportDetailDTO = UsageDAL.GetLoadUsageExportDetail(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                StringBuilder sb = new StringBuilder();
                // Writes the header row of nine columns in this order. ImportUsageDetailToExcel
                // skips the first line of the file, so the header must stay a single line.
                sb.Append("SlNo").Append(",");
                sb.Append("DocumentDetailId").Append(",");
                sb.Append("ItemName").Append(",");
                sb.Append("ContractNumber").Append(",");
                sb.Append("ContractDate").Append(",");
                sb.Append("Party").Append(",");
                sb.Append("Branch").Append(",");
                sb.Append("Quantity").Append(",");
                sb.Append("UOM").Append(",");
                // Drops the trailing comma left by the last Append and ends the row. Each data row
                // below is closed the same way.
                sb.Remove(sb.Length - 1, 1).AppendLine();
                for (int i = 0; i < LoadUsageExportDetailDTO.Count; i++)
                {
                    StringBuilder dataRow = new StringBuilder();
                    // SlNo, DocumentDetailId and Quantity are written as they are. Only the text
                    // fields pass through FormatString, so those text fields cannot add extra
                    // columns.
                    dataRow.Append(LoadUsageExportDetailDTO[i].SlNo).Append(",");
                    dataRow.Append(LoadUsageExportDetailDTO[i].DocumentDetailId).Append(",");
                    string ItemName = FormatString(LoadUsageExportDetailDTO[i].ItemName);
                    dataRow.Append(ItemName).Append(",");
                    string ContractNumber = FormatString(LoadUsageExportDetailDTO[i].ContractNumber);
                    dataRow.Append(ContractNumber).Append(",");
                    DateTime sample = LoadUsageExportDetailDTO[i].ContractDate;
                    // Shifts the stored date by the login's DatabaseOffset in minutes before
                    // formatting. Example: offset 330 turns 2019-03-14 20:00 into 2019-03-15
                    // 01:30, which is written as "2019-03-15".
                    TimeSpan ts = new TimeSpan(0, LoginDTO.DatabaseOffset, 0);
                    sample = sample.Add(ts);
                    DateTime ContractDate = sample;
                    string ContractDateString = ContractDate.ToString("yyyy-MM-dd");
                    dataRow.Append(ContractDateString).Append(",");
                    string Party = FormatString(LoadUsageExportDetailDTO[i].Party);
                    dataRow.Append(Party).Append(",");
                    string Branch = FormatString(LoadUsageExportDetailDTO[i].Branch);
                    dataRow.Append(Branch).Append(",");
                    dataRow.Append(LoadUsageExportDetailDTO[i].Quantity).Append(",");
                    string UOM = FormatString(LoadUsageExportDetailDTO[i].UOM);
                    dataRow.Append(UOM).Append(",");
                    sb.Append(dataRow.ToString());
                    sb.Remove(sb.Length - 1, 1).AppendLine();
                }
                // The whole CSV is built in memory and then written in one call.
                File.WriteAllText(Path.Combine(exportFilePath, fileName), sb.ToString());
                Random generate = new System.Random();
                int randomNumber;
                // Next excludes its upper bound, so the reference number is an eight-digit value
                // from 10000000 to 99999998.
                randomNumber = generate.Next(10000000, 99999999);
                int UploadedFileRefNumber = randomNumber;
                IAlfrescoFileUpload FileUpload = new AlfrescoFileUpload();
                // Uploads the written file from the export folder and gets back its CMS id, which
                // the download call below turns into a link.
                string CmsId = FileUpload.FileUploadWebWithMetaData(exportFilePath, fileName, ".csv", UploadedFileRefNumber,
                    -1399832082, LoginDTO, 0);
                FileDownloadDTO DocumentLinkDTO = CommonFunction.JsonDeserializerString<FileDownloadDTO>(FileUpload.FileDownload(CmsId));
                string DocumentLink = DocumentLinkDTO.DownLoadUrl;
                // Removes an apostrophe that can appear between the file name and the query string
                // of the returned URL. A link without that pattern is returned unchanged.
                DocumentLink = DocumentLink.Replace("_UsagesDetail.csv'?", "_UsagesDetail.csv?");
                return DocumentLink;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunction = null;
                UsageDAL = null;
            }
        }

        /// <summary>
        /// Purpose : Removes line breaks and commas from a value to be written in CSV
        /// </summary>
        /// <param name="Name">Name - Value to Format</param>
        /// <returns>string - Formatted Value</returns>
        private string FormatString(string Name)
        {
            try
            {
                // A null Name throws NullReferenceException here, and the catch rethrows it.
                // "\r\n" is removed before "\n" so Windows line endings leave no stray characters.
                string formattedName = Name.ToString().Replace("\r\n", string.Empty);
                formattedName = formattedName.ToString().Replace("\n", string.Empty);
                // Single quotes become double quotes and commas are removed entirely. Example:
                // "Acme, Ltd's" becomes "Acme Ltd\"s".
                formattedName = formattedName.Replace("'", "\"");
                formattedName = formattedName.Replace(",", "");
                return formattedName;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Purpose : Imports Usage Details from the uploaded CSV and Saves them as a Usage
        /// Created Date: Jan 31 2018
        /// </summary>
        /// <param name="CmsId">CmsId - To Get Server Stored File</param>
        /// <param name="TempUsageDTO">TempUsageDTO - To Get Usage Mandatory Parameters </param>
        /// <param name="LoginDTO">LoginDTO - To Get Usage Mandatory Parameters</param>
        /// <returns>Returns the Saved Usage Number as Success, Failure with Error Message</returns>
        public string ImportUsageDetailToExcel(string CmsId, UsageDTO TempUsageDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNHibernate = null;
            string IssueData = "";
            try
            {
                IssueData = "";
                IAlfrescoFileUpload FileUpload = new AlfrescoFileUpload();
                string serverMapPath = CommonFunction.ReadValueFromCommonConfig("LogPath");
                serverMapPath += "/UsageImportLoad";
                if (!(Directory.Exists(serverMapPath)))
                {
                    Directory.CreateDirectory(serverMapPath);
                }
                // Uses the same timestamped folder scheme as the export, under UsageImportLoad, to
                // hold the downloaded copy of the file.
                string exportFilePath = serverMapPath + "/" + (System.DateTime.Now).ToString().Replace("/", "-").Replace(":", "") + "/";
                if (!(Directory.Exists(exportFilePath)))
                {
                    Directory.CreateDirectory(exportFilePath);
                }
                string filePath = FileUpload.FileDownload(CmsId, exportFilePath);
                // Skip(1) drops the header row. A file that holds only a header therefore gives an
                // empty list and ends in NotFoundException.
                List<LoadUsageExportDetailDTO> LoadUsageExportDetailDTO = File.ReadAllLines(filePath)
                    .Skip(1)
                    .Select(TalraVia.DTO.Usage.LoadUsageExportDetailDTO.FromCsv)
                    .ToList();
                GenericNHibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (LoadUsageExportDetailDTO.Count > 0)
                {
                    // The header's reference number and date come from the document of the first
                    // row's detail only. Rows that point at other documents do not change them.
                    MMDetail mmDetail = GenericNHibernate.Get<MMDetail>(LoadUsageExportDetailDTO[0].DocumentDetailId, LoginDTO);
                    UsageDTO usageDTO = new UsageDTO();
                    // UsageId 0 sends SaveUsage down the insert path. The empty number lets it
                    // generate one when the transaction type asks for that.
                    usageDTO.UsageId = 0;
                    usageDTO.BizTransactionTypeId = TempUsageDTO.BizTransactionTypeId;
                    usageDTO.OUId = LoginDTO.WorkOUId;
                    // The period comes from the login's working period, so SaveUsage checks
                    // TempUsageDTO.UsageUsageDate against that period.
                    usageDTO.PeriodId = LoginDTO.WorkPeriodId;
                    usageDTO.UsageNumber = "";
                    usageDTO.UsageUsageDate = TempUsageDTO.UsageUsageDate;
                    usageDTO.UsageReferenceNumber = mmDetail.Document.ReferenceNumber;
                    usageDTO.UsageReferenceDate = mmDetail.Document.ReferenceDate;
                    usageDTO.UsageStartDate = TempUsageDTO.UsageStartDate;
                    usageDTO.UsageEndDate = TempUsageDTO.UsageEndDate;
                    usageDTO.UsageStatus = 1;
                    usageDTO.UsageVersion = 1;

                    List<UsageDetailDTO> usageDetailDTOs = new List<UsageDetailDTO>();
                    for (int i = 0; i < LoadUsageExportDetailDTO.Count; i++)
                    {
                        UsageDetailDTO usageDetailDTO = new UsageDetailDTO();
                        // Every imported line has id 0, so SaveUsage reserves one number per row
                        // plus one for the header.
                        usageDetailDTO.UsageDetailId = 0;
                        usageDetailDTO.UsageDetailSlNo = Convert.ToInt16(i + 1);
                        usageDetailDTO.DocumentDetailId = LoadUsageExportDetailDTO[i].DocumentDetailId;
                        // Names are matched by equality. When several items share a name the first
                        // returned is used, and when none matches the id is set to -1. Party,
                        // branch and UOM follow the same rule.
                        IList<Item> ilstItem = GenericNHibernate.GetCondition<Item>("Name", LoadUsageExportDetailDTO[i].ItemName, OperationType.Equalto, LoginDTO);
                        if (ilstItem.Count > 0)
                            usageDetailDTO.ItemId = ilstItem[0].Id;
                        else
                            usageDetailDTO.ItemId = -1;
                        // SKU is never taken from the file and is always set to -1.
                        usageDetailDTO.SKUId = -1;
                        IList<Party> ilstParty = GenericNHibernate.GetCondition<Party>("Name", LoadUsageExportDetailDTO[i].Party, OperationType.Equalto, LoginDTO);
                        if (ilstParty.Count > 0)
                            usageDetailDTO.PartyId = ilstParty[0].Id;
                        else
                            usageDetailDTO.PartyId = -1;
                        IList<PartyBranch> ilstPartyBranch = GenericNHibernate.GetCondition<PartyBranch>("Name", LoadUsageExportDetailDTO[i].Branch, OperationType.Equalto, LoginDTO);
                        if (ilstPartyBranch.Count > 0)
                            usageDetailDTO.PartyBranchId = ilstPartyBranch[0].Id;
                        else
                            usageDetailDTO.PartyBranchId = -1;
                        usageDetailDTO.UsageDetailQuantity = Convert.ToDouble(LoadUsageExportDetailDTO[i].Quantity);
                        IList<UOM> ilstUOM = GenericNHibernate.GetCondition<UOM>("Name", LoadUsageExportDetailDTO[i].UOM, OperationType.Equalto, LoginDTO);
                        if (ilstUOM.Count > 0)
                            usageDetailDTO.UOMId = ilstUOM[0].Id;
                        else
                            usageDetailDTO.UOMId = -1;
                        usageDetailDTO.UsageDetailStartDate = TempUsageDTO.UsageStartDate;
                        usageDetailDTO.UsageDetailEndDate = TempUsageDTO.UsageEndDate;

                        usageDetailDTOs.Add(usageDetailDTO);
                    }

                    usageDTO.UsageDetailArray = usageDetailDTOs;
                    // Closes the lookup session before SaveUsage, which opens its own DAL and
                    // commits the usage separately.
                    GenericNHibernate.Commit();
                    // Holds the saved usage number that SaveUsage returns, and this method returns
                    // it as its result.
                    IssueData = SaveUsage(usageDTO, LoginDTO);
                }
                else
                {
                    throw new NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0173);
                }
                return IssueData;
            }
            catch (Exception ex)
            {
                if (GenericNHibernate != null) GenericNHibernate.Rollback();
                throw ex;
            }
            finally
            {
                CommonFunction = null;
                GenericNHibernate = null;
            }
        }
    }
}
