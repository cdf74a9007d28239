/*
 * Turns a list of ordered items into production indents for the login's working unit and period,
 * then splits them and commits. One inbound and one outbound transaction type are resolved first,
 * each with the same three-field criteria query. Each item is then loaded, and its BOM type and
 * From flag choose the route: the item DAL builds BOM-category or routing indents, or the method
 * builds one indent per routing step itself. Every kept indent gets IsSingle and Combine flags
 * from its routing version's work order type and goes into one shared list. A second pass splits
 * each detail whose step has Splits above 1, then commits the session; any failure rolls back and
 * rethrows.
 */
using System;

namespace Evrenia.MMBLL.Item 
{ 
public partial class ItemBLL : IItemBLL
        { 
            /// <summary>
            /// Builds production indents for each listed item from the latest version of its
            /// routing. Inbound and outbound transaction types must first resolve for the login's
            /// working unit and period, or it throws before any item is read. Only work order types
            /// 0 and 2 produce lines; indents of any other type are dropped. The result is split
            /// per routing step, committed, and returned.
            /// </summary>
            private System.Collections.Generic.List<TalraVia.DTO.Indent.IndentDTO> GetItemRoutingCategoryWise(System.Collections.Generic.List<TalraVia.DTO.Item.ListItemDTO> ListItemDTOs, System.Collections.Generic.List<TalraVia.DTO.Routing.RoutingCategorywiseDTO> RoutingCategorywiseDTOs, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
            { 
                // Created before the try block and disposed in the finally block. In this method
                // it is used only to serialize indents when parts are copied during the split.
                Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.PooledCommonFunctionFrameDAL();
                // Supplies the DAL-built indent lists for items whose BOMType is not 4:
                // BOMIndentCategoryWise on the From 0 path and GetRouting on the From 1 path.
                TalraVia.CustomCode.Item.IItemDAL ItemDAL = new TalraVia.CustomCode.Item.ItemDAL();
                // Declared outside the try block and set to null so that the catch and finally
                // blocks can test and clear it, even if construction inside the try fails.
                Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
                try
                { 
                    // This session is bound to the login. Every item, routing version, SKU and
                    // work center read during the item loop goes through this instance.
                    GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    // Both ids are passed unchanged to every DAL call and copied into the
                    // routing+BOM indents, so they must be settled before the item loop starts.
                    int BIZTransactionTypeIdForIn = 0;
                    int BIZTransactionTypeIdForOut = 0;
                    // One DAL instance serves both lookups. The inbound and outbound queries
                    // differ only in the class value of their first filter.
                    Evrenia.AdminDAL.CustomeCode.BizTransactionType.IBizTransactionTypeDAL BizTransactionTypeDAL = new Evrenia.AdminDAL.CustomeCode.BizTransactionType.BizTransactionTypeDAL();

                    // This empty list is replaced by the lookup result before it is read.
                    System.Collections.Generic.List<Evrenia.AdminDAL.DTO.BIZTransactionType.BIZTransactionTypePicklistDTO> BIZTransactionTypePicklistDTOsIn = new System.Collections.Generic.List<Evrenia.AdminDAL.DTO.BIZTransactionType.BIZTransactionTypePicklistDTO>();
                    // The three attribute filters are collected here and become the only section
                    // of the inbound criteria.
                    System.Collections.Generic.List<Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO> FrameworkDAL_DTO_Criteria_AttributesCriteriaDTOList = new System.Collections.Generic.List<Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO>();
                    System.Collections.Generic.List<Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO> FrameworkDAL_DTO_Criteria_SectionCriteriaDTOList = new System.Collections.Generic.List<Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO>();
                    // The top-level criteria object receives its section list just before the
                    // lookup.
                    Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO FrameworkDAL_DTO_Criteria_CriteriaDTO = new Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO();

                    Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();


                    // The same variable is reused for each filter, but it gets a new instance
                    // before its fields are set. The list therefore holds three separate objects,
                    // not three references to the last filter written.
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    // The first filter matches the transaction class against a fixed id. The
                    // outbound query uses the same field name with a different fixed id.
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass.FieldName = "BIZTransactionClassId";
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass.FieldValue = -1399999916;
                    // Each attribute joins with AND, and the section also uses AND, so a type must
                    // match class, unit and period to be returned.
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTOList.Add(FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass);

                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    // The second filter limits the types to the login's working unit.
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass.FieldName = "OUId";
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass.FieldValue = LoginDTO.WorkOUId;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTOList.Add(FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass);

                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    // The third filter limits the types to the login's working period, so the same
                    // class can resolve to different ids in other periods.
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass.FieldName = "PeriodId";
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass.FieldValue = LoginDTO.WorkPeriodId;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTOList.Add(FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass);

                    Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO FrameworkDAL_DTO_Criteria_SectionCriteriaDTO_BizTransactionClass = new Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO();
                    // The section gets the full attribute list and combines it with AND.
                    FrameworkDAL_DTO_Criteria_SectionCriteriaDTO_BizTransactionClass.AttributesCriteriaList = FrameworkDAL_DTO_Criteria_AttributesCriteriaDTOList;
                    FrameworkDAL_DTO_Criteria_SectionCriteriaDTO_BizTransactionClass.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.SectionOperationType.AND;
                    FrameworkDAL_DTO_Criteria_SectionCriteriaDTOList.Add(FrameworkDAL_DTO_Criteria_SectionCriteriaDTO_BizTransactionClass);

                    // The criteria carry exactly one section, the one built above.
                    FrameworkDAL_DTO_Criteria_CriteriaDTO.SectionCriteriaList = FrameworkDAL_DTO_Criteria_SectionCriteriaDTOList;
                    // The number of types returned here decides which of the three count checks
                    // below applies.
                    BIZTransactionTypePicklistDTOsIn = BizTransactionTypeDAL.GetBizTransactionTypeBasedOnCriteria(FrameworkDAL_DTO_Criteria_CriteriaDTO, LoginDTO);

                    // Exactly one match is used directly, and none is an error. The three checks
                    // exclude each other because they test the same count.
                    if (BIZTransactionTypePicklistDTOsIn.Count == 1)
                    {
                        // With a single match, its id is used no matter what the listed items
                        // carry in BiztransactionTypeId.
                        BIZTransactionTypeIdForIn = BIZTransactionTypePicklistDTOsIn[0].Id;
                    }
                    if (BIZTransactionTypePicklistDTOsIn.Count == 0)
                    {

                        // With no inbound type, the method fails before any item is read, so the
                        // catch has nothing written to roll back.
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0070);
                    }
                    if (BIZTransactionTypePicklistDTOsIn.Count > 1)
                    {
                        // This guard keeps the index 0 read below from running on an empty list.
                        if (ListItemDTOs.Count > 0)
                        {
                            // When the unit has several inbound types, the first listed item's
                            // type is used for every item. A value of -1 there means none was
                            // chosen and raises UNIB0071. With an empty item list, the inbound id
                            // stays 0.
                            BIZTransactionTypeIdForIn = ListItemDTOs[0].BiztransactionTypeId;
                            if (BIZTransactionTypeIdForIn == -1)
                            {
                                throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0071);
                            }
                        }
                    }

                    // The outbound lookup builds its own lists and criteria objects, so the
                    // inbound criteria objects are left unchanged.
                    System.Collections.Generic.List<Evrenia.AdminDAL.DTO.BIZTransactionType.BIZTransactionTypePicklistDTO> BIZTransactionTypePicklistDTOsOut = new System.Collections.Generic.List<Evrenia.AdminDAL.DTO.BIZTransactionType.BIZTransactionTypePicklistDTO>();
                    System.Collections.Generic.List<Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO> FrameworkDAL_DTO_Criteria_AttributesCriteriaDTOList1 = new System.Collections.Generic.List<Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO>();
                    System.Collections.Generic.List<Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO> FrameworkDAL_DTO_Criteria_SectionCriteriaDTOList1 = new System.Collections.Generic.List<Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO>();
                    Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO FrameworkDAL_DTO_Criteria_CriteriaDTO1 = new Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO();

                    Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();


                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    // Same field as the inbound query. Only the value on the next line selects the
                    // outbound class.
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1.FieldName = "BIZTransactionClassId";
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    // A fixed outbound class id, different from the inbound one, with no further
                    // meaning given in this code.
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1.FieldValue = -1399999908;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTOList1.Add(FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1);

                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1.FieldName = "OUId";
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    // The unit filter matches the inbound query, so both types come from the same
                    // working unit.
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1.FieldValue = LoginDTO.WorkOUId;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTOList1.Add(FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1);

                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1 = new Evrenia.FrameworkDAL.DTO.Criteria.AttributesCriteriaDTO();
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1.FieldName = "PeriodId";
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.OperationType.Equal;
                    // The period filter also matches the inbound query.
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1.FieldValue = LoginDTO.WorkPeriodId;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1.JoinType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.AttributeJoinOperationType.AND;
                    FrameworkDAL_DTO_Criteria_AttributesCriteriaDTOList1.Add(FrameworkDAL_DTO_Criteria_AttributesCriteriaDTO_BizTransactionClass1);

                    Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO FrameworkDAL_DTO_Criteria_SectionCriteriaDTO_BizTransactionClass1 = new Evrenia.FrameworkDAL.DTO.Criteria.SectionCriteriaDTO();
                    // As with inbound, the three outbound filters form the criteria's only
                    // section, combined with AND.
                    FrameworkDAL_DTO_Criteria_SectionCriteriaDTO_BizTransactionClass1.AttributesCriteriaList = FrameworkDAL_DTO_Criteria_AttributesCriteriaDTOList1;
                    FrameworkDAL_DTO_Criteria_SectionCriteriaDTO_BizTransactionClass1.OperationType = Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO.SectionOperationType.AND;
                    FrameworkDAL_DTO_Criteria_SectionCriteriaDTOList1.Add(FrameworkDAL_DTO_Criteria_SectionCriteriaDTO_BizTransactionClass1);

                    FrameworkDAL_DTO_Criteria_CriteriaDTO1.SectionCriteriaList = FrameworkDAL_DTO_Criteria_SectionCriteriaDTOList1;
                    // The result count drives the three outbound checks. No listed item can
                    // override the outcome.
                    BIZTransactionTypePicklistDTOsOut = BizTransactionTypeDAL.GetBizTransactionTypeBasedOnCriteria(FrameworkDAL_DTO_Criteria_CriteriaDTO1, LoginDTO);

                    if (BIZTransactionTypePicklistDTOsOut.Count == 1)
                    {
                        // This is the only way the outbound id is set. Any other count throws
                        // below.
                        BIZTransactionTypeIdForOut = BIZTransactionTypePicklistDTOsOut[0].Id;
                    }
                    if (BIZTransactionTypePicklistDTOsOut.Count == 0)
                    {
                        // No outbound type exists for the unit and period. This raises UNIB0072,
                        // separate from the inbound error codes.
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0072);
                    }
                    // Unlike inbound, outbound has no per-item fallback, so it must resolve to
                    // exactly one type.
                    if (BIZTransactionTypePicklistDTOsOut.Count > 1)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0073);
                    }
                    // Accumulates the tagged indents of every item, in item order. The split pass
                    // reads only this list.
                    System.Collections.Generic.List<TalraVia.DTO.Indent.IndentDTO> IndentDTOsTemp = new System.Collections.Generic.List<TalraVia.DTO.Indent.IndentDTO>();

                    // Per-item working list. Each branch that tags indents reassigns it first, so
                    // tagging never sees an earlier branch's result.
                    System.Collections.Generic.List<TalraVia.DTO.Indent.IndentDTO> IndentDTOs = new System.Collections.Generic.List<TalraVia.DTO.Indent.IndentDTO>();




                    // With no items, the split pass gets an empty list, and the method commits and
                    // returns an empty list.
                    if (ListItemDTOs.Count > 0)
                    {
                        // Items are processed in list order, and their indents are appended to
                        // IndentDTOsTemp in that order.
                        for (int i = 0; i < ListItemDTOs.Count; i++)
                        {
                            // Loads the stored item by the listed ItemId. Its Routing, BOMType and
                            // StockUOM decide everything that follows for this entry.
                            TalraVia.Poco.Item Item = GenericNhibernateLazyLoadingFrameDAL.Get<TalraVia.Poco.Item>(ListItemDTOs[i].ItemId, LoginDTO);
                            // A routing id of -1 marks an item with no routing.
                            int RoutingId = Item.Routing.Id;
                            if (RoutingId == -1)
                            {

                                // Fails the whole call, naming the item code. Indents already
                                // built for earlier items are discarded, and the catch rolls back.
                                throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("Routing not set for the Item Code:" + Item.Code);
                            }
                            if (RoutingId != -1)
                            {
                                // BOMType 5 forces the routing path by setting From to 1. This
                                // writes to the caller's DTO, so the change is visible after the
                                // call.
                                if (Item.BOMType == 5)
                                {
                                    ListItemDTOs[i].From = 1;
                                }
                                // This block and the next both test BOMType != 4 but branch on
                                // From 0 and From 1, so at most one of them runs per item. From
                                // values other than 0 and 1 produce nothing here.
                                if (Item.BOMType != 4)
                                {
                                    // From 0 means the indents come from the BOM category DAL call
                                    // for the latest routing version.
                                    if (ListItemDTOs[i].From == 0)
                                    {
                                        // Fetches every version whose Routing.Id equals the item's
                                        // routing. Each path re-runs this query itself.
                                        System.Collections.Generic.IList<TalraVia.Poco.RoutingVersion> RoutingVersions = GenericNhibernateLazyLoadingFrameDAL.GetCondition<TalraVia.Poco.RoutingVersion>("Routing.Id", Item.Routing.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                                        if (RoutingVersions.Count > 0)
                                        {
                                            // The last version returned is taken as the latest.
                                            // This depends on the order GetCondition returns them
                                            // in. With no versions the item adds no lines.
                                            int RoutingVersionIndex = RoutingVersions.Count - 1;
                                            // The DAL gets the category list, the latest version
                                            // id, the item's SKU and default BOM, and both
                                            // transaction ids. Its result replaces IndentDTOs.
                                            IndentDTOs = ItemDAL.BOMIndentCategoryWise(RoutingCategorywiseDTOs, RoutingVersions[RoutingVersionIndex].Id, ListItemDTOs[i].SKUId, BIZTransactionTypeIdForIn, BIZTransactionTypeIdForOut, ListItemDTOs[i].DefaultBOMId, LoginDTO);
                                            if (IndentDTOs.Count > 0)
                                            {
                                                // Each returned line is tagged and copied into the
                                                // shared list. A version whose WorkOrderType is
                                                // neither 0 nor 2 adds nothing from this loop.
                                                for (int k = 0; k < IndentDTOs.Count; k++)
                                                {
                                                    // Type 2 lines are all marked neither single nor
                                                    // combined. For type 0, every line is single, and
                                                    // only the first line is combined.
                                                    if (RoutingVersions[RoutingVersionIndex].WorkOrderType == 2)
                                                    {
                                                        if (k == 0)
                                                        {
                                                            IndentDTOs[k].IsSingle = 0;
                                                            IndentDTOs[k].Combine = 0;
                                                            IndentDTOsTemp.Add(IndentDTOs[k]);
                                                        }
                                                        else
                                                        {
                                                            IndentDTOs[k].IsSingle = 0;
                                                            IndentDTOs[k].Combine = 0;

                                                            IndentDTOsTemp.Add(IndentDTOs[k]);
                                                        }
                                                    }

                                                    // For type 0, the Combine flag is what separates the
                                                    // first line from the rest.
                                                    if (RoutingVersions[RoutingVersionIndex].WorkOrderType == 0)
                                                    {
                                                        if (k == 0)
                                                        {
                                                            IndentDTOs[k].IsSingle = 1;
                                                            IndentDTOs[k].Combine = 1;
                                                            IndentDTOsTemp.Add(IndentDTOs[k]);
                                                        }
                                                        else
                                                        {
                                                            IndentDTOs[k].IsSingle = 1;
                                                            IndentDTOs[k].Combine = 0;
                                                            IndentDTOsTemp.Add(IndentDTOs[k]);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (Item.BOMType != 4)
                                {
                                    // The From 1 path asks the DAL to expand the routing itself,
                                    // using the ordered quantity and the item's stock UOM.
                                    if (ListItemDTOs[i].From == 1)//from Routing
                                    {
                                        // Same version query as the From 0 path, re-run for this
                                        // branch.
                                        System.Collections.Generic.IList<TalraVia.Poco.RoutingVersion> RoutingVersions = GenericNhibernateLazyLoadingFrameDAL.GetCondition<TalraVia.Poco.RoutingVersion>("Routing.Id", Item.Routing.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                                        if (RoutingVersions.Count > 0)
                                        {
                                            int RoutingVersionIndex = RoutingVersions.Count - 1;
                                            // FirstLevelRequired is always taken from the first
                                            // listed item, not from item i. i + 1 passes the
                                            // item's 1-based position.
                                            IndentDTOs = ItemDAL.GetRouting(RoutingVersions[RoutingVersionIndex].Id, ListItemDTOs[i].SKUId, ListItemDTOs[i].Quantity, i + 1, Item.StockUOM.Id, BIZTransactionTypeIdForIn, BIZTransactionTypeIdForOut, LoginDTO, ListItemDTOs[0].FirstLevelRequired);
                                            // An empty routing result adds nothing for this item
                                            // and does not raise an error.
                                            if (IndentDTOs.Count > 0)
                                            {
                                                for (int k = 0; k < IndentDTOs.Count; k++)
                                                {
                                                    // On this path IsSingle is never assigned, so each
                                                    // line keeps whatever value GetRouting gave it.
                                                    if (RoutingVersions[RoutingVersionIndex].WorkOrderType == 2)
                                                    {
                                                        // On the routing path, type 2 lines are all
                                                        // combined. For type 0, only the first line is.
                                                        IndentDTOs[k].Combine = 1;// In the Level wise update  the combine will be put to 1
                                                        IndentDTOsTemp.Add(IndentDTOs[k]);
                                                    }

                                                    // For type 0, the first line is combined and the
                                                    // rest are not, and each line is still added to the
                                                    // shared list.
                                                    if (RoutingVersions[RoutingVersionIndex].WorkOrderType == 0)
                                                    {
                                                        if (k == 0)
                                                        {
                                                            IndentDTOs[k].Combine = 1;// In the Level wise update  the combine will be put to 1
                                                            IndentDTOsTemp.Add(IndentDTOs[k]);
                                                        }
                                                        else
                                                        {
                                                            // Later lines of a type 0 routing are explicitly
                                                            // marked not combined.
                                                            IndentDTOs[k].Combine = 0;

                                                            IndentDTOsTemp.Add(IndentDTOs[k]);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // Routing+BOM items build one indent per routing step here,
                                // instead of calling the DAL.
                                if (Item.BOMType == 4)//Routing + BOM
                                {
                                    // Cleared first so that, when the version has a nesting plan,
                                    // the tagging below sees an empty list instead of indents from
                                    // an earlier item or branch.
                                    IndentDTOs = new System.Collections.Generic.List<TalraVia.DTO.Indent.IndentDTO>();
                                    // Versions of the item's routing. The last one is the version
                                    // these steps are built from.
                                    System.Collections.Generic.IList<TalraVia.Poco.RoutingVersion> RoutingVersions = GenericNhibernateLazyLoadingFrameDAL.GetCondition<TalraVia.Poco.RoutingVersion>("Routing.Id", Item.Routing.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);

                                    // Unlike the other paths, the version count is not checked.
                                    // With no versions the index is -1, the lookup throws, and the
                                    // catch rolls back.
                                    int RoutingVersionIndex = RoutingVersions.Count - 1;
                                    // Reloads the chosen version by id to reach its nesting plan,
                                    // detail rows, routing, item, SKU and quantity.
                                    TalraVia.Poco.RoutingVersion RoutingVersion = GenericNhibernateLazyLoadingFrameDAL.Get<TalraVia.Poco.RoutingVersion>(RoutingVersions[RoutingVersionIndex].Id, LoginDTO);


                                    // Holds exactly one indent per routing step for this item.
                                    // Later steps read their input from the previous entry.
                                    System.Collections.Generic.IList<TalraVia.DTO.Indent.IndentDTO> AlterIndentIndentDTOs = new System.Collections.Generic.List<TalraVia.DTO.Indent.IndentDTO>();
                                    System.Collections.Generic.List<TalraVia.DTO.Indent.IndentMaterialDTO> IndentMaterials = new System.Collections.Generic.List<TalraVia.DTO.Indent.IndentMaterialDTO>();

                                    // Indents are built only when the version has no nesting plan.
                                    // With a nesting plan, nothing new is built for this item, and
                                    // nothing is tagged below.
                                    if (RoutingVersion.NestingPlan.Id == -1)//if no nesting planning is on the routing version
                                    {
                                        // The detail rows are the routing steps, read in array
                                        // order.
                                        if (RoutingVersion.RoutingVersionDetailArray.Count > 0)
                                        {
                                            // v is the step position. Step 0 consumes the
                                            // version's own item, and each later step consumes
                                            // step v-1's output.
                                            for (int v = 0; v < RoutingVersion.RoutingVersionDetailArray.Count; v++)
                                            {
                                                // Only the first step has no earlier step to take
                                                // its material from.
                                                if (v == 0)// Only for the first iteration 
                                                {
                                                    // Each step gets its own indent with one detail and
                                                    // one material.
                                                    TalraVia.DTO.Indent.IndentDTO Indent = new TalraVia.DTO.Indent.IndentDTO();
                                                    TalraVia.DTO.Indent.IndentDetailDTO IndentDetail = new TalraVia.DTO.Indent.IndentDetailDTO();
                                                    TalraVia.DTO.Indent.IndentMaterialDTO IndentMaterial = new TalraVia.DTO.Indent.IndentMaterialDTO();

                                                    // LocationType 0 uses the inbound type and FG
                                                    // nature. LocationType 1 or 2 uses the outbound type
                                                    // and semi-FG nature. Any other value leaves both at
                                                    // their defaults.
                                                    if (RoutingVersion.RoutingVersionDetailArray[v].LocationType == 0)
                                                    {
                                                        Indent.BizTransactionTypeId = BIZTransactionTypeIdForIn;
                                                        Indent.IndentNature = 1;//For FG
                                                    }
                                                    if (RoutingVersion.RoutingVersionDetailArray[v].LocationType == 1 || RoutingVersion.RoutingVersionDetailArray[v].LocationType == 2)
                                                    {
                                                        Indent.BizTransactionTypeId = BIZTransactionTypeIdForOut;
                                                        Indent.IndentNature = 2;//Fo Semi FG
                                                    }
                                                    // Unit and period come from the login, the same
                                                    // values used to resolve the transaction types.
                                                    Indent.OUId = LoginDTO.WorkOUId;
                                                    // Set to -1 here, the value this code also uses for
                                                    // an unset routing or nesting plan.
                                                    Indent.ChangeReasonId = -1;
                                                    // Formatting and parsing the date drops the time of
                                                    // day, leaving today's date at midnight.
                                                    Indent.IndentExpectedCompletionDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                                    Indent.IndentExpectedFirstDeliveryDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                                    Indent.IndentIndentDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                                    // Every indent built on this path is a production
                                                    // indent, as version 1 with an empty reference
                                                    // number.
                                                    Indent.IndentIndentType = 0;//Production
                                                    Indent.IndentReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                                    Indent.IndentReferenceNumber = "";
                                                    Indent.IndentVersion = 1;
                                                    // Party branch, process and work center all come
                                                    // from the current routing step.
                                                    Indent.PartyBranchId = RoutingVersion.RoutingVersionDetailArray[v].PartyBranch.Id;
                                                    Indent.PeriodId = LoginDTO.WorkPeriodId;
                                                    Indent.ProcessId = RoutingVersion.RoutingVersionDetailArray[v].Process.Id;
                                                    Indent.WorkCenterId = RoutingVersion.RoutingVersionDetailArray[v].WorkCenter.Id;
                                                    TalraVia.Poco.WorkCenter WorkCenter = GenericNhibernateLazyLoadingFrameDAL.Get<TalraVia.Poco.WorkCenter>(RoutingVersion.RoutingVersionDetailArray[v].WorkCenter.Id, LoginDTO);
                                                    // The step's work center is loaded so its in-charge
                                                    // can be set as the receiver.
                                                    Indent.ReceivedbyId = WorkCenter.Incharge.Id;


                                                    // Serial 1, because each indent built here holds
                                                    // exactly one detail.
                                                    IndentDetail.IndentDetailSlNo = 1;
                                                    // No linked material-management detail is set, so -1
                                                    // is used.
                                                    IndentDetail.MMDetailId = -1;
                                                    IndentDetail.LinkTypeId = -1899997952; //item direct
                                                    // The detail describes what this step produces: its
                                                    // output item and output SKU.
                                                    IndentDetail.ItemId = RoutingVersion.RoutingVersionDetailArray[v].OutputItem.Id;
                                                    // The split pass loads the routing detail by this id
                                                    // to read the step's Splits count.
                                                    IndentDetail.RoutingDetailId = RoutingVersion.RoutingVersionDetailArray[v].Id;
                                                    IndentDetail.SKUId = RoutingVersion.RoutingVersionDetailArray[v].OutputSKU.Id;
                                                    IndentDetail.RoutingId = RoutingVersion.Routing.Id;
                                                    // Every step plans the full ordered quantity. Only
                                                    // the step materials differ.
                                                    IndentDetail.IndentDetailPlannedQuantity = ListItemDTOs[i].Quantity;
                                                    // The rate is the step's standard rate, not a value
                                                    // derived from quantities.
                                                    IndentDetail.IndentDetailRate = RoutingVersion.RoutingVersionDetailArray[v].StandaredRate;
                                                    // No nesting plan can apply, since this branch runs
                                                    // only when the version has none.
                                                    IndentDetail.NestingPlanId = -1;

                                                    // Material serial is the 1-based step number, so
                                                    // step v=0 gets 1. Convert.ToInt16 throws
                                                    // OverflowException past 32767 steps.
                                                    IndentMaterial.IndentMaterialSlNo = Convert.ToInt16(v + 1);
                                                    IndentMaterial.IndentMaterialAdjustQuantity = 0;
                                                    // The first step's material is the routing version's
                                                    // own item. Its quantity is the version quantity
                                                    // times the ordered quantity, e.g. 2 x 5 = 10.
                                                    IndentMaterial.IndentMaterialFinalQuantity = RoutingVersion.Quantity * ListItemDTOs[i].Quantity;
                                                    // Level 0, one unit required per unit and no waste.
                                                    // That is why the net, total, final and required
                                                    // quantities all equal the same product.
                                                    IndentMaterial.IndentMaterialLevel = 0;
                                                    IndentMaterial.IndentMaterialMaterialRequiredPer = 1;
                                                    IndentMaterial.IndentMaterialMaterialSlNo = 1;
                                                    IndentMaterial.IndentMaterialNetQuantity = RoutingVersion.Quantity * ListItemDTOs[i].Quantity;
                                                    IndentMaterial.IndentMaterialProcessForQty = RoutingVersion.Quantity * ListItemDTOs[i].Quantity;
                                                    IndentMaterial.IndentMaterialTotalQuantity = RoutingVersion.Quantity * ListItemDTOs[i].Quantity;
                                                    IndentMaterial.IndentMaterialRequiredQuantity = RoutingVersion.Quantity * ListItemDTOs[i].Quantity;
                                                    IndentMaterial.IndentMaterialType = 0;
                                                    IndentMaterial.IndentMaterialWastePercentage = 0;
                                                    // Both the material and the item it is processed for
                                                    // are the routing version's item, not the listed
                                                    // item.
                                                    IndentMaterial.ItemId = RoutingVersion.Item.Id;
                                                    IndentMaterial.ProcessForItemId = RoutingVersion.Item.Id;
                                                    // The SKU is loaded only to take its process for the
                                                    // material.
                                                    TalraVia.Poco.SKU SKU1 = GenericNhibernateLazyLoadingFrameDAL.Get<TalraVia.Poco.SKU>(RoutingVersion.SKU.Id, LoginDTO);
                                                    IndentMaterial.ProcessId = SKU1.Process.Id;
                                                    IndentMaterial.SKUId = RoutingVersion.SKU.Id;
                                                    // The version's item is loaded only to take its
                                                    // stock UOM.
                                                    TalraVia.Poco.Item Item1 = GenericNhibernateLazyLoadingFrameDAL.Get<TalraVia.Poco.Item>(RoutingVersion.Item.Id, LoginDTO);
                                                    IndentMaterial.UOMId = Item1.StockUOM.Id;
                                                    // Material goes into the detail, the detail into the
                                                    // indent, and the indent into the step list. Later
                                                    // steps read index v-1 and its IndentDetailArray[0],
                                                    // so this order matters.
                                                    IndentDetail.IndentMaterialArray.Add(IndentMaterial);
                                                    IndentMaterials.Add(IndentMaterial);
                                                    Indent.IndentDetailArray.Add(IndentDetail);

                                                    AlterIndentIndentDTOs.Add(Indent);
                                                }
                                                // Every step after the first builds its indent the
                                                // same way, except for where the material comes
                                                // from.
                                                if (v != 0) // For the next iterations starting next to first
                                                {
                                                    // These are new objects for this step, so nothing is
                                                    // shared with the previous step's indent.
                                                    TalraVia.DTO.Indent.IndentDTO Indent1 = new TalraVia.DTO.Indent.IndentDTO();
                                                    TalraVia.DTO.Indent.IndentDetailDTO IndentDetail1 = new TalraVia.DTO.Indent.IndentDetailDTO();
                                                    TalraVia.DTO.Indent.IndentMaterialDTO IndentMaterial1 = new TalraVia.DTO.Indent.IndentMaterialDTO();

                                                    // Location type picks the transaction type and
                                                    // nature exactly as it does for the first step.
                                                    if (RoutingVersion.RoutingVersionDetailArray[v].LocationType == 0)
                                                    {
                                                        Indent1.BizTransactionTypeId = BIZTransactionTypeIdForIn;
                                                        Indent1.IndentNature = 1;//For FG
                                                    }
                                                    if (RoutingVersion.RoutingVersionDetailArray[v].LocationType == 1 || RoutingVersion.RoutingVersionDetailArray[v].LocationType == 2)
                                                    {
                                                        Indent1.BizTransactionTypeId = BIZTransactionTypeIdForOut;
                                                        Indent1.IndentNature = 2; //For Semi Fg
                                                    }
                                                    // Header fields other than the step-specific ones
                                                    // match the first step's indent.
                                                    Indent1.OUId = LoginDTO.WorkOUId;
                                                    Indent1.ChangeReasonId = -1;
                                                    Indent1.IndentExpectedCompletionDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                                    Indent1.IndentExpectedFirstDeliveryDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                                    Indent1.IndentIndentDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                                    Indent1.IndentIndentType = 0;//Production
                                                    Indent1.IndentReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                                    Indent1.IndentReferenceNumber = "";
                                                    Indent1.IndentVersion = 1;
                                                    Indent1.PartyBranchId = RoutingVersion.RoutingVersionDetailArray[v].PartyBranch.Id;
                                                    Indent1.PeriodId = LoginDTO.WorkPeriodId;
                                                    Indent1.ProcessId = RoutingVersion.RoutingVersionDetailArray[v].Process.Id;
                                                    // The in-charge of the step's work center becomes
                                                    // the receiver here too. Setting WorkCenterId after
                                                    // this read has no effect on the lookup.
                                                    TalraVia.Poco.WorkCenter WorkCenter = GenericNhibernateLazyLoadingFrameDAL.Get<TalraVia.Poco.WorkCenter>(RoutingVersion.RoutingVersionDetailArray[v].WorkCenter.Id, LoginDTO);
                                                    Indent1.ReceivedbyId = WorkCenter.Incharge.Id;
                                                    Indent1.WorkCenterId = RoutingVersion.RoutingVersionDetailArray[v].WorkCenter.Id;


                                                    // The detail again describes this step's output item
                                                    // and SKU, and carries the step id for the split
                                                    // pass.
                                                    IndentDetail1.IndentDetailSlNo = 1;
                                                    IndentDetail1.MMDetailId = -1;
                                                    IndentDetail1.LinkTypeId = -1899997952; //item direct
                                                    IndentDetail1.ItemId = RoutingVersion.RoutingVersionDetailArray[v].OutputItem.Id;
                                                    IndentDetail1.RoutingDetailId = RoutingVersion.RoutingVersionDetailArray[v].Id;
                                                    IndentDetail1.SKUId = RoutingVersion.RoutingVersionDetailArray[v].OutputSKU.Id;
                                                    IndentDetail1.RoutingId = RoutingVersion.Routing.Id;
                                                    // Every step plans the same ordered quantity, so
                                                    // later steps consume that quantity, not the
                                                    // version-scaled one. Example: version quantity 2
                                                    // and ordered quantity 5 give 10 for step 0's
                                                    // material and 5 for step 1's.
                                                    IndentDetail1.IndentDetailPlannedQuantity = ListItemDTOs[i].Quantity;
                                                    IndentDetail1.IndentDetailRate = RoutingVersion.RoutingVersionDetailArray[v].StandaredRate;
                                                    IndentDetail1.NestingPlanId = -1;

                                                    // The material serial follows the step number, so
                                                    // the second step gets 2.
                                                    IndentMaterial1.IndentMaterialSlNo = Convert.ToInt16(v + 1);
                                                    IndentMaterial1.IndentMaterialAdjustQuantity = 0;
                                                    // A later step consumes what the previous step
                                                    // outputs. Its material is the previous indent's
                                                    // output item, SKU and planned quantity. Index v-1
                                                    // lines up because AlterIndentIndentDTOs starts
                                                    // empty for this item and gets exactly one indent
                                                    // per step, in step order.
                                                    IndentMaterial1.IndentMaterialFinalQuantity = AlterIndentIndentDTOs[v - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                    IndentMaterial1.IndentMaterialLevel = 0;
                                                    IndentMaterial1.IndentMaterialMaterialRequiredPer = 1;
                                                    IndentMaterial1.IndentMaterialMaterialSlNo = 1;
                                                    IndentMaterial1.IndentMaterialNetQuantity = AlterIndentIndentDTOs[v - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                    IndentMaterial1.IndentMaterialProcessForQty = AlterIndentIndentDTOs[v - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                    IndentMaterial1.IndentMaterialTotalQuantity = AlterIndentIndentDTOs[v - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                    IndentMaterial1.IndentMaterialRequiredQuantity = AlterIndentIndentDTOs[v - 1].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                                    IndentMaterial1.IndentMaterialType = 0;
                                                    IndentMaterial1.IndentMaterialWastePercentage = 0;
                                                    // The material item is the previous step's output
                                                    // item, read back from the indent built for it.
                                                    IndentMaterial1.ItemId = AlterIndentIndentDTOs[v - 1].IndentDetailArray[0].ItemId;
                                                    IndentMaterial1.ProcessForItemId = AlterIndentIndentDTOs[v - 1].IndentDetailArray[0].ItemId;
                                                    // The process comes from the previous routing step,
                                                    // which is the one that produced this material.
                                                    IndentMaterial1.ProcessId = RoutingVersion.RoutingVersionDetailArray[v - 1].Process.Id;
                                                    // The SKU is likewise the previous step's output
                                                    // SKU.
                                                    IndentMaterial1.SKUId = AlterIndentIndentDTOs[v - 1].IndentDetailArray[0].SKUId;
                                                    // The UOM comes from the listed item's stock UOM.
                                                    // The first step instead uses the routing version
                                                    // item's stock UOM.
                                                    IndentMaterial1.UOMId = Item.StockUOM.Id;


                                                    // The material is added to the detail before the
                                                    // indent joins the list, so the next step can read
                                                    // this indent's detail at index v.
                                                    IndentMaterials.Add(IndentMaterial1);
                                                    IndentDetail1.IndentMaterialArray.Add(IndentMaterial1);
                                                    Indent1.IndentDetailArray.Add(IndentDetail1);
                                                    AlterIndentIndentDTOs.Add(Indent1);

                                                }
                                            }
                                            // The step indents are appended to IndentDTOs, and the
                                            // block below tags and collects everything in that
                                            // list.
                                            if (AlterIndentIndentDTOs.Count > 0)//Again set to the main list IndentDTOs if greater than zero
                                            {
                                                // Step indents are appended in step order, so indent
                                                // t here is step t.
                                                for (int t = 0; t < AlterIndentIndentDTOs.Count; t++)
                                                {
                                                    IndentDTOs.Add(AlterIndentIndentDTOs[t]);
                                                }
                                            }
                                        }
                                        else
                                        {

                                            // A routing version with no detail rows cannot produce
                                            // indents, so the whole call fails and is rolled back.
                                            throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("No Entries Found in RoutingVersionDetail Table for this Routing >>" + RoutingVersion.Routing.Name + "With ths Version >>" + RoutingVersion.Version.ToString());
                                        }
                                    }

                                    // Tagging mirrors the BOM path, except that type 2 lines are
                                    // combined here.
                                    if (IndentDTOs.Count > 0)
                                    {
                                        // On this path IndentDTOs holds only this item's step
                                        // indents, or nothing when a nesting plan is set.
                                        for (int k = 0; k < IndentDTOs.Count; k++)
                                        {
                                            // The work order type is read from the version list
                                            // entry, which has the same id as the reloaded
                                            // RoutingVersion.
                                            if (RoutingVersions[RoutingVersionIndex].WorkOrderType == 2)
                                            {
                                                IndentDTOs[k].IsSingle = 0;
                                                IndentDTOs[k].Combine = 1;
                                                IndentDTOsTemp.Add(IndentDTOs[k]);
                                            }

                                            // For type 0, every step is single and only the first
                                            // step is combined.
                                            if (RoutingVersions[RoutingVersionIndex].WorkOrderType == 0)
                                            {
                                                if (k == 0)
                                                {
                                                    IndentDTOs[k].IsSingle = 1;
                                                    IndentDTOs[k].Combine = 1;
                                                    IndentDTOsTemp.Add(IndentDTOs[k]);
                                                }
                                                else
                                                {
                                                    IndentDTOs[k].IsSingle = 1;
                                                    IndentDTOs[k].Combine = 0;
                                                    IndentDTOsTemp.Add(IndentDTOs[k]);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }

                    #region split

                    // Collects the indents that are returned. Details that are not split keep
                    // their indent object, and split ones contribute one copy per part.
                    System.Collections.Generic.List<TalraVia.DTO.Indent.IndentDTO> IndentDTOs2 = new System.Collections.Generic.List<TalraVia.DTO.Indent.IndentDTO>();
                    // A fresh data-access instance is made for the split lookups, and it is the
                    // one committed below.
                    GenericNhibernateLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                    // Indents are visited in the order they were tagged, so the result keeps item
                    // order, then step order.
                    for (int ind = 0; ind < IndentDTOsTemp.Count; ind++)
                    {
                        // The split decision is made per detail, using the step that detail's
                        // RoutingDetailId points to.
                        for (int indd = 0; indd < IndentDTOsTemp[ind].IndentDetailArray.Count; indd++)
                        {
                            // RoutingDetailId is read for every detail. Details built on the
                            // routing+BOM path set it from their routing step.
                            TalraVia.Poco.RoutingVersionDetail RoutingVersionDetail1 = GenericNhibernateLazyLoadingFrameDAL.Get<TalraVia.Poco.RoutingVersionDetail>(IndentDTOsTemp[ind].IndentDetailArray[indd].RoutingDetailId, LoginDTO);
                            // Steps with Splits of 0 or 1 are passed through with their quantities
                            // unchanged.
                            if (RoutingVersionDetail1.Splits > 1)
                            {
                                // The original required quantities are saved first because every
                                // part scales from them, and the loops below overwrite the same
                                // material objects.
                                System.Collections.ArrayList Qty = new System.Collections.ArrayList();
                                // Required quantities are saved in material order, so Qty[tt]
                                // lines up with IndentMaterialArray[tt] inside the loops.
                                for (int tt = 0; tt < IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray.Count; tt++)
                                {
                                    Qty.Add(IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray[tt].IndentMaterialRequiredQuantity);
                                }
                                // The planned quantity is captured before the loop overwrites it,
                                // so every part divides the original value.
                                double q = IndentDTOsTemp[ind].IndentDetailArray[indd].IndentDetailPlannedQuantity;
                                // Math.Floor keeps every part but the last a whole number. With q
                                // smaller than Splits, u is 0 and the whole quantity falls to the
                                // last part.
                                double u = Math.Floor(q / RoutingVersionDetail1.Splits);//28/3=9
                                // Running total of the parts already emitted. On the last
                                // iteration it is reused to hold the last part's size.
                                double sum = 0;

                                // Splits the planned quantity into Splits parts. The first
                                // Splits-1 parts take the floored share u, and the last part takes
                                // the remainder, so the parts add back to q. Example: q=28,
                                // Splits=3 gives u=9, parts 9, 9 and 28-18=10.
                                for (int g = 1; g < RoutingVersionDetail1.Splits + 1; g++)
                                {
                                    // g counts parts from 1 to Splits. Only part Splits takes the
                                    // remainder.
                                    if (g == RoutingVersionDetail1.Splits)
                                    {
                                        // Subtracting the running total gives the remainder, so
                                        // the parts add up exactly to q.
                                        sum = q - sum;
                                        IndentDTOsTemp[ind].IndentDetailArray[indd].IndentDetailPlannedQuantity = sum;
                                        for (int tt = 0; tt < IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray.Count; tt++)
                                        {
                                            double test = Convert.ToDouble(Qty[tt]);
                                            // ProcessForQty is set to the part size itself, not
                                            // scaled by the material ratio.
                                            IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray[tt].IndentMaterialProcessForQty = sum;
                                            // Each material is rescaled from its original required
                                            // quantity in proportion to this part's share of q.
                                            // Example: 56 required for q=28 gives 56/28*10=20 for
                                            // the last part of 10, and 18 for each part of 9. The
                                            // result is rounded to 4 decimals.
                                            double result = Math.Round((test / q) * (sum), 4);
                                            // The same scaled value goes into required, total, net
                                            // and final, matching how these four fields were equal
                                            // before the split.
                                            IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray[tt].IndentMaterialRequiredQuantity = result;
                                            IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray[tt].IndentMaterialTotalQuantity = result;
                                            IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray[tt].IndentMaterialNetQuantity = result;
                                            IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray[tt].IndentMaterialFinalQuantity = result;
                                        }
                                        // DeserializeObject builds a new object graph, so later
                                        // parts overwriting the source indent do not change copies
                                        // already added. The source indent is left holding the
                                        // last part's values.
                                        IndentDTOs2.Add(Newtonsoft.Json.JsonConvert.DeserializeObject<TalraVia.DTO.Indent.IndentDTO>(PooledCommonFunctionFrameDAL.SerializeJson(IndentDTOsTemp[ind])));
                                    }
                                    else
                                    {
                                        // Parts before the last all take the same floored share u.
                                        sum += u;
                                        // The shared source detail is overwritten with this part's
                                        // size just before it is copied.
                                        IndentDTOsTemp[ind].IndentDetailArray[indd].IndentDetailPlannedQuantity = u;
                                        for (int tt = 0; tt < IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray.Count; tt++)
                                        {
                                            double test = Convert.ToDouble(Qty[tt]);
                                            IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray[tt].IndentMaterialProcessForQty = u;
                                            // Each part scales from the saved original quantity
                                            // test, never from a value an earlier part wrote.
                                            double result = Math.Round((test / q) * (u), 4);
                                            IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray[tt].IndentMaterialRequiredQuantity = result;
                                            IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray[tt].IndentMaterialTotalQuantity = result;
                                            IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray[tt].IndentMaterialNetQuantity = result;
                                            IndentDTOsTemp[ind].IndentDetailArray[indd].IndentMaterialArray[tt].IndentMaterialFinalQuantity = result;
                                        }
                                        // A separate copy is added for each non-final part.
                                        IndentDTOs2.Add(Newtonsoft.Json.JsonConvert.DeserializeObject<TalraVia.DTO.Indent.IndentDTO>(PooledCommonFunctionFrameDAL.SerializeJson(IndentDTOsTemp[ind])));
                                    }
                                }
                            }
                            else
                            {
                                // Without splitting, the same indent object is added, not a copy,
                                // and its quantities are unchanged.
                                IndentDTOs2.Add(IndentDTOsTemp[ind]);
                            }
                        }
                    }


                    #endregion split
                    // The commit happens only after every item and split succeeds. Any exception
                    // reaches the catch, which rolls back and rethrows.
                    GenericNhibernateLazyLoadingFrameDAL.Commit();
                    // Returns the split and pass-through indents after the commit succeeds.
                    return IndentDTOs2;
                }
                catch (Exception ex)
                {
                    // The null check covers a failure while constructing the data-access object.
                    if (GenericNhibernateLazyLoadingFrameDAL != null)
                    {
                        // Undoes the work of the current session instance before the exception is
                        // rethrown.
                        GenericNhibernateLazyLoadingFrameDAL.Rollback();
                    }
                    throw ex;
                }
                finally
                {

                    // Runs after both the return and the rethrow, so the pooled helper is released
                    // either way.
                    PooledCommonFunctionFrameDAL.Dispose();

                    // Drops the references to the session and item DAL once the call ends.
                    GenericNhibernateLazyLoadingFrameDAL = null;
                    ItemDAL = null;
                }
            }

        }

}
