/*
 * Loads a CSV export into an Oracle staging table with a bulk copy. There are two loaders. One
 * writes invoice line rows to a DUMPINVOICE table and the other writes voucher allocation and
 * instrument rows to a DUMPINVOICEVOUCHER table. Each table name is that prefix plus a
 * caller-supplied suffix. Both loaders follow the same order: check the suffix, drop and re-add
 * the table's ID identity column, read the whole file into an in-memory DataTable by matching
 * headers to fixed columns, and then bulk copy that table in one batch over a connection string
 * built from the login's server settings. The suffix check has to run first because the suffix is
 * pasted directly into the DDL text and the destination table name.
 */
using LumenWorks.Framework.IO.Csv;
using System;
using System.Collections.Generic;
using System.Data;
using Evrenia.FrameworkDAL.DTO.Logging;
using TalraVia.DTO.MMHead;
using TalraVia;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.DTO.ServerConfig;
using Evrenia.AdminDAL.DTO.Currency;
using TalraVia.DTO.Charge;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Login;
using Oracle.DataAccess.Client;
using System.Threading;

namespace Evrenia.MMBLL.MMHeadImport
{
    public partial class MMHeadImportusingDump
    {
        /// <summary>
        /// Each importer instance gets its own logging object and its own lists of DTOs, created
        /// empty when the instance is built, so nothing carries over from a previous importer.
        /// </summary>
        private LoggingDTO LoggingDTO = new LoggingDTO();
        private string[] Tempheaders = null;
        private List<DumpInvoiceDTO> DumpInvoiceDTOs = new List<DumpInvoiceDTO>();
        private List<ExchangeDTO> ExchangeDTOs = new List<ExchangeDTO>();
        private List<ChargeDTO> ChargeDTOs = new List<ChargeDTO>();
        private List<BIZTransactionTypeDTO> BIZTransactionTypeDTOs = new List<BIZTransactionTypeDTO>();
        private List<ItemDTO> ItemDTOs = new List<ItemDTO>();

        /// <summary>
        /// Checks the suffix that is appended to the staging table names. It allows only characters
        /// that can appear in an unquoted Oracle identifier, so the suffix cannot change the shape
        /// of the SQL it is concatenated into.
        /// </summary>
        private static void ValidateDumpTableSuffix(string TableId)
        {
            // A null or empty suffix is accepted and simply leaves the bare table prefix, so
            // DUMPINVOICE is used as the table name.
            if (string.IsNullOrEmpty(TableId))
                return;
            // Each character is checked. A suffix such as "_01" or "A$2" passes, while "A-1" or "A
            // 1" fails on the '-' or the space.
            foreach (char c in TableId)
            {
                // char.IsLetterOrDigit also accepts non-ASCII letters and digits. Any other
                // character throws ArgumentException with the parameter name "TableId", before any
                // SQL has run.
                if (!(char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#'))
                    throw new ArgumentException("Invalid table identifier.", "TableId");
            }
        }

        /// <summary>
        /// Reads an invoice CSV at FilePath and appends every record as one row of DUMPINVOICE plus
        /// TableId. The whole file is parsed into memory first, so a bad record aborts the load
        /// before anything is inserted. The two ALTER TABLE statements will already have run by
        /// then.
        /// </summary>
        private void DumpFileNewOracle(string FilePath, string FileName, LoginDTO LoginDTO, string TableId)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            try
            {
                // The check must come before the ALTER TABLE statements and the bulk copy, because
                // both build SQL object names by concatenating TableId.
                ValidateDumpTableSuffix(TableId);
                // Dropping and re-adding ID gives the table a fresh identity column whose values
                // the database generates. The DataTable below has no ID column and no mapping for
                // one, so the file can never supply IDs.
                ApplicationConnection.Executequery("ALTER TABLE DUMPINVOICE" + TableId + " DROP COLUMN ID", LoginDTO);
                // GENERATED ALWAYS means the database assigns the ID for every row the bulk copy
                // inserts, and it rejects explicit values for that column.
                ApplicationConnection.Executequery("ALTER TABLE DUMPINVOICE" + TableId + " ADD ID   NUMBER(11) GENERATED ALWAYS AS IDENTITY", LoginDTO);
                // All columns are strings. Dates and codes are passed through as text, and the
                // database does any conversion when the rows are inserted.
                DataTable dt = new DataTable();
                string[] TempHeaders = null;
                int Ccolumns;

                // The true argument tells CsvReader that the first record holds the column
                // headers. Those headers are then excluded from the data records.
                using (CsvReader csv = new CsvReader(new StreamReader(@FilePath), true))
                {
                    // Headers are kept exactly as written in the file. Every comparison below
                    // lowercases them or ignores case, so "OUCODE", "OuCode" and "oucode" are
                    // treated alike.
                    TempHeaders = csv.GetFieldHeaders();
                    // The field count fixes how many cells are scanned per record. It is read once
                    // from the header line and used for every row.
                    Ccolumns = csv.FieldCount;

                    // The order in which columns are added here must match the order of the
                    // arguments to dt.Rows.Add below, because Rows.Add fills columns by position,
                    // not by name.
                    dt.Columns.Add("oucode", typeof(string));
                    dt.Columns.Add("periodcode", typeof(string));
                    dt.Columns.Add("type", typeof(string));
                    dt.Columns.Add("partycode", typeof(string));
                    // The party branch column takes whichever name the file uses. If any header
                    // equals "ptbrcode" ignoring case, the column is called ptbrcode; otherwise it
                    // is partybranchcode. The bulk copy mappings repeat this test so that the
                    // source column names agree.
                    if (TempHeaders.Contains("ptbrcode", StringComparer.OrdinalIgnoreCase))
                    {
                        dt.Columns.Add("ptbrcode", typeof(string));
                    }
                    else
                    {
                        dt.Columns.Add("partybranchcode", typeof(string));
                    }
                    dt.Columns.Add("storecode", typeof(string));
                    // The to-store column is chosen the same way, as tstorecode when the file has
                    // that header and tostorecode otherwise. Either way, it is mapped to
                    // TOSTORECODE later.
                    if (TempHeaders.Contains("tstorecode", StringComparer.OrdinalIgnoreCase))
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
                    dt.Columns.Add("DELIVERYOU", typeof(string));
                    dt.Columns.Add("Number", typeof(string));
                    dt.Columns.Add("DATE", typeof(string));
                    dt.Columns.Add("PAYMENTTERM", typeof(string));
                    dt.Columns.Add("ROUTE", typeof(string));
                    dt.Columns.Add("INCHARGE", typeof(string));
                    dt.Columns.Add("INTEROUCODE", typeof(string));
                    dt.Columns.Add("SHIPTOPARTYCODE", typeof(string));
                    dt.Columns.Add("STOCKUOM", typeof(string));
                    dt.Columns.Add("PACKCODE", typeof(string));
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
                    // Each record is turned into one DataTable row. Values start at their defaults
                    // and are then overwritten by any matching cell.
                    while (csv.ReadNextRecord())
                    {
                        // Defaults only apply when the file has no such header at all. When the
                        // header exists but the cell is blank, the empty string from the file
                        // replaces the default.
                        string company = "";
                        string Period = "";
                        string type = "";
                        string partyAc = "";
                        string partyBr = "";
                        string store = "";
                        string tostore = "";
                        string taxtype = "";
                        string ItemCode = "";
                        string SKUCode = "";
                        string DELIVERYOU = "";
                        string Number = "";
                        string Date = "";
                        string PAYMENTTERM = "";
                        string Route = "";
                        string Incharge = "";
                        string INTEROUCODE = "";
                        string SHIPTOPARTYCODE = "";
                        string STOCKUOM = "";
                        string PACKCODE = "";
                        string BATCHNUMBER = "";
                        // If the file has no sourcemodifiedon column, this placeholder text is
                        // sent to SOURCEMODIFIEDON.
                        string SOURCEMODIFIEDON = "01-Jan-1800";
                        // Warranty codes, cost centre, L1 to L5 levels, allocation names, account
                        // code and department all fall back to the literal "NONE" when their
                        // column is absent.
                        string WARRANTYITEM = "NONE";
                        string WARRANTYSKU = "NONE";
                        string COSTCENTERNAME = "NONE";
                        string L1CODE = "NONE";
                        string L2CODE = "NONE";
                        string L3CODE = "NONE";
                        string L4CODE = "NONE";
                        string L5CODE = "NONE";
                        string HEADERALLOCATIONNAME = "NONE";
                        string DETAILALLOCATIONNAME = "NONE";
                        string ACCOUNTCODE = "NONE";
                        string ALLOTEDDOCUMENTNUMBER = "";
                        // The missing-column defaults for the alloted fields are a fixed date
                        // text, an empty document number and type, and the entity codes "MMHEAD"
                        // and "MMDETAIL".
                        string ALLOTEDDOCUMENTDATE = "01-Jan-1899";
                        string ALLOTEDBIZTRANSACTIONTYPECODE = "";
                        // These two defaults are overwritten only by headers named
                        // allotedobjectheaderentity(code) or allotedobjectentity(code).
                        string ALLOTEDOBJECTHEADERENTITYCODE = "MMHEAD";
                        string ALLOTEDOBJECTENTITYCODE = "MMDETAIL";
                        string DEPARTMENTCODE = "NONE";
                        // Each header in the record is compared against every known name, and a
                        // matching cell is assigned to its variable. Unrecognised headers are
                        // ignored. If two columns map to the same variable, the rightmost one
                        // wins, because later assignments overwrite earlier ones.
                        for (int i = 0; i < Ccolumns; i++)
                        {
                            // ToLower lowercases the header before the comparison. For example, a
                            // header "PeriodCode" matches "periodcode" on the next test.
                            if (TempHeaders[i].ToString().ToLower() == "oucode")
                                company = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "periodcode")
                                Period = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "type")
                                type = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "partycode")
                                partyAc = Convert.ToString(csv[i]);
                            // Both aliases feed the same variable. A file with both
                            // "partybranchcode" and "ptbrcode" keeps the value of whichever column
                            // comes later.
                            if (TempHeaders[i].ToString().ToLower() == "partybranchcode" || TempHeaders[i].ToString().ToLower() == "ptbrcode")
                                partyBr = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "storecode")
                                store = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "tostorecode" || TempHeaders[i].ToString().ToLower() == "tstorecode")
                                tostore = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "taxtype")
                                taxtype = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "itemcode")
                                ItemCode = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "skucode")
                                SKUCode = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "deliveryou")
                                DELIVERYOU = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "number")
                                Number = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "date")
                                Date = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "paymentterm")
                                PAYMENTTERM = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "route")
                                Route = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "incharge")
                                Incharge = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "interoucode")
                                INTEROUCODE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "shiptopartycode")
                                SHIPTOPARTYCODE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "stockuom")
                                STOCKUOM = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "packcode")
                                PACKCODE = Convert.ToString(csv[i]);
                            // The batch number is read from a header named "batchslno", not
                            // "batchnumber". A file whose column is called batchnumber leaves this
                            // field empty.
                            if (TempHeaders[i].ToString().ToLower() == "batchslno")
                                BATCHNUMBER = Convert.ToString(csv[i]);
                            // The source-modified value is taken from the cell with every '!'
                            // removed. For example, a cell "!x!" is stored as "x".
                            if (TempHeaders[i].ToString().ToLower() == "sourcemodifiedon")
                            {
                                SOURCEMODIFIEDON = Convert.ToString(csv[i]);
                                SOURCEMODIFIEDON = SOURCEMODIFIEDON.Replace("!", "");
                            }
                            if (TempHeaders[i].ToString().ToLower() == "warrantyitemcode")
                                WARRANTYITEM = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "warrantyskucode")
                                WARRANTYSKU = Convert.ToString(csv[i]);
                            // Either "costcenter" or "costcentername" supplies the cost centre
                            // name.
                            if (TempHeaders[i].ToString().ToLower() == "costcenter" || TempHeaders[i].ToString().ToLower() == "costcentername")
                                COSTCENTERNAME = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "l1")
                                L1CODE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "l2")
                                L2CODE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "l3")
                                L3CODE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "l4")
                                L4CODE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "l5")
                                L5CODE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "headerallocationname")
                                HEADERALLOCATIONNAME = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "detailallocationname")
                                DETAILALLOCATIONNAME = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "accountcode")
                                ACCOUNTCODE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "alloteddocumentnumber")
                                ALLOTEDDOCUMENTNUMBER = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "alloteddocumentdate")
                                ALLOTEDDOCUMENTDATE = Convert.ToString(csv[i]);
                            // The alloted transaction type, object header entity, object entity
                            // and department each accept a name with or without the "code" ending.
                            if (TempHeaders[i].ToString().ToLower() == "allotedbiztransactiontypecode" || TempHeaders[i].ToString().ToLower() == "allotedbiztransactiontype")
                                ALLOTEDBIZTRANSACTIONTYPECODE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "allotedobjectheaderentitycode" || TempHeaders[i].ToString().ToLower() == "allotedobjectheaderentity")
                                ALLOTEDOBJECTHEADERENTITYCODE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "allotedobjectentitycode" || TempHeaders[i].ToString().ToLower() == "allotedobjectentity")
                                ALLOTEDOBJECTENTITYCODE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "departmentcode" || TempHeaders[i].ToString().ToLower() == "department")
                                DEPARTMENTCODE = Convert.ToString(csv[i]);

                        }
                        // The arguments are positional and must stay in the same order as the
                        // dt.Columns.Add calls above. Adding a field means inserting it at the
                        // same position in both places, and also adding a bulk copy mapping.
                        dt.Rows.Add(company, Period, type, partyAc, partyBr, store, tostore, taxtype, ItemCode, SKUCode, DELIVERYOU, Number, Date, PAYMENTTERM, Route, Incharge, INTEROUCODE, SHIPTOPARTYCODE, STOCKUOM, PACKCODE, BATCHNUMBER, SOURCEMODIFIEDON, WARRANTYITEM, WARRANTYSKU, COSTCENTERNAME, L1CODE, L2CODE, L3CODE, L4CODE, L5CODE, HEADERALLOCATIONNAME, DETAILALLOCATIONNAME, ACCOUNTCODE, ALLOTEDDOCUMENTNUMBER, ALLOTEDDOCUMENTDATE, ALLOTEDBIZTRANSACTIONTYPECODE, ALLOTEDOBJECTHEADERENTITYCODE, ALLOTEDOBJECTENTITYCODE, DEPARTMENTCODE);
                    }
                }
                // The login's server settings are fetched after the file has been fully read and
                // closed. The connection string built from them is the one the bulk copy opens,
                // which is separate from the connection used for the ALTER TABLE statements.
                ServerConfigDTO ServerConfigDTO = ApplicationConnection.MakeDBConnection(LoginDTO);
                string connectionStr = ApplicationConnection.FormConnectionString(ServerConfigDTO.ServerIP, ServerConfigDTO.DbType,
                    ServerConfigDTO.DatabaseName, ServerConfigDTO.DatabaseUserId,
                    ServerConfigDTO.DatabasePassword, ServerConfigDTO.DatabasePort, ServerConfigDTO.ServerName);

                // The bulk copy maps DataTable columns to table columns by name. Any table column
                // without a mapping, including ID, is left to the database.
                using (OracleBulkCopy bulkCopy = new OracleBulkCopy(connectionStr))
                {

                    // The destination must be the same table whose ID column was just recreated,
                    // so both are built from the same prefix and the same validated TableId.
                    bulkCopy.DestinationTableName = "DUMPINVOICE" + TableId;
                    bulkCopy.ColumnMappings.Add("oucode", "OUCODE");
                    bulkCopy.ColumnMappings.Add("periodcode", "PERIODCODE");
                    bulkCopy.ColumnMappings.Add("type", "BIZTRANSACTIONTYPECODE");
                    bulkCopy.ColumnMappings.Add("partycode", "PARTYCODE");
                    // This repeats the header test used when the columns were created, so the
                    // source name in the mapping matches the column that actually exists in dt.
                    if (TempHeaders.Contains("ptbrcode", StringComparer.OrdinalIgnoreCase))
                    {
                        bulkCopy.ColumnMappings.Add("ptbrcode", "PARTYBRANCHCODE");
                    }
                    else
                    {
                        bulkCopy.ColumnMappings.Add("partybranchcode", "PARTYBRANCHCODE");
                    }
                    bulkCopy.ColumnMappings.Add("storecode", "STORECODE");
                    if (TempHeaders.Contains("tstorecode", StringComparer.OrdinalIgnoreCase))
                    {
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
                    bulkCopy.ColumnMappings.Add("paymentterm", "PAYMENTTERMCODE");
                    bulkCopy.ColumnMappings.Add("route", "ROUTECODE");
                    bulkCopy.ColumnMappings.Add("incharge", "INCHARGECODE");
                    bulkCopy.ColumnMappings.Add("INTEROUCODE", "INTEROUCODE");
                    bulkCopy.ColumnMappings.Add("SHIPTOPARTYCODE", "SHIPTOPARTYCODE");
                    bulkCopy.ColumnMappings.Add("STOCKUOM", "STOCKUOM");
                    bulkCopy.ColumnMappings.Add("PACKCODE", "PACKCODE");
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
                    // A BatchSize of zero makes OracleBulkCopy send all rows of dt as a single
                    // batch rather than in chunks.
                    bulkCopy.BatchSize = 0;
                    // All buffered rows go to the server here. Nothing from the file reaches the
                    // table before this call.
                    bulkCopy.WriteToServer(dt);
                    bulkCopy.Close();
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// Reads a voucher CSV at FilePath into DUMPINVOICEVOUCHER plus TableId, one row per
        /// record. It follows the same sequence as the invoice loader: check the suffix, recreate
        /// ID, buffer the file and bulk copy. The difference is that serial numbers and amounts are
        /// parsed into typed columns.
        /// </summary>
        private void DumpFileNewMMToVoucherOracle(string FilePath, string FileName, LoginDTO LoginDTO, string TableId)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            try
            {
                // The suffix is checked before either ALTER TABLE or the destination name uses it.
                ValidateDumpTableSuffix(TableId);
                // Recreating ID as an identity column means the database numbers the rows this
                // load inserts. No ID value is taken from the file.
                ApplicationConnection.Executequery("ALTER TABLE DUMPINVOICEVOUCHER" + TableId + " DROP COLUMN ID", LoginDTO);
                ApplicationConnection.Executequery("ALTER TABLE DUMPINVOICEVOUCHER" + TableId + " ADD ID   NUMBER(11) GENERATED ALWAYS AS IDENTITY", LoginDTO);
                DataTable dt = new DataTable();
                string[] TempHeaders = null;
                int Ccolumns;
                // The file is read with its first record as headers and fully buffered into dt
                // before any database write.
                using (CsvReader csv = new CsvReader(new StreamReader(@FilePath), true))
                {
                    TempHeaders = csv.GetFieldHeaders();
                    Ccolumns = csv.FieldCount;
                    // Here the DataTable column names match the destination column names exactly.
                    // The bulk copy mappings below are therefore identity pairs, and the add order
                    // still has to match dt.Rows.Add.
                    dt.Columns.Add("OUCODE", typeof(string));
                    dt.Columns.Add("PERIODCODE", typeof(string));
                    dt.Columns.Add("VOUCHERTYPE", typeof(string));
                    dt.Columns.Add("NUMBER", typeof(string));
                    // BILLSLNO and INSTRUMENTSLNO are Int16 columns, so a value outside -32768 to
                    // 32767 fails when it is parsed, before any row is written.
                    dt.Columns.Add("BILLSLNO", typeof(short));
                    dt.Columns.Add("ALLOCATIONTYPE", typeof(string));
                    dt.Columns.Add("ALLOCATIONNUMBER", typeof(string));
                    dt.Columns.Add("ALLOCATIONDATE", typeof(string));
                    dt.Columns.Add("DUEDATE", typeof(string));
                    // The amount columns are decimals, so a blank cell is stored as 0 rather than
                    // left empty.
                    dt.Columns.Add("FULLAMOUNT", typeof(decimal));
                    dt.Columns.Add("ALLOCATIONDEBIT", typeof(decimal));
                    dt.Columns.Add("ALLOCATIONCREDIT", typeof(decimal));
                    dt.Columns.Add("INSTRUMENTSLNO", typeof(short));
                    dt.Columns.Add("INSTRUMENTTYPE", typeof(string));
                    dt.Columns.Add("INSTRUMENTNO", typeof(string));
                    dt.Columns.Add("INSTRUMENTDATE", typeof(string));
                    dt.Columns.Add("AMOUNT", typeof(decimal));
                    dt.Columns.Add("CURRENCY", typeof(string));
                    dt.Columns.Add("BANK", typeof(string));
                    dt.Columns.Add("BRANCH", typeof(string));
                    dt.Columns.Add("FAVOURING", typeof(string));
                    dt.Columns.Add("INSTRUMENTSTATUS", typeof(string));
                    // Each record becomes one row. A FormatException or OverflowException from any
                    // cell stops the whole load before the bulk copy.
                    while (csv.ReadNextRecord())
                    {
                        // These defaults are used when the file has no matching header. Numeric
                        // fields default to 0 and text fields to the empty string.
                        string company = "";
                        string Period = "";
                        string type = "";
                        string number = "";
                        // A blank or missing bill serial number stays 0.
                        short BILLSLNO = 0;
                        string ALLOCATIONTYPE = "";
                        string ALLOCATIONNUMBER = "";
                        string ALLOCATIONDATE = "";
                        string DUEDATE = "";
                        decimal FULLAMOUNT = 0;
                        decimal ALLOCATIONDEBIT = 0;
                        decimal ALLOCATIONCREDIT = 0;
                        short INSTRUMENTSLNO = 0;
                        string INSTRUMENTTYPE = "";
                        string INSTRUMENTNO = "";
                        string INSTRUMENTDATE = "";
                        decimal AMOUNT = 0;
                        string CURRENCY = "";
                        string BANK = "";
                        string BRANCH = "";
                        string FAVOURING = "";
                        string INSTRUMENTSTATUS = "";
                        // Headers are lowercased and compared with each known name, and a matching
                        // cell is assigned. If a header is repeated, the last column with that
                        // name wins.
                        for (int i = 0; i < Ccolumns; i++)
                        {
                            if (TempHeaders[i].ToString().ToLower() == "oucode")
                                company = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "periodcode")
                                Period = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "vouchertype")
                                type = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "number")
                                number = Convert.ToString(csv[i]);
                            // The bill serial number is parsed directly as an Int16. For example,
                            // "3" gives 3, while "3.0" throws a FormatException because the text
                            // is not an integer.
                            if (TempHeaders[i].ToString().ToLower() == "billslno")
                            {
                                if (Convert.ToString(csv[i]) != "")
                                    BILLSLNO = Convert.ToInt16(Convert.ToString(csv[i]));
                            }
                            if (TempHeaders[i].ToString().ToLower() == "allocationtype")
                                ALLOCATIONTYPE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "allocationnumber")
                                ALLOCATIONNUMBER = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "allocationdate")
                                ALLOCATIONDATE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "duedate")
                                DUEDATE = Convert.ToString(csv[i]);
                            // Blank amount cells keep 0. Other cells go through Convert.ToDecimal,
                            // which reads the text using the current culture's number format.
                            if (TempHeaders[i].ToString().ToLower() == "fullamount")
                            {
                                if (Convert.ToString(csv[i]) != "")
                                    FULLAMOUNT = Convert.ToDecimal(Convert.ToDecimal(csv[i]));
                            }
                            if (TempHeaders[i].ToString().ToLower() == "allocationdebit")
                                if (Convert.ToString(csv[i]) != "")
                                    ALLOCATIONDEBIT = Convert.ToDecimal(Convert.ToDecimal(csv[i]));
                            if (TempHeaders[i].ToString().ToLower() == "allocationcredit")
                                if (Convert.ToString(csv[i]) != "")
                                    ALLOCATIONCREDIT = Convert.ToDecimal(Convert.ToDecimal(csv[i]));
                            // The instrument serial number is parsed as a decimal first and then
                            // converted, so "2.0" is accepted as 2. Convert.ToInt16 on a decimal
                            // rounds to the nearest even value, so "2.5" becomes 2 and "3.5"
                            // becomes 4.
                            if (TempHeaders[i].ToString().ToLower() == "instrumentslno")
                            {
                                if (Convert.ToString(csv[i]) != "")
                                    INSTRUMENTSLNO = Convert.ToInt16(Convert.ToDecimal(csv[i]));
                            }
                            // A blank instrument type becomes "NONE". If the file has no
                            // instrumenttype column at all, the default empty string is kept
                            // instead.
                            if (TempHeaders[i].ToString().ToLower() == "instrumenttype")
                            {
                                if (Convert.ToString(csv[i]) != "")
                                    INSTRUMENTTYPE = Convert.ToString(csv[i]);
                                else
                                    INSTRUMENTTYPE = "NONE";
                            }
                            if (TempHeaders[i].ToString().ToLower() == "instrumentno")
                                INSTRUMENTNO = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "instrumentdate")
                                INSTRUMENTDATE = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "amount")
                            {
                                if (Convert.ToString(csv[i]) != "")
                                    AMOUNT = Convert.ToDecimal(Convert.ToDecimal(csv[i]));
                            }
                            // Currency follows the same rule as instrument type: an empty cell
                            // gives "NONE", and a missing column leaves the empty string.
                            if (TempHeaders[i].ToString().ToLower() == "currency")
                            {
                                if (Convert.ToString(csv[i]) != "")
                                    CURRENCY = Convert.ToString(csv[i]);
                                else
                                    CURRENCY = "NONE";
                            }
                            if (TempHeaders[i].ToString().ToLower() == "bank")
                                BANK = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "branch")
                                BRANCH = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "favouring")
                                FAVOURING = Convert.ToString(csv[i]);
                            if (TempHeaders[i].ToString().ToLower() == "instrumentstatus")
                                INSTRUMENTSTATUS = Convert.ToString(csv[i]);
                        }
                        // The arguments must follow the column order of the dt.Columns.Add calls.
                        // The short and decimal variables match the typed columns, so no
                        // conversion happens when the row is added.
                        dt.Rows.Add(company, Period, type, number, BILLSLNO, ALLOCATIONTYPE, ALLOCATIONNUMBER, ALLOCATIONDATE, DUEDATE, FULLAMOUNT, ALLOCATIONDEBIT, ALLOCATIONCREDIT, INSTRUMENTSLNO, INSTRUMENTTYPE, INSTRUMENTNO, INSTRUMENTDATE, AMOUNT, CURRENCY, BANK, BRANCH, FAVOURING, INSTRUMENTSTATUS);
                    }
                }
                // The server settings for the login supply the connection string the bulk copy
                // opens. This happens only after the CSV has been fully read.
                ServerConfigDTO ServerConfigDTO = ApplicationConnection.MakeDBConnection(LoginDTO);
                string connectionStr = ApplicationConnection.FormConnectionString(ServerConfigDTO.ServerIP, ServerConfigDTO.DbType,
                    ServerConfigDTO.DatabaseName, ServerConfigDTO.DatabaseUserId,
                    ServerConfigDTO.DatabasePassword, ServerConfigDTO.DatabasePort, ServerConfigDTO.ServerName);

                // Columns are mapped one-to-one by identical names. ID is not mapped, so its
                // identity values come from the database.
                using (OracleBulkCopy bulkCopy = new OracleBulkCopy(connectionStr))
                {

                    // This must be the same table whose ID was just recreated, built from the same
                    // prefix and validated suffix.
                    bulkCopy.DestinationTableName = "DUMPINVOICEVOUCHER" + TableId;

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
                    // A BatchSize of zero makes OracleBulkCopy write the whole DataTable as a
                    // single batch.
                    bulkCopy.BatchSize = 0;
                    bulkCopy.WriteToServer(dt);
                    bulkCopy.Close();
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// A single unnamed Mutex is shared by every instance of the class through the static
        /// field. Without a name, it is visible only within the current process.
        /// </summary>
        private static Mutex _sessionMutex = new Mutex();
    }
}
