/*
 * Saves, deletes and lists bill-of-resource records, returning list results as JSON. A save opens
 * one GenericNhibernateLazyLoadingFrameDAL and converts DTOs to BillOfResource pocos through
 * CommonFunctionFrameDAL. New rows get Ids from one GetNumber call, and for most types a new
 * version can close the previous version's ToDate through UpdateBORVersion on that same DAL. One
 * Commit covers the whole save, and any exception rolls it back. The two list methods fetch pocos
 * through BillOfResourceDAL, convert them to DTOs and fill each row's resource code and name from
 * the machine, employee, tool or asset picklist chosen by the resource type's nature.
 * GetBillOfResourceLists can also overwrite quantities and times from a work center's routing
 * before it serializes.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.BillOfResource;
using TalraVia.Enum;
using TalraVia.DTO.BIllOfResource;
using TalraVia.DTO.Machine;
using TalraVia.DTO.Routing;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
namespace Evrenia.MMBLL.BillOfResource
{
    using BillOfResource = TalraVia.Poco.BillOfResource;

    /// <summary>
    /// Holds no fields; every method creates its own DAL and helper objects, so calls share no
    /// state with one another.
    /// </summary>
    public class BillOfResourceBLL : IBillOfResourceBLL
    {
        #region ManageScreen Delete
        /// <summary>
        /// Returns true unless constructing BillOfResourceDAL throws, in which case the exception
        /// is rethrown to the caller.
        /// </summary>
        public bool DeleteBillOfResourceOnResourceType(int ItemId, LoginDTO LoginDTO)
        {
            try
            {
                IBillOfResourceDAL BillOfResourceDAL = new BillOfResourceDAL();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region ManageScreen Save
        /// <summary>
        /// Save BillOfResource 
        /// Manage screen 
        /// </summary>
        public bool SaveBillOfResourceDetail(List<BillOfResourceDTO> BillOfResourceDTOs, LoginDTO LoginDTO)
        {
            // Declared outside the try so the catch block can roll back the same instance. It
            // stays null if the constructor itself throws, which is why the catch checks for null
            // before calling Rollback.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                // Every Save, SaveOrUpdateGeneric and GetNumber call, and the ToDate update inside
                // UpdateBORVersion, go through this one instance, so they share the single Commit
                // or Rollback below.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                IBillOfResourceDAL BillOfResourceDAL = new BillOfResourceDAL();
                List<BillOfResource> BillOfResource = new List<BillOfResource>();
                // The first DTO decides the path for the whole list, so the list must hold at
                // least one entry. An empty list makes BillOfResourceDTOs[0] throw
                // ArgumentOutOfRangeException, which is caught, rolled back and rethrown. Type
                // values 1 and 2 skip the lookup of stored records and the versioning; every other
                // type goes through the version check below.
                if (BillOfResourceDTOs[0].BillOfResourceType == 1 || BillOfResourceDTOs[0].BillOfResourceType == 2)
                {
                    for (int i = 0; i < BillOfResourceDTOs.Count; i++)
                    {
                        BillOfResource BillOfResource1 = new BillOfResource();
                        // GenericConversionDToToPoco builds the poco from the DTO; an Id of 0 on
                        // the result marks a record that will be inserted with a generated Id.
                        BillOfResource1 = CommonFunctionFrameDAL.GenericConversionDToToPoco<BillOfResource>(BillOfResourceDTOs[i]);
                        BillOfResource.Add(BillOfResource1);
                    }
                    // The value passed to GetNumber starts at 1 and adds the list index of each
                    // record with Id 0. Example: new records at indexes 0, 1 and 2 give 1 + 0 + 1
                    // + 2 = 4; new records at indexes 0 and 2 with an existing one at index 1 give
                    // 1 + 0 + 2 = 3.
                    int technicalStandardID = 1;
                    for (int i = 0; i < BillOfResource.Count; i++)
                    {
                        if (BillOfResource[i].Id == 0)
                        {
                            technicalStandardID = technicalStandardID + i;
                        }
                    }
                    // GetNumber is called under the key BILLOFRESOURCE even when no record is new;
                    // only its StartNumber is read, and new Ids are handed out from it one after
                    // another.
                    AutoNumberDTO Number = GenericLazyLoadingFrameDAL.GetNumber(technicalStandardID, "BILLOFRESOURCE", LoginDTO);
                    // seq advances only for new records, so generated Ids stay consecutive even
                    // when existing records sit between them. Example: StartNumber 500 with
                    // incoming Ids 0, 42, 0 saves the new rows as 500 and 501 and updates 42.
                    int seq = 0;
                    for (int i = 0; i < BillOfResource.Count; i++)
                    {
                        if (BillOfResource[i].Id == 0)
                        {
                            // The new Id is StartNumber plus the number of new records already
                            // saved in this loop.
                            BillOfResource[i].Id = Number.StartNumber + seq;
                            GenericLazyLoadingFrameDAL.Save(BillOfResource[i], LoginDTO);
                            seq++;
                        }
                        else
                        {
                            // Records that arrive with a nonzero Id keep it and go through
                            // SaveOrUpdateGeneric rather than Save.
                            GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(BillOfResource[i], LoginDTO);
                        }
                    }
                }
                else
                {
                    // strType names the poco property that holds the owner key for this type, and
                    // intType holds that key's value. Both keep their defaults of empty and 0 when
                    // the type matches none of the five checks below.
                    string strType = "";
                    int intType = 0;
                    // Only the first DTO's key is read, so the lookup of stored records uses the
                    // owner of the first DTO for every row in the list.
                    if (BillOfResourceDTOs[0].BillOfResourceType == (int)M_BillOfResourceType.Operation)
                    {
                        strType = "ItemId";
                        intType = BillOfResourceDTOs[0].ItemId;
                    }
                    if (BillOfResourceDTOs[0].BillOfResourceType == (int)M_BillOfResourceType.Cutting)
                    {
                        strType = "NestingPlanId";
                        intType = BillOfResourceDTOs[0].NestingPlanId;
                    }
                    if (BillOfResourceDTOs[0].BillOfResourceType == (int)M_BillOfResourceType.WorkCenter)
                    {
                        strType = "WorkCenterId";
                        intType = BillOfResourceDTOs[0].WorkCenterId;
                    }
                    if (BillOfResourceDTOs[0].BillOfResourceType == (int)M_BillOfResourceType.AssetActivity)
                    {
                        strType = "AssetActivityId";
                        intType = BillOfResourceDTOs[0].AssetActivityId;
                    }
                    if (BillOfResourceDTOs[0].BillOfResourceType == (int)M_BillOfResourceType.Activity)
                    {
                        strType = "ActivityId";
                        intType = BillOfResourceDTOs[0].ActivityId;
                    }
                    IList<BillOfResource> BillOfResourceAvail = new List<BillOfResource>();
                    List<AttributesCriteriaDTO> AttributeCriterList = new List<AttributesCriteriaDTO>();
                    List<SectionCriteriaDTO> SectionCriteriaList = new List<SectionCriteriaDTO>();
                    // The criteria hold one AND section with two equality tests: the owner key
                    // field equals intType, and Type equals the first DTO's BillOfResourceType.
                    // Example: an Operation save for ItemId 12 looks up stored rows with ItemId 12
                    // and the Operation type value.
                    CriteriaDTO CriteriaDTO = new CriteriaDTO();
                    AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                    AttributesCriteriaDTO = new AttributesCriteriaDTO();
                    AttributesCriteriaDTO.FieldName = strType;
                    AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equalto;
                    AttributesCriteriaDTO.FieldValue = intType;
                    AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributeCriterList.Add(AttributesCriteriaDTO);
                    AttributesCriteriaDTO = new AttributesCriteriaDTO();
                    AttributesCriteriaDTO.FieldName = "Type";
                    AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equalto;
                    AttributesCriteriaDTO.FieldValue = BillOfResourceDTOs[0].BillOfResourceType;
                    AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    AttributeCriterList.Add(AttributesCriteriaDTO);
                    SectionCriteriaDTO SectionCriteria = new SectionCriteriaDTO();
                    SectionCriteria.AttributesCriteriaList = AttributeCriterList;
                    SectionCriteria.OperationType = CriteriaDTO.SectionOperationType.AND;
                    SectionCriteriaList.Add(SectionCriteria);
                    CriteriaDTO.SectionCriteriaList = SectionCriteriaList;
                    // BillOfResourceAvail holds the rows already stored for this owner and type.
                    // Its count picks between the versioning branch and the first-version branch
                    // below.
                    BillOfResourceAvail = BillOfResourceDAL.GetBillOfResource(CriteriaDTO, LoginDTO);

                    // Stored rows exist, so this save either edits the current version or, when
                    // every incoming row is new, starts the next version.
                    if (BillOfResourceAvail.Count > 0)
                    {
                        for (int i = 0; i < BillOfResourceDTOs.Count; i++)
                        {
                            BillOfResource BillOfResource1 = new BillOfResource();
                            BillOfResource1 = CommonFunctionFrameDAL.GenericConversionDToToPoco<BillOfResource>(BillOfResourceDTOs[i]);
                            BillOfResource.Add(BillOfResource1);
                        }
                        // Insert ends as 1 if at least one incoming record already has an Id. It
                        // stays 0 only when every record is new, and only that all-new case starts
                        // a new version.
                        int technicalStandardID = 1; int Insert = 0;
                        for (int i = 0; i < BillOfResource.Count; i++)
                        {
                            if (BillOfResource[i].Id == 0)
                            {
                                technicalStandardID = technicalStandardID + i;
                            }
                            else
                            {
                                Insert = 1;
                            }
                        }
                        AutoNumberDTO Number = GenericLazyLoadingFrameDAL.GetNumber(technicalStandardID, "BILLOFRESOURCE", LoginDTO);
                        int seq = 0;
                        for (int i = 0; i < BillOfResource.Count; i++)
                        {
                            // When every record is new, each one is stamped with the version of
                            // the first stored row plus one, and the previous version is closed.
                            // Example: stored version 3 gives the new rows version 4.
                            if (Insert == 0)
                            {
                                // Convert.ToInt16 throws OverflowException if the result is
                                // outside the Int16 range. The exception reaches the catch and the
                                // save is rolled back.
                                BillOfResource[i].Version = Convert.ToInt16(BillOfResourceAvail[0].Version + 1);
                                // The closing date is the day before the first DTO's FromDate, so
                                // the old version ends on the day before the new one begins.
                                DateTime ToDate = BillOfResourceDTOs[0].BillOfResourceFromDate.AddDays(-1);
                                // The call sits inside the loop, so it runs once per incoming
                                // record with the same arguments each time. It passes the first
                                // DTO's BillOfResourceVersion, which selects the stored rows that
                                // receive the ToDate.
                                UpdateBORVersion(BillOfResourceAvail, ToDate, BillOfResourceDTOs[0].BillOfResourceVersion, GenericLazyLoadingFrameDAL, LoginDTO);
                            }
                            // Ids are assigned as in the first branch: new records take
                            // consecutive numbers from StartNumber, and existing ones are updated
                            // in place.
                            if (BillOfResource[i].Id == 0)
                            {
                                BillOfResource[i].Id = Number.StartNumber + seq;
                                GenericLazyLoadingFrameDAL.Save(BillOfResource[i], LoginDTO);
                                seq++;
                            }
                            else
                            {
                                GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(BillOfResource[i], LoginDTO);
                            }
                        }
                    }
                    else
                    {
                        // No stored rows exist for this owner and type, so every record starts at
                        // version 1 and no earlier version is closed.
                        for (int i = 0; i < BillOfResourceDTOs.Count; i++)
                        {
                            BillOfResource BillOfResource1 = new BillOfResource();
                            BillOfResource1 = CommonFunctionFrameDAL.GenericConversionDToToPoco<BillOfResource>(BillOfResourceDTOs[i]);
                            // Version 1 is set before Ids are checked, so in this branch it
                            // applies to new and existing records alike.
                            BillOfResource1.Version = Convert.ToInt16(1);
                            BillOfResource.Add(BillOfResource1);
                        }
                        int technicalStandardID = 1;
                        for (int i = 0; i < BillOfResource.Count; i++)
                        {
                            if (BillOfResource[i].Id == 0)
                            {
                                technicalStandardID = technicalStandardID + i;
                            }
                        }
                        AutoNumberDTO Number = GenericLazyLoadingFrameDAL.GetNumber(technicalStandardID, "BILLOFRESOURCE", LoginDTO);
                        int seq = 0;
                        for (int i = 0; i < BillOfResource.Count; i++)
                        {
                            if (BillOfResource[i].Id == 0)
                            {
                                BillOfResource[i].Id = Number.StartNumber + seq;
                                GenericLazyLoadingFrameDAL.Save(BillOfResource[i], LoginDTO);
                                seq++;
                            }
                            else
                            {
                                GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(BillOfResource[i], LoginDTO);
                            }
                        }
                    }
                }
                // This single commit covers every Save and SaveOrUpdateGeneric above, and the
                // ToDate updates made by UpdateBORVersion on the same DAL instance.
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback is skipped when the DAL constructor itself failed, because nothing was
                // opened. The exception is rethrown either way.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Only clears the local reference; no commit or rollback happens here.
                GenericLazyLoadingFrameDAL = null;
            }

        }

        /// <summary>
        /// Sets ToDate on the stored rows whose Version equals the given version, using the
        /// caller's DAL so the change commits or rolls back with the caller's saves. Returns the
        /// date text that was written, or an empty string when no row has that version.
        /// </summary>
        string UpdateBORVersion(IList<BillOfResource> BillOfResource, DateTime ToDate, Int16 Version, IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // This runs on the caller's DAL instance and does not commit, so the caller's
                // commit or rollback covers the ToDate change too.
                string UpdateBORVersion = " "; DateTime Date = ToDate; string Date1 = ""; string ids = "";

                // Builds a comma-separated list of Ids for the rows whose Version matches.
                // Example: rows Id 10 at version 3, Id 11 at version 2 and Id 12 at version 3,
                // with Version 3, give ids 10,12.
                for (int i = 0; i < BillOfResource.Count; i++)
                {
                    if (ids == "")
                    {
                        if (Version == BillOfResource[i].Version)
                        {
                            ids = BillOfResource[i].Id.ToString() ?? "";
                        }
                    }
                    else
                    {
                        if (Version == BillOfResource[i].Version)
                        {
                            ids = ids + ',' + BillOfResource[i].Id.ToString();
                        }
                    }
                }
                // No matching row means there is nothing to close, so no query runs.
                if (ids == "") return "";
                // For the example above the Id list becomes IN (10,12). The query template puts
                // :borids straight after rv.Id, so this text supplies the whole membership test.
                ids = "IN (" + ids + ")";

                // Because of the break at the end, this body runs once, for the first row in the
                // list, whatever its version. That row's FromDate alone decides the date written
                // to every matching row.
                for (int i = 0; i < BillOfResource.Count; i++)
                {

                    // Reloads the first row by Id through the DAL instead of reading the object
                    // that was passed in.
                    BillOfResource BillOfResourceAvail = GenericLazyLoadingFrameDAL.Get<BillOfResource>(BillOfResource[i].Id, LoginDTO);
                    // ToDate is used only when it falls after the reloaded row's FromDate.
                    // Otherwise the row would end before it starts, so the else branch writes
                    // FromDate plus two days instead.
                    if (BillOfResourceAvail.FromDate < Date)
                    {
                        // Formats as year/month/day followed by 24-hour time. Month and day have
                        // no leading zero, while hour, minute and second always use two digits.
                        string Uditeddate = string.Format("{0:yyyy/M/d HH:mm:ss}", Date);
                        // HQL template with named placeholders. :todate sits inside single quotes,
                        // so the substituted date text becomes a string literal, and :version is
                        // compared with each row's Version.
                        UpdateBORVersion = @"UPDATE BillOfResource rv SET rv.ToDate=':todate'
             where rv.Id :borids and rv.Version=:version 
";
                        // The name and value arrays are paired by position, so their order must
                        // stay in step: borids with the IN list, todate with the formatted date,
                        // and version with the Int16 version.
                        string[] VariableArray = {"borids", "todate", "version"};
                        object[] ValueArray = {ids, Uditeddate, Version};
                        UpdateBORVersion = CommonFunctionFrameDAL.ChangedByNamedParam(UpdateBORVersion, VariableArray, ValueArray);
                        // Runs the update through the caller's DAL without committing; the
                        // caller's Commit makes it permanent.
                        GenericLazyLoadingFrameDAL.ExceuteUpdateHqlQuery(UpdateBORVersion, LoginDTO);
                        Date1 = Uditeddate;
                    }
                    else
                    {
                        // Fallback when ToDate is not after FromDate: the matching rows get an end
                        // date two days after the first row's FromDate.
                        DateTime Dates = BillOfResourceAvail.FromDate.AddDays(2);
                        string Uditeddate = "";
                        Uditeddate = string.Format("{0:yyyy/M/d HH:mm:ss}", Dates);
                        UpdateBORVersion = @"UPDATE BillOfResource rv SET rv.ToDate=':todate'
             where rv.Id :borids and rv.Version=:version 
";
                        string[] VariableArray = { "borids", "todate", "version" };
                        object[] ValueArray = { ids, Uditeddate, Version };
                        UpdateBORVersion = CommonFunctionFrameDAL.ChangedByNamedParam(UpdateBORVersion, VariableArray, ValueArray);
                        GenericLazyLoadingFrameDAL.ExceuteUpdateHqlQuery(UpdateBORVersion, LoginDTO);

                        Date1 = Uditeddate;
                    }
                    break;
                }

                // Holds the date text written by the single pass above.
                return Date1;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Nulling the parameter changes only this method's copy of the reference, so the
                // caller's DAL stays open for its later saves and commit.
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }

        }
        /// <summary>
        /// on Detail
        /// </summary>
        /// <param name="BillOfResourceDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>

        public bool DeleteBillOfResourceOnDetail(List<BillOfResourceDTO> BillOfResourceDTOs, LoginDTO LoginDTO)
        {
            // Delegates entirely to BillOfResourceDAL.DeleteBillOfResourceOnDetail and returns
            // true when that call completes; any exception is rethrown.
            try
            {
                IBillOfResourceDAL BillOfResourceDAL = new BillOfResourceDAL();
                BillOfResourceDAL.DeleteBillOfResourceOnDetail(BillOfResourceDTOs, LoginDTO);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region ManageScreen GetBillOfResourceList
        /// <summary>
        /// Manage screen
        /// Following  Sections
        /// grid Display
        /// </summary>
        public string GetBillOfResourceList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Returns the rows for one bill-of-resource type as JSON, with each row's resource
            // code and name resolved. The DAL instance is used here for Get lookups and for
            // Rollback in the catch.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IList<BillOfResource> BillOfResourceAvail = new List<BillOfResource>();
            IList<BillOfResource> BillOfResourceList = new List<BillOfResource>();
            List<BillOfResourceDTO> BillOfResourceDTOList = new List<BillOfResourceDTO>();
            IBillOfResourceDAL BillOfResourceDAL = new BillOfResourceDAL();
            List<BillOfResourceCustomDTO> RoutingVersionHistoryList = new List<BillOfResourceCustomDTO>();
            // Operation is the type used when the criteria carry no type field.
            int type = (int)M_BillOfResourceType.Operation;//Routing
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Scans every attribute of every section for a field named type, ignoring case;
                // when several match, the last one wins. Convert.ToInt32 throws for a value that
                // is not numeric, and the exception reaches the catch.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "type")
                        {
                            type = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                    }
                }

                // WorkCenter uses the work-center-wise DAL queries for both the routing history
                // and the rows; every other type uses the general queries.
                if (type == (int)M_BillOfResourceType.WorkCenter)
                {
                    RoutingVersionHistoryList = BillOfResourceDAL.GetRoutingVersionBasedDetailsWorkCenterWise(CriteriaDTO, LoginDTO);
                }
                else
                {
                    RoutingVersionHistoryList = BillOfResourceDAL.GetRoutingVersionBasedDetails(CriteriaDTO, LoginDTO);
                }

                {
                    if (type == (int)M_BillOfResourceType.WorkCenter)
                    {
                        BillOfResourceList = BillOfResourceDAL.GetBillOfResourceWorkCenterWise(CriteriaDTO, LoginDTO);
                    }
                    else
                    {
                        BillOfResourceList = BillOfResourceDAL.GetBillOfResource(CriteriaDTO, LoginDTO);
                    }
                    // For WorkCenter every returned row is kept. For other types a row is kept
                    // only when its RoutingDetail Id equals the RoutingDetailId of the first
                    // routing history entry, and when there is no history entry no row is kept.
                    if (type == (int)M_BillOfResourceType.WorkCenter)
                    {
                        for (int i = 0; i < BillOfResourceList.Count; i++)
                        {
                            BillOfResourceAvail.Add(BillOfResourceList[i]);
                        }
                    }
                    else
                    {
                        if (RoutingVersionHistoryList.Count > 0)
                        {
                            for (int i = 0; i < BillOfResourceList.Count; i++)
                            {
                                // Only the first history entry is compared, so rows tied to
                                // routing details in later entries are left out.
                                if (BillOfResourceList[i].RoutingDetail.Id == RoutingVersionHistoryList[0].RoutingDetailId)
                                {
                                    BillOfResourceAvail.Add(BillOfResourceList[i]);
                                }
                            }
                        }
                    }
                    // When no row was kept, the DTO list stays empty.
                    if (BillOfResourceAvail.Count > 0)
                    {
                        for (int i = 0; i < BillOfResourceAvail.Count; i++)
                        {
                            BillOfResourceDTO BillOfResourceDTO = new BillOfResourceDTO();
                            BillOfResourceDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<BillOfResourceDTO>(BillOfResourceAvail[i]);
                            // The resource type's ResourceNature picks the picklist that resolves
                            // BillOfResourceResourceId. Natures other than the four handled here
                            // leave code and name as converted from the poco.
                            Evrenia.CostingDAL.Poco.ResourceType Resource = GenericLazyLoadingFrameDAL.Get<Evrenia.CostingDAL.Poco.ResourceType>(BillOfResourceDTO.ResourceTypeId, LoginDTO);
                            if (Resource.ResourceNature == (int)M_RCTResourceNature.Machine)
                            {
                                // Builds criteria with a single Id equality test on the resource
                                // Id and copies Code and Name from the first match. The employee,
                                // tool and asset blocks below repeat this against their own
                                // picklists.
                                List<AttributesCriteriaDTO> AttributeCriterList = new List<AttributesCriteriaDTO>();
                                List<SectionCriteriaDTO> SectionCriteriaList = new List<SectionCriteriaDTO>();
                                CriteriaDTO CriteriaDTO1 = new CriteriaDTO();
                                AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                List<MachinePicklistDTO> MachineList = new List<MachinePicklistDTO>();
                                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                AttributesCriteriaDTO.FieldName = "Id";
                                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equalto;
                                AttributesCriteriaDTO.FieldValue = BillOfResourceDTO.BillOfResourceResourceId;
                                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                AttributeCriterList.Add(AttributesCriteriaDTO);
                                SectionCriteriaDTO SectionCriteria = new SectionCriteriaDTO();
                                SectionCriteria.AttributesCriteriaList = AttributeCriterList;
                                SectionCriteria.OperationType = CriteriaDTO.SectionOperationType.AND;
                                SectionCriteriaList.Add(SectionCriteria);
                                CriteriaDTO1.SectionCriteriaList = SectionCriteriaList;
                                MachineList = BillOfResourceDAL.GetMachineOnCriteria(CriteriaDTO1, LoginDTO);
                                // An empty result leaves BillOfResourceResourceCode and
                                // BillOfResourceResourceName as they came from the poco
                                // conversion.
                                if (MachineList.Count > 0)
                                {
                                    BillOfResourceDTO.BillOfResourceResourceCode = MachineList[0].Code;
                                    BillOfResourceDTO.BillOfResourceResourceName = MachineList[0].Name;
                                }
                            }
                            if (Resource.ResourceNature == (int)M_RCTResourceNature.Employee)
                            {
                                List<AttributesCriteriaDTO> AttributeCriterList = new List<AttributesCriteriaDTO>();
                                List<SectionCriteriaDTO> SectionCriteriaList = new List<SectionCriteriaDTO>();
                                CriteriaDTO CriteriaDTO1 = new CriteriaDTO();
                                AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                List<Evrenia.PayrollDAL.DTO.Employee.EmployeePicklistDTO> EmployeeList = new List<Evrenia.PayrollDAL.DTO.Employee.EmployeePicklistDTO>();
                                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                AttributesCriteriaDTO.FieldName = "Id";
                                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equalto;
                                AttributesCriteriaDTO.FieldValue = BillOfResourceDTO.BillOfResourceResourceId;
                                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                AttributeCriterList.Add(AttributesCriteriaDTO);
                                SectionCriteriaDTO SectionCriteria = new SectionCriteriaDTO();
                                SectionCriteria.AttributesCriteriaList = AttributeCriterList;
                                SectionCriteria.OperationType = CriteriaDTO.SectionOperationType.AND;
                                SectionCriteriaList.Add(SectionCriteria);
                                CriteriaDTO1.SectionCriteriaList = SectionCriteriaList;
                                EmployeeList = BillOfResourceDAL.GetEmployeeOnCriteria(CriteriaDTO1, LoginDTO);
                                if (EmployeeList.Count > 0)
                                {
                                    BillOfResourceDTO.BillOfResourceResourceCode = EmployeeList[0].Code;
                                    BillOfResourceDTO.BillOfResourceResourceName = EmployeeList[0].Name;
                                }
                            }
                            if (Resource.ResourceNature == (int)M_RCTResourceNature.Tools)
                            {
                                List<AttributesCriteriaDTO> AttributeCriterList = new List<AttributesCriteriaDTO>();
                                List<SectionCriteriaDTO> SectionCriteriaList = new List<SectionCriteriaDTO>();
                                CriteriaDTO CriteriaDTO1 = new CriteriaDTO();
                                AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                List<Evrenia.CostingDAL.DTO.ResourceType.ResourcePicklistDTO> ResourceList = new List<Evrenia.CostingDAL.DTO.ResourceType.ResourcePicklistDTO>();
                                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                AttributesCriteriaDTO.FieldName = "Id";
                                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equalto;
                                AttributesCriteriaDTO.FieldValue = BillOfResourceDTO.BillOfResourceResourceId;
                                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                AttributeCriterList.Add(AttributesCriteriaDTO);
                                SectionCriteriaDTO SectionCriteria = new SectionCriteriaDTO();
                                SectionCriteria.AttributesCriteriaList = AttributeCriterList;
                                SectionCriteria.OperationType = CriteriaDTO.SectionOperationType.AND;
                                SectionCriteriaList.Add(SectionCriteria);
                                CriteriaDTO1.SectionCriteriaList = SectionCriteriaList;
                                ResourceList = BillOfResourceDAL.GetResourceOnCriteria(CriteriaDTO1, LoginDTO);
                                if (ResourceList.Count > 0)
                                {
                                    BillOfResourceDTO.BillOfResourceResourceCode = ResourceList[0].Code;
                                    BillOfResourceDTO.BillOfResourceResourceName = ResourceList[0].Name;
                                }
                            }
                            if (Resource.ResourceNature == (int)M_RCTResourceNature.Asset)
                            {
                                List<AttributesCriteriaDTO> AttributeCriterList = new List<AttributesCriteriaDTO>();
                                List<SectionCriteriaDTO> SectionCriteriaList = new List<SectionCriteriaDTO>();
                                CriteriaDTO CriteriaDTO1 = new CriteriaDTO();
                                AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                List<Evrenia.FMDAL.DTO.Asset.AssetPicklistDTO> AssetList = new List<Evrenia.FMDAL.DTO.Asset.AssetPicklistDTO>();
                                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                AttributesCriteriaDTO.FieldName = "Id";
                                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equalto;
                                AttributesCriteriaDTO.FieldValue = BillOfResourceDTO.BillOfResourceResourceId;
                                AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                AttributeCriterList.Add(AttributesCriteriaDTO);
                                SectionCriteriaDTO SectionCriteria = new SectionCriteriaDTO();
                                SectionCriteria.AttributesCriteriaList = AttributeCriterList;
                                SectionCriteria.OperationType = CriteriaDTO.SectionOperationType.AND;
                                SectionCriteriaList.Add(SectionCriteria);
                                CriteriaDTO1.SectionCriteriaList = SectionCriteriaList;
                                AssetList = BillOfResourceDAL.GetAssetOnCriteria(CriteriaDTO1, LoginDTO);
                                if (AssetList.Count > 0)
                                {
                                    BillOfResourceDTO.BillOfResourceResourceCode = AssetList[0].Code;
                                    BillOfResourceDTO.BillOfResourceResourceName = AssetList[0].Name;
                                }
                            }
                            BillOfResourceDTOList.Add(BillOfResourceDTO);
                        }
                    }
                    
                }
                // Serializes whatever was collected; when no row survived the filtering, an empty
                // list is serialized.
                return CommonFunctionFrameDAL.SerializeJson(BillOfResourceDTOList);
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }

        }
        #endregion
        /// <summary>
        /// Returns rows as JSON for the given Type. Specification returns every matching row as
        /// converted. Other types keep only the rows that share the first row's version and resolve
        /// resource code and name. For Operation with a work center in the criteria, they also
        /// overwrite quantities and times from that work center's routing.
        /// </summary>
        public string GetBillOfResourceLists(CriteriaDTO CriteriaDTO,int Type, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                IList<BillOfResource> BillOfResourceAvail = new List<BillOfResource>();
                List<BillOfResourceDTO> BillOfResourceDTOList = new List<BillOfResourceDTO>();
                IBillOfResourceDAL BillOfResourceDAL = new BillOfResourceDAL();
                string serilaizeObject = "";
                BillOfResourceAvail = BillOfResourceDAL.GetBillOfResource(CriteriaDTO, LoginDTO);
                // Specification rows skip the version filter, the code and name lookups and the
                // routing overwrite.
                if (Type == (int)M_BillOfResourceType.Specification)
                {
                    // Converts the whole list in one call rather than row by row.
                    BillOfResourceDTOList = CommonFunctionFrameDAL.GenericConversionPocoListToDToList<BillOfResourceDTO>(BillOfResourceAvail);
                    serilaizeObject = CommonFunctionFrameDAL.SerializeJson(BillOfResourceDTOList);
                    return serilaizeObject;
                }
                List<BillOfResource> BillOfResourceList = new List<BillOfResource>();
                // Keeps the rows whose Version equals the first returned row's, so the DAL's row
                // order decides which version is shown. Example: versions 2, 2, 1 keep the first
                // two rows.
                if (BillOfResourceAvail.Count > 0)
                {
                    for (int i = 0; i < BillOfResourceAvail.Count; i++)
                    {
                        if (i == 0)
                        {
                            BillOfResourceList.Add(BillOfResourceAvail[i]);
                        }
                        else
                        {
                            if (BillOfResourceList[0].Version == BillOfResourceAvail[i].Version)
                            {
                                BillOfResourceList.Add(BillOfResourceAvail[i]);
                            }
                        }
                    }
                }
                // With no rows kept, the loop is skipped and an empty list goes on to
                // serialization.
                if (BillOfResourceList.Count > 0)
                {
                    for (int i = 0; i < BillOfResourceList.Count; i++)
                    {
                        BillOfResourceDTO BillOfResourceDTO = new BillOfResourceDTO();
                        BillOfResourceDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<BillOfResourceDTO>(BillOfResourceList[i]);
                        Evrenia.CostingDAL.Poco.ResourceType Resource = GenericLazyLoadingFrameDAL.Get<Evrenia.CostingDAL.Poco.ResourceType>(BillOfResourceDTO.ResourceTypeId, LoginDTO);
                        // Resolves code and name the same way as GetBillOfResourceList: an Id
                        // equality criterion against the picklist that matches ResourceNature,
                        // copying the first match's Code and Name.
                        if (Resource.ResourceNature == (int)M_RCTResourceNature.Machine)
                        {
                            List<AttributesCriteriaDTO> AttributeCriterList = new List<AttributesCriteriaDTO>();
                            List<SectionCriteriaDTO> SectionCriteriaList = new List<SectionCriteriaDTO>();
                            CriteriaDTO CriteriaDTO1 = new CriteriaDTO();
                            AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                            List<MachinePicklistDTO> MachineList = new List<MachinePicklistDTO>();
                            AttributesCriteriaDTO = new AttributesCriteriaDTO();
                            AttributesCriteriaDTO.FieldName = "Id";
                            AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equalto;
                            AttributesCriteriaDTO.FieldValue = BillOfResourceDTO.BillOfResourceResourceId;
                            AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                            AttributeCriterList.Add(AttributesCriteriaDTO);
                            SectionCriteriaDTO SectionCriteria = new SectionCriteriaDTO();
                            SectionCriteria.AttributesCriteriaList = AttributeCriterList;
                            SectionCriteria.OperationType = CriteriaDTO.SectionOperationType.AND;
                            SectionCriteriaList.Add(SectionCriteria);
                            CriteriaDTO1.SectionCriteriaList = SectionCriteriaList;
                            MachineList = BillOfResourceDAL.GetMachineOnCriteria(CriteriaDTO1, LoginDTO);
                            if (MachineList.Count > 0)
                            {
                                BillOfResourceDTO.BillOfResourceResourceCode = MachineList[0].Code;
                                BillOfResourceDTO.BillOfResourceResourceName = MachineList[0].Name;
                            }
                        }
                        if (Resource.ResourceNature == (int)M_RCTResourceNature.Employee)
                        {
                            List<AttributesCriteriaDTO> AttributeCriterList = new List<AttributesCriteriaDTO>();
                            List<SectionCriteriaDTO> SectionCriteriaList = new List<SectionCriteriaDTO>();
                            CriteriaDTO CriteriaDTO1 = new CriteriaDTO();
                            AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                            List<Evrenia.PayrollDAL.DTO.Employee.EmployeePicklistDTO> EmployeeList = new List<Evrenia.PayrollDAL.DTO.Employee.EmployeePicklistDTO>();
                            AttributesCriteriaDTO = new AttributesCriteriaDTO();
                            AttributesCriteriaDTO.FieldName = "Id";
                            AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equalto;
                            AttributesCriteriaDTO.FieldValue = BillOfResourceDTO.BillOfResourceResourceId;
                            AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                            AttributeCriterList.Add(AttributesCriteriaDTO);
                            SectionCriteriaDTO SectionCriteria = new SectionCriteriaDTO();
                            SectionCriteria.AttributesCriteriaList = AttributeCriterList;
                            SectionCriteria.OperationType = CriteriaDTO.SectionOperationType.AND;
                            SectionCriteriaList.Add(SectionCriteria);
                            CriteriaDTO1.SectionCriteriaList = SectionCriteriaList;
                            EmployeeList = BillOfResourceDAL.GetEmployeeOnCriteria(CriteriaDTO1, LoginDTO);
                            if (EmployeeList.Count > 0)
                            {
                                BillOfResourceDTO.BillOfResourceResourceCode = EmployeeList[0].Code;
                                BillOfResourceDTO.BillOfResourceResourceName = EmployeeList[0].Name;
                            }
                        }
                        if (Resource.ResourceNature == (int)M_RCTResourceNature.Tools)
                        {
                            List<AttributesCriteriaDTO> AttributeCriterList = new List<AttributesCriteriaDTO>();
                            List<SectionCriteriaDTO> SectionCriteriaList = new List<SectionCriteriaDTO>();
                            CriteriaDTO CriteriaDTO1 = new CriteriaDTO();
                            AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                            List<Evrenia.CostingDAL.DTO.ResourceType.ResourcePicklistDTO> ResourceList = new List<Evrenia.CostingDAL.DTO.ResourceType.ResourcePicklistDTO>();
                            AttributesCriteriaDTO = new AttributesCriteriaDTO();
                            AttributesCriteriaDTO.FieldName = "Id";
                            AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equalto;
                            AttributesCriteriaDTO.FieldValue = BillOfResourceDTO.BillOfResourceResourceId;
                            AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                            AttributeCriterList.Add(AttributesCriteriaDTO);
                            SectionCriteriaDTO SectionCriteria = new SectionCriteriaDTO();
                            SectionCriteria.AttributesCriteriaList = AttributeCriterList;
                            SectionCriteria.OperationType = CriteriaDTO.SectionOperationType.AND;
                            SectionCriteriaList.Add(SectionCriteria);
                            CriteriaDTO1.SectionCriteriaList = SectionCriteriaList;
                            ResourceList = BillOfResourceDAL.GetResourceOnCriteria(CriteriaDTO1, LoginDTO);
                            if (ResourceList.Count > 0)
                            {
                                BillOfResourceDTO.BillOfResourceResourceCode = ResourceList[0].Code;
                                BillOfResourceDTO.BillOfResourceResourceName = ResourceList[0].Name;
                            }
                        }
                        if (Resource.ResourceNature == (int)M_RCTResourceNature.Asset)
                        {
                            List<AttributesCriteriaDTO> AttributeCriterList = new List<AttributesCriteriaDTO>();
                            List<SectionCriteriaDTO> SectionCriteriaList = new List<SectionCriteriaDTO>();
                            CriteriaDTO CriteriaDTO1 = new CriteriaDTO();
                            AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                            List<Evrenia.FMDAL.DTO.Asset.AssetPicklistDTO> AssetList = new List<Evrenia.FMDAL.DTO.Asset.AssetPicklistDTO>();
                            AttributesCriteriaDTO = new AttributesCriteriaDTO();
                            AttributesCriteriaDTO.FieldName = "Id";
                            AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equalto;
                            AttributesCriteriaDTO.FieldValue = BillOfResourceDTO.BillOfResourceResourceId;
                            AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                            AttributeCriterList.Add(AttributesCriteriaDTO);
                            SectionCriteriaDTO SectionCriteria = new SectionCriteriaDTO();
                            SectionCriteria.AttributesCriteriaList = AttributeCriterList;
                            SectionCriteria.OperationType = CriteriaDTO.SectionOperationType.AND;
                            SectionCriteriaList.Add(SectionCriteria);
                            CriteriaDTO1.SectionCriteriaList = SectionCriteriaList;
                            AssetList = BillOfResourceDAL.GetAssetOnCriteria(CriteriaDTO1, LoginDTO);
                            if (AssetList.Count > 0)
                            {
                                BillOfResourceDTO.BillOfResourceResourceCode = AssetList[0].Code;
                                BillOfResourceDTO.BillOfResourceResourceName = AssetList[0].Name;
                            }
                        }
                        BillOfResourceDTOList.Add(BillOfResourceDTO);
                    }
                }
                // Range holds the work center Id read from the criteria. It stays 0, and the
                // routing overwrite is skipped, for any Type other than Operation or when no
                // workcenterid field is present.
                int Range = 0;
                if (Type == (int)M_BillOfResourceType.Operation)
                {
                    if (CriteriaDTO != null)
                    {
                        // Only the first section is scanned, ignoring case; when several
                        // workcenterid fields appear, the last one wins.
                        for (int k = 0; k < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; k++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "workcenterid")
                            {
                                Range =Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                            }
                        }
                    }                    
                }
                if (Range != 0)
                {
                    // The same criteria are passed on to fetch the work center's routing versions,
                    // and only the first one returned is used.
                    IList<RoutingVersionDetail> RoutingVersion = BillOfResourceDAL.GetWorkCenterRouting(CriteriaDTO, LoginDTO);
                    // When no routing is returned, the rows keep the quantities and times stored
                    // on them.
                    if (RoutingVersion.Count > 0)
                    {
                        // Every row gets the same values from that first routing: batch quantity
                        // from LeadTimeLotSize, variable quantity from VariableQuantity, setup
                        // time from FixedLeadTime and cycle time from VariableLeadTime.
                        for (int j = 0; j < BillOfResourceDTOList.Count; j++)
                        {
                            BillOfResourceDTOList[j].BillOfResourceBatchQuantity = RoutingVersion[0].LeadTimeLotSize;
                            BillOfResourceDTOList[j].BillOfResourceVariableQuantity = RoutingVersion[0].VariableQuantity;
                            // Convert.ToInt16 throws OverflowException for a lead time outside the
                            // Int16 range; the exception reaches the catch and is rethrown.
                            BillOfResourceDTOList[j].BillOfResourceSetupTime = Convert.ToInt16(RoutingVersion[0].FixedLeadTime);
                            BillOfResourceDTOList[j].BillOfResourceCycleTime = Convert.ToInt16(RoutingVersion[0].VariableLeadTime);
                            // TimeRequired is derived from ManufacturingLeadTime according to its
                            // unit and rounded to 2 decimals. Minutes: 90 gives 1.5. Hours: kept
                            // as is. Seconds: 7200 gives 2. Days: 1 gives 24. Weeks: 1 gives
                            // 168. Any other unit leaves TimeRequired as converted from the
                            // stored line.
                            if (RoutingVersion[0].LeadTimeUOM == (int)M_RMTLeadTimeUOM.Minutes)
                            {
                                BillOfResourceDTOList[j].BillOfResourceTimeRequired = Math.Round(RoutingVersion[0].ManufacturingLeadTime / 60, 2);
                            }
                            else if (RoutingVersion[0].LeadTimeUOM == (int)M_RMTLeadTimeUOM.Hours)
                            {
                                BillOfResourceDTOList[j].BillOfResourceTimeRequired = Math.Round(RoutingVersion[0].ManufacturingLeadTime, 2);
                            }
                            else if (RoutingVersion[0].LeadTimeUOM == (int)M_RMTLeadTimeUOM.Seconds)
                            {
                                BillOfResourceDTOList[j].BillOfResourceTimeRequired = Math.Round(RoutingVersion[0].ManufacturingLeadTime / 3600, 2);
                            }
                            else if (RoutingVersion[0].LeadTimeUOM == (int)M_RMTLeadTimeUOM.Days)
                            {
                                BillOfResourceDTOList[j].BillOfResourceTimeRequired = Math.Round(RoutingVersion[0].ManufacturingLeadTime * 24, 2);
                            }
                            else if (RoutingVersion[0].LeadTimeUOM == (int)M_RMTLeadTimeUOM.Weeks)
                            {
                                BillOfResourceDTOList[j].BillOfResourceTimeRequired = Math.Round((RoutingVersion[0].ManufacturingLeadTime * 7) * 24, 2);
                                
                            }
                        }
                    }
                    // Both branches serialize the same list; the routing overwrite above is the
                    // only difference a nonzero Range makes.
                    serilaizeObject = CommonFunctionFrameDAL.SerializeJson(BillOfResourceDTOList);
                }
                else
                {
                    serilaizeObject = CommonFunctionFrameDAL.SerializeJson(BillOfResourceDTOList);
                }
                return serilaizeObject;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }

        }

        /// <summary>
        /// Passes the criteria to the DAL's version picklist query and returns the result as JSON;
        /// any exception is rethrown.
        /// </summary>
        public string BillOfResourceVersionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                IBillOfResourceDAL BillOfResourceDAL = new BillOfResourceDAL();
                List<BillOfResourcePicklistDTO> BillOfResourceList = BillOfResourceDAL.BillOfResourceVersionPicklist(CriteriaDTO, LoginDTO);
                return CommonFunctionFrameDAL.SerializeJson(BillOfResourceList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }

        }
    }
}
