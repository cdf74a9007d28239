/*
 * Reads material-movement head documents and their detail and charge rows through MMHeadDAL, and
 * returns most results as JSON strings built by CommonFunctionFrameDAL.SerializeJson; one async
 * variant returns the DTO list itself. A private check runs raw SQL, including temporary tables,
 * on one lazy-loading NHibernate DAL to refuse deleting a production issue whose quantity
 * production has already used up. Get enriches each fetched document with voucher instruments, a
 * view-rights check, image and attachment links, sorted charges and the document numbers behind
 * its GST document id list. SKUNumber draws one number from the SKU auto-number series and saves a
 * new SKU under it. Work done on a generic DAL is committed on success and rolled back before the
 * exception is rethrown.
 */
#region Auto Generated Code
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

using Oracle.DataAccess.Client;
using Evrenia.AccountsDAL;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkBLL.Authorization;
using Evrenia.FrameworkBLL.FileUplaod.Alfresco;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Alfresco;
using Evrenia.FrameworkDAL.DTO.UploadDownloadFile;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Report;
using Evrenia.FrameworkDAL.Poco;
using TalraVia.Constant;
using TalraVia.CustomCode.Allocation;
using TalraVia.CustomCode.Indent;
using TalraVia.CustomCode.Item;
using TalraVia.CustomCode.MMHead;
using TalraVia.CustomCode.PackDetail;
using TalraVia.DTO.Allocation;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Item;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Store;
using TalraVia.Poco;
using TalraVia.DTO.LotDetail;
using TalraVia.DTO.Process;
#endregion

namespace Evrenia.MMBLL.MMHead
{
    using SKU = TalraVia.Poco.SKU;
    public partial class MMHeadBLL : IMMHeadBLL
    {
        #region  Logic Functions

        /// <summary>
        /// Throws MethodNotAllowedException when the document matches the transaction-class and
        /// selection-class filters of the first query and its issued quantity, cumulated with other
        /// documents drawing on the same allocations, already reaches into produced plus received
        /// quantity. Otherwise it commits and returns. Any failure rolls back the DAL and rethrows.
        /// </summary>
        private void LogicCheckBeforeDeletingProductionIssue(int DocumentId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            string strSql = "";
            try
            {
                // Every query below goes through this one DAL instance, because the later
                // statements build temporary tables that must still be visible to the final count.
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                strSql  =@"SELECT Count(b.biztransactiontypeid)
            FROM   tmmhead a,
                   mbiztransactiontype b
            WHERE  a.documentid = :documentid
                   AND a.biztransactiontypeid = b.biztransactiontypeid
                   AND b.biztransactionclassid = -1799999917
                   AND b.selectionclassid = -1399999916
";
                // The document id is spliced into the SQL text as digits by plain string
                // replacement rather than bound as a parameter.
                strSql = strSql.Replace(":documentid", DocumentId.ToString());
                int count = genericLazyLoadingFrameDAL.TotalCountSql(strSql, LoginDTO, true);
                // A zero count means the document does not match both filters, so the production
                // check is skipped and the method goes straight to the commit.
                if (count > 0)
                {
                    // Builds #temp from this document's pending allocation rows (a) and the rows
                    // they were pre-allotted from (b), joined through indent detail to posted
                    // indent detail. Each row keeps the issue quantity, the production quantity
                    // (produced + mmreceived) and the pre-allotted allocation id. Indent lines
                    // with no production are dropped, so a document whose lines are all unproduced
                    // yields no rows and can never fail the check.
                    strSql = @"SELECT a.objectheaderid          AS CurrentDocumentId,
                   b.objectid                AS IndentDetailId,
                   a.quantity                AS IssueQuantityForTransaction,
                   d.produced + d.mmreceived AS ProductionQty,
                   a.preallotedallocationid
            INTO   #temp
            FROM   tpendingallocation a,
                   tpendingallocation b,
                   tindentdetail c,
                   tpostedindentdetail d
            WHERE  1 = 1
                   AND a.preallotedallocationid = b.allotedallocationid
                   AND b.objecttypeid = -1899997529--hardcoded
                   AND a.objectheadertypeid = -1899997952 --hardcoded
                   AND a.objectheaderid = :documentid
                   AND b.objectid = c.indentdetailid
                   AND c.indentdetailid = d.indentdetailid
                   AND  d.produced + d.mmreceived>0 
            ORDER  BY b.objectid 
";
                    strSql = strSql.Replace(":documentid", DocumentId.ToString());
                    genericLazyLoadingFrameDAL.ExceuteQuery(strSql, LoginDTO);
                    // Builds #temp2 by joining back every pending allocation drawn from the same
                    // pre-allotted allocation, numbering them per indent detail in document-id
                    // order. Example: documents 10, 12 and 15 on one indent line get Slno 1, 2 and
                    // 3.
                    strSql = @"SELECT Row_number()
                     OVER(
                       partition BY b.indentdetailid
                       ORDER BY a.objectheaderid) AS Slno,
                   a.objectheaderid               AS DocumentId,
                   a.documentnumber,
                   a.quantity,
                   b.*
            INTO   #temp2
            FROM   tpendingallocation a,
                   #temp b
            WHERE  1 = 1
                   AND a.preallotedallocationid = b.preallotedallocationid           
            ORDER  BY a.objectheaderid
";
                    strSql = strSql.Replace(":documentid", DocumentId.ToString());
                    genericLazyLoadingFrameDAL.ExceuteQuery(strSql, LoginDTO);
                    // OUTER APPLY gives each #temp2 row the running total of quantities with Slno
                    // up to its own on the same indent detail; Isnull turns a missing sum into 0.
                    // Only rows of this document are counted, and only where running total -
                    // production - issue quantity >= 0. Example: production 50, issue 30, running
                    // total 80 gives 0, which counts and blocks the delete; a running total of 70
                    // gives -10, which does not.
                    strSql = @"SELECT        
        Count(a.documentid)
        FROM   #temp2 a
               OUTER apply(SELECT Sum(b.quantity) Quantity
                           FROM   #temp2 b
                           WHERE  b.slno <= a.slno
                                  AND a.indentdetailid = b.indentdetailid)b
        WHERE  1 = 1
               AND Isnull(b.quantity, 0) - a.productionqty
                   - a.issuequantityfortransaction >= 0
               AND a.documentid = :documentid
";
                    strSql = strSql.Replace(":documentid", DocumentId.ToString());
                    // #temp and #temp2 are local temporary tables that exist only on the
                    // connection that created them, so the count has to go through the
                    // same-session call.
                    int errCount = genericLazyLoadingFrameDAL.TotalCountSqlSameSession(strSql, LoginDTO, true);
                    if (errCount > 0)
                    {
                        throw new MethodNotAllowedException("Unable to delete given issue number since production is already done..");
                    }
                }
                // The commit is reached both after a passing check and when the type filter
                // skipped the check.
                genericLazyLoadingFrameDAL.Commit();
            }
            catch (Exception ex)
            {
                // The null test covers a failure inside the DAL constructor itself, before any
                // session exists to roll back.
                if (genericLazyLoadingFrameDAL != null)
                    genericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                genericLazyLoadingFrameDAL = null;
                strSql = "";

            }
        }
        #endregion


        #region MMHead Actions
        /// <summary>
        /// Gets the selected List of MMHead registered in The Selection UI.
        /// <para> Int32 FirstNumber,Int32 MaxResult,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO</para>
        /// </summary>
        /// <returns>The selected List of MMHead.</returns>
        public string GetSelectListForDocument(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IMMHeadDAL mmHeadDAL = new MMHeadDAL();
            try
            {
                // Paging is passed straight through: FirstNumber is the offset and MaxResult the
                // page size applied by the DAL, and the page is returned as serialized JSON.
                List<MMHeadPicklistDTO> mmHeadDTO = mmHeadDAL.GetSelectListForDocument(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                return commonFunctionDAL.SerializeJson(mmHeadDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                mmHeadDAL = null;
            }
        }

        /// <summary>
        /// Gets the selected List of MMHead registered in The Selection UI.
        /// <para> Int32 FirstNumber,Int32 MaxResult,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO</para>
        /// </summary>
        /// <returns>The selected List of MMHead.</returns>
        public async Task<IEnumerable<MMHeadPicklistDTO>> GetSelectListForDocumentAsync(int firstNumber, int maxResult, CriteriaDTO criteriaDTO, LoginDTO loginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IMMHeadDAL mmHeadDAL = new MMHeadDAL();
            try
            {
                // Returns the DTO sequence unserialized; the catch only rethrows with the original
                // stack.
                return await mmHeadDAL.GetSelectListForDocumentAsync(firstNumber, maxResult, criteriaDTO, loginDTO);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        ///  Gets the List of Indent Details for the given Order document
        /// </summary>
        /// <returns> IndentDetail </returns>
        public string GetIndentDetailForOrder(int DocumentId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IMMHeadDAL mmHeadDAL = new MMHeadDAL();
            try
            {
                // The indent details of the given order document are returned as a JSON array,
                // which is empty when the DAL finds none.
                List<IndentDetailDTO> mmHeadDTO = mmHeadDAL.GetIndentDetailForOrder(DocumentId, LoginDTO);
                return commonFunctionDAL.SerializeJson(mmHeadDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                mmHeadDAL = null;
            }
        }

        /// <summary>
        /// Calculates SKU Number
        /// </summary>
        /// <returns>SKUNumber</returns>
        public int SKUNumber(MMDetailDTO MMDetailDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL idal = null;
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // The DAL opens its own session, so the saved SKU is independent of any caller
                // transaction and is committed here.
                idal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Reserves one number from the "SKU" series. Its StartNumber becomes both the new
                // SKU's id and the method's return value.
                AutoNumberDTO loop = idal.GetNumber(1, "SKU", LoginDTO);
                SKUDTO sku = new SKUDTO();
                sku.SKUId = loop.StartNumber;
                sku.SKUCode = "";
                // The name joins the count and colour names with " / "; for example, count "40s"
                // and colour "Red" give "40s / Red". The code is left empty.
                sku.SKUName = MMDetailDTO.SKUCountName + " / " + MMDetailDTO.SKUColorName;
                sku.CountId = MMDetailDTO.SKUCountId;
                sku.ColorId = MMDetailDTO.SKUColorId;
                SKU skuPoco = commonFunctionDAL.GenericConversionDToToPoco<SKU>(sku);
                idal.Save<SKU>(skuPoco, LoginDTO);
                // The number is returned only after the commit. A failure during the save rolls
                // back the session, so no SKU row is kept.
                idal.Commit();
                return loop.StartNumber;
            }
            catch (Exception ex)
            {
                if (idal != null)
                    idal.Rollback();
                throw ex;
            }
            finally
            {
                idal = null;
                commonFunctionDAL = null;
            }

        }
        /// <summary>
        /// Gets the selected MMHead documents.
        /// <para> String DocumentId,LoginDTO LoginDTO</para>
        /// </summary>
        /// <returns>The selected List of MMHead.</returns>
        public string Get(string DocumentId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IMMHeadDAL mmHeadDAL = new MMHeadDAL();
            IGenericLazyLoadingFrameDAL idal = null;
            IAuthorizationFrameBLL iAuthorizationFrameBLL = new AuthorizationFrameBLL();
            IAlfrescoFileUpload alfrescoBLL = new AlfrescoFileUpload();
            try
            {
                #region MMBLLExecution
                // The DAL receives DocumentId as a string; an empty result becomes
                // NotFoundException rather than an empty JSON array.
                List<MMHeadDTO> mmHeadDTOLst = mmHeadDAL.GetSelectedMMHead(DocumentId, LoginDTO);
                if (mmHeadDTOLst.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0068);
                }
                for (int k = 0; k < mmHeadDTOLst.Count; k++)
                {
                    // -1 marks an absent advance document or voucher. Voucher instruments are
                    // loaded only when both are present.
                    if (mmHeadDTOLst[k].AdvanceDocumentId != -1 && mmHeadDTOLst[k].VoucherId != -1)
                    {
                        Evrenia.AccountsDAL.CustomCode.Voucher.IVoucherDAL iVoucherDAL = new Evrenia.AccountsDAL.CustomCode.Voucher.VoucherDAL();
                        mmHeadDTOLst[k].InstrumentHeaderTemp = iVoucherDAL.GetSelectedVoucherInstrument(mmHeadDTOLst[k].VoucherId, LoginDTO);
                    }
                    // The rights check uses each document's own transaction class and date for the
                    // View operation, and runs before that document's details are enriched.
                    iAuthorizationFrameBLL.CheckUserRights(WebServiceConstant.MMS_MMHEAD_GET, mmHeadDTOLst[k].BizTransactionTypeBIZTransactionTypeClassId, mmHeadDTOLst[k].MMHeadDate, FrameworkEnumDTO.OperationType.View, LoginDTO);
                    // The token and the AlfrescoRequired setting are fetched once per document and
                    // reused for every detail line.
                    string tokenResult = alfrescoBLL.GetAlfrescoToken(false);
                    string strAlfrescoRequired = commonFunctionDAL.ReadValueFromCommonConfig("AlfrescoRequired");
                    for (int i = 0; i < mmHeadDTOLst[k].MMDetailArray.Count; i++)
                    {
                        // Charges on each detail line are re-sorted by serial number so the JSON
                        // keeps their entry order regardless of how the DAL loaded them.
                        mmHeadDTOLst[k].MMDetailArray[i].MMChargesArray = mmHeadDTOLst[k].MMDetailArray[i].MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();
                        // The line index i is passed along with the item's CMS id when building
                        // the image view URL.
                        mmHeadDTOLst[k].MMDetailArray[i].ImageUrl = alfrescoBLL.GetAlfrescoViewUrl(mmHeadDTOLst[k].MMDetailArray[i].ItemDefaultCmsId, i, tokenResult);
                        // The setting is compared case-insensitively, so "Yes" and "YES" also
                        // enable attachment listing.
                        if (strAlfrescoRequired.ToLower() == "yes")
                        {
                            // A new DAL is created for each detail line and is committed as soon
                            // as its query has run.
                            idal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                            // The attachment type is read per detail line from the document's
                            // transaction type, and only the first returned row is used.
                            string sqlBIztransactiontype = "select ATTACHMENTTYPE as BIZTransactionTypeAttachmentType from MBIZTRANSACTIONTYPE where BIZTRANSACTIONTYPEID=" + mmHeadDTOLst[k].BizTransactionTypeId.ToString();
                            List<BIZTransactionTypeDTO> lstBIztransactiontype = idal.ExceuteSelectQuery<BIZTransactionTypeDTO>(sqlBIztransactiontype, LoginDTO);
                            idal.Commit();
                            if (lstBIztransactiontype.Count > 0)
                            {
                                // Only these four attachment-type values cause the line's stored
                                // files to be listed; any other value leaves AlfrescoArray
                                // untouched.
                                if (lstBIztransactiontype[0].BIZTransactionTypeAttachmentType == 2 || lstBIztransactiontype[0].BIZTransactionTypeAttachmentType == 4 || lstBIztransactiontype[0].BIZTransactionTypeAttachmentType == 5 || lstBIztransactiontype[0].BIZTransactionTypeAttachmentType == 6)
                                {
                                    // The file list comes back as JSON and is deserialized; a null
                                    // or empty list adds nothing to the line.
                                    List<FileDownloadDTO> lstFileDownloadDTO = commonFunctionDAL.JsonDeserializerString<List<FileDownloadDTO>>(alfrescoBLL.FileListWithMetaData(mmHeadDTOLst[k].MMDetailArray[i].MMDetailId, EntityConstant.ObjectMMDetail, LoginDTO, 0));
                                    if (lstFileDownloadDTO != null)
                                    {
                                        if (lstFileDownloadDTO.Count > 0)
                                        {
                                            for (int j = 0; j < lstFileDownloadDTO.Count; j++)
                                            {
                                                AlfrescoUpdateDTO alfrescoUpdateDTO = new AlfrescoUpdateDTO();
                                                // Each file id is prefixed with the workspace store
                                                // path to form the node reference passed back to the
                                                // client, alongside its name and view URL.
                                                alfrescoUpdateDTO.AlfrescoId = "workspace://SpacesStore/" + lstFileDownloadDTO[j].Id;
                                                alfrescoUpdateDTO.FileName = lstFileDownloadDTO[j].FileName;
                                                alfrescoUpdateDTO.Urls = lstFileDownloadDTO[j].ViewUrl;
                                                mmHeadDTOLst[k].MMDetailArray[i].AlfrescoArray.Add(alfrescoUpdateDTO);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    mmHeadDTOLst[k].MMChargesArray = mmHeadDTOLst[k].MMChargesArray.OrderBy(d => d.MMChargesSlNo).ToList();

                    // GSTDocumentIds holds comma-separated document ids. Their document numbers
                    // are resolved into GSTDocumentNames whenever the string is not empty.
                    if (mmHeadDTOLst[k].GSTDocumentIds != "")
                    {
                        idal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                        string DocumentIDsString = "";
                        string Ids = mmHeadDTOLst[k].GSTDocumentIds;
                        string[] StudentArray = Ids.Split(',');

                        if (StudentArray.Length > 0)
                        {
                            // Iteration starts at index 1, so the first element of the split is
                            // never looked up. Example: ",101,102" splits into "", "101" and
                            // "102", and only 101 and 102 are queried. A non-numeric element makes
                            // Convert.ToInt32 throw, which rolls back and rethrows.
                            for (int j = 1; j < StudentArray.Length; j++)
                            {
                                int DocumentID = Convert.ToInt32(StudentArray[j]);
                                string documentIdArray = "SELECT DOCUMENTNUMBER AS Name FROM TMMHEAD WHERE DOCUMENTID=" + DocumentID;
                                List<MMHeadPicklistDTO> mmHeadList = idal.ExceuteSelectQuery<MMHeadPicklistDTO>(documentIdArray, LoginDTO);
                                if (mmHeadList.Count != 0)
                                {
                                    // The number found at index 1 starts the string, and later
                                    // numbers are appended after a comma, e.g. "GST/1,GST/2".
                                    if (j == 1)
                                    {
                                        DocumentIDsString = mmHeadList[0].Name;
                                    }
                                    else
                                    {
                                        DocumentIDsString = DocumentIDsString + "," + mmHeadList[0].Name;
                                    }
                                }
                            }
                        }
                        else
                        {
                            string sql = "SELECT DOCUMENTNUMBER AS Name FROM TMMHEAD WHERE DOCUMENTID=" + mmHeadDTOLst[k].GSTDocumentIds;
                            List<MMHeadPicklistDTO> purchaseInvoiceList = idal.ExceuteSelectQuery<MMHeadPicklistDTO>(sql, LoginDTO);
                            if (purchaseInvoiceList.Count != 0)
                            {
                                DocumentIDsString = purchaseInvoiceList[0].Name;
                            }
                        }
                        // The joined numbers are stored on the document before its lookup session
                        // is committed.
                        mmHeadDTOLst[k].GSTDocumentNames = DocumentIDsString;
                        idal.Commit();
                    }
                }
                // All documents are serialized together, so one failing document fails the whole
                // call.
                return commonFunctionDAL.SerializeJson(mmHeadDTOLst);
                #endregion
            }
            catch (Exception ex)
            {
                // idal is reassigned inside the loops, so only the most recently created DAL is
                // rolled back here.
                if (idal != null)
                {
                    idal.Rollback();
                }
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
                mmHeadDAL = null;
                idal = null;
                iAuthorizationFrameBLL = null;
                alfrescoBLL = null;
            }
        }

        #endregion








        #region GetMMHeadRegister
        /// <summary>
        /// Gets the MMHeadRegister registered in The DataBase.
        /// </summary> 
        /// <returns>The List of MMHeadRegisterDTO.</returns>
        public string GetMMHeadRegister(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IMMHeadDAL mmHeaddal = new MMHeadDAL();
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // The register rows matching the criteria are returned serialized to JSON.
                List<MMHeadDTO> mmHeadRegisterDTO = mmHeaddal.GetMMHeadRegister(CriteriaDTO, LoginDTO);
                return commonFunctionDAL.SerializeJson(mmHeadRegisterDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                mmHeaddal = null;
                commonFunctionDAL = null;
            }
        }
        #endregion

        #region GetMMHeadDocument
        /// <summary>
        /// Gets the MMHead documents registered in The DataBase.
        /// </summary>
        /// <returns>The List of MMHeadDTO.</returns>
        public string GetMMHeadDocument(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IMMHeadDAL mmHeaddal = new MMHeadDAL();
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // The head documents matching the criteria are returned as JSON; filtering is done
                // entirely by the DAL.
                List<MMHeadDTO> mmHeadRegisterDTO = mmHeaddal.GetMMHeadDocument(CriteriaDTO, LoginDTO);
                return commonFunctionDAL.SerializeJson(mmHeadRegisterDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                mmHeaddal = null;
                commonFunctionDAL = null;
            }
        }
        #endregion

        #region GetMMDetailDocument
        /// <summary>
        /// Gets the MMDetail rows of the documents in the given range.
        /// </summary> 
        /// <returns>The List of MMDetailDTO.</returns>
        public string GetMMDetailDocument(int FromDocumentId, int ToDocumentId, LoginDTO LoginDTO)
        {
            IMMHeadDAL mmHeaddal = new MMHeadDAL();
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // The document id range is passed straight to the DAL, which decides whether the
                // bounds are inclusive.
                List<MMDetailDTO> mmHeadRegisterDTO = mmHeaddal.GetMMDetailDocument(FromDocumentId, ToDocumentId, LoginDTO);
                return commonFunctionDAL.SerializeJson(mmHeadRegisterDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                mmHeaddal = null;
                commonFunctionDAL = null;
            }
        }
        #endregion

        #region GetMMChargesDocument
        /// <summary>
        /// Gets the MMCharges rows of the documents in the given range.
        /// </summary> 
        /// <returns>The List of MMChargesDTO.</returns>
        public string GetMMChargesDocument(int FromDocumentId, int ToDocumentId, LoginDTO LoginDTO)
        {
            IMMHeadDAL mmHeaddal = new MMHeadDAL();
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                List<MMChargesDTO> mmHeadRegisterDTO = mmHeaddal.GetMMChargesDocument(FromDocumentId, ToDocumentId, LoginDTO);
                return commonFunctionDAL.SerializeJson(mmHeadRegisterDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                mmHeaddal = null;
                commonFunctionDAL = null;
            }
        }
        #endregion   

        /// <summary>
        /// Delegates to GetLoadMMHead, passing every argument unchanged, including the optional
        /// ItemId, PartyId and Qty, which default to an empty string, 0 and 0 when callers omit
        /// them. Any exception is rethrown to the caller.
        /// </summary>
        public string GetMMHead(string DocumentId, int BizTransactionClassId, int Nature, int StoreId, LoginDTO LoginDTO, string ItemId = "", int PartyId = 0,double Qty=0)
        {
            IGenericLazyLoadingFrameDAL idal = null;
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            IMMHeadDAL mmHeadDAL = new MMHeadDAL();
            IAllocationDAL allocationDAL = new AllocationDAL();
            IPackDetailDAL packDetailDAL = new PackDetailDAL();
            try
            {
                return GetLoadMMHead(DocumentId, BizTransactionClassId, Nature, StoreId, LoginDTO, ItemId, PartyId, Qty);
            }
            catch (Exception ex)
            {
                if (idal != null)
                {
                    idal.CloseConnection();
                }
                throw ex;
            }
            finally
            {
                idal = null;
                commonFunctionDAL = null;
                mmHeadDAL = null;
                allocationDAL = null;
                packDetailDAL = null;
            }
        }
    }
}
