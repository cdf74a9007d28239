/*
 * Turns a batch of import DTOs into a CSV file and passes that file to an import routine,
 * returning the text that routine produces. Both methods follow the same path: build a header row
 * and one comma-separated line per DTO, write it as Final.csv in a new GUID-named folder under the
 * configured LogPath, copy it under a fresh GUID name into LogPath/AttachmentFolder, then call the
 * importer with only that bare file name. The mobile variant first validates its input and takes
 * the unit and period codes from the login instead of from each row. Final.csv must be written and
 * copied before the import call, because the importer only receives the copied name.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.IO;
using System.Text;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using System.Collections.Generic;
using TalraVia.DTO.MMHead;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
namespace Evrenia.MMBLL.MMHeadImport
{
    public partial class MMHeadImportUsingDTOData

    {






        /// <summary>
        /// Builds a 53-column CSV from the DTOs, runs it through
        /// MMHeadImportusingDump.MMHeadCsvImport and returns the text of the IMPORT.txt file found
        /// in the folder that call returns. There is no input check here, so an empty list still
        /// produces a file holding only the header row.
        /// </summary>
        public String SaveMMHeadData(List<MMHeadCsvImportDTO> MMHeadCsvImportDTOs, LoginDTO LoginDTO)
        {

            StringBuilder Stringbuilder = new StringBuilder();
            // The same helper supplies the LogPath setting twice, once for the log folder and once
            // for the attachment folder, and later reads the result file, so both folders share
            // one configured root.
            ICommonFunctionFrameDAL commonfuncn = new CommonFunctionFrameDAL();
            MMHeadImportusingDump usingdmp = new MMHeadImportusingDump();
            try
            {
                // A new GUID per call gives each call its own folder, so two imports running at
                // once do not overwrite each other's Final.csv.
                String LogFolder = commonfuncn.ReadValueFromCommonConfig("LogPath") + "/MMHeadCsvImport/" + Guid.NewGuid().ToString() + "/";
                if (!System.IO.Directory.Exists(LogFolder))
                {
                    // Directory.CreateDirectory also creates any missing parent folders, such as
                    // LogPath/MMHeadCsvImport on the first run.
                    System.IO.Directory.CreateDirectory(LogFolder);
                }
                // The header names 53 columns, and the append order in the loop below must match
                // them one for one. Adding a column to the header without a matching Append in the
                // same place would shift every later value under the wrong heading.
                String Fields = "OUCode,PeriodCode,Number,Date,TYPE,REFNO,REFDATE,PARTYCODE,PartyName,PARTYBRANCHCODE,";

                Fields += "PARTYREFNO,PARTYREFDATE,STORECODE,TOSTORECODE,TAXTYPE,SLNO,ITEMCODE,ITEMNAME,";

                Fields += "Uom,QUANTITY,RATE,BASIC VALUE,DeliveryOU,	DeliveryType,DeliveryDate,DeliveryTime,DELIVERYINSTRUCTIONS,";
                Fields += "BATCHSLNO,Item Remarks,BASIC1,DISCPER1,DISCAMT1,ASALVAL1,SGST,CGST,IGST,GSTCESS,SGSTTCS,CGSTTCS,";
                Fields += "IGSTTCS,GSTTCSCESS,TOTALGST,VALAFTTAX1,H-TOTAL1,H-SALPACK1,H-SALFRE1,H-SALLOAD1,H-SALINSU1,H-SALMISC1,";

                Fields += "H-SALMISC2,H-SALBRND1,H-RNDPLUS1,H-SRNDMINUS1";

                Stringbuilder = new StringBuilder();
                Stringbuilder.Append(Fields);
                // AppendLine adds Environment.NewLine, so rows end with the platform's line break.
                Stringbuilder.AppendLine();

                // Each DTO becomes one CSV line with the same columns as the header.
                // Convert.ToString turns a null property into an empty string, so a missing value
                // leaves an empty cell and the column count does not change. Names, instructions
                // and remarks are quoted where they hold a comma, quote or line break, so each
                // stays one cell.
                for (int i = 0; i < MMHeadCsvImportDTOs.Count; i++)
                {


                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].OUCODE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].PERIODCODE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].NUMBER)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].DATE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].TYPE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].REFNO)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].REFDATE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].PARTYCODE)).Append(",");
                    Stringbuilder.Append(CSVFileProcessing.Quote(MMHeadCsvImportDTOs[i].PARTYNAME)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].PARTYBRANCHCODE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].PARTYREFNO)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].PARTYREFDATE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].STORECODE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].TOSTORECODE)).Append(",");

                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].TAXTYPE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].SLNO)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].ITEMCODE)).Append(",");
                    Stringbuilder.Append(CSVFileProcessing.Quote(MMHeadCsvImportDTOs[i].ITEMNAME)).Append(",");

                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].UOM)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].QUANTITY)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].RATE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].BASICVALUE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].DELIVERYOU)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].DELIVERYTYPE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].DELIVERYDATE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].DELIVERYTIME)).Append(",");
                    Stringbuilder.Append(CSVFileProcessing.Quote(MMHeadCsvImportDTOs[i].DELIVERYINSTRUCTIONS)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].BATCHSLNO)).Append(",");
                    Stringbuilder.Append(CSVFileProcessing.Quote(MMHeadCsvImportDTOs[i].ITEMREMARKS)).Append(",");




                    // Columns 30 to 53 carry the discount, GST, TCS and header-level charge
                    // amounts, in header order.
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].BASIC1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].DISCPER1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].DISCAMT1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].ASALVAL1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].SGST)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].CGST)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].IGST)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].GSTCESS)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].SGSTTCS)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].CGSTTCS)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].IGSTTCS)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].GSTTCSCESS)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].TOTALGST)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].VALAFTTAX1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].H_TOTAL1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].H_SALPACK1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].H_SALFRE1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].H_SALLOAD1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].H_SALINSU1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].H_SALMISC1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].H_SALMISC2)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].H_SALBRND1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].H_RNDPLUS1)).Append(",");
                    // The final column has no trailing comma, so each line has 52 separators and
                    // 53 cells, the same as the header.
                    Stringbuilder.Append(Convert.ToString(MMHeadCsvImportDTOs[i].H_SRNDMINUS1));

                    Stringbuilder.AppendLine();

                }
                // WriteAllText replaces any existing file and, in this overload, writes UTF-8
                // without a byte order mark.
                File.WriteAllText(LogFolder + "Final.csv", Stringbuilder.ToString());

                // This folder is not created here, unlike LogFolder, so the File.Copy below
                // expects LogPath/AttachmentFolder to exist already.
                String fileSavePath = commonfuncn.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";

                // Removing the dashes leaves the GUID's 32 hex digits, which are then joined with
                // the suffix to form a unique file name.
                String Filein = Guid.NewGuid().ToString();
                Filein = Filein.Replace("-", "");
                String filePath = LogFolder + "Final.csv";
                String InfileName = Filein + "MMHeadCsvImportDTO.csv";
                // The copy, not Final.csv, is what the import reads. The overwrite flag lets a
                // name that already exists be replaced instead of throwing an IOException.
                System.IO.File.Copy(filePath, fileSavePath + InfileName, true);

                // Only the bare file name is passed, twice, and the literal arguments go through
                // unchanged. Convert.ToInt32("0") yields 0.
                var ActualOu = usingdmp.MMHeadCsvImport(
                              InfileName
                              , "", 0, 1, -2100000000, InfileName, LoginDTO, Convert.ToInt32("0"));

                // The importer's return value is treated as a folder path, and the import log is
                // read from the IMPORT.txt file inside it.
                String ResultFileLocation = ActualOu + "\\IMPORT.txt";
                // The text of that file is the method's return value, so callers get the
                // importer's log rather than a status code.
                return commonfuncn.GetStringFromFile(ResultFileLocation);








            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The finally block runs on success and on failure. It only clears the local
                // references.
                commonfuncn = null;
                usingdmp = null;

            }
        }

        /// <summary>
        /// Mobile variant: it rejects an invalid request before touching the disk, fills the unit
        /// and period codes from the login's working unit and period, writes a 62-column CSV with
        /// extra mobile fields and hands the copy to MMHeadCsvMobileImport.
        /// </summary>
        public String SaveMMHeadDataMobile(List<MMHeadSimpleMobileDTO> MMHeadSimpleMobileDTOs, LoginDTO LoginDTO)
        {
            StringBuilder Stringbuilder = new StringBuilder();
            ICommonFunctionFrameDAL commonfuncn = new CommonFunctionFrameDAL();
            MMHeadImportusingDump usingdmp = new MMHeadImportusingDump();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL genericLazyRepository = null;
            try
            {
                // A null list is checked before Count is read, so a null request gets the
                // MethodNotAllowedException rather than a NullReferenceException.
                if (MMHeadSimpleMobileDTOs == null)
                {
                    throw new MethodNotAllowedException("Request can not be empty..");
                }

                if (MMHeadSimpleMobileDTOs.Count == 0)
                {
                    throw new MethodNotAllowedException("At least one record must be passed..");
                }
                // The first row with an empty Number, OuCode or PeriodCode stops the whole batch.
                // No folder or file has been created at this point, so a rejected request leaves
                // nothing on disk.
                for (int i = 0; i < MMHeadSimpleMobileDTOs.Count; i++)
                {
                    if (MMHeadSimpleMobileDTOs[i].NUMBER == "" || MMHeadSimpleMobileDTOs[i].NUMBER == "")
                    {
                        throw new MethodNotAllowedException("Number must be passed..");
                    }
                    if (MMHeadSimpleMobileDTOs[i].OUCODE == "" || MMHeadSimpleMobileDTOs[i].OUCODE == "")
                    {
                        throw new MethodNotAllowedException("OuCode must be passed..");
                    }
                    if (MMHeadSimpleMobileDTOs[i].PERIODCODE == "" || MMHeadSimpleMobileDTOs[i].PERIODCODE == "")
                    {
                        throw new MethodNotAllowedException("PeriodCode must be passed..");
                    }
                }

                // The mobile output goes under its own MMHeadMobileImport subfolder, again with a
                // per-call GUID.
                String LogFolder = commonfuncn.ReadValueFromCommonConfig("LogPath") + "/MMHeadMobileImport/" + Guid.NewGuid().ToString() + "/";
                if (!System.IO.Directory.Exists(LogFolder))
                {
                    System.IO.Directory.CreateDirectory(LogFolder);
                }

                // The repository is opened with the caller's login, and the two flags are passed
                // through as given.
                genericLazyRepository = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // The OU and Period records are loaded by the login's WorkOUId and WorkPeriodId.
                // Their Code values become the first two columns of every row.
                var OULogportal = genericLazyRepository.Get<Evrenia.AdminDAL.Poco.OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO, null);
                var PeriodLogportal = genericLazyRepository.Get<Evrenia.AdminDAL.Poco.Period>(LoginDTO.WorkPeriodId, LoginDTO, null);
                var OuCode = OULogportal.Code;
                var PeriodCode = PeriodLogportal.Code;
                // Commit is called once both codes have been read into local strings, before any
                // CSV work begins.
                genericLazyRepository.Commit();

                // The header names 62 columns. It adds SKUCODE after ITEMNAME, adds the mobile
                // block after Item Remarks and adds five value columns at the end, and it has no
                // SGSTTCS, CGSTTCS, IGSTTCS, GSTTCSCESS or H-TOTAL1 columns. The appends in the
                // loop must follow this exact order.
                string Fields = "OUCode,PeriodCode,Number,Date,TYPE,REFNO,REFDATE,PARTYCODE,PartyName,PARTYBRANCHCODE,";

                Fields += "PARTYREFNO,PARTYREFDATE,STORECODE,TOSTORECODE,TAXTYPE,SLNO,ITEMCODE,ITEMNAME,SKUCODE,";

                Fields += "Uom,QUANTITY,RATE,BASIC VALUE,DeliveryOU,	DeliveryType,DeliveryDate,DeliveryTime,DELIVERYINSTRUCTIONS,";

                // Mobile Fields
                Fields += "BATCHSLNO,Item Remarks,Paymentmode,Mrp,Billvalue,Paymentterm,Route,Incharge,StockType,AllocationId,";

                Fields += "BASIC1,DISCPER1,DISCAMT1,ASALVAL1,SGST,CGST,IGST,";
                Fields += "GSTCESS,TOTALGST,VALAFTTAX1,H-SALPACK1,H-SALFRE1,H-SALLOAD1,H-SALINSU1,H-SALMISC1,";

                Fields += "H-SALMISC2,H-SALBRND1,H-RNDPLUS1,H-SRNDMINUS1,";

                // BASICVALUE appears here as well as earlier under "BASIC VALUE", and both cells
                // are filled from the same DTO property.
                Fields += "BASICVALUE,SGSTVALUE,CGSTVALUE,IGSTVALUE,GSTCESSVALUE";

                Stringbuilder = new StringBuilder();
                Stringbuilder.Append(Fields);
                Stringbuilder.AppendLine();
                for (int i = 0; i < MMHeadSimpleMobileDTOs.Count; i++)
                {


                    // The DTO's own OUCODE and PERIODCODE are only validated. The written codes
                    // are the login's, so they are identical on every line.
                    Stringbuilder.Append(Convert.ToString(OuCode)).Append(",");
                    Stringbuilder.Append(Convert.ToString(PeriodCode)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].NUMBER)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].DATE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].TYPE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].REFNO)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].REFDATE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].PARTYCODE)).Append(",");
                    Stringbuilder.Append(CSVFileProcessing.Quote(MMHeadSimpleMobileDTOs[i].PARTYNAME)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].PARTYBRANCHCODE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].PARTYREFNO)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].PARTYREFDATE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].STORECODE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].TOSTORECODE)).Append(",");

                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].TAXTYPE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].SLNO)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].ITEMCODE)).Append(",");
                    Stringbuilder.Append(CSVFileProcessing.Quote(MMHeadSimpleMobileDTOs[i].ITEMNAME)).Append(",");

                    // A null or empty SKU code is written as the literal NONE rather than as an
                    // empty cell. For example, SKUCODE "" produces the cell NONE, while "A12" is
                    // written as A12.
                    if (MMHeadSimpleMobileDTOs[i].SKUCODE == null || MMHeadSimpleMobileDTOs[i].SKUCODE == "")
                    {
                        Stringbuilder.Append(Convert.ToString("NONE")).Append(",");
                    }
                    else
                    {
                        Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].SKUCODE)).Append(",");
                    }
                    // UOM gets the same NONE default when it is null or empty.
                    if (MMHeadSimpleMobileDTOs[i].UOM == null || MMHeadSimpleMobileDTOs[i].UOM == "")
                    {
                        Stringbuilder.Append(Convert.ToString("NONE")).Append(",");
                    }
                    else
                    {
                        Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].UOM)).Append(",");
                    }

                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].QUANTITY)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].RATE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].BASICVALUE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].DELIVERYOU)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].DELIVERYTYPE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].DELIVERYDATE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].DELIVERYTIME)).Append(",");
                    Stringbuilder.Append(CSVFileProcessing.Quote(MMHeadSimpleMobileDTOs[i].DELIVERYINSTRUCTIONS)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].BATCHSLNO)).Append(",");
                    Stringbuilder.Append(CSVFileProcessing.Quote(MMHeadSimpleMobileDTOs[i].ITEMREMARKS)).Append(",");




                    // Columns 31 to 38 are the mobile block from the header: payment mode, MRP,
                    // bill value, payment term, route, incharge, stock type and allocation id.
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].PAYMENTMODE)).Append(",");

                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].MRP)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].BILLVALUE)).Append(",");

                    // A missing payment term is written as NONE, using the same rule as SKUCODE
                    // and UOM.
                    if (MMHeadSimpleMobileDTOs[i].PAYMENTTERM == null || MMHeadSimpleMobileDTOs[i].PAYMENTTERM == "")
                    {
                        Stringbuilder.Append(Convert.ToString("NONE")).Append(",");
                    }
                    else
                    {
                        Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].PAYMENTTERM)).Append(",");
                    }


                    // A missing route is written as NONE.
                    if (MMHeadSimpleMobileDTOs[i].ROUTE == null || MMHeadSimpleMobileDTOs[i].ROUTE == "")
                    {
                        Stringbuilder.Append(Convert.ToString("NONE")).Append(",");
                    }
                    else
                    {
                        Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].ROUTE)).Append(",");
                    }

                    if (MMHeadSimpleMobileDTOs[i].PAYMENTTERM == null || MMHeadSimpleMobileDTOs[i].PAYMENTTERM == "")
                    {
                        Stringbuilder.Append(Convert.ToString("NONE")).Append(",");
                    }
                    else
                    {
                        Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].PAYMENTTERM)).Append(",");
                    }

                    // StockType and AllocationId have no default, so a null value leaves an empty
                    // cell.
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].STOCKTYPE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].ALLOCATIONID)).Append(",");


                    // Columns 39 to 57 are the amount and charge fields, in header order.
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].BASIC1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].DISCPER1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].DISCAMT1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].ASALVAL1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].SGST)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].CGST)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].IGST)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].GSTCESS)).Append(",");

                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].TOTALGST)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].VALAFTTAX1)).Append(",");

                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].H_SALPACK1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].H_SALFRE1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].H_SALLOAD1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].H_SALINSU1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].H_SALMISC1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].H_SALMISC2)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].H_SALBRND1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].H_RNDPLUS1)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].H_SRNDMINUS1)).Append(",");


                    // These five trailing value columns end the row. The last one is written
                    // without a comma, which gives 62 cells to match the header.
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].BASICVALUE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].SGSTVALUE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].CGSTVALUE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].IGSTVALUE)).Append(",");
                    Stringbuilder.Append(Convert.ToString(MMHeadSimpleMobileDTOs[i].GSTCESSVALUE));

                    Stringbuilder.AppendLine();

                }
                // This write overwrites any existing file, in the same way as the non-mobile path.
                File.WriteAllText(LogFolder + "Final.csv", Stringbuilder.ToString());

                String fileSavePath = commonfuncn.ReadValueFromCommonConfig("LogPath") + "/AttachmentFolder/";

                String Filein = Guid.NewGuid().ToString();
                Filein = Filein.Replace("-", "");
                String filePath = LogFolder + "Final.csv";
                // The file name ends in MMHeadMobileImportDTO.csv instead of
                // MMHeadCsvImportDTO.csv, which tells the two kinds of copied file apart in the
                // shared AttachmentFolder.
                String InfileName = Filein + "MMHeadMobileImportDTO.csv";
                System.IO.File.Copy(filePath, fileSavePath + InfileName, true);

                // The bare name and login are handed to MMHeadCsvMobileImport, and its string is
                // returned as is. This path does not read IMPORT.txt itself.
                return MMHeadCsvMobileImport(InfileName, LoginDTO);






            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The finally block runs whether the request was rejected, failed or succeeded. It
                // only clears the local references.
                commonfuncn = null;
                usingdmp = null;

            }
        }
    }
}
