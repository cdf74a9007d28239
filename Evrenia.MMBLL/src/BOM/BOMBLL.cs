/*
 * Saves bills of materials (a header row, its detail lines and each line's parameters), deletes
 * them, and serves serialized list, detail, explosion and tree reads. Save converts the incoming
 * DTO to persistence objects, works out the version name and closes the previous version's date
 * range with raw SQL, reserves a block of ids, and writes the object graph through a lazy-loading
 * data layer. Save runs inside a transaction it opens itself unless the caller passes one in; in
 * that case the caller does the commit. The read methods do no logic of their own: each creates a
 * BOMDAL, forwards its arguments, and returns either JSON or a record count as a string.
 */
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.CustomCode.BOM;
using TalraVia.DTO.BOM;
using TalraVia.DTO.BOM;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.Poco;

namespace Evrenia.MMBLL.BOM
{
  public partial class BOMBLL : IBOMBLL
    {

      /// <summary>
      /// <para> This function save a new record and update the existing record in table.</para>
      /// </summary>


      //Parameters :: BOMDTO Layer :: MM :: BOMDTO , LoginDTO

      public int Save(BOMDTO BOMDTO, LoginDTO LoginDTO,IGenericLazyLoadingFrameDAL SameTransaction=null,int AssemblyBOMType=1)
      {

          // Several helper objects are created up front so the finally block can clear them on
          // every exit path.
          var CommonFunctionLayer = new CommonFunctionFrameDAL();
          IGenericLazyLoadingFrameDAL GenericLayer=null;
          

          var FillEventLogLayer = new FillFrameDLLEventLogDTO();
          AutoNumberDTO Number = new AutoNumberDTO();
          var SerilizeLayer = new CommonFunctionFrameDAL();
          try
          {
              // A to-date in December 1999 is replaced with 9999-12-31 before any checks run, so
              // the from/to comparison below sees the replaced value.
              if (BOMDTO.BOMToDate.Year == 1999 && BOMDTO.BOMToDate.Month == 12)
              {
                  BOMDTO.BOMToDate = Convert.ToDateTime("9999-12-31");
              }

              // Starts at 1 to reserve one id for the header; each new detail line and each new
              // parameter adds one more in the loop further down.
              int EventCount = 1;

              // With no shared transaction a new data layer is opened here and committed at the
              // end of the method; otherwise the caller's layer is used and never committed here.
              if (SameTransaction == null)
              {
                  GenericLayer = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                
              }
              else
              {
                  GenericLayer = SameTransaction;
               
              }     
              
              // Receives the header id as it was before numbering, so it can later tell a new BOM
              // (0) from an update.
              int Id;
              //****************************************
              //>Conversion From DTO to Poco :: Generated
              //****************************************

                TalraVia.Poco.BOM BOM = CommonFunctionLayer.GenericConversionDToToPoco<TalraVia.Poco.BOM>(BOMDTO);

              // Checked after the 1999 replacement, so a from-date later than the replaced to-date
              // is still rejected.
              if (BOMDTO.BOMFromDate > BOMDTO.BOMToDate)
                {
                    throw new MethodNotAllowedException("FromDate must be less then or equal To ToDate");
                }

                // Only a new BOM (id 0) gets version numbering and closes the previous version;
                // updates skip straight to the detail checks.
                if (BOMDTO.BOMId == 0)
                {
                    // Type 0 matches earlier versions on production item and default BOM id only;
                    // type 1 below also matches on link id.
                    if (BOMDTO.BOMType == 0)
                    {
                        string FromDate = "";

                        // The from-date is formatted as text for the query: dd-MMM-yyyy when the
                        // login's database is Oracle, yyyy-MM-dd otherwise.
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                             FromDate = BOMDTO.BOMFromDate.ToString("dd-MMM-yyyy");
                        }
                        else
                        {
                            FromDate = BOMDTO.BOMFromDate.ToString("yyyy-MM-dd");
                          
                        }


                        // The name array and value array are paired by position, so an entry added
                        // to one must be added at the same index in the other.
                        string[] NamedParam = new string[] { "fromdatebom", "bomitemid", "defaultbomid" };
                        object[] value = new object[] { FromDate, BOMDTO.BOMProductionItemId, BOMDTO.DefaultBOMId };

           // Reads the version name and from-date of the row with the highest BOMID for this item
           // and default BOM. The HAVING clause stops the inner aggregate from producing a row
           // when nothing matches, so the list comes back empty.
           String DateQuery =
           "Select  VERSIONNAME as  BOMVersionName,Fromdate as BOMFromDate from "+
            "\r\nMBOM           "+
            "\r\n,"+
            "\r\n("+
            "\r\nselect"+
            "\r\nMAX(BOMID) BOMID"+
            "\r\nfrom"+
            "\r\nMBOM a"+

            "\r\nwhere a.PRODUCTIONITEMID=:bomitemid and a.DEFAULTbomid=:defaultbomid having count(*)>=1 --added by Devan For Creating Multiple BOM"+
            "\r\n)sub"+
            "\r\nwhere"+
            "\r\nsub.BOMID=MBOM.BOMID\r\n";

                        // ChangedByNamedParam is given the query text together with the names and
                        // values paired above, and the query it returns is the one executed.
                        DateQuery = CommonFunctionLayer.ChangedByNamedParam(DateQuery, NamedParam, value);
                        IList<BOMDTO> DateList = GenericLayer.ExceuteSelectQuery<BOMDTO>(DateQuery, LoginDTO);
                        // When no earlier version exists this becomes version "1", set on both the
                        // DTO and the persistence object so the two stay in step.
                        if (DateList.Count == 0)
                        {
                            BOMDTO.BOMVersionName = "1";
                            BOM.VersionName = BOMDTO.BOMVersionName;
                        }
                        else
                        {
                            // A new version must start strictly after the latest existing one; an
                            // equal or earlier from-date throws before anything is written.
                            if (DateList[0].BOMFromDate >= BOMDTO.BOMFromDate)
                            {
                                throw new MethodNotAllowedException("Bom From Date should be gretater than>>" + DateList[0].BOMFromDate.ToString("dd-MMM-yyyy") + " .. Since Other Bom version found..Please check..");
                            }
                            else
                            {
                                // The next version is the previous name plus one: a previous "3"
                                // gives "4". When the previous name is not an integer, Convert
                                // throws and the version becomes "2".
                                try
                                {
                                    int V = Convert.ToInt32(DateList[0].BOMVersionName);
                                    V = V + 1;
                                    BOMDTO.BOMVersionName = Convert.ToString(V);
                                }
                                catch (Exception)
                                {
                                    BOMDTO.BOMVersionName = "2";
                                }


                                BOM.VersionName = BOMDTO.BOMVersionName;
                            }
                        }


                        // A required quantity of zero is read as not given and is filled with the
                        // production quantity.
                        if (BOMDTO.BOMRequiredProductionQuantity == 0)
                        {
                            BOMDTO.BOMRequiredProductionQuantity = BOMDTO.BOMProductionQty;
                            BOM.RequiredProductionQuantity = BOMDTO.BOMProductionQty;
                        }

                        // Each detail line whose required quantity is zero gets per-production
                        // quantity times production quantity; for example 2.5 per unit with a
                        // production quantity of 40 gives 100.
                        for (int zz = 0; zz < BOMDTO.BOMDetailArray.Count; zz++)
                        {
                            if (BOMDTO.BOMDetailArray[zz].BOMDetailRequiredProductionQuantity == 0)
                            {
                                BOMDTO.BOMDetailArray[zz].BOMDetailRequiredProductionQuantity = (BOMDTO.BOMDetailArray[zz].BOMDetailPerProductionQuantity * BOMDTO.BOMProductionQty);
                                BOM.BOMDetailArray[zz].RequiredProductionQuantity = BOMDTO.BOMDetailArray[zz].BOMDetailPerProductionQuantity * BOMDTO.BOMProductionQty;
                            }
                        }
                        
                        // The update sets TODATE on the latest existing version to the day before
                        // the new from-date. A new version starting on the 10th leaves the
                        // previous one ending on the 9th, so the date ranges do not overlap.
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            DateQuery = "update\r\n" +
          "MBOM \r\n" +
          "a" +
          "\r\nset\r\nTODATE= (select DATEADD('day',-1,(cast (':fromdatebom' as date))) from MBOM b where b.PRODUCTIONITEMID=:bomitemid and  b.BOMID = a.BOMID   having count(*)>=1)    \r\nwhere exists\r\n" +
          "(" +
          "\r\nselect b.* from MBOM b where b.PRODUCTIONITEMID=:bomitemid  and a.DEFAULTbomid=:defaultbomid and  b.BOMID = a.BOMID and b.BOMID = (select MAX(c.BOMID) from MBOM c where c.PRODUCTIONITEMID=:bomitemid and c.DEFAULTbomid=:defaultbomid)   having count(*)>=1\r\n" +
          ")\r\n";
                        }
                        else
                        {
                            DateQuery = "update\r\n"+
                "MBOM\r\n"+
                "set\r\n"+
                "TODATE=DATEADD(day,-1,(cast (':fromdatebom' as date)))\r\n"+
                "from\r\n"+
                "(\r\n"+
                "select\r\n"+
                "MAX(BOMID)BOMID\r\n"+
                "from\r\n"+
                "MBOM a\r\n"+

                "where a.PRODUCTIONITEMID=:bomitemid  and a.DEFAULTbomid=:defaultbomid having count(*)>=1\r\n"+
                ")sub\r\n"+
                "where\r\n"+
                "sub.BOMID=MBOM.BOMID\r\n";
                        }
                        // Uses the same name and value arrays as the select, so the update works
                        // on the same item, default BOM and from-date.
                        DateQuery = CommonFunctionLayer.ChangedByNamedParam(DateQuery, NamedParam, value);

                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            GenericLayer.ExceuteUpdateQuery(DateQuery, LoginDTO);
                        }
                        else
                        {
                            GenericLayer.ExceuteUpdateQuery(DateQuery, LoginDTO);
                        }
                    }

                    // Follows the same steps as type 0. The only difference is that the version
                    // lookup and the TODATE update also filter on LINKID, so each link keeps its
                    // own version chain.
                    if (BOMDTO.BOMType == 1)
                    {
                        string FromDate = "";

                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            FromDate = BOMDTO.BOMFromDate.ToString("dd-MMM-yyyy");
                        }
                        else
                        {
                            FromDate = BOMDTO.BOMFromDate.ToString("yyyy-MM-dd");
                        }


                        // Four names here because of bomlinkid; the values must keep the same
                        // order as the names.
                        string[] NamedParam = new string[] { "fromdatebom", "bomitemid", "bomlinkid", "defaultbomid" };
                        object[] value = new object[] { FromDate, BOMDTO.BOMProductionItemId, BOMDTO.BOMLinkId, BOMDTO.DefaultBOMId };

                        String DateQuery =
            "Select  VERSIONNAME as  BOMVersionName,Fromdate as BOMFromDate from  " +
            "\r\nMBOM " +
            "\r\n, " +
            "\r\n( " +
            "\r\nselect " +
            "\r\nMAX(BOMID)BOMID " +
            "\r\nfrom " +
            "\r\nMBOM a " +

            "\r\nwhere a.PRODUCTIONITEMID=:bomitemid and a.LINKID=:bomlinkid and a.DEFAULTbomid=:defaultbomid having count(*)>=1 " +
            "\r\n)sub " +
            "\r\nwhere " +
            "\r\nsub.BOMID=MBOM.BOMID\r\n";

                        // An empty result means this item, link and default BOM have no earlier
                        // version.
                        DateQuery = CommonFunctionLayer.ChangedByNamedParam(DateQuery, NamedParam, value);
                        IList<BOMDTO> DateList = GenericLayer.ExceuteSelectQuery<BOMDTO>(DateQuery, LoginDTO);
                        if (DateList.Count == 0)
                        {
                            BOMDTO.BOMVersionName = "1";
                            BOM.VersionName = BOMDTO.BOMVersionName;
                        }
                        else
                        {
                            if (DateList[0].BOMFromDate >= BOMDTO.BOMFromDate)
                            {
                                throw new MethodNotAllowedException("Bom From Date should be gretater than>>" + DateList[0].BOMFromDate.ToString("dd-MMM-yyyy") + " .. Since Other Bom version found..Please check..");
                            }
                            else
                            {
                                try
                                {
                                    int V = Convert.ToInt32(DateList[0].BOMVersionName);
                                    V = V + 1;
                                    BOMDTO.BOMVersionName = Convert.ToString(V);
                                }
                                catch (Exception)
                                {
                                    BOMDTO.BOMVersionName = "2";
                                }


                                BOM.VersionName = BOMDTO.BOMVersionName;
                            }
                        }

                        // Same defaulting as type 0: a zero header quantity becomes the production
                        // quantity.
                        if (BOMDTO.BOMRequiredProductionQuantity == 0)
                        {
                            BOMDTO.BOMRequiredProductionQuantity = BOMDTO.BOMProductionQty;
                            BOM.RequiredProductionQuantity = BOMDTO.BOMProductionQty;
                        }

                        // Detail quantities are filled in the same way as type 0, and only on the
                        // DTO lines matter for the same reason.
                        for (int zz = 0; zz < BOMDTO.BOMDetailArray.Count; zz++)
                        {
                            if (BOMDTO.BOMDetailArray[zz].BOMDetailRequiredProductionQuantity == 0)
                            {
                                BOMDTO.BOMDetailArray[zz].BOMDetailRequiredProductionQuantity = (BOMDTO.BOMDetailArray[zz].BOMDetailPerProductionQuantity * BOMDTO.BOMProductionQty);
                                BOM.BOMDetailArray[zz].RequiredProductionQuantity = BOMDTO.BOMDetailArray[zz].BOMDetailPerProductionQuantity * BOMDTO.BOMProductionQty;
                            }
                        }

                        // Closes the latest version that matches on item, link and default BOM to
                        // the day before the new from-date.
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            DateQuery = "update\r\n" +
          "MBOM \r\n" +
          "a" +
          "\r\nset\r\nTODATE= (select DATEADD('day',-1,(cast (':fromdatebom' as date))) from MBOM b where b.PRODUCTIONITEMID=:bomitemid and  b.BOMID = a.BOMID   having count(*)>=1)    \r\nwhere exists\r\n" +
          "(" +
          "\r\nselect b.* from MBOM b where b.PRODUCTIONITEMID=:bomitemid and a.LINKID=:bomlinkid and a.DEFAULTbomid=:defaultbomid and b.BOMID = a.BOMID and b.BOMID = (select MAX(c.BOMID) from MBOM c where c.PRODUCTIONITEMID=:bomitemid and c.LINKID=:bomlinkid and c.DEFAULTbomid=:defaultbomid)   having count(*)>=1\r\n" +
          ")\r\n";
                        }
                        else
                        {
                            DateQuery = "update\r\n" +
          "MBOM\r\n" +
          "set\r\n" +
          "TODATE=DATEADD(day,-1,(cast (':fromdatebom' as date)))\r\n" +
          "from\r\n" +
          "(\r\n" +
          "select\r\n" +
          "MAX(BOMID)BOMID\r\n" +
          "from\r\n" +
          "MBOM a\r\n" +

          "where a.PRODUCTIONITEMID=:bomitemid and a.LINKID=:bomlinkid and a.DEFAULTbomid=:defaultbomid having count(*)>=1\r\n" +
          ")sub\r\n" +
          "where\r\n" +
          "sub.BOMID=MBOM.BOMID\r\n";
                        }
                        // The link id value is substituted together with the other three
                        // parameters.
                        DateQuery = CommonFunctionLayer.ChangedByNamedParam(DateQuery, NamedParam, value);

                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            GenericLayer.ExceuteUpdateQuery(DateQuery, LoginDTO);
                        }
                        else
                        {
                            GenericLayer.ExceuteUpdateQuery(DateQuery, LoginDTO);
                        }
                    
                    }

                
                }
                
                // Clears whatever details the header conversion produced; the list is rebuilt from
                // the DTO lines below, so lines and parameters are converted once, from their
                // final DTO values.
                BOM.BOMDetailArray = new List<TalraVia.Poco.BOMDetail>();


                // Captured before GetNumber can give the header an id, so Id stays 0 for a new BOM
                // and drives the save-or-update choice later.
                Id = BOM.Id;
                // The current date is turned into a date-only string, so the comparison below
                // ignores the time of day.
                string CheckCurrentDate = DateTime.Now.ToString("yyyy-MM-dd");

                // For assembly type 1, a new BOM may not start before today; an existing BOM is
                // not subject to this check.
                if (BOMDTO.AssemblyType == 1)
                {
                    if (BOMDTO.BOMId == 0 && BOMDTO.BOMFromDate < Convert.ToDateTime(CheckCurrentDate))
                    {
                        throw new MethodNotAllowedException(ExceptionMessages.UNIB0170);
                    }
                }
             
                // Every new BOM is saved open-ended to 9999-12-31, whatever to-date was supplied.
                if(BOMDTO.BOMId==0)
                {
                    BOMDTO.BOMToDate=new DateTime(9999, 12, 31);
                    BOM.ToDate = BOMDTO.BOMToDate;
                }

                // This loop counts the ids that are needed and checks quantities; it runs before
                // GetNumber, so a failed check throws before any number is requested.
                for (int i = 0; i < BOMDTO.BOMDetailArray.Count; i++)
                {
                    if (BOMDTO.BOMDetailArray[i].BOMDetailLineId == 0)
                    {
                        // Each detail line with id 0 needs a new id.
                        EventCount = EventCount + 1;
                    }
                    for (int j = 0; j < BOMDTO.BOMDetailArray[i].BOMDetailParameterArray.Count; j++)
                    {
                        if (BOMDTO.BOMDetailArray[i].BOMDetailParameterArray[j].BOMDetailParameterId == 0)
                        {
                            // Each parameter with id 0 also needs an id from the same block.
                            EventCount = EventCount + 1;
                        }
                    }

                    // Every line must satisfy net plus adjust equals final: net 10 and adjust 2
                    // pass with final 12 and throw with final 11.
                    if (!(BOMDTO.BOMDetailArray[i].BOMDetailAdjustQuantity + BOMDTO.BOMDetailArray[i].BOMDetailNetQuantity == BOMDTO.BOMDetailArray[i].BOMDetailFinalQuantity))
                    {
                        throw new MethodNotAllowedException("BOM Details NetQuantity and AdjustQuantity should be equal to FinalQuantity. Please check BOM Detail FinalQuantity");
                    }
                }

                // EventCount ids are requested for "BOM". The header and every new line and
                // parameter are numbered from the StartNumber that comes back.
                Number = GenericLayer.GetNumber(EventCount, "BOM", LoginDTO);

                // Only a new header takes StartNumber itself; lines and parameters use StartNumber
                // plus 1, plus 2 and so on.
                if (BOM.Id == 0)
                {
                    BOM.Id = Number.StartNumber;
                }
                // A default BOM id of -1 makes the BOM its own default, pointing at StartNumber.
                // When AssemblyBOMType is 1, a blank code or name is also copied from the
                // production item.
                if (BOMDTO.DefaultBOMId == -1 && AssemblyBOMType == 1)
                {
                    TalraVia.Poco.Item ItemData = new TalraVia.Poco.Item();
                    // The production item is loaded only to supply a code and name when those were
                    // left empty.
                    ItemData = GenericLayer.Get<TalraVia.Poco.Item>(BOM.BOMProductionItem.Id, LoginDTO);
                    BOM.DefaultBOM.Id = Number.StartNumber;
                    if (BOMDTO.BOMCode.ToString() == "")
                    {
                        BOM.Code = ItemData.Code;
                    }
                    if (BOMDTO.BOMName.ToString() == "")
                    {
                        BOM.Name = ItemData.Name;
                    }

                }
                // For AssemblyBOMType 0 the default id is set the same way, but code and name are
                // not filled in.
                if (BOMDTO.DefaultBOMId == -1 && AssemblyBOMType == 0)
                {
                    BOM.DefaultBOM.Id = Number.StartNumber;
                }

                // The object returned replaces BOM, so everything below works on what
                // StandardFieldAssiging hands back.
                BOM = GenericLayer.StandardFieldAssiging<TalraVia.Poco.BOM>("BOM", BOM, LoginDTO, true);
                // A fresh item object is used unless assembly type is 1, so for other types the
                // event text below is built from its default Code and Name.
                TalraVia.Poco.Item ItemDataSelect = new TalraVia.Poco.Item();
                if (BOMDTO.AssemblyType == 1)
                {
                    ItemDataSelect = GenericLayer.Get<TalraVia.Poco.Item>(BOM.BOMProductionItem.Id, LoginDTO);
                }
                // A running offset shared by lines and parameters, so every new record in this
                // save gets its own id within the reserved block.
                int StartNumber = 0;

                //**************************
                //>Lines added :: Generated
                //**************************

                for (int i = 0; i < BOMDTO.BOMDetailArray.Count; i++)
                {
                    if (BOMDTO.BOMDetailArray[i].BOMDetailLineId == 0)
                    {
                        StartNumber = StartNumber + 1;
                        BOMDTO.BOMDetailArray[i].BOMDetailLineId = Number.StartNumber + StartNumber;
                    }
                    // Every line, new or existing, is pointed at the header id set above, so the
                    // converted detail carries the right BOMId.
                    BOMDTO.BOMDetailArray[i].BOMDetailBOMId = BOM.Id;
                    //****************************************
                    //>Conversion From DTO to Poco :: Generated
                    //****************************************

                    TalraVia.Poco.BOMDetail BOMDetail = CommonFunctionLayer.GenericConversionDToToPoco<TalraVia.Poco.BOMDetail>(BOMDTO.BOMDetailArray[i]);


                    // The parameters are converted after the line, because each one needs the line
                    // id that was just assigned.
                    IList<TalraVia.Poco.BOMDetailParameter> BOMDetailParameterArrayCollection = new List<TalraVia.Poco.BOMDetailParameter>();
                    for (int j = 0; j < BOMDTO.BOMDetailArray[i].BOMDetailParameterArray.Count; j++)
                    {
                        if (BOMDTO.BOMDetailArray[i].BOMDetailParameterArray[j].BOMDetailParameterId == 0)
                        {
                            StartNumber = StartNumber + 1;
                            BOMDTO.BOMDetailArray[i].BOMDetailParameterArray[j].BOMDetailParameterId = Number.StartNumber + StartNumber;
                        }
                        // Each parameter takes its line's id, whether that id is new or already
                        // existed.
                        BOMDTO.BOMDetailArray[i].BOMDetailParameterArray[j].BOMDetailParameterBOMLineId = BOMDTO.BOMDetailArray[i].BOMDetailLineId;
                        //****************************************
                        //>Conversion From DTO to Poco :: Generated
                        //****************************************

                        TalraVia.Poco.BOMDetailParameter BOMDetailParameterLineDAO = CommonFunctionLayer.GenericConversionDToToPoco<TalraVia.Poco.BOMDetailParameter>(BOMDTO.BOMDetailArray[i].BOMDetailParameterArray[j]);
                        // The converted parameter is linked to the detail object itself, not only
                        // to its id, so the line and its parameters form one object graph.
                        BOMDetailParameterLineDAO.BOMDetail = BOMDetail;
                        BOMDetailParameterArrayCollection.Add(BOMDetailParameterLineDAO);

                    }

                    BOMDetail.BOMDetailParameterArray = BOMDetailParameterArrayCollection;
                    // The details are attached to the header in the same order as
                    // BOMDTO.BOMDetailArray. The update branch relies on this, matching the two
                    // lists by index.
                    BOM.BOMDetailArray.Add(BOMDetail);
                }

                EventLogDTO EventLogDTO = new EventLogDTO();
                // The full DTO, with its filled-in ids, versions and quantities, is serialized
                // into the event log entry.
                string EventString = SerilizeLayer.SerializeJson<BOMDTO>(BOMDTO);

                // A new BOM is saved as one object graph together with its event log entry. An
                // update instead saves the header first and then each child on its own.
                if (Id == 0)
                {
                    EventLogDTO = FillEventLogLayer.FillEventLog("Save BOM of Item Code: " + ItemDataSelect.Code + " Name: " + ItemDataSelect.Name, "", -1, LoginDTO.UserId, "", "", EventString, LoginDTO.MachineIP, EventTypeConstant.SaveBillOfMaterialId, -1, -1, BOM.Id, -1, -1, LoginDTO);
                    GenericLayer.Save<TalraVia.Poco.BOM>(BOM, LoginDTO, EventLogDTO);
                }
                else
                {
                    EventLogDTO = FillEventLogLayer.FillEventLog("Update BOM of Item Code:" + ItemDataSelect.Code + " Name: " + ItemDataSelect.Name, "", -1, LoginDTO.UserId, "", "", EventString, LoginDTO.MachineIP, EventTypeConstant.SaveBillOfMaterialId, -1, -1, BOM.Id, -1, -1, LoginDTO);
                    // The details are kept aside and removed from the header, so
                    // SaveOrUpdateGeneric on the header does not also write the child collection.
                    IList<TalraVia.Poco.BOMDetail> BomDetailArray = BOM.BOMDetailArray;
                    BOM.BOMDetailArray = new List<TalraVia.Poco.BOMDetail>();

                    GenericLayer.SaveOrUpdateGeneric(BOM, LoginDTO, EventLogDTO);

                    // For each index k, the DTO line at the same index decides between Save and
                    // SaveOrUpdateGeneric, so both lists must keep the same count and order.
                    for (int k = 0; k < BomDetailArray.Count; k++)
                    {
                        if (BOMDTO.BOMDetailArray[k].BOMDetailLineId == 0)
                        {
                            BomDetailArray[k].BOMDetailBOM = BOM;
                            GenericLayer.Save<TalraVia.Poco.BOMDetail>(BomDetailArray[k], LoginDTO);
                        }
                        else
                        {
                            // Existing lines are re-pointed at the original header id captured
                            // before numbering.
                            BomDetailArray[k].BOMDetailBOM.Id = Id;
                            GenericLayer.SaveOrUpdateGeneric(BomDetailArray[k], LoginDTO);
                        }

                        // Parameters are written after their line. Each is relinked to its detail
                        // object before saving, and the DTO parameter at the same index decides
                        // which call is used.
                        for (int parameter = 0; parameter < BomDetailArray[k].BOMDetailParameterArray.Count; parameter++)
                        {
                            if (BOMDTO.BOMDetailArray[k].BOMDetailParameterArray[parameter].BOMDetailParameterId == 0)
                            {
                                BomDetailArray[k].BOMDetailParameterArray[parameter].BOMDetail = BomDetailArray[k];
                                GenericLayer.Save<TalraVia.Poco.BOMDetailParameter>(BomDetailArray[k].BOMDetailParameterArray[parameter], LoginDTO);
                            }
                            else
                            {
                                BomDetailArray[k].BOMDetailParameterArray[parameter].BOMDetail = BomDetailArray[k];
                                GenericLayer.SaveOrUpdateGeneric(BomDetailArray[k].BOMDetailParameterArray[parameter], LoginDTO);
                            }
                        }
                    }
                }
                // The commit happens only when this method opened the transaction; a caller
                // sharing its transaction does its own commit.
                if (SameTransaction == null)
                {
                    GenericLayer.Commit();
                }
               
                return BOM.Id;
            }
            catch (Exception E)
            {
                // The rollback runs on whichever layer is in use, including a caller's shared
                // transaction, and the exception is then thrown again.
                if (GenericLayer != null)
                {
                    GenericLayer.Rollback();
                }
                throw E;
            }
            finally
            {
                // The locals are cleared on every exit, whether the method succeeds or throws.
                CommonFunctionLayer = null;
                GenericLayer = null;
                FillEventLogLayer = null;
                Number = null;
                SerilizeLayer = null;

            }

        }

        /// <summary>
        /// Description : To Delete From BOM
        /// </summary>
        public bool Delete(int BOMId, LoginDTO LoginDTO)
        {
            // Delete always opens and commits its own transaction; it cannot join a caller's
            // transaction.
            IGenericLazyLoadingFrameDAL GenericLayer = null;
            IFillFrameDLLEventLogDTO FillEventLogLayer = new FillFrameDLLEventLogDTO();
            try
            {
                GenericLayer = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Sets this BOM's DEFAULTBOMID to -1 first. All statements below run in the same
                // transaction, so a failure rolls back this change as well.
                string QuryDefaultUpdateTrue = "update MBOM set DEFAULTBOMID=-1 where BOMID=" + BOMId.ToString();
                GenericLayer.ExceuteUpdateQuery(QuryDefaultUpdateTrue, LoginDTO);
                // Detail rows in any BOM whose PREVIOUSPARENTBOMLINEID points at one of this BOM's
                // lines are deleted first. The subquery needs this BOM's lines to still exist, so
                // this must run before the detail delete.
                GenericLayer.ExceuteQuery("DELETE FROM MBOMDETAIL WHERE  PREVIOUSPARENTBOMLINEID  in(select  BOMLINEID from MBOMDETAIL where BOMID=" + BOMId.ToString() + ")", LoginDTO);
                EventLogDTO EventLogDTO = FillEventLogLayer.FillEventLog("Delete BOM with Id:" + BOMId.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, EventTypeConstant.DeleteBillOfMaterialId, -1, -1, BOMId, -1, -1, LoginDTO);
                // Order matters: details are deleted before the header row that they reference.
                GenericLayer.ExceuteQuery("DELETE FROM MBOMDETAIL WHERE BOMID=" + BOMId.ToString(), LoginDTO);
                GenericLayer.ExceuteQuery("DELETE FROM MBOM WHERE BOMID=" + BOMId.ToString(), LoginDTO);
                GenericLayer.Commit();
                return true;
            }
            catch (Exception E)
            {
                if (GenericLayer != null)
                {
                    GenericLayer.Rollback();
                }
                throw E;
            }
            finally
            {
                GenericLayer = null;
                FillEventLogLayer = null;
            }
        }

        /// <summary>
        /// Fetches the pick-list rows from BOMDAL and returns them as a JSON string.
        /// </summary>
        public string GetSelectListBOM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL common = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericLayer = new GenericNhibernateFrameDAL();

            IBOMDAL BOM = new BOMDAL();
            try
            {
                IEnumerable<BOMPicklistDTO> list = BOM.GetSelectListBOMOrderSelectList(CriteriaDTO, LoginDTO);
                return common.SerializeJson<IEnumerable<BOMPicklistDTO>>(list);


            }
            catch (Exception E)
            {
                throw E;
            }
            finally
            {
                common = null;
                GenericLayer = null;
                BOM = null;

            }
        }

        /// <summary>
        /// One call serves both the page and the count: with Count false it returns the page as
        /// JSON, with Count true it returns only the total.
        /// </summary>
        public string GetBOMDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionLayer = new CommonFunctionFrameDAL();
            IBOMDAL BOMLayer = new BOMDAL();

            try
            {
                string SerializeString = "";
                if (Count == false)
                {
                    List<BOMItemDetailDTO> POItemList = BOMLayer.GetBOMDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    SerializeString = CommonFunctionLayer.SerializeJson<List<BOMItemDetailDTO>>(POItemList);
                }
                else
                {
                    List<BOMItemDetailDTO> POItemList = BOMLayer.GetBOMDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // A count request reads NumberOfReocrds from the first row, so the data layer
                    // must return at least one row; an empty list makes the index throw.
                    SerializeString = POItemList[0].NumberOfReocrds.ToString();
                }
                return SerializeString;
            }

            catch (Exception E)
            {

                throw E;
            }
            finally
            {
                CommonFunctionLayer = null;
                BOMLayer = null;
            }
        }

        /// <summary>
        /// Returns the objects themselves instead of JSON. A null criteria is rejected up front
        /// with NotFoundException.
        /// </summary>
        public List<BOMItemDetailDTO> GetBOMDetailsObject(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IBOMDAL BOMLayer = new BOMDAL();

            try
            {
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException("Criteria has to supply for getting this report");
                }


                // Passes -1 for both the first number and the maximum result instead of a page
                // window.
                return BOMLayer.GetBOMDetails(-1, -1, CriteriaDTO, LoginDTO);
              
            }

            catch (Exception E)
            {

                throw E;
            }
            finally
            {
               
                BOMLayer = null;
            }
        }

        /// <summary>
        /// Follows the same JSON-or-count pattern as GetBOMDetails, but calls the explosion query
        /// with true as its fifth argument.
        /// </summary>
        public string GetBOMExplosionDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionLayer = new CommonFunctionFrameDAL();
            IBOMDAL BOMLayer = new BOMDAL();
            try
            {
                string SerializeString = "";
                if (Count == false)
                {
                    List<BOMItemDetailDTO> POItemList = BOMLayer.GetBOMExplosionDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, true);
                    SerializeString = CommonFunctionLayer.SerializeJson<List<BOMItemDetailDTO>>(POItemList);
                }
                else
                {
                    // In count mode the same true flag is passed with Count; the result is the
                    // first row's NumberOfReocrds as text.
                    List<BOMItemDetailDTO> POItemList = BOMLayer.GetBOMExplosionDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, true, Count);
                    SerializeString = POItemList[0].NumberOfReocrds.ToString();
                }
                return SerializeString;
            }
            catch (Exception E)
            {
                throw E;
            }
            finally
            {
                CommonFunctionLayer = null;
                BOMLayer = null;
            }
        }

        /// <summary>
        /// Follows the same JSON-or-count pattern for the explosion tree query, which takes no
        /// extra flag.
        /// </summary>
        public string GetBOMExplosionTree(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionLayer = new CommonFunctionFrameDAL();
            IBOMDAL BOMLayer = new BOMDAL();
            try
            {
                string SerializeString = "";
                if (Count == false)
                {
                    List<BOMItemDetailDTO> POItemList = BOMLayer.GetBOMExplosionTree(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    SerializeString = CommonFunctionLayer.SerializeJson<List<BOMItemDetailDTO>>(POItemList);
                }
                else
                {
                    List<BOMItemDetailDTO> POItemList = BOMLayer.GetBOMExplosionTree(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Same as the other count calls: an empty list from the data layer makes the
                    // index throw.
                    SerializeString = POItemList[0].NumberOfReocrds.ToString();
                }
                return SerializeString;
            }
            catch (Exception E)
            {
                throw E;
            }
            finally
            {
                CommonFunctionLayer = null;
                BOMLayer = null;
            }
        }
    }
}
