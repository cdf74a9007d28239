/*
 * Saves, reads and deletes the resource rows of an indent detail, with machine, employee, resource
 * type, planned dates, times and quantities. SaveIndentResource turns DTOs into persistent
 * objects, gives new rows ids from an auto-number block and saves them through a generic DAL. It
 * commits only when it opened that DAL itself. SaveIndentResourceNew writes new rows with raw
 * insert statements on a DAL the caller supplies, then deletes duplicate rows for the detail.
 * Reads go through IndentDAL and come back as JSON; deletes work by row id or by detail id. On
 * failure both save methods roll back the DAL and rethrow.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Indent;
using TalraVia.CustomCode.Indent;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace Evrenia.MMBLL.Indent
{
    /// <summary>
    /// BLL class
    /// </summary>
    public partial class IndentBLL: IIndentBLL
    {
        /// <summary>
        /// Saves a batch of resource rows: rows whose Id is 0 are inserted with new ids, and the
        /// rest are saved or updated. When GenericDal is null, the method opens its own DAL and
        /// commits at the end. A DAL passed in is left open for the caller to commit.
        /// </summary>
        public bool SaveIndentResource(List<IndentResourceDTO> IndentResourceDTOs, LoginDTO LoginDTO,IGenericLazyLoadingFrameDAL GenericDal=null)
        {
            ICommonFunctionFrameDAL CommonFunDal = new CommonFunctionFrameDAL();
            try
            {
                // Set to 1 only when this method created the DAL, so a caller's transaction is
                // never committed here.
                int trans = 0;
                if (GenericDal == null)
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    trans = 1;
                }
                
                int minAutoNumber = 1;
                List<IndentResource> IndentResource = new List<IndentResource>();
                for (int i = 0; i < IndentResourceDTOs.Count; i++)
                {
                    IndentResource objIndentResource = new IndentResource();
                    // Turns the display start and end times into minutes since midnight. For
                    // example, "09:30" becomes 570. Text that TimeSpan.Parse cannot read throws,
                    // and the catch below rolls back.
                    string cellValue = Convert.ToString(IndentResourceDTOs[i].IndentResourceCalPlanStartTime);
                    IndentResourceDTOs[i].IndentResourcePlanStartTime = Convert.ToInt16(TimeSpan.Parse(cellValue).TotalMinutes);
                    string cellValue1 = Convert.ToString(IndentResourceDTOs[i].IndentResourceCalPlanEndTime);
                    IndentResourceDTOs[i].IndentResourcePlanEndTime = Convert.ToInt16(TimeSpan.Parse(cellValue1).TotalMinutes);
                    // Copies the DTO, with its minute values just filled in, onto a new
                    // IndentResource by generic property conversion.
                    objIndentResource = CommonFunDal.GenericConversionDToToPoco<IndentResource>(IndentResourceDTOs[i]);
                    IndentResource.Add(objIndentResource);
                }
                // The count asked of GetNumber is 1 plus the sum of the list positions of rows
                // with Id 0. Three new rows at positions 0, 1 and 2 give 1+0+1+2 = 4, and one new
                // row at position 0 gives 1.
                for (int i = 0; i < IndentResource.Count; i++)
                {
                    if (IndentResource[i].Id == 0)
                    {

                        minAutoNumber += i;
                    }
                }
                // StartNumber of the returned block is the first id handed out. New rows take
                // consecutive ids from it in list order, because k counts only rows with Id 0.
                Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO autoNumberDTO = GenericDal.GetNumber(minAutoNumber, "INDENTRESOURCE", LoginDTO);
                int k = 0;
                for (int j = 0; j < IndentResource.Count; j++)
                {
                    if (IndentResource[j].Id == 0)
                    {
                        IndentResource[j].Id = autoNumberDTO.StartNumber + k;
                        // New rows use Save with their preassigned id, while existing ids use
                        // SaveOrUpdateGeneric.
                        GenericDal.Save<IndentResource>(IndentResource[j], LoginDTO);
                        k++;
                    }
                    else
                    {
                        GenericDal.SaveOrUpdateGeneric(IndentResource[j], LoginDTO);
                    }
                }
                if (trans == 1)
                {
                    GenericDal.Commit();
                }
                return true;
            }
            catch (Exception e)
            {
                // Rolls back whichever DAL is in use, including one supplied by the caller, before
                // rethrowing.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw e;
            }
            finally
            {
                CommonFunDal = null;
            }
        }

        /// <summary>
        /// Inserts the rows with Id 0 using plain SQL on the caller's DAL, then deletes duplicate
        /// resource rows of the indent detail. Rows that already have an id are not written here.
        /// Nothing is committed, so the caller must commit or roll back.
        /// </summary>
        public bool SaveIndentResourceNew(List<IndentResourceDTO> IndentResourceDTOs, LoginDTO LoginDTO,IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL CommonFunDal = new CommonFunctionFrameDAL();
            try
            {
                // Here trans is not a commit flag. It starts at 1 and becomes the count of numbers
                // asked of GetNumber below, built the same way as in SaveIndentResource.
                int trans = 1;
                // Flushes pending session changes so that the raw statements below see them in the
                // database.
                GenericDal.SessionFlush();
                // Keeps the IndentDetailId of the last DTO, and the duplicate clean-up uses only
                // that id. With an empty list it stays -1.
                int indentDetailId = -1;
                List<IndentResource> IndentResource = new List<IndentResource>();
                for (int i = 0; i < IndentResourceDTOs.Count; i++)
                {
                    IndentResource objIndentResource = new IndentResource();
                    // Serial numbers run from 1 in list order. Convert.ToByte throws once i + 1
                    // passes 255, that is, from the 256th row on.
                    objIndentResource.SlNo = Convert.ToByte(i + 1);
                    // Each related object is a bare instance that carries only the Id the insert
                    // statement needs.
                    objIndentResource.BillofResource = new TalraVia.Poco.BillOfResource();
                    objIndentResource.BillofResource.Id = IndentResourceDTOs[i].BillofResourceId;
                    objIndentResource.ResourceType = new CostingDAL.Poco.ResourceType();
                    objIndentResource.ResourceType.Id = IndentResourceDTOs[i].ResourceTypeId;
                    objIndentResource.Employee = new PayrollDAL.Poco.Employee();
                    objIndentResource.Employee.Id = IndentResourceDTOs[i].EmployeeId;
                    objIndentResource.Machine = new TalraVia.Poco.Machine();
                    objIndentResource.Machine.Id = IndentResourceDTOs[i].MachineId;
                    objIndentResource.PlanDuration = IndentResourceDTOs[i].IndentResourcePlanDuration;
                    objIndentResource.PlanStartDate = IndentResourceDTOs[i].IndentResourcePlanStartDate;
                    objIndentResource.PlanStartTime = IndentResourceDTOs[i].IndentResourcePlanStartTime;
                    objIndentResource.PlanEndDate = IndentResourceDTOs[i].IndentResourcePlanEndDate;
                    objIndentResource.PlanEndTime = IndentResourceDTOs[i].IndentResourcePlanEndTime;
                    objIndentResource.PlannedQuantity = IndentResourceDTOs[i].IndentResourcePlannedQuantity;
                    objIndentResource.PERQuantity = IndentResourceDTOs[i].IndentResourcePERQuantity;
                    objIndentResource.Resource = new CostingDAL.Poco.Resource();
                    objIndentResource.Resource.Id = IndentResourceDTOs[i].ResourceId;
                    objIndentResource.CalendarDetail = new AdminDAL.Poco.CalendarDetail();
                    objIndentResource.CalendarDetail.Id = IndentResourceDTOs[i].CalendarDetailId;
                    objIndentResource.IndentDetail = new TalraVia.Poco.IndentDetail();
                    objIndentResource.IndentDetail.Id = IndentResourceDTOs[i].IndentDetailId;
                    // An empty Indent object is attached to IndentDetail, and the SQL below does
                    // not read it.
                    objIndentResource.IndentDetail.Indent = new TalraVia.Poco.Indent();
                    IndentResource.Add(objIndentResource);
                    indentDetailId = IndentResourceDTOs[i].IndentDetailId;
                }
                for (int i = 0; i < IndentResource.Count; i++)
                {
                    if (IndentResource[i].Id == 0)
                    {

                        trans += i;
                    }
                }
                Evrenia.FrameworkDAL.DTO.AutoNumber.AutoNumberDTO autoNumberDTO = GenericDal.GetNumber(trans, "INDENTRESOURCE", LoginDTO);
                int k = 0;
                for (int j = 0; j < IndentResource.Count; j++)
                {
                   if (IndentResource[j].Id == 0)
                    {
                        // Ids come from the reserved block in list order, and k counts only the
                        // rows being inserted.
                        IndentResource[j].Id = autoNumberDTO.StartNumber + k;
                        string strQry = "insert into TINDENTRESOURCE (INDENTRESOURCEID,INDENTDETAILID,SLNO,BILLOFRESOURCEID,RESOURCETYPEID,MACHINEID,\r\n";
                        strQry += "EMPLOYEEID,PLANDURATION,PLANSTARTDATE,PLANSTARTTIME,PLANENDDATE,PLANENDTIME,RESOURCEID,CALENDARDETAILID,PLANNEDQUANTITY,PERQUANTITY)";
                        strQry += "values(" + IndentResource[j].Id + "," + IndentResource[j].IndentDetail.Id + "," + IndentResource[j].SlNo + "," + IndentResource[j].BillofResource.Id + "," + IndentResource[j].ResourceType.Id + "," + IndentResource[j].Machine.Id + ",\r\n";
                        // Dates are written as 'yyyy-MM-dd' literals. Times and quantities go in
                        // as their plain values, with start and end times in the minute form held
                        // on the DTO.
                        strQry += IndentResource[j].Employee.Id + "," + IndentResource[j].PlanDuration + ",'" + IndentResource[j].PlanStartDate.ToString("yyyy-MM-dd") + "'," + IndentResource[j].PlanStartTime + ",'" + IndentResource[j].PlanEndDate.ToString("yyyy-MM-dd") + "'," + IndentResource[j].PlanEndTime + "," + IndentResource[j].Resource.Id + "," + IndentResource[j].CalendarDetail.Id + "," + IndentResource[j].PlannedQuantity + "," + IndentResource[j].PERQuantity + ")";
                        GenericDal.ExceuteQuery(strQry, LoginDTO);
                        k++;
                    }
                }
                // Flushes again so that the session and the database agree before the delete
                // statement runs.
                GenericDal.SessionFlush();
                // Groups this detail's rows by machine, employee, resource type and detail. For
                // each group with more than one row, it keeps the highest INDENTRESOURCEID and
                // deletes the others. For example, ids 10, 11 and 12 with the same machine,
                // employee and type leave only 12.
                string strQryDel = @"IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL DROP TABLE #temp
               SELECT a.machineid,
                           a.employeeid,
                           a.resourcetypeid,
                           a.indentdetailid,
                           Count(a.indentresourceid)              cc,
                           Max(a.indentresourceid) INDENTRESOURCEID
                    INTO   #temp
                    FROM tindentresource a, TINDENTDETAIL b
                    WHERE  1 = 1 
                    and a.INDENTDETAILID=b.INDENTDETAILID
                    and b.INDENTDETAILID=:indentdetailid
                    GROUP  BY a.machineid,
                              a.employeeid,
                              a.resourcetypeid,
                              a.indentdetailid
                    HAVING Count(*) > 1 
                DELETE FROM tindentresource
                WHERE  indentresourceid IN(SELECT a.indentresourceid
                    FROM   tindentresource a,
                    #temp b
                    WHERE  1 = 1
                            AND a.machineid = b.machineid
                            AND a.employeeid = b.employeeid
                            AND a.resourcetypeid = b.resourcetypeid
                            AND a.indentdetailid = b.indentdetailid
                            AND a.indentresourceid<> b.indentresourceid)   
";
                // The placeholder is replaced with the number as text, not bound as a query
                // parameter.
                strQryDel = strQryDel.Replace(":indentdetailid", indentDetailId.ToString());
                GenericDal.ExceuteQuery(strQryDel, LoginDTO);
                return true;
            }
            catch (Exception e)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw e;
            }
            finally
            {
                CommonFunDal = null;
            }
        }

        /// <summary>
        /// Reads the resource rows of one indent detail through IndentDAL and returns them as a
        /// JSON array of IndentResourceDTO.
        /// </summary>
        public string GetIndentResource(int IndentDetailId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null;
            IIndentDAL CusDal = new IndentDAL();
            ICommonFunctionFrameDAL CommonFunDal = new CommonFunctionFrameDAL();
            try
            {
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<IndentResourceDTO> IndentResourceDTOs = CusDal.GetIndentResource(IndentDetailId, LoginDTO);
                return CommonFunDal.SerializeJson<List<IndentResourceDTO>>(IndentResourceDTOs);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                GenericDal = null;
                CusDal = null;
                CommonFunDal = null;
            }
        }

        /// <summary>
        /// Deletes one resource row by id on a newly opened DAL and commits at once. An exception
        /// is rethrown without a rollback call.
        /// </summary>
        public bool DeleteIndentResource(int IndentResourceId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null;
            try
            {
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                GenericDal.Delete<IndentResource>(IndentResourceId, LoginDTO);
                GenericDal.Commit();
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                GenericDal = null;
            }
        }

        /// <summary>
        /// Delegates the removal of a detail's resource rows to IndentDAL. It returns true whenever
        /// that call does not throw.
        /// </summary>
        public bool DeleteIndentResourceDetails(int IndentDetailId, LoginDTO LoginDTO)
        {
            IIndentDAL CusDal = new IndentDAL();
            try
            {
                CusDal.DeleteIndentResourceDetails(IndentDetailId, LoginDTO);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CusDal = null;
            }
        }
    }
}
