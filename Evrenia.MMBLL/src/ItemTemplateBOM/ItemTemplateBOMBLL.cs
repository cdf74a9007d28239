/*
 * Saves, deletes and lists item template BOMs, each made of detail rows that hold parameter rows.
 * Save reserves one number block large enough for the header, every detail and every parameter,
 * and hands the numbers out in order. It builds the poco tree with parent ids and references, then
 * inserts it or, for an existing BOM, runs a delete query from ItemTemplateBOMDAL before
 * SaveOrUpdateGeneric. All of this happens on one DAL object that is committed at the end or
 * rolled back on failure. Delete removes a BOM by id with an event log entry, and
 * GetSelectListItemTemplateBOM returns selected fields as a JSON picklist.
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
using TalraVia.CustomCode.ItemTemplateBOM;

namespace Evrenia.MMBLL.ItemTemplateBOM
{
    using ItemTemplateBOM = TalraVia.Poco.ItemTemplateBOM;

    public class ItemTemplateBOMBLL : IItemTemplateBOMBLL
    {
        /// <summary>
        /// Returns the BOM id. Id 0 means insert; any other value means the stored BOM is
        /// rewritten.
        /// </summary>
        public int Save(ItemTemplateBOMDTO ItemTemplateBOMDTO, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

            try
            {
                int NumberOfNumberRange = 1;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Counts the numbers needed: one for the header, one per detail and one per
                // parameter. For example, two details with 3 and 1 parameters give 1 + 2 + 4 = 7.
                foreach (var item in ItemTemplateBOMDTO.ItemTemplateBOMDetailArray)
                {
                    NumberOfNumberRange += 1;

                    foreach (var child in item.ItemTemplateBOMDetailParameterArray)
                    {
                        NumberOfNumberRange += 1;
                    }

                }

                int Id;
                ItemTemplateBOM ItemTemplateBOM = CommonFunctionFrameDAL.GenericConversionDToToPoco<ItemTemplateBOM>(ItemTemplateBOMDTO);
                // The converted detail list is replaced with an empty one, so only the details
                // built below, with their assigned ids and links, end up on the poco.
                ItemTemplateBOM.ItemTemplateBOMDetailArray = new List<ItemTemplateBOMDetail>();

                Id = ItemTemplateBOM.Id;

                // Numbers are reserved on updates too. The header keeps its id, but details and
                // parameters still take new numbers from this block.
                FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(NumberOfNumberRange, "ITEMTEMPLATEBOM", LoginDTO);

                if (ItemTemplateBOM.Id == 0)
                {
                    ItemTemplateBOM.Id = AutoNumberDTO.StartNumber;
                }
                ItemTemplateBOM = GenericLazyLoadingFrameDAL.StandardFieldAssiging<ItemTemplateBOM>("ITEMTEMPLATEBOM", ItemTemplateBOM, LoginDTO, true);

                // Starts at 1 because StartNumber itself is kept for the header. With StartNumber
                // 100 and a first detail with two parameters, the detail gets 101, the parameters
                // 102 and 103, and the next detail 104.
                int Increment = 1;

                for (int i = 0; i < ItemTemplateBOMDTO.ItemTemplateBOMDetailArray.Count; i++)
                {
                    // Ids are written into the caller's DTOs before conversion, so the pocos carry
                    // them and the caller's objects hold them after return.
                    ItemTemplateBOMDTO.ItemTemplateBOMDetailArray[i].ItemTemplateBOMId = ItemTemplateBOM.Id;
                    ItemTemplateBOMDTO.ItemTemplateBOMDetailArray[i].ItemTemplateBOMDetailId = AutoNumberDTO.StartNumber + Increment;


                    Increment += 1;

                    ItemTemplateBOMDetail ItemTemplateBOMDetail = CommonFunctionFrameDAL.GenericConversionDToToPoco<ItemTemplateBOMDetail>(ItemTemplateBOMDTO.ItemTemplateBOMDetailArray[i]);


                    IList<ItemTemplateBOMDetailParameter> ItemTemplateBOMDetailParameterList = new List<ItemTemplateBOMDetailParameter>();

                    for (int j = 0; j < ItemTemplateBOMDTO.ItemTemplateBOMDetailArray[i].ItemTemplateBOMDetailParameterArray.Count; j++)
                    {
                        ItemTemplateBOMDTO.ItemTemplateBOMDetailArray[i].ItemTemplateBOMDetailParameterArray[j].ItemTemplateBOMDetailParameterId = AutoNumberDTO.StartNumber + Increment;

                        ItemTemplateBOMDTO.ItemTemplateBOMDetailArray[i].ItemTemplateBOMDetailParameterArray[j].ItemTemplateBOMDetailId = ItemTemplateBOMDTO.ItemTemplateBOMDetailArray[i].ItemTemplateBOMDetailId;

                        ItemTemplateBOMDetailParameter ItemTemplateBOMDetailDefaultParameter = CommonFunctionFrameDAL.GenericConversionDToToPoco<ItemTemplateBOMDetailParameter>(ItemTemplateBOMDTO.ItemTemplateBOMDetailArray[i].ItemTemplateBOMDetailParameterArray[j]);

                        ItemTemplateBOMDetailDefaultParameter.ItemTemplateBOMDetail = ItemTemplateBOMDetail;
                        ItemTemplateBOMDetailParameterList.Add(ItemTemplateBOMDetailDefaultParameter);

                        Increment += 1;
                    }

                    ItemTemplateBOMDetail.ItemTemplateBOMDetailParameterArray = ItemTemplateBOMDetailParameterList;

                    ItemTemplateBOM.ItemTemplateBOMDetailArray.Add(ItemTemplateBOMDetail);
                }


                EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Save Item Template BOM ", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1799999550, -1, -1, ItemTemplateBOM.Id, -1, -1, LoginDTO);

                if (Id == 0)
                {
                    GenericLazyLoadingFrameDAL.Save<ItemTemplateBOM>(ItemTemplateBOM, LoginDTO, EventLogDTO);
                }
                else
                {
                    ItemTemplateBOMDAL ItemTemplateBOMDAL = new ItemTemplateBOMDAL();

                    // Builds a query text for this BOM id, which is executed before the rebuilt
                    // tree is written with SaveOrUpdateGeneric.
                    string DeleteItemTemplateBOM = ItemTemplateBOMDAL.DeleteItemTemplateBOM(ItemTemplateBOM.Id, LoginDTO);

                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(DeleteItemTemplateBOM, LoginDTO);


                    GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(ItemTemplateBOM, LoginDTO, null);

                }

                GenericLazyLoadingFrameDAL.Commit();

                return ItemTemplateBOM.Id;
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
        /// Returns true once the commit succeeds. A failure is rolled back and rethrown, so false
        /// is never returned.
        /// </summary>
        public bool Delete(int ItemTemplateBOMId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO FillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();

            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                EventLogDTO EventLogDTO = FillFrameDLLEventLogDTO.FillEventLog("Delete ItemTemplateBOM", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, EventTypeConstant.DeleteItemTemplateBOMId, -1, -1, ItemTemplateBOMId, -1, -1, LoginDTO);

                GenericLazyLoadingFrameDAL.Delete<ItemTemplateBOM>(ItemTemplateBOMId, LoginDTO, EventLogDTO);

                GenericLazyLoadingFrameDAL.Commit();


                return true;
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
                FillFrameDLLEventLogDTO = null;
            }
        }

        /// <summary>
        /// Unlike the subcategory picklist, the rows are returned as converted with no per-row
        /// fixups.
        /// </summary>
        public string GetSelectListItemTemplateBOM(FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();

            IEnumerable<ItemTemplateBOMPicklistDTO> ItemTemplateBOMPicklistDTOArray = null;

            try
            {
                List<ItemTemplateBOM> PocoList = new List<ItemTemplateBOM>();
                PocoList = GenericFrameDAL.GetGenericCriteriaLoadFields<ItemTemplateBOM>("Id,ProductionQty,VersionName,SpreadSheetName", -1, -1, LoginDTO, CriteriaDTO);

                ItemTemplateBOMPicklistDTOArray = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ItemTemplateBOMPicklistDTO>(PocoList);

                return CommonFunctionFrameDAL.SerializeJson<IEnumerable<ItemTemplateBOMPicklistDTO>>(ItemTemplateBOMPicklistDTOArray);
            }

            catch (Exception ex)
            {
                throw ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
                GenericFrameDAL = null;
                ItemTemplateBOMPicklistDTOArray = null;
            }
        }
    }
}
