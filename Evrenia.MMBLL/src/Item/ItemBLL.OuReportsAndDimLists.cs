/*
 * Exposes item reads to callers as JSON strings, plus one private routine that fills indent
 * details with planned resources. Most public methods follow one path: they create a
 * PooledCommonFunctionFrameDAL and an ItemDAL, pass the paging and criteria arguments to a single
 * DAL method, serialize the returned list, and dispose the pooled object in a finally block.
 * GetItemWhereUsed and GetDetailsFromItemOu instead build SQL text, bind named values through
 * ChangedByNamedParam and run it on a GenericNhibernateLazyLoadingFrameDAL session, which they
 * commit on success or roll back before rethrowing. The two report methods with a Count flag
 * return either the serialized rows or just a record count.
 */
using Evrenia.CostingDAL.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MMBLL.Indent;
using Evrenia.MMBLL.Routing;
using TalraVia.CustomCode.Item;
using TalraVia.DTO.Item;
using TalraVia.DTO.Routing;
using TalraVia.Poco;
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Omu.ValueInjecter;
using TalraVia.DTO.Indent;
using System.Linq;
using Evrenia.GenericBusinessLayer;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.AdminDAL.DTO.OrganizationUnit;
using TalraVia.DTO.MMHead;

namespace Evrenia.MMBLL.Item
{
    public partial class ItemBLL :  IItemBLL
    {
        /// <summary>
        /// Fills, in place, every indent detail that has no resources with one IndentResourceDTO
        /// per routing row whose LINEID equals the indent's DuringGenerationLineId. For each row it
        /// looks up the work center's bill of resources to set the bill, resource type and machine
        /// or employee ids, and copies duration, dates and times from the routing row. It then
        /// marks the detail NearToInProcess, commits the one session used for all lookups, and
        /// returns the same list that was passed in.
        /// </summary>
        private List<IndentDTO> AssignIndentResoucreCategoryWise(List<IndentDTO> IndentDTOs, List<RoutingCategorywiseResourceDTO> RoutingCategorywiseResourceDTOs, LoginDTO LoginDTO)
        {
            // Single session shared by every bill-of-resource and resource-type lookup below; it
            // is committed once at the end or rolled back on any failure.
            IGenericLazyLoadingFrameDAL iGnericCarsoulF = null;
            ICommonFunctionFrameDAL ICommonFunctionFrameDALRet = new CommonFunctionFrameDAL();
            IIndentLib iIndentLib = new IndentLib();
            List<IndentResourceDTO> IndentResourceDTOs = new List<IndentResourceDTO>();
            IGenericLazyLoadingFrameDAL iGnericCarsoulOUF = null;
            try
            {
                // Created inside the try, so if the constructor throws, the variable stays null
                // and the catch block skips the rollback.
                iGnericCarsoulF = new
                GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                for (int i = 0; i < IndentDTOs.Count; i++)
                {

                    for (int j = 0; j < IndentDTOs[i].IndentDetailArray.Count; j++)
                    {
                        // Details that already hold resources are left untouched, so only empty or
                        // null resource arrays are filled.
                        if (IndentDTOs[i].IndentDetailArray[j].IndentResourceArray == null || IndentDTOs[i].IndentDetailArray[j].IndentResourceArray.Count == 0)
                        {

                            // The match uses the indent-level line id, so every empty detail of
                            // the same indent receives the same set of routing rows.
                            List<RoutingCategorywiseResourceDTO> tempRoutingCategorywiseResourceDTOs = RoutingCategorywiseResourceDTOs.FindAll(DTO => DTO.LINEID == IndentDTOs[i].DuringGenerationLineId);
                            // A fresh list for each detail keeps details from sharing one list
                            // object; reusing the previous list would make later Adds show up on
                            // details filled earlier.
                            IndentResourceDTOs = new List<IndentResourceDTO>();
                            for (int k = 0; k < tempRoutingCategorywiseResourceDTOs.Count; k++)
						{
                            // One query per routing row, filtered on the work center of that row.
                            IList< TalraVia.Poco.BillOfResource> BillOfResources = iGnericCarsoulF.GetCondition<TalraVia.Poco.BillOfResource>("WorkCenter.Id", tempRoutingCategorywiseResourceDTOs[k].WORKCENTERID, OperationType.Equal, LoginDTO);
                            IndentResourceDTO IndentResourceDTO = new IndentResourceDTO();
                            // Id 0 and detail id -1 are placeholder values; this method assigns no
                            // real ids.
                            IndentResourceDTO.IndentResourceId = 0;
                            IndentResourceDTO.IndentDetailId = -1;
                            // The serial number comes from the indent's position i, not from k, so
                            // every resource of every detail in, for example, the third indent
                            // gets 3.
                            IndentResourceDTO.IndentResourceSlNo = Convert.ToInt16(i + 1);
                            if (BillOfResources.Count != 0)
                            {
                                // When a work center has several bills of resource, only the first
                                // one returned is used.
                                IndentResourceDTO.BillofResourceId = BillOfResources[0].Id;
                                IndentResourceDTO.ResourceTypeId = BillOfResources[0].ResourceType.Id;
                                // The resource type is loaded separately because its
                                // ResourceNature decides whether ResourceId is a machine or an
                                // employee.
                                ResourceType ResourceType = iGnericCarsoulF.Get<ResourceType>(BillOfResources[0].ResourceType.Id, LoginDTO);
                                // Machine nature puts ResourceId into MachineId; employee nature
                                // puts it into EmployeeId; any other nature leaves both at -1.
                                if (ResourceType.ResourceNature == (byte)TalraVia.Enum.M_RCTResourceNature.Machine)
                                {
                                    IndentResourceDTO.EmployeeId = -1;
                                    IndentResourceDTO.MachineId = BillOfResources[0].ResourceId;
                                }
                                else if (ResourceType.ResourceNature == (byte)TalraVia.Enum.M_RCTResourceNature.Employee)
                                {
                                    IndentResourceDTO.EmployeeId = BillOfResources[0].ResourceId;
                                    IndentResourceDTO.MachineId = -1;
                                }
                                else
                                {
                                    IndentResourceDTO.EmployeeId = -1;
                                    IndentResourceDTO.MachineId = -1;
                                }
                            }
                            else
                            {
                                // With no bill of resource for the work center, every resource
                                // reference is set to -1.
                                IndentResourceDTO.BillofResourceId = -1;
                                IndentResourceDTO.ResourceTypeId = -1;
                                IndentResourceDTO.MachineId = -1;
                                IndentResourceDTO.EmployeeId = -1;
                                IndentResourceDTO.MachineId = -1;
                            }
                            // Convert.ToInt16 throws OverflowException for values above 32767,
                            // which sends the whole call into the rollback path.
                            IndentResourceDTO.IndentResourcePlanDuration = Convert.ToInt16(tempRoutingCategorywiseResourceDTOs[k].ALLOTEDDURATION);
                            IndentResourceDTO.IndentResourcePlanStartDate = tempRoutingCategorywiseResourceDTOs[k].DETAILDATE;
                            // The Cal field holds the MinutesIntoTime form of STARTTIME, while the
                            // next line keeps the raw minute count, for example 540, as a short.
                            IndentResourceDTO.IndentResourceCalPlanStartTime = ICommonFunctionFrameDALRet.MinutesIntoTime(Convert.ToInt32(tempRoutingCategorywiseResourceDTOs[k].STARTTIME));
                            IndentResourceDTO.IndentResourcePlanStartTime = Convert.ToInt16(tempRoutingCategorywiseResourceDTOs[k].STARTTIME);
                            // Formatting DETAILDATE as "dd-MMM-yyyy" and parsing it back drops the
                            // time of day, so a DETAILDATE carrying a time returns at midnight of
                            // the same day. Both steps use the current culture. The start date
                            // above keeps DETAILDATE unchanged, so start and end fall on the same
                            // calendar day.
                            IndentResourceDTO.IndentResourcePlanEndDate = Convert.ToDateTime(tempRoutingCategorywiseResourceDTOs[k].DETAILDATE.ToString("dd-MMM-yyyy"));
                            IndentResourceDTO.IndentResourceCalPlanEndTime = ICommonFunctionFrameDALRet.MinutesIntoTime(Convert.ToInt32(tempRoutingCategorywiseResourceDTOs[k].ENDTIME));
                            IndentResourceDTO.IndentResourcePlanEndTime = Convert.ToInt16(tempRoutingCategorywiseResourceDTOs[k].ENDTIME);
                            IndentResourceDTO.CalendarDetailId = tempRoutingCategorywiseResourceDTOs[k].CALENDARDETAILID;
                            IndentResourceDTOs.Add(IndentResourceDTO);
                       }
                            // The status is set even when no routing row matched, in which case
                            // the detail ends with an empty resource list.
                            IndentDTOs[i].IndentDetailArray[j].IndentDetailReleaseStatus = (byte)TalraVia.Enum.IndentDetailStatus.NearToInProcess;
                            IndentDTOs[i].IndentDetailArray[j].IndentResourceArray = IndentResourceDTOs;                  
                        }
                 }
               }
                // Commit runs once, after all indents have been processed; an exception anywhere
                // before it rolls back the whole session.
                iGnericCarsoulF.Commit();
                // The returned list is the same object the caller passed in, now modified.
                return IndentDTOs;
            }
            catch (Exception ex)
            {
                // The null check covers a failure in the session constructor, when there is
                // nothing to roll back.
                if(iGnericCarsoulF != null)
                {
                    iGnericCarsoulF.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Only clears the local references; the session is not disposed here.
                iGnericCarsoulF = null;
                ICommonFunctionFrameDALRet = null;
                iIndentLib = null;
                IndentResourceDTOs = null;
                iGnericCarsoulOUF = null;
            }

        }
        /// <summary>
        /// Lists every record that refers to the given item as rows of EntityName, Particulars and
        /// ObjectId, gathered with one UNION ALL query over SKUs, features, details, stock,
        /// parties, counts, assets, lots, machines, lot types, price lists, resources and BOMs. The
        /// result is serialized to a JSON string, which is an empty array when nothing refers to
        /// the item.
        /// </summary>
        public string GetItemWhereUsed(int ItemId,LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL IPooledCommmonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL iGnericCarsoulOUF = null;
            try
            {
                // Placeholder only; one of the two branches below always replaces it.
                string StrSql = " ";
                // Opened inside the try so that a constructor failure leaves it null and the catch
                // skips the rollback.
                iGnericCarsoulOUF = new
                  GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Oracle and the other database type need different string joining: || on
                // Oracle, and + with CONVERT on the other. Both branches must keep the same
                // columns in the same order for the union to line up.
                if (LoginDTO.DatabaseType == (byte)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // Oracle's CONCAT takes only two arguments, so the BOM and stock parts join
                    // their pieces with the || operator.
                    StrSql = @"select 'SKU' as EntityName,sku.SKUNAME as Particulars,sku.SKUID as ObjectId from MSKU sku where ITEMID=:itemid union all 
            select 'ITEMFEATURE' as EntityName,itemfeature.FEATUREDESCRIPTION as Particulars,itemfeature.ITEMFEATUREID as ObjectId from 
            MITEMFEATURE itemfeature where ITEMID=:itemid union all 
            select 'ITEMDETAIL' as EntityName,itemdetail.INPUTTEXT as Particulars,itemdetail.ITEMDETAILID as ObjectId from MITEMDETAIL itemdetail where 
            ITEMID=:itemid union all 
            select 'ITEMSTOCK' as EntityName,store.STORENAME || ' has stock on hand ' || to_char(ITEMSTOCK.STOCKONHAND) as Particulars,
            ITEMSTOCK.ITEMSTOCKID as ObjectId from MITEMSTOCK ITEMSTOCK,MSTORE store where store.STOREID=ITEMSTOCK.STOREID and ITEMID=:itemid union all 
            select 'ITEMPARTY' as EntityName,itemparty.ITEMPARTYNAME as Particulars,itemparty.ITEMPARTYID as ObjectId from MITEMPARTY itemparty where 
            ITEMID=:itemid union all
            select 'COUNT' as EntityName,COUNT.COUNTCODE as Particulars,COUNT.COUNTID as ObjectId from MCOUNT COUNT where ITEMID=:itemid union all
            select 'ASSET' as EntityName,ASSET.ASSETNAME as Particulars,ASSET.ASSETID as ObjectId from MASSET ASSET where ITEMID=:itemid union all
            select 'LOT' as EntityName,LOT.LOTNUMBER as Particulars,LOT.LOTID as ObjectId from TLOT LOT where ITEMID=:itemid union all
            select 'MACHINE' as EntityName,MACHINE.MACHINENAME as Particulars,MACHINE.MACHINEID as ObjectId from MMACHINE MACHINE where ITEMID=:itemid 
            union all
            select 'LOTTYPE' as EntityName,LOTTYPE.LOTTYPE as Particulars,LOTTYPE.LOTTYPEID as ObjectId from MLOTTYPE LOTTYPE where ITEMID=:itemid union all
            select 'PRICELIST' as EntityName,PRICELIST.REMARKS as Particulars,PRICELIST.PRICELISTID as ObjectId from MPRICELIST PRICELIST where 
            ITEMID=:itemid union all
            select 'RESOURCE' as EntityName,RESOURCE.RESOURCENAME as Particulars,RESOURCE.RESOURCEID as ObjectId from MRESOURCE RESOURCE where 
            ITEMID=:itemid union all 
            select 'BOM' as EntityName,bom.VERSIONNAME || ' - ' || item.itemcode || ' - ' || item.ITEMNAME || '_ ' || 'Quantity' || ' ' || to_char( bomdetail.FINALQUANTITY 
            ) || ' ' || '_' || 'Level' || '' || '_' || 'Level' || to_char(bomdetail.BOMLEVEL) as Particulars, bom.BOMID as ObjectId  from 
            MBOM bom,MBOMDETAIL bomdetail,MITEM item  where bom.BOMID=bomdetail.BOMID  and bomdetail.ITEMID=:itemid  and item.ITEMID=bom.PRODUCTIONITEMID 
            and bomdetail.BOMLEVEL=0 
";
                }
                else
                {
                    // CAST to varchar and CONVERT to NVARCHAR without a length use SQL Server's
                    // default of 30 characters. In the BOM part, version V1 of production item P01
                    // "Frame" with a final quantity rendering as 2 at level 0 yields "V1 - P01 -
                    // Frame_ Quantity 2_Level 0". Only level-0 BOM detail rows where this item is
                    // the component are listed, with the parent item's code and name.
                    StrSql = @"select 'SKU' as EntityName,sku.SKUNAME as Particulars,sku.SKUID as ObjectId from MSKU sku where ITEMID=:itemid union all 
               select 'ITEMFEATURE' as EntityName,itemfeature.FEATUREDESCRIPTION as Particulars,itemfeature.ITEMFEATUREID as ObjectId from MITEMFEATURE itemfeature where ITEMID=:itemid union all 
               select 'ITEMDETAIL' as EntityName,itemdetail.INPUTTEXT as Particulars,itemdetail.ITEMDETAILID as ObjectId from MITEMDETAIL itemdetail where ITEMID=:itemid union all 
               select 'ITEMSTOCK' as EntityName,store.STORENAME+' has stock on hand '+CONVERT(NVARCHAR,ITEMSTOCK.STOCKONHAND) as Particulars,ITEMSTOCK.ITEMSTOCKID as ObjectId from MITEMSTOCK ITEMSTOCK,MSTORE store where store.STOREID=ITEMSTOCK.STOREID and ITEMID=:itemid union all 
               select 'ITEMPARTY' as EntityName,itemparty.ITEMPARTYNAME as Particulars,itemparty.ITEMPARTYID as ObjectId from MITEMPARTY itemparty where ITEMID=:itemid union all
               select 'COUNT' as EntityName,COUNT.COUNTCODE as Particulars,COUNT.COUNTID as ObjectId from MCOUNT COUNT where ITEMID=:itemid union all
               select 'ASSET' as EntityName,ASSET.ASSETNAME as Particulars,ASSET.ASSETID as ObjectId from MASSET ASSET where ITEMID=:itemid union all
               select 'LOT' as EntityName,LOT.LOTNUMBER as Particulars,LOT.LOTID as ObjectId from TLOT LOT where ITEMID=:itemid union all
               select 'MACHINE' as EntityName,MACHINE.MACHINENAME as Particulars,MACHINE.MACHINEID as ObjectId from MMACHINE MACHINE where ITEMID=:itemid union all
               select 'LOTTYPE' as EntityName,LOTTYPE.LOTTYPE as Particulars,LOTTYPE.LOTTYPEID as ObjectId from MLOTTYPE LOTTYPE where ITEMID=:itemid union all
               select 'PRICELIST' as EntityName,PRICELIST.REMARKS as Particulars,PRICELIST.PRICELISTID as ObjectId from MPRICELIST PRICELIST where ITEMID=:itemid union all
               select 'RESOURCE' as EntityName,RESOURCE.RESOURCENAME as Particulars,RESOURCE.RESOURCEID as ObjectId from MRESOURCE RESOURCE where ITEMID=:itemid union all 
               select 'BOM' as EntityName,bom.VERSIONNAME +' - '+ item.itemcode +' - ' + item.ITEMNAME +'_ '+'Quantity'+' '+ cast ( bomdetail.FINALQUANTITY as varchar) +'_'+'Level'+' '+CAST(bomdetail.BOMLEVEL AS VARCHAR) as Particulars, bom.BOMID as ObjectId  from MBOM bom,MBOMDETAIL bomdetail,MITEM item  where bom.BOMID=bomdetail.BOMID  and bomdetail.ITEMID=:itemid  and item.ITEMID=bom.PRODUCTIONITEMID and bomdetail.BOMLEVEL=0 
";
                }
                // Names are given without the colon and pair by position with the Value array, so
                // the two arrays must stay in the same order and length.
                string[] Param = { "itemid" };

                object[] Value = { ItemId };
                // The SQL that is executed is the string returned here, not the text built above.
                StrSql = IPooledCommmonFunctionFrameDAL.ChangedByNamedParam(StrSql, Param, Value);
                IList<ItemWhereUsedDTO> result = iGnericCarsoulOUF.ExceuteSelectQuery<ItemWhereUsedDTO>(StrSql,LoginDTO);
                // Commit happens before serialization, so a serialization failure after this point
                // still triggers a rollback call on an already committed session.
                iGnericCarsoulOUF.Commit();
                return IPooledCommmonFunctionFrameDAL.SerializeJson(result);
            }
            catch (Exception e)
            {
                if (iGnericCarsoulOUF != null)
                {
                    iGnericCarsoulOUF.Rollback();
                }
                throw e;
            }
            finally
            {
                // Runs on both the success and the failure path, after the return value or the
                // exception has been produced.
                IPooledCommmonFunctionFrameDAL.Dispose();                
                iGnericCarsoulOUF = null;
            }
        }
        /// <summary>
        /// Passes FirstNumber and MaxResult straight to the DAL as paging arguments and returns the
        /// item status rows serialized as JSON.
        /// </summary>
        public string ItemStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                List<ItemStatusReportDTO> ItemStatusReportDTOs = IItemDAL.ItemStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                return PooledCommonFunctionFrameDAL.SerializeJson(ItemStatusReportDTOs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
                IItemDAL = null;
            }
        }
        /// <summary>
        /// Returns the nesting-plan item picklist for the criteria as JSON; unlike its neighbours
        /// it has no finally block, so the pooled object is not disposed here.
        /// </summary>
        public string GetNestingPlanItem(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                string jsonItemIndentDTO = "";
                List<ItemPicklistDTO> ItemPicklistDTOs = IItemDAL.GetNestingPlanItem(CriteriaDTO, LoginDTO);
                jsonItemIndentDTO = PooledCommonFunctionFrameDAL.SerializeJson(ItemPicklistDTOs);
                return jsonItemIndentDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads lot size, safety days, lead time and the open forecast balance of one item in the
        /// login's working organization unit and returns them as JSON. It runs inside an explicit
        /// transaction that is committed after the read and rolled back on error.
        /// </summary>
        public string GetDetailsFromItemOu(int ItemId,LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL IPooledCommmonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL iGnericCarsoulOUF = null;
            try
            {
                IList<ItemOUFieldsDTO> ItemOUFieldsDTOs = new List<ItemOUFieldsDTO>();
                // Set before the session is built from LoginDTO; the change stays on the caller's
                // LoginDTO after this method returns.
                LoginDTO.IsTransactionBeginRequired = 1;
                iGnericCarsoulOUF = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The left join keeps the item row even with no open forecast (FCSTATUS 0), and
                // coalesce then turns the missing balance into 0. If several open forecast rows
                // exist, one row is returned for each.
                string StrSql = @"select
            a.LOTSIZE as LotSize,a.SAFETYDAYS as SafetyDays,coalesce((b.QUANTITY-b.CONSUMEDQUANTITY),0) as BalanceQuantity,a.LeadTime as LeadTime 
            from
            MITEMOU a 
            left outer join TFORECASTDATA  b on(a.ITEMID=b.ITEMID and a.OUID=b.OUID and b.FCSTATUS=0)
            where a.OUID=:ouid
            and a.ITEMID=:itemid 
";
                string[] Param = { "itemid", "ouid" };
                // The organization unit comes from LoginDTO.WorkOUId, not from a parameter, so the
                // result always refers to the caller's working unit.
                object[] Value = { ItemId, LoginDTO.WorkOUId };
                StrSql = IPooledCommmonFunctionFrameDAL.ChangedByNamedParam(StrSql, Param, Value);
                // Returns an empty list when the item has no MITEMOU row for that unit; several
                // open forecast rows give several entries.
                ItemOUFieldsDTOs = iGnericCarsoulOUF.ExceuteSelectQuery<ItemOUFieldsDTO>(StrSql,LoginDTO);

                // Serialized before commit, so a serialization error still reaches the rollback in
                // the catch block.
                string jsonitemsku = IPooledCommmonFunctionFrameDAL.SerializeJosn(ItemOUFieldsDTOs);
                iGnericCarsoulOUF.Commit();
                return jsonitemsku;
            }
            catch (Exception e)
            {
                if (iGnericCarsoulOUF != null)
                {
                    iGnericCarsoulOUF.Rollback();
                }
                throw e;
            }
            finally
            {
                IPooledCommmonFunctionFrameDAL.Dispose();
                iGnericCarsoulOUF = null;
            }
        }
        /// <summary>
        /// Paged item picklist drawn from the item-OU data; FirstNumber and MaxResult go to the DAL
        /// unchanged and the list comes back as JSON.
        /// </summary>
        public string GetItemSelectlistFromOU(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                string jsonItemIndentDTO = "";
                List<ItemPicklistDTO> ItemPicklistDTOs = IItemDAL.GetItemSelectlistFromItemOU(FirstNumber,MaxResult,CriteriaDTO, LoginDTO);
                jsonItemIndentDTO = PooledCommonFunctionFrameDAL.SerializeJson(ItemPicklistDTOs);
                return jsonItemIndentDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
                
            }
        }
        /// <summary>
        /// Returns either a page of item-OU rows as JSON or, when Count is true, only the total
        /// number of records as a plain number string rather than JSON.
        /// </summary>
        public string ItemOuListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                string jsonresult = "";
                // The default Count of false calls the DAL without the flag, which leaves the
                // DAL's own default in effect.
                if (!Count)
                {
                    List<ItemOuListDTO> ItemOuListReportDTOs = IItemDAL.ItemOuListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    jsonresult = PooledCommonFunctionFrameDAL.SerializeJson(ItemOuListReportDTOs);
                }
                else {
                    List<ItemOuListDTO> ItemOuListReportDTOs = IItemDAL.ItemOuListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count is read from NumberOfRecords on the first row, so this path relies
                    // on the DAL returning at least one row; an empty list makes the index throw
                    // ArgumentOutOfRangeException.
                    jsonresult = ItemOuListReportDTOs[0].NumberOfRecords.ToString();
                }
                return jsonresult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
            }
        }
        /// <summary>
        /// Returns the item-category picklist for the criteria, serialized to JSON, with no paging
        /// arguments.
        /// </summary>
        public string DIMItemCategorySelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                List<TalraVia.DTO.ItemCategory.ItemCategoryPicklistDTO> frameworkDAL = IItemDAL.DIMItemCategorySelectList(CriteriaDTO,LoginDTO);
                return PooledCommonFunctionFrameDAL.SerializeJson(frameworkDAL);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
                // Only clears the local reference; ItemDAL is not disposed.
                IItemDAL = null;
            }
        }
        /// <summary>
        /// Returns the item sub-category picklist for the criteria as JSON, following the same
        /// create, call, serialize and dispose steps as the category list.
        /// </summary>
        public string DIMItemSubCategorySelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                List<TalraVia.DTO.ItemSubCategory.ItemSubCategoryPicklistDTO> frameworkDAL = IItemDAL.DIMItemSubCategorySelectList(CriteriaDTO, LoginDTO);
                return PooledCommonFunctionFrameDAL.SerializeJson(frameworkDAL);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
                IItemDAL = null;
            }
        }
        /// <summary>
        /// Returns the item-group picklist for the criteria as JSON.
        /// </summary>
        public string DIMItemGroupSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                List<TalraVia.DTO.ItemGroup.ItemGroupPicklistDTO> frameworkDAL = IItemDAL.DIMItemGroupSelectList(CriteriaDTO, LoginDTO);
                return PooledCommonFunctionFrameDAL.SerializeJson(frameworkDAL);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
                IItemDAL = null;
            }
        }
        /// <summary>
        /// Returns the item-brand picklist for the criteria as JSON.
        /// </summary>
        public string DIMItemBrandSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                List<TalraVia.DTO.ItemBrand.ItemBrandPicklistDTO> frameworkDAL = IItemDAL.DIMItemBrandSelectList(CriteriaDTO, LoginDTO);
                return PooledCommonFunctionFrameDAL.SerializeJson(frameworkDAL);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
                IItemDAL = null;
            }
        }
        /// <summary>
        /// Returns the item-model picklist for the criteria as JSON.
        /// </summary>
        public string DIMItemModelSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                List<TalraVia.DTO.Model.ModelPicklistDTO> frameworkDAL = IItemDAL.DIMItemModelSelectList(CriteriaDTO, LoginDTO);
                return PooledCommonFunctionFrameDAL.SerializeJson(frameworkDAL);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
                IItemDAL = null;
            }
        }
        /// <summary>
        /// Returns the organization-unit picklist as JSON, typed with the admin module's
        /// OrganizationUnitPicklistDTO rather than an item DTO.
        /// </summary>
        public string DIMOuSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                List<OrganizationUnitPicklistDTO> frameworkDAL = IItemDAL.DIMOuSelectList(CriteriaDTO, LoginDTO);
                return PooledCommonFunctionFrameDAL.SerializeJson(frameworkDAL);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
                IItemDAL = null;
            }
        }
        /// <summary>
        /// Same two-mode shape as ItemOuListReport: serialized invoice rows for a page, or only the
        /// total record count as a number string when Count is true.
        /// </summary>
        public string InvoiceGeneratedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                string jsonresult = "";
                if (!Count)
                {
                    List<InvoiceGeneratedReportDTO> InvoiceGeneratedReportDTOs = IItemDAL.InvoiceGeneratedReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    jsonresult = PooledCommonFunctionFrameDAL.SerializeJson(InvoiceGeneratedReportDTOs);
                }
                else
                {
                    List<InvoiceGeneratedReportDTO> InvoiceGeneratedReportDTOs = IItemDAL.InvoiceGeneratedReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // As in ItemOuListReport, the count comes from the first row's NumberOfRecords
                    // and needs at least one returned row.
                    jsonresult = InvoiceGeneratedReportDTOs[0].NumberOfRecords.ToString();
                }
                return jsonresult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
                IItemDAL = null;
            }
        }
        /// <summary>
        /// Passes the paging and criteria arguments to the DAL's add-on item master report and
        /// returns the rows as JSON.
        /// </summary>
        public string ItemMasterListAddonReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                List<ItemMasterListAddonReportDTO> ItemMasterListAddonReportDTOs = IItemDAL.ItemMasterListAddonReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                return PooledCommonFunctionFrameDAL.SerializeJson(ItemMasterListAddonReportDTOs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
                IItemDAL = null;
            }
        }
    }
}
