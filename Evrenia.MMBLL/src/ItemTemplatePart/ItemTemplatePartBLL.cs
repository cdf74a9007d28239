/*
 * Saves, deletes, lists and loads item template parts along with their parameter rows. Save
 * reserves a number block of one plus the parameter count, gives the part the first number when it
 * is new and each parameter a following number. It then inserts the part or, for an existing part,
 * runs a delete query for its parameter rows before SaveOrUpdateGeneric, and commits before firing
 * a post-save trigger; a failure before commit rolls back and rethrows. Get loads one part,
 * converts it to a DTO, fills the linked item's code and name when that item is found, and closes
 * the connection on both the success and error paths before returning JSON.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using TalraVia.DTO.ItemTemplate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.Poco;
using TalraVia.Constant;
using TalraVia.CustomCode.ItemTemplatePart;

namespace Evrenia.MMBLL.ItemTemplatePart
{
    using ItemTemplatePart = TalraVia.Poco.ItemTemplatePart;

    public class ItemTemplatePartBLL : IItemTemplatePartBLL
    {
        /// <summary>
        /// Returns the part id. Id 0 means insert; any other value means update, in which the
        /// stored parameter rows are cleared by query first.
        /// </summary>
        public int Save(ItemTemplatePartDTO ItemTemplatePartDTO, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

            try
            {
                int NumberOfNumberRange = 1;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // One number for the part plus one per parameter. For example, 3 parameters
                // reserve 4 numbers.
                foreach (var item in ItemTemplatePartDTO.ItemTemplatePartVsParameterArray)
                {
                    NumberOfNumberRange += 1;
                }

                int Id;
                ItemTemplatePart ItemTemplatePart = CommonFunctionFrameDAL.GenericConversionDToToPoco<ItemTemplatePart>(ItemTemplatePartDTO);
                // Emptied so that only the parameters built in the loop below, carrying their new
                // ids, are attached.
                ItemTemplatePart.ItemTemplatePartVsParameterArray = new List<ItemTemplatePartVsParameter>();

                Id = ItemTemplatePart.Id;

                FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(NumberOfNumberRange, "ITEMTEMPLATEPART", LoginDTO);

                if (ItemTemplatePart.Id == 0)
                {
                    ItemTemplatePart.Id = AutoNumberDTO.StartNumber;
                }
                ItemTemplatePart = GenericLazyLoadingFrameDAL.StandardFieldAssiging<ItemTemplatePart>("ITEMTEMPLATEPART", ItemTemplatePart, LoginDTO, true);

                int Increment = 0;


                for (int i = 0; i < ItemTemplatePartDTO.ItemTemplatePartVsParameterArray.Count; i++)
                {
                    ItemTemplatePartDTO.ItemTemplatePartVsParameterArray[i].ItemTemplatePartId = ItemTemplatePart.Id;

                    // Increment stays 0, so each id is StartNumber + i + 1. With StartNumber 500
                    // and three parameters this gives 501, 502 and 503. Parameters get new numbers
                    // on updates as well.
                    ItemTemplatePartDTO.ItemTemplatePartVsParameterArray[i].ItemTemplatePartVsParameterId = AutoNumberDTO.StartNumber + Increment + i + 1;

                    // Unlike the BOM details, the parameter poco gets no object reference to its
                    // part; only ItemTemplatePartId links it.
                    ItemTemplatePartVsParameter ItemTemplatePartVsParameter = CommonFunctionFrameDAL.GenericConversionDToToPoco<ItemTemplatePartVsParameter>(ItemTemplatePartDTO.ItemTemplatePartVsParameterArray[i]);

                    ItemTemplatePart.ItemTemplatePartVsParameterArray.Add(ItemTemplatePartVsParameter);

                }

                // Serialized after the loop, so the logged message includes the parent and
                // parameter ids just assigned.
                string Message = CommonFunctionFrameDAL.SerializeJson<ItemTemplatePartDTO>(ItemTemplatePartDTO);
                if (Id == 0)
                {
                    EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Save ItemTemplatePart with Name>>" + ItemTemplatePartDTO.ItemTemplatePartName, "", -1, LoginDTO.UserId, "", "", Message, LoginDTO.MachineIP, -1799999556, -1, -1, ItemTemplatePart.Id, -1, -1, LoginDTO);

                    GenericLazyLoadingFrameDAL.Save<ItemTemplatePart>(ItemTemplatePart, LoginDTO, EventLogDTO);
                }
                else
                {
                    EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Update ItemTemplatePart with Name>>" + ItemTemplatePartDTO.ItemTemplatePartName, "", -1, LoginDTO.UserId, "", "", Message, LoginDTO.MachineIP, -1799999556, -1, -1, ItemTemplatePart.Id, -1, -1, LoginDTO);

                    IItemTemplatePartDAL ItemTemplatePartDAL = new ItemTemplatePartDAL();
                    // Builds a query text for this part's parameter rows, which runs before
                    // SaveOrUpdateGeneric writes the part and its new parameter list.
                    string DeleteItemTemplatePartVsParameter = ItemTemplatePartDAL.DeleteItemTemplatePartVsParameter(ItemTemplatePart.Id);

                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(DeleteItemTemplatePartVsParameter, LoginDTO);
                    GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(ItemTemplatePart, LoginDTO, EventLogDTO);

                }

                GenericLazyLoadingFrameDAL.Commit();

                // Runs only after a successful commit, with the same event type id used in the log
                // entries above.
                CommonFunctionFrameDAL.PostEventTrigger(ItemTemplatePartDTO, -1799999556, LoginDTO, -1, -1, -1);
                return ItemTemplatePart.Id;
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
        /// Returns true after commit. On failure the work is rolled back and the exception
        /// rethrown.
        /// </summary>
        public bool Delete(int ItemTemplatePartId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The log entry passes -1 for the event type and reference id, and records the
                // part id only in its text.
                EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Delete ItemTemplatePart With Id>>" + ItemTemplatePartId.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1, -1, -1, -1, -1, -1, LoginDTO);


                GenericLazyLoadingFrameDAL.Delete<ItemTemplatePart>(ItemTemplatePartId, LoginDTO, EventLogDTO);

                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }

            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();

                }
                throw (ex);
            }


            finally
            {
                GenericLazyLoadingFrameDAL = null;
                FillFrameDLLEventLogDTO = null;
            }
        }

        /// <summary>
        /// Loads only Id, Code and Name by criteria and serializes the picklist DTOs without
        /// further changes.
        /// </summary>
        public string GetSelectListItemTemplatePart(FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();

            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            IEnumerable<ItemTemplatePartPicklistDTO> ItemTemplatePartPicklistDTOArray = null;

            try
            {
                List<ItemTemplatePart> PocoList = new List<ItemTemplatePart>();
                PocoList = GenericFrameDAL.GetGenericCriteriaLoadFields<ItemTemplatePart>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);

                ItemTemplatePartPicklistDTOArray = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ItemTemplatePartPicklistDTO>(PocoList);

                return CommonFunctionFrameDAL.SerializeJson<IEnumerable<ItemTemplatePartPicklistDTO>>(ItemTemplatePartPicklistDTOArray);
            }

            catch (Exception ex)
            {
                throw ex;
            }

            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
                ItemTemplatePartPicklistDTOArray = null;
            }
        }

        public string Get(int ItemTemplatePartId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {

                // Unlike the save and delete paths, this DAL is built with its third flag set to
                // true, and it is closed with CloseConnection instead of committed.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                ItemTemplatePart ItemTemplatePart = GenericLazyLoadingFrameDAL.Get<ItemTemplatePart>(ItemTemplatePartId, LoginDTO);

                ItemTemplatePartDTO ItemTemplatePartDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<ItemTemplatePartDTO>(ItemTemplatePart);

                // Looks up the linked item by the id copied from the part. If no item is returned,
                // the DTO keeps its converted values and the code and name are not filled.
                TalraVia.Poco.Item LinkItemPoco= GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Item>(ItemTemplatePartDTO.ItemTemplatePartLinkItemId, LoginDTO);

                if (LinkItemPoco != null)
                {
                    ItemTemplatePartDTO.ItemTemplatePartLinkItemId= LinkItemPoco.Id;
                    ItemTemplatePartDTO.ItemTemplatePartLinkItemCode= LinkItemPoco.Code;
                    ItemTemplatePartDTO.ItemTemplatePartLinkItemName= LinkItemPoco.Name;
                }



                // Closed before serializing. The catch closes it too, so both the success and
                // error paths release the connection.
                GenericLazyLoadingFrameDAL.CloseConnection();

                return CommonFunctionFrameDAL.SerializeJosn(ItemTemplatePartDTO);

            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.CloseConnection();
                }
                throw ex;
            }

            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }



    }
}
