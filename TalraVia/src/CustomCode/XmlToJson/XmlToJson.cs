/*
 * Moves item category and subcategory rows from XML files in a folder into an ActiveMQ queue, and
 * forwards messages of the same shape to item services. XmlToJsonConversion holds a static Mutex
 * for the whole run and reads the queue URL and name from common config. For each file it calls
 * the mapper whose schema tag appears in the file's text, then deletes the file. CategoryMap and
 * SubCategoryMap parse NewDataSet rows into DTOs, wrap each one as JSON in a JsonQueuePostDTO
 * stamped with an entity id, and post it, pausing 10 seconds after each message. JsonQueueProcess
 * switches on those same entity ids, deserializes Data back into the DTO and posts it to the
 * matching service under the MMServiceUrl base. ServiceHandler and the mutex are static, so every
 * instance shares them.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using Evrenia.AdminDAL.DTO.XmlToJson;
using Evrenia.FrameworkDAL.CustomCode.ServiceHandler;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using System.Collections;
using System.IO;
using System.Xml;


using TalraVia.Poco;
using TalraVia.DTO.ItemCategory;
using TalraVia.DTO.ItemSubCategory;

using System.Threading;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
namespace TalraVia.CustomCode.XmlToJson
{
    public class XmlToJson : IXmlToJson
    {
        /// <summary>
        /// Static, so one handler serves all instances and threads.
        /// </summary>
        public static IServiceHandler ServiceHandler = new ServiceHandler();

        ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();

        /// <summary>
        /// The mutex is unnamed, so it serialises conversion runs only within this process. A Mutex
        /// belongs to the thread that acquired it, which means the release in the finally block
        /// must happen on that same thread.
        /// </summary>
        static Mutex _sessionMutex = new Mutex();

        /// <summary>
        /// Replaced with a new instance on every SubCategoryMap call and used only there.
        /// </summary>
        IGenericLazyLoadingFrameDAL GenericLazy = null;

        /// <summary>
        /// If EntityId matches neither case, the method returns a new, empty ResponseStandardDTO.
        /// </summary>
        public ResponseStandardDTO JsonQueueProcess(JsonQueuePostDTO JsonQueuePostDTO, LoginDTO LoginDTO)
        {
            try
            {
                ResponseStandardDTO ResponseStandardDTO = new ResponseStandardDTO();
                // The MM services' base address (ending in "/") comes from CommonConfig "MMServiceUrl".
                string MMServiceUrl = Common.ReadValueFromCommonConfig("MMServiceUrl");
                // These ids must equal the ones CategoryMap and SubCategoryMap stamp on their
                // messages; if you change one side, change the other as well.
                switch (JsonQueuePostDTO.EntityId)
                {
                    //Category
                    case -1899999786:
                        ItemCategoryDTO ItemCategoryDTO = Common.JsonDeserializerString<ItemCategoryDTO>(JsonQueuePostDTO.Data);
                        // Posts the category to the base URL with "ItemCategory.svc/" appended.
                        // The subcategory case below uses a different handler method,
                        // CallServiceWithLoginDTOReporting.
                        ResponseStandardDTO = ServiceHandler.CallServiceJsonWithLogin(MMServiceUrl + "ItemCategory.svc/", "POST", LoginDTO, ItemCategoryDTO);
                        return ResponseStandardDTO;
                    //SubCategory
                    case -1899999778:
                        ItemSubCategoryDTO ItemSubCategoryDTO = Common.JsonDeserializerString<ItemSubCategoryDTO>(JsonQueuePostDTO.Data);
                        ResponseStandardDTO = ServiceHandler.CallServiceWithLoginDTOReporting(MMServiceUrl + "ItemSubCategory.svc/", "POST", LoginDTO, ItemSubCategoryDTO);
                        return ResponseStandardDTO;
                }
                // Reached only when no case matched.
                return ResponseStandardDTO;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Reads every file in ServerPath, queues one message per category or subcategory row it
        /// holds, then deletes it; returns true, or throws on missing queue settings or on any
        /// failure.
        /// </summary>
        public bool XmlToJsonConversion(string ServerPath, LoginDTO LoginDTO)
        {
            try {

                _sessionMutex.WaitOne();
                var ActiveMqUrl = Common.ReadValueFromCommonConfig("ActiveMqUrl");

                // Missing or empty settings stop the run before any file is read, so no file is
                // deleted.
                if (ActiveMqUrl == null || ActiveMqUrl == "")
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("Url is empty check Gb4CommonConfiguration..");
                }
                var ActiveMQQueueName = Common.ReadValueFromCommonConfig("ActiveMQQueueName");
                if (ActiveMQQueueName == null || ActiveMQQueueName == "")
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("QueueName is empty check Gb4CommonConfiguration..");
                }

                // The tags are written with single quotes and switched to double quotes, giving
                // <xs:element name="MITCATEGORY">. GetXmlString re-serialises through
                // XmlTextWriter, whose default quote character is the double quote, so the tags
                // match that output exactly.
                ArrayList ElementList = new ArrayList();
                ElementList.Add("<xs:element name='MITCATEGORY'>".Replace("'", "\""));
                ElementList.Add("<xs:element name='MITSUBCATEGORY'>".Replace("'", "\""));
                // GetFiles returns every file in the folder, not only .xml files. A file that
                // fails to parse throws out of the run: files handled before it are already
                // deleted, and it and later files stay in place.
                string[] xmlFiles = Directory.GetFiles(ServerPath);
                foreach (var strFile in xmlFiles)
                {
                    string xml = GetXmlString(strFile);
                    // A file that contains neither tag queues nothing but is still deleted below.
                    // A file that contains both tags is mapped once by each mapper.
                    for (int i = 0; i < ElementList.Count; i++)
                    {
                        // The test is a plain substring search, so the tag must appear exactly as
                        // built above, spacing included.
                        if (xml.Contains(ElementList[i].ToString()) == true)
                        {
                            // Stripping the quotes, the prefix and ">" recovers the bare name:
                            // <xs:element name="MITSUBCATEGORY"> becomes MITSUBCATEGORY, which the
                            // switch matches.
                            var Entity = ElementList[i].ToString().Replace("\"", "");
                            Entity = Entity.Replace("<xs:element name=", "");
                            Entity = Entity.Replace(">", "");
                            switch (Entity)
                            {
                                case "MITCATEGORY":
                                    CategoryMap(xml, ActiveMqUrl, ActiveMQQueueName, LoginDTO);
                                    break;
                                case "MITSUBCATEGORY":
                                    SubCategoryMap(xml, ActiveMqUrl, ActiveMQQueueName, LoginDTO);
                                    break;
                            }
                        }
                             
                    }
                    // The file is deleted only after its rows are queued, so if mapping throws the
                    // file stays for the next run.
                    File.Delete(strFile);



                }

                
               
                // true is the only normal return; every failure surfaces as an exception.
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {  
                // The release is in finally so that a throw from config, parsing or posting does
                // not leave the mutex held for later runs.
                _sessionMutex.ReleaseMutex();
            }
            
        }
        private void CategoryMap(string xml, string ActiveMqUrl, string ActiveMQQueueName, LoginDTO LoginDTO)
        {

            try
            {
                var xdoc = XDocument.Parse(xml);
                var root = xdoc.Element("NewDataSet");
                ItemCategoryDTO[] MXLMASTERS = null;
                if (root != null)
                {
                 MXLMASTERS = (from itm in root.Elements("MITCATEGORY")
                              select new ItemCategoryDTO
                              {
                                  // Element returns null when a child is missing, so a row without
                                  // CATCODE, CATNAME or ISSELECTED throws on .Value. ISSELECTED
                                  // must parse as 0–255: "1" gives 1, "300" throws
                                  // OverflowException and "true" throws FormatException.
                                  ItemCategoryCode = itm.Element("CATCODE").Value,
                                  ItemCategoryName = itm.Element("CATNAME").Value,
                                  ItemCategoryIsSelected = Convert.ToByte(itm.Element("ISSELECTED").Value),
                                  ItemCategoryStatus=1
                                  
                              }).ToArray();
                }
                for (int i = 0; i < MXLMASTERS.Length; i++)
                {

                    // The row is serialised first and then embedded as a string in the envelope,
                    // which is serialised again. JsonQueueProcess undoes the inner layer with
                    // JsonDeserializerString on Data.
                    var JsonPathDTO = Common.SerializeJosn(MXLMASTERS[i]);
                    JsonQueuePostDTO objJsonQueuePostDTO = new JsonQueuePostDTO();
                    objJsonQueuePostDTO.EntityId = -1899999786;
                    objJsonQueuePostDTO.Data = JsonPathDTO;

                    string JsonQueuePostDTO = Common.SerializeJosn(objJsonQueuePostDTO);
                    Common.PostToActiveMQ(JsonQueuePostDTO, ActiveMqUrl, ActiveMQQueueName, LoginDTO);
                    // The pause comes after every posted row, so a file with 30 rows takes at
                    // least 300 seconds, all while the mutex is held.
                    System.Threading.Thread.Sleep(10000);

                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }


        }
        private void SubCategoryMap(string xml, string ActiveMqUrl, string ActiveMQQueueName, LoginDTO LoginDTO)
        {

            try
            {
                var xdoc = XDocument.Parse(xml);
                var root = xdoc.Element("NewDataSet");
                ItemSubCategoryDTO[] MXLMASTERS = null;
                if (root != null)
                {
                    MXLMASTERS = (from itm in root.Elements("MITSUBCATEGORY")
                                  select new ItemSubCategoryDTO
                                  {
                                      // Besides the subcategory fields, each row must carry
                                      // CATCODE, which is used below to find the parent category.
                                      ItemSubCategoryCode = itm.Element("SUBCATCODE").Value,
                                      ItemSubCategoryName = itm.Element("SUBCATNAME").Value,
                                      ItemSubCategoryItemCategoryCode = itm.Element("CATCODE").Value,
                                      ItemSubCategoryIsSelected = Convert.ToByte(itm.Element("ISSELECTED").Value),
                                      ItemSubCategoryStatus = 1

                                  }).ToArray();
                }
                // A fresh lazy-loading DAL is built with this call's LoginDTO before the lookups.
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                for (int i = 0; i < MXLMASTERS.Length; i++)
                {
                    // Fetches ItemCategory entities whose Code equals the row's CATCODE; the query
                    // is issued once per row.
                    var ItemCategory = GenericLazy.GetCondition<ItemCategory>("Code", MXLMASTERS[i].ItemSubCategoryItemCategoryCode, OperationType.And, LoginDTO, -1, -1, null);
                    // A row whose category code is not found is skipped; later rows in the file
                    // are still queued.
                    if (ItemCategory.Count == 0)
                    {
                        continue;
                     
                    }
                    else
                    {
                        // When several categories share the code, the first one returned supplies
                        // the id.
                        MXLMASTERS[i].ItemSubCategoryItemCategoryId = ItemCategory[0].Id;
                    }
                   

                    var JsonPathDTO = Common.SerializeJosn(MXLMASTERS[i]);
                    JsonQueuePostDTO objJsonQueuePostDTO = new JsonQueuePostDTO();
                    objJsonQueuePostDTO.EntityId = -1899999778;
                    objJsonQueuePostDTO.Data = JsonPathDTO;

                    string JsonQueuePostDTO = Common.SerializeJosn(objJsonQueuePostDTO);
                    Common.PostToActiveMQ(JsonQueuePostDTO, ActiveMqUrl, ActiveMQQueueName, LoginDTO);
                    // Rows skipped above reach neither the post nor this pause, so only queued
                    // rows add the 10-second wait.
                    System.Threading.Thread.Sleep(10000);

                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }


        }

        /// <summary>
        /// Loads the file with external resolution off and returns its XML text; a parse error is
        /// written to the console and rethrown.
        /// </summary>
        private string GetXmlString(string strFile)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                try
                {
                    doc.Load(strFile);
                }
                catch (XmlException e)
                {
                    Console.WriteLine(e.Message);
                    throw;
                }
                // The DOM is written back out to text, so callers compare against the writer's
                // output rather than the raw file, for example with attribute quotes normalised.
                StringWriter sw = new StringWriter();
                XmlTextWriter tx = new XmlTextWriter(sw);
                doc.WriteTo(tx);
                return sw.ToString();
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
           
        }
    }
}
