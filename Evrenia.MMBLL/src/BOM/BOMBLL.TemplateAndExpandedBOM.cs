/*
 * Builds and stores bill-of-material detail lines, and exposes BOM reports and detail lookups as
 * JSON or counts. TemplateItems recursively turns the level-0 lines of a referenced BOM into child
 * detail DTOs, scaling quantities and extending a dotted level code at each depth.
 * StoreBOMExpanded deletes a BOM's expanded lines, reads explosion rows from the DAL, numbers them
 * and saves them before one Commit, rolling back on any error. DeleteBOMDetail removes a line and
 * the rows pointing to it as previous parent in one unit of work. The report methods return
 * serialized lists or a record count, and CallAsynBOMActionToMMheadAndIndent starts
 * BOMActionToMMheadAndIndent through AsyncFunc, while the _Completed handlers log how an
 * asynchronous run ended.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Logging;
using TalraVia.Constant;
using TalraVia.CustomCode.BOM;
using TalraVia.DTO.BOM;
using TalraVia.DTO.MMHead;
using TalraVia.Poco;
using AsyncFunc;
using LogLevel = Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel;

namespace Evrenia.MMBLL.BOM
{
    public partial class BOMBLL : IBOMBLL
    {

        #region Template To BOM

        /// <summary>
        /// Appends one DTO per entry of BOMDetails to FinalBOMDetailDTOs, then recurses into any
        /// line whose item has ItemorTemplate == 1 and that has a current BOM. The same list object
        /// is filled in place and returned, so the recursive call adds grandchildren directly after
        /// their parent line. Every generated line keeps the caller's BomId, so the whole tree is
        /// attached to the top BOM. Level is the parent's depth and becomes Level + 1 on each new
        /// line.
        /// </summary>
        public List<BOMDetailDTO> TemplateItems(List<BOMDetailDTO> FinalBOMDetailDTOs, int BomId, double Qunatity, IList<BOMDetail> BOMDetails, IGenericLazyLoadingFrameDAL Generic, LoginDTO LoginDTO, int Level, double PerProductionQuantity, string LevelCode)
        {
            ICommonFunctionFrameDAL CommonFunctionfunction = new CommonFunctionFrameDAL();

            // Holds the BOM id for the overflow message. A nested call that overflows rethrows
            // with its own id appended, and each outer level appends again, so the message carries
            // one ">>id" per level it passed through.
            int TrackBomId = 0;

            try
            {
                // Passed unchanged to the recursive call, so every level shares one DAL object and
                // its session.
                IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrame = Generic;

                for (int j = 0; j < BOMDetails.Count; j++)
                {
                    BOMDetailDTO BOMDetailDTO = new BOMDetailDTO();
                    TrackBomId = BomId;

                    // Line id 0 marks a new line. Ids from the number series are only assigned in
                    // StoreBOMExpanded, not here.
                    BOMDetailDTO.BOMDetailLineId = 0;
                    BOMDetailDTO.BOMDetailBOMId = BomId;
                    BOMDetailDTO.BOMDetailProductionStage = BOMDetails[j].ProductionStage;
                    BOMDetailDTO.BOMDetailProductionProcessId = BOMDetails[j].BOMDetailProductionProcess.Id;
                    BOMDetailDTO.BOMDetailMaterialType = BOMDetails[j].MaterialType;
                    BOMDetailDTO.BOMDetailIncludeExcludeType = BOMDetails[j].IncludeExcludeType;
                    BOMDetailDTO.BOMDetailItemId = BOMDetails[j].BOMDetailItem.Id;
                    BOMDetailDTO.SubItemId = -1;
                    BOMDetailDTO.BOMDetailProcessId = -1;
                    // The quantity comes from the production quantity of the BOM that owns the
                    // source line, not from the line itself.
                    BOMDetailDTO.BOMDetailQuantity = BOMDetails[j].BOMDetailBOM.ProductionQty;

                    BOMDetailDTO.BOMDetailPercentage = 0;
                    BOMDetailDTO.BOMDetailUOMId = BOMDetails[j].BOMDetailUOM.Id;
                    BOMDetailDTO.BOMDetailIschangeable = 0;
                    // Records which source line this DTO was generated from.
                    BOMDetailDTO.ParentBOMLineLineId = BOMDetails[j].LineId;
                    // Convert.ToByte throws OverflowException once Level + 1 passes 255, which
                    // caps the recursion depth. The catch below reports it with the BOM id.
                    BOMDetailDTO.BOMDetailLevel = Convert.ToByte(Level + 1);
                    BOMDetailDTO.BOMDetailProductionStep = BOMDetails[j].ProductionStep;
                    BOMDetailDTO.BOMDetailIOType = 1;
                    BOMDetailDTO.BOMDetailMakeOrBuy = 0;
                    BOMDetailDTO.SKUId = -1;
                    BOMDetailDTO.BOMDetailCalculationType = BOMDetails[j].CalculationType;

                    BOMDetailDTO.BOMDetailUnitQuantityFormulaId = BOMDetails[j].UnitQuantityFormulaId;
                    BOMDetailDTO.BOMDetailPerProductionQuantityFormulaId = BOMDetails[j].PerProductionQuantityFormulaId;
                    BOMDetailDTO.BOMDetailPerProductionQuantity = BOMDetails[j].PerProductionQuantity;

                    BOMDetailDTO.ProductionUOMId = -1;
                    // Scales the source line's requirement to the requested quantity. Example:
                    // Qunatity 10, RequiredProductionQuantity 2, PerProductionQuantity 1 and
                    // owning BOM ProductionQty 5 give 10 * 2 * 1 / 5 = 4.
                    BOMDetailDTO.BOMDetailRequiredProductionQuantity = (Qunatity * BOMDetails[j].RequiredProductionQuantity * PerProductionQuantity) / BOMDetails[j].BOMDetailBOM.ProductionQty;

                    // With no waste and no adjustment, the calculated, net and final quantities
                    // all equal the required quantity.
                    BOMDetailDTO.BOMDetailCalculatedQuantity = BOMDetailDTO.BOMDetailRequiredProductionQuantity;
                    BOMDetailDTO.BOMDetailWastePercentage = 0;
                    BOMDetailDTO.BOMDetailNetQuantity = BOMDetailDTO.BOMDetailRequiredProductionQuantity;
                    BOMDetailDTO.BOMDetailAdjustQuantity = 0;
                    BOMDetailDTO.BOMDetailFinalQuantity = BOMDetailDTO.BOMDetailRequiredProductionQuantity;

                    BOMDetailDTO.ParameterSetId = -1;
                    BOMDetailDTO.CategoryId = -1;
                    BOMDetailDTO.SubCategoryId = -1;
                    BOMDetailDTO.ItemGroupId = -1;
                    BOMDetailDTO.BOMDetailIssuedQuantity = 0;

                    // Appends a 1-based, zero-padded three-digit position to the parent code. With
                    // LevelCode "A-002" the first line gets "A-002-001" and the twelfth
                    // "A-002-012". Positions past 999 print with more digits.
                    BOMDetailDTO.BOMDetailLevelCode = LevelCode + "-" + string.Format("{0:000}", Convert.ToInt64(j + 1));

                    FinalBOMDetailDTOs.Add(BOMDetailDTO);

                    // Only lines whose item has ItemorTemplate == 1 are expanded further. Other
                    // items stay leaf lines.
                    if (BOMDetailDTO.BOMDetailItemId != -1 && BOMDetails[j].BOMDetailItem.ItemorTemplate == 1)
                    {
                        // Fetches the level-0 lines of the BOM that produces this item and is
                        // still open, meaning its ToDate is the 9999-12-31 sentinel.
                        String Query = @"Select 
                bomdetail 
            from 
                BOM bom, BOMDetail bomdetail 
            where 1=1     
                and bom.Id = bomdetail.BOMDetailBOM.Id 
                and bomdetail.Level=0  
                and bom.ToDate='9999-12-31'    
                and bom.BOMProductionItem.Id =:bomproductionitemid
";
                        string[] paramList = new string[] { "bomproductionitemid" };

                        object[] parameters = new object[] { BOMDetailDTO.BOMDetailItemId };

                        // Puts the item id into the :bomproductionitemid placeholder before the
                        // query is run.
                        Query = CommonFunctionfunction.ChangedByNamedParam(Query, paramList, parameters);
                        IList<BOMDetail> BOMDetailtemplate = Generic.GetGenericCriteriaLoadQuery<BOMDetail>(Query, LoginDTO, -1, -1, null);

                        // If no open BOM produces the item, the line is kept without children and
                        // no error is raised.
                        if (BOMDetailtemplate.Count > 0)
                        {
                            // Compares only the first returned row's BOM with the BOM being built.
                            // If they match, the item would expand into its own BOM, so a
                            // FoundException is thrown instead of recursing.
                            if (BomId != BOMDetailtemplate[0].BOMDetailBOM.Id)
                            {
                                // The child call gets this line's level, per-production quantity
                                // and level code, so those values compound down the tree.
                                FinalBOMDetailDTOs = TemplateItems(FinalBOMDetailDTOs, BomId, Qunatity, BOMDetailtemplate, GenericNhibernateLazyLoadingFrame, LoginDTO, BOMDetailDTO.BOMDetailLevel, BOMDetailDTO.BOMDetailPerProductionQuantity, BOMDetailDTO.BOMDetailLevelCode);
                            }
                            else
                            {
                                throw new FoundException("Parent Item is used in Child..Parent Item Id>>" + BOMDetailDTO.BOMDetailItemId.ToString() + ".. Bom Detail Line Id>>" + BOMDetails[j].LineId.ToString());
                            }

                        }
                    }

                }

                return FinalBOMDetailDTOs;
            }
            catch (OverflowException ex)
            {
                // Re-creates the overflow with the tracked BOM id appended, so the failing BOM can
                // be identified from the message.
                throw new OverflowException(ex.Message + ">>" + TrackBomId.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionfunction = null;
                TrackBomId = 0;
            }
        }
        #endregion

        #region BOMExpansion

        /// <summary>
        /// Logs how a batch fresh-posting run finished. The error message goes at Error level,
        /// cancellation at Warn, and normal completion also at Warn. The bool result in e is not
        /// read.
        /// </summary>
        private void getresultBomExpansionBatchFreshPosting_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LogMessage = new LoggingDTO();

            try
            {
                if (e.Error != null)
                {
                    LogMessage.Write(e.Error.Message, LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    LogMessage.Write("Process Cancelled", LogLevel.Warn);
                }
                else
                {
                    LogMessage.Write("BomExpansionBatchFreshPosting  Finsihed>>", LogLevel.Warn);
                }
            }
            catch (Exception ex)
            {
                LogMessage.Write(ex.Message, LogLevel.Warn);
                // A failure while logging is logged again at Warn and then rethrown to the caller
                // of the handler.
                throw ex;
            }
            finally
            {
                LogMessage = null;
            }
        }

        /// <summary>
        /// Logs the outcome of an id-posting run in the same three cases: error, cancelled or
        /// finished. The result value is ignored.
        /// </summary>
        private void getresultBomExpansionIdPosting_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LogMessage = new LoggingDTO();

            try
            {
                if (e.Error != null)
                {
                    LogMessage.Write(e.Error.Message, LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    LogMessage.Write("Process Cancelled", LogLevel.Warn);
                }
                else
                {
                    LogMessage.Write("BomExpansionId  Finsihed>>", LogLevel.Warn);
                }
            }
            catch (Exception ex)
            {
                LogMessage.Write(ex.Message, LogLevel.Warn);
                throw ex;
            }
            finally
            {
                LogMessage = null;
            }
        }

        /// <summary>
        /// Same logging as the id-posting handler, and it writes the same completion text, so the
        /// log lines of the two runs cannot be told apart.
        /// </summary>
        private void getresultBomExpansionIdNewPosting_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LogMessage = new LoggingDTO();

            try
            {
                if (e.Error != null)
                {
                    LogMessage.Write(e.Error.Message, LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    LogMessage.Write("Process Cancelled", LogLevel.Warn);
                }
                else
                {
                    LogMessage.Write("BomExpansionId  Finsihed>>", LogLevel.Warn);
                }
            }
            catch (Exception ex)
            {
                LogMessage.Write(ex.Message, LogLevel.Warn);
                throw ex;
            }
            finally
            {
                LogMessage = null;
            }
        }

        /// <summary>
        /// Logs the outcome of the duplicate-finding run with the same error, cancelled and
        /// finished branches.
        /// </summary>
        private void getresultBomExpansionDuplicate_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {

            LoggingDTO LogMessage = new LoggingDTO();

            try
            {
                if (e.Error != null)
                {
                    LogMessage.Write(e.Error.Message, LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    LogMessage.Write("Process Cancelled", LogLevel.Warn);
                }
                else
                {
                    LogMessage.Write("BomExpansion Duplicate Finding  Finsihed>>", LogLevel.Warn);
                }
            }
            catch (Exception ex)
            {
                LogMessage.Write(ex.Message, LogLevel.Warn);
                throw ex;
            }
            finally
            {
                LogMessage = null;
            }
        }


        /// <summary>
        /// Logs the outcome of the regenerate-on-ECN posting run with the same three branches.
        /// </summary>
        private void getresultRegenerateBOMONECN_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {

            LoggingDTO LogMessage = new LoggingDTO();

            try
            {
                if (e.Error != null)
                {
                    LogMessage.Write(e.Error.Message, LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    LogMessage.Write("Process Cancelled", LogLevel.Warn);
                }
                else
                {
                    LogMessage.Write("RegenerateBOMONECN  posting Finsihed>>", LogLevel.Warn);
                }
            }
            catch (Exception ex)
            {
                LogMessage.Write(ex.Message, LogLevel.Warn);
                throw ex;
            }
            finally
            {
                LogMessage = null;
            }
        }


        /// <summary>
        /// This method rebuilds the expanded lines of a BOM. The old expanded lines are deleted in
        /// the same session as the insert. If the later insert fails, the delete rolls back too,
        /// so the BOM keeps its previous expanded lines.
        /// </summary>
        public bool StoreBOMExpanded(int BOMId, double Quantity, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionfunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALBatch = null;
            IBOMDAL BOMDAL = new BOMDAL();
            AutoNumberDTO OutAutoNumberDTOBOMDetail = new AutoNumberDTO();



            try
            {

                // Both later work and the rollback in the catch go through this one DAL object.
                // Its constructor flags are passed as false, false.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // This is the same instance, not a second session, so the delete below and the
                // saves share one Commit or Rollback.
                GenericLazyLoadingFrameDALBatch = GenericLazyLoadingFrameDAL;
                // The DAL builds the delete statement for this BOM's expanded lines, and it runs
                // before the new rows are read.
                String DeleteQueryBatch = BOMDAL.DeleteBOMDetailsForExpanded(BOMId);
                GenericLazyLoadingFrameDALBatch.ExceuteUpdateQuery(DeleteQueryBatch, LoginDTO, null);
                List<AttributesCriteriaDTO> BOMExpansionAttributesCriteriaDTOList = new List<AttributesCriteriaDTO>();
                List<SectionCriteriaDTO> SectionCriteriaDTOList = new List<SectionCriteriaDTO>();

                CriteriaDTO CriteriaDTO = new CriteriaDTO();
                AttributesCriteriaDTO BOMExpansionItemAttrib = new AttributesCriteriaDTO();

                // Two attribute filters, BOMId and quantityforbom, are put in one AND section and
                // passed to GetBOMExplosionDetails.
                BOMExpansionItemAttrib = new AttributesCriteriaDTO();
                BOMExpansionItemAttrib.FieldName = "BOMId";
                BOMExpansionItemAttrib.OperationType = CriteriaDTO.OperationType.Equalto;
                BOMExpansionItemAttrib.FieldValue = BOMId;
                BOMExpansionItemAttrib.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;

                BOMExpansionAttributesCriteriaDTOList.Add(BOMExpansionItemAttrib);

                BOMExpansionItemAttrib = new AttributesCriteriaDTO();
                BOMExpansionItemAttrib.FieldName = "quantityforbom";
                BOMExpansionItemAttrib.OperationType = CriteriaDTO.OperationType.Equalto;
                BOMExpansionItemAttrib.FieldValue = Quantity;
                BOMExpansionItemAttrib.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;

                BOMExpansionAttributesCriteriaDTOList.Add(BOMExpansionItemAttrib);

                SectionCriteriaDTO SectionCriteriaDTOBOMItemPrice = new SectionCriteriaDTO();
                SectionCriteriaDTOBOMItemPrice.AttributesCriteriaList = BOMExpansionAttributesCriteriaDTOList;
                SectionCriteriaDTOBOMItemPrice.OperationType = CriteriaDTO.SectionOperationType.AND;
                SectionCriteriaDTOList.Add(SectionCriteriaDTOBOMItemPrice);
                CriteriaDTO.SectionCriteriaList = SectionCriteriaDTOList;


                // The explosion rows come from the DAL, filtered on BOMId and quantityforbom with
                // AND. If no rows come back, a NotFoundException is thrown and the delete of the
                // old lines is rolled back.
                List<BOMItemDetailDTO> BOMDetailDTOPriceValue = BOMDAL.GetBOMExplosionDetails(-1, -1, CriteriaDTO, LoginDTO, false, false);

                // INSERT INTO BOMDETAIL

                List<BOMDetailDTO> BOMDetailDTOList = new List<BOMDetailDTO>();

                if (BOMDetailDTOPriceValue.Count != 0)
                {
                    // Starts at 1 and adds one per explosion row, so the value ends as Count + 1.
                    // With 3 rows, 4 numbers are requested.
                    int BOMCountRecord = 1;
                    for (int i = 0; i < BOMDetailDTOPriceValue.Count; i++)
                    {
                        BOMCountRecord++;
                    }
                    // Line ids are taken from the number block returned for the "BOM" series.
                    // StartNumber itself is skipped, because ids begin at StartNumber + 1.
                    OutAutoNumberDTOBOMDetail = GenericLazyLoadingFrameDAL.GetNumber(BOMCountRecord, "BOM", LoginDTO);

                    for (int i = 0; i < BOMDetailDTOPriceValue.Count; i++)
                    {
                        BOMDetailDTO BOMDetail = new BOMDetailDTO();
                        // With StartNumber 1000 and three rows, the lines get ids 1001, 1002 and
                        // 1003.
                        BOMDetail.BOMDetailLineId = OutAutoNumberDTOBOMDetail.StartNumber + (i + 1);
                        BOMDetail.BOMDetailBOMId = BOMId;
                        // The serial number is 1-based. Convert.ToInt16 throws OverflowException
                        // past 32767 rows, which goes to the rollback.
                        BOMDetail.BOMDetailSlNo = Convert.ToInt16(i + 1);
                        BOMDetail.BOMDetailProductionStage = BOMDetailDTOPriceValue[i].ProductionStage;
                        BOMDetail.BOMDetailProductionStep = BOMDetailDTOPriceValue[i].ProductionStep;
                        BOMDetail.BOMDetailProcessId = -1;
                        BOMDetail.BOMDetailProductionProcessId = -1;
                        // Both the line quantity and the per-production quantity take the row's
                        // BOMQuantity, and all four quantity fields below take RequiredQuantity.
                        BOMDetail.BOMDetailQuantity = BOMDetailDTOPriceValue[i].BOMQuantity;
                        BOMDetail.BOMDetailFinalQuantity = BOMDetailDTOPriceValue[i].RequiredQuantity;
                        BOMDetail.BOMDetailCalculatedQuantity = BOMDetailDTOPriceValue[i].RequiredQuantity;
                        BOMDetail.BOMDetailNetQuantity = BOMDetailDTOPriceValue[i].RequiredQuantity;
                        BOMDetail.BOMDetailRequiredProductionQuantity = BOMDetailDTOPriceValue[i].RequiredQuantity;
                        BOMDetail.BOMDetailUOMId = BOMDetailDTOPriceValue[i].UOMId;
                        BOMDetail.ProductionUOMId = BOMDetailDTOPriceValue[i].ItemUOMId;
                        BOMDetail.SKUId = BOMDetailDTOPriceValue[i].SKUId;
                        BOMDetail.BOMDetailItemId = BOMDetailDTOPriceValue[i].DetailItemId;
                        // The row's Stage becomes the line level. A stage above 255 or below 0
                        // makes Convert.ToByte throw, and the whole unit is rolled back.
                        BOMDetail.BOMDetailLevel = Convert.ToByte(BOMDetailDTOPriceValue[i].Stage);
                        BOMDetail.BOMDetailPerProductionQuantity = BOMDetailDTOPriceValue[i].BOMQuantity;

                        // A BOMDetailId of 0 means the row has no parent line, and it is stored as
                        // -1.
                        if (BOMDetailDTOPriceValue[i].BOMDetailId != 0)
                        {
                            BOMDetail.ParentBOMLineLineId = BOMDetailDTOPriceValue[i].BOMDetailId;
                        }
                        else
                        {
                            BOMDetail.ParentBOMLineLineId = -1;
                        }
                        BOMDetailDTOList.Add(BOMDetail);

                    }

                }
                else
                {
                    throw new NotFoundException("There is no expansion details for this BOM/list of Items");
                }

                TalraVia.Poco.BOMDetail BOMDetailPoco;



                // Each DTO is converted to the BOMDetail entity and saved one by one. Nothing is
                // final until the single Commit after the loop.
                for (int i = 0; i < BOMDetailDTOList.Count; i++)
                {
                    BOMDetailPoco = CommonFunctionfunction.GenericConversionDToToPoco<TalraVia.Poco.BOMDetail>(BOMDetailDTOList[i]);
                    GenericLazyLoadingFrameDAL.Save(BOMDetailPoco, LoginDTO, null);
                }


                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The DAL can still be null if its constructor threw, so Rollback is only called
                // when it exists.
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                CommonFunctionfunction = null;
                GenericLazyLoadingFrameDAL = null;
                GenericLazyLoadingFrameDALBatch = null;
                BOMDAL = null;
                OutAutoNumberDTOBOMDetail = null;
            }
        }

        #endregion



        /// <summary>
        /// With Count false, returns the requested page of category-wise rows as JSON. With Count
        /// true, returns only the total record count as a string.
        /// </summary>
        public string GetCategoryWiseBOMReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IBOMDAL BillOfMaterialfundamentalflow = new BOMDAL();
            try
            {
                string ReportData = "";
                if (!Count)
                {
                    List<CategoryWiseBOMReportDTO> CategoryWiseBOMReportDTOl = BillOfMaterialfundamentalflow.GetCategoryWiseBOMReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    ReportData = CommonFunctionFrameDAL.SerializeJson<List<CategoryWiseBOMReportDTO>>(CategoryWiseBOMReportDTOl);
                }
                else
                {
                    List<CategoryWiseBOMReportDTO> CategoryWiseBOMReportDTO = BillOfMaterialfundamentalflow.GetCategoryWiseBOMReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count path reads element 0, so it needs the DAL to return at least one
                    // row. An empty list throws ArgumentOutOfRangeException.
                    ReportData = CategoryWiseBOMReportDTO[0].NumberOfRecords.ToString();
                }
                return ReportData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                BillOfMaterialfundamentalflow = null;
            }
        }

        /// <summary>
        /// Deletes a BOM line and every row whose PREVIOUSPARENTBOMLINEID equals that line id, then
        /// commits both together. Returns true only after Commit.
        /// </summary>
        public bool DeleteBOMDetail(int BOMLineId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            IFillFrameDLLEventLogDTO EventDTO = new FillFrameDLLEventLogDTO();
            try
            {
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Builds the event log entry for the delete, with the line id and the user's
                // machine IP and work unit taken from LoginDTO.
                EventLogDTO LogsDTO = EventDTO.FillEventLog("Delete BOM Detail", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, EventTypeConstant.DeleteBillOfMaterialId, -1, -1, BOMLineId, -1, LoginDTO.WorkOUId, LoginDTO);

                // The dependent rows are removed first with plain SQL on the same DAL object, so a
                // failing entity delete rolls them back too.
                Generic.ExceuteQuery("DELETE FROM MBOMDETAIL WHERE  PREVIOUSPARENTBOMLINEID=" + BOMLineId.ToString(), LoginDTO, null);

                // The line itself is deleted through the entity layer, which also receives the
                // event log entry built above.
                Generic.Delete<TalraVia.Poco.BOMDetail>(BOMLineId, LoginDTO, LogsDTO);
                Generic.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (Generic != null)
                    Generic.Rollback();
                throw ex;
            }
            finally
            {
                Generic = null;
                EventDTO = null;
            }
        }


        /// <summary>
        /// Same contract as GetCategoryWiseBOMReport: a JSON page of price-list detail rows, or the
        /// record count as a string when Count is true.
        /// </summary>
        public string GetBomDetailsWithPriceList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IBOMDAL BillOfMaterialfundamentalflow = new BOMDAL();
            try
            {
                string ReportData = "";
                if (!Count)
                {
                    List<BOMDetailWithPriceListDTO> BillOfMaterialDTOList = BillOfMaterialfundamentalflow.GetBomDetailsWithPriceList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    ReportData = CommonFunctionFrameDAL.SerializeJson<List<BOMDetailWithPriceListDTO>>(BillOfMaterialDTOList);
                }
                else
                {
                    List<BOMDetailWithPriceListDTO> BillOfMaterialDTO = BillOfMaterialfundamentalflow.GetBomDetailsWithPriceList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // As in the category report, the count is read from the first row, so an empty
                    // result throws.
                    ReportData = BillOfMaterialDTO[0].NumberOfRecords.ToString();
                }
                return ReportData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                BillOfMaterialfundamentalflow = null;
            }
        }


        #region "BOM common Event to call BomActionToMMhead and Indent asynchronously"


        /// <summary>
        /// Returns the DAL's assembly detail lines for the criteria, serialized to a JSON array.
        /// </summary>
        public string GetBOMDetailsAssembly(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IBOMDAL BillOfMaterialfundamentalflow = new BOMDAL();
            try
            {
                List<BOMDetailDTO> BOMDetailDTOlist = BillOfMaterialfundamentalflow.GetBOMDetailsAssembly(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson<List<BOMDetailDTO>>(BOMDetailDTOlist);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                BillOfMaterialfundamentalflow = null;
            }
        }



        /// <summary>
        /// Packs the criteria and login into a BillPassingAsyncDTO and starts
        /// BOMActionToMMheadAndIndent through AsyncFunc. It returns true once InvokeAsync returns,
        /// so true means the run was started, not that it finished.
        /// </summary>
        public bool CallAsynBOMActionToMMheadAndIndent(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            LoggingDTO LogMessage = new LoggingDTO();

            try
            {
                AsyncFunc<BillPassingAsyncDTO, bool> getresult = new AsyncFunc<BillPassingAsyncDTO, bool>(new Func<BillPassingAsyncDTO, bool>(BOMActionToMMheadAndIndent));
                // The completion handler is attached before InvokeAsync, so it is already in place
                // when the work finishes.
                getresult.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultGenerateInvoice_Completed);
                LogMessage.Write("Calling MMHead Save Event Asynchronously", LogLevel.Warn);
                BillPassingAsyncDTO BillPassingAsyncDTO = new BillPassingAsyncDTO();
                BillPassingAsyncDTO.CriteriaDTO = CriteriaDTO;
                BillPassingAsyncDTO.LoginDTO = LoginDTO;
                // From here on the criteria and login objects are shared with the background call,
                // so callers should not change them afterwards.
                getresult.InvokeAsync(BillPassingAsyncDTO);
                LogMessage.Write("Called MMhead Save Asynchronously", LogLevel.Warn);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                LogMessage = null;
            }
        }

        #endregion

    }
}
