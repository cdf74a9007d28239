/*
 * Provides the SKU setting business operations: a picklist read and a save. The read loads Id,
 * Code and Name for one page and returns JSON, or returns the record count as a string in count
 * mode. The save converts the incoming DTO to an entity and reserves one block of auto numbers
 * that covers the header and every detail row. It then inserts a new setting, or for an existing
 * one deletes its detail rows by SQL and saves or updates the header with renumbered details. All
 * of this runs in one lazy-loading session that is committed at the end or rolled back on failure.
 */
using System;
using System.Collections.Generic;
using TalraVia.Poco;
using TalraVia.DTO.SKUSetting;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Poco = TalraVia.Poco;

namespace Evrenia.MMBLL.SKUSetting
{
    public class SKUSettingBLL : ISKUSettingBLL
    {
        /// <summary>
        /// FirstNumber and MaxResult page the field-limited load, and the loaded entities are
        /// mapped to picklist DTOs and serialized, so the caller receives JSON text rather than
        /// objects.
        /// </summary>
        public string GetSelectListSKUSetting(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            IEnumerable<SKUSettingPickListDTO> SKUSettingPickListDTO = null;
            try
            {
                // In count mode only the number of settings the criteria select is returned.
                if (IsCount)
                {
                    return GenericFrameDAL.GetGenericCriteriaLoadRecordsCount<Poco.SKUSetting>("Id", LoginDTO, CriteriaDTO).ToString();
                }
                List<Poco.SKUSetting> SKUSettingPicklist = new List<Poco.SKUSetting>();
                SKUSettingPicklist = GenericFrameDAL.GetGenericCriteriaLoadFields<Poco.SKUSetting>("Id,Code,Name", FirstNumber, MaxResult, LoginDTO, CriteriaDTO, null);

                SKUSettingPickListDTO = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<SKUSettingPickListDTO>(SKUSettingPicklist);
                return CommonFunctionFrameDAL.SerializeJson<IEnumerable<SKUSettingPickListDTO>>(SKUSettingPickListDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                // The finally block runs on both the return and the throw paths; setting locals to
                // null only drops the references and does not dispose anything.
                CommonFunctionFrameDAL = null;
                GenericFrameDAL = null;
                SKUSettingPickListDTO = null;
            }
        }

        /// <summary>
        /// Returns the saved setting's Name, not its id.
        /// </summary>
        public string SaveSKUSetting(SKUSettingDTO SKUSettingDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Starts at 1 for the header so the reserved range also covers each detail row;
                // for example, a setting with 3 details reserves 4 numbers.
                int TotalNumberOfRecords = 1;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Id keeps the id as received, so the insert-or-update choice below follows the
                // incoming DTO even after a new header id is assigned.
                int Id = 0;
                Poco.SKUSetting SKUSettingPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<Poco.SKUSetting>(SKUSettingDTO);
                Id = SKUSettingPoco.Id;
                TotalNumberOfRecords = TotalNumberOfRecords + SKUSettingPoco.SKUSettingDetailArray.Count;

                // The block is reserved even for an existing setting, because every detail row
                // gets a fresh id on every save.
                AutoNumberDTO SKUSettingAutoNumberDTO = GenericLazyLoadingFrameDAL.GetNumber(TotalNumberOfRecords, "SKUSETTING", LoginDTO);
                if (SKUSettingPoco.Id == 0)
                {
                    SKUSettingPoco.Id = SKUSettingAutoNumberDTO.StartNumber;
                }
                SKUSettingPoco = GenericLazyLoadingFrameDAL.StandardFieldAssiging<Poco.SKUSetting>("SKUSETTING", SKUSettingPoco, LoginDTO, true);

                // Details take StartNumber+1 onward: with StartNumber 500 and 3 details the ids
                // are 501, 502 and 503. This also happens on update, where the header keeps its
                // own id.
                int DetailNumber = 1;
                for (int i = 0; i < SKUSettingPoco.SKUSettingDetailArray.Count; i++)
                {
                    // Each detail gets a back-reference to the parent so it is persisted under
                    // this setting.
                    SKUSettingPoco.SKUSettingDetailArray[i].SKUSetting = SKUSettingPoco;
                    SKUSettingPoco.SKUSettingDetailArray[i].Id = SKUSettingAutoNumberDTO.StartNumber + DetailNumber;
                    DetailNumber = DetailNumber + 1;
                }

                if (Id == 0)
                {
                    GenericLazyLoadingFrameDAL.Save<Poco.SKUSetting>(SKUSettingPoco, LoginDTO, null);
                }
                else
                {
                    // The existing detail rows are deleted first, because the renumbered details
                    // would otherwise be stored beside the old ones.
                    string Query = "DELETE FROM MSKUSETTINGDETAIL WHERE SKUSETTINGID =" + SKUSettingPoco.Id.ToString() + " ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Query, LoginDTO);
                    GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(SKUSettingPoco, LoginDTO);
                }
                // Nothing in this session is persisted until this commit, so a failure before it
                // reaches the rollback in catch.
                GenericLazyLoadingFrameDAL.Commit();
                return SKUSettingPoco.Name;
            }
            catch (Exception Ex)
            {
                // The null check covers a failure in the DAL constructor itself, when there is no
                // session to roll back.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
