/*
 * Loads invoice import records from a CSV file with a header row into a staging table named
 * DUMPINVOICE followed by a table id. One variant targets SQL Server through SqlBulkCopy and the
 * other targets Oracle through OracleBulkCopy. Each variant first reads the whole file into an
 * in-memory DataTable with a fixed set of 36 string columns. It picks each cell by its header
 * name, ignoring case, accepts a few alternative header spellings, and fills absent fields with
 * defaults. It then builds a connection string from the server configuration resolved for the
 * login and writes the table in a single bulk copy through explicit column mappings. The Oracle
 * variant first recreates the table's ID column as an identity column, and both variants pass any
 * failure on to the caller.
 */
using LumenWorks.Framework.IO.Csv;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.ServerConfig;
using System.IO;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Oracle.DataAccess.Client;

namespace Evrenia.MMBLL.MMHeadImport
{
    public partial class MMHeadImportUsingDTOData
    {
       
        /// <summary>
        /// SQL Server variant: parses the CSV at FilePath into memory, then bulk-inserts every
        /// record into DUMPINVOICE plus TableId. Nothing here creates that table, so it and each
        /// mapped destination column must already exist before the call.
        /// </summary>
        private void DumpFileNew(string FilePath, string FileName, LoginDTO LoginDTO,string TableId)
         {
             ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
             // appcon is used only after the whole file has been parsed, to resolve the server
             // configuration for LoginDTO and form the connection string, so a file that fails to
             // parse never opens a database connection.
             ApplicationConnection appcon = new Evrenia.FrameworkDAL.Connection.ApplicationConnection();
             try
            {
             // Holds every record of the file before anything is written, so memory use grows with
             // the file size, and the copy below sends the whole table in one call.
             DataTable csvData = new DataTable();
             string[] headers = null;
             // The second argument true tells CsvReader that the first record is a header row, so
             // ReadNextRecord below returns data records only. The StreamReader opened on FilePath
             // is read with its default encoding detection.
             using (CsvReader reader3 = new CsvReader(new StreamReader(FilePath), true))
                {
                    // headers is indexed by field position, in the same order as the values
                    // returned by reader3[index], and is used both to choose column names here and
                    // to route each value in the loop below.
                    headers = reader3.GetFieldHeaders();
                    // fieldCount matches the header count, and the per-record loop visits only
                    // these positions.
                    int fieldCount = reader3.FieldCount;
                    // The order of these Columns.Add calls must match the argument order of
                    // Rows.Add inside the loop, because Rows.Add fills columns by position.
                    // Adding, removing or moving a column here without the same change there
                    // shifts every later value into the wrong column.
                    csvData.Columns.Add("oucode", typeof(string));
                    csvData.Columns.Add("periodcode", typeof(string));
                    csvData.Columns.Add("type", typeof(string));
                    csvData.Columns.Add("partycode", typeof(string));
                    // The branch column takes the name matching the file's spelling, so the
                    // mapping chosen by the same test further down finds a source column with that
                    // name. For example, a header PTBRCODE gives a column named ptbrcode. Either
                    // way it sits fifth and receives the same partybranchcode value.
                    if (headers.Contains("ptbrcode",StringComparer.OrdinalIgnoreCase))
                    {
                        csvData.Columns.Add("ptbrcode", typeof(string));
                    }
                    else
                    {
                        csvData.Columns.Add("partybranchcode", typeof(string));
                    }

                    csvData.Columns.Add("storecode", typeof(string));
                    // Same scheme as the branch column: a header spelled tstorecode in any case
                    // names the seventh column tstorecode, otherwise it is tostorecode, and the
                    // mapping below repeats this test.
                    if (headers.Contains("tstorecode", StringComparer.OrdinalIgnoreCase))
                    {
                        csvData.Columns.Add("tstorecode", typeof(string));
                    }
                    else
                    {
                        csvData.Columns.Add("tostorecode", typeof(string));
                    }
                        
                    csvData.Columns.Add("taxtype", typeof(string));
                    csvData.Columns.Add("itemcode", typeof(string));
                    csvData.Columns.Add("skucode", typeof(string));
                    // From here on, the column names are fixed whatever the file's headers are.
                    // The loop below resolves header spellings into these fixed slots, and the
                    // mappings then rename them to the staging column names.
                    csvData.Columns.Add("DELIVERYOU", typeof(string));
                    csvData.Columns.Add("Number", typeof(string));
                    csvData.Columns.Add("DATE", typeof(string));
                    csvData.Columns.Add("PAYMENTTERM", typeof(string));
                    csvData.Columns.Add("ROUTE", typeof(string));
                    csvData.Columns.Add("INCHARGE", typeof(string));
                    csvData.Columns.Add("INTEROUCODE", typeof(string));
                    csvData.Columns.Add("SHIPTOPARTYCODE", typeof(string));
                    csvData.Columns.Add("STOCKUOM", typeof(string));
                    csvData.Columns.Add("PACKCODE", typeof(string));
                    csvData.Columns.Add("BATCHNUMBER", typeof(string));
                    csvData.Columns.Add("SOURCEMODIFIEDON", typeof(string));
                    csvData.Columns.Add("WARRANTYITEMCODE", typeof(string));
                    csvData.Columns.Add("WARRANTYSKUCODE", typeof(string));
                    csvData.Columns.Add("CONTRACTTYPENAME", typeof(string));
                    csvData.Columns.Add("SEASONNAME", typeof(string));
                    csvData.Columns.Add("CURRENCYCODE", typeof(string));
                    csvData.Columns.Add("COSTCENTERNAME", typeof(string));
                    csvData.Columns.Add("L1CODE", typeof(string));
                    csvData.Columns.Add("L2CODE", typeof(string));
                    csvData.Columns.Add("L3CODE", typeof(string));
                    csvData.Columns.Add("L4CODE", typeof(string));
                    csvData.Columns.Add("L5CODE", typeof(string));
                    csvData.Columns.Add("ACCOUNTCODE", typeof(string));
                    csvData.Columns.Add("HEADERALLOCATIONNAME", typeof(string));
                    csvData.Columns.Add("DETAILALLOCATIONNAME", typeof(string));



                    // Each call advances to the next data record and returns false after the last
                    // one. An empty file body therefore leaves csvData with columns but no rows,
                    // and the copy writes nothing.
                    while (reader3.ReadNextRecord())
                    {

                        // The defaults are re-declared for each record so that no value carries
                        // over from the previous row. A field whose header is absent keeps its
                        // default: NONE for the store codes, route, warranty, contract, season,
                        // currency, cost centre, L1 to L5 and allocation fields, a fixed date
                        // string for sourcemodifiedon, and empty for the rest. A header that is
                        // present with an empty cell stores an empty string, not the default.
                        string oucode = "";
                        string periodcode = "";
                        string type = "";
                        string partycode = "";
                        string partybranchcode = "";
                        string storecode = "NONE";
                        string tostorecode = "NONE";
                        string taxtype = "";
                        string itemcode = "";
                        string skucode = "";
                        string deliveryou = "";
                        string number = "";
                        string date = "";
                        string paymentterm = "";
                        string route = "NONE";
                        string incharge = "";
                        string interoucode = "";
                        string shiptopartycode = "";
                        string stockuom = "";
                        string packcode = "";
                        string batchNO = "";
                        // This default is a date written as text, and it is used only when the
                        // file has no sourcemodifiedon header.
                        string sourcemodifiedon = "01-Jan-1800";
                        string warrantyitemcode = "NONE";
                        string warrantyskucode = "NONE";
                        string contracttypename = "NONE";
                        string seasonname = "NONE";
                        string currencycode = "NONE";
                        string costcenter = "NONE";
                        string l1 = "NONE";
                        string l2 = "NONE";
                        string l3 = "NONE";
                        string l4 = "NONE";
                        string l5 = "NONE";
                        string account = "";
                        string headerallocation = "NONE";
                        string detailallocation = "NONE";

                        // Each position is tested against every known name with separate if
                        // statements. A header matching none of them is ignored. A name appearing
                        // twice lets the right-most column win, because later positions overwrite
                        // earlier ones. With both spellings of an alias present, such as
                        // partybranchcode and ptbrcode, the one further right also wins.
                        for (int index = 0; index < fieldCount; index++)
                        {




                            // Headers are lower-cased before comparison, so OUCode, OUCODE and
                            // oucode all fill oucode.
                            if (headers[index].ToString().ToLower() == "oucode")
                            {
                                oucode = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "periodcode")
                            {
                                periodcode = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "type")
                            {
                                type = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "partycode")
                            {
                                partycode = Convert.ToString(reader3[index]);
                            }
                            // Either spelling fills the same variable, and that variable always
                            // goes into the fifth column, whichever name that column was given
                            // above.
                            if (headers[index].ToString().ToLower() == "partybranchcode" || headers[index].ToString().ToLower() == "ptbrcode")
                            {
                                partybranchcode = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "storecode")
                            {
                                storecode = Convert.ToString(reader3[index]);
                            }
                            // Either spelling fills tostorecode, which lands in the seventh column
                            // under the name chosen at setup.
                            if (headers[index].ToString().ToLower() == "tostorecode" || headers[index].ToString().ToLower() == "tstorecode")
                            {
                                tostorecode = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "taxtype")
                            {
                                taxtype = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "itemcode")
                            {
                                itemcode = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "skucode")
                            {
                                skucode = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "deliveryou")
                            {
                                deliveryou = Convert.ToString(reader3[index]);
                            }
                            // The header number fills the Number column, which the mapping later
                            // sends to DOCUMENTDATE's neighbour DOCUMENTNUMBER.
                            if (headers[index].ToString().ToLower() == "number")
                            {
                                number = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "date")
                            {
                                date = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "paymentterm")
                            {
                                paymentterm = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "route")
                            {
                                route = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "incharge")
                            {
                                incharge = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "interoucode")
                            {
                                interoucode = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "shiptopartycode")
                            {
                                shiptopartycode = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "stockuom")
                            {
                                stockuom = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "packcode")
                            {
                                packcode = Convert.ToString(reader3[index]);
                            }
                            // The value for the BATCHNUMBER column is taken only from a header
                            // spelled batchslno, and no other header fills batchNO.
                            if (headers[index].ToString().ToLower() == "batchslno")
                            {
                                batchNO = Convert.ToString(reader3[index]);
                            }
                            // This field is cleaned only when its header is present, and the
                            // default carries no such character.
                            if (headers[index].ToString().ToLower() == "sourcemodifiedon")
                            {
                                sourcemodifiedon = Convert.ToString(reader3[index]);
                                // Every exclamation mark is removed, wherever it appears in the
                                // cell. For example, !AB!C becomes ABC.
                                sourcemodifiedon = sourcemodifiedon.Replace("!", "");
                            }
                            if (headers[index].ToString().ToLower() == "warrantyitemcode")
                            {
                                warrantyitemcode = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "warrantyskucode")
                            {
                                warrantyskucode = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "contracttypename")
                            {
                                contracttypename = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "seasonname")
                            {
                                seasonname = Convert.ToString(reader3[index]);
                            }
                            // Both currency and currencycode fill the CURRENCYCODE column, and if
                            // both are present the right-most one wins.
                            if (headers[index].ToString().ToLower() == "currency" || headers[index].ToString().ToLower() == "currencycode")
                            {
                                currencycode = Convert.ToString(reader3[index]);
                            }
                            // Both costcenter and costcentername fill the COSTCENTERNAME column.
                            if (headers[index].ToString().ToLower() == "costcenter" || headers[index].ToString().ToLower() == "costcentername")
                            {
                                costcenter = Convert.ToString(reader3[index]);
                            }
                            // The headers l1 to l5 fill the L1CODE to L5CODE columns respectively,
                            // and each defaults to NONE when absent.
                            if (headers[index].ToString().ToLower() == "l1")
                            {
                                l1 = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "l2")
                            {
                                l2 = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "l3")
                            {
                                l3 = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "l4")
                            {
                                l4 = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "l5")
                            {
                                l5 = Convert.ToString(reader3[index]);
                            }
                            // Both accountcode and account fill ACCOUNTCODE, whose default is
                            // empty rather than NONE.
                            if (headers[index].ToString().ToLower() == "accountcode" || headers[index].ToString().ToLower() == "account")
                            {
                                account = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "headerallocationname")
                            {
                                headerallocation = Convert.ToString(reader3[index]);
                            }
                            if (headers[index].ToString().ToLower() == "detailallocationname")
                            {
                                detailallocation = Convert.ToString(reader3[index]);
                            }
                        }
                        // These 36 values are added by position, in exactly the order the columns
                        // were created above. The fifth and seventh values fill the branch and
                        // to-store columns under whichever name was chosen for them.
                        csvData.Rows.Add(oucode, periodcode, type, partycode, partybranchcode, storecode, tostorecode, taxtype, itemcode, skucode, deliveryou, number, date, paymentterm, route, incharge, interoucode, shiptopartycode, stockuom, packcode, batchNO, sourcemodifiedon,warrantyitemcode,warrantyskucode,contracttypename,seasonname,currencycode,costcenter,l1,l2,l3,l4,l5,account,headerallocation,detailallocation);





                    }
                }
             // The configuration is resolved from LoginDTO only now, after parsing has finished.
             ServerConfigDTO serverConfigDTO = appcon.MakeDBConnection(LoginDTO);
             // The last argument is an empty string here, whereas the Oracle variant passes the
             // configured server name in that position.
             string connectionString = appcon.FormConnectionString(serverConfigDTO.ServerIP, serverConfigDTO.DbType, serverConfigDTO.DatabaseName, serverConfigDTO.DatabaseUserId, serverConfigDTO.DatabasePassword, serverConfigDTO.DatabasePort, "");
             string destinationConnectionString = connectionString;
             // Built from a connection string, SqlBulkCopy opens its own connection for the copy,
             // and disposing it at the end of the using block closes that connection.
             using (SqlBulkCopy bulk = new SqlBulkCopy(destinationConnectionString))
                {
                    // The target is found by appending TableId to the fixed prefix. For example, a
                    // TableId of 7 targets DUMPINVOICE7.
                    bulk.DestinationTableName = "DUMPINVOICE" + TableId;
                    // Once any mapping is added, only mapped columns are copied, and destination
                    // columns without a mapping receive their database defaults. Every source name
                    // used here must exist in csvData, or WriteToServer fails.
                    bulk.ColumnMappings.Add("oucode", "OUCODE");
                    bulk.ColumnMappings.Add("periodcode", "PERIODCODE");
                    // The CSV field type is stored in BIZTRANSACTIONTYPECODE.
                    bulk.ColumnMappings.Add("type", "BIZTRANSACTIONTYPECODE");
                    bulk.ColumnMappings.Add("partycode", "PARTYCODE");
                    // This repeats the header test used when the columns were created, so the
                    // mapping names the branch column that actually exists. The two tests must
                    // stay identical, or the mapping points at a missing source column.
                    if (headers.Contains("ptbrcode", StringComparer.OrdinalIgnoreCase))
                    {
                        bulk.ColumnMappings.Add("ptbrcode", "PARTYBRANCHCODE");
                    }
                    else
                    {
                        bulk.ColumnMappings.Add("partybranchcode", "PARTYBRANCHCODE");
                    }
                    bulk.ColumnMappings.Add("storecode", "STORECODE");
                    // This mirrors the to-store column naming above for the same reason.
                    if (headers.Contains("tstorecode", StringComparer.OrdinalIgnoreCase))
                    {
                        bulk.ColumnMappings.Add("tstorecode", "TOSTORECODE");
                    }
                    else
                    {
                        bulk.ColumnMappings.Add("tostorecode", "TOSTORECODE");
                    }
                    
                    bulk.ColumnMappings.Add("taxtype", "TAXTYPECODE");
                    bulk.ColumnMappings.Add("itemcode", "ITEMCODE");
                    bulk.ColumnMappings.Add("skucode", "SKUCODE");
                    // From here on, several staging names differ from the source names: DELIVERYOU
                    // goes to DELIVERYOUCODE, Number to DOCUMENTNUMBER, DATE to DOCUMENTDATE,
                    // paymentterm to PAYMENTTERMCODE, route to ROUTECODE and incharge to
                    // INCHARGECODE.
                    bulk.ColumnMappings.Add("DELIVERYOU", "DELIVERYOUCODE");
                    bulk.ColumnMappings.Add("Number", "DOCUMENTNUMBER");
                    // All source values are strings, so any conversion to the destination column
                    // types happens during the copy, and a value that cannot be converted makes
                    // the write fail.
                    bulk.ColumnMappings.Add("DATE", "DOCUMENTDATE");
                    bulk.ColumnMappings.Add("paymentterm", "PAYMENTTERMCODE");
                    bulk.ColumnMappings.Add("route", "ROUTECODE");
                    bulk.ColumnMappings.Add("incharge", "INCHARGECODE");
                    bulk.ColumnMappings.Add("INTEROUCODE", "INTEROUCODE");
                    bulk.ColumnMappings.Add("SHIPTOPARTYCODE", "SHIPTOPARTYCODE");
                    bulk.ColumnMappings.Add("STOCKUOM", "STOCKUOM");
                    bulk.ColumnMappings.Add("PACKCODE", "PACKCODE");
                    bulk.ColumnMappings.Add("BATCHNUMBER", "BATCHNUMBER");
                    bulk.ColumnMappings.Add("SOURCEMODIFIEDON", "SOURCEMODIFIEDON");
                    bulk.ColumnMappings.Add("WARRANTYITEMCODE", "WARRANTYITEMCODE");
                    bulk.ColumnMappings.Add("WARRANTYSKUCODE", "WARRANTYSKUCODE");
                    bulk.ColumnMappings.Add("CONTRACTTYPENAME", "CONTRACTTYPENAME");
                    bulk.ColumnMappings.Add("SEASONNAME", "SEASONNAME");
                    bulk.ColumnMappings.Add("CURRENCYCODE", "CURRENCYCODE");
                    bulk.ColumnMappings.Add("COSTCENTERNAME", "COSTCENTERNAME");
                    bulk.ColumnMappings.Add("L1CODE", "L1CODE");
                    bulk.ColumnMappings.Add("L2CODE", "L2CODE");
                    bulk.ColumnMappings.Add("L3CODE", "L3CODE");
                    bulk.ColumnMappings.Add("L4CODE", "L4CODE");
                    bulk.ColumnMappings.Add("L5CODE", "L5CODE");
                    bulk.ColumnMappings.Add("ACCOUNTCODE", "ACCOUNTCODE");
                    bulk.ColumnMappings.Add("HEADERALLOCATIONNAME", "HEADERALLOCATIONNAME");
                    bulk.ColumnMappings.Add("DETAILALLOCATIONNAME", "DETAILALLOCATIONNAME");

                    // For SqlBulkCopy, a BatchSize of 0 sends all rows as a single batch instead
                    // of splitting them.
                    bulk.BatchSize = 0;
                    // Copies every row of csvData through the mappings above into the staging
                    // table.
                    bulk.WriteToServer(csvData);
                    bulk.Close();


                }
            }
             catch (Exception ex)
            {
                // Any failure, whether in file reading, connection setup or the copy, reaches the
                // caller. Nothing here retries the load or removes rows already written.
                throw ex;
                
                
            }

            
        }
       

        /// <summary>
        /// Oracle variant of the same load. It differs in four ways: it first recreates the ID
        /// column as an identity column, the store code fields default to empty instead of NONE,
        /// the connection string gets the configured server name, and the write uses
        /// OracleBulkCopy.
        /// </summary>
        private void DumpFileNewOracle(string FilePath, string FileName, LoginDTO LoginDTO, string TableId)
         {
             ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
             // As in the SQL Server variant, appcon is used for the schema change and, after
             // parsing, for the connection details.
             ApplicationConnection appcon = new Evrenia.FrameworkDAL.Connection.ApplicationConnection();
             try
             {
                 // This runs before the file is even opened, so the table's ID column is already
                 // replaced if parsing or the copy fails later. The drop must come first because
                 // the next statement adds a column with the same name.
                 appcon.Executequery("ALTER TABLE DUMPINVOICE" + TableId + " DROP COLUMN ID", LoginDTO);
                 // The new ID is GENERATED ALWAYS, so the database assigns its values and an
                 // insert cannot supply them. None of the mappings below target ID.
                 appcon.Executequery("ALTER TABLE DUMPINVOICE" + TableId + " ADD ID   NUMBER(11) GENERATED ALWAYS AS IDENTITY",LoginDTO);
                 DataTable csvData = new DataTable();
                 string[] headers = null;
                 // The header-row handling is the same as in the SQL Server variant: the first
                 // record supplies the header names and is not returned as data.
                 using (CsvReader reader3 = new CsvReader(new StreamReader(FilePath), true))
                 {
                     headers = reader3.GetFieldHeaders();
                     int fieldCount = reader3.FieldCount;
                     // Columns.Add with only a name creates string columns, so the table has the
                     // same shape as the typed one in the SQL Server variant. The same positional
                     // order rule applies with respect to Rows.Add below.
                     csvData.Columns.Add("oucode");
                     csvData.Columns.Add("periodcode");
                     csvData.Columns.Add("type");
                     csvData.Columns.Add("partycode");
                     // The branch column is named after the file's spelling, matched by the same
                     // test used for the mapping further down.
                     if (headers.Contains("ptbrcode", StringComparer.OrdinalIgnoreCase))
                     {
                         csvData.Columns.Add("ptbrcode");
                     }
                     else
                     {
                         csvData.Columns.Add("partybranchcode");
                     }

                     csvData.Columns.Add("storecode");
                     // The to-store column is named after the file's spelling, matched by the same
                     // test as its mapping.
                     if (headers.Contains("tstorecode", StringComparer.OrdinalIgnoreCase))
                     {
                         csvData.Columns.Add("tstorecode");
                     }
                     else
                     {
                         csvData.Columns.Add("tostorecode");
                     }
                     // All columns from here to the end are fixed names, identical to the SQL
                     // Server variant.
                     csvData.Columns.Add("taxtype");
                     csvData.Columns.Add("itemcode");
                     csvData.Columns.Add("skucode");
                     csvData.Columns.Add("DELIVERYOU");
                     csvData.Columns.Add("Number");
                     csvData.Columns.Add("DATE");
                     csvData.Columns.Add("PAYMENTTERM");
                     csvData.Columns.Add("ROUTE");
                     csvData.Columns.Add("INCHARGE");
                     csvData.Columns.Add("INTEROUCODE");
                     csvData.Columns.Add("SHIPTOPARTYCODE");
                     csvData.Columns.Add("STOCKUOM");
                     csvData.Columns.Add("PACKCODE");
                     csvData.Columns.Add("BATCHNUMBER");
                     csvData.Columns.Add("SOURCEMODIFIEDON");
                     csvData.Columns.Add("WARRANTYITEMCODE");
                     csvData.Columns.Add("WARRANTYSKUCODE");
                     csvData.Columns.Add("CONTRACTTYPENAME");
                     csvData.Columns.Add("SEASONNAME");
                     csvData.Columns.Add("CURRENCYCODE");
                     csvData.Columns.Add("COSTCENTERNAME");
                     csvData.Columns.Add("L1CODE");
                     csvData.Columns.Add("L2CODE");
                     csvData.Columns.Add("L3CODE");
                     csvData.Columns.Add("L4CODE");
                     csvData.Columns.Add("L5CODE");
                     csvData.Columns.Add("ACCOUNTCODE");
                     csvData.Columns.Add("HEADERALLOCATIONNAME");
                     csvData.Columns.Add("DETAILALLOCATIONNAME");
                    

                     // One pass per data record. A file with only a header leaves csvData empty.
                     while (reader3.ReadNextRecord())
                     {

                         // Defaults are reset for each record. The defaults match the SQL Server
                         // variant except storecode and tostorecode, which stay empty here when
                         // their headers are absent, rather than NONE.
                         string oucode = "";
                         string periodcode = "";
                         string type = "";
                         string partycode = "";
                         string partybranchcode = "";
                         // A file without a storecode header therefore loads an empty value in
                         // this variant but NONE in the SQL Server one.
                         string storecode = "";
                         string tostorecode = "";
                         string taxtype = "";
                         string itemcode = "";
                         string skucode = "";
                         string deliveryou = "";
                         string number = "";
                         string date = "";
                         string paymentterm = "";
                         string route = "NONE";
                         string incharge = "";
                         string interoucode = "";
                         string shiptopartycode = "";
                         string stockuom = "";
                         string packcode = "";
                         string batchNO = "";
                         // This is the same fixed date text default as in the SQL Server variant,
                         // used only when the header is absent.
                         string sourcemodifiedon = "01-Jan-1800";
                         string warrantyitemcode = "NONE";
                         string warrantyskucode = "NONE";
                         string contracttypename = "NONE";
                         string seasonname = "NONE";
                         string currencycode = "NONE";
                         string costcenter = "NONE";
                         string l1 = "NONE";
                         string l2 = "NONE";
                         string l3 = "NONE";
                         string l4 = "NONE";
                         string l5 = "NONE";
                         string account = "";
                         string headerallocation = "NONE";
                         string detailallocation = "NONE";
                         // The matching rules are the same as the SQL Server loop: lower-cased
                         // header names, the right-most duplicate wins, and unknown headers are
                         // ignored.
                         for (int index = 0; index < fieldCount; index++)
                         {




                             if (headers[index].ToString().ToLower() == "oucode")
                             {
                                 oucode = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "periodcode")
                             {
                                 periodcode = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "type")
                             {
                                 type = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "partycode")
                             {
                                 partycode = Convert.ToString(reader3[index]);
                             }
                             // Either branch spelling fills the same variable, which goes to the
                             // fifth column.
                             if (headers[index].ToString().ToLower() == "partybranchcode" || headers[index].ToString().ToLower() == "ptbrcode")
                             {
                                 partybranchcode = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "storecode")
                             {
                                 storecode = Convert.ToString(reader3[index]);
                             }
                             // Either to-store spelling fills the seventh column.
                             if (headers[index].ToString().ToLower() == "tostorecode" || headers[index].ToString().ToLower() == "tstorecode")
                             {
                                 tostorecode = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "taxtype")
                             {
                                 taxtype = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "itemcode")
                             {
                                 itemcode = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "skucode")
                             {
                                 skucode = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "deliveryou")
                             {
                                 deliveryou = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "number")
                             {
                                 number = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "date")
                             {
                                 date = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "paymentterm")
                             {
                                 paymentterm = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "route")
                             {
                                 route = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "incharge")
                             {
                                 incharge = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "interoucode")
                             {
                                 interoucode = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "shiptopartycode")
                             {
                                 shiptopartycode = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "stockuom")
                             {
                                 stockuom = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "packcode")
                             {
                                 packcode = Convert.ToString(reader3[index]);
                             }
                             // BATCHNUMBER is fed only from a batchslno header here too.
                             if (headers[index].ToString().ToLower() == "batchslno")
                             {
                                 batchNO = Convert.ToString(reader3[index]);
                             }
                             // This field is cleaned only when its header is present.
                             if (headers[index].ToString().ToLower() == "sourcemodifiedon")
                             {
                                 sourcemodifiedon = Convert.ToString(reader3[index]);
                                 // Removes every exclamation mark. For example, X!Y becomes XY.
                                 sourcemodifiedon = sourcemodifiedon.Replace("!", "");
                             }
                             if (headers[index].ToString().ToLower() == "warrantyitemcode")
                             {
                                 warrantyitemcode = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "warrantyskucode")
                             {
                                 warrantyskucode = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "contracttypename")
                             {
                                 contracttypename = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "seasonname")
                             {
                                 seasonname = Convert.ToString(reader3[index]);
                             }
                             // The same aliases as the SQL Server variant apply: currency or
                             // currencycode, costcenter or costcentername, and account or
                             // accountcode.
                             if (headers[index].ToString().ToLower() == "currency" || headers[index].ToString().ToLower() == "currencycode")
                             {
                                 currencycode = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "costcenter" || headers[index].ToString().ToLower() == "costcentername")
                             {
                                 costcenter = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "l1")
                             {
                                 l1 = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "l2")
                             {
                                 l2 = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "l3")
                             {
                                 l3 = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "l4")
                             {
                                 l4 = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "l5")
                             {
                                 l5 = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "accountcode" || headers[index].ToString().ToLower() == "account")
                             {
                                 account = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "headerallocationname")
                             {
                                 headerallocation = Convert.ToString(reader3[index]);
                             }
                             if (headers[index].ToString().ToLower() == "detailallocationname")
                             {
                                 detailallocation = Convert.ToString(reader3[index]);
                             }
                             
                             
                         }
                         // Added by position, so this argument list must stay in step with the 36
                         // Columns.Add calls above.
                         csvData.Rows.Add(oucode, periodcode, type, partycode, partybranchcode, storecode, tostorecode, taxtype, itemcode, skucode, deliveryou, number, date, paymentterm, route, incharge, interoucode, shiptopartycode, stockuom, packcode, batchNO, sourcemodifiedon, warrantyitemcode, warrantyskucode, contracttypename, seasonname, currencycode, costcenter, l1, l2, l3, l4, l5, account, headerallocation, detailallocation);
                         





                     }
                 }
                 // The connection details are resolved only after parsing, although the ID column
                 // change has already run.
                 ServerConfigDTO serverConfigDTO = appcon.MakeDBConnection(LoginDTO);
                // Unlike the SQL Server variant, this passes the configured ServerName as the last
                // argument.
                var connectionString = appcon.FormConnectionString(serverConfigDTO.ServerIP, serverConfigDTO.DbType, serverConfigDTO.DatabaseName, serverConfigDTO.DatabaseUserId, serverConfigDTO.DatabasePassword, serverConfigDTO.DatabasePort, serverConfigDTO.ServerName);
                // OracleBulkCopy is built from the connection string and is disposed at the end of
                // the using block.
                using (OracleBulkCopy bulk = new OracleBulkCopy(connectionString))
                {
                    // The table name is the same prefix plus TableId as the table whose ID column
                    // was recreated above.
                    bulk.DestinationTableName = "DUMPINVOICE" + TableId;
                     // The mappings repeat the SQL Server ones name for name, so both databases
                     // receive the same staging columns, and ID is left to the identity.
                     bulk.ColumnMappings.Add("oucode", "OUCODE");
                     bulk.ColumnMappings.Add("periodcode", "PERIODCODE");
                    bulk.ColumnMappings.Add("type", "BIZTRANSACTIONTYPECODE");
                    bulk.ColumnMappings.Add("partycode", "PARTYCODE");
                    // This must repeat the test used when the columns were created, so the mapping
                    // names the branch column that exists.
                    if (headers.Contains("ptbrcode", StringComparer.OrdinalIgnoreCase))
                    {
                        bulk.ColumnMappings.Add("ptbrcode", "PARTYBRANCHCODE");
                    }
                    else
                    {
                        bulk.ColumnMappings.Add("partybranchcode", "PARTYBRANCHCODE");
                    }
                    
                    bulk.ColumnMappings.Add("storecode", "STORECODE");
                    // This mirrors the to-store column naming above.
                    if (headers.Contains("tstorecode", StringComparer.OrdinalIgnoreCase))
                    {
                        bulk.ColumnMappings.Add("tstorecode", "TOSTORECODE");
                    }
                    else
                    {
                        bulk.ColumnMappings.Add("tostorecode", "TOSTORECODE");
                    }
                    
                    // The renamed targets are the same as before: taxtype goes to TAXTYPECODE, and
                    // the document and code fields go to their code or document names.
                    bulk.ColumnMappings.Add("taxtype", "TAXTYPECODE");
                    bulk.ColumnMappings.Add("itemcode", "ITEMCODE");
                    bulk.ColumnMappings.Add("skucode", "SKUCODE");
                    bulk.ColumnMappings.Add("DELIVERYOU", "DELIVERYOUCODE");
                    bulk.ColumnMappings.Add("Number", "DOCUMENTNUMBER");
                    bulk.ColumnMappings.Add("DATE", "DOCUMENTDATE");
                    bulk.ColumnMappings.Add("paymentterm", "PAYMENTTERMCODE");
                    bulk.ColumnMappings.Add("route", "ROUTECODE");
                    bulk.ColumnMappings.Add("incharge", "INCHARGECODE");
                    bulk.ColumnMappings.Add("INTEROUCODE", "INTEROUCODE");
                    bulk.ColumnMappings.Add("SHIPTOPARTYCODE", "SHIPTOPARTYCODE");
                    bulk.ColumnMappings.Add("STOCKUOM", "STOCKUOM");
                    bulk.ColumnMappings.Add("PACKCODE", "PACKCODE");
                    bulk.ColumnMappings.Add("BATCHNUMBER", "BATCHNUMBER");
                    bulk.ColumnMappings.Add("SOURCEMODIFIEDON", "SOURCEMODIFIEDON");
                    bulk.ColumnMappings.Add("WARRANTYITEMCODE", "WARRANTYITEMCODE");
                    bulk.ColumnMappings.Add("WARRANTYSKUCODE", "WARRANTYSKUCODE");
                    bulk.ColumnMappings.Add("CONTRACTTYPENAME", "CONTRACTTYPENAME");
                    bulk.ColumnMappings.Add("SEASONNAME", "SEASONNAME");
                    bulk.ColumnMappings.Add("CURRENCYCODE", "CURRENCYCODE");
                    bulk.ColumnMappings.Add("COSTCENTERNAME", "COSTCENTERNAME"); 
                    bulk.ColumnMappings.Add("L1CODE", "L1CODE"); 
                    bulk.ColumnMappings.Add("L2CODE", "L2CODE"); 
                    bulk.ColumnMappings.Add("L3CODE", "L3CODE"); 
                    bulk.ColumnMappings.Add("L4CODE", "L4CODE"); 
                    bulk.ColumnMappings.Add("L5CODE", "L5CODE"); 
                    bulk.ColumnMappings.Add("ACCOUNTCODE", "ACCOUNTCODE");
                    bulk.ColumnMappings.Add("HEADERALLOCATIONNAME", "HEADERALLOCATIONNAME");
                    bulk.ColumnMappings.Add("DETAILALLOCATIONNAME", "DETAILALLOCATIONNAME");
                    // The batch size is set to 0 in the same way as the SQL Server variant.
                    bulk.BatchSize = 0;
                    // Writes every parsed row of csvData into the staging table through the
                    // mappings above.
                    bulk.WriteToServer(csvData);
                    bulk.Close();


                }
            }
            catch (Exception ex)
            {
                // Failures go to the caller. The ID column change made at the start is not undone.
                throw ex;


            }


        }
    }
}
