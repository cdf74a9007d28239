/*
 * Serves item group master data as JSON, both as a picklist and as a nested tree, and saves one
 * item group with an event log entry. The read methods fetch rows by criteria through the generic
 * NHibernate DAL classes, convert them with the common-function helpers and serialize the result.
 * The tree path first builds flat nodes that carry parent links, then nests them with TreeHelper.
 * Saving converts the DTO to a POCO and takes an auto-number id when the incoming id is 0. It then
 * fills standard fields, saves or updates with an event log, commits, posts an event trigger, and
 * rolls back on failure.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Newtonsoft.Json.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using TalraVia.DTO.ItemGroup;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.Tree;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.Constant;
using NHibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;


namespace Evrenia.MMBLL.ItemGroup
{
    /// <summary>
    /// Holds no fields; every method creates its own DAL and helper objects and only drops their
    /// references in finally.
    /// </summary>
    public class ItemGroupBLL : IItemGroupBLL
    {
        #region ItemGroup

       
        /// <summary>
        /// This Method Use For Get Picklist ItemGroup Details
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetSelectListItemGroup(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            IEnumerable<ItemGroupPicklistDTO> ItemGroupPicklistDTO = null;

            try
            {
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
                List<TalraVia.Poco.ItemGroup> ListItemGroup = new List<TalraVia.Poco.ItemGroup>();

                // Loads only the Id, Code and Name fields of item groups matching CriteriaDTO, in
                // the caller's login context.
                ListItemGroup = GenericNhibernateFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.ItemGroup>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);
                // Maps each loaded POCO onto a picklist DTO, so the picklist can be built from
                // just those three fields.
                ItemGroupPicklistDTO = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ItemGroupPicklistDTO>(ListItemGroup);
                return CommonFunctionFrameDAL.SerializeJson<IEnumerable<ItemGroupPicklistDTO>>(ItemGroupPicklistDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateFrameDAL = null;
                ItemGroupPicklistDTO = null;
            }
        }


        /// <summary>
        /// This Method Use For Geting Treeview JSON Format Data
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetItemGroupTree(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;

            try
            {
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                IList ortItemGroupTree = null;
                List<ItemGroupDTO> ItemGroupDTOList = new List<ItemGroupDTO>();
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // CreateInstance here yields a Type, found by full type name and assembly name;
                // the fetch and the conversion below are driven by these Type objects.
                Type RequestType = CommonFunctionFrameDAL.CreateInstance("TalraVia.Poco.ItemGroup", "TalraVia");
                Type DTOType = CommonFunctionFrameDAL.CreateInstance("TalraVia.DTO.ItemGroup.ItemGroupDTO", "TalraVia");
                object DTO = Activator.CreateInstance(DTOType);

                ArrayList Array = new ArrayList();
                ortItemGroupTree = GenericNhibernateLazyLoadingFrameDAL.GetGenricCriteria(CriteriaDTO, 0, 0, RequestType, LoginDTO);

                // Each fetched POCO is converted to a DTOType object and collected in an untyped
                // ArrayList.
                for (int i = 0; i < ortItemGroupTree.Count; i++)
                {
                    DTO = Activator.CreateInstance(DTOType);
                    DTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo(ortItemGroupTree[i], DTOType);
                    Array.Add(DTO);
                }

                // Round-trips through JSON to turn the untyped ArrayList into a typed
                // List<ItemGroupDTO>, so property names must line up on both sides.
                string ItemGroupDTOListjsonString = CommonFunctionFrameDAL.SerializeJson<object>(Array);
                ItemGroupDTOList = CommonFunctionFrameDAL.JsonDeserializerString<List<ItemGroupDTO>>(ItemGroupDTOListjsonString);

                // A new DAL instance replaces the one used for the fetch; the Commit below is
                // called on this new one.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<ItemGroupTreeDTO> ItemGroupTreeDTOList = new List<ItemGroupTreeDTO>();

                // Each DTO becomes one flat node, with its Id, its Code, and its name as the
                // display text in data.
                for (int i = 0; i < ItemGroupDTOList.Count; i++)
                {
                    ItemGroupTreeDTO DtoClassTreeMV = new ItemGroupTreeDTO();
                    DtoClassTreeMV.Id = ItemGroupDTOList[i].ItemGroupId;
                    DtoClassTreeMV.Code = ItemGroupDTOList[i].ItemGroupCode;
                    DtoClassTreeMV.data = ItemGroupDTOList[i].ItemGroupName;

                    // A ParentId of -1 leaves Parent null. Otherwise Parent is a stub holding only
                    // the parent's Id, the link TreeHelper.ConvertToTree gets; for example, group
                    // 5 with ParentId 2 gets Parent.Id = 2.
                    if (ItemGroupDTOList[i].ParentId != -1)
                    {
                        DtoClassTreeMV.Parent = new ItemGroupTreeDTO();
                        DtoClassTreeMV.Parent.Id = ItemGroupDTOList[i].ParentId;
                    }

                    // attr repeats Id and Code as a separate object inside each serialized node.
                    ItemGroupTreeAttributeDTO ItemGroupTreeAttributeMV = new ItemGroupTreeAttributeDTO();
                    ItemGroupTreeAttributeMV.Id = DtoClassTreeMV.Id;
                    ItemGroupTreeAttributeMV.Code = DtoClassTreeMV.Code;
                    DtoClassTreeMV.attr = ItemGroupTreeAttributeMV;

                    ItemGroupTreeDTOList.Add(DtoClassTreeMV);
                }

                GenericNhibernateLazyLoadingFrameDAL.Commit();
                // Nests the flat node list by the Parent links set above.
                IList<ItemGroupTreeDTO> TreeViewList = TreeHelper.ConvertToTree(ItemGroupTreeDTOList);

                ItemGroupDTOListjsonString = CommonFunctionFrameDAL.SerializeJson<IList<ItemGroupTreeDTO>>(TreeViewList);

                return ItemGroupDTOListjsonString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }




        /// <summary>
        /// This Method Use For Save ItemGroup Details
        /// </summary>
        /// <param name="ItemGroupDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public int SaveItemGroup(ItemGroupDTO ItemGroupDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = null;
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = null;
            EventLogDTO EventLogDTO = new EventLogDTO();

            try
            {
                // The auto-number lookup always uses branch 1, whatever branch the login belongs
                // to.
                int AutoNumberLoginBranchId = 1;
                CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

                TalraVia.Poco.ItemGroup ItemGroup = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.ItemGroup>(ItemGroupDTO);
                // Captures the incoming Id before it can change; 0 marks a new record, and the
                // test is repeated below after ItemGroup.Id has been overwritten.
                int AutoGeneratedId =  ItemGroup.Id;
                // The number is fetched for every save, but it is used only when the incoming Id
                // is 0.
                AutoNumberDTO AutoNumberDTO = GenericNhibernateLazyLoadingFrameDAL.GetNumber(AutoNumberLoginBranchId, "ITEMGROUP", LoginDTO);
          
                if (AutoGeneratedId == 0)
                {                
                    // For example, incoming Id 0 with StartNumber 42 saves the group as Id 42 and
                    // returns 42.
                    ItemGroup.Id = AutoNumberDTO.StartNumber;
                }

                // The returned object replaces ItemGroup, so later steps save the version with
                // standard fields filled.
                ItemGroup = GenericNhibernateLazyLoadingFrameDAL.StandardFieldAssiging<TalraVia.Poco.ItemGroup>("ITEMGROUP", ItemGroup, LoginDTO);
                // The log detail is the incoming DTO, not the POCO, so for a new record it still
                // shows the original Id.
                string EventLogDataDetailLog = CommonFunctionFrameDAL.SerializeJson<ItemGroupDTO>(ItemGroupDTO);

                if (AutoGeneratedId == 0)
                {
                    // New records go through Save and existing ones through SaveOrUpdateGeneric.
                    // Both use the same event type; only the message text differs.
                    EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Saved ItemGroup Name>>" + ItemGroupDTO.ItemGroupName, "", -1, LoginDTO.UserId, "", "", EventLogDataDetailLog, LoginDTO.MachineIP, EventTypeConstant.SaveItemGroupEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
                    GenericNhibernateLazyLoadingFrameDAL.Save<TalraVia.Poco.ItemGroup>(ItemGroup, LoginDTO, EventLogDTO);
                }
                else
                {
                    EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Update ItemGroup Name>>" + ItemGroupDTO.ItemGroupName, "", -1, LoginDTO.UserId, "", "", EventLogDataDetailLog, LoginDTO.MachineIP, EventTypeConstant.SaveItemGroupEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
                    GenericNhibernateLazyLoadingFrameDAL.SaveOrUpdateGeneric(ItemGroup, LoginDTO, EventLogDTO);
                }

                // The event trigger runs after the commit, so the row is already committed when it
                // fires.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                CommonFunctionFrameDAL.PostEventTrigger(ItemGroupDTO, -1799999715, LoginDTO, -1, -1, -1);
                // Returns the new auto-number for an insert, or the caller's Id for an update.
                return ItemGroup.Id;
            }
            catch (Exception ex)
            {
                // The DAL is null if the failure came before it was created, so there is nothing
                // to roll back then.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                FillFrameDLLEventLogDTO = null;
            }
        }

        #endregion

    }
}
