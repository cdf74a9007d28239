/*
 * Imports zipped XML order files from a configured folder and posts each one as an MMHead document
 * through MMHeadBLL. A separate status method only counts the files waiting.
 * ReadXMLAndPostSaleOrder unzips each archive into its own folder and passes each XML entry to
 * PostXMLToSaleOrder until one posts. It writes validation failures to a log file, mails a
 * summary, and moves posted archives to ProcessedFile. PostXMLToSaleOrder converts the XML to JSON
 * and then to DTOs, and looks up business type, items, rates, exchange rates and charges. It saves
 * and reserves stock only when no validation message was collected, and signals failure back
 * through LoginDTO.AppId.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Charge;
using Evrenia.AdminDAL.DTO.Currency;
using System.Collections;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.MMHead;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using TalraVia.Poco;
using Evrenia.AdminDAL.Poco;
using System.Linq;
using TalraVia.DTO.Item;
using TalraVia.DTO.ItemParty;
using Evrenia.MMBLL.StockReservation;
using System.Xml;
using Newtonsoft.Json;
using Evrenia.FrameworkDAL.LoggingDAL;

namespace Evrenia.MMBLL.MMHead
{
    using Charge = TalraVia.Poco.Charge;
    /// <summary>
    /// Declares no fields. The public methods create their own DAL and helper objects, so calls
    /// share state only through the LoginDTO passed in, which both posting methods modify.
    /// </summary>
    public class GetXmlMMHeadBLL
    {

        #region XML

        #region XMLFileStatus
        /// <summary>
        /// Counts the files directly inside the configured XMLPath folder and mails that count;
        /// returns an empty string on success. Directory.GetFiles does not look into subfolders, so
        /// the ProcessedFile and ExtractFile folders created under the same path add nothing to the
        /// count. On failure an error mail goes out through GenerateMailError and the exception is
        /// rethrown.
        /// </summary>
        public string XMLFileStatus(Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO )
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionDalObj = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            int Count = 0;
            try
            {
                string SPath = CommonFunctionDalObj.ReadValueFromCommonConfig("XMLPath");
                string[] fileList = null;
                // Throws if the configured folder does not exist, which leads to the failure mail
                // in the catch below.
                fileList = System.IO.Directory.GetFiles(SPath);
                foreach (string strFileName in fileList)
                {
                    Count = Count + 1;
                }

                string body = "Hi\r\n";
                // Example: with three files waiting, the second line ends with today's date in
                // dd-MMM-yyyy form followed by " 3 orders".
                body = body + "    Orders to be processed as on " + DateTime.Now.ToString("dd-MMM-yyyy") + " " + Count.ToString() + " orders";

                // The subject repeats the count; the numeric argument is passed through as the
                // event type id, and no attachment path or file name is given.
                CommonFunctionDalObj.GenerateMail(LoginDTO, "SOLVOFEN File status report " + Count.ToString() + " orders", -1399999335, null, body,"","");
                return string.Empty;
            }
            catch (Exception ex)
            {
                // Uses a different event type id from the success mail. If GenerateMailError
                // itself throws, that exception propagates instead of ex.
                GenerateMailError(LoginDTO, "SOLVOFEN File status report failed..", -1399999334, ex,"","","");
                throw ex;
            }
            finally
            {
                CommonFunctionDalObj = null;
            }
        }
        #endregion

        #region ReadXMLAndPostSaleOrder
        /// <summary>
        /// Treats every file in the XMLPath folder as a zip archive. Each is extracted into a fresh
        /// folder under ExtractFile, and its XML entries go one by one to PostXMLToSaleOrder until
        /// one posts. Validation failures are written to MMheadValidation.txt in a run-specific
        /// folder. Exceptions are collected into the mail body per archive, so one bad archive does
        /// not stop the others. Archives that did not post stay in the input folder for the next
        /// run. Returns an empty string and sends one summary mail, unless no files were found.
        /// </summary>
        public string ReadXMLAndPostSaleOrder(Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionDalObj = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            string SendMailBody = "";
            Evrenia.FrameworkDAL.LoggingDAL.ILogFrameDAL log = new Evrenia.FrameworkDAL.LoggingDAL.LogFrameDAL();
            string Path = "";
            bool IsValidationError = false;
            int Count = 0;
            try
            {
                // Changes the caller's LoginDTO; finally does not reset it, so the value persists
                // after this method returns.
                LoginDTO.IsValidationRequired = 1;

                string SPath = CommonFunctionDalObj.ReadValueFromCommonConfig("XMLPath");
                // ProcessedFile and ExtractFile live inside the watched folder. Directory.GetFiles
                // lists only top-level files, so these subfolders are never read as input.
                string TargetPath = CommonFunctionDalObj.ReadValueFromCommonConfig("XMLPath") + "\\ProcessedFile\\";
                if (!System.IO.Directory.Exists(TargetPath))
                {
                    System.IO.Directory.CreateDirectory(TargetPath);
                }
                string TargetExtractPath = CommonFunctionDalObj.ReadValueFromCommonConfig("XMLPath") + "\\ExtractFile\\";
                if (!System.IO.Directory.Exists(TargetExtractPath))
                {
                    System.IO.Directory.CreateDirectory(TargetExtractPath);
                }
                // A GUID plus the current time gives each run its own log folder. '/' and ':' are
                // removed from DateTime.Now.ToString() because Windows folder names cannot contain
                // them. The mixed '\\' and '/' separators are accepted by the Windows file APIs.
                Path = TargetExtractPath + "/" + Guid.NewGuid().ToString() + "-" + DateTime.Now.ToString().Replace("/", "-").Replace(":", "") + "/";
                if (!System.IO.Directory.Exists(Path))
                {
                    System.IO.Directory.CreateDirectory(Path);
                }
                // Header of the validation log. The same MMheadValidation.txt name is passed to
                // GenerateMail below as the attachment file name, so the mails carry this log.
                string strText = "Log generated On:- " + System.DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "\r\n";

                strText=  strText + "Lock Code:- XML FILE IMPORT\r\n";
                strText = strText + "Lock Description:- XML FILE IMPORT\r\n";
                strText = strText + "For Database:- " + LoginDTO.DatabaseName + "\r\n";
                
               log.WriteLog(Path, "MMheadValidation.txt", strText, false);

                string[] fileList = null;
                fileList = System.IO.Directory.GetFiles(SPath);
                
                // PostedInSinle records whether the current archive produced a posted document and
                // decides whether the archive is moved. OneError records that at least one archive
                // threw, which picks the mail subject at the end.
                Boolean PostedInSinle = false;
                Boolean OneError = false;
                foreach (string strFileName in fileList)
                {
                    Count = Count + 1;
                    PostedInSinle = false;
                    // Each archive gets its own extraction folder, so entries with the same name
                    // in different archives cannot overwrite each other.
                    string TempPath = TargetExtractPath + "/" + Guid.NewGuid().ToString() + "-" + DateTime.Now.ToString().Replace("/", "-").Replace(":", "") + "/";
                    if (!System.IO.Directory.Exists(TempPath))
                    {
                        System.IO.Directory.CreateDirectory(TempPath);
                    }
                    // Extraction runs outside the inner try. If UnZipFolder throws, the whole run
                    // ends in the outer catch rather than being recorded for this archive alone.
                    CommonFunctionDalObj.UnZipFolder(strFileName, TempPath);
                    string[] ExtractfileList = null;
                    ExtractfileList = System.IO.Directory.GetFiles(TempPath);

                    try
                    {
                        foreach (string strExtractFileName in ExtractfileList)
                        {
                            string Filename = System.IO.Path.GetFileName(strExtractFileName);
                            // Only names containing ".XML" or ".xml" are tried, so other casings
                            // such as ".Xml" are skipped. Contains matches the text anywhere in
                            // the name, not only at the end.
                            if (Filename.Contains(".XML") || Filename.Contains(".xml"))
                            {
                                // AppId is reset to -1 before each call and acts as an output.
                                // PostXMLToSaleOrder sets it to -2100000000 when the order fails
                                // validation or its JSON cannot be bound. In that case the
                                // returned string is the validation text, not a document number.
                                LoginDTO.AppId = -1;
                                string PostConclusion = PostXMLToSaleOrder(TempPath, Filename, System.IO.Path.GetFileName(strFileName), LoginDTO);
                                // Any other AppId counts as posted, and PostConclusion is then
                                // reported as the number. The "already processed" reply leaves
                                // AppId untouched, so a duplicate archive takes the posted path
                                // with that message as its number and is moved to ProcessedFile.
                                if (LoginDTO.AppId == -2100000000)
                                {
                                    log.WriteLog(Path, "MMheadValidation.txt", "-------------------------------------------------------------------------------------------", false);
                                    log.WriteLog(Path, "MMheadValidation.txt", "Record not Posted for FileName " + System.IO.Path.GetFileName(strFileName) + " due to" , false);
                                    log.WriteLog(Path, "MMheadValidation.txt", "\r\n", false);
                                    log.WriteLog(Path, "MMheadValidation.txt", PostConclusion, false);
                                    log.WriteLog(Path, "MMheadValidation.txt", "-------------------------------------------------------------------------------------------", false);
                                    // A validation failure does not end the loop: the next XML
                                    // entry in the same archive is tried. IsValidationError makes
                                    // the final mail attach the log.
                                    IsValidationError = true;
                                    PostedInSinle = false;
                                }
                                else
                                {
                                    SendMailBody = SendMailBody + "Record Posted for FileName " + System.IO.Path.GetFileName(strFileName) + " with Number " + PostConclusion + "\r\n";
                                    PostedInSinle=true;
                                    // break stops at the first posted XML, so an archive yields at
                                    // most one document even if it holds several XML files.
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception from any entry abandons the rest of this archive. Its
                        // message, or the inner exception's when present, is added to the mail
                        // body. PostedInSinle stays false, so the archive is not moved.
                        OneError = true;
                        if (ex.InnerException != null)
                        {
                            SendMailBody = SendMailBody + "Record not Posted for FileName " + System.IO.Path.GetFileName(strFileName) + " due to " + ex.InnerException.Message + "\r\n";
                        }
                        else
                        {
                            SendMailBody = SendMailBody + "Record not Posted for FileName " + System.IO.Path.GetFileName(strFileName) + " due to " + ex.Message + "\r\n";
                        }
                    }
                    if (PostedInSinle)
                    {
                        // File.Move throws if the target already exists, so an older copy with the
                        // same name in ProcessedFile is deleted first and replaced.
                        if (System.IO.File.Exists(TargetPath + "/" + System.IO.Path.GetFileName(strFileName)))
                        {
                            System.IO.File.Delete(TargetPath + "/" + System.IO.Path.GetFileName(strFileName));
                        }
                        System.IO.File.Move(strFileName, TargetPath + "/" + System.IO.Path.GetFileName(strFileName));
                    }
                }

                // With no input files the method returns before any mail; the log folder and the
                // header written above remain on disk.
                if (Count == 0)
                {
                    return string.Empty;
                }

                // The flags choose subject and attachment. No problems gives the "Posted" mail
                // with its own event type id. Any validation failure attaches the log whatever
                // OneError says. Exceptions alone give the "with error" subject.
                if (!OneError)
                {
                    if (!IsValidationError)
                    {
                        CommonFunctionDalObj.GenerateMail(LoginDTO, "XML FILE Processed Posted..", -1399999337, null, SendMailBody, "", "");
                    }
                    else
                    {
                        CommonFunctionDalObj.GenerateMail(LoginDTO, "XML FILE Processed with Error pl check Validation file attached..", -1399999336, null, SendMailBody, Path, "MMheadValidation.txt");
                    }
                }
                else
                {
                    if (!IsValidationError)
                    {
                        CommonFunctionDalObj.GenerateMail(LoginDTO, "XML FILE Processed Posted with error..", -1399999336, null, SendMailBody, "", "");
                    }
                    else
                    {
                        CommonFunctionDalObj.GenerateMail(LoginDTO, "XML FILE Processed with Error pl check Validation file attached..", -1399999336, null, SendMailBody, Path, "MMheadValidation.txt");
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                // Reached when something outside the per-archive try fails, such as config reads,
                // folder creation, extraction, logging, moving or mailing. The log is attached
                // only if a validation failure was already recorded. Path and IsValidationError
                // still hold their values here because finally runs after this block.
                if (!IsValidationError)
                {
                    GenerateMailError(LoginDTO, "XML FILE Processed failed..", -1399999336, ex,"","","");
                }
                else
                {
                    GenerateMailError(LoginDTO, "XML FILE Processed with Error pl check Validation file attached..", -1399999336, ex,"", Path, "MMheadValidation.txt");
                }
                throw ex;
            }
            finally
            {
                // These resets run after the return value is fixed, so they do not change what the
                // caller receives.
                CommonFunctionDalObj = null;
                SendMailBody = "";
                log = null;
                Path = "";
                IsValidationError = false;
            }
        }

        #endregion

        #region PostXMLToSaleOrder
        /// <summary>
        /// Turns one extracted XML file into an MMHead document, saves it through MMHeadBLL and
        /// reserves stock for it. The document gets one detail line and one schedule line per order
        /// item. Returns the saved document number on success. Returns a message if the archive
        /// name is already stored as an openname. Returns validation text and sets LoginDTO.AppId
        /// to -2100000000 when the JSON cannot be bound or any lookup fails. Xmlfilename is the
        /// archive's name, not the XML entry's, and it drives both the duplicate check and
        /// MMHeadOpenName.
        /// </summary>
        string PostXMLToSaleOrder(string FilePath, string FileName,string Xmlfilename, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            TalraVia.DTO.MMHead.GetMMHeadXMLDTO MMHeadXML = new TalraVia.DTO.MMHead.GetMMHeadXMLDTO();
            string Json = "";
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionDalObj = new CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal = null;
            TalraVia.DTO.MMHead.MMHeadDTO MMHeadDTO = new TalraVia.DTO.MMHead.MMHeadDTO();
            List<TalraVia.DTO.MMHead.MMHeadDTO> MMHeadDTOs = new List<TalraVia.DTO.MMHead.MMHeadDTO>();
            string SqlQry = "";
            List<ChargeDTO> ChargeDTOs = new List<ChargeDTO>();
            List<Evrenia.AdminDAL.DTO.Currency.ExchangeDTO> ExchangeDTOs = new List<Evrenia.AdminDAL.DTO.Currency.ExchangeDTO>();
            IList<BIZTransactionTypeDTO> BIZTransactionTypeDTOs = new List<BIZTransactionTypeDTO>();
            IList<Charge> ChargePOCOs = null;
            IList<TalraVia.DTO.Item.ItemDTO> ItemDTOs = new List<TalraVia.DTO.Item.ItemDTO>();
            IList<TalraVia.DTO.ItemParty.ItemPartyDetailDTO> ItemPartyDetailDTOs = new List<TalraVia.DTO.ItemParty.ItemPartyDetailDTO>();

            MMHeadBLL MMHeadBLLObj = new Evrenia.MMBLL.MMHead.MMHeadBLL();
            string strResultmsg = "";
            string ValidationMSG = "";
            bool HasError = false;
            Evrenia.MMBLL.StockReservation.IStockReservationBLL stockReservationBll = new Evrenia.MMBLL.StockReservation.StockReservationBLL();
            string SendMailBody = "";
            try
            {
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Counts documents of the fixed business transaction class and id in the fixed OU
                // whose openname equals the archive name; any hit means this archive was posted
                // before.
                SqlQry = "SELECT Count(a.documentid)" +
            " FROM   TMMHead a," +
            "       MbiztransactionType b" +
            "       WHERE  1 = 1" +
            "         AND a.BiztransactionTypeid = b.BiztransactionTypeid" +
            "         AND a.OUId = -1499999992" +
            "   AND b.BIZTRANSACTIONCLASSID = -1799999905" +
            "    AND b. Biztransactionid = -1499999875" +
            "    AND openname = ':filename'  ";


                // Placeholders are replaced as text rather than bound as parameters, which is why
                // quoted values go through EscapeSqlLiteral first.
                SqlQry = SqlQry.Replace(":filename", EscapeSqlLiteral(Xmlfilename));
                int TOtal = GenericDal.TotalCountSqlNew(SqlQry, LoginDTO, true, false);

                // Both branches commit, ending this read-only session before the file is parsed; a
                // fresh DAL is created further down for the lookups.
                if (TOtal > 0)
                {
                    GenericDal.Commit();
                    return "File is already processed with name " + FileName + " Pl check document for OpenName field..";
                }

                GenericDal.Commit();
                
                // Json holds the raw XML text here. It is loaded into an XmlDocument and then
                // turned into JSON by SerializeXmlNode.
                Json = CommonFunctionDalObj.GetStringFromFile(FilePath + FileName);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Json);

                string temp = JsonConvert.SerializeXmlNode(doc);
                // SerializeXmlNode keeps the prefixed root name, marks attributes with '@' and
                // element text as '#text'. Renaming the root and stripping '@' and '#' lets the
                // JSON bind to plain names such as PurchaseOrderRequest, unitCode and text. The
                // replacements act on the whole string, so '@' or '#' inside data values is
                // removed as well.
                temp = temp.Replace("n0:PurchaseOrderRequest", "PurchaseOrderRequest");
                temp = temp.Replace("@", "");
                temp = temp.Replace("#", "");
                try
                {
                  MMHeadXML = CommonFunctionDalObj.JsonDeserializerString<GetMMHeadXMLDTO>(temp);

                    // SerializeXmlNode writes a repeated element as a JSON array but a single
                    // element as an object. An empty Item list is treated as that single-element
                    // case. Every "Item": key is renamed to "SingleItem" and the text is
                    // deserialized again. The single object is then wrapped in a one-item list, so
                    // the code below always sees a list.
                    if (MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item.Count == 0)
                    {
                        string Key = "'Item':";
                        Key = Key.Replace("'", "\"");
                        string Value = "'SingleItem':";
                        Value = Value.Replace("'", "\"");
                        temp = temp.Replace(Key, Value);
                        MMHeadXML = CommonFunctionDalObj.JsonDeserializerString<GetMMHeadXMLDTO>(temp);
                        TalraVia.DTO.MMHead.GetMMHeadXMLITEM ItemObj = MMHeadXML.PurchaseOrderRequest.PurchaseOrder.SingleItem;
                        MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item = new List<TalraVia.DTO.MMHead.GetMMHeadXMLITEM>();
                        MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item.Add(ItemObj);
                    }
                }
                catch (Exception)
                {
                    // Any failure while binding lands here, including a null step on the path to
                    // Item. The whole JSON text is returned as the validation message, and AppId
                    // marks the failure for the caller.
                    ValidationMSG = ValidationMSG + "Invalid Json to read>>" + temp + "\r\n";
                    LoginDTO.AppId = -2100000000;
                    return ValidationMSG;
                }
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The OU record is loaded only for its currency, which serves as the base currency
                // in every exchange-rate lookup.
                Evrenia.AdminDAL.Poco.OrganizationUnit OuPoco = GenericDal.Get<Evrenia.AdminDAL.Poco.OrganizationUnit>(-1499999992, LoginDTO, null);
                int OuCurrencyId = OuPoco.Currency.Id;
                // Loads every exchange row, newest first. FindAll keeps that order, so element [0]
                // of a filtered list is the latest rate dated on or before the document date.
                SqlQry = "select " + Environment.NewLine +
                 "             exchange.ConversionRate as TempExchangeConversionRate,exchange.BaseCurrencyId as BaseCurrencyId, CURRENCYID as CurrencyId, ExchangeDate  as ExchangeExchangeDate " + Environment.NewLine +
                 "             from " + Environment.NewLine +
                 "             MEXCHANGE exchange " + Environment.NewLine +
                 "              order by exchange.ExchangeDate desc " + Environment.NewLine;
                ExchangeDTOs = GenericDal.ExceuteSelectQuery<Evrenia.AdminDAL.DTO.Currency.ExchangeDTO>(SqlQry, LoginDTO, -1, -1, null);

                // Only prefixes the validation text returned to the caller; this method sends no
                // mail.
                SendMailBody = "PO Number:" + MMHeadXML.PurchaseOrderRequest.PurchaseOrder.ID.text;

                MMHeadDTO.MMHeadId = 0;
                MMHeadDTO.MMHeadVersion = 0;
                MMHeadDTO.OUId = -1499999992;
                
                MMHeadDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                // Round-trips today's date through text to drop the time of day. The result feeds
                // the reference dates, the exchange and rate lookups and the schedule-date floor.
                MMHeadDTO.MMHeadDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                MMHeadDTO.MMHeadNumber = "";
                
                MMHeadDTO.MMHeadReferenceDate = MMHeadDTO.MMHeadDate;
                MMHeadDTO.MMHeadReferenceNumber = "";
                
                MMHeadDTO.MMHeadPartyReferenceNumber = "";
                MMHeadDTO.MMHeadPartyReferenceDate = MMHeadDTO.MMHeadDate;
                
                // This archive name is exactly what the duplicate check above and the document-id
                // lookup after saving search on.
                MMHeadDTO.MMHeadOpenName = Xmlfilename;
                
               
                // Finds the business transaction type for the fixed class and OU and the login's
                // work period, with its party, charge ids and one branch of that party. OUTER
                // APPLY keeps the type row even when the party has no branch. TOP(1) without ORDER
                // BY leaves the choice of branch to the database.
                SqlQry = "SELECT a.BiztransactionTypeId as BIZTransactionTypeId," +
                        "        a.PartyId as BIZTransactionTypePartyId," +
                        "        b.PartyBranchId as SamplePartyBranchId," +
                        "        b.CURRENCYID as CurrencyId," +
                        "        a.OtherChargeId as OtherChargeId," +
                        "        a.AdditionalChargeId as AdditionalChargeId" +
                        " FROM   MbiztransactionType a" +
                        "        OUTER apply (SELECT TOP(1)PartybranchId,CURRENCYID" +
                        "                    FROM   MpartyBranch" +
                        "                    WHERE  partyId = a.PartyId) b" +
                        "        WHERE  BIZTRANSACTIONCLASSID = -1799999905" +
                        "        AND ouid = -1499999992" +
                        "        AND periodid = :periodid" +
                        "        AND Biztransactionid = -1499999875 ";

                SqlQry = SqlQry.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                BIZTransactionTypeDTOs = GenericDal.ExceuteSelectQuery<BIZTransactionTypeDTO>(SqlQry, LoginDTO, -1, -1, null);

                // A missing type adds a message and sets HasError; the reads of
                // BIZTransactionTypeDTOs[0] below are guarded by HasError.
                if (BIZTransactionTypeDTOs.Count == 0)
                {

                    ValidationMSG += "BizType is not found..\r\n";
                  
                    HasError = true;

                }

                // Stays -1 when no type was found, so the exchange lookup then searches for
                // currency id -1.
                int PartyBranchCurrencyId = -1;

                if (!HasError)
                {
                    PartyBranchCurrencyId = BIZTransactionTypeDTOs[0].CurrencyId;
                    // Loads only the type's two charges: the other charge, used for the header,
                    // and the additional charge, used for details. AssignHeaderCharges and
                    // AssignDetailCharges search only this list and throw when an id is missing
                    // from it.
                    string Qry = "Select charge " +
                                " from Charge charge where 1=1 " +
                                " and charge.Id in(" + BIZTransactionTypeDTOs[0].OtherChargeId.ToString() + "," + BIZTransactionTypeDTOs[0].AdditionalChargeId.ToString() + ")";
                    ChargePOCOs = GenericDal.GetGenericCriteriaLoadQuery<Charge>(Qry, LoginDTO, -1, -1, null);
                    ChargeDTOs = new List<ChargeDTO>();
                    for (int i = 0; i < ChargePOCOs.Count; i++)
                    {
                        ChargeDTO DTO = CommonFunctionDalObj.GenericConversionPocoToDToFast<ChargeDTO>(ChargePOCOs[i]);
                        ChargeDTOs.Add(DTO);
                    }
                }
                
                MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = -1799999905;
                // When HasError is false the list is known to be non-empty. Once HasError is set,
                // the first row is read only if it exists. The same guard pattern is used for
                // items and rates below.
                if (!HasError || BIZTransactionTypeDTOs.Count > 0)
                {
                    MMHeadDTO.BizTransactionTypeId = BIZTransactionTypeDTOs[0].BIZTransactionTypeId;
                    MMHeadDTO.MMHeadDocumentChargesId = BIZTransactionTypeDTOs[0].OtherChargeId;
                    MMHeadDTO.PartyId = BIZTransactionTypeDTOs[0].BIZTransactionTypePartyId;
                    MMHeadDTO.PartyBranchId = BIZTransactionTypeDTOs[0].SamplePartyBranchId;
                }
                // Addresses, ship-to party and branch, store, currency, payment term and tax and
                // duty types are fixed ids, not taken from the XML.
                MMHeadDTO.BillToAddressId = -1499997742;
                MMHeadDTO.ShipToAddressId = -1499997742;
                MMHeadDTO.ShipToPartyId = -1499988191;
                MMHeadDTO.ShipToPartyBranchId = -1499999721;
                MMHeadDTO.PartyAgentId = -1;
                MMHeadDTO.AllocationId = -1;
                MMHeadDTO.ContactId = -1;
                MMHeadDTO.TaxTransactionTypeId = -1500000000;
                MMHeadDTO.DutyTransactionTypeId = -1500000000;
                MMHeadDTO.StoreId = -1499999998;
                MMHeadDTO.FromStoreId = -1;
                MMHeadDTO.CurrencyId = -1799999974;
                MMHeadDTO.PaymentTermId = -1899999993;
                
                MMHeadDTO.IsAccountPosting = 1;
                MMHeadDTO.MMHeadModeOfPayment = 1;
                MMHeadDTO.MMHeadCODAmount = 0;
                MMHeadDTO.MMHeadLRAmount = 0;
                
                double ExchangeRate = 1;
                // Picks the newest rate from the OU currency to the branch currency dated on or
                // before today. Example: a row 30 days old at 80 and one 10 days ahead at 82 leave
                // only the first, so 80 is used. With no match the rate stays 1.
                List<Evrenia.AdminDAL.DTO.Currency.ExchangeDTO> ExchangeDTO = ExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == OuCurrencyId && DTO11.CurrencyId == PartyBranchCurrencyId && DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate);
                if (ExchangeDTO.Count > 0)
                {
                    ExchangeRate = Convert.ToDouble(ExchangeDTO[0].TempExchangeConversionRate);
                }

                MMHeadDTO.MMHeadCurrencyConversion = ExchangeRate;
                
                MMHeadDTO.MMHeadPartyReferenceNumber = MMHeadXML.PurchaseOrderRequest.PurchaseOrder.ID.text;

                // Removes a literal "T12:00:00" time part. Convert.ToDateTime parses the rest with
                // the current culture and throws on text it cannot read, which sends the exception
                // to the caller.
                string DateFormat = MMHeadXML.PurchaseOrderRequest.PurchaseOrder.BuyerPostingDateTime.Replace("T12:00:00", "");
                MMHeadDTO.MMHeadPartyReferenceDate = Convert.ToDateTime(DateFormat);

                List<MMDetailDTO> MMDetailDTOs = new List<MMDetailDTO>();
                // One detail line per XML item; the serial number is the loop index, so the first
                // line is 0.
                for (int j = 0; j < MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item.Count; j++)
                {

                    MMDetailDTO MMDetailDTO = new MMDetailDTO();
                    MMDetailDTO.MMDetailSlNo = Convert.ToInt16(j);
                    MMDetailDTO.MMDetailStockPostType = 2;

                    SqlQry = "select a.Itemid as ItemId,a.ISSTOCKPOSTING as ItemIsStockPosting,a.StockUomId as StockUOMId,b.UOMCODE as StockUOMCode from Mitem a, MUOM B where a.itemcode=':itemcode' and a.StockUomId=b.UOMID";

                     // A null BuyerID makes EscapeSqlLiteral return null, and String.Replace with
                     // a null replacement deletes the placeholder. The query then looks for an
                     // empty item code.
                     SqlQry = SqlQry.Replace(":itemcode", EscapeSqlLiteral(MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.BuyerID));
                    ItemDTOs = GenericDal.ExceuteSelectQuery<TalraVia.DTO.Item.ItemDTO>(SqlQry, LoginDTO, -1, -1, null);

                    if (ItemDTOs.Count == 0)
                    {
                        // The name lookup on Product.Note runs only when there is no BuyerID. A
                        // BuyerID that matches no item code is an error without trying the name.
                        if (MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.BuyerID == null)
                        {
                            SqlQry = "select a.Itemid as ItemId,a.ISSTOCKPOSTING as ItemIsStockPosting,a.StockUomId as StockUOMId,b.UOMCODE as StockUOMCode from Mitem a, MUOM B  where a.itemname=':itemname' and a.StockUomId=b.UOMID";

                            SqlQry = SqlQry.Replace(":itemname", EscapeSqlLiteral(MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.Note));
                            ItemDTOs = GenericDal.ExceuteSelectQuery<TalraVia.DTO.Item.ItemDTO>(SqlQry, LoginDTO, -1, -1, null);
                            if (ItemDTOs.Count == 0)
                            {
                                ValidationMSG += "" + Environment.NewLine;
                                ValidationMSG = ValidationMSG + "ItemName not found for Item>>" + MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.Note + "" + Environment.NewLine;
                            }
                        }
                        else
                        {
                            ValidationMSG += "" + Environment.NewLine;
                            ValidationMSG = ValidationMSG + "ItemCode not found for Item>>" + MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.BuyerID + " Name>>" + MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.Note + "" + Environment.NewLine;
                        }
                        // Set whenever the code lookup came back empty, even if the name lookup
                        // then found the item. It is never cleared inside the loop, so later
                        // checks guarded by !HasError are skipped for the remaining items.
                        HasError = true;
                    }

                    if (!HasError || ItemDTOs.Count > 0)
                    {
                        MMDetailDTO.ItemId = ItemDTOs[0].ItemId;
                        MMDetailDTO.ItemIsStockPosting = Convert.ToByte(ItemDTOs[0].ItemIsStockPosting);
                    }
                    MMDetailDTO.ItemCode = MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.BuyerID;
                    MMDetailDTO.ItemName = MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.Note;
                    MMDetailDTO.MMDetailProductDescription = MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.Note;
                    MMDetailDTO.AccountId = -1899999998;
                    MMDetailDTO.AccountCode = "GL0003";
                    MMDetailDTO.StoreId = -1499999998;
                    MMDetailDTO.SKUId = -1;
                    
                    // The unit code on the XML net unit price must equal the item's stock UOM code
                    // by exact, case-sensitive string comparison. A mismatch is reported by
                    // BuyerID, or by name when there is none.
                    if (!HasError)
                    {

                        MMDetailDTO.TransactionUOMId = ItemDTOs[0].StockUOMId;
                        if (ItemDTOs[0].StockUOMCode != MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Price.NetUnitPrice.BaseQuantity.unitCode)
                        {
                            if (MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.BuyerID == null)
                            {
                                ValidationMSG = ValidationMSG + "UOM in SOLVOFEN Portal is " + MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Price.NetUnitPrice.BaseQuantity.unitCode + " but in ERP is " + ItemDTOs[0].StockUOMCode + "for Item>>" + MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.Note + "" + Environment.NewLine;
                            }
                            else
                            {
                                ValidationMSG = ValidationMSG + "UOM in SOLVOFEN Portal is " + MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Price.NetUnitPrice.BaseQuantity.unitCode + " but in ERP is " + ItemDTOs[0].StockUOMCode + "for Item>>" + MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.BuyerID + "" + Environment.NewLine;
                            }
                            HasError = true;
                        }
                    }
                    
                    MMDetailDTO.PackId = -1;



                    // Quantity text is parsed with the current culture and copied into every
                    // quantity field and the net weight. Gross weight and the rejected, rework and
                    // other quantities are zero.
                    MMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].ScheduleLine.Quantity.text);
                    MMDetailDTO.MMDetailTransactionActualQuantity = MMDetailDTO.MMDetailGoodQuantity;
                    MMDetailDTO.MMDetailActualQuantity = MMDetailDTO.MMDetailGoodQuantity;
                    MMDetailDTO.MMDetailTransactionQuantity = MMDetailDTO.MMDetailGoodQuantity;
                    MMDetailDTO.MMDetailItemNetWeight = MMDetailDTO.MMDetailGoodQuantity;
                    MMDetailDTO.MMDetailItemGrossWeight = 0;
                    MMDetailDTO.MMDetailRejectedQuantity = 0;
                    MMDetailDTO.MMDetailReworkQuantity = 0;
                    MMDetailDTO.MMDetailOtherQuantity = 0;

                    
                    
                    // Finds this party and item's rate whose effective range covers today. Newest
                    // effectivefrom comes first, so [0] is the latest applicable rate. Ids go in
                    // unquoted and the date as dd-MMM-yyyy text; one Replace call fills both
                    // ':fromdate' occurrences.
                    string strqrry = "SELECT b.Rate as ItemPartyDetailRateTemp" +
                " FROM   Mitemparty a," +
                "        MitempartyDetail b" +
                "        WHERE  a.partyid = :partyid" +
                "        AND a.itemid = :itemid" +
                "        AND a.ITEMPARTYID = b.ITEMPARTYID" +
                "        AND b.effectivefrom <= ':fromdate'" +
                "        AND b.effectiveto >= ':fromdate'" +
                "        ORDER  BY b.effectivefrom DESC ";

                    strqrry = strqrry.Replace(":partyid", MMHeadDTO.PartyId.ToString());
                    strqrry = strqrry.Replace(":itemid", MMDetailDTO.ItemId.ToString());
                    strqrry = strqrry.Replace(":fromdate", MMHeadDTO.MMHeadDate.ToString("dd-MMM-yyyy"));


                    ItemPartyDetailDTOs = GenericDal.ExceuteSelectQuery<TalraVia.DTO.ItemParty.ItemPartyDetailDTO>(strqrry, LoginDTO, -1, -1, null);

                    // With no matching row the error is reported by BuyerID or name, and Rate
                    // below stays 0.
                    if (ItemPartyDetailDTOs.Count == 0)
                    {
                        if (MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.BuyerID == null)
                        {
                            ValidationMSG = ValidationMSG + "Rate not found for Item>>" + MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.Note + "" + Environment.NewLine;
                        }
                        else
                        {
                            ValidationMSG = ValidationMSG + "Rate not found for Item>>" + MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].Product.BuyerID + "" + Environment.NewLine;
                        }
                        HasError = true;
                    }

                    double Rate = 0;
                    if (!HasError || ItemPartyDetailDTOs.Count > 0)
                    {

                        Rate = Convert.ToDouble(ItemPartyDetailDTOs[0].ItemPartyDetailRateTemp);
                    }
                    MMDetailDTO.MMDetailRateFC = Rate;
                    // MMDetailRateFC is the party-currency rate; MMDetailRate converts it with
                    // ExchangeRate, rounded to four places. Example: rate 12.5 and exchange 82
                    // give 1025. With quantity 4, the FC gross, net and basic values are 50 and
                    // the converted ones 4100.
                    MMDetailDTO.MMDetailRate = Math.Round((MMDetailDTO.MMDetailRateFC * ExchangeRate), 4);

                    
                    MMDetailDTO.MMDetailTransactionRate = Rate;
                    MMDetailDTO.MMDetailTransactionCurrencyConversion = ExchangeRate;
                    MMDetailDTO.MMDetailRateConversion = 1;

                    MMDetailDTO.MMDetailRemarks = "";
                    // Set only while no error has been seen; otherwise the detail keeps whatever
                    // charge id it already had when it goes to AssignDetailCharges.
                    if (!HasError)
                    {
                        MMDetailDTO.MMDetailDetailChargesId = BIZTransactionTypeDTOs[0].AdditionalChargeId;
                    }

                    // Gross, net and basic values and net cost all equal rate times quantity. The
                    // charges attached below carry zero amounts and are not added here.
                    MMDetailDTO.MMDetailItemGrossValue = Math.Round(MMDetailDTO.MMDetailRate * MMDetailDTO.MMDetailGoodQuantity, 4);
                    MMDetailDTO.MMDetailItemGrossValueFC = Math.Round(Rate * MMDetailDTO.MMDetailGoodQuantity, 4);

                    MMDetailDTO.MMDetailItemNetValue = Math.Round(MMDetailDTO.MMDetailRate * MMDetailDTO.MMDetailGoodQuantity, 4);
                    MMDetailDTO.MMDetailItemNetValueFC = Math.Round(Rate * MMDetailDTO.MMDetailGoodQuantity, 4);

                    MMDetailDTO.MMDetailItemBasicValue = Math.Round(MMDetailDTO.MMDetailRate * MMDetailDTO.MMDetailGoodQuantity, 4);
                    MMDetailDTO.MMDetailItemBasicValueFC = Math.Round(Rate * MMDetailDTO.MMDetailGoodQuantity, 4);

                    MMDetailDTO.MMDetailItemNetCost = Math.Round(MMDetailDTO.MMDetailRate * MMDetailDTO.MMDetailGoodQuantity, 4);


                    MMDetailDTO.TransactionCurrencyId = MMHeadDTO.CurrencyId;

                    string DelDateFormat = MMHeadXML.PurchaseOrderRequest.PurchaseOrder.Item[j].ScheduleLine.DeliveryPeriod.StartDateTime.Replace("T12:00:00", "");
                    MMDetailDTO.MMDetailRequiredDeliveryDate = Convert.ToDateTime(DelDateFormat);

                    


                    MMScheduleDTO ScheduleDTO = new MMScheduleDTO();
                    List<MMScheduleDTO> ScheduleDTOs = new List<MMScheduleDTO>();
                    ScheduleDTO.MMScheduleSlNo = Convert.ToInt16(1);
                    ScheduleDTO.PartyId = MMHeadDTO.PartyId;
                    ScheduleDTO.PartyBranchId = MMHeadDTO.PartyBranchId;
                    ScheduleDTO.MMScheduleScheduleDate = MMDetailDTO.MMDetailRequiredDeliveryDate;
                    // A delivery date before today is moved up to today, so the single schedule
                    // line never precedes the document date.
                    if (ScheduleDTO.MMScheduleScheduleDate < MMHeadDTO.MMHeadDate)
                    {
                        ScheduleDTO.MMScheduleScheduleDate = MMHeadDTO.MMHeadDate;
                    }
                    ScheduleDTO.MMScheduleScheduleQuantity = MMDetailDTO.MMDetailGoodQuantity;
                    ScheduleDTO.MMScheduleGoodQuantity = MMDetailDTO.MMDetailGoodQuantity;
                    ScheduleDTO.MMScheduleRejectedQuantity = MMDetailDTO.MMDetailRejectedQuantity;
                    ScheduleDTO.MMScheduleReworkQuantity = MMDetailDTO.MMDetailReworkQuantity;
                    ScheduleDTO.MMScheduleOtherQuantity = MMDetailDTO.MMDetailOtherQuantity;
                    ScheduleDTO.MMScheduleRemarks = "NONE";

                    ScheduleDTOs.Add(ScheduleDTO);
                    MMDetailDTO.MMScheduleArray = ScheduleDTOs;




                    /**************************Assign Header level  document charges*******************/
                    MMHeadDTO = AssignHeaderCharges(MMHeadDTO.MMHeadDocumentChargesId, MMHeadDTO, OuCurrencyId, PartyBranchCurrencyId, ExchangeDTOs, ChargeDTOs, GenericDal, LoginDTO);
                    /**************************Assign detail level charges*******************/
                    MMDetailDTO = AssignDetailCharges(MMDetailDTO.MMDetailDetailChargesId, MMHeadDTO, OuCurrencyId, PartyBranchCurrencyId, MMDetailDTO, ExchangeDTOs, ChargeDTOs, GenericDal, LoginDTO);
                    // AssignHeaderCharges runs on every item pass with the same charge id, and
                    // each call replaces MMChargesArray, so the header ends with a single set. The
                    // detail charges come from this line's MMDetailDetailChargesId.
                    MMDetailDTOs.Add(MMDetailDTO);
                }
                MMHeadDTO.MMDetailArray = MMDetailDTOs;

                
                MMHeadDTOs.Add(MMHeadDTO);
                // The lookup session ends here whether or not validation passed.
                GenericDal.Commit();
                
                // Any validation text blocks saving. The caller gets the PO number line, a blank
                // line and the collected messages, and AppId flags the failure.
                if (ValidationMSG != "")
                {
                    LoginDTO.AppId = -2100000000;
                    return SendMailBody + Environment.NewLine + Environment.NewLine + ValidationMSG;
                }

                // MMHeadDTOs holds just the one header built above. Its totals are sums of the
                // detail values, accumulated in decimal and stored back as double. Example: basic
                // values 4100 and 1025.5 give MMHeadTotalItemBasicValue 5125.5.
                for (int i = 0; i < MMHeadDTOs.Count; i++)
                {
                    decimal TotalQty = 0;
                    decimal TotalBasicValue = 0;
                    decimal TotalBasicValueFC = 0;
                    decimal CostValue = 0;
                    decimal GrossValue = 0;
                    decimal GrossValueFC = 0;
                    decimal NetValue = 0;
                    decimal NetValueFC = 0;

                    for (int j = 0; j < MMHeadDTOs[i].MMDetailArray.Count; j++)
                    {
                        TotalQty = TotalQty + Convert.ToDecimal(MMHeadDTOs[i].MMDetailArray[j].MMDetailActualQuantity);

                        TotalBasicValue = TotalBasicValue + Convert.ToDecimal(MMHeadDTOs[i].MMDetailArray[j].MMDetailItemBasicValue);
                        TotalBasicValueFC = TotalBasicValueFC + Convert.ToDecimal(MMHeadDTOs[i].MMDetailArray[j].MMDetailItemBasicValueFC);
                        CostValue = CostValue + Convert.ToDecimal(MMHeadDTOs[i].MMDetailArray[j].MMDetailItemNetCost);
                        
                        GrossValue = GrossValue + Convert.ToDecimal(MMHeadDTOs[i].MMDetailArray[j].MMDetailItemGrossValue);
                        GrossValueFC = GrossValueFC + Convert.ToDecimal(MMHeadDTOs[i].MMDetailArray[j].MMDetailItemGrossValueFC);
                        NetValue = NetValue + Convert.ToDecimal(MMHeadDTOs[i].MMDetailArray[j].MMDetailItemNetValue);
                        NetValueFC = NetValueFC + Convert.ToDecimal(MMHeadDTOs[i].MMDetailArray[j].MMDetailItemNetValueFC);
                    }
                    
                    MMHeadDTOs[i].MMHeadTotalQuantity = Convert.ToDouble(TotalQty);
                    MMHeadDTOs[i].MMHeadTotalItemBasicValue = Convert.ToDouble(TotalBasicValue);
                    MMHeadDTOs[i].MMHeadTotalItemBasicValueFC = Convert.ToDouble(TotalBasicValueFC);
                    MMHeadDTOs[i].MMHeadCostValue = Convert.ToDouble(CostValue);
                    
                    MMHeadDTOs[i].MMHeadTotalItemGrossValue = Convert.ToDouble(GrossValue);
                    MMHeadDTOs[i].MMHeadTotalItemGrossValueFC = Convert.ToDouble(GrossValueFC);
                    MMHeadDTOs[i].MMHeadTotalNetValue = Convert.ToDouble(NetValue);
                    MMHeadDTOs[i].MMHeadTotalNetValueFC = Convert.ToDouble(NetValueFC);
                    // Status 0 is raised to 1 before saving; any other status is kept.
                    if (MMHeadDTOs[i].MMHeadStatus == 0)
                    {
                        MMHeadDTOs[i].MMHeadStatus = 1;
                    }


                }


                // A separate session reads the highest employee id other than -1. That id becomes
                // the incharge when the header's InchargeId is -1.
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                IList EmpDTOs = GenericDal.ExceuteSelectQuery("select MAX(Employeeid) as Employeeid from MEMPLOYEE where EMPLOYEEID<>-1", LoginDTO, -1, -1, null);

                int EmployeeId = -1;
                if (EmpDTOs.Count == 0)
                {
                }
                else
                {
                    EmployeeId =Convert.ToInt32(EmpDTOs[0]);
                }
                GenericDal.Commit();

                
                for (int i = 0; i < MMHeadDTOs.Count; i++)
                {
                    // Overwrites the caller's LoginDTO work OU and period with the document's
                    // values before Save; these changes persist after return.
                    LoginDTO.WorkOUId = -1499999992;
                    LoginDTO.WorkPeriodId = MMHeadDTOs[i].MMHeadPeriodId;
                    if (MMHeadDTOs[i].InchargeId == -1)
                    {
                        MMHeadDTOs[i].InchargeId = EmployeeId;
                    }
                    // The result of Save is used as the document number in the lookup below and is
                    // appended to the returned string.
                    string VTempresult = MMHeadBLLObj.Save(MMHeadDTOs[i], LoginDTO, null, false, -1, 0);
                    strResultmsg = strResultmsg + VTempresult;

                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    // Save returns only a number, so the document id is found again by openname
                    // and document number before reserving stock.
                    string Qry = "SELECT a.documentid" +
                " FROM   TMMHead a," +
                        "        MbiztransactionType b" +
                        "        WHERE  1 = 1" +
                        "        AND a.BiztransactionTypeid = b.BiztransactionTypeid" +
                        "        AND a.OUId = -1499999992" +
                        "        AND b.BIZTRANSACTIONCLASSID = -1799999905" +
                        "        AND b. Biztransactionid = -1499999875" +
                        "        AND A.openname = ':filename' " +
                        "        AND A.DOCUMENTNUMBER = ':documentnumber' ";


                    Qry = Qry.Replace(":filename", EscapeSqlLiteral(Xmlfilename));
                    Qry = Qry.Replace(":documentnumber", EscapeSqlLiteral(VTempresult));

                    IList IDs = GenericDal.ExceuteSelectQuery(Qry, LoginDTO, -1, -1, null);

                    // Stock is reserved only when that lookup finds the document; otherwise the
                    // save result is returned without a reservation.
                    if (IDs.Count > 0)
                    {
                        stockReservationBll.StockToReservation(EntityConstant.ObjectMMHead, Convert.ToInt32(IDs[0]), -1, -1, MMHeadDTOs[i].StoreId, MMHeadDTOs[i].OUId, LoginDTO);
                    }

                    GenericDal.Commit();
                }
                return strResultmsg;
            }
            catch (System.Exception ex)
            {
                // GenericDal is whichever session was created last; sessions committed before it
                // are not undone here.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;

            }
            finally
            {
                MMHeadXML = null;
                Json = "";
                CommonFunctionDalObj = null;
                GenericDal = null;
                MMHeadDTO = null;
                MMHeadDTOs = null;
                SqlQry = "";
                ChargeDTOs = null;
                ExchangeDTOs = null;
                BIZTransactionTypeDTOs = null;
                ChargePOCOs = null;
                ItemDTOs = null;
                ItemPartyDetailDTOs = null;

                MMHeadBLLObj = null;
        }            

        }
        #endregion

        #region EscapeSqlLiteral
        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal built by string
        /// replacement; for example it's becomes it''s. Null comes back as null. Values placed
        /// outside quotes, such as numeric ids, get no protection from it.
        /// </summary>
        string EscapeSqlLiteral(string Value)
        {
            if (Value == null)
            {
                return null;
            }
            return Value.Replace("'", "''");
        }
        #endregion

        #region AssignHeaderCharges
        /// <summary>
        /// Builds the header charge list from the charge with id HeaderChargeId: one MMChargesDTO
        /// per charge detail, in serial-number order, with zero computed amounts. Returns the same
        /// MMHeadDTO, changed in place. Id -1 leaves the header's charges untouched; an id absent
        /// from ChargeDTOs throws MethodNotAllowedException. GenericDal and LoginDTO are not used
        /// in the body.
        /// </summary>
        MMHeadDTO AssignHeaderCharges(int HeaderChargeId, TalraVia.DTO.MMHead.MMHeadDTO MMHeadDTO, int OuCurrencyId, int PartyBranchCurrencyId, List<Evrenia.AdminDAL.DTO.Currency.ExchangeDTO> ExchangeDTOs, List<ChargeDTO> ChargeDTOs, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal,Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)

        {
            try
            {
                int CurrencyId = -1;
                double CurrencyConversion = 1;
                int BaseCurrencyId = -1;
                BaseCurrencyId = OuCurrencyId;
                // Without a branch (-1) the charges keep currency -1 and conversion 1. Otherwise
                // the conversion is the newest rate on or before the document date, picked the
                // same way as in PostXMLToSaleOrder.
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId = PartyBranchCurrencyId;

                    List<Evrenia.AdminDAL.DTO.Currency.ExchangeDTO> ExchangeDTO = ExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == BaseCurrencyId && DTO11.CurrencyId == CurrencyId && DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate);
                    if (ExchangeDTO.Count > 0)
                    {
                        CurrencyConversion = Convert.ToDouble(ExchangeDTO[0].TempExchangeConversionRate);
                    }
                }

                if (HeaderChargeId != -1)
                {
                    List<TalraVia.DTO.MMHead.MMChargesDTO> MMChargesDTOs = new List<TalraVia.DTO.MMHead.MMChargesDTO>();
                    List<ChargeDTO> ChargeDTO = ChargeDTOs.FindAll(DTO10 => DTO10.ChargeId == HeaderChargeId);

                    if (ChargeDTO.Count == 0)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Charge is not present for given charge id " + HeaderChargeId.ToString());
                    }

                    TalraVia.DTO.Charge.ChargeDTO CDTO = ChargeDTO[0];
                    // Sorting reassigns the shared ChargeDTO's own ChargeDetailArray, so that
                    // entry in ChargeDTOs stays sorted for later calls, and the copied serial
                    // numbers come out ascending.
                    CDTO.ChargeDetailArray = CDTO.ChargeDetailArray.OrderBy(d => d.ChargeDetailSlNo).ToList();
                    

                    for (int j = 0; j < CDTO.ChargeDetailArray.Count; j++)
                    {
                        TalraVia.DTO.MMHead.MMChargesDTO MMChargesDTO = new TalraVia.DTO.MMHead.MMChargesDTO();
                        MMChargesDTO.MMChargesId = 0;
                        MMChargesDTO.DocumentId = 0;
                        MMChargesDTO.DocumentDetailId = -1;
                        MMChargesDTO.MMChargesSlNo = (short)CDTO.ChargeDetailArray[j].ChargeDetailSlNo;
                        MMChargesDTO.FormulaId = CDTO.ChargeDetailArray[j].FormulaId;
                        MMChargesDTO.MMChargesInputValue = CDTO.ChargeDetailArray[j].ChargeDetailDefaultInputValue;
                        MMChargesDTO.MMChargesInputType = CDTO.ChargeDetailArray[j].ChargeDetailInputValueType;
                        MMChargesDTO.MMChargesCalculatedOn = 0;
                        MMChargesDTO.MMChargesCalculatedValue = 0;
                        MMChargesDTO.MMChargesAmountPlus = 0;
                        MMChargesDTO.MMChargesAmountMinus = 0;
                        MMChargesDTO.ChargeDetailId = CDTO.ChargeDetailArray[j].ChargeDetailId;
                        MMChargesDTO.ChargeDetailOperationType = CDTO.ChargeDetailArray[j].ChargeDetailOperationType;
                        MMChargesDTO.ChargeDetailFormulaId = CDTO.ChargeDetailArray[j].FormulaId;
                        MMChargesDTO.FormulaName = CDTO.ChargeDetailArray[j].FormulaName;
                        MMChargesDTO.FormulaExpression = CDTO.ChargeDetailArray[j].FormulaExpression;
                        MMChargesDTO.MMChargesFCCalculatedValue = 0;
                        MMChargesDTO.CurrencyId = CurrencyId;
                        MMChargesDTO.MMChargesCurrencyConversion = CurrencyConversion;
                        MMChargesDTO.PartyAccountId = CDTO.ChargeDetailArray[j].PartyAccountId;
                        MMChargesDTO.ContraAccountId = CDTO.ChargeDetailArray[j].ContraAccountId;
                        MMChargesDTO.MMChargesReason = "";
                        // Each generated row gets the literal remark "1" and PersonId -1. Document
                        // ids are 0 and -1 because no document exists yet at this point.
                        MMChargesDTO.MMChargesRemarks = "1";
                        MMChargesDTO.PersonId = -1;

                        MMChargesDTO.ChargeDetailIncludeInRealisation = CDTO.ChargeDetailArray[j].ChargeDetailIncludeInRealisation;
                        MMChargesDTO.ChargeDetailIncludeInCost = CDTO.ChargeDetailArray[j].ChargeDetailIncludeInCost;
                        MMChargesDTO.ChargeDetailPartyAccountType = CDTO.ChargeDetailArray[j].ChargeDetailPartyAccountType;
                        MMChargesDTO.ChargeDetailContraAccountType = CDTO.ChargeDetailArray[j].ChargeDetailContraAccountType;

                        MMChargesDTOs.Add(MMChargesDTO);
                    }

                    MMHeadDTO.MMChargesArray = MMChargesDTOs;
                }

                


                return MMHeadDTO;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region AssignDetailCharges
        /// <summary>
        /// Builds detail charges the same way AssignHeaderCharges builds header charges, and also
        /// copies the input data field type and id. It sorts the generated rows rather than the
        /// shared source charge. Returns the given MMDetailDTO, changed in place. Id -1 leaves its
        /// charges unchanged; an unknown id throws MethodNotAllowedException.
        /// </summary>
        TalraVia.DTO.MMHead.MMDetailDTO AssignDetailCharges(int DetailChargeId, TalraVia.DTO.MMHead.MMHeadDTO MMHeadDTO, int OuCurrencyId, int PartyBranchCurrencyId, TalraVia.DTO.MMHead.MMDetailDTO MMDetailDTO, List<Evrenia.AdminDAL.DTO.Currency.ExchangeDTO> ExchangeDTOs, List<ChargeDTO> ChargeDTOs, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            try
            {
                int CurrencyId = -1;
                double CurrencyConversion = 1;
                int BaseCurrencyId = -1;
                BaseCurrencyId = OuCurrencyId;
                if (MMHeadDTO.PartyBranchId != -1)
                {
                    CurrencyId = PartyBranchCurrencyId;

                    List<Evrenia.AdminDAL.DTO.Currency.ExchangeDTO> ExchangeDTO = ExchangeDTOs.FindAll(DTO11 => DTO11.BaseCurrencyId == BaseCurrencyId && DTO11.CurrencyId == CurrencyId && DTO11.ExchangeExchangeDate <= MMHeadDTO.MMHeadDate);
                    if (ExchangeDTO.Count > 0)
                    {
                        CurrencyConversion = Convert.ToDouble(ExchangeDTO[0].TempExchangeConversionRate);
                    }
                }

                if (DetailChargeId != -1)
                {
                    List<ChargeDTO> ChargeDTO = ChargeDTOs.FindAll(DTO10 => DTO10.ChargeId == DetailChargeId);

                    if (ChargeDTO.Count == 0)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("Charge is not present for given charge id " + DetailChargeId.ToString());
                    }

                    TalraVia.DTO.Charge.ChargeDTO CDTO = ChargeDTO[0];

                    List<TalraVia.DTO.MMHead.MMChargesDTO> MMChargesDTOs = new List<TalraVia.DTO.MMHead.MMChargesDTO>();
                    for (int j = 0; j < CDTO.ChargeDetailArray.Count; j++)
                    {
                        TalraVia.DTO.MMHead.MMChargesDTO MMChargesDTO = new TalraVia.DTO.MMHead.MMChargesDTO();
                        MMChargesDTO.MMChargesId = 0;
                        MMChargesDTO.DocumentId = 0;
                        MMChargesDTO.DocumentDetailId = -1;
                        MMChargesDTO.MMChargesSlNo = (short)CDTO.ChargeDetailArray[j].ChargeDetailSlNo;
                        MMChargesDTO.FormulaId = CDTO.ChargeDetailArray[j].FormulaId;
                        MMChargesDTO.MMChargesInputValue = CDTO.ChargeDetailArray[j].ChargeDetailDefaultInputValue;
                        MMChargesDTO.MMChargesInputType = CDTO.ChargeDetailArray[j].ChargeDetailInputValueType;
                        MMChargesDTO.MMChargesCalculatedOn = 0;
                        MMChargesDTO.MMChargesCalculatedValue = 0;
                        MMChargesDTO.MMChargesAmountPlus = 0;
                        MMChargesDTO.MMChargesAmountMinus = 0;
                        MMChargesDTO.ChargeDetailId = CDTO.ChargeDetailArray[j].ChargeDetailId;
                        MMChargesDTO.ChargeDetailOperationType = CDTO.ChargeDetailArray[j].ChargeDetailOperationType;
                        MMChargesDTO.ChargeDetailFormulaId = CDTO.ChargeDetailArray[j].FormulaId;
                        MMChargesDTO.FormulaName = CDTO.ChargeDetailArray[j].FormulaName;
                        MMChargesDTO.FormulaExpression = CDTO.ChargeDetailArray[j].FormulaExpression;
                        MMChargesDTO.MMChargesFCCalculatedValue = 0;
                        MMChargesDTO.CurrencyId = CurrencyId;
                        MMChargesDTO.MMChargesCurrencyConversion = CurrencyConversion;
                        MMChargesDTO.PartyAccountId = CDTO.ChargeDetailArray[j].PartyAccountId;
                        MMChargesDTO.ContraAccountId = CDTO.ChargeDetailArray[j].ContraAccountId;
                        MMChargesDTO.MMChargesReason = "";
                        MMChargesDTO.MMChargesRemarks = "1";
                        MMChargesDTO.PersonId = -1;

                        MMChargesDTO.ChargeDetailIncludeInRealisation = CDTO.ChargeDetailArray[j].ChargeDetailIncludeInRealisation;
                        MMChargesDTO.ChargeDetailIncludeInCost = CDTO.ChargeDetailArray[j].ChargeDetailIncludeInCost;
                        MMChargesDTO.ChargeDetailPartyAccountType = CDTO.ChargeDetailArray[j].ChargeDetailPartyAccountType;
                        MMChargesDTO.ChargeDetailContraAccountType = CDTO.ChargeDetailArray[j].ChargeDetailContraAccountType;
                        MMChargesDTO.InputDataFieldType = CDTO.ChargeDetailArray[j].ChargeDetailInputDataFieldType;
                        MMChargesDTO.FormualBasedFormulaId = CDTO.ChargeDetailArray[j].InputDataFieldId;
                        MMChargesDTOs.Add(MMChargesDTO);
                    }


                    MMDetailDTO.MMChargesArray = MMChargesDTOs;
                    // Sorting the output by serial number gives the same order the header version
                    // produces, without changing the ChargeDTO held in ChargeDTOs.
                    MMDetailDTO.MMChargesArray = MMDetailDTO.MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();

                }
                return MMDetailDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion


        #region GenerateMailError
        /// <summary>
        /// Builds an error mail body and sends it through GenerateMail. The body holds a "Posted
        /// Json" block when Json is non-empty, then the subject, the exception message and any
        /// inner exception. Path and FileName name an attachment; callers here pass empty strings
        /// unless the validation log should go along. A failure while mailing is rethrown and
        /// replaces the exception the caller was handling.
        /// </summary>
        void GenerateMailError(Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error, string Json,string Path,string FileName)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionDalObj = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                string MailBody = "";
                // Callers in this class pass an empty Json, so this block is skipped for them.
                if (Json != "")
                {
                    MailBody = "Posted Json>>" + Json + "" + Environment.NewLine;
                    MailBody = MailBody + Environment.NewLine + Environment.NewLine;
                }

                if (Error != null)
                {
                    MailBody = MailBody + "Hi" + "\r\n" + Subject + " error occured\r\n";
                    MailBody = MailBody + "Error Message: " + Error.Message + "\r\n";
                    MailBody = MailBody + Environment.NewLine + Environment.NewLine;
                    if (Error.InnerException != null)
                    {
                        // Concatenating the exception calls its ToString, so the inner exception's
                        // type, message and stack trace all go into the mail, while only Message
                        // is used for the outer one.
                        MailBody = MailBody + "Inner Exception: " + Error.InnerException + "\r\n";
                        MailBody = MailBody + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                    }
                }


                CommonFunctionDalObj.GenerateMail(LoginDTO, Subject, EventTypeId, null, MailBody, Path, FileName);



            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #endregion
    }
}
