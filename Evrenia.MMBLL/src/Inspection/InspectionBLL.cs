/*
 * Saves, reads, lists and deletes inspection documents, and keeps the records tied to them in
 * step. Save turns the incoming DTO into an inspection POCO graph of details, results, defects,
 * parameters and worker rows, and numbers them all from one id block taken from GetNumber. It
 * writes the graph through a single lazy-loading generic DAL, then hands that DAL to the pack,
 * stock, quality, NCR, item reason and production helpers before one Commit, with Rollback on any
 * exception. Around that work it adjusts production detail quantities, links MM detail rows and
 * posts indent allocations with raw SQL. GetInspection rebuilds the DTO and fills in display
 * names, pack numbers, quality parameters and reasons for each detail. DeleteInspection removes
 * stock, reverses the production quantities or the MM detail links, and then deletes the header.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.Authentication;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using TalraVia.CustomCode.Inspection;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.MMBLL.PackDetail;
using TalraVia.Poco;
using Evrenia.MMBLL.Stock;
using FrameworkAdminDAL = Evrenia.AdminDAL;
using FrameworkAdminDTO = Evrenia.AdminDAL.DTO;
using FrameworkAdminPOCO = Evrenia.AdminDAL.Poco;
using FrameworkDAL = Evrenia.FrameworkDAL;
using FrameworkDTO = Evrenia.FrameworkDAL.DTO;
using MMDAL = TalraVia;
using MMDTO = TalraVia.DTO;
using MMPOCO = TalraVia.Poco;
using TalraVia.DTO.Inspection;
using TalraVia.DTO.Stock;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Production;
using Evrenia.MMBLL.NCR;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.MMBLL.Production;
using Evrenia.MMBLL.QualityParameter;
using TalraVia.DTO.ItemReason;
using TalraVia.CustomCode.MMHead;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.NCR;
using TalraVia.DTO.NCRMaterial;
using TalraVia.DTO.Pack;
using Evrenia.MMBLL.ItemReason;

namespace Evrenia.MMBLL.Inspection
{
    /// <summary>
    /// The class holds no fields. Each public method creates its own DAL and helper objects, so
    /// calls share no state through the instance.
    /// </summary>
    public class InspectionBLL : IInspectionBLL
    {
        /// <summary>
        /// Returns the inspection number. For a new record on an automatically numbered transaction
        /// type this is the freshly generated number; otherwise it is whatever Number the converted
        /// POCO holds. An InspectionId of 0 means insert; any other id is an update that first
        /// undoes the stock ledger, the production quantities and the stored detail rows.
        /// InspectionDTO is changed in place: its header, detail, result, defect, parameter and
        /// worker ids are overwritten with the generated ones.
        /// </summary>
        public string Save(MMDTO.Inspection.InspectionDTO InspectionDTO, FrameworkDTO.Login.LoginDTO LoginDTO)
        {
            // GenericDAL starts as null so the catch block can tell whether it was ever created
            // before calling Rollback.
            FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDAL = null;
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            FrameworkDAL.CustomCode.Authentication.IAuthenticationDAL AuthenticationDAL = new FrameworkDAL.CustomCode.Authentication.AuthenticationDAL();
            FrameworkAdminDAL.CustomeCode.VnoGeneration.IVnoGenerationDLL NumberGenerationDAL = new FrameworkAdminDAL.CustomeCode.VnoGeneration.VnoGenerationDLL();
            FrameworkDAL.Connection.ApplicationConnection ApplicationConn = new FrameworkDAL.Connection.ApplicationConnection();
            FrameworkDAL.CustomCode.FillEventLogDTO.IFillFrameDLLEventLogDTO FillEventLogDal = new FrameworkDAL.CustomCode.FillEventLogDTO.FillFrameDLLEventLogDTO();
            MMDAL.CustomCode.Inspection.IInspectionDAL inspectionDAL = new MMDAL.CustomCode.Inspection.InspectionDAL();
            MMBLL.PackDetail.IPackDetailLib PacknumberLIB = new MMBLL.PackDetail.PackDetailLib();
            MMBLL.Stock.IStockLib StockLib = new MMBLL.Stock.StockLib();
            MMBLL.Stock.IStockLedgerBLL StockLedgerLib = new MMBLL.Stock.StockLedgerBLL();
            MMBLL.Production.IProductionBLL ProductionBLL = new MMBLL.Production.ProductionBLL();
            try
            {
                // Starts at 1 for the header row, then adds one per detail and one per result,
                // defect and parameter row. The total is the size of the id block requested from
                // GetNumber below. Worker detail rows are counted as well.
                int StockCounter = 1;
                // This one DAL object goes to the pack, stock, ledger, quality, NCR, item reason
                // and production helpers below. Their work therefore runs through the same object,
                // ahead of the single Commit at the end.
                GenericDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                int InspectionId = 0;
                // InspectionId keeps the id as it came in. Even after the header may be given a
                // new id below, it still tells an insert (0) from an update.
                MMPOCO.Inspection objInspection = CommonFunctionDAL.GenericConversionDToToPoco<MMPOCO.Inspection>(InspectionDTO);
                InspectionId = objInspection.Id;
                // The child lists are replaced with empty ones and rebuilt below from the DTO.
                // Each child POCO is pointed back at its parent object.
                objInspection.InspectionDetailArray = new List<MMDAL.Poco.InspectionDetail>();
                objInspection.InspectionWorkerDetailArray = new List<MMDAL.Poco.InspectionWorkerDetail>();

                // This is a counting pass only. The second pass below hands out ids and must walk
                // the rows in this same order, so that the reserved block is used without gaps.
                for (int i = 0; i < InspectionDTO.InspectionDetailArray.Count; i++)
                {
                    StockCounter++; //For the stock table recordcount update
                    for (int k = 0; k < InspectionDTO.InspectionDetailArray[i].InspectionResultArray.Count; k++)
                    {
                        StockCounter++; //For the stock table recordcount update                
                    }
                    for (int k = 0; k < InspectionDTO.InspectionDetailArray[i].InspectionDefectArray.Count; k++)
                    {
                        StockCounter++; //For the stock table recordcount update                
                    }
                    //Inspection Par
                    for (int k = 0; k < InspectionDTO.InspectionDetailArray[i].InspectionParameterArray.Count; k++)
                    {
                        StockCounter++; //For the stock table recordcount update                
                    }
                }
                StockCounter = StockCounter + InspectionDTO.InspectionWorkerDetailArray.Count;
                // Reserves StockCounter consecutive ids under the "INSPECTION" key. StartNumber is
                // the first id of the block.
                FrameworkDTO.AutoNumber.AutoNumberDTO AutoNumberDTO = GenericDAL.GetNumber(StockCounter, "INSPECTION", LoginDTO);
                // Only a new header takes StartNumber; on update the header keeps its id and the
                // first id of the block is not used. The id is copied back to the DTO because
                // later SQL and helpers read InspectionDTO.InspectionId.
                if (objInspection.Id == 0)
                {
                    objInspection.Id = AutoNumberDTO.StartNumber;
                    InspectionDTO.InspectionId = objInspection.Id;
                }
                // One UTC timestamp and one user id fill both the created and the modified fields.
                // These are set on the POCO on the insert path and the update path alike.
                DateTime SavingTime = DateTime.UtcNow;
                int CurrentUserId = AuthenticationDAL.GetUserId(LoginDTO, LoginDTO.UserCode);

                objInspection.CreatedById = CurrentUserId;
                objInspection.CreatedOn = SavingTime;
                objInspection.ModifiedById = CurrentUserId;
                objInspection.ModifiedOn = SavingTime;

                // k1 counts the result, defect and parameter rows already numbered for earlier
                // details. Each detail and its children therefore follow straight on from the
                // previous detail's last child.
                int k1 = 0;
                for (int i = 0; i < InspectionDTO.InspectionDetailArray.Count; i++)
                {
                    InspectionDTO.InspectionDetailArray[i].InspectionId = objInspection.Id;
                    // Example with StartNumber 100 and a first detail holding 2 results, 1 defect
                    // and 1 parameter. The detail gets 101, the results 102 and 103, the defect
                    // 104 and the parameter 105. The next detail gets 100 + 4 + 1 + 1 = 106.
                    InspectionDTO.InspectionDetailArray[i].InspectionDetailId = AutoNumberDTO.StartNumber + k1 + i + 1;

                    MMDAL.Poco.InspectionDetail objInspectionDetail = CommonFunctionDAL.GenericConversionDToToPoco<MMDAL.Poco.InspectionDetail>(InspectionDTO.InspectionDetailArray[i]);

                    IList<InspectionResult> objInspectionResult = new List<InspectionResult>();
                    for (int k2 = 0; k2 < InspectionDTO.InspectionDetailArray[i].InspectionResultArray.Count; k2++)
                    {
                        // Results take the ids directly after their detail: detail id + 1 + k2.
                        InspectionDTO.InspectionDetailArray[i].InspectionResultArray[k2].InspectionResultId = AutoNumberDTO.StartNumber + k1 + i + (1 + k2) + 1;
                        // Each child row takes the detail id in the DTO, and its POCO's
                        // InspectionDetail is set to the detail object being built.
                        InspectionDTO.InspectionDetailArray[i].InspectionResultArray[k2].InspectionDetailId = InspectionDTO.InspectionDetailArray[i].InspectionDetailId;
                        MMDAL.Poco.InspectionResult objInspectionResultPOCO = CommonFunctionDAL.GenericConversionDToToPoco<MMDAL.Poco.InspectionResult>(InspectionDTO.InspectionDetailArray[i].InspectionResultArray[k2]);
                        objInspectionResultPOCO.InspectionDetail = objInspectionDetail;
                        objInspectionResult.Add(objInspectionResultPOCO);
                    }
                    objInspectionDetail.InspectionResultArray = objInspectionResult;
                    // k1 grows after each child group, so the next group and the next detail start
                    // past it.
                    k1 = k1 + InspectionDTO.InspectionDetailArray[i].InspectionResultArray.Count;
                    IList<InspectionDefect> objInspectionDeffect = new List<InspectionDefect>();
                    for (int k2 = 0; k2 < InspectionDTO.InspectionDetailArray[i].InspectionDefectArray.Count; k2++)
                    {
                        // k1 now includes this detail's results, so the +2 lands on detail id +
                        // results + 1 + k2, right after the last result. In the example the defect
                        // gets 100 + 2 + 0 + 0 + 2 = 104.
                        InspectionDTO.InspectionDetailArray[i].InspectionDefectArray[k2].InspectionDefectId = AutoNumberDTO.StartNumber + k1 + i + k2 + 2;
                        InspectionDTO.InspectionDetailArray[i].InspectionDefectArray[k2].InspectionDetailId = InspectionDTO.InspectionDetailArray[i].InspectionDetailId;
                        MMDAL.Poco.InspectionDefect objPIPOCO = CommonFunctionDAL.GenericConversionDToToPoco<MMDAL.Poco.InspectionDefect>(InspectionDTO.InspectionDetailArray[i].InspectionDefectArray[k2]);
                        objPIPOCO.InspectionDetail = objInspectionDetail;
                        objInspectionDeffect.Add(objPIPOCO);
                    }
                    objInspectionDetail.InspectionDefectArray = objInspectionDeffect;
                    k1 = k1 + InspectionDTO.InspectionDetailArray[i].InspectionDefectArray.Count;

                    //Inspection Par
                    IList<InspectionParameter> objInspectionParamter = new List<InspectionParameter>();
                    for (int k2 = 0; k2 < InspectionDTO.InspectionDetailArray[i].InspectionParameterArray.Count; k2++)
                    {
                        // At this point k1 also includes the defects, so parameters follow the
                        // last defect. In the example the parameter gets 100 + 3 + 0 + 0 + 2 =
                        // 105.
                        InspectionDTO.InspectionDetailArray[i].InspectionParameterArray[k2].InspectionParameterId = AutoNumberDTO.StartNumber + k1 + i + k2 + 2;
                        InspectionDTO.InspectionDetailArray[i].InspectionParameterArray[k2].InspectionDetailId = InspectionDTO.InspectionDetailArray[i].InspectionDetailId;
                        MMDAL.Poco.InspectionParameter objBPOCO = CommonFunctionDAL.GenericConversionDToToPoco<MMDAL.Poco.InspectionParameter>(InspectionDTO.InspectionDetailArray[i].InspectionParameterArray[k2]);
                        objBPOCO.InspectionDetail = objInspectionDetail;
                        objInspectionParamter.Add(objBPOCO);
                    }
                    objInspectionDetail.InspectionParameterArray = objInspectionParamter;
                    k1 = k1 + InspectionDTO.InspectionDetailArray[i].InspectionParameterArray.Count;
                    objInspection.InspectionDetailArray.Add(objInspectionDetail);
                }
                // Adding the detail count makes StartNumber + k1 equal to the last id used by
                // details and their children, so the first worker gets the next id. In the
                // one-detail example k1 becomes 5 and the worker gets 106, and StockCounter was 1
                // + 5 + 1 = 7, covering 100 through 106.
                k1 = k1 + InspectionDTO.InspectionDetailArray.Count;
                for (int i = 0; i < InspectionDTO.InspectionWorkerDetailArray.Count; i++)
                {
                    InspectionDTO.InspectionWorkerDetailArray[i].InspectionWorkerDetailId = AutoNumberDTO.StartNumber + k1 + i + 1;
                    MMDAL.Poco.InspectionWorkerDetail objInspectionDetailworkerDetail = CommonFunctionDAL.GenericConversionDToToPoco<MMDAL.Poco.InspectionWorkerDetail>(InspectionDTO.InspectionWorkerDetailArray[i]);
                    // Worker rows belong to the header, not to a detail.
                    objInspectionDetailworkerDetail.Inspection = objInspection;
                    objInspection.InspectionWorkerDetailArray.Add(objInspectionDetailworkerDetail);
                }
                //*** JSON Entry
                string strXML = CommonFunctionDAL.SerializeJson<MMDTO.Inspection.InspectionDTO>(InspectionDTO);
                // The settings of this transaction type drive the branches that follow. Numbering,
                // pack update, NCR creation and item reasons all read its first element.
                IList<FrameworkAdminPOCO.BIZTransactionType> objBizTransactionType = GenericDAL.GetCondition<FrameworkAdminPOCO.BIZTransactionType>("Id", objInspection.BizTransactionType.Id, FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                int FlagUpdate = 0;
                if (InspectionId == 0)  //If its new record it will insert into the LogTable and Insert the transaction
                {
                    if (objBizTransactionType.Count > 0)
                    {
                        if (objBizTransactionType[0].NOGenerationType == 0) //If it is auto 
                        {
                            // GetNextVno draws the next number for the transaction type and the
                            // inspection date. The number is also written to the DTO, so the NCR
                            // documents built later carry it as their document number.
                            objInspection.Number = NumberGenerationDAL.GetNextVno(objInspection.BizTransactionType.Id, objInspection.Date, LoginDTO, GenericDAL);
                            InspectionDTO.InspectionNumber = objInspection.Number;
                        }
                    }
                    EventLogDTO OEventLogDTO = FillEventLogDal.FillEventLog("Save Inspection With Number: " + objInspection.Number, "", -1, LoginDTO.UserId, "", "", strXML, LoginDTO.MachineIP, -1799999631, -1, -1, objInspection.Id, -1, -1, LoginDTO);
                    // Inserts the header together with its whole child graph, with every row
                    // already carrying its generated id.
                    GenericDAL.Save<MMDAL.Poco.Inspection>(objInspection, LoginDTO, OEventLogDTO);
                }
                else // else it will Update into the LogTable and Update the transaction (Update will be made indepenedentently)
                {
                    EventLogDTO OEventLogDTO = FillEventLogDal.FillEventLog("Update Inspection With Number: " + objInspection.Number, "", -1, LoginDTO.UserId, "", "", strXML, LoginDTO.MachineIP, -1799999631, -1, -1, objInspection.Id, -1, -1, LoginDTO);
                    // FlagUpdate is passed to the pack, quality and item reason helpers. A value
                    // of 1 marks this update path and 0 the insert path.
                    FlagUpdate = 1;
                    // Removes this inspection's stock ledger rows; StockNewSave further down posts
                    // them again. The same object type id appears in the bin ledger procedure
                    // calls and in DeleteInspection.
                    string DeleteQuery = "delete from TSTOCKLEDGER where  OBJECTTYPEID = -1899996101 and OBJECTID =" + InspectionDTO.InspectionId.ToString();
                    GenericDAL.ExceuteUpdateQuery(DeleteQuery, LoginDTO);
                    // Subtracts each incoming detail's good, rejected and rework quantity from its
                    // production detail row. The block after the stock posting adds the same
                    // figures back.
                    if (InspectionDTO.LoadHeaderObjectTypeId == EntityConstant.ObjectProduction)
                    {
                        for (int i3 = 0; i3 < InspectionDTO.InspectionDetailArray.Count; i3++)
                        {
                            string UpdateProdDetailQuery = "UPDATE TPRODUCTIONDETAIL SET GOODQUANTITY=GOODQUANTITY-" + InspectionDTO.InspectionDetailArray[i3].InspectionDetailGoodQuantity.ToString() +
                                                          ",REJECTEDQUANTITY=REJECTEDQUANTITY-" + InspectionDTO.InspectionDetailArray[i3].InspectionDetailRejectedQuantity.ToString() +
                                                          ",REWORKQUANTITY=REWORKQUANTITY-" + InspectionDTO.InspectionDetailArray[i3].InspectionDetailReworkQuantity.ToString() + " WHERE PRODUCTIONDETAILID=" +
                                                          InspectionDTO.InspectionDetailArray[i3].InspectionDetailLoadObjectId.ToString();
                            GenericDAL.ExceuteUpdateQuery(UpdateProdDetailQuery, LoginDTO);
                            // OTHERQUANTITY is recomputed after each subtraction, so it stays
                            // equal to the production quantity minus good, rejected and rework.
                            string UpdateProdDetailQuery1 = "UPDATE TPRODUCTIONDETAIL SET OTHERQUANTITY=PRODUCTIONQUANTITY-(GOODQUANTITY+REJECTEDQUANTITY+REWORKQUANTITY) WHERE PRODUCTIONDETAILID=" + InspectionDTO.InspectionDetailArray[i3].InspectionDetailLoadObjectId.ToString();
                            GenericDAL.ExceuteUpdateQuery(UpdateProdDetailQuery1, LoginDTO);
                        }
                    }
                    // The old detail rows are deleted with a DAL-built query. SaveOrUpdateGeneric
                    // then writes the header and the rebuilt details under their new ids.
                    string DeleteQueryInspectionDetail = inspectionDAL.DeleteInspectionDetails(objInspection.Id);
                    GenericDAL.ExceuteUpdateQuery(DeleteQueryInspectionDetail, LoginDTO);
                    GenericDAL.SaveOrUpdateGeneric(objInspection, LoginDTO, OEventLogDTO);
                }
                // For an MM header, the foreign key from TMMDETAIL to the inspection is dropped
                // before the link column is set, and it is re-added after Commit. Both steps go
                // through ApplicationConn rather than GenericDAL.
                if (InspectionDTO.LoadHeaderObjectTypeId == EntityConstant.ObjectMMHead)
                {
                    // Any error from the drop is swallowed, so a constraint that is already gone
                    // does not stop the save.
                    try
                    {
                        //MMDetail occurs the problem for foreign key constraints
                        ApplicationConn.Executequery(@"ALTER TABLE TMMDETAIL DROP CONSTRAINT FKTMMDETAIL_INSPECTIONNUMBERID", LoginDTO);
                    }
                    catch (Exception ex)
                    {

                    }

                    for (int i = 0; i < InspectionDTO.InspectionDetailArray.Count; i++)
                    {
                        // Each source MM detail row is pointed at this inspection's id through
                        // INSPECTIONNUMBERID.
                        string UpdateMMDetailQuery1 = "UPDATE TMMDETAIL SET INSPECTIONNUMBERID=" + InspectionDTO.InspectionId.ToString() + " where DOCUMENTDETAILID=" + InspectionDTO.InspectionDetailArray[i].InspectionDetailLoadObjectId.ToString();
                        GenericDAL.ExceuteUpdateQuery(UpdateMMDetailQuery1, LoginDTO);
                    }
                }
                // For inventory related posting
                if (objBizTransactionType[0].BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.GreyInspection)
                {
                    if (objBizTransactionType[0].IsPackingDetails == 0) //If packing details are enabled
                    {
                        PacknumberLIB.PackNumberUpdate(InspectionDTO, objInspection, FrameworkDAL.Constant.EntityConstant.ObjectInspection, FlagUpdate, LoginDTO, GenericDAL);
                    }
                }
                {
                    // Stock ledger entries are built from the DTO on every save, whether new or
                    // updated. An empty list means there is nothing to post.
                    List<StockLedgerDTO> objstock = StockLib.StockNewSave<MMDTO.Inspection.InspectionDTO>(InspectionDTO, 1, FrameworkDAL.Constant.EntityConstant.ObjectInspection, LoginDTO, GenericDAL);
                    if (objstock.Count != 0)
                    {
                        StockLedgerLib.StockLedgerSave(InspectionDTO.BizTransactionTypeId, objstock, LoginDTO, GenericDAL);
                    }
                }
                // Adds each detail's quantities to its production detail row and then recomputes
                // OTHERQUANTITY. For example, production 100 with good 60, rejected 10 and rework
                // 5 leaves other at 25. On update this follows the earlier subtraction.
                if (InspectionDTO.LoadHeaderObjectTypeId == FrameworkDAL.Constant.EntityConstant.ObjectProduction)
                {
                    for (int i3 = 0; i3 < InspectionDTO.InspectionDetailArray.Count; i3++)
                    {
                        string UpdateProdDetailQuery = "UPDATE TPRODUCTIONDETAIL SET GOODQUANTITY=GOODQUANTITY+" + InspectionDTO.InspectionDetailArray[i3].InspectionDetailGoodQuantity.ToString() +
                                                      ",REJECTEDQUANTITY=REJECTEDQUANTITY+" + InspectionDTO.InspectionDetailArray[i3].InspectionDetailRejectedQuantity.ToString() +
                                                      ",REWORKQUANTITY=REWORKQUANTITY+" + InspectionDTO.InspectionDetailArray[i3].InspectionDetailReworkQuantity.ToString() + " WHERE PRODUCTIONDETAILID=" +
                                                      InspectionDTO.InspectionDetailArray[i3].InspectionDetailLoadObjectId.ToString();
                        GenericDAL.ExceuteUpdateQuery(UpdateProdDetailQuery, LoginDTO);
                        string UpdateProdDetailQuery1 = "UPDATE TPRODUCTIONDETAIL SET OTHERQUANTITY=PRODUCTIONQUANTITY-(GOODQUANTITY+REJECTEDQUANTITY+REWORKQUANTITY) WHERE PRODUCTIONDETAILID=" + InspectionDTO.InspectionDetailArray[i3].InspectionDetailLoadObjectId.ToString();
                        GenericDAL.ExceuteUpdateQuery(UpdateProdDetailQuery1, LoginDTO);
                    }
                }
                if (InspectionDTO.InspectionDetailArray.Count > 0)
                {
                    // Only the first detail's ParameterArray decides whether quality parameters
                    // are saved, while QualitySave receives the whole DTO and header.
                    if (InspectionDTO.InspectionDetailArray[0].ParameterArray.Count > 0)
                    {
                        IQualityParameterLIB objQualityLib = new QualityParameterLIB();

                        objQualityLib.QualitySave(InspectionDTO, objInspection, FrameworkDAL.Constant.EntityConstant.ObjectInspection, FlagUpdate, LoginDTO, GenericDAL);
                    }

                }

                //If NCR Biztransactionid is filled
                if (objBizTransactionType.Count > 0)
                {
                    // If any of the three flags is 0, every detail with a nonzero rejected, rework
                    // or other quantity gets an NCR. Which flag is 0 does not limit which
                    // quantities count.
                    if (objBizTransactionType[0].RejectionNCR == 0 || objBizTransactionType[0].ReworkNCR == 0 || objBizTransactionType[0].OtherNCR == 0)
                    {
                        NCRSeperateInspectionForming(InspectionDTO, objBizTransactionType[0].NcrBiztransaction.Id, LoginDTO, GenericDAL);
                    }

                }
                if (objBizTransactionType[0].IsReasonApplicable == 0)
                {
                    IItemReasonLIB objitemreasonLib = new ItemReasonLIB();
                    // Item reasons go through the shared DAL with FlagUpdate, so the helper sees
                    // whether this is an insert or an update.
                    objitemreasonLib.ItemReasonSaveForInspection(InspectionDTO, FlagUpdate, LoginDTO, GenericDAL);
                }
                if (InspectionDTO.LoadHeaderObjectTypeId == FrameworkDAL.Constant.EntityConstant.ObjectProduction)
                {
                    for (int i3 = 0; i3 < InspectionDTO.InspectionDetailArray.Count; i3++)
                    {
                        // A rejected quantity triggers an automatic production close for the
                        // indent behind the production detail, for that rejected amount.
                        if (InspectionDTO.InspectionDetailArray[i3].InspectionDetailRejectedQuantity > 0)
                        {
                            string DataQuery = " SELECT INDENTID as Id \r\n" +
                                               "FROM   TINDENTDETAIL  \r\n" +
                                               " WHERE  INDENTDETAILID IN(SELECT INDENTDETAILID   \r\n" +
                                               "FROM   TPRODUCTIONDETAIL   \r\n" +
                                               " WHERE  PRODUCTIONDETAILID =   " + InspectionDTO.InspectionDetailArray[i3].InspectionDetailLoadObjectId.ToString() + ")";

                            List<MMDTO.Indent.IndentPicklistDTO> objIndentPicklist = GenericDAL.ExceuteSelectQuery<MMDTO.Indent.IndentPicklistDTO>(DataQuery, LoginDTO);
                            // Only the first indent id returned is used.
                            if (objIndentPicklist.Count > 0)
                            {
                                ProductionAutoCloseDTO objProductionAutoClose = new ProductionAutoCloseDTO();
                                objProductionAutoClose.ProductionIndentId = objIndentPicklist[0].Id;
                                objProductionAutoClose.RejectedQuantity = InspectionDTO.InspectionDetailArray[i3].InspectionDetailRejectedQuantity;
                                // Formatting to dd-MMM-yyyy and parsing back with the current
                                // culture drops the time of day, leaving today's local date at
                                // midnight.
                                objProductionAutoClose.ProductionDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                ProductionBLL.ProductionAutoCloseSameSession(objProductionAutoClose, GenericDAL, LoginDTO);
                            }
                        }

                        // Looks up the combined indent of the indent behind the production detail.
                        // When none is found, the allocation update and the indent post are
                        // skipped for this detail.
                        string strCheckIndentStatus = @"SELECT DISTINCT COMBINEINDENTID as CombineIndentId 
            FROM   TINDENT 
            WHERE  INDENTID IN(SELECT INDENTID 
                               FROM   TINDENTDETAIL 
                               WHERE  INDENTDETAILID IN(SELECT INDENTDETAILID 
                                                        FROM   TPRODUCTIONDETAIL 
                                                        WHERE  PRODUCTIONDETAILID = :productiondetailid))
";
                        strCheckIndentStatus = strCheckIndentStatus.Replace(":productiondetailid", InspectionDTO.InspectionDetailArray[i3].InspectionDetailLoadObjectId.ToString());

                        IList<MMDTO.Indent.IndentDTO> objCheckIndentStatus = GenericDAL.ExceuteSelectQuery<MMDTO.Indent.IndentDTO>(strCheckIndentStatus, LoginDTO);
                        if (objCheckIndentStatus.Count == 0) continue;

                        // Overwrites the allocation row of this production detail with its current
                        // good, rejected, rework and other quantities negated, so good 60 is
                        // stored as -60. The object type id is the same one CheckInspectionUsed
                        // matches for production details in inspection rows.
                        string strAllocationUpdateQuery = "  UPDATE TALLOCATION SET QUANTITY = TPRODUCTIONDETAIL.GOODQUANTITY * -1, REJECTEDQUANTITY = TPRODUCTIONDETAIL.REJECTEDQUANTITY * -1, REWORKQUANTITY = TPRODUCTIONDETAIL.REWORKQUANTITY * -1, OTHERQUANTITY = TPRODUCTIONDETAIL.OTHERQUANTITY * -1 FROM TPRODUCTIONDETAIL WHERE TALLOCATION.OBJECTID = TPRODUCTIONDETAIL.PRODUCTIONDETAILID AND TALLOCATION.OBJECTTYPEID = -1399999703 AND TPRODUCTIONDETAIL.PRODUCTIONDETAILID =" + InspectionDTO.InspectionDetailArray[i3].InspectionDetailLoadObjectId.ToString();
                        GenericDAL.ExceuteUpdateQuery(strAllocationUpdateQuery, LoginDTO);

                        // IndentDetailPost then runs for the first combined indent returned, with
                        // its id substituted into the text.
                        strCheckIndentStatus = @"exec IndentDetailPost -1,-1,:combineindentid,-1,-1,0,0,0,1,-2100000000,2100000000 
";
                        strCheckIndentStatus = strCheckIndentStatus.Replace(":combineindentid", objCheckIndentStatus[0].CombineIndentId.ToString());

                        GenericDAL.ExceuteQuery(strCheckIndentStatus, LoginDTO);
                    }
                }
                // Flushes before the bin ledger procedure, so rows held in the session are written
                // before that SQL executes.
                GenericDAL.SessionFlush();
                // The first argument of the bin ledger procedure is 0 for a new inspection and 1
                // for an update.
                if (InspectionId == 0)
                {
                    GenericDAL.ExceuteQuery("exec PROC_INSERT_DELETE_INTO_BINLEDGER  0," + InspectionDTO.OUId.ToString() + "," +
                                                                       "-1899996101" + "," +
                                                                       objInspection.Id.ToString() + ",-1,-1",
                                                                       LoginDTO);
                }
                else
                {
                    GenericDAL.ExceuteQuery("exec PROC_INSERT_DELETE_INTO_BINLEDGER  1," + InspectionDTO.OUId.ToString() + "," +
                                                                       "-1899996101" + "," +
                                                                       objInspection.Id.ToString() + ",-1,-1",
                                                                       LoginDTO);
                }
                // Commit comes after every helper and SQL step. A failure in any GenericDAL step
                // above lands in the catch block and rolls back.
                GenericDAL.Commit();
                // Re-adds the TMMDETAIL foreign key after every save, whatever the header type. It
                // runs after Commit with errors swallowed, so a failure here or an existing
                // constraint leaves the saved inspection in place.
                try
                {
                    //MMDetail occurs the problem for foreign key constraints
                    ApplicationConn.Executequery(@"ALTER TABLE " +
  @"TMMDETAIL ADD CONSTRAINT      FKTMMDETAIL_INSPECTIONNUMBERID     FOREIGN KEY(INSPECTIONNUMBERID)         REFERENCES TINSPECTION(INSPECTIONID)", LoginDTO);
                }
                catch (Exception ex)
                {
                }
                return objInspection.Number;
            }
            catch (Exception e)
            {
                // The exception is rethrown to the caller after the rollback.
                if (GenericDAL != null)
                    GenericDAL.Rollback();
                throw e;
            }
            finally
            {
                GenericDAL = null;
                CommonFunctionDAL = null;
                AuthenticationDAL = null;
                ApplicationConn = null;
                NumberGenerationDAL = null;
                FillEventLogDal = null;
                inspectionDAL = null;
                PacknumberLIB = null;
                StockLib = null;
                StockLedgerLib = null;
            }
        }

        /// <summary>
        /// Loads only the Id, Date and Number of inspections matching the criteria, converts them
        /// to picklist entries and returns them as JSON.
        /// </summary>
        public string GetSelectListInspection(FrameworkDTO.Criteria.CriteriaDTO CriteriaDTO, FrameworkDTO.Login.LoginDTO LoginDTO)
        {
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            FrameworkDAL.GenericClassDAL.IGenericFrameDAL genericDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();   // Include Generic DAL 
            IEnumerable<MMDAL.DTO.Inspection.InspectionPicklistDTO> objInspectionDTOLIST = null;
            try
            {
                List<MMPOCO.Inspection> objInspectionPOCOLIST = new List<MMDAL.Poco.Inspection>();

                objInspectionPOCOLIST = genericDAL.GetGenericCriteriaLoadFields<MMDAL.Poco.Inspection>("Id,Date,Number", -1, -1, LoginDTO, CriteriaDTO);

                objInspectionDTOLIST = CommonFunctionDAL.GenericConversionPocoListToPicklist<MMDAL.DTO.Inspection.InspectionPicklistDTO>(objInspectionPOCOLIST);
                return CommonFunctionDAL.SerializeJson<IEnumerable<MMDAL.DTO.Inspection.InspectionPicklistDTO>>(objInspectionDTOLIST);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionDAL = null;
                genericDAL = null;
                objInspectionDTOLIST = null;
            }
        }

        /// <summary>
        /// Returns the inspection as a JSON DTO. It adds the source header name, the routing
        /// parameter set or product description per detail, pack numbers, quality parameters and
        /// item reasons.
        /// </summary>
        public string GetInspection(int InspectionId, FrameworkDTO.Login.LoginDTO LoginDTO)
        {
            FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDAL = null;
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            MMDAL.CustomCode.PackDetail.IPackDetailDAL PackDetailDAL = new MMDAL.CustomCode.PackDetail.PackDetailDAL();

            try
            {
                GenericDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                MMDAL.Poco.Inspection objInspectionPOCO = GenericDAL.Get<MMDAL.Poco.Inspection>(InspectionId, LoginDTO);
                MMDAL.DTO.Inspection.InspectionDTO objInspectionDTO = CommonFunctionDAL.GenericConversionPocoToDTo<MMDAL.DTO.Inspection.InspectionDTO>(objInspectionPOCO);

                // Fills the display name of the source header: the production number for
                // production, or the document number for an MM head. Other types keep the value
                // from conversion.
                if (objInspectionDTO.LoadHeaderObjectTypeId == FrameworkDAL.Constant.EntityConstant.ObjectProduction)
                {
                    string LoadProductionNumberQuery = "SELECT PRODUCTIONNUMBER as Number FROM TPRODUCTION WHERE PRODUCTIONID=" + objInspectionDTO.InspectionLoadHeaderObjectId;
                    List<MMDAL.DTO.Production.ProductionPicklistDTO> LoadProductionNumberArray = GenericDAL.ExceuteSelectQuery<MMDAL.DTO.Production.ProductionPicklistDTO>(LoadProductionNumberQuery, LoginDTO);
                    if (LoadProductionNumberArray.Count > 0)
                    {
                        objInspectionDTO.InspectionLoadHeaderObjectName = LoadProductionNumberArray[0].Number;
                    }
                }
                else if (objInspectionDTO.LoadHeaderObjectTypeId == FrameworkDAL.Constant.EntityConstant.ObjectMMHead)
                {
                    string LoadProductionNumberQuery = "SELECT DOCUMENTNUMBER as Number FROM TMMHEAD WHERE DOCUMENTID=" + objInspectionDTO.InspectionLoadHeaderObjectId;
                    List<MMDAL.DTO.Production.ProductionPicklistDTO> LoadProductionNumberArray = GenericDAL.ExceuteSelectQuery<MMDAL.DTO.Production.ProductionPicklistDTO>(LoadProductionNumberQuery, LoginDTO);
                    if (LoadProductionNumberArray.Count > 0)
                    {
                        objInspectionDTO.InspectionLoadHeaderObjectName = LoadProductionNumberArray[0].Number;
                    }
                }

                List<PackDetailDTO> PackDetailArray = new List<PackDetailDTO>();
                // Pack detail rows are loaded once for the whole inspection and matched to details
                // by id inside the loop.
                PackDetailArray = PackDetailDAL.GetPackDetailList(objInspectionDTO.BizTransactionTypeId, FrameworkDAL.Constant.EntityConstant.ObjectInspection, InspectionId, FrameworkDAL.Constant.EntityConstant.ObjectInspectionDetail, LoginDTO, GenericDAL);


                IQualityParameterLIB objQualityParameterLib = new QualityParameterLIB();
                List<ItemReasonDTO> objItemReasonArray = new List<ItemReasonDTO>();
                IMMHeadDAL objMMHeadDAL = new MMHeadDAL();
                // Item reasons are also loaded once and then split per detail below.
                objItemReasonArray = objMMHeadDAL.GetItemReasonDTO(EntityConstant.ObjectInspection, InspectionId, LoginDTO);

                //For Qualit parameter load
                for (int i = 0; i < objInspectionDTO.InspectionDetailArray.Count; i++)
                {
                    // Production detail lines get the parameter set id of their routing step,
                    // found through the indent detail behind the production detail.
                    if (objInspectionDTO.InspectionDetailArray[i].LoadObjectTypeId == FrameworkDAL.Constant.EntityConstant.ObjectProductionDetail)
                    {
                        string LoadProductionDetailQuery = "SELECT RVD.PARAMETERSETID as Id FROM MROUTINGVERSIONDETAIL RVD,TINDENTDETAIL INDD,TPRODUCTIONDETAIL PRD " +
                                                          "WHERE 1=1 AND PRD.INDENTDETAILID=INDD.INDENTDETAILID AND INDD.ROUTINGDETAILID=RVD.ROUTINGDETAILID " +
                                                          "AND PRD.PRODUCTIONDETAILID=" + objInspectionDTO.InspectionDetailArray[i].InspectionDetailLoadObjectId;
                        List<MMDAL.DTO.Production.ProductionPicklistDTO> LoadProductionDetailArray = GenericDAL.ExceuteSelectQuery<MMDAL.DTO.Production.ProductionPicklistDTO>(LoadProductionDetailQuery, LoginDTO);
                        if (LoadProductionDetailArray.Count > 0)
                        {
                            objInspectionDTO.InspectionDetailArray[i].RoutingParameterSetId = LoadProductionDetailArray[0].Id;
                        }
                    }
                    // MM detail lines get the product description of their source row as their
                    // display name.
                    if (objInspectionDTO.InspectionDetailArray[i].LoadObjectTypeId == FrameworkDAL.Constant.EntityConstant.ObjectMMDetail)
                    {
                        string LoadMMDetailQuery = "SELECT PRODUCTDESCRIPTION as Number from TMMDETAIL where DOCUMENTDETAILID=" + objInspectionDTO.InspectionDetailArray[i].InspectionDetailLoadObjectId;
                        List<MMDAL.DTO.Production.ProductionPicklistDTO> LoadMMDetailArray = GenericDAL.ExceuteSelectQuery<MMDAL.DTO.Production.ProductionPicklistDTO>(LoadMMDetailQuery, LoginDTO);
                        if (LoadMMDetailArray.Count > 0)
                        {
                            objInspectionDTO.InspectionDetailArray[i].InspectionDetailLoadObjectName = LoadMMDetailArray[0].Number;
                        }
                    }

                    // Quality parameters are read per detail. An empty list leaves ParameterArray
                    // as it came from conversion.
                    List<MMDAL.DTO.MMHead.MMParameterDTO> objQualityParameterArray = objQualityParameterLib.GetQualityParameterList(objInspectionPOCO.BizTransactionType.Id, EntityConstant.ObjectInspection, objInspectionPOCO.Id, EntityConstant.ObjectInspectionDetail, objInspectionDTO.InspectionDetailArray[i].InspectionDetailId, LoginDTO, GenericDAL);

                    if (objQualityParameterArray.Count != 0)
                    {
                        objInspectionDTO.InspectionDetailArray[i].ParameterArray = objQualityParameterArray;
                    }

                    // Every pack detail whose object id equals this detail's id sets the pack
                    // fields and loads the PackNumber entity again. If there are several matches,
                    // the last one wins.
                    for (int j = 0; j < PackDetailArray.Count; j++)
                    {
                        if (objInspectionDTO.InspectionDetailArray[i].InspectionDetailId == PackDetailArray[j].PackDetailObjectId)
                        {
                            objInspectionDTO.InspectionDetailArray[i].PackNumberId = PackDetailArray[j].PackDetailPackNumberId;
                            MMDAL.Poco.PackNumber objPackNumber = GenericDAL.Get<MMDAL.Poco.PackNumber>(PackDetailArray[j].PackDetailPackNumberId, LoginDTO);
                            objInspectionDTO.InspectionDetailArray[i].PackNumber = objPackNumber.Number;
                            objInspectionDTO.InspectionDetailArray[i].InspectionDetailPick = objPackNumber.Pick;
                        }
                    }

                    if (objItemReasonArray.Count != 0)
                    {
                        // Reasons are split by ItemReasonObjectId. A detail with no match gets an
                        // empty list.
                        objInspectionDTO.InspectionDetailArray[i].ItemReasonDTOArray = objItemReasonArray.FindAll(DTO => DTO.ItemReasonObjectId == objInspectionDTO.InspectionDetailArray[i].InspectionDetailId);

                    }

                }


                // Serialization happens before Commit. The catch block here rethrows without a
                // rollback.
                string strDTO = CommonFunctionDAL.SerializeJson<MMDTO.Inspection.InspectionDTO>(objInspectionDTO);
                GenericDAL.Commit();
                return strDTO;
            }
            catch (Exception e1)
            {
                throw e1;
            }
            finally
            {
                GenericDAL = null;
                CommonFunctionDAL = null;
                PackDetailDAL = null;
            }
        }

        /// <summary>
        /// With Count false, returns a JSON page of report rows starting at FirstNumber, up to
        /// MaxResult rows. With Count true, returns only the total record count as text, read from
        /// NumberOfRecords of the first row. In that case the DAL must return at least one row,
        /// otherwise the indexer throws.
        /// </summary>
        public string GetInspectionReport(int FirstNumber, int MaxResult, FrameworkDTO.Criteria.CriteriaDTO CriteriaDTO, FrameworkDTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IInspectionDAL inspectionDAL = new InspectionDAL();

            try
            {
                string strInspectionDTOLIST = "";
                if (!Count)
                {

                    List<InspectionReportDTO> objInspectionDTOLIST = inspectionDAL.GetInspectionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);

                    strInspectionDTOLIST = CommonFunctionDAL.SerializeJson<List<InspectionReportDTO>>(objInspectionDTOLIST);
                }
                else
                {

                    List<InspectionReportDTO> objInspectionDTOLIST = inspectionDAL.GetInspectionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    strInspectionDTOLIST = objInspectionDTOLIST[0].NumberOfRecords.ToString();

                }
                return strInspectionDTOLIST;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionDAL = null;
                inspectionDAL = null;

            }
        }

        /// <summary>
        /// Uses the same paging and count scheme as GetInspectionReport, over separate inspection
        /// report rows. An empty result in count mode throws in the same way.
        /// </summary>
        public string GetSeparateInspectionReport(int FirstNumber, int MaxResult, FrameworkDTO.Criteria.CriteriaDTO CriteriaDTO, FrameworkDTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IInspectionDAL inspectionDAL = new InspectionDAL();

            try
            {
                string strInspectionDTOLIST = "";
                if (!Count)
                {

                    List<SeparateInspectionDTO> objInspectionDTOLIST = inspectionDAL.GetSeparateInspectionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);

                    strInspectionDTOLIST = CommonFunctionDAL.SerializeJson<List<SeparateInspectionDTO>>(objInspectionDTOLIST);
                }
                else
                {

                    List<SeparateInspectionDTO> objInspectionDTOLIST = inspectionDAL.GetSeparateInspectionReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    strInspectionDTOLIST = objInspectionDTOLIST[0].NumberOfRecords.ToString();

                }
                return strInspectionDTOLIST;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionDAL = null;
                inspectionDAL = null;

            }
        }

        /// <summary>
        /// Deletes an inspection after undoing its side effects. It returns true only after Commit;
        /// any failure rolls back and rethrows.
        /// </summary>
        public bool DeleteInspection(int InspectionId, FrameworkDTO.Login.LoginDTO LoginDTO)
        {
            FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDAL = null;
            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionDAL = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL1 = new FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            FrameworkDAL.CustomCode.FillEventLogDTO.IFillFrameDLLEventLogDTO FillEventLogDAL = new FrameworkDAL.CustomCode.FillEventLogDTO.FillFrameDLLEventLogDTO();

            try
            {
                MMBLL.Stock.IStockLedgerBLL IStockLedgerBLL1 = new MMBLL.Stock.StockLedgerBLL();
                GenericDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                MMDAL.Poco.Inspection objInspection = GenericDAL.Get<MMDAL.Poco.Inspection>(InspectionId, LoginDTO);

                // Stock is removed first, using the stored transaction type, before the parameter
                // rows and the header are deleted.
                IStockLedgerBLL1.StockDelete(objInspection.BizTransactionType.Id, FrameworkDAL.Constant.EntityConstant.ObjectInspection, InspectionId, LoginDTO, GenericDAL);

                // Quality parameter rows for this inspection are removed by header type and id.
                string strDelMmParameter = @"DELETE FROM TMMPARAMETER WHERE OBJECTHEADERTYPEID=-1899996101 AND OBJECTHEADERID=" + InspectionId.ToString();
                GenericDAL.ExceuteUpdateQuery(strDelMmParameter, LoginDTO);

                // For production, subtracts the quantities stored on each detail from its
                // production detail row and recomputes OTHERQUANTITY. For an MM head, the link on
                // the source MM detail row is reset to -1.
                for (int i = 0; i < objInspection.InspectionDetailArray.Count; i++)
                {
                    if (objInspection.LoadHeaderObjectType.Id == EntityConstant.ObjectProduction)
                    {
                        string UpdateProdDetailQuery = "UPDATE TPRODUCTIONDETAIL SET GOODQUANTITY=GOODQUANTITY-" + objInspection.InspectionDetailArray[i].GoodQuantity.ToString() +
                                                          ",REJECTEDQUANTITY=REJECTEDQUANTITY-" + objInspection.InspectionDetailArray[i].RejectedQuantity.ToString() +
                                                          ",REWORKQUANTITY=REWORKQUANTITY-" + objInspection.InspectionDetailArray[i].ReworkQuantity.ToString() + " WHERE PRODUCTIONDETAILID=" + objInspection.InspectionDetailArray[i].LoadObjectId.ToString();
                        GenericDAL.ExceuteUpdateQuery(UpdateProdDetailQuery, LoginDTO);
                        string UpdateProdDetailQuery1 = "UPDATE TPRODUCTIONDETAIL SET OTHERQUANTITY=PRODUCTIONQUANTITY-(GOODQUANTITY+REJECTEDQUANTITY+REWORKQUANTITY) WHERE PRODUCTIONDETAILID=" + objInspection.InspectionDetailArray[i].LoadObjectId.ToString();

                        GenericDAL.ExceuteUpdateQuery(UpdateProdDetailQuery1, LoginDTO);

                    }
                    else if (objInspection.LoadHeaderObjectType.Id == EntityConstant.ObjectMMHead)
                    {
                        string UpdateProdDetailQuery1 = "UPDATE TMMDETAIL SET INSPECTIONNUMBERID=-1 WHERE DOCUMENTDETAILID=" + objInspection.InspectionDetailArray[i].LoadObjectId.ToString();
                        GenericDAL.ExceuteUpdateQuery(UpdateProdDetailQuery1, LoginDTO);
                    }
                }
                // The header is deleted by id only after the related rows have been handled.
                GenericDAL.Delete<MMDAL.Poco.Inspection>(InspectionId, LoginDTO);
                GenericDAL.Commit();

                return true;
            }
            catch (Exception e)
            {
                if (GenericDAL != null)
                    GenericDAL.Rollback();
                throw e;
            }
            finally
            {
                GenericDAL = null;
                CommonFunctionDAL = null;
                ICommonFunctionFrameDAL1 = null;
                FillEventLogDAL = null;
            }
        }

        /// <summary>
        /// Creates one NCR for each detail with a nonzero rejected, rework or other quantity, each
        /// with a single material line, and saves them through NCRBLL on the caller's DAL. Throws
        /// MethodNotAllowedException when the NCR transaction id is -1, or when no NCR transaction
        /// type exists for the login's work period and OU. On failure it rolls back the shared DAL
        /// and rethrows, and Save's catch then calls Rollback again.
        /// </summary>
        private bool NCRSeperateInspectionForming(InspectionDTO InspectionDTO, int NcrBiztransactionId, FrameworkDTO.Login.LoginDTO LoginDTO, FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal)
        {
            List<NCRDTO> objNCRDTOArray = new List<NCRDTO>();
            INCRBLL objNCRLIB = new NCRBLL();
            //NCR Fills
            try
            {
                if (NcrBiztransactionId == -1)
                {
                    throw new MethodNotAllowedException("NCR Biztransaction is not configured for Inspection Biztransactiontype.");
                }
                // The NCR transaction type is looked up for the login's work period and OU, and
                // only the first match is used.
                string sql = "select BIZTRANSACTIONTYPEID as Id from MBIZTRANSACTIONTYPE where BIZTRANSACTIONID=" + NcrBiztransactionId.ToString() + " and PERIODID=" + LoginDTO.WorkPeriodId.ToString() + " and OUID=" + LoginDTO.WorkOUId.ToString();
                List<FrameworkAdminDTO.BIZTransactionType.BIZTransactionTypePicklistDTO> objNCRbizTransactionType = GenericDal.ExceuteSelectQuery<FrameworkAdminDTO.BIZTransactionType.BIZTransactionTypePicklistDTO>(sql, LoginDTO);
                if (objNCRbizTransactionType.Count == 0)
                {
                    throw new MethodNotAllowedException("NCR BiztransactionType is not created.");
                }
                for (int i = 0; i < InspectionDTO.InspectionDetailArray.Count; i++)
                {
                    if ((InspectionDTO.InspectionDetailArray[i].InspectionDetailRejectedQuantity != 0 || InspectionDTO.InspectionDetailArray[i].InspectionDetailReworkQuantity != 0 || InspectionDTO.InspectionDetailArray[i].InspectionDetailOtherQuantity != 0))
                    {
                        NCRDTO objNCRDTO = new NCRDTO();
                        objNCRDTO.BIZTransactionTypeId = objNCRbizTransactionType[0].Id;
                        objNCRDTO.OUId = InspectionDTO.OUId;
                        objNCRDTO.NCRNumber = "";
                        // The inspection number set earlier in Save becomes the NCR document
                        // number. NCRNumber is left empty here.
                        objNCRDTO.NCRDocumentNumber = InspectionDTO.InspectionNumber;
                        objNCRDTO.NCRDocumentDate = InspectionDTO.InspectionDate;
                        objNCRDTO.NCRDate = InspectionDTO.InspectionDate;
                        objNCRDTO.NCRReferenceNumber = InspectionDTO.InspectionReferenceNumber;
                        objNCRDTO.NCRReferenceDate = InspectionDTO.InspectionReferenceDate;
                        objNCRDTO.SupplierCategoryId = -1;
                        objNCRDTO.PartProcessCategoryId = -1;
                        objNCRDTO.NCRIsMaterialRelated = 0;
                        objNCRDTO.ObjectTypeId = EntityConstant.ObjectInspection;
                        objNCRDTO.PartyBranchId = -1;
                        objNCRDTO.NCRSenton = InspectionDTO.InspectionDate;
                        objNCRDTO.WorkCenterId = -1;
                        objNCRDTO.ProcessId = -1;
                        objNCRDTO.EmployeeId = -1;
                        objNCRDTO.AllocationId = -1;
                        objNCRDTO.ObservedById = -1;
                        objNCRDTO.NCRObservedOn = InspectionDTO.InspectionDate;
                        objNCRDTO.NCRNCRStatus = 1;
                        objNCRDTO.RaisedById = -1;
                        objNCRDTO.ApprovedById = -1;
                        objNCRDTO.ClosedById = -1;
                        objNCRDTO.NCRClosedOn = InspectionDTO.InspectionDate;
                        objNCRDTO.NCRIsDocumentLinked = 0;
                        objNCRDTO.VoucherId = -1;
                        objNCRDTO.NCRVoucherRemarks = "NONE";
                        objNCRDTO.NCRProblemDescription = InspectionDTO.InspectionRemarks;
                        objNCRDTO.NCRRootCauseDescription = InspectionDTO.InspectionRemarks;
                        objNCRDTO.NCRCorrectiveAction = InspectionDTO.InspectionRemarks;
                        objNCRDTO.NCRCorrectiveActionTakenOn = InspectionDTO.InspectionDate;
                        objNCRDTO.RootCauseId = -1;
                        NCRMaterialDTO objNCRMaterialDTO = new NCRMaterialDTO();
                        objNCRMaterialDTO.NCRMaterialSlNo = InspectionDTO.InspectionDetailArray[i].InspectionDetailSlNo;
                        objNCRMaterialDTO.ItemId = InspectionDTO.InspectionDetailArray[i].ItemId;
                        objNCRMaterialDTO.SKUId = InspectionDTO.InspectionDetailArray[i].SkuId;
                        objNCRMaterialDTO.NCRMaterialQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailDocumentQuantity;
                        objNCRMaterialDTO.NCRMaterialNCRQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailGoodQuantity;
                        objNCRMaterialDTO.NCRMaterialRejectedQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailRejectedQuantity;
                        objNCRMaterialDTO.NCRMaterialReworkQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailReworkQuantity;
                        objNCRMaterialDTO.NCRMaterialOtherQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailOtherQuantity;
                        // With a rate of 1, the NCR value equals the good quantity.
                        objNCRMaterialDTO.NCRMaterialRate = 1;
                        objNCRMaterialDTO.NCRMaterialNCRValue = InspectionDTO.InspectionDetailArray[i].InspectionDetailGoodQuantity;
                        objNCRMaterialDTO.NCRMaterialNCRStage = "NONE";
                        objNCRMaterialDTO.NCRMaterialNCRDetails = "NONE";
                        objNCRMaterialDTO.ReasonId = -1;
                        objNCRMaterialDTO.NCRMaterialRemarks = InspectionDTO.InspectionRemarks;


                        // These totals cover only this one material line. The NCR total is the
                        // good quantity, and each other total adds its own quantity to it. For
                        // example, good 8, rejected 2, rework 0 and other 1 give 8, 10, 8 and 9.
                        decimal NCRTotalNCRValue = 0;
                        decimal NCRTotalRejectionValue = 0;
                        decimal NCRTotalReworkValue = 0;
                        decimal NCRTotalOtherValue = 0;

                        NCRTotalNCRValue += Convert.ToDecimal(objNCRMaterialDTO.NCRMaterialNCRValue);
                        NCRTotalRejectionValue = NCRTotalNCRValue + Convert.ToDecimal(objNCRMaterialDTO.NCRMaterialRejectedQuantity);
                        NCRTotalReworkValue = NCRTotalNCRValue + Convert.ToDecimal(objNCRMaterialDTO.NCRMaterialReworkQuantity);
                        NCRTotalOtherValue = NCRTotalNCRValue + Convert.ToDecimal(objNCRMaterialDTO.NCRMaterialOtherQuantity);
                        objNCRDTO.NCRMaterialArray.Add(objNCRMaterialDTO);
                        objNCRDTO.NCRTotalNCRValue = Convert.ToDouble(NCRTotalNCRValue);
                        objNCRDTO.NCRTotalRejectionValue = Convert.ToDouble(NCRTotalRejectionValue);
                        objNCRDTO.NCRTotalReworkValue = Convert.ToDouble(NCRTotalReworkValue);
                        objNCRDTO.NCRTotalOtherValue = Convert.ToDouble(NCRTotalOtherValue);
                        objNCRDTOArray.Add(objNCRDTO);
                    }
                }
                // NCRs are saved only after all of them are built, one NCRBLL.Save call each,
                // through the same DAL.
                if (objNCRDTOArray.Count > 0)
                {
                    for (int i = 0; i < objNCRDTOArray.Count; i++)
                    {
                        objNCRLIB.Save(objNCRDTOArray[i], LoginDTO, GenericDal);
                    }

                }
                return true;

            }
            catch (Exception e)
            {
                if (GenericDal != null)
                    GenericDal.Rollback();
                throw e;
            }
            finally
            {
                objNCRDTOArray = null;
                objNCRLIB = null;
            }
        }

        /// <summary>
        /// Throws MethodNotAllowedException naming the inspection numbers whose detail rows load
        /// from production details of the given header, and returns an empty string only when there
        /// are none. Both supported header type ids run the same query, and any other id throws.
        /// The query runs with ExceuteSelectQuerySameSession on the caller's DAL.
        /// </summary>
        public string CheckInspectionUsed(int ObjectHeaderTypeId, int ObjectHeaderId, FrameworkDTO.Login.LoginDTO LoginDTO, FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL Generic)
        {
            string strQuery = "";
            IList<InspectionDTO> objInspectionDTOArray = null;
            string strUsedNumbers = "";
            try
            {
                if (ObjectHeaderTypeId == -1399999705)
                {
                    strQuery = @"SELECT b.INSPECTIONNUMBER as InspectionNumber
            FROM   TINSPECTIONDETAIL a,
                    TINSPECTION b
            WHERE  a.LOADOBJECTTYPEID = -1399999703
                    AND a.INSPECTIONID = b.INSPECTIONID
                    AND a.LOADOBJECTID IN (SELECT Productiondetailid
                        FROM   TPRODUCTIONDETAIL
                        WHERE  PRODUCTIONID = :objectheaderid) 
";
                }
                else if (ObjectHeaderTypeId == -1899997952)
                {
                    strQuery = @"SELECT b.INSPECTIONNUMBER as InspectionNumber
            FROM   TINSPECTIONDETAIL a,
                    TINSPECTION b
            WHERE  a.LOADOBJECTTYPEID = -1399999703
                    AND a.INSPECTIONID = b.INSPECTIONID
                    AND a.LOADOBJECTID IN (SELECT Productiondetailid
                        FROM   TPRODUCTIONDETAIL
                        WHERE  PRODUCTIONID = :objectheaderid) 
";
                }
                else
                {
                    throw new MethodNotAllowedException("ObjectDetailTypeId is not supported..");
                }
                // The placeholder is replaced by plain text substitution with the header id.
                strQuery = strQuery.Replace(":objectheaderid", ObjectHeaderId.ToString());

                objInspectionDTOArray = Generic.ExceuteSelectQuerySameSession<InspectionDTO>(strQuery, LoginDTO);

                for (int i = 0; i < objInspectionDTOArray.Count; i++)
                {
                    // Numbers are joined with no separator, so A and B become AB in the message.
                    strUsedNumbers = strUsedNumbers + objInspectionDTOArray[i].InspectionNumber;
                }
                if (strUsedNumbers != "")
                {
                    throw new MethodNotAllowedException("Separate insepection found with Number" + strUsedNumbers);
                }

                return strUsedNumbers;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                strQuery = "";
                objInspectionDTOArray = null;
                strUsedNumbers = "";
            }
        }
    }
}
