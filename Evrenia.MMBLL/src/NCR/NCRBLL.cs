/*
 * Saves NCR documents and reads NCR data back out as JSON strings for picklists, reports and a
 * derived material-movement document. Save does most of the work. It turns the incoming DTO into
 * an entity graph and reserves one block of numbers for the header, material and action rows. It
 * then applies the numbering and allocation rules of the document's transaction type and writes
 * the NCR with an event log entry. For a linked production document it can also post a stock
 * return, and finally it commits. Save and Delete work through a lazy-loading data-access object
 * that owns a transaction; Save can instead join a transaction the caller passes in, and then the
 * caller commits. The class has no fields, so each call builds its own data-access and helper
 * objects and nothing carries over between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.ServiceModel;

namespace Evrenia.MMBLL.NCR
{
    /// <summary>
    /// Has no fields. Every method creates its data-access, serializer and helper objects as locals
    /// and clears them in a finally block, so an instance holds no state between calls.
    /// </summary>
    public class NCRBLL : INCRBLL
    {
        /// <summary>
        /// Asks the NCR DAL for the picklist rows that match the criteria and returns them
        /// serialized as JSON. The DAL's two leading numeric arguments are passed as -1, -1. Any
        /// exception is rethrown to the caller, and no transaction is opened here.
        /// </summary>
        public string GetSelectListNCR(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericNhibernateFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            TalraVia.CustomCode.NCR.INCRDAL INCRDAL =new TalraVia.CustomCode.NCR.NCRDAL();

            System.Collections.Generic.IEnumerable<TalraVia.DTO.NCR.NCRPicklistDTO> NCRPicklist =null;
            try
            {
                // The JSON is built from the enumerable right away, inside the try, so any lazy
                // evaluation in the DAL result happens before the finally block clears the locals.
                NCRPicklist =INCRDAL.NcrPicklist(-1, -1, CriteriaDTO, LoginDTO);
                return ICommonFunctionFrameDAL.SerializeJson<IEnumerable<TalraVia.DTO.NCR.NCRPicklistDTO>>(NCRPicklist);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
               GenericNhibernateFrameDAL=null;
               ICommonFunctionFrameDAL = null;
               INCRDAL = null;
               NCRPicklist = null;
            }
        }
        /// <summary>
        /// Creates or updates an NCR with its material and action lines and returns the document
        /// number. If SameTransaction is null, the method opens its own transaction and commits it
        /// at the end. If a caller passes one in, every write, the stock-ledger posting and the
        /// allocation save run on it, and commit is left to the caller. The NCRDTO argument is
        /// modified: its NCRId, material ids and action ids are overwritten with the numbers
        /// assigned here.
        /// </summary>
        public string Save(TalraVia.DTO.NCR.NCRDTO NCRDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            Evrenia.AdminDAL.CustomeCode.VnoGeneration.IVnoGenerationDLL IVnoGenerationDLL = new Evrenia.AdminDAL.CustomeCode.VnoGeneration.VnoGenerationDLL();
            Evrenia.MMBLL.Allocation.IMAllocationLibBLL IMAllocationLibBLL = new Evrenia.MMBLL.Allocation.MAllocationLibBLL();
            TalraVia.CustomCode.NCR.INCRDAL INCRDAL = new TalraVia.CustomCode.NCR.NCRDAL();
            Evrenia.MMBLL.Stock.IStockLedgerBLL IStockLedgerBLL = new Evrenia.MMBLL.Stock.StockLedgerBLL();
            Evrenia.MMBLL.Allocation.IAllocationLib IAllocationLib = new Evrenia.MMBLL.Allocation.AllocationLib();
            Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO.IFillFrameDLLEventLogDTO IFillEventLogDTO = new Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO.FillFrameDLLEventLogDTO();

            try
            {
                Int32 Count = 1;

                // The three-argument constructor opens a transaction owned by this call. A
                // passed-in object is used as is, so this method's writes join whatever the caller
                // has already done on it.
                if (SameTransaction == null) { GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false); }
                else { GenericNhibernateLazyLoadingFrameDAL = SameTransaction; }
                // Converts the header DTO into the persistent entity. The material list it
                // produces is thrown away on the next line, so the child graph is rebuilt from the
                // DTO only after fresh ids have been written into it.
                TalraVia.Poco.NCR NCR = ICommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.NCR>(NCRDTO);
                NCR.NCRMaterialArray = new List<TalraVia.Poco.NCRMaterial>();
                // oldId is captured before any id is assigned. Zero here later selects the insert
                // branch, and any other value selects the update branch.
                int oldId = NCR.Id;

                // The size of the reserved block is 2M + A, where M is the number of materials and
                // A the total number of actions. Count starts at M, then adds one per material and
                // one per action. Example: two materials with 3 and 1 actions give 2 + 2 + 3 + 1 =
                // 8.
                Count = NCRDTO.NCRMaterialArray.Count;
                for (int i = 0; i < NCRDTO.NCRMaterialArray.Count; i++)
                {
                    Count = Count + 1;
                    for (int j = 0; j < NCRDTO.NCRMaterialArray[i].NCRActionArray.Count; j++)
                    {
                        Count = Count + 1;
                    }
                }

                // Reserves Count numbers from the "NCR" series within the current transaction;
                // StartNumber is the first of them. Child ids below are offsets from StartNumber,
                // for new and existing documents alike, so an update also takes a fresh block.
                Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoNumberDTO = GenericNhibernateLazyLoadingFrameDAL.GetNumber(Count, "NCR", LoginDTO);
                // For a new NCR, the header's Id and ObjectId both take the first reserved number.
                // It is written back to the DTO so the event log, the allocation save and the
                // caller all see the new id.
                if (NCR.Id == 0) { NCR.Id = AutoNumberDTO.StartNumber; NCR.ObjectId = AutoNumberDTO.StartNumber; NCRDTO.NCRId = NCR.Id; }
                // The framework fills its standard fields on the entity for the "NCR" object and
                // returns it. The returned instance replaces NCR, and every later step works on
                // it.
                NCR = GenericNhibernateLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.NCR>("NCR", NCR, LoginDTO, true);

                // IdOffset counts the materials and actions already numbered. ActionCount is the
                // number of actions seen on the current material and is reset for each one.
                int IdOffset = 0; int ActionCount = 0;
                for (int i = 0; i < NCRDTO.NCRMaterialArray.Count; i++)
                {
                    // Ids are written into the material DTO before conversion, so the entity built
                    // from it already carries the header id and its own new id.
                    NCRDTO.NCRMaterialArray[i].NCRId = NCR.Id;
                    // Material id = StartNumber + IdOffset + i + 1. With StartNumber 100 and
                    // actions 3 and 1: material 0 gets 101 and its actions 102 to 104. IdOffset
                    // then becomes 4, so material 1 gets 100 + 4 + 1 + 1 = 106 and its action 107.
                    // Because i is added on top of IdOffset, one number is skipped before each
                    // later material. The highest offset used, 2M + A − 1, is 7 here, inside the 8
                    // reserved.
                    NCRDTO.NCRMaterialArray[i].NCRMaterialId = AutoNumberDTO.StartNumber + IdOffset + i + 1;
                    TalraVia.Poco.NCRMaterial NCRMaterial = ICommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.NCRMaterial>(NCRDTO.NCRMaterialArray[i]);

                    // IdOffset is raised for the material itself before its actions are numbered,
                    // so the first action id lands one above the material id.
                    IdOffset = IdOffset + 1; ActionCount = 0; IList<TalraVia.Poco.NCRAction> NCRActionArray = new List<TalraVia.Poco.NCRAction>();
                    for (int k = 0; k < NCRDTO.NCRMaterialArray[i].NCRActionArray.Count; k++)
                    {
                        // Each action DTO gets its parent's material id and NCR id, then its own
                        // id StartNumber + IdOffset + i + k + 1. For k = 0 this is the material id
                        // plus one.
                        NCRDTO.NCRMaterialArray[i].NCRActionArray[k].NCRMaterialId = NCRDTO.NCRMaterialArray[i].NCRMaterialId;
                        NCRDTO.NCRMaterialArray[i].NCRActionArray[k].NCRId = NCRDTO.NCRMaterialArray[i].NCRId;
                        NCRDTO.NCRMaterialArray[i].NCRActionArray[k].NCRActionId = AutoNumberDTO.StartNumber + IdOffset + i + k + 1;

                        TalraVia.Poco.NCRAction NCRAction = ICommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.NCRAction>(NCRDTO.NCRMaterialArray[i].NCRActionArray[k]);
                        // Each converted action points back at the converted material entity, not
                        // at a DTO. The entity graph saved below is therefore linked in both
                        // directions: the material holds its action list, and each action holds
                        // its material.
                        NCRAction.NCRMaterial = NCRMaterial;
                        NCRActionArray.Add(NCRAction);
                        ActionCount = k + 1;
                    }
                    // IdOffset moves past this material's actions. For a material with no actions,
                    // ActionCount stays 0, so only the material's own slot was counted.
                    IdOffset = IdOffset + ActionCount; NCRMaterial.NCRActionArray = NCRActionArray;
                    // The rebuilt material, with its action list, is attached to the header. This
                    // list is what Save or SaveOrUpdateGeneric writes and what the stock-return
                    // loop below walks.
                    NCR.NCRMaterialArray.Add(NCRMaterial);
                   
                }

                // Loads the document's transaction type by id. Its flags control number
                // generation, allocation and the pending-posting check. Later code reads entry [0]
                // directly, so when no row matches, an exception is raised there and handled by
                // the catch, which rolls back.
                IList<Evrenia.AdminDAL.Poco.BIZTransactionType> TransactionTypeList = GenericNhibernateLazyLoadingFrameDAL.GetCondition<Evrenia.AdminDAL.Poco.BIZTransactionType>("Id", NCR.BIZTransactionType.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, 0, 0, null);

                // Insert path: optional number generation, allocation, then an insert through Save
                // with an event log entry.
                if (oldId == 0)
                {
                    if (TransactionTypeList.Count > 0)
                    {

                        //NONumber Creation
                        if(TransactionTypeList[0].NOGenerationType==0)
                        {
                            // A number is generated only when the transaction type's
                            // NOGenerationType is 0 and the incoming number is an empty string, so
                            // a number supplied by the caller is kept. GetNextVno gets the
                            // transaction type, the document date and the current transaction, so
                            // the number is rolled back with everything else if the save fails.
                            if(NCR.Number=="")
                            NCR.Number = IVnoGenerationDLL.GetNextVno(NCR.BIZTransactionType.Id, NCR.Date, LoginDTO, GenericNhibernateLazyLoadingFrameDAL);
                        }
                    }

                    //Allocation

                    if (TransactionTypeList[0].IsAllocation == 0)
                    {
                        // With IsAllocation 0 and AllocationNature 0, a new allocation is created
                        // for the NCR: the id is first cleared to 0, then replaced by the id
                        // MAllocationSaveNCR returns. The entity saved below references that id.
                        if (TransactionTypeList[0].AllocationNature == 0)
                        {
                            NCR.Allocation.Id = 0;
                            NCR.Allocation.Id = IMAllocationLibBLL.MAllocationSaveNCR(NCR, TransactionTypeList[0], Evrenia.FrameworkDAL.Constant.EntityConstant.MNCR, LoginDTO, GenericNhibernateLazyLoadingFrameDAL);
                        }
                        else if (TransactionTypeList[0].AllocationNature == 1)
                        {
                            // For AllocationNature 1, the allocation id stays as it came from the
                            // DTO.
                            if (NCR.Allocation.Id != -1 || NCR.Allocation.Id != 0)
                            {
                                NCR.Allocation.Id = NCR.Allocation.Id;
                            }
                        }
                    }
                    Evrenia.FrameworkDAL.DTO.Event.EventLogDTO EventLogDTOPoco = new Evrenia.FrameworkDAL.DTO.Event.EventLogDTO();
                    string OldValue = "";
                    // The log's old-value field receives the DTO serialized after id assignment,
                    // so it records the header, material and action ids given above.
                    OldValue = ICommonFunctionFrameDAL.SerializeJson<TalraVia.DTO.NCR.NCRDTO>(NCRDTO);
                

                    // FillEventLog builds the log entry from the NCR number, transaction type,
                    // user, machine IP and new NCR id. Save then inserts the entity graph together
                    // with that entry in the same transaction.
                    EventLogDTOPoco = IFillEventLogDTO.FillEventLog("Save NCR with NCR Number: " + NCR.Number, "", NCRDTO.BIZTransactionTypeId, LoginDTO.UserId, "", "", OldValue, LoginDTO.MachineIP, Evrenia.FrameworkDAL.Constant.SPConstant.EventLogEvents.SPAdd, -1, -1, NCRDTO.NCRId, -1, LoginDTO.WorkOUId, LoginDTO);
                    GenericNhibernateLazyLoadingFrameDAL.Save(NCR, LoginDTO, EventLogDTOPoco);
                }
                else
                {
                    // Update path: the statement DeleteNCRDetail builds for this NCR id runs first
                    // and removes the stored detail rows. The materials and actions rebuilt above,
                    // which carry newly reserved ids, then take their place when the header is
                    // saved.
                    string DeleteConstinString = INCRDAL.DeleteNCRDetail(NCR.Id);
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(DeleteConstinString, LoginDTO, null);
                    //Update Allocation
                    if (TransactionTypeList[0].IsAllocation == 0)
                    {
                        // On update, MAllocationSaveNCR gets the allocation id as received. Unlike
                        // the insert path, it is not reset to 0 first.
                        if (TransactionTypeList[0].AllocationNature == 0)
                        {
                            NCR.Allocation.Id = IMAllocationLibBLL.MAllocationSaveNCR(NCR, TransactionTypeList[0], Evrenia.FrameworkDAL.Constant.EntityConstant.MNCR, LoginDTO, GenericNhibernateLazyLoadingFrameDAL);
                        }
                        else if (TransactionTypeList[0].AllocationNature == 1)
                        {
                            // As on insert, AllocationNature 1 leaves the allocation id untouched.
                            if (NCR.Allocation.Id != -1 || NCR.Allocation.Id != 0)
                            {
                                NCR.Allocation.Id = NCR.Allocation.Id;
                            }
                        }
                    }



                    Evrenia.FrameworkDAL.DTO.Event.EventLogDTO EventLogDTOPoco = new Evrenia.FrameworkDAL.DTO.Event.EventLogDTO();
                    string OldValue = "";
                    OldValue = ICommonFunctionFrameDAL.SerializeJson<TalraVia.DTO.NCR.NCRDTO>(NCRDTO);
                    // The update entry uses the same event constant as the insert entry; only the
                    // message text says "Update". The serialized DTO again records the ids
                    // assigned in this call.
                    EventLogDTOPoco = IFillEventLogDTO.FillEventLog("Update NCR with NCR Number: " + NCR.Number, "", NCRDTO.BIZTransactionTypeId, LoginDTO.UserId, "", "", OldValue, LoginDTO.MachineIP, Evrenia.FrameworkDAL.Constant.SPConstant.EventLogEvents.SPAdd, -1, -1, NCRDTO.NCRId, -1, LoginDTO.WorkOUId, LoginDTO);
                    // SaveOrUpdateGeneric writes the existing header and the rebuilt child rows
                    // with the event log entry.
                    GenericNhibernateLazyLoadingFrameDAL.SaveOrUpdateGeneric(NCR, LoginDTO, EventLogDTOPoco);
                }
                // ProductionStockReturned keeps the production stock return to at most one posting
                // per save, even when several materials carry a qualifying action. The first
                // qualifying material's id becomes the ledger detail id.
                bool ProductionStockReturned = false;
                if (NCR.NCRMaterialArray.Count != 0)
                {
                    for (int i = 0; i < NCR.NCRMaterialArray.Count; i++)
                    {

                        if (NCR.NCRMaterialArray[i].NCRActionArray.Count != 0)
                        {
                            for (int k = 0; k < NCR.NCRMaterialArray[i].NCRActionArray.Count; k++)
                            {
                                // The stock return is triggered only by an action with Nature 0
                                // and ActionType 5, on an NCR whose ObjectTypeId equals the
                                // constant checked next. In that case NCRObjectId is read as a
                                // ProductionDetail id.
                                if (NCR.NCRMaterialArray[i].NCRActionArray[k].Nature == 0)
                                {
                                    if (NCR.NCRMaterialArray[i].NCRActionArray[k].ActionType == 5)
                                    {
                                        if (NCRDTO.ObjectTypeId == -1399999705 && !ProductionStockReturned)
                                        {
                                            // Looks up the production detail by NCRObjectId. If
                                            // none is found, a validation exception naming the
                                            // document number is thrown, and the outer catch rolls
                                            // the whole save back.
                                            IList<TalraVia.Poco.ProductionDetail> ProductionDetailList = GenericNhibernateLazyLoadingFrameDAL.GetCondition<TalraVia.Poco.ProductionDetail>("Id", NCRDTO.NCRObjectId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, 0, 0, null);
                                           if(ProductionDetailList.Count==0){
                                               throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.ValidationFaliedException("Production document is not found please check the document number."+NCRDTO.NCRDocumentNumber);
                                           }

                                            // Collects the ledger entries for this return: one for
                                            // the produced item and one for each qualifying
                                            // consumed item. StockLedgerSave posts them all in one
                                            // call.
                                            List<TalraVia.DTO.Stock.StockLedgerDTO> StockLedgerDTOList = new List<TalraVia.DTO.Stock.StockLedgerDTO>();

                                            // Produced-item entry: a stock-in of the production
                                            // detail's rejected quantity into the production's
                                            // destination store (ToStore). It is dated and
                                            // numbered after the NCR and references the production
                                            // document's number and date.
                                            TalraVia.DTO.Stock.StockLedgerDTO StockLedgerDTO = new TalraVia.DTO.Stock.StockLedgerDTO();

                                            StockLedgerDTO.ObjectDetailTypeId = -1399999605;
                                            StockLedgerDTO.StockLedgerObjectDetailId = NCR.NCRMaterialArray[i].Id;
                                            StockLedgerDTO.StockLedgerStockLedgerNumber = NCR.Number;
                                            StockLedgerDTO.StockLedgerStockLedgerDate = NCR.DocumentDate;
                                            StockLedgerDTO.StockLedgerReferenceNumber = ProductionDetailList[0].Production.Number;
                                            StockLedgerDTO.StockLedgerReferenceDate = ProductionDetailList[0].Production.ReferenceDate;
                                            StockLedgerDTO.OUId = LoginDTO.WorkOUId;
                                            // The working organization unit is loaded once here.
                                            // Its currency is reused by every component entry
                                            // built below.
                                            Evrenia.AdminDAL.Poco.OrganizationUnit OrganizationUnitDTO = GenericNhibernateLazyLoadingFrameDAL.Get<Evrenia.AdminDAL.Poco.OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO);
                                            StockLedgerDTO.CurrencyId = OrganizationUnitDTO.Currency.Id;
                                            StockLedgerDTO.BizTransactionTypeId = NCR.BIZTransactionType.Id;
                                            StockLedgerDTO.ObjectTypeId = Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectProduction;
                                            StockLedgerDTO.StockLedgerObjectId =NCR.Id;
                                            StockLedgerDTO.StockLedgerLocationType = Evrenia.FrameworkDAL.Constant.MMIMappingConstant.Store;
                                            StockLedgerDTO.PartyBranchId = -1;
                                            StockLedgerDTO.StoreId = ProductionDetailList[0].Production.ToStore.Id;
                                            StockLedgerDTO.WorkCenterId = -1;
                                            StockLedgerDTO.ItemId = ProductionDetailList[0].Item.Id;
                                            StockLedgerDTO.SKUId = ProductionDetailList[0].SKU.Id;

                                            StockLedgerDTO.StockLedgerStockPostType = Evrenia.FrameworkDAL.Constant.MMIMappingConstant.StockIn;
                                            // The conversion factor is 1, so every quantity field
                                            // equals the rejected quantity. With 12 rejected,
                                            // transaction, good, actual, stock and old quantities
                                            // are all 12, and the rejected, rework and other
                                            // quantities are 0.
                                            StockLedgerDTO.StockLedgerTransactionQuantity = ProductionDetailList[0].RejectedQuantity;
                                            StockLedgerDTO.StockLedgerGoodQuantity = ProductionDetailList[0].RejectedQuantity;
                                            StockLedgerDTO.StockLedgerTransactionActualQuantity = ProductionDetailList[0].RejectedQuantity;
                                            StockLedgerDTO.UOMId = ProductionDetailList[0].Item.StockUOM.Id;
                                            StockLedgerDTO.StockLedgerConversionFactor = 1;
                                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * ProductionDetailList[0].RejectedQuantity;
                                            StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * ProductionDetailList[0].RejectedQuantity;
                                            StockLedgerDTO.StockLedgerWeight = 1;
                                            StockLedgerDTO.StockLedgerPackQuantity = 0;
                                            StockLedgerDTO.AllocationId = ProductionDetailList[0].Allocation.Id;
                                            StockLedgerDTO.TransactionUOMId = ProductionDetailList[0].Item.StockUOM.Id;
                                            StockLedgerDTO.StockLedgerOldQuantity = ProductionDetailList[0].RejectedQuantity;
                                            StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                            StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                            StockLedgerDTO.StockLedgerOtherQuantity = 0;

                                            //Posted Cost
                                            TalraVia.CustomCode.Stock.StockLedgerDAL StockLedgerDALControl = new TalraVia.CustomCode.Stock.StockLedgerDAL();
                                            // Posted-cost lookup for the produced item: item, SKU
                                            // and working OU filters, all joined with AND inside
                                            // one AND section.
                                            List<Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO> ListAttributesCriteriaDTO = new List<Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO>();
                                            List<Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO> ListSectionCriteriaDTO = new List<Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO>();
                                            Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO();
                                            Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO AttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();

                                            IList<TalraVia.Poco.ProductCost> ProductCostList = new List<TalraVia.Poco.ProductCost>();
                                                

                                            AttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                                            AttributesCriteriaDTO.FieldName = "ItemId";
                                            AttributesCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                                            AttributesCriteriaDTO.FieldValue = ProductionDetailList[0].Item.Id;
                                            AttributesCriteriaDTO.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                                            ListAttributesCriteriaDTO.Add(AttributesCriteriaDTO);

                                            AttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                                            AttributesCriteriaDTO.FieldName = "SKUId";
                                            AttributesCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                                            AttributesCriteriaDTO.FieldValue = ProductionDetailList[0].SKU.Id;
                                            AttributesCriteriaDTO.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                                            ListAttributesCriteriaDTO.Add(AttributesCriteriaDTO);

                                            AttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                                            AttributesCriteriaDTO.FieldName = "OUId";
                                            AttributesCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                                            AttributesCriteriaDTO.FieldValue = LoginDTO.WorkOUId;
                                            AttributesCriteriaDTO.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                                            ListAttributesCriteriaDTO.Add(AttributesCriteriaDTO);

                                            Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO SectionCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO();
                                            SectionCriteriaDTO.AttributesCriteriaList = ListAttributesCriteriaDTO;
                                            SectionCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.SectionOperationType.AND;
                                            ListSectionCriteriaDTO.Add(SectionCriteriaDTO);
                                            
                                            CriteriaDTO.SectionCriteriaList = ListSectionCriteriaDTO;
                                                
                                            // Only the first returned cost row is used. With
                                            // MaterialCost 4.5 and good quantity 12, rate and
                                            // posted cost are 4.5 and posted value is 54. When no
                                            // row comes back, rate, cost and value are left unset.
                                            ProductCostList = StockLedgerDALControl.GetPostedCost(CriteriaDTO, LoginDTO);
                                            if (ProductCostList.Count > 0)
                                            {
                                                StockLedgerDTO.StockLedgerRate = ProductCostList[0].MaterialCost;
                                                StockLedgerDTO.StockLedgerPostedCost = ProductCostList[0].MaterialCost;
                                                StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                            }

                                            // The produced-item entry is posted only when the
                                            // production's IsStockPost differs from
                                            // StockPostedNone. The cost lookup above runs either
                                            // way.
                                            if (ProductionDetailList[0].Production.IsStockPost != Evrenia.FrameworkDAL.Constant.MMIMappingConstant.StockPostedNone)
                                            {
                                                StockLedgerDTOList.Add(StockLedgerDTO);
                                            }

                                            // Loads the items consumed by that production detail;
                                            // each one yields a candidate ledger entry.
                                            IList<TalraVia.Poco.ProductionItems> ProductionItemsList = GenericNhibernateLazyLoadingFrameDAL.GetCondition<TalraVia.Poco.ProductionItems>("ProductionDetail.Id", ProductionDetailList[0].Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, 0, 0, null);
                                            if (ProductionItemsList.Count != 0)
                                            {
                                                for (int m = 0; m < ProductionItemsList.Count; m++)
                                                {
                                                    TalraVia.DTO.Stock.StockLedgerDTO StockLedgerItemDTO = new TalraVia.DTO.Stock.StockLedgerDTO();
                                                    // Component entry: stock post type 0 against the
                                                    // production's source store (FromStore) for the
                                                    // component's good quantity. It is linked to the
                                                    // same NCR material and reference document as the
                                                    // produced-item entry.
                                                    StockLedgerItemDTO.ObjectDetailTypeId = -1399999602;
                                                    StockLedgerItemDTO.StockLedgerObjectDetailId = NCR.NCRMaterialArray[i].Id;
                                                    StockLedgerItemDTO.StockLedgerStockLedgerNumber = NCR.Number;
                                                    StockLedgerItemDTO.StockLedgerStockLedgerDate = NCR.DocumentDate;
                                                    StockLedgerItemDTO.StockLedgerReferenceNumber = ProductionDetailList[0].Production.Number;
                                                    StockLedgerItemDTO.StockLedgerReferenceDate = ProductionDetailList[0].Production.ReferenceDate;
                                                    StockLedgerItemDTO.OUId = LoginDTO.WorkOUId;
                                                    StockLedgerItemDTO.CurrencyId = OrganizationUnitDTO.Currency.Id;
                                                    StockLedgerItemDTO.BizTransactionTypeId = NCR.BIZTransactionType.Id;
                                                    StockLedgerItemDTO.ObjectTypeId = -1399999605;
                                                    StockLedgerItemDTO.StockLedgerObjectId = NCR.Id;
                                                    StockLedgerItemDTO.StockLedgerLocationType = Evrenia.FrameworkDAL.Constant.MMIMappingConstant.Store;
                                                    StockLedgerItemDTO.PartyBranchId = -1;
                                                    StockLedgerItemDTO.StoreId = ProductionDetailList[0].Production.FromStore.Id;
                                                    StockLedgerItemDTO.WorkCenterId = -1;
                                                    StockLedgerItemDTO.ItemId = ProductionItemsList[m].Item.Id;
                                                    StockLedgerItemDTO.SKUId = ProductionItemsList[m].SKU.Id;

                                                    StockLedgerItemDTO.StockLedgerStockPostType = 0;
                                                    StockLedgerItemDTO.StockLedgerTransactionQuantity = ProductionItemsList[m].GoodQuantity;
                                                    StockLedgerItemDTO.StockLedgerGoodQuantity = ProductionItemsList[m].GoodQuantity;
                                                    StockLedgerItemDTO.StockLedgerTransactionActualQuantity = ProductionItemsList[m].GoodQuantity;
                                                    StockLedgerItemDTO.UOMId = ProductionItemsList[m].Item.StockUOM.Id;
                                                    StockLedgerItemDTO.StockLedgerConversionFactor = 1;
                                                    // Multiplies by the produced-item entry's conversion
                                                    // factor, which is 1, so stock and actual quantity
                                                    // equal the component's good quantity.
                                                    StockLedgerItemDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * ProductionItemsList[m].GoodQuantity;
                                                    StockLedgerItemDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * ProductionItemsList[m].GoodQuantity;
                                                    StockLedgerItemDTO.StockLedgerWeight = 1;
                                                    StockLedgerItemDTO.StockLedgerPackQuantity = 0;
                                                    StockLedgerItemDTO.AllocationId = ProductionDetailList[0].Allocation.Id;
                                                    StockLedgerItemDTO.TransactionUOMId = ProductionItemsList[m].Item.StockUOM.Id;
                                                    StockLedgerItemDTO.StockLedgerOldQuantity = ProductionItemsList[m].GoodQuantity;
                                                    StockLedgerItemDTO.StockLedgerRejectedQuantity = 0;
                                                    StockLedgerItemDTO.StockLedgerReworkQuantity = 0;
                                                    StockLedgerItemDTO.StockLedgerOtherQuantity = 0;

                                                    //Posted Cost
                                                    TalraVia.CustomCode.Stock.StockLedgerDAL StockLedgerItemDALControl = new TalraVia.CustomCode.Stock.StockLedgerDAL();
                                                    // Posted-cost filter for this component, built the
                                                    // same way as the produced item's: item, SKU and
                                                    // working OU, joined with AND.
                                                    List<Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO> ListItemAttributesCriteriaDTO = new List<Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO>();
                                                    List<Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO> ListItemSectionCriteriaDTO = new List<Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO>();
                                                    Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO ItemCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO();
                                                    Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO ItemAttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                                                    IList<TalraVia.Poco.ProductCost> ItemProductCostList = new List<TalraVia.Poco.ProductCost>();

                                                    ItemAttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                                                    ItemAttributesCriteriaDTO.FieldName = "ItemId";
                                                    ItemAttributesCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                                                    ItemAttributesCriteriaDTO.FieldValue = ProductionItemsList[m].Item.Id;
                                                    ItemAttributesCriteriaDTO.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                                                    ListItemAttributesCriteriaDTO.Add(ItemAttributesCriteriaDTO);

                                                    ItemAttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                                                    ItemAttributesCriteriaDTO.FieldName = "SKUId";
                                                    ItemAttributesCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                                                    ItemAttributesCriteriaDTO.FieldValue = ProductionItemsList[m].SKU.Id;
                                                    ItemAttributesCriteriaDTO.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                                                    ListItemAttributesCriteriaDTO.Add(ItemAttributesCriteriaDTO);

                                                    ItemAttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                                                    ItemAttributesCriteriaDTO.FieldName = "OUId";
                                                    ItemAttributesCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                                                    ItemAttributesCriteriaDTO.FieldValue = LoginDTO.WorkOUId;
                                                    ItemAttributesCriteriaDTO.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                                                    ListItemAttributesCriteriaDTO.Add(ItemAttributesCriteriaDTO);

                                                    Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO ItemSectionCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO();
                                                    ItemSectionCriteriaDTO.AttributesCriteriaList = ListItemAttributesCriteriaDTO;
                                                    ItemSectionCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.SectionOperationType.AND;
                                                    ListItemSectionCriteriaDTO.Add(ItemSectionCriteriaDTO);

                                                    ItemCriteriaDTO.SectionCriteriaList = ListItemSectionCriteriaDTO;

                                                    // The component's cost is read into ProductCostList
                                                    // through the DAL instance made for the produced
                                                    // item. The first row's MaterialCost sets rate and
                                                    // cost, and value is cost times good quantity.
                                                    ProductCostList = StockLedgerDALControl.GetPostedCost(ItemCriteriaDTO, LoginDTO);
                                                    if (ProductCostList.Count > 0)
                                                    {
                                                        StockLedgerItemDTO.StockLedgerRate = ProductCostList[0].MaterialCost;
                                                        StockLedgerItemDTO.StockLedgerPostedCost = ProductCostList[0].MaterialCost;
                                                        StockLedgerItemDTO.StockLedgerPostedValue = StockLedgerItemDTO.StockLedgerPostedCost * StockLedgerItemDTO.StockLedgerGoodQuantity;
                                                    }

                                                    // A component entry is posted only when the
                                                    // production is stock-posted and the component's
                                                    // StockPostType is 1 or 4. Other entries are built
                                                    // and then dropped.
                                                    if (ProductionDetailList[0].Production.IsStockPost != Evrenia.FrameworkDAL.Constant.MMIMappingConstant.StockPostedNone)
                                                    {
                                                        if (ProductionItemsList[m].StockPostType == 1 || ProductionItemsList[m].StockPostType == 4)
                                                        {
                                                            StockLedgerDTOList.Add(StockLedgerItemDTO);
                                                        }
                                                    }
                                                }
                                            }

                                            // Posts every collected entry inside the current
                                            // transaction, so a ledger failure rolls back the NCR
                                            // save as well. The list is passed even when neither
                                            // the produced item nor any component qualified.
                                            IStockLedgerBLL.StockLedgerSave(NCRDTO.BIZTransactionTypeId, StockLedgerDTOList, LoginDTO, GenericNhibernateLazyLoadingFrameDAL, false);
                                            // Set after posting, so later qualifying actions in
                                            // the same save skip the return.
                                            ProductionStockReturned = true;
                                        }
                                    }
                                }
                            }
                        }

                    }
                }

                // The allocation is saved unless PendingPosting is non-default and IsPendingPost
                // is not No. AllocationSave receives oldId so it can tell a newly inserted NCR
                // from an updated one.
                if (TransactionTypeList[0].PendingPosting == Evrenia.FrameworkDAL.Constant.SPConstant.PendingPostingTypes.Default || TransactionTypeList[0].IsPendingPost == Evrenia.FrameworkDAL.Constant.MMSetConstant.YesOrNO.No)
                {
                    IAllocationLib.AllocationSave<TalraVia.DTO.NCR.NCRDTO>(NCRDTO, oldId, Evrenia.FrameworkDAL.Constant.EntityConstant.MNCR, LoginDTO, GenericNhibernateLazyLoadingFrameDAL);
                }
                // Commits only when this method opened the transaction. With a shared transaction,
                // nothing written here is durable until the caller commits.
                if (SameTransaction == null) { GenericNhibernateLazyLoadingFrameDAL.Commit(); }

                // Returns the NCR number: either the one supplied by the caller or the one
                // generated above.
                return NCR.Number;
            }
            catch (Exception ex)
            {
                // Also runs on a shared transaction, so a failure here undoes whatever the caller
                // had already done on it. The exception is rethrown afterwards.
                if (GenericNhibernateLazyLoadingFrameDAL != null) { GenericNhibernateLazyLoadingFrameDAL.Rollback(); }
                throw ex;
            }
            finally
            {

                GenericNhibernateLazyLoadingFrameDAL = null;
                ICommonFunctionFrameDAL = null;
                IVnoGenerationDLL = null;
                IMAllocationLibBLL = null;
                INCRDAL = null;
                IStockLedgerBLL = null;
                IFillEventLogDTO = null;
            }
        }
        /// <summary>
        /// Deletes the NCR with the given id in its own transaction and commits. On any failure it
        /// rolls back and rethrows, so the method returns true or throws and never returns false.
        /// </summary>
        public bool Delete(int NCRId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                GenericNhibernateLazyLoadingFrameDAL.Delete<TalraVia.Poco.NCR>(NCRId, LoginDTO, null);
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null) { GenericNhibernateLazyLoadingFrameDAL.Rollback(); }
                throw ex;

            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns the NCR DAL's document picklist for the given criteria as a JSON array. No
        /// transaction is opened.
        /// </summary>
        public string GetDocumentId(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                TalraVia.CustomCode.NCR.INCRDAL INCRDAL = new TalraVia.CustomCode.NCR.NCRDAL();
                IList<TalraVia.DTO.NCR.DoumentPicklistDTO> DocumentIdDTO = INCRDAL.GetDocumentId(CriteriaDTO, LoginDTO);
                return ICommonFunctionFrameDAL.SerializeJson<IList<TalraVia.DTO.NCR.DoumentPicklistDTO>>(DocumentIdDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// When Count is false, returns the report rows as JSON, with FirstNumber and MaxResult
        /// passed through to the DAL. When Count is true, the DAL is called in its count form and
        /// only the first row's NumberOfRecords is returned, as plain text such as "42" rather than
        /// JSON.
        /// </summary>
        public string GetNCRReportDetails(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                string JsonConvertedList = "";
               TalraVia.CustomCode.NCR.INCRDAL INCRDAL = new TalraVia.CustomCode.NCR.NCRDAL();
                if (Count == false)
                {
                    List<TalraVia.DTO.NCR.NCRReportDTO> NCRReportList = INCRDAL.GetNCRReportDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    JsonConvertedList = ICommonFunctionFrameDAL.SerializeJson<List<TalraVia.DTO.NCR.NCRReportDTO>>(NCRReportList);
                }
                else
                {
                    List<TalraVia.DTO.NCR.NCRReportDTO> NCRReportList = INCRDAL.GetNCRReportDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // If the count call returns no rows, reading [0] throws, and the exception
                    // reaches the caller.
                    JsonConvertedList = NCRReportList[0].NumberOfRecords.ToString();
                }
                return JsonConvertedList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Finds the item's BOM whose ToDate equals the fixed date literal in the query, explodes
        /// it for the given quantity, and keeps only rows whose ChildItemOrTemplate is "I". Returns
        /// an empty list when no BOM matches. When several match, only the first one's version name
        /// and id are used.
        /// </summary>
        private List<TalraVia.DTO.BOM.BOMItemDetailDTO> BOMItemDetail(int ItemId, double Quantity, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {

            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                string HqlQuery = " ";
                GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                List<TalraVia.DTO.BOM.BOMItemDetailDTO> BOMItemDetailList = new List<TalraVia.DTO.BOM.BOMItemDetailDTO>();

                 // HQL over the BOM entity. The :itemid placeholder is replaced by
                 // ChangedByNamedParam before the query runs, so the text passed to
                 // GetGenericCriteriaLoadQuery already holds the value.
                 HqlQuery = @"select 
                bom
            from 
                BOM bom
                where 1=1 and bom.BOMProductionItem.Id=:itemid  and bom.ToDate='9999-12-31 00:00:00.000' 
";
                 string[] strCriParamName = { "itemid" };
                 Object[] objCriParamValue = { ItemId };
                 HqlQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(HqlQuery, strCriParamName, objCriParamValue);

                 IList<TalraVia.Poco.BOM> BOMPoco = GenericNhibernateLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.BOM>(HqlQuery, LoginDTO,-1,-1,null);

                 if (BOMPoco.Count > 0)
                 {
                     // Explosion criteria: item, quantity, the BOM's version name and id, and
                     // BOMType 0, all ANDed in one AND section.
                     List<Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO> ListAttributesCriteriaDTO = new List<Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO>();
                     List<Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO> ListSectionCriteriaDTO = new List<Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO>();
                     Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO();
                     Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO AttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();

                     AttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                     AttributesCriteriaDTO.FieldName = "ItemId";
                     AttributesCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                     AttributesCriteriaDTO.FieldValue = ItemId;
                     AttributesCriteriaDTO.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                     ListAttributesCriteriaDTO.Add(AttributesCriteriaDTO);
                     AttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                     AttributesCriteriaDTO.FieldName = "QuantityForBom";
                     AttributesCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                     AttributesCriteriaDTO.FieldValue = Quantity;
                     AttributesCriteriaDTO.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                     ListAttributesCriteriaDTO.Add(AttributesCriteriaDTO);
                     AttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                     AttributesCriteriaDTO.FieldName = "VersionName";
                     AttributesCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                     AttributesCriteriaDTO.FieldValue = BOMPoco[0].VersionName;
                     AttributesCriteriaDTO.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                     ListAttributesCriteriaDTO.Add(AttributesCriteriaDTO);
                     AttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                     AttributesCriteriaDTO.FieldName = "BOMId";
                     AttributesCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                     AttributesCriteriaDTO.FieldValue = BOMPoco[0].Id;
                     AttributesCriteriaDTO.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                     ListAttributesCriteriaDTO.Add(AttributesCriteriaDTO);
                     AttributesCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                     AttributesCriteriaDTO.FieldName = "BOMType";
                     AttributesCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                     AttributesCriteriaDTO.FieldValue = 0;
                     AttributesCriteriaDTO.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                     ListAttributesCriteriaDTO.Add(AttributesCriteriaDTO);

                     Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO SectionCriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO();
                     SectionCriteriaDTO.AttributesCriteriaList = ListAttributesCriteriaDTO;
                     SectionCriteriaDTO.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.SectionOperationType.AND;
                     ListSectionCriteriaDTO.Add(SectionCriteriaDTO);
                     CriteriaDTO.SectionCriteriaList = ListSectionCriteriaDTO;


                    TalraVia.CustomCode.BOM.IBOMDAL BOMDALControl = new TalraVia.CustomCode.BOM.BOMDAL();
                    // The explosion is read with -1, -1 as its leading numeric arguments and false
                    // as the last one.
                    List<TalraVia.DTO.BOM.BOMItemDetailDTO> BOMItemsList = BOMDALControl.GetBOMExplosionTree(-1,-1, CriteriaDTO, LoginDTO, false);
                    if (BOMItemsList.Count > 0)
                    {
                        for (int i = 0; i < BOMItemsList.Count; i++)
                        {
                            // Rows of any other ChildItemOrTemplate value are left out of the
                            // result.
                            if (BOMItemsList[i].ChildItemOrTemplate == "I")
                            {
                                BOMItemDetailList.Add(BOMItemsList[i]);
                            }
                        }
                    }
                }
                return BOMItemDetailList;
            }
            catch (Exception ex)
            {
                // Rolls back the transaction opened above if it exists, then rethrows.
                if (GenericNhibernateLazyLoadingFrameDAL != null) { GenericNhibernateLazyLoadingFrameDAL.Rollback(); }
                throw ex;

            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Builds a material-movement header DTO from a stored NCR and returns it as JSON; nothing
        /// is written. The party, ship-to party and both branch fields come from the NCR's party
        /// branch. The branch's default address fills both the bill-to and ship-to fields. Each NCR
        /// material becomes one detail line, priced at the material's rate.
        /// </summary>
        public string GetMMFromNCR(int NCRId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            try
            {
                GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The NCR is loaded through the lazy-loading session, and the party, address,
                // currency and material navigations below are read from it.
                TalraVia.Poco.NCR NCR = GenericNhibernateLazyLoadingFrameDAL.Get<TalraVia.Poco.NCR>(NCRId, LoginDTO);

                TalraVia.DTO.MMHead.MMHeadDTO MMHeadDTO = new TalraVia.DTO.MMHead.MMHeadDTO();
                MMHeadDTO.PartyId = NCR.PartyBranch.PartyBranchParty.Id;
                MMHeadDTO.PartyCode = NCR.PartyBranch.PartyBranchParty.Code;
                MMHeadDTO.PartyName = NCR.PartyBranch.PartyBranchParty.Name;
                MMHeadDTO.ShipToPartyId = NCR.PartyBranch.PartyBranchParty.Id;
                MMHeadDTO.ShipToPartyCode = NCR.PartyBranch.PartyBranchParty.Code;
                MMHeadDTO.ShipToPartyName = NCR.PartyBranch.PartyBranchParty.Name;

                MMHeadDTO.PartyBranchId = NCR.PartyBranch.Id;
                MMHeadDTO.PartyBranchCode = NCR.PartyBranch.Code;
                MMHeadDTO.PartyBranchName = NCR.PartyBranch.Name;
                MMHeadDTO.ShipToPartyBranchId = NCR.PartyBranch.Id;
                MMHeadDTO.ShipToPartyBranchCode = NCR.PartyBranch.Code;
                MMHeadDTO.ShipToPartyBranchName = NCR.PartyBranch.Name;
                MMHeadDTO.BillToAddressId = NCR.PartyBranch.DefaultAddress.Id;
                MMHeadDTO.BillToAddressLine1 = NCR.PartyBranch.DefaultAddress.Line1;
                MMHeadDTO.BillToAddressLine2 = NCR.PartyBranch.DefaultAddress.Line2;
                MMHeadDTO.BillToAddressLine3 = NCR.PartyBranch.DefaultAddress.Line3;
                MMHeadDTO.BillToAddressLine4 = NCR.PartyBranch.DefaultAddress.Line4;
                MMHeadDTO.BillToAddressLine5 = NCR.PartyBranch.DefaultAddress.Line5;
                MMHeadDTO.BillToAddressZipCode = NCR.PartyBranch.DefaultAddress.ZipCode;
                MMHeadDTO.BillToAddressCityName = NCR.PartyBranch.DefaultAddress.City.Name;
                MMHeadDTO.BillToAddressStandardRegionName = NCR.PartyBranch.DefaultAddress.StandardRegion.Name;
                MMHeadDTO.BillToAddressCountryName = NCR.PartyBranch.DefaultAddress.Country.Name;
                MMHeadDTO.ShipToAddressId = NCR.PartyBranch.DefaultAddress.Id;
                MMHeadDTO.ShipToAddressLine1 = NCR.PartyBranch.DefaultAddress.Line1;
                MMHeadDTO.ShipToAddressLine2 = NCR.PartyBranch.DefaultAddress.Line2;
                MMHeadDTO.ShipToAddressLine3 = NCR.PartyBranch.DefaultAddress.Line3;
                MMHeadDTO.ShipToAddressLine4 = NCR.PartyBranch.DefaultAddress.Line4;
                MMHeadDTO.ShipToAddressLine5 = NCR.PartyBranch.DefaultAddress.Line5;
                MMHeadDTO.ShipToAddressZipCode = NCR.PartyBranch.DefaultAddress.ZipCode;
                MMHeadDTO.ShipToAddressCityName = NCR.PartyBranch.DefaultAddress.City.Name;
                MMHeadDTO.ShipToAddressStandardRegionName = NCR.PartyBranch.DefaultAddress.StandardRegion.Name;
                MMHeadDTO.ShipToAddressCountryName = NCR.PartyBranch.DefaultAddress.Country.Name;

                // StoreId is left at -1. Currency comes from the party branch at a conversion of
                // 1, so the foreign-currency fields below equal the base ones.
                MMHeadDTO.StoreId = -1;
                MMHeadDTO.CurrencyId = NCR.PartyBranch.Currency.Id;
                MMHeadDTO.CurrencyCode = NCR.PartyBranch.Currency.Code;
                MMHeadDTO.CurrencyDecimal = NCR.PartyBranch.Currency.CurrencyDecimal;
                MMHeadDTO.MMHeadCurrencyConversion = 1;
                string ConstinString = "";
                 // SQL that finds the tax type and payment term for this party branch. It joins
                 // the branch's tax type details to transaction types and payment terms and is
                 // limited to the business transaction class whose module id is given in the
                 // query. The term read is the branch's SALESPAYMENTTERMID, returned under the
                 // purchase payment-term alias.
                 ConstinString = @"select b.TRANSACTIONTYPEID as TaxTypeId,tr.TRANSACTIONTYPENAME as TaxTypeName,c.SALESPAYMENTTERMID as PurchasePaymentTermId,pm.paymenttermname as PurchasePaymentTermName 
          from MPARTYTAXTYPE a , MPARTYTAXTYPEDETAIL b ,MPARTYBRANCH c,MTRANSACTIONTYPE tr,MPAYMENTTERM pm,MBIZTRANSACTIONCLASS bzc
         where a.PARTYTAXTYPEID=b.PARTYTAXTYPEID and c.TAXTYPEID=a.PARTYTAXTYPEID and tr.TRANSACTIONTYPEID=b.DUTYTRANSACTIONTYPEID and pm.PAYMENTTERMID=c.SALESPAYMENTTERMID and bzc.biztransactionclassid=b.biztransactionclassid and bzc.MODULEID=-1899999994 and c.PARTYBRANCHID=:partybranchid 
";
                 string[] strCriParamName = { "partybranchid" };
                 Object[] objCriParamValue = { MMHeadDTO.PartyBranchId };
                 ConstinString = ICommonFunctionFrameDAL.ChangedByNamedParam(ConstinString, strCriParamName, objCriParamValue);
                // Runs the substituted SQL as a select mapped onto party-branch DTOs. Only the
                // first row is used.
                IList<Evrenia.AccountsDAL.DTO.PartyBranch.PartyBranchDTO> PartyBranchDTOPoco = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<Evrenia.AccountsDAL.DTO.PartyBranch.PartyBranchDTO>(ConstinString, LoginDTO);
                if (PartyBranchDTOPoco.Count > 0)
                {
                    MMHeadDTO.TaxTransactionTypeId = PartyBranchDTOPoco[0].TaxTypeId;
                    MMHeadDTO.TaxTransactionTypeName = PartyBranchDTOPoco[0].TaxTypeName;
                    // The duty transaction type takes the same id and name as the tax type.
                    MMHeadDTO.DutyTransactionTypeId = PartyBranchDTOPoco[0].TaxTypeId;
                    MMHeadDTO.DutyTransactionTypeName = PartyBranchDTOPoco[0].TaxTypeName;
                    MMHeadDTO.PaymentTermId = PartyBranchDTOPoco[0].PurchasePaymentTermId;
                    MMHeadDTO.PaymentTermName = PartyBranchDTOPoco[0].PurchasePaymentTermName;
                }
                else
                {
                    // Without a matching row, the tax type and payment term ids are set to -1; the
                    // duty id and all names are left unset.
                    MMHeadDTO.TaxTransactionTypeId = -1;
                    MMHeadDTO.PaymentTermId = -1;
                }
                MMHeadDTO.MMHeadDate = NCR.Date;
                // The MM reference and party reference numbers start blank; the dates come from
                // the NCR.
                MMHeadDTO.MMHeadReferenceNumber = "";
                MMHeadDTO.MMHeadReferenceDate = NCR.ReferenceDate;
                MMHeadDTO.MMHeadPartyReferenceNumber = "";

                // The person in charge is taken from the NCR's RaisedBy.
                MMHeadDTO.InchargeId = NCR.RaisedBy.Id;
                MMHeadDTO.InchargeCode = NCR.RaisedBy.Code;
                MMHeadDTO.InchargeName = NCR.RaisedBy.Name;
                IList<TalraVia.DTO.MMHead.MMDetailDTO> MMDetailDTOList = new List<TalraVia.DTO.MMHead.MMDetailDTO>();
                decimal Count;
                Count = 0;
                decimal TotalQuantity = 0;
                // One detail line per NCR material, in list order. An NCR with no materials gives
                // an empty detail array and zero totals.
                for (int i = 0; i < NCR.NCRMaterialArray.Count; i++)
                {
                    TalraVia.DTO.MMHead.MMDetailDTO MMDetailDTO = new TalraVia.DTO.MMHead.MMDetailDTO();
                    MMDetailDTO.ItemId = NCR.NCRMaterialArray[i].Item.Id;
                    // Loads the item for its stock UOM, default SKU, code, name and description.
                    // The rate UOM and the transaction UOM are both set to the stock UOM.
                    TalraVia.Poco.Item ItemPoco = GenericNhibernateLazyLoadingFrameDAL.Get<TalraVia.Poco.Item>(MMDetailDTO.ItemId, LoginDTO);

                    MMDetailDTO.TransactionCurrencyId = MMHeadDTO.CurrencyId;
                    MMDetailDTO.TransactionCurrencyCode = NCR.PartyBranch.Currency.Code;
                    MMDetailDTO.TransactionCurrencyCurrencyDecimal = NCR.PartyBranch.Currency.CurrencyDecimal;
                    MMDetailDTO.MMDetailTransactionCurrencyConversion = 1;
                    MMDetailDTO.TransactionRateUOMId = ItemPoco.StockUOM.Id;
                    MMDetailDTO.TransactionRateUOMCode = ItemPoco.StockUOM.Code;
                    MMDetailDTO.TransactionRateUOMName = ItemPoco.StockUOM.Name;
                    MMDetailDTO.TransactionUOMId = ItemPoco.StockUOM.Id;
                    MMDetailDTO.TransactionUOMCode = ItemPoco.StockUOM.Code;
                    MMDetailDTO.TransactionUOMName = ItemPoco.StockUOM.Name;

                    MMDetailDTO.SKUId = ItemPoco.DefaultSKU.Id;
                    MMDetailDTO.SKUCode = ItemPoco.DefaultSKU.Code;
                    MMDetailDTO.SKUName = ItemPoco.DefaultSKU.Name;
                    MMDetailDTO.ItemCode = ItemPoco.Code;
                    MMDetailDTO.ItemName = ItemPoco.Name;
                    MMDetailDTO.ItemDescription = ItemPoco.Description;
                    MMDetailDTO.MMDetailProductDescription = ItemPoco.Description;
                    // The NCR material's quantity fills actual, good, transaction-actual and
                    // transaction quantity alike, and its rate fills both the rate and the
                    // foreign-currency rate.
                    MMDetailDTO.MMDetailActualQuantity = NCR.NCRMaterialArray[i].Quantity;
                    MMDetailDTO.MMDetailGoodQuantity = NCR.NCRMaterialArray[i].Quantity;
                    MMDetailDTO.MMDetailTransactionActualQuantity = NCR.NCRMaterialArray[i].Quantity;
                    MMDetailDTO.MMDetailTransactionQuantity = NCR.NCRMaterialArray[i].Quantity;
                    MMDetailDTO.MMDetailRate = NCR.NCRMaterialArray[i].Rate;
                    MMDetailDTO.MMDetailRateFC = NCR.NCRMaterialArray[i].Rate;
                    // The line value is computed in decimal and converted back to double. Quantity
                    // 5 at rate 20.5 gives 102.5, which is copied into the basic, gross, net and
                    // net-cost values in both currencies.
                    decimal LineValue = Convert.ToDecimal(MMDetailDTO.MMDetailActualQuantity) * Convert.ToDecimal(MMDetailDTO.MMDetailRate);
                    MMDetailDTO.MMDetailItemBasicValue = Convert.ToDouble(LineValue);
                    MMDetailDTO.MMDetailItemBasicValueFC = Convert.ToDouble(LineValue);
                    MMDetailDTO.MMDetailItemGrossValue = Convert.ToDouble(LineValue);
                    MMDetailDTO.MMDetailItemGrossValueFC = Convert.ToDouble(LineValue);
                    MMDetailDTO.MMDetailItemNetValue = Convert.ToDouble(LineValue);
                    MMDetailDTO.MMDetailItemNetValueFC = Convert.ToDouble(LineValue);
                    MMDetailDTO.MMDetailItemNetCost = Convert.ToDouble(LineValue);
                    MMDetailDTO.ItemMaterialAccountId = -1;
                    MMDetailDTO.PreviousDocumentId = -1;

                    // Count accumulates line values, not quantities. Every header value total
                    // is set to this sum; TotalQuantity accumulates the line quantities.
                    Count = Count + LineValue;
                    TotalQuantity = TotalQuantity + Convert.ToDecimal(MMDetailDTO.MMDetailActualQuantity);
                    MMDetailDTOList.Add(MMDetailDTO);
                }
                MMHeadDTO.MMDetailArray = MMDetailDTOList;
                // Header totals: total quantity is the sum of line quantities. Every basic, gross
                // and net total, base and foreign, is the sum of line values; two lines worth
                // 102.5 and 40 give 142.5.
                MMHeadDTO.MMHeadTotalQuantity = Convert.ToDouble(TotalQuantity);
                MMHeadDTO.MMHeadTotalItemBasicValue = Convert.ToDouble(Count);
                MMHeadDTO.MMHeadTotalItemBasicValueFC = Convert.ToDouble(Count);
                MMHeadDTO.MMHeadTotalItemGrossValue = Convert.ToDouble(Count);
                MMHeadDTO.MMHeadTotalItemGrossValueFC = Convert.ToDouble(Count);
                MMHeadDTO.MMHeadTotalNetValue = Convert.ToDouble(Count);
                MMHeadDTO.MMHeadTotalNetValueFC = Convert.ToDouble(Count);

                // The whole header, with its detail array, is serialized before the session is
                // committed.
                string s = ICommonFunctionFrameDAL.SerializeJson<TalraVia.DTO.MMHead.MMHeadDTO>(MMHeadDTO);

                // Commits the transaction opened above before returning the JSON. Any earlier
                // failure rolls it back and rethrows.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                return s;
            }
            catch (Exception ex)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null) { GenericNhibernateLazyLoadingFrameDAL.Rollback(); }
                throw ex;

            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                ICommonFunctionFrameDAL = null;
            }
        }
    }
}
