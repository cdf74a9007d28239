using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.BOM;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class BOMBLLTests
    {
        private static void SetUp()
        {
            TestDatabase.Execute("DELETE FROM MBOMDETAILPARAMETER");
            TestDatabase.Execute("DELETE FROM MBOMDETAIL");
            TestDatabase.Execute("DELETE FROM MBOM");
            TestDatabase.Execute("DELETE FROM MITEM WHERE ITEMID BETWEEN 1301 AND 1304");
            TestDatabase.Execute("DELETE FROM MUOM WHERE UOMID = 1301");
            TestDatabase.Execute("DELETE FROM MPARAMETER WHERE PARAMETERID = 1301");
            TestDatabase.Execute("INSERT INTO MITEM (ITEMID, ITEMCODE, ITEMNAME) VALUES (1301, 'FG', 'Finished good'), (1302, 'SUB', 'Sub assembly'), (1303, 'RM1', 'Raw one'), (1304, 'RM2', 'Raw two')");
            TestDatabase.Execute("INSERT INTO MUOM (UOMID, UOMCODE, UOMNAME) VALUES (1301, 'NOS', 'Numbers')");
            TestDatabase.Execute("INSERT INTO MPARAMETER (PARAMETERID, PARAMETERCODE, PARAMETERNAME) VALUES (1301, 'LEN', 'Length')");
        }

        /// <summary>
        /// A BOM as the screen sends it: type 2 (no versioning), open-ended from today, made its own
        /// default (-1), with one line per item given as (item, quantity per unit).
        /// </summary>
        private static BOMDTO NewBOM(int ItemId, int Type, params double[][] Lines)
        {
            BOMDTO bom = new BOMDTO();
            bom.BOMType = Type;
            bom.BOMLinkId = -1;
            bom.BOMProductionItemId = ItemId;
            bom.BOMProductionQty = 1;
            bom.BOMRequiredProductionQuantity = 1;
            bom.UOMId = 1301;
            bom.BOMFromDate = DateTime.Today;
            bom.BOMToDate = new DateTime(9999, 12, 31);
            bom.RoutingId = -1;
            bom.DefaultBOMId = -1;
            bom.BOMCode = "";
            bom.BOMName = "";
            bom.LinkTypeId = -1;
            bom.LinkDetailTypeId = -1;
            bom.BOMDetailArray = new List<BOMDetailDTO>();
            foreach (double[] line in Lines)
            {
                BOMDetailDTO detail = new BOMDetailDTO();
                detail.BOMDetailSlNo = (short)(bom.BOMDetailArray.Count + 1);
                detail.BOMDetailItemId = (int)line[0];
                detail.BOMDetailUOMId = 1301;
                detail.ProductionUOMId = 1301;
                detail.SKUId = -1;
                detail.BOMDetailProductionProcessId = -1;
                detail.BOMDetailProcessId = -1;
                detail.SubItemId = -1;
                detail.ParentBOMLineLineId = -1;
                detail.ParameterSetId = -1;
                detail.CategoryId = -1;
                detail.SubCategoryId = -1;
                detail.ItemGroupId = -1;
                detail.BOMDetailIOType = 1;
                detail.BOMDetailUnitQuantityFormulaId = -1;
                detail.BOMDetailPerProductionQuantityFormulaId = -1;
                detail.BOMDetailPerProductionQuantity = line[1];
                detail.BOMDetailRequiredProductionQuantity = line[1];
                detail.BOMDetailNetQuantity = line[1];
                detail.BOMDetailFinalQuantity = line[1];
                detail.BOMDetailParameterArray = new List<BOMDetailParameterDTO>();
                bom.BOMDetailArray.Add(detail);
            }
            return bom;
        }

        private static int Save(BOMDTO BOM)
        {
            return (int)Program.Run("BOMBLL", "Save", new[] { JsonConvert.SerializeObject(BOM) }, TestDatabase.Login());
        }

        private static Exception SaveFails(BOMDTO BOM)
        {
            TargetInvocationException thrown = Assert.Throws<TargetInvocationException>(() => Save(BOM));
            return thrown.InnerException;
        }

        [Fact]
        public void SaveStoresTheBOMWithItsLinesAndParametersAndGetBOMGivesThemBack()
        {
            SetUp();
            BOMDTO sub = NewBOM(1302, 2, new[] { 1304.0, 3 });
            BOMDetailParameterDTO parameter = new BOMDetailParameterDTO();
            parameter.BOMDetailParameterSlNo = 1;
            parameter.ParameterId = 1301;
            parameter.BOMDetailParameterValue = 12.5;
            parameter.BOMDetailParameterFinalValue = 12.5;
            sub.BOMDetailArray[0].BOMDetailParameterArray.Add(parameter);
            int subId = Save(sub);
            int id = Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));

            string json = (string)Program.Run("BOMBLL", "GetBOM", new[] { id.ToString() }, TestDatabase.Login());

            BOMDTO bom = JsonConvert.DeserializeObject<BOMDTO>(json);
            Assert.Equal("FG Finished good FG 9999-12-31 " + id, bom.BOMCode + " " + bom.BOMName + " " + bom.BOMProductionItemCode + " " + bom.BOMToDate.ToString("yyyy-MM-dd") + " " + bom.DefaultBOMId);
            Assert.Equal(new[] { "1 SUB 2 NOS", "2 RM1 5 NOS" }, bom.BOMDetailArray.Select(l => l.BOMDetailSlNo + " " + l.BOMDetailItemCode + " " + l.BOMDetailFinalQuantity + " " + l.BOMDetailUOMCode));
            BOMDTO subBack = JsonConvert.DeserializeObject<BOMDTO>((string)Program.Run("BOMBLL", "GetBOM", new[] { subId.ToString() }, TestDatabase.Login()));
            Assert.Equal(new[] { "1301 12.5" }, subBack.BOMDetailArray.Single().BOMDetailParameterArray.Select(p => p.ParameterId + " " + p.BOMDetailParameterValue));
        }

        [Fact]
        public void ExpansionStoresTheLowerLevelsWithQuantitiesMultipliedOut()
        {
            SetUp();
            Save(NewBOM(1302, 2, new[] { 1304.0, 3 }));
            int id = Save(NewBOM(1301, 2, new[] { 1302.0, 2 }, new[] { 1303.0, 5 }));
            LoginDTO login = TestDatabase.Login();
            login.UserPrimaryMailId = "planner@localhost";
            string expansion = JsonConvert.SerializeObject(new BOMAysncExpadeDTO { BOMId = id, Quantity = 10, LoginDTO = login });

            object done;
            using (new SmtpSink())
            {
                done = Program.Run("BOMBLL", "AsynchBomIdPost", new[] { expansion }, TestDatabase.Login());
            }

            Assert.Equal(true, done);
            Assert.Equal(new[] { "1 001 FG 10", "2 001-001 SUB 20", "3 001-001-001 RM2 60", "2 001-002 RM1 50" },
                TestDatabase.Rows("SELECT d.BOMLEVEL, d.LEVELCODE, i.ITEMCODE, d.FINALQUANTITY FROM MBOMDETAIL d JOIN MITEM i ON i.ITEMID = d.ITEMID WHERE d.BOMID = $1 AND d.BOMLEVEL > 0 ORDER BY d.LEVELCODE", id));
        }

        [Fact]
        public void SaveRefusesAFromDateAfterTheToDate()
        {
            SetUp();
            BOMDTO bom = NewBOM(1301, 2, new[] { 1303.0, 5 });
            bom.BOMToDate = DateTime.Today.AddDays(-1);

            Assert.IsType<MethodNotAllowedException>(SaveFails(bom));
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM MBOM"));
        }

        [Fact]
        public void SaveRefusesALineWhoseNetAndAdjustQuantitiesDoNotMakeItsFinalQuantity()
        {
            SetUp();
            BOMDTO bom = NewBOM(1301, 2, new[] { 1303.0, 5 });
            bom.BOMDetailArray[0].BOMDetailAdjustQuantity = 1;

            Assert.Contains("FinalQuantity", SaveFails(bom).Message);
            Assert.Equal(0L, TestDatabase.Scalar("SELECT COUNT(*) FROM MBOM"));
        }

        [Fact]
        public void SaveRefusesANewBOMStartingBeforeToday()
        {
            SetUp();
            BOMDTO bom = NewBOM(1301, 2, new[] { 1303.0, 5 });
            bom.BOMFromDate = DateTime.Today.AddDays(-1);

            Assert.Contains("UNIB0170", SaveFails(bom).Message);
        }

        [Fact]
        public void SaveRefusesANewVersionNotStartingAfterTheLatestVersion()
        {
            SetUp();
            TestDatabase.Execute("INSERT INTO MBOM (BOMID, PRODUCTIONITEMID, DEFAULTBOMID, VERSIONNAME, FROMDATE, TODATE) VALUES (1, 1301, -1, '1', $1, '9999-12-31')", DateTime.Today.AddDays(5));
            BOMDTO bom = NewBOM(1301, 0, new[] { 1303.0, 5 });

            Assert.Contains("Bom From Date should be gretater than", SaveFails(bom).Message);
        }

        /// <summary>
        /// An SMTP server on the mail port of the settings that takes every message, for the jobs
        /// that mail the user when they are done.
        /// </summary>
        private sealed class SmtpSink : IDisposable
        {
            private readonly TcpListener listener;
            private readonly Thread thread;

            public SmtpSink()
            {
                listener = new TcpListener(IPAddress.Loopback, int.Parse(FrameworkSettings.CommonConfig("MailPort")));
                listener.Start();
                thread = new Thread(Serve) { IsBackground = true };
                thread.Start();
            }

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        using (StreamReader reader = new StreamReader(stream))
                        using (StreamWriter writer = new StreamWriter(stream) { NewLine = "\r\n", AutoFlush = true })
                        {
                            writer.WriteLine("220 localhost");
                            string line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                                {
                                    writer.WriteLine("354 go on");
                                    while ((line = reader.ReadLine()) != null && line != ".")
                                    {
                                    }
                                    writer.WriteLine("250 taken");
                                }
                                else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                                {
                                    writer.WriteLine("221 bye");
                                    break;
                                }
                                else
                                {
                                    writer.WriteLine("250 ok");
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            public void Dispose()
            {
                listener.Stop();
            }
        }
    }
}
