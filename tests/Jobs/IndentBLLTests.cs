using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Indent;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class IndentBLLTests
    {
        public IndentBLLTests()
        {
            TestDatabase.Execute("DELETE FROM TINDENTRESOURCE");
            TestDatabase.Execute("DELETE FROM TINDENTMATERIAL");
            TestDatabase.Execute("DELETE FROM TINDENTDETAIL");
            TestDatabase.Execute("DELETE FROM TINDENT");
            TestDatabase.Execute("DELETE FROM TALLOCATION");
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME = 'VNO1101'");
            TestDatabase.Execute("DELETE FROM MBIZTRANSACTIONTYPE WHERE BIZTRANSACTIONTYPEID = 1101");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID IN (1111, 1112, 1113)");
            TestDatabase.Execute("DELETE FROM MSKU WHERE SKUID = 1114");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1115");
            TestDatabase.Execute("DELETE FROM MUSERRIGHT WHERE USERID = 1 AND WEBSERVICEID IN (-1899998892, -1899998893)");
            TestDatabase.Execute("INSERT INTO MBIZTRANSACTIONTYPE (BIZTRANSACTIONTYPEID, BIZTRANSACTIONTYPECODE, BIZTRANSACTIONTYPENAME, BIZTRANSACTIONCLASSID, OUID, PERIODID, NOGENERATIONTYPE) VALUES (1101, 'WO', 'Work order', -1499999996, 1, 1, 0)");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1111, 'SHIRT', 'Shirt'), (1112, 'CLOTH', 'Cloth'), (1113, 'BUTTON', 'Button')");
            TestDatabase.Execute("INSERT INTO MSKU (SKUID, SKUCODE, SKUNAME) VALUES (1114, 'STD', 'Standard')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1115, 'NOS', 'Numbers')");
            TestDatabase.Execute("INSERT INTO MUSERRIGHT (USERID, WEBSERVICEID) VALUES (1, -1899998892), (1, -1899998893)");
        }

        static string Material(int SlNo, int ItemId, double Quantity)
        {
            return "{\"IndentMaterialSlNo\":" + SlNo + ",\"ProcessForItemId\":1111,\"ItemId\":" + ItemId + ",\"SKUId\":1114,\"UOMId\":1115,"
                + "\"IndentMaterialRequiredQuantity\":" + Quantity + ",\"IndentMaterialNetQuantity\":" + Quantity + ",\"IndentMaterialFinalQuantity\":" + Quantity + ","
                + "\"AllotedBizTransactionTypeId\":-1,\"AllotedHeaderTypeId\":-1,\"AllotedHeaderObjectId\":-1,\"AllotedObjectTypeId\":-1,\"AllotedObjectId\":-1}";
        }

        static string Detail(int SlNo, int ItemId, double Quantity, string Materials)
        {
            return "{\"IndentDetailSlNo\":" + SlNo + ",\"ItemId\":" + ItemId + ",\"SKUId\":1114,\"IndentDetailPlannedQuantity\":" + Quantity + ",\"LinkTypeId\":-1,\"ProcessGroupId\":-1,\"RoutingId\":-1,\"RoutingDetailId\":-1,"
                + "\"MachineTypeId\":-1,\"MachineId\":-1,\"BeamLotId\":-1,\"NestingPlanId\":-1,\"AllocationId\":-1,\"TaskId\":-1,\"CallId\":-1,\"GenerateAllocationId\":-1,\"IndentDetailDocumentId\":-1,"
                + "\"AllotedBizTransactionTypeId\":-1,\"AllotedBizTransactionClassId\":-1,\"AllotedHeaderTypeId\":-1,\"AllotedHeaderObjectId\":-1,\"AllotedObjectTypeId\":-1,\"AllotedObjectId\":-1,"
                + "\"IndentMaterialArray\":[" + Materials + "]}";
        }

        static string NewIndent(string Details)
        {
            return "{\"IndentId\":0,\"BizTransactionTypeId\":1101,\"BizTransactionTypeBIZTransactionTypeClassId\":-1499999996,\"OUId\":1,\"PeriodId\":1,"
                + "\"IndentIndentDate\":\"2026-05-04T00:00:00\",\"IndentReferenceNumber\":\"SO-7\",\"IndentNature\":1,\"ProcessId\":-1,\"PartyBranchId\":-1,\"WorkCenterId\":-1,"
                + "\"ReceivedbyId\":-1,\"ChangeReasonId\":-1,\"IndentRemarks\":\"Two lines\",\"IndentDetailArray\":[" + Details + "]}";
        }

        [Fact]
        public void SaveStoresTheIndentWithItsLinesAndANumber()
        {
            string indent = NewIndent(Detail(1, 1112, 30, "") + "," + Detail(2, 1113, 160, ""));

            int id = (int)Program.Run("IndentBLL", "Save", new[] { indent, "0" }, TestDatabase.Login());

            Assert.Equal(new[] { "WO/00001 SO-7 1 " + id }, TestDatabase.Rows("SELECT INDENTNUMBER, REFERENCENUMBER, NATURE, COMBINEINDENTID FROM TINDENT WHERE INDENTID = $1", id));
            Assert.Equal(new[] { "1 1112 30", "2 1113 160" }, TestDatabase.Rows("SELECT SLNO, ITEMID, PLANNEDQUANTITY FROM TINDENTDETAIL WHERE INDENTID = $1 ORDER BY SLNO", id));
        }
    }
}
