/*
 * Fetches delivery-order (DO) and deal finance records from an external finance service over HTTP,
 * caches them in the THPFINANCE table, and reshapes them into a grid structure of field
 * descriptions plus row text. The DO path posts an encrypted request, decrypts the reply and
 * inserts one HPFinance entity per record on the first lookup, then answers later lookups from the
 * table. The deal path always calls the remote API and inserts a row through raw SQL only when
 * none exists yet. Later steps read and update the same rows: UpdateHigherFinace stamps invoice,
 * payment and OURSTATUS values, the Return methods report the stamped invoice, and
 * PostDocumentToBajaj uploads invoice PDFs for rows at OURSTATUS 1 and moves them to 2. The
 * remaining methods call marketplace endpoints for dealers, SKUs and inventory with fixed
 * credential headers. Each method opens its own DAL objects and commits or rolls back on its own,
 * so the table is the only state the methods share.
 */
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Bajaj;
using TalraVia.Poco;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.HigherFinance
{
    /// <summary>
    /// Holds no fields. Each method creates its own CommonFunctionFrameDAL and, where it touches
    /// the database, its own GenericNhibernateLazyLoadingFrameDAL session, so calls can run
    /// independently and share data only through THPFINANCE rows.
    /// </summary>
    public class HigherFinanceBLL : IHigherFinanceBLL
    {
        /// <summary>
        /// Gets the DO records as JSON from GetBajajFinanceBasedonDO, deserializes them into
        /// Dynamicwebservicecall objects and uses reflection to turn them into a grid. It builds
        /// one Gb3FieldsDTO per property, taken from the first record only, and one bracketed row
        /// per record, then joins the rows with ",\r\n" into a single OutPut string. For example,
        /// two records with properties A (string "x", then "y") and B (int 5, then 7) give Fields
        /// [A TEXT, B INTEGER] and the OutPut text ["x",5],\r\n["y",7].
        /// </summary>
        public BajajGB3StructuredDTO GetBajajFinanceBasedonDOFromGb3Call(int DoId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            string json = "";
            BajajGB3StructuredDTO GB3DTO = new BajajGB3StructuredDTO();
            List<Gb3FieldsDTO> Gb3FieldsDTOList = new List<Gb3FieldsDTO>();
            List<Gb3RowColsDTO> Gb3RowColsDTOList = new List<Gb3RowColsDTO>();
            // Holds the cell values of the record being processed and is cleared before each
            // record, so each bracketed row contains only that record's values.
            ArrayList checkRowCol = new ArrayList();
            // Accumulates the text of every row in record order. It stays "" when the service
            // returns no records.
            string AllRowCol = "";
            try
            {
                // The call may contact the remote service and insert THPFINANCE rows the first
                // time this DO is seen, so building the grid can write to the database.
                json = GetBajajFinanceBasedonDO(DoId, LoginDTO);
                List<Dynamicwebservicecall> Dynamicwebservicecalllist = commonFunction.JsonDeserializerString<List<Dynamicwebservicecall>>(json);
                // RecordCount is the number of deserialized records. With an empty list the loop
                // never runs, so Fields ends up empty and OutPut is "".
                GB3DTO.RecordCount = Dynamicwebservicecalllist.Count;
                // The same property array drives both the field list and every row, so column i in
                // Fields always describes value i in each bracketed row.
                var props = (typeof(Dynamicwebservicecall)).GetProperties();
                for (int i = 0; i < Dynamicwebservicecalllist.Count; i++)
                {
                    // Without this Clear the values of earlier records would carry over into every
                    // later row.
                    checkRowCol.Clear();
                    foreach (var prop in props)
                    {
                        Gb3FieldsDTO gb3FieldsDTO = new Gb3FieldsDTO();
                        gb3FieldsDTO.Name = prop.Name;
                        var currentvalue = prop.GetValue(Dynamicwebservicecalllist[i], null);

                        // The grid type is chosen from the CLR type's short Name. A nullable
                        // property such as int? has the Name "Nullable`1", matches none of the
                        // named branches and falls to the final else, where it is typed TEXT and
                        // quoted.
                        if (prop.PropertyType.Name == "String")
                        {
                            gb3FieldsDTO.Type = "TEXT";
                            if (currentvalue == null)
                            {
                                // A null string is shown as the literal text Empty rather than as
                                // an empty cell.
                                currentvalue = "Empty";
                            }
                            // The value is wrapped in single quotes and then every single quote in
                            // the string becomes a double quote, so the cell ends up
                            // double-quoted, as in "abc". Any single quotes inside the value are
                            // converted as well.
                            string FinalValue = "'" + currentvalue + "'";
                            FinalValue = FinalValue.Replace("'", "\"");
                            checkRowCol.Add(FinalValue);
                        }
                        else if (prop.PropertyType.Name == "Decimal")
                        {
                            gb3FieldsDTO.Type = "REAL";
                            // Numeric values go into the list unquoted. string.Join later formats
                            // them with ToString in the current culture, so the decimal separator
                            // follows the thread culture.
                            checkRowCol.Add(currentvalue);
                        }
                        else if (prop.PropertyType.Name.ToLower() == "int16")
                        {
                            gb3FieldsDTO.Type = "INTEGER";
                            checkRowCol.Add(currentvalue);
                        }
                        else if (prop.PropertyType.Name == "Double")
                        {
                            gb3FieldsDTO.Type = "REAL";
                            checkRowCol.Add(currentvalue);
                        }
                        else if (prop.PropertyType.Name == "byte")
                        {
                            gb3FieldsDTO.Type = "INTEGER";
                            checkRowCol.Add(currentvalue);
                        }
                        else if (prop.PropertyType.Name == "Byte")
                        {
                            gb3FieldsDTO.Type = "INTEGER";
                            checkRowCol.Add(currentvalue);
                        }
                        else if (prop.PropertyType.Name == "Int32")
                        {
                            gb3FieldsDTO.Type = "INTEGER";
                            checkRowCol.Add(currentvalue);
                        }
                        else if (prop.PropertyType.Name == "Int64")
                        {
                            gb3FieldsDTO.Type = "INTEGER";
                            checkRowCol.Add(currentvalue);
                        }
                        else if (prop.PropertyType.Name == "DateTime")
                        {
                            gb3FieldsDTO.Type = "DATETIME";
                            // Shifts the timestamp by LoginDTO.DatabaseOffset minutes before
                            // printing it as dd-MMM-yyyy. Only the date is printed, so the shift
                            // shows only when it crosses midnight: a value at 20:00 with an offset
                            // of 330 minutes moves to 01:30 and is printed as the next day.
                            DateTime dt = Convert.ToDateTime(currentvalue);
                            // The TimeSpan constructor takes hours, minutes and seconds, so
                            // DatabaseOffset is read as minutes. A negative offset moves the value
                            // back.
                            TimeSpan ts = new TimeSpan(0, LoginDTO.DatabaseOffset, 0);
                            dt = dt.Add(ts);
                            var formattedDate = dt.ToString("dd-MMM-yyyy");
                            string FinalValue = "'" + formattedDate + "'";
                            FinalValue = FinalValue.Replace("'", "\"");
                            checkRowCol.Add(FinalValue);
                        }
                        else
                        {
                            // Catches every type not named above, for example Boolean or nullable
                            // types. A null value here becomes "" between double quotes, not the
                            // word Empty.
                            gb3FieldsDTO.Type = "TEXT";
                            string FinalValue = "'" + currentvalue + "'";
                            FinalValue = FinalValue.Replace("'", "\"");
                            checkRowCol.Add(FinalValue);
                        }
                        // Every field is described the same way: not a key, nullable and with no
                        // default. Only Name and Type differ between fields.
                        gb3FieldsDTO.PrimaryKey = false;
                        gb3FieldsDTO.Nullable = true;
                        gb3FieldsDTO.DefaultValue = null;
                        // Field metadata is collected only during the first record. All records
                        // share one CLR type, so the later records would repeat the same list.
                        if (i == 0)
                        {
                            Gb3FieldsDTOList.Add(gb3FieldsDTO);
                        }
                    }
                    // The last row gets no trailing separator, so the OutPut text ends in "]"
                    // rather than in ",\r\n".
                    if (Dynamicwebservicecalllist.Count - 1 == i)
                    {
                        string stfinalstring = "[" + string.Join(",", checkRowCol.ToArray()) + "]";
                        AllRowCol = AllRowCol + stfinalstring;
                    }
                    else
                    {
                        string stfinalstring = "[" + string.Join(",", checkRowCol.ToArray()) + "],\r\n";
                        AllRowCol = AllRowCol + stfinalstring;
                    }
                }
                GB3DTO.Fields = Gb3FieldsDTOList;
                // All rows travel in one Gb3RowColsDTO whose OutPut holds the whole multi-line
                // text; the list never has more than this one entry.
                var QRODTO = new Gb3RowColsDTO();
                QRODTO.OutPut = AllRowCol;
                Gb3RowColsDTOList.Add(QRODTO);
                GB3DTO.RowsCols = Gb3RowColsDTOList;
                return GB3DTO;
            }
            catch (Exception ex)
            {
                // Any failure, whether from the remote fetch, JSON parsing or reflection, goes to
                // the caller. This method has no transaction of its own to undo.
                throw ex;
            }
            finally
            {
                // The return value was already evaluated before this block runs, so setting GB3DTO
                // to null here does not change what the caller receives.
                commonFunction = null;
                json = "";
                GB3DTO = null;
                Gb3FieldsDTOList = null;
                Gb3RowColsDTOList = null;
                checkRowCol = null;
                AllRowCol = null;
            }
        }

        /// <summary>
        /// Builds the same grid shape as the DO variant, but from a single DoDetails object
        /// returned by GetBajajFinanceBasedonDeal, so the result always has exactly one row.
        /// RecordCount is never set here and keeps whatever default BajajGB3StructuredDTO gives it.
        /// The row text is rebuilt after every property, so it is complete once the last property
        /// has been handled.
        /// </summary>
        public BajajGB3StructuredDTO GetBajajFinanceBasedonDealFromGb3Call(string DealId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            string json = "";
            BajajGB3StructuredDTO GB3DTO = new BajajGB3StructuredDTO();
            List<Gb3FieldsDTO> Gb3FieldsDTOList = new List<Gb3FieldsDTO>();
            List<Gb3RowColsDTO> Gb3RowColsDTOList = new List<Gb3RowColsDTO>();
            ArrayList checkRowCol = new ArrayList();
            string AllRowCol = "";
            try
            {
                json = GetBajajFinanceBasedonDeal(DealId, LoginDTO);
                // The deal service returns one object rather than a list, so the result is
                // deserialized straight into DoDetails.
                DoDetails Dynamicwebservicecalllist = commonFunction.JsonDeserializerString<DoDetails>(json);
                var props = (typeof(DoDetails)).GetProperties();
                foreach (var prop in props)
                {
                    Gb3FieldsDTO gb3FieldsDTO = new Gb3FieldsDTO();
                    gb3FieldsDTO.Name = prop.Name;
                    var currentvalue = prop.GetValue(Dynamicwebservicecalllist, null);

                    // Uses the same type-to-grid rules as the DO variant: strings and unknown
                    // types are quoted text, numbers stay unquoted, and DateTime values are
                    // shifted by the login's database offset in minutes before being formatted.
                    if (prop.PropertyType.Name == "String")
                    {
                        gb3FieldsDTO.Type = "TEXT";
                        if (currentvalue == null)
                        {
                            currentvalue = "Empty";
                        }
                        string FinalValue = "'" + currentvalue + "'";
                        FinalValue = FinalValue.Replace("'", "\"");
                        checkRowCol.Add(FinalValue);
                    }
                    else if (prop.PropertyType.Name == "Decimal")
                    {
                        gb3FieldsDTO.Type = "REAL";
                        checkRowCol.Add(currentvalue);
                    }
                    else if (prop.PropertyType.Name.ToLower() == "int16")
                    {
                        gb3FieldsDTO.Type = "INTEGER";
                        checkRowCol.Add(currentvalue);
                    }
                    else if (prop.PropertyType.Name == "Double")
                    {
                        gb3FieldsDTO.Type = "REAL";
                        checkRowCol.Add(currentvalue);
                    }
                    else if (prop.PropertyType.Name == "byte")
                    {
                        gb3FieldsDTO.Type = "INTEGER";
                        checkRowCol.Add(currentvalue);
                    }
                    else if (prop.PropertyType.Name == "Byte")
                    {
                        gb3FieldsDTO.Type = "INTEGER";
                        checkRowCol.Add(currentvalue);
                    }
                    else if (prop.PropertyType.Name == "Int32")
                    {
                        gb3FieldsDTO.Type = "INTEGER";
                        checkRowCol.Add(currentvalue);
                    }
                    else if (prop.PropertyType.Name == "Int64")
                    {
                        gb3FieldsDTO.Type = "INTEGER";
                        checkRowCol.Add(currentvalue);
                    }
                    else if (prop.PropertyType.Name == "DateTime")
                    {
                        gb3FieldsDTO.Type = "DATETIME";
                        DateTime dt = Convert.ToDateTime(currentvalue);
                        TimeSpan ts = new TimeSpan(0, LoginDTO.DatabaseOffset, 0);
                        dt = dt.Add(ts);
                        var formattedDate = dt.ToString("dd-MMM-yyyy");
                        string FinalValue = "'" + formattedDate + "'";
                        FinalValue = FinalValue.Replace("'", "\"");
                        checkRowCol.Add(FinalValue);
                    }
                    else
                    {
                        gb3FieldsDTO.Type = "TEXT";
                        string FinalValue = "'" + currentvalue + "'";
                        FinalValue = FinalValue.Replace("'", "\"");
                        checkRowCol.Add(FinalValue);
                    }
                    gb3FieldsDTO.PrimaryKey = false;
                    gb3FieldsDTO.Nullable = true;
                    gb3FieldsDTO.DefaultValue = null;
                    // With a single object there is no first-record check, and each property adds
                    // its field description exactly once.
                    Gb3FieldsDTOList.Add(gb3FieldsDTO);
                    // Overwrites AllRowCol on every property with all values gathered so far. With
                    // properties A="x" and B=5, it holds ["x"] after A and ["x",5] after B, and
                    // only the last pass survives.
                    string stfinalstring = "[" + string.Join(",", checkRowCol.ToArray()) + "]";
                    AllRowCol = stfinalstring;
                }
                GB3DTO.Fields = Gb3FieldsDTOList;
                var QRODTO = new Gb3RowColsDTO();
                QRODTO.OutPut = AllRowCol;
                Gb3RowColsDTOList.Add(QRODTO);
                GB3DTO.RowsCols = Gb3RowColsDTOList;
                return GB3DTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunction = null;
                json = "";
                GB3DTO = null;
                Gb3FieldsDTOList = null;
                Gb3RowColsDTOList = null;
                checkRowCol = null;
                AllRowCol = null;
            }
        }
        /// <summary>
        /// Returns the DO's finance records as JSON, reading them from the remote service the first
        /// time and from THPFINANCE after that. On a first lookup it posts the DO id, decrypts the
        /// reply, checks the response code and content, inserts one HPFinance per record and
        /// commits. For a DO already stored it maps the saved entities back into
        /// Dynamicwebservicecall objects. Both branches serialize a list of Dynamicwebservicecall,
        /// so GetBajajFinanceBasedonDOFromGb3Call can deserialize either result the same way. Any
        /// failure rolls back the session and rethrows.
        /// </summary>
        public string GetBajajFinanceBasedonDO(int DoId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL Generic = null;
            string returnvalue = "";
            try
            {
                // Opens the session used for the existence check, the inserts and the final
                // commit. Creating it inside the try lets the catch block tell whether a session
                // exists before it rolls back.
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Only the count of the result is used. Zero means the DO has never been stored
                // and triggers the remote call; any row means the stored records are returned
                // instead.
                var existingFinance = Generic.ExceuteSelectQuery<HPFinance>
                     ("Select HPFINANCEID as HPFinanceId from THPFINANCE " +
                    " where DONUMBER='" + DoId.ToString() + "'", LoginDTO, 1, 1, null);
                if (existingFinance.Count == 0)
                {
                    // The base address comes from the HigherFinanceDealerServiceUrl config value,
                    // with a fixed service path appended.
                    var httpWebRequestURL = commonFunction.ReadValueFromCommonConfig("HigherFinanceDealerServiceUrl") + "/Do_DetailsForDealers.svc/Get_DO_Details_For_Dealers";
                    // The body is written with single quotes for readability and then turned into
                    // JSON. :doid is replaced by the integer id, so DoId 4711 yields
                    // "HeaderId":"4711", sent as a JSON string.
                    string values = "{'HeaderId':':doid','SecureKey':'<secure-key>'}";
                    values = values.Replace(":doid", DoId.ToString());
                    values = values.Replace("'", "\"");
                    var httpRequest = (HttpWebRequest)WebRequest.Create(httpWebRequestURL);
                    httpRequest.Method = "POST";
                    httpRequest.Accept = "*/*";
                    httpRequest.ContentType = "application/json";
                    httpRequest.Headers.Add("Authorization", "<authorization-token>");
                    // ContentLength is computed from a second UTF-8 encoding of the same string,
                    // so it equals data.Length, which is the number of bytes actually written to
                    // the request stream.
                    var data = Encoding.UTF8.GetBytes(values);
                    var dataBytes = UTF8Encoding.UTF8.GetBytes(values);
                    httpRequest.ContentLength = dataBytes.Length;

                    var requestStream = httpRequest.GetRequestStream();
                    requestStream.Write(data, 0, data.Length);
                    requestStream.Close();
                    // HttpWebRequest.Timeout is in milliseconds, so 600000 allows ten minutes.
                    httpRequest.Timeout = 600000;

                    HttpWebResponse response = (HttpWebResponse)httpRequest.GetResponse();
                    var statusCode = response.StatusDescription;
                    Stream stream = response.GetResponseStream();
                    // The reply is decoded as Windows-1252 unless a byte-order mark says
                    // otherwise, because the reader is created with BOM detection switched on.
                    Encoding encode = System.Text.Encoding.GetEncoding(1252);
                    StreamReader streamReader = new System.IO.StreamReader(stream, encode, true);
                    string output = streamReader.ReadToEnd();
                    // The outer reply carries the real payload as an encrypted string in
                    // Get_Do_Details_For_DealersResult. MD5_DecryptorBajaj turns that string back
                    // into JSON, which is then parsed as BajajResponseDTO.
                    var DoDetails = commonFunction.JsonDeserializerString<BajajGetDTO>(output);
                    string DoACtual = MD5_DecryptorBajaj(DoDetails.Get_Do_Details_For_DealersResult);
                    var Do_DetailsFields = commonFunction.JsonDeserializerString<BajajResponseDTO>(DoACtual);
                    // The records are serialized before validation. If one of the checks below
                    // throws, this value is discarded along with the rollback.
                    returnvalue = commonFunction.SerializeJosn(Do_DetailsFields.Do_DetailsFields);
                    // Response codes -2 and -1 count as failures, and the service's own message is
                    // passed on in a MethodNotAllowedException.
                    if (Do_DetailsFields.ResponseCode == "-2" || Do_DetailsFields.ResponseCode == "-1")
                    {
                        throw new MethodNotAllowedException(Do_DetailsFields.ResponseMessage);
                    }
                    // An empty record list or a first record whose DO_Number is 0 both mean the
                    // service knows no such DO, and nothing is inserted.
                    if (Do_DetailsFields.Do_DetailsFields.Count == 0)
                    {
                        throw new MethodNotAllowedException("There is no such do found..Please check..");
                    }
                    if (Do_DetailsFields.Do_DetailsFields[0].DO_Number == 0)
                    {
                        throw new MethodNotAllowedException("There is no such do found..Please check..");
                    }
                    // Adds one entity per returned record, so a DO with several products produces
                    // several THPFINANCE rows with the same DoNumber.
                    for (int i = 0; i < Do_DetailsFields.Do_DetailsFields.Count; i++)
                    {
                        Dynamicwebservicecall Dynamicwebservicecall = Do_DetailsFields.Do_DetailsFields[i];
                        HPFinance le = new HPFinance();
                        le.HPFinanceId = 0;
                        le.FinanciarType = 0;
                        le.UniqueNumber = Dynamicwebservicecall.UniqueNo;
                        // The OTP is stored as text. The stored-DO branch reads it back with
                        // Convert.ToInt32, so a non-numeric OTP would fail there.
                        le.OTP = Convert.ToString(Dynamicwebservicecall.OTP);
                        le.DoNumber = Dynamicwebservicecall.DO_Number;
                        le.WebServiceId = Dynamicwebservicecall.WebServiceId;
                        le.FinanceCreatedOn = Dynamicwebservicecall.Created_On;
                        le.FinanceStatus = Dynamicwebservicecall.Status;
                        le.DealerCode = Dynamicwebservicecall.Dealer_Code;
                        le.StoreId = Dynamicwebservicecall.StoreId;
                        // CustomerId is set to -1, and DocumentId and Financiar.Id are set to -1
                        // further down. These are fixed values written into the link columns, not
                        // values taken from the reply.
                        le.CustomerId = -1;
                        le.CustomerName = Dynamicwebservicecall.CustomerName;
                        le.EmailId = Dynamicwebservicecall.Email_Id;
                        le.MobileNo = Dynamicwebservicecall.MobileNo;
                        le.CustomerPhoneNo = Dynamicwebservicecall.Customer_Phone_No;
                        le.MultipleProductId = Dynamicwebservicecall.Multiple_Prod_ID;
                        le.Make = Dynamicwebservicecall.MAKE;
                        le.AssetModel = Dynamicwebservicecall.AssetModel;
                        le.ManufactureId = Dynamicwebservicecall.ManufacturerId;
                        le.BarCode = Dynamicwebservicecall.Bar_Code;
                        le.ParentId = Dynamicwebservicecall.ParentID;
                        le.AccessoriesFlag = Dynamicwebservicecall.AccessoriesFlag;
                        le.SerialNo = Dynamicwebservicecall.SerialNo;
                        le.PriceofProduct = Dynamicwebservicecall.Price_Of_Product;
                        le.InvoiceAmount = Dynamicwebservicecall.Invoice_Amount;
                        le.DealId = Dynamicwebservicecall.DealID;
                        le.SchemeId = Dynamicwebservicecall.SchemeId;
                        le.Tenure = Dynamicwebservicecall.Tenure;
                        le.ApprovdLoanAmount = Dynamicwebservicecall.Approved_Loan_Amount;
                        // The reply carries amounts as decimal, while the entity holds them as
                        // double. The stored-DO branch converts them back to decimal.
                        le.LoanAmount = Convert.ToDouble(Dynamicwebservicecall.LoanAmount);
                        le.DueDay = Dynamicwebservicecall.DUE_DAY;
                        le.NerDisbursement = Convert.ToDouble(Dynamicwebservicecall.NetDisbursement);
                        le.CustomerDownPayment = Convert.ToDouble(Dynamicwebservicecall.Customer_Down_Payment);
                        le.OtherCharge = Convert.ToDouble(Dynamicwebservicecall.Other_Charges);
                        le.SpecialCharge = Convert.ToDouble(Dynamicwebservicecall.Special_Charges);
                        le.AdvanceEmi = Dynamicwebservicecall.AdvanceEMI;
                        le.Subvention = Convert.ToDouble(Dynamicwebservicecall.Subvention);
                        le.MfrSubvention = Convert.ToDouble(Dynamicwebservicecall.MFRSubvention);
                        le.MarginMoney = Convert.ToDouble(Dynamicwebservicecall.Margin_Money);
                        le.GrossLoanAmount = Convert.ToDouble(Dynamicwebservicecall.Gross_Loan_Amount);
                        le.NetLoanAmount = Convert.ToDouble(Dynamicwebservicecall.Net_Loan_Amount);
                        le.ProcessingFees = Convert.ToDouble(Dynamicwebservicecall.Processing_Fees);
                        le.CoBrandAcceptance = Dynamicwebservicecall.Cobrand_card_Acceptance;
                        le.CobardCardLimit = Dynamicwebservicecall.Cobrand_card_Limit;
                        le.CoBrandCharges = Convert.ToDouble(Dynamicwebservicecall.CoBrand_Card_Charges);
                        le.DmeId = Dynamicwebservicecall.DMEID;
                        le.ISSwipe = Dynamicwebservicecall.Is_Swipe;
                        le.BFLShare = Convert.ToDouble(Dynamicwebservicecall.BFL_Share);
                        le.SFDCLtv = Convert.ToDouble(Dynamicwebservicecall.SFDC_LTV);
                        le.PrefferedCardAcceptance = Dynamicwebservicecall.Preferred_Card_Acceptance;
                        le.PrefferedCardLimit = Convert.ToDouble(Dynamicwebservicecall.Preferred_Card_Limit);
                        le.PrefferedCardCharges = Convert.ToDouble(Dynamicwebservicecall.Preferred_Card_Charges);
                        le.EmiCardAcceptance = Dynamicwebservicecall.EMI_Card_Acceptance;
                        le.EmiCardLimit = Convert.ToDouble(Dynamicwebservicecall.EMI_Card_Limit);
                        le.EmiCardFee = Convert.ToDouble(Dynamicwebservicecall.EMICardFee);
                        // Columns this system maintains itself start blank: an empty invoice
                        // number, a fixed early date, zero amounts and OurStatus 0.
                        // UpdateHigherFinace fills them in later, and the Return methods refuse
                        // rows whose invoice number is still empty.
                        le.DocumentId = -1;
                        le.InvoiceNumber = "";
                        le.InvoiceDate = Convert.ToDateTime("1899-01-01");
                        le.OurInvoiceAmount = 0.0;
                        le.OverDueAmount = 0.0;
                        le.AmountReceived = 0.0;
                        le.ReceivedOn = Convert.ToDateTime("1899-01-01");
                        le.OurStatus = 0;
                        // The row is owned by the login's work organization unit. Only the Id is
                        // set on this new OrganizationUnit object.
                        le.OU = new OrganizationUnit();
                        le.OU.Id = LoginDTO.WorkOUId;
                        le.Financiar = new Account();
                        le.Financiar.Id = -1;
                        le.Status = 1;
                        le.Version = Convert.ToInt16(1);
                        le.CreatedById = LoginDTO.UserId;
                        le.CreatedOn = DateTime.Now;
                        le.ModifiedById = LoginDTO.UserId;
                        le.ModifiedOn = DateTime.Now;
                        // Saves go through the same session and are kept only by the Commit below.
                        // If one record fails, the catch rolls back every record added in this
                        // call.
                        Generic.Save<HPFinance>(le, LoginDTO, null);
                    }
                    Generic.Commit();
                }
                else
                {
                    // Loads every stored row for the DO; the -1 paging arguments are passed as in
                    // the other full reads. The order of the records in the result follows
                    // whatever order this query returns them in.
                    var Amy = Generic.GetCondition<HPFinance>("DoNumber", DoId, OperationType.Equal, LoginDTO, -1, -1, null);
                    List<Dynamicwebservicecall> Do_DetailsFields = new List<Dynamicwebservicecall>();
                    for (int i = 0; i < Amy.Count; i++)
                    {
                        Dynamicwebservicecall Dynamicwebservicecall = new Dynamicwebservicecall();
                        Dynamicwebservicecall.UniqueNo = Amy[i].UniqueNumber;
                        // Reverses the text storage of the OTP. If the value cannot be parsed as
                        // an integer, the exception leads to a rollback and a rethrow.
                        Dynamicwebservicecall.OTP = Convert.ToInt32(Amy[i].OTP);
                        Dynamicwebservicecall.DO_Number = Amy[i].DoNumber;
                        Dynamicwebservicecall.WebServiceId = Amy[i].WebServiceId;
                        Dynamicwebservicecall.Created_On = Amy[i].FinanceCreatedOn;
                        Dynamicwebservicecall.Status = Amy[i].FinanceStatus;
                        Dynamicwebservicecall.Dealer_Code = Amy[i].DealerCode;
                        Dynamicwebservicecall.StoreId = Amy[i].StoreId;
                        Dynamicwebservicecall.CustomerName = Amy[i].CustomerName;
                        Dynamicwebservicecall.Email_Id = Amy[i].EmailId;
                        Dynamicwebservicecall.MobileNo = Amy[i].MobileNo;
                        Dynamicwebservicecall.Customer_Phone_No = Amy[i].CustomerPhoneNo;
                        Dynamicwebservicecall.Multiple_Prod_ID = Amy[i].MultipleProductId;
                        Dynamicwebservicecall.MAKE = Amy[i].Make;
                        Dynamicwebservicecall.AssetModel = Amy[i].AssetModel;
                        Dynamicwebservicecall.ManufacturerId = Amy[i].ManufactureId;
                        Dynamicwebservicecall.Bar_Code = Amy[i].BarCode;
                        Dynamicwebservicecall.ParentID = Amy[i].ParentId;
                        Dynamicwebservicecall.AccessoriesFlag = Amy[i].AccessoriesFlag;
                        Dynamicwebservicecall.SerialNo = Amy[i].SerialNo;
                        Dynamicwebservicecall.Price_Of_Product = Amy[i].PriceofProduct;
                        Dynamicwebservicecall.Invoice_Amount = Amy[i].InvoiceAmount;
                        Dynamicwebservicecall.DealID = Amy[i].DealId;
                        Dynamicwebservicecall.SchemeId = Amy[i].SchemeId;
                        Dynamicwebservicecall.Tenure = Amy[i].Tenure;
                        Dynamicwebservicecall.Approved_Loan_Amount = Amy[i].ApprovdLoanAmount;
                        Dynamicwebservicecall.LoanAmount = Convert.ToDecimal(Amy[i].LoanAmount);
                        Dynamicwebservicecall.DUE_DAY = Amy[i].DueDay;
                        Dynamicwebservicecall.NetDisbursement = Convert.ToDecimal(Amy[i].NerDisbursement);
                        Dynamicwebservicecall.Customer_Down_Payment = Convert.ToDecimal(Amy[i].CustomerDownPayment);
                        Dynamicwebservicecall.Other_Charges = Convert.ToDecimal(Amy[i].OtherCharge);
                        Dynamicwebservicecall.Special_Charges = Convert.ToDecimal(Amy[i].SpecialCharge);
                        Dynamicwebservicecall.AdvanceEMI = Amy[i].AdvanceEmi;
                        Dynamicwebservicecall.Subvention = Convert.ToDecimal(Amy[i].Subvention);
                        Dynamicwebservicecall.MFRSubvention = Convert.ToDecimal(Amy[i].MfrSubvention);
                        Dynamicwebservicecall.Margin_Money = Convert.ToDecimal(Amy[i].MarginMoney);
                        Dynamicwebservicecall.Gross_Loan_Amount = Convert.ToDecimal(Amy[i].GrossLoanAmount);
                        Dynamicwebservicecall.Net_Loan_Amount = Convert.ToDecimal(Amy[i].NetLoanAmount);
                        Dynamicwebservicecall.Processing_Fees = Convert.ToDecimal(Amy[i].ProcessingFees);
                        Dynamicwebservicecall.Cobrand_card_Acceptance = Amy[i].CoBrandAcceptance;
                        Dynamicwebservicecall.Cobrand_card_Limit = Amy[i].CobardCardLimit;
                        Dynamicwebservicecall.CoBrand_Card_Charges = Convert.ToDecimal(Amy[i].CoBrandCharges);
                        Dynamicwebservicecall.DMEID = Amy[i].DmeId;
                        Dynamicwebservicecall.Is_Swipe = Amy[i].ISSwipe;
                        Dynamicwebservicecall.BFL_Share = Convert.ToDecimal(Amy[i].BFLShare);
                        Dynamicwebservicecall.SFDC_LTV = Convert.ToDecimal(Amy[i].SFDCLtv);
                        Dynamicwebservicecall.Preferred_Card_Acceptance = Amy[i].PrefferedCardAcceptance;
                        Dynamicwebservicecall.Preferred_Card_Limit = Convert.ToDecimal(Amy[i].PrefferedCardLimit);
                        Dynamicwebservicecall.Preferred_Card_Charges = Convert.ToDecimal(Amy[i].PrefferedCardCharges);
                        Dynamicwebservicecall.EMI_Card_Acceptance = Amy[i].EmiCardAcceptance;
                        Dynamicwebservicecall.EMI_Card_Limit = Convert.ToDecimal(Amy[i].EmiCardLimit);
                        Dynamicwebservicecall.EMICardFee = Convert.ToDecimal(Amy[i].EmiCardFee);
                        // The stored branch also fills the invoice and payment fields (DocumentId
                        // through OurStatus), which are this system's own columns, so their
                        // current stamped values appear in the JSON.
                        Dynamicwebservicecall.DocumentId = Amy[i].DocumentId;
                        Dynamicwebservicecall.InvoiceNumber = Amy[i].InvoiceNumber;
                        Dynamicwebservicecall.InvoiceDate = Amy[i].InvoiceDate;
                        Dynamicwebservicecall.OurInvoiceAmount = Amy[i].OurInvoiceAmount;
                        Dynamicwebservicecall.OverDueAmount = Amy[i].OverDueAmount;
                        Dynamicwebservicecall.AmountReceived = Amy[i].AmountReceived;
                        Dynamicwebservicecall.ReceivedOn = Amy[i].ReceivedOn;
                        Dynamicwebservicecall.OurStatus = Amy[i].OurStatus;
                        Do_DetailsFields.Add(Dynamicwebservicecall);
                    }
                    // The branch only reads, but Commit still ends the session's transaction, just
                    // as in the insert branch.
                    returnvalue = commonFunction.SerializeJosn(Do_DetailsFields);
                    Generic.Commit();
                }
                return returnvalue;
            }
            catch (Exception ex)
            {
                // Generic is null only when the DAL constructor itself threw, and then there is
                // nothing to roll back.
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Clearing returnvalue here does not affect the string already handed back by the
                // return statement.
                Generic = null;
                commonFunction = null;
                returnvalue = "";
            }
        }

        /// <summary>
        /// Calls the remote deal API every time, even when the deal is already stored, and returns
        /// its DoDetails as JSON. When THPFINANCE has no row for the deal, it inserts one through
        /// SaveHigherFinace in the same session and commits. An HTTP error status, a response
        /// message other than "success" or a failed insert rolls the session back and rethrows.
        /// </summary>
        public string GetBajajFinanceBasedonDeal(string DealId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL Generic = null;
            string returnvalue = "";
            try
            {
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                var existingFinance = Generic.ExceuteSelectQuery<HPFinance>
                     ("Select HPFINANCEID as HPFinanceId from THPFINANCE " +
                    " where DEALID='" + SqlText(DealId) + "'", LoginDTO, 1, 1, null);
                // DealId is appended to the query string as given, so it must already be a value
                // that is valid in a URL.
                var httpWebRequestURL = commonFunction.ReadValueFromCommonConfig("HigherFinanceApiUrl") + "/POSReinventDOVSWS/DODetails?dealId=" + DealId + "&partner=<partner-id>";
                // ServicePointManager.SecurityProtocol is process-wide, so this setting (TLS 1.1
                // or 1.2) also applies to every other HttpWebRequest the process makes afterwards.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                var httpRequest = (HttpWebRequest)WebRequest.Create(httpWebRequestURL);
                httpRequest.Method = "GET";
                httpRequest.Accept = "*/*";
                httpRequest.ContentType = "application/json";
                httpRequest.Timeout = 600000;
                httpRequest.Headers.Add("Ocp-Apim-Subscription-Key", "<subscription-key>");
                string output = "";
                try
                {
                    // Any HTTP error status makes GetResponse throw a WebException, which is
                    // handled just below.
                    HttpWebResponse response = (HttpWebResponse)httpRequest.GetResponse();
                    var statusCode = response.StatusDescription;
                    Stream stream = response.GetResponseStream();
                    Encoding encode = System.Text.Encoding.GetEncoding(1252);
                    StreamReader streamReader = new System.IO.StreamReader(stream, encode, true);
                    output = streamReader.ReadToEnd();
                }
                catch (WebException WebEx)
                {
                    // The body of the error response becomes the message of a plain Exception. The
                    // outer catch then rolls back and rethrows it.
                    output = new System.IO.StreamReader(WebEx.Response.GetResponseStream()).ReadToEnd();
                    throw new Exception(output);
                }
                var Do_DetailsFields = commonFunction.JsonDeserializerString<BajajGetNewDTO>(output);
                // The check is an exact, case-sensitive comparison, so a message such as "Success"
                // is also treated as not found.
                if (Do_DetailsFields.ResponseMessage != "success")
                {
                    throw new MethodNotAllowedException("There is no such do found..Please check..");
                }
                // The records are serialized before the insert. If SaveHigherFinace throws, this
                // value is discarded.
                returnvalue = commonFunction.SerializeJosn(Do_DetailsFields.DoDetails);
                if (existingFinance.Count == 0)
                {
                    DoDetails DoDetails = Do_DetailsFields.DoDetails;
                    // Runs the insert on the same session, so the Commit below covers it and the
                    // catch below can undo it.
                    SaveHigherFinace(DoDetails, Generic, LoginDTO);
                }
                Generic.Commit();

                return returnvalue;
            }
            catch (Exception ex)
            {
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw ex;
            }
            finally
            {
                Generic = null;
                commonFunction = null;
                returnvalue = "";
            }
        }
        /// <summary>
        /// Inserts one THPFINANCE row from a DoDetails object by building an INSERT statement as
        /// text. The column list is fixed, and the VALUES text is built in the same order and
        /// placed where :replace stands. The statement runs on the caller's session, and committing
        /// is left to the caller.
        /// </summary>
        private void SaveHigherFinace(DoDetails DoDetails, IGenericLazyLoadingFrameDAL Generic, LoginDTO LoginDTO)
        {
            try
            {
                // Each value appended below must sit at the same position as its column here.
                // Adding, removing or reordering a column means changing the value list at the
                // matching position.
                string cmd = @"INSERT INTO THPFINANCE (
            FINANCIARTYPE,
            NETLOANAMOUNT,
            OTHERCHARGES,
            SFDCLTV,
            COBRANDCARDCHARGES,
            CUSTOMERDOWNPAYMENT,
            SUBVENTION,
            MARGINMONEY,
            NETDISBURSEMENT,
            MFRSUBVENTION,
            BFLSHARE,
            PROCESSINGFEES,
            SPECIALCHARGES,
            EMICARDFEE,
            GROSSLOANAMOUNT,
            EMICARDLIMIT,
            DONUMBER,
            ADVANCEEMI,
            ENTRYCREATEDON,
            SCHEMEID,
            DOCUMENTSTATUS,
            DUEDAY,
            CUSTOMERNAME,
            DEALID,
            COBRANDCARDLIMIT,
            TENURE,
            MAKE,
            DEALERCODE,
            CUSTOMERPHONENO,
            DMEID,
            SERIALNO,
            INVOICEAMOUNT,
            PARENTID,
            FIELD1,
            FIELD2,
            FIELD3,
            FIELD4,
            FIELD5,
            FIELD6,
            FIELD7,
            FIELD8,
            FIELD9,
            FIELD10,
            FIELD11,
            FIELD12,
            FIELD13,
            FIELD14,
            FIELD15,
            VAN,
            CUSTOMERPAN,
            PINCODE,
            CITY,
            STATE,
            CUSTOMERGSTIN,
            INVOICEEXPIRYDATE,
            ASSETCATEGORY,
            MANUFACTURERNAME,
            DEALERNAME,
            CUSTOMERFIRSTNAME,
            CUSTOMERMIDDLENAME,
            CUSTOMERLASTNAME,
            CUSTOMEREMAILID,
            ADDRESSLINE1,
            ADDRESSLINE2,
            ADDRESSLINE3,
            AREA,
            LANDMARK,
            CDLINE,
            APPLIANCESLINE,
            DIGITALLINE,
            ADDONCARDREQUESTED,
            ADDONCARDCHARGES,
            INSTACARDACTIVATIONFEES,
            MODELNO,
            IMPSCHARGES,
            NETTENURE,
            SUBVENTIONPERCENTAGE,
            TOTALGSTONDBD,
            RISKPOOLAMOUNT,
            TOTALDEDUCTIONS,
            PRODUCTEMI,
            TOTALEMI,
            PROMOPAYABLEBYBFLPRCENT,
            PROMOPAYABLEBYRETAILERPRCENT,
            PROMOPAYABLEBYMANUFACTURERPRCENT,
            PROMOPAYABLEBYBFLVALUE,
            PROMOPAYABLEBYRETAILERVALUE,
            PROMOPAYABLEBYMANUFACTURERVALUE,
            TOTALPROMOVALUE,
            UPFRONTINTEREST,
            SERVICECHARGE,
            TOTALPROMOPRCENT,
            INVOICENUMBER,
            INVOICEDATE,
            OURINVOICEAMOUNT,
            OVERDUEAMOUNT,
            AMOUNTRECEIVED,
            RECEIVEDON,
            OURSTATUS,
            STATUS,
            VERSION,
            CREATEDBYID,
            CREATEDON,
            MODIFIEDBYID,
            MODIFIEDON)
            Values(:replace) 
";

                // The literal 0 fills FINANCIARTYPE, just as the DO path sets FinanciarType to 0.
                string replace = @"0,
";
                // The amount fields are quoted and written with culture-dependent ToString, so the
                // text the database receives depends on the thread culture. For example, 1234.5
                // becomes '1234.5' under an invariant culture and '1234,5' under a culture that
                // uses commas.
                replace += "'" + DoDetails.NetLoanAmount.ToString() + "'," + @"
";
                replace += "'" + DoDetails.OtherCharges.ToString() + "'," + @"
";
                replace += "'" + DoDetails.SFDCLTV.ToString() + "'," + @"
";
                replace += "'" + DoDetails.CoBrandCardCharges.ToString() + "'," + @"
";
                replace += "'" + DoDetails.CustomerDownPayment.ToString() + "'," + @"
";
                replace += "'" + DoDetails.Subvention.ToString() + "'," + @"
";
                replace += "'" + DoDetails.MarginMoney.ToString() + "'," + @"
";
                replace += "'" + DoDetails.NetDisbursement.ToString() + "'," + @"
";
                replace += "'" + DoDetails.MFRSubvention.ToString() + "'," + @"
";
                replace += "'" + DoDetails.BFLShare.ToString() + "'," + @"
";
                replace += "'" + DoDetails.ProcessingFees.ToString() + "'," + @"
";
                replace += "'" + DoDetails.SpecialCharges.ToString() + "'," + @"
";
                replace += "'" + DoDetails.EMICardFee.ToString() + "'," + @"
";
                replace += "'" + DoDetails.GrossLoanAmount.ToString() + "'," + @"
";
                replace += "'" + DoDetails.EMICardLimit.ToString() + "'," + @"
";
                // From DONUMBER onwards every value goes through SqlText, which turns null into an
                // empty string and doubles single quotes before the value is quoted.
                replace += "'" + SqlText(DoDetails.DONumber) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.AdvanceEMI) + "'," + @"
";
                // The service's CreatedOn fills ENTRYCREATEDON. The row's own CREATEDON is set by
                // getdate() at the end.
                replace += "'" + SqlText(DoDetails.CreatedOn) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.SchemeId) + "'," + @"
";
                // The service's Status goes into DOCUMENTSTATUS, which keeps it separate from this
                // table's own STATUS column, set to 1 below.
                replace += "'" + SqlText(DoDetails.Status) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.DUEDAY) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.CustomerName) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.DealID) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.CobrandCardLimit) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Tenure) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.MAKE) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.DealerCode) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.CustomerPhoneNo) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.DMEID) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.SerialNo) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.InvoiceAmount) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.ParentID) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field1) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field2) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field3) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field4) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field5) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field6) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field7) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field8) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field9) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field10) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field11) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field12) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field13) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field14) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Field15) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.VAN) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.CustomerPAN) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.PinCode) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.CITY) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.STATE) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.customerGSTIN) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.InvoiceExpiryDate) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.assetCategory) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.ManufacturerName) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.DealerName) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.CustomerFirstName) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.CustomerMiddleName) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.CustomerLastName) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.CustomerEmailID) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.AddressLine1) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.AddressLine2) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.AddressLine3) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Area) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.Landmark) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.CdLine) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.AppliancesLine) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.DigitalLine) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.AddOnCardRequested) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.AddOnCardCharges) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.InstaCardActivationFees) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.ModelNo) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.ImpsCharges) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.NetTenure) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.SubventionPercentage) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.TotalGSTOnDBD) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.RiskPoolAmount) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.TotalDeductions) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.ProductEMI) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.TotalEMI) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.PromoPayableByBFLPrcent) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.PromoPayableByRetailerPrcent) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.PromoPayableByManufacturerPrcent) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.PromoPayableByBFLValue) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.PromoPayableByRetailerValue) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.PromoPayableByManufacturerValue) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.TotalPromoValue) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.UpfrontInterest) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.ServiceCharge) + "'," + @"
";
                replace += "'" + SqlText(DoDetails.TotalPromoPrcent) + "'," + @"
";
                // An empty INVOICENUMBER marks the row as not yet stamped, which the Return
                // methods check for.
                replace += "''," + @"
";


                // The next values fill INVOICEDATE, OURINVOICEAMOUNT, OVERDUEAMOUNT,
                // AMOUNTRECEIVED, RECEIVEDON and OURSTATUS in column order. They start as a fixed
                // early date, zeros, the same date again and status 0, matching what the DO path
                // sets on its entities.
                replace += "'1899-01-01'," + @"
";
                replace += "'0'," + @"
";
                replace += "'0'," + @"
";
                replace += "'0'," + @"
";
                replace += "'1899-01-01'," + @"
";
                replace += "'0'," + @"
";
                // STATUS 1 and VERSION 1 match the DO path's entity values. CREATEDBYID and
                // MODIFIEDBYID are written as -1 here, whereas the DO path uses the login's user
                // id.
                replace += "'1'," + @"
";
                replace += "'1'," + @"
";
                replace += "'-1'," + @"
";
                // getdate() is evaluated on the database server, so the creation and modification
                // times come from the server's clock, not from this process.
                replace += "getdate()," + @"
";
                replace += "'-1'," + @"
";
                // The last value has no trailing comma, which closes the VALUES list correctly.
                replace += "getdate()" + @"
";
                cmd = cmd.Replace(":replace", replace);
                // Runs on the caller's session without committing, so GetBajajFinanceBasedonDeal
                // decides whether the insert is kept.
                Generic.ExceuteQuery(cmd, LoginDTO, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Converts any value to text and doubles single quotes for use inside a quoted SQL
        /// literal. Convert.ToString turns null into an empty string, so a missing field is stored
        /// as ''. For example, a'b becomes a''b.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Reports the stored invoice details for a DO, taken from the first THPFINANCE row with
        /// that DoNumber. It fails when no row exists or when that row's invoice number is still
        /// empty. The amount returned is the InvoiceAmount column received from the service, not
        /// OurInvoiceAmount.
        /// </summary>
        public BajajReturnDTO ReturnBajajFinanceDataBasedonDO(int DoId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            try
            {
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                BajajReturnDTO BajajResponseDTO = new BajajReturnDTO();
                var so = Generic.GetCondition<HPFinance>("DoNumber", DoId, OperationType.Equal, LoginDTO, -1, -1, null);
                if (so.Count == 0)
                {
                    throw new MethodNotAllowedException("There is no such DO found..Please check Do Number..");
                }
                // Only the empty string counts as unstamped. Both insert paths store "" until
                // UpdateHigherFinace writes a real number.
                if (so[0].InvoiceNumber == "")
                {
                    throw new MethodNotAllowedException("Invoice number is not stamped..Request can not be proccessed..");
                }
                // The date is sent as yyyy-MM-dd. SoftCopyBase64Encrypted is always returned
                // empty.
                BajajResponseDTO.InvoiceDate = so[0].InvoiceDate.ToString("yyyy-MM-dd");
                BajajResponseDTO.InvoiceAmount = Convert.ToDecimal(so[0].InvoiceAmount);
                BajajResponseDTO.InvoiceNumber = so[0].InvoiceNumber;
                BajajResponseDTO.SoftCopyBase64Encrypted = "";
                // The method only reads, but it commits to close the session's transaction.
                Generic.Commit();
                return BajajResponseDTO;
            }
            catch (Exception ex)
            {
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw ex;
            }
            finally
            {
                Generic = null;
            }
        }
        /// <summary>
        /// Does the same lookup as ReturnBajajFinanceDataBasedonDO but matches on the DealId column
        /// with a string. Its error messages still refer to a DO number.
        /// </summary>
        public BajajReturnDTO ReturnBajajFinanceDataBasedonDealNumber(string DealNumber, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            try
            {
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                BajajReturnDTO BajajResponseDTO = new BajajReturnDTO();
                var so = Generic.GetCondition<HPFinance>("DealId", DealNumber, OperationType.Equal, LoginDTO, -1, -1, null);
                if (so.Count == 0)
                {
                    throw new MethodNotAllowedException("There is no such DO found..Please check Do Number..");
                }
                if (so[0].InvoiceNumber == "")
                {
                    throw new MethodNotAllowedException("Invoice number is not stamped..Request can not be proccessed..");
                }
                BajajResponseDTO.InvoiceDate = so[0].InvoiceDate.ToString("yyyy-MM-dd");
                BajajResponseDTO.InvoiceAmount = Convert.ToDecimal(so[0].InvoiceAmount);
                BajajResponseDTO.InvoiceNumber = so[0].InvoiceNumber;
                BajajResponseDTO.SoftCopyBase64Encrypted = "";
                Generic.Commit();
                return BajajResponseDTO;
            }
            catch (Exception ex)
            {
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw ex;
            }
            finally
            {
                Generic = null;
            }
        }
        /// <summary>
        /// Runs one of four UPDATE statements chosen by Type. Type 0 stamps the invoice fields and
        /// OURSTATUS for a DO, type 1 records a payment for every row with the given invoice
        /// number, type 2 stamps the invoice fields without touching the status, and type 3 sets
        /// only the status for a DO. Any other Type is rejected before SQL runs. Setting OURSTATUS
        /// to 1 through type 0 or 3 queues the rows for PostDocumentToBajaj, which selects
        /// OURSTATUS 1.
        /// </summary>
        public string UpdateHigherFinace(int Type, string DoNumber, string InvoiceNumber, string InvoiceDate, decimal OurInvoiceAmount,
        decimal OverDueAmount, decimal AmountReceived, string ReceivedOn, int OurStatus, LoginDTO LoginDTO)
        {
            string cmd = "";
            IGenericLazyLoadingFrameDAL Generic = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Each branch writes a template with :name tokens and passes Keys and Values
                // arrays to ChangedByNamedParam. Keys[i] is paired with Values[i], so the two
                // arrays must keep the same order as each other, even though that order differs
                // from the order of the tokens in the SQL.
                if (Type == 0)
                {
                    // String tokens sit inside quotes in the template and their values go through
                    // SqlText, while amounts and status are left unquoted. InvoiceDate is passed
                    // as text, so it must be in a format the database can parse.
                    cmd = @"UPDATE THPFINANCE SET
            INVOICENUMBER = ':invoicenumber'
            ,INVOICEDATE= ':invoicedate'
            ,OURINVOICEAMOUNT = :ourinvoiceamount         
            ,OVERDUEAMOUNT = :overdueamount
            ,OURSTATUS =:ourstatus
            Where DONUMBER = ':donumber'
";
                    string[] Keys = new string[] { "invoicenumber", "invoicedate", "ourinvoiceamount", "overdueamount", "donumber", "ourstatus" };
                    object[] Values = new object[] { SqlText(InvoiceNumber), SqlText(InvoiceDate), OurInvoiceAmount, OverDueAmount, SqlText(DoNumber), OurStatus };
                    cmd = CommonFunction.ChangedByNamedParam(cmd, Keys, Values);
                }
                else if (Type == 1)
                {
                    // The payment update matches rows by INVOICENUMBER, so every row stamped with
                    // that invoice number gets the same amount, date and status.
                    cmd = @"UPDATE THPFINANCE SET AMOUNTRECEIVED =:amountreceived
            ,RECEIVEDON   =':receivedon'
            ,OURSTATUS = :ourstatus
            Where INVOICENUMBER =':invoicenumber' 
";
                    string[] Keys = new string[] { "amountreceived", "receivedon", "invoicenumber", "ourstatus" };
                    object[] Values = new object[] { AmountReceived, SqlText(ReceivedOn), SqlText(InvoiceNumber), OurStatus };
                    cmd = CommonFunction.ChangedByNamedParam(cmd, Keys, Values);
                }
                else if (Type == 2)
                {
                    // Like type 0, but OURSTATUS is left unchanged, so an invoice can be corrected
                    // without queuing or re-queuing an upload.
                    cmd = @"UPDATE THPFINANCE SET
            INVOICENUMBER = ':invoicenumber'
            ,INVOICEDATE= ':invoicedate'
            ,OURINVOICEAMOUNT = :ourinvoiceamount
            ,OVERDUEAMOUNT = :overdueamount
            Where DONUMBER = ':donumber' 
";
                    string[] Keys = new string[] { "invoicenumber", "invoicedate", "ourinvoiceamount", "overdueamount", "donumber" };
                    object[] Values = new object[] { SqlText(InvoiceNumber), SqlText(InvoiceDate), OurInvoiceAmount, OverDueAmount, SqlText(DoNumber) };
                    cmd = CommonFunction.ChangedByNamedParam(cmd, Keys, Values);
                }
                else if (Type == 3)
                {
                    cmd = @"UPDATE THPFINANCE SET
            OURSTATUS =:ourstatus
            Where DONUMBER = ':donumber' 
";
                    string[] Keys = new string[] { "donumber", "ourstatus" };
                    object[] Values = new object[] { SqlText(DoNumber), OurStatus };
                    cmd = CommonFunction.ChangedByNamedParam(cmd, Keys, Values);
                }
                else
                {
                    // Throwing here skips the query. The catch then rolls back the still-empty
                    // session and rethrows.
                    throw new MethodNotAllowedException("This type of update is not supported..");
                }
                Generic.ExceuteQuery(cmd, LoginDTO, null);
                Generic.Commit();
                // The same text is returned whether or not any row matched the WHERE clause.
                return "Records Updated";
            }
            catch (Exception ex)
            {
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw ex;
            }
            finally
            {
                cmd = "";
                Generic = null;
                CommonFunction = null;
            }
        }

        /// <summary>
        /// Uploads the invoice PDFs for every THPFINANCE row at OURSTATUS 1 created after a fixed
        /// cutoff. For each row it copies the PDF into a fresh folder under LogPath and, if the
        /// copy is non-empty, posts it base64-encoded. On a "success" reply it sets the row to
        /// OURSTATUS 2 and sends a mail. Rows whose file is missing or empty, or whose reply is not
        /// a success, stay at 1 and are picked up again on the next run. An HTTP error stops the
        /// whole batch.
        /// </summary>
        public string PostDocumentToBajaj(LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            string cmd = "";
            string souceFilePath = "";
            string LogPath = "";
            string FilePath = "";
            string fullFinalPath = "";
            string copiedFilename = "";
            bool success = true;
            try
            {
                LogPath = CommonFunction.ReadValueFromCommonConfig("LogPath");
                FilePath = CommonFunction.ReadValueFromCommonConfig("BajajFilePath");
                // This session is opened with different constructor flags from the lookup methods.
                // It is used only for the selection and committed straight afterwards.
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                cmd = @"Select 
                HPFINANCEID as HPFINANCEID,
            DONUMBER as DONUMBER ,
            INVOICENUMBER as INVOICENUMBER ,
            INVOICEDATE as INVOICEDATE
                from 
                THPFINANCE
                where OURSTATUS=1 
                and createdon>='2021-08-20 12:00'  
";
                var BajajHpFinanceDTOList = Generic.ExceuteSelectQuery<BajajHpFinanceDTO>(cmd, LoginDTO, -1, -1, null);
                // Committing before the loop ends the read transaction. Each successful upload
                // later opens its own session for its status update.
                Generic.Commit();
                for (int i = 0; i < BajajHpFinanceDTOList.Count; i++)
                {
                    success = true;
                    // The file name is the invoice number, then the invoice date as ddMMyyyy, then
                    // the DO number, then ".pdf". For example, invoice INV9 and DO 123 give INV9,
                    // eight date digits, 123 and ".pdf".
                    copiedFilename = BajajHpFinanceDTOList[i].INVOICENUMBER + BajajHpFinanceDTOList[i].INVOICEDATE.ToString("ddMMyyyy") + BajajHpFinanceDTOList[i].DONUMBER + ".pdf";
                    souceFilePath = FilePath + "/" + copiedFilename;

                    // A new GUID plus the current time, with / and : removed, names a separate
                    // folder for each row, so copies never overwrite each other.
                    // DateTime.Now.ToString follows the current culture, so the folder name's
                    // format varies with it.
                    fullFinalPath = LogPath + "//BajajFileToSend///" + Guid.NewGuid().ToString() + "-" + DateTime.Now.ToString().Replace("/", "-").Replace(":", "") + "/";
                    if (!System.IO.Directory.Exists(fullFinalPath))
                    {
                        System.IO.Directory.CreateDirectory(fullFinalPath);
                    }
                    try
                    {
                        // Overwrite is allowed, although the folder is new for every row.
                        File.Copy(souceFilePath, fullFinalPath + copiedFilename, true);

                        // The read uses a backslash where the copy used a forward slash. Windows
                        // accepts both separators, so both refer to the same file.
                        var copiedBytes = System.IO.File.ReadAllBytes(fullFinalPath + "\\" + copiedFilename);
                        // A zero-byte copy counts as failure. The row is skipped without a mail
                        // and keeps OURSTATUS 1.
                        if (copiedBytes.Length == 0)
                        {
                            success = false;
                        }
                    }
                    catch (Exception)
                    {
                        // A missing source file or any other copy or read error also makes this
                        // row be skipped quietly, and the loop moves on to the next row.
                        success = false;
                    }
                    if (success)
                    {
                        var bytes = System.IO.File.ReadAllBytes(fullFinalPath + "\\" + copiedFilename);
                        String file = Convert.ToBase64String(bytes);
                        // The request body is a list holding this one document. The id and txt
                        // fields are sent as the literal "string".
                        List<PostDoDetailsToBajaj> PostDottoBajajList = new List<PostDoDetailsToBajaj>();
                        PostDoDetailsToBajaj Bajaj = new PostDoDetailsToBajaj();
                        Bajaj.id = "string";
                        Bajaj.files = new List<FilesDataForBajaj>();
                        FilesDataForBajaj files = new FilesDataForBajaj();
                        files.name = copiedFilename;
                        files.fileType = "files.pdf";
                        files.body = file;
                        files.docType = "invoice";
                        Bajaj.files.Add(files);
                        // The DO number goes in opportunityName, while the invoice number and an
                        // invoice date in yyyy-MM-dd identify the document.
                        Bajaj.opportunityName = BajajHpFinanceDTOList[i].DONUMBER;
                        Bajaj.invoiceNumber = BajajHpFinanceDTOList[i].INVOICENUMBER;
                        Bajaj.invoiceDate = BajajHpFinanceDTOList[i].INVOICEDATE.ToString("yyyy-MM-dd");
                        Bajaj.txt1 = "string";
                        Bajaj.txt2 = "string";
                        Bajaj.txt3 = "string";
                        PostDottoBajajList.Add(Bajaj);

                        var httpWebRequestURL = CommonFunction.ReadValueFromCommonConfig("HigherFinanceApiUrl") + "/POSISDDocsUploadWS/SubmitDocument";
                        // Sets the process-wide TLS protocols again before each upload request.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                        var httpRequest = (HttpWebRequest)WebRequest.Create(httpWebRequestURL);
                        httpRequest.Method = "POST";
                        httpRequest.Accept = "*/*";
                        httpRequest.ContentType = "application/json";
                        httpRequest.Timeout = 600000;
                        httpRequest.Headers.Add("Ocp-Apim-Subscription-Key", "<subscription-key>");
                        var values2 = CommonFunction.SerializeJson(PostDottoBajajList);
                        var data = Encoding.UTF8.GetBytes(values2);
                        var dataBytes = UTF8Encoding.UTF8.GetBytes(values2);
                        httpRequest.ContentLength = dataBytes.Length;

                        var requestStream = httpRequest.GetRequestStream();
                        requestStream.Write(data, 0, data.Length);
                        requestStream.Close();
                        string output = "";
                        try
                        {
                            HttpWebResponse response = (HttpWebResponse)httpRequest.GetResponse();
                            var statusCode = response.StatusDescription;
                            Stream stream = response.GetResponseStream();
                            Encoding encode = System.Text.Encoding.GetEncoding(1252);
                            StreamReader streamReader = new System.IO.StreamReader(stream, encode, true);
                            output = streamReader.ReadToEnd();
                            var Response = CommonFunction.JsonDeserializerString<BajajFileListResponseDTO>(output);
                            // A reply without a status object counts as not posted. A mail is sent
                            // without the reply body and the row stays at OURSTATUS 1.
                            if (Response.status != null)
                            {
                                // The comparison ignores case. Only this outcome moves the row out
                                // of the OURSTATUS 1 queue.
                                if (Response.status.responseMessage.ToLower() == "success")
                                {
                                    // A new session is opened for each successful row and replaces
                                    // the Generic reference, so the outer catch can roll back only
                                    // the most recent session.
                                    Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                                    cmd = "UPDATE THPFINANCE SET OURSTATUS=2 where HPFINANCEID=:hpfinanceid";
                                    // The numeric id replaces the token directly. The update is
                                    // committed at once, so rows that were already posted stay at
                                    // 2 even if a later row stops the batch.
                                    cmd = cmd.Replace(":hpfinanceid", BajajHpFinanceDTOList[i].HPFINANCEID.ToString());
                                    Generic.ExceuteQuery(cmd, LoginDTO, null);
                                    Generic.Commit();
                                    // Mail failures are swallowed so they cannot undo a committed
                                    // status change or stop the loop.
                                    try
                                    {
                                        CommonFunction.GenerateMail(LoginDTO, "Bajaj file Posted for HPIFINANCEID >>" + BajajHpFinanceDTOList[i].HPFINANCEID.ToString(),
                                        -1399999426, null, "Output>>" + output, "", "");
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        CommonFunction.GenerateMail(LoginDTO, "Bajaj file Not Posted for HPIFINANCEID >>" + BajajHpFinanceDTOList[i].HPFINANCEID.ToString(),
                                         -1399999426, null, "Output>>" + output, "", "");
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                            }
                            else
                            {
                                try
                                {
                                    CommonFunction.GenerateMail(LoginDTO, "Bajaj file Not Posted for HPIFINANCEID >>" + BajajHpFinanceDTOList[i].HPFINANCEID.ToString(),
                                        -1399999426, null, "", "", "");
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        catch (WebException WebEx)
                        {
                            // The error body is mailed and then thrown, which ends the loop. Rows
                            // after this one are not attempted in this run.
                            output = new System.IO.StreamReader(WebEx.Response.GetResponseStream()).ReadToEnd();
                            try
                            {
                                CommonFunction.GenerateMail(LoginDTO, "Bajaj file Not Posted for HPIFINANCEID >>" + BajajHpFinanceDTOList[i].HPFINANCEID.ToString(),
                             -1399999426, null, "Error>>" + output, "", "");
                            }
                            catch (Exception)
                            {
                            }
                            throw new Exception(output);
                        }
                    }
                }
                // Returned whenever the loop finishes, even if some or all rows were skipped or
                // rejected.
                return "Record Posted";
            }
            catch (Exception ex)
            {
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                // The failure is mailed with the exception details before it is rethrown. If
                // sending this mail throws, that exception propagates instead of ex.
                GenerateMailError(LoginDTO, "Higher Finance failed", -1399999426, ex, "", "", "");
                throw ex;
            }
        }

        /// <summary>
        /// Encrypts text for the same scheme that MD5_DecryptorBajaj reverses. The MD5 hash of a
        /// fixed passphrase in UTF-8 gives a 16-byte key for Triple DES in ECB mode with PKCS7
        /// padding, and the ciphertext is returned as base64.
        /// </summary>
        private string MD5_EncryptorBajaj(string decryptedJSON)
        {
            string Key = "<encryption-key>";
            string EncryptedString = "";
            byte[] decryptedBytes = System.Text.Encoding.UTF8.GetBytes(decryptedJSON);
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                // MD5 yields 16 bytes, which Triple DES accepts as a two-part key, so the same
                // passphrase always produces the same key.
                byte[] keys = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Key));

                using (TripleDESCryptoServiceProvider Tripledesobj = new TripleDESCryptoServiceProvider()
                { Key = keys, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 })
                {
                    ICryptoTransform cTransform = Tripledesobj.CreateEncryptor();
                    byte[] resultBytes = cTransform.TransformFinalBlock(decryptedBytes, 0, decryptedBytes.Length);
                    EncryptedString = Convert.ToBase64String(resultBytes, 0, resultBytes.Length);
                }
            }
            return EncryptedString;
        }

        /// <summary>
        /// Turns the encrypted string from the DO service back into JSON by base64-decoding it,
        /// decrypting it with the MD5-derived Triple DES key, and decoding the result as UTF-8. Bad
        /// base64 throws a FormatException and a wrong key or padding throws a
        /// CryptographicException. Either one reaches GetBajajFinanceBasedonDO's catch, which rolls
        /// back and rethrows.
        /// </summary>
        private string MD5_DecryptorBajaj(string encryptedJSON)
        {
            string Key = "<encryption-key>";
            string DecryptedString = "";
            byte[] encryptedBytes = Convert.FromBase64String(encryptedJSON);
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                byte[] keys = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Key));
                using (TripleDESCryptoServiceProvider Tripledesobj = new TripleDESCryptoServiceProvider()
                { Key = keys, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 })
                {
                    ICryptoTransform cTransform = Tripledesobj.CreateDecryptor();
                    byte[] resultBytes = cTransform.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length);
                    DecryptedString = System.Text.Encoding.UTF8.GetString(resultBytes);
                }
            }

            return DecryptedString;
        }
        /// <summary>
        /// Common Method to generate Error Mails
        /// </summary>
        /// <param name="LoginDTO">Login DTO</param>
        /// <param name="Subject">Event Subject</param>
        /// <param name="EventTypeId">Event type Id</param>
        /// <param name="Error">Exception Error</param>
        private void GenerateMailError(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error, string Json, string Path, string FileName)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();

            try
            {
                string ErrorMessageBody = "";
                // When JSON is supplied, it comes first in the body, followed by a blank line.
                if (Json != "")
                {
                    ErrorMessageBody = "Posted Json>>" + Json + "\r\n\r\n";
                }
                // With no exception, the body holds only the JSON part, which may be empty. The
                // subject alone then carries the message.
                if (Error != null)
                {
                    ErrorMessageBody = ErrorMessageBody + "Hi" + "\r\n" + Subject + " error occured" + "\r\n\r\n";
                    ErrorMessageBody = ErrorMessageBody + "Error Message: " + Error.Message + "\r\n\r\n";

                    if (Error.InnerException != null)
                    {
                        // InnerException.ToString includes its type, message and stack trace, so
                        // the mail shows the full inner failure.
                        ErrorMessageBody = ErrorMessageBody + "Inner Exception: " + Error.InnerException?.ToString() + "\r\n\r\n" + "\r\n";
                    }
                }
                // Path and FileName are passed to GenerateMail unchanged.
                CommonFunction.GenerateMail(LoginDTO, Subject, EventTypeId, null, ErrorMessageBody, Path, FileName);
            }
            catch (Exception Ex)
            {
                // A failure while sending the mail is passed on to the caller.
                throw Ex;
            }
            finally
            {
                CommonFunction = null;
            }
        }

        /// <summary>
        /// Posts the fixed dealer group id to the marketplace's dealers endpoint, with the three
        /// access headers, and parses the reply as BajajGetDealerDetailDTO. A reply containing the
        /// text false anywhere, or an HTTP error status, is thrown as an Exception whose message is
        /// the raw response.
        /// </summary>
        public BajajGetDealerDetailDTO GetBajajDealer(LoginDTO LoginDTO)
        {
            try
            {
                ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
                try
                {
                    var Access_key_ID_Encrypted = "<access-key-id>";
                    var Market_PlaceID_Encrypted = "<market-place-id>";
                    var Secret_Access_Key_Encrypted = "<secret-access-key>";
                    var DealersGroupId = "32";
                    // The marketplace base address comes from the HigherFinanceMallUrl config
                    // value.
                    var URlBajajStock = commonFunction.ReadValueFromCommonConfig("HigherFinanceMallUrl") + "/dps/web/api/getdealersagainstgroup";
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    var httpRequest = (HttpWebRequest)WebRequest.Create(URlBajajStock);
                    httpRequest.Method = "POST";
                    httpRequest.Accept = "*/*";
                    httpRequest.ContentType = "application/json";
                    httpRequest.Timeout = 600000;
                    httpRequest.Headers.Add("Acceskeyid", Access_key_ID_Encrypted);
                    httpRequest.Headers.Add("MarketPlaceId", Market_PlaceID_Encrypted);
                    httpRequest.Headers.Add("SecretAccessKey", Secret_Access_Key_Encrypted);
                    // After the quote replacement the body is {"dealer_grpid":32} split over
                    // lines. The group id is inserted without quotes, so it is sent as a JSON
                    // number.
                    string values = @"{
'dealer_grpid':" + DealersGroupId + "\r\n" + "}";
                    values = values.Replace("'", "\"");
                    var data = Encoding.UTF8.GetBytes(values);
                    var dataBytes = UTF8Encoding.UTF8.GetBytes(values);
                    httpRequest.ContentLength = dataBytes.Length;

                    var requestStream = httpRequest.GetRequestStream();
                    requestStream.Write(data, 0, data.Length);
                    requestStream.Close();
                    string output = "";
                    try
                    {
                        HttpWebResponse response = (HttpWebResponse)httpRequest.GetResponse();
                        var statusCode = response.StatusDescription;
                        Stream stream = response.GetResponseStream();
                        Encoding encode = System.Text.Encoding.GetEncoding(1252);
                        StreamReader streamReader = new System.IO.StreamReader(stream, encode, true);
                        output = streamReader.ReadToEnd();
                        // This is a plain substring test, so any occurrence of false in the reply,
                        // such as a field set to false, makes the call fail.
                        if (output.Contains("false"))
                        {
                            throw new Exception(output);
                        }
                        return commonFunction.JsonDeserializerString<BajajGetDealerDetailDTO>(output);
                    }
                    catch (WebException WebEx)
                    {
                        // The error response body becomes the exception message. The two outer
                        // catches only rethrow it.
                        output = new System.IO.StreamReader(WebEx.Response.GetResponseStream()).ReadToEnd();
                        throw new Exception(output);
                    }
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }


        /// <summary>
        /// Requests SKU details for the fixed group from the marketplace and parses them as
        /// BajajGetSKUDTO. It uses the same headers and failure rules as GetBajajDealer, so a reply
        /// containing false is thrown as raw text.
        /// </summary>
        public BajajGetSKUDTO GetBajajSKUDetails(LoginDTO LoginDTO)
        {
            try
            {
                ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
                try
                {
                    var Access_key_ID_Encrypted = "<access-key-id>";
                    var Market_PlaceID_Encrypted = "<market-place-id>";
                    var Secret_Access_Key_Encrypted = "<secret-access-key>";
                    var DealersGroupId = "32";
                    var URlBajajStock = commonFunction.ReadValueFromCommonConfig("HigherFinanceMallUrl") + "/dps/web/api/getskudetails";
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    var httpRequest = (HttpWebRequest)WebRequest.Create(URlBajajStock);
                    httpRequest.Method = "POST";
                    httpRequest.Accept = "*/*";
                    httpRequest.ContentType = "application/json";
                    httpRequest.Timeout = 600000;
                    httpRequest.Headers.Add("Acceskeyid", Access_key_ID_Encrypted);
                    httpRequest.Headers.Add("MarketPlaceId", Market_PlaceID_Encrypted);
                    httpRequest.Headers.Add("SecretAccessKey", Secret_Access_Key_Encrypted);
                    // After the quote replacement the body is {"groupcode":"32","page": "1"} split
                    // over lines. Both values are strings, and only page 1 is ever requested.
                    string values = @"{
'groupcode':'" + DealersGroupId + "'," + "\r\n" + "'page': '1'" + "\r\n" + "}";
                    values = values.Replace("'", "\"");
                    var data = Encoding.UTF8.GetBytes(values);
                    var dataBytes = UTF8Encoding.UTF8.GetBytes(values);
                    httpRequest.ContentLength = dataBytes.Length;

                    var requestStream = httpRequest.GetRequestStream();
                    requestStream.Write(data, 0, data.Length);
                    requestStream.Close();
                    string output = "";
                    try
                    {
                        HttpWebResponse response = (HttpWebResponse)httpRequest.GetResponse();
                        var statusCode = response.StatusDescription;
                        Stream stream = response.GetResponseStream();
                        Encoding encode = System.Text.Encoding.GetEncoding(1252);
                        StreamReader streamReader = new System.IO.StreamReader(stream, encode, true);
                        output = streamReader.ReadToEnd();
                        if (output.Contains("false"))
                        {
                            throw new Exception(output);
                        }
                        return commonFunction.JsonDeserializerString<BajajGetSKUDTO>(output);
                    }
                    catch (WebException WebEx)
                    {
                        output = new System.IO.StreamReader(WebEx.Response.GetResponseStream()).ReadToEnd();
                        throw new Exception(output);
                    }
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Uses the same request shape as GetBajajSKUDetails, also for page 1 only, but calls the
        /// inactive-SKU endpoint. The reply is read into the same BajajGetSKUDTO type under the
        /// same false-substring rule.
        /// </summary>
        public BajajGetSKUDTO GetBajajInactiveSKU(LoginDTO LoginDTO)
        {
            try
            {
                ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
                try
                {
                    var Access_key_ID_Encrypted = "<access-key-id>";
                    var Market_PlaceID_Encrypted = "<market-place-id>";
                    var Secret_Access_Key_Encrypted = "<secret-access-key>";
                    var DealersGroupId = "32";
                    var URlBajajStock = commonFunction.ReadValueFromCommonConfig("HigherFinanceMallUrl") + "/dps/web/api/getinactiveskudetails";
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    var httpRequest = (HttpWebRequest)WebRequest.Create(URlBajajStock);
                    httpRequest.Method = "POST";
                    httpRequest.Accept = "*/*";
                    httpRequest.ContentType = "application/json";
                    httpRequest.Timeout = 600000;
                    httpRequest.Headers.Add("Acceskeyid", Access_key_ID_Encrypted);
                    httpRequest.Headers.Add("MarketPlaceId", Market_PlaceID_Encrypted);
                    httpRequest.Headers.Add("SecretAccessKey", Secret_Access_Key_Encrypted);
                    string values = @"{
'groupcode':'" + DealersGroupId + "'," + "\r\n" + "'page': '1'" + "\r\n" + "}";
                    values = values.Replace("'", "\"");
                    var data = Encoding.UTF8.GetBytes(values);
                    var dataBytes = UTF8Encoding.UTF8.GetBytes(values);
                    httpRequest.ContentLength = dataBytes.Length;

                    var requestStream = httpRequest.GetRequestStream();
                    requestStream.Write(data, 0, data.Length);
                    requestStream.Close();
                    string output = "";
                    try
                    {
                        HttpWebResponse response = (HttpWebResponse)httpRequest.GetResponse();
                        var statusCode = response.StatusDescription;
                        Stream stream = response.GetResponseStream();
                        Encoding encode = System.Text.Encoding.GetEncoding(1252);
                        StreamReader streamReader = new System.IO.StreamReader(stream, encode, true);
                        output = streamReader.ReadToEnd();
                        if (output.Contains("false"))
                        {
                            throw new Exception(output);
                        }
                        return commonFunction.JsonDeserializerString<BajajGetSKUDTO>(output);
                    }
                    catch (WebException WebEx)
                    {
                        output = new System.IO.StreamReader(WebEx.Response.GetResponseStream()).ReadToEnd();
                        throw new Exception(output);
                    }
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Calls the new-listing SKU endpoint with the same headers and false-substring rule as the
        /// other SKU calls. The only other difference is the shape of the body.
        /// </summary>
        public BajajGetSKUDTO GetBajajNewListingSKUDetails(LoginDTO LoginDTO)
        {
            try
            {
                ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
                try
                {
                    var Access_key_ID_Encrypted = "<access-key-id>";
                    var Market_PlaceID_Encrypted = "<market-place-id>";
                    var Secret_Access_Key_Encrypted = "<secret-access-key>";
                    var DealersGroupId = "32";
                    var URlBajajStock = commonFunction.ReadValueFromCommonConfig("HigherFinanceMallUrl") + "/dps/web/api/getnewlistingskudetails";
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    var httpRequest = (HttpWebRequest)WebRequest.Create(URlBajajStock);
                    httpRequest.Method = "POST";
                    httpRequest.Accept = "*/*";
                    httpRequest.ContentType = "application/json";
                    httpRequest.Timeout = 600000;
                    httpRequest.Headers.Add("Acceskeyid", Access_key_ID_Encrypted);
                    httpRequest.Headers.Add("MarketPlaceId", Market_PlaceID_Encrypted);
                    httpRequest.Headers.Add("SecretAccessKey", Secret_Access_Key_Encrypted);
                    // Here the group code and page sit inside a block introduced by the word data,
                    // giving the text { data { "groupcode":"32", "page": "1" } } over several
                    // lines after the quote replacement.
                    string values = @"{
 data {
'groupcode':'" + DealersGroupId + "'," + "\r\n" + "'page': '1'" + "\r\n" + @"}
}";
                    values = values.Replace("'", "\"");
                    var data = Encoding.UTF8.GetBytes(values);
                    var dataBytes = UTF8Encoding.UTF8.GetBytes(values);
                    httpRequest.ContentLength = dataBytes.Length;

                    var requestStream = httpRequest.GetRequestStream();
                    requestStream.Write(data, 0, data.Length);
                    requestStream.Close();
                    string output = "";
                    try
                    {
                        HttpWebResponse response = (HttpWebResponse)httpRequest.GetResponse();
                        var statusCode = response.StatusDescription;
                        Stream stream = response.GetResponseStream();
                        Encoding encode = System.Text.Encoding.GetEncoding(1252);
                        StreamReader streamReader = new System.IO.StreamReader(stream, encode, true);
                        output = streamReader.ReadToEnd();
                        if (output.Contains("false"))
                        {
                            throw new Exception(output);
                        }
                        return commonFunction.JsonDeserializerString<BajajGetSKUDTO>(output);
                    }
                    catch (WebException WebEx)
                    {
                        output = new System.IO.StreamReader(WebEx.Response.GetResponseStream()).ReadToEnd();
                        throw new Exception(output);
                    }
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// Serializes the caller's inventory request, posts it to the marketplace's
        /// inventory-update endpoint with the access headers, and parses the reply as
        /// BajajInventoryDTO. Here the check is inverted compared with the SKU calls: the reply
        /// must contain the text success, or it is thrown as an Exception holding the raw response.
        /// </summary>
        public BajajInventoryDTO GetBajajInventory(BajajInPutInventoryDTO BajajInPutInventoryDTO, LoginDTO LoginDTO)
        {
            try
            {
                ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
                try
                {
                    var Access_key_ID_Encrypted = "<access-key-id>";
                    var Market_PlaceID_Encrypted = "<market-place-id>";
                    var Secret_Access_Key_Encrypted = "<secret-access-key>";
                    var URlBajajStock = commonFunction.ReadValueFromCommonConfig("HigherFinanceMallUrl") + "/dps/web/api/updateinventorypricestatus";
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    var httpRequest = (HttpWebRequest)WebRequest.Create(URlBajajStock);
                    httpRequest.Method = "POST";
                    httpRequest.Accept = "*/*";
                    httpRequest.ContentType = "application/json";
                    httpRequest.Timeout = 600000;
                    httpRequest.Headers.Add("Acceskeyid", Access_key_ID_Encrypted);
                    httpRequest.Headers.Add("MarketPlaceId", Market_PlaceID_Encrypted);
                    httpRequest.Headers.Add("SecretAccessKey", Secret_Access_Key_Encrypted);
                    var requestJson = commonFunction.SerializeJosn(BajajInPutInventoryDTO);
                    var data = Encoding.UTF8.GetBytes(requestJson);
                    var dataBytes = UTF8Encoding.UTF8.GetBytes(requestJson);
                    httpRequest.ContentLength = dataBytes.Length;

                    var requestStream = httpRequest.GetRequestStream();
                    requestStream.Write(data, 0, data.Length);
                    requestStream.Close();
                    string output = "";
                    try
                    {
                        HttpWebResponse response = (HttpWebResponse)httpRequest.GetResponse();
                        var statusCode = response.StatusDescription;
                        Stream stream = response.GetResponseStream();
                        Encoding encode = System.Text.Encoding.GetEncoding(1252);
                        StreamReader streamReader = new System.IO.StreamReader(stream, encode, true);
                        output = streamReader.ReadToEnd();
                        // A substring test, so the reply passes as long as success appears
                        // anywhere in it.
                        if (!output.Contains("success"))
                        {
                            throw new Exception(output);
                        }
                        return commonFunction.JsonDeserializerString<BajajInventoryDTO>(output);
                    }
                    catch (WebException WebEx)
                    {
                        output = new System.IO.StreamReader(WebEx.Response.GetResponseStream()).ReadToEnd();
                        throw new Exception(output);
                    }
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Wraps one SKU's price and stock in an inventory request for the given dealer group and
        /// seller. It sends the request through GetBajajInventory and returns the parsed reply
        /// serialized back to JSON.
        /// </summary>
        public string PostBajajInventory(string DealerId, string SellerId, string BajajSKU, string Price,
                                         string Stock, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            BajajInventoryDTO BajajInventoryDTO = new BajajInventoryDTO();
            BajajInPutInventoryDTO BajajInPutInventoryDTO = new BajajInPutInventoryDTO();
            BajajInPutInventoryItemDTO InventoryItem = new BajajInPutInventoryItemDTO();
            try
            {
                BajajInPutInventoryDTO.dealer_grpid = DealerId;
                BajajInPutInventoryDTO.seller_id = SellerId;
                BajajInPutInventoryDTO.data = new List<BajajInPutInventoryItemDTO>();
                InventoryItem.sku = BajajSKU;
                InventoryItem.price_value = Price;
                // Stock is parsed with Convert.ToDecimal in the current culture. Non-numeric text
                // throws a FormatException before any request is sent, while Price is passed on as
                // the text given.
                InventoryItem.stock_value = Convert.ToDecimal(Stock);
                // Each item is sent with status 1. The request always carries exactly this one
                // item.
                InventoryItem.status = 1;
                BajajInPutInventoryDTO.data.Add(InventoryItem);
                BajajInventoryDTO = GetBajajInventory(BajajInPutInventoryDTO, LoginDTO);
                return commonFunction.SerializeJosn(BajajInventoryDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                // The returned JSON string was built before this block runs, so clearing these
                // locals has no effect on the result.
                commonFunction = null;
                BajajInventoryDTO = null;
                BajajInPutInventoryDTO = null;
                InventoryItem = null;
            }
        }

    }
}
