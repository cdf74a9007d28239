/*
 * Reads item-party price data through the DAL and returns it as JSON strings, and saves an item
 * party together with its nested detail and charge rows. The save paths follow one sequence:
 * convert the DTO to a POCO, count one number for the header plus one for each detail and each
 * charge, reserve that many from the "ITEMPARTY" auto-number series, and hand out ids from
 * StartNumber. They then assign standard fields, fill an event log, Save or SaveOrUpdate, and
 * commit only when the caller passed no shared transaction. SaveItemParty handles a header whose
 * ItemPartyId is 0 and sends any other id to SaveItemPartyFromUpdateNew. The report methods share
 * a Count flag: false returns serialized rows, and true returns the first row's NumberOfRecords as
 * plain text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.CustomCode.ItemParty;
using TalraVia.DTO.ItemParty;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.DevadminDAL.DTO.Base;
using Newtonsoft.Json;



namespace Evrenia.MMBLL.ItemParty
{
    /// <summary>
    /// Creates a new DAL, common-function or event-log helper inside each method and holds no state
    /// between calls, so each call stands on its own.
    /// </summary>
    public class ItemPartyBLL : IItemPartyBLL
    {
        /// <summary>
        /// Loads only the Id, Code and Name fields of ItemParty rows that match the criteria, maps
        /// them to picklist DTOs and returns them serialized as JSON.
        /// </summary>
        public string GetSelectListItemParty(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL object_CommonFunction = new CommonFunctionFrameDAL();
            IGenericFrameDAL object_GenericClass = new GenericNhibernateFrameDAL();
            IEnumerable<ItemPartyPicklistDTO> Picklist = null;
            try
            {
                List<TalraVia.Poco.ItemParty> PocoList = new List<TalraVia.Poco.ItemParty>();
                PocoList = object_GenericClass.GetGenericCriteriaLoadFields<TalraVia.Poco.ItemParty>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO, null);
                Picklist = object_CommonFunction.GenericConversionPocoListToPicklist<ItemPartyPicklistDTO>(PocoList);
                string jsonData = object_CommonFunction.SerializeJson(Picklist);
                return (jsonData);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                object_CommonFunction = null;
                object_GenericClass = null;
                Picklist = null;
            }
        }

        /// <summary>
        /// Saves an item party with its details and charges and returns the header id, which is
        /// either newly numbered or taken from an existing matching header. When SameTransaction is
        /// given it is used for every call and is not committed here, so the caller owns the
        /// commit. Any exception rolls back whichever DAL object was in use, including a shared
        /// one.
        /// </summary>
        public int SaveItemParty(ItemPartyDTO ItemPartyDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            IGenericLazyLoadingFrameDAL object_GenericClass = null;
            ICommonFunctionFrameDAL object_CommonFunction = new CommonFunctionFrameDAL();
            IItemPartyDAL object_ItemPartyDAL = new ItemPartyDAL();
            IFillFrameDLLEventLogDTO object_FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                // EventId starts at 1 for the header and gains one for each detail and each
                // charge. For example, two details with 3 and 1 charges give 1 + 2 + 4 = 7 numbers
                // to reserve.
                int EventId = 1;
                // Reuses the caller's transaction when one is given; otherwise it opens a
                // lazy-loading DAL bound to this login.
                object_GenericClass = SameTransaction ?? new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                if (SameTransaction != null)
                {
                    object_GenericClass = SameTransaction;
                }
                TalraVia.Poco.ItemParty ItemPartyPoco = object_CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.ItemParty>(ItemPartyDTO);
                // Starts the header POCO with an empty detail list, so the detail POCOs built in
                // the loop further down are the only ones attached to it.
                ItemPartyPoco.ItemPartyDetailArray = new List<TalraVia.Poco.ItemPartyDetail>();
                // ItemPartyid decides the final write: 0 means Save as a new header, and non-zero
                // means SaveOrUpdateGeneric on a header that already exists.
                int ItemPartyid = ItemPartyPoco.Id;
                // The branch tests the DTO's ItemPartyId, not the converted POCO Id; a non-zero id
                // goes to SaveItemPartyFromUpdateNew.
                if (ItemPartyDTO.ItemPartyId == 0)
                {
                    // Forces the POCO Id to 0 whatever the conversion copied, so the new-header
                    // path below starts from a clean id.
                    ItemPartyPoco.Id = 0;
                    ItemPartyid = ItemPartyPoco.Id;
                    for (int i = 0; i < ItemPartyDTO.ItemPartyDetailArray.Count; i++)
                    {
                        EventId++;
                        for (int j = 0; j < ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray.Count; j++)
                        {
                            EventId++;
                        }
                    }
                    // Reserves EventId numbers in one call; StartNumber is the base of every id
                    // assigned below.
                    AutoNumberDTO AutoNumberDetails = object_GenericClass.GetNumber(EventId, "ITEMPARTY", LoginDTO);
                    //Itemparty
                    if (ItemPartyPoco.Id == 0)
                    {
                        // A new header takes StartNumber itself, and its details and charges take
                        // the numbers above it.
                        ItemPartyPoco.Id = AutoNumberDetails.StartNumber;
                    }
                    // Fills the standard fields for the "ITEMPARTY" entity on the POCO and keeps
                    // the object returned in place of the original.
                    ItemPartyPoco = object_GenericClass.StandardFieldAssiging<TalraVia.Poco.ItemParty>("ITEMPARTY", ItemPartyPoco, LoginDTO, true);

                    // The lookup for an existing header, and the closing of the previous period,
                    // run only when this method owns the transaction. Inside a caller's
                    // transaction the record is always saved as a new header.
                    if (SameTransaction == null)
                    {
                        // The criteria require Item, SKU, Party and PeriodFromDate to all match,
                        // joined by AND inside one AND section.
                        List<AttributesCriteriaDTO> AttributesCriteriaDTO_List = new List<AttributesCriteriaDTO>();
                        List<SectionCriteriaDTO> SectionCriteriaDTO_List = new List<SectionCriteriaDTO>();
                        CriteriaDTO CriteriaDTO = new CriteriaDTO();
                        AttributesCriteriaDTO AttributesCriteriaDTO_Temp = new AttributesCriteriaDTO();
                        List<ItemPartyPicklistDTO> DataList = new List<ItemPartyPicklistDTO>();
                        AttributesCriteriaDTO_Temp = new AttributesCriteriaDTO();
                        AttributesCriteriaDTO_Temp.FieldName = "Item";
                        AttributesCriteriaDTO_Temp.OperationType = CriteriaDTO.OperationType.Equal;
                        AttributesCriteriaDTO_Temp.FieldValue = ItemPartyDTO.ItemId;
                        AttributesCriteriaDTO_Temp.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributesCriteriaDTO_List.Add(AttributesCriteriaDTO_Temp);

                        AttributesCriteriaDTO_Temp = new AttributesCriteriaDTO();
                        AttributesCriteriaDTO_Temp.FieldName = "SKU";
                        AttributesCriteriaDTO_Temp.OperationType = CriteriaDTO.OperationType.Equal;
                        AttributesCriteriaDTO_Temp.FieldValue = ItemPartyDTO.SkuId;
                        AttributesCriteriaDTO_Temp.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributesCriteriaDTO_List.Add(AttributesCriteriaDTO_Temp);

                        AttributesCriteriaDTO_Temp = new AttributesCriteriaDTO();
                        AttributesCriteriaDTO_Temp.FieldName = "Party";
                        AttributesCriteriaDTO_Temp.OperationType = CriteriaDTO.OperationType.Equal;
                        AttributesCriteriaDTO_Temp.FieldValue = ItemPartyDTO.PartyId;
                        AttributesCriteriaDTO_Temp.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributesCriteriaDTO_List.Add(AttributesCriteriaDTO_Temp);

                        AttributesCriteriaDTO_Temp = new AttributesCriteriaDTO();
                        AttributesCriteriaDTO_Temp.FieldName = "PeriodFromDate";
                        AttributesCriteriaDTO_Temp.OperationType = CriteriaDTO.OperationType.Equal;
                        // Compares on the first detail's EffectiveFrom converted to epoch form.
                        // ItemPartyDetailArray must therefore have at least one entry; an empty
                        // list throws here and the save is rolled back.
                        AttributesCriteriaDTO_Temp.FieldValue = object_CommonFunction.ToEpoch(ItemPartyDTO.ItemPartyDetailArray[0].ItemPartyDetailEffectiveFrom);
                        AttributesCriteriaDTO_Temp.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributesCriteriaDTO_List.Add(AttributesCriteriaDTO_Temp);


                        SectionCriteriaDTO SectionCriteriaDTO_Temp = new SectionCriteriaDTO();
                        SectionCriteriaDTO_Temp.AttributesCriteriaList = AttributesCriteriaDTO_List;
                        SectionCriteriaDTO_Temp.OperationType = CriteriaDTO.SectionOperationType.AND;
                        SectionCriteriaDTO_List.Add(SectionCriteriaDTO_Temp);

                        CriteriaDTO.SectionCriteriaList = SectionCriteriaDTO_List;
                        // Looks for a header that already has this item, SKU, party and from-date.
                        DataList = object_ItemPartyDAL.ItemPartyPicklist(CriteriaDTO, LoginDTO);
                        // An exact period match makes the DTO, the local id and the POCO all take
                        // the existing header's Id. The write at the end then uses
                        // SaveOrUpdateGeneric, while the details still get fresh ids from the
                        // reserved block.
                        if (DataList.Count != 0)
                        {
                            ItemPartyDTO.ItemPartyId = DataList[0].Id;
                            ItemPartyid = DataList[0].Id;
                            ItemPartyPoco.Id = DataList[0].Id;
                        }
                        else
                        {
                            // With no exact match, the search repeats on Item, SKU and Party alone
                            // to find any earlier period for the same combination.
                            List<AttributesCriteriaDTO> AttributesCriteriaDTO_List1 = new List<AttributesCriteriaDTO>();
                            List<SectionCriteriaDTO> SectionCriteriaDTO_List1 = new List<SectionCriteriaDTO>();
                            CriteriaDTO CriteriaDTO1 = new CriteriaDTO();
                            AttributesCriteriaDTO AttributesCriteriaDTO_Temp2 = new AttributesCriteriaDTO();
                            List<ItemPartyPicklistDTO> DataList1 = new List<ItemPartyPicklistDTO>();
                            AttributesCriteriaDTO_Temp2 = new AttributesCriteriaDTO();
                            AttributesCriteriaDTO_Temp2.FieldName = "Item";
                            AttributesCriteriaDTO_Temp2.OperationType = CriteriaDTO.OperationType.Equal;
                            AttributesCriteriaDTO_Temp2.FieldValue = ItemPartyDTO.ItemId;
                            AttributesCriteriaDTO_Temp2.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                            AttributesCriteriaDTO_List1.Add(AttributesCriteriaDTO_Temp2);

                            AttributesCriteriaDTO_Temp2 = new AttributesCriteriaDTO();
                            AttributesCriteriaDTO_Temp2.FieldName = "SKU";
                            AttributesCriteriaDTO_Temp2.OperationType = CriteriaDTO.OperationType.Equal;
                            AttributesCriteriaDTO_Temp2.FieldValue = ItemPartyDTO.SkuId;
                            AttributesCriteriaDTO_Temp2.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                            AttributesCriteriaDTO_List1.Add(AttributesCriteriaDTO_Temp2);

                            AttributesCriteriaDTO_Temp2 = new AttributesCriteriaDTO();
                            AttributesCriteriaDTO_Temp2.FieldName = "Party";
                            AttributesCriteriaDTO_Temp2.OperationType = CriteriaDTO.OperationType.Equal;
                            AttributesCriteriaDTO_Temp2.FieldValue = ItemPartyDTO.PartyId;
                            AttributesCriteriaDTO_Temp2.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                            AttributesCriteriaDTO_List1.Add(AttributesCriteriaDTO_Temp2);

                            SectionCriteriaDTO SectionCriteriaDTO_Temp1 = new SectionCriteriaDTO();
                            SectionCriteriaDTO_Temp1.AttributesCriteriaList = AttributesCriteriaDTO_List1;
                            SectionCriteriaDTO_Temp1.OperationType = CriteriaDTO.SectionOperationType.AND;
                            SectionCriteriaDTO_List1.Add(SectionCriteriaDTO_Temp1);

                            CriteriaDTO1.SectionCriteriaList = SectionCriteriaDTO_List1;
                            DataList1 = object_ItemPartyDAL.ItemPartyPicklist(CriteriaDTO1, LoginDTO);
                            // An earlier period exists: the new record is saved under a new header
                            // numbered StartNumber, and the last row returned by the lookup has
                            // its period closed.
                            if (DataList1.Count != 0)
                            {
                                ItemPartyDTO.ItemPartyId = 0;
                                ItemPartyid = 0;
                                ItemPartyPoco.Id = AutoNumberDetails.StartNumber;
                                int Count = DataList1.Count;
                                // The earlier period ends the day before the new one starts; for
                                // example, a new EffectiveFrom on day 10 gives an EffectiveTo of
                                // day 9.
                                DateTime EffectiveFromDate = ItemPartyDTO.ItemPartyDetailArray[0].ItemPartyDetailEffectiveFrom.AddDays(-1);
                                // Loads the detail named by the last row of the lookup so its own
                                // EffectiveFrom can be checked.
                                TalraVia.Poco.ItemPartyDetail obj = object_GenericClass.Get<TalraVia.Poco.ItemPartyDetail>(DataList1[Count - 1].DetailId, LoginDTO);
                                // The new period must begin at least one day after the old one.
                                // Old from day 5 and new from day 6 give a limit of day 5, and 5
                                // <= 5 passes; a new from-date of day 5 gives day 4 and fails.
                                if (obj.EffectiveFrom <= EffectiveFromDate)
                                {
                                    // Builds the HQL that sets EffectiveTo on the old detail and
                                    // runs it through the same DAL object that the catch block
                                    // rolls back.
                                    var Query = UpdateItemParty(DataList1[Count - 1].DetailId, EffectiveFromDate, LoginDTO);
                                    object_GenericClass.ExceuteUpdateHqlQuery(Query, LoginDTO);
                                }
                                else
                                {
                                    // The message reports the earliest allowed from-date, which is
                                    // the old EffectiveFrom plus one day, formatted as yyyy/M/d
                                    // HH:mm:ss.
                                    DateTime date1 = obj.EffectiveFrom.AddDays(1);
                                    var finaldate = String.Format("{0:yyyy/M/d HH:mm:ss}", date1);
                                    // This validation failure reaches the catch block, which rolls
                                    // back before rethrowing.
                                    throw new ValidationFaliedException("EffectiveFrom Date must be Greater than of :" + finaldate);
                                }

                            }
                            else
                            {
                                // No header exists for this item, SKU and party, so the record is
                                // saved as a new header numbered StartNumber.
                                ItemPartyDTO.ItemPartyId = 0;
                                ItemPartyid = 0;
                                ItemPartyPoco.Id = AutoNumberDetails.StartNumber;
                            }
                        }
                    }



                    // Itemparty Detail
                    int DetailArrayCount = 0;
                    // DetailArrayCount accumulates the details and charges numbered so far and
                    // offsets every later id. ChargesArrayCount holds the charge count of the
                    // current detail.
                    int ChargesArrayCount = 0;
                    // Trace with StartNumber 100 and two details, the first with 2 charges and the
                    // second with 1: detail ids 101 and 105, charge ids 102 and 103 for the first
                    // detail and 106 for the second.
                    for (int i = 0; i < ItemPartyDTO.ItemPartyDetailArray.Count; i++)
                    {
                        // Each detail points at the header id, which may be an existing header's
                        // id taken from the exact-match lookup.
                        ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyId = ItemPartyPoco.Id;
                        // Detail id = StartNumber + DetailArrayCount + i + 1, computed before
                        // DetailArrayCount is bumped for this detail.
                        ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyDetailId = AutoNumberDetails.StartNumber + DetailArrayCount + i + 1;
                        // The conversion runs after the ids are set on the DTO, so the detail POCO
                        // carries them.
                        TalraVia.Poco.ItemPartyDetail ItemPartyDetailPoco = object_CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.ItemPartyDetail>(ItemPartyDTO.ItemPartyDetailArray[i]);
                        DetailArrayCount++;
                        ChargesArrayCount = 0;

                        // Itemparty Detail charges
                        IList<TalraVia.Poco.ItemPartyCharges> ItemPartyChargesPoco_Array = new List<TalraVia.Poco.ItemPartyCharges>();
                        for (int j = 0; j < ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray.Count; j++)
                        {
                            // Charge id = StartNumber + DetailArrayCount + i + j + 1, where
                            // DetailArrayCount already includes the current detail.
                            ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray[j].ItemPartyChargesId = AutoNumberDetails.StartNumber + DetailArrayCount + i + j + 1;
                            ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray[j].ItemPartyDetailId = ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyDetailId;
                            TalraVia.Poco.ItemPartyCharges ItemPartyChargesPoco = object_CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.ItemPartyCharges>(ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray[j]);
                            // Links each charge POCO to its detail POCO object as well as by the
                            // ItemPartyDetailId set just above.
                            ItemPartyChargesPoco.ItemPartyDetail = ItemPartyDetailPoco;
                            ItemPartyChargesPoco_Array.Add(ItemPartyChargesPoco);
                            // After the loop this equals the number of charges on the detail, and
                            // it stays 0 when there are none.
                            ChargesArrayCount = j + 1;
                        }
                        // Carries this detail's charges into the offset used for the next detail's
                        // ids.
                        DetailArrayCount = DetailArrayCount + ChargesArrayCount;
                        ItemPartyDetailPoco.ItemPartyChargesArray = ItemPartyChargesPoco_Array;
                        ItemPartyPoco.ItemPartyDetailArray.Add(ItemPartyDetailPoco);

                    }

                    EventLogDTO Eventlogdto = null;
                    // Serializes the DTO after all ids are assigned, so the event log's JSON
                    // includes the generated header, detail and charge ids.
                    var JsonData = object_CommonFunction.SerializeJson(ItemPartyDTO);
                    // Both branches fill the same event log; only the write differs, Save for a
                    // new header and SaveOrUpdateGeneric for a reused one.
                    if (ItemPartyid == 0)
                    {
                        Eventlogdto = object_FillFrameDLLEventLogDTO.FillEventLog("Save ItemParty", "", -1, LoginDTO.UserId, "", "", JsonData, LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveItemPartyEventTypeId, -1, -1, ItemPartyPoco.Id, -1, -1, LoginDTO);
                        object_GenericClass.Save(ItemPartyPoco, LoginDTO, Eventlogdto);
                    }
                    else
                    {
                        Eventlogdto = object_FillFrameDLLEventLogDTO.FillEventLog("Save ItemParty", "", -1, LoginDTO.UserId, "", "", JsonData, LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveItemPartyEventTypeId, -1, -1, ItemPartyPoco.Id, -1, -1, LoginDTO);

                        object_GenericClass.SaveOrUpdateGeneric(ItemPartyPoco, LoginDTO, Eventlogdto);
                    }
                    // Commits only a transaction this method opened; a caller's shared transaction
                    // is left open for the caller.
                    if (SameTransaction == null)
                    {
                        object_GenericClass.Commit();
                    }
                    // Returns the header id, which is either StartNumber or the id of the existing
                    // header that matched.
                    return ItemPartyPoco.Id;
                }
                else
                {
                    // A non-zero ItemPartyId skips the lookup and the period closing, and is saved
                    // with the same transaction argument.
                    return SaveItemPartyFromUpdateNew(ItemPartyDTO, LoginDTO, SameTransaction);
                }
            }
            catch (Exception ex)
            {

                // Rolls back whichever DAL object was in use, so a caller's shared transaction is
                // rolled back too, before the exception is rethrown.
                if (object_GenericClass != null)
                {
                    object_GenericClass.Rollback();
                }
                throw ex;
            }
            finally
            {
                object_GenericClass = null;
                object_CommonFunction = null;
                object_ItemPartyDAL = null;
                object_FillFrameDLLEventLogDTO = null;
            }
        }

        /// <summary>
        /// Returns item parties as JSON after filling each charge row's ChargeDetailOperationType
        /// from the Charge master linked to its detail.
        /// </summary>
        public string GetItemParty(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL object_GenericClass = null;
            ICommonFunctionFrameDAL object_common_function = new CommonFunctionFrameDAL();
            try
            {

                IItemPartyDAL object_ItemPartyDAL = new ItemPartyDAL();
                List<ItemPartyDTO> ItemPartyDTO_List = new List<ItemPartyDTO>();
                // The DAL query returns the item parties with their nested detail and charge
                // arrays already filled.
                ItemPartyDTO_List = object_ItemPartyDAL.GetItemParty(CriteriaDTO, LoginDTO);
                // Opens a lazy-loading DAL only for the Charge lookups, then commits it after
                // serialization.
                object_GenericClass = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                for (int i = 0; i < ItemPartyDTO_List.Count; i++)
                {
                    for (int j = 0; j < ItemPartyDTO_List[i].ItemPartyDetailArray.Count; j++)
                    {
                        // Loads the Charge once for each detail using the detail's ChargeId.
                        TalraVia.Poco.Charge ChargePoco = object_GenericClass.Get<TalraVia.Poco.Charge>(ItemPartyDTO_List[i].ItemPartyDetailArray[j].ChargeId, LoginDTO);
                        for (int k = 0; k < ItemPartyDTO_List[i].ItemPartyDetailArray[j].ItemPartyChargesArray.Count; k++)
                        {
                            for (int p = 0; p < ChargePoco.ChargeDetailArray.Count; p++)
                            {
                                // Copies the OperationType of the charge detail whose formula
                                // matches the row's FormulaId. If several match, the last one
                                // wins; if none match, the row keeps the value it had.
                                if (ChargePoco.ChargeDetailArray[p].Formula.Id == ItemPartyDTO_List[i].ItemPartyDetailArray[j].ItemPartyChargesArray[k].FormulaId)
                                {
                                    ItemPartyDTO_List[i].ItemPartyDetailArray[j].ItemPartyChargesArray[k].ChargeDetailOperationType = ChargePoco.ChargeDetailArray[p].OperationType;
                                }

                            }
                        }
                    }
                }
                string jsonData = object_common_function.SerializeJson<List<ItemPartyDTO>>(ItemPartyDTO_List);
                object_GenericClass.Commit();
                return (jsonData);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                object_GenericClass = null;
                object_common_function = null;
            }
            
        }

        /// <summary>
        /// With Count false, returns one page of register rows as JSON; with Count true, returns
        /// only the total record count as a plain number string.
        /// </summary>
        public string GetItemPartyRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IItemPartyDAL object_ItemPartyDAL = new ItemPartyDAL();
            ICommonFunctionFrameDAL object_common_function = new CommonFunctionFrameDAL();

            try
            {
                
                string jsonData = "";
                if (!Count)
                {
                    List<ItemPartyRegisterDTO> object_ItemPartyRegisterDTO = object_ItemPartyDAL.GetItemPartyRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    jsonData = object_common_function.SerializeJson<List<ItemPartyRegisterDTO>>(object_ItemPartyRegisterDTO);

                }
                else
                {
                    List<ItemPartyRegisterDTO> object_ItemPartyRegisterDTO = object_ItemPartyDAL.GetItemPartyRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode reads the first returned row, so the DAL must return at least one
                    // row carrying NumberOfRecords.
                    jsonData = object_ItemPartyRegisterDTO[0].NumberOfRecords.ToString();
                }
                return (jsonData);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                object_ItemPartyDAL = null;
                object_common_function = null;
            }
        }

        /// <summary>
        /// Builds, but does not run, an HQL update that sets EffectiveTo on one ItemPartyDetail;
        /// SaveItemParty runs the result.
        /// </summary>
        private string UpdateItemParty(int ItemPartyDetailId, DateTime ToDate, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL object_common_function = new CommonFunctionFrameDAL();
            try
            {
                string Query = " ";
                DateTime dateTime = ToDate;
                string formattedDate = "";
                // The date is rendered as d/MMM/yyyy, and because no culture is given, the month
                // abbreviation follows the current thread culture.
                formattedDate = String.Format("{0:d/MMM/yyyy}", dateTime);
                Query = @"UPDATE ItemPartyDetail itempartydetail SET itempartydetail.EffectiveTo=':todate' 
                where itempartydetail.Id=:itempartydetailid 
";
                // The names and values are paired by position, so both arrays must stay in the
                // same order.
                string[] ParamName = { "itempartydetailid", "todate" };
                object[] ParamValue = { ItemPartyDetailId, formattedDate };
                // Hands the query, names and values to ChangedByNamedParam, and the string it
                // returns is the finished query.
                Query = object_common_function.ChangedByNamedParam(Query, ParamName, ParamValue);
                return Query;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                object_common_function = null;
            }

        }
        /// <summary>
        /// Returns the detail rows matching the criteria as JSON, without opening a transaction.
        /// </summary>
        public string GetItemPartyDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL object_common_function = new CommonFunctionFrameDAL();
            try
            {
                IItemPartyDAL object_ItemPartyDAL = new ItemPartyDAL();
                List<ItemPartyDetailDTO> ItemPartyDetailDTO_List = new List<ItemPartyDetailDTO>();
                ItemPartyDetailDTO_List = object_ItemPartyDAL.GetItemPartyDetail(CriteriaDTO, LoginDTO);
                string jsonData = object_common_function.SerializeJson<List<ItemPartyDetailDTO>>(ItemPartyDetailDTO_List);
                return (jsonData);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                object_common_function = null;
            }

        }

        /// <summary>
        /// Saves an item party without looking up existing headers or closing earlier periods, and
        /// returns the header id. It rejects input that has no detail rows. The event log is filled
        /// only when this method owns the transaction; inside a caller's transaction Save or
        /// SaveOrUpdate receives a null event log.
        /// </summary>
        public int SaveItemPartyFromMMHead(ItemPartyDTO ItemPartyDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            IGenericLazyLoadingFrameDAL object_GenericClass = null;
            ICommonFunctionFrameDAL object_CommonFunction = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO object_FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                int EventId = 1;
                if (SameTransaction != null)
                {
                    object_GenericClass = SameTransaction;
                }
                else
                {
                    object_GenericClass = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                }


                TalraVia.Poco.ItemParty ItemPartyPoco = object_CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.ItemParty>(ItemPartyDTO);
                int ItemPartyid = ItemPartyPoco.Id;
                // Only a new header starts with an empty detail list; an existing header keeps
                // whatever detail list the conversion produced.
                if (ItemPartyPoco.Id == 0)
                {
                    ItemPartyPoco.ItemPartyDetailArray = new List<TalraVia.Poco.ItemPartyDetail>();
                }
                // A null detail array and an empty one both fail with the same message, and either
                // check fires before any numbers are reserved.
                if (ItemPartyDTO.ItemPartyDetailArray == null)
                {
                    throw new ValidationFaliedException("No Details passing in Itemparty Detail.Please check.");
                }


                if (ItemPartyDTO.ItemPartyDetailArray.Count == 0)
                {
                    throw new ValidationFaliedException("No Details passing in Itemparty Detail.Please check.");
                }
                // Counts the header, each detail and each charge. The count and the reservation
                // happen even when the header already exists and no detail ids are handed out.
                for (int i = 0; i < ItemPartyDTO.ItemPartyDetailArray.Count; i++)
                {
                    EventId++;
                    for (int j = 0; j < ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray.Count; j++)
                    {
                        EventId++;
                    }
                }



                AutoNumberDTO AutoNumberDetails = object_GenericClass.GetNumber(EventId, "ITEMPARTY", LoginDTO);

                if (ItemPartyPoco.Id == 0)
                {
                    ItemPartyPoco.Id = AutoNumberDetails.StartNumber;
                }
                // Standard fields are assigned for new and existing headers alike.
                ItemPartyPoco = object_GenericClass.StandardFieldAssiging<TalraVia.Poco.ItemParty>("ITEMPARTY", ItemPartyPoco, LoginDTO, true);


                int DetailArrayCount = 0;
                int ChargesArrayCount = 0;
                // Details and charges are numbered and attached only for a new header; an existing
                // header is written with only the fields of its converted POCO.
                if (ItemPartyid == 0)
                {
                    for (int i = 0; i < ItemPartyDTO.ItemPartyDetailArray.Count; i++)
                    {
                        ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyId = ItemPartyPoco.Id;
                        // Uses the same id scheme as SaveItemParty: with StartNumber 100 and
                        // details of 2 and 1 charges, the detail ids are 101 and 105.
                        ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyDetailId = AutoNumberDetails.StartNumber + DetailArrayCount + i + 1;
                        TalraVia.Poco.ItemPartyDetail ItemPartyDetailPoco = object_CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.ItemPartyDetail>(ItemPartyDTO.ItemPartyDetailArray[i]);
                        DetailArrayCount++;
                        ChargesArrayCount = 0;

                        // Itemparty Detail charges
                        IList<TalraVia.Poco.ItemPartyCharges> ItemPartyChargesPoco_Array = new List<TalraVia.Poco.ItemPartyCharges>();
                        for (int j = 0; j < ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray.Count; j++)
                        {
                            ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray[j].ItemPartyChargesId = AutoNumberDetails.StartNumber + DetailArrayCount + i + j + 1;
                            ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray[j].ItemPartyDetailId = ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyDetailId;
                            TalraVia.Poco.ItemPartyCharges ItemPartyChargesPoco = object_CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.ItemPartyCharges>(ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray[j]);
                            ItemPartyChargesPoco.ItemPartyDetail = ItemPartyDetailPoco;
                            ItemPartyChargesPoco_Array.Add(ItemPartyChargesPoco);
                            ChargesArrayCount = j + 1;
                        }
                        DetailArrayCount = DetailArrayCount + ChargesArrayCount;
                        ItemPartyDetailPoco.ItemPartyChargesArray = ItemPartyChargesPoco_Array;
                        ItemPartyPoco.ItemPartyDetailArray.Add(ItemPartyDetailPoco);

                    }
                }
                EventLogDTO Eventlogdto = null;
                var JsonData = object_CommonFunction.SerializeJson(ItemPartyDTO);

                // The event log is built only for a call in its own transaction; otherwise
                // Eventlogdto stays null.
                if (SameTransaction == null)
                {
                    Eventlogdto = object_FillFrameDLLEventLogDTO.FillEventLog("Save ItemParty", "", -1, LoginDTO.UserId, "", "", JsonData, LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveItemPartyEventTypeId, -1, -1, ItemPartyPoco.Id, -1, -1, LoginDTO);
                }
                // Save is used for a new header and SaveOrUpdate for an existing one.
                if (ItemPartyid == 0)
                {
                    object_GenericClass.Save(ItemPartyPoco, LoginDTO, Eventlogdto);
                }
                else
                {
                    object_GenericClass.SaveOrUpdate(ItemPartyPoco, LoginDTO, Eventlogdto);
                }
                // Commits only a transaction opened here.
                if (SameTransaction == null)
                {
                    object_GenericClass.Commit();
                }
                return ItemPartyPoco.Id;
            }
            catch (Exception ex)
            {
                // Rolls back the DAL in use, whether opened here or passed in, and then rethrows.
                if (object_GenericClass != null)
                {
                    object_GenericClass.Rollback();
                }
                throw ex;

            }
            finally
            {
                object_GenericClass = null;
                object_CommonFunction = null;
                object_FillFrameDLLEventLogDTO = null;
            }
        }

        /// <summary>
        /// Returns a page of price revision rows as JSON, or, when Count is true, the total number
        /// of matching records as text.
        /// </summary>
        public string GetPriceRevisionList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IItemPartyDAL object_ItemPartyDAL = new ItemPartyDAL();

            ICommonFunctionFrameDAL object_common_function = new CommonFunctionFrameDAL();

            try
            {
                
                string jsonData = "";
                if (!Count)
                {
                    List<PriceRevisionListDTO> object_PriceRevisionListDTO = object_ItemPartyDAL.GetPriceRevisionList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    jsonData = object_common_function.SerializeJson<List<PriceRevisionListDTO>>(object_PriceRevisionListDTO);

                }
                else
                {
                    List<PriceRevisionListDTO> object_PriceRevisionListDTO = object_ItemPartyDAL.GetPriceRevisionList(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode needs at least one returned row in order to read NumberOfRecords.
                    jsonData = object_PriceRevisionListDTO[0].NumberOfRecords.ToString();
                }
                return (jsonData);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                object_ItemPartyDAL = null;
                object_common_function = null;
            }
        }

        

        /// <summary>
        /// Returns a page of lead-time master rows as JSON, or the first row's NumberOfRecords when
        /// Count is true.
        /// </summary>
        public string GetMasterListLeadTime(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            IItemPartyDAL object_ItemPartyDAL = new ItemPartyDAL();

            ICommonFunctionFrameDAL object_common_function = new CommonFunctionFrameDAL();

            try
            {
               
                string jsonData = "";

                if (!Count)
                {
                    List<MasterListLeadTimeDTO> object_MasterListLeadTimeDTO = object_ItemPartyDAL.GetMasterListLeadTime(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    jsonData = object_common_function.SerializeJson<List<MasterListLeadTimeDTO>>(object_MasterListLeadTimeDTO);

                }
                else
                {
                    List<MasterListLeadTimeDTO> object_MasterListLeadTimeDTO = object_ItemPartyDAL.GetMasterListLeadTime(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // An empty result in count mode makes this index access throw before a count
                    // is returned.
                    jsonData = object_MasterListLeadTimeDTO[0].NumberOfRecords.ToString();
                }
                return (jsonData);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                object_ItemPartyDAL = null;
                object_common_function = null;
            }
        }

        /// <summary>
        /// Returns a page of price entry register rows as JSON, or the total record count as text
        /// when Count is true.
        /// </summary>
        public string GetPriceEntryRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            IItemPartyDAL object_ItemPartyDAL = new ItemPartyDAL();

            ICommonFunctionFrameDAL object_common_function = new CommonFunctionFrameDAL();

            try
            {
                
                string jsonData = "";

                if (!Count)
                {
                    List<PriceEntryRegisterReportDTO> object_PriceEntryRegisterReportDTO = object_ItemPartyDAL.GetPriceEntryRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    jsonData = object_common_function.SerializeJson<List<PriceEntryRegisterReportDTO>>(object_PriceEntryRegisterReportDTO);

                }
                else
                {
                    List<PriceEntryRegisterReportDTO> object_PriceEntryRegisterReportDTO = object_ItemPartyDAL.GetPriceEntryRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count comes from the first row's NumberOfRecords, not from the size of
                    // the list.
                    jsonData = object_PriceEntryRegisterReportDTO[0].NumberOfRecords.ToString();
                }
                return (jsonData);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                object_ItemPartyDAL = null;
                object_common_function = null;
            }
        }

        /// <summary>
        /// Reached from SaveItemParty when ItemPartyId is non-zero, and saves through Save or
        /// SaveOrUpdate according to the converted POCO Id. When that Id is 0 it numbers a new
        /// header and its details just as the new-save path does, but without the existing-header
        /// lookup. The detail array is not checked, so a null array throws at the counting loop and
        /// the transaction is rolled back.
        /// </summary>
        int SaveItemPartyFromUpdateNew(ItemPartyDTO ItemPartyDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            IGenericLazyLoadingFrameDAL object_GenericClass = null;
            ICommonFunctionFrameDAL object_CommonFunction = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO object_FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                int EventId = 1;
                if (SameTransaction != null)
                {
                    object_GenericClass = SameTransaction;
                }
                else
                {
                    object_GenericClass = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                }


                TalraVia.Poco.ItemParty ItemPartyPoco = object_CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.ItemParty>(ItemPartyDTO);
                int ItemPartyid = ItemPartyPoco.Id;
                // Only a POCO with Id 0 has its detail list cleared; for an existing Id the
                // converted detail list is left as it is.
                if (ItemPartyPoco.Id == 0)
                {
                    ItemPartyPoco.ItemPartyDetailArray = new List<TalraVia.Poco.ItemPartyDetail>();
                }
                // Counts the header plus every detail and charge; the numbers are reserved even
                // when none are used for an existing header.
                for (int i = 0; i < ItemPartyDTO.ItemPartyDetailArray.Count; i++)
                {
                    EventId++;
                    for (int j = 0; j < ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray.Count; j++)
                    {
                        EventId++;
                    }
                }



                AutoNumberDTO AutoNumberDetails = object_GenericClass.GetNumber(EventId, "ITEMPARTY", LoginDTO);

                if (ItemPartyPoco.Id == 0)
                {
                    ItemPartyPoco.Id = AutoNumberDetails.StartNumber;
                }
                ItemPartyPoco = object_GenericClass.StandardFieldAssiging<TalraVia.Poco.ItemParty>("ITEMPARTY", ItemPartyPoco, LoginDTO, true);


                int DetailArrayCount = 0;
                int ChargesArrayCount = 0;
                // Detail and charge ids are generated only for a new header, using the same
                // StartNumber offsets as the other save methods.
                if (ItemPartyid == 0)
                {
                    for (int i = 0; i < ItemPartyDTO.ItemPartyDetailArray.Count; i++)
                    {
                        ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyId = ItemPartyPoco.Id;
                        ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyDetailId = AutoNumberDetails.StartNumber + DetailArrayCount + i + 1;
                        TalraVia.Poco.ItemPartyDetail ItemPartyDetailPoco = object_CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.ItemPartyDetail>(ItemPartyDTO.ItemPartyDetailArray[i]);
                        DetailArrayCount++;
                        ChargesArrayCount = 0;

                        // Itemparty Detail charges
                        IList<TalraVia.Poco.ItemPartyCharges> ItemPartyChargesPoco_Array = new List<TalraVia.Poco.ItemPartyCharges>();
                        for (int j = 0; j < ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray.Count; j++)
                        {
                            ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray[j].ItemPartyChargesId = AutoNumberDetails.StartNumber + DetailArrayCount + i + j + 1;
                            ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray[j].ItemPartyDetailId = ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyDetailId;
                            TalraVia.Poco.ItemPartyCharges ItemPartyChargesPoco = object_CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.ItemPartyCharges>(ItemPartyDTO.ItemPartyDetailArray[i].ItemPartyChargesArray[j]);
                            ItemPartyChargesPoco.ItemPartyDetail = ItemPartyDetailPoco;
                            ItemPartyChargesPoco_Array.Add(ItemPartyChargesPoco);
                            ChargesArrayCount = j + 1;
                        }
                        DetailArrayCount = DetailArrayCount + ChargesArrayCount;
                        ItemPartyDetailPoco.ItemPartyChargesArray = ItemPartyChargesPoco_Array;
                        ItemPartyPoco.ItemPartyDetailArray.Add(ItemPartyDetailPoco);

                    }
                }
                EventLogDTO Eventlogdto = null;
                var JsonData = object_CommonFunction.SerializeJson(ItemPartyDTO);

                // An event log is filled only when this method opened its own transaction.
                if (SameTransaction == null)
                {
                    Eventlogdto = object_FillFrameDLLEventLogDTO.FillEventLog("Save ItemParty", "", -1, LoginDTO.UserId, "", "", JsonData, LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveItemPartyEventTypeId, -1, -1, ItemPartyPoco.Id, -1, -1, LoginDTO);
                }
                // A POCO Id of 0 on entry means insert; otherwise SaveOrUpdate writes the existing
                // header.
                if (ItemPartyid == 0)
                {
                    object_GenericClass.Save(ItemPartyPoco, LoginDTO, Eventlogdto);
                }
                else
                {

                    object_GenericClass.SaveOrUpdate(ItemPartyPoco, LoginDTO, Eventlogdto);
                }
                if (SameTransaction == null)
                {
                    object_GenericClass.Commit();
                }
                return ItemPartyPoco.Id;
            }
            catch (Exception ex)
            {
                // Rolls back the DAL in use, including one passed in by the caller, and then
                // rethrows.
                if (object_GenericClass != null)
                {
                    object_GenericClass.Rollback();
                }
                throw ex;

            }
            finally
            {
                object_GenericClass = null;
                object_CommonFunction = null;
                object_FillFrameDLLEventLogDTO = null;
            }
        }


        /// <summary>
        /// Returns the item-party detail picklist as JSON. The query runs through ItemPartyDAL, and
        /// the lazy-loading DAL opened here is committed afterwards.
        /// </summary>
        public string GetSelectListItemPartyDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL object_GenericClass = null;
            ICommonFunctionFrameDAL object_CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                object_GenericClass = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                ItemPartyDAL object_ItemPartyDAL = new ItemPartyDAL();
                List<ItemPartyDetailPicklistDTO> objectdto = object_ItemPartyDAL.ItemPartyDetailPicklist(CriteriaDTO, LoginDTO);
                string jsonData = object_CommonFunction.SerializeJson(objectdto);
                object_GenericClass.Commit();
                return (jsonData);
            }
            catch (Exception)
            {
                // Rethrows the exception unchanged, keeping its original stack trace.
                throw;
            }
            finally
            {
                object_GenericClass = null;
                object_CommonFunction = null;
            }
        }

        /// <summary>
        /// Returns a page of discount price rows as JSON, or the total matching record count as
        /// text when Count is true.
        /// </summary>
        public string GetDiscountPriceReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL object_common_function = new CommonFunctionFrameDAL();
            IItemPartyDAL object_ItemPartyDAL = new ItemPartyDAL();

            try
            {

                string jsonData = "";

                if (!Count)
                {
                    List<DiscountPriceListDTO> object_DiscountPriceListDTO = object_ItemPartyDAL.GetDiscountPriceReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    jsonData = object_common_function.SerializeJson<List<DiscountPriceListDTO>>(object_DiscountPriceListDTO);

                }
                else
                {
                    List<DiscountPriceListDTO> object_DiscountPriceListDTO = object_ItemPartyDAL.GetDiscountPriceReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode reads NumberOfRecords from the first returned row and needs at
                    // least one row.
                    jsonData = object_DiscountPriceListDTO[0].NumberOfRecords.ToString();
                }
                return (jsonData);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                object_ItemPartyDAL = null;
                object_common_function = null;
            }
        }
        /// <summary>
        /// Returns a page of item price list rows as JSON, or the first row's NumberOfRecords when
        /// Count is true.
        /// </summary>
        public string GetItemPriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL object_common_function = new CommonFunctionFrameDAL();
            IItemPartyDAL object_ItemPartyDAL = new ItemPartyDAL();

            try
            {

                string jsonData = "";

                if (!Count)
                {
                    List<ItemPriceListDTO> object_ItemPriceListDTO = object_ItemPartyDAL.GetItemPriceListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    jsonData = object_common_function.SerializeJson<List<ItemPriceListDTO>>(object_ItemPriceListDTO);

                }
                else
                {
                    List<ItemPriceListDTO> object_ItemPriceListDTO = object_ItemPartyDAL.GetItemPriceListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count string is built from the first row, so an empty list throws here.
                    jsonData = object_ItemPriceListDTO[0].NumberOfRecords.ToString();
                }
                return (jsonData);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                object_ItemPartyDAL = null;
                object_common_function = null;
            }
        }

        /// <summary>
        /// Returns a page of purchase price list rows as JSON, or the total record count as text
        /// when Count is true.
        /// </summary>
        public string GetPurchasePriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL object_common_function = new CommonFunctionFrameDAL();
            IItemPartyDAL object_ItemPartyDAL = new ItemPartyDAL();

            try
            {

                string jsonData = "";

                if (!Count)
                {
                    List<PurchasePriceListReportDTO> object_PurchasePriceListReportDTO = object_ItemPartyDAL.GetPurchasePriceListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    jsonData = object_common_function.SerializeJson<List<PurchasePriceListReportDTO>>(object_PurchasePriceListReportDTO);

                }
                else
                {
                    List<PurchasePriceListReportDTO> object_PurchasePriceListReportDTO = object_ItemPartyDAL.GetPurchasePriceListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Reads the total from the first row's NumberOfRecords, which requires a
                    // non-empty result.
                    jsonData = object_PurchasePriceListReportDTO[0].NumberOfRecords.ToString();
                }
                return (jsonData);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                object_ItemPartyDAL = null;
                object_common_function = null;
            }
        }
        //GetHALInventorySavingReport
        public string GetHALInventorySavingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL object_common_function = new CommonFunctionFrameDAL();
            IItemPartyDAL object_ItemPartyDAL = new ItemPartyDAL();

            try
            {

                string jsonData = "";

                if (!Count)
                {
                    List<HALInventoryDTO> object_HALInventoryDTO = object_ItemPartyDAL.GetHALInventorySavingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    jsonData = object_common_function.SerializeJson<List<HALInventoryDTO>>(object_HALInventoryDTO);

                }
                else
                {
                    List<HALInventoryDTO> object_HALInventoryDTO = object_ItemPartyDAL.GetHALInventorySavingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode depends on the DAL returning at least one row that carries
                    // NumberOfRecords.
                    jsonData = object_HALInventoryDTO[0].NumberOfRecords.ToString();
                }
                return (jsonData);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                object_ItemPartyDAL = null;
                object_common_function = null;
            }
        }

        /// <summary>
        /// Deletes one detail row and its charge rows in a single SQL batch and commits. It returns
        /// true on success; every failure is rolled back and rethrown, so false is never returned.
        /// </summary>
        public bool DeleteItemPartyDetail(int ItemPartyDetailId,int ItemPartyId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL object_GenericClass = null;
            try
            {
                object_GenericClass = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Charges are deleted before their detail, so no charge row is left pointing at a
                // detail that is gone; the ids are integers concatenated into the text.
                string query = "DELETE FROM MITEMPARTYCHARGES WHERE ITEMPARTYDETAILID =" + ItemPartyDetailId.ToString() + " ";
                // The detail delete is limited to the given detail id and its parent ItemPartyId.
                query = query + "DELETE FROM MITEMPARTYDETAIL WHERE ITEMPARTYDETAILID =" + ItemPartyDetailId.ToString() + "and ITEMPARTYID = "+ ItemPartyId.ToString()+ " ";
                // Both statements go in one ExceuteUpdateQuery call and are committed together on
                // the next line.
                object_GenericClass.ExceuteUpdateQuery(query, LoginDTO);
                object_GenericClass.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // On any failure the DAL opened here is rolled back before the exception is
                // rethrown.
                if (object_GenericClass != null)
                {
                    object_GenericClass.Rollback();
                }
                throw ex;
            }
        }

    }
}
