/*
 * Implements the price list operations: delete, read as JSON, save with validation and versioning,
 * save across every OU of an item, the sales price report and the MRP lookup. Five of the seven
 * public methods create a GenericNhibernateLazyLoadingFrameDAL from the login, commit it on
 * success, and on any exception roll it back and rethrow. SavePriceList does most of the work in
 * one such session. It validates the rates, rejects overlapping entries, and reserves ids for the
 * header and its children. It then resolves the SKU through GenerateSkuForPriceList and decides
 * between insert and update by looking up a matching stored row. When a new version is created, it
 * closes the previous version with the SQL built by UpdatePricelist. SavePriceListForMultipleOU
 * copies one request per OU and calls SavePriceList for each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Constant;
using TalraVia.CustomCode.PriceList;
using TalraVia.DTO.PriceList;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;
namespace Evrenia.MMBLL.PriceList
{
    /// <summary>
    /// The class has no fields. Every method builds its own DAL and helper objects, so no state
    /// carries from one call to the next.
    /// </summary>
    public class PriceListBLL : IPriceListBLL
    {
        #region Method

        #region DeletePriceList

        /// <summary>
        /// This method is used to delete the PriceList
        /// </summary>
        /// <returns>true when deleted</returns>
        public bool DeletePriceList(Int64 PriceListId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            IFillFrameDLLEventLogDTO EventLog = new FillFrameDLLEventLogDTO();
            try
            {
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The price list id goes through Convert.ToInt32 for the event log, so an id above
                // Int32.MaxValue throws OverflowException before anything is deleted; the catch
                // then rolls back and rethrows.
                EventLogDTO DeleteEventLogDTO = EventLog.FillEventLog("Delete PriceList With Id:" + PriceListId.ToString(), "", -1, LoginDTO.UserId,
                    "", "", "", LoginDTO.MachineIP,
                    EventTypeConstant.DeletePriceListEventTypeId, -1, -1, Convert.ToInt32(PriceListId), -1, -1, LoginDTO);

                // The delete and its event log entry share this session, so the Commit below makes
                // both permanent together.
                GenericLazy.Delete<TalraVia.Poco.PriceList>(PriceListId, LoginDTO, DeleteEventLogDTO);
                GenericLazy.Commit();
                // Failures are rethrown, never turned into false, so a caller only ever sees true
                // or an exception.
                return true;
            }
            catch (Exception ex)
            {
                // GenericLazy is still null if its constructor threw, and then there is no session
                // to roll back.
                if (GenericLazy != null)
                    GenericLazy.Rollback();
                throw ex;
            }
            finally
            {
                GenericLazy = null;
                EventLog = null;
            }
        }
        #endregion

        #region GetPriceList
        /// <summary>
        /// This method is used to get the PriceList
        /// </summary>
        /// <returns>PriceList as JSON</returns>
        public string GetPriceList(Int64 PriceListId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            PriceListDTO PriceListDTO = new PriceListDTO();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            String EditJson = "";
            try
            {
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The entity is loaded and mapped to the DTO before Commit, so any lazy loading
                // during the conversion happens while the session is still open.
                TalraVia.Poco.PriceList oPriceList = GenericLazy.Get<TalraVia.Poco.PriceList>(PriceListId, LoginDTO);
                PriceListDTO = CommonFunction.GenericConversionPocoToDTo<PriceListDTO>(oPriceList);

                GenericLazy.Commit();
                // Serialization runs after Commit and only touches the DTO, not the session.
                EditJson = CommonFunction.SerializeJosn(PriceListDTO);
                return EditJson;

            }
            catch (Exception ex)
            {

                if (GenericLazy != null)
                    GenericLazy.Rollback();
                throw ex;
            }
            finally
            {
                GenericLazy = null;
                PriceListDTO = null;
                CommonFunction = null;
            }
        }

        #endregion

        #region Save PriceList
        /// <summary>
        /// This method is used to save the PriceList
        /// </summary>
        /// <Param name="PriceListDTO">Contains PriceList Details</Param>
        /// <returns>PriceList Id</returns>
        public long SavePriceList(PriceListDTO PriceListDTO, LoginDTO LoginDTO, int MultipleOUCall = 1)
        {
            ICommonFunctionFrameDAL oCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            IFillFrameDLLEventLogDTO EventLog = new FillFrameDLLEventLogDTO();
            IPriceListDAL oPriceListDAL = new PriceListDAL();
            AutoNumberDTO NumberDTO = new AutoNumberDTO();
            IGenericLazyLoadingFrameDAL GenericLazyDetail = null;
            try
            {
                int TotalTable = 1;
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The DTO's Id decides the path from here on: 0 means a new header, any other
                // value means an existing one.
                TalraVia.Poco.PriceList oPriceList = oCommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.PriceList>(PriceListDTO);
                Int64 PriceListId = oPriceList.Id;

                // Rate rules: MRP must be non-zero, and each of purchase, sales and transfer rate
                // must not exceed MRP unless it is 0. For example, MRP 100 with purchase rate 120
                // is rejected, while purchase rate 0 skips that check.
                if (PriceListDTO.PriceListMRPRate == 0)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.ValidationFaliedException("MRP cannot be zero.");
                }
                if (PriceListDTO.PriceListBasicPurchaseRate != 0)
                {
                    if (PriceListDTO.PriceListMRPRate < PriceListDTO.PriceListBasicPurchaseRate)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.ValidationFaliedException("MRP Rate cannot be less than Purchase Rate.");
                    }
                }
                if (PriceListDTO.PriceListBasicSalesRate != 0)
                {
                    if (PriceListDTO.PriceListMRPRate < PriceListDTO.PriceListBasicSalesRate)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.ValidationFaliedException("MRP Rate cannot be less than Sales Rate.");
                    }
                }
                if (PriceListDTO.PriceListBasicTransferRate != 0)
                {
                    if (PriceListDTO.PriceListMRPRate < PriceListDTO.PriceListBasicTransferRate)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.ValidationFaliedException("MRP Rate cannot be less than Transfer Rate.");
                    }
                }
                // The overlap check only runs for new headers. It counts rows for the same item,
                // SKU, MRP, purchase rate and OU whose EFFECTIVEFROM..EFFECTIVETO range contains
                // the new from date, formatted as dd-MMM-yyyy.
                if (PriceListId == 0)
                {
                    String SqlDit = "select COUNT(pricelistid) from MPRICELIST where ITEMID=" + PriceListDTO.ItemId.ToString() + " and SKUID=" + PriceListDTO.SKUId.ToString() + " and MRPRATE=" + PriceListDTO.PriceListMRPRate.ToString()
                        + " and BASICPURCHASERATE=" + PriceListDTO.PriceListBasicPurchaseRate.ToString() +
                         " and OUID=" + PriceListDTO.OUId.ToString() + " and '" + PriceListDTO.PriceListEffectiveFrom.ToString("dd-MMM-yyyy") + "' between EFFECTIVEFROM and EFFECTIVETO";
                    int Count = GenericLazy.TotalCountSql(SqlDit, LoginDTO, true);
                    if (Count > 0)
                    {
                        throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.ValidationFaliedException("Already PriceList created with current fromdate,MRP Rate and Purchase Rate.Cannot Proceed further.");
                    }
                }
                // TotalTable counts one for the header plus one per detail and one per charge. The
                // result is multiplied by 5 and reserved as a block of numbers under "PRICELIST".
                for (int i = 0; i < PriceListDTO.PriceListDetailArray.Count; i++)
                {
                    TotalTable++;
                    for (int j = 0; j < PriceListDTO.PriceListDetailArray[i].PriceListChargesArray.Count; j++)
                    {
                        TotalTable++;
                    }

                }

                TotalTable = TotalTable * 5;
                NumberDTO = GenericLazy.GetNumber(TotalTable, "PRICELIST", LoginDTO);
                // Only a new header takes StartNumber; an existing header keeps its id, but its
                // details and charges are always renumbered from the reserved block.
                if (oPriceList.Id == 0)
                {
                    oPriceList.Id = Convert.ToInt64(NumberDTO.StartNumber);
                }
                // Audit fields, tenant and source type are stamped from the login and the current
                // time on every call, updates included.
                oPriceList.BaseTenantId = LoginDTO.ClientId;
                oPriceList.CreatedById = LoginDTO.UserId;
                oPriceList.CreatedOn = System.DateTime.Now;
                oPriceList.ModifiedById = LoginDTO.UserId;
                oPriceList.ModifiedOn = System.DateTime.Now;
                oPriceList.SourceType = LoginDTO.SourceType;
                // paranum counts how many ids earlier details and charges have used. Trace with
                // start S, detail 0 having two charges and detail 1 having one: detail 0 gets S+1,
                // its charges S+2 and S+3, then paranum is 3. Detail 1 gets S+5 and its charge
                // S+6. All of these fall inside the 30 numbers reserved for 6 rows.
                int paranum = 0;
                int childnum1 = 0;
                for (int i = 0; i < oPriceList.PriceListDetailArray.Count; i++)
                {
                    oPriceList.PriceListDetailArray[i].Id = Convert.ToInt64(NumberDTO.StartNumber + paranum + i + 1);
                    // The back-reference is set on each child so it points at the parent object
                    // that is saved with it.
                    oPriceList.PriceListDetailArray[i].PriceList = oPriceList;
                    paranum = paranum + 1;
                    childnum1 = 0;
                    for (int j = 0; j < oPriceList.PriceListDetailArray[i].PriceListChargesArray.Count; j++)
                    {
                        oPriceList.PriceListDetailArray[i].PriceListChargesArray[j].Id = Convert.ToInt64(NumberDTO.StartNumber + paranum + i + j + 1);
                        oPriceList.PriceListDetailArray[i].PriceListChargesArray[j].PriceListDetail = oPriceList.PriceListDetailArray[i];
                        childnum1 = j + 1;
                    }
                    paranum = paranum + childnum1;
                }

                // The request DTO is serialized once here and stored as the event-log payload for
                // both the insert and the update.
                string Json = oCommonFunctionFrameDAL.SerializeJson<PriceListDTO>(PriceListDTO);
                // Can create and flush a SKU row inside this same session, so the SKU is rolled
                // back with the price list on failure. Returns the DTO's SKU when the item tracks
                // SKUs or price points.
                int Skuid = GenerateSkuForPriceList(PriceListDTO, LoginDTO, GenericLazy);
                string Query = "";
                // MultipleOUCall 1 looks in the login's WorkOUId. Any other value, as passed by
                // SavePriceListForMultipleOU, looks in the OU carried on the DTO.
                if (MultipleOUCall == 1)
                {
                    Query = "select PRICELISTID as PriceListId,VERSIONSLNO as PriceListVersionSlNo,VERSION as PriceListVersion from MPRICELIST where OUID="
                         + LoginDTO.WorkOUId.ToString() + " and ITEMID=" + PriceListDTO.ItemId.ToString() + " and SKUID=" + Skuid.ToString() + " and EFFECTIVEFROM='" + PriceListDTO.PriceListEffectiveFrom.ToString("dd-MMM-yyyy")
                       + "' and EFFECTIVETO='" + PriceListDTO.PriceListEffectiveTo.ToString("dd-MMM-yyyy") + "' and MRPRATE=" + PriceListDTO.PriceListMRPRate.ToString();
                }
                else
                {
                    Query = "select PRICELISTID as PriceListId,VERSIONSLNO as PriceListVersionSlNo,VERSION as PriceListVersion from MPRICELIST where OUID="
                        + PriceListDTO.OUId.ToString() + " and ITEMID=" + PriceListDTO.ItemId.ToString() + " and SKUID=" + Skuid.ToString() + " and EFFECTIVEFROM='" + PriceListDTO.PriceListEffectiveFrom.ToString("dd-MMM-yyyy")
                      + "' and EFFECTIVETO='" + PriceListDTO.PriceListEffectiveTo.ToString("dd-MMM-yyyy") + "' and MRPRATE=" + PriceListDTO.PriceListMRPRate.ToString();
                }

                // A row matching OU, item, SKU, exact from and to dates and MRP means this save
                // replaces it. Its id, Version and VersionSlNo are copied onto the entity, which
                // later sends it down the update path even if the request had no id.
                IList<PriceListNewDTO> PriceListNewDTO = GenericLazy.ExceuteSelectQueryNew<PriceListNewDTO>(Query, LoginDTO, -1, -1, true);
                if (PriceListNewDTO.Count > 0)
                {
                    PriceListId = PriceListNewDTO[0].PriceListId;
                    oPriceList.Id = PriceListId;
                    oPriceList.Version = PriceListNewDTO[0].PriceListVersion;
                    oPriceList.VersionSlNo = PriceListNewDTO[0].PriceListVersionSlNo;
                }
                else
                {
                    // No exact match was found. The versions of the same OU, item, SKU and MRP are
                    // fetched through the DAL picklist to number the new entry and to close the
                    // previous one.
                    List<AttributesCriteriaDTO> ListAttributes = new List<AttributesCriteriaDTO>();
                    List<SectionCriteriaDTO> ListSection = new List<SectionCriteriaDTO>();
                    CriteriaDTO Criteria = new CriteriaDTO();
                    AttributesCriteriaDTO oAttributesCriteriaDTO = new AttributesCriteriaDTO();
                    List<PriceListVersionPicklistDTO> PriceListVersionPicklistList = new List<PriceListVersionPicklistDTO>();
                    oAttributesCriteriaDTO = new AttributesCriteriaDTO();
                    oAttributesCriteriaDTO.FieldName = "OU";
                    oAttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                    oAttributesCriteriaDTO.FieldValue = oPriceList.OU.Id;
                    oAttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    ListAttributes.Add(oAttributesCriteriaDTO);
                    oAttributesCriteriaDTO = new AttributesCriteriaDTO();
                    oAttributesCriteriaDTO.FieldName = "Item";
                    oAttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                    oAttributesCriteriaDTO.FieldValue = oPriceList.Item.Id;
                    oAttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    ListAttributes.Add(oAttributesCriteriaDTO);
                    oAttributesCriteriaDTO = new AttributesCriteriaDTO();
                    oAttributesCriteriaDTO.FieldName = "SKU";
                    oAttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                    oAttributesCriteriaDTO.FieldValue = Skuid;
                    oAttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    ListAttributes.Add(oAttributesCriteriaDTO);
                    oAttributesCriteriaDTO = new AttributesCriteriaDTO();
                    oAttributesCriteriaDTO.FieldName = "MRPRate";
                    oAttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                    oAttributesCriteriaDTO.FieldValue = oPriceList.MRPRate;
                    oAttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    ListAttributes.Add(oAttributesCriteriaDTO);

                    SectionCriteriaDTO SectionCriteriaDTO = new SectionCriteriaDTO();
                    SectionCriteriaDTO.AttributesCriteriaList = ListAttributes;
                    SectionCriteriaDTO.OperationType = CriteriaDTO.SectionOperationType.AND;
                    ListSection.Add(SectionCriteriaDTO);
                    Criteria.SectionCriteriaList = ListSection;
                    PriceListVersionPicklistList = oPriceListDAL.PriceListVersionPicklist(Criteria, LoginDTO);

                    // A second DAL instance repeats the exact-match lookup without the version
                    // columns. When rows come back, the last one supplies the id and this save
                    // becomes an update.
                    GenericLazyDetail = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    string SqlPricelist = "";
                    if (MultipleOUCall == 1)
                    {
                        SqlPricelist = "select PRICELISTID as PriceListId from MPRICELIST where OUID="
                       + LoginDTO.WorkOUId.ToString() + " and ITEMID=" + PriceListDTO.ItemId.ToString() + " and SKUID=" + Skuid.ToString() + " and EFFECTIVEFROM='" + PriceListDTO.PriceListEffectiveFrom.ToString("dd-MMM-yyyy")
                       + "' and EFFECTIVETO='" + PriceListDTO.PriceListEffectiveTo.ToString("dd-MMM-yyyy") + "' and MRPRATE=" + PriceListDTO.PriceListMRPRate.ToString();
                    }
                    else
                    {
                        SqlPricelist = "select PRICELISTID as PriceListId from MPRICELIST where OUID="
                         + PriceListDTO.OUId.ToString() + " and ITEMID=" + PriceListDTO.ItemId.ToString() + " and SKUID=" + Skuid.ToString() + " and EFFECTIVEFROM='" + PriceListDTO.PriceListEffectiveFrom.ToString("dd-MMM-yyyy")
                       + "' and EFFECTIVETO='" + PriceListDTO.PriceListEffectiveTo.ToString("dd-MMM-yyyy") + "' and MRPRATE=" + PriceListDTO.PriceListMRPRate.ToString();
                    }
                    IList<PriceListNewDTO> PriceListIdNew = GenericLazyDetail.ExceuteSelectQueryNew<PriceListNewDTO>(SqlPricelist, LoginDTO, -1, -1, true);
                    if (PriceListIdNew.Count > 0)
                    {
                        oPriceList.Id = PriceListIdNew[PriceListIdNew.Count - 1].PriceListId;
                        PriceListId = PriceListIdNew[PriceListIdNew.Count - 1].PriceListId;
                    }
                    #region Version and SlNo

                    // Versioning only applies when a prior version exists and both lookups left
                    // the id at 0. The new VersionSlNo is the highest Version plus one, so a
                    // highest Version of 3 gives 4.
                    if (PriceListVersionPicklistList.Count > 0 && PriceListId == 0)
                    {
                        PriceListVersionPicklistDTO LastPriceListRecord = PriceListVersionPicklistList.OrderByDescending(item => item.Version).First();
                        oPriceList.VersionSlNo = Convert.ToInt16(Convert.ToInt32(LastPriceListRecord.Version) + 1);
                        int CountPriceList = PriceListVersionPicklistList.Count;
                        // The previous version is closed on the day before the new start. For
                        // example, a new EffectiveFrom of 10-Mar-2024 sets the old EffectiveTo to
                        // 09-Mar-2024.
                        DateTime maxDate = oPriceList.EffectiveFrom.AddDays(-1);
                        // The last entry in the picklist's own order is the one checked and
                        // closed; it may differ from the entry with the highest Version used
                        // above. A start date earlier than that entry's start is refused with
                        // MethodNotAllowedException.
                        if (PriceListVersionPicklistList[CountPriceList - 1].EffectiveFrom > oPriceList.EffectiveFrom)
                        {
                            throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("PriceList From Date is not lessthan the Previous version From date");
                        }
                        string SqlUpdate = UpdatePricelist(Convert.ToInt32(PriceListVersionPicklistList[CountPriceList - 1].PriceListId), PriceListVersionPicklistList[CountPriceList - 1].EffectiveFrom, maxDate, LoginDTO);

                        // The closing UPDATE runs in the save's session, so it rolls back with the
                        // price list if a later step fails.
                        GenericLazy.ExceuteQuery(SqlUpdate, LoginDTO);


                    }
                    // The first price list for this OU, item, SKU and MRP combination starts at
                    // version serial 1.
                    if (PriceListVersionPicklistList.Count == 0)
                    {
                        oPriceList.VersionSlNo = 1;
                    }
                    #endregion

                    // The item's DEFAULTSKUID is pointed at the SKU just resolved. This only
                    // happens when no exact match existed, in the same session.
                    string SqlCost = "UPDATE MITEM SET DEFAULTSKUID=" + Skuid.ToString() + " WHERE ITEMID=" + PriceListDTO.ItemId.ToString();
                    GenericLazy.ExceuteUpdateQuery(SqlCost, LoginDTO);
                }
                // PriceListId is still 0 only when the request had no id and neither lookup found
                // a row; that case is inserted.
                if (PriceListId == 0)
                {
                    // The SKU is taken from GenerateSkuForPriceList, which gives the DTO's SKU
                    // only for items that track SKUs or price points.
                    oPriceList.SKU.Id = Skuid;
                    EventLogDTO SaveEventLogDTO = EventLog.FillEventLog("Save PriceList With ItemName >> " + PriceListDTO.ItemName, "", -1, LoginDTO.UserId,
                        "", "", Json, LoginDTO.MachineIP,
                        EventTypeConstant.SavePriceListEventTypeId, -1, -1, Convert.ToInt32(oPriceList.Id), -1, -1, LoginDTO);

                    GenericLazy.Save<TalraVia.Poco.PriceList>(oPriceList, LoginDTO, SaveEventLogDTO);
                }
                else
                {
                    oPriceList.SKU.Id = Skuid;
                    EventLogDTO UpdateEventLogDTO = EventLog.FillEventLog("Update PriceList With ItemName >> " + PriceListDTO.ItemName, "", -1, LoginDTO.UserId,
                        "", "", Json, LoginDTO.MachineIP,
                        EventTypeConstant.SavePriceListEventTypeId, -1, -1, Convert.ToInt32(oPriceList.Id), -1, -1, LoginDTO);
                    IPriceListDAL oPriceListDAL1 = new PriceListDAL();
                    // The DAL returns SQL text built from the header id. It runs in this session
                    // before SaveOrUpdateGeneric, so it commits or rolls back together with the
                    // header and its renumbered children.
                    string SqlDeleteChildTable = oPriceListDAL1.DeletePriceList(oPriceList.Id);
                    GenericLazy.ExceuteUpdateQuery(SqlDeleteChildTable, LoginDTO);
                    GenericLazy.SaveOrUpdateGeneric(oPriceList, LoginDTO, UpdateEventLogDTO);
                }

                // PostEventTrigger runs only after Commit has succeeded, so it sees the saved
                // data. It receives the original request DTO, not the entity.
                GenericLazy.Commit();
                oCommonFunctionFrameDAL.PostEventTrigger(PriceListDTO, -1399999902, LoginDTO, -1, -1, -1);
                // The returned id is the one actually written. It may be an existing row's id
                // found by the lookups rather than the id in the request.
                return oPriceList.Id;

            }
            catch (Exception ex)
            {
                if (GenericLazy != null)
                    GenericLazy.Rollback();
                throw ex;
            }
            finally
            {
                GenericLazy = null;
                oCommonFunctionFrameDAL = null;
                EventLog = null;
                oPriceListDAL = null;
                NumberDTO = null;
            }
        }
        /// <summary>
        /// Pass-through: the criteria go to the DAL unchanged and the version list comes back
        /// serialized to JSON. No session is opened here.
        /// </summary>
        public string PriceListVersionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CFDAL = new CommonFunctionFrameDAL();
            try
            {
                IPriceListDAL oPriceListBLL = new PriceListDAL();
                List<PriceListVersionPicklistDTO> List = oPriceListBLL.PriceListVersionPicklist(CriteriaDTO, LoginDTO);
                return CFDAL.SerializeJson(List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CFDAL = null;
            }
        }
        /// <summary>
        /// Only builds SQL text; the caller executes it so it joins the caller's transaction. The
        /// CASE keeps EffectiveTo from falling before EffectiveFrom. If the old version also starts
        /// on 10-Mar-2024 and the new one starts that day, the computed 09-Mar-2024 is earlier, so
        /// EffectiveTo becomes 10-Mar-2024.
        /// </summary>
        private string UpdatePricelist(int PriceListId, DateTime FromDate, DateTime ToDate, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CFDAL = new CommonFunctionFrameDAL();
            try
            {
                string postSql = " ";
                string LocalTodate = ToDate.ToString("dd-MMM-yyyy");
                postSql = @"UPDATE MPriceList SET EffectiveTo= CASE WHEN ':todate' <  EffectiveFrom then EffectiveFrom  else ':todate' end    
             where pricelistId=:pricelistid 
";
                // ParamName and ParamValue pair up by position: pricelistid gets the id and todate
                // gets the dd-MMM-yyyy text. ChangedByNamedParam substitutes them into the
                // :pricelistid and :todate placeholders.
                string[] ParamName = { "pricelistid", "todate" };
                object[] ParamValue = { PriceListId, LocalTodate };
                postSql = CFDAL.ChangedByNamedParam(postSql, ParamName, ParamValue);

                return postSql;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                CFDAL = null;
            }
        }
        /// <summary>
        /// Finds or creates the SKU named &lt;item code&gt;-&lt;SKU code&gt;, or &lt;item
        /// code&gt;-&lt;MRP&gt; when no SKU code is given. Returns its id, or the SKU chosen on the
        /// DTO when the item has SKU tracking or price points enabled.
        /// </summary>
        private int GenerateSkuForPriceList(PriceListDTO PriceListDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            try
            {
                int SkuId = -1;

                // The loop body runs exactly once, with i equal to 0, so the item is always
                // loaded.
                for (int i = 0; i < 1; i++)
                {
                    string Code = "";
                    string Name = "";
                    if (i == 0)
                    {
                        // The item is read through the caller's session, so any new SKU created
                        // below is part of the caller's transaction.
                        TalraVia.Poco.Item ObjItem = GenericLazy.Get<TalraVia.Poco.Item>(PriceListDTO.ItemId, LoginDTO);
                        Code = ObjItem.Code;
                        Name = ObjItem.Name;

                        // Such items get no automatic SKU. The caller then saves with the chosen SKU.
                        if (ObjItem.IsSKUTrackingapplicable == 1 || ObjItem.IsPricePointApplicable == 1)
                        {
                            return PriceListDTO.SKUId;
                        }
                    }
                    string CodeFinal = "";
                    string NameFinal = "";
                    // The SKU code is item code, a hyphen, then the DTO's SKUCode when given,
                    // otherwise the MRP text. For example, item code SH01 with no SKUCode and MRP
                    // 250 gives SH01-250.
                    if (PriceListDTO.SKUCode != "" && PriceListDTO.SKUCode != null)
                    {
                        CodeFinal = Code + "-" + PriceListDTO.SKUCode.ToString();
                        NameFinal = CodeFinal;
                    }
                    else
                    {
                        CodeFinal = Code + "-" + PriceListDTO.PriceListMRPRate.ToString();
                        NameFinal = CodeFinal;
                    }

                    // An existing SKU with the exact code is reused, so repeated saves for the
                    // same item and MRP resolve to one SKU.
                    IList<TalraVia.Poco.SKU> ListSku = GenericLazy.GetCondition<TalraVia.Poco.SKU>("Code", CodeFinal, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.EqualTo, LoginDTO, 1, 1);
                    if (ListSku.Count == 0)
                    {
                        // One number is reserved under "SKU" and used both as the new row's id and
                        // as the returned SkuId.
                        AutoNumberDTO NumberDTO = GenericLazy.GetNumber(1, "SKU", LoginDTO);
                        TalraVia.Poco.SKU oSKU = new TalraVia.Poco.SKU();
                        oSKU.Id = NumberDTO.StartNumber;
                        SkuId = NumberDTO.StartNumber;
                        oSKU.Item = new TalraVia.Poco.Item();
                        oSKU.Item.Id = PriceListDTO.ItemId;
                        oSKU.Process = new TalraVia.Poco.Process();
                        oSKU.Process.Id = -1;
                        // Code and name are cut to at most 50 characters, so the lookup above can
                        // miss a stored SKU whose code was shortened.
                        oSKU.Code = CodeFinal.Length > 50 ? CodeFinal.Substring(0, 50) : CodeFinal;
                        oSKU.Name = NameFinal.Length > 50 ? NameFinal.Substring(0, 50) : NameFinal;
                        oSKU.Count = new MCount();
                        oSKU.Count.Id = -1;
                        oSKU.Color = new TalraVia.Poco.Color();
                        oSKU.Color.Id = -1;
                        oSKU.Brand = new TalraVia.Poco.ItemBrand();
                        oSKU.Brand.Id = -1;
                        oSKU.Ends = 0.0;
                        oSKU.Height = 0.0;
                        oSKU.Pick = 0.0;
                        // With a SKUCode, PricePoint is that code followed by the item code, cut
                        // to 10 characters. Without one, PricePoint is the MRP text and is not
                        // shortened.
                        if (PriceListDTO.SKUCode != "" && PriceListDTO.SKUCode != null)
                        {
                            string PricePoint = PriceListDTO.SKUCode + Code;
                            oSKU.PricePoint = PricePoint.Length > 10 ? PricePoint.Substring(0, 10) : PricePoint;
                        }
                        else
                        {
                            oSKU.PricePoint = PriceListDTO.PriceListMRPRate.ToString();
                        }
                        oSKU.Reed = 0.0;
                        oSKU.Season = "NONE";
                        oSKU.SizeId = -1;
                        oSKU.SKULength = 0.0;
                        oSKU.SKUWeight = 0.0;
                        oSKU.Specs = "NONE";
                        oSKU.StyleId = -1;
                        oSKU.Thickness = 0.0;
                        oSKU.Width = 0.0;
                        oSKU.Status = 1;
                        oSKU.Version = 1;
                        oSKU.SortOrder = 9999;


                        // Standard fields are filled before Save. The flush then sends the insert
                        // to the database, so the price list query by SKUID and the later writes
                        // in this session can see the new SKU.
                        oSKU = GenericLazy.StandardFieldAssiging<TalraVia.Poco.SKU>("SKU", oSKU, LoginDTO, true);
                        GenericLazy.Save<TalraVia.Poco.SKU>(oSKU, LoginDTO);
                        GenericLazy.SessionFlush();
                    }
                    else
                    {
                        SkuId = ListSku[0].Id;
                    }
                }

                return SkuId;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion


        #region SavePriceListForMultipleOU
        /// <summary>
        /// This method is used to save the PriceList
        /// </summary>
        /// <Param name="PriceListDTO">Contains PriceList Details</Param>
        /// <returns>true when saved</returns>
        public bool SavePriceListForMultipleOU(PriceListDTO PriceListDTO, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericLazy = null;

            try
            {

                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // All OUs linked to the item in MITEMOU are read through the picklist DTO, which
                // is used here only for its OUId.
                string SqlDit = "select OUID as OUId from MITEMOU WHERE ITEMID=" + PriceListDTO.ItemId.ToString();
                List<PriceListVersionPicklistDTO> ObjectListDTO = GenericLazy.ExceuteSelectQuery<PriceListVersionPicklistDTO>(SqlDit, LoginDTO);
                if (ObjectListDTO.Count > 0)
                {
                    List<PriceListDTO> PriceList = new List<PriceListDTO>();
                    for (int j = 0; j < ObjectListDTO.Count; j++)
                    {
                        // One request is built per OU by copying the header rates, dates, remarks,
                        // version fields, SKU and detail array. SKUCode and ItemName are not
                        // copied onto these per-OU DTOs.
                        PriceListDTO oPriceListDTO = new PriceListDTO();
                        oPriceListDTO.ItemId = PriceListDTO.ItemId;
                        oPriceListDTO.PriceListBasicPurchaseRate = PriceListDTO.PriceListBasicPurchaseRate;
                        oPriceListDTO.PriceListBasicSalesRate = PriceListDTO.PriceListBasicSalesRate;
                        oPriceListDTO.PriceListBasicTransferRate = PriceListDTO.PriceListBasicTransferRate;
                        oPriceListDTO.PriceListEffectiveFrom = PriceListDTO.PriceListEffectiveFrom;
                        oPriceListDTO.PriceListEffectiveTo = PriceListDTO.PriceListEffectiveTo;
                        oPriceListDTO.PriceListItemCost = PriceListDTO.PriceListItemCost;
                        oPriceListDTO.PriceListMRPRate = PriceListDTO.PriceListMRPRate;
                        oPriceListDTO.PriceListRemarks = PriceListDTO.PriceListRemarks;
                        oPriceListDTO.PriceListVersion = PriceListDTO.PriceListVersion;
                        oPriceListDTO.PriceListVersionSlNo = PriceListDTO.PriceListVersionSlNo;
                        oPriceListDTO.SKUId = PriceListDTO.SKUId;
                        oPriceListDTO.OUId = ObjectListDTO[j].OUId;
                        oPriceListDTO.PriceListDetailArray = PriceListDTO.PriceListDetailArray;
                        string SqlValue = "select COUNT(pricelistid) from MPRICELIST where ITEMID=" + oPriceListDTO.ItemId.ToString() +
                                " and SKUID=" + oPriceListDTO.SKUId.ToString() + " and MRPRATE=" + oPriceListDTO.PriceListMRPRate.ToString()
                                + " and BASICPURCHASERATE=" + oPriceListDTO.PriceListBasicPurchaseRate.ToString() +
                         " and OUID=" + oPriceListDTO.OUId.ToString() + " and '" + oPriceListDTO.PriceListEffectiveFrom.ToString("dd-MMM-yyyy") + "' between EFFECTIVEFROM and EFFECTIVETO";
                        // Same overlap test as SavePriceList. OUs that already have a matching
                        // price list covering the from date are skipped rather than rejected.
                        int Count = GenericLazy.TotalCountSql(SqlValue, LoginDTO, true);
                        if (Count == 0)
                        {
                            PriceList.Add(oPriceListDTO);
                        }

                    }
                    for (int i = 0; i < PriceList.Count; i++)
                    {
                        // Each call opens, commits and on failure rolls back its own session, with
                        // MultipleOUCall 0 so it matches on the DTO's OU. An exception for a later
                        // OU does not undo OUs already saved.
                        SavePriceList(PriceList[i], LoginDTO, 0);
                    }

                }

                // True is also returned when the item has no OUs or every OU was skipped.
                return true;

            }
            catch (Exception ex)
            {
                // The session here is used only for reads; the writes were committed inside
                // SavePriceList.
                if (GenericLazy != null)
                    GenericLazy.Rollback();
                throw ex;
            }
            finally
            {
                GenericLazy = null;

            }
        }

        #endregion
        #region GetSalesPriceListReport
        public string GetSalesPriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            IPriceListDAL oPriceListDAL = new PriceListDAL();
            try
            {
                String EditJson = "";
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // With Count false, the requested page of rows is returned as JSON. With Count
                // true, the DAL is asked for the total, which is read from the first row's
                // NumberOfRecords, so that mode expects at least one row back.
                if (!Count)
                {
                    List<SalesPriceListReportDTO> PriceList = oPriceListDAL.GetSalesPriceListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    EditJson = CommonFunction.SerializeJson<List<SalesPriceListReportDTO>>(PriceList);

                }
                else
                {
                    List<SalesPriceListReportDTO> PriceList = oPriceListDAL.GetSalesPriceListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    EditJson = PriceList[0].NumberOfRecords.ToString();

                }


                // The session is committed even though the report is read through the DAL object
                // rather than through it.
                GenericLazy.Commit();
                return EditJson;

            }
            catch (Exception ex)
            {

                if (GenericLazy != null)
                    GenericLazy.Rollback();
                throw ex;
            }
            finally
            {
                GenericLazy = null;

                CommonFunction = null;
                oPriceListDAL = null;
            }
        }

        #endregion
        #region [GetDynamicMRPFromPriceList]
        /// <summary>
        /// Pass-through: the DAL result for the criteria is returned serialized to JSON, with no
        /// session opened here.
        /// </summary>
        public string GetDynamicMRPFromPriceList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CFDAL = new CommonFunctionFrameDAL();
            try
            {
               
                IPriceListDAL oPriceListDAL = new PriceListDAL();
                IList<PriceListDTO> List = oPriceListDAL.GetDynamicMRPFromPriceList(CriteriaDTO, LoginDTO);
                return CFDAL.SerializeJson<IList<PriceListDTO>>(List);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CFDAL = null;
            }
        }
        #endregion
        #endregion
    }
}
