/*
 * Saves, loads and lists tax tables, and deletes their addons. Save converts the DTO into a
 * TaxTable Poco with detail, addon and period children and checks the lengths of the code and
 * name. It then requests one block of numbers covering the header, the details and the periods,
 * and hands out ids from that block in a fixed order. A new table is inserted; an existing one is
 * rewritten. Each write path uses one lazy-loading DAL, committed once or rolled back when a step
 * throws. GetTaxTable loads the Poco, converts it to a DTO, fills each addon's FeAddon and returns
 * JSON. GetSelectListTaxTable returns an Id/Code/Name picklist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.Constant;
using TalraVia.CustomCode.TaxTable;
using TalraVia.DTO.TaxTable;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
namespace Evrenia.MMBLL.TaxTable
{
    public class TaxTableBLL : ITaxTableBLL
    {
        public int Save(TaxTableDTO TaxTableDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALCommit = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                // Value starts at 1 for the table itself and grows by one for each detail and each
                // period. For example, 3 details and 2 periods request a block of 6 numbers.
                Int32 Value = 1;
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                GenericLazyLoadingFrameDALCommit = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                Int32 Id;
                var model = CommonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.TaxTable>(TaxTableDTO);
                // The incoming id is kept because model.Id is overwritten below for a new table.
                // Later, Id == 0 chooses between insert and update.
                Id = model.Id;
                Value = Value + TaxTableDTO.TaxTableDetailArray.Count;
                Value = Value + TaxTableDTO.TaxTablePeriodArray.Count;

                // Both length limits are checked before any number is requested or anything is
                // saved. The lengths are read from the DTO, so a null code or name throws here.
                if (Convert.ToInt32(TaxTableDTO.TaxTableCode.Length) > 10)
                {
                    throw new MethodNotAllowedException("TaxTable Code can not be more than 10");
                }
                if (Convert.ToInt32(TaxTableDTO.TaxTableName.Length) > 35)
                {
                    throw new MethodNotAllowedException("TaxTable Name can not be more than 35");
                }

                // Numbers are requested on both paths. An existing table keeps its own id, but its
                // details and periods still take new ids from this block.
                var Number = GenericLazyLoadingFrameDAL.GetNumber(Value, "TAXTABLE", LoginDTO);

                // Only a new table takes StartNumber as its own id.
                if (model.Id == 0)
                {
                    model.Id = Number.StartNumber;
                }
                model = GenericLazyLoadingFrameDAL.StandardFieldAssiging("TAXTABLE", model, LoginDTO, true);
                // k starts at 1 because StartNumber is kept for the header. With StartNumber 100,
                // 2 details and 1 period, the details get 101 and 102 and the period gets 103.
                int k = 1;
                for (int i = 0; i < model.TaxTableDetailArray.Count; i++)
                {
                    model.TaxTableDetailArray[i].Id = Number.StartNumber + k;
                    k += 1;
                    // Each detail is linked back to its parent table object.
                    model.TaxTableDetailArray[i].TaxTable = model;
                    // The addon list is copied from the DTO detail at the same index. This relies
                    // on the converted details keeping the DTO's order.
                    model.TaxTableDetailArray[i].TaxTableDetailAddon = TaxTableDTO.TaxTableDetailArray[i].TaxTableDetailAddon;
                    for (int j = 0; j < model.TaxTableDetailArray[i].TaxTableDetailAddon.Count; j++)
                    {
                        // k has already been incremented for this detail, so StartNumber + k - 1
                        // is the detail's own id. Every addon of that detail is set to the same
                        // number; for example, the addons of detail 101 are also set to 101.
                        model.TaxTableDetailArray[i].TaxTableDetailAddon[j].Id = Number.StartNumber + k - 1;
                    }
                }

                for (int i = 0; i < model.TaxTablePeriodArray.Count; i++)
                {
                    // Periods continue the numbering after the last detail, so for a new table the
                    // block requested above is used up exactly.
                    model.TaxTablePeriodArray[i].Id = Number.StartNumber + k;
                    k += 1;
                    model.TaxTablePeriodArray[i].TaxTable = model;
                }

                //Event Log
                string JsonData = CommonFunctionFrameDAL.SerializeJson(TaxTableDTO);
                // The branch tests the original id, not model.Id, which is nonzero on both paths
                // by this point.
                if (Id == 0)
                {
                    EventLogDTO objEventLogDTO = FillEventLogDTO.FillEventLog("Save Tax Table with Name>>" + TaxTableDTO.TaxTableName, "", -1,
                        LoginDTO.UserId, "", "", JsonData, LoginDTO.MachineIP, EventTypeConstant.SaveTaxTableEventTypeId, -1, -1,
                        model.Id, -1, -1, LoginDTO);
                    GenericLazyLoadingFrameDAL.Save(model, LoginDTO, objEventLogDTO);
                }
                else
                {
                    TaxTableDAL objTaxTableDAL = new TaxTableDAL();
                    // DeleteTaxTable receives the table id and this DAL and returns a delete
                    // statement as a string.
                    string delete = objTaxTableDAL.DeleteTaxTable(model.Id, LoginDTO, GenericLazyLoadingFrameDAL);
                    // The returned statement runs only when the database is neither Oracle nor
                    // PostgreSQL. For those two, the model goes straight to SaveOrUpdateGeneric
                    // with the same kind of event log entry.
                    if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE && LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                    {
                        GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(delete, LoginDTO);
                        EventLogDTO objEventLogDTO = FillEventLogDTO.FillEventLog("Update Tax Table with Name>>" + TaxTableDTO.TaxTableName, "", -1,
                            LoginDTO.UserId, "", "", JsonData, LoginDTO.MachineIP, EventTypeConstant.SaveTaxTableEventTypeId, -1, -1,
                            model.Id, -1, -1, LoginDTO);
                        GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(model, LoginDTO, objEventLogDTO);
                    }
                    else
                    {
                        EventLogDTO objEventLogDTO = FillEventLogDTO.FillEventLog("Update Tax Table with Name>>" + TaxTableDTO.TaxTableName, "", -1,
                        LoginDTO.UserId, "", "", JsonData, LoginDTO.MachineIP, EventTypeConstant.SaveTaxTableEventTypeId, -1, -1,
                        model.Id, -1, -1, LoginDTO);
                        GenericLazyLoadingFrameDAL.SaveOrUpdateGeneric(model, LoginDTO, objEventLogDTO);
                    }

                }

                // Commit comes before PostEventTrigger, so the event is posted only after the save
                // has been committed.
                GenericLazyLoadingFrameDAL.Commit();
                CommonFunctionFrameDAL.PostEventTrigger(TaxTableDTO, EventTypeConstant.SaveTaxTableEventTypeId, LoginDTO, -1, -1, -1);
                // Returns the new id for a new table, or the unchanged id for an update.
                return model.Id;
            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw e;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                GenericLazyLoadingFrameDALCommit = null;
                CommonFunctionFrameDAL = null;
                FillEventLogDTO = null;
            }
        }
        public string GetSelectListTaxTable(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            IEnumerable<TaxTablePicklistDTO> Picklist = null;
            try
            {
                List<TalraVia.Poco.TaxTable> ListTaxTable = new List<TalraVia.Poco.TaxTable>();
                // Only Id, Code and Name are loaded for the tax tables that match the criteria,
                // and each element is cast to TaxTable.
                ListTaxTable = GenericDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.TaxTable>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO).Cast<TalraVia.Poco.TaxTable>().ToList();
                Picklist = CommonFunction.GenericConversionPocoListToPicklist<TaxTablePicklistDTO>(ListTaxTable);
                return CommonFunction.SerializeJson(Picklist);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunction = null;
                GenericDAL = null;
                Picklist = null;
            }
        }
        public string GetTaxTable(Int32 TaxTableId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Loads the table by id through the lazy-loading DAL. Its detail and addon
                // collections are then read during conversion and in the loop below.
                TalraVia.Poco.TaxTable TaxTablePoco = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.TaxTable>(TaxTableId, LoginDTO);
                var TaxTableDTO = CommonFunction.GenericConversionPocoToDTo<TaxTableDTO>(TaxTablePoco);

                // The loops walk the DTO and Poco collections with the same indices, so the
                // conversion must keep the order and count of details and addons. FeAddon is
                // copied from each Poco addon's GetAddon.
                for (int i = 0; i < TaxTableDTO.TaxTableDetailArray.Count; i++)
                {
                    for (int j = 0; j < TaxTableDTO.TaxTableDetailArray[i].TaxTableDetailAddon.Count; j++)
                    {
                        TaxTableDTO.TaxTableDetailArray[i].TaxTableDetailAddon[j].FeAddon = TaxTablePoco.TaxTableDetailArray[i].TaxTableDetailAddon[j].GetAddon;
                    }
                }
                String TaxTableJson = CommonFunctionFrameDAL.SerializeJosn(TaxTableDTO);
                // Commit follows serialization, so loading, conversion and serialization all
                // finish before the transaction ends.
                GenericLazyLoadingFrameDAL.Commit();
                return TaxTableJson;
            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw e;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunction = null;
                CommonFunctionFrameDAL = null;
            }
        }
         public bool DeleteTaxTableAddon(Int32 TaxTableId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
           
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
               
                TaxTableDAL objTaxTableDAL = new TaxTableDAL();

                // The delete statement is built from the tax table id. It runs only for databases
                // other than Oracle and PostgreSQL; otherwise only the commit runs.
                string delete = objTaxTableDAL.DeleteTaxTableAddon(TaxTableId, LoginDTO, GenericLazyLoadingFrameDAL);

                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE && LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                {
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(delete, LoginDTO);
                }
               
               
                GenericLazyLoadingFrameDAL.Commit();
                
                // Returns true whenever no exception was thrown, including when the delete
                // statement was not executed.
                return true;
            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw e;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                
            }
        }
    }
}
