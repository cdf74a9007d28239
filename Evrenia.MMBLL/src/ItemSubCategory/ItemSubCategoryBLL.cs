/*
 * Creates or updates item subcategory records and returns subcategory picklists as JSON.
 * SaveItemSubCategory converts the DTO to a poco and reserves one number from the
 * "ITEMSUBCATEGORY" range. It then fills standard fields, assigns a code to new records when a
 * code category is given, writes the record with an event log entry and commits, and only then
 * fires a post-save trigger; a failure before commit rolls back and rethrows.
 * GetSelectListItemSubCategory loads a few fields by criteria, converts the rows to picklist DTOs,
 * copies each row's linked item category id and name by index, and serializes the list.
 */
using AsyncFunc;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.ItemSubCategory;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using TalraVia.Constant;
using TalraVia.Poco;
using System;
using System.Collections.Generic;



namespace Evrenia.MMBLL.ItemSubCategory
{
    using ItemSubCategory = TalraVia.Poco.ItemSubCategory;

    public class ItemSubCategoryBLL : IItemSubCategoryBLL
    {

        /// <summary>
        /// Returns the saved record's id. An incoming Id of 0 marks a new record, and any other
        /// value is treated as an update of that id.
        /// </summary>
        public int SaveItemSubCategory(ItemSubCategoryDTO ItemSubCategoryDTO, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

            try
            {
                int NumberOfNumberRange = 1;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                int Id;
                ItemSubCategory ItemSubCategory = CommonFunctionFrameDAL.GenericConversionDToToPoco<ItemSubCategory>(ItemSubCategoryDTO);
                Id = ItemSubCategory.Id;

                // One number is reserved on every call, updates included. For a new record its
                // StartNumber becomes the id; on the update path it is not read.
                FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(NumberOfNumberRange, "ITEMSUBCATEGORY", LoginDTO);

                if (ItemSubCategory.Id == 0)
                {
                    ItemSubCategory.Id = AutoNumberDTO.StartNumber;
                }
                ItemSubCategory = GenericLazyLoadingFrameDAL.StandardFieldAssiging<ItemSubCategory>("ITEMSUBCATEGORY", ItemSubCategory, LoginDTO, true);

                // A code is assigned only to new records, and only when CodeCategoryId is not -1.
                // Updates skip this step.
                if (Id == 0 && ItemSubCategoryDTO.CodeCategoryId != -1)
                {
                    ItemSubCategory = GenericLazyLoadingFrameDAL.AssignCode<ItemSubCategory>("ITEMSUBCATEGORY", ItemSubCategory, LoginDTO);

                }

                // The DTO as sent by the caller, not the converted poco, becomes the event log
                // message body.
                string Message = CommonFunctionFrameDAL.SerializeJson<ItemSubCategoryDTO>(ItemSubCategoryDTO);

                if (Id == 0)
                {
                    EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Save ItemSubCategory Name>>" + ItemSubCategoryDTO.ItemSubCategoryName, "", -1, LoginDTO.UserId, "", "", Message, LoginDTO.MachineIP, EventTypeConstant.SaveItemSubCategoryEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
                    // Both paths log with the same event type id; only the description prefix,
                    // "Save" or "Update", differs.
                    GenericLazyLoadingFrameDAL.Save<ItemSubCategory>(ItemSubCategory, LoginDTO, EventLogDTO);

                }
                else
                {
                    EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Update ItemSubCategory Name>>" + ItemSubCategoryDTO.ItemSubCategoryName, "", -1, LoginDTO.UserId, "", "", Message, LoginDTO.MachineIP, EventTypeConstant.SaveItemSubCategoryEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
                    GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(ItemSubCategory, LoginDTO, EventLogDTO);

                }

                GenericLazyLoadingFrameDAL.Commit();

                // The trigger runs only after a successful commit. For example, a new record that
                // got StartNumber 350 is committed first, then triggered, then 350 is returned.
                CommonFunctionFrameDAL.PostEventTrigger(ItemSubCategoryDTO, -1799999709, LoginDTO, -1, -1, -1);
                return ItemSubCategory.Id;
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
                FillFrameDLLEventLogDTO = null;
            }


        }


        /// <summary>
        /// Read-only path: nothing is committed and no rollback is attempted. Errors are rethrown.
        /// </summary>
        public string GetSelectListItemSubCategory(FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();

            IList<ItemSubCategoryPicklistDTO> ItemSubCategoryPicklistDTOArray = null;

            try
            {
                List<ItemSubCategory> PocoList = new List<ItemSubCategory>();
                // ItemSubCategoryItemCategory is in the field list because the loop below reads
                // its Id and Name.
                PocoList = GenericFrameDAL.GetGenericCriteriaLoadFields<ItemSubCategory>("Id,Code,Name,ItemSubCategoryItemCategory", -1, -1, LoginDTO, CriteriaDTO);

                ItemSubCategoryPicklistDTOArray = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ItemSubCategoryPicklistDTO>(PocoList);

                // Pairs picklist rows with pocos by position, so it relies on the conversion
                // keeping the order and count of PocoList. A row whose ItemSubCategoryItemCategory
                // is null throws NullReferenceException here.
                for (int i = 0; i < ItemSubCategoryPicklistDTOArray.Count; i++)
                {
                    ItemSubCategoryPicklistDTOArray[i].ItemSubCategoryItemCategoryId = PocoList[i].ItemSubCategoryItemCategory.Id;
                    ItemSubCategoryPicklistDTOArray[i].ItemSubCategoryItemCategoryName = PocoList[i].ItemSubCategoryItemCategory.Name;
                }

                return CommonFunctionFrameDAL.SerializeJson<IList<ItemSubCategoryPicklistDTO>>(ItemSubCategoryPicklistDTOArray);
            }

            catch (Exception ex)
            {
                throw ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
                GenericFrameDAL = null;
                ItemSubCategoryPicklistDTOArray = null;
            }
        }



    }
}
