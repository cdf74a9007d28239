/*
 * Exercises BarCodeBLL through Program.Run against the test database: saving barcodes, filtering a
 * barcode picklist, loading one barcode with its item and SKU codes, and writing printer label
 * files. xUnit runs the constructor before each test, so every test starts from an empty MBARCODE
 * with item 1151 and SKU 1152 reseeded. Each call returns a bool or a JSON string. The JSON is
 * deserialized into DTOs and flattened to strings for comparison, while the print tests read back
 * the label file under the configured LogPath.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.BarCode;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class BarCodeBLLTests
    {
        public BarCodeBLLTests()
        {
            // MBARCODE is emptied whole, so the tests can assert on every barcode row and not only
            // on their own ids. The item and SKU are deleted before insert, so rows left by an
            // earlier run cannot collide with the fixed ids.
            TestDatabase.Execute("DELETE FROM MBARCODE");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1151");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1152");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1151, 'SOAP', 'Soap')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1152, 'S100', '100 g')");
        }

        [Fact]
        public void SaveBarcodeOrUpdateStoresTheNewCodesAndUpdatesTheKnownOne()
        {
            // Row 5 is the known barcode: the second JSON entry carries BarCodeId 5 with new
            // values for it, while the first, with BarCodeId 0, has no row yet.
            TestDatabase.Execute("INSERT INTO MBARCODE (BARCODEID, BARCODE, ITEMID) VALUES (5, 'OLD', 1151)");
            string codes = "[{\"BarCodeId\":0,\"BarCodeCode\":\"8901234\",\"BarCodeDescription\":\"Soap 100 g\",\"ItemId\":1151,\"SKUId\":1152,\"LotId\":-1,\"PackId\":-1,\"PackNumberId\":-1,\"BarCodeQuantitys\":1},"
                + "{\"BarCodeId\":5,\"BarCodeCode\":\"8901235\",\"BarCodeDescription\":\"Soap 100 g pack\",\"ItemId\":1151,\"SKUId\":1152,\"LotId\":-1,\"PackId\":-1,\"PackNumberId\":-1,\"BarCodeQuantitys\":12}]";

            bool saved = (bool)Program.Run("BarCodeBLL", "SaveBarcodeOrUpdate", new[] { codes }, TestDatabase.Login());

            Assert.True(saved);
            // Exactly two rows means row 5 was changed in place, with 'OLD' becoming 8901235 at
            // quantity 12, rather than a third row being added. Each row comes back as its columns
            // joined by spaces.
            Assert.Equal(new[] { "8901234 Soap 100 g 1151 1152 1", "8901235 Soap 100 g pack 1151 1152 12" }, TestDatabase.Rows("SELECT BARCODE, DESCRIPTION, ITEMID, SKUID, QUANTITY FROM MBARCODE ORDER BY BARCODE"));
        }

        [Fact]
        public void GetSelectListBarCodeGivesOnlyTheMatchingCodes()
        {
            // Only the first two codes contain '890', so the Like filter on Code should drop
            // '777-3'.
            TestDatabase.Execute("INSERT INTO MBARCODE (BARCODEID, BARCODE) VALUES (1, '890-1'), (2, '890-2'), (3, '777-3')");
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"Code\",\"FieldValue\":\"890\",\"OperationType\":\"Like\"}]}]}";

            string json = (string)Program.Run("BarCodeBLL", "GetSelectListBarCode", new[] { criteria }, TestDatabase.Login());

            List<BarCodePicklistDTO> codes = JsonConvert.DeserializeObject<List<BarCodePicklistDTO>>(json);
            Assert.Equal(new[] { "1 890-1", "2 890-2" }, codes.OrderBy(c => c.Id).Select(c => c.Id + " " + c.Code));
        }

        [Fact]
        public void GetBarcodeGivesTheCodeWithItsItemAndSKU()
        {
            // Only item and SKU ids are stored on this row. The expected 'SOAP' and 'S100' exist
            // only in the MITEM and MSKU rows seeded by the constructor, so the result has to be
            // read through those ids.
            TestDatabase.Execute("INSERT INTO MBARCODE (BARCODEID, BARCODE, DESCRIPTION, ITEMID, SKUID, QUANTITY, CREATEDON, MODIFIEDON) VALUES (7, '8901234', 'Soap 100 g', 1151, 1152, 1, '2026-05-04', '2026-05-04')");

            string json = (string)Program.Run("BarCodeBLL", "GetBarcode", new[] { "7" }, TestDatabase.Login());

            BarCodeDTO code = JsonConvert.DeserializeObject<BarCodeDTO>(json);
            Assert.Equal("7 8901234 Soap 100 g SOAP S100", code.BarCodeId + " " + code.BarCodeCode + " " + code.BarCodeDescription + " " + code.ItemCode + " " + code.SKUCode);
        }

        [Fact]
        public void BarCodePrintWritesTheLabelsOfThePrinterToTheBarCodeFile()
        {
            TestDatabase.Execute("DELETE FROM MCLIENT WHERE CLIENTID = 0");
            TestDatabase.Execute("INSERT INTO MCLIENT (CLIENTID, CLIENTNAME, CLIENTSHORTNAME) VALUES (0, 'Acme Industries', 'ACME')");
            string file = new CommonFunctionFrameDAL().ReadValueFromCommonConfig("LogPath") + "/BarCodeGenerate/Barcode.txt";
            string codes = "[{\"ItemBrandName\":\"ACME\",\"LotLotNumber\":\"LT0042\",\"ItemModelName\":\"M1\",\"ItemColorName\":\"Red\",\"ItemMRPRate\":99.55},"
                + "{\"ItemBrandName\":\"ACME\",\"LotLotNumber\":\"LT0043\",\"ItemModelName\":\"M1\",\"ItemColorName\":\"Blue\",\"ItemMRPRate\":99.55}]";

            // The two labels differ only in lot number and color, so the per-label lines below can
            // be told apart by lot.
            bool printed = (bool)Program.Run("BarCodeBLL", "BarCodePrint", new[] { "tvs", "010", codes }, TestDatabase.Login());

            Assert.True(printed);
            string[] lines = System.IO.File.ReadAllLines(file);
            // There is one BARCODE line per label, in input order, each ending in that label's lot
            // number.
            Assert.Equal(new[] { "BARCODE 149,91,\"128M\",37,0,180,1,2,\"LT0042\"", "BARCODE 149,91,\"128M\",37,0,180,1,2,\"LT0043\"" }, lines.Where(l => l.StartsWith("BARCODE")));
            Assert.Equal(2, lines.Count(l => l == "PRINT 1,1"));
        }

        [Fact]
        public void BarCodePrintOfTheSatoPrintersPrintsAShortNameWholeAndTheRightLabelsNameOnItsOwnLines()
        {
            TestDatabase.Execute("DELETE FROM MCLIENT WHERE CLIENTID = 0");
            TestDatabase.Execute("INSERT INTO MCLIENT (CLIENTID, CLIENTNAME, CLIENTSHORTNAME) VALUES (0, 'Acme Industries', 'ACME')");
            string file = new CommonFunctionFrameDAL().ReadValueFromCommonConfig("LogPath") + "/BarCodeGenerate/Barcode.txt";
            string codes = "[{\"ItemCode\":\"SOAP\",\"ItemName\":\"Soap\",\"Quantity\":1,\"ItemMRPRate\":45.55},{\"ItemCode\":\"DTG\",\"ItemName\":\"Detergent powder 500 g\",\"Quantity\":1,\"ItemMRPRate\":99.55}]";

            Assert.True((bool)Program.Run("BarCodeBLL", "BarCodePrint", new[] { "SATOCG408", "001", codes }, TestDatabase.Login()));
            string[] cg408 = System.IO.File.ReadAllLines(file);
            Assert.True((bool)Program.Run("BarCodeBLL", "BarCodePrint", new[] { "SATOSA408", "001", codes }, TestDatabase.Login()));
            string[] sa408 = System.IO.File.ReadAllLines(file);

            // Name lines are the ones holding the marker, compared by their text after 'XU'. Each
            // item takes two lines: a short name stands whole with an empty second line, and a
            // longer one is split across both with '-' ending the first.
            Assert.Equal(new[] { "Soap", "", "Detergent powde-", " 500 g" }, cg408.Where(l => l.Contains("27L030227P0227XU")).Select(l => l.Substring(l.IndexOf("XU") + 2)));
            // The second printer gives the same two lines per item, each wrapped in a field that
            // starts with this prefix and ends in ^FS.
            Assert.Equal(new[] { "^A0N,20,28^FDSoap^FS", "^A0N,20,28^FD^FS", "^A0N,20,28^FDDetergent powde-^FS", "^A0N,20,28^FD 500 g^FS" }, sa408.Where(l => l.StartsWith("^A0N,20,28^FD")));
        }
    }
}
