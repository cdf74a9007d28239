/*
 * Handles nesting plans in the business layer: it saves a plan with its detail lines, blocks
 * changes once indents use the plan, and returns plans, picklists, stock, resource bills and open
 * indent parts as JSON. A save runs in two units of work. The first takes ids from one reserved
 * number block, writes the plan and its lines, and keeps each indent material part's
 * PLANNEDQUANTITY in step with the lines that point at it. The second opens only after the first
 * commits, and it links each line's item to the plan. The read methods each create their own
 * data-access object, query, commit and serialize, and GetNestingIndentDetail lists the part
 * quantities that the saved plans have not yet covered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Constant;
using TalraVia.CustomCode.NestingPlan;
using TalraVia.DTO.BIllOfResource;
using TalraVia.DTO.NestingPlan;
using TalraVia.DTO.Indent;
using TalraVia.CustomCode.Indent;
using TalraVia.CustomCode.BillOfResource;
using TalraVia.CustomCode.Stock;
using TalraVia.Poco;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.CustomCode;
using Evrenia.GenericBusinessLayer;

namespace Evrenia.MMBLL.NestingPlan
{
    /// <summary>
    /// The class has no fields, so every call builds its own data-access objects and no state
    /// carries over between calls.
    /// </summary>
    public class NestingPlanBLL:INestingPlanBLL
    {
        #region SaveNestingPlan
        /// <summary>
        /// Returns the plan's id, whether it was just assigned or already existed. An incoming Id
        /// of 0 means insert and any other value means update, so the caller must send the stored
        /// id when editing.
        /// </summary>
        public int SaveNestingPlan(NestingPlanDTO NestingPlanDTO,LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericBLLSaveNestingPlanLockingDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericBLLSaveNestingPlanNewSHDAL = null;
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTOObj = new FillFrameDLLEventLogDTO();
            ICommonFunctionFrameDAL CommonFunctionFrameDALObjObj = new CommonFunctionFrameDAL();
            try
            {
                // Runs before anything is written. For an existing plan it throws if an indent
                // already refers to it, which leaves the plan and the quantities untouched. For id
                // 0 it does nothing.
                CheckNestingAllowed(NestingPlanDTO.NestingPlanId,LoginDTO);

                // Starts at 1 for the header and adds one per detail line, so a plan with three
                // lines asks for four numbers.
                int TotalNoofRecords = 1;
                GenericBLLSaveNestingPlanLockingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Keeps the id as it arrived, so the insert-or-update choice below still works
                // after a new plan's POCO gets its assigned id.
                int NestingPlanId = 0;
                TalraVia.Poco.NestingPlan NestingPlanPOCO = CommonFunctionFrameDALObj.GenericConversionDToToPoco<TalraVia.Poco.NestingPlan>(NestingPlanDTO);
                NestingPlanId = NestingPlanPOCO.Id;
                for (int p = 0; p < NestingPlanDTO.NestingPlanDetailArray.Count; p++)
                {
                    TotalNoofRecords = TotalNoofRecords + 1;
                }
                // Reserves the block under the "NESTINGPLAN" key on updates too, because the
                // detail lines always get fresh ids even when the header keeps its own.
                AutoNumberDTO AutoNumberDTOObj = GenericBLLSaveNestingPlanLockingDAL.GetNumber(TotalNoofRecords, "NESTINGPLAN", LoginDTO);
                if (NestingPlanPOCO.Id == 0)
                {
                    // Only a new header takes StartNumber. An existing header keeps its id, and
                    // StartNumber then goes unused.
                    NestingPlanPOCO.Id = AutoNumberDTOObj.StartNumber;

                }

                // The returned object replaces the POCO, so every later step works on what
                // StandardFieldAssiging gives back.
                NestingPlanPOCO = GenericBLLSaveNestingPlanLockingDAL.StandardFieldAssiging("NESTINGPLAN", NestingPlanPOCO, LoginDTO,true);

                for (int p = 0; p < NestingPlanPOCO.NestingPlanDetailArray.Count; p++)
                {
                    // Lines are numbered from StartNumber + 1. With StartNumber 500 and three
                    // lines they get 501, 502 and 503. Each line also points back to the header so
                    // the two are saved together.
                    NestingPlanPOCO.NestingPlanDetailArray[p].Id = AutoNumberDTOObj.StartNumber + p + 1;
                    NestingPlanPOCO.NestingPlanDetailArray[p].NestingPlan = NestingPlanPOCO;

                }
           
               
                // Serializes the incoming DTO, not the POCO with its assigned ids, as the data
                // recorded with the event log entry.
                string JSonString = CommonFunctionFrameDALObjObj.SerializeJson<NestingPlanDTO>(NestingPlanDTO);
                // Tests the id as received. The POCO's Id is no longer 0 here, because a new
                // header has just been given StartNumber.
                if (NestingPlanId == 0)
                {
                    EventLogDTO EventLogDTOObj = FillFrameDLLEventLogDTOObj.FillEventLog("Save NestingPlan With Code: " + NestingPlanDTO.NestingPlanCode + " Reference No : " + NestingPlanDTO.NestingPlanReferenceNumber, "",
                                                    -1,
                                                    LoginDTO.UserId,
                                                    "",
                                                    "",
                                                    JSonString,
                                                    LoginDTO.MachineIP,
                                                    EventTypeConstant.SaveNestingPlanEventTypeId,
                                                    -1,
                                                    -1,
                                                    NestingPlanPOCO.Id,
                                                    -1,
                                                    -1, LoginDTO);
                    // Passes the event log entry to Save together with the POCO.
                    GenericBLLSaveNestingPlanLockingDAL.Save(NestingPlanPOCO, LoginDTO, EventLogDTOObj);
                    // Flushes inside the open transaction so the new header and lines are written
                    // before the raw part updates run in the same unit of work.
                    GenericBLLSaveNestingPlanLockingDAL.SessionFlush();

                    for (int k = 0; k < (NestingPlanPOCO.NestingPlanDetailArray.Count); k++)
                    {
                        // A line whose part id is -1 is not tied to an indent material part, so it
                        // changes no planned quantity.
                        if (NestingPlanPOCO.NestingPlanDetailArray[k].IndentMaterialPartId != -1)
                        {
                            // Adds this line's quantity to the part's running planned total. The
                            // update branch below takes the stored lines' quantities off and adds
                            // the current lines' back.
                            GenericBLLSaveNestingPlanLockingDAL.ExceuteQuery("update TINDENTMATERIALPART set PLANNEDQUANTITY = PLANNEDQUANTITY + " + NestingPlanPOCO.NestingPlanDetailArray[k].Quantity + "  where  INDENTMATERIALPARTID = " + NestingPlanPOCO.NestingPlanDetailArray[k].IndentMaterialPartId + "", LoginDTO, null);
                        }
                    }
                   

                }
                else
                {

                    EventLogDTO EventLogDTOObj = FillFrameDLLEventLogDTOObj.FillEventLog("Update NestingPlan With Code: " + NestingPlanDTO.NestingPlanCode + " Reference No : " + NestingPlanDTO.NestingPlanReferenceNumber, "",
                                                  -1,
                                                  LoginDTO.UserId,
                                                  "",
                                                  "",
                                                  JSonString,
                                                  LoginDTO.MachineIP,
                                                  EventTypeConstant.SaveNestingPlanEventTypeId,
                                                  -1,
                                                  -1,
                                                  NestingPlanPOCO.Id,
                                                  -1,
                                                  -1, LoginDTO);

                    // Used only to build the statement that deletes the plan's stored detail
                    // lines.
                    INestingPlanDAL NestingPlanDALObj = new NestingPlanDAL();
                    // Sign -1 takes the quantities of the plan's stored lines off their parts'
                    // planned totals; sign 1, once the current lines are saved, adds theirs.
                    string PartQuery = "update TINDENTMATERIALPART set PLANNEDQUANTITY = PLANNEDQUANTITY + :sign * (select SUM(d.QUANTITY) from TNESTINGPLANDETAIL d where d.NESTINGPLANID = :nestingplanid and d.INDENTMATERIALPARTID = TINDENTMATERIALPART.INDENTMATERIALPARTID) where INDENTMATERIALPARTID <> -1 and INDENTMATERIALPARTID in (select INDENTMATERIALPARTID from TNESTINGPLANDETAIL where NESTINGPLANID = :nestingplanid)";
                    // Parameter names match the :sign and :nestingplanid placeholders in
                    // PartQuery, in the same order as the value arrays passed below.
                    string[] PartNames = { "sign", "nestingplanid" };
                    // Has to run before the delete, because the subquery sums the stored lines and
                    // finds nothing once they are gone. For example, stored lines of 4 and 6 on
                    // part 10 lower its planned total by 10. If the new lines hold 7, the later +1
                    // pass adds 7, for a net change of -3.
                    GenericBLLSaveNestingPlanLockingDAL.ExceuteQuery(CommonFunctionFrameDALObj.ChangedByNamedParam(PartQuery, PartNames, new object[] { -1, NestingPlanPOCO.Id }), LoginDTO, null);
                    // Deleting the stored lines lets SaveOrUpdateGeneric write the current lines
                    // afresh under their new ids instead of matching them to old rows.
                    string Query = NestingPlanDALObj.DeleteNestingPlanDetail(NestingPlanPOCO.Id);
                    GenericBLLSaveNestingPlanLockingDAL.ExceuteUpdateQuery(Query, LoginDTO,null);

                    GenericBLLSaveNestingPlanLockingDAL.SaveOrUpdateGeneric(NestingPlanPOCO, LoginDTO, EventLogDTOObj);
                    // Without this flush the +1 query below could sum an empty set and add
                    // nothing, because the new lines would not yet be in TNESTINGPLANDETAIL.
                    GenericBLLSaveNestingPlanLockingDAL.SessionFlush();
                    // Adds back the quantities of the lines just written, so each part's planned
                    // total reflects only this plan's current lines.
                    GenericBLLSaveNestingPlanLockingDAL.ExceuteQuery(CommonFunctionFrameDALObj.ChangedByNamedParam(PartQuery, PartNames, new object[] { 1, NestingPlanPOCO.Id }), LoginDTO, null);
                }
               
                // Ends the first unit of work. The item links below use a separate data-access
                // object that is created after this commit.
                GenericBLLSaveNestingPlanLockingDAL.Commit();

                GenericBLLSaveNestingPlanNewSHDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                for (int l = 0; l < NestingPlanPOCO.NestingPlanDetailArray.Count; l++)
                {
                    // Loads each line's item to see whether it already carries a nesting plan
                    // reference.
                    TalraVia.Poco.Item ItemHQLObj = GenericBLLSaveNestingPlanNewSHDAL.Get<TalraVia.Poco.Item>(NestingPlanPOCO.NestingPlanDetailArray[l].Item.Id, LoginDTO);

                    // Only an item whose nesting plan reference is -1 gets the HQL update. The two
                    // SQL updates below run for every line either way and set NESTINGPLANID and
                    // BOMTYPE 5 on MITEMOU and MITEM.
                    if (ItemHQLObj.NestingPlan.Id == -1)
                    {
                        string IIHQL = UpdateItemNestingPlan(NestingPlanPOCO.Id, NestingPlanPOCO.NestingPlanDetailArray[l].Item.Id, LoginDTO);

                        GenericBLLSaveNestingPlanNewSHDAL.ExceuteUpdateHqlQuery(IIHQL, LoginDTO, null);
                    }
                  
                    // Changes every MITEMOU row whose ITEMID matches, not only the row for the
                    // login's unit.
                    string query = "UPDATE MITEMOU SET NESTINGPLANID=" + NestingPlanPOCO.Id + ",BOMTYPE=5 WHERE ITEMID=" + NestingPlanPOCO.NestingPlanDetailArray[l].Item.Id + "";
                    GenericBLLSaveNestingPlanNewSHDAL.ExceuteQuery(query, LoginDTO, null);

                    query = "UPDATE MITEM SET NESTINGPLANID=" + NestingPlanPOCO.Id + ",BOMTYPE=5 WHERE ITEMID=" + NestingPlanPOCO.NestingPlanDetailArray[l].Item.Id + "";
                    GenericBLLSaveNestingPlanNewSHDAL.ExceuteQuery(query, LoginDTO, null);
                }

                GenericBLLSaveNestingPlanNewSHDAL.Commit();



                // Fires after both commits, with the DTO as received and the numeric argument
                // passed through as written.
                CommonFunctionFrameDALObj.PostEventTrigger(NestingPlanDTO, -1399999947, LoginDTO, -1, -1, -1);

                return NestingPlanPOCO.Id;
            }

            catch (Exception e)
            {
                // Rolls back whichever data-access objects were created. The second one is still
                // null when the failure happens before the first commit.
                if (GenericBLLSaveNestingPlanLockingDAL != null)
                    GenericBLLSaveNestingPlanLockingDAL.Rollback();
                if (GenericBLLSaveNestingPlanNewSHDAL != null)
                    GenericBLLSaveNestingPlanNewSHDAL.Rollback();
                // Rethrows, so callers see the same exception, for example the
                // MethodNotAllowedException raised by the check.
                throw e;
            }
            finally
            {
                // Drops the local references, whether the method succeeded or failed.
                GenericBLLSaveNestingPlanLockingDAL = null;
                CommonFunctionFrameDALObj = null;
                GenericBLLSaveNestingPlanNewSHDAL = null;
                FillFrameDLLEventLogDTOObj = null;
                CommonFunctionFrameDALObjObj = null;
               
            }
        }
        #endregion SaveNestingPlan

        /// <summary>
        /// Throws MethodNotAllowedException, listing the indent numbers, when any indent other than
        /// id -1 has a detail row that references this nesting plan. Id 0 skips the check and opens
        /// no session.
        /// </summary>
        public void CheckNestingAllowed(int NestingPlanId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericBLLCheckNestingAllowedDAL = null;
            try
            {
                if (NestingPlanId != 0)
                {
                    GenericBLLCheckNestingAllowedDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // FOR XML PATH joins the indent numbers with leading commas, STUFF removes the
                    // first comma, and ISNULL turns "no rows" into an empty string, so one row
                    // always comes back. Indents 101 and 105 give "101,105".
                    string HQL = @"SELECT ISNULL(STUFF((SELECT ',' + CAST(a.INDENTNUMBER AS VARCHAR(20)) FROM TINDENT a, TINDENTDETAIL b where a.INDENTID=b.INDENTID and b.NESTINGPLANID=:nestingplanid and a.INDENTID<>-1
              FOR XML PATH('')), 1, 1, ''),'') as IndentIndentNumber 
";
                    // Puts the integer id into the query as plain text rather than binding it as a
                    // parameter.
                    HQL = HQL.Replace(":nestingplanid", NestingPlanId.ToString());
                    IList<IndentDTO> IndentHQLObjList = GenericBLLCheckNestingAllowedDAL.ExceuteSelectQuery<IndentDTO>(HQL, LoginDTO, -1, -1, null);
                    // An empty string means no indent uses the plan and the save may go on.
                    if (IndentHQLObjList.Count > 0 && !string.IsNullOrEmpty(IndentHQLObjList[0].IndentIndentNumber))
                    {
                        // Commits the read session before throwing, so the session is closed on
                        // this path as well as on the normal one.
                        GenericBLLCheckNestingAllowedDAL.Commit();
                        throw new MethodNotAllowedException("Already Wrok Order Created For this Nesting.. Numbers are " + IndentHQLObjList[0].IndentIndentNumber);
                    }
                    GenericBLLCheckNestingAllowedDAL.Commit();

                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                GenericBLLCheckNestingAllowedDAL = null;
            }
        }

        #region GetSelectListNestingPlan
        /// <summary>
        /// Loads only the Id and Code fields of the plans that match the criteria, from FirstNumber
        /// up to MaxResult rows, and returns them as picklist JSON. Opens no lazy-loading session,
        /// so there is nothing to commit.
        /// </summary>
        public string GetSelectListNestingPlan(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            IGenericFrameDAL GenericBLLGetSelectListNestingPlanSPDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            IEnumerable<NestingPlanPicklistDTO> NestingPlanPicklistDTOObj = null;
            try
            {
                string JSonString = "";
                if (!IsCount)
                {
                    List<TalraVia.Poco.NestingPlan> NestingPlanPocoList = new List<TalraVia.Poco.NestingPlan>();
                    NestingPlanPocoList = GenericBLLGetSelectListNestingPlanSPDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.NestingPlan>("Id,Code", FirstNumber, MaxResult, LoginDTO, CriteriaDTO, null);
                    NestingPlanPicklistDTOObj = CommonFunctionFrameDALObj.GenericConversionPocoListToPicklist<NestingPlanPicklistDTO>(NestingPlanPocoList);
                    JSonString = CommonFunctionFrameDALObj.SerializeJson<IEnumerable<NestingPlanPicklistDTO>>(NestingPlanPicklistDTOObj);
                }
                else
                {
                    // In count mode it returns "0" without running any query, whatever the
                    // criteria are.
                    JSonString = 0.ToString();
                }
                return JSonString;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                GenericBLLGetSelectListNestingPlanSPDAL = null;
                CommonFunctionFrameDALObj = null;
                NestingPlanPicklistDTOObj = null;
            }
        }
        #endregion GetSelectListNestingPlan

        /// <summary>
        /// Gets the plan's JSON from the generic id lookup, then adds stock figures. The header
        /// gets the stock of its sheet item and SKU, and each line gets the stock of its own item
        /// and SKU. All of these use the given store and the login's WorkOUId.
        /// </summary>
        public string GetNestingPlanWithStore(int NestingPlanId, int StoreId, LoginDTO LoginDTO)
        {
            IGenericBusinessBLL GenericBLLGetNestingPlanWithStoreBLL = new GenericBusinessBLL();
            ICommonFunctionFrameDAL CommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            try
            {
                string JSONString = GenericBLLGetNestingPlanWithStoreBLL.GetGenericId("NESTINGPLAN", NestingPlanId, LoginDTO, null);
                NestingPlanDTO NestingPlanDTOObj = new NestingPlanDTO();
                NestingPlanDTOObj = CommonFunctionFrameDALObj.JsonDeserializerString<NestingPlanDTO>(JSONString);


                StockPositionDTO StockPositionDTOObj = new StockPositionDTO();
                StockPositionDTOObj.ItemId = NestingPlanDTOObj.SheetItemId;
                StockPositionDTOObj.StoreId = StoreId;
                StockPositionDTOObj.OUId = LoginDTO.WorkOUId;
                StockPositionDTOObj.SKUId = NestingPlanDTOObj.SheetSKUId;    
                IStockPositionDAL StockPositionDALObj = new StockPositionDAL();

                List<StockPositionDTO> StockPositionDAOList = new List<StockPositionDTO>();
                StockPositionDAOList = StockPositionDALObj.GetStockPosition(StockPositionDTOObj, LoginDTO,null);
                // Uses the quantity of the first returned row, and 0 when the lookup returns no
                // rows.
                if ((StockPositionDAOList).Count != 0)
                {
                    NestingPlanDTOObj.NestingPlanItemStock = StockPositionDAOList[0].StockPositionQuantity;
                }
                if ((StockPositionDAOList).Count == 0)
                {
                    NestingPlanDTOObj.NestingPlanItemStock = 0;
                }

                // Runs one stock query per detail line, so the cost grows with the number of
                // lines.
                for (int j = 0; j < NestingPlanDTOObj.NestingPlanDetailArray.Count; j++)
                {
                    StockPositionDTO StockPositionDTOObjj = new StockPositionDTO();
                    StockPositionDTOObjj.ItemId = NestingPlanDTOObj.NestingPlanDetailArray[j].ItemId;
                    StockPositionDTOObjj.StoreId = StoreId;
                    StockPositionDTOObjj.OUId = LoginDTO.WorkOUId;
                    StockPositionDTOObjj.SKUId = NestingPlanDTOObj.NestingPlanDetailArray[j].SKUId;
                    IStockPositionDAL StockPositionDALObjj = new StockPositionDAL();

                    List<StockPositionDTO> StockPositionDAOListj = new List<StockPositionDTO>();
                    StockPositionDAOListj = StockPositionDALObjj.GetStockPosition(StockPositionDTOObjj, LoginDTO,null);
                    if ((StockPositionDAOListj).Count != 0)
                    {
                        NestingPlanDTOObj.NestingPlanDetailArray[j].ItemStock = StockPositionDAOListj[0].StockPositionQuantity;
                    }
                    if ((StockPositionDAOListj).Count == 0)
                    {
                        NestingPlanDTOObj.NestingPlanDetailArray[j].ItemStock = 0;
                    }
                }
                return CommonFunctionFrameDALObj.SerializeJson<NestingPlanDTO>(NestingPlanDTOObj);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                GenericBLLGetNestingPlanWithStoreBLL = null;
                CommonFunctionFrameDALObj = null;
            }
        }

        /// <summary>
        /// The query itself runs in NestingPlanDAL. The lazy-loading object created here runs
        /// nothing of its own: it is committed after serialization and rolled back on failure.
        /// </summary>
        public string NestingPlanDetailPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            
            IGenericLazyLoadingFrameDAL GenericBLLNestingPlanDetailPicklistDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            try
            {
                GenericBLLNestingPlanDetailPicklistDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                NestingPlanDAL NestingPlanDALObj = new NestingPlanDAL();
                List<NestingPlanDetailPicklistDTO> ItemPOCOList = NestingPlanDALObj.NestingPlanDetailPicklist(CriteriaDTO, LoginDTO);
                string JSONString = CommonFunctionFrameDALObj.SerializeJson<List<NestingPlanDetailPicklistDTO>>(ItemPOCOList);
                GenericBLLNestingPlanDetailPicklistDAL.Commit();
                return JSONString;
            }
            catch (Exception e)
            {
                if (GenericBLLNestingPlanDetailPicklistDAL != null)
                    GenericBLLNestingPlanDetailPicklistDAL.Rollback();
                throw e;
            }
            finally
            {
                GenericBLLNestingPlanDetailPicklistDAL = null;
                CommonFunctionFrameDALObj = null;
            }
        }

        #region UpdateItemNestingPlan
        /// <summary>
        /// Only builds the HQL text with both values filled in and does not run it. SaveNestingPlan
        /// runs it through ExceuteUpdateHqlQuery. BOMType 5 matches the value its SQL updates
        /// write.
        /// </summary>
        private string UpdateItemNestingPlan(int NestingPlanId, int ItemId, LoginDTO LoginDTO) 
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            try
            {
                string HQL = " ";

                HQL = @"UPDATE Item item SET item.NestingPlan.Id=:nestingplanid,
            item.BOMType=5
            where item.Id=:itemid  
";

                string[] ParameterName = {"nestingplanid", "itemid" };
                object[] ParameterValue = { NestingPlanId, ItemId };
                HQL = ICommonFunctionFrameDALObj.ChangedByNamedParam(HQL, ParameterName, ParameterValue);
                return HQL;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ICommonFunctionFrameDALObj= null;
            }
        }
        #endregion UpdateItemNestingPlan

        #region GetNestingPlanBOR
        /// <summary>
        /// For each line whose item has a routing, it takes the last routing version returned, that
        /// version's first detail, and the bills of resource of Type 1 for that detail. It returns
        /// them as JSON, relabelled to the plan's sheet item, and returns an empty list when
        /// nothing matches.
        /// </summary>
        public string GetNestingPlanBOR(int NestingPlanId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericBLLGetNestingPlanBORDAL = null;
            ICommonFunctionFrameDAL ICommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            try
            {
                GenericBLLGetNestingPlanBORDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<TalraVia.Poco.BillOfResource> BillOfResourcePOCOList = new List<TalraVia.Poco.BillOfResource>();
                List<BillOfResourceDTO> BillOfResourceDTOList = new List<BillOfResourceDTO>();
                BillOfResourceDTO BillOfResourceDTOObj = new BillOfResourceDTO();
                TalraVia.Poco.NestingPlan IndenetPOCO = GenericBLLGetNestingPlanBORDAL.Get<TalraVia.Poco.NestingPlan>(NestingPlanId, LoginDTO);
                // A plan with no lines skips the loop and returns "[]" from the empty list.
                if (IndenetPOCO.NestingPlanDetailArray.Count > 0)
                {
                    for (int i = 0; i < IndenetPOCO.NestingPlanDetailArray.Count; i++)
                    {
                        TalraVia.Poco.Item ItemPOCO = GenericBLLGetNestingPlanBORDAL.Get<TalraVia.Poco.Item>(IndenetPOCO.NestingPlanDetailArray[i].Item.Id, LoginDTO);
                        // An item with routing -1 has no routing and adds nothing.
                        if (ItemPOCO.Routing.Id != -1)
                        {
                            IList<RoutingVersion> RoutingVersionList = GenericBLLGetNestingPlanBORDAL.GetCondition<RoutingVersion>("Routing.Id", ItemPOCO.Routing.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                            if (RoutingVersionList.Count > 0)
                            {
                                // Picks the last element of the returned list. With three versions
                                // returned, the index is 2.
                                int RoutingVersionCount = RoutingVersionList.Count - 1;
                                string RoutingVersionDetailHQL = " ";

                                RoutingVersionDetailHQL = @"Select   
                 routingversiondetail  
             FROM RoutingVersionDetail  routingversiondetail, RoutingVersion routingversion, Routing routing  
             WHERE 1=1 
              and routingversiondetail.RoutingVersion.Id=routingversion.Id 
              and routingversion.Routing.Id=routing.Id 
              and routingversiondetail.RoutingVersion.Id=:routingversionid 
              and routing.Id=:routingid
";
                                string[] ParameterName = { "routingid", "routingversionid" };
                                object[] ParameterValue = { ItemPOCO.Routing.Id, RoutingVersionList[RoutingVersionCount].Id };
                                RoutingVersionDetailHQL = ICommonFunctionFrameDALObj.ChangedByNamedParam(RoutingVersionDetailHQL, ParameterName, ParameterValue);
                                // The -1, -1 arguments are passed as given, the same values the
                                // other unpaged queries in this class use.
                                IList<RoutingVersionDetail> RoutingVersionDetailList = GenericBLLGetNestingPlanBORDAL.GetGenericCriteriaLoadQuery<RoutingVersionDetail>(RoutingVersionDetailHQL, LoginDTO, -1, -1);

                                if (RoutingVersionDetailList.Count > 0)
                                {
                                    List<Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO> AttributesCriteriaDTOList = new List<Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO>();
                                    List<Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO> SectionCriteriaDTOList = new List<Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO>();
                                    CriteriaDTO CriteriaDTOObj = new CriteriaDTO();
                                    Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO AttributesCriteriaDTOObj = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                                    IList<TalraVia.Poco.BillOfResource> BillOfResourcePOCOObjList = new List<TalraVia.Poco.BillOfResource>();
                                    IBillOfResourceDAL BillOfResourceDALObj = new BillOfResourceDAL();

                                    AttributesCriteriaDTOObj = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                                    AttributesCriteriaDTOObj.FieldName = "RoutingDetailId";
                                    AttributesCriteriaDTOObj.OperationType = CriteriaDTO.OperationType.Equal;
                                    // Only the first routing version detail returned is used to
                                    // filter the bills of resource.
                                    AttributesCriteriaDTOObj.FieldValue = RoutingVersionDetailList[0].Id;
                                    AttributesCriteriaDTOObj.JoinType = CriteriaDTO.AttributeJoinOperationType.ANDAND;
                                    AttributesCriteriaDTOList.Add(AttributesCriteriaDTOObj);
                                    AttributesCriteriaDTOObj = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                                    AttributesCriteriaDTOObj.FieldName = "Type";
                                    AttributesCriteriaDTOObj.OperationType = CriteriaDTO.OperationType.Equal;
                                    // Keeps only the bills of resource whose Type equals 1.
                                    AttributesCriteriaDTOObj.FieldValue = 1;
                                    AttributesCriteriaDTOObj.JoinType = CriteriaDTO.AttributeJoinOperationType.ANDAND;
                                    AttributesCriteriaDTOList.Add(AttributesCriteriaDTOObj);

                                    Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO SectoinSelectCriteriaDTOObj = new Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO();
                                    SectoinSelectCriteriaDTOObj.AttributesCriteriaList = AttributesCriteriaDTOList;
                                    SectoinSelectCriteriaDTOObj.OperationType = CriteriaDTO.SectionOperationType.None;
                                    SectionCriteriaDTOList.Add(SectoinSelectCriteriaDTOObj);
                                    CriteriaDTOObj.SectionCriteriaList = SectionCriteriaDTOList;
                                    BillOfResourcePOCOObjList = BillOfResourceDALObj.GetBillOfResource(CriteriaDTOObj, LoginDTO);
                                    if (BillOfResourcePOCOObjList.Count > 0)
                                    {
                                        for (int j = 0; j < BillOfResourcePOCOObjList.Count; j++)
                                        {
                                            BillOfResourceDTOObj = ICommonFunctionFrameDALObj.GenericConversionPocoToDTo<BillOfResourceDTO>(BillOfResourcePOCOObjList[j]);
                                            // Each row is relabelled to the sheet item, with its
                                            // routing links set to -1 and its type set to 0. Lines
                                            // whose items share a routing add the same rows again,
                                            // so a row can appear more than once.
                                            BillOfResourceDTOObj.ItemId = IndenetPOCO.SheetItem.Id;
                                            BillOfResourceDTOObj.ItemCode = IndenetPOCO.SheetItem.Code;
                                            BillOfResourceDTOObj.ItemName = IndenetPOCO.SheetItem.Name;
                                            BillOfResourceDTOObj.RoutingDetailId = -1;
                                            BillOfResourceDTOObj.RoutingDetailProcessId = -1;
                                            BillOfResourceDTOObj.BillOfResourceType = 0;
                                            BillOfResourceDTOList.Add(BillOfResourceDTOObj);
                                        }
                                    }

                                }
                            }
                        }
                    }
                }

                string IndentBORJSONString = CommonFunctionFrameDALObj.SerializeJson<List<BillOfResourceDTO>>(BillOfResourceDTOList);
                // Commits only after the whole list is built, so every Get above runs in one
                // session.
                GenericBLLGetNestingPlanBORDAL.Commit();
                return IndentBORJSONString;
            }
            catch (Exception e)
            {
                if (GenericBLLGetNestingPlanBORDAL != null)
                    GenericBLLGetNestingPlanBORDAL.Rollback();
                throw e;
            }
            finally
            {
                GenericBLLGetNestingPlanBORDAL = null;
                ICommonFunctionFrameDALObj = null;
                CommonFunctionFrameDALObj = null;
            }
        }
        #endregion GetNestingPlanBOR

        #region GetNestingIndentDetail
        /// <summary>
        /// Lists the indent material parts that still need planning. Quantity is NUMBERPERUNIT
        /// minus PLANNEDQUANTITY, and only positive results are kept. With 10 per unit and 4
        /// planned the row shows 6, and with 10 planned it drops out. Length and weight come from
        /// the part's input item.
        /// </summary>
        public string GetNestingIndentDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            string HQL = "";
            IList<NestingIndentDetailDTO> IndentDetailDTOList = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            string JSonString = "";
            IGenericLazyLoadingFrameDAL GenericBLLGetIndentDetailDAL = null;
            try
            {

                GenericBLLGetIndentDetailDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                HQL = @" SELECT a.indentmaterialpartid as IndentMaterialPartId,
               Row_number()
                 OVER(
                   ORDER BY a.indentmaterialpartid)as SlNo,
               B.itemid as ItemId,
               B.itemcode as ItemCode,
               B.itemname as ItemName,
               D.LENGTH   AS Length,
               D.Weight   AS Weight,
               C.skuid as SkuId,
               C.skucode as SkuCode,
               C.skuname as SkuName,
               a.partnumber as PartNumber,
               a.partname as PartName,
               a.particulars as Particulars,
               a.partdrawingnumber as PartDrawingNumber,
               a.d1 as D1,
               a.d2 as D2,
               a.d3 as D3,
               a.d4 as D4,
               a.d5 as D5,              
               a.numberperunit  - a.PLANNEDQUANTITY                     AS Quantity
        FROM   tindentmaterialpart a,
               mitem B,
               msku C,
               MITEM D
        WHERE  1 = 1      
               AND a.partmainitemid = B.itemid
               AND a.partmainskuid = c.skuid           
               AND a.INPUTITEMID = D.itemid             
               AND a.numberperunit  - a.PLANNEDQUANTITY > 0 
";
                // Adds the caller's filters before paging, so paging counts only the rows that
                // match.
                HQL = ApplyNestingIndent(HQL, CriteriaDTO, LoginDTO);
                // FirstNumber and MaxResult choose the page, and SlNo numbers the rows by part id.
                IndentDetailDTOList = GenericBLLGetIndentDetailDAL.ExceuteSelectQuery<NestingIndentDetailDTO>(HQL, LoginDTO, FirstNumber, MaxResult, null);
                GenericBLLGetIndentDetailDAL.Commit();

                JSonString = CommonFunctionFrameDALObj.SerializeJosn(IndentDetailDTOList);
                return JSonString;


            }
            catch (Exception e)
            {
                if (GenericBLLGetIndentDetailDAL != null)
                    GenericBLLGetIndentDetailDAL.Rollback();
                throw e;
            }

            finally
            {
                HQL = "";
                IndentDetailDTOList = null;
                CommonFunctionFrameDALObj = null;
                JSonString = "";
                GenericBLLGetIndentDetailDAL = null;
            }

        }
        #endregion


        #region ApplyNestingIndent
        /// <summary>
        /// Maps the criteria fields ItemId and SkuId onto the part's input item and input SKU
        /// columns. With null criteria it returns the query unchanged.
        /// </summary>
        private string ApplyNestingIndent(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] HqlHbmValue = new string[,] 
                    {       {"ItemId","a.Inputitemid"},
                            {"SkuId","a.InputSkuid"}                                    

                    };

                    Hql = CommonFunctionFrameDALObj.ApplyCriteria(Hql, HqlHbmValue, CriteriaDTO, LoginDTO);
                }


                return Hql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionFrameDALObj = null;
            }

        }
        #endregion ApplyNestingIndent



        #region GetNestingPlan
        /// <summary>
        /// Loads the plan and converts it to a DTO. Then, for each line, it looks up the line's
        /// indent material part and copies the part number, name, particulars, drawing number and
        /// D1 to D5. A line whose lookup returns no row keeps the values it already had.
        /// </summary>
        public string GetNestingPlan(int NestingPlanId, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericBLLGetNestingPlanDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDALObj = new CommonFunctionFrameDAL();
            IList<NestingIndentDetailDTO> IndentDetailDTOList = null;
            string JSonString = "";
            try
            {
                GenericBLLGetNestingPlanDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                TalraVia.Poco.NestingPlan IndenetPOCO = GenericBLLGetNestingPlanDAL.Get<TalraVia.Poco.NestingPlan>(NestingPlanId, LoginDTO);
                NestingPlanDTO IndenetDTO = CommonFunctionFrameDALObj.GenericConversionPocoToDTo<NestingPlanDTO>(IndenetPOCO);
                for (int i = 0; i < IndenetDTO.NestingPlanDetailArray.Count; i++)
                {
                    string HQL = @" SELECT a.indentmaterialpartid as IndentMaterialPartId,             
               a.partnumber as PartNumber,
               a.partname as PartName,
               a.particulars as Particulars,
               a.partdrawingnumber as PartDrawingNumber,
               a.d1 as D1,
               a.d2 as D2,
               a.d3 as D3,
               a.d4 as D4,
               a.d5 as D5,
               a.numberrequired                     AS Quantity
        FROM   tindentmaterialpart a,
               mitem B,
               msku C
        WHERE  1 = 1      
               AND a.partmainitemid = B.itemid
               AND a.partmainskuid = c.skuid
               and a.indentmaterialpartid=:indentmaterialpartid  
";
                    // Puts the line's part id into the query as plain text, so each line runs its
                    // own query.
                    HQL = HQL.Replace(":indentmaterialpartid", IndenetDTO.NestingPlanDetailArray[i].IndentMaterialPartId.ToString());
                    IndentDetailDTOList = GenericBLLGetNestingPlanDAL.ExceuteSelectQuery<NestingIndentDetailDTO>(HQL, LoginDTO, -1, -1, null);
                    if (IndentDetailDTOList.Count > 0)
                    {
                        IndenetDTO.NestingPlanDetailArray[i].PartNumber = IndentDetailDTOList[0].PartNumber;
                        IndenetDTO.NestingPlanDetailArray[i].PartName = IndentDetailDTOList[0].PartName;
                        IndenetDTO.NestingPlanDetailArray[i].Particulars = IndentDetailDTOList[0].Particulars;
                        IndenetDTO.NestingPlanDetailArray[i].PartDrawingNumber = IndentDetailDTOList[0].PartDrawingNumber;
                        IndenetDTO.NestingPlanDetailArray[i].D1 = IndentDetailDTOList[0].D1;
                        IndenetDTO.NestingPlanDetailArray[i].D2 = IndentDetailDTOList[0].D2;
                        IndenetDTO.NestingPlanDetailArray[i].D3 = IndentDetailDTOList[0].D3;
                        IndenetDTO.NestingPlanDetailArray[i].D4 = IndentDetailDTOList[0].D4;
                        IndenetDTO.NestingPlanDetailArray[i].D5 = IndentDetailDTOList[0].D5;
                    }
                }
                GenericBLLGetNestingPlanDAL.Commit();
                // Serializes the enriched DTO after the commit, so the JSON includes the part
                // fields copied onto each line.
                JSonString = CommonFunctionFrameDALObj.SerializeJosn(IndenetDTO);
                return JSonString;


            }
            catch (Exception e)
            {

                throw e;
            }

        }
        #endregion GetNestingPlan


    }
}
