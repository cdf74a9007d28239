/*
 * Business logic for engineering change requests (ECR) and engineering change notices (ECN), which
 * share one ECR record. It covers paged picklist and report JSON, delete, and a large Save. Save
 * converts the incoming DTO and its four child lists to pocos and gives them ids from a reserved
 * number block. It then writes everything through one lazy-loading session. On the ECN path it may
 * also create a new item revision and close the old one, and after the commit it starts BOM
 * regeneration. Every method builds its own data-access objects, so the class holds no state
 * between calls.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Item;
using TalraVia.DTO.ECR;
using TalraVia.CustomCode.ECR;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.BOM;
using TalraVia.CustomCode.Item;
using TalraVia.Poco;
using TalraVia.DTO.ItemStock;
using Evrenia.MMBLL.Item;
using Evrenia.MMBLL.BOM;
using TalraVia.CustomCode.BOM;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.DTO.AutoNumber;


namespace Evrenia.MMBLL.ECRBLL
{
    /// <summary>
    /// Stateless implementation of IECRBLL: each call creates its own helpers and sessions and
    /// clears its references in a finally block.
    /// </summary>
    public class ECRBLL : IECRBLL
    {
        /// <summary>
        /// Returns one page of ECR picklist rows as JSON. FirstNumber and MaxResult page the
        /// criteria query, which loads only Id, ECRNumber, ECNNumber and ToItemCode for each row.
        /// </summary>
        public string GetSelectListECR(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL _GenericNhibernateFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            IEnumerable<ECRPicklistDTO> _ECRPicklistDTO = null;
            try
            {
                string selectList;
                //Fill code for ECR
                if (!IsCount)
                {
                    List<TalraVia.Poco.ECR> _ECR = new List<TalraVia.Poco.ECR>();
                    _ECR = _GenericNhibernateFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.ECR>("Id,ECRNumber,ECNNumber,ToItemCode", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);
                    // The partly loaded pocos are mapped onto picklist DTOs and serialized as a
                    // single JSON array.
                    _ECRPicklistDTO = _ICommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ECRPicklistDTO>(_ECR);
                    selectList = _ICommonFunctionFrameDAL.SerializeJson<IEnumerable<ECRPicklistDTO>>(_ECRPicklistDTO);
                }
                else
                {
                    selectList = 0.ToString();
                }
                return selectList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // References are cleared on every exit, whether the method returns or throws.
                _ICommonFunctionFrameDAL = null;
                _GenericNhibernateFrameDAL = null;
                _ECRPicklistDTO = null;
            }
        }


        //--Save ECR
        public string Save(ECRDTO ECRDTO, LoginDTO LoginDTO)
        {
            // Save keeps every write up to the commit in one session (_GenericLazyLoading). IsECR
            // 0 inserts a new ECR or replaces the children of an existing one. IsECR 1 handles the
            // ECN side: it sets the target item, generates an ECN number if needed and replaces
            // the children. Any exception rolls the session back. The method returns the ECR
            // number on both paths.
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _GenericLazyLoading = null;

            // A second session used only to read the source item for a new revision; it is
            // committed straight after that read.
            IGenericLazyLoadingFrameDAL _GenericLazyLoading1 = null;

            IVnoGenerationDLL _IVnoGenerationDLL = new VnoGenerationDLL();
            IFillFrameDLLEventLogDTO _IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            // Used only after the main commit, to regenerate the BOM on the ECN path.
            var _IBOMBLL = new BOMBLL();

            try
            {
                // Passed to BOM regeneration as NewItem. It stays 1 unless a new revision is
                // copied from the production item (ECRType 0), where it becomes 0.
                byte InsertItem = 1;

                _GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Keeps the incoming id before it may be replaced, so the ECR branch below can
                // tell a new record (0) from an update.
                int Oldid = ECRDTO.ECRId;
                //Get StartNumber and EndNumber for createing Primary key
                int totalnumber = Math.Max(Math.Max(ECRDTO.ECRDetailArray.Count, ECRDTO.ECRItemArray.Count), Math.Max(ECRDTO.ECRImpactArray.Count, ECRDTO.ECRStockArray.Count));
                // Reserves a block of numbers: the largest child list count plus 5. A new header takes
                // StartNumber, and each child row takes StartNumber + i + 1. For example, with a
                // start of 1000 and three details, the header is 1000 and the details are 1001,
                // 1002 and 1003.
                AutoNumberDTO AutoNoDTO = _GenericLazyLoading.GetNumber(totalnumber + 5, "ECR", LoginDTO);              
                // Only a new header takes StartNumber. An existing ECR keeps its id, but its child
                // rows still get fresh ids from this save's block. This fits the later
                // delete-and-reinsert of all four child tables.
                if (ECRDTO.ECRId == 0)
                {
                    ECRDTO.ECRId = AutoNoDTO.StartNumber;                   
                }

                //Convert DTO To Poco 
                TalraVia.Poco.ECR _ECR = _ICommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.ECR>(ECRDTO);
                // One list per child table. Each is filled from its DTO array in the same order,
                // so row order is kept.
                List<ECRDetail> _ECRDetail = new List<ECRDetail>();
                List<ECRItem> _ECRItem = new List<ECRItem>();
                List<ECRImpact> _ECRImpact = new List<ECRImpact>();
                List<ECRStock> _ECRStock = new List<ECRStock>();

                // Each of the four loops numbers from StartNumber + 1 on its own. For example,
                // with a start of 500, the first detail, item, impact and stock rows are each 501
                // in their own table. The block of max count + 5 covers the longest list.
                for (int i = 0; i < ECRDTO.ECRDetailArray.Count; i++)
                {
                    //Convert DtoTo Poco detail Items
                    TalraVia.Poco.ECRDetail _ECRDetail1 = _ICommonFunctionFrameDAL.GenericConversionDToToPoco<ECRDetail>(ECRDTO.ECRDetailArray[i]);
                    // The parent reference ties the child to this header when the header is saved.
                    _ECRDetail1.ECR = _ECR;                   
                     _ECRDetail1.Id = AutoNoDTO.StartNumber + i+1;
                    _ECRDetail.Add(_ECRDetail1);
                }
                for (int i = 0; i < ECRDTO.ECRItemArray.Count; i++)
                {
                    //Convert DtoTo Poco detail Items
                    TalraVia.Poco.ECRItem _ECRItem1 = _ICommonFunctionFrameDAL.GenericConversionDToToPoco<ECRItem>(ECRDTO.ECRItemArray[i]);
                    _ECRItem1.ECR = _ECR;
                    _ECRItem1.Id = AutoNoDTO.StartNumber  + i+1;
                    _ECRItem.Add(_ECRItem1);
                }
                for (int i = 0; i < ECRDTO.ECRImpactArray.Count; i++)
                {
                    //Convert DtoTo Poco detail Items
                    TalraVia.Poco.ECRImpact _ECRImpact1 = _ICommonFunctionFrameDAL.GenericConversionDToToPoco<ECRImpact>(ECRDTO.ECRImpactArray[i]);
                    _ECRImpact1.ECR = _ECR;
                    _ECRImpact1.Id = AutoNoDTO.StartNumber + i+1;
                    _ECRImpact.Add(_ECRImpact1);
                }
                for (int i = 0; i < ECRDTO.ECRStockArray.Count; i++)
                {
                    //Convert DtoTo Poco detail Items
                    TalraVia.Poco.ECRStock _ECRStock1 = _ICommonFunctionFrameDAL.GenericConversionDToToPoco<ECRStock>(ECRDTO.ECRStockArray[i]);
                    _ECRStock1.ECR = _ECR;
                    _ECRStock1.Id = AutoNoDTO.StartNumber+ i+1;
                    _ECRStock.Add(_ECRStock1);
                }
                // The child lists are attached to the header, and only the header is handed to the
                // later save calls.
                _ECR.ECRDetailArray = _ECRDetail;
                _ECR.ECRItemArray = _ECRItem;
                _ECR.ECRImpactArray = _ECRImpact;
                _ECR.ECRStockArray = _ECRStock;

                //Assign Standard Fields &Save Object
                _ECR = _GenericLazyLoading.StandardFieldAssiging<TalraVia.Poco.ECR>("ECR", _ECR, LoginDTO,true);

                //Log Creation
                string json = _ICommonFunctionFrameDAL.SerializeJson<ECRDTO>(ECRDTO);

                // for saving ECR
                if (ECRDTO.IsECR == 0)
                {
                    // Loads the ECR transaction type by id. Its NOGenerationType decides whether a
                    // number is generated. Count is checked before index 0 is read.
                    IList<BIZTransactionType> _BIZTransactionType1 = _GenericLazyLoading.GetCondition<BIZTransactionType>("Id", _ECR.ECRBIZTransactionType.Id, OperationType.AND, LoginDTO, 0, 0);


                    if (Oldid == 0)
                    {
                        // A new ECR is always saved. A number is generated only when no ECR
                        // number was supplied.
                        {
                            // NOGenerationType 0 selects generated numbering. The next number
                            // comes from GetNextVno, using the ECR type and date, in the open
                            // session.
                            if (ECRDTO.ECRECRNumber == "" && _BIZTransactionType1.Count > 0)
                            {
                                if (_BIZTransactionType1?[0].NOGenerationType == 0)
                                {
                                    _ECR.ECRNumber = _IVnoGenerationDLL.GetNextVno(_ECR.ECRBIZTransactionType.Id, _ECR.ECRDate, LoginDTO, _GenericLazyLoading);
                                }

                            }

                            // Built after numbering, so the log text carries the final ECR number.
                            // The json payload is the DTO as it arrived.
                            EventLogDTO _EventLogDTO = _IFillFrameDLLEventLogDTO.FillEventLog("ECR Saved With" + _ECR.ECRNumber + "", "", -1, LoginDTO.UserId, "", "", json, LoginDTO.MachineIP, EventTypeConstant.SaveECREventTypeId, -1, -1, _ECR.Id, -1, -1, LoginDTO);
                            if (ECRDTO.IsECR == 0)
                            {
                                // An ECR-only save resets the target-item fields: Level 0, ToItem
                                // set to the item stored under id -1, and an empty code.
                                _ECR.Level = 0;
                                _ECR.ToItem = _GenericLazyLoading.Get<TalraVia.Poco.Item>(-1, LoginDTO);
                                _ECR.ToItemCode = "";
                            }
                               
                            // Inserts the header with its attached children, passing the event log
                            // along with the save.
                            _GenericLazyLoading.Save<TalraVia.Poco.ECR>(_ECR, LoginDTO, _EventLogDTO);
                        }
                    }
                    else
                    {
                        // For an existing ECR, nothing is written in this branch unless the DTO
                        // carries a non-empty ECR number.
                        if (ECRDTO.ECRECRNumber != "")
                        {
                            //Log Creation
                            EventLogDTO _EventLogDTO = _IFillFrameDLLEventLogDTO.FillEventLog("ECR Updated With" + _ECR.ECRNumber + "", "", -1, LoginDTO.UserId, "", "", json, LoginDTO.MachineIP, EventTypeConstant.SaveECREventTypeId, -1, -1, _ECR.Id, -1, -1, LoginDTO);

                            // The four child tables are cleared by header id before the header is
                            // saved again. Rows dropped from the DTO therefore disappear, and the
                            // new ids cannot meet the old rows.
                            IECRDAL _IECRDAL = new ECRDAL();
                            string deleteectrdetailsql = _IECRDAL.DeleteECRDetail(_ECR.Id, LoginDTO);
                            _GenericLazyLoading.ExceuteUpdateQuery(deleteectrdetailsql, LoginDTO);

                            string deletectritemsql = _IECRDAL.DeleteECRItem(_ECR.Id, LoginDTO);
                            _GenericLazyLoading.ExceuteUpdateQuery(deletectritemsql, LoginDTO);

                            string deleteectrimpactsql = _IECRDAL.DeleteECRImpact(_ECR.Id, LoginDTO);
                            _GenericLazyLoading.ExceuteUpdateQuery(deleteectrimpactsql, LoginDTO);

                            string deleteectrstocksql = _IECRDAL.DeleteECRStock(_ECR.Id, LoginDTO);
                            _GenericLazyLoading.ExceuteUpdateQuery(deleteectrstocksql, LoginDTO);

                            // Writes the header and its reattached child lists as an update.
                            _GenericLazyLoading.SaveOrUpdateGeneric(_ECR, LoginDTO, _EventLogDTO);
                        }
                    }
                }

                // for saving ECN
                if (ECRDTO.IsECR == 1)
                {
                        // A non-empty target code either finds an existing item or creates a new
                        // revision. An empty code resets ToItem to id -1 and blanks the code.
                        if (ECRDTO.ECRToItemCode != "")
                        {
                            IItemDAL _IItemDAL = new ItemDAL();
                            // If any item matches the code, the first match becomes ToItem and no
                            // new item is created.
                            List<ItemPickListDTONew> _itemPickListDTO = _IItemDAL.GetItemPicklists(ECRDTO.ECRToItemCode, LoginDTO);
                            if (_itemPickListDTO.Count > 0)
                            {
                                _ECR.ToItem = _GenericLazyLoading.Get<TalraVia.Poco.Item>(_itemPickListDTO[0].Id, LoginDTO);
                            }
                            else
                            {
                                // No item has this code, so the source item is copied into a new
                                // item revision with that code.
                                _GenericLazyLoading1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                                TalraVia.Poco.Item _Item = new TalraVia.Poco.Item();
                                // ECRType 0 copies the production item and marks the BOM link with
                                // InsertItem 0. Any other type copies Item.
                                if (_ECR.ECRType == 0)
                                {
                                    _Item = _GenericLazyLoading1.Get<TalraVia.Poco.Item>(_ECR.ProductionItem.Id, LoginDTO);
                                    InsertItem = 0;//Link BOM
                                }
                                else
                                {
                                    _Item = _GenericLazyLoading1.Get<TalraVia.Poco.Item>(_ECR.Item.Id, LoginDTO);
                                }

                                // The source item is converted to a DTO before the second session
                                // is committed. The copy is then changed only in memory.
                                ItemDTO _ItemDTO = _ICommonFunctionFrameDAL.GenericConversionPocoToDTo<ItemDTO>(_Item);
                                _GenericLazyLoading1.Commit();
                                // Only the first addon of the source is carried over, with its Id
                                // reset to 0 like ItemId below. A null or empty addon list becomes
                                // an empty list.
                                IList<ItemAddon> _ItemAddonArray = _ItemDTO.ItemAddon;
                                if (_ItemAddonArray != null)
                                {
                                    if (_ItemAddonArray.Count > 0)
                                    {
                                        ItemAddon _ItemAddon = _ItemAddonArray[0];
                                        _ItemAddon.Id = 0;
                                        IList<ItemAddon> _NewItemAddonArray = new List<ItemAddon>();
                                        _NewItemAddonArray.Add(_ItemAddon);
                                        _ItemDTO.ItemAddon = _NewItemAddonArray;
                                    }
                                    else
                                    {
                                        _ItemDTO.ItemAddon = new List<ItemAddon>();
                                    }
                                }
                                else
                                {
                                    _ItemDTO.ItemAddon = new List<ItemAddon>();
                                }
                                // The copy becomes a fresh item with the ECN's target code and
                                // version 1. Its routing, material, nesting and SKU links are
                                // cleared to -1 and its purchase rate to 0. It links back to the
                                // source item and is valid from now until the maximum date.
                                _ItemDTO.ItemCode = _ECR.ToItemCode;
                                _ItemDTO.ItemId = 0;
                                _ItemDTO.ItemVersion = 1;
                                _ItemDTO.RawMaterialItemId = -1;
                                _ItemDTO.NestingPlanId = -1;
                                _ItemDTO.ItemPurchaseRate = 0;
                                _ItemDTO.RoutingId = -1;
                                _ItemDTO.RawMaterialSKUId = -1;
                                _ItemDTO.MaterialGroupId = -1;
                                _ItemDTO.LinkItemId = _Item.Id;
                                _ItemDTO.ItemIntroducedDate = _ECR.ECNDate;
                                _ItemDTO.ItemIsItemRevised = 1;
                                _ItemDTO.ItemItemRevisedFrom = DateTime.Now;
                                _ItemDTO.ItemItemRevisedTo = new DateTime(9999, 12, 31);
                                IItemBLL _IItemBLL = new ItemBLL();
                                // ItemBLL.Save gets the main session, so the new item is written
                                // in the same transaction as the ECR. The returned id is set on
                                // the ToItem object.
                                _ECR.ToItem.Id = _IItemBLL.Save(_ItemDTO, LoginDTO, _GenericLazyLoading);

                                // Closes the source item: IsItemRevised becomes 0 and
                                // ItemRevisedTo becomes midnight of the previous day. For a run on
                                // day D, the old item ends at D-1 00:00:00 and the new revision
                                // starts at the current time on D.
                                var ToDate = string.Format("{0:yyyy/M/d 00:00:00}", DateTime.Now.AddDays(-1));
                                string Query = @"UPDATE Item item SET item.IsItemRevised=0,item.ItemRevisedTo=':todate' where item.Id in(:itemid )
";
                                string[] paramname = new string[] { "todate", "itemid" };
                                object[] paramvalue = new object[] { ToDate, _Item.Id };
                                // ChangedByNamedParam fills the :todate and :itemid placeholders.
                                // The resulting text then runs as HQL in the main session.
                                Query = _ICommonFunctionFrameDAL.ChangedByNamedParam(Query, paramname, paramvalue);

                                _GenericLazyLoading.ExceuteUpdateHqlQuery(Query, LoginDTO);


                            }
                        }
                        else
                        {
                            _ECR.ToItem = _GenericLazyLoading.Get<TalraVia.Poco.Item>(-1, LoginDTO);
                            _ECR.ToItemCode = "";
                        }
                        // Loads the ECN transaction type, whose NOGenerationType decides ECN
                        // numbering below.
                        IList<BIZTransactionType> _BIZTransactionType = _GenericLazyLoading.GetCondition<BIZTransactionType>("Id", _ECR.ECNBIZTransactionType.Id, OperationType.AND, LoginDTO, 0, 0);
                        // An ECN number of "0" means none has been assigned yet. It is generated
                        // only when the type exists and uses generated numbering. Either way the
                        // children are then replaced.
                        if (ECRDTO.ECRECNNumber == "0")
                        {
                            if (_BIZTransactionType.Count > 0)
                            {
                                if (_BIZTransactionType?[0].NOGenerationType == 0)
                                {
                                    _ECR.ECNNumber = _IVnoGenerationDLL.GetNextVno(_ECR.ECNBIZTransactionType.Id, _ECR.ECNDate, LoginDTO, _GenericLazyLoading);
                                }
                            }
                            IECRDAL _IECRDAL = new ECRDAL();
                            // On the ECN path, as on the ECR update, all four child tables are
                            // cleared before SaveOrUpdate re-inserts the rows in the DTO.
                            string deleteectrdetailsql = _IECRDAL.DeleteECRDetail(_ECR.Id, LoginDTO);
                            _GenericLazyLoading.ExceuteUpdateQuery(deleteectrdetailsql, LoginDTO);
                            string deletectritemsql = _IECRDAL.DeleteECRItem(_ECR.Id, LoginDTO);
                            _GenericLazyLoading.ExceuteUpdateQuery(deletectritemsql, LoginDTO);
                            string deleteectrimpactsql = _IECRDAL.DeleteECRImpact(_ECR.Id, LoginDTO);
                            _GenericLazyLoading.ExceuteUpdateQuery(deleteectrimpactsql, LoginDTO);
                            string deleteectrstocksql = _IECRDAL.DeleteECRStock(_ECR.Id, LoginDTO);
                            _GenericLazyLoading.ExceuteUpdateQuery(deleteectrstocksql, LoginDTO);
                            // No event log is passed here, unlike the ECR branch.
                            _GenericLazyLoading.SaveOrUpdateGeneric(_ECR, LoginDTO, null);
                        }

                        // Any other ECN number is kept as it is. Only the child tables are
                        // replaced and the header updated.
                        if (ECRDTO.ECRECNNumber != "0")
                        {
                            IECRDAL _IECRDAL = new ECRDAL();
                            string deleteectrdetailsql = _IECRDAL.DeleteECRDetail(_ECR.Id, LoginDTO);
                            _GenericLazyLoading.ExceuteUpdateQuery(deleteectrdetailsql, LoginDTO);
                            string deletectritemsql = _IECRDAL.DeleteECRItem(_ECR.Id, LoginDTO);
                            _GenericLazyLoading.ExceuteUpdateQuery(deletectritemsql, LoginDTO);
                            string deleteectrimpactsql = _IECRDAL.DeleteECRImpact(_ECR.Id, LoginDTO);
                            _GenericLazyLoading.ExceuteUpdateQuery(deleteectrimpactsql, LoginDTO);
                            string deleteectrstocksql = _IECRDAL.DeleteECRStock(_ECR.Id, LoginDTO);
                            _GenericLazyLoading.ExceuteUpdateQuery(deleteectrstocksql, LoginDTO);

                            _GenericLazyLoading.SaveOrUpdateGeneric(_ECR, LoginDTO, null);
                    }

                }
                // One commit covers all writes above: the header, its children, any new item and
                // the HQL update of the old item. BOM regeneration runs after it and outside this
                // transaction.
                _GenericLazyLoading.Commit();

                //BOM Revision


                if (ECRDTO.IsECR == 1)
                {
                    // Request for BOM regeneration. IsBomRevsionRequired starts as true and may be
                    // cleared by the To-item check below.
                    BOMAysncExpadeDTO _BOMAysncExpadeDTO = new BOMAysncExpadeDTO();
                    _BOMAysncExpadeDTO.BOMId = ECRDTO.BOMId;
                    _BOMAysncExpadeDTO.LoginDTO = LoginDTO;
                    _BOMAysncExpadeDTO.IsECNEffectRequired = true;
                    _BOMAysncExpadeDTO.NewItem = InsertItem;
                    _BOMAysncExpadeDTO.ECRId = ECRDTO.ECRId;
                    _BOMAysncExpadeDTO.IsBomRevsionRequired = true;
                    // Skipped for a null, empty or "none" (in any case) code. Otherwise the code
                    // must exist in the item master, or MethodNotAllowedException is thrown.
                    if (ECRDTO.ToItemCode != null)
                    {
                        if (ECRDTO.ToItemCode != "" && ECRDTO.ToItemCode.ToLower() != "none")
                        {
                            // A fresh session replaces the committed one, for this lookup only. If
                            // an exception is thrown from here, the catch rolls back only this
                            // lookup session; the earlier writes are already committed.
                            _GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                            IList<TalraVia.Poco.Item> _Item = _GenericLazyLoading.GetCondition<TalraVia.Poco.Item>("Code", ECRDTO.ToItemCode, OperationType.AND, LoginDTO, 0, 0);
                            if (_Item.Count == 0)
                            {
                                throw new MethodNotAllowedException("To Item Code does not found in Item master..");
                            }
                            else
                            {
                                // Revision is turned off when the To item differs from the item
                                // being changed. Example: ECRType 0, ProductionItemId 10, To item
                                // id 12 gives false, while id 10 keeps true. Type 1 checks ItemId
                                // only when ProductionItemId is -1.
                                if (ECRDTO.ECRECRType == 0 && ECRDTO.ProductionItemId != -1)
                                {
                                    if (ECRDTO.ProductionItemId != _Item[0].Id)
                                        _BOMAysncExpadeDTO.IsBomRevsionRequired = false;

                                }
                                else if (ECRDTO.ECRECRType == 1 && ECRDTO.ProductionItemId == -1 && ECRDTO.ItemId != -1)
                                {
                                    if (ECRDTO.ItemId != _Item[0].Id)
                                        _BOMAysncExpadeDTO.IsBomRevsionRequired = false;
                                }
                                else
                                {
                                    _BOMAysncExpadeDTO.IsBomRevsionRequired = true;
                                }
                            }

                            _GenericLazyLoading.Commit();
                        }
                    }

                    // Runs with the request built above, after the ECR data is already committed.
                    _IBOMBLL.RegenrateBOMDetailBasedonECNNew(_BOMAysncExpadeDTO);

                }

                // Generated numbers are copied back so the DTO passed to the event trigger carries
                // the final values.
                ECRDTO.ECRECRNumber = _ECR.ECRNumber;
                ECRDTO.ECRECNNumber = _ECR.ECNNumber;
                _ICommonFunctionFrameDAL.PostEventTrigger(ECRDTO, -1399999879, LoginDTO);
                return _ECR.ECRNumber;
            }
            catch (Exception ex)
            {
                if (_GenericLazyLoading != null)
                {
                    _GenericLazyLoading.Rollback();
                }
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
                _GenericLazyLoading = null;
                _GenericLazyLoading1 = null;
                _IVnoGenerationDLL = null;
                _IFillFrameDLLEventLogDTO = null;
                _IBOMBLL =null;
            }
        }
        //--Delete ECR
        public bool Delete(int ECRId, LoginDTO LoginDTO)
        {
            // Deletes an ECR with raw delete statements in one session. Item, impact, stock and
            // detail rows go first and the header last, so the header is removed only after its
            // children. The method returns true on commit; on failure it rolls back and rethrows.
            IGenericLazyLoadingFrameDAL _GenericLazyLoading = null;
            IFillFrameDLLEventLogDTO _IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            IECRDAL _IECRDAL = new ECRDAL();
            try
            {
                _GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                //Log Creation
                EventLogDTO _EventLogDTO = _IFillFrameDLLEventLogDTO.FillEventLog("Delete ECR With Id" + ECRId.ToString() + "", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, EventTypeConstant.DeleteECREventTypeId, -1, -1, ECRId, -1, -1, LoginDTO);             

                // Each DAL call returns statement text for this id, which the session executes
                // straight away.
                string deletectritemsql = _IECRDAL.DeleteECRItem(ECRId, LoginDTO);
                _GenericLazyLoading.ExceuteUpdateQuery(deletectritemsql, LoginDTO);

                string deleteectrimpactsql = _IECRDAL.DeleteECRImpact(ECRId, LoginDTO);
                _GenericLazyLoading.ExceuteUpdateQuery(deleteectrimpactsql, LoginDTO);

                string deleteectrstocksql = _IECRDAL.DeleteECRStock(ECRId, LoginDTO);
                _GenericLazyLoading.ExceuteUpdateQuery(deleteectrstocksql, LoginDTO);

                string deletectrdetailsql = _IECRDAL.DeleteECRDetailforECR(ECRId, LoginDTO);
                _GenericLazyLoading.ExceuteUpdateQuery(deletectrdetailsql, LoginDTO);

                // The header is deleted last, after all child tables are cleared.
                string deletectrsql = _IECRDAL.DeleteECR(ECRId, LoginDTO);
                _GenericLazyLoading.ExceuteUpdateQuery(deletectrsql, LoginDTO);

                // A single commit makes the five deletes take effect together.
                _GenericLazyLoading.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (_GenericLazyLoading != null) { _GenericLazyLoading.Rollback(); }
                throw ex;
            }
            finally
            {
                _GenericLazyLoading = null;
                _IFillFrameDLLEventLogDTO = null;
                _IECRDAL = null;
            }
        }
        /// <summary>
        /// Pages the ECR report through the DAL and returns the rows as a JSON array.
        /// </summary>
        public string GetECRReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IECRDAL _IECRDAL = new ECRDAL();

            try
            {
                List<ECRECNReportDTO> ECRECNReportDTO = _IECRDAL.GetECRReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<ECRECNReportDTO>>(ECRECNReportDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
                _IECRDAL = null;
            }
        }

        /// <summary>
        /// Same pattern as GetECRReport, using the DAL's ECN report query.
        /// </summary>
        public string GetECNReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IECRDAL _IECRDAL = new ECRDAL();

            try
            {
                List<ECRECNReportDTO> ECRECNReportDTO = _IECRDAL.GetECNReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                return _ICommonFunctionFrameDAL.SerializeJson<List<ECRECNReportDTO>>(ECRECNReportDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
                _IECRDAL = null;
            }
        }

        /// <summary>
        /// With Count false, returns the page of where-used rows as JSON. With Count true, returns
        /// only the record count as a plain number string.
        /// </summary>
        public string GetWhereUsedECRECNReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count=false)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IECRDAL _IECRDAL = new ECRDAL();

            try
            {
                string json = "";
                if (!Count)
                {
                    var WhereUsedECRECNReportDTO = _IECRDAL.GetWhereUsedECRECNReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = _ICommonFunctionFrameDAL.SerializeJson<List<WhereUsedECRECNReportDTO>>(WhereUsedECRECNReportDTO);
                }
                else
                {
                    // The count mode expects the DAL to return at least one row and reads
                    // NumberOfRecords from the first. An empty list would throw on the index.
                    var WhereUsedECRECNReportDTO = _IECRDAL.GetWhereUsedECRECNReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);json = WhereUsedECRECNReportDTO[0].NumberOfRecords.ToString();
                }
                return json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
                _IECRDAL = null;
            }
        }


    }
}
