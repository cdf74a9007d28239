/*
 * Builds and runs HQL and SQL for bill-of-materials detail lines: loading a BOM with its top-level
 * lines, listing lines that still carry a quantity (with optional stock figures), writing or
 * clearing a line's issued quantity, and checking the criteria for a BOM explosion tree. The read
 * methods turn request and login data into named parameters or appended filters and hand the query
 * to a framework DAL object created inside the call, so no state is shared between calls. The two
 * update methods run on a transaction object the caller supplies. The explosion tree method only
 * validates its criteria and then passes everything unchanged to GetBomTree.
 */
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using System;
using System.Collections.Generic;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.Poco;
using TalraVia.DTO.BOM;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Stock;

namespace TalraVia.CustomCode.BOM
{
    public partial class BOMDAL
    {
        #region Functions
        /// <summary>
        /// Returns the delete statement as text and runs nothing; the caller has to execute it. The
        /// statement covers every BOM at once, removing all detail rows whose Level is not 0 unless
        /// their BOM id is -1, so only the level-0 lines survive.
        /// </summary>
        public string DeleteBOMDetailsForExpanded()
        {
            try
            {
                return "DELETE FROM BOMDetail bomdetail WHERE bomdetail.Level <> 0 and bomdetail.BOMDetailBOM.Id<>-1";
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Runs two queries: one for the BOM with the given id and one for its detail lines. Each
        /// query gets a fresh lazy-loading DAL built from the same LoginDTO.
        /// </summary>
        public IList<TalraVia.Poco.BOM> GetBOMDetailQuery(int BOMId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL ObjGenericNhibernateCommonDAL = null;
            try
            {
                string QryStr = " ";

                ObjGenericNhibernateCommonDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                QryStr = @"Select  
                bom           
            from
                BOM bom 
            where     
                bom.Id=:bomid 
";


                string[] ParamNameList = new string[] { "bomid" };
                object[] ValueList = new object[] { BOMId };


                // The :bomid placeholder and its value go to ChangedByNamedParam, with names and
                // values paired by position in the two arrays.
                QryStr = CommonFunction.ChangedByNamedParam(QryStr, ParamNameList, ValueList);
                IList<TalraVia.Poco.BOM> BOMList = ObjGenericNhibernateCommonDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.BOM>(QryStr, LoginDTO, -1, -1);


                string QryStr1 = " ";

                ObjGenericNhibernateCommonDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Only level-0 lines are read, in SlNo order, so lines at deeper levels never
                // reach BOMDetailArray.
                QryStr1 = @"Select  
                bomdetail 
            from
                BOM bom, BOMDetail bomdetail 
            where     
                bom.Id=:bomid and bom.Id = bomdetail.BOMDetailBOM.Id and bomdetail.Level=0  order by bomdetail.SlNo
";


                string[] ParamNameList1 = new string[] { "bomid" };
                object[] ValueList1 = new object[] { BOMId };


                QryStr1 = CommonFunction.ChangedByNamedParam(QryStr1, ParamNameList1, ValueList1);
                IList<BOMDetail> BOMDetailList = ObjGenericNhibernateCommonDAL.GetGenericCriteriaLoadQuery<BOMDetail>(QryStr1, LoginDTO, -1, -1);

                // If no BOM matches, the detail list is discarded and an empty list is returned.
                // Otherwise the details are attached to the first BOM only.
                if (BOMList.Count != 0)
                {
                    BOMList[0].BOMDetailArray = BOMDetailList;
                }

                return BOMList;

            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                CommonFunction = null;
                ObjGenericNhibernateCommonDAL = null;
            }
        }
        /// <summary>
        /// With Count false, the method returns one page of projected detail rows. With Count true,
        /// it returns a single DTO whose NumberOfRecords holds the total for the same filtered
        /// query.
        /// </summary>
        public List<BOMDetailDTO> GetBOMDetailsForTransaction(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL ObjGenericNhibernateCommonDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                string QryStr = " ";
                #region Query for Table
                // Only lines where FinalQuantity + IssuedQuantity is above 0 are kept, and
                // BOMDetailFinalQuantity reports that sum rather than FinalQuantity alone. IOType
                // 0 is shown as 'I' and any other value as 'O'; MakeOrBuy 0 is shown as 'M' and
                // any other value as 'B'.
                QryStr = @"Select  
                bomdetail.LineId as BOMDetailLineId, 
                bomdetail.BOMDetailBOM.Id as  BOMDetailBOMId,
                bomdetail.BOMDetailBOM.BOMProductionItem.Id as  BOMDetailBOMBOMProductionItemId,
                bomdetail.BOMDetailBOM.BOMProductionItem.Name as  BOMDetailBOMBOMProductionItemName,
                bomdetail.SlNo as  BOMDetailSlNo,
                bomdetail.ProductionStage as BOMDetailProductionStage, 
                bomdetail.BOMDetailProductionProcess.Id as BOMDetailProductionProcessId, 
                bomdetail.BOMDetailItem.Id as BOMDetailItemId, 
                bomdetail.BOMDetailItem.Code as BOMDetailItemCode, 
                bomdetail.BOMDetailItem.Name as BOMDetailItemName, 
                bomdetail.BOMDetailItem.TolleranceType as BOMDetailItemTolleranceType, 
                bomdetail.BOMDetailItem.BOMTolleranceValue as BOMDetailItemTolleranceValue, 
                bomdetail.BOMDetailItem.IsFreeApplicable as BOMDetailItemIsFreeApplicable, 
                bomdetail.SubItem.Id as SubItemId, 
                bomdetail.SubItem.Code as SubItemCode, 
                bomdetail.SubItem.Name as SubItemName, 
                bomdetail.BOMDetailProcess.Id as BOMDetailProcessId, 
                bomdetail.BOMDetailProcess.Name as BOMDetailProcessName, 
                bomdetail.Quantity as BOMDetailQuantity, 
                bomdetail.Percentage as BOMDetailPercentage, 
                bomdetail.BOMDetailUOM.Id as BOMDetailUOMId, 
                bomdetail.BOMDetailUOM.Code as BOMDetailUOMCode, 
                bomdetail.BOMDetailUOM.Name as BOMDetailUOMName, 
                bomdetail.IsChangeable as  BOMDetailIschangeable,
                bomdetail.MaterialType as BOMDetailMaterialType, 
                bomdetail.IncludeExcludeType as BOMDetailIncludeExcludeType, 
                bomdetail.ParentBOMLine.LineId as  ParentBOMLineLineId, 
                bomdetail.Level as BOMDetailLevel, 
                bomdetail.ProductionStep as BOMDetailProductionStep, 
                bomdetail.IOType as BOMDetailIOType, 
                case when bomdetail.IOType =0 then 'I' else 'O' end as BOMDetailIOTypeName, 
                case when bomdetail.MakeOrBuy =0 then 'M' else 'B' end as BOMDetailMakeOrBuyName, 
                bomdetail.MakeOrBuy as  BOMDetailMakeOrBuy,
                bomdetail.SKU.Id as  SKUId,
                bomdetail.SKU.Name as  SKUName,
                bomdetail.CalculationType as  BOMDetailCalculationType,
                bomdetail.UnitQuantityFormulaId as  BOMDetailUnitQuantityFormulaId,
                bomdetail.PerProductionQuantityFormulaId as BOMDetailPerProductionQuantityFormulaId, 
                bomdetail.PerProductionQuantity as BOMDetailPerProductionQuantity, 
                bomdetail.ProductionUOM.Id as ProductionUOMId, 
                bomdetail.ProductionUOM.Code as ProductionUOMCode, 
                bomdetail.ProductionUOM.Name as ProductionUOMName, 
                bomdetail.RequiredProductionQuantity as BOMDetailRequiredProductionQuantity, 
                bomdetail.CalculatedQuantity as BOMDetailCalculatedQuantity, 
                bomdetail.WastePercentage as BOMDetailWastePercentage, 
                bomdetail.NetQuantity as BOMDetailNetQuantity, 
                bomdetail.AdjustQuantity as BOMDetailAdjustQuantity, 
                (bomdetail.FinalQuantity + bomdetail.IssuedQuantity) as BOMDetailFinalQuantity 
                ,bom.FromDate as FromDate, 
                 bom.ToDate as ToDate,
                 bom.VersionName as BOMVersionName
            from 
                BOM bom, BOMDetail bomdetail 
            where     
                1=1 and bom.Id = bomdetail.BOMDetailBOM.Id and (bomdetail.FinalQuantity + bomdetail.IssuedQuantity) > 0 
";
                #endregion
                #region Query for Attributes
                #region Where
                // The query goes through ApplyForGetBOMDetails twice, first with the request's
                // criteria and then with the login's UserCriteriaDTO, so both sets shape the final
                // query.
                QryStr = ApplyForGetBOMDetails(QryStr, CriteriaDTO, LoginDTO);
                QryStr = ApplyForGetBOMDetails(QryStr, LoginDTO.UserCriteriaDTO, LoginDTO);
                #endregion
                #endregion

                if (!Count)
                {
                    // FirstNumber and MaxResult are passed through here, so paging applies only in
                    // the row-returning mode.
                    List<BOMDetailDTO> BOMDetailDTOList = ObjGenericNhibernateCommonDAL.GetDistinctFieldsFromEachTableQuery<BOMDetailDTO>(QryStr, LoginDTO, FirstNumber, MaxResult);

                    // A value of 0 means no store was given, and the per-row stock lookup below is
                    // skipped.
                    int StoreId = 0;

                    #region Get Store
                    if (CriteriaDTO != null)
                    {
                        // Field names are compared in lower case, so "StoreId" and "STOREID" both
                        // match. If several storeid attributes appear, the last one wins.
                        // Convert.ToInt32 throws on a value that is not numeric.
                        for (int ListCount = 0; ListCount < CriteriaDTO.SectionCriteriaList.Count; ListCount++)
                        {
                            for (int AttributesCounter = 0; AttributesCounter < CriteriaDTO.SectionCriteriaList[ListCount].AttributesCriteriaList.Count; AttributesCounter++)
                            {
                                if (CriteriaDTO.SectionCriteriaList[ListCount].AttributesCriteriaList[AttributesCounter].FieldName.ToLower() == "storeid")
                                {
                                    StoreId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[ListCount].AttributesCriteriaList[AttributesCounter].FieldValue);
                                }
                            }
                        }
                    }
                    #endregion

                    if (StoreId != 0)
                    {
                        #region For Filling Stock Quantity
                        // One StockPosition query runs per returned row, keyed by that row's item
                        // and SKU, the chosen store and the login's WorkOUId. A page of 20 rows
                        // therefore costs 20 extra queries.
                        for (int k = 0; k < BOMDetailDTOList.Count; k++)
                        {

                            string Query = "";
                            Query = @"Select   
               stockposition.Quantity as StockPositionQuantity 
         from 
               StockPosition stockposition 
         where 
              stockposition.Store.Id=:storeid and 
              stockposition.Item.Id=:itemid and 
              stockposition.OU.Id=:ouid and 
        
              stockposition.SKU.Id=:skuid 
";


                            // The names and values are matched by position, so itemid takes
                            // BOMDetailItemId, skuid takes SKUId, storeid takes StoreId and ouid
                            // takes WorkOUId.
                            string[] ParamNameList = new string[] { "itemid", "skuid", "storeid", "ouid" };
                            object[] ValueList = new object[] { BOMDetailDTOList[k].BOMDetailItemId, BOMDetailDTOList[k].SKUId, StoreId, LoginDTO.WorkOUId };


                            Query = CommonFunction.ChangedByNamedParam(Query, ParamNameList, ValueList);
                            List<StockPositionDTO> StockPositionDTOList = ObjGenericNhibernateCommonDAL.GetDistinctFieldsFromEachTableQuery<StockPositionDTO>(Query, LoginDTO, -1, -1);
                            // When several stock positions match, only the first one's quantity is
                            // used. Rows with no match keep StockQuantity at whatever the DTO
                            // holds by default.
                            if (StockPositionDTOList.Count > 0)
                            {
                                BOMDetailDTOList[k].StockQuantity = StockPositionDTOList[0].StockPositionQuantity;
                            }

                        }
                        #endregion
                    }
                    return BOMDetailDTOList;
                }
                else
                {
                    // In count mode the paging arguments are ignored, and the stock lookup does
                    // not run.
                    List<BOMDetailDTO> CreationDTOList = new List<BOMDetailDTO>();
                    BOMDetailDTO CreationDTO = new BOMDetailDTO();
                    int RecordCount = ObjGenericNhibernateCommonDAL.TotalCount(QryStr, LoginDTO);
                    CreationDTO.NumberOfRecords = (RecordCount);
                    CreationDTOList.Add(CreationDTO);

                    return CreationDTOList;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                ObjGenericNhibernateCommonDAL = null;
                CommonFunction = null;
            }
        }


        /// <summary>
        /// Overwrites, rather than adds to, the issued quantity of the line matching item, BOM and
        /// BOM line. It runs on the caller's transaction, so a null SameTransaction throws. The
        /// quantity is written with the invariant culture's number format, quoted as text. It returns
        /// true whenever no exception is raised, even if no row matched.
        /// </summary>
        public bool UpdateBOMWithDetails(double Quantity, int ItemId, int BOMId, int BOMDetailId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            try
            {
                string QryStr = "UPDATE MBOMDETAIL SET ISSUEDQUANTITY='" + Quantity.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' where ITEMID=" + ItemId.ToString() + " AND BOMID=" + BOMId.ToString() + " AND BOMLINEID= " + BOMDetailId.ToString();
                SameTransaction.ExceuteUpdateQuery(QryStr, LoginDTO);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }


        /// <summary>
        /// Sets ISSUEDQUANTITY back to 0 for every MBOMDETAIL row with this BOMLINEID, whatever its
        /// item or BOM. It runs on the caller's transaction, so a null SameTransaction throws. It
        /// returns true whenever no exception is raised, even if no row matched.
        /// </summary>
        public bool RevertBOMWithDetails(int BOMDetailId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            try
            {
                string QryStr = "UPDATE MBOMDETAIL SET ISSUEDQUANTITY=0 where BOMLINEID=" + BOMDetailId.ToString();
                SameTransaction.ExceuteUpdateQuery(QryStr, LoginDTO);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }

        }
        #endregion


        #region Functions
        /// <summary>
        /// Checks that the criteria name at most one item and at most one BOM, then returns
        /// GetBomTree's result for the same arguments.
        /// </summary>
        public List<BOMItemDetailDTO> GetBOMExplosionTree(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            try
            {
                bool IsThereItemId = false;
                string ItemIds = "";
                string BOMIds = "";
                #region Validation
                // A null criteria object fails with UNID0139. A null or empty section list fails
                // with UNID0068.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0139);
                }
                if (CriteriaDTO.SectionCriteriaList == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0068);
                }
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0068);
                }
                // Field names are matched in lower case. If itemid or bomid appears more than
                // once, the last value read is the one checked.
                for (int ListCount = 0; ListCount < CriteriaDTO.SectionCriteriaList.Count; ListCount++)
                {
                    for (int AttributesCounter = 0; AttributesCounter < CriteriaDTO.SectionCriteriaList[ListCount].AttributesCriteriaList.Count; AttributesCounter++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[ListCount].AttributesCriteriaList[AttributesCounter].FieldName.ToLower() == "itemid")
                        {
                            IsThereItemId = true;
                            ItemIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[ListCount].AttributesCriteriaList[AttributesCounter].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[ListCount].AttributesCriteriaList[AttributesCounter].FieldName.ToLower() == "bomid")
                        {
                            BOMIds = CriteriaDTO.SectionCriteriaList[ListCount].AttributesCriteriaList[AttributesCounter].FieldValue.ToString();
                        }
                    }
                }
                // Splitting on commas is how multiple ids are detected. For example, ItemIds
                // "12,15" gives two parts and fails with UNID0192, and BOMIds "3,4" fails with
                // UNID0193. A missing field leaves the string empty, which splits into one part,
                // so omitting itemid or bomid passes this check.
                string[] ItemArr = ItemIds.Split(',');
                string[] BOMArr = BOMIds.Split(',');

                if (ItemArr.Length > 1)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0192);
                }
                if (BOMArr.Length > 1)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0193);
                }

                #endregion

                // The criteria reach GetBomTree unchanged. ItemIds and BOMIds parsed above serve
                // only the validation and are not passed on.
                return GetBomTree(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);




            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        #endregion
    }
}
