/*
 * Applies one engineering change request (an ECR carrying an ECN number) to a bill of materials,
 * then repoints material-movement records to the BOM lines that result. ECNEffectOnBom takes one
 * of two paths. When the BOM's LinkId is int.MinValue, it edits that BOM's lines in place.
 * Otherwise it builds and saves a new BOM version from the old level-0 lines and the ECR details.
 * RegenrateBOMDetailBasedonECNNew can call ECNEffectOnBom and takes the BOM id it returns; it then
 * calls AsynchBomIdPostNew, moves MMDetail loading-slip ids from old lines to matching new lines,
 * and recomputes issued quantities with one SQL update. Both methods work through
 * NHibernate-backed DAL objects, open a new DAL after each Commit, and roll back any DAL still
 * open before rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.BOM;
using TalraVia.Poco;

namespace Evrenia.MMBLL.BOM
{
    using BOM = TalraVia.Poco.BOM;

    public partial class BOMBLL : IBOMBLL
    {
        /// <summary>
        /// Returns the id of the BOM that now carries the change. That is BOMId in the in-place
        /// path or when no new BOM is built; otherwise it is the number drawn for the new BOM.
        /// NewItem 1 names the new version after the count of existing BOMs for the same production
        /// item. NewItem 0 names it "1" and moves it to the ECR's ToItem. IsBomRevisonRequired
        /// decides whether the old BOM's ToDate is closed.
        /// </summary>
        private int ECNEffectOnBom(int BOMId, int NewItem, int ECRId, bool IsBomRevisonRequired, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // The DAL built with false handles reads, deletes, updates and the new BOM save. The
            // one built with true is used only in the in-place path, to save added lines and link
            // them. Both start null so the catch block rolls back only those actually opened.
            IGenericLazyLoadingFrameDAL GenericNhibernateFrameDALLazyLaodingFalse = null;
            IGenericLazyLoadingFrameDAL GenericNhibernateFrameDALLazyLaodingTrue = null;
            AutoNumberDTO NumberGenarationDTO = new AutoNumberDTO();
            try
            {
                // BOMid is what the method returns; it stays equal to BOMId unless a new BOM
                // number is drawn in the versioning path.
                int BOMid = BOMId;
                string ChangeQuery = "";
                GenericNhibernateFrameDALLazyLaodingFalse = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The BOM is read once here, and its UOM is reused as the unit of every added line
                // in both paths.
                BOM BOMPOCO = GenericNhibernateFrameDALLazyLaodingFalse.Get<BOM>(BOMId, LoginDTO, null);
                // A LinkId of int.MinValue selects the in-place path. Any other value builds a new
                // BOM version in the else branch.
                if (BOMPOCO.LinkId == int.MinValue)
                {
                    // ECRs are matched on Id. If none come back, the loops do nothing and only the
                    // final commit runs.
                    IList<ECR> ecrPOCOList = GenericNhibernateFrameDALLazyLaodingFalse.GetCondition<ECR>("Id", ECRId, OperationType.Equal, LoginDTO, -1, -1, null);
                    for (int i = 0; i < ecrPOCOList.Count; i++)
                    {
                        // ECRs whose ECNNumber is the string "0" are skipped entirely.
                        if (ecrPOCOList[i].ECNNumber != "0")
                        {
                            for (int j = 0; j < ecrPOCOList[i].ECRDetailArray.Count; j++)
                            {
                                // ChangeType 0 needs no edit when the BOM is changed in place.
                                if (ecrPOCOList[i].ECRDetailArray[j].ChangeType == 0)
                                {
                                }
                                else if (ecrPOCOList[i].ECRDetailArray[j].ChangeType == 1)
                                {
                                    // ChangeType 1 deletes the BOMDetail row whose LineId equals
                                    // the line id of the ECR detail's old BOM line.
                                    ChangeQuery = @"DELETE " +
                                     " BOMDetail bomdetail " +
                                     " WHERE bomdetail.LineId=:lineid ";

                                    string[] IdsNew = { "lineid" };
                                    object[] ValuesNew = { ecrPOCOList[i].ECRDetailArray[j].OldBOM.LineId };

                                    // The Ids and Values arrays are paired by position, so each
                                    // name must sit at the same index as its value. The string
                                    // returned by ChangedByNamedParam is what gets executed.
                                    ChangeQuery = CommonFunctionFrameDAL.ChangedByNamedParam(ChangeQuery, IdsNew, ValuesNew);
                                    GenericNhibernateFrameDALLazyLaodingFalse.ExceuteHqlQuery(ChangeQuery, LoginDTO, null);
                                }
                                else if (ecrPOCOList[i].ECRDetailArray[j].ChangeType == 2)
                                {
                                    // ChangeType 2 changes only FinalQuantity. The line's other
                                    // quantity fields keep their old values.
                                    ChangeQuery = @"UPDATE " +
                                     " BOMDetail bomdetail " +
                                     " set bomdetail.FinalQuantity=:finalquantity" +
                                     " WHERE bomdetail.LineId=:lineid ";

                                    string[] IdsNew = { "finalquantity", "lineid" };
                                    object[] ValuesNew = { ecrPOCOList[i].ECRDetailArray[j].RevisedQuantity, ecrPOCOList[i].ECRDetailArray[j].OldBOM.LineId };

                                    ChangeQuery = CommonFunctionFrameDAL.ChangedByNamedParam(ChangeQuery, IdsNew, ValuesNew);
                                    GenericNhibernateFrameDALLazyLaodingFalse.ExceuteHqlQuery(ChangeQuery, LoginDTO, null);
                                }
                                else if (ecrPOCOList[i].ECRDetailArray[j].ChangeType == 3)
                                {
                                    // ChangeType 3 adds a new level-0 line for the ECR detail's
                                    // item through the second DAL, which is committed right after
                                    // the save. The added line therefore persists even if a later
                                    // step fails and the uncommitted deletes and updates on the
                                    // first DAL are rolled back.
                                    GenericNhibernateFrameDALLazyLaodingTrue = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                                    // One number drawn from the "BOM" series becomes the new
                                    // line's LineId and is also written back into the ECR detail.
                                    NumberGenarationDTO = GenericNhibernateFrameDALLazyLaodingTrue.GetNumber(1, "BOM", LoginDTO);
                                    BOMDetailDTO BOMDetailDTO = new BOMDetailDTO();
                                    BOMDetailDTO.BOMDetailLineId = NumberGenarationDTO.StartNumber;
                                    BOMDetailDTO.BOMDetailBOMId = BOMId;
                                    // Every line added in this path gets serial number 1; no
                                    // counter is kept here.
                                    BOMDetailDTO.BOMDetailSlNo = 1;
                                    BOMDetailDTO.BOMDetailProductionStage = ecrPOCOList[i].ECRDetailArray[j].Stage;
                                    BOMDetailDTO.BOMDetailProductionProcessId = -1;
                                    BOMDetailDTO.BOMDetailMaterialType = 0;
                                    BOMDetailDTO.BOMDetailIncludeExcludeType = 0;
                                    BOMDetailDTO.BOMDetailItemId = ecrPOCOList[i].ECRDetailArray[j].Item.Id;
                                    BOMDetailDTO.SubItemId = -1;
                                    BOMDetailDTO.BOMDetailProcessId = -1;
                                    // Unit and per-production quantity are 1, and RevisedQuantity
                                    // fills required, calculated, net and final quantity, with no
                                    // waste or adjustment. For RevisedQuantity 4, all four fields
                                    // become 4.
                                    BOMDetailDTO.BOMDetailQuantity = 1;
                                    BOMDetailDTO.BOMDetailPercentage = 0;
                                    BOMDetailDTO.BOMDetailUOMId = BOMPOCO.UOM.Id;
                                    BOMDetailDTO.BOMDetailIschangeable = 0;
                                    BOMDetailDTO.ParentBOMLineLineId = -1;
                                    BOMDetailDTO.BOMDetailLevel = 0;
                                    BOMDetailDTO.BOMDetailProductionStep = ecrPOCOList[i].ECRDetailArray[j].Stage;
                                    BOMDetailDTO.BOMDetailIOType = 1;
                                    BOMDetailDTO.BOMDetailMakeOrBuy = 0;
                                    BOMDetailDTO.SKUId = -1;
                                    BOMDetailDTO.BOMDetailCalculationType = 0;
                                    BOMDetailDTO.BOMDetailUnitQuantityFormulaId = -1;
                                    BOMDetailDTO.BOMDetailPerProductionQuantityFormulaId = -1;
                                    BOMDetailDTO.BOMDetailPerProductionQuantity = 1;
                                    BOMDetailDTO.ProductionUOMId = -1;
                                    BOMDetailDTO.BOMDetailRequiredProductionQuantity = ecrPOCOList[i].ECRDetailArray[j].RevisedQuantity * 1;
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
                                    BOMDetailDTO.BOMDetailLevelCode = null;

                                    // The DTO is converted to its POCO form so the DAL can save it
                                    // as a BOMDetail entity.
                                    BOMDetail BOMDetailPOCO = CommonFunctionFrameDAL.GenericConversionDToToPoco<BOMDetail>(BOMDetailDTO);
                                    GenericNhibernateFrameDALLazyLaodingTrue.Save(BOMDetailPOCO, LoginDTO, null);
                                    GenericNhibernateFrameDALLazyLaodingTrue.Commit();

                                    // A new DAL is opened after the commit. The ECR detail's
                                    // NewBOM.LineId is then set to the drawn number, so the change
                                    // record points at the line it created.
                                    GenericNhibernateFrameDALLazyLaodingTrue = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                                    ChangeQuery = @"UPDATE " +
                                     " ECRDetail ecrdetail " +
                                     " set NewBOM.LineId=:newbomlineid" +
                                     " WHERE ecrdetail.Id=:ecrdetailid ";

                                    string[] IdsNew = { "newbomlineid", "ecrdetailid" };
                                    object[] ValuesNew = { NumberGenarationDTO.StartNumber, ecrPOCOList[i].ECRDetailArray[j].Id };

                                    ChangeQuery = CommonFunctionFrameDAL.ChangedByNamedParam(ChangeQuery, IdsNew, ValuesNew);
                                    GenericNhibernateFrameDALLazyLaodingTrue.ExceuteHqlQuery(ChangeQuery, LoginDTO, null);
                                    GenericNhibernateFrameDALLazyLaodingTrue.Commit();
                                }
                            }
                        }
                    }

                    // Deletes and quantity updates made through the first DAL are committed
                    // together, only after every ECR detail has been handled.
                    GenericNhibernateFrameDALLazyLaodingFalse.Commit();
                }
                else
                {
                    #region OLD CODE TO COMMIT THE VED ISSUES EXPANSION

                    // vtgf gathers the deferred ECRDetail link queries for one ECR, each preceded
                    // by the ">>>>>" separator.
                    string vtgf = "";
                    BOMDTO BOMDTO = new BOMDTO();

                    // Only level-0 lines of the BOM are fetched, and the new version is built from
                    // these alone.
                    string querytoFetchBOMDetaildtoExpand = "select " +
                     " bomdetail " +
                      " from " +
                     " BOMDetail  bomdetail " +
                     " where " +
                     " bomdetail.BOMDetailBOM.Id=:bomid" +
                     " and bomdetail.Level=0";

                    string[] Ids = { "bomid" };
                    object[] Values = { BOMId };

                    querytoFetchBOMDetaildtoExpand = CommonFunctionFrameDAL.ChangedByNamedParam(querytoFetchBOMDetaildtoExpand, Ids, Values);
                    IList<BOMDetail> FirstLevelBOMDetailPOCOList = GenericNhibernateFrameDALLazyLaodingFalse.GetGenericCriteriaLoadQuery<BOMDetail>(querytoFetchBOMDetaildtoExpand, LoginDTO, -1, -1, null);

                    // With no level-0 lines, nothing is built; the read is committed and the
                    // original BOMId is returned.
                    if (FirstLevelBOMDetailPOCOList.Count == 0)
                    {
                        GenericNhibernateFrameDALLazyLaodingFalse.Commit();
                    }
                    else if (FirstLevelBOMDetailPOCOList.Count > 0)
                    {
                        List<BOMDetailDTO> v = new List<BOMDetailDTO>();
                        List<BOMDetailDTO> FirstLevelBOMDetailDTOList = new List<BOMDetailDTO>();

                        FirstLevelBOMDetailDTOList = CommonFunctionFrameDAL.GenericConversionPocoListToDToList<BOMDetailDTO>(FirstLevelBOMDetailPOCOList);

                        // The BOM is read again and its detail array emptied before conversion.
                        // The BOMDTO thus starts with no lines and then receives only the level-0
                        // line DTOs.
                        BOM BOM = GenericNhibernateFrameDALLazyLaodingFalse.Get<BOM>(BOMId, LoginDTO, null);
                        IList<BOMDetail> BOMDetailPOCOL = new List<BOMDetail>();
                        BOM.BOMDetailArray = BOMDetailPOCOL;
                        BOMDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<BOMDTO>(BOM);
                        BOMDTO.BOMDetailArray = FirstLevelBOMDetailDTOList;

                        GenericNhibernateFrameDALLazyLaodingFalse.Commit();
                        // Every commit in this method is followed by a new DAL before the next
                        // query runs.
                        GenericNhibernateFrameDALLazyLaodingFalse = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                        IList<ECR> ECRs = GenericNhibernateFrameDALLazyLaodingFalse.GetCondition<ECR>("Id", ECRId, OperationType.Equal, LoginDTO, -1, -1, null);

                        for (int i = 0; i < ECRs.Count; i++)
                        {
                            if (ECRs[i].ECNNumber != "0")
                            {
                                // An ECR with no details ends the method at once, returning the
                                // current BOMid, and later ECRs are not processed.
                                if (ECRs[i].ECRDetailArray.Count != 0)
                                {
                                    vtgf = "";
                                    GenericNhibernateFrameDALLazyLaodingFalse = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                                    NumberGenarationDTO = new AutoNumberDTO();
                                    // The new BOM's id is drawn from the same "BOM" number series
                                    // that is used for line ids.
                                    NumberGenarationDTO = GenericNhibernateFrameDALLazyLaodingFalse.GetNumber(1, "BOM", LoginDTO);
                                    BOMid = NumberGenarationDTO.StartNumber;

                                    // With NewItem 1, the version name counts existing BOMs for
                                    // the production item: two existing BOMs give "3", none gives
                                    // "1". NewItem 0 always gives "1". Any other NewItem keeps the
                                    // name carried over from the old BOM.
                                    if (NewItem == 1)
                                    {
                                        IList<BOM> BOMS = GenericNhibernateFrameDALLazyLaodingFalse.GetCondition<BOM>("BOMProductionItem.Id", BOMDTO.BOMProductionItemId, OperationType.Equal, LoginDTO, -1, -1, null);
                                        if (BOMS.Count != 0)
                                        {
                                            BOMDTO.BOMVersionName = Convert.ToString(BOMS.Count + 1);
                                        }
                                        else
                                        {
                                            BOMDTO.BOMVersionName = "1";
                                        }
                                    }

                                    if (NewItem == 0)
                                    {
                                        BOMDTO.BOMVersionName = "1";
                                    }

                                    BOMDTO.BOMId = BOMid;
                                    // The new BOM is valid from the ECN date up to the fixed
                                    // far-future end date.
                                    BOMDTO.BOMFromDate = ECRs[i].ECNDate;
                                    BOMDTO.BOMToDate = Convert.ToDateTime("9999-12-31 00:00:00.000");
                                    // The version number rises by 2, so version 3 becomes 5.
                                    // Convert.ToInt16 throws OverflowException if the sum does not
                                    // fit in a short. The ECN number becomes the BOM's remarks.
                                    short OldVersion = Convert.ToInt16(BOMDTO.BOMVersion + 2);
                                    BOMDTO.BOMVersion = OldVersion;
                                    BOMDTO.BOMRemarks = ECRs[i].ECNNumber;
                                }
                                else
                                {
                                    return BOMid;
                                }

                                // v collects the lines of the new BOM. BOMDetailSlNo numbers them
                                // 1, 2, 3 in the order of the ECR details that produce them.
                                v = new List<BOMDetailDTO>();
                                short BOMDetailSlNo = 0;
                                for (int j = 0; j < ECRs[i].ECRDetailArray.Count; j++)
                                {
                                    // Finds the old level-0 line that this ECR detail refers to.
                                    // Old lines not referenced by a ChangeType 0 or 2 detail never
                                    // reach v, and ChangeType 1 adds nothing, which is how a
                                    // deleted line is left out.
                                    List<BOMDetailDTO> BOMDetail = BOMDTO.BOMDetailArray.FindAll(DTO => DTO.BOMDetailLineId == ECRs[i].ECRDetailArray[j].OldBOM.LineId);

                                    if (ECRs[i].ECRDetailArray[j].ChangeType == 0)
                                    {
                                        // A ChangeType 0 detail copies the old line with only a
                                        // new LineId, the new BOM id and the next serial number.
                                        // The copy happens only when exactly one old line matches;
                                        // no match or a duplicate drops the line.
                                        if (BOMDetail.Count == 1)
                                        {
                                            NumberGenarationDTO = new AutoNumberDTO();
                                            NumberGenarationDTO = GenericNhibernateFrameDALLazyLaodingFalse.GetNumber(1, "BOM", LoginDTO);
                                            BOMDetailDTO BOMDetailDTO = new BOMDetailDTO();
                                            BOMDetailDTO = BOMDetail[0];
                                            BOMDetailDTO.BOMDetailLineId = NumberGenarationDTO.StartNumber;
                                            BOMDetailDTO.BOMDetailBOMId = BOMid;
                                            BOMDetailSlNo = Convert.ToInt16(BOMDetailSlNo + 1);
                                            BOMDetailDTO.BOMDetailSlNo = BOMDetailSlNo;
                                            v.Add(BOMDetailDTO);
                                        }
                                    }

                                    else if (ECRs[i].ECRDetailArray[j].ChangeType == 1)
                                    {
                                    }

                                    else if (ECRs[i].ECRDetailArray[j].ChangeType == 2)
                                    {
                                        // ChangeType 2 copies the matched line as ChangeType 0
                                        // does, but sets quantity, per-production, required,
                                        // calculated, net and final quantity all to
                                        // RevisedQuantity.
                                        if (BOMDetail.Count == 1)
                                        {
                                            NumberGenarationDTO = new AutoNumberDTO();
                                            NumberGenarationDTO = GenericNhibernateFrameDALLazyLaodingFalse.GetNumber(1, "BOM", LoginDTO);
                                            BOMDetailDTO BOMDetailDTO = new BOMDetailDTO();
                                            BOMDetailDTO = BOMDetail[0];
                                            BOMDetailDTO.BOMDetailLineId = NumberGenarationDTO.StartNumber;
                                            BOMDetailDTO.BOMDetailBOMId = BOMid;
                                            BOMDetailSlNo = Convert.ToInt16(BOMDetailSlNo + 1);
                                            BOMDetailDTO.BOMDetailSlNo = BOMDetailSlNo;
                                            BOMDetailDTO.BOMDetailQuantity = ECRs[i].ECRDetailArray[j].RevisedQuantity;
                                            BOMDetailDTO.BOMDetailPerProductionQuantity = ECRs[i].ECRDetailArray[j].RevisedQuantity;
                                            BOMDetailDTO.BOMDetailRequiredProductionQuantity = ECRs[i].ECRDetailArray[j].RevisedQuantity;
                                            BOMDetailDTO.BOMDetailCalculatedQuantity = ECRs[i].ECRDetailArray[j].RevisedQuantity;
                                            BOMDetailDTO.BOMDetailNetQuantity = ECRs[i].ECRDetailArray[j].RevisedQuantity;
                                            BOMDetailDTO.BOMDetailFinalQuantity = ECRs[i].ECRDetailArray[j].RevisedQuantity;
                                            v.Add(BOMDetailDTO);
                                        }
                                    }

                                    else if (ECRs[i].ECRDetailArray[j].ChangeType == 3)
                                    {
                                        // ChangeType 3 builds a fresh line with the same defaults
                                        // as the in-place path. Here it takes the running serial
                                        // number and the new BOM's id.
                                        NumberGenarationDTO = new AutoNumberDTO();
                                        NumberGenarationDTO = GenericNhibernateFrameDALLazyLaodingFalse.GetNumber(1, "BOM", LoginDTO);
                                        BOMDetailDTO BOMDetailDTO = new BOMDetailDTO();

                                        BOMDetailDTO.BOMDetailLineId = NumberGenarationDTO.StartNumber;
                                        BOMDetailDTO.BOMDetailBOMId = BOMid;
                                        BOMDetailSlNo = Convert.ToInt16(BOMDetailSlNo + 1);
                                        BOMDetailDTO.BOMDetailSlNo = BOMDetailSlNo;
                                        BOMDetailDTO.BOMDetailProductionStage = ECRs[i].ECRDetailArray[j].Stage;
                                        BOMDetailDTO.BOMDetailProductionProcessId = -1;
                                        BOMDetailDTO.BOMDetailMaterialType = 0;
                                        BOMDetailDTO.BOMDetailIncludeExcludeType = 0;
                                        BOMDetailDTO.BOMDetailItemId = ECRs[i].ECRDetailArray[j].Item.Id;
                                        BOMDetailDTO.SubItemId = -1;
                                        BOMDetailDTO.BOMDetailProcessId = -1;
                                        BOMDetailDTO.BOMDetailQuantity = 1;
                                        BOMDetailDTO.BOMDetailPercentage = 0;
                                        BOMDetailDTO.BOMDetailUOMId = BOMPOCO.UOM.Id;
                                        BOMDetailDTO.BOMDetailIschangeable = 0;
                                        BOMDetailDTO.ParentBOMLineLineId = -1;
                                        BOMDetailDTO.BOMDetailLevel = 0;
                                        BOMDetailDTO.BOMDetailProductionStep = ECRs[i].ECRDetailArray[j].Stage;
                                        BOMDetailDTO.BOMDetailIOType = 1;
                                        BOMDetailDTO.BOMDetailMakeOrBuy = 0;
                                        BOMDetailDTO.SKUId = -1;
                                        BOMDetailDTO.BOMDetailCalculationType = 0;
                                        BOMDetailDTO.BOMDetailUnitQuantityFormulaId = -1;
                                        BOMDetailDTO.BOMDetailPerProductionQuantityFormulaId = -1;
                                        BOMDetailDTO.BOMDetailPerProductionQuantity = 1;
                                        BOMDetailDTO.ProductionUOMId = -1;
                                        BOMDetailDTO.BOMDetailRequiredProductionQuantity = ECRs[i].ECRDetailArray[j].RevisedQuantity * 1;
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
                                        BOMDetailDTO.BOMDetailLevelCode = null;
                                        v.Add(BOMDetailDTO);

                                        // The ECRDetail link query is built here but not run. It
                                        // is stored in vtgf and executed only after the new BOM
                                        // and its lines have been saved.
                                        ChangeQuery = @"UPDATE " +
                                         " ECRDetail ecrdetail " +
                                         " set NewBOM.LineId=:newbomlineid" +
                                         " WHERE ecrdetail.Id=:ecrdetailid ";

                                        string[] IdsNew = { "newbomlineid", "ecrdetailid" };
                                        object[] ValuesNew = { NumberGenarationDTO.StartNumber, ECRs[i].ECRDetailArray[j].Id };

                                        ChangeQuery = CommonFunctionFrameDAL.ChangedByNamedParam(ChangeQuery, IdsNew, ValuesNew);
                                        // After two added lines, vtgf reads ">>>>>Q1>>>>>Q2",
                                        // where Q1 and Q2 are the finished queries.
                                        vtgf = vtgf + ">>>>>" + ChangeQuery;
                                    }
                                }
                            }

                            // For ECRs with ECNNumber "0", no BOM is saved and no date is closed.
                            if (ECRs[i].ECNNumber == "0")
                            {
                                continue;
                            }

                            // The new BOM holds only the lines in v. Because BOMDTO's array is
                            // replaced, any further ECR in the loop is matched against these new
                            // lines.
                            BOMDTO.BOMDetailArray = v;
                            GenericNhibernateFrameDALLazyLaodingFalse.Commit();
                            GenericNhibernateFrameDALLazyLaodingFalse = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                            BOM BOMPOCO_ = new BOM();
                            BOMPOCO_ = CommonFunctionFrameDAL.GenericConversionDToToPoco<BOM>(BOMDTO);

                            // For NewItem 0, the new BOM is moved to the ECR's ToItem instead of
                            // the old production item.
                            if (NewItem == 0)
                            {
                                BOMPOCO_.BOMProductionItem.Id = ECRs[i].ToItem.Id;
                            }

                            // StandardFieldAssiging returns the POCO that is saved; its result
                            // replaces BOMPOCO_ before the save.
                            BOMPOCO_ = GenericNhibernateFrameDALLazyLaodingFalse.StandardFieldAssiging("BOM", BOMPOCO_, LoginDTO, true);
                            GenericNhibernateFrameDALLazyLaodingFalse.Save(BOMPOCO_, LoginDTO, null);
                            GenericNhibernateFrameDALLazyLaodingFalse.Commit();

                            // Splitting ">>>>>Q1>>>>>Q2" on the separator yields "", "Q1" and
                            // "Q2", and the empty first piece is skipped. These queries run in
                            // their own DAL after the BOM commit, so a failure here rolls back
                            // only the link updates and leaves the new BOM saved.
                            if (vtgf != null)
                            {
                                if (vtgf != "")
                                {
                                    string[] Ids_1 = { ">>>>>" };
                                    string[] QWRTY = vtgf.Split(Ids_1, StringSplitOptions.None);
                                    GenericNhibernateFrameDALLazyLaodingFalse = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                                    for (int p = 0; p < QWRTY.Length; p++)
                                    {
                                        if (QWRTY[p] != "")
                                        {
                                            GenericNhibernateFrameDALLazyLaodingFalse.ExceuteHqlQuery(QWRTY[p], LoginDTO, null);
                                        }
                                    }
                                    GenericNhibernateFrameDALLazyLaodingFalse.Commit();
                                }
                            }

                            GenericNhibernateFrameDALLazyLaodingFalse = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                            // The end date is one day before the ECN date, written as a
                            // year/month/day time string.
                            TimeSpan FORONEDAYONLY = new TimeSpan(1, 0, 0, 0);
                            string ToDate = string.Format("{0:yyyy/M/d HH:mm:ss}", ECRs[i].ECNDate.Subtract(FORONEDAYONLY));

                            // Only when IsBomRevisonRequired is set does the old BOM (BOMId, not
                            // the new id) receive this ToDate. The old version then ends the day
                            // before the new one starts.
                            if (IsBomRevisonRequired)
                            {
                                ChangeQuery = @"UPDATE " +
                                 " BOM bom " +
                                 " set bom.ToDate=':todate'" +
                                 " WHERE bom.Id=:bomid ";

                                string[] IdsNew = { "todate", "bomid" };
                                object[] ValuesNew = { ToDate, BOMId };

                                ChangeQuery = CommonFunctionFrameDAL.ChangedByNamedParam(ChangeQuery, IdsNew, ValuesNew);
                                GenericNhibernateFrameDALLazyLaodingFalse.ExceuteHqlQuery(ChangeQuery, LoginDTO, null);
                            }

                            GenericNhibernateFrameDALLazyLaodingFalse.Commit();
                        }

                        #endregion
                    }
                }

                // Returns the id drawn for the last new BOM built, or BOMId if no new BOM was
                // built.
                return BOMid;
            }
            catch (Exception ex)
            {
                // Only work not yet committed is rolled back. Lines and BOMs committed earlier in
                // the run stay in place.
                if (GenericNhibernateFrameDALLazyLaodingFalse != null)
                {
                    GenericNhibernateFrameDALLazyLaodingFalse.Rollback();
                }

                if (GenericNhibernateFrameDALLazyLaodingTrue != null)
                {
                    GenericNhibernateFrameDALLazyLaodingTrue.Rollback();
                }

                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateFrameDALLazyLaodingFalse = null;
                GenericNhibernateFrameDALLazyLaodingTrue = null;
                NumberGenarationDTO = null;
            }
        }

        /// <summary>
        /// Runs the ECN effect when IsECNEffectRequired is set and stores the resulting BOM id back
        /// into the request. It then calls AsynchBomIdPostNew and compares the BOM's lines before
        /// and after. MMDetail loading-slip ids are moved to the matching new lines, and issued
        /// quantities on BOM lines are recomputed. Returns true on success; failures are rolled
        /// back and rethrown.
        /// </summary>
        public bool RegenrateBOMDetailBasedonECNNew(BOMAysncExpadeDTO BOMAysncExpadeDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateFrameDALLazyLaodingFalse = null;
            IGenericLazyLoadingFrameDAL GenericNhibernateFrameDALLazyLaodingTrue = null;
            try
            {
                // BOMid keeps the id from before the ECN effect, so the old BOM can still be read
                // after BOMAysncExpadeDTO.BOMId has been overwritten.
                int BOMid = BOMAysncExpadeDTO.BOMId;
                if (BOMAysncExpadeDTO.IsECNEffectRequired)
                {
                    // From here on, BOMAysncExpadeDTO.BOMId may hold the id of a newly built BOM
                    // rather than the original.
                    BOMAysncExpadeDTO.BOMId = ECNEffectOnBom(BOMAysncExpadeDTO.BOMId, BOMAysncExpadeDTO.NewItem, BOMAysncExpadeDTO.ECRId, BOMAysncExpadeDTO.IsBomRevsionRequired, BOMAysncExpadeDTO.LoginDTO);
                }

                List<BOMDetailDTO> BOMDetailDTO = new List<BOMDetailDTO>();
                GenericNhibernateFrameDALLazyLaodingFalse = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, false, false);
                // The old BOM's lines are read and committed before AsynchBomIdPostNew runs, so
                // the comparison below uses the state from before that call.
                BOM BOMPOCO = GenericNhibernateFrameDALLazyLaodingFalse.Get<BOM>(BOMid, BOMAysncExpadeDTO.LoginDTO, null);
                BOMDTO BOMDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<BOMDTO>(BOMPOCO);
                GenericNhibernateFrameDALLazyLaodingFalse.Commit();
                
                // AsynchBomIdPostNew receives the request with the BOM id that may have just been
                // replaced.
                AsynchBomIdPostNew(BOMAysncExpadeDTO);

                string ChangeQuery = "";
                GenericNhibernateFrameDALLazyLaodingFalse = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, false, false);
                // The BOM read here is the one named by the updated request id, read after
                // AsynchBomIdPostNew has run.
                BOM BOMPOCO_ = GenericNhibernateFrameDALLazyLaodingFalse.Get<BOM>(BOMAysncExpadeDTO.BOMId, BOMAysncExpadeDTO.LoginDTO, null);
                BOMDTO POSTECNMAINTENANCEAYSNERECIPEBOM = CommonFunctionFrameDAL.GenericConversionPocoToDTo<BOMDTO>(BOMPOCO_);
                GenericNhibernateFrameDALLazyLaodingFalse.Commit();
                GenericNhibernateFrameDALLazyLaodingFalse = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, false, false);

                for (int i = 0; i < BOMDTO.BOMDetailArray.Count; i++)
                {
                    String LevelCode = BOMDTO.BOMDetailArray[i].BOMDetailLevelCode;
                    int ItemId = BOMDTO.BOMDetailArray[i].BOMDetailItemId;

                    List<BOMDetailDTO> BOMDetail = POSTECNMAINTENANCEAYSNERECIPEBOM.BOMDetailArray.FindAll(DTO => DTO.BOMDetailLevelCode == LevelCode && DTO.BOMDetailItemId == ItemId);
                    if(BOMDetail.Count == 0)
                    {
                        ChangeQuery = "";
                        ChangeQuery = @"UPDATE " +
                                      " MMDetail mmdetail " +
                                      " set mmdetail.LoadingSlipId=:newloadingslipid" +
                                      " WHERE mmdetail.Item.Id=:itemid" +
                                      " and mmdetail.LoadingSlipId=:oldloadingslipid ";

                        string[] IdsNew = { "newloadingslipid", "itemid", "oldloadingslipid" };
                        object[] ValuesNew = { -1, ItemId, BOMDTO.BOMDetailArray[i].BOMDetailLineId };

                        ChangeQuery = CommonFunctionFrameDAL.ChangedByNamedParam(ChangeQuery, IdsNew, ValuesNew);
                        GenericNhibernateFrameDALLazyLaodingFalse.ExceuteHqlQuery(ChangeQuery, BOMAysncExpadeDTO.LoginDTO, null);
                    }
                    else if(BOMDetail.Count >= 1)
                    {
                        ChangeQuery = "";
                        ChangeQuery = @"UPDATE " +
                                      " MMDetail mmdetail " +
                                      " set mmdetail.LoadingSlipId=:newloadingslipid" +
                                      " WHERE mmdetail.Item.Id=:itemid" +
                                      " and mmdetail.LoadingSlipId=:oldloadingslipid ";

                        string[] IdsNew = { "newloadingslipid", "itemid", "oldloadingslipid" };
                        object[] ValuesNew = { BOMDetail[0].BOMDetailLineId, ItemId, BOMDTO.BOMDetailArray[i].BOMDetailLineId };

                        ChangeQuery = CommonFunctionFrameDAL.ChangedByNamedParam(ChangeQuery, IdsNew, ValuesNew);
                        GenericNhibernateFrameDALLazyLaodingFalse.ExceuteHqlQuery(ChangeQuery, BOMAysncExpadeDTO.LoginDTO, null);
                    }
                }

                // The relinking is committed before the SQL below, which reads the LoadingSlipId
                // values just written.
                GenericNhibernateFrameDALLazyLaodingFalse.Commit();
                GenericNhibernateFrameDALLazyLaodingFalse = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, false, false);

                // Sums GOODQUANTITY per loading slip and item over the joined movement tables,
                // skipping slip -1, and stores the negated sum as ISSUEDQUANTITY. Good quantities
                // -3 and -2 give 5. The statement has no BOM filter, so it rewrites every BOM line
                // with matching movement rows, and rows unlinked to -1 above stop counting.
                String GetIssuedExecuteStatementQuery = @"update  
                MBOMDETAIL
                 set ISSUEDQUANTITY=issue.IssuedQunatity*-1 
                 from 
                 (select a.LOADINGSLIPID,a.itemid,sum(a.GOODQUANTITY) IssuedQunatity
                 from 
                     TMMdetail a ,TMMhead b,  mbiztransactiontype c
                 where 1=1 
                 and a.DOCUMENTID=b.DOCUMENTID
                 and b.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
                 --and c.biztransactionclassId=-1799999917
                 and LoadingSlipId<>-1
                 group by a.LOADINGSLIPID,a.itemid)issue
                 where MBOMDETAIL.ITEMID=issue.itemid
                 and MBOMDETAIL.BOMLINEID=issue.LOADINGSLIPID
    ";

                // This statement works on database tables in UPDATE ... FROM form, so it goes
                // through ExceuteQuery rather than ExceuteHqlQuery, which the entity-based queries
                // use.
                GenericNhibernateFrameDALLazyLaodingFalse.ExceuteQuery(GetIssuedExecuteStatementQuery, BOMAysncExpadeDTO.LoginDTO, null);

                GenericNhibernateFrameDALLazyLaodingFalse.Commit();

                return true;
            }
            catch (System.OverflowException ex)
            {
                
                // An OverflowException, for example from Convert.ToInt16 in ECNEffectOnBom, is
                // rolled back and rethrown without the failure mail sent for other errors.
                if (GenericNhibernateFrameDALLazyLaodingFalse != null)
                {
                    GenericNhibernateFrameDALLazyLaodingFalse.Rollback();
                }

                if (GenericNhibernateFrameDALLazyLaodingTrue != null)
                {
                    GenericNhibernateFrameDALLazyLaodingTrue.Rollback();
                }

                throw ex;
            }
            catch (Exception ex)
            {
                if (GenericNhibernateFrameDALLazyLaodingFalse != null)
                {
                    GenericNhibernateFrameDALLazyLaodingFalse.Rollback();
                }

                if (GenericNhibernateFrameDALLazyLaodingTrue != null)
                {
                    GenericNhibernateFrameDALLazyLaodingTrue.Rollback();
                }

                // Other failures send a mail naming BOMAysncExpadeDTO.BOMId before rethrowing; by
                // this point that id may already be the new BOM's id.
                CommonFunctionFrameDAL.GenerateMail(BOMAysncExpadeDTO.LoginDTO, "Bom Expansion For BomId>>" + BOMAysncExpadeDTO.BOMId.ToString() + " ", -1399999821, ex, "", "", "");
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateFrameDALLazyLaodingFalse = null;
                GenericNhibernateFrameDALLazyLaodingTrue = null;
            }
        }
    }
}
