/*
 * Saves and reads manufacturing routings: a routing holds versions, each version holds steps, and
 * each step holds operations. The read methods load entities or DAL query results, convert them to
 * DTOs and return JSON text. RoutingSave checks the input against existing work order lines and
 * counts the rows that lack ids. It reserves one block of numbers, hands them out in walk order,
 * and finds or creates an output SKU for each step of the first version. It then saves the graph
 * and updates SKUs, item flags, nesting plans and bills of resource, each stage in its own unit of
 * work.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using System.Data;
using Oracle.DataAccess.Client;
using TalraVia.DTO.Routing;
using TalraVia.Poco;
using TalraVia.CustomCode.Routing;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.CustomCode.SKU;
using TalraVia.DTO.Item;
using TalraVia.DTO.BIllOfResource;
using TalraVia.CustomCode.BillOfResource;
using Evrenia.DevadminDAL.DTO.Base;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

namespace Evrenia.MMBLL.Routing
{
    using BillOfResource = TalraVia.Poco.BillOfResource;
    using Item = TalraVia.Poco.Item;

    /// <summary>
    /// Holds no instance state. Every method builds its own data access objects as locals, and
    /// every method except QuoteLiteral clears them in a finally block, so nothing carries over
    /// from one call to the next.
    /// </summary>
    public class RoutingBLL:IRoutingBLL
    {
        #region RoutingPickList
        /// <summary>
        /// Returns a JSON pick list of the routings that match the caller's criteria. The entities
        /// are mapped onto RoutingPicklistDTO by the shared conversion helper and the list is
        /// serialized. The non-lazy frame DAL used here is never committed or rolled back in this
        /// method, and errors are rethrown after the locals are cleared in finally.
        /// </summary>
        public string GetSelectListRouting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
         {
            IGenericFrameDAL iGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL iComFunctionFrameDAL = new CommonFunctionFrameDAL();
            IEnumerable<RoutingPicklistDTO> List = null;
            try
            {
                List<TalraVia.Poco.Routing> list = new List<TalraVia.Poco.Routing>();
                // The field list limits the load to these three columns, so the pick list carries
                // only id, code and name.
                list = iGenericFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Routing>("Id,Code,Name", 
                    -1, -1, LoginDTO, CriteriaDTO, null);
                List = iComFunctionFrameDAL.GenericConversionPocoListToPicklist<RoutingPicklistDTO>(list);
                return iComFunctionFrameDAL.SerializeJson(List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iGenericFrameDAL = null;
                iComFunctionFrameDAL = null;
                List = null;
            }
        }
        #endregion

        #region Save Routing
        /// <summary>
        /// Saves a routing graph from the DTO and returns the routing id. UpdateorEdit 0 edits in
        /// place: rows with an id are updated and rows with id 0 are inserted. UpdateorEdit 1
        /// zeroes every version, step and operation id, so the whole graph is inserted again as a
        /// new version. A RoutingId of 0 creates the routing itself. The work is spread over
        /// several units of work that are committed one after another, so a stage that has
        /// committed stays committed when a later stage fails.
        /// </summary>
        public int RoutingSave(RoutingDTO RoutingDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL iComFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL1 = null;
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL2 = null;
            RoutingDAL iRoutingDAL = new RoutingDAL();
            ISKUDAL iSKUDAL = new SKUDAL();
            IFillFrameDLLEventLogDTO iFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL3 = null;
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL4 = null;
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL5 = null;
            IBillOfResourceDAL iBillOfResourceDAL = new BillOfResourceDAL();
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL6 = null;
            try
            {
                // ItemCount counts the rows that still need an id and sizes the number block
                // reserved below. outputskuid ends up holding the output SKU of the last step of
                // the first version, and the item default SKU update reads it.
                int ItemCount = 0;
                int outputskuid = 0;
                short versionno = 0;

                var fromdate = DateTime.UtcNow;
                try
                {

                    if (RoutingDTO.UpdateorEdit == 0)
                    {
                    }
                }
                catch (Exception ex)
                {
                }
                // Both limits are checked before any data access object is opened, so an over-long
                // code or name fails without touching the database. A 20-character code passes and
                // a 21-character code is refused. A null code or name throws as soon as Length is
                // read.
                if (Convert.ToInt32(RoutingDTO.RoutingCode.Length) > 20)
                {
                    throw new MethodNotAllowedException("RoutingCode can not be more than 20");
                }
                if (Convert.ToInt32(RoutingDTO.RoutingName.Length) > 100)
                {
                    throw new MethodNotAllowedException("RoutingName can not be more than 100");
                }
                // This first unit of work only runs the work order checks below. It is committed
                // and replaced right after them, so the save stages start on a fresh session.
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                int IID = RoutingDTO.RoutingId;
                // The check depends on the mode. Editing an existing routing in place (0) is
                // refused whenever any submitted step id appears on an indent detail line. Saving
                // a new version (1) is refused only when those lines carry an indent date on or
                // after the new version's from date. A new routing (id 0, mode 0) skips both
                // checks, because none of its steps is stored yet.
                if (RoutingDTO.UpdateorEdit == 0)
                {
                    if (IID != 0)
                    {
                        // The placeholder is replaced as text with the comma list built below, or
                        // with 0 when no step has an id, so the IN clause always holds at least
                        // one value.
                        string INDENTCOUNTSQl = @"select COUNT(Indentdetailid) from TINDENTDETAIL where ROUTINGDETAILID in(:routingdetailid) 
";
                        string DDD = "";
                        int AAA = 0;

                        // Walks every version's steps and joins the non-zero step ids with commas
                        // in walk order. For example, versions with step ids [0, 12] and [15] give
                        // "12,15"; the 0 belongs to a step not yet saved and is skipped.
                        for (int BBB = 0; BBB < RoutingDTO.RoutingVersionArray.Count; BBB++)
                        {
                            AAA = RoutingDTO.RoutingVersionArray[BBB].RoutingVersionId;
                            for (int i = 0; i < RoutingDTO.RoutingVersionArray[BBB].RoutingVersionDetailArray.Count; i++)
                            {
                                if (RoutingDTO.RoutingVersionArray[BBB].RoutingVersionDetailArray[i].RoutingVersionDetailId != 0)
                                {
                                    if (DDD == "")
                                    {
                                        DDD = RoutingDTO.RoutingVersionArray[BBB].RoutingVersionDetailArray[i].RoutingVersionDetailId.ToString();
                                    }
                                    else
                                    {
                                        DDD = DDD + "," + RoutingDTO.RoutingVersionArray[BBB].RoutingVersionDetailArray[i].RoutingVersionDetailId.ToString();
                                    }
                                }
                            }
                        }
                        if (DDD == "")
                        {
                            INDENTCOUNTSQl = INDENTCOUNTSQl.Replace(":routingdetailid", "0");
                        }
                        else
                        {
                            INDENTCOUNTSQl = INDENTCOUNTSQl.Replace(":routingdetailid", DDD);
                        }

                        // Any count above zero blocks the edit, so a single indent detail line on
                        // a single step stops the whole save before anything is written.
                        int indentcount = iGenericLazyLoadingFrameDAL.TotalCountSql(INDENTCOUNTSQl, LoginDTO,true);
                        if (indentcount > 0)
                        {
                            throw new MethodNotAllowedException("Routing is already linked in Work Order so updation is not allowed..");
                        }
                    }
                }
                else
                {
                    // For a new version, this finds the latest indent date among the indent lines
                    // that use the listed steps. HAVING without GROUP BY treats all matched rows
                    // as one group, so the query yields at most one row. That row appears only
                    // when the latest date is on or after the from date spliced in as a yyyy-MM-dd
                    // string. The alias RoutingVersionFromDate carries that indent date back in
                    // the DTO.
                    string MaterialIssueVersiondateSQl = @"select MAX(d.INDENTDATE) as RoutingVersionFromDate,MAX(c.fromdate) as RoutingVersionToDate
            from TINDENTDETAIL  a, MROUTINGVERSIONDETAIL b,MROUTINGVERSION c,TINDENT d
            where 1=1
            and a.ROUTINGDETAILID=b.ROUTINGDETAILID
            and b.ROUTINGVERSIONID=c.ROUTINGVERSIONID
                and a.ROUTINGDETAILID in(:routingdetailid)       
            and a.INDENTID=d.INDENTID
            having MAX(d.INDENTDATE)>=':routingfromdate' 
";
                    string DDD = "";
                    int AAA = 0;
                    // Collects the step ids the same way as the in-place check above; here the
                    // from-date placeholder is also filled inside the version loop.
                    for (int BBB = 0; BBB < RoutingDTO.RoutingVersionArray.Count; BBB++)
                    {
                        AAA = RoutingDTO.RoutingVersionArray[BBB].RoutingVersionId;
                        for (int i = 0; i < RoutingDTO.RoutingVersionArray[BBB].RoutingVersionDetailArray.Count; i++)
                        {
                            if (RoutingDTO.RoutingVersionArray[BBB].RoutingVersionDetailArray[i].RoutingVersionDetailId != 0)
                            {
                                if (DDD == "")
                                {
                                    DDD = RoutingDTO.RoutingVersionArray[BBB].RoutingVersionDetailArray[i].RoutingVersionDetailId.ToString();
                                }
                                else
                                {
                                    DDD = DDD + "," + RoutingDTO.RoutingVersionArray[BBB].RoutingVersionDetailArray[i].RoutingVersionDetailId.ToString();
                                }
                            }
                        }
                        // Replace swaps every occurrence, so the first version's from date fills
                        // the placeholder and later passes find nothing left to replace. Only the
                        // first version's date reaches the query.
                        MaterialIssueVersiondateSQl = MaterialIssueVersiondateSQl.Replace(":routingfromdate",
                            RoutingDTO.RoutingVersionArray[BBB].RoutingVersionFromDate.ToString("yyyy-MM-dd"));
                    }
                    if (DDD == "")
                    {
                        MaterialIssueVersiondateSQl = MaterialIssueVersiondateSQl.Replace(":routingdetailid", "0");
                    }
                    else
                    {
                        MaterialIssueVersiondateSQl = MaterialIssueVersiondateSQl.Replace(":routingdetailid", DDD);
                    }
                    // A returned row means a work order is dated on or after the requested start,
                    // and the error message quotes that latest date in dd-MMM-yyyy form.
                    IList<RoutingVersionDTO> MaterialIssueversiondateDTO = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<RoutingVersionDTO>
                         (MaterialIssueVersiondateSQl, LoginDTO, -1, -1, null);

                    if (MaterialIssueversiondateDTO.Count > 0)
                    {
                        throw new MethodNotAllowedException("Using this routing work order is already generated till " + MaterialIssueversiondateDTO[0].RoutingVersionFromDate.ToString("dd-MMM-yyyy") + " so routing version date should be more than the wo date ..");
                    }
                }
                // Committing here ends the check session; the new unit of work opened next carries
                // the writes that follow.
                iGenericLazyLoadingFrameDAL.Commit();
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                // Counts every row that needs a new id: one for a new routing, then one for each
                // version, step and operation whose id is 0. In new-version mode the ids are
                // zeroed first, so every row of the submitted graph counts. For example, a new
                // routing with one version of three steps, each with two operations, needs 1 + 1 +
                // 3 + 6 = 11 numbers.
                if (IID == 0)
                {
                    ItemCount++;
                }
                for (int i1 = 0; i1 < RoutingDTO.RoutingVersionArray.Count; i1++)
                {
                    if (RoutingDTO.UpdateorEdit == 1)
                    {
                        RoutingDTO.RoutingVersionArray[i1].RoutingVersionId = 0;
                    }

                    if (RoutingDTO.RoutingVersionArray[i1].RoutingVersionId == 0)
                    {
                        ItemCount++;
                    }
                    for (int i2 = 0; i2 < RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray.Count; i2++)
                    {
                        // A version with a single step gets OutputSKUId -1 here, whatever was
                        // sent. With ProductType 0, SKU posting off and IsLastProcessWIP 0, this
                        // sends that step down the "-SA" SKU lookup further on.
                        if (RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray.Count == 1)
                        {
                            RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].OutputSKUId = -1;
                        }
                        if (RoutingDTO.UpdateorEdit == 1)
                        {
                            RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingVersionDetailId = 0;
                        }
                        if (RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingVersionDetailId == 0)
                        {
                            ItemCount++;
                        }
                        if (RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingVersionDetailLocationType == 0)
                        {}
                        for (int i3 = 0; i3 < RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingOperationArray.Count; i3++)
                        {
                            if (RoutingDTO.UpdateorEdit == 1)
                            {
                                RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingOperationArray[i3].RoutingOperationId = 0;
                            }
                            if (RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingOperationArray[i3].RoutingOperationId == 0)
                            {
                                ItemCount++;
                            }
                        }
                    }
                }
                // The conversion runs after the id resets and the -1 marking above, so the POCO
                // graph carries those values. The DTO keeps them too and is read again later to
                // tell new rows from existing ones.
                TalraVia.Poco.Routing RoutPOCO = iComFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.Routing>(RoutingDTO); 
                IList<RoutingVersionDetail> ApRouVerDetaillist = new List<RoutingVersionDetail>();
                // Reserves ItemCount numbers under the ROUTING key. The code hands them out as
                // StartNumber onward, one number for each row counted above.
                AutoNumberDTO Id = iGenericLazyLoadingFrameDAL.GetNumber(ItemCount, "ROUTING", LoginDTO);
                // A new routing takes the first reserved number as its id, and its first version
                // is numbered 1 whatever value was submitted.
                if (RoutPOCO.Id == 0)
                {
                    RoutPOCO.Id = Id.StartNumber;
                    RoutPOCO.RoutingVersionArray[0].Version = 1;
                    versionno = RoutPOCO.RoutingVersionArray[0].Version;
                    fromdate = RoutPOCO.RoutingVersionArray[0].FromDate;
                }
                else
                {
                    // For an existing routing, the stored versions are read in their own short
                    // unit of work and committed at once, so the version numbering below is based
                    // on what is already saved.
                    iGenericLazyLoadingFrameDAL1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                    IList<TalraVia.Poco.RoutingVersion> routingversion = iGenericLazyLoadingFrameDAL1.GetCondition<RoutingVersion>
                        ("Routing.Id", RoutPOCO.Id, OperationType.Equal, LoginDTO);
                    iGenericLazyLoadingFrameDAL1.Commit();
                    if (routingversion.Count > 0)
                    {
                        if (RoutingDTO.UpdateorEdit == 1)
                        {
                            // The new version is numbered as the last entry of the loaded list
                            // plus one, so stored versions 1 and 2 in that order give 3. The
                            // previous version's id and the day before the requested from date go
                            // to UpdateRoutingVersion on the main unit of work. The date it
                            // returns becomes the new version's from date. The DTO gets the same
                            // number, and BORPOST later uses it to find this version's steps.
                            int version = routingversion.Count;
                            RoutPOCO.RoutingVersionArray[0].Version = Convert.ToInt16(routingversion[version - 1].Version + 1);
                            RoutingDTO.RoutingVersionArray[0].RoutingVersionVersion = RoutPOCO.RoutingVersionArray[0].Version;
                            versionno = RoutPOCO.RoutingVersionArray[0].Version;
                            DateTime fromdate1 = RoutPOCO.RoutingVersionArray[0].FromDate.AddDays(-1); 
                            RoutPOCO.RoutingVersionArray[0].FromDate = iRoutingDAL.UpdateRoutingVersion(routingversion[version - 1].Id, fromdate1, LoginDTO, iGenericLazyLoadingFrameDAL);
                            fromdate = RoutPOCO.RoutingVersionArray[0].FromDate;
                        }
                        if (RoutingDTO.UpdateorEdit == 0)
                        {
                            if (IID == 0)
                            {
                                versionno = RoutPOCO.RoutingVersionArray[0].Version;
                                fromdate = RoutPOCO.RoutingVersionArray[0].FromDate;
                            }
                            else
                            {
                                // Editing in place gives the first submitted version the number of
                                // the last loaded version, so an in-place save never raises the
                                // version number.
                                int version = routingversion.Count;
                                RoutPOCO.RoutingVersionArray[0].Version = Convert.ToInt16(routingversion[version - 1].Version);
                                versionno = RoutPOCO.RoutingVersionArray[0].Version;
                                fromdate = RoutPOCO.RoutingVersionArray[0].FromDate;
                            }
                        }
                    }
                }
                // count is the number of steps in the first version. The test count == i + 1 below
                // picks out the last step, whose output SKU is kept in outputskuid. Only the first
                // version goes through the SKU handling that follows.
                int count = RoutingDTO.RoutingVersionArray[0].RoutingVersionDetailArray.Count;

                iGenericLazyLoadingFrameDAL2 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                // ProductType 0 runs the SKU handling. Any other value makes every step of the
                // first version output the routing's item with SKU -1.
                if (RoutPOCO.ProductType == 0)
                {
                    // The item is loaded for its DefaultSKU, which decides the item update after
                    // the step loop.
                    Item ItemPOCO = iGenericLazyLoadingFrameDAL2.Get<Item>(RoutingDTO.ItemId, LoginDTO);

                    // IsSKUPosting 0 settles each step's output SKU: a step with no SKU (0), or
                    // one marked -1 while the last process is not WIP, gets an SKU looked up or
                    // created. Any other IsSKUPosting value keeps the submitted SKUs and only
                    // turns 0 into -1.
                    if (RoutingDTO.RoutingVersionArray[0].IsSKUPosting == 0)
                    {
                        for (int i = 0; i < RoutingDTO.RoutingVersionArray[0].RoutingVersionDetailArray.Count; i++)
                        {
                            if (count == (i + 1))
                            {
                                // On the last step the POCO's current output SKU is taken first;
                                // the lookup or creation below may replace it.
                                outputskuid = RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id;
                            }
                            // There are two kinds of lookup. A -1 step with IsLastProcessWIP 0
                            // searches for the item's "-SA" SKU. A step with SKU 0 searches for
                            // the item's SKU for the step's process, narrowed by stage when
                            // IsStageOrProcess is 0. Steps that already carry a real SKU id skip
                            // this block.
                            if (RoutingDTO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKUId == 0 || (RoutingDTO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKUId == -1 && RoutingDTO.RoutingVersionArray[0].IsLastProcessWIP == 0))
                            {
                                List<AttributesCriteriaDTO> attributeslist = new List<AttributesCriteriaDTO>();
                                List<SectionCriteriaDTO> sectionlist = new List<SectionCriteriaDTO>();
                                CriteriaDTO CRITERIADTO = new CriteriaDTO();
                                AttributesCriteriaDTO attriDTO = new AttributesCriteriaDTO();
                                List<SKUDTO> SKUDTO = new List<SKUDTO>();
                                if (RoutingDTO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKUId == -1 && RoutingDTO.RoutingVersionArray[0].IsLastProcessWIP == 0)
                                {
                                    attriDTO = new AttributesCriteriaDTO();
                                    attriDTO.FieldName = "ItemId";
                                    attriDTO.OperationType = CriteriaDTO.OperationType.Equal;
                                    attriDTO.FieldValue = Convert.ToInt32(RoutPOCO.Item.Id);
                                    attriDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                    attributeslist.Add(attriDTO);

                                    attriDTO = new AttributesCriteriaDTO();
                                    attriDTO.FieldName = "Code";
                                    attriDTO.OperationType = CriteriaDTO.OperationType.Equal;
                                    // Code and name are cut as the new SKU below cuts them, so
                                    // an SKU made by an earlier save is found again.
                                    string saCode = RoutPOCO.Item.Code + "-SA";
                                    // QuoteLiteral wraps the text in single quotes and doubles any
                                    // quote inside it, while the numeric ItemId criterion above
                                    // goes in as an int. The name criterion below is cut at 50
                                    // characters, the same limit used for the name of a created
                                    // SKU.
                                    attriDTO.FieldValue = QuoteLiteral((saCode.Length > 30) ? saCode.Substring(0, 30) : saCode);
                                    attriDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                    attributeslist.Add(attriDTO);

                                    attriDTO = new AttributesCriteriaDTO();
                                    attriDTO.FieldName = "Name";
                                    attriDTO.OperationType = CriteriaDTO.OperationType.Equal;
                                    attriDTO.FieldValue = QuoteLiteral((saCode.Length > 50) ? saCode.Substring(0, 50) : saCode);
                                    attriDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                    attributeslist.Add(attriDTO);

                                    SectionCriteriaDTO seccriteria = new SectionCriteriaDTO();
                                    seccriteria.AttributesCriteriaList = attributeslist;
                                    seccriteria.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.SectionOperationType.AND;
                                    sectionlist.Add(seccriteria);
                                    CRITERIADTO.SectionCriteriaList = sectionlist;
                                }
                                else
                                {
                                    // The process-mode search matches the item and the step's
                                    // process. Only in stage mode is Season also matched to the
                                    // step's stage, so there two steps with the same process but
                                    // different stages resolve to different SKUs.
                                    attriDTO = new AttributesCriteriaDTO();
                                    attriDTO.FieldName = "ItemId";
                                    attriDTO.OperationType = CriteriaDTO.OperationType.Equal;
                                    attriDTO.FieldValue = Convert.ToInt32(RoutPOCO.Item.Id);
                                    attriDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                    attributeslist.Add(attriDTO);

                                    attriDTO = new AttributesCriteriaDTO();
                                    attriDTO.FieldName = "ProcessId";
                                    attriDTO.OperationType = CriteriaDTO.OperationType.Equal;
                                    attriDTO.FieldValue = Convert.ToInt32(RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].Process.Id);
                                    attriDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                    attributeslist.Add(attriDTO);

                                    if (RoutingDTO.RoutingVersionArray[0].IsStageOrProcess == 0)
                                    {
                                        attriDTO = new AttributesCriteriaDTO();
                                        attriDTO.FieldName = "Season";
                                        attriDTO.OperationType = CriteriaDTO.OperationType.Equal;
                                        attriDTO.FieldValue = QuoteLiteral(RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].Stage);
                                        attriDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                        attributeslist.Add(attriDTO);
                                    }

                                    SectionCriteriaDTO seccriteria1 = new SectionCriteriaDTO();
                                    seccriteria1.AttributesCriteriaList = attributeslist;
                                    seccriteria1.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.SectionOperationType.AND;
                                    sectionlist.Add(seccriteria1);
                                    CRITERIADTO.SectionCriteriaList = sectionlist;
                                }
                                // The criteria are ANDed inside a single section, so every listed
                                // field must match.
                                SKUDTO = iSKUDAL.GetSKUList(CRITERIADTO, LoginDTO);
                                // On a match, a step with no SKU takes the first SKU found. A -1
                                // step keeps -1 unless it is the last step, where the found SKU
                                // replaces it. outputskuid is only set on the last step, so the
                                // net weight update below runs only there and writes that step's
                                // NetWeight to the SKU row. On earlier steps outputskuid is still
                                // 0 and the update is skipped.
                                if (SKUDTO.Count > 0)
                                {
                                    if (RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id == 0)
                                    {

                                        RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id = SKUDTO[0].SKUId;
                                    }
                                    // The last step decides outputskuid. A -1 last step takes the
                                    // found SKU both on the POCO and in outputskuid, while any
                                    // other last step keeps the SKU it already holds.
                                    if (count == (i + 1))
                                    {
                                        if (RoutingDTO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKUId == -1 && RoutingDTO.RoutingVersionArray[0].IsLastProcessWIP == 0)
                                        {
                                            RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id = SKUDTO[0].SKUId;
                                            outputskuid = SKUDTO[0].SKUId;
                                        }
                                        else
                                        {
                                            outputskuid = RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id;
                                        }
                                    }

                                    if (outputskuid != 0)
                                    {
                                        string routingsql = "UPDATE MSKU SET NETWEIGHT=" + RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].NetWeight.ToString() + " WHERE SKUID=" + outputskuid.ToString();
                                        iGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(routingsql, LoginDTO, null);
                                    }
                                }

                                // With no match, an SKU is created under one newly reserved SKU
                                // number. Its code and name join the item code with the process
                                // (process mode, code cut at 15) or with the stage (stage mode,
                                // code cut at 30). The "-SA" form overrides both for a -1 step.
                                // For example, item code "BOLT" with process code "CUT" and name
                                // "Cutting" gives code "BOLT-CUT" and name "BOLT-Cutting".
                                if (SKUDTO.Count == 0)
                                {
                                    AutoNumberDTO IDD = iGenericLazyLoadingFrameDAL2.GetNumber(1, "SKU", LoginDTO);
                                    SKUDTO iSKUDTO = new SKUDTO();
                                    iSKUDTO.SKUId = IDD.StartNumber;
                                    iSKUDTO.ItemId = RoutPOCO.Item.Id;
                                    iSKUDTO.ProcessId = RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].Process.Id;
                                    if (RoutingDTO.RoutingVersionArray[0].IsStageOrProcess == 1)
                                    {
                                        string str = RoutPOCO.Item.Code + "-" + RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].Process.Code;
                                        string str1 = RoutPOCO.Item.Code + "-" + RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].Process.Name;
                                        iSKUDTO.SKUCode = (str.Length > 15) ? str.Substring(0, 15) : str;
                                        iSKUDTO.SKUName = (str1.Length > 50) ? str1.Substring(0, 50) : str1;
                                    }
                                    if (RoutingDTO.RoutingVersionArray[0].IsStageOrProcess == 0)
                                    {
                                        string str = RoutPOCO.Item.Code + "-" + RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].Stage;
                                        string str1 = RoutPOCO.Item.Code + "-" + RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].Stage + "-" + RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].Process.Name;
                                        iSKUDTO.SKUCode = (str.Length > 30) ? str.Substring(0, 30) : str;
                                        iSKUDTO.SKUName = (str1.Length > 50) ? str1.Substring(0, 50) : str1;
                                    }
                                    if (RoutingDTO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKUId == -1 && RoutingDTO.RoutingVersionArray[0].IsLastProcessWIP == 0)
                                    {
                                        string str = RoutPOCO.Item.Code + "-SA";
                                        string str1 = RoutPOCO.Item.Code + "-SA";
                                        iSKUDTO.SKUCode = (str.Length > 30) ? str.Substring(0, 30) : str;
                                        iSKUDTO.SKUName = (str1.Length > 50) ? str1.Substring(0, 50) : str1;
                                    }
                                    // The remaining fields get fixed values: -1 for the count,
                                    // color, brand, size and style links, 0 for the measures,
                                    // "NONE" for the text fields, status and version 1, and sort
                                    // order 9999. Season follows the stage only in stage mode, and
                                    // the net weight comes from the step.
                                    iSKUDTO.CountId = -1;
                                    iSKUDTO.ColorId = -1;
                                    iSKUDTO.BrandId = -1;
                                    iSKUDTO.SKUEnds = 0;
                                    iSKUDTO.SKUHeight = 0;
                                    iSKUDTO.SKUPick = 0;
                                    iSKUDTO.SKUPricePoint = "NONE";
                                    iSKUDTO.SKUReed = 0;
                                    if (RoutingDTO.RoutingVersionArray[0].IsStageOrProcess == 1)
                                    {
                                        iSKUDTO.SKUSeason = "NONE";
                                    }
                                    else
                                    {
                                        iSKUDTO.SKUSeason = RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].Stage;
                                    }
                                    iSKUDTO.SKUSizeId = -1;
                                    iSKUDTO.SKUSKULength = 0;
                                    iSKUDTO.SKUSKUWeight = 0;
                                    iSKUDTO.SKUSpecs = "NONE";
                                    iSKUDTO.SKUStyleId = -1;
                                    iSKUDTO.SKUNetWeight = RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].NetWeight;
                                    iSKUDTO.SKUThickness = 0;
                                    iSKUDTO.SKUWidth = 0;
                                    iSKUDTO.SKUStatus = 1;
                                    iSKUDTO.SKUVersion = 1;
                                    iSKUDTO.SKUSortOrder = 9999;
                                    // Standard fields are filled through the main unit of work,
                                    // but the SKU is saved on the second one. That unit is
                                    // committed once after the step loop, before any routing rows
                                    // are written.
                                    TalraVia.Poco.SKU SKU = iComFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.SKU>(iSKUDTO);
                                    SKU = iGenericLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.SKU>("SKU", SKU, LoginDTO, true);
                                    iGenericLazyLoadingFrameDAL2.Save<TalraVia.Poco.SKU>(SKU, LoginDTO, null);
                                    // A created SKU id is applied the same way as a found one:
                                    // always to a step with SKU 0, and to a -1 step only when it
                                    // is the last step.
                                    if (RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id == 0)
                                    {

                                        RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id = IDD.StartNumber;
                                    }
                                    if (count == (i + 1))
                                    {
                                        if (RoutingDTO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKUId == -1 && RoutingDTO.RoutingVersionArray[0].IsLastProcessWIP == 0)
                                        {
                                            RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id = IDD.StartNumber;
                                            outputskuid = IDD.StartNumber;
                                        }
                                        else
                                        {
                                            outputskuid = RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id;
                                        }
                                    }
                                }
                            }

                            // Whichever branch ran, the last step's output SKU is read back from
                            // the POCO, so outputskuid matches what will be saved for that step.
                            // Every step then outputs the routing's own item.
                            if (count == (i + 1))
                            {
                                outputskuid = RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id;

                            }
                            RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputItem.Id = RoutPOCO.Item.Id;
                        }
                        iGenericLazyLoadingFrameDAL2.Commit();
                    }
                    else
                    {
                        // With SKU posting on, the submitted SKUs are kept. A step with 0 is
                        // stored as -1, and the last step's SKU still goes into outputskuid.
                        for (int i = 0; i < RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray.Count; i++)
                        {
                            RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputItem.Id = RoutPOCO.Item.Id;
                            if (RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id == 0)
                            {
                                RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id = -1;
                            }
                            if (count == (i + 1))
                            {
                                outputskuid = RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id;
                            }
                        }
                        iGenericLazyLoadingFrameDAL2.Commit();
                    }
                    // The item update depends on the item's default SKU. With no default (-1) and
                    // more than one step, the last step's output SKU becomes the default and SKU
                    // tracking is switched off; a single-step routing leaves the item alone. With
                    // a default already set, only tracking is switched off. The two conditions
                    // exclude each other, so at most one update runs.
                    if (ItemPOCO.DefaultSKU.Id == -1)
                    {
                        if (RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray.Count == 1)
                        { }
                        else
                        {
                            string DefualtSKUId = @"UPDATE Item item SET item.IsSKUTrackingapplicable=0,item.DefaultSKU.Id=:skuid where item.Id=:itemid 
";
                            string[] A = { "skuid", "itemid" };
                            object[] B = { outputskuid, ItemPOCO.Id };
                            DefualtSKUId = iComFunctionFrameDAL.ChangedByNamedParam(DefualtSKUId, A, B);
                            iGenericLazyLoadingFrameDAL.ExceuteUpdateHqlQuery(DefualtSKUId, LoginDTO, null);
                        }
                    }
                    if (!(ItemPOCO.DefaultSKU.Id == -1))
                    {
                        string SKUTrackingupdate = @"UPDATE Item item SET item.IsSKUTrackingapplicable=0 where item.Id=:itemid 
";
                        string[] A = { "itemid" };
                        object[] B = { ItemPOCO.Id };
                        SKUTrackingupdate = iComFunctionFrameDAL.ChangedByNamedParam(SKUTrackingupdate, A, B);
                        iGenericLazyLoadingFrameDAL.ExceuteUpdateHqlQuery(SKUTrackingupdate, LoginDTO, null);
                    }
                }
                else
                {
                    for (int i = 0; i < RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray.Count; i++)
                    {
                        RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputItem.Id = RoutPOCO.Item.Id;
                        RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[i].OutputSKU.Id = -1;
                    }
                    iGenericLazyLoadingFrameDAL2.Commit();
                }
                // A nonzero IsLastProcessWIP forces the last step's output SKU to -1 after all the
                // SKU work, for every product type. This runs after the item default SKU update,
                // so that update used the SKU the last step held before this reset. A first
                // version with no steps makes count 0, and this index then throws.
                if (RoutingDTO.RoutingVersionArray[0].IsLastProcessWIP == 0)
                {}
                else
                {
                    RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[count - 1].OutputSKU.Id = -1;
                }
                // Standard fields are filled on the routing before the ids are handed out below.
                RoutPOCO = iGenericLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.Routing>("ROUTING", RoutPOCO, LoginDTO, true);
                // For example, a new routing with StartNumber 500, one version, and two steps of
                // one operation each gets routing 500, version 501, step 502, operation 503, step
                // 504 and operation 505. Adding one step with one operation to an existing routing
                // starts at v = -1, so the step gets 500 and its operation 501 out of a two-number
                // block.
                int v = (IID == 0) ? 0 : -1;
                int m1RouVerNo = 0;
                // Reserved ids are handed out in walk order, using v as the offset into the block.
                // Each new version, step or operation takes StartNumber + v + 1, and v is then
                // advanced. v starts at -1 for an existing routing, which reserved no routing id.
                // Parent links are set on new rows so they save under the right owner.
                for (int i1 = 0; i1 < RoutPOCO.RoutingVersionArray.Count; i1++)
                {
                    if (RoutPOCO.RoutingVersionArray[i1].Id == 0)
                    {
                        RoutPOCO.RoutingVersionArray[i1].Id = Id.StartNumber + (v + 1);
                        RoutPOCO.RoutingVersionArray[i1].Routing = RoutPOCO;
                        v++;
                    }
                    for (int i2 = 0; i2 < RoutPOCO.RoutingVersionArray[i1].RoutingVersionDetailArray.Count; i2++)
                    {
                        if (RoutPOCO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].Id == 0)
                        {
                            RoutPOCO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].Id = Id.StartNumber + (v + 1);
                            RoutPOCO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingVersion = RoutPOCO.RoutingVersionArray[i1];
                            v++;

                        }
                        ApRouVerDetaillist.Add(RoutPOCO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2]);
                        m1RouVerNo = 1;
                        for (int i3 = 0; i3 < RoutPOCO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingOperationArray.Count; i3++)
                        {
                            if (RoutPOCO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingOperationArray[i3].Id == 0)
                            {
                                RoutPOCO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingOperationArray[i3].Id = Id.StartNumber + (v + 1);
                                RoutPOCO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingOperationArray[i3].RoutingDetail = RoutPOCO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2];
                                v++;
                            }

                        }
                        m1RouVerNo = 1;
                    }
                }
                // When nesting plan lines exist for the routing's item, all of them are pointed at
                // the output SKU of the first step of the first version, through a plain SQL
                // update on the main unit of work.
                iGenericLazyLoadingFrameDAL4 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                IList<NestingPlanDetail> nestingPlanDetailList = iGenericLazyLoadingFrameDAL4.GetCondition<NestingPlanDetail>
                    ("Item.Id", RoutPOCO.Item.Id, OperationType.Equal, LoginDTO);
                iGenericLazyLoadingFrameDAL4.Commit();
                if (nestingPlanDetailList.Count > 0)
                {
                    string updatenestingsql = "UPDATE TNESTINGPLANDETAIL SET SKUID=" + RoutPOCO.RoutingVersionArray[0].RoutingVersionDetailArray[0].OutputSKU.Id.ToString() + " WHERE ITEMID=" + RoutPOCO.Item.Id.ToString() + " ";
                    iGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(updatenestingsql, LoginDTO, null);
                }
                // A new routing is written through a single Save of the routing object, which
                // holds its versions, steps and operations, together with the save event. It is
                // committed at once, and no bill-of-resource posting runs on this path.
                if (IID == 0)
                {
                    EventLogDTO eventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog("Routing Saved  For Name:" + RoutingDTO.RoutingName, "", -1, LoginDTO.UserId, "", "", "",
                                                     LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveRoutingEventTypeId, -1, -1, RoutPOCO.Id,
                                                      -1, -1, LoginDTO);
                   
                    iGenericLazyLoadingFrameDAL.Save<TalraVia.Poco.Routing>(RoutPOCO, LoginDTO, eventLogDTO);
                   
                    iGenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    // On update, each step's output SKU is first written straight to
                    // MROUTINGVERSIONDETAIL in its own unit of work and committed. Steps whose ids
                    // were just reserved have no row yet, so their update matches nothing, and
                    // their SKU is written by the step save further down.
                    iGenericLazyLoadingFrameDAL2 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                    for (int i1 = 0; i1 < RoutPOCO.RoutingVersionArray.Count; i1++)
                    {
                        for (int i2 = 0; i2 < RoutPOCO.RoutingVersionArray[i1].RoutingVersionDetailArray.Count; i2++)
                        {
                            string routingskusql = "Update MROUTINGVERSIONDETAIL set outputskuid=" + RoutPOCO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].OutputSKU.Id.ToString() + " where ROUTINGDETAILID=" + RoutPOCO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].Id.ToString();
                            iGenericLazyLoadingFrameDAL2.ExceuteQuery(routingskusql, LoginDTO, null);
                        }
                    }

                    iGenericLazyLoadingFrameDAL2.Commit();
                    
                    EventLogDTO eventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog("Routing Updated For Name:" + RoutingDTO.RoutingName, "", -1, LoginDTO.UserId, "", "", "",
                                                                       LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveRoutingEventTypeId, -1, -1, RoutPOCO.Id,
                                                                       -1, -1, LoginDTO);
                    // The version list is set aside and the routing gets an empty list for the
                    // header save. The list set aside is then walked, and each version, step and
                    // operation is saved explicitly.
                    IList<RoutingVersion> RoutingVersionTO = RoutPOCO.RoutingVersionArray;

                    RoutPOCO.RoutingVersionArray = new List<RoutingVersion>();
                    // The header save records the update event; the versions below are saved on
                    // the same unit of work without events of their own.
                    iGenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(RoutPOCO, LoginDTO,eventLogDTO);

                    // Removed step ids are deleted once, before the versions are saved, when the
                    // version is edited in place; a new version leaves the earlier one's steps.
                    // Tokens that do not parse as integers are dropped. For example, "12, x,15"
                    // becomes "12,15".
                    if (RoutingDTO.UpdateorEdit != 1 && RoutingDTO.DeletedRoutingDetailIds != "")
                    {
                        string deletedRoutingDetailIds = string.Join(",", (RoutingDTO.DeletedRoutingDetailIds ?? "").Split(',')
                            .Select(x => x.Trim()).Where(x => { int n; return int.TryParse(x, out n); }));
                        iGenericLazyLoadingFrameDAL.ExceuteQuery("DELETE FROM MROUTINGVERSIONDETAIL WHERE ROUTINGDETAILID IN (" + deletedRoutingDetailIds + ")", LoginDTO, null);
                    }

                    for (int i1 = 0; i1 < RoutingVersionTO.Count; i1++)
                    {                       

                        // New versus existing is decided from the DTO ids, not the POCO ids,
                        // because the POCO rows were already given reserved ids above. This relies
                        // on the DTO and POCO lists having the same order and length.
                        if (RoutingDTO.RoutingVersionArray[i1].RoutingVersionId == 0)
                        {
                            RoutingVersionTO[i1].Routing = RoutPOCO;
                            // A new version is inserted with its link set to the routing object
                            // just saved.
                            iGenericLazyLoadingFrameDAL.Save<TalraVia.Poco.RoutingVersion>(RoutingVersionTO[i1], LoginDTO, null);
                        }
                        else
                        {                           
                            // An existing version is relinked by setting the id on the routing
                            // reference it already carries, not by assigning the routing object.
                            RoutingVersionTO[i1].Routing.Id = IID;
                            iGenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(RoutingVersionTO[i1], LoginDTO, null);
                        }

                        for (int i2 = 0; i2 < RoutingVersionTO[i1].RoutingVersionDetailArray.Count; i2++)
                        {
                            
                            
                            // An existing step is updated, and its bill-of-resource rows are
                            // rewritten from the step. Version and dates come from the version,
                            // batch quantity from LeadTimeLotSize, cycle time from
                            // VariableLeadTime and setup time from FixedLeadTime. TimeRequired is
                            // FixedLeadTime / LeadTimeLotSize + VariableLeadTime /
                            // VariableQuantity; for example, 30 / 10 + 20 / 4 = 3 + 5 = 8. New
                            // steps get no such update here.
                            if (RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingVersionDetailId == 0)
                            {
                                RoutingVersionTO[i1].RoutingVersionDetailArray[i2].RoutingVersion = RoutingVersionTO[i1];
                                iGenericLazyLoadingFrameDAL.Save<TalraVia.Poco.RoutingVersionDetail>(RoutingVersionTO[i1].RoutingVersionDetailArray[i2], LoginDTO, null);
                            }
                            else
                            {
                                RoutingVersionTO[i1].RoutingVersionDetailArray[i2].RoutingVersion = RoutingVersionTO[i1];
                                iGenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(RoutingVersionTO[i1].RoutingVersionDetailArray[i2], LoginDTO);
                                DateTime fromdatede = RoutingVersionTO[i1].FromDate;
                                // Only the day is kept, because the literal 00:00:00 takes the
                                // place of the time. In a custom format, / and : are the culture's
                                // date and time separators, and M and d drop leading zeros, so the
                                // 7th of March comes out as year/3/7 00:00:00 under the invariant
                                // culture.
                                string fromdateN = string.Format("{0:yyyy/M/d 00:00:00}", fromdatede);
                                DateTime todate = RoutingVersionTO[i1].ToDate;
                                string todateN = string.Format("{0:yyyy/M/d 00:00:00}", todate);
                                double durationT = (RoutingVersionTO[i1].RoutingVersionDetailArray[i2].FixedLeadTime / RoutingVersionTO[i1].RoutingVersionDetailArray[i2].LeadTimeLotSize) + (RoutingVersionTO[i1].RoutingVersionDetailArray[i2].VariableLeadTime / RoutingVersionTO[i1].RoutingVersionDetailArray[i2].VariableQuantity);
                                string updateBOR = @"UPDATE BillOfResource bor SET bor.Version=:version,bor.FromDate=':fromdate',bor.ToDate=':todate',bor.VariableQuantity=:varqty,bor.BatchQuantity=:batchqty,bor.CycleTime=:cycletime,bor.SetupTime=:setuptime,bor.TimeRequired=:duration where bor.RoutingDetail.Id in(:routingdetailid )
";
                                string[] A = { "fromdate", "todate", "version", "varqty", "batchqty", "cycletime", "setuptime", "routingdetailid", "duration" };
                                object[] B = { fromdateN, todateN, RoutingVersionTO[i1].Version, RoutingVersionTO[i1].RoutingVersionDetailArray[i2].VariableQuantity, RoutingVersionTO[i1].RoutingVersionDetailArray[i2].LeadTimeLotSize, RoutingVersionTO[i1].RoutingVersionDetailArray[i2].VariableLeadTime, RoutingVersionTO[i1].RoutingVersionDetailArray[i2].FixedLeadTime, RoutingVersionTO[i1].RoutingVersionDetailArray[i2].Id, durationT };
                                updateBOR = iComFunctionFrameDAL.ChangedByNamedParam(updateBOR, A, B);
                                iGenericLazyLoadingFrameDAL.ExceuteUpdateHqlQuery(updateBOR, LoginDTO, null);
                            }

                            // Operations follow the same rule: a DTO operation id of 0 means
                            // insert and any other id means update, with the parent link set first
                            // in both cases.
                            for (int i3 = 0; i3 < RoutingVersionTO[i1].RoutingVersionDetailArray[i2].RoutingOperationArray.Count; i3++)
                            {
                                if (RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingOperationArray[i3].RoutingOperationId == 0)
                                {
                                    RoutingVersionTO[i1].RoutingVersionDetailArray[i2].RoutingOperationArray[i3].RoutingDetail = RoutingVersionTO[i1].RoutingVersionDetailArray[i2];
                                    iGenericLazyLoadingFrameDAL.Save<TalraVia.Poco.RoutingOperation>(RoutingVersionTO[i1].RoutingVersionDetailArray[i2].RoutingOperationArray[i3], LoginDTO, null);
                                }
                                else
                                {
                                    RoutingVersionTO[i1].RoutingVersionDetailArray[i2].RoutingOperationArray[i3].RoutingDetail = RoutingVersionTO[i1].RoutingVersionDetailArray[i2];
                                    iGenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(RoutingVersionTO[i1].RoutingVersionDetailArray[i2].RoutingOperationArray[i3], LoginDTO);
                                }
                            }
                        }
                    }
                    // The graph writes are committed here. Net weights are then written on a new
                    // unit of work for each step of the first version, using the DTO's
                    // RoutingVersionDetailNetWeight and OutputSKUId rather than the SKU ids
                    // resolved on the POCO.
                    iGenericLazyLoadingFrameDAL.Commit();
                    iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                    if (RoutingDTO.RoutingVersionArray.Count > 0)
                    {
                        for (int i1 = 0; i1 < RoutingDTO.RoutingVersionArray[0].RoutingVersionDetailArray.Count; i1++)
                        {
                            string outputskunetweightsql = "UPDATE MSKU SET NETWEIGHT=" + RoutingDTO.RoutingVersionArray[0].RoutingVersionDetailArray[i1].RoutingVersionDetailNetWeight.ToString() + " WHERE SKUID=" + RoutingDTO.RoutingVersionArray[0].RoutingVersionDetailArray[i1].OutputSKUId.ToString();
                            iGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(outputskunetweightsql, LoginDTO, null);
                        }
                    }
                    iGenericLazyLoadingFrameDAL.Commit();
                    try
                    {
                        if (RoutingDTO.UpdateorEdit == 0)
                        {
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    // Bills of resource are posted only on the update path and only when IsBORPost
                    // is 0. BORPOST runs in its own unit of work after everything above is
                    // committed.
                    if (RoutingDTO.IsBORPost == 0)
                    {
                        BORPOST(RoutingDTO, LoginDTO);
                    }
                }

                // The event trigger runs on both paths once all saving is done. It receives the
                // DTO with the changes made to it above.
                iComFunctionFrameDAL.PostEventTrigger(RoutingDTO, -1799999084, LoginDTO, -1, -1, -1);

                return RoutPOCO.Id;

            }
            catch (Exception ex)
            {
                // On failure, each step's output SKU is written back from the DTO in a fresh unit
                // of work, using the DTO values as they stand after the resets above, so in
                // new-version mode the step ids there are 0. If that write fails, only its own
                // unit is rolled back and the error is swallowed. Then each unit of work still
                // referenced is rolled back and the original exception is rethrown.
                try
                {
                    iGenericLazyLoadingFrameDAL6 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                    for (int i1 = 0; i1 < RoutingDTO.RoutingVersionArray.Count; i1++)
                    {
                        for (int i2 = 0; i2 < RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray.Count; i2++)
                        {
                            string routingskusql = "Update MROUTINGVERSIONDETAIL set outputskuid=" + RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].OutputSKUId.ToString() + " where ROUTINGDETAILID=" + RoutingDTO.RoutingVersionArray[i1].RoutingVersionDetailArray[i2].RoutingVersionDetailId.ToString();
                            iGenericLazyLoadingFrameDAL6.ExceuteQuery(routingskusql, LoginDTO, null);
                        }
                    }
                    iGenericLazyLoadingFrameDAL6.Commit();
                }
                catch(Exception ex1)
                {
                    if (iGenericLazyLoadingFrameDAL6 != null)
                    {
                        iGenericLazyLoadingFrameDAL6.Rollback();
                    }
                }
               
                if(iGenericLazyLoadingFrameDAL!=null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                if(iGenericLazyLoadingFrameDAL3!=null)
                {
                    iGenericLazyLoadingFrameDAL3.Rollback();
                }
                if(iGenericLazyLoadingFrameDAL1!=null)
                {
                    iGenericLazyLoadingFrameDAL1.Rollback();
                }
                if(iGenericLazyLoadingFrameDAL2!=null)
                {
                    iGenericLazyLoadingFrameDAL2.Rollback();
                }
                if(iGenericLazyLoadingFrameDAL5!=null)
                {
                    iGenericLazyLoadingFrameDAL5.Rollback();
                }
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                iComFunctionFrameDAL = null;
                iGenericLazyLoadingFrameDAL1 = null;
                iGenericLazyLoadingFrameDAL2 = null;
                iRoutingDAL = null;
                iSKUDAL = null;
                iFillFrameDLLEventLogDTO = null;
                iGenericLazyLoadingFrameDAL3 = null;
                iGenericLazyLoadingFrameDAL4 = null;
                iGenericLazyLoadingFrameDAL5 = null;
                iBillOfResourceDAL = null;
                iGenericLazyLoadingFrameDAL6 = null;
            }
        }
        #endregion

        #region UpdateRoutingVersions
        /// <summary>
        /// Sets the to date of one routing version and returns the date written. When the version
        /// starts before the requested date, that date is stored as given. Otherwise the to date
        /// becomes two days after the version's from date, so a version starting on day 10 and
        /// asked to end on day 8 ends on day 12. Both branches commit their own unit of work.
        /// </summary>
        private DateTime UpdateRoutingVersions(int RoutingVersionId, DateTime ToDate, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL iComFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                string updaterouting = " ";
                RoutingVersion RoutingVersionPOCO = iGenericLazyLoadingFrameDAL.Get<RoutingVersion>(RoutingVersionId, LoginDTO);
                if (RoutingVersionPOCO.FromDate < ToDate)
                {
                    string toroutingF = "";
                    // Unlike the bill-of-resource update, this format keeps the time of day.
                    toroutingF = string.Format("{0:yyyy/M/d HH:mm:ss}", ToDate);
                    updaterouting = @"UPDATE RoutingVersion rv SET rv.ToDate=':todate' where rv.Id=:routingversionid 
";
                    string[] A1 = { "routingversionid", "todate" };
                    object[] B1 = { RoutingVersionId, toroutingF };
                    updaterouting = iComFunctionFrameDAL.ChangedByNamedParam(updaterouting, A1, B1);
                    iGenericLazyLoadingFrameDAL.ExceuteUpdateHqlQuery(updaterouting, LoginDTO, null);
                    iGenericLazyLoadingFrameDAL.Commit();
                    return ToDate;
                }
                DateTime fromtoroutingf = RoutingVersionPOCO.FromDate.AddDays(2);
                string fromroutingF = "";
                fromroutingF = string.Format("{0:yyyy/M/d HH:mm:ss}", fromtoroutingf);
                updaterouting = @"UPDATE RoutingVersion rv SET rv.ToDate=':todate' where rv.Id=:routingversionid 
";
                string[] A = { "routingversionid", "todate" };
                object[] B = { RoutingVersionId, fromroutingF };
                updaterouting = iComFunctionFrameDAL.ChangedByNamedParam(updaterouting, A, B);
                iGenericLazyLoadingFrameDAL.ExceuteUpdateHqlQuery(updaterouting, LoginDTO, null);
                iGenericLazyLoadingFrameDAL.Commit();

                return fromtoroutingf;
            }
            catch (Exception ex)
            {
                if(iGenericLazyLoadingFrameDAL!=null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {

                iGenericLazyLoadingFrameDAL = null;
                iComFunctionFrameDAL = null;
            }
        }
        #endregion

        #region DeleteRoutingProcess
        /// <summary>
        /// Deletes one routing step by id with a delete event, commits, and returns true. Any
        /// failure rolls back and rethrows, so the method never returns false.
        /// </summary>
        public bool DeleteRoutingProcess(int RoutingVesrionDetailId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO iFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                EventLogDTO eventLogDTO = iFillFrameDLLEventLogDTO.FillEventLog("Delete Routing Process", "", -1, LoginDTO.UserId, "", "", "",
                                                LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.DeleteRoutingEventTypeId, -1, -1, RoutingVesrionDetailId,
                                                 -1, LoginDTO.WorkOUId, LoginDTO);
                iGenericLazyLoadingFrameDAL.Delete<RoutingVersionDetail>(RoutingVesrionDetailId, LoginDTO, eventLogDTO);
                iGenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if(iGenericLazyLoadingFrameDAL!=null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                iFillFrameDLLEventLogDTO = null;
            }
        }
        #endregion

        #region RoutingVersionPicklist
        /// <summary>
        /// Returns the version pick list from RoutingDAL as JSON. The unit of work opened here is
        /// not passed to RoutingDAL; it is committed after serialization, or rolled back on error.
        /// </summary>
        public string RoutingVersionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL iComFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                RoutingDAL iRoutingDAL = new RoutingDAL();
                List<RoutingVersionPicklistDTO> RoutingVersionPicklist = iRoutingDAL.RoutingVersionPicklist(CriteriaDTO, LoginDTO);
                var serializeList = iComFunctionFrameDAL.SerializeJson(RoutingVersionPicklist);
                iGenericLazyLoadingFrameDAL.Commit();
                return serializeList;
            }
            catch (Exception ex)
            {
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                iComFunctionFrameDAL = null;
            }
        }
        #endregion

        #region RoutingVersionDetailPickList
        /// <summary>
        /// Works like the version pick list but for steps, and opens no unit of work of its own;
        /// the list from RoutingDAL is serialized and returned.
        /// </summary>
        public string RoutingVersionDetailPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iComFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                RoutingDAL iRoutingDAL = new RoutingDAL();
                List<RoutingVersionDetailDTO> RoutingVersionDetailPicklist = iRoutingDAL.RoutingVersionDetailPicklist(CriteriaDTO, LoginDTO);
                return iComFunctionFrameDAL.SerializeJson(RoutingVersionDetailPicklist);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iComFunctionFrameDAL = null;
            }
        }
        #endregion

        #region GetRoutingVersionOperationReport
        /// <summary>
        /// Returns one page of the version operation report as JSON, or, when Count is true, only
        /// the total as text. The count form reads NumberOfRecords from the first row, so an empty
        /// result throws an index error.
        /// </summary>
        public string GetRoutingVersionOperationReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL iComFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string serializeList = "";
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                RoutingDAL iRoutingDAL = new RoutingDAL();
                if (!Count)
                {
                    List<RoutingVersionOperationReportDTO> List = iRoutingDAL.GetRoutingVersionOperationReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    serializeList = iComFunctionFrameDAL.SerializeJson(List);
                }
                else
                {
                    List<RoutingVersionOperationReportDTO> List = iRoutingDAL.GetRoutingVersionOperationReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    serializeList = List[0].NumberOfRecords.ToString();
                }
                iGenericLazyLoadingFrameDAL.Commit();
                return serializeList;
            }
            catch (Exception ex)
            {
                if(iGenericLazyLoadingFrameDAL!=null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                iComFunctionFrameDAL = null;
            }
        }
        #endregion

        #region GetRoutingVersionDetail
        /// <summary>
        /// Returns one routing version as JSON with its steps sorted by serial number. The unit of
        /// work is opened with the third flag true, and the read ends with CloseConnection instead
        /// of a commit.
        /// </summary>
        public string GetRoutingVersionDetail(int RoutingVersionId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL iComFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,true);
                var routingversionPOCO = iGenericLazyLoadingFrameDAL.Get<TalraVia.Poco.RoutingVersion>(RoutingVersionId, LoginDTO);
                TalraVia.DTO.Routing.RoutingVersionDTO RoutingVersionDTO = iComFunctionFrameDAL.GenericConversionPocoToDTo<TalraVia.DTO.Routing.RoutingVersionDTO>(routingversionPOCO);
                var RoutingVersionDetailList = RoutingVersionDTO.RoutingVersionDetailArray.OrderBy(x => x.RoutingVersionDetailSlNo).ToList();
                RoutingVersionDTO.RoutingVersionDetailArray = RoutingVersionDetailList;
                var serializeList = iComFunctionFrameDAL.SerializeJosn(RoutingVersionDTO);
                iGenericLazyLoadingFrameDAL.CloseConnection();
                return serializeList;
            }
            catch (Exception ex)
            {
                if(iGenericLazyLoadingFrameDAL!=null)
                {
                    iGenericLazyLoadingFrameDAL.CloseConnection();
                }
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                iComFunctionFrameDAL = null;
            }
        }
        #endregion

        #region GETROUTING
        /// <summary>
        /// Returns a routing as JSON with each version's steps sorted by serial number and filled
        /// in with stock figures. For every step, the unlinked WIP good and rework quantities of
        /// its output item and SKU are summed for the login's WorkOUId. A routing of two versions
        /// with three steps each runs six such queries. A step with no stock row keeps whatever its
        /// DTO already held.
        /// </summary>
        public string GetRouting(int RoutingId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL iComFunctionFrameDAL = new CommonFunctionFrameDAL();
            string serializeList = "";
            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,true);
                var routingPOCO = iGenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Routing>(RoutingId, LoginDTO);
                TalraVia.DTO.Routing.RoutingDTO RoutingDTO = iComFunctionFrameDAL.GenericConversionPocoToDTo<TalraVia.DTO.Routing.RoutingDTO>(routingPOCO);
                
                for (int i = 0; i < RoutingDTO.RoutingVersionArray.Count; i++)
                {
                    var RoutingVersionDetailList = RoutingDTO.RoutingVersionArray[i].RoutingVersionDetailArray.OrderBy(x => x.RoutingVersionDetailSlNo).ToList();
                    RoutingDTO.RoutingVersionArray[i].RoutingVersionDetailArray = RoutingVersionDetailList;
                    for (int j = 0; j < RoutingDTO.RoutingVersionArray[i].RoutingVersionDetailArray.Count; j++)
                    {
                        string StockPosSQl = @"Select 
              a.itemid as ItemId,
              a.skuid as SKUId,
              CAST(sum(a.UNLINKEDWIPGOODQUANTITY) AS DOUBLE PRECISION) as  StockPositionUnLinkedWIPGoodQuantity,
              CAST(sum(a.UNLINKEDWIPREWORKQUANTITY) AS DOUBLE PRECISION) as StockPositionUnLinkedWIPReworkQuantity
            from 
              tstockposition a
            where
            1=1 
";
                        // The ids are appended as numbers, and the GROUP BY on the single item and
                        // SKU pair gives at most one row, which the code reads as the total.
                        StockPosSQl = StockPosSQl + " AND a.ITEMID=" + RoutingDTO.RoutingVersionArray[i].RoutingVersionDetailArray[j].OutputItemId.ToString();
                        StockPosSQl = StockPosSQl + " AND a.SKUID=" + RoutingDTO.RoutingVersionArray[i].RoutingVersionDetailArray[j].OutputSKUId.ToString();
                        StockPosSQl = StockPosSQl + " AND a.OUID=" + LoginDTO.WorkOUId.ToString();
                        StockPosSQl +=" GROUP BY   a.ITEMID,  a.SKUID ";

                        List<StockPositionDTO> StockPositionList = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<StockPositionDTO>(StockPosSQl, LoginDTO);
                        if(StockPositionList.Count>0)
                        {
                            RoutingDTO.RoutingVersionArray[i].RoutingVersionDetailArray[j].StockPositionUnLinkedWIPGoodQuantity = StockPositionList[0].StockPositionUnLinkedWIPGoodQuantity;
                            RoutingDTO.RoutingVersionArray[i].RoutingVersionDetailArray[j].StockPositionUnLinkedWIPReworkQuantity = StockPositionList[0].StockPositionUnLinkedWIPReworkQuantity;
                        }
                    }
                }


                serializeList = iComFunctionFrameDAL.SerializeJosn(RoutingDTO);
                iGenericLazyLoadingFrameDAL.CloseConnection();
                return serializeList;
            }
            catch (Exception ex)
            {
                if(iGenericLazyLoadingFrameDAL!=null)
                {
                    iGenericLazyLoadingFrameDAL.CloseConnection();
                }
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                iComFunctionFrameDAL = null;
            }
        }

        #endregion

        /// <summary>
        /// Reports open work order lines for an item dated on or after FromDate, which arrives as
        /// an epoch value converted by FromEpoch. COUNT runs over joined detail rows, so an indent
        /// with two matching lines counts twice. The count comes back in RoutingVersionId, and the
        /// day after the latest indent date in RoutingVersionFromDate. With no row, a newly
        /// constructed DTO is serialized.
        /// </summary>
        public string OpenWorkOrderBasedonItemandRoutingDate(int ItemId, long FromDate, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL iComFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,true);
                DateTime Frmdat = iComFunctionFrameDAL.FromEpoch(Convert.ToInt64(FromDate));
                // Only the date part reaches the query, as a yyyy-MM-dd string compared with
                // INDENTDATE.
                string dd02 = Frmdat.ToString("yyyy-MM-dd");
                string WOCountSMSql1 = @"select  
            cast(COUNT(a.INDENTID) as INT) as RoutingVersionId,DATEADD(day,1 ,MAX(a.INDENTDATE)) as RoutingVersionFromDate 
            from 
            Tindent a ,TINDENTDETAIL b 
            where a.INDENTID=b.INDENTID 
            and b.RELEASESTATUS not in(4,5) 
            and b.ITEMID=:itemid 
            and ':fromdate' <=a.INDENTDATE
";
                string[] A2 = { "itemid", "fromdate" };
                object[] B2 = { ItemId, dd02 };
                WOCountSMSql1 = iComFunctionFrameDAL.ChangedByNamedParam(WOCountSMSql1, A2, B2);
                IList<RoutingVersionDTO> List = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<RoutingVersionDTO>(WOCountSMSql1, LoginDTO);
                RoutingVersionDTO RoutingVersionDTO = new RoutingVersionDTO();
                if (List.Count > 0)
                {
                    RoutingVersionDTO = List[0];
                }
                var serializejson = iComFunctionFrameDAL.SerializeJosn(RoutingVersionDTO);
                iGenericLazyLoadingFrameDAL.CloseConnection();
                return serializejson;
            }
            catch(Exception ex)
            {
                if(iGenericLazyLoadingFrameDAL!=null)
                {
                    iGenericLazyLoadingFrameDAL.CloseConnection();
                }
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                iComFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Turns text into a single-quoted literal with embedded quotes doubled, so it's becomes
        /// 'it''s'. A null value is treated as empty text.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

        /// <summary>
        /// Creates the missing bills of resource for the steps of one routing version; a RoutingId
        /// of 0 posts nothing. The version is found by routing id and the Version of the first
        /// submitted version, and only steps with LocationType 0 are considered. When no Type 0
        /// record exists for the item and step, one id is reserved and a record is saved with times
        /// copied from the step, one resource at workload 100, and TimeRequired set to setup plus
        /// cycle time, so 30 and 20 give 50. Everything is committed once at the end.
        /// </summary>
        private void BORPOST(RoutingDTO RoutingDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            IBillOfResourceDAL iBillOfResourceDAL = new BillOfResourceDAL();
            ICommonFunctionFrameDAL iComFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                if (RoutingDTO.IsBORPost == 0)
                {
                    if (RoutingDTO.RoutingId != 0)
                    {
                        string routingpost1 = @"Select   
                routingversiondetail  
            FROM RoutingVersionDetail  routingversiondetail  
            WHERE routingversiondetail.RoutingVersion.Id= (SELECT  routingversion.Id  FROM RoutingVersion routingversion  WHERE routingversion.Routing.Id =:routing AND routingversion.Version=:ver)
";
                        string[] A = { "routing", "ver" };
                        object[] B = { RoutingDTO.RoutingId, RoutingDTO.RoutingVersionArray[0].RoutingVersionVersion };
                        routingpost1 = iComFunctionFrameDAL.ChangedByNamedParam(routingpost1, A, B);
                        IList<RoutingVersionDetail> routingpost = iGenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.RoutingVersionDetail>(routingpost1, LoginDTO);
                        if (routingpost.Count > 0)
                        {
                            for (int NIA = 0; NIA < routingpost.Count; NIA++)
                            {
                                if (routingpost[NIA].LocationType == 0)
                                {
                                    IList<BillOfResource> BORCOUNT = new List<BillOfResource>();
                                    List<AttributesCriteriaDTO> attributeslist = new List<AttributesCriteriaDTO>();
                                    List<SectionCriteriaDTO> sectionlist = new List<SectionCriteriaDTO>();
                                    CriteriaDTO criteriaDTO = new CriteriaDTO();
                                    AttributesCriteriaDTO attriDTO = new AttributesCriteriaDTO();
                                    attriDTO = new AttributesCriteriaDTO();
                                    attriDTO.FieldName = "ItemId";
                                    attriDTO.OperationType = CriteriaDTO.OperationType.Equal;
                                    attriDTO.FieldValue = RoutingDTO.ItemId;
                                    attriDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                    attributeslist.Add(attriDTO);
                                    attriDTO = new AttributesCriteriaDTO();
                                    attriDTO.FieldName = "RoutingDetailId";
                                    attriDTO.OperationType = CriteriaDTO.OperationType.Equal;
                                    attriDTO.FieldValue = routingpost[NIA].Id;
                                    attriDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                    attributeslist.Add(attriDTO);
                                    attriDTO = new AttributesCriteriaDTO();
                                    attriDTO.FieldName = "Type";
                                    attriDTO.OperationType = CriteriaDTO.OperationType.Equal;
                                    attriDTO.FieldValue = 0;
                                    attriDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                    attributeslist.Add(attriDTO);
                                    SectionCriteriaDTO seccriteria1 = new SectionCriteriaDTO();
                                    seccriteria1.AttributesCriteriaList = attributeslist;
                                    seccriteria1.OperationType = CriteriaDTO.SectionOperationType.AND;
                                    sectionlist.Add(seccriteria1);
                                    criteriaDTO.SectionCriteriaList = sectionlist;
                                    BORCOUNT = iBillOfResourceDAL.GetBillOfResource(criteriaDTO, LoginDTO);
                                    if (BORCOUNT.Count == 0)
                                    {
                                        BillOfResourceDTO BillofResourceObject = new BillOfResourceDTO();
                                        // Each missing record reserves its own number under
                                        // BILLOFRESOURCE, one call for each record saved.
                                        AutoNumberDTO Id = iGenericLazyLoadingFrameDAL.GetNumber(1, "BILLOFRESOURCE", LoginDTO);
                                        BillofResourceObject.BillOfResourceId = Id.StartNumber;
                                        BillofResourceObject.ItemId = RoutingDTO.ItemId;
                                        BillofResourceObject.BillOfResourceNumberOfResources = 1;
                                        BillofResourceObject.BillOfResourceSetupTime = routingpost[NIA].FixedLeadTime;
                                        BillofResourceObject.BillOfResourceCycleTime = routingpost[NIA].VariableLeadTime;
                                        BillofResourceObject.BillOfResourceBatchQuantity = routingpost[NIA].LeadTimeLotSize;
                                        BillofResourceObject.BillOfResourceVariableQuantity = routingpost[NIA].VariableQuantity;
                                        BillofResourceObject.BillOfResourceTimeUOM = routingpost[NIA].LeadTimeUOM;
                                        BillofResourceObject.BillOfResourceResourceId = -1;
                                        BillofResourceObject.ResourceTypeId = -1;
                                        BillofResourceObject.BillOfResourceResourceWorkLoad = 100;
                                        BillofResourceObject.RoutingOperationId = -1;
                                        // Serial numbers follow each step's position in the loaded
                                        // list, starting at 1, not the step's own serial number.
                                        BillofResourceObject.BillOfResourceSlNo = Convert.ToInt16(NIA + 1);
                                        BillofResourceObject.BillOfResourceTimeRequired = routingpost[NIA].FixedLeadTime + routingpost[NIA].VariableLeadTime;
                                        BillofResourceObject.BillOfResourceType = 0;
                                        BillofResourceObject.NestingPlanId = -1;
                                        BillofResourceObject.WorkCenterId = routingpost[NIA].WorkCenter.Id;
                                        BillofResourceObject.RoutingDetailId = routingpost[NIA].Id;
                                        BillofResourceObject.BillOfResourceVersion = routingpost[NIA].RoutingVersion.Version;
                                        BillofResourceObject.BillOfResourceFromDate = routingpost[NIA].RoutingVersion.FromDate;
                                        BillofResourceObject.BillOfResourceToDate = routingpost[NIA].RoutingVersion.ToDate;
                                        TalraVia.Poco.BillOfResource BORToPoco = iComFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.BillOfResource>(BillofResourceObject);
                                        iGenericLazyLoadingFrameDAL.Save<TalraVia.Poco.BillOfResource>(BORToPoco, LoginDTO, null);
                                    }
                                    else
                                    {
                                       
                                    }
                                }
                            }
                        }
                    }
                }                
                iGenericLazyLoadingFrameDAL.Commit();
            }
            catch (Exception ex)
            {
                if(iGenericLazyLoadingFrameDAL!=null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                iBillOfResourceDAL = null;
                iComFunctionFrameDAL = null;
                
            }
        }
    }
}
