/*
 * Copies import spreadsheets into SQL Server staging tables so that later import steps can work on
 * them with set-based queries. Each DumpFile variant reads the whole file first, with LumenWorks
 * CsvReader or, in the oldest variant, with an OLE DB text read. It builds an in-memory DataTable,
 * then resolves the database connection and sends every row with SqlBulkCopy under explicit column
 * mappings. The TableId variants write into DUMPINVOICE or DUMPINVOICEVOUCHER followed by that id,
 * which matches the dumpinvoice-plus-id tables that the cache queries elsewhere in the class
 * select from. The file also holds the logging callback for the background import and a helper
 * that turns hours:minutes text into minutes.
 */
#region Assembly Directives
using System;
using System.IO;
using System.ServiceModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Linq;
using LumenWorks.Framework.IO.Csv;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.ServerConfig;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using AsyncFunc;
#endregion

namespace Evrenia.MMBLL.MMHeadImport
{
    #region MMHeadAsyncRequest
    /// <summary>
    /// Reads spreadsheet exports row by row and bulk-copies them into staging tables for a later
    /// import step; the DumpFile variants differ in which columns they fill and which table they
    /// target.
    /// </summary>
    public partial class MMHeadImportusingDump
    {

        /// <summary>
        /// Older path: reads the file through OLE DB and copies only the invoice key columns into
        /// the fixed DUMPINVOICE table.
        /// </summary>
        private void DumpFile(string FilePath, string FileName, LoginDTO LoginDTO)
        {

            #region Changes To Include File Miss or Use Partybranch as Partybranchcode or Ptbrcode
            // One ApplicationConnection serves two purposes here: it builds the OLE DB connection
            // string for the file and it resolves the SQL Server settings for the bulk copy.
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            try
            {
                // The header list is declared outside the using block so that it outlives the
                // reader and can still be checked when the bulk-copy mappings are chosen further
                // down.
                string[] Headernames = null;
                // CsvReader is opened only to learn the header names and is closed before the OLE
                // DB provider reads the same file.
                using (CsvReader csvFile = new CsvReader(new StreamReader(FilePath), true))
                {
                    // The reader was created with hasHeaders set to true, so the first record of
                    // the file is taken as the header row rather than as data.
                    Headernames = csvFile.GetFieldHeaders();
                }

                // The database connection is resolved only after the file has been read, so a bad
                // file fails before any connection details are built.
                ServerConfigDTO ServerConfigDTO = ApplicationConnection.MakeDBConnection(LoginDTO);
                // SqlBulkCopy below can only write to SQL Server, so the settings returned for
                // this login must describe a SQL Server database for the copy to succeed.
                string ConnectionString = ApplicationConnection.FormConnectionString(ServerConfigDTO.ServerIP, Convert.ToInt32(ServerConfigDTO.DbType), ServerConfigDTO.DatabaseName, ServerConfigDTO.DatabaseUserId, ServerConfigDTO.DatabasePassword, ServerConfigDTO.DatabasePort, "");

                // The table starts without columns. The OLE DB adapter creates them from the
                // file's own headers when it fills, so the names available for mapping are
                // whatever the file contains.
                DataTable dt = new DataTable();
                // The connection string comes from the file path, and the provider treats the file
                // as a table. The using block closes the connection once the fill is done.
                using (OleDbConnection conn = new OleDbConnection(ApplicationConnection.CsvConnection(FilePath)))
                {


                    // The connection is opened explicitly, so Fill leaves it open and the using
                    // block is what closes it.
                    conn.Open();
                    // Any "]" is removed so the file name cannot close the bracketed table name
                    // early; a null FileName yields an empty bracket.
                    string query = string.Format("select * from [{0}]", (FileName ?? "").Replace("]", ""));
                    // The select reads every column of the file. The adapter is disposed right
                    // after the fill because only its result table is needed.
                    using (OleDbDataAdapter adapter = new OleDbDataAdapter(query, conn))
                    {
                        // Fill adds one DataRow per data record. If a column the mappings below
                        // refer to is missing from the file, the error surfaces at WriteToServer
                        // and not here.
                        adapter.Fill(dt);
                    }
                }
                // The bulk copy opens its own connection from the string and closes it when it is
                // disposed at the end of the using block.
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(ConnectionString))
                {
                    // The table name is fixed, so every run of this path appends to the same
                    // DUMPINVOICE table. Nothing in this method tells one import's rows apart from
                    // another's.
                    bulkCopy.DestinationTableName = "DUMPINVOICE";
                    #region Mapping Csv To SQL Column
                    // Once any mapping is added, only the mapped columns are copied, so extra
                    // columns in the file are ignored by the insert.
                    bulkCopy.ColumnMappings.Add("oucode", "OUCODE");
                    bulkCopy.ColumnMappings.Add("periodcode", "PERIODCODE");
                    bulkCopy.ColumnMappings.Add("type", "BIZTRANSACTIONTYPECODE");
                    bulkCopy.ColumnMappings.Add("partycode", "PARTYCODE");
                    // In this older path the data comes from the OLE DB read, so the header list
                    // read through CsvReader only decides which of the two spellings of the branch
                    // column the source table contains.
                    if (Headernames.Contains("ptbrcode", StringComparer.OrdinalIgnoreCase))
                    {
                        // The short header spelling is chosen when the file has it. The value
                        // always lands in PARTYBRANCHCODE in the database either way.
                        bulkCopy.ColumnMappings.Add("ptbrcode", "PARTYBRANCHCODE");
                    }
                    else
                    {
                        // With no ptbrcode header, the mapping assumes partybranchcode exists. A
                        // file with neither header makes WriteToServer fail on a missing source
                        // column.
                        bulkCopy.ColumnMappings.Add("partybranchcode", "PARTYBRANCHCODE");
                    }
                    // Store code is mapped under a single spelling. Unlike the branch and
                    // destination store, it has no alternative header.
                    bulkCopy.ColumnMappings.Add("storecode", "STORECODE");
                    // The destination store uses the same two-spelling rule as the branch code,
                    // checked in the same case-insensitive way.
                    if (Headernames.Contains("tstorecode", StringComparer.OrdinalIgnoreCase))
                    {
                        // tstorecode is the short form and is preferred whenever it appears in the
                        // header row.
                        bulkCopy.ColumnMappings.Add("tstorecode", "TOSTORECODE");
                    }
                    else
                    {
                        // Falls back to tostorecode. As with the branch, a file carrying neither
                        // spelling fails at the copy.
                        bulkCopy.ColumnMappings.Add("tostorecode", "TOSTORECODE");
                    }

                    // The taxtype header feeds the TAXTYPECODE column, so the database name adds a
                    // CODE suffix.
                    bulkCopy.ColumnMappings.Add("taxtype", "TAXTYPECODE");
                    bulkCopy.ColumnMappings.Add("itemcode", "ITEMCODE");
                    bulkCopy.ColumnMappings.Add("skucode", "SKUCODE");
                    // DELIVERYOU in the file becomes DELIVERYOUCODE in the table.
                    bulkCopy.ColumnMappings.Add("DELIVERYOU", "DELIVERYOUCODE");
                    // Number and DATE keep their file spelling on the source side and go to the
                    // document number and date columns.
                    bulkCopy.ColumnMappings.Add("Number", "DOCUMENTNUMBER");
                    bulkCopy.ColumnMappings.Add("DATE", "DOCUMENTDATE");
                    #endregion
                    // A BatchSize of 0 sends all rows of dt as a single batch.
                    bulkCopy.BatchSize = 0;
                    // The call returns only after every row has been sent. Any mapping or
                    // conversion error is thrown from here and passes through the catch below.
                    bulkCopy.WriteToServer(dt);
                    // Close ends the copy session before the using block disposes the object.
                    bulkCopy.Close();
                }
            }
            catch (Exception Exe)
            {
                // Errors are passed on to the caller unchanged in type, so file and database
                // failures both reach the code that started the dump.
                throw Exe;
            }
            #endregion

        }


        /// <summary>
        /// Builds the full invoice row in memory, fills defaults for missing columns, then
        /// bulk-copies into DUMPINVOICE plus TableId.
        /// </summary>
        private void DumpFileNew(string FilePath, string FileName, LoginDTO LoginDTO, string TableId)
        {

            #region Changes To Include File Miss or Use Partybranch as Partybranchcode or Ptbrcode
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Here the connection helper is used only to resolve the SQL Server settings after the
            // file has been parsed.
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            try
            {
                // The table is built by hand with every column typed as string, so the column set
                // and order are fixed by this method and not by the file.
                DataTable dt = new DataTable();
                string[] Headernames = null;
                // A single reader both supplies the header list and streams the records, and it is
                // disposed once the last record has been read.
                using (CsvReader csv = new CsvReader(new StreamReader(FilePath), true))
                {
                    Headernames = csv.GetFieldHeaders();
                    // The field count is read once from the header row and reused for every
                    // record, so each record is walked by header position.
                    int fieldcount = csv.FieldCount;
                    // The names given here are the source names the bulk-copy mappings refer to
                    // later. Renaming one means changing its mapping too.
                    dt.Columns.Add("oucode", typeof(string));
                    dt.Columns.Add("periodcode", typeof(string));
                    dt.Columns.Add("type", typeof(string));
                    dt.Columns.Add("partycode", typeof(string));
                    // The column name chosen here must be the same one the bulk copy maps later;
                    // both decisions test the same header list, so they stay in step as long as
                    // the two checks are changed together.
                    if (csv.GetFieldHeaders().Contains("ptbrcode", StringComparer.OrdinalIgnoreCase))
                    {
                        // The branch column takes the name of whichever spelling the file uses, so
                        // dt and the mapping agree.
                        dt.Columns.Add("ptbrcode", typeof(string));
                    }
                    else
                    {
                        dt.Columns.Add("partybranchcode", typeof(string));
                    }
                    // Store code has one fixed column name, whatever the file calls it.
                    dt.Columns.Add("storecode", typeof(string));
                    if (csv.GetFieldHeaders().Contains("tstorecode", StringComparer.OrdinalIgnoreCase))
                    {
                        dt.Columns.Add("tstorecode", typeof(string));
                    }
                    else
                    {
                        dt.Columns.Add("tostorecode", typeof(string));
                    }

                    dt.Columns.Add("taxtype", typeof(string));
                    dt.Columns.Add("itemcode", typeof(string));
                    dt.Columns.Add("skucode", typeof(string));
                    // This column keeps the upper-case spelling. The mapping for DELIVERYOUCODE
                    // uses the same spelling as its source.
                    dt.Columns.Add("DELIVERYOU", typeof(string));
                    dt.Columns.Add("Number", typeof(string));
                    dt.Columns.Add("DATE", typeof(string));
                    // The columns from here on do not exist in the older DumpFile path. They give
                    // the staging table the payment, route, batch, analysis and allotment fields.
                    dt.Columns.Add("PAYMENTTERM", typeof(string));
                    dt.Columns.Add("ROUTE", typeof(string));
                    dt.Columns.Add("INCHARGE", typeof(string));
                    dt.Columns.Add("INTEROUCODE", typeof(string));
                    dt.Columns.Add("SHIPTOPARTYCODE", typeof(string));
                    dt.Columns.Add("STOCKUOM", typeof(string));
                    dt.Columns.Add("PACKCODE", typeof(string));
                    // This column is named BATCHNUMBER, although its value comes from the
                    // batchslno header.
                    dt.Columns.Add("BATCHNUMBER", typeof(string));
                    dt.Columns.Add("SOURCEMODIFIEDON", typeof(string));
                    dt.Columns.Add("WARRANTYITEMCODE", typeof(string));
                    dt.Columns.Add("WARRANTYSKUCODE", typeof(string));
                    dt.Columns.Add("COSTCENTERNAME", typeof(string));
                    dt.Columns.Add("L1CODE", typeof(string));
                    dt.Columns.Add("L2CODE", typeof(string));
                    dt.Columns.Add("L3CODE", typeof(string));
                    dt.Columns.Add("L4CODE", typeof(string));
                    dt.Columns.Add("L5CODE", typeof(string));
                    dt.Columns.Add("HEADERALLOCATIONNAME", typeof(string));
                    dt.Columns.Add("DETAILALLOCATIONNAME", typeof(string));
                    dt.Columns.Add("ACCOUNTCODE", typeof(string));
                    dt.Columns.Add("ALLOTEDDOCUMENTNUMBER", typeof(string));
                    dt.Columns.Add("ALLOTEDDOCUMENTDATE", typeof(string));
                    dt.Columns.Add("ALLOTEDBIZTRANSACTIONTYPECODE", typeof(string));
                    dt.Columns.Add("ALLOTEDOBJECTHEADERENTITYCODE", typeof(string));
                    dt.Columns.Add("ALLOTEDOBJECTENTITYCODE", typeof(string));
                    dt.Columns.Add("DEPARTMENTCODE", typeof(string));
                    // Each pass reads one data record and ends by adding exactly one DataRow. The
                    // loop stops when ReadNextRecord returns false at the end of the file.
                    while (csv.ReadNextRecord())
                    {
                        // Every variable is reset at the start of each record, so a column that is
                        // absent or unmatched never carries a value over from the previous row.
                        string oucode = "";
                        string periodcode = "";
                        string type = "";
                        string partycode = "";
                        string partybranchcode = "";
                        string storecode = "";
                        string tostorecode = "";
                        string taxtype = "";
                        string itemcode = "";
                        string skucode = "";
                        string DELIVERYOU = "";
                        string number = "";
                        string date = "";
                        string paymentterm = "";
                        string route = "";
                        string incharge = "";
                        string interoucode = "";
                        string shiptopartycode = "";
                        string stockuom = "";
                        string packcode = "";
                        // Stays empty when the file has no batchslno column. The staging row then
                        // carries an empty batch number and not NONE.
                        string batchslno = "";
                        // Defaults below are written for every row whose file lacks the column, so
                        // the staging table never receives null for these fields; the dates are
                        // fixed placeholder values and the NONE codes stand for "not given".
                        string sourcemodifiedon = "01-Jan-1800";
                        string warrantyitemcode = "NONE";
                        string warrantyskucode = "NONE";
                        string costcenter = "NONE";
                        string l1code = "NONE";
                        string l2code = "NONE";
                        string l3code = "NONE";
                        string l4code = "NONE";
                        string l5code = "NONE";
                        string headerallocation = "NONE";
                        string detailallocation = "NONE";
                        string accountcode = "NONE";
                        string alloteddocumentnumber = "";
                        // The allotment date has its own placeholder, distinct from the
                        // source-modified placeholder above.
                        string alloteddocumentdate = "01-Jan-1899";
                        string allotedbiztransactiontypecode = "";
                        // The allotment entity codes default to the MM header and detail entity
                        // names when the file does not supply them.
                        string allotedobjectheaderentitycode = "MMHEAD";
                        string allotedobjectentitycode = "MMDETAIL";
                        string departmentcode = "NONE";

                        // Each header position is tested against every known name, and a single
                        // header can match at most one field group.
                        for (int i = 0; i < fieldcount; i++)
                        {
                            // Header comparison is case-insensitive through ToLower, so "OUCODE",
                            // "OuCode" and "oucode" all match; headers not listed here are
                            // ignored.
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "oucode")
                            {
                                // The cell text is copied as it is, without trimming, so spaces
                                // around a code reach the staging table unchanged.
                                oucode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "periodcode")
                            {
                                periodcode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "type")
                            {
                                // The type header carries the business transaction type code,
                                // which the mapping sends to BIZTRANSACTIONTYPECODE.
                                type = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "partycode")
                            {
                                partycode = Convert.ToString(csv[i]);
                            }
                            // When a file carries both partybranchcode and ptbrcode, the value of
                            // whichever header comes later in the row wins, because each match
                            // overwrites the previous one.
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "partybranchcode" || csv.GetFieldHeaders()[i].ToString().ToLower() == "ptbrcode")
                            {
                                partybranchcode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "storecode")
                            {
                                storecode = Convert.ToString(csv[i]);
                            }
                            // As with the branch code, if both tostorecode and tstorecode are
                            // present, the later header in the file supplies the value.
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "tostorecode" || csv.GetFieldHeaders()[i].ToString().ToLower() == "tstorecode")
                            {
                                tostorecode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "taxtype")
                            {
                                taxtype = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "itemcode")
                            {
                                itemcode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "skucode")
                            {
                                skucode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "deliveryou")
                            {
                                DELIVERYOU = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "number")
                            {
                                // Matches the header number in any case, and the value goes to the
                                // column named Number.
                                number = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "date")
                            {
                                // The date is kept as text and is not parsed, so whatever format
                                // the file uses is what reaches DOCUMENTDATE.
                                date = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "paymentterm")
                            {
                                paymentterm = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "route")
                            {
                                route = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "incharge")
                            {
                                incharge = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "interoucode")
                            {
                                interoucode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "shiptopartycode")
                            {
                                shiptopartycode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "stockuom")
                            {
                                stockuom = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "packcode")
                            {
                                packcode = Convert.ToString(csv[i]);
                            }
                            // The file header is batchslno, but the value goes into the
                            // BATCHNUMBER column.
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "batchslno")
                            {
                                batchslno = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "sourcemodifiedon")
                            {
                                // When the column is present, an empty cell replaces the
                                // 01-Jan-1800 default with an empty string. The default holds only
                                // when the header is missing.
                                sourcemodifiedon = Convert.ToString(csv[i]);
                                // Every "!" is stripped from the cell, so a value written as
                                // "!01-Jan-2000!" is stored as "01-Jan-2000"; the cleaned text
                                // replaces the default only when the column is present.
                                sourcemodifiedon = sourcemodifiedon.Replace("!", "");
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "warrantyitemcode")
                            {
                                // As with the other NONE defaults, a present but empty cell
                                // overrides NONE with an empty string.
                                warrantyitemcode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "warrantyskucode")
                            {
                                warrantyskucode = Convert.ToString(csv[i]);
                            }
                            // Both costcenter and costcentername headers feed the COSTCENTERNAME
                            // column.
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "costcenter" || csv.GetFieldHeaders()[i].ToString().ToLower() == "costcentername")
                            {
                                // When both headers exist, the later one in the file wins, as with
                                // the branch code.
                                costcenter = Convert.ToString(csv[i]);
                            }
                            // The analysis levels are matched by the short headers l1 to l5, not
                            // by the L1CODE to L5CODE names used in the table.
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "l1")
                            {
                                l1code = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "l2")
                            {
                                l2code = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "l3")
                            {
                                l3code = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "l4")
                            {
                                l4code = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "l5")
                            {
                                l5code = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "headerallocationname")
                            {
                                headerallocation = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "detailallocationname")
                            {
                                detailallocation = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "accountcode")
                            {
                                accountcode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "alloteddocumentnumber")
                            {
                                alloteddocumentnumber = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "alloteddocumentdate")
                            {
                                // This date is stored as written. Unlike sourcemodifiedon, it is
                                // not stripped of "!" characters.
                                alloteddocumentdate = Convert.ToString(csv[i]);
                            }
                            // Each allotment field accepts its header with or without the trailing
                            // "code".
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "allotedbiztransactiontypecode" || csv.GetFieldHeaders()[i].ToString().ToLower() == "allotedbiztransactiontype")
                            {
                                allotedbiztransactiontypecode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "allotedobjectheaderentitycode" || csv.GetFieldHeaders()[i].ToString().ToLower() == "allotedobjectheaderentity")
                            {
                                allotedobjectheaderentitycode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "allotedobjectentitycode" || csv.GetFieldHeaders()[i].ToString().ToLower() == "allotedobjectentity")
                            {
                                allotedobjectentitycode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "departmentcode" || csv.GetFieldHeaders()[i].ToString().ToLower() == "department")
                            {
                                // The department value is matched by either departmentcode or
                                // department and overwrites the NONE default.
                                departmentcode = Convert.ToString(csv[i]);
                            }
                        }
                        // The values are positional and must follow the exact order of the
                        // dt.Columns.Add calls above; inserting a column in one place without the
                        // other shifts every later value into the wrong column.
                        dt.Rows.Add(oucode, periodcode, type, partycode, partybranchcode, storecode, tostorecode, taxtype, itemcode, skucode, DELIVERYOU, number, date, paymentterm, route, incharge, interoucode, shiptopartycode, stockuom, packcode, batchslno, sourcemodifiedon, warrantyitemcode, warrantyskucode, costcenter, l1code, l2code, l3code, l4code, l5code, headerallocation, detailallocation, accountcode, alloteddocumentnumber, alloteddocumentdate, allotedbiztransactiontypecode, allotedobjectheaderentitycode, allotedobjectentitycode, departmentcode);

                    }
                }
                // Same ordering as DumpFile: the whole file is parsed into memory first, so a
                // conversion error in any row stops the method before anything is sent to the
                // server.
                ServerConfigDTO ServerConfigDTO = ApplicationConnection.MakeDBConnection(LoginDTO);
                // The connection string is built only after every record has been parsed, so a
                // conversion failure in any row leaves the database untouched.
                string ConnectionString = ApplicationConnection.FormConnectionString(ServerConfigDTO.ServerIP, Convert.ToInt32(ServerConfigDTO.DbType), ServerConfigDTO.DatabaseName, ServerConfigDTO.DatabaseUserId, ServerConfigDTO.DatabasePassword, ServerConfigDTO.DatabasePort, "");


                // A new bulk copy with its own connection is used for this table and is disposed
                // at the end of the using block.
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(ConnectionString))
                {
                    // The table id is appended to the staging name, so each import writes into its
                    // own DUMPINVOICE table, which must already exist with these destination
                    // columns.
                    bulkCopy.DestinationTableName = "DUMPINVOICE" + TableId;
                    #region Mapping Csv To SQL Column
                    // The first mappings match those of the older DumpFile, so the same file
                    // layout fills the same core columns.
                    bulkCopy.ColumnMappings.Add("oucode", "OUCODE");
                    bulkCopy.ColumnMappings.Add("periodcode", "PERIODCODE");
                    bulkCopy.ColumnMappings.Add("type", "BIZTRANSACTIONTYPECODE");
                    bulkCopy.ColumnMappings.Add("partycode", "PARTYCODE");
                    // Headernames was captured from the same file that built dt, so this picks the
                    // column name that actually exists in the table; mapping a name that is not in
                    // dt makes WriteToServer fail.
                    if (Headernames.Contains("ptbrcode", StringComparer.OrdinalIgnoreCase))
                    {
                        // Whichever branch column dt was given, it is mapped to PARTYBRANCHCODE.
                        bulkCopy.ColumnMappings.Add("ptbrcode", "PARTYBRANCHCODE");
                    }
                    else
                    {
                        bulkCopy.ColumnMappings.Add("partybranchcode", "PARTYBRANCHCODE");
                    }
                    bulkCopy.ColumnMappings.Add("storecode", "STORECODE");
                    if (Headernames.Contains("tstorecode", StringComparer.OrdinalIgnoreCase))
                    {
                        // The same choice for the destination store, so the header test made while
                        // building dt and this one give the same name.
                        bulkCopy.ColumnMappings.Add("tstorecode", "TOSTORECODE");
                    }
                    else
                    {
                        bulkCopy.ColumnMappings.Add("tostorecode", "TOSTORECODE");
                    }
                    bulkCopy.ColumnMappings.Add("taxtype", "TAXTYPECODE");
                    bulkCopy.ColumnMappings.Add("itemcode", "ITEMCODE");
                    bulkCopy.ColumnMappings.Add("skucode", "SKUCODE");
                    bulkCopy.ColumnMappings.Add("DELIVERYOU", "DELIVERYOUCODE");
                    bulkCopy.ColumnMappings.Add("Number", "DOCUMENTNUMBER");
                    bulkCopy.ColumnMappings.Add("DATE", "DOCUMENTDATE");
                    // The mappings from here on cover the columns that only this path fills. Each
                    // one must name a column in dt and a column in the per-import table.
                    bulkCopy.ColumnMappings.Add("paymentterm", "PAYMENTTERMCODE");
                    bulkCopy.ColumnMappings.Add("route", "ROUTECODE");
                    bulkCopy.ColumnMappings.Add("incharge", "INCHARGECODE");
                    bulkCopy.ColumnMappings.Add("INTEROUCODE", "INTEROUCODE");
                    bulkCopy.ColumnMappings.Add("SHIPTOPARTYCODE", "SHIPTOPARTYCODE");
                    bulkCopy.ColumnMappings.Add("STOCKUOM", "STOCKUOM");
                    bulkCopy.ColumnMappings.Add("PACKCODE", "PACKCODE");
                    // The BATCHNUMBER column holds the batchslno cell, so the batch number in
                    // staging comes from that header.
                    bulkCopy.ColumnMappings.Add("BATCHNUMBER", "BATCHNUMBER");
                    bulkCopy.ColumnMappings.Add("SOURCEMODIFIEDON", "SOURCEMODIFIEDON");
                    bulkCopy.ColumnMappings.Add("WARRANTYITEMCODE", "WARRANTYITEMCODE");
                    bulkCopy.ColumnMappings.Add("WARRANTYSKUCODE", "WARRANTYSKUCODE");
                    bulkCopy.ColumnMappings.Add("COSTCENTERNAME", "COSTCENTERNAME");
                    bulkCopy.ColumnMappings.Add("L1CODE", "L1CODE");
                    bulkCopy.ColumnMappings.Add("L2CODE", "L2CODE");
                    bulkCopy.ColumnMappings.Add("L3CODE", "L3CODE");
                    bulkCopy.ColumnMappings.Add("L4CODE", "L4CODE");
                    bulkCopy.ColumnMappings.Add("L5CODE", "L5CODE");
                    bulkCopy.ColumnMappings.Add("HEADERALLOCATIONNAME", "HEADERALLOCATIONNAME");
                    bulkCopy.ColumnMappings.Add("DETAILALLOCATIONNAME", "DETAILALLOCATIONNAME");
                    bulkCopy.ColumnMappings.Add("ACCOUNTCODE", "ACCOUNTCODE");
                    bulkCopy.ColumnMappings.Add("ALLOTEDDOCUMENTNUMBER", "ALLOTEDDOCUMENTNUMBER");
                    bulkCopy.ColumnMappings.Add("ALLOTEDDOCUMENTDATE", "ALLOTEDDOCUMENTDATE");
                    bulkCopy.ColumnMappings.Add("ALLOTEDBIZTRANSACTIONTYPECODE", "ALLOTEDBIZTRANSACTIONTYPECODE");
                    bulkCopy.ColumnMappings.Add("ALLOTEDOBJECTHEADERENTITYCODE", "ALLOTEDOBJECTHEADERENTITYCODE");
                    bulkCopy.ColumnMappings.Add("ALLOTEDOBJECTENTITYCODE", "ALLOTEDOBJECTENTITYCODE");
                    bulkCopy.ColumnMappings.Add("DEPARTMENTCODE", "DEPARTMENTCODE");
                    #endregion
                    // As in the other paths, zero sends every row in a single batch.
                    bulkCopy.BatchSize = 0;
                    // Every row of dt is written, including rows where every field holds a
                    // default.
                    bulkCopy.WriteToServer(dt);
                    bulkCopy.Close();
                }
            }
            catch (Exception Exe)
            {
                // Errors from parsing, connection setup or the copy are passed on unchanged to the
                // caller.
                throw Exe;
            }
            #endregion

        }

        /// <summary>
        /// Builds voucher allocation rows with numeric cells parsed and empty cells defaulted, then
        /// bulk-copies into DUMPINVOICEVOUCHER plus TableId.
        /// </summary>
        private void DumpFileNewMMToVoucher(string FilePath, string FileName, LoginDTO LoginDTO, string TableId)
        {

            #region Changes To Include File Miss or Use Partybranch as Partybranchcode or Ptbrcode
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Here the connection helper is used only to resolve the database connection after the
            // voucher file has been parsed.
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            try
            {
                // The voucher table also gets hand-defined string columns. Parsed numbers are
                // turned back into text when each row is added.
                DataTable dt = new DataTable();
                string[] Headernames = null;
                using (CsvReader csv = new CsvReader(new StreamReader(FilePath), true))
                {
                    // The header list is read here and then read again for each cell through
                    // GetFieldHeaders, and both calls return the same header row.
                    Headernames = csv.GetFieldHeaders();
                    // FieldCount comes from the header row, so the inner loop visits exactly one
                    // index per header and cells are matched by header name, not by position in
                    // the file.
                    int fieldcount = csv.FieldCount;
                    // These column names match the mapping sources exactly, and they are the same
                    // names as the destination columns.
                    dt.Columns.Add("OUCODE", typeof(string));
                    dt.Columns.Add("PERIODCODE", typeof(string));
                    dt.Columns.Add("VOUCHERTYPE", typeof(string));
                    dt.Columns.Add("NUMBER", typeof(string));
                    dt.Columns.Add("BILLSLNO", typeof(string));
                    dt.Columns.Add("ALLOCATIONTYPE", typeof(string));
                    dt.Columns.Add("ALLOCATIONNUMBER", typeof(string));
                    dt.Columns.Add("ALLOCATIONDATE", typeof(string));
                    dt.Columns.Add("DUEDATE", typeof(string));
                    // The amount columns are typed string, so a parsed amount such as 7 is stored
                    // as the text 7 and not as a number.
                    dt.Columns.Add("FULLAMOUNT", typeof(string));
                    dt.Columns.Add("ALLOCATIONDEBIT", typeof(string));
                    dt.Columns.Add("ALLOCATIONCREDIT", typeof(string));
                    dt.Columns.Add("INSTRUMENTSLNO", typeof(string));
                    dt.Columns.Add("INSTRUMENTTYPE", typeof(string));
                    dt.Columns.Add("INSTRUMENTNO", typeof(string));
                    dt.Columns.Add("INSTRUMENTDATE", typeof(string));
                    dt.Columns.Add("AMOUNT", typeof(string));
                    dt.Columns.Add("CURRENCY", typeof(string));
                    dt.Columns.Add("BANK", typeof(string));
                    dt.Columns.Add("BRANCH", typeof(string));
                    dt.Columns.Add("FAVOURING", typeof(string));
                    dt.Columns.Add("INSTRUMENTSTATUS", typeof(string));
                    dt.Columns.Add("ALLOCATIONREFERENCENUMBER", typeof(string));
                    // One voucher row is produced for each data record in the file.
                    while (csv.ReadNextRecord())
                    {
                        // Text fields default to empty and numeric fields to 0 for every record,
                        // so a missing column yields "" or "0" in the staging row.
                        string oucode = "";
                        string periodcode = "";
                        string vouchertype = "";
                        string number = "";
                        // Serial numbers are held as Int16. A cell such as "007" is parsed to 7
                        // and reaches the table as "7".
                        Int16 billslno = 0;
                        string allocationtype = "";
                        string allocationnumber = "";
                        string allocationdate = "";
                        string duedate = "";
                        // The amounts start at 0, so a row without the column or with an empty
                        // cell stages a zero amount.
                        decimal fullamount = 0;
                        decimal allocationdebit = 0;
                        decimal allocationcredit = 0;
                        Int16 instrumentslno = 0;
                        string instrumenttype = "";
                        string instrumentno = "";
                        string instrumentdate = "";
                        decimal amount = 0;
                        string currency = "";
                        string bank = "";
                        string branch = "";
                        string favouring = "";
                        string instrumentstatus = "";
                        string allocationreferencenumber = "";
                        for (int i = 0; i < fieldcount; i++)
                        {
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "oucode")
                            {
                                oucode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "periodcode")
                            {
                                periodcode = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "vouchertype")
                            {
                                vouchertype = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "number")
                            {
                                number = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "billslno")
                            {
                                // Only an empty cell is skipped. Any other text must parse, or the
                                // exception stops the whole file.
                                if (Convert.ToString(csv[i]) != "")
                                {
                                    // Convert.ToInt16 on the raw string accepts whole numbers
                                    // only; a cell like "3.0" throws a FormatException and a value
                                    // above 32767 throws an OverflowException, failing the whole
                                    // file.
                                    billslno = Convert.ToInt16(Convert.ToString(csv[i]));
                                }
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "allocationtype")
                            {
                                allocationtype = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "allocationnumber")
                            {
                                allocationnumber = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "allocationdate")
                            {
                                allocationdate = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "duedate")
                            {
                                duedate = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "fullamount")
                            {
                                // An empty amount cell leaves the default 0 instead of throwing.
                                if (Convert.ToString(csv[i]) != "")
                                {
                                    // Convert.ToDecimal parses with the current culture, so the
                                    // decimal separator expected in the file follows the server's
                                    // regional settings.
                                    fullamount = Convert.ToDecimal(Convert.ToDecimal(csv[i]));
                                }
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "allocationdebit")
                            {
                                if (Convert.ToString(csv[i]) != "")
                                {
                                    // Debit is parsed the same way as the full amount. Both the
                                    // empty-cell rule and the culture-dependent parsing apply.
                                    allocationdebit = Convert.ToDecimal(Convert.ToDecimal(csv[i]));
                                }
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "allocationcredit")
                            {
                                if (Convert.ToString(csv[i]) != "")
                                {
                                    // Credit follows the same parsing rule as debit.
                                    allocationcredit = Convert.ToDecimal(Convert.ToDecimal(csv[i]));
                                }
                            }

                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "instrumentslno")
                            {
                                // As with the other numeric cells, an empty instrument serial
                                // leaves 0.
                                if (Convert.ToString(csv[i]) != "")
                                {
                                    // Unlike billslno, this goes through decimal first, so "3.0"
                                    // is accepted; Convert.ToInt16 on a decimal rounds to the
                                    // nearest even integer, so 2.5 becomes 2 and 3.5 becomes 4,
                                    // and values past 32767 throw.
                                    instrumentslno = Convert.ToInt16(Convert.ToDecimal(csv[i]));
                                }
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "instrumenttype")
                            {
                                // The NONE default applies only when the instrumenttype column
                                // exists and is empty; a file without the column leaves the value
                                // as an empty string.
                                if (Convert.ToString(csv[i]) != "")
                                {
                                    // A non-empty instrument type is kept exactly as written.
                                    instrumenttype = Convert.ToString(csv[i]);
                                }
                                else
                                {
                                    // An empty instrument type cell is replaced by the NONE
                                    // marker.
                                    instrumenttype = "NONE";
                                }
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "instrumentno")
                            {
                                instrumentno = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "instrumentdate")
                            {
                                // The instrument date is copied as text, like the allocation and
                                // due dates, and is not parsed.
                                instrumentdate = Convert.ToString(csv[i]);
                            }

                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "amount")
                            {
                                if (Convert.ToString(csv[i]) != "")
                                {
                                    // The instrument amount follows the same empty-cell and
                                    // parsing rules as the allocation amounts.
                                    amount = Convert.ToDecimal(Convert.ToDecimal(csv[i]));
                                }
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "currency")
                            {
                                // Same rule as instrumenttype: an empty currency cell becomes
                                // NONE, while a missing currency column leaves it empty.
                                if (Convert.ToString(csv[i]) != "")
                                {
                                    currency = Convert.ToString(csv[i]);
                                }
                                else
                                {
                                    // An empty currency cell becomes NONE, the same marker used
                                    // for instrument type.
                                    currency = "NONE";
                                }
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "bank")
                            {
                                bank = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "branch")
                            {
                                branch = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "favouring")
                            {
                                favouring = Convert.ToString(csv[i]);
                            }

                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "instrumentstatus")
                            {
                                // The status text is copied as it is, with no default for an empty
                                // cell.
                                instrumentstatus = Convert.ToString(csv[i]);
                            }
                            if (csv.GetFieldHeaders()[i].ToString().ToLower() == "allocationreferencenumber")
                            {
                                allocationreferencenumber = Convert.ToString(csv[i]);
                            }
                        }
                        // Positional like the invoice row: the 23 values must stay in the same
                        // order as the 23 columns declared above.
                        dt.Rows.Add(oucode, periodcode, vouchertype, number, billslno, allocationtype, allocationnumber, allocationdate, duedate, fullamount, allocationdebit, allocationcredit, instrumentslno, instrumenttype, instrumentno, instrumentdate, amount, currency, bank, branch, favouring, instrumentstatus, allocationreferencenumber);

                    }
                }
                // As in the invoice path, the database settings are resolved only after the whole
                // voucher file has been parsed.
                ServerConfigDTO ServerConfigDTO = ApplicationConnection.MakeDBConnection(LoginDTO);
                string ConnectionString = ApplicationConnection.FormConnectionString(ServerConfigDTO.ServerIP, Convert.ToInt32(ServerConfigDTO.DbType), ServerConfigDTO.DatabaseName, ServerConfigDTO.DatabaseUserId, ServerConfigDTO.DatabasePassword, ServerConfigDTO.DatabasePort, "");


                // The bulk copy opens its own connection from the string built above.
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(ConnectionString))
                {
                    // Voucher rows go to a per-import DUMPINVOICEVOUCHER table keyed by the same
                    // table id suffix.
                    bulkCopy.DestinationTableName = "DUMPINVOICEVOUCHER" + TableId;
                    #region Mapping Csv To SQL Column
                    // Source and destination names are identical for every voucher column, so the
                    // mapping is one-to-one by name.
                    bulkCopy.ColumnMappings.Add("OUCODE", "OUCODE");
                    bulkCopy.ColumnMappings.Add("PERIODCODE", "PERIODCODE");
                    bulkCopy.ColumnMappings.Add("VOUCHERTYPE", "VOUCHERTYPE");
                    bulkCopy.ColumnMappings.Add("NUMBER", "NUMBER");
                    bulkCopy.ColumnMappings.Add("BILLSLNO", "BILLSLNO");
                    bulkCopy.ColumnMappings.Add("ALLOCATIONTYPE", "ALLOCATIONTYPE");
                    bulkCopy.ColumnMappings.Add("ALLOCATIONNUMBER", "ALLOCATIONNUMBER");
                    bulkCopy.ColumnMappings.Add("ALLOCATIONDATE", "ALLOCATIONDATE");
                    bulkCopy.ColumnMappings.Add("DUEDATE", "DUEDATE");
                    bulkCopy.ColumnMappings.Add("FULLAMOUNT", "FULLAMOUNT");
                    bulkCopy.ColumnMappings.Add("ALLOCATIONDEBIT", "ALLOCATIONDEBIT");
                    bulkCopy.ColumnMappings.Add("ALLOCATIONCREDIT", "ALLOCATIONCREDIT");
                    bulkCopy.ColumnMappings.Add("INSTRUMENTSLNO", "INSTRUMENTSLNO");
                    bulkCopy.ColumnMappings.Add("INSTRUMENTTYPE", "INSTRUMENTTYPE");
                    bulkCopy.ColumnMappings.Add("INSTRUMENTNO", "INSTRUMENTNO");
                    bulkCopy.ColumnMappings.Add("INSTRUMENTDATE", "INSTRUMENTDATE");
                    bulkCopy.ColumnMappings.Add("AMOUNT", "AMOUNT");
                    bulkCopy.ColumnMappings.Add("CURRENCY", "CURRENCY");
                    bulkCopy.ColumnMappings.Add("BANK", "BANK");
                    bulkCopy.ColumnMappings.Add("BRANCH", "BRANCH");
                    bulkCopy.ColumnMappings.Add("FAVOURING", "FAVOURING");
                    bulkCopy.ColumnMappings.Add("INSTRUMENTSTATUS", "INSTRUMENTSTATUS");
                    bulkCopy.ColumnMappings.Add("ALLOCATIONREFERENCENUMBER", "ALLOCATIONREFERENCENUMBER");
                    #endregion
                    // Zero sends all voucher rows as a single batch.
                    bulkCopy.BatchSize = 0;
                    // Sends the staged voucher rows. A missing per-import table or column mismatch
                    // surfaces here as an exception.
                    bulkCopy.WriteToServer(dt);
                    bulkCopy.Close();
                }
            }
            catch (Exception Exe)
            {
                throw Exe;
            }
            #endregion

        }


        /// <summary>
        /// Completion callback for the background import; the LoggingDTO field must be assigned
        /// before this runs, since it is used on every branch.
        /// </summary>
        private void getresultMMHead_Completed(object sender, AsyncFuncCompletedEventArgs<string> e)
        {
            // The try covers only the logging calls. A failure to log is itself logged and then
            // thrown on.
            try
            {
                // The error check comes first, so a failed import is reported as a failure even if
                // it was also cancelled.
                if (e.Error != null)
                {
                    // An import failure is recorded at Info level with only the exception message.
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Info, null);
                }
                else if (e.Cancelled)
                {
                    // Cancellation is logged at Debug level with a fixed message.
                    LoggingDTO.Write("MMHead Import Cancelled", FrameworkEnumDTO.LogLevel.Debug, null);
                }
                else
                {
                    // Normal completion logs a fixed message. The string result carried by the
                    // event args is not read here.
                    LoggingDTO.Write("MMHead Import  Finsihed>>", FrameworkEnumDTO.LogLevel.Debug, null);
                }
            }
            catch (Exception ex)
            {
                // When a logging call throws, the same LoggingDTO is used once more to record that
                // message before rethrowing.
                LoggingDTO.Write(ex.Message, FrameworkEnumDTO.LogLevel.Debug, null);
                // The exception is thrown on, so it leaves the completion handler.
                throw ex;
            }
        }



        /// <summary>
        /// Converts an "hours:minutes" text into total minutes; for example "02:30" gives 2 * 60 +
        /// 30 = 150.
        /// </summary>
        private short Timecalulation(string val, int Count)
        {
            // Every failure, including the explicit rejection below, passes through the catch and
            // reaches the caller.
            try
            {
                // Splits on every colon, so "08:15" gives two parts and "8:15:30" gives three. A
                // null val throws here before any check.
                string[] value = val.Split(':');
                // The int holds the total before it is narrowed to short on return.
                int FinalShort = 0;
                // Only the first two parts are used, so "1:2:3" gives 62; a value without a colon
                // is rejected with the row number in the message so the bad row can be found.
                if (value.Length >= 2)
                {
                    // Both parts must be whole numbers; "2.5:00" or an empty part throws a
                    // FormatException.
                    FinalShort = Convert.ToInt32(value[0]) * 60 + Convert.ToInt32(value[1]);
                }
                else
                {
                    // Count appears only in this message, to point at the row whose time value is
                    // wrong.
                    throw new MethodNotAllowedException("Check DeliveryTime for  Column for row number " + Count);
                }
                // The minute total must fit in a short; anything above 32767 minutes (about 546
                // hours) throws an OverflowException.
                return Convert.ToInt16(FinalShort);
            }
            catch (Exception exe)
            {
                // The exception is passed on to the caller, so a bad time value stops whatever
                // processing called this helper.
                throw exe;
            }



        }
    }
    #endregion
}
