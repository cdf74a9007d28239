/*
 * Turns the reason entries attached to production, material-movement and inspection documents into
 * item-reason records and saves them, and reads such records back by header type and header id.
 * Each save method stamps every reason with its parent header and detail identity, the document
 * date and item data. It then draws ids from the "ITEMREASON" number series, converts each DTO to
 * an ItemReason POCO and saves it. The save methods can join a caller's open data-access object;
 * given null, they create their own and commit only that one. The material-movement and inspection
 * saves can first delete the header's existing rows, so a re-save replaces them.
 */
namespace Evrenia.MMBLL.ItemReason
{
    #region References

    using System;
    using System.Collections.Generic;
    using Evrenia.FrameworkDAL.Constant;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.DTO.AutoNumber;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.DTO.Inspection;
    using TalraVia.DTO.ItemReason;
    using TalraVia.DTO.Lot;
    using TalraVia.DTO.MMHead;
    using TalraVia.DTO.Production;
    using TalraVia.Poco;

    #endregion References

    public class ItemReasonLIB : IItemReasonLIB
    {
        /// <summary>
        /// Both the document and its saved entity arrive untyped and are converted to production
        /// types. Only the production entity id builds records; for any other EntityId the list
        /// stays empty, nothing is saved and true is returned.
        /// </summary>
        public bool ItemReasonFormAndSave(object DTO, object POCO, int ITReasonTag, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            CommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                List<ItemReasonDTO> lstItemReason = new List<ItemReasonDTO>();

                if (EntityId == EntityConstant.ObjectProduction)
                {
                    //Production
                    ProductionDTO NProduction = new ProductionDTO();
                    // The DTO supplies the reason data and the POCO supplies the stored ids. Both
                    // detail arrays are read with the same index, so their detail order must
                    // match.
                    NProduction = objCommonFunctionFrameDAL.ConvertObjecttoAny<ProductionDTO>(DTO);

                    Production objProduction = new Production();
                    objProduction = objCommonFunctionFrameDAL.ConvertObjecttoAny<Production>(POCO);

                    //Production Item Reason
                    int intCount = 1;
                    // intCount starts at 1 and advances once per detail reason, so lot reasons are
                    // numbered after them. For example, two detail reasons and one lot reason give
                    // that lot reason serial number 3. Detail reasons keep whatever serial number
                    // they already carry.
                    for (int intLoop = 0; intLoop < NProduction.ProductionDetailArray.Count; intLoop++)
                    {
                        if (NProduction.ProductionDetailArray[intLoop].ItemReasonArray.Count != 0)
                        {
                            for (int intReasonFillLoop = 0; intReasonFillLoop < NProduction.ProductionDetailArray[intLoop].ItemReasonArray.Count; intReasonFillLoop++)
                            {
                                // The header type, detail type and the two ids tie each reason to
                                // this production and its matching detail row.
                                NProduction.ProductionDetailArray[intLoop].ItemReasonArray[intReasonFillLoop].ObjectHeaderTypeId = EntityConstant.ObjectProduction;
                                NProduction.ProductionDetailArray[intLoop].ItemReasonArray[intReasonFillLoop].ObjectTypeId = EntityConstant.ObjectProductionDetail;
                                NProduction.ProductionDetailArray[intLoop].ItemReasonArray[intReasonFillLoop].ItemReasonObjectHeaderId = objProduction.Id;
                                NProduction.ProductionDetailArray[intLoop].ItemReasonArray[intReasonFillLoop].ItemReasonObjectId = objProduction.ProductionDetailArray[intLoop].Id;
                                NProduction.ProductionDetailArray[intLoop].ItemReasonArray[intReasonFillLoop].ItemReasonDocumentDate = NProduction.ProductionDate;
                                // The DTO object itself is added, so the stamped values are also
                                // visible on the caller's production DTO.
                                lstItemReason.Add(NProduction.ProductionDetailArray[intLoop].ItemReasonArray[intReasonFillLoop]);
                                intCount++;
                            }
                        }
                    }

                    // Each lot row with a reason becomes its own item-reason record rather than
                    // being attached to a detail.
                    if (NProduction.ProductionLotArray.Count != 0)
                    {
                        for (int intReasonFillLoop = 0; intReasonFillLoop < NProduction.ProductionLotArray.Count; intReasonFillLoop++)
                        {
                            // A ReasonId of -1 marks a lot row with no reason, and that row
                            // produces no record.
                            if (NProduction.ProductionLotArray[intReasonFillLoop].ReasonId != -1)
                            {
                                ItemReasonDTO objItemReason = new ItemReasonDTO();
                                // The lot lookup uses the item and SKU of the first detail and the
                                // user's work unit, so at least one detail must exist. If several
                                // lots match, the first returned row is used. If none match, LotId
                                // keeps its default value.
                                string StrLotCriteria = "select LOTID as LotId from TLOT where ITEMID=" + NProduction.ProductionDetailArray[0].ItemId.ToString() + " and SKUID=" + NProduction.ProductionDetailArray[0].SKUId.ToString() + " and OUID=" + LoginDTO.WorkOUId.ToString();
                                List<LotDTO> lstLotDTO = GenericDal.ExceuteSelectQuery<LotDTO>(StrLotCriteria, LoginDTO, -1, -1, null);
                                if (lstLotDTO.Count != 0)
                                {
                                    objItemReason.LotId = lstLotDTO[0].LotId;
                                }
                                objItemReason.BIZTransactionTypeId = NProduction.BIZTransactionTypeId;
                                objItemReason.ItemId = NProduction.ProductionDetailArray[0].ItemId;
                                objItemReason.SKUId = NProduction.ProductionDetailArray[0].SKUId;
                                objItemReason.ObjectHeaderTypeId = EntityConstant.ObjectProduction;
                                objItemReason.ObjectTypeId = EntityConstant.ObjectProductionDetail;
                                objItemReason.ItemReasonObjectHeaderId = objProduction.Id;
                                // Lot reasons always attach to the first detail row, whatever lot
                                // they came from.
                                objItemReason.ItemReasonObjectId = objProduction.ProductionDetailArray[0].Id;
                                objItemReason.ReasonId = NProduction.ProductionLotArray[intReasonFillLoop].ReasonId;
                                objItemReason.ItemReasonGoodQuantity = NProduction.ProductionLotArray[intReasonFillLoop].LotDetailGoodQuantity;
                                objItemReason.ItemReasonRejectedQuantity = NProduction.ProductionLotArray[intReasonFillLoop].LotDetailRejectedQuantity;
                                objItemReason.ItemReasonReworkQuantity = NProduction.ProductionLotArray[intReasonFillLoop].LotDetailReworkQuantity;
                                objItemReason.ItemReasonOtherQuantity = NProduction.ProductionLotArray[intReasonFillLoop].LotDetailOtherQuantity;
                                // Convert.ToInt16 throws an OverflowException once the counter
                                // passes 32767.
                                objItemReason.ItemReasonSlNo = Convert.ToInt16(intCount);
                                objItemReason.ItemReasonRemarks = NProduction.ProductionLotArray[intReasonFillLoop].Remarks;
                                lstItemReason.Add(objItemReason);
                                intCount++;
                            }
                        }
                    }
                }

                // save Item Reason
                if (lstItemReason.Count > 0)
                {
                    // CommitFlag records whether this method created the data-access object and so
                    // owns the commit.
                    int CommitFlag = 0;

                    if (GenericDal == null)
                    {
                        GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                        CommitFlag = 1;
                    }

                    AutoNumberDTO objItemReasonAutoNumber = new AutoNumberDTO();
                    // A single call reserves a block as large as the list, and ids are the start
                    // plus the index. For example, a start of 500 with three reasons gives ids
                    // 500, 501 and 502.
                    objItemReasonAutoNumber = GenericDal.GetNumber(lstItemReason.Count, "ITEMREASON", LoginDTO);

                    for (int intItemReasonLoop = 0; intItemReasonLoop < lstItemReason.Count; intItemReasonLoop++)
                    {
                        ItemReason ItemReasonPoco = new ItemReason();
                        ItemReasonPoco = objCommonFunctionFrameDAL.GenericConversionDToToPoco<ItemReason>(lstItemReason[intItemReasonLoop]);

                        ItemReasonPoco.Id = objItemReasonAutoNumber.StartNumber + intItemReasonLoop;

                        // Saving goes through whichever data-access object is in use, so a
                        // caller-supplied one keeps these inserts in its own transaction.
                        GenericDal.Save(ItemReasonPoco, LoginDTO);
                    }

                    if (CommitFlag == 1)
                    {
                        // A caller-supplied data-access object is left uncommitted, so the caller
                        // decides when the whole transaction is committed.
                        GenericDal.Commit();
                    }
                }
            }

            catch (Exception MMSaveException)
            {
                throw MMSaveException;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }
            // Every path that finishes returns true, and any failure reaches the caller as an
            // exception.
            return true;
        }

        /// <summary>
        /// Opens its own data-access object with a transaction begin requested and loads the
        /// ItemReason entities whose header type and header id both match. A failure rolls that
        /// transaction back before rethrowing.
        /// </summary>
        public IList<ItemReason> GetItemReason(int ObjectHeaderTypeId, int ObjectHeaderId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null;
            CommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string StrCriteria = "";

                // The flag is set on the caller's LoginDTO and stays set after this call returns.
                LoginDTO.IsTransactionBeginRequired = 1;
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                StrCriteria = @"Select 
            itemreason 
            from 
            ItemReason itemreason 
            where 1=1 and  
            itemreason.ObjectHeaderType.Id = :objectheadertypeid and itemreason.ObjectHeaderId = :objectheaderid 
";

                string[] StrNamedParam = { "objectheadertypeid", "objectheaderid" };
                object[] StrNamedValue = { ObjectHeaderTypeId, ObjectHeaderId };

                // The named values are merged into the query text here, and the resulting string
                // is passed on as the complete query.
                StrCriteria = objCommonFunctionFrameDAL.ChangedByNamedParam(StrCriteria, StrNamedParam, StrNamedValue);
                return GenericDal.GetGenericCriteriaLoadQuery<ItemReason>(
                                                         StrCriteria,
                                                         LoginDTO, -1, -1, null);

            }
            catch (Exception FrameEx)
            {
                // The null check covers a failure inside the constructor, before any data-access
                // object exists.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }

                throw FrameEx;
            }
            finally
            {
                GenericDal = null;
                objCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Writes the reasons attached to each material-movement detail. An AllocTag of 1 first
        /// deletes this head's stored reasons so that a re-save replaces them, and any other value
        /// only adds rows.
        /// </summary>
        public bool ItemReasonSaveForMM(MMHeadDTO MMHeadDTO, int AllocTag, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            CommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            AutoNumberDTO ANumber = new AutoNumberDTO();
            
            try
            {
                int CommitFlag = 0;

                if (GenericDal == null)
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    CommitFlag = 1;
                }
                if (AllocTag == 1)
                {
                    // The delete matches rows by the numeric header type written in the text. The
                    // rows inserted below use EntityConstant.ObjectMMHead, so this delete clears
                    // them only while the two values are equal.
                    string StrCriteria = "DELETE FROM TITEMREASON WHERE OBJECTHEADERTYPEID=-1899997952" +
                        " and OBJECTHEADERID=" + MMHeadDTO.MMHeadId.ToString();
                    // The delete runs on the same data-access object as the inserts, so both fall
                    // within one transaction.
                    GenericDal.ExceuteUpdateQuery(StrCriteria, LoginDTO, null);
                }

                // The caller's reason DTOs are changed in place before conversion, so the stamped
                // values remain on them afterwards.
                for (int intLoop = 0; intLoop < MMHeadDTO.MMDetailArray.Count; intLoop++)
                {
                    for (int intCount = 0; intCount < MMHeadDTO.MMDetailArray[intLoop].ItemReasonDTOArray.Count; intCount++)
                    {
                        MMHeadDTO.MMDetailArray[intLoop].ItemReasonDTOArray[intCount].BIZTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                        MMHeadDTO.MMDetailArray[intLoop].ItemReasonDTOArray[intCount].ObjectHeaderTypeId = EntityConstant.ObjectMMHead;
                        MMHeadDTO.MMDetailArray[intLoop].ItemReasonDTOArray[intCount].ObjectTypeId = EntityConstant.ObjectMMDetail;
                        MMHeadDTO.MMDetailArray[intLoop].ItemReasonDTOArray[intCount].ItemReasonObjectHeaderId = MMHeadDTO.MMHeadId;
                        MMHeadDTO.MMDetailArray[intLoop].ItemReasonDTOArray[intCount].ItemReasonObjectId = MMHeadDTO.MMDetailArray[intLoop].MMDetailId;
                        MMHeadDTO.MMDetailArray[intLoop].ItemReasonDTOArray[intCount].ItemId = MMHeadDTO.MMDetailArray[intLoop].ItemId;
                        MMHeadDTO.MMDetailArray[intLoop].ItemReasonDTOArray[intCount].SKUId = MMHeadDTO.MMDetailArray[intLoop].SKUId;
                        // The detail's good quantity overwrites the reason's own value. Rejected,
                        // rework and other quantities are left as the reason carries them.
                        MMHeadDTO.MMDetailArray[intLoop].ItemReasonDTOArray[intCount].ItemReasonGoodQuantity = MMHeadDTO.MMDetailArray[intLoop].MMDetailGoodQuantity;
                        MMHeadDTO.MMDetailArray[intLoop].ItemReasonDTOArray[intCount].ItemReasonDocumentDate = MMHeadDTO.MMHeadDate;

                        ItemReason ItemReasonPoco=new ItemReason();
                        ItemReasonPoco = objCommonFunctionFrameDAL.GenericConversionDToToPoco<ItemReason>(MMHeadDTO.MMDetailArray[intLoop].ItemReasonDTOArray[intCount]);

                        // One number is drawn per record, so n reasons make n calls to GetNumber.
                        // The production path reserves a single block instead.
                        ANumber = GenericDal.GetNumber(1, "ITEMREASON", LoginDTO);
                        ItemReasonPoco.Id = ANumber.StartNumber;

                        GenericDal.Save(ItemReasonPoco, LoginDTO);
                       
                    }
                }

                // As in the production save, the commit happens only when this method created the
                // data-access object.
                if (CommitFlag == 1)
                {
                    GenericDal.Commit();

                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }
            return true;
        }
        /// <summary>
        /// Follows the same steps as the material-movement save for inspection details. Here the
        /// delete filters by the EntityConstant.ObjectInspection value, the same value the inserted
        /// rows are stamped with.
        /// </summary>
        public bool ItemReasonSaveForInspection(InspectionDTO InspectionDTO, int AllocTag, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            CommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                int CommitFlag = 0;

                if (GenericDal == null)
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    CommitFlag = 1;
                }
                if (AllocTag == 1)
                {
                    // Header type and inspection id are both joined into the delete text, so only
                    // this inspection's rows are removed.
                    string StrCriteria = "DELETE FROM TITEMREASON WHERE OBJECTHEADERTYPEID=" + EntityConstant.ObjectInspection.ToString() +
                        " and OBJECTHEADERID=" + InspectionDTO.InspectionId.ToString();
                    GenericDal.ExceuteUpdateQuery(StrCriteria, LoginDTO, null);
                }

                // An inspection with no details, or details with empty reason lists, saves nothing
                // but still commits an owned data-access object.
                for (int intLoop = 0; intLoop < InspectionDTO.InspectionDetailArray.Count; intLoop++)
                {
                    for (int intCount = 0; intCount < InspectionDTO.InspectionDetailArray[intLoop].ItemReasonDTOArray.Count; intCount++)
                    {
                        InspectionDTO.InspectionDetailArray[intLoop].ItemReasonDTOArray[intCount].BIZTransactionTypeId = InspectionDTO.BizTransactionTypeId;
                        InspectionDTO.InspectionDetailArray[intLoop].ItemReasonDTOArray[intCount].ObjectHeaderTypeId = EntityConstant.ObjectInspection;
                        InspectionDTO.InspectionDetailArray[intLoop].ItemReasonDTOArray[intCount].ObjectTypeId = EntityConstant.ObjectInspectionDetail;
                        InspectionDTO.InspectionDetailArray[intLoop].ItemReasonDTOArray[intCount].ItemReasonObjectHeaderId = InspectionDTO.InspectionId;
                        InspectionDTO.InspectionDetailArray[intLoop].ItemReasonDTOArray[intCount].ItemReasonObjectId = InspectionDTO.InspectionDetailArray[intLoop].InspectionDetailId;
                        InspectionDTO.InspectionDetailArray[intLoop].ItemReasonDTOArray[intCount].ItemId = InspectionDTO.InspectionDetailArray[intLoop].ItemId;
                        // The SKU comes from the detail's SkuId property and is written to the
                        // reason's SKUId.
                        InspectionDTO.InspectionDetailArray[intLoop].ItemReasonDTOArray[intCount].SKUId = InspectionDTO.InspectionDetailArray[intLoop].SkuId;
                        InspectionDTO.InspectionDetailArray[intLoop].ItemReasonDTOArray[intCount].ItemReasonGoodQuantity = InspectionDTO.InspectionDetailArray[intLoop].InspectionDetailGoodQuantity;
                        InspectionDTO.InspectionDetailArray[intLoop].ItemReasonDTOArray[intCount].ItemReasonDocumentDate = InspectionDTO.InspectionDate;

                        AutoNumberDTO ANumber = new AutoNumberDTO();
                        // A fresh number is drawn for each reason just before its save, so ids
                        // follow the order of the details and their reasons.
                        ANumber = GenericDal.GetNumber(1, "ITEMREASON", LoginDTO);

                        ItemReason ItemReasonPoco=new ItemReason();
                        ItemReasonPoco = objCommonFunctionFrameDAL.GenericConversionDToToPoco<ItemReason>(InspectionDTO.InspectionDetailArray[intLoop].ItemReasonDTOArray[intCount]);

                        ItemReasonPoco.Id = ANumber.StartNumber;

                        GenericDal.Save(ItemReasonPoco, LoginDTO);

                    }
                }

                if (CommitFlag == 1)
                {
                    // The commit is reached only after every reason has been saved, so an
                    // exception partway through leaves an owned transaction uncommitted.
                    GenericDal.Commit();

                }

            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }
            return true;
        }
    }
}
