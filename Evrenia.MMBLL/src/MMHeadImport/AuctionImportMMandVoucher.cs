/*
 * Turns an auction sales workbook, and separately an auction payment workbook, into ERP import
 * files and passes them to the ERP importers. Each entry point reads the Excel file from the
 * attachment folder and bulk-copies its rows into a per-run copy of a dump table. It then runs SQL
 * batches in one DAL session that build temp tables of sales, brokerage, tea board and journal
 * lines, and selects them into export tables named with the run id. Those tables are committed,
 * read back through a separate connection, written as CSV files into a fresh folder and dropped,
 * and a background worker imports the folder, zips the results and mails them. The sales import
 * also refreshes the z_ tables keyed on buyer invoice and lot, and the payment import joins those
 * tables, so a lot must be imported as a sale before its payment.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Evrenia.AccountsBLL.VoucherImport;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.ServerConfig;
using Evrenia.FrameworkDAL.Poco.Event;
using TalraVia.DTO.MMHead;
using static Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO;
using AsyncFunc;


namespace Evrenia.MMBLL.MMHeadImport
{
   /// <summary>
   /// The class keeps no fields. Each method builds its own helpers, connection and DAL session,
   /// and the only data handed from the foreground method to its background worker is the
   /// MMHeadAsyncImportDTO, which holds the output folder, the login and the skip flag.
   /// </summary>
   public class AuctionImportMMandVoucher
   {
      /// <summary>
      /// Returns "" as soon as the background import has been started, so a normal return only
      /// means the CSV files were written; import results arrive later by mail and in the log. Any
      /// exception before that point rolls back the open session and is rethrown to the caller, and
      /// the finally block still drops the per-run dump table.
      /// </summary>
      public  string AuctionFileDumpinERP(string FileName,int IsPreProcess,int IsSkip,LoginDTO LoginDTO)
        {

            // One helper serves config reads, Excel parsing, placeholder substitution and CSV
            // conversion for the whole method; finally sets it to null.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();

            // Used for the bulk-copy connection string and for the reads and drops that run after
            // the session commit, outside the NHibernate session.
            ApplicationConnection applicationConnection = new ApplicationConnection();

            // Stays null until the first session opens, so the catch block can tell whether there
            // is anything to roll back.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;

            // Starts empty so that, if the GUID step never runs, the finally block sees "" and
            // skips the drop.
            string DumpTableid = "";

            // Carries the output folder, login and skip flag to the background ImportFiles call.
            MMHeadAsyncImportDTO MMHeadAsyncImportDTO = new MMHeadAsyncImportDTO();

            LoggingDTO LoggingDTO = new LoggingDTO();

            try
            {
                // A new GUID per call keeps simultaneous imports from colliding on table names.
                DumpTableid = Guid.NewGuid().ToString();

                // A 36-character GUID string loses its four hyphens and leaves 32 hex characters,
                // which are appended directly to names such as DUMPTEAAUCTION and DUMPAucSales,
                // because a hyphen cannot appear in an unquoted table name.
                DumpTableid = DumpTableid.Replace("-", "");


                // The three names must match the ":tableid", ":ouid" and ":preiodid" placeholders
                // in the SQL text exactly, including the spelling "preiodid"; each is paired by
                // position with the value in paramtervalues.
                string[] parameternames = { "tableid" , "ouid", "preiodid"};

                // Order must follow parameternames: the run id, then the login's work OU id, then
                // its work period id. The OU and period values narrow every export query to one
                // organisation unit and one period row.
                object[] paramtervalues = { DumpTableid , LoginDTO.WorkOUId , LoginDTO.WorkPeriodId};

                // This first session only creates the empty dump table and commits it; a fresh
                // session is opened after the bulk copy for the SQL steps.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                string strqry = "";

                // SELECT INTO with WHERE 1<>1 creates an empty copy of DUMPTEAAUCTION's columns.
                // The GUID suffix, with hyphens removed so it fits in an identifier, gives each
                // run its own table, so parallel imports do not share rows.
                strqry = @"SELECT * INTO DUMPTEAAUCTION:tableid FROM  DUMPTEAAUCTION WHERE 1<>1";
                // Substitution turns "DUMPTEAAUCTION:tableid" into DUMPTEAAUCTION followed by the
                // 32-character id, the same name the bulk copy targets below.
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                IGenericLazyLoadingFrameDAL.ExceuteQuery(strqry, LoginDTO);
                // Committed before the bulk copy because SqlBulkCopy opens its own connection and
                // needs the new table to already exist.
                IGenericLazyLoadingFrameDAL.Commit();

                // The workbook must already sit in the AttachmentFolder under the "LogPath" config
                // value; FileName is appended exactly as given, with no separator added between
                // folder and name.
                string AttachmentPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                string XLSXFilewithPath = AttachmentPath + FileName;

                // The workbook is turned into JSON first and then into a DataSet; only
                // exceldata.Tables[0] is read below.
                String json = commonFunctionFrameDAL.ReadExcelIntoJson(XLSXFilewithPath, LoginDTO);

                // Every lookup in the loop below uses header text such as "Buyer Tax  Invoice No",
                // so the DataSet's first table must carry columns under those names for any field
                // to be read.
                System.Data.DataSet exceldata = commonFunctionFrameDAL.JsonToDataSetNew(json, LoginDTO);


                // This table is the bulk-copy source. Its column names are the source names in the
                // ColumnMappings below, and its int and decimal columns make the bulk copy send
                // numbers rather than text for those fields.
                System.Data.DataTable dataTable = new System.Data.DataTable();


                // Column names keep the workbook's double spaces, as in "Buyer Tax  Invoice No"; a
                // single space here would no longer match the row assignments and the source name
                // in the column mapping.
                dataTable.Columns.Add("Buyer Tax  Invoice No", typeof(string));
                dataTable.Columns.Add("Invoice Date", typeof(string));
                dataTable.Columns.Add("AUC_CENTRE", typeof(string));
                dataTable.Columns.Add("BROKER GST NUMBER", typeof(string));
                dataTable.Columns.Add("BRK_NAME", typeof(string));
                dataTable.Columns.Add("SALE_FOR", typeof(string));
                dataTable.Columns.Add("TEA_TYPE", typeof(string));
                dataTable.Columns.Add("SALE_TYPE", typeof(string));
                dataTable.Columns.Add("SALE_NO", typeof(string));
                dataTable.Columns.Add("PROMPT_DT", typeof(string));
                dataTable.Columns.Add("Mark", typeof(string));
                dataTable.Columns.Add("Broker Tax  Invoice No", typeof(string));
                // Stored as a plain percentage number, for example 1.5 for 1.5%, because the
                // brokerage SQL divides it by 100.
                dataTable.Columns.Add("Brokerage Rate", typeof(decimal));
                // Kept as the cell's text with no "%" stripping, unlike Brokerage Rate. The
                // brokerage SQL multiplies it by nett kilograms rounded to whole kilograms, so the
                // text must be something SQL Server can turn into a number.
                dataTable.Columns.Add("Service Charges Rate", typeof(string));
                // Lot Money is an amount, not a rate: it becomes the value of the slno 3 broker
                // line directly, with quantity 1.
                dataTable.Columns.Add("Lot Money", typeof(decimal));
                dataTable.Columns.Add("Tea Board  Tax  Invoice No", typeof(string));
                // Rate per kilogram for the tea board charge, later multiplied by nett kilograms
                // rounded to whole kilograms and rounded to two places.
                dataTable.Columns.Add("Tea BoardCharges Rate", typeof(decimal));
                dataTable.Columns.Add("TCS", typeof(string));
                dataTable.Columns.Add("Warehouse GST No.", typeof(string));
                dataTable.Columns.Add("Warehouse Name", typeof(string));
                dataTable.Columns.Add("Warehouse Tax  Invoice No", typeof(string));
                dataTable.Columns.Add("WAREHOUSE Charges", typeof(decimal));
                dataTable.Columns.Add("Garden INVOICE_NO", typeof(string));
                dataTable.Columns.Add("GRADE", typeof(string));
                dataTable.Columns.Add("LOT_NO", typeof(string));
                dataTable.Columns.Add("CUSTOMER GST NUMBER", typeof(string));
                dataTable.Columns.Add("BUY_NAME", typeof(string));
                // Integer column; a bag count that failed to parse arrives here as 0 rather than
                // DBNull.
                dataTable.Columns.Add("NUM_BAGS", typeof(int));
                dataTable.Columns.Add("SAMPLE", typeof(decimal));
                dataTable.Columns.Add("PRICE_KG", typeof(decimal));
                dataTable.Columns.Add("IRN_Number", typeof(string));
                dataTable.Columns.Add("Ack_number", typeof(string));
                dataTable.Columns.Add("Ack_date", typeof(string));
                // TDS rate as a percentage; TDSValue is worked out from it after the bulk copy as
                // round(item value × TDS / 100, 2).
                dataTable.Columns.Add("TDS", typeof(decimal));
                dataTable.Columns.Add("Nett Kgs", typeof(decimal));
                dataTable.Columns.Add("item Value", typeof(decimal));
                dataTable.Columns.Add("Bill Amount", typeof(decimal));
                dataTable.Columns.Add("our lotnumber", typeof(string));
                dataTable.Columns.Add("brokerageBillValue", typeof(decimal));
                dataTable.Columns.Add("TeaBoardBillValue", typeof(decimal));
                dataTable.Columns.Add("WHBillValue", typeof(decimal));
                dataTable.Columns.Add("TDSValue", typeof(decimal));
                dataTable.Columns.Add("TCSValue", typeof(decimal));
                // FACTORY is the key for the store-dimension lookup in every export query and part
                // of the grouping of broker and tea board invoice totals, so it should hold a
                // store code.
                dataTable.Columns.Add("FACTORY", typeof(string));


                // Every field is read in its own try block. A missing column or an unparsable
                // value leaves that field at its default ("" or 0) instead of rejecting the row. A
                // row with nothing readable is therefore still inserted with blanks and zeros.
                foreach (System.Data.DataRow item in exceldata.Tables[0].Rows)
                {
                    #region Column Variable
                    // Every field variable is re-initialised for each row, so a value parsed from
                    // one row never carries into the next when a later cell fails.
                    string BuyerTaxInvoiceNo = "";
                    string InvoiceDate = "";
                    string aUC_CENTRE = "";
                    string bROKER_GST_NUMBER = "";
                    string bRK_NAME = "";
                    string SALE_FOR = "";
                    string tEA_TYPE = "";
                    string sALE_TYPE = "";
                    string sALE_NO = "";
                    string pROMPT_DT = "";
                    string mARK = "";
                    string bROKER_TAX_INVOICE_NO = "";
                    decimal bROKERAGE_RATE = 0;
                    string sERVICE_CHARGES_RATE = "";
                    decimal lOT_MONEY = 0;
                    string tEA_BOARD_TAX_INVOICE_NO = "";
                    decimal tEA_BOARDCHARGES_RATE = 0;
                    decimal tCS = 0;
                    string wAREHOUSE_GST_NO = "";
                    string wAREHOUSE_NAME = "";
                    string wAREHOUSE_TAX_INVOICE_NO = "";
                    decimal wAREHOUSE_CHARGES = 0;
                    string gARDEN_INVOICE_NO = "";
                    string gRADE = "";
                    string lOT_NO = "";
                    string cUSTOMER_GST_NUMBER = "";
                    string bUY_NAME = "";
                    int nUM_BAGS = 0;
                    decimal sAMPLE = 0;
                    decimal pRICE_KG = 0;
                    string iRN_NUMBER = "";
                    string aCK_NUMBER = "";
                    string aCK_DATE = "";
                    decimal tDS = 0;
                    decimal nETT_KGS = 0;
                    decimal iTEM_VALUE = 0;
                    decimal bILL_AMOUNT = 0;
                    string oUR_LOTNUMBER = "";
                    decimal brokerageBillValue = 0;
                    decimal TeaBoardBillValue = 0;
                    decimal WHBillValue = 0;
                    decimal TDSValue = 0;
                    decimal TCSValue = 0;
                    string factory = "";


                    #endregion

                    #region
                    //VALUES COPY

                    try
                    {
                        // A missing column makes the DataRow indexer throw ArgumentException, and
                        // a DBNull cell becomes "" through Convert.ToString, so either way the
                        // field ends up as an empty string.
                        BuyerTaxInvoiceNo = System.Convert.ToString(item["Buyer Tax  Invoice No"]);
                    }
                    catch
                    {}

                    try
                    {
                        // The date cell is read as an Excel serial number and formatted as
                        // dd-MMM-yyyy. A cell that arrives as text fails the conversion and leaves
                        // the date empty.
                        InvoiceDate = System.DateTime.FromOADate(Convert.ToDouble(item["Invoice Date"])).ToString("dd-MMM-yyyy");
                    }
                    catch
                    {}

                    try
                    {
                        // The auction centre must match z_auctioncentre.auc_Centre exactly for the
                        // row to survive the joins that build the sales, brokerage and tea board
                        // lines; its statecode also selects the tax account codes in the journal
                        // vouchers.
                        aUC_CENTRE = System.Convert.ToString(item["AUC_CENTRE"]);
                    }
                    catch
                    { }

                    try
                    {
                        // The first two characters of the broker GSTIN are compared with the
                        // centre's statecode to choose between 9% + 9% and 18% IGST on brokerage,
                        // service charge and lot money. A blank value gives '' in SQL, which never
                        // equals a statecode, so those lines fall to IGST.
                        bROKER_GST_NUMBER = System.Convert.ToString(item["BROKER GST NUMBER"]);
                    }
                    catch
                    { }

                    try
                    {
                        // The broker name is used as the party code of the broker invoice and
                        // looked up in MPARTY by PARTYCODE; when no party has that code, the
                        // brokerage export shows 'NA' for party and branch.
                        bRK_NAME = System.Convert.ToString(item["BRK_NAME"]);
                    }
                    catch
                    { }

                    try
                    {
                        SALE_FOR = System.Convert.ToString(item["SALE_FOR"]);
                    }
                    catch
                    { }

                    try
                    {
                        tEA_TYPE = System.Convert.ToString(item["TEA_TYPE"]);
                    }
                    catch
                    { }

                    try
                    {
                        sALE_TYPE = System.Convert.ToString(item["SALE_TYPE"]);
                    }
                    catch
                    { }

                    try
                    {
                        // SALE_NO becomes the reference number of the brokerage and tea board
                        // detail lines and, through MAX, the narration of their journal vouchers.
                        sALE_NO = System.Convert.ToString(item["SALE_NO"]);
                    }
                    catch
                    { }

                    try
                    {
                        // Looked up as "Prompt_DT" while the table built above names it PROMPT_DT.
                        // DataColumnCollection falls back to a case-insensitive match when there
                        // is no exact one, so a workbook header of either case is found.
                        pROMPT_DT = System.DateTime.FromOADate(Convert.ToDouble(item["Prompt_DT"])).ToString("dd-MMM-yyyy"); ;
                    }
                    catch
                    { }

                    try
                    {
                        // Mark becomes part of the fallback item code '***' + mark in the sales
                        // lines when the garden invoice number has no lot in tlot.
                        mARK = System.Convert.ToString(item["Mark"]);
                    }
                    catch
                    { }

                    try
                    {
                        // The broker tax invoice number is the voucher number of the brokerage
                        // lines; every lot sharing it is billed as one broker invoice and receives
                        // one total.
                        bROKER_TAX_INVOICE_NO = System.Convert.ToString(item["Broker Tax  Invoice No"]);
                    }
                    catch
                    { }

                    try
                    {
                        string a = System.Convert.ToString(item["Brokerage Rate"]);
                        // A trailing "%" is removed before parsing, so "1.5%" becomes 1.5.
                        bROKERAGE_RATE =Convert.ToDecimal(a.Replace("%",""));
                    }
                    catch
                    { }

                    try
                    {
                        sERVICE_CHARGES_RATE = System.Convert.ToString(item["Service Charges Rate"]);
                    }
                    catch
                    { }

                    try
                    {
                        string a = System.Convert.ToString(item["Lot Money"]);
                        // Convert.ToDecimal(string) parses with the current culture; an empty or
                        // non-numeric cell throws and leaves lot money at 0. The slno 3 row still
                        // exists for the lot, but its zero-value journal line is filtered out.
                        lOT_MONEY = System.Convert.ToDecimal(a);
                    }
                    catch
                    { }

                    try
                    {
                        // The tea board invoice number groups tea board lines into one invoice;
                        // lines whose number is "0" are kept out of the tea board purchase export,
                        // though they still go into the tea board voucher.
                        tEA_BOARD_TAX_INVOICE_NO = System.Convert.ToString(item["Tea Board  Tax  Invoice No"]);
                    }
                    catch
                    { }

                    try
                    {
                        string a = System.Convert.ToString(item["Tea BoardCharges Rate"]);
                        // A tea board rate of 0 gives a zero charge and zero taxes, so the tea
                        // board voucher drops all of its debit lines for that lot.
                        tEA_BOARDCHARGES_RATE = System.Convert.ToDecimal(a);
                    }
                    catch
                    { }

                    try
                    {
                        string a= System.Convert.ToString(item["TCS"]);
                        // TCS is a percentage rate; after the bulk copy the SQL sets TCSValue to
                        // round(item value × TCS / 100, 2), and the payment voucher uses that
                        // value for its TCS line.
                        tCS = System.Convert.ToDecimal(a);
                    }
                    catch
                    { }

                    try
                    {
                        wAREHOUSE_GST_NO = System.Convert.ToString(item["Warehouse GST No."]);
                    }
                    catch
                    { }

                    try
                    {
                        wAREHOUSE_NAME = System.Convert.ToString(item["Warehouse Name"]);
                    }
                    catch
                    { }

                    try
                    {
                        wAREHOUSE_TAX_INVOICE_NO = System.Convert.ToString(item["Warehouse Tax  Invoice No"]);
                    }
                    catch
                    { }

                    try
                    {
                        string a = System.Convert.ToString(item["WAREHOUSE Charges"]);
                        wAREHOUSE_CHARGES = System.Convert.ToDecimal(a);
                    }
                    catch
                    { }

                    try
                    {
                        // The garden invoice number is matched to tlot.LOTNUMBER to find the item,
                        // forms the first half of the sales reference number and becomes the batch
                        // serial number in the sales export.
                        gARDEN_INVOICE_NO = System.Convert.ToString(item["Garden INVOICE_NO"]);
                    }
                    catch
                    { }

                    try
                    {
                        // Read as "Grade"; the case-insensitive fallback of the column lookup also
                        // finds a "GRADE" header.
                        gRADE = System.Convert.ToString(item["Grade"]);
                    }
                    catch
                    { }

                    try
                    {
                        // LOT_NO and the buyer invoice number together are the key that links a
                        // workbook row to its brokerage and tea board detail rows, to the z_
                        // tables and later to payment rows.
                        lOT_NO = System.Convert.ToString(item["LOT_NO"]);
                    }
                    catch
                    { }

                    try
                    {
                        // The customer GSTIN drives the sales GST split and is the only key used
                        // to find the buying party, through maddress.GSTIN in the sales export.
                        cUSTOMER_GST_NUMBER = System.Convert.ToString(item["CUSTOMER GST NUMBER"]);
                    }
                    catch
                    { }

                    try
                    {
                        bUY_NAME = System.Convert.ToString(item["BUY_NAME"]);
                    }
                    catch
                    { }

                    try
                    {

                        string a = System.Convert.ToString(item["NUM_BAGS"]);
                        // The text is parsed as a whole number, so "12" gives 12 but "12.0" or
                        // "12.5" throws FormatException and leaves the bag count at 0.
                        nUM_BAGS = Convert.ToInt32(a);
                    }
                    catch
                    { }

                    try
                    {
                        string a = System.Convert.ToString(item["SAMPLE"]);
                        // SAMPLE becomes the Free quantity on the sales line.
                        sAMPLE = Convert.ToDecimal(a);
                    }
                    catch
                    { }

                    try
                    {
                        string a = System.Convert.ToString(item["PRICE_KG"]);
                        // Price per kilogram becomes the sales rate. In the sales export
                        // BasicValue is Quantity × rate, so 1234.6 kg at 250 gives 308650.0,
                        // independent of the item Value column.
                        pRICE_KG = Convert.ToDecimal(a);
                    }
                    catch
                    { }

                    try
                    {
                        iRN_NUMBER = System.Convert.ToString(item["IRN_Number"]);
                    }
                    catch
                    { }

                    try
                    {
                        aCK_NUMBER = System.Convert.ToString(item["Ack_number"]);
                    }
                    catch
                    { }

                    try
                    {
                        aCK_DATE = System.DateTime.FromOADate(Convert.ToDouble(item["Ack_date"])).ToString("dd-MMM-yyyy");
                    }
                    catch
                    { }

                    try
                    {
                        string a = System.Convert.ToString(item["TDS"]);
                        // TDS may also carry "%"; it is stripped the same way. TCS is parsed
                        // without stripping, so a "%" there leaves it at 0.
                        tDS = Convert.ToDecimal(a.Replace("%",""));
                    }
                    catch
                    { }

                    try
                    {
                        // The workbook's NETT QTY, NETT VALUE and T.VALUE columns feed Nett Kgs,
                        // item Value and Bill Amount.
                        string a = System.Convert.ToString(item["NETT QTY"]);
                        // Nett Kgs is the sales quantity and, rounded to whole kilograms, the
                        // quantity for both the service charge and the tea board charge.
                        nETT_KGS = Convert.ToDecimal(a);
                    }
                    catch
                    { }

                    try
                    {
                        string a = System.Convert.ToString(item["NETT VALUE"]);
                        // item Value is the taxable sales value and the base for brokerage and for
                        // the TDS and TCS values.
                        iTEM_VALUE = Convert.ToDecimal(a);
                    }
                    catch
                    { }

                    try
                    {
                        string a = System.Convert.ToString(item["T.VALUE"]);
                        // The bill amount is the buyer's bill total. It is used for the sales bill
                        // allocation and as the credit line of a payment, and it is not compared
                        // with item value plus tax anywhere in this code.
                        bILL_AMOUNT = Convert.ToDecimal(a);
                    }
                    catch
                    { }

                    try
                    {
                        // Our lot number is the garden invoice number. The sales SQL also joins
                        // tlot on the garden invoice.
                        oUR_LOTNUMBER = gARDEN_INVOICE_NO;
                    }
                    catch
                    { }


                    try
                    {
                        factory = System.Convert.ToString(item["FACTORY"]);
                    }
                    catch
                    { }






                    // NewRow gives a row with this table's schema; it belongs to the table only
                    // after Rows.Add below.
                    System.Data.DataRow dr = dataTable.NewRow();

                    // Every column is assigned, so no column is left DBNull: numeric failures go
                    // in as 0 and text failures as "".
                    dr["Buyer Tax  Invoice No"] = BuyerTaxInvoiceNo;
                    dr["Invoice Date"] = InvoiceDate;
                    dr["AUC_CENTRE"] = aUC_CENTRE;
                    dr["BROKER GST NUMBER"] = bROKER_GST_NUMBER;
                    dr["BRK_NAME"] = bRK_NAME;
                    dr["SALE_FOR"] = SALE_FOR;
                    dr["TEA_TYPE"] = tEA_TYPE;
                    dr["SALE_TYPE"] = sALE_TYPE;
                    dr["SALE_NO"] = sALE_NO;
                    dr["PROMPT_DT"] = pROMPT_DT;
                    dr["Mark"] = mARK;
                    dr["Broker Tax  Invoice No"] = bROKER_TAX_INVOICE_NO;
                    dr["Brokerage Rate"] = bROKERAGE_RATE;
                    dr["Service Charges Rate"] = sERVICE_CHARGES_RATE;
                    dr["Lot Money"] = lOT_MONEY;
                    dr["Tea Board  Tax  Invoice No"] = tEA_BOARD_TAX_INVOICE_NO;
                    dr["Tea BoardCharges Rate"] = tEA_BOARDCHARGES_RATE;
                    dr["TCS"] = tCS;
                    dr["Warehouse GST No."] = wAREHOUSE_GST_NO;
                    dr["Warehouse Name"] = wAREHOUSE_NAME;
                    dr["Warehouse Tax  Invoice No"] = wAREHOUSE_TAX_INVOICE_NO;
                    dr["WAREHOUSE Charges"] = wAREHOUSE_CHARGES;
                    dr["Garden INVOICE_NO"] = gARDEN_INVOICE_NO;
                    dr["GRADE"] = gRADE;
                    dr["LOT_NO"] = lOT_NO;
                    dr["CUSTOMER GST NUMBER"] = cUSTOMER_GST_NUMBER;
                    dr["BUY_NAME"] = bUY_NAME;
                    dr["NUM_BAGS"] = nUM_BAGS;
                    dr["SAMPLE"] = sAMPLE;
                    dr["PRICE_KG"] = pRICE_KG;
                    dr["IRN_Number"] = iRN_NUMBER;
                    dr["Ack_number"] = aCK_NUMBER;
                    dr["Ack_date"] = aCK_DATE;
                    dr["TDS"] = tDS;
                    dr["Nett Kgs"] = nETT_KGS;
                    dr["item Value"] = iTEM_VALUE;
                    dr["Bill Amount"] = bILL_AMOUNT;
                    dr["our lotnumber"] = oUR_LOTNUMBER;
                    // These computed values start at 0 and are filled in by the SQL steps after
                    // the bulk copy.
                    dr["brokerageBillValue"] = brokerageBillValue;
                    dr["TeaBoardBillValue"] = TeaBoardBillValue;
                    dr["WHBillValue"] = WHBillValue;
                    dr["TDSValue"] = TDSValue;
                    dr["TCSValue"] = TCSValue;
                    dr["FACTORY"] = factory;

                    dataTable.Rows.Add(dr);
                    #endregion
                }

                // The bulk copy needs a plain SQL Server connection string, so one is built from
                // the login's server configuration instead of reusing the NHibernate session.
                ServerConfigDTO serverConfigDTO = applicationConnection.MakeDBConnection(LoginDTO);
                string ConnectionString = applicationConnection.FormConnectionString(serverConfigDTO.ServerIP,
                  serverConfigDTO.DbType, serverConfigDTO.DatabaseName, serverConfigDTO.DatabaseUserId,
                  serverConfigDTO.DatabasePassword, serverConfigDTO.DatabasePort, "");

                var strConnectionstring = ConnectionString;
                // SqlBulkCopy opens its own connection from the string and disposes of it at the
                // end of the using block. The copied rows are not part of the session's
                // transaction and are not undone by the Rollback in the catch block; the finally
                // block drops the whole table instead.
                using (System.Data.SqlClient.SqlBulkCopy bulkCopy = new SqlBulkCopy(strConnectionstring))
                {

                    // The destination name must match the table created from
                    // DUMPTEAAUCTION:tableid above, which is the same prefix plus the same id.
                    bulkCopy.DestinationTableName = "DUMPTEAAUCTION" + DumpTableid;

                    // Destination names must match the table's columns exactly, including the
                    // double spaces inside names such as "BUYER TAX  INVOICE NO".
                    bulkCopy.ColumnMappings.Add("Buyer Tax  Invoice No", "BUYER TAX  INVOICE NO");
                    bulkCopy.ColumnMappings.Add("Invoice Date", "INVOICE DATE");
                    bulkCopy.ColumnMappings.Add("AUC_CENTRE", "AUC_CENTRE");
                    bulkCopy.ColumnMappings.Add("BROKER GST NUMBER", "BROKER GST NUMBER");
                    bulkCopy.ColumnMappings.Add("BRK_NAME", "BRK_NAME");
                    bulkCopy.ColumnMappings.Add("SALE_FOR", "SALE_FOR");
                    bulkCopy.ColumnMappings.Add("TEA_TYPE", "TEA_TYPE");
                    bulkCopy.ColumnMappings.Add("SALE_TYPE", "SALE_TYPE");
                    bulkCopy.ColumnMappings.Add("SALE_NO", "SALE_NO");
                    bulkCopy.ColumnMappings.Add("PROMPT_DT", "PROMPT_DT");
                    bulkCopy.ColumnMappings.Add("Mark", "MARK");
                    bulkCopy.ColumnMappings.Add("Broker Tax  Invoice No", "BROKER TAX  INVOICE NO");
                    bulkCopy.ColumnMappings.Add("Brokerage Rate", "BROKERAGE RATE");
                    bulkCopy.ColumnMappings.Add("Service Charges Rate", "SERVICE CHARGES RATE");
                    bulkCopy.ColumnMappings.Add("Lot Money", "LOT MONEY");
                    bulkCopy.ColumnMappings.Add("Tea Board  Tax  Invoice No", "TEA BOARD  TAX  INVOICE NO");
                    bulkCopy.ColumnMappings.Add("Tea BoardCharges Rate", "TEA BOARDCHARGES RATE");
                    bulkCopy.ColumnMappings.Add("TCS", "TCS");
                    bulkCopy.ColumnMappings.Add("Warehouse GST No.", "WAREHOUSE GST NO.");
                    bulkCopy.ColumnMappings.Add("Warehouse Name", "WAREHOUSE NAME");
                    bulkCopy.ColumnMappings.Add("Warehouse Tax  Invoice No", "WAREHOUSE TAX  INVOICE NO");
                    bulkCopy.ColumnMappings.Add("WAREHOUSE Charges", "WAREHOUSE CHARGES");
                    bulkCopy.ColumnMappings.Add("Garden INVOICE_NO", "GARDEN INVOICE_NO");
                    bulkCopy.ColumnMappings.Add("GRADE", "GRADE");
                    bulkCopy.ColumnMappings.Add("LOT_NO", "LOT_NO");
                    bulkCopy.ColumnMappings.Add("CUSTOMER GST NUMBER", "CUSTOMER GST NUMBER");
                    bulkCopy.ColumnMappings.Add("BUY_NAME", "BUY_NAME");
                    bulkCopy.ColumnMappings.Add("NUM_BAGS", "NUM_BAGS");
                    bulkCopy.ColumnMappings.Add("SAMPLE", "SAMPLE");
                    bulkCopy.ColumnMappings.Add("PRICE_KG", "PRICE_KG");
                    bulkCopy.ColumnMappings.Add("IRN_Number", "IRN_NUMBER");
                    bulkCopy.ColumnMappings.Add("Ack_number", "ACK_NUMBER");
                    bulkCopy.ColumnMappings.Add("Ack_date", "ACK_DATE");
                    bulkCopy.ColumnMappings.Add("TDS", "TDS");
                    bulkCopy.ColumnMappings.Add("Nett Kgs", "NETT KGS");
                    bulkCopy.ColumnMappings.Add("item Value", "ITEM VALUE");
                    bulkCopy.ColumnMappings.Add("Bill Amount", "BILL AMOUNT");
                    bulkCopy.ColumnMappings.Add("our lotnumber", "OUR LOTNUMBER");
                    // The computed columns are mapped too, so the dump table starts with 0 in them
                    // and rows that a later UPDATE does not match keep 0 instead of NULL.
                    bulkCopy.ColumnMappings.Add("brokerageBillValue", "BROKERAGEBILLVALUE");
                    bulkCopy.ColumnMappings.Add("TeaBoardBillValue", "TEABOARDBILLVALUE");
                    bulkCopy.ColumnMappings.Add("WHBillValue", "WHBILLVALUE");
                    bulkCopy.ColumnMappings.Add("TDSValue", "TDSVALUE");
                    bulkCopy.ColumnMappings.Add("TCSValue", "TCSVALUE");
                    bulkCopy.ColumnMappings.Add("FACTORY", "FACTORY");



                   // A BatchSize of 0 sends all rows as a single batch.
                   bulkCopy.BatchSize = 0;
                    // No BulkCopyTimeout is set, so the library default applies to the whole
                    // write. Any error here jumps to the catch block, and the finally block still
                    // drops the dump table.
                    bulkCopy.WriteToServer(dataTable);

                    bulkCopy.Close();
                }

                // A new DAL session is opened for the SQL steps. All temp tables below belong to
                // it.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // Builds #salesDump, one sales line per workbook row. GST is chosen by comparing
                // the first two characters of the customer GSTIN with the auction centre's
                // statecode. When they match, SGST 2.5% and CGST 2.5% apply; otherwise IGST 5%
                // applies. Example: item value 10000 in the same state gives SGST 250.00 + CGST
                // 250.00 and ITEMBillValue 10500.00; in another state it gives IGST 500.00 and the
                // same total. Each tax is rounded to 2 places separately before adding. Rows whose
                // AUC_CENTRE has no row in z_auctioncentre are dropped, because that table is
                // joined through the WHERE clause. When the garden invoice number is not found in
                // tlot, the item code becomes '***' followed by the mark, so the line still
                // appears and the unknown item shows up in the downstream import.
                strqry = @" declare @TeaSGSTPER numeric(18,4)
            declare @TeaCGSTPER numeric(18,4)
            declare @TeaIGSTPER numeric(18,4)
            Declare @brokerageitemcode nvarchar(20)
            Declare @ServiceChargeitemcode nvarchar(20)
            Declare @lOTMONEYitemcode nvarchar(20)
            declare @TeaboardChargesitemcode nvarchar(20)
            declare @teaboardGSTState nvarchar(2)
            Declare @PurchaseType  nvarchar(20)
            Declare @SalesType  nvarchar(20)

            declare @TEABOARDNAME nvarchar(100)


            DECLARE @SERVICEsgSTpERCENT numeric(18,4)
            DECLARE @SERVICECgSTpERCENT numeric(18,4)
            DECLARE @SERVICEIgSTpERCENT numeric(18,4)

            dECLARE @JVTYPE NVARCHAR(20)
            DECLARE @TDSCODE NVARCHAR(20)
            DECLARE @TCSCODE NVARCHAR(20)


            set @brokerageitemcode = 'BROK'
            set @ServiceChargeitemcode = 'SERVCHG'
            set @LOTMONEYitemcode = 'LOTMONEY'
            SET @TEABOARDNAME = 'Tea Board of India'
            set @TeaboardChargesitemcode = 'TEABOARD'
            set @teaboardGSTState = '19'
            Set @SalesType = 'AUCTIONINV'
            Set @pURCHASETYPE = 'AUCTIONEXP'
            SET @JVTYPE = 'AUCTIONJV'
            SET @TDSCODE = 'TDSAC'
            SET @TCSCODE = 'TCSAC'


            set @TeaSGSTPER = 2.5
            set @TeaCGSTPER = 2.5
            set @TeaIGSTPER = 5
            SET @SERVICEsgSTpERCENT = 9
            SET @SERVICECgSTpERCENT = 9
            SET @SERVICEIgSTpERCENT = 18

             select 
             @SalesType TYPE,
             [Garden INVOICE_NO]+'/'+[LOT_NO] REFERENCENUMBER,
             1  entryslno,
             [Buyer Tax  Invoice No] number,
             [iNVOICE DATE] date,
             A.[CUSTOMER GST NUMBER] CustomerGSTNO,
             A.[AUC_CENTRE]   as StoreCode,
             A.[Garden INVOICE_NO] as LotNo,
             A.[LOT_NO]  as AllocationLOT_NO,
             A.[Bill Amount] as BillAmount,
             A.FACTORY       as Factory,
             1  slno,
             case when isnull(i.itemid,-1) = -1 then '***'+[mark] else i.itemcode end   itemcode,
             b.AccountCode,
             [NUM_BAGS] packquanity,
             [Sample] Free,
             [Nett Kgs] Quantity,
             [price_kg] rate,
             [item Value] itemValue, 
             case when left([CUSTOMER GST NUMBER],2) = b.statecode then  @TeaSGSTPER else 0 end sgstper,
             case when left([CUSTOMER GST NUMBER],2) = b.statecode then  @TeaCGSTPER else 0 end cgstper,
             case when left([CUSTOMER GST NUMBER],2) <> b.statecode then  @TeaiGSTPER else 0 end igstper,
             round([item Value] *
             case when left([CUSTOMER GST NUMBER], 2) = b.statecode  then  @TeaSGSTPER else 0 end / 100.0, 2) SGST,
             round([item Value]*
             case when left([CUSTOMER GST NUMBER],2) = b.statecode then  @TeacGSTPER else 0 end/100.0,2) cGST,
             round([item Value]*
             case when left([CUSTOMER GST NUMBER],2) <> b.statecode then  @TeaiGSTPER else 0 end/100.0,2) IGST,
 
             [item Value] +
             round([item Value]*
             case when left([CUSTOMER GST NUMBER],2) = b.statecode then  @TeaSGSTPER else 0 end/100.0,2)  +
             round([item Value]*
             case when left([CUSTOMER GST NUMBER],2) = b.statecode then  @TeacGSTPER else 0 end/100.0,2) +
             round([item Value]*
             case when left([CUSTOMER GST NUMBER],2) <> b.statecode then  @TeaiGSTPER else 0 end/100.0,2) 
             ITEMBillValue,
             a.[TCS]  as TCS,
             a.[TDS]  as TDS


             into #salesDump
              from 
             dumpteaauction:tableid a
             left outer join tlot l on(A.[Garden INVOICE_NO] = l.LOTNUMBER)
             left outer join mitem i on(l.ITEMID = i.itemid),
             z_auctioncentre b
             where
               a.AUC_CENTRE = b.auc_Centre
";
                // REFERENCENUMBER is garden invoice + '/' + lot number, the voucher number is the
                // buyer invoice number, and TCS and TDS are carried as rates. A blank customer
                // GSTIN reaches SQL as '' because the loop stores "" for a missing cell; ''
                // differs from any statecode, so such a line is taxed as IGST 5%.
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                // T-SQL variables last for one batch only, so each later batch declares again the
                // rates and codes it needs; #salesDump, being a session temp table, stays
                // available to the later exports that use this same session.
                IGenericLazyLoadingFrameDAL.ExceuteQuery(strqry, LoginDTO);


                // Builds three expense lines per lot for the broker invoice. slno 1 is brokerage,
                // round(item value × brokerage rate / 100, 2). slno 2 is the service charge, nett
                // kgs rounded to whole kgs × service rate. slno 3 is lot money as given. All three
                // take 9% SGST + 9% CGST when the broker GSTIN state prefix equals the centre's
                // statecode, else 18% IGST. Example: item value 50000 at rate 1 gives brokerage
                // 500.00 with SGST 45.00 and CGST 45.00. Nett 1234.6 kg at 0.10 gives 1235 × 0.10
                // = 123.50 service charge.
                strqry = @" declare @TeaSGSTPER numeric(18,4)
            declare @TeaCGSTPER numeric(18,4)
            declare @TeaIGSTPER numeric(18,4)
            Declare @brokerageitemcode nvarchar(20)
            Declare @ServiceChargeitemcode nvarchar(20)
            Declare @lOTMONEYitemcode nvarchar(20)
            declare @TeaboardChargesitemcode nvarchar(20)
            declare @teaboardGSTState nvarchar(2)
            Declare @PurchaseType  nvarchar(20)
            Declare @SalesType  nvarchar(20)

            declare @TEABOARDNAME nvarchar(100)


            DECLARE @SERVICEsgSTpERCENT numeric(18,4)
            DECLARE @SERVICECgSTpERCENT numeric(18,4)
            DECLARE @SERVICEIgSTpERCENT numeric(18,4)

            dECLARE @JVTYPE NVARCHAR(20)
            DECLARE @TDSCODE NVARCHAR(20)
            DECLARE @TCSCODE NVARCHAR(20)


            set @brokerageitemcode = 'BROK'
            set @ServiceChargeitemcode = 'SERVCHG'
            set @LOTMONEYitemcode = 'LOTMONEY'
            SET @TEABOARDNAME = 'Tea Board of India'
            set @TeaboardChargesitemcode = 'TEABOARD'
            set @teaboardGSTState = '19'
            Set @SalesType = 'AUCTIONINV'
            Set @pURCHASETYPE = 'AUCTIONEXP'
            SET @JVTYPE = 'AUCTIONJV'
            SET @TDSCODE = 'TDSAC'
            SET @TCSCODE = 'TCSAC'


            set @TeaSGSTPER = 2.5
            set @TeaCGSTPER = 2.5
            set @TeaIGSTPER = 5
            SET @SERVICEsgSTpERCENT = 9
            SET @SERVICECgSTpERCENT = 9
            SET @SERVICEIgSTpERCENT = 18

              SELECT* INTO #DUMPTEABROKERAGEdETAIL
            FROM
            (select
             [Buyer Tax  Invoice No] buyerinvoicenumber,
             [lot_no] lot_no,
             @PurchaseType TYPE,
             [SALE_NO] REFERENCENUMBER,
             [Broker Tax  Invoice No] as PartyReferenceNumber,
             2  entryslno,
             [Broker Tax  Invoice No] number,
             [iNVOICE DATE] date,
             [BRK_NAME] PartyCode,
             A.[auc_Centre] as StoreCode,
             A.Factory as Factory,
             1  slno,
             @brokerageitemcode itemcode,
             0    packquantity, 
             0   Free,
             1   Quantity, 
              (round([item Value]*[Brokerage Rate]/100.0,2)) rate,
              (round([item Value]*[Brokerage Rate]/100.0,2))  itemValue,
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICEsgSTpERCENT else 0 end sgstper,
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICECgSTpERCENT else 0 end cgstper,
             case when left([BROKER GST NUMBER],2) <> b.statecode then @SERVICEIgSTpERCENT else 0 end igstper,
             round( (round([item Value] * [Brokerage Rate] / 100.0, 2)) *
             case when left([BROKER GST NUMBER], 2) = b.statecode   then  @SERVICEsgSTpERCENT else 0 end / 100.0, 2) SGST,
             round((round([item Value]*[Brokerage Rate]/100.0,2))*
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICECgSTpERCENT else 0 end/100.0,2) cGST,
             round((round([item Value]*[Brokerage Rate]/100.0,2))*
             case when left([BROKER GST NUMBER],2) <> b.statecode then  @SERVICEIgSTpERCENT else 0 end/100.0,2) IGST 
             ,convert(numeric(18,4),0.0) itembillvalue,
             convert(numeric(18,4),0.0)  billvalue,
             convert(numeric(18,4),0.0) totalbillvalue
              from 
             dumpteaauction:tableid a,
             z_auctioncentre b
             where
               a.AUC_CENTRE = b.auc_Centre
            union all
            select
             [Buyer Tax  Invoice No]  buyerinvoicenumber,
             [lot_no] lot_no, 
             @PurchaseType TYPE,
             [SALE_NO]  REFERENCENUMBER,
             [Broker Tax  Invoice No] as PartyReferenceNumber,
             2  entryslno,
             [Broker Tax  Invoice No] number,
             [iNVOICE DATE] date,
             [BRK_NAME] PartyCode,
             A.[auc_Centre] as StoreCode,
             A.Factory as Factory,
             2  slno,
             @ServiceChargeitemcode itemcode,
             0    packquanity,
             0   Free, 
             (ROUND([Nett Kgs],0))   Quantity, 
             ([Service Charges Rate]) rate,
             (ROUND([Nett Kgs], 0)) * ([Service Charges Rate]) itemValue,
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICEsgSTpERCENT else 0 end sgstper,
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICECgSTpERCENT else 0 end cgstper,
             case when left([BROKER GST NUMBER],2) <> b.statecode then @SERVICEIgSTpERCENT else 0 end igstper,
             round(  (ROUND([Nett Kgs], 0)) * ([Service Charges Rate]) *
             case when left([BROKER GST NUMBER], 2) = b.statecode   then  @SERVICEsgSTpERCENT else 0 end / 100.0, 2) SGST,
             round((ROUND([Nett Kgs],0)) * ([Service Charges Rate])*
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICECgSTpERCENT else 0 end/100.0,2) cGST,
             round((ROUND([Nett Kgs],0)) * ([Service Charges Rate])*
             case when left([BROKER GST NUMBER],2) <> b.statecode then  @SERVICEIgSTpERCENT else 0 end/100.0,2) IGST 
             ,convert(numeric(18,4),0.0) itembillvalue,
             convert(numeric(18,4),0.0)  billvalue,
             convert(numeric(18,4),0.0) totalbillvalue

             from 
             dumpteaauction:tableid a,
             z_auctioncentre b
             where
               a.AUC_CENTRE = b.auc_Centre
              union all

            select
             [Buyer Tax  Invoice No]  buyerinvoicenumber,
             [lot_no] lot_no, 
             @PurchaseType TYPE,
             [SALE_NO]  REFERENCENUMBER,
             [Broker Tax  Invoice No] as PartyReferenceNumber,
             2  entryslno,
             [Broker Tax  Invoice No] number,
             [iNVOICE DATE] date,
             [BRK_NAME] PartyCode,
             A.[auc_Centre] as StoreCode,
             A.Factory as Factory,
             3  slno,
             @lOTMONEYITEMCODE itemcode,
             0    packquantity,
             0   Free, 
             1 Quantity, 
              ([Lot Money]) rate,
              ([Lot Money])  itemValue,
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICEsgSTpERCENT else 0 end sgstper,
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICECgSTpERCENT else 0 end cgstper,
             case when left([BROKER GST NUMBER],2) <> b.statecode then @SERVICEIgSTpERCENT else 0 end igstper,
             round(  ([Lot Money]) *
             case when left([BROKER GST NUMBER], 2) = b.statecode   then  @SERVICEsgSTpERCENT else 0 end / 100.0, 2) SGST,
             round(([Lot Money])*
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICECgSTpERCENT else 0 end/100.0,2) cGST,
             round(([Lot Money])*
             case when left([BROKER GST NUMBER],2) <> b.statecode then  @SERVICEIgSTpERCENT else 0 end/100.0,2) IGST 
             ,convert(numeric(18,4),0.0) itembillvalue,
             convert(numeric(18,4),0.0)  billvalue,
             convert(numeric(18,4),0.0) totalbillvalue

             from 
             dumpteaauction:tableid a,
             z_auctioncentre b
             where
               a.AUC_CENTRE = b.auc_Centre 
            )  b

 
            update #DUMPTEABROKERAGEdETAIL set itembillvalue = itemvalue + sgst + cgst + igst




            update #DUMPTEABROKERAGEdETAIL set billvalue = bs.billvalue
            from #DUMPTEABROKERAGEdETAIL, (
            select   buyerinvoicenumber, lot_no, sum(itembillvalue) billvalue
             from #DUMPTEABROKERAGEdETAIL group by buyerinvoicenumber, lot_no) bs
             where  #DUMPTEABROKERAGEdETAIL.buyerinvoicenumber= bs.buyerinvoicenumber
             and #DUMPTEABROKERAGEdETAIl.lot_no= bs.lot_no

              update #DUMPTEABROKERAGEdETAIL set billvalue= bs.billvalue
              from #DUMPTEABROKERAGEdETAIL , (
              select buyerinvoicenumber, lot_no, sum(itembillvalue) billvalue
              from #DUMPTEABROKERAGEdETAIL group by buyerinvoicenumber,lot_no) bs
              where  #DUMPTEABROKERAGEdETAIL.buyerinvoicenumber= bs.buyerinvoicenumber
                 and #DUMPTEABROKERAGEdETAIL.lot_no= bs.lot_no

                update #DUMPTEABROKERAGEdETAIL set totalbillvalue= bs.totalbillvalue
                from #DUMPTEABROKERAGEdETAIL , (
                select number,factory,sum(itembillvalue) totalbillvalue
                 from #DUMPTEABROKERAGEdETAIL group by  number,factory ) bs
                 where  #DUMPTEABROKERAGEdETAIL.number= bs.number  and  #DUMPTEABROKERAGEdETAIL.factory= bs.factory 

 
            select*
            into  #dumpTeaBrokerage
            from
            (
            select
            TYPE,
            MAX(REFERENCENUMBER) as SALENO,
            number as  REFERENCENUMBER,
            PartyReferenceNumber,
            entryslno,
            number,
            Max(date) as date,
            PartyCode,
            StoreCode,
            Factory,
            slno,
            itemcode,
            sum(packquantity) packquantity, sum(free) Free,
            case when slno = 1 then  1 when slno = 2 then sum(Quantity) else 1 end Quantity,
            case when slno = 1 then sum(rate) when slno= 2 then max(rate) else sum(rate) end rate,
            sum(itemValue) itemValue,
            max(sgstper) sgstper,
            max(cgstper) cgstper,
            max(igstper) igstper,
            sum(sgst) sgst,
            sum(cgst) cgst,
            sum(igst) igst,
            sum(itemValue) + sum(sgst) + sum(cgst)+ sum(igst) itembillvalue,
            sum(billvalue) billvalue,
            max(totalbillvalue) billvalue_total

              from
                #dumpTeaBrokeragedetail
              where
               1=1
             group by
              type,PartyReferenceNumber, number, partycode,StoreCode,Factory, slno , entryslno,
              itemcode
            )  x
";
                // The updates inside this batch set itembillvalue per line, billvalue to the sum
                // over the three lines of the same buyer invoice and lot, and totalbillvalue to
                // the sum over the broker invoice number and factory. Example: brokerage 590.00,
                // service charge 145.73 and lot money 23.60, each including tax, give billvalue
                // 759.33 on all three lines of that lot.
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                // #dumpTeaBrokerage then folds the detail into one line per broker invoice,
                // factory and slno. Brokerage and lot money keep Quantity 1 with the summed value
                // as rate; the service charge sums the kilograms and takes the largest rate.
                // Example: lots with brokerage 500.00 and 300.00 on one broker invoice give a
                // single brokerage line with rate 800.00 and itemValue 800.00.
                IGenericLazyLoadingFrameDAL.ExceuteQuery(strqry, LoginDTO);
                
                
                // Tea board charges use round(nett kgs rounded to whole kgs × tea board rate, 2).
                // Unlike the broker lines, the GST split compares the auction centre's statecode
                // with the fixed @teaboardGSTState, not a party GSTIN. A matching state gives 9% +
                // 9%; any other gives 18% IGST. Example: 1235 kg × 0.25 = 308.75, and 9% of that
                // is 27.79 after rounding. For each line, billvalue equals itembillvalue because
                // there is one tea board line per lot. totalbillvalue sums over the tea board
                // invoice number.
                strqry = @"declare @TeaSGSTPER numeric(18,4)
            declare @TeaCGSTPER numeric(18,4)
            declare @TeaIGSTPER numeric(18,4)
            Declare @brokerageitemcode nvarchar(20)
            Declare @ServiceChargeitemcode nvarchar(20)
            Declare @lOTMONEYitemcode nvarchar(20)
            declare @TeaboardChargesitemcode nvarchar(20)
            declare @teaboardGSTState nvarchar(2)
            Declare @PurchaseType  nvarchar(20)
            Declare @SalesType  nvarchar(20)

            declare @TEABOARDCODE   nvarchar(100)
            declare @TEABOARDNAME nvarchar(100)


            DECLARE @SERVICEsgSTpERCENT numeric(18,4)
            DECLARE @SERVICECgSTpERCENT numeric(18,4)
            DECLARE @SERVICEIgSTpERCENT numeric(18,4)

            dECLARE @JVTYPE NVARCHAR(20)
            DECLARE @TDSCODE NVARCHAR(20)
            DECLARE @TCSCODE NVARCHAR(20)


            set @brokerageitemcode = 'BROK'
            set @ServiceChargeitemcode = 'SERVCHG'
            set @LOTMONEYitemcode = 'LOTMONEY'
            SET @TEABOARDCODE ='303126'
            SET @TEABOARDNAME = 'Tea Board of India'
            set @TeaboardChargesitemcode = 'TEABOARD'
            set @teaboardGSTState = '19'
            Set @SalesType = 'AUCTIONINV'
            Set @pURCHASETYPE = 'AUCTIONEXP'
            SET @JVTYPE = 'AUCTIONJV'
            SET @TDSCODE = 'TDSAC'
            SET @TCSCODE = 'TCSAC'


            set @TeaSGSTPER = 2.5
            set @TeaCGSTPER = 2.5
            set @TeaIGSTPER = 5
            SET @SERVICEsgSTpERCENT = 9
            SET @SERVICECgSTpERCENT = 9
            SET @SERVICEIgSTpERCENT = 18

               select
             [Buyer Tax  Invoice No] buyerinvoicenumber,
             [lot_no]  lot_no,  
             @PurchaseType TYPE,
             [SALE_NO]  REFERENCENUMBER,
             [Broker Tax  Invoice No] as PartyReferenceNumber,
             3  entryslno,
             [Tea Board  Tax  Invoice No] number,
             [iNVOICE DATE] date,
             --@TEABOARDNAME Partyname,
             @TEABOARDCODE   as PartyCode,
             A.[AUC_CENTRE]   as StoreCode,
             A.FACTORY    as Factory,
             1  slno,
             @TeaboardChargesitemcode itemcode,
             0    packquantity, 
             0    Free,
             (ROUND([Nett Kgs],0))  Quantity, 
            [Tea BoardCharges Rate] rate, 
             round((ROUND([Nett Kgs],0))  * [Tea BoardCharges Rate],2) itemValue,
             case when b.statecode= @teaboardGSTState then  @SERVICEsgSTpERCENT else 0 end sgstper,
             case when b.statecode= @teaboardGSTState   then @SERVICECgSTpERCENT else 0 end cgstper,
             case when b.statecode<> @teaboardGSTState  then @SERVICEIgSTpERCENT else 0 end igstper,
             round(round((ROUND([Nett Kgs],0))  * [Tea BoardCharges Rate],2) *
             case when b.statecode = @teaboardGSTState then  @SERVICEsgSTpERCENT else 0 end/100.0,2) SGST,
             round(round((ROUND([Nett Kgs],0))  * [Tea BoardCharges Rate],2)*
             case when b.statecode =@teaboardGSTState then  @SERVICECgSTpERCENT else 0 end/100.0,2) cGST,
             round(round((ROUND([Nett Kgs],0))  * [Tea BoardCharges Rate],2) *
             case when b.statecode<> @teaboardGSTState then  @SERVICEIgSTpERCENT else 0 end/100.0,2) IGST 
             ,convert(numeric(18,4),0.0) itembillvalue,
             convert(numeric(18,4),0.0)  billvalue,
             convert(numeric(18,4),0.0) totalbillvalue

             into #dumpTeaBoardDetail

              from 
             dumpteaauction:tableid a,
             z_auctioncentre b
             where
               a.AUC_CENTRE = b.auc_Centre 
 
 
            update #dumpTeaBoardDetail set itembillvalue = itemvalue + sgst + cgst + igst,
            billvalue = itemvalue + sgst + cgst + igst


             update #dumpTeaBoardDetail set totalbillvalue = bs.totalbillvalue
            from #dumpTeaBoardDetail, (
            select   number, sum(itembillvalue) totalbillvalue
             from #dumpTeaBoardDetail group by number ) bs
             where  #dumpTeaBoardDetail.number= bs.number 
 
            select*
            into #dumpTeaBoard
            from
            (
            select
            TYPE,
            MAX(REFERENCENUMBER) as SALENO,
            number as  REFERENCENUMBER,
            PartyReferenceNumber,
            entryslno,
            number,
            Max(date) as date,
            PartyCode,
            StoreCode,
            Factory,
            slno,
            itemcode,
            sum(packquantity) packquantity, sum(free) Free,
            case when slno = 1 then sum(quantity) end Quantity,
            case when slno = 1 then max(rate) end rate,
            sum(itemValue) itemValue,
            max(sgstper) sgstper,
            max(cgstper) cgstper,
            max(igstper) igstper,
            sum(sgst) sgst,
            sum(cgst) cgst,
            sum(igst) igst,
            sum(itemValue) + sum(sgst) + sum(cgst)+ sum(igst) itembillvalue,
            sum(billvalue) billvalue,
            max(totalbillvalue) billvalue_total
              from
                #dumpTeaBoardDetail
              where
               1=1
             group by
              type,PartyReferenceNumber, number, PartyCode,StoreCode,Factory, slno , entryslno,
              itemcode
            )  x

             update dumpTeaAuction:tableid set teaboardbillvalue = bs.billvalue
            from dumpTeaAuction:tableid, #dumpTeaBoardDetail bs
             where dumpTeaAuction:tableid.[Buyer Tax  Invoice No]  = bs.buyerinvoicenumber
             and dumpTeaAuction:tableid.[lot_no] = bs.lot_no


             update dumpTeaAuction:tableid  set brokeragebillvalue = bs.billvalue
            from dumpTeaAuction:tableid, #DUMPTEABROKERAGEdETAIL bs
             where dumpTeaAuction:tableid.[Buyer Tax  Invoice No]  = bs.buyerinvoicenumber
             and dumpTeaAuction:tableid.[lot_no] = bs.lot_no

            --update dumpTeaAuction:tableid  set
            --   TDSVAlue = round(([bill Amount] - [teaboardbillvalue] - [brokeragebillvalue]) * [tds] / 100.0, 2),
            --   TCSVAlue  = round(([bill Amount] - [teaboardbillvalue] - [brokeragebillvalue]) * [tcs] / 100.0, 2) 

            update dumpTeaAuction:tableid set
               TDSVAlue = round(([ITEM VALUE]) * [tds] / 100.0, 2),
               TCSVAlue  = round(([ITEM VALUE]) * [tcs] / 100.0, 2)
";
                // In the dump table, teaboardbillvalue comes from the single tea board detail row
                // of each lot, and brokeragebillvalue from the brokerage detail, whose three rows
                // per lot share one billvalue, so the join yields one value per lot. TDSValue and
                // TCSValue are round(item value × rate / 100, 2); item value 50000.00 with TDS 0.1
                // gives 50.00.
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                // #dumpTeaBoard groups lines by tea board invoice number, factory and the other
                // header columns, summing kilograms and value and keeping the largest rate. Two
                // lots of one factory with 1235 kg and 800 kg at 0.25 become one line of 2035 kg
                // with value 308.75 + 200.00 = 508.75.
                IGenericLazyLoadingFrameDAL.ExceuteQuery(strqry, LoginDTO);
                
                // Table creation is wrapped so that an error here does not stop the run; the
                // following delete/insert still runs and fails on its own if a table is missing.
                try
                {
                    // The z_ tables are created from the temp tables with WHERE 1<>1, which copies
                    // the column layout with no rows, and only when they do not exist yet. Any
                    // change to the shape of #DUMPTEABROKERAGEdETAIL, #dumpTeaBoardDetail or the
                    // dump table makes "insert ... select *" against an existing z_ table fail or
                    // misalign columns, because the insert is positional.
                    strqry = @"IF OBJECT_ID('dbo.z_DUMPTEABROKERAGEdETAIL', 'U') IS NULL  select * into z_DUMPTEABROKERAGEdETAIL from  #DUMPTEABROKERAGEdETAIL where 1<>1
        IF OBJECT_ID('dbo.z_dumpTeaBoardDetail', 'U') IS  NULL  select * into z_dumpTeaBoardDetail from #dumpTeaBoardDetail where 1<>1
        IF OBJECT_ID('dbo.z_dumpTeaAuction', 'U') IS  NULL   select* into  z_dumpTeaAuction from dumpTeaAuction:tableid  where 1<>1";
                    // The check runs in the same session as the temp tables, because SELECT INTO
                    // from a # table works only where that table exists; ":tableid" is replaced
                    // for the dump table name.
                    strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                    IGenericLazyLoadingFrameDAL.ExceuteQuery(strqry, LoginDTO);

                }
                catch (Exception ex)
                { }
                // Delete-then-insert keyed on buyer invoice number and lot number. Re-importing a
                // workbook that contains lots already seen replaces their rows in the z_ tables
                // instead of duplicating them. The payment import later joins these z_ tables on
                // the same two keys, so each lot there must be unique for its join to give one row
                // per lot.
                strqry = @"delete z_DUMPTEABROKERAGEdETAIL from  #DUMPTEABROKERAGEdETAIL b where 1=1 and z_DUMPTEABROKERAGEdETAIL.[buyerinvoicenumber]=b.[buyerinvoicenumber] and z_DUMPTEABROKERAGEdETAIL.[lot_no] =b.[lot_no];
        insert into z_DUMPTEABROKERAGEdETAIL select* from #DUMPTEABROKERAGEdETAIL;
        delete z_dumpTeaBoardDetail from  #dumpTeaBoardDetail b where 1=1 and z_dumpTeaBoardDetail.[buyerinvoicenumber]=b.[buyerinvoicenumber] and z_dumpTeaBoardDetail.[lot_no] =b.[lot_no];
        insert into z_dumpTeaBoardDetail select* from #dumpTeaBoardDetail;
        delete z_dumpTeaAuction from  dumpTeaAuction:tableid b where 1=1 and z_dumpTeaAuction.[Buyer Tax  Invoice No]=b.[Buyer Tax  Invoice No] and z_dumpTeaAuction.[lot_no] =b.[lot_no];
        insert into z_dumpTeaAuction select* from dumpTeaAuction:tableid
";

                // The deletes join each z_ table to its source on buyer invoice and lot, so only
                // lots present in this workbook are replaced and lots from earlier workbooks
                // remain. These statements run in the same session as the export steps and are
                // committed together with them by the Commit below the voucher exports.
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                // From here the z_ brokerage and tea board detail tables hold each lot's billvalue
                // on its slno 1 row, which the payment import reads as the brokerage and tea board
                // amounts to adjust against the buyer's bill.
                IGenericLazyLoadingFrameDAL.ExceuteQuery(strqry, LoginDTO);

                // Builds the brokerage journal lines. numbertally n supplies rows 1 to 6 as
                // debits: brokerage, service charge, lot money, SGST, CGST and IGST, where each
                // tax is the sum over the three lines. Lines whose amount is 0 are filtered out,
                // so an intra-state invoice carries no IGST line. A broker invoice and factory
                // appear only if all three slno rows exist for them, because a, b and c are
                // inner-joined by number and factory. The tax account code depends on the auction
                // centre's statecode; statecodes not listed yield 'NA'.
                strqry = @"Declare @brokerageitemcode nvarchar(20)
            Declare @ServiceChargeitemcode nvarchar(20)
            Declare @lOTMONEYitemcode nvarchar(20)

            Declare @brokerageaccCode nvarchar(200)
            Declare @lOTMONEYaccCode nvarchar(200)
            Declare @ServiceChargeaccCode nvarchar(200)
            
            -- Declare @SGTACCOUNTCode nvarchar(200)
            --Declare @CGSTACCOUNTCode nvarchar(200)
            --Declare @IGSTACCOUNTCode nvarchar(200)
                      


            declare @TeaboardChargesitemcode nvarchar(20)
            declare @teaboardGSTState nvarchar(2)
            Declare @PurchaseType  nvarchar(20)
            Declare @SalesType  nvarchar(20)
            declare @TEABOARDCode nvarchar(100)




            dECLARE @JVTYPE NVARCHAR(20)
            DECLARE @TDSCODE NVARCHAR(20)
            DECLARE @TCSCODE NVARCHAR(20)


            set @brokerageitemcode = 'BROK'
            set @ServiceChargeitemcode = 'SERVCHG'
            set @LOTMONEYitemcode = 'LOTMONEY'
            SET @TEABOARDCODE = '303126'
            set @TeaboardChargesitemcode = 'TEABOARD'
            set @teaboardGSTState = '19'
            Set @SalesType = 'AUCTIONINV'
            Set @pURCHASETYPE = 'AUCTIONEXP'
            SET @JVTYPE = 'AUCTIONJV'
            SET @TDSCODE = 'TDSAC'
            SET @TCSCODE = 'TCSAC'
            set @brokerageaccCODE= '2002408'
            set @lOTMONEYaccCode = '2002406'
            SET @ServiceChargeaccCode = '2002405'

            -- set @SGTACCOUNTCODE=   CASE AUC.STATECODE WHEN '33' THEN '4002635' WHEN '32' THEN '4002638' WHEN '19' THEN '4002650' ELSE 'NA' END
           --  set @CGSTACCOUNTCODE = CASE AUC.STATECODE WHEN '33' THEN '4002636' WHEN '32' THEN '4002639' WHEN '19' THEN '4002651' ELSE 'NA' END
           --  SET @IGSTACCOUNTCODE = CASE AUC.STATECODE WHEN '33' THEN '4002637' WHEN '32' THEN '4002640' WHEN '19' THEN '4002652' ELSE 'NA' END




            Select * into #tempBROKARAGEVoucher FROM
           (
            SELECT
              @PurchaseType tYPE,
              a.[date] DATE,
              a.[number] number,
              a.REFERENCENUMBER, 
              a.SALENO,
              n.n SLNO,
              case  n.n 
                        when 1 then @brokerageaccCODE
                        when 2 then @ServiceChargeaccCODE
                        when 3 then @lOTMONEYaccCODE 

                        when 4 then CASE AUC.STATECODE WHEN '33' THEN '4002635' WHEN '32' THEN '4002638' WHEN '19' THEN '4002650' ELSE 'NA' END
			            when 5 then CASE AUC.STATECODE WHEN '33' THEN '4002636' WHEN '32' THEN '4002639' WHEN '19' THEN '4002651' ELSE 'NA' END
			            when 6 then CASE AUC.STATECODE WHEN '33' THEN '4002637' WHEN '32' THEN '4002640' WHEN '19' THEN '4002652' ELSE 'NA' END
			            WHEN 7 THEN a.partyCode         END AccountCode,
 
               case  when n.n in (1,2,3,4,5,6)  then  0
			            else 1 END DETAILTYPE,
              case  n.n when 1 then a.itemvalue

                        when 2 then b.itemvalue
                        when 3 then c.itemvalue
                        when 4 then a.sgst+b.sgst+c.sgst
                        when 5 then a.cgst+b.cgst+c.cgst
                        when 6 then a.igst+b.igst+c.igst
                        when 7 then a.billvalue
			            --a.itemvalue+b.itemvalue+c.itemvalue+
			            --			a.sgst+b.sgst+c.sgst+
			            --			a.cgst+b.cgst+c.cgst +
			            --			a.igst+b.igst+c.igst
			            else 0			END AMOUNT,
	            case  n.n when 1 then 'Brokerage ' 
                        when 2 then 'Service Charge'

                        when 3 then 'Lot money'   

                        when 4 then 'SGST'

                        when 5 then 'cGST'

                        when 6 then 'iGST'

                        when 7 then 'Broker invoice Total' 

                        END narration,
			            0 billallocationslno,
			            ''  billallocationnumber,
                        ''  billallocationreferencenumber,
	                    0   billallocationamount,
                        A.Factory
            FROM
             #dumpTeaBrokerage a,
             #dumpTeaBrokerage b,
             #dumpTeaBrokerage c,
             numbertally n,
             Z_AUCTIONCENTRE AUC
             where
             1=1
             and a.number = b.number
             and a.number= c.number
             AND A.STORECODE=AUC.AUC_CENTRE
             and a.Factory=b.Factory
             and a.Factory=C.Factory
             and a.slno= 1
             and b.slno= 2
             and c.slno= 3
             and n.n<7 and n.n>0

             and case  n.n when 1 then a.itemvalue

              when 2 then b.itemvalue
              when 3 then c.itemvalue
              when 4 then a.sgst+b.sgst+c.sgst
              when 5 then a.cgst+b.cgst+c.cgst
              when 6 then a.igst+b.igst+c.igst
              when 7 then a.billvalue
		            --a.itemvalue+b.itemvalue+c.itemvalue+
		            --			a.sgst+b.sgst+c.sgst+
		            --			a.cgst+b.cgst+c.cgst +
		            --			a.igst+b.igst+c.igst
		            else 0			END<>0 


            union all

            select
             distinct
               @PurchaseType tYPE,
              a.[date] DATE,
              a.[number] number,
              a.[number] REFERENCENUMBER,
              '' SALENO,
              7,
              a.PartyCode AccountCode,
              1,
             case when ROW_NUMBER () over (partition by number,factory order by number) =1 then  a.totalbillvalue else 0 end amount,
             'Broker invoice Total'  narration ,
              ROW_NUMBER () over (partition by number,factory order by number) billallocationslno, 
              a.buyerinvoicenumber + '/'+ a.[lot_no] billallocationnumber,
              a.[lot_no] billallocationreferencenumber,
              a.billvalue billallocationamount,
              A.Factory
            from
               #dumpTeaBrokeragedetail a
             where
               slno=1

                 )xx            
";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                // DETAILTYPE 0 marks a debit and 1 a credit in the voucher temp tables; the export
                // queries turn these into separate Debit and Credit text columns.
                IGenericLazyLoadingFrameDAL.ExceuteQuery(strqry, LoginDTO);

                // Same layout for the tea board voucher. Rows 1 to 4 are the charge and the three
                // taxes as debits, zero amounts dropped. Row 5 is the credit to the tea board
                // party, with the invoice total on the first row per number and one bill
                // allocation per lot.
                strqry = @"Declare @brokerageitemcode nvarchar(20)
            Declare @ServiceChargeitemcode nvarchar(20)
            Declare @lOTMONEYitemcode nvarchar(20)

            Declare @brokerageaccCode nvarchar(200)
            Declare @lOTMONEYaccCode nvarchar(200)
            Declare @ServiceChargeaccCode nvarchar(200)

            Declare @TeaboardChargesAccountCode nvarchar(200)
            
           -- Declare @SGTACCOUNTCode nvarchar(200)
           -- Declare @CGSTACCOUNTCode nvarchar(200)
           -- Declare @IGSTACCOUNTCode nvarchar(200)


            declare @TeaboardChargesitemcode nvarchar(20)
            declare @teaboardGSTState nvarchar(2)
            Declare @PurchaseType  nvarchar(20)
            Declare @SalesType  nvarchar(20)
            declare @TEABOARDCode nvarchar(100)




            dECLARE @JVTYPE NVARCHAR(20)
            DECLARE @TDSCODE NVARCHAR(20)
            DECLARE @TCSCODE NVARCHAR(20)


            set @brokerageitemcode = 'BROK'
            set @ServiceChargeitemcode = 'SERVCHG'
            set @LOTMONEYitemcode = 'LOTMONEY'
            SET @TEABOARDCode = '303126'
            set @TeaboardChargesAccountCode = '2002410'
            set @teaboardGSTState = '19'
            Set @SalesType = 'AUCTIONINV'
            Set @pURCHASETYPE = 'AUCTIONEXP'
            SET @JVTYPE = 'AUCTIONJV'
            SET @TDSCODE = 'TDSAC'
            SET @TCSCODE = 'TCSAC'


            set @brokerageaccCode= '2002408'
            set @lOTMONEYaccCode = '2002406'
            SET @ServiceChargeaccCode = '2002410'

           --set @SGTACCOUNTCODE=   CASE AUC.STATECODE WHEN '33' THEN '4002635' WHEN '32' THEN '4002638' WHEN '19' THEN '4002650' ELSE 'NA' END
          -- set @CGSTACCOUNTCODE = CASE AUC.STATECODE WHEN '33' THEN '4002636' WHEN '32' THEN '4002639' WHEN '19' THEN '4002651' ELSE 'NA' END
          -- SET @IGSTACCOUNTCODE = CASE AUC.STATECODE WHEN '33' THEN '4002637' WHEN '32' THEN '4002640' WHEN '19' THEN '4002652' ELSE 'NA' END




        select * into #tempTEABOARDVoucher  FROM
        (

            SELECT
              @PurchaseType  tYPE,
              a.[date] DATE,
              a.[number] number,
              a.REFERENCENUMBER, 
              a.SALENO,
              n.n SLNO,
              case  n.n when 1 then @TeaboardChargesAccountCode

                        when 2 then  CASE AUC.STATECODE WHEN '33' THEN '4002635' WHEN '32' THEN '4002638' WHEN '19' THEN '4002650' ELSE 'NA' END
			            when 3 then  CASE AUC.STATECODE WHEN '33' THEN '4002636' WHEN '32' THEN '4002639' WHEN '19' THEN '4002651' ELSE 'NA' END
			            when 4 then  CASE AUC.STATECODE WHEN '33' THEN '4002637' WHEN '32' THEN '4002640' WHEN '19' THEN '4002652' ELSE 'NA' END
			             END AccountCode,
 
               case  when n.n in (1,2,3,4)  then  0
			            else 1 END DETAILTYPE,
              case  n.n when 1 then a.itemvalue

                        when 2 then a.sgst
                        when 3 then a.cgst
                        when 4 then a.igst
  			            else 0			END AMOUNT,
	            case  n.n when 1 then 'Tea Board Charges' 

                          when 2 then 'SGST'

                        when 3 then 'cGST'

                        when 4 then 'iGST'

                        END narration,
			            0 billallocationslno,
			            ''  billallocationnumber,
                        ''  billallocationreferencenumber,
	                    0   billallocationamount,
                        A.Factory
            FROM
             #dumpTeaBoard a,
             numbertally n,
             Z_AUCTIONCENTRE AUC
             where
             1=1
            AND A.STORECODE=AUC.AUC_CENTRE
             and n.n<5 and n.n>0
             and case  n.n when 1 then a.itemvalue

                        when 2 then a.sgst
                        when 3 then a.cgst
                        when 4 then a.igst
  			            else 0			END<>0

            union all

            select
             distinct
               @PurchaseType tYPE,
              a.[date] DATE,
              a.[number] number,
              a.[number] REFERENCENUMBER,
              '' SALENO,
              5,
              @TEABOARDCode AccountCode,
              1,
             case when  ROW_NUMBER () over (partition by number order by number)=1 then  a.totalbillvalue else 0 end amount,
             'Tea board invoice Total'  narration ,
              ROW_NUMBER () over (partition by number order by number) billallocationslno, 
              a.buyerinvoicenumber +'/'+ a.[LOT_NO] billallocationnumber,
              a.[lot_no] billallocationreferencenumber,
              a.billvalue billallocationamount,
               A.Factory
            from
               #dumpTeaBoardDetail a
             where
               slno=1
            )x
";
                // The tea board credit uses the fixed party code held in @TEABOARDCode rather than
                // a workbook value. Its debit lines come from #dumpTeaBoard, so each tea board
                // invoice and factory gives one charge line and up to three tax lines, while the
                // credit side comes from the per-lot detail.
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                IGenericLazyLoadingFrameDAL.ExceuteQuery(strqry, LoginDTO);

                // Dimension values come from each store's default set. The joins are inner, so a
                // store missing any of the five levels is left out entirely. Rows joined to it on
                // FACTORY then fall back to 'NONE' for all of L1 to L5.
                strqry = @"select a.STORECODE
        ,l1.BIZDIMENSIONVALUECODE as L1
        ,l2.BIZDIMENSIONVALUECODE as L2
        ,l3.BIZDIMENSIONVALUECODE as L3
        ,l4.BIZDIMENSIONVALUECODE as L4
        ,l5.BIZDIMENSIONVALUECODE as L5
        into #tempallstoredimension
        from

        Mstore a, Mbizdimensionvalueset b,Mbizdimensionvalue l1, Mbizdimensionvalue l2,
        Mbizdimensionvalue l3, Mbizdimensionvalue l4,Mbizdimensionvalue l5
        where 1=1
        and a.DEFAULTBIZDIMENSIONVALUESETID=b.BIZDIMENSIONVALUESETID
        and  b.v1= l1.BIZDIMENSIONVALUEID
        and b.v2= l2.BIZDIMENSIONVALUEID
        and b.v3= l3.BIZDIMENSIONVALUEID
        and b.v4= l4.BIZDIMENSIONVALUEID
        and b.v5= l5.BIZDIMENSIONVALUEID
";
                // #tempallstoredimension holds one row per store with a complete default dimension
                // set; the exports join it on FACTORY, so a factory code must equal a store code
                // to carry its dimensions.
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                // The # temp tables above exist only inside this DAL's session. Every step that
                // reads them must go through this same IGenericLazyLoadingFrameDAL instance, not
                // applicationConnection. Only the permanent DUMP...:tableid tables are read later
                // through applicationConnection.
                IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(strqry, LoginDTO, -1,-1);




                // MORGANIZATIONUNIT and MPERIOD are joined on 1=1 and narrowed by the WHERE clause
                // to the login's OU and period, so every sales row gets exactly that OU and period
                // code. The party branch is located through an address whose GSTIN equals the
                // customer GSTIN, taking the first match. When none matches, the party and branch
                // columns become 'NA'.
                strqry = @" select b.ORGANIZATIONUNITCODE as OuCode,
       c.PERIODCODE as PeriodCode,
       a.number as Number,
       Replace(Convert(varchar(20),a.date,106), ' ','-')      as Date ,
      a.TYPE     as Type ,
	  a.REFERENCENUMBER as RefNo,
       Replace(Convert(varchar(20),a.date,106), ' ','-')      as RefDate ,
       ISNULL(d.PARTYCODE,'NA') as PartyCode,
      ISNULL(d.PARTYNAME,'NA') as PartyName,
      ISNULL(e.PARTYBRANCHCODE,'NA') as PartyBranchCode,
      ISNULL(e.PARTYBRANCHNAME,'NA') as PartyBranchName,
      ''  as PartyRefNo,
      Replace(Convert(varchar(20),a.date,106), ' ','-')   as PartyRefDate,
      'Credit' as PaymentMode,
       ISNULL(H.TRANSACTIONTYPECODE,'NA') AS TaxType,
      ISNULL(store.STORECODE, a.storecode) as StoreCode,
      'NONE' as ToStoreCode,
      'NONE' as Route,
       a.LotNo as BatchSlNo,
       1 as SlNo,
       a.itemcode as ItemCode,
       ISNULL(Item.ItemName,'') as ItemName,
       a.AccountCode            as AccountCode,
       ISNULL(uom.UOMNAME,'NA') as StockUom,
       a.packquanity as PackQuantity,
       a.Free  as Free,
       a.Quantity as Quantity,
       a.rate as Rate,
       a.sgstper as SALSGST,
       a.cgstper as SALCGST,
       a.igstper as SALIGST,
       A.tcs     AS TCS,
       A.TDS     AS TDS,
       a.Quantity* a.rate as BasicValue,
       ISNULL(stdimension.L1,'NONE') as L1,
       ISNULL(stdimension.L2,'NONE') as L2,
       ISNULL(stdimension.L3,'NONE') as L3,
       ISNULL(stdimension.L4,'NONE') as L4,
       ISNULL(stdimension.L5,'NONE') as L5
      
       into DUMPAucSales:tableid

          from

         #salesDump a
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)
         Left outer Join MBIZTRANSACTIONTYPE   BIZTYPE on(BIZTYPE.OUID= B.OUID AND BIZTYPE.PERIODID= C.PERIODID AND BIZTYPE.BIZTRANSACTIONTYPECODE= a.TYPE)
         Left outer Join MSTORE  store on(a.STORECODE= store.storecode)  
         left outer Join #tempallstoredimension stdimension on (a.FACTORY =stdimension.storecode)

         outer apply(select top(1)pbaddress.Objectid from maddress pbaddress where  pbaddress.GSTIN=a.CustomerGSTNO and pbaddress.ObjectTypeId=-1899999839)pbaddress
         OUTER APPLY(Select e.* from MPARTYBRANCH e where e.PARTYBRANCHID=pbaddress.Objectid)e
         Left outer Join MPARTY  d on(e.PartyId= d.PartyId)

         lEFT OUTER join MPARTYTAXTYPE F ON(E.tAXtYPEID= f.PARTYTAXTYPEID)
         OUTER APPLY(SELECT TOP(1)G.* FROM MPARTYTAXTYPEDETAIL G WHERE F.PARTYTAXTYPEID= G.PARTYTAXTYPEID AND G.BIZTRANSACTIONCLASSID= BIZTYPE.BIZTRANSACTIONCLASSID)G
          Left outer Join MTRANSACTIONTYPE H on(G.DUTYTRANSACTIONTYPEID= H.TRANSACTIONTYPEID)
          left outer join MITEM item on(a.itemcode= item.ITEMCODE)
          left outer join Muom uom on(item.STOCKUOMID= uom.uomid)
         where 1=1
         and b.OUID=:ouid
         and c.PERIODID=:preiodid";
                // Dates use CONVERT style 106 with spaces replaced by hyphens, giving dd-Mon-yyyy
                // text. The store falls back to the auction centre code when MSTORE has no match,
                // and the tax type comes from the first tax detail of the party's tax type for the
                // transaction class of type AUCTIONINV. Every sales line has SlNo 1.
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                // The export is created by SELECT INTO under the run id, so it is a permanent
                // table that the reads after the commit can see.
                IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(strqry, LoginDTO, -1, -1);


                // One bill allocation per lot against the buyer invoice, numbered 1, 2, ... within
                // each invoice. The full bill amount of the row is used as a debit; the allocation
                // number is invoice number plus '/' plus the allocation lot number.
                strqry = @" select
         b.ORGANIZATIONUNITCODE as OuCode,
         c.PERIODCODE as PeriodCode,
          a.TYPE as VoucherType,
          'NONE' as InstrumentType,
         a.number as Number,
        'INR' as Currency,
        'New' as AllocationType ,
         a.number+'/'+ A.AllocationLOT_NO as AllocationNumber,
         A.AllocationLOT_NO as AllocationReferenceNumber,
         row_number() over(partition by a.number order by a.number) as BillSlno,       
          Replace(Convert(varchar(20),a.date,106), ' ','-')    AllocationDate,
          Replace(Convert(varchar(20),a.date,106), ' ','-')    DueDate,
          BillAmount as FullAmount,
          BillAmount as AllocationDebit,
           0 as AllocationCredit
       into DUMPVoucherAucSales:tableid
          from

         #salesDump a
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)      
         where 1=1
         and b.OUID=:ouid
         and c.PERIODID=:preiodid order by a.number";
                // AllocationNumber joins the buyer invoice number and LOT_NO with '/', the same
                // form the payment import builds from Document No and Lot no to find this
                // allocation in #tempbill.
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(strqry, LoginDTO, -1, -1);


                // Broker party and branch are found by party code, taking the first branch of the
                // party. SlNo restarts for each broker invoice number.
                strqry = @"  select b.ORGANIZATIONUNITCODE as OuCode,
       c.PERIODCODE as PeriodCode,
       a.number as Number,
      Replace(Convert(varchar(20),a.date,106), ' ','-')      as Date ,
	  a.REFERENCENUMBER as RefNo,
      a.TYPE     as Type ,
      Replace(Convert(varchar(20),a.date,106), ' ','-')      as RefDate ,
      ISNULL(d.PARTYCODE,'NA') as PartyCode,
      ISNULL(d.PARTYNAME,'NA') as PartyName,
         ISNULL(e.PARTYBRANCHCODE,'NA') as PartyBranchCode,
        ISNULL(e.PARTYBRANCHNAME,'NA') as PartyBranchName,
        a.PartyReferenceNumber  as PartyRefNo,
        Replace(Convert(varchar(20),a.date,106), ' ','-')   as PartyRefDate,
      'Credit' as PaymentMode,
       ISNULL(H.TRANSACTIONTYPECODE,'NA') AS TaxType,
       ISNULL(store.STORECODE, a.storecode) as StoreCode,
       'NONE' as ToStoreCode,
      'NONE' as Route,
       row_number() over (partition by a.number order by a.number) as SlNo,
       
       a.itemcode as ItemCode,
       ISNULL(Item.ItemName,'') as ItemName,
       ISNULL(uom.UOMNAME,'NA') as StockUom,
       a.packquantity as PackQuantity,
       a.Free  as Free,
       a.Quantity as Quantity,
       a.rate as Rate,
       a.sgstper as SGSTIN,
       a.cgstper as CGSTIN,
       a.igstper as IGSTIN,
       a.Quantity* a.rate as BasicValue ,
         ISNULL(stdimension.L1,'NONE') as L1,
       ISNULL(stdimension.L2,'NONE') as L2,
       ISNULL(stdimension.L3,'NONE') as L3,
       ISNULL(stdimension.L4,'NONE') as L4,
       ISNULL(stdimension.L5,'NONE') as L5
       into DUMPAucTeaBrokarage:tableid
   from

        #dumpTeaBrokerage  a
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)
         Left outer Join MBIZTRANSACTIONTYPE   BIZTYPE on(BIZTYPE.OUID= B.OUID AND BIZTYPE.PERIODID= C.PERIODID AND BIZTYPE.BIZTRANSACTIONTYPECODE= a.TYPE)
         Left outer Join MSTORE  store on(a.STORECODE= store.STORECODE)
         left outer Join #tempallstoredimension stdimension on (a.FACTORY =stdimension.STORECODE)
         Left outer Join MPARTY  d on(a.PartyCode= d.PartyCode)
         OUTER APPLY(Select top(1)e.* from MPARTYBRANCH e where d.PARTYID=e.PARTYID)e
         lEFT OUTER join MPARTYTAXTYPE F ON(E.tAXtYPEID= f.PARTYTAXTYPEID)
         OUTER APPLY(SELECT TOP(1)G.* FROM MPARTYTAXTYPEDETAIL G WHERE F.PARTYTAXTYPEID= G.PARTYTAXTYPEID AND G.BIZTRANSACTIONCLASSID= BIZTYPE.BIZTRANSACTIONCLASSID)G
          Left outer Join MTRANSACTIONTYPE H on(G.DUTYTRANSACTIONTYPEID= H.TRANSACTIONTYPEID)
          left outer join MITEM item on(a.itemcode= item.ITEMCODE)
          left outer join Muom uom on(item.STOCKUOMID= uom.uomid)
         where 1=1
         and b.OUID=:ouid
         and c.PERIODID=:preiodid";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(strqry, LoginDTO, -1, -1);


                // Rows whose tea board invoice number is '0' are left out of the tea board
                // purchase file.
                strqry = @" select b.ORGANIZATIONUNITCODE as OuCode,
       c.PERIODCODE as PeriodCode,
       a.number as Number,
      Replace(Convert(varchar(20),a.date,106), ' ','-')      as Date ,
      a.TYPE     as Type ,
	   a.REFERENCENUMBER as RefNo,
      Replace(Convert(varchar(20),a.date,106), ' ','-')      as RefDate ,
      ISNULL(d.PARTYCODE,'NA') as PartyCode,
      ISNULL(d.PARTYNAME,'NA') as PartyName,
         ISNULL(e.PARTYBRANCHCODE,'NA') as PartyBranchCode,
        ISNULL(e.PARTYBRANCHNAME,'NA') as PartyBranchName,
         a.PartyReferenceNumber  as PartyRefNo,
        Replace(Convert(varchar(20),a.date,106), ' ','-')   as PartyRefDate,
      'Credit' as PaymentMode,
       ISNULL(H.TRANSACTIONTYPECODE,'NA') AS TaxType,
       ISNULL(store.STORECODE,a.storecode) as StoreCode,
      'NONE' as ToStoreCode,
       'NONE' as Route,
       row_number() over (partition by a.number order by a.number) as SlNo,
       
       a.itemcode as ItemCode,
       ISNULL(Item.ItemName,'') as ItemName,
       ISNULL(uom.UOMNAME,'NA') as StockUom,
       a.packquantity as PackQuantity,
       a.Free  as Free,
       a.Quantity as Quantity,
       a.rate as Rate,
       a.sgstper as SGSTIN,
       a.cgstper as CGSTIN,
       a.igstper as IGSTIN,
       a.Quantity* a.rate as BasicValue,
       ISNULL(stdimension.L1,'NONE') as L1,
       ISNULL(stdimension.L2,'NONE') as L2,
       ISNULL(stdimension.L3,'NONE') as L3,
       ISNULL(stdimension.L4,'NONE') as L4,
       ISNULL(stdimension.L5,'NONE') as L5
       into DUMPAucTeaBoard:tableid
          from

         #dumpTeaBoard  a
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)
         Left outer Join MBIZTRANSACTIONTYPE   BIZTYPE on(BIZTYPE.OUID= B.OUID AND BIZTYPE.PERIODID= C.PERIODID AND BIZTYPE.BIZTRANSACTIONTYPECODE= a.TYPE)
         Left outer Join MSTORE  store on(a.storecode= store.storecode)
         left outer Join #tempallstoredimension stdimension on (a.FACTORY =stdimension.STORECODE)
         Left outer Join MPARTY  d on(a.PartyCode= d.PartyCode)
         OUTER APPLY(Select top(1)e.* from MPARTYBRANCH e where d.PARTYID=e.PARTYID)e
         lEFT OUTER join MPARTYTAXTYPE F ON(E.tAXtYPEID= f.PARTYTAXTYPEID)
         OUTER APPLY(SELECT TOP(1)G.* FROM MPARTYTAXTYPEDETAIL G WHERE F.PARTYTAXTYPEID= G.PARTYTAXTYPEID AND G.BIZTRANSACTIONCLASSID= BIZTYPE.BIZTRANSACTIONCLASSID)G
          Left outer Join MTRANSACTIONTYPE H on(G.DUTYTRANSACTIONTYPEID= H.TRANSACTIONTYPEID)
          left outer join MITEM item on(a.itemcode= item.ITEMCODE)
          left outer join Muom uom on(item.STOCKUOMID= uom.uomid)
         where 1=1
         and a.number<>'0'
         and b.OUID=:ouid
         and c.PERIODID=:preiodid";
                // The party is the fixed tea board code, resolved to a branch through the first
                // MPARTYBRANCH row of that party; a code with no party gives 'NA'.
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(strqry, LoginDTO, -1, -1);






                // DENSE_RANK orders by DetailType, so all debit lines of a voucher share Slno 1
                // and all credit lines share Slno 2. Bill allocation columns are filled only where
                // billallocationamount is non-zero; otherwise they are empty strings. This is why
                // only the credit lines from the detail table carry allocations.
                strqry = @" select b.ORGANIZATIONUNITCODE as OuCode,
       c.PERIODCODE as PeriodCode,    
      'AUCTEXPJV'     as VoucherType ,
         a.number as Number,
     Replace(Convert(varchar(20),a.date,106), ' ','-')      as Date ,
     a.ReferenceNumber as ReferenceNumber,
     Replace(Convert(varchar(20),a.date,106), ' ','-')      as ReferenceDate ,
     'INR' as HeaderCurrency,
     a.SALENO as  Narration,
     DENSE_Rank() Over(partition by a.Number order by a.DetailType, a.Number) as Slno,
    ISNULL(d.ACCOUNTCODE,a.accountcode) as AccountCode,
      ISNULL( d.aCCOUNTNAME,'NA')  as AccountName, 
      
       case when a.detailtype=0 then cast(a.amount as varchar(20)) else '' end as Debit,
       case when a.detailtype=1 then cast(a.amount as varchar(20)) else '' end as Credit,
       'INR' as DetailCurrency,

       a.narration as DetailNarration,

    ISNULL(stdimension.L1,'NONE') as L1,
    ISNULL(stdimension.L2,'NONE') as L2,
    ISNULL(stdimension.L3,'NONE') as L3,
    ISNULL(stdimension.L4,'NONE') as L4,
    ISNULL(stdimension.L5,'NONE') as L5,
      
 
     case when a.billallocationamount=0 then '' else   CAST(Row_number() Over(partition by  a.Number, a.DetailType order by a.Number, a.DetailType ) as varchar(20)) end  as BillSlno,
      case when a.billallocationamount=0 then ''else   'New' end as AllocationType,
       
        case when a.billallocationamount= 0 then '' else a.billallocationnumber end as AllocationNumber,
        case when a.billallocationamount= 0 then '' else a.billallocationreferencenumber end as AllocationRefnumber,
     case when a.billallocationamount= 0 then '' else    Replace(Convert(varchar(20),a.date,106), ' ','-') end as  AllocationDate,
       case when a.billallocationamount=0 then '' else   Replace(Convert(varchar(20),a.date,106), ' ','-') end as DueDate,
       case when a.billallocationamount=0 then ''else  'NONE' end  as Incharge,
       case when a.billallocationamount= 0 then '' else CAST(a.billallocationamount as varchar(20)) end as FullAmount,
        case when a.billallocationamount=0 then '' else CAST( case when a.detailtype= 0 then cast(a.billallocationamount as varchar(20)) else '0' end as varchar(20)) end  as AllocationDebit,
        case when a.billallocationamount=0 then '' else CAST( case when a.detailtype= 1 then cast(a.billallocationamount as varchar(20)) else '0' end as varchar(20)) end as AllocationCredit
       into DumpAucBrokarageVoucher:tableid
       from

         #tempBROKARAGEVoucher  a
        left outer Join #tempallstoredimension stdimension on (a.FACTORY =stdimension.storecode)
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)
         Left outer Join MBIZTRANSACTIONTYPE   BIZTYPE on(BIZTYPE.OUID= B.OUID AND BIZTYPE.PERIODID= C.PERIODID AND BIZTYPE.BIZTRANSACTIONTYPECODE= a.TYPE)
          Left outer Join MACCOUNT  d on(a.accountcode= d.accountcode)

         where 1=1
         and b.OUID=:ouid
         and c.PERIODID=:preiodid 
         order by  a.number";
                // VoucherType is the fixed 'AUCTEXPJV', while the temp table's TYPE is used only
                // in the transaction-type join. The narration is the sale number, which is '' on
                // the credit lines. The account name is 'NA' when the code is not in MACCOUNT, as
                // with the 'NA' tax code of an unlisted statecode.
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                // BillSlno restarts for each voucher number and debit or credit side, so the
                // allocations on the credit lines of one broker invoice are numbered 1, 2, 3 and
                // onwards in row order.
                IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(strqry, LoginDTO, -1, -1);






                // Same output layout as the brokerage voucher, so both files go through the same
                // voucher CSV import.
                strqry = @"select b.ORGANIZATIONUNITCODE as OuCode,
       c.PERIODCODE as PeriodCode,    
      'AUCTEXPJV'     as VoucherType ,
         a.number as Number,
     Replace(Convert(varchar(20),a.date,106), ' ','-')      as Date ,
     a.ReferenceNumber as ReferenceNumber,
     Replace(Convert(varchar(20),a.date,106), ' ','-')      as ReferenceDate ,
     'INR' as HeaderCurrency,
      a.SALENO as  Narration,
     DENSE_Rank() Over(partition by a.Number order by a.DetailType, a.Number) as Slno,
  ISNULL(d.ACCOUNTCODE,a.accountcode) as AccountCode,
      ISNULL( d.aCCOUNTNAME,'NA')  as AccountName, 
  
       case when a.detailtype=0 then cast(a.amount as varchar(20)) else '' end as Debit,
       case when a.detailtype=1 then cast(a.amount as varchar(20)) else '' end as Credit,
      'INR' as DetailCurrency,
       a.narration as DetailNarration,
     ISNULL(stdimension.L1,'NONE') as L1,
    ISNULL(stdimension.L2,'NONE') as L2,
    ISNULL(stdimension.L3,'NONE') as L3,
    ISNULL(stdimension.L4,'NONE') as L4,
    ISNULL(stdimension.L5,'NONE') as L5,
      
 
       case when a.billallocationamount=0 then '' else   CAST(Row_number() Over(partition by  a.Number, a.DetailType order by a.Number, a.DetailType ) as varchar(20)) end  as BillSlno,
       case when a.billallocationamount=0 then ''else   'New' end as AllocationType, 
        case when a.billallocationamount= 0 then '' else a.billallocationnumber end as AllocationNumber,
       case when a.billallocationamount= 0 then '' else a.billallocationreferencenumber end as AllocationRefnumber,
       case when a.billallocationamount= 0 then '' else    Replace(Convert(varchar(20),a.date,106), ' ','-') end as  AllocationDate,
       case when a.billallocationamount=0 then '' else   Replace(Convert(varchar(20),a.date,106), ' ','-') end as DueDate,
       case when a.billallocationamount=0 then ''else  'NONE' end  as Incharge,
       case when a.billallocationamount= 0 then '' else CAST(a.billallocationamount as varchar(20)) end as FullAmount,
        case when a.billallocationamount=0 then '' else CAST( case when a.detailtype= 0 then cast(a.billallocationamount as varchar(20)) else '0' end as varchar(20)) end  as AllocationDebit,
        case when a.billallocationamount=0 then '' else CAST( case when a.detailtype= 1 then cast(a.billallocationamount as varchar(20)) else '0' end as varchar(20)) end as AllocationCredit
         into DumpAucTeaBoardVoucher:tableid
          from
         #tempTEABOARDVoucher  a
        left outer Join #tempallstoredimension stdimension on (a.FACTORY =stdimension.storecode)
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)
         Left outer Join MBIZTRANSACTIONTYPE   BIZTYPE on(BIZTYPE.OUID= B.OUID AND BIZTYPE.PERIODID= C.PERIODID AND BIZTYPE.BIZTRANSACTIONTYPECODE= a.TYPE)
         Left outer Join MACCOUNT  d on(a.accountcode= d.accountcode)
         where 1=1
         and b.OUID=:ouid
         and c.PERIODID=:preiodid  
         order by  a.number";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(strqry, LoginDTO, -1, -1);


                // Committed here so the DUMP...:tableid tables created by SELECT INTO are visible
                // to the separate applicationConnection reads below.
                IGenericLazyLoadingFrameDAL.Commit();



                // A fresh GUID folder per run. ImportFiles picks up every file in this folder, so
                // it must hold only this run's outputs.
                string CurrentPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AuctionFileGenerate/" + System.Guid.NewGuid().ToString() + "/";
                // Holds each CSV text in turn; it is reset before every read so a skipped table
                // leaves nothing behind to be written.
                string ChangeFilePath = "";
                if (!Directory.Exists(CurrentPath))
                {
                    // The GUID in the path makes the folder new for each run, so the Exists test
                    // is normally false; CreateDirectory also creates any missing parent folders.
                    DirectoryInfo di = Directory.CreateDirectory(CurrentPath);


                }

                ChangeFilePath = "";
                strqry = "select * from  DUMPAucSales:tableid where   1=1";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                // dataTable is reused for the query results here; the workbook rows it held are no
                // longer needed after the bulk copy.
                dataTable = applicationConnection.GetRecord(strqry,LoginDTO);
                // A file is written only when its table has rows. The async import then simply has
                // no such file to process, and no empty CSV is produced.
                if (dataTable.Rows.Count > 0)
                {
                    // DataTableToCsv returns the CSV content itself, which WriteAllText writes as
                    // the file body.
                    ChangeFilePath = commonFunctionFrameDAL.DataTableToCsv(dataTable, ",");
                    // ImportFiles matches this file name exactly and pairs it with the bill
                    // allocation file; under another name the sales file would go through the
                    // master import without its allocations.
                    System.IO.File.WriteAllText(CurrentPath + @"\" + "AuctionSalesMM.csv", ChangeFilePath);
                }

                //Voucher
                ChangeFilePath = "";
                strqry = "select * from  DUMPVoucherAucSales:tableid where   1=1";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                dataTable = applicationConnection.GetRecord(strqry, LoginDTO);
                if (dataTable.Rows.Count > 0)
                {
                    ChangeFilePath = commonFunctionFrameDAL.DataTableToCsv(dataTable, ",");
                // ImportFiles skips this name on its own and passes it as the second file of the
                // sales import.
                System.IO.File.WriteAllText(CurrentPath + @"\" + "AuctionSalesBillAllocation.csv", ChangeFilePath);
                }

                ChangeFilePath = "";
                strqry = "select * from  DUMPAucTeaBrokarage:tableid where   1=1";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                dataTable = applicationConnection.GetRecord(strqry, LoginDTO);
                if (dataTable.Rows.Count > 0)
                {
                    ChangeFilePath = commonFunctionFrameDAL.DataTableToCsv(dataTable, ",");
                    // Names that do not end in "Voucher.csv" go to the master import in
                    // ImportFiles.
                    System.IO.File.WriteAllText(CurrentPath + @"\" + "AuctionBrokerageMM.csv", ChangeFilePath);
                }


                ChangeFilePath = "";
                strqry = "select * from  DUMPAucTeaBoard:tableid where   1=1";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                dataTable = applicationConnection.GetRecord(strqry, LoginDTO);
                if (dataTable.Rows.Count > 0)
                {
                    ChangeFilePath = commonFunctionFrameDAL.DataTableToCsv(dataTable, ",");
                    System.IO.File.WriteAllText(CurrentPath + @"\" + "AuctionTeaBoardMM.csv", ChangeFilePath);
                }

                ChangeFilePath = "";
                strqry = "select * from  DumpAucBrokarageVoucher:tableid where   1=1";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                dataTable = applicationConnection.GetRecord(strqry, LoginDTO);
                if (dataTable.Rows.Count > 0)
                {
                    ChangeFilePath = commonFunctionFrameDAL.DataTableToCsv(dataTable,",");
                    // The "Voucher.csv" ending routes this file and the tea board voucher file to
                    // VoucherCsvImport.
                    System.IO.File.WriteAllText(CurrentPath + @"\" + "AuctionBrokerageVoucher.csv", ChangeFilePath);
                }

                ChangeFilePath = "";
                strqry = "select * from  DumpAucTeaBoardVoucher:tableid where   1=1";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                dataTable = applicationConnection.GetRecord(strqry, LoginDTO);
                if (dataTable.Rows.Count > 0)
                {
                    ChangeFilePath = commonFunctionFrameDAL.DataTableToCsv(dataTable,",");
                    System.IO.File.WriteAllText(CurrentPath + @"\" + "AuctionTeaBoardVoucher.csv", ChangeFilePath);
                }

                string remTable = "";

                // Each drop is tried on its own so that a missing table does not stop the
                // remaining drops. The CSV files already hold the data.
                try

                {
                    // The export tables are dropped through applicationConnection once their data
                    // is in the CSV files; the # temp tables end with the session's connection.
                    remTable = "DROP TABLE  DUMPAucSales:tableid";
                    remTable = commonFunctionFrameDAL.ChangedByNamedParam(remTable, parameternames, paramtervalues);
                    applicationConnection.Executequery(remTable, LoginDTO);

                }
                catch (Exception ex) { }


                try

                {
                    remTable = "DROP TABLE  DUMPVoucherAucSales:tableid ";
                    remTable = commonFunctionFrameDAL.ChangedByNamedParam(remTable, parameternames, paramtervalues);
                    applicationConnection.Executequery(remTable, LoginDTO);

                }
                catch (Exception ex) { }

                try

                {
                    remTable = "DROP TABLE   DUMPAucTeaBrokarage:tableid";
                    remTable = commonFunctionFrameDAL.ChangedByNamedParam(remTable, parameternames, paramtervalues);
                    applicationConnection.Executequery(remTable, LoginDTO);

                }
                catch (Exception ex) { }


                try

                {
                    remTable = "DROP TABLE  DUMPAucTeaBoard:tableid";
                    remTable = commonFunctionFrameDAL.ChangedByNamedParam(remTable, parameternames, paramtervalues);
                    applicationConnection.Executequery(remTable, LoginDTO);

                }
                catch (Exception ex) { }


                try

                {
                    remTable = "DROP TABLE  DumpAucBrokarageVoucher:tableid";
                    remTable = commonFunctionFrameDAL.ChangedByNamedParam(remTable, parameternames, paramtervalues);
                    applicationConnection.Executequery(remTable, LoginDTO);

                }
                catch (Exception ex) { }


                try

                {
                    remTable = "DROP TABLE   DumpAucTeaBoardVoucher:tableid";
                    remTable = commonFunctionFrameDAL.ChangedByNamedParam(remTable, parameternames, paramtervalues);
                    applicationConnection.Executequery(remTable, LoginDTO);

                }
                catch (Exception ex) { }


          


                // Only the folder path and flags are handed over. The dump table is dropped in
                // finally as soon as this method returns, so the background import works purely
                // from the CSV files.
                MMHeadAsyncImportDTO.FileDirectory = CurrentPath;
                MMHeadAsyncImportDTO.SecondFileName = "";
                MMHeadAsyncImportDTO.LoginDTO = LoginDTO;
                // IsSkip is passed unchanged to every importer call in the background worker.
                MMHeadAsyncImportDTO.IsSkip = IsSkip;
                MMHeadAsyncImportDTO.LoginDTO = LoginDTO;
                // The import itself runs in the background. This method returns "" straight away,
                // and the outcome is reported only through the log, event log and mail.
                AsyncFunc<MMHeadAsyncImportDTO, string> asyncdoStuff = new AsyncFunc<MMHeadAsyncImportDTO, string>(ImportFiles);
                // The handler is attached before InvokeAsync, so a run that finishes at once still
                // reports its outcome to the log.
                asyncdoStuff.Completed += getresultAuction_Completed;
                LoggingDTO.Write("Calling Auction Import Event Asynchronously", LogLevel.Info, null);
                //Calling Syncnchronous Method in Asynchronous Way
                asyncdoStuff.InvokeAsync(MMHeadAsyncImportDTO);
                LoggingDTO.Write("Called Auction Import Event Asynchronously", LogLevel.Info, null);

                return "";



            }
            catch (Exception ex)
            {
                // Rolls back the open session, including any uncommitted temp work. Tables already
                // committed earlier are left for the finally block and the later drops.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }


                throw ex;
            }
            finally
            {

                // The dump table is dropped on success and failure alike. The name is substituted
                // directly rather than through ChangedByNamedParam, and the drop is skipped when
                // no table id was generated.
                string sqry = "DROP TABLE DUMPTEAAUCTION:tableid";
                sqry = sqry.Replace(":tableid", DumpTableid);
                if (DumpTableid != "")
                {
                    try
                    {
                        // The drop goes through applicationConnection rather than the session,
                        // which may already have been rolled back; a failing drop is swallowed so
                        // it never replaces the exception being rethrown.
                        applicationConnection.Executequery(sqry, LoginDTO);
                    }
                    catch (System.Exception e)
                    {

                    }
                }

                commonFunctionFrameDAL = null;
                applicationConnection = new ApplicationConnection();
                IGenericLazyLoadingFrameDAL = null;
                DumpTableid = null;
            }




        }

        /// <summary>
        /// Runs in the background. Each CSV in the run folder is copied under a per-run prefix into
        /// the attachment folder and imported. Results or error text are gathered per file into one
        /// folder, which is zipped, logged and mailed. Files are processed in order of last write
        /// time.
        /// </summary>
        public string ImportFiles(MMHeadAsyncImportDTO MMHeadAsyncImportDTO)
        {
            // Both importers are created once and reused for every file in the run folder.
            MMHeadImportusingDump mmHeadImportusingDump = new MMHeadImportusingDump();
            VoucherDumpImport voucherDumpImport = new VoucherDumpImport();


            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            string Mmuidretunrmsg = "";
            string filePrefix = "";
            string ChangedFileformatWIthoutDuplicatesKey = "";

            var loginDTO = MMHeadAsyncImportDTO.LoginDTO;

            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;


            IFillFrameDLLEventLogDTO iFillFrameDLLEventLogDTO =
              new FillFrameDLLEventLogDTO();

            string ConvertedFileName = "";
            try
            {


                // The prefix keeps this run's copies in the shared attachment folder apart from
                // other runs, which write the same fixed file names.
                filePrefix = Guid.NewGuid().ToString();

                filePrefix = filePrefix.Replace("-", "");

                // One result folder per run; each input file gets a subfolder named after its
                // unprefixed name without extension, such as AuctionBrokerageVoucher.
                ChangedFileformatWIthoutDuplicatesKey = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AuctionImport/" + System.Guid.NewGuid().ToString() + "/";
                if (!Directory.Exists(ChangedFileformatWIthoutDuplicatesKey))
                {
                    DirectoryInfo di = Directory.CreateDirectory(ChangedFileformatWIthoutDuplicatesKey);
                }



                // The importers receive only file names, so every input is first copied into this
                // folder under its prefixed name.
                string AttachmentPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";



                // Set once for the whole run, before any file is imported.
                loginDTO.IsValidationRequired = 1;

                // Ordering by LastWriteTime follows the order in which the foreground method wrote
                // the files, sales first; files with equal timestamps are not given any further
                // order by this code.
                var files = new DirectoryInfo(MMHeadAsyncImportDTO.FileDirectory).GetFiles().OrderBy(f => f.LastWriteTime).ToList();

                for (int i = 0; i < files.Count; i++)
                {

                    // The prefixed name, for example the 32-character prefix followed by
                    // AuctionTeaBoardMM.csv, is used both for the attachment copy and for routing
                    // below.
                    string excelfilename = filePrefix + Path.GetFileName(files[i].FullName);

                    // The sales file needs its bill allocation file imported alongside it. When
                    // the sales file is reached, the allocation file is copied under the same
                    // prefix and passed as the second file, whatever order the two were written
                    // in.
                    if (Path.GetFileName(files[i].FullName) == "AuctionSalesMM.csv")
                    {
                        // Copied without overwrite, so an existing file of that name throws here,
                        // outside the per-file try, and the whole run ends in the failure mail.
                        System.IO.File.Copy(files[i].FullName, AttachmentPath + @"\" + excelfilename);


                        // The inner loop scans the whole list, so the allocation file is found
                        // even when it sorts before the sales file.
                        for (int j = 0; j < files.Count; j++)
                        {
                            if (Path.GetFileName(files[j].FullName) == "AuctionSalesBillAllocation.csv")
                            {
                                ConvertedFileName = filePrefix + Path.GetFileName(files[j].FullName);
                                // ConvertedFileName keeps this name until the next non-sales file
                                // clears it.
                                System.IO.File.Copy(files[j].FullName, AttachmentPath + @"\" + ConvertedFileName, true);
                            }
                        }
                    }
                    else if (Path.GetFileName(files[i].FullName) == "AuctionSalesBillAllocation.csv")
                    {
                        // The allocation file is handled together with the sales file, so it is
                        // not imported on its own.
                        continue;

                    }
                    else
                    {
                        // Cleared so that a non-sales file is not imported with the sales
                        // allocation file as its second file.
                        ConvertedFileName = "";
                        // Unlike the sales copy above, this copy overwrites an existing file of
                        // the same name.
                        System.IO.File.Copy(files[i].FullName, AttachmentPath + @"\" + excelfilename, true);
                    }



                    // Files are routed by name. Anything ending in "Voucher.csv" goes to the
                    // voucher import; the rest go to the master import.
                    if (excelfilename.Contains("AuctionSalesBillAllocation.csv"))
                    {
                        //No Need to Do AnyThing it Will be Done While Importing Voucher

                    }
                    else if (excelfilename.Contains("Voucher.csv"))
                    {
                        try
                        {
                            // The first argument is the prefixed name in the attachment folder;
                            // the string returned is treated by CopyFilestoOne as a folder of
                            // result files.
                            Mmuidretunrmsg = voucherDumpImport.VoucherCsvImport(excelfilename, MMHeadAsyncImportDTO.IsSkip, 1, -2100000000, 0, loginDTO, 0);
                            // The value returned by the import is used as a directory, and its
                            // files are copied into a subfolder named after the CSV without prefix
                            // or extension.
                            CopyFilestoOne(ChangedFileformatWIthoutDuplicatesKey, Mmuidretunrmsg, excelfilename.Replace(".csv", "").Replace(filePrefix, ""));
                            // The input CSV is copied into the same subfolder, so the zip holds
                            // each file beside its import results.
                            System.IO.File.Copy(AttachmentPath + @"\" + excelfilename, ChangedFileformatWIthoutDuplicatesKey + @"\" + excelfilename.Replace(".csv", "").Replace(filePrefix, "") + @"\" + excelfilename, true);
                        }
                        catch (Exception ex)
                        {
                            // A failure in one file is recorded as that file plus Error.txt in its
                            // subfolder, and the loop goes on with the next file.
                            CopyFilestoOneDuringError(ChangedFileformatWIthoutDuplicatesKey, files[i].FullName, excelfilename.Replace(".csv", "").Replace(filePrefix, ""), ex);
                        }
                    }
                    else
                    {
                        try
                        {
                            // For the sales file the second name is the bill allocation file; for
                            // the other master files it is "" because of the reset in the else
                            // branch above.
                            Mmuidretunrmsg = mmHeadImportusingDump.MMHeadCsvImport(excelfilename, ConvertedFileName, MMHeadAsyncImportDTO.IsSkip, 1, -2100000000, excelfilename, loginDTO, 0);
                            CopyFilestoOne(ChangedFileformatWIthoutDuplicatesKey, Mmuidretunrmsg, excelfilename.Replace(".csv", "").Replace(filePrefix, ""));
                            System.IO.File.Copy(AttachmentPath + @"\" + excelfilename, ChangedFileformatWIthoutDuplicatesKey + @"\" + excelfilename.Replace(".csv", "").Replace(filePrefix, "") + @"\" + excelfilename, true);

                        }
                        catch (Exception ex)
                        {
                            CopyFilestoOneDuringError(ChangedFileformatWIthoutDuplicatesKey, files[i].FullName, excelfilename.Replace(".csv", "").Replace(filePrefix, ""), ex);
                        }

                    }

                }

                // The zip is written inside the folder it compresses and is then attached to the
                // completion mail.
                commonFunctionFrameDAL.ZipFolder(ChangedFileformatWIthoutDuplicatesKey, ChangedFileformatWIthoutDuplicatesKey + "\\AuctionFiles.zip");


                // This session is opened only to store the completion event; all files have been
                // imported before it exists.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(loginDTO, false, false);

                //Event Log
                var eventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog("Auction Import Completed Successfully..", "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "",
                "Auction Import Completed with Please check attached log", loginDTO.MachineIP, -1399999302, -1, -1, -1, -1, loginDTO.WorkOUId
                , loginDTO);

                EventLog eventLog = commonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(eventLogDTO);

                // The event log row is written through this session and made permanent by the
                // Commit on the next line.
                IGenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(eventLog, MMHeadAsyncImportDTO.LoginDTO);

                IGenericLazyLoadingFrameDAL.Commit();

                // The mail attaches AuctionFiles.zip from the result folder and is sent even when
                // some files failed, since those failures sit in the zip as Error.txt files.
                commonFunctionFrameDAL.GenerateMail(loginDTO, "Auction Import Finished..Check Log for Details..", -1399999302, null, "Hi" + "\r\n" + "PFA", ChangedFileformatWIthoutDuplicatesKey, "AuctionFiles.zip");


                // The return value becomes the AsyncFunc result; the completion handler logs only
                // success, error or cancellation and does not read it.
                return "Imported..";
            }
            catch (Exception err)
            {
                // Non-null only when the failure came after the event-log session was opened.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }

                // A failure outside the per-file handling sends a failure mail and is rethrown, so
                // the completion handler logs it as an error.
                GenerateMailError(loginDTO, "Auction Import failed to complete", -1399999301, err, "", "");
                throw err;
            }
            finally
            {

                mmHeadImportusingDump = null;
                voucherDumpImport = null;
                commonFunctionFrameDAL = null;
                Mmuidretunrmsg = null;
                filePrefix = null;
            }






        }



        /// <summary>
        /// Creates FinalPath/FolderName if needed and copies every file found in Sourcepath into
        /// it, keeping file names.
        /// </summary>
        private void CopyFilestoOne(string FinalPath, string Sourcepath, string FolderName)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // The subfolder is created on first use; because FolderName has the run prefix
                // removed, result folders in the zip carry the plain file names.
                if (!Directory.Exists(FinalPath + "//" + FolderName))
                {
                    DirectoryInfo di = Directory.CreateDirectory(FinalPath + "//" + FolderName);
                }
                string[] files = null;
                // Directory.GetFiles throws when Sourcepath is not an existing folder; the
                // exception is rethrown to the caller's per-file catch, which records it as
                // Error.txt. Only files at the top level of Sourcepath are listed.
                files = Directory.GetFiles(Sourcepath);
                foreach (string s in files)
                {
                    // Use static Path methods to extract only the file name from the path.

                    commonFunctionFrameDAL.CopyFile(s, FinalPath + "//" + FolderName + "//" + Path.GetFileName(s));
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Stores the failed input file and an Error.txt for it under FinalPath/FolderName.
        /// </summary>
        private void CopyFilestoOneDuringError(string FinalPath, string filenamewithPath, string FolderName, Exception Err)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (!Directory.Exists(FinalPath + "//" + FolderName))
                {
                    DirectoryInfo di = Directory.CreateDirectory(FinalPath + "//" + FolderName);
                }
                // The file taken from the run folder, not the prefixed copy, is stored, so the
                // error folder shows the name without prefix.
                commonFunctionFrameDAL.CopyFile(filenamewithPath, FinalPath + "//" + FolderName + "//" + Path.GetFileName(filenamewithPath));

                // The inner exception's message is preferred when present, because it usually
                // holds the underlying cause.
                if (Err.InnerException != null)
                {
                    
                    // WriteAllText replaces any earlier Error.txt in the folder, and only the
                    // message is kept, not the stack trace.
                    System.IO.File.WriteAllText(FinalPath + "//" + FolderName + @"//Error.txt", Err.InnerException.Message);
                }
                else
                {
                    
                    System.IO.File.WriteAllText(FinalPath + "//" + FolderName + @"//Error.txt", Err.Message);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }

        //Watch for Completion
        private void getresultAuction_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();

            try
            {
                // Called when the background import ends. Only writes to the log; an error already
                // reported by mail is logged again here.
                if (e.Error != null)
                    LoggingDTO.Write(e.Error.Message, LogLevel.Error, null);
                else if (e.Cancelled) { LoggingDTO.Write("Auction Import Cancelled", LogLevel.Info, null); }
                else
                    LoggingDTO.Write("Auction Import  Finsihed>>", LogLevel.Info, null);

            }
            catch (Exception err)
            {


                // A failure while logging is written at Info level and rethrown from the
                // completion handler.
                LoggingDTO.Write(err.Message, LogLevel.Info, null);

                throw err;
            }
        }


        /// <summary>
        /// Sends a mail built from the exception's message and inner exception. With no exception
        /// the body says only "Validation Failed".
        /// </summary>
        private void GenerateMailError(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error, string Path, string FileName)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                string Body = "";
                if (Error != null)
                {
                    // The body repeats the subject followed by " error occured", then the outer
                    // exception's message, each separated by blank lines.
                    Body = "Hi" + "\r\n" + Subject + " error occured" + "\r\n" + "\r\n";
                    Body = Body + "Error Message: " + Error.Message + "\r\n" + "\r\n";
                    if (Error.InnerException != null)
                    {
                        // The inner exception is added with ToString, so its type and stack trace
                        // appear in the mail, unlike the outer exception, which contributes only
                        // its message.
                        Body = Body + "Inner Exception: " + Error.InnerException?.ToString() + "\r\n" + "\r\n" + "\r\n";
                    }

                }
                else
                {
                    // With no exception the subject is not repeated in the body.
                    Body = "Hi" + "\r\n" + "Validation Failed" + "\r\n";
                }

                // Path and FileName are passed straight through; both callers in this class pass
                // "".
                commonFunctionFrameDAL.GenerateMail(LoginDTO, Subject, EventTypeId, null, Body, Path, FileName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

                commonFunctionFrameDAL = null;

            }
        }




        /// <summary>
        /// Payment import. Loads the payment workbook into its own dump table and builds one
        /// receipt voucher per document number and lot. It then imports the result in the
        /// background, the same way as the sales import. It relies on the z_ tables filled by an
        /// earlier auction import.
        /// </summary>
        public string AuctionPaymentFileDumpInERP(string FileName, int IsPreProcess, int IsSkip, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();

            ApplicationConnection applicationConnection = new ApplicationConnection();

            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;

            string DumpTableid = "";

            MMHeadAsyncImportDTO MMHeadAsyncImportDTO = new MMHeadAsyncImportDTO();

            LoggingDTO LoggingDTO = new LoggingDTO();

            try
            {
                // Same 32-character id scheme as the sales import, used here for DUMPTEAPAYMENT
                // and DumpAucPayment.
                DumpTableid = Guid.NewGuid().ToString();

                DumpTableid = DumpTableid.Replace("-", "");


                string[] parameternames = { "tableid", "ouid", "preiodid" };

                object[] paramtervalues = { DumpTableid, LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };

                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                string strqry = "";

                // Creates an empty per-run copy of DUMPTEAPAYMENT, committed before the bulk copy
                // opens its own connection, as in the sales import.
                strqry = @"SELECT * INTO DUMPTEAPAYMENT:tableid FROM  DUMPTEAPAYMENT WHERE 1<>1";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                IGenericLazyLoadingFrameDAL.ExceuteQuery(strqry, LoginDTO);
                IGenericLazyLoadingFrameDAL.Commit();

                string AttachmentPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";
                string XLSXFilewithPath = AttachmentPath + FileName;

                String json = commonFunctionFrameDAL.ReadExcelIntoJson(XLSXFilewithPath, LoginDTO);

                System.Data.DataSet exceldata = commonFunctionFrameDAL.JsonToDataSetNew(json, LoginDTO);


                System.Data.DataTable dataTable = new System.Data.DataTable();




                // Five source columns; their names use underscores while the destination columns
                // use spaces, so DOCUMENT_NO maps to "DOCUMENT NO" in the mappings below.
                dataTable.Columns.Add("DOCUMENT_NO", typeof(string));
                dataTable.Columns.Add("LOT_NO", typeof(string));
                dataTable.Columns.Add("TRANS_DATE", typeof(string));
                dataTable.Columns.Add("AMOUNT", typeof(decimal));
                dataTable.Columns.Add("OFFSET_ACCOUNT", typeof(string));

                foreach (System.Data.DataRow item in exceldata.Tables[0].Rows)
                {
                    #region Column Variable
                    string DOCNO = "";
                    string lOT_NO = "";
                    string traDATE = "";
                    decimal AMOUNT = 0;
                    string OFF = "";


                    #endregion

                    #region
                    //VALUES COPY

                    try
                    {
                        // Document No must equal the buyer tax invoice number of the sale, because
                        // the payment SQL joins it to all three z_ tables.
                        DOCNO = System.Convert.ToString(item["Document No"]);
                    }
                    catch
                    { }

                    try
                    {
                        // Lot no is the second join key; a payment row whose document and lot were
                        // never imported as a sale produces no voucher lines.
                        lOT_NO = System.Convert.ToString(item["Lot no"]);
                    }
                    catch
                    { }

                    try
                    {
                        // Trans Date becomes the voucher date; a cell that is not an Excel serial
                        // number leaves it "".
                        traDATE = System.DateTime.FromOADate(Convert.ToDouble(item["Trans Date"])).ToString("dd-MMM-yyyy");
                    }
                    catch
                    { }

                    try
                    {
                        // Amount is converted straight from the cell with no "%" or text handling;
                        // an unreadable amount stays 0.
                        AMOUNT = System.Convert.ToDecimal(item["Amount"]);
                    }
                    catch
                    { }

                    try
                    {
                        // The offset account becomes the account code of the "Payment Received"
                        // debit line; only when MACCOUNT has it with ACCOUNTTYPE 1 are the
                        // instrument columns filled.
                        OFF = System.Convert.ToString(item["Offset Account"]);
                    }
                    catch
                    { }

                    System.Data.DataRow dr = dataTable.NewRow();

                    dr["DOCUMENT_NO"] = DOCNO;
                    dr["LOT_NO"] = lOT_NO;
                    dr["TRANS_DATE"] = traDATE;
                    dr["AMOUNT"] = AMOUNT;
                    dr["OFFSET_ACCOUNT"] =OFF;


                    dataTable.Rows.Add(dr);
                    #endregion
                }

                ServerConfigDTO serverConfigDTO = applicationConnection.MakeDBConnection(LoginDTO);
                string ConnectionString = applicationConnection.FormConnectionString(serverConfigDTO.ServerIP,
                  serverConfigDTO.DbType, serverConfigDTO.DatabaseName, serverConfigDTO.DatabaseUserId,
                  serverConfigDTO.DatabasePassword, serverConfigDTO.DatabasePort, "");

                var strConnectionstring = ConnectionString;
                // As in the sales import, the bulk copy uses its own connection, outside the
                // session's transaction.
                using (System.Data.SqlClient.SqlBulkCopy bulkCopy = new SqlBulkCopy(strConnectionstring))
                {

                    bulkCopy.DestinationTableName = "DUMPTEAPAYMENT" + DumpTableid;

                    bulkCopy.ColumnMappings.Add("DOCUMENT_NO", "DOCUMENT NO");
                    bulkCopy.ColumnMappings.Add("LOT_NO", "LOT_NO");
                    bulkCopy.ColumnMappings.Add("TRANS_DATE", "TRANS DATE");
                    bulkCopy.ColumnMappings.Add("AMOUNT", "AMOUNT");
                    bulkCopy.ColumnMappings.Add("OFFSET_ACCOUNT", "OFFSET ACCOUNT");



                    bulkCopy.BatchSize = 0;
                    bulkCopy.WriteToServer(dataTable);

                    bulkCopy.Close();
                }

                // This second session holds #tempbill, #tempVoucherPayment and
                // #tempallstoredimension; every later step up to the commit must use it for those
                // tables to be visible.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);


                // Lists account codes of new debit bill allocations for the login's OU. A payment
                // whose "document/lot" matches one of these uses that account for its credit line.
                // The OU id is put in by direct replacement before the named-parameter step.
                strqry = @" SELECT a.detailnumber,
                   d.accountcode
            INTO   #tempbill
            FROM tbillallocation a,
                   tvoucherdetail b,
                   tvoucher c,
                   maccount d
            WHERE  1 = 1
                   AND a.voucherdetailid = b.voucherdetailid
                   AND b.voucherid = c.voucherid
                   AND b.voucheraccountid = d.accountid
                   AND c.ouid =:ouid
                   AND b.detailtype = 0--debit
                   AND a.allocationtype = 0--new";

                // #tempbill covers vouchers of the OU in every period, so allocations made in an
                // earlier period are still found.
                strqry = strqry.Replace(":ouid", LoginDTO.WorkOUId.ToString());

                IGenericLazyLoadingFrameDAL.ExceuteQuery(strqry, LoginDTO);



                // Expands each payment row into six lines via numbertally. Debits: brokerage bill
                // value, tea board bill value, stored TDS value, stored TCS value, and the amount
                // received to the offset account. Credit: the buyer's bill amount. Example: bill
                // 105000.00, brokerage 700.00, tea board 50.00, TDS 100.00, TCS 0 and received
                // 104150.00 give debits of 105000.00, equal to the credit. A payment row produces
                // no lines unless matching rows for its document and lot exist in all three z_
                // tables. TDS and TCS lines are 0 when the rate is not positive. When no earlier
                // allocation is found, the credit account falls back to the customer GSTIN text.
                strqry = @" 
            Declare @RecType  nvarchar(20)   
            DECLARE @TDSCODE NVARCHAR(20)
            DECLARE @TCSCODE NVARCHAR(20)
 
          
            Set @RecType ='AUCREC' 
            SET @TDSCODE ='303224'
            SET @TCSCODE ='303126'
            

 
            SELECT
                @RectypE  tYPE,
                A.[trans DATE] DATE,
                A.[document no]+'-'+a.lot_no REFERENCENUMBER,
                n.n SLNO ,  
                case  n.n when 1 then b.PartyCode 
                        when 2 then c.PartyCode 
			            when 3 then @tdsCODE 
			            when 4 then @tCsCODE	
			            when 5 then a.[OFFSET ACCOUNT]
			            WHEN 6 THEN ISNULL(e.AccountCode,d.[CUSTOMER GST NUMBER])   END AccountCode,
                case  n.n when 1 then 0
                        when 2 then 0  
			            when 3 then 0  
			            when 4 then 0 	
			            when 5 then 0
			            WHEN 6 THEN 1  END DETAILTYPE,
	
                case  n.n when 1 then b.billvalue   
                        when 2 then c.billvalue 
			            when 3 then 
			            --case when d.TdS >0 then	ROUND((d.[Bill Amount]-d.BrokerageBillvalue-d.teaboardbillvalue)*(d.TDS) /100.0,2)  
                          case when d.TdS >0 then	ROUND( d.TDSVALUE,2)  
			            else 0 end 	 
			            when 4 then  
				           -- case when d.TcS >0 then	ROUND((d.[Bill Amount]-d.BrokerageBillvalue-d.teaboardbillvalue)*(d.TcS) /100.0,2)  
                              case when d.TcS >0 then 	ROUND( d.TCSVALUE,2)  
			            else 0 end
			            when 5 then a.[Amount]
			            WHEN 6 THEN d.[bill amount] else 0  
			            END AMOUNT,
	            case  n.n when 1 then 'Brokerage Payment Adjusted' 
                        when 2 then 'Tea Board Payment Adjusted'
			            when 3 then 'TDS on sale value '   
			            when 4 then 'TCS on sale value' 
			            WHEN 5 THEN 'Payment Received'
			            WHEN 6 THEN 'Payment Adjusted' 
			            END narration,
		            1 AllocationType,
                case  n.n when 1 then a.[Document No] + '/'+ a.[lot_no]  -- b.number 
                        when 2 then a.[Document No] + '/'+ a.[lot_no]    --c.number 
			            when 3 then '' 
			            when 4 then ''	
			            when 5 then ''
			            WHEN 6 THEN a.[Document No] + '/'+ a.[lot_no]
			            end Allocationreferencenumber,
                case  n.n when 1 then b.billvalue  
                        when 2 then c.billvalue 
			            when 3 then 0
			            when 4 then 0	
			            when 5 then 0
			            WHEN 6 THEN d.[Bill Amount] 
			            end AllocationadjustedAmount ,
                        d.Factory
			
			            into #tempVoucherPayment
            FROM     
                Dumpteapayment:tableid a
                outer apply(select top(1)* from #tempbill e where 1=1 and a.[Document No] + '/'+ a.[lot_no]=e.detailNumber) e,
                z_DUMPTEABROKERAGEdETAIL b, 
                z_dumpTeaBoardDetail c,
                z_dumpTeaAuction d,
               -- outer apply(select top(1)pbaddress.Objectid from maddress pbaddress where  pbaddress.GSTIN=d.[CUSTOMER GST NUMBER] and pbaddress.ObjectTypeId=-1899999839)pbaddress
               -- OUTER APPLY(Select e.* from MPARTYBRANCH e where e.PARTYBRANCHID=pbaddress.Objectid)e
               --Left outer Join MPARTY  f on(e.PartyId= f.PartyId),
                numbertally n

            where
                a.[document no] = b.[Buyerinvoicenumber] 
            and a.[LOT_NO]   =b.[lot_no] 
            and a.[document no] = c.[Buyerinvoicenumber]
            and a.[LOT_NO]   =c.[lot_no] 
            and a.[Document No] = d.[Buyer Tax  Invoice No] 
            and a.[LOT_NO]   =d.[lot_no] 
            and b.slno=1
            and c.slno=1
            and n.n <7 and n.n >0   ";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                // A payment workbook that lists one document and lot twice joins the same z_ rows
                // twice under one reference number, so both sets of lines fall into one voucher.
                IGenericLazyLoadingFrameDAL.ExceuteQuery(strqry, LoginDTO);


                // Adds a line 7 for any voucher whose debits and credits differ. It takes the
                // absolute difference and credits it when debits are larger, debiting it
                // otherwise. A difference of at most 1 goes to one account code and larger ones to
                // another. Example: debits 105000.40 against credits 105000.00 adds a credit of
                // 0.40.
                strqry = @"INSERT INTO  #tempVoucherPayment         
         select tYPE, DATE, Referencenumber
         ,7 as Slno,
         case when  ABS(sum(case when  DETAILTYPE = 0 then Amount else 0 end) - sum(case when  DETAILTYPE = 1 then Amount else 0 end) ) between 0 and 1  then '2002855' else '900018' end AccountCode,
          case when sum(case when DETAILTYPE = 0 then Amount else 0 end)-sum(case when DETAILTYPE = 1 then Amount else 0 end)>=0 then 1 else 0 end DetailType,
         ABS(sum(case when  DETAILTYPE = 0 then Amount else 0 end) - sum(case when  DETAILTYPE = 1 then Amount else 0 end) ) Amount ,
         'RoundOff' as Narration,
         0 as AllocationType,
         '' as Allocationreferencenumber,
         0 as AllocationadjustedAmount,
         Factory
         from
         #tempVoucherPayment
         --where Referencenumber = 'B986FTB2425D0001-FTB1205-S'
         group by  tYPE ,DATE,REFERENCENUMBER, Factory
         having sum(case when DETAILTYPE = 0 then Amount else 0 end)<>sum(case when DETAILTYPE = 1 then Amount else 0 end)
";
                // The threshold is inclusive, so a difference of exactly 1.00 still takes the
                // first account code and 1.01 the second. Grouping also includes DATE and Factory,
                // so lines of one reference with different dates are balanced separately.
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                IGenericLazyLoadingFrameDAL.ExceuteQuery(strqry, LoginDTO);



                strqry = @"select a.STORECODE
        ,l1.BIZDIMENSIONVALUECODE as L1
        ,l2.BIZDIMENSIONVALUECODE as L2
        ,l3.BIZDIMENSIONVALUECODE as L3
        ,l4.BIZDIMENSIONVALUECODE as L4
        ,l5.BIZDIMENSIONVALUECODE as L5
        into #tempallstoredimension
        from

        Mstore a, Mbizdimensionvalueset b,Mbizdimensionvalue l1, Mbizdimensionvalue l2,
        Mbizdimensionvalue l3, Mbizdimensionvalue l4,Mbizdimensionvalue l5
        where 1=1
        and a.DEFAULTBIZDIMENSIONVALUESETID=b.BIZDIMENSIONVALUESETID
        and  b.v1= l1.BIZDIMENSIONVALUEID
        and b.v2= l2.BIZDIMENSIONVALUEID
        and b.v3= l3.BIZDIMENSIONVALUEID
        and b.v4= l4.BIZDIMENSIONVALUEID
        and b.v5= l5.BIZDIMENSIONVALUEID
";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                // Rebuilt here because the # tables of the sales import belonged to that import's
                // session and are not visible in this one.
                IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(strqry, LoginDTO, -1, -1);




                // Zero-amount lines, such as a TDS line with no rate, are removed here. Allocation
                // columns are filled only for lines with an adjusted amount, and they use
                // 'Against' to settle earlier bills. Instrument columns are filled only for
                // accounts of ACCOUNTTYPE 1.
                strqry = @" select

      b.ORGANIZATIONUNITCODE as OuCode,
       c.PERIODCODE as PeriodCode,    
     a.Type    as VoucherType ,
         a.ReferenceNumber as Number,
     Replace(Convert(varchar(20),a.date,106), ' ','-')      as Date ,
     a.ReferenceNumber as ReferenceNumber,
     Replace(Convert(varchar(20),a.date,106), ' ','-')      as ReferenceDate ,
     'INR' as HeaderCurrency,
     DENSE_Rank() Over(partition by a.ReferenceNumber order by a.DetailType, a.ReferenceNumber) as Slno,
    ISNULL(a.ACCOUNTCODE,'') as AccountCode,
     ISNULL(d.AccountName,'NA') as AccountName, 
      
       case when a.detailtype=0 then cast(a.amount as varchar(20)) else '' end as Debit,
       case when a.detailtype=1 then cast(a.amount as varchar(20)) else '' end as Credit,
       'INR' as DetailCurrency,

       a.narration as DetailNarration,
       ISNULL(stdimension.L1,'NONE') as L1,
       ISNULL(stdimension.L2,'NONE') as L2,
       ISNULL(stdimension.L3,'NONE') as L3,
       ISNULL(stdimension.L4,'NONE') as L4,
       ISNULL(stdimension.L5,'NONE') as L5

 
     ,case when a.AllocationadjustedAmount=0 then '' else   CAST(Row_number() Over(partition by  a.referenceNumber, a.DetailType,a.ACCOUNTCODE order by a.referenceNumber, a.DetailType ) as varchar(20)) end  as BillSlno,
      case when a.AllocationadjustedAmount=0 then ''else   'Against' end as AllocationType,
       '' as AllocationRefNumber,
        case when a.AllocationadjustedAmount= 0 then '' else a.Allocationreferencenumber end as AllocationNumber,
       case when a.AllocationadjustedAmount= 0 then '' else    Replace(Convert(varchar(20),a.date,106), ' ','-') end as  AllocationDate,
       case when a.AllocationadjustedAmount=0 then '' else   Replace(Convert(varchar(20),a.date,106), ' ','-') end as DueDate,
       case when a.AllocationadjustedAmount=0 then ''else  'NONE' end  as Incharge,
       case when a.AllocationadjustedAmount= 0 then '' else CAST(a.AllocationadjustedAmount as varchar(20)) end as FullAmount,
        case when a.AllocationadjustedAmount=0 then '' else CAST( case when a.detailtype= 0 then cast(a.AllocationadjustedAmount as varchar(20)) else '0' end as varchar(20)) end  as AllocationDebit,
        case when a.AllocationadjustedAmount=0 then '' else CAST( case when a.detailtype= 1 then cast(a.AllocationadjustedAmount as varchar(20)) else '0' end as varchar(20)) end as AllocationCredit,


	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else  'NEFT'                                            end  as Instrumenttype,
	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else  a.ReferenceNumber                                 end  as InstrumentNo,
       case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else  Replace(Convert(varchar(20),a.date,106), ' ','-') end  as InstrumentDate,
	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else  cast(a.amount as varchar(20))                     end  as Amount ,
	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else  'INR'                                             end  as Currency,
	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else    ''                                              end  as Bank,
       case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else    ''                                              end  as Branch,
	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else    ''                                              end  as Favouring,
	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else    '0'                                             end  as Instrumentstatus

       into DumpAucPayment:tableid
       from

         #tempVoucherPayment  a
         left outer Join #tempallstoredimension stdimension on (a.FACTORY =stdimension.storecode)
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)
         Left outer Join MBIZTRANSACTIONTYPE   BIZTYPE on(BIZTYPE.OUID= B.OUID AND BIZTYPE.PERIODID= C.PERIODID AND BIZTYPE.BIZTRANSACTIONTYPECODE= a.TYPE)
          Left outer Join MACCOUNT  d on(a.AccountCode= d.AccountCode)

         where 1=1
         and b.OUID=:ouid
         and c.PERIODID=:preiodid 
         and a.amount <>0
         order by  a.ReferenceNumber";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                // Number and ReferenceNumber are both the document-lot reference. Slno follows
                // DetailType, so debits share 1 and credits 2, and the round-off line joins
                // whichever side it was placed on. BillSlno restarts for each account within a
                // side, and unlike the brokerage export the account code has no MACCOUNT fallback.
                IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(strqry, LoginDTO, -1, -1);





                // Commits so the DumpAucPayment table is visible to the applicationConnection read
                // below.
                IGenericLazyLoadingFrameDAL.Commit();



                string CurrentPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AuctionPaymentFileGenerate/" + System.Guid.NewGuid().ToString() + "/";
                string ChangeFilePath = "";
                if (!Directory.Exists(CurrentPath))
                {
                    DirectoryInfo di = Directory.CreateDirectory(CurrentPath);


                }

                ChangeFilePath = "";

                strqry = "select * from  DumpAucPayment:tableid where   1=1 ";
                strqry = commonFunctionFrameDAL.ChangedByNamedParam(strqry, parameternames, paramtervalues);
                dataTable = applicationConnection.GetRecord(strqry, LoginDTO);
                if (dataTable.Rows.Count > 0)
                {
                    ChangeFilePath = commonFunctionFrameDAL.DataTableToCsv(dataTable, ",");
                    // The name ends in "Voucher.csv", which is the only kind of file
                    // ImportFilesDuringPayment imports.
                    System.IO.File.WriteAllText(CurrentPath + @"\" + "AuctionPaymentVoucher.csv", ChangeFilePath);
                }




                string remTable = "";

                try

                {
                    remTable = "DROP TABLE  DumpAucPayment:tableid";
                    remTable = commonFunctionFrameDAL.ChangedByNamedParam(remTable, parameternames, paramtervalues);
                    // Only the export table is dropped here; the DUMPTEAPAYMENT copy is dropped in
                    // finally.
                    applicationConnection.Executequery(remTable, LoginDTO);

                }
                catch (Exception ex) { }




                MMHeadAsyncImportDTO.FileDirectory = CurrentPath;
                MMHeadAsyncImportDTO.SecondFileName = "";
                MMHeadAsyncImportDTO.LoginDTO = LoginDTO;
                MMHeadAsyncImportDTO.IsSkip = IsSkip;
                MMHeadAsyncImportDTO.LoginDTO = LoginDTO;
                // Same background pattern and completion handler as the sales import, with
                // ImportFilesDuringPayment as the worker.
                AsyncFunc<MMHeadAsyncImportDTO, string> asyncdoStuff = new AsyncFunc<MMHeadAsyncImportDTO, string>(ImportFilesDuringPayment);
                asyncdoStuff.Completed += getresultAuction_Completed;
                LoggingDTO.Write("Calling Auction Import Event Asynchronously", LogLevel.Info, null);
                //Calling Syncnchronous Method in Asynchronous Way
                asyncdoStuff.InvokeAsync(MMHeadAsyncImportDTO);
                LoggingDTO.Write("Called Auction Import Event Asynchronously", LogLevel.Info, null);

                return "";



            }
            catch (Exception ex)
            {
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }


                throw ex;
            }
            finally
            {

                string sqry = "DROP TABLE  DUMPTEAPAYMENT:tableid";
                sqry = sqry.Replace(":tableid", DumpTableid);
                if (DumpTableid != "")
                {
                    try
                    {
                        applicationConnection.Executequery(sqry, LoginDTO);
                    }
                    catch (System.Exception e)
                    {

                    }
                }

                commonFunctionFrameDAL = null;
                applicationConnection = new ApplicationConnection();
                IGenericLazyLoadingFrameDAL = null;
                DumpTableid = null;
            }




        }

        /// <summary>
        /// Background part of the payment import. Only files whose names contain "Voucher.csv" are
        /// imported, though every file is copied to the attachment folder first.
        /// </summary>
        public string ImportFilesDuringPayment(MMHeadAsyncImportDTO MMHeadAsyncImportDTO)
        {
            MMHeadImportusingDump mmHeadImportusingDump = new MMHeadImportusingDump();
            VoucherDumpImport voucherDumpImport = new VoucherDumpImport();


            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            string Mmuidretunrmsg = "";
            string filePrefix = "";
            string ChangedFileformatWIthoutDuplicatesKey = "";

            var loginDTO = MMHeadAsyncImportDTO.LoginDTO;

            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;


            IFillFrameDLLEventLogDTO iFillFrameDLLEventLogDTO =
              new FillFrameDLLEventLogDTO();

           
            try
            {


                filePrefix = Guid.NewGuid().ToString();

                filePrefix = filePrefix.Replace("-", "");

                ChangedFileformatWIthoutDuplicatesKey = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AuctionPaymentImport/" + System.Guid.NewGuid().ToString() + "/";
                if (!Directory.Exists(ChangedFileformatWIthoutDuplicatesKey))
                {
                    DirectoryInfo di = Directory.CreateDirectory(ChangedFileformatWIthoutDuplicatesKey);
                }



                string AttachmentPath = commonFunctionFrameDAL.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";



               
                loginDTO.IsValidationRequired = 1;

                var files = new DirectoryInfo(MMHeadAsyncImportDTO.FileDirectory).GetFiles().OrderBy(f => f.LastWriteTime).ToList();

                for (int i = 0; i < files.Count; i++)
                {

                    string excelfilename = filePrefix + Path.GetFileName(files[i].FullName);
                    // Every file is copied without overwrite before its name is checked; the
                    // foreground method writes at most one file, AuctionPaymentVoucher.csv.
                    System.IO.File.Copy(files[i].FullName, AttachmentPath + @"\" + excelfilename);



                    if (excelfilename.Contains("Voucher.csv"))
                    {

                        try
                        {
                            // This call differs from the sales voucher import only in its fifth
                            // argument, 1 instead of 0.
                            Mmuidretunrmsg = voucherDumpImport.VoucherCsvImport(excelfilename, MMHeadAsyncImportDTO.IsSkip, 1, -2100000000, 1, loginDTO, 0);
                            CopyFilestoOne(ChangedFileformatWIthoutDuplicatesKey, Mmuidretunrmsg, excelfilename.Replace(".csv", "").Replace(filePrefix, ""));
                            System.IO.File.Copy(AttachmentPath + @"\" + excelfilename, ChangedFileformatWIthoutDuplicatesKey + @"\" + excelfilename.Replace(".csv", "").Replace(filePrefix, "") + @"\" + excelfilename, true);
                        }
                        catch (Exception ex)
                        {
                            CopyFilestoOneDuringError(ChangedFileformatWIthoutDuplicatesKey, files[i].FullName, excelfilename.Replace(".csv", "").Replace(filePrefix, ""), ex);
                        }
                    }

                }

                commonFunctionFrameDAL.ZipFolder(ChangedFileformatWIthoutDuplicatesKey, ChangedFileformatWIthoutDuplicatesKey + "\\AuctionPaymentFiles.zip");


                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(loginDTO, false, false);

                //Event Log
                var eventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog("Auction Payment Import Completed Successfully..", "", -1, MMHeadAsyncImportDTO.LoginDTO.UserId, "", "",
                "Auction Payment Import Completed with Please check attached log", loginDTO.MachineIP, -1399999300, -1, -1, -1, -1, loginDTO.WorkOUId
                , loginDTO);

                EventLog eventLog = commonFunctionFrameDAL.GenericConversionDToToPoco<EventLog>(eventLogDTO);

                IGenericLazyLoadingFrameDAL.SaveWithoutEvent<EventLog>(eventLog, MMHeadAsyncImportDTO.LoginDTO);

                IGenericLazyLoadingFrameDAL.Commit();

                // The mail carries AuctionPaymentFiles.zip, with import results or an Error.txt
                // for each file.
                commonFunctionFrameDAL.GenerateMail(loginDTO, "Auction Payment Import Finished..Check Log for Details..", -1399999300, null, "Hi" + "\r\n" + "PFA", ChangedFileformatWIthoutDuplicatesKey, "AuctionPaymentFiles.zip");


                return "Imported..";
            }
            catch (Exception err)
            {
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }

                // The failure mail uses its own event type id, and the exception is rethrown so
                // the completion handler logs it as an error.
                GenerateMailError(loginDTO, "Auction Payment Import failed to complete", -1399999299, err, "", "");
                
                throw err;
            }
            finally
            {

                mmHeadImportusingDump = null;
                voucherDumpImport = null;
                commonFunctionFrameDAL = null;
                Mmuidretunrmsg = null;
                filePrefix = null;
            }






        }


    }
}
