using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.PackingSlip;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class PackingSlipBLLTests
    {
        /// <summary>
        /// Invoice INV/1611 (one line of 20 kg at 2.5) to branch B-1611 of Chennai, Tamil Nadu, and two
        /// packings of its line: 1611 (PKS/1, pack CT-1 in bin A-01) and 1612 (PKS/2, pack CT-2).
        /// </summary>
        static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM TPACKDETAIL WHERE PACKDETAILID IN (1611, 1612)");
            TestDatabase.Execute("DELETE FROM TPACKNUMBER WHERE PACKNUMBERID IN (1611, 1612)");
            TestDatabase.Execute("DELETE FROM TPACKING WHERE PACKINGID IN (1611, 1612)");
            TestDatabase.Execute("DELETE FROM TMMDETAIL WHERE DOCUMENTDETAILID = 1611");
            TestDatabase.Execute("DELETE FROM TMMHEAD WHERE DOCUMENTID = 1611");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1611");
            TestDatabase.Execute("DELETE FROM MPARTYBRANCH WHERE PARTYBRANCHID = 1611");
            TestDatabase.Execute("DELETE FROM MADDRESS WHERE ADDRESSID = 1611");
            TestDatabase.Execute("DELETE FROM MREGION WHERE REGIONID = 1611");
            TestDatabase.Execute("DELETE FROM MCOUNTRY WHERE COUNTRYID = 1611");
            TestDatabase.Execute("DELETE FROM MCITY WHERE CITYID = 1611");
            TestDatabase.Execute("DELETE FROM MSTATE WHERE STATEID = 1611");
            TestDatabase.Execute("DELETE FROM MDUTYTARIFF WHERE DUTYTARIFFID = 1611");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID = 1611");
            TestDatabase.Execute("DELETE FROM MITEMGROUP WHERE ITEMGROUPID = 1611");
            TestDatabase.Execute("DELETE FROM MITEMALIAS WHERE ITEMALIASID = 1611");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1611");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1611");
            TestDatabase.Execute("DELETE FROM MBIN WHERE BINID = 1611");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, DISPLAYNAME, BIZTRANSACTIONCLASSID, OUID, PERIODID) VALUES (1611, 'PKS', 'Packing slip', 'Packing list', -1399999864, 1, 1)");
            TestDatabase.Execute("INSERT INTO MREGION (REGIONID, REGIONCODE, REGIONNAME) VALUES (1611, 'S', 'South')");
            TestDatabase.Execute("INSERT INTO MCOUNTRY (COUNTRYID, COUNTRYCODE, COUNTRYNAME) VALUES (1611, 'IN', 'India')");
            TestDatabase.Execute("INSERT INTO MCITY (CITYID, CITYCODE, CITYNAME) VALUES (1611, 'MAA', 'Chennai')");
            TestDatabase.Execute("INSERT INTO MSTATE (STATEID, STATECODE, STATENAME) VALUES (1611, 'TN', 'Tamil Nadu')");
            TestDatabase.Execute("INSERT INTO MADDRESS (ADDRESSID, ADDRESSLINE1, PHONE, GSTIN, STANDARDREGIONID, COUNTRYID, CITYID, STATEID) VALUES (1611, '4 Mill Road', '044-1611', '33AAA1611', 1611, 1611, 1611, 1611)");
            TestDatabase.Execute("INSERT INTO MPARTYBRANCH (PARTYBRANCHID, PARTYBRANCHCODE, PARTYBRANCHNAME, PARTYBRANCHSHORTNAME, PARTYID, DEFAULTADDRESSID) VALUES (1611, 'B-1611', 'Chennai branch', 'CHN', 1611, 1611)");
            TestDatabase.Execute("INSERT INTO MDUTYTARIFF (DUTYTARIFFID, DUTYTARIFFCODE, DUTYTARIFFNAME) VALUES (1611, '5205', 'Cotton yarn')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1611, 'KG', 'Kilogram')");
            TestDatabase.Execute("INSERT INTO MITEMGROUP (ITEMGROUPID, ITEMGROUPCODE, ITEMGROUPNAME) VALUES (1611, 'EXP', 'Export yarns')");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME, ITEMGROUPID, GSTTARIFFID) VALUES (1611, 'YARN', 'Cotton yarn', 1611, 1611)");
            TestDatabase.Execute("INSERT INTO MITEMALIAS (ITEMALIASID, ITEMID, ALIASITEMNAME, ALIASITEMGROUPID) VALUES (1611, 1611, 'Combed 40s', 1611)");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME, ITEMID) VALUES (1611, 'Y40', 'Yarn 40s', 1611)");
            TestDatabase.Execute("INSERT INTO MBIN (BINID, BINNUMBER, WAREHOUSEID) VALUES (1611, 'A-01', 3)");
            TestDatabase.Execute("INSERT INTO TMMHEAD (DOCUMENTID, BIZTRANSACTIONTYPEID, OUID, PERIODID, DOCUMENTDATE, DOCUMENTNUMBER, PARTYBRANCHID, TOTALPACKS) VALUES (1611, 1611, 1, 1, '2026-05-04', 'INV/1611', 1611, 2)");
            TestDatabase.Execute("INSERT INTO TMMDETAIL (DOCUMENTDETAILID, DOCUMENTID, SLNO, ITEMID, SKUID, ITEMALIASID, TRANSACTIONUOMID, TRANSACTIONACTUALQUANTITY, RATEFC) VALUES (1611, 1611, 1, 1611, 1611, 1611, 1611, 20, 2.5)");
            TestDatabase.Execute("INSERT INTO TPACKING (PACKINGID, BIZTRANSACTIONTYPEID, PACKINGNUMBER, PACKINGDATE, TOTALNETWEIGHT, STATUS) VALUES (1611, 1611, 'PKS/1', '2026-05-04', 10, 1), (1612, 1611, 'PKS/2', '2026-05-05', 10, 1)");
            TestDatabase.Execute("INSERT INTO TPACKNUMBER (PACKNUMBERID, PACKNUMBER, SKUID, BINID, QUANTITY, NETWEIGHT) VALUES (1611, 'CT-1', 1611, 1611, 10, 10), (1612, 'CT-2', 1611, 1611, 10, 10)");
            TestDatabase.Execute("INSERT INTO TPACKDETAIL (PACKDETAILID, SLNO, PACKNUMBERID, OBJECTHEADERTYPEID, OBJECTHEADERID, OBJECTID, DOCUMENTDETAILID, PARTYBRANCHID, ITEMID, QUANTITY) VALUES "
                + "(1611, 1, 1611, -1399999916, 1611, 1611, 1611, 1611, 1611, 10), (1612, 1, 1612, -1399999916, 1612, 1612, 1611, 1611, 1611, 10)");
        }

        [Fact]
        public void PackingSlipDetailHoldsThePacksOfTheChosenPackingWithTheirDocumentAndAddress()
        {
            SetUp();
            string criteria = "{\"SectionCriteriaList\":[{\"AttributesCriteriaList\":[{\"FieldName\":\"FromDocumentId\",\"FieldValue\":\"1611\",\"OperationType\":\"EqualTo\"},{\"FieldName\":\"ToDocumentId\",\"FieldValue\":\"1611\",\"OperationType\":\"EqualTo\"}]}]}";

            string json = (string)Program.Run("PackingSlipBLL", "GetPackingSlipDetail", new[] { "0", "10", criteria }, TestDatabase.Login());

            List<PackingSlipReportDTO> rows = JsonConvert.DeserializeObject<List<PackingSlipReportDTO>>(json);
            Assert.Equal(new[] { "PKS/1 CT-1 INV/1611 20 2.5 B-1611 CHN Tamil Nadu Chennai Packing list Combed 40s EXP KG A-01 5205 1" },
                rows.Select(r => r.PackingPackingNumber + " " + r.PackNumberNumber + " " + r.Number + " " + (double)r.Quantity + " " + (double)r.RateFC + " " + r.PartyBranchCode + " " + r.PartyBranchShortName + " " + r.StateName + " " + r.CityName
                    + " " + r.BIZTransactionDisplayName + " " + r.AliasName + " " + r.AliasGroupCode + " " + r.UOMCode + " " + r.PackNumberBinNumber + " " + r.SOLVOFENCode + " " + r.SKUSlNo));
        }
    }
}
