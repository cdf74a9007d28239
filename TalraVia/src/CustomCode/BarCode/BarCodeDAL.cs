/*
 * Builds printer command text from barcode rows and writes it to a file, and loads such rows as
 * JSON. BarCodePrint picks a branch by PrinterType, then by a three-digit LabelType; the branch
 * appends commands for the rows into LabelText, which is written to Barcode.txt under the
 * configured log path after deleting any older copy. In several layouts a row repeats by Quantity
 * through a countdown (CBB13, count2) kept across loop passes. LoadBarCodeData takes ids from the
 * criteria and flags from DB-level settings, runs one of two queries filtered by
 * ApplyLoadBarCodeData, and can merge add-on values into each row's JSON.
 */
#region USING DIRECTIVES
using System;
using System.Collections;
using System.Collections.Generic;
using TalraVia.DTO.BarCode;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Client;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.DBLevelSetting;
using Evrenia.FrameworkDAL.DTO.DBObject;
using Evrenia.FrameworkDAL.Poco.Client;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.DBLevelSetting;
using Evrenia.FrameworkDAL.LoggingDAL;
#endregion

namespace TalraVia.CustomCode.BarCode
{
    /// <summary>
    /// Description: It is used to generate the barcode label print file and to load the barcode data.
    /// </summary>
    public class BarCodeDAL : IBarCodeDAL
    {
        #region METHODS
        /// <summary>
        /// This function builds the printer commands for the barcode labels and writes them to the barcode file.
        /// </summary>
        /// <param name="PrinterType"></param>
        /// <param name="LabelType"></param>
        /// <param name="BarCodeDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public bool BarCodePrint(string PrinterType, string LabelType, List<BarCodeDTO> BarCodeDTO, LoginDTO LoginDTO)
        {
            // Creates the helpers with new. The finally block drops them; nothing is disposed.
            ICommonFunctionFrameDAL _ICommonFunctionDAL = new CommonFunctionFrameDAL();
            // Log is used once, after all printer branches, when WriteLog puts the finished
            // LabelText into the output file. No branch writes to it while commands are being
            // built, so the file holds exactly the text that LabelText contains at the moment of
            // that single write, and nothing is logged for a call that throws.
            ILogFrameDAL Log = new LogFrameDAL();
            // SkuCode and SkuName get values only in the two 013 roll-label layouts, under
            // PrinterType "tsc" and "tvs". There SkuName is printed after the "Design No" caption,
            // while SkuCode is only read and trimmed. Every other layout leaves both as the empty
            // strings set here.
            string SkuCode = "";
            string SkuName = "";
            // LabelText gathers the whole job. The branch that runs resets it, appends command
            // text sheet by sheet or row by row, and the branches that build a tscmacro header put
            // that header in front once their loop ends. After the branch chain its content is
            // written to the file as it stands, and it is cleared after the write.
            string LabelText = "";
            // RTCount counts label slots so a layout can place each one. On two-across sheets an
            // odd count means the left position and an even count the right; on the three-across
            // "tsc" layout 002 sheet, RTCount % 3 picks the column. Being a local it starts at 0
            // on each call, and several branches set it to 0 again before their loop.
            int RTCount = 0;
            // In the layouts that put several labels on one sheet, itemname holds the first
            // label's item code, AliasDesc the second label's and itemsortname the third's. The
            // names ending in 1 hold the matching item names, which are then wrapped into
            // description1 and the numbered line fields. Single-label layouts use only itemname
            // and itemname1.
            string itemname = "";
            string AliasDesc = "";
            string itemsortname = "";
            // CodePrefix and CodeSuffix split the trimmed item code at index 2 for "datamax"
            // layouts 001 and 004, whose barcode data puts "&D" between the two parts. Both are
            // reset before each copy is built, so a short code cannot keep part of the code used
            // for the previous copy.
            string CodePrefix = "";
            string CodeSuffix = "";
            string itemname1 = "";
            string AliasDesc1 = "";
            string itemsortname1 = "";
            // itemShortDescription1 and itemShortDescription hold the price text of the first and
            // second label. Each starts as the text of ItemMRPRate; most layouts then blank it
            // when the value is 0 or less, and the SATO branches also cut it after the dot.
            // itemShortDescription is read only when a second label exists on the sheet.
            string itemShortDescription1 = "";
            string itemShortDescription = "";
            // description1 holds the first printed line of the first label's item name in the
            // wrapped SATO layouts, and the cut name in the other layouts. "tsc" layout 012 reuses
            // it for the alias description cut to 45 characters, so what it holds depends on which
            // branch ran.
            string description1 = "";
            // line1 to line5 hold wrapped name parts: line1 the first label's second line, line2
            // and line3 the second label's two lines, line4 and line5 the third's. In "zebra" 001
            // and "tsc" 005, line6 to line17 hold cut attribute texts: line6 brand, line7 group,
            // line8 model, line9 colour, line11 UOM and line12 size for the left label, and line10
            // and line13 to line17 the same values for the right label.
            string line1 = "";
            string line2 = "";
            string line3 = "";
            string line4 = "";
            string line5 = "";
            string line6 = "";
            string line7 = "";
            string line8 = "";
            string line9 = "";
            string line10 = "";
            string line11 = "";
            string line12 = "";
            string line13 = "";
            string line14 = "";
            string line15 = "";
            string line16 = "";
            string line17 = "";
            string TransType = "";
            // These hold the left label's group, brand, model, colour, size and UOM after the rule
            // that turns null into "0" and, for every field except size, "none" into empty text.
            // The Alias* variables below hold the same values for the right label when one row
            // fills both halves of a sheet.
            string itembrandname = "";
            string itemgroupname = "";
            string itemmodelname = "";
            string itemcolorname = "";
            string itemsize = "";
            string uom = "";
            string AliasBrandName = "";
            string AliasGroupName = "";
            string AliasModelName = "";
            string AliasColorName = "";
            string AliasSize = "";
            string UomName = "";
            // Csr, Address1, Address2, Wt and CUST_CARE get values only in "datamax" layouts 001
            // and 004, from FSSAI, AddressLine1, AddressLine2, NetWeight and CUSTCARE. They are
            // cleared before each copy in those layouts, so one row's address or weight never
            // appears on the next row's label.
            string Csr = "";
            string Address1 = "";
            string Address2 = "";
            string Wt = "";
            string CUST_CARE = "";
            string companyname = "";
            string Drawing_no = "";
            string OUShortName = "";
            string itemshortname = "";
            string itemshortname1 = "";
            string catalogueno = "";
            string packcode = "";
            // Mfdate and Fdate hold dates already formatted as text, so the field commands only
            // concatenate them. The "datamax" layouts fill them from ManufacturingDate and
            // ExpiryDate, and "zebra" layout 011 fills Mfdate from DocumentDate and Fdate from
            // ExpiryDate, all as day/month/year.
            string Mfdate = "";
            string Fdate = "";
            string itemdescription = "";
            // DescLine1 to DescLine5 hold ItemDescription split into lines of up to 20 characters
            // for the "datamax" layouts. They are reset to empty before each copy, so a short
            // description does not print lines left over from a longer one used for an earlier
            // copy.
            string DescLine1 = "";
            string DescLine2 = "";
            string DescLine3 = "";
            string DescLine4 = "";
            string DescLine5 = "";
            // These are per-row texts for single-label layouts. ChallanNo holds DocumentNumber in
            // "zebra" 011; Rolllotno1, LotNo and QuantityText hold the pack number, lot number and
            // quantity in the 013 roll labels; MRPText holds the raw MRP text in "tvs" 010.
            string ChallanNo = "";
            string Rolllotno1 = "";
            string LotNo = "";
            string QuantityText = "";
            string MRPText = "";
            // EscCode is the decimal text of 27, so every <ESC> placeholder becomes those two
            // digit characters. The same holds for <STX> and <ETX> below, which become the text of
            // 2 and 3.
            string EscCode = Convert.ToString(27);
            // DotIndex1 and DotIndex2 hold the cut length for the first and second price in the
            // SATO branches: the dot's index plus 2 under "SATOCG408", which keeps one decimal
            // digit, or plus 3 under "SATOSA408", which keeps two.
            int DotIndex1 = 0;
            int DotIndex2 = 0;
            string PrintLabel = "";
            // count2 and CBB13 are declared outside all loops, so a countdown begun on one label
            // position carries into the next position and into the next pass of the loop. Only the
            // countdown steps change them; moving to a new row does not reset them, and Quantity
            // is reloaded only when count2 is 0.
            int count2 = 0;
            int CBB13 = 0;
            // These length values are scratch space shared by all cuts below. Each is set to 0 and
            // then to the current text's Length just before use; the wrapped layouts then subtract
            // the first line's width to get the second line's length, so after a cut the value no
            // longer equals the text length.
            int NameLength = 0;
            int AliasNameLength = 0;
            int ThirdNameLength = 0;
            int GroupLength = 0;
            int BrandLength = 0;
            int ModelLength = 0;
            int ColorLength = 0;
            int SizeLength = 0;
            int UomLength = 0;
            int AliasGroupLength = 0;
            int AliasBrandLength = 0;
            int AliasModelLength = 0;
            int AliasColorLength = 0;
            int AliasSizeLength = 0;
            int AliasUomLength = 0;
            // LabelCount and TotLabel are used only by "zebra" layout 001, where LabelCount ==
            // TotLabel marks the last row. That test lets a final sheet with only its left
            // position filled still receive the P1 print command, which otherwise is sent only on
            // even slot counts.
            int LabelCount = 0;
            int TotLabel = 0;
            // BB13 marks that a copy is still left after the first countdown step, so the same row
            // also fills the second position. It is reset per slot in "zebra" 001 and per row in
            // "tsc" layouts 005 and 006; the other layouts do not read it.
            bool BB13 = false;
            // CodeLength is the trimmed item code's length in "datamax" layouts 001 and 004.
            // CodeLength - 2 is the suffix length after the two-character prefix, so for "AB1234"
            // it is 4 and the suffix is "1234".
            int CodeLength = 0;
            // The client row is looked up by the login's ClientId. Its short name is printed on
            // the SATO and Zebra labels, and its full name on TSC layout 012.
            int OUId = LoginDTO.ClientId;

            // The lazy-loading data access object is built from the login and is used in this
            // method only to read the client row by its id, the login's ClientId.
            IGenericLazyLoadingFrameDAL _ILoadingDAL = null;
            _ILoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

            // This runs before the try block. A failure here escapes without the finally block
            // running.
            Client poco = _ILoadingDAL.Get<Client>(OUId, LoginDTO);
            // The NHibernate entity is copied into a ClientDTO by the common conversion helper;
            // only the short name and the full name are read from it afterwards, and both are kept
            // in locals for whichever branch runs.
            ClientDTO objClientDTO = _ICommonFunctionDAL.GenericConversionPocoToDToFast<ClientDTO>(poco);
            // OUSortName1 is concatenated into field commands as it is, so a null short name
            // prints as empty text. OUOrginName1 is used only by "tsc" layout 012, which calls
            // ToUpper on it, so there a null client name throws NullReferenceException.
            string OUSortName1 = objClientDTO.ClientShortName;
            string OUOrginName1 = objClientDTO.ClientName;
            // Everything from here down to writing the file is one pass. An exception leaves any
            // earlier Barcode.txt in place, because the delete only happens after all the text is
            // built.
            try
            {
                // An empty list is refused with NotFoundException, so every branch below may index
                // BarCodeDTO[0] without a check.
                if (BarCodeDTO.Count == 0)
                {
                    // UNID0068 is a message code taken from ExceptionMessages. The exception
                    // passes through the catch block below, which rethrows it, and the finally
                    // block clears the helpers; no command text is built and the output file is
                    // not touched.
                    throw new NotFoundException(ExceptionMessages.UNID0068);
                }
                // LogPath and LogFileName are declared here but assigned only after all printer
                // branches, so the output location is the same whatever printer or layout was
                // chosen, and a branch cannot change where its text is written.
                string LogPath;
                string LogFileName;
                // PrinterType is matched with case for the two SATO models. The later models are
                // matched after ToLower. With a null PrinterType both SATO tests are false, and
                // the first ToLower call then throws NullReferenceException.
                if (PrinterType == "SATOCG408")
                {
                    // LabelType is always matched as an exact three-digit string. An unknown
                    // printer or layout builds no text, yet an empty file is still written and
                    // true is returned.
                    if (LabelType == "001")
                    {
                        // Each layout branch starts LabelText from empty. Only one branch runs per
                        // call, so this keeps the branch's output independent of anything assigned
                        // to LabelText before the branch chain.
                        LabelText = "";
                        // Each pass prints one sheet with two labels side by side. The left label
                        // takes the current row and the right one takes the row the countdown
                        // lands on.
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            // This header block is repeated for every sheet, not once per file.
                            string df = "<STX><ESC>A<ESC>CD200,3300<ESC>Z<ETX>\r\n";
                            // Each command string goes through the same three Replace calls. A
                            // placeholder that the string does not contain leaves the text
                            // unchanged, so one fixed pattern serves every command, whichever
                            // placeholders it holds, and new commands can be added with the same
                            // three calls.
                            df = df.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            df = df.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            df = df.Replace("<ESC>", EscCode);
                            // df already ends with CR LF, and another CR LF is added here, so each
                            // command in the file is followed by an empty line. All SATO field
                            // commands below are appended the same way, with the same extra line.
                            LabelText = LabelText + df + "\r\n";
                            // This setup command follows the first one on every sheet. Its digits
                            // are written as they stand, so a change to the sheet setup means
                            // editing this literal in every branch that repeats it.
                            df = "<STX><ESC>A<ESC>AR<ESC>A3H001V001<ESC>CE1<ESC>CB+19<ESC>A101990799<ESC>CS3<ESC>#E4<ESC>Z<ETX>\r\n";
                            df = df.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            df = df.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            df = df.Replace("<ESC>", EscCode);
                            LabelText = LabelText + df + "\r\n";
                            // This command carries no <ETX> of its own. The next <ETX> in the
                            // stream is the one at the end of "<ESC>&<ESC>Z<ETX>", written after
                            // all field lines of the sheet, so the field commands between them sit
                            // inside one block.
                            df = "<STX><ESC>A<ESC>PS\r\n";
                            df = df.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            df = df.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            df = df.Replace("<ESC>", EscCode);
                            LabelText = LabelText + df + "\r\n";
                            // The name and alias fields are cleared per sheet. line1, line2 and
                            // line3 are not cleared, so a short name can leave the previous
                            // sheet's text on this sheet.
                            itemname = "";
                            itemname1 = "";
                            AliasDesc = "";
                            AliasDesc1 = "";
                            itemsortname = "";
                            itemsortname1 = "";
                            TransType = "";
                            // The left label reads row z3 as the for loop presents it, after any
                            // moves the countdown made while the previous sheet was being built.
                            itemname = BarCodeDTO[z3].ItemCode;
                            itemname1 = BarCodeDTO[z3].ItemName;
                            TransType = "";
                            itemShortDescription1 = Convert.ToString(BarCodeDTO[z3].ItemMRPRate);
                            // CBB13 holds how many labels remain for the current row, and count2
                            // marks that a row is part-way through. count2 == 0 means the next
                            // row's Quantity is loaded fresh.
                            if (count2 == 0)
                            {
                                // Convert.ToInt32 here expects a Quantity that fits in an int. A
                                // quantity of 0 or less matches neither branch below, so z3 stays
                                // put for this slot.
                                CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                            }
                            // Each label used takes one from the countdown. Example: Quantity 3
                            // gives 3→2 with count2 = 1, so the same row is reused for the next
                            // slot.
                            if (CBB13 > 1)
                            {
                                // While copies remain, the countdown stays on this row: z3 is not
                                // moved, and count2 = 1 stops the next step from reloading
                                // Quantity, so the next label position shows the same item.
                                CBB13 = CBB13 - 1;
                                count2 = 1;
                            }
                            else if (CBB13 == 1)
                            {
                                // The last copy clears both counters and moves z3 forward inside
                                // the sheet. The next position then reads the following row and
                                // reloads its Quantity, because count2 is 0 again.
                                CBB13 = 0;
                                count2 = 0;
                                z3 = z3 + 1;
                            }
                            // The right-hand label only exists if the countdown has not run past
                            // the last row. Otherwise AliasDesc stays empty and the right half
                            // prints blank fields.
                            if (z3 < BarCodeDTO.Count)
                            {
                                // Example: a single row with Quantity 2. The left label takes 2→1
                                // and keeps z3 at 0; this block reads the same row for the right
                                // label, takes 1→0 and moves z3 to 1. The sheet holds two copies,
                                // the for loop's z3++ makes 2, and the loop ends.
                                AliasDesc = BarCodeDTO[z3].ItemCode;
                                AliasDesc1 = BarCodeDTO[z3].ItemName;
                                itemShortDescription = Convert.ToString(BarCodeDTO[z3].ItemMRPRate);
                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                if (CBB13 > 1)
                                {
                                    CBB13 = CBB13 - 1;
                                    count2 = 1;
                                }
                                else if (CBB13 == 1)
                                {
                                    CBB13 = 0;
                                    count2 = 0;
                                    z3 = z3 + 1;
                                }
                            }
                            if (Convert.ToDouble(itemShortDescription1) > 0)
                            {
                                // String.Format with a numeric picture is given a string argument
                                // here. Custom numeric formats do not apply to strings, so the
                                // text comes through unchanged.
                                itemShortDescription1 = string.Format("{0:##,##,###.##}", itemShortDescription1);
                            }
                            else
                            {
                                // A price of 0 or less prints as an empty field rather than "0",
                                // so an item with no price shows no MRP text on its label.
                                itemShortDescription1 = "";
                            }

                            // The right-hand price is only worked on when a right-hand row was
                            // read. Otherwise it stays as the empty string.
                            if (itemShortDescription != "")
                            {
                                if (Convert.ToDouble(itemShortDescription) > 0)
                                {
                                    itemShortDescription = string.Format("{0:##,##,###.##}", itemShortDescription);
                                }
                                else
                                {
                                    // A second-label price of 0 or less is blanked in the same way
                                    // as the first one, so both halves of a sheet follow one rule.
                                    itemShortDescription = "";
                                }
                            }

                            // Cuts the price to one digit after the dot. Example: "125.50" has its
                            // dot at index 3; 3 + 2 = 5 gives "125.5". The text must contain a dot
                            // for this cut to keep the whole rupee part.
                            if (Convert.ToDouble(itemShortDescription1) > 0)
                            {
                                DotIndex1 = 0;
                                DotIndex1 = itemShortDescription1.IndexOf(".");
                                DotIndex1 = DotIndex1 + 2;
                                // Substring(0, DotIndex1) keeps the characters before the dot, the
                                // dot and one digit after it. Digits beyond the first decimal are
                                // dropped, not rounded. Example: "12.99" has its dot at index 2, 2
                                // + 2 = 4, so "12.9" is printed.
                                itemShortDescription1 = itemShortDescription1.Substring(0, DotIndex1);
                            }
                            // The second price is cut only when it is non-empty and still parses
                            // above 0, using the same dot rule and giving the same one-digit
                            // result.
                            if (itemShortDescription != "")
                            {
                                if (Convert.ToDouble(itemShortDescription) > 0)
                                {
                                    DotIndex2 = 0;
                                    DotIndex2 = itemShortDescription.IndexOf(".");
                                    DotIndex2 = DotIndex2 + 2;
                                    itemShortDescription = itemShortDescription.Substring(0, DotIndex2);
                                }
                            }

                            // The item name is split over two printed lines of 15 characters, and
                            // a name shorter than 15 characters prints whole on the first line.
                            // Example: a 20-character name gives chars 0–14 plus "-", then
                            // Substring(16, 4) for chars 16–19. Char 15 is not printed.
                            NameLength = 0;
                            // ItemName must not be null, because its Length is read here.
                            // NameLength is reduced by 15 below and then used, less one, as the
                            // second line's length.
                            NameLength = itemname1.Length;
                            if (NameLength <= 30)
                            {
                                // A name of exactly 15 characters takes the Substring branch, so
                                // it prints all 15 characters followed by "-", and the test below
                                // is false, so no second line is built from it.
                                description1 = NameLength < 15 ? itemname1 : itemname1.Substring(0, 15) + "-";
                                if (NameLength > 15)
                                {
                                    NameLength = NameLength - 15;
                                    // Example: a 16-character name gives NameLength 1 and
                                    // Substring(16, 0), so the second line is empty; a
                                    // 25-character name gives NameLength 10 and Substring(16, 9),
                                    // which is chars 16–24.
                                    line1 = itemname1.Substring(16, NameLength - 1);
                                }
                            }
                            else
                            {
                                // Names longer than 30 are cut to 15 + 15 characters, so anything
                                // after index 30 is dropped.
                                description1 = itemname1.Substring(0, 15) + "-";
                                // Example: a 40-character name gives chars 0–14 plus "-" on the
                                // first line and chars 16–30 on the second line; chars 31–39 do
                                // not reach the label.
                                line1 = itemname1.Substring(16, 15);
                            }
                            AliasNameLength = 0;
                            // AliasDesc1 is cleared at the start of each sheet, so its length is 0
                            // when no right-hand row was read on this sheet.
                            AliasNameLength = AliasDesc1.Length;
                            // An empty alias name means no right-hand row was read, so line2 and
                            // line3 keep whatever they held before.
                            if (AliasNameLength != 0)
                            {
                                if (AliasNameLength <= 30)
                                {
                                    // The alias name uses the same 15-character split as the left
                                    // name, with line2 holding the first part, followed by "-"
                                    // when the name has 15 characters or more.
                                    line2 = AliasNameLength < 15 ? AliasDesc1 : AliasDesc1.Substring(0, 15) + "-";
                                    // The alias's second line depends on the alias name's length.
                                    if (AliasNameLength > 15)
                                    {
                                        AliasNameLength = AliasNameLength - 15;
                                        line3 = AliasDesc1.Substring(16, AliasNameLength - 1);
                                    }
                                }
                                else
                                {
                                    // Over 30 characters, the alias is cut like the left name:
                                    // chars 0–14 plus "-" go on line2 and chars 16–30 on line3,
                                    // and the rest is dropped.
                                    line2 = AliasDesc1.Substring(0, 15) + "-";
                                    line3 = AliasDesc1.Substring(16, 15);
                                }
                            }
                            // The barcode field and the human-readable code on the next line both
                            // print ItemCode. Keep them in step when changing which value is
                            // encoded.
                            PrintLabel = "<ESC>%0<ESC>H0049<ESC>V0039<ESC>BG02056>H" + itemname + "\r\n";
                            // In this field command the <STX> and <ETX> replacements find nothing;
                            // only <ESC> occurs, and it is swapped for EscCode like in the header
                            // commands.
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            // This field prints ItemCode as text at the same H0049 as the barcode
                            // but at V0015 instead of V0039, so the code can be read by eye as
                            // well as scanned.
                            PrintLabel = "<ESC>%0<ESC>H0049<ESC>V0015<ESC>L0403<ESC>P02<ESC>XU" + itemname + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            // The left price goes to H0039, V0109. When the price was blanked for
                            // being 0 or less, the field command is still sent, just with empty
                            // data.
                            PrintLabel = "<ESC>%0<ESC>H0039<ESC>V0109<ESC>L0303<ESC>P02<ESC>XU" + itemShortDescription1 + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%1<ESC>H0007<ESC>V0182<ESC>L0202<ESC>P02<ESC>XU" + TransType + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            // description1 and line1 are placed at V0146 and V0164, 18 dots apart
                            // at the same H0039, so the two parts of the wrapped name print as
                            // consecutive lines.
                            PrintLabel = "<ESC>%0<ESC>H0039<ESC>V0146<ESC>L0302<ESC>P02<ESC>XU" + description1 + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0039<ESC>V0164<ESC>L0302<ESC>P02<ESC>XU" + line1 + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            // Positions H0380 and H0786 place the client short name on the left
                            // and right labels. The H values for the right label are offset by
                            // about 400 dots from the left.
                            PrintLabel = "<ESC>%3<ESC>H0380<ESC>V0011<ESC>L0201<ESC>P02<ESC>" + OUSortName1 + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            // The right label repeats the left commands with the H values moved:
                            // 0049 becomes 0446 for the barcode and the code text, and 0039
                            // becomes 0436 for the price and both name lines.
                            PrintLabel = "<ESC>%0<ESC>H0446<ESC>V0039<ESC>BG02056>H" + AliasDesc + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0446<ESC>V0015<ESC>L0403<ESC>P02<ESC>XU" + AliasDesc + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0436<ESC>V0109<ESC>L0303<ESC>P02<ESC>XU" + itemShortDescription + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%1<ESC>H0404<ESC>V0182<ESC>L0202<ESC>P02<ESC>XU" + TransType + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0436<ESC>V0146<ESC>L0302<ESC>P02<ESC>XU" + line2 + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0436<ESC>V0164<ESC>L0302<ESC>P02<ESC>XU" + line3 + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%3<ESC>H0786<ESC>V0011<ESC>L0201<ESC>P02<ESC" + OUSortName1 + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            // These two blocks close the label and send the print-quantity
                            // command. They must stay last in each sheet, after all field
                            // commands.
                            PrintLabel = "<ESC>&<ESC>Z<ETX>\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<STX><ESC>A<ESC>/<ESC>Q1<ESC>Z<ETX>\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                        }
                    }
                    else if (LabelType == "002")
                    {
                        // Layout 002 puts three labels across per sheet, using the same countdown
                        // run three times. The split width is 22 characters per line.
                        LabelText = "";
                        // z3 is also changed inside the body by the countdown, so one pass of this
                        // loop can step through several rows, one for each label position that
                        // finishes a row.
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            string df = "<STX><ESC>A<ESC>CD200,3300<ESC>Z<ETX>\r\n";
                            df = df.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            df = df.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            df = df.Replace("<ESC>", EscCode);
                            LabelText = LabelText + df + "\r\n";
                            // This setup command differs from layout 001's only in the digits that
                            // follow "<ESC>A1"; the other two header commands on each sheet are
                            // the same as in layout 001.
                            df = "<STX><ESC>A<ESC>AR<ESC>A3H001V001<ESC>CE1<ESC>CB+19<ESC>A101600812<ESC>CS3<ESC>#E4<ESC>Z<ETX>\r\n";
                            df = df.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            df = df.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            df = df.Replace("<ESC>", EscCode);
                            LabelText = LabelText + df + "\r\n";
                            df = "<STX><ESC>A<ESC>PS\r\n";
                            df = df.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            df = df.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            df = df.Replace("<ESC>", EscCode);
                            LabelText = LabelText + df + "\r\n";
                            itemname = "";
                            itemname1 = "";
                            AliasDesc = "";
                            AliasDesc1 = "";
                            itemsortname = "";
                            itemsortname1 = "";
                            TransType = "";
                            // As in layout 001, the first position reads row z3. No price is read
                            // in this layout, so its labels carry no MRP field.
                            itemname = BarCodeDTO[z3].ItemCode;
                            itemname1 = BarCodeDTO[z3].ItemName;
                            TransType = "";
                            if (count2 == 0)
                            {
                                CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                            }
                            if (CBB13 > 1)
                            {
                                CBB13 = CBB13 - 1;
                                count2 = 1;
                            }
                            else if (CBB13 == 1)
                            {
                                CBB13 = 0;
                                count2 = 0;
                                z3 = z3 + 1;
                            }
                            if (z3 < BarCodeDTO.Count)
                            {
                                AliasDesc = BarCodeDTO[z3].ItemCode;
                                AliasDesc1 = BarCodeDTO[z3].ItemName;
                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                if (CBB13 > 1)
                                {
                                    CBB13 = CBB13 - 1;
                                    count2 = 1;
                                }
                                else if (CBB13 == 1)
                                {
                                    CBB13 = 0;
                                    count2 = 0;
                                    z3 = z3 + 1;
                                }
                            }
                            // The third label reads the row that the countdown lands on after the
                            // second. If the rows run out, the third label prints empty fields.
                            if (z3 < BarCodeDTO.Count)
                            {
                                // Example: one row with Quantity 3. The first position takes 3→2,
                                // the second reads the same row and takes 2→1, and this third
                                // position takes 1→0 and moves z3 to 1, giving three copies on one
                                // sheet.
                                itemsortname = BarCodeDTO[z3].ItemCode;
                                itemsortname1 = BarCodeDTO[z3].ItemName;
                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                if (CBB13 > 1)
                                {
                                    CBB13 = CBB13 - 1;
                                    count2 = 1;
                                }
                                else if (CBB13 == 1)
                                {
                                    CBB13 = 0;
                                    count2 = 0;
                                    z3 = z3 + 1;
                                }
                            }

                            NameLength = 0;
                            // NameLength is the first position's name length. The 22-character
                            // split here gives each label a longer text line than the 15
                            // characters used by layout 001.
                            NameLength = itemname1.Length;
                            // A name shorter than 22 characters prints whole. Example: 30 chars
                            // gives chars 0–21 plus "-", then Substring(23, 7) for chars 23–29.
                            if (NameLength <= 44)
                            {
                                description1 = NameLength < 22 ? itemname1 : itemname1.Substring(0, 22) + "-";
                                if (NameLength > 22)
                                {
                                    NameLength = NameLength - 22;
                                    // Example: a 23-character name gives NameLength 1 and
                                    // Substring(23, 0), an empty second line; a 40-character name
                                    // gives NameLength 18 and Substring(23, 17), which is chars
                                    // 23–39.
                                    line1 = itemname1.Substring(23, NameLength - 1);
                                }
                            }
                            else
                            {
                                description1 = itemname1.Substring(0, 22) + "-";
                                // Over 44 characters, the first line is chars 0–21 plus "-" and
                                // the second line is chars 23–44; everything after char 44 is
                                // dropped.
                                line1 = itemname1.Substring(23, 22);
                            }
                            AliasNameLength = 0;
                            AliasNameLength = AliasDesc1.Length;
                            if (AliasNameLength != 0)
                            {
                                if (AliasNameLength <= 44)
                                {
                                    // The second position's name is split into line2 and line3 by
                                    // the same 22-character rule when it is 44 characters or
                                    // shorter.
                                    line2 = AliasNameLength < 22 ? AliasDesc1 : AliasDesc1.Substring(0, 22) + "-";
                                    if (AliasNameLength > 22)
                                    {
                                        AliasNameLength = AliasNameLength - 22;
                                        line3 = AliasDesc1.Substring(23, AliasNameLength - 1);
                                    }
                                }
                                else
                                {
                                    // When the alias name is over 44 characters, the alias text is
                                    // written to description1. That overwrites the left label's
                                    // first line, and line2 keeps its old value.
                                    description1 = AliasDesc1.Substring(0, 22) + "-";
                                    line3 = AliasDesc1.Substring(23, 22);
                                }
                            }
                            ThirdNameLength = 0;
                            // ThirdNameLength is 0 when the rows ran out before the third
                            // position, since itemsortname1 is cleared per sheet; line4 and line5
                            // are then not assigned on this sheet.
                            ThirdNameLength = itemsortname1.Length;
                            if (ThirdNameLength != 0)
                            {
                                if (ThirdNameLength <= 44)
                                {
                                    // line4 and line5 take the third position's name by the same
                                    // 22-character rule; over 44 characters it is cut to chars
                                    // 0–21 plus "-" and chars 23–44.
                                    line4 = ThirdNameLength < 22 ? itemsortname1 : itemsortname1.Substring(0, 22) + "-";
                                    if (ThirdNameLength > 22)
                                    {
                                        ThirdNameLength = ThirdNameLength - 22;
                                        line5 = itemsortname1.Substring(23, ThirdNameLength - 1);
                                    }
                                }
                                else
                                {
                                    line4 = itemsortname1.Substring(0, 22) + "-";
                                    line5 = itemsortname1.Substring(23, 22);
                                }
                            }
                            // The H values 0594, 0318 and 0055 are the three label columns from
                            // right to left on this sheet.
                            PrintLabel = "<ESC>%0<ESC>H0594<ESC>V0035<ESC>BG01045>H" + itemname + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            // Each position prints its code three times: as a barcode near V0035,
                            // as text near V0084 and again at V0015. The first position uses
                            // itemname, the second AliasDesc and the third itemsortname, at the H
                            // values noted above.
                            PrintLabel = "<ESC>%0<ESC>H0630<ESC>V0084<ESC>L0101<ESC>P01<ESC>U" + itemname + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%3<ESC>H0809<ESC>V0004<ESC>L0101<ESC>P02<ESC>S" + TransType + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            // description1 and line1 print at H0551, V0101 and V0116, 15 dots
                            // apart, so the first position's two name lines follow each other
                            // directly.
                            PrintLabel = "<ESC>%0<ESC>H0551<ESC>V0101<ESC>L0101<ESC>P02<ESC>S" + description1 + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0551<ESC>V0116<ESC>L0101<ESC>P02<ESC>S" + line1 + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0590<ESC>V0015<ESC>L0101<ESC>P02<ESC>M" + itemname + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0318<ESC>V0035<ESC>BG01045>H" + AliasDesc + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0354<ESC>V0084<ESC>L0101<ESC>P01<ESC>U" + AliasDesc + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%3<ESC>H0536<ESC>V0004<ESC>L0101<ESC>P02<ESC>S" + TransType + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0273<ESC>V0102<ESC>L0101<ESC>P02<ESC>S" + line2 + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0273<ESC>V0117<ESC>L0101<ESC>P02<ESC>S" + line3 + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0316<ESC>V0015<ESC>L0101<ESC>P02<ESC>M" + AliasDesc + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0055<ESC>V0036<ESC>BG01045>H" + itemsortname + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0091<ESC>V0085<ESC>L0101<ESC>P01<ESC>U" + itemsortname + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%3<ESC>H0267<ESC>V0003<ESC>L0101<ESC>P02<ESC>S" + TransType + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            // The third position's name lines print at H0005, V0104 and V0119,
                            // with the same 15-dot step as the other two positions.
                            PrintLabel = "<ESC>%0<ESC>H0005<ESC>V0104<ESC>L0101<ESC>P02<ESC>S" + line4 + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0005<ESC>V0119<ESC>L0101<ESC>P02<ESC>S" + line5 + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>%0<ESC>H0053<ESC>V0015<ESC>L0101<ESC>P02<ESC>M" + itemsortname + "\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<ESC>&<ESC>Z<ETX>\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "<STX><ESC>A<ESC>/<ESC>Q1<ESC>Z<ETX>\r\n";
                            PrintLabel = PrintLabel.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                            PrintLabel = PrintLabel.Replace("<ETX>", Convert.ToString(((int)'\x0003')));
                            PrintLabel = PrintLabel.Replace("<ESC>", EscCode);
                            LabelText = LabelText + PrintLabel + "\r\n";
                        }
                    }
                }
                else if (PrinterType == "SATOSA408")
                {
                    // The SA408 branch sends ZPL (^XA…^XZ) wrapped in xpml page markers. One
                    // ^XA…^XZ block sets the media settings, and a second block holds the two
                    // labels.
                    if (LabelType == "001")
                    {
                        LabelText = "";
                        // The for loop takes one sheet per pass. The countdown inside moves z3 as
                        // in the "SATOCG408" layout 001, so a pass can use one or two rows, one
                        // per label position.
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            // The first page has quantity='0' and only configures the printer. The
                            // quantity='1' page that follows is the one that prints.
                            PrintLabel = "<xpml><page quantity='0' pitch='25.0 mm'></xpml>^XA" + "\r\n";
                            // ^PMN turns mirror printing off, ^PW779 sets the print width to 779
                            // dots and ^LH0,0 puts the label home at the top-left corner. This
                            // setup block is sent again for every sheet, not once per file.
                            PrintLabel += "^MCY^PMN" + "\r\n";
                            PrintLabel += "^PW779" + "\r\n";
                            PrintLabel += "^JZY" + "\r\n";
                            PrintLabel += "^LH0,0^LRN" + "\r\n";
                            PrintLabel += "^XZ" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><page quantity='1' pitch='25.0 mm'></xpml>^XA" + "\r\n";
                            // The setup page and the opening ^XA of the printing page are added as
                            // one piece, followed by the extra CR LF that this branch places
                            // between its blocks.
                            LabelText = LabelText + PrintLabel + "\r\n";
                            itemname = "";
                            itemname1 = "";
                            AliasDesc = "";
                            AliasDesc1 = "";
                            itemsortname = "";
                            itemsortname1 = "";
                            TransType = "";
                            itemname = BarCodeDTO[z3].ItemCode;
                            itemname1 = BarCodeDTO[z3].ItemName;
                            TransType = "";
                            // The first label's MRP text is read here, before the countdown,
                            // because the countdown may move z3 on before the second label's row
                            // is read.
                            itemShortDescription1 = Convert.ToString(BarCodeDTO[z3].ItemMRPRate);
                            if (count2 == 0)
                            {
                                CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                            }
                            if (CBB13 > 1)
                            {
                                CBB13 = CBB13 - 1;
                                count2 = 1;
                            }
                            else if (CBB13 == 1)
                            {
                                CBB13 = 0;
                                count2 = 0;
                                z3 = z3 + 1;
                            }
                            if (z3 < BarCodeDTO.Count)
                            {
                                AliasDesc = BarCodeDTO[z3].ItemCode;
                                AliasDesc1 = BarCodeDTO[z3].ItemName;
                                itemShortDescription = Convert.ToString(BarCodeDTO[z3].ItemMRPRate);
                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                if (CBB13 > 1)
                                {
                                    CBB13 = CBB13 - 1;
                                    count2 = 1;
                                }
                                else if (CBB13 == 1)
                                {
                                    CBB13 = 0;
                                    count2 = 0;
                                    z3 = z3 + 1;
                                }
                            }
                            if (Convert.ToDouble(itemShortDescription1) > 0)
                            {
                                itemShortDescription1 = string.Format("{0:##,##,###.##}", itemShortDescription1);
                            }
                            else
                            {
                                itemShortDescription1 = "";
                            }

                            if (itemShortDescription != "")
                            {
                                if (Convert.ToDouble(itemShortDescription) > 0)
                                {
                                    itemShortDescription = string.Format("{0:##,##,###.##}", itemShortDescription);
                                }
                                else
                                {
                                    itemShortDescription = "";
                                }
                            }

                            if (Convert.ToDouble(itemShortDescription1) > 0)
                            {
                                DotIndex1 = 0;
                                DotIndex1 = itemShortDescription1.IndexOf(".");
                                // Here the price is cut to two digits after the dot. Example:
                                // "125.50" with its dot at index 3 gives 3 + 3 = 6, so "125.50".
                                DotIndex1 = DotIndex1 + 3;
                                // The price text must have at least two characters after the dot,
                                // or Substring throws ArgumentOutOfRangeException. Example:
                                // "7.999" has its dot at index 1, 1 + 3 = 4, so "7.99" is printed
                                // and the third decimal is dropped.
                                itemShortDescription1 = itemShortDescription1.Substring(0, DotIndex1);
                            }
                            if (itemShortDescription != "")
                            {
                                if (Convert.ToDouble(itemShortDescription) > 0)
                                {
                                    DotIndex2 = 0;
                                    DotIndex2 = itemShortDescription.IndexOf(".");
                                    DotIndex2 = DotIndex2 + 3;
                                    itemShortDescription = itemShortDescription.Substring(0, DotIndex2);
                                }
                            }

                            NameLength = 0;
                            // This layout uses the same 15-character wrap as the "SATOCG408"
                            // layouts: the first label's name goes to description1 and line1, and
                            // the second label's name to line2 and line3.
                            NameLength = itemname1.Length;
                            if (NameLength <= 30)
                            {
                                description1 = NameLength < 15 ? itemname1 : itemname1.Substring(0, 15) + "-";
                                if (NameLength > 15)
                                {
                                    NameLength = NameLength - 15;
                                    line1 = itemname1.Substring(16, NameLength - 1);
                                }
                            }
                            else
                            {
                                description1 = itemname1.Substring(0, 15) + "-";
                                line1 = itemname1.Substring(16, 15);
                            }
                            AliasNameLength = 0;
                            AliasNameLength = AliasDesc1.Length;
                            if (AliasNameLength != 0)
                            {
                                if (AliasNameLength <= 30)
                                {
                                    line2 = AliasNameLength < 15 ? AliasDesc1 : AliasDesc1.Substring(0, 15) + "-";
                                    // As in the CG408 branch, the second alias line depends on
                                    // the alias name's length.
                                    if (AliasNameLength > 15)
                                    {
                                        AliasNameLength = AliasNameLength - 15;
                                        line3 = AliasDesc1.Substring(16, AliasNameLength - 1);
                                    }
                                }
                                else
                                {
                                    line2 = AliasDesc1.Substring(0, 15) + "-";
                                    line3 = AliasDesc1.Substring(16, 15);
                                }
                            }
                            // ^FO and ^FT set field origin and baseline in dots. The right label
                            // repeats the left one with x shifted by 410 (40 → 450).
                            PrintLabel = "^FO40,11" + "\r\n";
                            // ^BY3 sets the module width once. The later ^BC fields on the same
                            // label inherit it.
                            PrintLabel = PrintLabel + "^BY3^BCN,51,N,N,,A^FD" + itemname + "^FS" + "\r\n";
                            // ^FT127,92 sets the baseline of the code text, to the right of the
                            // barcode's left edge at x 40. The barcode itself is written with no
                            // readable line (the N, N after its height), so this text is how the
                            // code appears in print.
                            PrintLabel += "^FT127,92" + "\r\n";
                            // ^CI0 selects the character set for the text fields that follow.
                            PrintLabel += "^CI0" + "\r\n";
                            // ^A0N,34,47 prints the code in font 0 at 34 dots high and 47 wide,
                            // larger than the 20-dot name lines below it.
                            PrintLabel = PrintLabel + "^A0N,34,47^FD" + itemname + "^FS" + "\r\n";
                            PrintLabel += "^FT40,169" + "\r\n";
                            // The two name lines sit at y 169 and 189, 20 dots apart, which equals
                            // their 20-dot font height, so wrapped names print on consecutive
                            // lines.
                            PrintLabel = PrintLabel + "^A0N,20,28^FD" + description1 + "^FS" + "\r\n";
                            PrintLabel += "^FT40,189" + "\r\n";
                            PrintLabel = PrintLabel + "^A0N,20,28^FD" + line1 + "^FS" + "\r\n";
                            PrintLabel += "^FT10,16" + "\r\n";
                            // ^A0R prints the client short name rotated, with its origin at x 10
                            // near the left edge; the right label places the same text at x 420.
                            PrintLabel = PrintLabel + "^A0R,20,47^FD" + OUSortName1 + "^FS" + "\r\n";
                            PrintLabel += "^FT40,136" + "\r\n";
                            // The price is placed at y 136, between the code text at y 92 and the
                            // first name line at y 169, in a 34-dot font.
                            PrintLabel = PrintLabel + "^A0N,34,54^FD" + itemShortDescription1 + "^FS" + "\r\n";
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "^FO450,11" + "\r\n";
                            PrintLabel = PrintLabel + "^BCN,51,N,N,,A^FD" + AliasDesc + "^FS" + "\r\n";
                            PrintLabel += "^FT527,92" + "\r\n";
                            PrintLabel = PrintLabel + "^A0N,34,47^FD" + AliasDesc + "^FS" + "\r\n";
                            PrintLabel += "^FT450,169" + "\r\n";
                            PrintLabel = PrintLabel + "^A0N,20,28^FD" + line2 + "^FS" + "\r\n";
                            PrintLabel += "^FT450,189" + "\r\n";
                            PrintLabel = PrintLabel + "^A0N,20,28^FD" + line3 + "^FS" + "\r\n";
                            PrintLabel += "^FT420,16" + "\r\n";
                            PrintLabel = PrintLabel + "^A0R,20,47^FD" + OUSortName1 + "^FS" + "\r\n";
                            PrintLabel += "^FT450,136" + "\r\n";
                            PrintLabel = PrintLabel + "^A0N,34,54^FD" + itemShortDescription + "^FS" + "\r\n";
                            LabelText = LabelText + PrintLabel + "\r\n";
                            // ^PQ1 prints one copy of this ^XA block. Repeated labels come from
                            // repeated blocks, not from a larger ^PQ.
                            PrintLabel = "^PQ1,0,1,Y" + "\r\n";
                            // ^XZ ends the printing block, and the xpml end marker closes the page
                            // opened with quantity '1' at the start of this sheet.
                            PrintLabel += "^XZ" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            LabelText = LabelText + PrintLabel + "\r\n";
                        }
                    }
                    else if (LabelType == "002")
                    {
                        LabelText = "";
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            // The narrower 18 mm, three-across layout uses the same countdown and
                            // 15-character split as layout 001.
                            PrintLabel = "<xpml><page quantity='0' pitch='18.0 mm'></xpml>^XA" + "\r\n";
                            PrintLabel += "^MCY^PMN" + "\r\n";
                            // ^PW799 widens the print area to 799 dots for three labels across,
                            // against 779 dots in layout 001 of this branch.
                            PrintLabel += "^PW799" + "\r\n";
                            PrintLabel += "^JZY" + "\r\n";
                            PrintLabel += "^LH0,0^LRN" + "\r\n";
                            PrintLabel += "^XZ" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><page quantity='1' pitch='18.0 mm'></xpml>^XA" + "\r\n";
                            LabelText = LabelText + PrintLabel + "\r\n";
                            itemname = "";
                            itemname1 = "";
                            AliasDesc = "";
                            AliasDesc1 = "";
                            itemsortname = "";
                            itemsortname1 = "";
                            TransType = "";
                            itemname = BarCodeDTO[z3].ItemCode;
                            itemname1 = BarCodeDTO[z3].ItemName;
                            TransType = "";
                            // The same countdown as layout 001 runs up to three times per sheet
                            // here, once for each label position, and each run can move z3 on to
                            // the next row.
                            if (count2 == 0)
                            {
                                CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                            }
                            if (CBB13 > 1)
                            {
                                CBB13 = CBB13 - 1;
                                count2 = 1;
                            }
                            else if (CBB13 == 1)
                            {
                                CBB13 = 0;
                                count2 = 0;
                                z3 = z3 + 1;
                            }
                            if (z3 < BarCodeDTO.Count)
                            {
                                AliasDesc = BarCodeDTO[z3].ItemCode;
                                AliasDesc1 = BarCodeDTO[z3].ItemName;
                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                if (CBB13 > 1)
                                {
                                    CBB13 = CBB13 - 1;
                                    count2 = 1;
                                }
                                else if (CBB13 == 1)
                                {
                                    CBB13 = 0;
                                    count2 = 0;
                                    z3 = z3 + 1;
                                }
                            }
                            if (z3 < BarCodeDTO.Count)
                            {
                                itemsortname = BarCodeDTO[z3].ItemCode;
                                itemsortname1 = BarCodeDTO[z3].ItemName;
                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                if (CBB13 > 1)
                                {
                                    CBB13 = CBB13 - 1;
                                    count2 = 1;
                                }
                                else if (CBB13 == 1)
                                {
                                    CBB13 = 0;
                                    count2 = 0;
                                    z3 = z3 + 1;
                                }
                            }

                            NameLength = 0;
                            NameLength = itemname1.Length;
                            if (NameLength <= 30)
                            {
                                description1 = NameLength < 15 ? itemname1 : itemname1.Substring(0, 15) + "-";
                                if (NameLength > 15)
                                {
                                    NameLength = NameLength - 15;
                                    line1 = itemname1.Substring(16, NameLength - 1);
                                }
                            }
                            else
                            {
                                description1 = itemname1.Substring(0, 15) + "-";
                                line1 = itemname1.Substring(16, 15);
                            }
                            AliasNameLength = 0;
                            AliasNameLength = AliasDesc1.Length;
                            if (AliasNameLength != 0)
                            {
                                if (AliasNameLength <= 30)
                                {
                                    line2 = AliasNameLength < 15 ? AliasDesc1 : AliasDesc1.Substring(0, 15) + "-";
                                    if (AliasNameLength > 15)
                                    {
                                        AliasNameLength = AliasNameLength - 15;
                                        line3 = AliasDesc1.Substring(16, AliasNameLength - 1);
                                    }
                                }
                                else
                                {
                                    line2 = AliasDesc1.Substring(0, 15) + "-";
                                    line3 = AliasDesc1.Substring(16, 15);
                                }
                            }
                            ThirdNameLength = 0;
                            ThirdNameLength = itemsortname1.Length;
                            if (ThirdNameLength != 0)
                            {
                                // The length test and line4 and line5 use the third row's name;
                                // a name shorter than 15 characters prints whole on line4.
                                if (ThirdNameLength <= 30)
                                {
                                    line4 = ThirdNameLength < 15 ? itemsortname1 : itemsortname1.Substring(0, 15) + "-";
                                    if (ThirdNameLength > 15)
                                    {
                                        ThirdNameLength = ThirdNameLength - 15;
                                        line5 = itemsortname1.Substring(16, ThirdNameLength - 1);
                                    }
                                }
                                else
                                {
                                    line4 = itemsortname1.Substring(0, 15) + "-";
                                    line5 = itemsortname1.Substring(16, 15);
                                }
                            }
                            // The three columns start at x = 20, 281 and 558, with the rotated
                            // client name at 253, 519 and 790.
                            PrintLabel = "^FO20,7" + "\r\n";
                            // ^BY2 and a 41-dot height make a smaller barcode than layout 001's
                            // ^BY3 and 51 dots. The two later ^BC fields on this sheet set no ^BY
                            // of their own, so they keep the 2-dot module width.
                            PrintLabel = PrintLabel + "^BY2^BCN,41,N,N,,A^FD" + itemname + "^FS" + "\r\n";
                            PrintLabel += "^FT22,78" + "\r\n";
                            PrintLabel += "^CI0" + "\r\n";
                            PrintLabel = PrintLabel + "^A0N,34,47^FD" + itemname + "^FS" + "\r\n";
                            PrintLabel += "^FT253,9" + "\r\n";
                            PrintLabel = PrintLabel + "^A0R,17,35^FD" + OUSortName1 + "^FS" + "\r\n";
                            PrintLabel += "^FT25,112" + "\r\n";
                            // The first position's name lines go at y 112 and 132, below the code
                            // text at y 78, 20 dots apart like the 20-dot font.
                            PrintLabel = PrintLabel + "^A0N,20,28^FD" + description1 + "^FS" + "\r\n";
                            PrintLabel += "^FT25,132" + "\r\n";
                            PrintLabel = PrintLabel + "^A0N,20,28^FD" + line1 + "^FS" + "\r\n";
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "^FO281,7" + "\r\n";
                            PrintLabel = PrintLabel + "^BCN,41,N,N,,A^FD" + AliasDesc + "^FS" + "\r\n";
                            PrintLabel += "^FT288,78" + "\r\n";
                            PrintLabel = PrintLabel + "^A0N,34,47^FD" + AliasDesc + "^FS" + "\r\n";
                            PrintLabel += "^FT519,9" + "\r\n";
                            PrintLabel = PrintLabel + "^A0R,17,35^FD" + OUSortName1 + "^FS" + "\r\n";
                            PrintLabel += "^FT281,112" + "\r\n";
                            PrintLabel = PrintLabel + "^A0N,20,28^FD" + line2 + "^FS" + "\r\n";
                            PrintLabel += "^FT281,132" + "\r\n";
                            PrintLabel = PrintLabel + "^A0N,20,28^FD" + line3 + "^FS" + "\r\n";
                            LabelText = LabelText + PrintLabel + "\r\n";
                            // The third position reads itemsortname for its barcode and code text
                            // and line4 and line5 for its name, starting at x 558.
                            PrintLabel = "^FO558,7" + "\r\n";
                            PrintLabel = PrintLabel + "^BCN,41,N,N,,A^FD" + itemsortname + "^FS" + "\r\n";
                            PrintLabel += "^FT565,78" + "\r\n";
                            PrintLabel = PrintLabel + "^A0N,34,47^FD" + itemsortname + "^FS" + "\r\n";
                            PrintLabel += "^FT790,9" + "\r\n";
                            PrintLabel = PrintLabel + "^A0R,17,35^FD" + OUSortName1 + "^FS" + "\r\n";
                            PrintLabel += "^FT558,112" + "\r\n";
                            PrintLabel = PrintLabel + "^A0N,20,28^FD" + line4 + "^FS" + "\r\n";
                            PrintLabel += "^FT558,132" + "\r\n";
                            PrintLabel = PrintLabel + "^A0N,20,28^FD" + line5 + "^FS" + "\r\n";
                            LabelText = LabelText + PrintLabel + "\r\n";
                            PrintLabel = "^PQ1,0,1,Y" + "\r\n";
                            PrintLabel += "^XZ" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            LabelText = LabelText + PrintLabel + "\r\n";
                        }
                    }
                }
                else if (PrinterType.ToLower() == "zebra")
                {
                    // Zebra layout 001 uses EPL. Labels are printed two across: RTCount counts
                    // label slots in the whole job, odd slots are left and even slots are right.
                    if (LabelType == "001")
                    {
                        LabelText = "";
                        // TotLabel is the number of rows, used to close a half-filled final sheet.
                        TotLabel = BarCodeDTO.Count;
                        // Each pass of this loop handles one row; all copies of that row are
                        // written by the inner do-while before z3 advances to the next row.
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            // LabelCount is the 1-based row number, so LabelCount == TotLabel
                            // holds only while the last row's copies are being written.
                            LabelCount = z3 + 1;
                            // The do-while repeats the current row until its countdown reaches 0.
                            // Each pass fills one or two slots from the same row.
                            do
                            {
                                // An odd slot count starts a new sheet, so the EPL setup (O, q851,
                                // S4, D15, ZT, JF, N) is sent once per sheet.
                                RTCount++;
                                if (RTCount % 2 != 0)
                                {
                                    // O sets printer options, q851 sets the label width to 851
                                    // dots, S4 and D15 set speed and density, ZT prints from the
                                    // top, JF enables top-of-form backup and N clears the image
                                    // buffer, so each sheet starts empty.
                                    PrintLabel = "O" + "\r\n";
                                    PrintLabel += "q851" + "\r\n";
                                    PrintLabel += "S4" + "\r\n";
                                    PrintLabel += "D15" + "\r\n";
                                    PrintLabel += "ZT" + "\r\n";
                                    PrintLabel += "JF" + "\r\n";
                                    PrintLabel += "N" + "\r\n";
                                    LabelText += PrintLabel;
                                }
                                // All left-label texts are cleared on every slot. The Alias* texts
                                // are not cleared here; they are rebuilt only when BB13 becomes
                                // true, which is also the only case in which they are printed.
                                itemname = "";
                                itemname1 = "";
                                AliasDesc = "";
                                AliasDesc1 = "";
                                itemsortname = "";
                                itemsortname1 = "";
                                itembrandname = "";
                                itemgroupname = "";
                                itemmodelname = "";
                                itemcolorname = "";
                                itemsize = "";
                                // BB13 starts false on every slot and turns true only when a copy
                                // is still left after this slot's first countdown step.
                                BB13 = false;

                                itemname = BarCodeDTO[z3].ItemCode;
                                itemname1 = BarCodeDTO[z3].ItemName;
                                // A null group prints as "0", and the literal "none" (any case)
                                // prints as blank. The same rule is used for brand, model, colour
                                // and UOM.
                                if (BarCodeDTO[z3].ItemGroupName == null)
                                {
                                    // Convert.ToString(0) gives "0", so a null group prints the
                                    // digit 0 in its field instead of leaving it empty.
                                    itemgroupname = Convert.ToString(0);
                                }
                                else
                                {
                                    itemgroupname = Convert.ToString(BarCodeDTO[z3].ItemGroupName);
                                    // ToLower makes the test match "none", "None" or "NONE"; any
                                    // other text prints as given and is cut later to 17
                                    // characters.
                                    if (itemgroupname.ToLower() == "none")
                                    {
                                        itemgroupname = "";
                                    }
                                }
                                if (BarCodeDTO[z3].ItemBrandName == null)
                                {
                                    itembrandname = Convert.ToString(0);
                                }
                                else
                                {
                                    itembrandname = Convert.ToString(BarCodeDTO[z3].ItemBrandName);
                                    if (itembrandname.ToLower() == "none")
                                    {
                                        itembrandname = "";
                                    }
                                }
                                if (BarCodeDTO[z3].ItemModelName == null)
                                {
                                    itemmodelname = Convert.ToString(0);
                                }
                                else
                                {
                                    itemmodelname = Convert.ToString(BarCodeDTO[z3].ItemModelName);
                                    if (itemmodelname.ToLower() == "none")
                                    {
                                        itemmodelname = "";
                                    }
                                }
                                if (BarCodeDTO[z3].ItemColorName == null)
                                {
                                    itemcolorname = Convert.ToString(0);
                                }
                                else
                                {
                                    itemcolorname = Convert.ToString(BarCodeDTO[z3].ItemColorName);
                                    if (itemcolorname.ToLower() == "none")
                                    {
                                        itemcolorname = "";
                                    }
                                }
                                // Size has no "none" check in the left label, so a size of "none"
                                // is printed as is.
                                if (BarCodeDTO[z3].ItemSizesetSize == null)
                                {
                                    itemsize = Convert.ToString(0);
                                }
                                else
                                {
                                    // A non-null size is printed as given, cut later to 16
                                    // characters.
                                    itemsize = Convert.ToString(BarCodeDTO[z3].ItemSizesetSize);
                                }
                                if (BarCodeDTO[z3].UOMName == null)
                                {
                                    uom = Convert.ToString(0);
                                }
                                else
                                {
                                    uom = Convert.ToString(BarCodeDTO[z3].UOMName);
                                    if (uom.ToLower() == "none")
                                    {
                                        uom = "";
                                    }
                                }
                                itemShortDescription1 = Convert.ToString(BarCodeDTO[z3].ItemMRPRate);
                                // Unlike the SATO branches, z3 is never moved here. The same row
                                // fills both halves of the sheet while copies remain, and the for
                                // loop advances it.
                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                // The first step takes one copy for this slot. Since z3 does not
                                // move, the do-while reads the same row again on its next pass as
                                // long as CBB13 is not 0.
                                if (CBB13 > 1)
                                {
                                    CBB13 = CBB13 - 1;
                                    count2 = 1;
                                }
                                else if (CBB13 == 1)
                                {
                                    CBB13 = 0;
                                    // The last copy sets CBB13 to 0, which ends the do-while once
                                    // this slot has been written.
                                    count2 = 0;
                                }
                                // When at least one copy is still left after taking one, the right
                                // half of this sheet is filled from the same row. RTCount is
                                // bumped so the sheet counts as full.
                                if (CBB13 >= 1)
                                {
                                    // Example: Quantity 2. The left takes 2→1, this block raises
                                    // RTCount from 1 to 2 and takes 1→0 for the right half, both
                                    // halves are written, and the even count adds P1, so one sheet
                                    // holds both copies.
                                    RTCount++;
                                    BB13 = true;
                                    // AliasDesc and AliasDesc1 come from the same row z3, so both
                                    // halves of this sheet show the same item with the same
                                    // attribute values.
                                    AliasDesc = BarCodeDTO[z3].ItemCode;
                                    AliasDesc1 = BarCodeDTO[z3].ItemName;
                                    if (BarCodeDTO[z3].ItemGroupName == null)
                                    {
                                        AliasGroupName = Convert.ToString(0);
                                    }
                                    else
                                    {
                                        AliasGroupName = Convert.ToString(BarCodeDTO[z3].ItemGroupName);
                                        if (AliasGroupName.ToLower() == "none")
                                        {
                                            AliasGroupName = "";
                                        }
                                    }
                                    if (BarCodeDTO[z3].ItemBrandName == null)
                                    {
                                        AliasBrandName = Convert.ToString(0);
                                    }
                                    else
                                    {
                                        AliasBrandName = Convert.ToString(BarCodeDTO[z3].ItemBrandName);
                                        if (AliasBrandName.ToLower() == "none")
                                        {
                                            AliasBrandName = "";
                                        }
                                    }
                                    if (BarCodeDTO[z3].ItemModelName == null)
                                    {
                                        AliasModelName = Convert.ToString(0);
                                    }
                                    else
                                    {
                                        AliasModelName = Convert.ToString(BarCodeDTO[z3].ItemModelName);
                                        if (AliasModelName.ToLower() == "none")
                                        {
                                            AliasModelName = "";
                                        }
                                    }
                                    if (BarCodeDTO[z3].ItemColorName == null)
                                    {
                                        AliasColorName = Convert.ToString(0);
                                    }
                                    else
                                    {
                                        AliasColorName = Convert.ToString(BarCodeDTO[z3].ItemColorName);
                                        if (AliasColorName.ToLower() == "none")
                                        {
                                            AliasColorName = "";
                                        }
                                    }
                                    if (BarCodeDTO[z3].ItemSizesetSize == null)
                                    {
                                        // "0" never equals "none", so a null size always prints
                                        // "0" on the right label.
                                        AliasSize = Convert.ToString(0);
                                        if (AliasSize.ToLower() == "none")
                                        {
                                            AliasSize = "";
                                        }
                                    }
                                    else
                                    {
                                        AliasSize = Convert.ToString(BarCodeDTO[z3].ItemSizesetSize);
                                    }
                                    if (BarCodeDTO[z3].UOMName == null)
                                    {
                                        UomName = Convert.ToString(0);
                                    }
                                    else
                                    {
                                        UomName = Convert.ToString(BarCodeDTO[z3].UOMName);
                                        if (UomName.ToLower() == "none")
                                        {
                                            UomName = "";
                                        }
                                    }
                                    // This second countdown step uses up the copy printed on the
                                    // right half. Example: Quantity 3 goes 3→2 (left), then 2→1
                                    // (right), and the next pass 1→0 prints a single left label.
                                    itemShortDescription = Convert.ToString(BarCodeDTO[z3].ItemMRPRate);
                                    if (count2 == 0)
                                    {
                                        CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                    }
                                    if (CBB13 > 1)
                                    {
                                        CBB13 = CBB13 - 1;
                                        count2 = 1;
                                    }
                                    else if (CBB13 == 1)
                                    {
                                        CBB13 = 0;
                                        count2 = 0;
                                    }
                                }
                                // The left price is formatted here but, unlike in the SATO
                                // branches, not cut at the dot, so its text goes to the label with
                                // all the decimals it has.
                                if (Convert.ToDouble(itemShortDescription1) > 0)
                                {
                                    itemShortDescription1 = string.Format("{0:##,##,###.##}", itemShortDescription1);
                                }
                                else
                                {
                                    itemShortDescription1 = "";
                                }

                                NameLength = 0;
                                NameLength = itemname1.Length;
                                if (NameLength != 0)
                                {
                                    // Zebra fields are cut to fixed widths: name 10, group 17,
                                    // brand 10, model 17, colour 10, size 16 and UOM 10
                                    // characters.
                                    if (NameLength <= 10)
                                    {
                                        description1 = itemname1;
                                    }
                                    else
                                    {
                                        description1 = itemname1.Substring(0, 10);
                                    }
                                }
                                else
                                {
                                    description1 = "";
                                }

                                GroupLength = 0;
                                GroupLength = itemgroupname.Length;
                                if (GroupLength != 0)
                                {
                                    if (GroupLength <= 17)
                                    {
                                        line7 = itemgroupname;
                                    }
                                    else
                                    {
                                        // Example: a 20-character group keeps its first 17
                                        // characters; a group of exactly 17 characters prints
                                        // whole.
                                        line7 = itemgroupname.Substring(0, 17);
                                    }
                                }
                                else
                                {
                                    // An empty group clears line7, so the previous row's group
                                    // cannot show on this label.
                                    line7 = "";
                                }

                                BrandLength = 0;
                                BrandLength = itembrandname.Length;
                                if (BrandLength != 0)
                                {
                                    if (BrandLength <= 10)
                                    {
                                        line6 = itembrandname;
                                    }
                                    else
                                    {
                                        line6 = itembrandname.Substring(0, 10);
                                    }
                                }
                                else
                                {
                                    line6 = "";
                                }

                                ModelLength = 0;
                                ModelLength = itemmodelname.Length;
                                if (ModelLength != 0)
                                {
                                    if (ModelLength <= 17)
                                    {
                                        line8 = itemmodelname;
                                    }
                                    else
                                    {
                                        line8 = itemmodelname.Substring(0, 17);
                                    }
                                }
                                else
                                {
                                    line8 = "";
                                }

                                ColorLength = 0;
                                ColorLength = itemcolorname.Length;
                                if (ColorLength != 0)
                                {
                                    if (ColorLength <= 10)
                                    {
                                        line9 = itemcolorname;
                                    }
                                    else
                                    {
                                        line9 = itemcolorname.Substring(0, 10);
                                    }
                                }
                                else
                                {
                                    line9 = "";
                                }

                                SizeLength = 0;
                                SizeLength = itemsize.Length;
                                if (SizeLength != 0)
                                {
                                    if (SizeLength <= 16)
                                    {
                                        line12 = itemsize;
                                    }
                                    else
                                    {
                                        line12 = itemsize.Substring(0, 16);
                                    }
                                }
                                else
                                {
                                    line12 = "";
                                }

                                UomLength = 0;
                                UomLength = uom.Length;
                                if (UomLength != 0)
                                {
                                    if (UomLength <= 10)
                                    {
                                        line11 = uom;
                                    }
                                    else
                                    {
                                        line11 = uom.Substring(0, 10);
                                    }
                                }
                                else
                                {
                                    line11 = "";
                                }
                                // The right-half fields are only rebuilt when the right half is
                                // used. Otherwise line10 and line13–line17 keep older values, but
                                // they are not printed in that case.
                                if (BB13 == true)
                                {
                                    // The right-hand price is worked on only when BB13 is true;
                                    // like the left price, it is blanked at 0 or less and not cut
                                    // at the dot.
                                    if (itemShortDescription != "")
                                    {
                                        if (Convert.ToDouble(itemShortDescription) > 0)
                                        {
                                            itemShortDescription = string.Format("{0:##,##,###.##}", itemShortDescription);
                                        }
                                        else
                                        {
                                            itemShortDescription = "";
                                        }
                                    }

                                    AliasNameLength = 0;
                                    AliasNameLength = AliasDesc1.Length;
                                    if (AliasNameLength != 0)
                                    {
                                        if (AliasNameLength <= 10)
                                        {
                                            line2 = AliasDesc1;
                                        }
                                        else
                                        {
                                            line2 = AliasDesc1.Substring(0, 10);
                                        }
                                    }
                                    else
                                    {
                                        line2 = "";
                                    }

                                    AliasGroupLength = 0;
                                    AliasGroupLength = AliasGroupName.Length;
                                    if (AliasGroupLength != 0)
                                    {
                                        // The limit test uses GroupLength from the left label. A
                                        // right-hand group over 17 characters is cut only if the
                                        // left group was also over 17.
                                        if (GroupLength <= 17)
                                        {
                                            line13 = AliasGroupName;
                                        }
                                        else
                                        {
                                            line13 = AliasGroupName.Substring(0, 17);
                                        }
                                    }
                                    else
                                    {
                                        line13 = "";
                                    }

                                    AliasBrandLength = 0;
                                    AliasBrandLength = AliasBrandName.Length;
                                    if (AliasBrandLength != 0)
                                    {
                                        // The right-hand brand, colour and UOM are tested by their
                                        // own lengths against the 10-character limit, and model
                                        // and size by theirs against 17 and 16.
                                        if (AliasBrandLength <= 10)
                                        {
                                            line10 = AliasBrandName;
                                        }
                                        else
                                        {
                                            line10 = AliasBrandName.Substring(0, 10);
                                        }
                                    }
                                    else
                                    {
                                        line10 = "";
                                    }

                                    AliasModelLength = 0;
                                    AliasModelLength = AliasModelName.Length;
                                    if (AliasModelLength != 0)
                                    {
                                        if (AliasModelLength <= 17)
                                        {
                                            line15 = AliasModelName;
                                        }
                                        else
                                        {
                                            line15 = AliasModelName.Substring(0, 17);
                                        }
                                    }
                                    else
                                    {
                                        line15 = "";
                                    }

                                    AliasColorLength = 0;
                                    AliasColorLength = AliasColorName.Length;
                                    if (AliasColorLength != 0)
                                    {
                                        if (AliasColorLength <= 10)
                                        {
                                            line14 = AliasColorName;
                                        }
                                        else
                                        {
                                            line14 = AliasColorName.Substring(0, 10);
                                        }
                                    }
                                    else
                                    {
                                        line14 = "";
                                    }

                                    AliasSizeLength = 0;
                                    AliasSizeLength = AliasSize.Length;
                                    if (AliasSizeLength != 0)
                                    {
                                        if (AliasSizeLength <= 16)
                                        {
                                            line16 = AliasSize;
                                        }
                                        else
                                        {
                                            line16 = AliasSize.Substring(0, 16);
                                        }
                                    }
                                    else
                                    {
                                        line16 = "";
                                    }

                                    AliasUomLength = 0;
                                    AliasUomLength = UomName.Length;
                                    if (AliasUomLength != 0)
                                    {
                                        if (AliasUomLength <= 10)
                                        {
                                            line17 = UomName;
                                        }
                                        else
                                        {
                                            line17 = UomName.Substring(0, 10);
                                        }
                                    }
                                    else
                                    {
                                        line17 = "";
                                    }
                                }
                                // A single label goes left or right by RTCount parity, so a row
                                // that follows an odd leftover shares a sheet with the previous
                                // row.
                                if (BB13 == false)
                                {
                                    // Example: two rows of Quantity 1. Row 1 gets RTCount 1,
                                    // prints on the left and adds no P1; row 2 gets RTCount 2,
                                    // prints on the right and adds P1, so both rows share one
                                    // sheet.
                                    if (RTCount % 2 != 0)
                                    {
                                        // X draws the label's border box; the right label uses the
                                        // same commands shifted by 427 dots.
                                        PrintLabel = "X36,2,2,81,183" + "\r\n";
                                        // Rotation 1 turns the client short name sideways, printed
                                        // in font 4 from x 73, y 26.
                                        PrintLabel = PrintLabel + "A73,26,1,4,1,1,N,\"" + OUSortName1 + "\"" + "\r\n";
                                        // The barcode starts at x 101, y 87 and is 41 dots tall,
                                        // and its final N turns off the built-in caption; the code
                                        // is printed instead as small text at y 136, just below
                                        // the bars, which end at y 128.
                                        PrintLabel = PrintLabel + "B101,87,0,1E,2,0,41,N,\"" + itemname + "\"" + "\r\n";
                                        // The "MRP:" caption uses font 3 at y 162, and the price
                                        // after it uses font 4, one size larger, at y 156.
                                        PrintLabel = PrintLabel + "A91,162,0,3,1,1,N,\"MRP:\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A160,156,0,4,1,1,N,\"" + itemShortDescription1 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A91,55,0,3,1,1,N,\"" + line12 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A310,28,0,3,1,1,N,\"" + line9 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A89,28,0,3,1,1,N,\"" + line8 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A310,4,0,3,1,1,N,\"" + line6 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A89,4,0,3,1,1,N,\"" + line7 + "\"" + "\r\n";
                                        // The UOM is printed with a leading "/", so a UOM of "PCS"
                                        // shows as "/PCS" beside the price.
                                        PrintLabel = PrintLabel + "A335,162,0,3,1,1,N,\"/" + line11 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A184,136,0,1,1,1,N,\"" + itemname + "\"" + "\r\n";
                                        LabelText += PrintLabel;
                                    }
                                    else
                                    {
                                        PrintLabel = "X463,2,2,508,183" + "\r\n";
                                        PrintLabel = PrintLabel + "A500,26,1,4,1,1,N,\"" + OUSortName1 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "B528,87,0,1E,2,0,41,N,\"" + itemname + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A518,162,0,3,1,1,N,\"MRP:\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A587,156,0,4,1,1,N,\"" + itemShortDescription1 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A518,55,0,3,1,1,N,\"" + line12 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A737,28,0,3,1,1,N,\"" + line9 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A516,28,0,3,1,1,N,\"" + line8 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A737,4,0,3,1,1,N,\"" + line6 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A516,4,0,3,1,1,N,\"" + line7 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A762,162,0,3,1,1,N,\"/" + line11 + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "A611,136,0,1,1,1,N,\"" + itemname + "\"" + "\r\n";
                                        LabelText += PrintLabel;
                                    }
                                }
                                // A two-up sheet from one row always prints the left copy at the
                                // left position, whatever the parity before.
                                if (BB13 == true)
                                {
                                    // The left half here repeats the single-label left block field
                                    // for field, so a change to one of them has to be copied to
                                    // the other to keep both sheet kinds alike.
                                    PrintLabel = "X36,2,2,81,183" + "\r\n";
                                    PrintLabel = PrintLabel + "A73,26,1,4,1,1,N,\"" + OUSortName1 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "B101,87,0,1E,2,0,41,N,\"" + itemname + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A91,162,0,3,1,1,N,\"MRP:\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A160,156,0,4,1,1,N,\"" + itemShortDescription1 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A91,55,0,3,1,1,N,\"" + line12 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A310,28,0,3,1,1,N,\"" + line9 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A89,28,0,3,1,1,N,\"" + line8 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A310,4,0,3,1,1,N,\"" + line6 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A89,4,0,3,1,1,N,\"" + line7 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A335,162,0,3,1,1,N,\"/" + line11 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A184,136,0,1,1,1,N,\"" + itemname + "\"" + "\r\n";
                                    LabelText += PrintLabel;

                                    // The right half uses AliasDesc, itemShortDescription and the
                                    // right-hand fields line10 and line13 to line17, all filled
                                    // from the same row as the left half.
                                    PrintLabel = "X463,2,2,508,183" + "\r\n";
                                    PrintLabel = PrintLabel + "A500,26,1,4,1,1,N,\"" + OUSortName1 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "B528,87,0,1E,2,0,41,N,\"" + AliasDesc + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A518,162,0,3,1,1,N,\"MRP:\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A587,156,0,4,1,1,N,\"" + itemShortDescription + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A518,55,0,3,1,1,N,\"" + line16 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A737,28,0,3,1,1,N,\"" + line14 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A516,28,0,3,1,1,N,\"" + line15 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A737,4,0,3,1,1,N,\"" + line10 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A516,4,0,3,1,1,N,\"" + line13 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A762,162,0,3,1,1,N,\"/" + line17 + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "A611,136,0,1,1,1,N,\"" + AliasDesc + "\"" + "\r\n";
                                    LabelText += PrintLabel;
                                }
                                // P1 prints the buffered sheet once both halves are filled (even
                                // count). It also prints a half sheet when this is the last row.
                                if (RTCount % 2 == 0)
                                {
                                    // The extra CR LF leaves an empty line after P1, which the
                                    // field blocks above do not have.
                                    PrintLabel = "P1" + "\r\n";
                                    LabelText = LabelText + PrintLabel + "\r\n";
                                }
                                else if (RTCount % 2 != 0 && LabelCount == TotLabel)
                                {
                                    // Example: three rows of Quantity 1. Row 3 gets RTCount 3, an
                                    // odd slot on a new sheet; it is the last row, so P1 is sent
                                    // for the half sheet.
                                    PrintLabel = "P1" + "\r\n";
                                    LabelText = LabelText + PrintLabel + "\r\n";
                                }
                            }
                            while (CBB13 != 0);
                        }
                    }
                    else if (LabelType == "011")
                    {
                        // Layout 011 prints one 100 mm ZPL label per copy. Dates are written as
                        // day/month/year, for example 05/03/2024.
                        string dateFormat = "dd/MM/yyyy";
                        LabelText = "";
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            // Each pass of the do-while writes one complete label with its setup
                            // page, so n copies of a row repeat the whole setup n times.
                            do
                            {
                                // RTCount is counted here but does not choose a position, since
                                // every label in this layout is printed on its own.
                                RTCount++;
                                // This block uses Environment.NewLine while the field lines use
                                // "\r\n". On .NET Framework on Windows both give CR LF.
                                PrintLabel = "<xpml><page quantity='0' pitch='100.0 mm'></xpml>^XA" + System.Environment.NewLine;
                                // These commands set the tear-off position, backfeed, label top,
                                // media tracking and type, orientation, mirroring, label home,
                                // print rate ^PR4,4 and darkness ~SD15; ^JUS then saves the
                                // settings in the printer.
                                PrintLabel += "~TA000" + System.Environment.NewLine;
                                PrintLabel += "~JSN" + System.Environment.NewLine;
                                PrintLabel += "^LT0" + System.Environment.NewLine;
                                PrintLabel += "^MNW" + System.Environment.NewLine;
                                PrintLabel += "^MTT" + System.Environment.NewLine;
                                PrintLabel += "^PON" + System.Environment.NewLine;
                                PrintLabel += "^PMN" + System.Environment.NewLine;
                                PrintLabel += "^LH0,0" + System.Environment.NewLine;
                                PrintLabel += "^JMA" + System.Environment.NewLine;
                                PrintLabel += "^PR4,4" + System.Environment.NewLine;
                                PrintLabel += "~SD15" + System.Environment.NewLine;
                                PrintLabel += "^JUS" + System.Environment.NewLine;
                                PrintLabel += "^LRN" + System.Environment.NewLine;
                                // ^CI27 is the default encoding, and each text field switches to
                                // ^CI28 and back so the field data is read with that encoding.
                                PrintLabel += "^CI27" + System.Environment.NewLine;
                                PrintLabel += "^PA0,1,1,0" + System.Environment.NewLine;
                                PrintLabel += "^XZ" + System.Environment.NewLine;

                                // The printing page sets tear-off mode with ^MMT, a print width of
                                // 812 dots and a label length of 406 dots, before the field
                                // commands.
                                PrintLabel += "<xpml></page></xpml><xpml><page quantity='1' pitch='100.0 mm'></xpml>^XA" + System.Environment.NewLine;
                                PrintLabel += "^MMT" + System.Environment.NewLine;
                                PrintLabel += "^PW812" + System.Environment.NewLine;
                                PrintLabel += "^LL406" + System.Environment.NewLine;
                                PrintLabel += "^LS0" + System.Environment.NewLine;

                                // This setup text is appended without the empty line that the SATO
                                // branches add between blocks.
                                LabelText += PrintLabel;

                                itemname = "";
                                CodePrefix = "";
                                CodeSuffix = "";
                                itemname1 = "";
                                description1 = "";
                                Mfdate = "";
                                Fdate = "";
                                itemdescription = "";
                                DescLine1 = "";
                                DescLine2 = "";
                                DescLine3 = "";
                                DescLine4 = "";
                                DescLine5 = "";
                                uom = "";
                                itemShortDescription1 = "";
                                Csr = "";
                                Address1 = "";
                                Address2 = "";
                                Wt = "";
                                CUST_CARE = "";
                                companyname = "";
                                // LotNumber is declared inside the do-while, so it starts empty on
                                // every copy before the row's value is read.
                                string LotNumber = "";

                                // CompanyName, ItemCode and ItemName are trimmed and must not be
                                // null. A null value throws NullReferenceException.
                                companyname = BarCodeDTO[z3].CompanyName.Trim();
                                // The item code and name are trimmed before printing. The code is
                                // printed as text only, while the barcode below carries the lot
                                // number.
                                itemname = BarCodeDTO[z3].ItemCode.Trim();
                                itemname1 = BarCodeDTO[z3].ItemName.Trim();
                                // ExpiryDate and DocumentDate are formatted straight away. The
                                // packing query returns getdate() for ExpiryDate, so that layout
                                // shows the query's run date as the expiry.
                                Fdate = BarCodeDTO[z3].ExpiryDate.ToString(dateFormat);
                                // LotNumber is not trimmed. A null value prints as empty text in
                                // its field and leaves only ">;" as barcode data.
                                LotNumber = BarCodeDTO[z3].LotLotNumber;
                                UomName = Convert.ToString(BarCodeDTO[z3].UOMName);
                                // Mfdate shows DocumentDate after the "Dt  :" caption, in the same
                                // day/month/year format as the expiry date.
                                Mfdate = BarCodeDTO[z3].DocumentDate.ToString(dateFormat);
                                ChallanNo = BarCodeDTO[z3].DocumentNumber;
                                // Without the right-half step, each pass here prints exactly one
                                // label. A Quantity of n gives n labels, and 0 or less gives one.
                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                if (CBB13 > 1)
                                {
                                    CBB13 = CBB13 - 1;
                                    count2 = 1;
                                }
                                else if (CBB13 == 1)
                                {
                                    CBB13 = 0;
                                    count2 = 0;
                                }
                                // ^FH\\ makes the backslash the hex escape in field data, so a
                                // backslash in an item code or lot number starts an escape.
                                PrintLabel = "^FPH,6^FT38,72^A0N,45,46^FH\\^CI28^FD" + itemname + "^FS^CI27" + "\r\n";
                                // ^FPH,6 and ^FPH,3 add 6 and 3 dots between the characters of the
                                // item code and the lot number, which share one line at x 38 and x
                                // 556.
                                PrintLabel = PrintLabel + "^FPH,3^FT556,72^A0N,45,46^FH\\^CI28^FD" + LotNumber + "^FS^CI27" + "\r\n";
                                // The item name is printed whole at y 125; this layout applies no
                                // length cut to it.
                                PrintLabel = PrintLabel + "^FT41,125^A0N,34,33^FH\\^CI28^FD" + itemname1 + "^FS^CI27" + "\r\n";
                                PrintLabel += "^FT507,245^A0N,34,33^FH\\^CI28^FDExp:^FS^CI27" + "\r\n";
                                PrintLabel = PrintLabel + "^FT574,245^A0N,34,33^FH\\^CI28^FD" + Fdate + "^FS^CI27" + "\r\n";
                                // A null UOMName prints as nothing after the "UOM:" caption, since
                                // concatenating null gives empty text.
                                PrintLabel = PrintLabel + "^FT128,245^A0N,34,33^FH\\^CI28^FD" + UomName + "^FS^CI27" + "\r\n";
                                // The barcode text begins with ">;", which selects a code subset
                                // for the Code 128 data. LotNumber must suit that subset.
                                PrintLabel += "^BY3,3,81^FT232,360^BCN,,Y,N" + "\r\n";
                                // ^BY3,3,81 sets a 3-dot module, wide ratio 3 and 81-dot height;
                                // ^BCN,,Y,N leaves the height empty so it takes that 81, and
                                // prints the Code 128 with its readable line below the bars.
                                PrintLabel = PrintLabel + "^FH\\^FD>;" + LotNumber + "^FS" + "\r\n";
                                PrintLabel += "^FT41,245^A0N,34,33^FH\\^CI28^FDUOM:^FS^CI27" + "\r\n";
                                PrintLabel += "^FT508,193^A0N,34,33^FH\\^CI28^FDDt  :^FS^CI27" + "\r\n";
                                PrintLabel = PrintLabel + "^FT574,193^A0N,34,33^FH\\^CI28^FD" + Mfdate + "^FS^CI27" + "\r\n";
                                PrintLabel += "^FT41,193^A0N,34,33^FH\\^CI28^FDMIN:^FS^CI27" + "\r\n";
                                // The "MIN:" caption is followed by the document number from
                                // ChallanNo.
                                PrintLabel = PrintLabel + "^FT128,190^A0N,34,33^FH\\^CI28^FD" + ChallanNo + "^FS^CI27" + "\r\n";
                                // ^GB756,0,8 draws a horizontal rule 756 dots long and 8 thick at
                                // y 145, between the item name and the MIN and date lines.
                                PrintLabel += "^FO34,145^GB756,0,8^FS" + "\r\n";
                                PrintLabel += "^PQ1,0,1,Y" + "\r\n";
                                PrintLabel += "^XZ" + "\r\n";
                                PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                                // The whole label, xpml end marker included, is appended without
                                // an extra empty line.
                                LabelText += PrintLabel;
                            }
                            while (CBB13 != 0);
                        }
                    }
                }
                else if (PrinterType.ToLower() == "tsc")
                {
                    // The TSC layouts build one setup header (tscmacro) and put it in front of all
                    // label commands once the loop ends.
                    if (LabelType == "005")
                    {
                        LabelText = "";
                        string tscmacro = "";
                        // Layout 005 prints two labels across a 102.5 mm by 25 mm sheet. There is
                        // no do-while here, so each row gives one label whatever its Quantity.
                        tscmacro = "SIZE 102.5 mm, 25 mm\r\n";
                        // DIRECTION, REFERENCE and OFFSET keep the default print direction and
                        // origin; the SET lines turn peel, cutter and partial cutter off and tear
                        // mode on.
                        tscmacro += "DIRECTION 0,0\r\n";
                        tscmacro += "REFERENCE 0,0\r\n";
                        tscmacro += "OFFSET 0 mm\r\n";
                        tscmacro += "SET PEEL OFF\r\n";
                        tscmacro += "SET CUTTER OFF\r\n";
                        tscmacro += "SET PARTIAL_CUTTER OFF\r\n";
                        tscmacro += "SET TEAR ON\r\n";
                        // CLS clears the image buffer before the first label's fields, and
                        // CODEPAGE 1252 sets the code page used for the text in the commands.
                        tscmacro += "CLS\r\n";
                        tscmacro += "CODEPAGE 1252\r\n";
                        // PrintLabel collects every row's commands in this layout and is added to
                        // LabelText once, after the loop, behind the setup header.
                        PrintLabel = "";
                        // RTCount restarts at 0 for each TSC layout, so left and right placement
                        // depends only on the row index.
                        RTCount = 0;
                        // Each pass writes one label position. RTCount goes up by one per row, so
                        // here the position depends only on whether the row number is odd or even.
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            RTCount++;
                            itemname = "";
                            itemname1 = "";
                            AliasDesc = "";
                            AliasDesc1 = "";
                            itemsortname = "";
                            itemsortname1 = "";
                            itembrandname = "";
                            itemgroupname = "";
                            itemmodelname = "";
                            itemcolorname = "";
                            itemsize = "";
                            UomName = "";
                            itemShortDescription1 = "";
                            packcode = "";
                            BB13 = false;
                            // Tktqty holds ConversionFactor and prints after "Pcs/Pack" through
                            // decimal ToString.
                            decimal Tktqty = default(decimal);
                            string Tktuom = "";
                            // BBBIN starts at -1 and is replaced by the row's BarCodeId below.
                            int BBBIN = -1;
                            itemname = BarCodeDTO[z3].ItemCode;
                            itemname1 = BarCodeDTO[z3].ItemName;
                            UomName = BarCodeDTO[z3].UOMName;
                            packcode = BarCodeDTO[z3].PackCode;
                            Tktqty = BarCodeDTO[z3].ConversionFactor;
                            // Tktuom holds LotLotNumber and prints after the "Batch" caption.
                            Tktuom = BarCodeDTO[z3].LotLotNumber;
                            // BarCodeId comes from the loading query, which puts -1 or the item id
                            // in place of a missing barcode row, so the printed id can be one of
                            // those values.
                            BBBIN = BarCodeDTO[z3].BarCodeId;
                            // The printed code text is the item code plus a space and the barcode
                            // id. Example: "AB12" with id 57 gives "AB12 57".
                            itemname = itemname + " " + BBBIN.ToString();
                            // The price is formatted but not cut at the dot, and a value of 0 or
                            // less blanks it.
                            itemShortDescription1 = Convert.ToString(BarCodeDTO[z3].ItemMRPRate);
                            if (Convert.ToDouble(itemShortDescription1) > 0)
                            {
                                itemShortDescription1 = string.Format("{0:##,##,###.##}", itemShortDescription1);
                            }
                            else
                            {
                                itemShortDescription1 = "";
                            }
                            // Only the literal text "null" is blanked here. A real null
                            // LotLotNumber prints as an empty value.
                            if (Tktuom == "null")
                            {
                                Tktuom = "";
                            }
                            if (BarCodeDTO[z3].ItemGroupName == null)
                            {
                                itemgroupname = Convert.ToString(0);
                            }
                            else
                            {
                                itemgroupname = Convert.ToString(BarCodeDTO[z3].ItemGroupName);
                                if (itemgroupname.ToLower() == "none")
                                {
                                    itemgroupname = "";
                                }
                            }
                            if (BarCodeDTO[z3].ItemBrandName == null)
                            {
                                itembrandname = Convert.ToString(0);
                            }
                            else
                            {
                                itembrandname = Convert.ToString(BarCodeDTO[z3].ItemBrandName);
                                if (itembrandname.ToLower() == "none")
                                {
                                    itembrandname = "";
                                }
                            }
                            if (BarCodeDTO[z3].ItemModelName == null)
                            {
                                itemmodelname = Convert.ToString(0);
                            }
                            else
                            {
                                itemmodelname = Convert.ToString(BarCodeDTO[z3].ItemModelName);
                                if (itemmodelname.ToLower() == "none")
                                {
                                    itemmodelname = "";
                                }
                            }
                            if (BarCodeDTO[z3].ItemColorName == null)
                            {
                                itemcolorname = Convert.ToString(0);
                            }
                            else
                            {
                                itemcolorname = Convert.ToString(BarCodeDTO[z3].ItemColorName);
                                if (itemcolorname.ToLower() == "none")
                                {
                                    itemcolorname = "";
                                }
                            }
                            if (BarCodeDTO[z3].ItemSizesetSize == null)
                            {
                                itemsize = Convert.ToString(0);
                            }
                            else
                            {
                                itemsize = Convert.ToString(BarCodeDTO[z3].ItemSizesetSize);
                            }
                            if (BarCodeDTO[z3].UOMName == null)
                            {
                                uom = Convert.ToString(0);
                            }
                            else
                            {
                                uom = Convert.ToString(BarCodeDTO[z3].UOMName);
                                if (uom.ToLower() == "none")
                                {
                                    uom = "";
                                }
                            }
                            // The countdown is kept up to date so the shared variables stay
                            // consistent, but this layout does not repeat rows by quantity.
                            if (count2 == 0)
                            {
                                CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                            }
                            if (CBB13 > 1)
                            {
                                CBB13 = CBB13 - 1;
                                count2 = 1;
                            }
                            else if (CBB13 == 1)
                            {
                                CBB13 = 0;
                                count2 = 0;
                            }
                            if (CBB13 >= 1)
                            {
                                BB13 = true;
                                AliasDesc = BarCodeDTO[z3].ItemCode;
                                AliasDesc1 = BarCodeDTO[z3].ItemName;
                                if (BarCodeDTO[z3].ItemGroupName == null)
                                {
                                    AliasGroupName = Convert.ToString(0);
                                }
                                else
                                {
                                    AliasGroupName = Convert.ToString(BarCodeDTO[z3].ItemGroupName);
                                    if (AliasGroupName.ToLower() == "none")
                                    {
                                        AliasGroupName = "";
                                    }
                                }
                                if (BarCodeDTO[z3].ItemBrandName == null)
                                {
                                    AliasBrandName = Convert.ToString(0);
                                }
                                else
                                {
                                    AliasBrandName = Convert.ToString(BarCodeDTO[z3].ItemBrandName);
                                    if (AliasBrandName.ToLower() == "none")
                                    {
                                        AliasBrandName = "";
                                    }
                                }
                                if (BarCodeDTO[z3].ItemModelName == null)
                                {
                                    AliasModelName = Convert.ToString(0);
                                }
                                else
                                {
                                    AliasModelName = Convert.ToString(BarCodeDTO[z3].ItemModelName);
                                    if (AliasModelName.ToLower() == "none")
                                    {
                                        AliasModelName = "";
                                    }
                                }
                                if (BarCodeDTO[z3].ItemColorName == null)
                                {
                                    AliasColorName = Convert.ToString(0);
                                }
                                else
                                {
                                    AliasColorName = Convert.ToString(BarCodeDTO[z3].ItemColorName);
                                    if (AliasColorName.ToLower() == "none")
                                    {
                                        AliasColorName = "";
                                    }
                                }
                                if (BarCodeDTO[z3].ItemSizesetSize == null)
                                {
                                    AliasSize = Convert.ToString(0);
                                    if (AliasSize.ToLower() == "none")
                                    {
                                        AliasSize = "";
                                    }
                                }
                                else
                                {
                                    AliasSize = Convert.ToString(BarCodeDTO[z3].ItemSizesetSize);
                                }
                                // This block assigns UomName again, the value the UOM field
                                // prints, now with the null and "none" rule; that rule therefore
                                // reaches the printed UOM only on rows where copies remain after
                                // the first countdown step.
                                if (BarCodeDTO[z3].UOMName == null)
                                {
                                    UomName = Convert.ToString(0);
                                }
                                else
                                {
                                    UomName = Convert.ToString(BarCodeDTO[z3].UOMName);
                                    if (UomName.ToLower() == "none")
                                    {
                                        UomName = "";
                                    }
                                }
                                itemShortDescription = Convert.ToString(BarCodeDTO[z3].ItemMRPRate);
                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                if (CBB13 > 1)
                                {
                                    CBB13 = CBB13 - 1;
                                    count2 = 1;
                                }
                                else if (CBB13 == 1)
                                {
                                    CBB13 = 0;
                                    count2 = 0;
                                }
                            }
                            NameLength = 0;
                            NameLength = itemname1.Length;
                            if (NameLength != 0)
                            {
                                if (NameLength <= 10)
                                {
                                    description1 = itemname1;
                                }
                                else
                                {
                                    description1 = itemname1.Substring(0, 10);
                                }
                            }
                            else
                            {
                                description1 = "";
                            }

                            GroupLength = 0;
                            GroupLength = itemgroupname.Length;
                            if (GroupLength != 0)
                            {
                                if (GroupLength <= 17)
                                {
                                    line7 = itemgroupname;
                                }
                                else
                                {
                                    line7 = itemgroupname.Substring(0, 17);
                                }
                            }
                            else
                            {
                                line7 = "";
                            }

                            BrandLength = 0;
                            BrandLength = itembrandname.Length;
                            if (BrandLength != 0)
                            {
                                if (BrandLength <= 10)
                                {
                                    line6 = itembrandname;
                                }
                                else
                                {
                                    line6 = itembrandname.Substring(0, 10);
                                }
                            }
                            else
                            {
                                line6 = "";
                            }

                            ModelLength = 0;
                            ModelLength = itemmodelname.Length;
                            if (ModelLength != 0)
                            {
                                if (ModelLength <= 17)
                                {
                                    line8 = itemmodelname;
                                }
                                else
                                {
                                    line8 = itemmodelname.Substring(0, 17);
                                }
                            }
                            else
                            {
                                line8 = "";
                            }

                            ColorLength = 0;
                            ColorLength = itemcolorname.Length;
                            if (ColorLength != 0)
                            {
                                if (ColorLength <= 10)
                                {
                                    line9 = itemcolorname;
                                }
                                else
                                {
                                    line9 = itemcolorname.Substring(0, 10);
                                }
                            }
                            else
                            {
                                line9 = "";
                            }

                            SizeLength = 0;
                            SizeLength = itemsize.Length;
                            if (SizeLength != 0)
                            {
                                if (SizeLength <= 16)
                                {
                                    line12 = itemsize;
                                }
                                else
                                {
                                    line12 = itemsize.Substring(0, 16);
                                }
                            }
                            else
                            {
                                line12 = "";
                            }

                            UomLength = 0;
                            UomLength = uom.Length;
                            if (UomLength != 0)
                            {
                                if (UomLength <= 10)
                                {
                                    line11 = uom;
                                }
                                else
                                {
                                    line11 = uom.Substring(0, 10);
                                }
                            }
                            else
                            {
                                line11 = "";
                            }
                            if (BB13 == true)
                            {
                                if (itemShortDescription != "")
                                {
                                    if (Convert.ToDouble(itemShortDescription) > 0)
                                    {
                                        itemShortDescription = string.Format("{0:##,##,###.##}", itemShortDescription);
                                    }
                                    else
                                    {
                                        itemShortDescription = "";
                                    }
                                }

                                AliasNameLength = 0;
                                AliasNameLength = AliasDesc1.Length;
                                if (AliasNameLength != 0)
                                {
                                    if (AliasNameLength <= 10)
                                    {
                                        line2 = AliasDesc1;
                                    }
                                    else
                                    {
                                        line2 = AliasDesc1.Substring(0, 10);
                                    }
                                }
                                else
                                {
                                    line2 = "";
                                }

                                AliasGroupLength = 0;
                                AliasGroupLength = AliasGroupName.Length;
                                if (AliasGroupLength != 0)
                                {
                                    if (GroupLength <= 17)
                                    {
                                        line13 = AliasGroupName;
                                    }
                                    else
                                    {
                                        line13 = AliasGroupName.Substring(0, 17);
                                    }
                                }
                                else
                                {
                                    line13 = "";
                                }

                                AliasBrandLength = 0;
                                AliasBrandLength = AliasBrandName.Length;
                                if (AliasBrandLength != 0)
                                {
                                    if (AliasBrandLength <= 10)
                                    {
                                        line10 = AliasBrandName;
                                    }
                                    else
                                    {
                                        line10 = AliasBrandName.Substring(0, 10);
                                    }
                                }
                                else
                                {
                                    line10 = "";
                                }

                                AliasModelLength = 0;
                                AliasModelLength = AliasModelName.Length;
                                if (AliasModelLength != 0)
                                {
                                    if (AliasModelLength <= 17)
                                    {
                                        line15 = AliasModelName;
                                    }
                                    else
                                    {
                                        line15 = AliasModelName.Substring(0, 17);
                                    }
                                }
                                else
                                {
                                    line15 = "";
                                }

                                AliasColorLength = 0;
                                AliasColorLength = AliasColorName.Length;
                                if (AliasColorLength != 0)
                                {
                                    if (AliasColorLength <= 10)
                                    {
                                        line14 = AliasColorName;
                                    }
                                    else
                                    {
                                        line14 = AliasColorName.Substring(0, 10);
                                    }
                                }
                                else
                                {
                                    line14 = "";
                                }

                                AliasSizeLength = 0;
                                AliasSizeLength = AliasSize.Length;
                                if (AliasSizeLength != 0)
                                {
                                    if (AliasSizeLength <= 16)
                                    {
                                        line16 = AliasSize;
                                    }
                                    else
                                    {
                                        line16 = AliasSize.Substring(0, 16);
                                    }
                                }
                                else
                                {
                                    line16 = "";
                                }

                                AliasUomLength = 0;
                                AliasUomLength = UomName.Length;
                                if (AliasUomLength != 0)
                                {
                                    if (AliasUomLength <= 10)
                                    {
                                        line17 = UomName;
                                    }
                                    else
                                    {
                                        line17 = UomName.Substring(0, 10);
                                    }
                                }
                                else
                                {
                                    line17 = "";
                                }
                            }
                            string aus = "'ROMAN.TTF'";
                            // Replacing the single quotes gives "ROMAN.TTF" in double quotes, the
                            // form in which the TEXT commands take the font name.
                            aus = aus.Replace("'", "\"");
                            string cus = "'128M'";
                            // cus becomes "128M" in double quotes, the barcode type written into
                            // each BARCODE command.
                            cus = cus.Replace("'", "\"");
                            // Odd rows go to the left half (x around 789). Even rows go to the
                            // right half (x around 389), and only the even half sends PRINT 1,1
                            // and CLS.
                            if (RTCount % 2 != 0)
                            {
                                // All TEXT fields use the ROMAN.TTF font with rotation 180, so the
                                // y values count upward from the far edge of the label.
                                PrintLabel = PrintLabel + "TEXT 789,188," + aus + " ,180,1,8,\"" + itemname1 + "\"" + "\r\n";
                                // The captions Batch, UOM, Pack, MRP and Pcs/Pack are fixed text.
                                // Their values sit at smaller x than the captions, with a colon
                                // between each pair.
                                PrintLabel = PrintLabel + "TEXT 789,86," + aus + ",180,1,8,\"Batch\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 789,57," + aus + ",180,1,8,\"UOM\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 786,32," + aus + ",180,1,8,\"Pack\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 613,57," + aus + ",180,1,8,\"MRP\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 613,32," + aus + ",180,1,8,\"Pcs/Pack\"" + "\r\n";
                                // The barcode encodes only the numeric barcode id, while the text
                                // line under it shows item code and id.
                                PrintLabel = PrintLabel + "BARCODE 789,160," + cus + ",42,0,180,2,4,\"" + BBBIN.ToString() + "\"" + "\r\n";
                                // The text under the barcode is itemname, already extended with a
                                // space and the barcode id.
                                PrintLabel = PrintLabel + "TEXT 707,112," + aus + ",180,1,8,\"" + itemname + "\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 717,86," + aus + ",180,1,8,\"" + Tktuom + "\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 731,86," + aus + ",180,1,8,\":\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 731,57," + aus + ",180,1,8,\":\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 731,32," + aus + ",180,1,8,\":\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 522,57," + aus + ",180,1,8,\":\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 522,32," + aus + ",180,1,8,\":\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 717,57," + aus + ",180,1,8,\"" + UomName + "\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 717,32," + aus + ",180,1,8,\"" + packcode + "\"" + "\r\n";
                                // The price uses scale 1,10 while the other fields use 1,8, so it
                                // prints taller than the rest.
                                PrintLabel = PrintLabel + "TEXT 514,62," + aus + ",180,1,10,\"" + itemShortDescription1 + "\"" + "\r\n";
                                // ConversionFactor prints through decimal ToString with the
                                // current culture.
                                PrintLabel = PrintLabel + "TEXT 514,32," + aus + ",180,1,8,\"" + Tktqty.ToString() + "\"" + "\r\n";
                            }
                            else
                            {
                                // The right half repeats the left fields with every x reduced by
                                // 400, and it ends the sheet with PRINT 1,1 and CLS.
                                PrintLabel = PrintLabel + "TEXT 389,188," + aus + " ,180,1,8,\"" + itemname1 + "\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 389,86," + aus + ",180,1,8,\"Batch\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 389,57," + aus + ",180,1,8,\"UOM\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 386,32," + aus + ",180,1,8,\"Pack\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 213,57," + aus + ",180,1,8,\"MRP\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 213,32," + aus + ",180,1,8,\"Pcs/Pack\"" + "\r\n";
                                PrintLabel = PrintLabel + "BARCODE 389,160," + cus + ",42,0,180,2,4,\"" + BBBIN.ToString() + "\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 307,112," + aus + ",180,1,8,\"" + itemname + "\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 317,86," + aus + ",180,1,8,\"" + Tktuom + "\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 331,86," + aus + ",180,1,8,\":\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 331,57," + aus + ",180,1,8,\":\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 331,32," + aus + ",180,1,8,\":\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 122,57," + aus + ",180,1,8,\":\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 122,32," + aus + ",180,1,8,\":\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 317,57," + aus + ",180,1,8,\"" + UomName + "\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 317,32," + aus + ",180,1,8,\"" + packcode + "\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 114,62," + aus + ",180,1,10,\"" + itemShortDescription1 + "\"" + "\r\n";
                                PrintLabel = PrintLabel + "TEXT 114,32," + aus + ",180,1,8,\"" + Tktqty.ToString() + "\"" + "\r\n";
                                PrintLabel += "PRINT 1,1" + "\r\n";
                                PrintLabel += "CLS" + "\r\n";
                            }
                        }
                        // A half-filled last sheet is printed here. Example: 3 rows give left,
                        // right+PRINT, left, then this PRINT. With 1 row the second test prints
                        // it. Two rows need nothing, since the even row already printed.
                        if (BarCodeDTO.Count > 2 && BarCodeDTO.Count % 2 != 0)
                        {
                            PrintLabel += "PRINT 1,1" + "\r\n";
                            PrintLabel += "CLS" + "\r\n";
                        }
                        else if (BarCodeDTO.Count == 1)
                        {
                            PrintLabel += "PRINT 1,1" + "\r\n";
                            PrintLabel += "CLS" + "\r\n";
                        }
                        LabelText += PrintLabel;
                        // The setup header goes first, so the printer is configured before any
                        // field or PRINT command in the file.
                        LabelText = tscmacro + LabelText;
                    }
                    else if (LabelType == "006")
                    {
                        LabelText = "";
                        string tscmacro = "";
                        // Layout 006 prints 77.5 mm by 13 mm labels two across, showing the
                        // barcode id and the item code.
                        tscmacro = "<xpml><page quantity='0' pitch='13.0 mm'></xpml>SIZE 77.5 mm, 13 mm" + "\r\n";
                        // GAP 3 mm sets the gap between labels, and SET RIBBON ON selects ribbon
                        // printing.
                        tscmacro += "GAP 3 mm, 0 mm" + "\r\n";
                        tscmacro += "SET RIBBON ON" + "\r\n";
                        tscmacro += "DIRECTION 0,0" + "\r\n";
                        tscmacro += "REFERENCE 0,0" + "\r\n";
                        tscmacro += "OFFSET 0 mm" + "\r\n";
                        tscmacro += "SET PEEL OFF" + "\r\n";
                        tscmacro += "SET CUTTER OFF" + "\r\n";

                        tscmacro += "SET PARTIAL_CUTTER OFF" + "\r\n";
                        // The setup page with quantity '0' ends here and the printing page with
                        // quantity '1' starts on the same line, before SET TEAR ON.
                        tscmacro += "<xpml></page></xpml><xpml><page quantity='1' pitch='13.0 mm'></xpml>SET TEAR ON" + "\r\n";

                        tscmacro += "CLS" + "\r\n";
                        tscmacro += "CODEPAGE 1252" + "\r\n";
                        PrintLabel = "";
                        RTCount = 0;
                        // As in layout 005, each row gives one label position, and RTCount parity
                        // alone decides the half it goes to.
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            RTCount++;

                            itemname = "";
                            itemname1 = "";
                            AliasDesc = "";
                            AliasDesc1 = "";
                            itemsortname = "";
                            itemsortname1 = "";
                            BB13 = false;

                            // BBBIN, BBCode, Len_ and IsNegativeBarCode are per-row locals; BBCode
                            // is the id's text and Len_ its length, the sign included.
                            int BBBIN = -1;
                            string BBCode = "";
                            int Len_ = 0;
                            bool IsNegativeBarCode = false;
                            itemname = BarCodeDTO[z3].ItemCode;
                            itemname1 = BarCodeDTO[z3].ItemName;
                            BBBIN = BarCodeDTO[z3].BarCodeId;
                            // Example: a row the loading query marked with -1 gives BBCode "-1",
                            // so the sign test below takes that row as negative with the digits
                            // "1".
                            BBCode = BBBIN.ToString();
                            Len_ = BBCode.Length;
                            // A negative id is split into its sign and its digits, so the sign can
                            // be written on its own before the code-set switch in the barcode
                            // text. Example: -1234 gives BBBIN 1234 and IsNegativeBarCode true.
                            if (BBCode.Substring(0, 1) == "-")
                            {
                                IsNegativeBarCode = true;
                                // For int.MinValue the digits exceed int range, so Convert.ToInt32
                                // throws OverflowException.
                                BBBIN = Convert.ToInt32(BBCode.Substring(1, Len_ - 1));
                            }
                            else
                            {
                                IsNegativeBarCode = false;
                            }
                            // This countdown only sets BB13; with no do-while here, each row gives
                            // one label, whatever its Quantity.
                            if (count2 == 0)
                            {
                                CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                            }
                            if (CBB13 > 1)
                            {
                                CBB13 = CBB13 - 1;
                                count2 = 1;
                            }
                            else if (CBB13 == 1)
                            {
                                CBB13 = 0;
                                count2 = 0;
                            }
                            if (CBB13 >= 1)
                            {
                                BB13 = true;
                                AliasDesc = BarCodeDTO[z3].ItemCode;
                                AliasDesc1 = BarCodeDTO[z3].ItemName;
                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                if (CBB13 > 1)
                                {
                                    CBB13 = CBB13 - 1;
                                    count2 = 1;
                                }
                                else if (CBB13 == 1)
                                {
                                    CBB13 = 0;
                                    count2 = 0;
                                }
                            }
                            NameLength = 0;
                            NameLength = itemname1.Length;
                            if (NameLength != 0)
                            {
                                if (NameLength <= 10)
                                {
                                    description1 = itemname1;
                                }
                                else
                                {
                                    description1 = itemname1.Substring(0, 10);
                                }
                            }
                            else
                            {
                                description1 = "";
                            }
                            if (BB13 == true)
                            {
                                AliasNameLength = 0;
                                AliasNameLength = AliasDesc1.Length;
                                if (AliasNameLength != 0)
                                {
                                    if (AliasNameLength <= 10)
                                    {
                                        line2 = AliasDesc1;
                                    }
                                    else
                                    {
                                        line2 = AliasDesc1.Substring(0, 10);
                                    }
                                }
                                else
                                {
                                    line2 = "";
                                }
                            }
                            string aus = "'ROMAN.TTF'";
                            aus = aus.Replace("'", "\"");
                            string cus = "'128M'";
                            cus = cus.Replace("'", "\"");
                            // Odd rows go to the half at x 610 and even rows to the half at x 306;
                            // only the even half sends PRINT and CLS.
                            if (RTCount % 2 != 0)
                            {
                                if (IsNegativeBarCode)
                                {
                                    // Example: id -1234 gives the barcode data "!104-!0991234"; a
                                    // positive id 57 gives "!104!09957" in the else branch.
                                    PrintLabel = PrintLabel + "BARCODE 610,81," + cus + ",59,0,180,2,4,\"!104-!099" + BBBIN.ToString() + "\"" + "\r\n";
                                }
                                else
                                {
                                    PrintLabel = PrintLabel + "BARCODE 610,81," + cus + ",59,0,180,2,4,\"!104!099" + BBBIN.ToString() + "\"" + "\r\n";
                                }
                                // Only the item code is printed as text, at y 18, below the
                                // barcode.
                                PrintLabel = PrintLabel + "TEXT 550,18," + aus + ",180,1,8,\"" + itemname + "\"" + "\r\n";
                            }
                            else
                            {
                                if (IsNegativeBarCode)
                                {
                                    PrintLabel = PrintLabel + "BARCODE 306,81," + cus + ",59,0,180,2,4,\"!104-!099" + BBBIN.ToString() + "\"" + "\r\n";
                                }
                                else
                                {
                                    PrintLabel = PrintLabel + "BARCODE 306,81," + cus + ",59,0,180,2,4,\"!104!099" + BBBIN.ToString() + "\"" + "\r\n";
                                }
                                PrintLabel = PrintLabel + "TEXT 246,18," + aus + ",180,1,8,\"" + itemname + "\"" + "\r\n";
                                PrintLabel += "PRINT 1,1" + "\r\n";
                                PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                                PrintLabel += "CLS" + "\r\n";
                            }
                        }
                        // The same half-sheet closing rule as layout 005, with the xpml end marker
                        // added.
                        if (BarCodeDTO.Count > 2 && BarCodeDTO.Count % 2 != 0)
                        {
                            PrintLabel += "PRINT 1,1" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            PrintLabel += "CLS" + "\r\n";
                        }
                        else if (BarCodeDTO.Count == 1)
                        {
                            PrintLabel += "PRINT 1,1" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            PrintLabel += "CLS" + "\r\n";
                        }
                        LabelText += PrintLabel;
                        LabelText = tscmacro + LabelText;
                    }
                    else if (LabelType == "002")
                    {
                        LabelText = "";
                        string tscmacro = "";
                        // Layout 002 on TSC prints three QR labels across. The do-while repeats a
                        // row Quantity times, and RTCount % 3 chooses the column: 1 left, 2
                        // middle, 0 right plus PRINT.
                        tscmacro = "/<xpml><page quantity='0' pitch='100.1 mm'></xpml>SIZE 101.5 mm, 20 mm" + "\r\n";
                        // SPEED 2 and DENSITY 15 set the print speed and darkness for this QR
                        // layout.
                        tscmacro += "SPEED 2" + "\r\n";
                        tscmacro += "DENSITY 15" + "\r\n";
                        tscmacro += "SET RIBBON ON" + "\r\n";
                        tscmacro += "DIRECTION 0,0" + "\r\n";
                        tscmacro += "REFERENCE 0,0" + "\r\n";
                        tscmacro += "OFFSET 0 mm" + "\r\n";
                        tscmacro += "SET PEEL OFF" + "\r\n";
                        tscmacro += "SET CUTTER OFF" + "\r\n";
                        tscmacro += "SET PARTIAL_CUTTER OFF" + "\r\n";

                        tscmacro += "<xpml></page></xpml><xpml><page quantity='1' pitch='100.1 mm'></xpml>SET TEAR ON" + "\r\n";
                        tscmacro += "CLS" + "\r\n";
                        tscmacro += "CODEPAGE 1252" + "\r\n";

                        PrintLabel = "";
                        RTCount = 0;
                        // RTCount keeps counting across rows, so a row's copies continue in the
                        // column where the previous row's last copy stopped.
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            // The do-while writes one label per copy, so a row with Quantity 3
                            // fills three columns in turn.
                            do
                            {
                                RTCount++;
                                OUShortName = "";
                                // OUShortName, ItemShortName, ItemCatalogueNumber and ItemCode are
                                // trimmed and must not be null.
                                OUShortName = BarCodeDTO[z3].OUShortName.Trim();
                                itemshortname = "";
                                // ItemShortName is trimmed, then cut to 31 characters below for
                                // the bottom line.
                                itemshortname = BarCodeDTO[z3].ItemShortName.Trim();
                                itemshortname1 = "";
                                catalogueno = "";
                                catalogueno = BarCodeDTO[z3].ItemCatalogueNumber.Trim();
                                itemname = "";
                                itemname = BarCodeDTO[z3].ItemCode.Trim();
                                // A Quantity of 0 leaves CBB13 at 0, so the row prints once and
                                // the do-while ends.
                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                if ((CBB13 > 1))
                                {
                                    CBB13 = CBB13 - 1;
                                    count2 = 1;
                                }
                                else if ((CBB13 == 1))
                                {
                                    CBB13 = 0;
                                    count2 = 0;
                                }
                                NameLength = 0;
                                NameLength = itemshortname.Length;
                                if ((NameLength != 0))
                                {
                                    // The short name is cut to 31 characters. Example: a
                                    // 40-character name prints chars 0–30.
                                    if ((NameLength <= 31))
                                    {
                                        itemshortname1 = itemshortname;
                                    }
                                    else
                                    {
                                        itemshortname1 = itemshortname.Substring(0, 31);
                                    }
                                }
                                else
                                {
                                    itemshortname1 = "";
                                }
                                string aus = "'ROMAN.TTF'";
                                aus = aus.Replace("'", "\"");
                                // Font "0" with scale 6,8 is the scalable font used for the short
                                // name line.
                                string cus = "'0'";
                                cus = cus.Replace("'", "\"");
                                if ((RTCount % 3 != 0))
                                {
                                    if ((RTCount % 3 == 1))
                                    {
                                        PrintLabel = PrintLabel + "TEXT 787,146," + aus + ",180,1,8,\"" + OUShortName + "\"" + "\r\n";
                                        // QRCODE encodes the trimmed item code with
                                        // error-correction level L, 3-dot cells, automatic mode
                                        // and rotation 180; the code is also printed as text at y
                                        // 80.
                                        PrintLabel = PrintLabel + "QRCODE 707,148,L,3,A,180,M2,S7,\"" + itemname + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "TEXT 799,80," + aus + ",180,1,9,\"" + itemname + "\"" + "\r\n";
                                        // Font "0" at scale 6,8 prints the short name, at most 31
                                        // characters, at y 46.
                                        PrintLabel = PrintLabel + "TEXT 802,46," + cus + ",180,6,8,\"" + itemshortname1 + "\"" + "\r\n";
                                    }
                                    if ((RTCount % 3 == 2))
                                    {
                                        // The middle column repeats the left commands with every x
                                        // reduced by 270.
                                        PrintLabel = PrintLabel + "TEXT 517,146," + aus + ",180,1,8,\"" + OUShortName + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "QRCODE 437,148,L,3,A,180,M2,S7,\"" + itemname + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "TEXT 529,80," + aus + ",180,1,9,\"" + itemname + "\"" + "\r\n";
                                        PrintLabel = PrintLabel + "TEXT 532,46," + cus + ",180,6,8,\"" + itemshortname1 + "\"" + "\r\n";
                                    }
                                }
                                else
                                {
                                    // The right column sits 271 dots further left and closes the
                                    // sheet with PRINT 1,1, the xpml end marker and CLS.
                                    PrintLabel = PrintLabel + "TEXT 246,146," + aus + ",180,1,8,\"" + OUShortName + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "QRCODE 166,148,L,3,A,180,M2,S7,\"" + itemname + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "TEXT 258,80," + aus + ",180,1,9,\"" + itemname + "\"" + "\r\n";
                                    PrintLabel = PrintLabel + "TEXT 261,46," + cus + ",180,6,8,\"" + itemshortname1 + "\"" + "\r\n";
                                    PrintLabel += "PRINT 1,1" + "\r\n";
                                    PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                                    PrintLabel += "CLS" + "\r\n";
                                }
                            }
                            while (CBB13 != 0);
                        }
                        // Unlike the two-across layouts, any remainder prints here. Example: 4
                        // labels give one full sheet and then 1 leftover, closed by this PRINT.
                        if ((RTCount % 3 != 0))
                        {
                            PrintLabel += "PRINT 1,1" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            PrintLabel += "CLS" + "\r\n";
                        }
                        LabelText += PrintLabel;
                        LabelText = tscmacro + LabelText;
                    }
                    else if (LabelType == "003")
                    {
                        LabelText = "";
                        // Layout 003 prints one 102.5 mm by 50 mm label per row, whatever its
                        // Quantity, with the GRN quantity shown as text.
                        string dateofexp = "dd/MM/yyyy";
                        string tscmacro = "";
                        // SIZE 102.5 mm, 50 mm sets the label size; the pitch in the xpml marker
                        // is written as given.
                        tscmacro = "<xpml><page quantity='0' pitch='13.0 mm'></xpml>SIZE 102.5 mm, 50 mm" + "\r\n";
                        tscmacro += "GAP 3 mm, 0 mm" + "\r\n";
                        // SPEED 2 and DENSITY 7 set this layout's speed and darkness.
                        tscmacro += "SPEED 2" + "\r\n";
                        tscmacro += "DENSITY 7" + "\r\n";
                        tscmacro += "SET RIBBON ON" + "\r\n";
                        tscmacro += "DIRECTION 0,0" + "\r\n";
                        tscmacro += "REFERENCE 0,0" + "\r\n";
                        tscmacro += "OFFSET 0 mm" + "\r\n";
                        tscmacro += "SET PEEL OFF" + "\r\n";
                        tscmacro += "SET CUTTER OFF" + "\r\n";
                        tscmacro += "SET PARTIAL_CUTTER OFF" + "\r\n";
                        tscmacro += "SET TEAR ON" + "\r\n";
                        tscmacro += "CLS" + "\r\n";
                        tscmacro += "CODEPAGE 1252" + "\r\n";

                        PrintLabel = "";
                        RTCount = 0;
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            // RTCount is counted but does not choose a position; each row prints
                            // one whole label ending with PRINT 1,1.
                            RTCount++;
                            string aus = "'ROMAN.TTF'";
                            aus = aus.Replace("'", "\"");
                            string cus = "'128M'";
                            cus = cus.Replace("'", "\"");

                            // The captions Pt No, Date, Location, Drg No, GRN No, GRN Qty,
                            // Description and Vendor are fixed text; each has a colon and a value
                            // at smaller x.
                            PrintLabel = PrintLabel + "TEXT 297,254," + aus + ",180,1,10,\"Pt No\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 584,366," + aus + ",180,1,10,\"Date\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 584,317," + aus + ",180,1,10,\"Location\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 584,268," + aus + ",180,1,10,\"Drg No\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 297,357," + aus + ",180,1,10,\"GRN No\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 297,308," + aus + ",180,1,10,\"GRN Qty\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 780,164," + aus + ",180,1,10,\"Description\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 778,92," + aus + ",180,1,10,\"Vendor\"" + "\r\n";
                            // The !105 prefix is written ahead of the item code for the 128M
                            // barcode. The item code must be text that code set accepts.
                            string Barcodecontent = "\"!105" + BarCodeDTO[z3].ItemCode + "\"";
                            // The barcode is 78 dots tall with narrow and wide widths 2 and 4 and
                            // rotation 180 like the text; its readable flag is 0, so it has no
                            // caption.
                            PrintLabel = PrintLabel + "BARCODE 272,159," + cus + ",78,0,180,2,4," + Barcodecontent + "" + "\r\n";
                            // The code under the barcode uses the printer's built-in font "3"
                            // rather than ROMAN.TTF.
                            PrintLabel = PrintLabel + "TEXT 257,74,\"3\",180,1,1,\"" + BarCodeDTO[z3].ItemCode + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 185,254," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 472,366," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 472,317," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 472,268," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 185,357," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 185,308," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 640,164," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 640,92," + aus + ",180,1,10,\":\"" + "\r\n";
                            // ItemCode fills both the "Pt No" value here and the "Drg No" value
                            // below.
                            PrintLabel = PrintLabel + "TEXT 169,251," + aus + ",180,1,10,\"" + BarCodeDTO[z3].ItemCode + "\"" + "\r\n";
                            // DocumentDate is formatted day/month/year for the "Date" field.
                            PrintLabel = PrintLabel + "TEXT 456,364," + aus + ",180,1,10,\"" + BarCodeDTO[z3].DocumentDate.ToString(dateofexp) + "\"" + "\r\n";
                            // The location field always prints 0.
                            PrintLabel = PrintLabel + "TEXT 456,315," + aus + ",180,1,10,\"" + 0 + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 456,266," + aus + ",180,1,10,\"" + BarCodeDTO[z3].ItemCode + "\"" + "\r\n";
                            // DocumentNumber appears after "GRN No" and Quantity after "GRN Qty".
                            PrintLabel = PrintLabel + "TEXT 169,355," + aus + ",180,1,10,\"" + BarCodeDTO[z3].DocumentNumber + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 169,306," + aus + ",180,1,10,\"" + BarCodeDTO[z3].Quantity.ToString() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 624,164," + aus + ",180,1,10,\"" + BarCodeDTO[z3].ItemDescription + "\"" + "\r\n";
                            // ItemDescription and PartyName print as stored, with no cut; a null
                            // prints as nothing.
                            PrintLabel = PrintLabel + "TEXT 624,92," + aus + ",180,1,10,\"" + BarCodeDTO[z3].PartyName + "\"" + "\r\n";
                            PrintLabel += "PRINT 1,1" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            PrintLabel += "CLS" + "\r\n";
                        }
                        LabelText += PrintLabel;
                        LabelText = tscmacro + LabelText;
                    }
                    else if (LabelType == "007")
                    {
                        LabelText = "";
                        string tscmacro = "";
                        tscmacro = "<xpml><page quantity='0' pitch='13.0 mm'></xpml>SIZE 102.5 mm, 50 mm" + "\r\n";
                        tscmacro += "GAP 3 mm, 0 mm" + "\r\n";
                        tscmacro += "SPEED 2" + "\r\n";
                        tscmacro += "DENSITY 7" + "\r\n";
                        tscmacro += "SET RIBBON ON" + "\r\n";
                        tscmacro += "DIRECTION 0,0" + "\r\n";
                        tscmacro += "REFERENCE 0,0" + "\r\n";
                        tscmacro += "OFFSET 0 mm" + "\r\n";
                        tscmacro += "SET PEEL OFF" + "\r\n";
                        tscmacro += "SET CUTTER OFF" + "\r\n";
                        tscmacro += "SET PARTIAL_CUTTER OFF" + "\r\n";
                        tscmacro += "SET TEAR ON" + "\r\n";
                        // The bare "ON" line is sent as part of the setup header for layouts 007,
                        // 008, 009 and 010.
                        tscmacro += "ON" + "\r\n";
                        tscmacro += "CLS" + "\r\n";
                        tscmacro += "CODEPAGE 1252" + "\r\n";

                        PrintLabel = "";
                        RTCount = 0;
                        // Layout 007 prints one label per row with party, order, job and line
                        // number. SlNo comes from the query cast to int.
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            RTCount++;
                            string aus = "'ROMAN.TTF'";
                            aus = aus.Replace("'", "\"");
                            string cus = "'128M'";
                            cus = cus.Replace("'", "\"");

                            // The captions at x 784 are Customer, Description, Part No, Good Qty
                            // and Remarks; those at x 301 are Order No, Job No, Line No and Drg
                            // No.
                            PrintLabel = PrintLabel + "TEXT 784,347," + aus + ",180,1,10,\"Customer\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 784,291," + aus + ",180,1,10,\"Description\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 784,236," + aus + ",180,1,10,\"Part No\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 784,180," + aus + ",180,1,10,\"Good Qty\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 784,124," + aus + ",180,1,10,\"Remarks\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 301,347," + aus + ",180,1,10,\"Order No\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 301,291," + aus + ",180,1,10,\"Job No\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 301,236," + aus + ",180,1,10,\"Line No\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 301,180," + aus + ",180,1,10,\"Drg No\"" + "\r\n";
                            string Barcodecontent = "\"!105" + BarCodeDTO[z3].ItemCode + "\"";
                            // This barcode is 53 dots tall with widths 3 and 6, wider bars than
                            // layout 003's 2 and 4.
                            PrintLabel = PrintLabel + "BARCODE 352,119," + cus + ",53,0,180,3,6," + Barcodecontent + "" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 298,57,\"3\",180,1,1,\"" + BarCodeDTO[z3].ItemCode + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 648,348," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 648,292," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 648,236," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 648,180," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 648,125," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 189,348," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 189,292," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 189,236," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 189,180," + aus + ",180,1,10,\":\"" + "\r\n";
                            // Values at x 632 follow the left captions: PartyName,
                            // ItemDescription, ItemCode, Quantity and the head remarks.
                            PrintLabel = PrintLabel + "TEXT 632,350," + aus + ",180,1,10,\"" + BarCodeDTO[z3].PartyName + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 632,294," + aus + ",180,1,10,\"" + BarCodeDTO[z3].ItemDescription + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 632,238," + aus + ",180,1,10,\"" + BarCodeDTO[z3].ItemCode + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 632,182," + aus + ",180,1,10,\"" + BarCodeDTO[z3].Quantity.ToString() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 632,125," + aus + ",180,1,10,\"" + BarCodeDTO[z3].MMHeadRemarks  + "\"" + "\r\n";
                            // Values at x 173 follow the right captions: PartyReferenceNumber as
                            // Order No, ReferenceNumber as Job No, SlNo as Line No and ItemCode as
                            // Drg No.
                            PrintLabel = PrintLabel + "TEXT 173,351," + aus + ",180,1,10,\"" + BarCodeDTO[z3].PartyReferenceNumber + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 173,295," + aus + ",180,1,10,\"" + BarCodeDTO[z3].ReferenceNumber + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 173,239," + aus + ",180,1,10,\"" + BarCodeDTO[z3].SlNo.ToString() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 173,183," + aus + ",180,1,10,\"" + BarCodeDTO[z3].ItemCode + "\"" + "\r\n";

                            PrintLabel += "PRINT 1,1" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            PrintLabel += "CLS" + "\r\n";
                        }
                        LabelText += PrintLabel;
                        LabelText = tscmacro + LabelText;
                    }
                    else if (LabelType == "008")
                    {
                        // Layout 008 matches 003 but with date, part number and good quantity. The
                        // location field always prints "0".
                        LabelText = "";
                        string dateofexp = "dd/MM/yyyy";
                        string tscmacro = "";
                        tscmacro = "<xpml><page quantity='0' pitch='13.0 mm'></xpml>SIZE 102.5 mm, 50 mm" + "\r\n";
                        tscmacro += "GAP 3 mm, 0 mm" + "\r\n";
                        tscmacro += "SPEED 2" + "\r\n";
                        tscmacro += "DENSITY 7" + "\r\n";
                        tscmacro += "SET RIBBON ON" + "\r\n";
                        tscmacro += "DIRECTION 0,0" + "\r\n";
                        tscmacro += "REFERENCE 0,0" + "\r\n";
                        tscmacro += "OFFSET 0 mm" + "\r\n";
                        tscmacro += "SET PEEL OFF" + "\r\n";
                        tscmacro += "SET CUTTER OFF" + "\r\n";
                        tscmacro += "SET PARTIAL_CUTTER OFF" + "\r\n";
                        tscmacro += "SET TEAR ON" + "\r\n";
                        tscmacro += "ON" + "\r\n";
                        tscmacro += "CLS" + "\r\n";
                        tscmacro += "CODEPAGE 1252" + "\r\n";

                        PrintLabel = "";
                        RTCount = 0;
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            RTCount++;
                            string aus = "'ROMAN.TTF'";
                            aus = aus.Replace("'", "\"");
                            string cus = "'128M'";
                            cus = cus.Replace("'", "\"");

                            // The captions Date, Good Qty, Location and Drg No are on the upper
                            // rows; Part No and Description sit lower, at y 180 and 108.
                            PrintLabel = PrintLabel + "TEXT 624,356," + aus + ",180,1,10,\"Date\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 784,108," + aus + ",180,1,10,\"Description\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 784,180," + aus + ",180,1,10,\"Part No\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 312,356," + aus + ",180,1,10,\"Good Qty\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 312,276," + aus + ",180,1,10,\"Location\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 624,276," + aus + ",180,1,10,\"Drg No\"" + "\r\n";
                            string Barcodecontent = "\"!105" + BarCodeDTO[z3].ItemCode + "\"";
                            // The barcode uses the same "!105" prefix and bar widths 3 and 6 as
                            // layout 007.
                            PrintLabel = PrintLabel + "BARCODE 336,143," + cus + ",53,0,180,3,6," + Barcodecontent + "" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 282,81,\"3\",180,1,1,\"" + BarCodeDTO[z3].ItemCode + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 536,357," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 648,109," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 648,181," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 200,357," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 201,276," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 536,276," + aus + ",180,1,10,\":\"" + "\r\n";
                            // DocumentDate is printed day/month/year after the "Date" caption.
                            PrintLabel = PrintLabel + "TEXT 520,359," + aus + ",180,1,10,\"" + BarCodeDTO[z3].DocumentDate.ToString(dateofexp) + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 632,111," + aus + ",180,1,10,\"" + BarCodeDTO[z3].ItemDescription + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 632,183," + aus + ",180,1,10,\"" + BarCodeDTO[z3].ItemCode + "\"" + "\r\n";
                            // Quantity prints after "Good Qty", and ItemCode fills both Part No
                            // and Drg No.
                            PrintLabel = PrintLabel + "TEXT 185,359," + aus + ",180,1,10,\"" + BarCodeDTO[z3].Quantity.ToString() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 177,279," + aus + ",180,1,10,\"" + "0" + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 520,279," + aus + ",180,1,10,\"" + BarCodeDTO[z3].ItemCode + "\"" + "\r\n";
                            PrintLabel += "PRINT 1,1" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            PrintLabel += "CLS" + "\r\n";
                        }
                        LabelText += PrintLabel;
                        LabelText = tscmacro + LabelText;
                    }
                    else if (LabelType == "009")
                    {
                        LabelText = "";
                        string tscmacro = "";
                        tscmacro = "<xpml><page quantity='0' pitch='13.0 mm'></xpml>SIZE 102.5 mm, 50 mm" + "\r\n";
                        tscmacro += "GAP 3 mm, 0 mm" + "\r\n";
                        tscmacro += "SPEED 2" + "\r\n";
                        // DENSITY 8 makes this layout slightly darker than layouts 003, 007 and
                        // 008, which use 7.
                        tscmacro += "DENSITY 8" + "\r\n";
                        tscmacro += "SET RIBBON ON" + "\r\n";
                        tscmacro += "DIRECTION 0,0" + "\r\n";
                        tscmacro += "REFERENCE 0,0" + "\r\n";
                        tscmacro += "OFFSET 0 mm" + "\r\n";
                        tscmacro += "SET PEEL OFF" + "\r\n";
                        tscmacro += "SET CUTTER OFF" + "\r\n";
                        tscmacro += "SET PARTIAL_CUTTER OFF" + "\r\n";
                        tscmacro += "SET TEAR ON" + "\r\n";
                        tscmacro += "ON" + "\r\n";
                        tscmacro += "CLS" + "\r\n";
                        tscmacro += "CODEPAGE 1252" + "\r\n";

                        PrintLabel = "";
                        RTCount = 0;
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            RTCount++;
                            string aus = "'ROMAN.TTF'";
                            aus = aus.Replace("'", "\"");
                            string cus = "'128M'";
                            cus = cus.Replace("'", "\"");
                            // The printed date is the day the file is built, not a document date.
                            // The format "dd-MMM-yyy" gives, for example, 05-Mar-2024.
                            string strdate = DateTime.Now.ToString("dd-MMM-yyy");
                            // ItemCode needs at least 5 characters. The first 4 are encoded, then
                            // a code-set switch, then the fifth. Characters after the fifth are
                            // left out of the barcode but still printed as text below.
                            string Barcodecontent = "\"!105" + BarCodeDTO[z3].ItemCode.Substring(0, 4) + "!100" + BarCodeDTO[z3].ItemCode.Substring(4, 1) + "\"";
                            // The first barcode is 63 dots tall at x 768; the full ItemCode is
                            // printed under it.
                            PrintLabel = PrintLabel + "BARCODE 768,353," + cus + ",63,0,180,3,6," + Barcodecontent + "" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 685,284," + aus + ",180,1,10,\"" + BarCodeDTO[z3].ItemCode + "\"" + "\r\n";
                            // PartyReferenceNumber needs at least 6 characters. Chars 0–1 and 2–5
                            // go into the barcode with a code-set switch between, so
                            // ArgumentOutOfRange is thrown for shorter references.
                            string Barcode1 = "\"!104"+ BarCodeDTO[z3].PartyReferenceNumber.Substring(0, 2)+ "!099"+ BarCodeDTO[z3].PartyReferenceNumber.Substring(2, 4) + "\"";
                            // Example: a reference "AB1234XY" gives barcode data "!104AB!0991234";
                            // chars 6 onward are left out of the bars but appear in the text
                            // below.
                            PrintLabel = PrintLabel + "BARCODE 365,353," + cus + ",55,0,180,3,6," + Barcode1 + "" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 274,292," + aus + ",180,1,10,\"" + BarCodeDTO[z3].PartyReferenceNumber + "\"" + "\r\n";
                            string barcode2 = "\"!105" + BarCodeDTO[z3].NewItemShortName + "\"";
                            // The third barcode, 69 dots tall with widths 4 and 8, carries
                            // NewItemShortName after "!105"; the same value is printed as text
                            // below it.
                            PrintLabel = PrintLabel + "BARCODE 768,249," + cus + ",69,0,180,4,8," + barcode2 + "" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 674,174," + aus + ",180,1,10,\"" + BarCodeDTO[z3].NewItemShortName + "\"" + "\r\n";

                            // MMHeadRemarks, MMDetailRemarks and ItemDescription are trimmed and
                            // must not be null.
                            PrintLabel = PrintLabel + "TEXT 768,75," + aus + ",180,1,10,\"Remarks :" + BarCodeDTO[z3].MMHeadRemarks.Trim() + "\"" + "\r\n";
                            // Good Qty and Job No are each printed with their caption in one text
                            // field; Job No shows MMDetailRemarks.
                            PrintLabel = PrintLabel + "TEXT 365,233," + aus + ",180,1,10,\"Good Qty :" + BarCodeDTO[z3].Quantity.ToString() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 365,186," + aus + ",180,1,10,\"Job No :" + BarCodeDTO[z3].MMDetailRemarks.Trim() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 768,123," + aus + ",180,1,10,\"Description :" + BarCodeDTO[z3].ItemDescription.Trim()  + "\"" + "\r\n";
                            // strdate, the build date, is printed without a caption.
                            PrintLabel = PrintLabel + "TEXT 365,27," + aus + ",180,1,10,\"" + strdate.Trim() + "\"" + "\r\n";

                            PrintLabel += "PRINT 1,1" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            PrintLabel += "CLS" + "\r\n";
                        }
                        LabelText += PrintLabel;
                        LabelText = tscmacro + LabelText;
                    }
                    else if (LabelType == "012")
                    {
                        LabelText = "";
                        string tscmacro = "";
                        // Layout 012 is a packing label that prints one per row, with box number
                        // "n OF m" from PackDetailSlNo and NumberOfPacks.
                        tscmacro = "<xpml><page quantity='0' pitch='50.0 mm'></xpml>SIZE 97.5 mm, 50 mm" + "\r\n";
                        tscmacro += "GAP 3 mm, 0 mm" + "\r\n";
                        // SPEED 5 prints this packing label faster than the other "tsc" layouts,
                        // which use 2 or leave the speed unset.
                        tscmacro += "SPEED 5" + "\r\n";
                        tscmacro += "DENSITY 7" + "\r\n";
                        tscmacro += "SET RIBBON ON" + "\r\n";
                        tscmacro += "DIRECTION 0,0" + "\r\n";
                        tscmacro += "REFERENCE 0,0" + "\r\n";
                        tscmacro += "OFFSET 0 mm" + "\r\n";
                        tscmacro += "SET PEEL OFF" + "\r\n";
                        tscmacro += "SET CUTTER OFF" + "\r\n";
                        tscmacro += "SET PARTIAL_CUTTER OFF" + "\r\n";
                        tscmacro += "<xpml></page></xpml><xpml><page quantity='1' pitch='50.0 mm'></xpml>SET TEAR ON" + "\r\n";
                        tscmacro += "CLS" + "\r\n";
                        tscmacro += "CODEPAGE 1252" + "\r\n";

                        PrintLabel = "";
                        RTCount = 0;
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            RTCount++;
                            string aus = "'ROMAN.TTF'";
                            aus = aus.Replace("'", "\"");
                            NameLength = 0;
                            // AliasItemDescription is cut to 45 characters and upper-cased. It and
                            // the other alias fields, UOMCode and PartyReferenceNumber must not be
                            // null.
                            NameLength = BarCodeDTO[z3].AliasItemDescription.Length;
                            if (NameLength != 0)
                            {
                                if (NameLength <= 45)
                                {
                                    description1 = BarCodeDTO[z3].AliasItemDescription;
                                }
                                else
                                {
                                    // Example: a 60-character alias description keeps its first 45
                                    // characters, which are then printed upper-cased.
                                    description1 = BarCodeDTO[z3].AliasItemDescription.Substring(0, 45);
                                }
                            }
                            else
                            {
                                description1 = "";
                            }
                            // OUOrginName1 is the client name read before the try block, printed
                            // upper-cased at scale 1,14 as the heading.
                            PrintLabel = PrintLabel + "TEXT 700,370," + aus + ",180,1,14,\"" + OUOrginName1.ToUpper() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 746,311," + aus + ",180,1,10,\"PO NO \"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 746,262," + aus + ",180,1,10,\"ITEM\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 746,212," + aus + ",180,1,10,\"DWG NO \"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 746,162," + aus + ",180,1,10,\"CAT NO \"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 746,112," + aus + ",180,1,10,\"QUANTITY\"" + "\r\n";
                            // The description uses font "0" at scale 9,12, written as the number 0
                            // in the string, unlike the ROMAN.TTF used by the other fields.
                            PrintLabel = PrintLabel + "TEXT 594,265,\"" + 0 + "\",180,9,12,\"" + description1.ToUpper() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 592,212," + aus + ",180,1,10,\"" + BarCodeDTO[z3].AliasItemDrawingNumber.ToUpper() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 592,162," + aus + ",180,1,10,\"" + BarCodeDTO[z3].AliasItemCataLogNumber.ToUpper() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 592,112," + aus + ",180,1,10,\"" + BarCodeDTO[z3].Quantity.ToString() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 382,162," + aus + ",180,1,10,\"GROUP \"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 241,162," + aus + ",180,1,10,\"" + BarCodeDTO[z3].AliasItemGroupName.ToUpper() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 382,62," + aus + ",180,1,10,\"PACK NO \"" + "\r\n";
                            // PackNumberNumber prints after PACK NO as stored, without
                            // upper-casing.
                            PrintLabel = PrintLabel + "TEXT 241,62," + aus + ",180,1,10,\"" + BarCodeDTO[z3].PackNumberNumber + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 594,311," + aus + ",180,1,10,\"" + BarCodeDTO[z3].PartyReferenceNumber.ToUpper() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 613,215," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 613,62," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 613,112," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 613,162," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 613,311," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 255,162," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 255,62," + aus + ",180,1,10,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 746,62," + aus + ",180,1,10,\"NET WT\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 613,265," + aus + ",180,1,10,\":\"" + "\r\n";
                            // NetWeight prints through its default ToString, followed by the fixed
                            // KGS.
                            PrintLabel = PrintLabel + "TEXT 592,62," + aus + ",180,1,10,\"" + BarCodeDTO[z3].NetWeight.ToString() + "\"" + "\r\n";
                            // The UOM code follows the quantity at x 520, upper-cased.
                            PrintLabel = PrintLabel + "TEXT 520,112," + aus + ",180,1,10,\"" + BarCodeDTO[z3].UOMCode.ToUpper() + "\"" + "\r\n";
                            // Net weight is always labelled KGS, whatever the item's UOM.
                            PrintLabel = PrintLabel + "TEXT 520,62," + aus + ",180,1,10,\"KGS\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 382,112," + aus + ",180,1,10,\"BOX NO\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 255,112," + aus + ",180,1,10,\":\"" + "\r\n";
                            // Rows from the stock document query carry PackDetailSlNo and
                            // NumberOfPacks cast to 0, so their box line reads "0 OF 0"; the
                            // packing query fills both from the packing record.
                            PrintLabel = PrintLabel + "TEXT 241,112," + aus + ",180,1,10,\"" + BarCodeDTO[z3].PackDetailSlNo.ToString() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 198,112," + aus + ",180,1,10,\" OF \"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 142,112," + aus + ",180,1,10,\"" + BarCodeDTO[z3].NumberOfPacks.ToString() + "\"" + "\r\n";
                            PrintLabel += "PRINT 1,1" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            PrintLabel += "CLS" + "\r\n";
                        }
                        LabelText += PrintLabel;
                        LabelText = tscmacro + LabelText;
                    }
                    else if (LabelType == "013")
                    {
                        LabelText = "";
                        string tscmacro = "";
                        // Layout 013 prints one 100 mm square roll label per row. The barcode and
                        // its large caption both carry PackNumberNumber.
                        tscmacro = "/<xpml><page quantity='0' pitch='100.1 mm'></xpml>SIZE 97.5 mm, 100.1 mm" + "\r\n";
                        // SPEED 2 and DENSITY 15 match the "tsc" layout 002 header, here with a
                        // 97.5 by 100.1 mm label.
                        tscmacro += "SPEED 2" + "\r\n";
                        tscmacro += "DENSITY 15" + "\r\n";
                        tscmacro += "SET RIBBON ON" + "\r\n";
                        tscmacro += "DIRECTION 0,0" + "\r\n";
                        tscmacro += "REFERENCE 0,0" + "\r\n";
                        tscmacro += "OFFSET 0 mm" + "\r\n";
                        tscmacro += "SET PEEL OFF" + "\r\n";
                        tscmacro += "SET CUTTER OFF" + "\r\n";
                        tscmacro += "SET PARTIAL_CUTTER OFF" + "\r\n";

                        tscmacro += "<xpml></page></xpml><xpml><page quantity='1' pitch='100.1 mm'></xpml>SET TEAR ON" + "\r\n";
                        tscmacro += "CLS" + "\r\n";
                        tscmacro += "CODEPAGE 1252" + "\r\n";

                        PrintLabel = "";
                        RTCount = 0;
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            RTCount++;

                            // cus is font "0" in double quotes, used by every TEXT field here, and
                            // bus is the "128M" barcode type.
                            string cus = "'0'";
                            cus = cus.Replace("'", "\"");
                            string bus = "'128M'";
                            bus = bus.Replace("'", "\"");

                            Drawing_no = "";
                            // Drawing_no is filled from the organisation unit name and printed as
                            // the label heading.
                            Drawing_no = BarCodeDTO[z3].OUName.Trim();
                            Rolllotno1 = "";
                            // PackNumberNumber must not be null; trimmed, it is used as barcode
                            // data, as the large caption and as the Roll No value.
                            Rolllotno1 = BarCodeDTO[z3].PackNumberNumber.Trim();
                            SkuCode = "";
                            // SkuCode is read and trimmed but not printed. It must still be
                            // non-null, or Trim throws.
                            SkuCode = BarCodeDTO[z3].SKUCode.Trim();
                            SkuName = "";
                            SkuName = BarCodeDTO[z3].SKUName.Trim();
                            LotNo = "";
                            // LotLotNumber and UOMName are trimmed too, so each must be non-null.
                            LotNo = BarCodeDTO[z3].LotLotNumber.Trim();
                            QuantityText = "";
                            QuantityText = BarCodeDTO[z3].Quantity.ToString();
                            uom = "";
                            uom = BarCodeDTO[z3].UOMName.Trim();
                            // The heading prints the unit name in font "0" at scale 20,23, the
                            // largest scale values on this label.
                            PrintLabel = PrintLabel + "TEXT 698,712," + cus + ",180,20,23,\"" + Drawing_no + "\"" + "\r\n";
                            // The barcode data is the pack number as it stands, without a "!"
                            // prefix; the bars are 113 dots tall.
                            PrintLabel = PrintLabel + "BARCODE 750,628," + bus + ",113,0,180,3,6,\"" + Rolllotno1 + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 546,486," + cus + ",180,18,16,\"" + Rolllotno1 + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 698,348," + cus + ",180,16,15,\"Design No \"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 698,278," + cus + ",180,16,16,\"Lot No \"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 698,205," + cus + ",180,16,16,\"Roll No \"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 698,132," + cus + ",180,16,16,\"Quantity\"" + "\r\n";
                            // SkuName prints after Design No, LotNo after Lot No, the pack number
                            // after Roll No, and the quantity with its UOM after Quantity.
                            PrintLabel = PrintLabel + "TEXT 440,347," + cus + ",180,16,16,\"" + SkuName + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 440,272," + cus + ",180,16,16,\"" + LotNo + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 440,197," + cus + ",180,16,16,\"" + Rolllotno1 + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 440,122," + cus + ",180,16,16,\"" + BarCodeDTO[z3].Quantity.ToString() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 299,122," + cus + ",180,16,16,\"" + uom + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 471,347," + cus + ",180,16,16,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 471,275," + cus + ",180,16,16,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 471,204," + cus + ",180,16,16,\":\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 471,132," + cus + ",180,16,16,\":\"" + "\r\n";
                            PrintLabel += "PRINT 1,1" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            PrintLabel += "CLS" + "\r\n";
                        }
                        LabelText += PrintLabel;
                        LabelText = tscmacro + LabelText;
                    }
                }

                else if (PrinterType.ToLower() == "datamax")
                {
                    // Datamax layout 001 uses DPL, two labels across. Odd slots send the job
                    // header and start the label, and even slots add the right half and end it
                    // with Q0001/E.
                    if (LabelType == "001")
                    {
                        string dateFormat = "dd/MM/yyyy";
                        // RTCount starts from 0 here, so the first copy is an odd slot and opens a
                        // new two-label sheet.
                        RTCount = 0;
                        LabelText = "";
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            do
                            {
                                RTCount++;
                                if (RTCount % 2 != 0)
                                {
                                    // PrintLabel1 holds one header command at a time; each is
                                    // appended to LabelText right after its placeholder is
                                    // replaced.
                                    string PrintLabel1 = "";
                                    // The header opens the setup page with quantity '0'; the
                                    // printing page opens after it with quantity '1'.
                                    PrintLabel1 = "<xpml><page quantity='0' pitch='25.0 mm'></xpml><STX>n\r\n";
                                    PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                    LabelText += PrintLabel1;
                                    PrintLabel1 = "<STX>M0500\r\n";
                                    PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                    LabelText += PrintLabel1;
                                    PrintLabel1 = "<STX>\u0002KcLW0384;\r\n";
                                    PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                    LabelText += PrintLabel1;
                                    PrintLabel1 = "<STX>\u0002O0220\r\n";
                                    PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                    LabelText += PrintLabel1;
                                    PrintLabel1 = "<STX>\u0002d\r\n";
                                    PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                    LabelText += PrintLabel1;

                                    PrintLabel1 = "<xpml></page></xpml><xpml><page quantity='1' pitch='25.0 mm'></xpml><STX>\u0002L\r\n";
                                    PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                    LabelText += PrintLabel1;
                                    // D11, ySPM and A2 start the field section on odd slots only;
                                    // even slots add their fields to the same open label.
                                    PrintLabel1 = "D11\r\n";
                                    LabelText += PrintLabel1;
                                    PrintLabel1 = "ySPM\r\n";
                                    PrintLabel1 += "A2\r\n";
                                    LabelText += PrintLabel1;
                                }

                                itemname = "";
                                CodePrefix = "";
                                CodeSuffix = "";
                                itemname1 = "";
                                description1 = "";
                                Mfdate = "";
                                Fdate = "";
                                itemdescription = "";
                                DescLine1 = "";
                                DescLine2 = "";
                                DescLine3 = "";
                                DescLine4 = "";
                                DescLine5 = "";
                                uom = "";
                                itemShortDescription1 = "";
                                Csr = "";
                                Address1 = "";
                                Address2 = "";
                                Wt = "";
                                CUST_CARE = "";
                                companyname = "";
                                // CompanyName, ItemCode and ItemName are trimmed, so each must be
                                // non-null for every copy.
                                companyname = BarCodeDTO[z3].CompanyName.Trim();
                                itemname = BarCodeDTO[z3].ItemCode.Trim();
                                itemname1 = BarCodeDTO[z3].ItemName.Trim();
                                CodeLength = 0;
                                // CodeLength is the trimmed length, so trailing spaces do not
                                // become part of the suffix.
                                CodeLength = itemname.Length;
                                // The item code needs at least 2 characters. The first 2 and the
                                // rest are joined with "&D" in the barcode data. Example: "AB1234"
                                // gives "AB&D1234".
                                CodePrefix = itemname.Substring(0, 2);
                                // A code of exactly two characters gives an empty suffix, so the
                                // barcode data is the prefix followed by "&D".
                                CodeSuffix = itemname.Substring(2, CodeLength - 2);

                                NameLength = 0;
                                NameLength = itemname1.Length;
                                // The item name is cut to 30 characters for the description line.
                                if (NameLength != 0)
                                {
                                    // Example: a 35-character name prints its first 30 characters.
                                    if (NameLength <= 30)
                                    {
                                        description1 = itemname1;
                                    }
                                    else
                                    {
                                        description1 = itemname1.Substring(0, 30);
                                    }
                                }
                                else
                                {
                                    description1 = "";
                                }

                                itemdescription = BarCodeDTO[z3].ItemDescription;
                                AliasNameLength = 0;
                                AliasNameLength = itemdescription.Length;
                                // The description is split into lines of up to 20 characters, each
                                // trimmed, with five lines at most. Example: 45 chars give 0–19,
                                // 20–39 and 40–44. Over 100 characters, none of the lines is set.
                                if (AliasNameLength != 0)
                                {
                                    if (AliasNameLength <= 20)
                                    {
                                        DescLine1 = itemdescription;
                                    }
                                    else if (AliasNameLength <= 40)
                                    {
                                        // Each 20-character piece is trimmed, so a line that
                                        // starts or ends with a space prints shorter.
                                        DescLine1 = itemdescription.Substring(0, 20).Trim();
                                        DescLine2 = itemdescription.Substring(20, AliasNameLength - 20).Trim();
                                    }
                                    else if (AliasNameLength <= 60)
                                    {
                                        DescLine1 = itemdescription.Substring(0, 20).Trim();
                                        DescLine2 = itemdescription.Substring(20, 20).Trim();
                                        DescLine3 = itemdescription.Substring(40, AliasNameLength - 40).Trim();
                                    }
                                    else if (AliasNameLength <= 80)
                                    {
                                        DescLine1 = itemdescription.Substring(0, 20).Trim();
                                        DescLine2 = itemdescription.Substring(20, 20).Trim();
                                        DescLine3 = itemdescription.Substring(40, 20).Trim();
                                        DescLine4 = itemdescription.Substring(60, AliasNameLength - 60).Trim();
                                    }
                                    else if (AliasNameLength <= 100)
                                    {
                                        DescLine1 = itemdescription.Substring(0, 20).Trim();
                                        DescLine2 = itemdescription.Substring(20, 20).Trim();
                                        DescLine3 = itemdescription.Substring(40, 20).Trim();
                                        DescLine4 = itemdescription.Substring(60, 20).Trim();
                                        DescLine5 = itemdescription.Substring(80, AliasNameLength - 80).Trim();
                                    }
                                }
                                else
                                {
                                    description1 = "";
                                }

                                // ManufacturingDate and ExpiryDate are formatted day/month/year
                                // straight away.
                                Mfdate = BarCodeDTO[z3].ManufacturingDate.ToString(dateFormat);
                                Fdate = BarCodeDTO[z3].ExpiryDate.ToString(dateFormat);
                                // FSSAI, the address lines and CUSTCARE are printed as given.
                                // NetWeight uses its default ToString.
                                Csr = BarCodeDTO[z3].FSSAI;
                                Address1 = BarCodeDTO[z3].AddressLine1;
                                Address2 = BarCodeDTO[z3].AddressLine2;
                                CUST_CARE = BarCodeDTO[z3].CUSTCARE;
                                Wt = BarCodeDTO[z3].NetWeight.ToString();
                                if (BarCodeDTO[z3].UOMName == null)
                                {
                                    uom = Convert.ToString(0);
                                }
                                else
                                {
                                    uom = Convert.ToString(BarCodeDTO[z3].UOMName);
                                    if (uom.ToLower() == "none")
                                    {
                                        uom = "";
                                    }
                                }

                                // The MRP is printed as the raw text of ItemMRPRate; this layout
                                // applies no format or blanking.
                                itemShortDescription1 = Convert.ToString(BarCodeDTO[z3].ItemMRPRate);

                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                // The countdown only moves when at least one copy remains. A
                                // Quantity of 0 or less prints one label and leaves the do-while.
                                if (CBB13 >= 1)
                                {
                                    if (count2 == 0)
                                    {
                                        CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                    }
                                    if (CBB13 > 1)
                                    {
                                        CBB13 = CBB13 - 1;
                                        count2 = 1;
                                    }
                                    else if (CBB13 == 1)
                                    {
                                        CBB13 = 0;
                                        count2 = 0;
                                    }
                                }
                                // Example: one row of Quantity 2. Slot 1 sends the header, takes
                                // 2→1 and fills the left; slot 2 takes 1→0, fills the right and
                                // ends the sheet with Q0001 and E.
                                if (RTCount % 2 != 0)
                                {
                                    // Each DPL field line is a fixed-width record: rotation, font,
                                    // size and row/column digits, then the data. The right label's
                                    // column values are offset by about 192 from the left.
                                    PrintLabel = "4911A0800040015" + companyname + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0800770017" + description1 + "" + "\r\n";

                                    // The barcode data is the prefix, "&D" and the suffix; the
                                    // full code is also printed as text.
                                    PrintLabel = PrintLabel + "1e4202300520016B" + CodePrefix + "&" + "D" + CodeSuffix + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600420049" + itemname + "" + "\r\n";
                                    PrintLabel += "1911A0800270023MRP Rs:" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A1200260070" + itemShortDescription1 + "" + "\r\n";
                                    PrintLabel += "1911A0600170023(Inclusive of All Taxes)" + "\r\n";
                                    PrintLabel += "1911A0600590120PKD:" + "\r\n";
                                    PrintLabel += "1911A0600500120EXP:" + "\r\n";
                                    PrintLabel += "1911A0600410141fssai" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600590143" + Mfdate + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600590335" + Fdate + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600340119" + Csr + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600030025" + Address1 + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600170128" + CUST_CARE + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600030098" + Address2 + "" + "\r\n";
                                    PrintLabel += "1911A0600250123Customer care:" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600680127Net Wt:" + Wt + "" + "\r\n";

                                    LabelText += PrintLabel;
                                }
                                else
                                {
                                    PrintLabel = "4911A0800040207" + companyname + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0800770209" + description1 + "" + "\r\n";

                                    PrintLabel = PrintLabel + "1e4202300550208" + CodePrefix + "&" + "D" + CodeSuffix + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600460241" + itemname + "" + "\r\n";
                                    PrintLabel += "1911A0800270215MRP Rs:" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A1200260262" + itemShortDescription1 + "" + "\r\n";
                                    PrintLabel += "1911A0600170215(Inclusive of All Taxes)" + "\r\n";
                                    PrintLabel += "1911A0600590312PKD:" + "\r\n";
                                    PrintLabel += "1911A0600500312EXP:" + "\r\n";
                                    PrintLabel += "1911A0600410334fssai" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600500146" + Mfdate + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600500338" + Fdate + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600340311" + Csr + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600030217" + Address1 + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600170320" + CUST_CARE + "" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600030290" + Address2 + "" + "\r\n";
                                    PrintLabel += "1911A0600250315Customer care:" + "\r\n";
                                    PrintLabel = PrintLabel + "1911A0600680319Net Wt:" + Wt + "" + "\r\n";
                                    // Q0001 prints one copy of the two-label sheet and E ends the
                                    // label format; odd slots leave both for the next even slot or
                                    // for the closing block below.
                                    PrintLabel += "Q0001" + "\r\n";
                                    PrintLabel += "E" + "\r\n";
                                    PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                                    LabelText += PrintLabel;
                                }
                            }
                            while (CBB13 != 0);
                        }
                        // A half-filled last sheet is closed here when the slot count is odd. This
                        // covers one row, or three or more rows. With exactly two rows and an odd
                        // count, the sheet is left open.
                        if (BarCodeDTO.Count > 2 && RTCount % 2 != 0)
                        {
                            PrintLabel = "Q0001" + "\r\n";
                            PrintLabel += "E" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            LabelText += PrintLabel;
                        }
                        else if (BarCodeDTO.Count == 1 && RTCount % 2 != 0)
                        {
                            PrintLabel = "Q0001" + "\r\n";
                            PrintLabel += "E" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            LabelText += PrintLabel;
                        }
                    }
                    else if (LabelType == "003")
                    {
                        // Layout 003 prints a single 50 mm label per copy. RTCount is not reset
                        // here, so it goes on counting from any earlier value.
                        string dateFormat = "dd/MM/yyyy";
                        LabelText = "";
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            do
                            {
                                RTCount++;
                                string PrintLabel1 = "";
                                // Every copy opens its own setup page and label, so this layout
                                // has no left/right pairing.
                                PrintLabel1 = "<xpml><page quantity='0' pitch='50.0 mm'></xpml><STX>n\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;
                                PrintLabel1 = "<STX>M0500\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;
                                PrintLabel1 = "<STX>\u0002KcLW0396;\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;
                                PrintLabel1 = "<STX>\u0002O0220\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;
                                PrintLabel1 = "<STX>\u0002V0\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;
                                PrintLabel1 = "<STX>SG\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;
                                PrintLabel1 = "<STX>\u0002d\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;

                                PrintLabel1 = "<xpml></page></xpml><xpml><page quantity='1' pitch='50.0 mm'></xpml><STX>\u0002L\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;
                                PrintLabel1 = "D11\r\n";
                                PrintLabel1 += "PG\r\n";
                                PrintLabel1 += "pG\r\n";
                                PrintLabel1 += "SG\r\n";
                                PrintLabel1 += "A2\r\n";
                                LabelText += PrintLabel1;

                                itemname = "";
                                itemname1 = "";
                                description1 = "";
                                Mfdate = "";
                                Fdate = "";
                                itemdescription = "";
                                DescLine1 = "";
                                DescLine2 = "";
                                DescLine3 = "";
                                DescLine4 = "";
                                DescLine5 = "";
                                uom = "";
                                itemShortDescription1 = "";
                                // Only ItemCode and ItemName are trimmed in this layout;
                                // CompanyName and the address fields are not read.
                                itemname = BarCodeDTO[z3].ItemCode.Trim();
                                itemname1 = BarCodeDTO[z3].ItemName.Trim();

                                NameLength = 0;
                                NameLength = itemname1.Length;
                                if (NameLength != 0)
                                {
                                    if (NameLength <= 30)
                                    {
                                        description1 = itemname1;
                                    }
                                    else
                                    {
                                        description1 = itemname1.Substring(0, 30);
                                    }
                                }
                                else
                                {
                                    description1 = "";
                                }

                                itemdescription = BarCodeDTO[z3].ItemDescription;
                                AliasNameLength = 0;
                                AliasNameLength = itemdescription.Length;
                                if (AliasNameLength != 0)
                                {
                                    if (AliasNameLength <= 20)
                                    {
                                        DescLine1 = itemdescription;
                                    }
                                    else if (AliasNameLength <= 40)
                                    {
                                        DescLine1 = itemdescription.Substring(0, 20).Trim();
                                        DescLine2 = itemdescription.Substring(20, AliasNameLength - 20).Trim();
                                    }
                                    else if (AliasNameLength <= 60)
                                    {
                                        DescLine1 = itemdescription.Substring(0, 20).Trim();
                                        DescLine2 = itemdescription.Substring(20, 20).Trim();
                                        DescLine3 = itemdescription.Substring(40, AliasNameLength - 40).Trim();
                                    }
                                    else if (AliasNameLength <= 80)
                                    {
                                        DescLine1 = itemdescription.Substring(0, 20).Trim();
                                        DescLine2 = itemdescription.Substring(20, 20).Trim();
                                        DescLine3 = itemdescription.Substring(40, 20).Trim();
                                        DescLine4 = itemdescription.Substring(60, AliasNameLength - 60).Trim();
                                    }
                                    else if (AliasNameLength <= 100)
                                    {
                                        DescLine1 = itemdescription.Substring(0, 20).Trim();
                                        DescLine2 = itemdescription.Substring(20, 20).Trim();
                                        DescLine3 = itemdescription.Substring(40, 20).Trim();
                                        DescLine4 = itemdescription.Substring(60, 20).Trim();
                                        DescLine5 = itemdescription.Substring(80, AliasNameLength - 80).Trim();
                                    }
                                }
                                else
                                {
                                    description1 = "";
                                }

                                // ManufacturingDate and ExpiryDate are formatted day/month/year
                                // and both printed on this label.
                                Mfdate = BarCodeDTO[z3].ManufacturingDate.ToString(dateFormat);
                                Fdate = BarCodeDTO[z3].ExpiryDate.ToString(dateFormat);
                                if (BarCodeDTO[z3].UOMName == null)
                                {
                                    uom = Convert.ToString(0);
                                }
                                else
                                {
                                    uom = Convert.ToString(BarCodeDTO[z3].UOMName);
                                    if (uom.ToLower() == "none")
                                    {
                                        uom = "";
                                    }
                                }

                                itemShortDescription1 = Convert.ToString(BarCodeDTO[z3].ItemMRPRate);

                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                if (CBB13 >= 1)
                                {
                                    if (count2 == 0)
                                    {
                                        CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                    }
                                    if (CBB13 > 1)
                                    {
                                        CBB13 = CBB13 - 1;
                                        count2 = 1;
                                    }
                                    else if (CBB13 == 1)
                                    {
                                        CBB13 = 0;
                                        count2 = 0;
                                    }
                                }
                                // The barcode data is the item code followed by "&E9".
                                PrintLabel = "1e4201900190230C" + itemname + "&E9" + "\r\n";
                                PrintLabel += "ySPM" + "\r\n";
                                PrintLabel = PrintLabel + "1911A1000040236" + itemname + "" + "\r\n";
                                PrintLabel = PrintLabel + "1911A1001650146" + description1 + "" + "\r\n";

                                PrintLabel = PrintLabel + "1911A1001310146" + Mfdate + "" + "\r\n";
                                PrintLabel = PrintLabel + "1911A1001310248" + Fdate + "" + "\r\n";

                                // line11 is never set in this branch, so it keeps its initial
                                // value.
                                PrintLabel = PrintLabel + "1911A1000880146" + line11 + "" + "\r\n";
                                PrintLabel = PrintLabel + "1911A1000400146Rs:" + itemShortDescription1 + "" + "\r\n";
                                // Only the description lines that have text are printed. Each line
                                // sits 12 dots below the one before, from row 0100 down to 0052.
                                if (DescLine1 != "")
                                {
                                    PrintLabel = PrintLabel + "1911A0601000229" + DescLine1 + "" + "\r\n";
                                }
                                if (DescLine2 != "")
                                {
                                    PrintLabel = PrintLabel + "1911A0600880229" + DescLine2 + "" + "\r\n";
                                }
                                if (DescLine3 != "")
                                {
                                    PrintLabel = PrintLabel + "1911A0600760229" + DescLine3 + "" + "\r\n";
                                }
                                if (DescLine4 != "")
                                {
                                    PrintLabel = PrintLabel + "1911A0600640229" + DescLine4 + "" + "\r\n";
                                }
                                if (DescLine5 != "")
                                {
                                    PrintLabel = PrintLabel + "1911A0600520229" + DescLine5 + "" + "\r\n";
                                }
                                PrintLabel += "Q0001" + "\r\n";
                                PrintLabel += "E" + "\r\n";
                                PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";

                                LabelText += PrintLabel;
                            }
                            while (CBB13 != 0);
                        }
                    }

                    else if (LabelType == "004")
                    {
                        // Layout 004 is the single-label form of layout 001. Every copy carries
                        // its own header, body and Q0001/E.
                        string dateFormat = "dd/MM/yyyy";
                        LabelText = "";
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            do
                            {
                                RTCount++;
                                string PrintLabel1 = "";
                                PrintLabel1 = "<xpml><page quantity='0' pitch='25.0 mm'></xpml><STX>n\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;
                                PrintLabel1 = "<STX>M0500\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;
                                PrintLabel1 = "<STX>\u0002KcLW0188;\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;
                                PrintLabel1 = "<STX>\u0002O0220\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;
                                PrintLabel1 = "<STX>\u0002d\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;

                                PrintLabel1 = "<xpml></page></xpml><xpml><page quantity='1' pitch='25.0 mm'></xpml><STX>\u0002L\r\n";
                                PrintLabel1 = PrintLabel1.Replace("<STX>", Convert.ToString(((int)'\x0002')));
                                LabelText += PrintLabel1;
                                PrintLabel1 = "D11\r\n";
                                LabelText += PrintLabel1;

                                itemname = "";
                                CodePrefix = "";
                                CodeSuffix = "";
                                itemname1 = "";
                                description1 = "";
                                Mfdate = "";
                                Fdate = "";
                                itemdescription = "";
                                DescLine1 = "";
                                DescLine2 = "";
                                DescLine3 = "";
                                DescLine4 = "";
                                DescLine5 = "";
                                uom = "";
                                itemShortDescription1 = "";
                                Csr = "";
                                Address1 = "";
                                Address2 = "";
                                Wt = "";
                                CUST_CARE = "";
                                companyname = "";
                                companyname = BarCodeDTO[z3].CompanyName.Trim();
                                itemname = BarCodeDTO[z3].ItemCode.Trim();
                                itemname1 = BarCodeDTO[z3].ItemName.Trim();
                                CodeLength = 0;
                                CodeLength = itemname.Length;
                                CodePrefix = itemname.Substring(0, 2);
                                CodeSuffix = itemname.Substring(2, CodeLength - 2);

                                NameLength = 0;
                                NameLength = itemname1.Length;
                                if (NameLength != 0)
                                {
                                    if (NameLength <= 30)
                                    {
                                        description1 = itemname1;
                                    }
                                    else
                                    {
                                        description1 = itemname1.Substring(0, 30);
                                    }
                                }
                                else
                                {
                                    description1 = "";
                                }
                                itemdescription = BarCodeDTO[z3].ItemDescription;
                                AliasNameLength = 0;
                                AliasNameLength = itemdescription.Length;
                                if (AliasNameLength != 0)
                                {
                                    if (AliasNameLength <= 20)
                                    {
                                        DescLine1 = itemdescription;
                                    }
                                    else if (AliasNameLength <= 40)
                                    {
                                        DescLine1 = itemdescription.Substring(0, 20).Trim();
                                        DescLine2 = itemdescription.Substring(20, AliasNameLength - 20).Trim();
                                    }
                                    else if (AliasNameLength <= 60)
                                    {
                                        DescLine1 = itemdescription.Substring(0, 20).Trim();
                                        DescLine2 = itemdescription.Substring(20, 20).Trim();
                                        DescLine3 = itemdescription.Substring(40, AliasNameLength - 40).Trim();
                                    }
                                    else if (AliasNameLength <= 80)
                                    {
                                        DescLine1 = itemdescription.Substring(0, 20).Trim();
                                        DescLine2 = itemdescription.Substring(20, 20).Trim();
                                        DescLine3 = itemdescription.Substring(40, 20).Trim();
                                        DescLine4 = itemdescription.Substring(60, AliasNameLength - 60).Trim();
                                    }
                                    else if (AliasNameLength <= 100)
                                    {
                                        DescLine1 = itemdescription.Substring(0, 20).Trim();
                                        DescLine2 = itemdescription.Substring(20, 20).Trim();
                                        DescLine3 = itemdescription.Substring(40, 20).Trim();
                                        DescLine4 = itemdescription.Substring(60, 20).Trim();
                                        DescLine5 = itemdescription.Substring(80, AliasNameLength - 80).Trim();
                                    }
                                }
                                else
                                {
                                    description1 = "";
                                }

                                Mfdate = BarCodeDTO[z3].ManufacturingDate.ToString(dateFormat);
                                Fdate = BarCodeDTO[z3].ExpiryDate.ToString(dateFormat);
                                Csr = BarCodeDTO[z3].FSSAI;
                                Address1 = BarCodeDTO[z3].AddressLine1;
                                Address2 = BarCodeDTO[z3].AddressLine2;
                                CUST_CARE = BarCodeDTO[z3].CUSTCARE;
                                Wt = BarCodeDTO[z3].NetWeight.ToString();
                                if (BarCodeDTO[z3].UOMName == null)
                                {
                                    uom = Convert.ToString(0);
                                }
                                else
                                {
                                    uom = Convert.ToString(BarCodeDTO[z3].UOMName);
                                    if (uom.ToLower() == "none")
                                    {
                                        uom = "";
                                    }
                                }

                                itemShortDescription1 = Convert.ToString(BarCodeDTO[z3].ItemMRPRate);

                                if (count2 == 0)
                                {
                                    CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                }
                                if (CBB13 >= 1)
                                {
                                    if (count2 == 0)
                                    {
                                        CBB13 = Convert.ToInt32(BarCodeDTO[z3].Quantity);
                                    }
                                    if (CBB13 > 1)
                                    {
                                        CBB13 = CBB13 - 1;
                                        count2 = 1;
                                    }
                                    else if (CBB13 == 1)
                                    {
                                        CBB13 = 0;
                                        count2 = 0;
                                    }
                                }
                                PrintLabel = "ySPM" + "\r\n";
                                PrintLabel += "A2" + "\r\n";
                                PrintLabel = PrintLabel + "4911A0800040015" + companyname + "" + "\r\n";
                                PrintLabel = PrintLabel + "1911A0800770017" + description1 + "" + "\r\n";
                                PrintLabel = PrintLabel + "1e4202300520016B" + CodePrefix + "&" + "D" + CodeSuffix + "" + "\r\n";
                                PrintLabel = PrintLabel + "1911A0600420049" + itemname + "" + "\r\n";
                                PrintLabel += "1911A0800270023MRP:" + "\r\n";
                                PrintLabel = PrintLabel + "1911A1200260056" + itemShortDescription1 + "" + "\r\n";
                                PrintLabel += "1911A0600170023(Inclusive of All Taxes)" + "\r\n";
                                PrintLabel += "1911A0600590120PKD:" + "\r\n";
                                PrintLabel += "1911A0600500120EXP:" + "\r\n";
                                PrintLabel += "1911A0600410141fssai" + "\r\n";
                                PrintLabel = PrintLabel + "1911A0600590143" + Mfdate + "" + "\r\n";
                                PrintLabel = PrintLabel + "1911A0600500146" + Fdate + "" + "\r\n";
                                PrintLabel = PrintLabel + "1911A0600340119" + Csr + "" + "\r\n";
                                PrintLabel = PrintLabel + "1911A0600030025" + Address1 + "" + "\r\n";
                                PrintLabel = PrintLabel + "1911A0600170128" + CUST_CARE + "" + "\r\n";
                                PrintLabel = PrintLabel + "1911A0600030098" + Address2 + "" + "\r\n";
                                PrintLabel += "1911A0600250123Customer care:" + "\r\n";
                                PrintLabel = PrintLabel + "1911A0600680127Net Wt:" + Wt + "" + "\r\n";

                                PrintLabel += "Q0001" + "\r\n";
                                PrintLabel += "E" + "\r\n";
                                PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                                LabelText += PrintLabel;
                            }
                            while (CBB13 != 0);
                        }
                    }
                }

                else if (PrinterType.ToLower() == "tvs")
                {
                    // The TVS layouts use TSC-style commands. Layout 010 prints one 87.5 mm by 15
                    // mm label per row with brand, model, colour, MRP and a lot barcode.
                    if (LabelType == "010")
                    {
                        LabelText = "";
                        string tscmacro = "";
                        tscmacro = "<xpml><page quantity='0' pitch='13.0 mm'></xpml>SIZE 87.5 mm, 15 mm" + "\r\n";
                        tscmacro += "GAP 3 mm, 0 mm" + "\r\n";
                        tscmacro += "SPEED 2" + "\r\n";
                        tscmacro += "DENSITY 14" + "\r\n";
                        tscmacro += "SET RIBBON ON" + "\r\n";
                        tscmacro += "DIRECTION 0,0" + "\r\n";
                        tscmacro += "REFERENCE 0,0" + "\r\n";
                        tscmacro += "OFFSET 0 mm" + "\r\n";
                        tscmacro += "SET PEEL OFF" + "\r\n";
                        tscmacro += "SET CUTTER OFF" + "\r\n";
                        tscmacro += "SET PARTIAL_CUTTER OFF" + "\r\n";
                        tscmacro += "SET TEAR ON" + "\r\n";
                        tscmacro += "ON" + "\r\n";
                        tscmacro += "CLS" + "\r\n";
                        // This layout uses code page 850, while the TSC layouts use 1252.
                        tscmacro += "CODEPAGE 850" + "\r\n";
                        PrintLabel = "";
                        RTCount = 0;
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            RTCount++;
                            string aus = "'ROMAN.TTF'";
                            aus = aus.Replace("'", "\"");
                            string cus = "'0'";
                            cus = cus.Replace("'", "\"");
                            string bus = "'128M'";
                            bus = bus.Replace("'", "\"");

                            MRPText = "";
                            // MRP prints as the raw text of ItemMRPRate, with no trimming of
                            // decimals.
                            MRPText = Convert.ToString(BarCodeDTO[z3].ItemMRPRate);
                            PrintLabel = PrintLabel + "TEXT 372,96," + cus + ",180,9,6,\"" + BarCodeDTO[z3].ItemBrandName + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "BARCODE 149,91," + bus + ",37,0,180,1,2,\"" + BarCodeDTO[z3].LotLotNumber + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 138,48," + aus + ",180,1,7,\"" + BarCodeDTO[z3].LotLotNumber + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 372,67," + cus + ",180,9,6,\"" + "M :" + BarCodeDTO[z3].ItemModelName + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 273,67," + cus + ",180,9,6,\"" + "C :" + BarCodeDTO[z3].ItemColorName + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 372,37," + cus + ",180,9,6,\"" + "MRP :" + MRPText + "\"" + "\r\n";
                            PrintLabel += "PRINT 1,1" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            PrintLabel += "CLS" + "\r\n";

                        }
                        LabelText += PrintLabel;
                        LabelText = tscmacro + LabelText;
                    }
                    else if (LabelType == "013")
                    {
                        // Same as TSC layout 013, except the barcode starts at x = 671 instead of
                        // 750.
                        LabelText = "";
                        string tscmacro = "";
                        tscmacro = "/<xpml><page quantity='0' pitch='100.1 mm'></xpml>SIZE 97.5 mm, 100.1 mm" + "\r\n";
                        tscmacro += "SPEED 2" + "\r\n";
                        tscmacro += "DENSITY 15" + "\r\n";
                        tscmacro += "SET RIBBON ON" + "\r\n";
                        tscmacro += "DIRECTION 0,0" + "\r\n";
                        tscmacro += "REFERENCE 0,0" + "\r\n";
                        tscmacro += "OFFSET 0 mm" + "\r\n";
                        tscmacro += "SET PEEL OFF" + "\r\n";
                        tscmacro += "SET CUTTER OFF" + "\r\n";
                        tscmacro += "SET PARTIAL_CUTTER OFF" + "\r\n";

                        tscmacro += "<xpml></page></xpml><xpml><page quantity='1' pitch='100.1 mm'></xpml>SET TEAR ON" + "\r\n";
                        tscmacro += "CLS" + "\r\n";
                        tscmacro += "CODEPAGE 1252" + "\r\n";

                        PrintLabel = "";
                        RTCount = 0;
                        for (int z3 = 0; z3 < BarCodeDTO.Count; z3++)
                        {
                            RTCount++;

                            string cus = "'0'";
                            cus = cus.Replace("'", "\"");
                            string bus = "'128M'";
                            bus = bus.Replace("'", "\"");

                            Drawing_no = "";
                            Drawing_no = BarCodeDTO[z3].OUName.Trim();
                            Rolllotno1 = "";
                            Rolllotno1 = BarCodeDTO[z3].PackNumberNumber.Trim();
                            SkuCode = "";
                            SkuCode = BarCodeDTO[z3].SKUCode.Trim();
                            SkuName = "";
                            SkuName = BarCodeDTO[z3].SKUName.Trim();
                            LotNo = "";
                            LotNo = BarCodeDTO[z3].LotLotNumber.Trim();
                            QuantityText = "";
                            QuantityText = BarCodeDTO[z3].Quantity.ToString();
                            uom = "";
                            uom = BarCodeDTO[z3].UOMName.Trim();
                            PrintLabel = PrintLabel + "TEXT 698,712," + cus + ",180,20,23,\"" + Drawing_no + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "BARCODE 671,628," + bus + ",113,0,180,3,6,\"" + Rolllotno1 + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 546,486," + cus + ",180,18,16,\"" + Rolllotno1 + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 698,348," + cus + ",180,16,15,\"Design No \"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 698,278," + cus + ",180,16,16,\"Lot No \"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 698,205," + cus + ",180,16,16,\"Roll No \"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 698,132," + cus + ",180,16,16,\"Quantity\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 440,347," + cus + ",180,16,16,\"" + SkuName + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 440,272," + cus + ",180,16,16,\"" + LotNo + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 440,197," + cus + ",180,16,16,\"" + Rolllotno1 + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 440,122," + cus + ",180,16,16,\"" + BarCodeDTO[z3].Quantity.ToString() + "\"" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 299,122," + cus + ",180,16,16,\"" + uom + "\"" + "\r\n";
                            // These colon fields open a quote but never close it before the line
                            // ends.
                            PrintLabel = PrintLabel + "TEXT 471,347," + cus + ",180,16,16,\"" + ":" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 471,275," + cus + ",180,16,16,\"" + ":" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 471,204," + cus + ",180,16,16,\"" + ":" + "\r\n";
                            PrintLabel = PrintLabel + "TEXT 471,132," + cus + ",180,16,16,\"" + ":" + "\r\n";
                            PrintLabel += "PRINT 1,1" + "\r\n";
                            PrintLabel += "<xpml></page></xpml><xpml><end/></xpml>" + "\r\n";
                            PrintLabel += "CLS" + "\r\n";
                        }
                        LabelText += PrintLabel;
                        LabelText = tscmacro + LabelText;
                    }
                }
                // The file goes to <LogPath>/BarCodeGenerate/Barcode.txt from common config. Every
                // call overwrites the same file, so two prints at the same time share one file.
                LogPath = _ICommonFunctionDAL.ReadValueFromCommonConfig("LogPath");
                LogPath += "/BarCodeGenerate/";
                LogFileName = "Barcode.txt";
                // The old file is deleted first, so WriteLog with false starts an empty file that
                // holds only this job.
                if (System.IO.File.Exists(LogPath + LogFileName))
                {
                    System.IO.File.Delete(LogPath + LogFileName);
                }
                Log.WriteLog(LogPath, LogFileName, LabelText, false);
                LabelText = "";
                return true;
            }
            catch (Exception e)
            {
                // Rethrowing with throw e resets the stack trace to this line.
                throw e;
            }
            finally
            {
                _ICommonFunctionDAL = null;
                Log = null;
            }
        }
            #region LoadBarCodeData

            /// <summary>
            /// Main : Function for LoadBarCodeData
            /// </summary>
            /// <param name="CriteriaDTO"></param>
            /// <param name="LoginDTO"></param>
            /// <returns></returns>
            public string LoadBarCodeData(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
            {
                ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
                try
                {
                    _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    string strSQL = "";
                    int mwDocumentId = -1;
                    int wmBizTransactionClassId = -1;
                    int PackingId = -1;
                    // Only the first section's attributes are read. A name seen more than once
                    // keeps its last value, and an id not supplied stays -1.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "documentid")
                        {
                            mwDocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactionclassid")
                        {
                            wmBizTransactionClassId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "packingid")
                        {
                            PackingId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                    // The barcode flags come from the first DB-level setting row. The defaults
                    // above are only placeholders, since an empty result throws NotFoundException.
                    IDBLevelSettingDAL db = new DBLevelSettingDAL();
                    List<DBLevelSettingDTO> DBLevelSettingDTOColections = new List<DBLevelSettingDTO>();
                    DBLevelSettingDTOColections = db.GetYarnCalculationType(LoginDTO);
                    Byte IsBarLot = 0;
                    Byte IsBarSku = 1;
                    Byte IsBarBarPack = 0;
                    Byte IsBarBarPackNumber = 1;
                    if (DBLevelSettingDTOColections.Count != 0)
                    {
                        IsBarLot = DBLevelSettingDTOColections[0].DBLevelSettingBarCodeIsLot;
                        IsBarSku = DBLevelSettingDTOColections[0].DBLevelSettingBarCodeIsSKU;
                        IsBarBarPack = DBLevelSettingDTOColections[0].DBLevelSettingBarCodeIsPack;
                        IsBarBarPackNumber = DBLevelSettingDTOColections[0].DBLevelSettingBarCodeIsPackNumber;
                    }
                    else
                    {
                        throw new NotFoundException("There is no record from DBLevelSetting. Please check");
                    }
                    // The class id chooses between two queries. For any other value the stock
                    // document query runs, filtered by documentid.
                    if (wmBizTransactionClassId != -1399999959)
                    {
                        // The NumberTally join repeats each detail row n times according to its
                        // quantity or pack count. A flag of 0 marks rows with no barcode record as
                        // -1 / '*****'.
                        strSQL = @"--------------------- for checking purpose
declare @BarcodeisLot  as tinyint
declare @BarcodeisSKU  as tinyint
declare @BarcodeisBatch  as tinyint
declare @BarcodeisPack  as tinyint
declare @BarcodeisPacknumber  as tinyint
---these will be set in  DB level  -- (do we need category level? )
set @barcodeisLot =:barcodeislot
set @barcodeissku =:barcodeissku
set @barcodeispack =:barcodeispack
set @barcodeisPacknumber =:ispackknumber
select
isnull(bar.barcodeid,  case when @barcodeisLot =0 or @barcodeissku = 0 or @barcodeispack = 0  or @barcodeisPacknumber = 0 then -1 else item.itemid end )    BarCodeId,
isnull(bar.barcode,  case when @barcodeisLot =0 or @barcodeissku = 0 or @barcodeispack = 0  or @barcodeisPacknumber = 0 then '*****' else item.itemcode end )    BarCodeCode,
isnull(bar.description, case when @barcodeisLot =0 or @barcodeissku = 0 or @barcodeispack = 0  or @barcodeisPacknumber = 0 then '*****' else item.itemname end)    BarCodeDescription,
item.ITEMCODE as ItemCode,
item.ITEMNAME as ItemName,
item.ITEMID as ItemId,
item.ITEMSHORTNAME as ItemShortName,
item.ITEMDESCRIPTION as ItemDescription,
item.CATALOGUENUMBER as ItemCatalogueNumber,
case when (mmdetail.MRPRATE=0) then item.MRPRATE else mmdetail.MRPRATE end as ItemMRPRate,
sku.skuid as SKUId,
sku.SKUCODE as SKUCode,
sku.SKUNAME as SKUName,
CASE when  ((pa.packnumber IS NULL AND lotdetail.LOTNUMBER IS null) or lotdetail.lotnumber='NoBatch') and item.ISBATCHSTOCK=1 and item.ISUNIQUEBATCH=1 then mmdetail.ACTUALQUANTITY else
      CASE when  (pa.packnumber IS NULL AND lotdetail.LOTNUMBER IS not null ) and item.ISBATCHSTOCK=0 and item.ISUNIQUEBATCH=1 then lotdetail.GOODQUANTITY else
           CASE when  (pa.packnumber IS NOT NULL) then pa.QUANTITY else 1
 end  end  end as Quantity,
itemgroup.ITEMGROUPCODE as ItemGroupCode,
itemgroup.ITEMGROUPNAME as ItemGroupName,
model.MODELCODE as ItemModelCode,
model.MODELNAME as ItemModelName,
color.COLORCODE as ItemColorCode,
color.COLORNAME as ItemColorName,
sizesetdetail.SIZEVALUE as ItemSizesetSize,
itembrand.ITEMBRANDCODE as ItemBrandCode,
itembrand.ITEMBRANDNAME as ItemBrandName,
pack.PACKCODE as PackCode,
pack.PACKCODE as PackName,
packdet.CONVERSIONFACTOR  as ConversionFactor,   --pcsperpack   ---changed
lotdetail.lotnumber as LotLotNumber,
lotdetail.LOTEXPIRYDATE as ExpiryDate,
mmdetail.PRODUCTDESCRIPTION as ProductDescription,
uom.UOMCODE as UOMCode,
uom.UOMNAME as UOMName,
uom.UOMID as UOMId,
mmhead.DOCUMENTDATE as DocumentDate,
item.LIFEINDAYS as LifeInDays,
company.COMPANYNAME as  CompanyName,  --newly added
addr.ADDRESSLINE1 as AddressLine1,  --newly added
addr.ADDRESSLINE2 as AddressLine2,  --newly added
cast(item.WEIGHT as double precision) as NetWeight , --newly added
OU.ORGANIZATIONUNITNAME as OUName,
OU.ORGANIZATIONUNITSHORTNAME as OUShortName,
mmhead.DOCUMENTNUMBER as DocumentNumber,
party.PartyName as PartyName,
mmhead.PARTYREFERENCENUMBER as PartyReferenceNumber,
mmhead.REFERENCENUMBER as ReferenceNumber,
cast(mmdetail.SLno as int) as SlNo,
mmhead.REMARKS as MMHeadRemarks,
mmdetail.REMARKS as MMDetailRemarks,
italias.ALIASITEMNAME as AliasItemName,
italias.ALIASITEMDESCRIPTION as AliasItemDescription,
italias.ALIASDRAWINGNUMBER as AliasItemDrawingNumber,
italias.ALIASCATALOGUENUMBER as AliasItemCataLogNumber,
italias.ALIASITEMGROUPID as AliasItemGroupId,
italiasgp.ITEMGROUPCODE as AliasItemGroupCode,
italiasgp.ITEMGROUPNAME as AliasItemGroupName,
pa.packnumber as PackNumberNumber,
cast(0 as int) as PackDetailSlNo,
cast(0 as decimal) as NumberOfPacks
 from
TMMHEAD mmhead,
MPARTY party,
TMMDETAIL mmdetail
outer apply (
select  
    a.LOTID,a.LOTEXPIRYDATE,b.LOTDETAILID,a.LOTNUMBER,b.OBJECTHEADERID,b.OBJECTHEADERTYPEID,b.OBJECTID,b.OBJECTTYPEID,b.GOODQUANTITY
 from
    TLOT a ,TLOTDETAIL b
 where
    a.LOTID=b.LOTID
 and b.OBJECTHEADERTYPEID=-1899997952
 and b.OBJECTTYPEID=-1899997854
    and b.OBJECTHEADERID=mmdetail.DOCUMENTID
 and b.OBJECTID=mmdetail.DOCUMENTDETAILID
 and b.OBJECTHEADERID=mmdetail.DOCUMENTID
 and b.OBJECTHEADERID= :documentid
) lotdetail
 left outer join  tpacknumber pa on ( pa.lotid = lotdetail.lotid and pa.Quantity <> 0 and pa.packtype in ( 1,0) and pa.packnumber not like 'PAK%' )
 Left outer join mbarcode bar on (
 mmdetail.itemid=bar.itemid
  and (@barcodeissku=1 or mmdetail.skuid=bar.skuid)
  and (@barcodeispack=1 or mmdetail.packid=bar.packid)    
  and (@barcodeislot=1 or lotdetail.lotid=bar.lotid) 
        -- packnumber
)
LEFT OUTER JOIN MITEM item on( mmdetail.ITEMID=item.ITEMID)
LEFT OUTER JOIN MSKU sku on ( mmdetail.SKUID = sku.skuid)
LEFT OUTER JOIN MPACKSETDETAIL packdet on (mmdetail.PACKID=packdet.PACKID)
LEFT OUTER JOIN MPACKSET packset on (packset.PACKSETID=packdet.PACKSETID and  packset.PACKSETID=item.PACKSETID )
LEFT OUTER JOIN MPACK pack on (packdet.PACKID=pack.PACKID)
LEFT OUTER JOIN MITEMALIAS italias on (mmdetail.ITEMALIASID = italias.ITEMALIASID)
LEFT OUTER JOIN MITEMGROUP italiasgp on (italias.ALIASITEMGROUPID = italiasgp.ITEMGROUPID),
MUOM uom,
MITEMGROUP itemgroup,
MMODEL model,
MCOLOR color,
MSIZESETDETAIL sizesetdetail,
MITEMBRAND itembrand,
NumberTally num,
MCOMPANY company,  --newly added
MORGANIZATIONUNIT ou, --newly added
MADDRESS addr,--newly added
MORGANIZATIONUNITADDON ouaddon  --newly added
where 1=1
and mmhead.DOCUMENTID=mmdetail.DOCUMENTID
and mmhead.PARTYID=party.PARTYID
and mmdetail.ITEMID=item.ITEMID
and mmdetail.TRANSACTIONUOMID=uom.UOMID
and item.ITEMGROUPID=itemgroup.ITEMGROUPID
and item.MODELID=model.MODELID
and item.COLORID=color.COLORID
and item.SIZESETDETAILID=sizesetdetail.SIZESETDETAILID
and item.ITEMBRANDID=itembrand.ITEMBRANDID
and mmhead.OUID=ou.OUID  --newly added
and company.COMPANYID=ou.COMPANYID --newly added
and addr.OBJECTTYPEID=-1899999977 --(Organization Unit Entity Id) newly added
and addr.OBJECTID=mmhead.OUID  --newly added
and ouaddon.ORGANIZATIONUNITID=mmhead.OUID  --newly added
and num.n>=1
and 
(
(num.n<=CASE when lotdetail.lotnumber = '' and item.ISBATCHSTOCK=0 and item.ISUNIQUEBATCH=0  then mmdetail.ACTUALQUANTITY  else 1  end)
or
(  (num.n<=CASE when  pa.packnumber = '' and ((item.ISBATCHSTOCK=1) OR (item.ISBATCHSTOCK=0 and item.ISUNIQUEBATCH<>0 )) then  ceiling(mmdetail.ACTUALQUANTITY/dbo.fnzerodiv(packdet.CONVERSIONFACTOR))   else 1  end))
) 
--filter
and mmhead.documentid = :documentid
";
                        // Named parameters are written into the SQL text before it runs. Their
                        // order must match the name list.
                        strSQL = _ICommonFunctionFrameDAL.ChangedByNamedParam(strSQL, new string[] { "documentid", "barcodeislot", "barcodeissku", "barcodeispack", "ispackknumber" }, new object[] { mwDocumentId, IsBarLot, IsBarSku, IsBarBarPack, IsBarBarPackNumber });
                    }
                     // For this class id the packing query runs instead, keyed on packingid, with
                     // lot and pack number flags not used in its barcode join.
                     if (wmBizTransactionClassId == -1399999959)
                    {
                        // PackDetailSlNo is cut from the pack number text, so the pack number must
                        // end in digits for the int cast to succeed.
                        strSQL = @"--------------------- for checking purpose
declare @BarcodeisLot  as tinyint
declare @BarcodeisSKU  as tinyint
declare @BarcodeisBatch  as tinyint
declare @BarcodeisPack  as tinyint
declare @BarcodeisPacknumber  as tinyint
---these will be set in  DB level  -- (do we need category level? )
set @barcodeisLot =:barcodeislot
set @barcodeissku =:barcodeissku
set @barcodeispack =:barcodeispack
set @barcodeisPacknumber =:ispackknumber
select
 isnull(bar.barcodeid,  case when @barcodeisLot = 0 or @barcodeissku = 0 or @barcodeispack = 0  or @barcodeisPacknumber = 0 then - 1 else item.itemid end)    as BarCodeId,
 isnull(bar.barcode,  case when @barcodeisLot = 0 or @barcodeissku = 0 or @barcodeispack = 0  or @barcodeisPacknumber = 0 then '*****' else item.itemcode end)    BarCodeCode,
 isnull(bar.description, case when @barcodeisLot = 0 or @barcodeissku = 0 or @barcodeispack = 0  or @barcodeisPacknumber = 0 then '*****' else item.itemname end)    BarCodeDescription,
 item.ITEMCODE as ItemCode,
 item.ITEMNAME as ItemName,
 item.ITEMID as ItemId,
 item.ITEMSHORTNAME as ItemShortName,
 item.ITEMDESCRIPTION as ItemDescription,
 item.CATALOGUENUMBER as ItemCatalogueNumber,
 case when(mmdetail.MRPRATE= 0) then item.MRPRATE else mmdetail.MRPRATE end as ItemMRPRate,
 pad.Quantity as Quantity,
 itemgroup.ITEMGROUPCODE as ItemGroupCode,
 itemgroup.ITEMGROUPNAME as ItemGroupName,
 model.MODELCODE as ItemModelCode,
 model.MODELNAME as ItemModelName,
 color.COLORCODE as ItemColorCode,
 color.COLORNAME as ItemColorName,
 sizesetdetail.SIZEVALUE as ItemSizesetSize,
 itembrand.ITEMBRANDCODE as ItemBrandCode,
 itembrand.ITEMBRANDNAME as ItemBrandName,
 NULL as PackCode,
 NULL as PackName,
 NULL as ConversionFactor,
 NULL as LotLotNumber,
 getdate() as ExpiryDate,
 mmdetail.PRODUCTDESCRIPTION as ProductDescription,
 uom.UOMCODE as UOMCode,
 uom.UOMNAME as UOMName,
 uom.UOMID as UOMId,
 mmhead.DOCUMENTDATE as DocumentDate,
 item.LIFEINDAYS as LifeInDays,
 company.COMPANYNAME as  CompanyName,
 addr.ADDRESSLINE1 as AddressLine1,
 addr.ADDRESSLINE2 as AddressLine2,
 cast(pa.NETWEIGHT as double precision) as NetWeight,
 OU.ORGANIZATIONUNITNAME as OUName,
 OU.ORGANIZATIONUNITSHORTNAME as OUShortName,
 mmhead.DOCUMENTNUMBER as DocumentNumber,
 party.PartyName as PartyName,
 mmhead.PARTYREFERENCENUMBER as PartyReferenceNumber,
 mmhead.REFERENCENUMBER as ReferenceNumber,
 cast(mmdetail.SLno as int) as SlNo,
 mmhead.REMARKS as MMHeadRemarks,
 mmdetail.REMARKS as MMDetailRemarks,
 case when mmdetail.ITEMALIASID<>-1 then ital.ALIASDRAWINGNUMBER else pakdtlitem.DRAWINGNUMBER end as  AliasItemDrawingNumber,
 Case when mmdetail.ITEMALIASID<>-1 then ital.ALIASCATALOGUENUMBER else pakdtlitem.CATALOGUENUMBER end as AliasItemCataLogNumber,
 case when mmdetail.ITEMALIASID<>-1 then ital.ALIASITEMNAME else pakdtlitem.ITEMNAME end as AliasItemName,
 case when mmdetail.ITEMALIASID<>-1 then ital.ALIASITEMDESCRIPTION else pakdtlitem.ITEMDESCRIPTION end  as AliasItemDescription,
 case when mmdetail.ITEMALIASID<>-1 then ital.ALIASITEMGROUPID else pakdtitemgroup.ITEMGROUPID end as AliasItemGroupId,
 case when mmdetail.ITEMALIASID<>-1 then itemgroup.ITEMGROUPCODE else pakdtitemgroup.ITEMGROUPCODE end as AliasItemGroupCode,
 case when mmdetail.ITEMALIASID<>-1 then itemgroup.ITEMGROUPNAME else pakdtitemgroup.ITEMGROUPNAME end as AliasItemGroupName,
 pa.packnumber as PackNumberNumber,
 cast( SUBSTRING (pk.PACKNUMBER,len(pk.PACKNUMBER),( len(pk.PACKNUMBER) - (len(pk.packingnumber)+1) ) ) as int) as PackDetailSlNo,
 pk.numberofpacks as NumberOfPacks
  from
 TPACKING pk,
 TPACKNUMBER pa,
 TPACKDETAIL pad,
 TMMDETAIL mmdetail
 left outer join mbarcode bar on( mmdetail.itemid= bar.itemid                                   and (@barcodeissku= 1 or mmdetail.skuid= bar.skuid)
                                  and(@barcodeispack= 1 or mmdetail.packid= bar.packid)
                               -- and(@barcodeislot= 1 or lotdetail.lotid= bar.lotid)
                               -- packnumber
 ),
 TMMHEAD mmhead,
 MITEMALIAS ital,
 MITEM item,
 mitem pakdtlitem,
 MITEMGROUP itemgroup,
 mitemgroup pakdtitemgroup,
 MMODEL model,
 MCOLOR color,
 MSIZESETDETAIL sizesetdetail,
 MITEMBRAND itembrand,
 MUOM uom,
 MCOMPANY company,
 MORGANIZATIONUNIT ou,
 MADDRESS addr,
 MORGANIZATIONUNITADDON ouaddon,
 MPARTY party
  where
 pk.PACKINGID = :packingid
 and pk.PACKNUMBERID = pa.PACKNUMBERID
 and pad.OBJECTHEADERTYPEID=-1399999916
 and pad.OBJECTID = pk.packingid
 and pad.itemid = pakdtlitem.itemid
 and pakdtlitem.ITEMGROUPID = pakdtitemgroup.ITEMGROUPID
 and pad.DOCUMENTDETAILID = mmdetail.DOCUMENTDETAILID
 and mmdetail.DOCUMENTID = mmhead.DOCUMENTID
 and mmdetail.TRANSACTIONUOMID= uom.UOMID
 and mmdetail.DOCUMENTDETAILID <> -1
 and mmdetail.ITEMALIASID = ital.ITEMALIASID
 and ital.ITEMID = item.ITEMID
 and ital.ALIASITEMGROUPID = itemgroup.ITEMGROUPID
 and item.MODELID= model.MODELID
 and item.COLORID= color.COLORID
 and item.SIZESETDETAILID= sizesetdetail.SIZESETDETAILID
 and item.ITEMBRANDID= itembrand.ITEMBRANDID
 and mmhead.OUID= ou.OUID
 and company.COMPANYID= ou.COMPANYID
 and addr.OBJECTTYPEID= -1899999977 --(Organization Unit Entity Id)
 and addr.OBJECTID= mmhead.OUID
 and ouaddon.ORGANIZATIONUNITID= mmhead.OUID
 and mmhead.PARTYID= party.PARTYID
";
                        strSQL = _ICommonFunctionFrameDAL.ChangedByNamedParam(strSQL, new string[] { "packingid", "barcodeislot", "barcodeissku", "barcodeispack", "ispackknumber" }, new object[] { PackingId, IsBarLot, IsBarSku, IsBarBarPack, IsBarBarPackNumber });
                    }
                    // Filters are added twice, first from the request criteria and then from the
                    // user's own criteria. Both work on the same SQL text.
                    strSQL=ApplyLoadBarCodeData(strSQL, CriteriaDTO, LoginDTO); 
                    strSQL=ApplyLoadBarCodeData(strSQL, LoginDTO.UserCriteriaDTO, LoginDTO);
                     List<BarCodeDTO> objBarCodeDTO = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<BarCodeDTO>(strSQL, LoginDTO);
                    string objBarCodeJson = "";
                    List<object>Jsonconvertlist = new List<object>();
                   
                    // The add-on field names for this entity are read so that their values can be
                    // added to every barcode row in the JSON.
                    strSQL = " SELECT FieldName as DBObjectFieldsName FROM  MADDONFIELDS where Entityid=-1398920702";
                    IList<DBObjectFieldsDTO> DBObjectFieldsDTOColl = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<DBObjectFieldsDTO>(strSQL, LoginDTO);
                    string fields = "";
                    ArrayList DBObjectFieldsDTOColl2 = new ArrayList();
                    // Builds a comma-separated column list, for example "F1,F2,F3", and keeps the
                    // names in the same order for matching values later.
                    for (int k = 0; k < DBObjectFieldsDTOColl.Count; k++)
                    {
                     if (k == DBObjectFieldsDTOColl.Count - 1)
                        {
                            fields = fields + DBObjectFieldsDTOColl[k].DBObjectFieldsName;
                          DBObjectFieldsDTOColl2.Add(DBObjectFieldsDTOColl[k].DBObjectFieldsName);
                        }
                        else
                        {
                            fields = fields + DBObjectFieldsDTOColl[k].DBObjectFieldsName + ",";
                            DBObjectFieldsDTOColl2.Add(DBObjectFieldsDTOColl[k].DBObjectFieldsName);
                        }
                    }
                if(fields!="")
                    {
                        strSQL = @"SELECT ORGANIZATIONUNITID,:fields from MORGANIZATIONUNITADDON WHERE ORGANIZATIONUNITID=:ouid
";
                        // The field list is placed straight into the column part of the query.
                        strSQL = _ICommonFunctionFrameDAL.ChangedByNamedParam(strSQL, new string[] { "fields", "ouid" }, new object[] { fields, LoginDTO.WorkOUId });
                        System.Collections.IList lstMORGANIZATIONUNITADDON = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery(strSQL, LoginDTO);
                        int j = 0;
                        if (lstMORGANIZATIONUNITADDON.Count > 0)
                        {
                            
                            for (int i = 0; i < objBarCodeDTO.Count; i++)
                            {
                                // Only the first add-on row is used. Its JSON is split on commas,
                                // so data[0] is the unit id and data[ii + 1] is the value for
                                // field ii. A value holding a comma would shift the fields after
                                // it.
                                object MORGANIZATIONUNITADDON = lstMORGANIZATIONUNITADDON[0];
                                string MAA = _ICommonFunctionFrameDAL.SerializeJson(MORGANIZATIONUNITADDON);
                                MAA = MAA.Replace("[", "");
                                MAA = MAA.Replace("]", "");
                                string[] data = MAA.Split(',');
                                string DataOuid = data[0].ToString();
                                // Rows are added only when the add-on row belongs to the working
                                // unit. If it does not, the result is an empty list.
                                if (Convert.ToInt32(DataOuid) == LoginDTO.WorkOUId)
                                { 
                                 Dictionary<string, object> props = new Dictionary<string, object>();
                                j = j + 1;
                                string output = _ICommonFunctionFrameDAL.SerializeJosn(objBarCodeDTO[i]);
                                for (int ii = 0; ii < DBObjectFieldsDTOColl2.Count; ii++)
                                {
                                    object val =data[ii + 1];
                                     val= val.ToString().Replace("\"", "");
                                    props.Add(DBObjectFieldsDTOColl2[ii].ToString(), val);
                                }
                                // The merged object is made by dropping the row JSON's closing
                                // brace and adding the add-on pairs. Example: {"A":1} and
                                // {"F1":"x"} give {"A":1,"F1":"x"}.
                                output = output.Remove(output.Length - 1, 1);
                                string result =   _ICommonFunctionFrameDAL.SerializeJosn(props);
                                 result = result.Replace("{", "");
                                 result = result.Replace("}", "");
                                string comb = output + "," + result + "}";
                                 object output1= _ICommonFunctionFrameDAL.JsonDeserializerString(comb, typeof(object));
                                 Jsonconvertlist.Add(output1);
                              }
                            }
                           
                        }
                        else
                        {
                            objBarCodeJson = _ICommonFunctionFrameDAL.SerializeJosn(objBarCodeDTO);
                        }
                        if (lstMORGANIZATIONUNITADDON.Count > 0)
                        {
                            objBarCodeJson = _ICommonFunctionFrameDAL.SerializeJosn(Jsonconvertlist);
                        }
                    }
                    else {
                        objBarCodeJson = _ICommonFunctionFrameDAL.SerializeJosn(objBarCodeDTO);
                    }
                         return objBarCodeJson;
                    
                }
                catch (Exception e)
                {
                    // Rolls back the session's transaction before rethrowing, even though this
                    // method only reads.
                    if (_IGenericLazyLoadingFrameDAL != null)
                    {
                        _IGenericLazyLoadingFrameDAL.Rollback();
                    }
                    throw e;
                }
                finally
                {
                    _IGenericLazyLoadingFrameDAL = null;
                    _ICommonFunctionFrameDAL = null;
                }
            }
            #endregion
            #region ApplyLoadBarCodeData Function
            /// <summary>
            /// Description: It is used to add the filter conditions like where criteria and user criteria etc with the main sql.
            /// </summary>
            /// <param name="CriteriaDTO"></param>
            /// <param name="Sql"></param>
            /// <param name="LoginDTO"></param>
            /// <returns></returns>
            public string ApplyLoadBarCodeData(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
            {
                ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                try
                {
                    if (CriteriaDTO != null)
                    {
                        // BiztransactionTypeId is mapped to ao.BIZTRANSACTIONTYPEID in the exclude
                        // list given to ApplyCriteria.
                        string[,] ExcludeParameterList = new string[,] { { "BiztransactionTypeId", "ao.BIZTRANSACTIONTYPEID" } };
                        Sql = _ICommonFunctionFrameDAL.ApplyCriteria(Sql, ExcludeParameterList, CriteriaDTO, LoginDTO);
                    }
                    return Sql;
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    _ICommonFunctionFrameDAL = null;
                }
            }

            #endregion
            #endregion
        }
}
